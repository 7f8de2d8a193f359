/*
 * Window kept above others, centred horizontally and flush with the top of the primary screen; its
 * close button disposes wb before closing.
 */
using System.Windows;
using System.Windows.Controls;

namespace Chemistry.Win
{
    /// <summary>
    /// WinPageTransition.xaml 的交互逻辑
    /// </summary>
    public partial class WinPageTransition : Window
    {
        public WinPageTransition()
        {
            InitializeComponent();
            double width = SystemParameters.PrimaryScreenWidth;
            Left = width / 2 - this.Width / 2;
            Top = 0;
            Topmost = true;
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            wb.Dispose();
            Close();
        }
    }
}
