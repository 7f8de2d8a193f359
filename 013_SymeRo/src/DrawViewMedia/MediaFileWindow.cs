/*
 * Window that hands its main grid and itself to the shared MediaManager instance, and tells that
 * manager before it closes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeRo.DrawViewMedia
{
    /// <summary>
    /// MediaFileWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MediaFileWindow : Window
    {
        public MediaFileWindow()
        {
            InitializeComponent();
            // A dynamic resource reference, so the button text follows later changes to the
            // resource dictionary.
            btnInsert.SetResourceReference(ContentProperty, Catalogue.MediaFileWindow_btnInsert);
            gdMain.Effect = null;
            MediaManager.GetInstance().InitMedia(gdMain, this);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            MediaManager.GetInstance().CloseWindow(false);
            Close();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be pressed, which this handler's event
            // guarantees.
            DragMove();
        }
    }
}
