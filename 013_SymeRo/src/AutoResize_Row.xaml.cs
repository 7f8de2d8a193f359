/*
 * Two click handlers resize rd by assigning a new fixed GridLength, either 200 or 30
 * device-independent units, replacing any star or auto sizing it had.
 */
using System.Windows;
using System.Windows.Controls;

namespace SymeRo
{
    /// <summary>
    /// AutoResize_Row.xaml 的交互逻辑
    /// </summary>
    public partial class AutoResize_Row : Window
    {
        public AutoResize_Row()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            rd.Height = new GridLength(200);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            rd.Height = new GridLength(30);
        }
    }
}
