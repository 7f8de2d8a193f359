/*
 * Offers a choice between trying the program and activating it. Trying hides the window and starts
 * DrawView. Activating hides it and opens an Activate dialog with shouldBoostDrawView set and a
 * reference back to this window.
 */
using DrawView_CommonLib;
using System.Windows;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
	public partial class ActiveNavigate : Window
    {
        public ActiveNavigate()
        {
            this.InitializeComponent();
        }

        private void btnTryUse_Click(object sender, RoutedEventArgs e)
        {
            base.Hide();
            DrawView.GetInstance().Start();
            e.Handled = true;
        }

        private void btnActive_Click(object sender, RoutedEventArgs e)
        {
            Activate activate = new Activate();
            activate.shouldBoostDrawView = true;
            activate.activeNavigate = this;
            // The label reads "<resource text> : <machine ID>".
            activate.lblAddr.Content = base.FindResource("Actiavte_0x0068").ToString() + " : " + CommonVariable.s_MacID;
            base.Hide();
            e.Handled = true;
            // ShowDialog blocks until Activate closes. This window was only hidden, so Activate
            // can still reach it through activeNavigate.
            activate.ShowDialog();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                base.DragMove();
                e.Handled = true;
            }
        }

        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            e.Handled = true;
        }
    }
}
