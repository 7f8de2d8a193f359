/*
 * Code-behind for a user control whose constructor only loads its XAML layout, adding no behaviour
 * in code.
 */
using System.Windows;
using System.Windows.Controls;
using DrawView_UIResource;
using SymeRo.DrawViewMedia;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Cus_CustomFunction.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_CustomFunction : System.Windows.Controls.UserControl
    {
        #region  初始化
        public Cus_CustomFunction()
        {
            InitializeComponent();
        }
        #endregion
    }
}
