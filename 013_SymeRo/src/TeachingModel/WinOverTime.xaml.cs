/*
 * Dialog whose two buttons only forward clicks to callbacks the caller assigns. It does not close
 * itself, and a button whose callback is unassigned does nothing.
 */
namespace SymeRo.TeachingModel
{
    using System;
    using System.Windows;

    /// <summary>
    /// Interaction logic for WinOverTime.xaml
    /// </summary>
    public partial class WinOverTime : Window
    {
        public Action _actionContinue;
        public Action _actionCancel;

        public WinOverTime()
        {
            InitializeComponent();
        }

        private void BtnSure_Click(object sender, RoutedEventArgs e)
        {
            _actionContinue?.Invoke();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            _actionCancel?.Invoke();
        }
    }
}
