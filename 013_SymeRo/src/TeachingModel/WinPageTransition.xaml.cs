/*
 * Toolbar window pinned to the top centre of the primary screen that captures the screen area it
 * covers as an image. A screenshot click grabs the whole desktop, crops it to the window's own
 * bounds and inserts the result as media into the current teaching page. Both buttons dispose
 * mapContainer before closing the window.
 */
namespace SymeRo.TeachingModel
{
    using System;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Input;
    using SymeRo.ScreenShot;
    using SymeRo.DrawViewPage;
    using SymeRo.DrawViewMedia;
    using DrawView_CommonLib;

    /// <summary>
    /// Interaction logic for WinPageTransition.xaml
    /// </summary>
    public partial class WinPageTransition : Window
    {
        private System.Drawing.Bitmap m_screenShotBmp = null;
        public WinPageTransition()
        {
            InitializeComponent();
            double x = SystemParameters.PrimaryScreenWidth;
            Left = x / 2 - Width / 2;
            Top = 0;
            BtnScreenshot.Load(AppDomain.CurrentDomain.BaseDirectory + "Themes/Images/WebBtnScreenshot.png");
            BtnClose.Load(AppDomain.CurrentDomain.BaseDirectory + "Themes/Images/WebBtnClose.png");
        }

        private void BtnScreenshot_Click(object sender, EventArgs e)
        {
            m_screenShotBmp = ShortScreen.GetAllScreen();
            // Left, Width and Height are scaled by the DPI factors to reach pixel units.
            var rect = new Rect(this.Left * CommonVariable.s_dpiX, 0 , this.Width * CommonVariable.s_dpiX, this.Height * CommonVariable.s_dpiY);
            DrawView.GetInstance().shaer++;
            // The whole-desktop capture from this same click is cropped here, so the image shows
            // whatever lies within the window's footprint at click time.
            ImageNode mImg = new ImageNode(ShortScreen.ShotPartFromBitmap(rect, m_screenShotBmp));
            PageManager.GetInstance().TeachingInsertMedia(mImg);
            mapContainer.Dispose();
            this.Close();
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Closing without a capture switches the element selector command off, while the
            // screenshot path leaves it as it is.
            ElementSelectorCommand.GetInstance().Activate = false;
            mapContainer.Dispose();
            this.Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left && e.ButtonState == MouseButtonState.Pressed)
                DragMove();
        }
    }
}
