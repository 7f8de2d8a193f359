/*
 * Code-behind for a user control whose constructor only loads its XAML layout, so all its content
 * comes from markup.
 */
using System.Windows;
using System.Windows.Controls;


namespace SymeRo.CustomControl
{
    /// <summary>
    /// Cus_LayoutFun.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_LayoutFun : System.Windows.Controls.UserControl
    {
        #region  初始化
        public Cus_LayoutFun()
        {
            InitializeComponent();
        }
        #endregion
    }
}
