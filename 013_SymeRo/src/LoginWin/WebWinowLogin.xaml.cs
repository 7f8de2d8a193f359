/*
 * A login window that hosts a Windows Forms web browser, wb, centred on the primary screen and
 * draggable. After each navigation, it splits the URL query on '&' and looks for token and
 * userAccount values. It hands both to RetUrlQuer and then closes itself through the same path as
 * the close button.
 */
using DrawView_UIResource;
using System;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// WebWinowLogin.xaml 的交互逻辑
    /// </summary>
    public partial class WebWinowLogin : Window
    {
        /// <summary>
        /// Receives (token, userAccount). If it is null, the window still closes once both values
        /// are found.
        /// </summary>
        public Action<string, string> RetUrlQuer = null;
        public WebWinowLogin()
        {
            InitializeComponent();
            //设置窗体的出现位子正中间
            double winWidth = SystemParameters.PrimaryScreenWidth;
            double winHeight = SystemParameters.PrimaryScreenHeight;
            // Example: a 1920x1080 screen and an 800x600 window give Left 560 and Top 240.
            this.Left = winWidth / 2 - this.Width / 2;
            this.Top = winHeight / 2 - this.Height / 2;
            //关闭图片初始化
            BtnClose.Load(AppDomain.CurrentDomain.BaseDirectory + "Resources/Home/Shape.png");

            wb.Navigated += Wb_Navigated;
        }

        private void Wb_Navigated(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
        {
            // Skips URLs containing "about", such as the blank page, so nothing is parsed until a
            // real page loads.
            if (!wb.Url.ToString().Contains("about"))
            {
                string tokenStr = string.Empty;
                string userIDStr = string.Empty;
                string urlstr = wb.Url.ToString();
                string[] urlParts = urlstr.Split('?');
                if (urlParts.Length < 2)
                    return;
                // Only the text between the first and second '?' is parsed.
                urlstr = urlParts[1];
                string[] urlstrList = urlstr.Split('&');
                foreach (string str in urlstrList)
                {
                    // This is a substring match, and a later match overwrites an earlier one.
                    // Example: "a=1&token=abc&userAccount=u7" yields "abc" and "u7". Without '=',
                    // IndexOf returns -1 and the whole pair is taken.
                    if (str.Contains("token"))
                    {
                        tokenStr = str.Substring(str.IndexOf('=') + 1, str.Length - str.IndexOf('=') - 1);
                    }
                    if (str.Contains("userAccount"))
                    {
                        userIDStr = str.Substring(str.IndexOf('=') + 1, str.Length - str.IndexOf('=') - 1);
                    }
                }

                // Both values are required; otherwise the window stays open for the next
                // navigation.
                if (string.IsNullOrEmpty(tokenStr) || string.IsNullOrEmpty(userIDStr))
                    return;
                RetUrlQuer?.Invoke(tokenStr, userIDStr);
                BtnClose_Click(null, null);
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            // The browser host is disposed before the window closes.
            mapContainer.Dispose();
            this.Close();
        }

        #region 拖动窗体
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Called only for the left button, like the check in WinFlashPlay.
            if (e.ChangedButton == MouseButton.Left && e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }
        #endregion
    }
}
