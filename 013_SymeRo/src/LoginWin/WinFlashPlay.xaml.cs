/*
 * A window hosting an embedded browser. It can be dragged with the left mouse button. Its image
 * button disposes the browser and then closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Forms;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// WinFlashPlay.xaml 的交互逻辑
    /// </summary>
    public partial class WinFlashPlay : Window
    {
        public WinFlashPlay()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 拖动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only the left button's state is checked, not which button changed.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            // The browser is released before the window closes, matching how WebWinowLogin
            // disposes its host.
            browser.Dispose();
            this.Close();
        }
    }
}
