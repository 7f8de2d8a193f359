/*
 * A user control whose code-behind only loads its XAML-defined layout when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using DrawView_UIResource;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// 组合
    /// </summary>
    public partial class Combination : UserControl
    {
        #region 构造函数及加载控件加加载

        public Combination()
        {
            InitializeComponent();
        }

        #endregion
    }
}
