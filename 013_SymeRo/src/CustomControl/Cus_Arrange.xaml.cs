/*
 * Code-behind for an arrange menu with three submenu popups: sorting object, combination and align
 * at. Each button click toggles its own popup and closes the other two, so at most one of them is
 * open after any click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DrawView_UIResource;
using SymeRo;
using SymeRo.TeachingModel;
using DrawView_CommonLib;
using System.Linq.Expressions;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Cus_Arrange.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_Arrange : System.Windows.Controls.UserControl
    {
        #region  初始化
        public Cus_Arrange()
        {
            InitializeComponent();
        }
        #endregion


        #region 在单击子菜单后关闭
        private void btnSortingObject_Click(object sender, RoutedEventArgs e)
        {
            popupCombination.IsOpen = false;
            popupAlignAt.IsOpen = false;
            // Toggling rather than setting to true lets a second click on the same button close
            // its popup again.
            popupSortingObject.IsOpen = !popupSortingObject.IsOpen;
            // Marking the click handled keeps it from bubbling on to ancestor handlers.
            e.Handled = true;
        }

        private void btnCombination_Click(object sender, RoutedEventArgs e)
        {
            popupCombination.IsOpen = !popupCombination.IsOpen;
            popupAlignAt.IsOpen = false;
            popupSortingObject.IsOpen = false;
            e.Handled = true;
        }

        private void btnAlignAt_Click(object sender, RoutedEventArgs e)
        {
            popupSortingObject.IsOpen = false;
            popupCombination.IsOpen = false;
            popupAlignAt.IsOpen = !popupAlignAt.IsOpen;
            e.Handled = true;
        }
        #endregion
    }
}
