/*
 * A loading window whose only behaviour is closing itself when its close button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Runtime.CompilerServices;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// WinCurrencyLoading.xaml 的交互逻辑
    /// </summary>
    public partial class WinCurrencyLoading : Window
    {
        public WinCurrencyLoading()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Only closes the window; unlike the browser windows, nothing is disposed here.
            this.Close();
        }
    }
}
