/*
 * Hosts a WebView2 browser in a draggable window centred on the primary screen. The constructor
 * starts browser setup without awaiting it, and callers load pages through chuangeurl.
 */
namespace SymeRo.TeachingModel
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using Microsoft.Web.WebView2.Core;
    using Microsoft.Web.WebView2.Wpf;

    /// <summary>
    /// Interaction logic for WebGameWinow.xaml
    /// </summary>
    public partial class WebGameWinow : Window
    {
        public WebGameWinow()
        {
            InitializeComponent();
            double x = SystemParameters.PrimaryScreenWidth;
            double y = SystemParameters.PrimaryScreenHeight;
            // Width and Height come from the XAML loaded just above. For example, a 1920-wide
            // screen and an 800-wide window give Left = 960 - 400 = 560.
            Left = x / 2 - Width / 2;
            Top = y / 2 - Height / 2;

            this.InitializeAsync();
        }

        private async void InitializeAsync()
        {
            try
            {
                // Creation properties have to be assigned before the next call creates the browser
                // core, or the custom user data folder is not used.
                wv2.CreationProperties = new CoreWebView2CreationProperties { UserDataFolder = "\\tmp_uwp" };
                await wv2.EnsureCoreWebView2Async(null);

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        public void chuangeurl(string url)
        {
            wv2.Source = new Uri(url);
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left && e.ButtonState == MouseButtonState.Pressed)
                DragMove();
        }
    }
}
