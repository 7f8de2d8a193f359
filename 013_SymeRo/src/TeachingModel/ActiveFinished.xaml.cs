/*
 * Closes the activation flow after activation ends. Both buttons run the same steps: read
 * shouldBoostDrawView from the linked Activate window, close that window, hide this one, start
 * DrawView if the flag was set, and then close.
 */
using System.Windows;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
	public partial class ActiveFinished : Window
    {
        public ActiveFinished()
        {
            this.activate = null;
            this.InitializeComponent();
        }

        private void btnFinish_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            bool shouldBoost = false;
            if (this.activate != null)
            {
                shouldBoost = this.activate.shouldBoostDrawView;
                this.activate.Close();
            }
            base.Hide();
            if (shouldBoost)
            {
                DrawView.GetInstance().Start();
            }
            this.Close();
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
            e.Handled = true;
            bool shouldBoost = false;
            if (this.activate != null)
            {
                shouldBoost = this.activate.shouldBoostDrawView;
                this.activate.Close();
            }
            base.Hide();
            if (shouldBoost)
            {
                DrawView.GetInstance().Start();
            }
            this.Close();
        }

        /// <summary>
        /// The caller sets this field. While it is null, neither button closes another window or
        /// starts DrawView.
        /// </summary>
        public Activate activate;
    }
}
