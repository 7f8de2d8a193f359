/*
 * Shows activation success. Clicking the description copies the registered keys to the clipboard,
 * and the pointer turns to a hand while it is over the description. Either button closes the
 * window.
 */
using DrawView_CommonLib;
using System.Windows;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
	public partial class ActiveSuccessed : Window
    {
        public ActiveSuccessed()
        {
            this.InitializeComponent();
        }

        private void btnFinish_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            e.Handled = true;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                base.DragMove();
                e.Handled = true;
            }
        }

        private void description_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Copies registerInfo.Keys. Nothing is shown to confirm the copy.
            Clipboard.SetText(CommonVariable.registerInfo.Keys);
        }

        private void description_MouseEnter(object sender, MouseEventArgs e)
        {
            // Sets the window's cursor, not the description's, and the MouseLeave handler puts the
            // arrow back.
            base.Cursor = Cursors.Hand;
        }

        private void description_MouseLeave(object sender, MouseEventArgs e)
        {
            base.Cursor = Cursors.Arrow;
        }

        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            e.Handled = true;
        }
    }
}
