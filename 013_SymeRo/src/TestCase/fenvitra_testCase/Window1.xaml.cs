/*
 * Window1 loads its XAML. Its toggle-button click reads tglBtn.IsChecked, which is null when the
 * button is indeterminate, into a local.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace SymeRo.TestCase.fenvitra_testCase
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {
            InitializeComponent();
        }

        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            bool? select = tglBtn.IsChecked;
        }
    }
}
