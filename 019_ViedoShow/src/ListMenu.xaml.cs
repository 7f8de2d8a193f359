/*
 * Switches which menu buttons are visible between normal, compare and save modes. Compare hides
 * the editing buttons and shows a single exit button, and exit brings them back. Save mode uses
 * its own counter so that only the first save click changes anything, and that click also sets the
 * shared sidebar state to saving. Cancel restores the buttons and clears the counter.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace ViedoShow
{
    /// <summary>
    /// ListMenu.xaml 的交互逻辑
    /// </summary>
    public partial class ListMenu : UserControl
    {
        /// <summary>
        /// Zero outside save mode; the first save click sets it to one, and only cancel sets it
        /// back to zero.
        /// </summary>
        int savedownnum = 0;
        public ListMenu()
        {
            InitializeComponent();
        }

        private void btnCompare_Click(object sender, RoutedEventArgs e)//点击对比
        {
            this.btnInsert.Visibility = Visibility.Collapsed;
            this.btnSave.Visibility = Visibility.Collapsed;
            this.btnCompare.Visibility = Visibility.Collapsed;
            this.btnDelete.Visibility = Visibility.Collapsed;
            this.btnCompareExit.Visibility = Visibility.Visible;
        }

        private void btnCompareExit_Click(object sender, RoutedEventArgs e)
        {
            //退出对比
            this.btnInsert.Visibility = Visibility.Visible;
            this.btnSave.Visibility = Visibility.Visible;
            this.btnCompare.Visibility = Visibility.Visible;
            this.btnDelete.Visibility = Visibility.Visible;
            this.btnCompareExit.Visibility = Visibility.Collapsed;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // btnSave stays visible in save mode, so later clicks reach this point and are ignored
            // until cancel resets the counter.
            if (savedownnum == 0)
            {
                this.btnInsert.Visibility = Visibility.Collapsed;
                this.btnCompare.Visibility = Visibility.Collapsed;
                this.btnDelete.Visibility = Visibility.Collapsed;
                this.btnSelectAll.Visibility = Visibility.Visible;
                this.btnSaveCancel.Visibility = Visibility.Visible;
                e.Handled = true;
                savedownnum++;
                PageManager.GetInstance().sidebarState = EnumSidebarState.State_Save;
            }
        }

        private void btnSaveCancel_Click(object sender, RoutedEventArgs e)
        {
            this.btnInsert.Visibility = Visibility.Visible;
            this.btnCompare.Visibility = Visibility.Visible;
            this.btnDelete.Visibility = Visibility.Visible;
            this.btnSelectAll.Visibility = Visibility.Collapsed;
            // Share is collapsed here as well, although the save handler never makes it visible.
            this.btnShare.Visibility = Visibility.Collapsed;
            this.btnSaveCancel.Visibility = Visibility.Collapsed;
            savedownnum = 0;
        }
    }
}
