/*
 * A loading window with no logic beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// WaitLoading.xaml 的交互逻辑
    /// </summary>
    public partial class WaitLoading : Window
    {
        public WaitLoading()
        {
            InitializeComponent();
        }
    }
}
