/*
 * Copies the address text to the clipboard, shows a tip grid and hides it again two seconds later
 * through a one-shot timer whose handler returns to the UI thread. The close button runs the
 * optional _IsClose callback before the window closes.
 */
#pragma warning disable
using System;
using System.Windows;
using System.Windows.Controls;
using System.Timers;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// ShareLinks.xaml 的交互逻辑
    /// </summary>
    public partial class ShareLinks : Window
    {
        /// <summary>
        /// May stay null; the close handler invokes it only when set.
        /// </summary>
        public Action _IsClose;
        public ShareLinks()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            _IsClose?.Invoke();
            this.Close();
        }

        private void BtnShare_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetDataObject(Address.Text);
            GridName.Visibility = Visibility.Visible;
            System.Timers.Timer t = new System.Timers.Timer(2000);//实例化Timer类，设置间隔时间为2000毫秒，2s后隐藏提示（1000=1s）;   
            t.Elapsed += new ElapsedEventHandler(theout);//到达时间的时候执行事件；   
            t.AutoReset = false;//设置是执行一次（false）还是一直执行(true)；   
            t.Enabled = true;//是否执行System.Timers.Timer.Elapsed事件；
        }
        /// <summary>
        /// 2s后隐藏确认修改提示
        /// </summary>
        public void theout(object source, ElapsedEventArgs e)
        {
            // Elapsed fires on a thread-pool thread, so the Visibility change has to be sent
            // through the dispatcher.
            Application.Current.Dispatcher.Invoke(new Action(HideShareTip));
        }
        void HideShareTip()
        {
            GridName.Visibility = Visibility.Hidden;
        }
    }
}
