/*
 * Shows a details window for one periodic-table entry, centred horizontally on the primary screen.
 * Type 1 switches to the special panel, which fills two rows of buttons from XMLFile1.xml through
 * Special for either of two named series; other types show the element panel. An electron image is
 * loaded from a folder chosen by the start-up language. A toggle button slides the description and
 * equation panels past each other. Three link handlers each build a Baidu Baike item URL, pass it
 * to a new WinPageTransition's wb, close this window and show the new one.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Chemistry.Class;

namespace Chemistry.Win
{
    /// <summary>
    /// WinDetails.xaml 的交互逻辑
    /// </summary>
    public partial class WinDetails : Window
    {
        /// <summary>
        /// Holds the WinPageTransition opened by the most recent link handler; each handler
        /// replaces it.
        /// </summary>
        private WinPageTransition win;
        /// <summary>
        /// Primary screen size is read once, when the window object is created, and is used only to
        /// position the window in the constructor.
        /// </summary>
        private double screenWidth = SystemParameters.PrimaryScreenWidth;
        private double screenHeight = SystemParameters.PrimaryScreenHeight;
        /// <summary>
        /// Positioning, panel choice and image loading all happen here. Special can throw out of
        /// this constructor if the XML data cannot be read or converted.
        /// </summary>
        public WinDetails(int type, string element, string other, string Img, int index = 0)
        {
            InitializeComponent();
            // Screens 1366 px wide or narrower pin the window 5 px from the top. Wider screens
            // centre it vertically using the Height declared in XAML.
            if (screenWidth <= 1366)
                Top = 5;
            else
                Top = (screenHeight - this.Height) / 2;
            Left = (screenWidth - this.Width) / 2;
            // Only type 1 is special; any other value shows the regular element panel.
            if (type == 1)
            {
                ElementDetails.Visibility = Visibility.Hidden;
                SpecialDetails.Visibility = Visibility.Visible;
                // Each of the two series labels gets 元素 appended in the title and selects its ID
                // range in Special. Any other element string leaves the title and both button rows
                // as they were, though the description is still set.
                switch (element)
                {
                    case "镧系":
                        ElementName.Content = element + "元素";
                        Special(true);
                        break;
                    case "锕系":
                        ElementName.Content = element + "元素";
                        Special(false);
                        break;
                    default:
                        break;
                }
                // describe is filled with other only on the special path.
                describe.Text = other;
            }
            else
            {
                ElementDetails.Visibility = Visibility.Visible;
                SpecialDetails.Visibility = Visibility.Hidden;
            }
            // Index 1 collapses egrid, while the default 0 and every other value leave it visible.
            if (index == 1)
            {
                egrid.Visibility = Visibility.Collapsed;
            }
            string path;
            // The folder follows the global Program.index, not the index parameter, so it matches
            // the start-up language: 0 picks Electron, and anything else picks ElectronE. Img is
            // the file name without its .png extension.
            if (Program.index == 0)
            {
                path = AppDomain.CurrentDomain.BaseDirectory + @"Electron\" + Img + ".png";

            }
            else
            {
                path = AppDomain.CurrentDomain.BaseDirectory + @"ElectronE\" + Img + ".png";
            }
            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            // A missing file gives a null Source, so the canvas receives an empty Image instead of
            // an exception.
            image.Source = GetBitmapImageByPath(path);
            // The image is added after any children PhotoCanvas already has.
            slidingswitch.PhotoCanvas.Children.Add(image);
        }
        #region 读取图片
        /// <summary>
        /// Reads the whole file into memory and decodes it there. Returns null when the file does
        /// not exist.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapImage
      GetBitmapImageByPath(string filePath)
        {
            System.Windows.Media.Imaging.BitmapImage bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
            // When the file is missing, no image is returned.
            if (!File.Exists(filePath))
            {
                return null;
            }
            if (File.Exists(filePath))
            {
                bitmapImage.BeginInit();
                // OnLoad makes EndInit decode the entire stream at once, which is why the
                // MemoryStream can be disposed as soon as the using block ends.
                bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                using (Stream ms = new MemoryStream(File.ReadAllBytes(filePath)))
                {
                    bitmapImage.StreamSource = ms;
                    bitmapImage.EndInit();
                    // Freezing makes the bitmap read-only and usable from other threads.
                    bitmapImage.Freeze();
                }
            }
            return bitmapImage;
        }
        #endregion
        /// <summary>
        /// 特殊化学符号
        /// </summary>
        /// <param name="type"></param>
        public void Special(bool type)
        {
            try
            {
                // Both rows are cleared first, so a repeat call does not add duplicate buttons.
                // true selects IDs 91 to 105 with one colour pair, and false selects IDs 106 to
                // 120 with another.
                SplOne.Children.Clear();
                SplTwo.Children.Clear();
                // The XML file is read from the application folder through Element.GetNodes on
                // every call.
                string path = AppDomain.CurrentDomain.BaseDirectory + @"XMLFile1.xml";
                var elements = Class.Element.GetNodes(path);
                // Counts only items inside the selected range. The first nine go to SplOne and the
                // rest to SplTwo, so a full range of 15 IDs gives 9 and 6 buttons.
                int index = 0;
                foreach (var item in elements)
                {
                    if (type)
                    {
                        // Convert.ToInt32 throws on a non-numeric Id. That ends the loop, and the
                        // exception reaches the caller unchanged through the rethrow below.
                        if (Convert.ToInt32(item.Id) >= 91 && Convert.ToInt32(item.Id) <= 105)
                        {
                            index++;
                            if (index <= 9)
                            {
                                // FindResource throws if BackButton cannot be found. Text1 to
                                // Text4 carry Number, Sign, Mess and Name for that template, and
                                // Content carries the Chinese name.
                                ButtonClass btn = new ButtonClass();
                                btn.Width = 64;
                                btn.Margin = new Thickness(2, 0, 0, 0);
                                btn.Height = 80;
                                btn.Template = (ControlTemplate)FindResource("BackButton");
                                btn.Text1 = item.Content.Number;
                                btn.Text3 = item.Content.Mess;
                                btn.Text2 = item.Content.Sign;
                                btn.Text4 = item.Content.Name;
                                btn.Content = item.Content.ChineseName;
                                // A new BrushConverter parses the hex colour strings again for
                                // every button.
                                btn.Background = (System.Windows.Media.Brush)new BrushConverter().ConvertFromString("#FDC8E8");//按钮背景色
                                btn.BorderBrush = (System.Windows.Media.Brush)new BrushConverter().ConvertFromString("#D3A5C0");
                                SplOne.Children.Add(btn);
                            }
                            else
                            {
                                ButtonClass btn = new ButtonClass();
                                btn.Margin = new Thickness(2, 0, 0, 0);
                                btn.Template = (ControlTemplate)FindResource("BackButton");
                                btn.Width = 64;
                                btn.Height = 80;
                                btn.Content = item.Content.ChineseName;
                                btn.Text1 = item.Content.Number;
                                btn.Text3 = item.Content.Mess;
                                btn.Text2 = item.Content.Sign;
                                btn.Text4 = item.Content.Name;
                                btn.Content = item.Content.ChineseName;
                                btn.Background = (System.Windows.Media.Brush)new BrushConverter().ConvertFromString("#FDC8E8");
                                btn.BorderBrush = (System.Windows.Media.Brush)new BrushConverter().ConvertFromString("#D3A5C0");
                                SplTwo.Children.Add(btn);
                            }
                        }
                    }
                    else
                    {
                        // Same button layout as the true branch, but for IDs 106 to 120 and with a
                        // different background and border pair.
                        if (Convert.ToInt32(item.Id) >= 106 && Convert.ToInt32(item.Id) <= 120)
                        {
                            index++;
                            if (index <= 9)
                            {
                                ButtonClass btn = new ButtonClass();
                                btn.Margin = new Thickness(2, 0, 0, 0);
                                btn.Template = (ControlTemplate)FindResource("BackButton");
                                btn.Width = 64;
                                btn.Height = 80;
                                btn.Text1 = item.Content.Number;
                                btn.Text3 = item.Content.Mess;
                                btn.Text2 = item.Content.Sign;
                                btn.Text4 = item.Content.Name;
                                btn.Content = item.Content.ChineseName;
                                btn.Background = (System.Windows.Media.Brush)new BrushConverter().ConvertFromString("#FDC8C8");
                                btn.BorderBrush = (System.Windows.Media.Brush)new BrushConverter().ConvertFromString("#D3A6A5");
                                SplOne.Children.Add(btn);
                            }
                            else
                            {
                                ButtonClass btn = new ButtonClass();
                                btn.Margin = new Thickness(2, 0, 0, 0);
                                btn.Template = (ControlTemplate)FindResource("BackButton");
                                btn.Width = 64;
                                btn.Text1 = item.Content.Number;
                                btn.Text3 = item.Content.Mess;
                                btn.Text2 = item.Content.Sign;
                                btn.Text4 = item.Content.Name;
                                btn.Background = (System.Windows.Media.Brush)new BrushConverter().ConvertFromString("#FDC8C8");
                                btn.BorderBrush = (System.Windows.Media.Brush)new BrushConverter().ConvertFromString("#D3A6A5");
                                btn.Content = item.Content.ChineseName;
                                btn.Height = 80;
                                SplTwo.Children.Add(btn);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #region 窗口跳动
        /// <summary>
        /// 窗口跳动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so it is called only in that state.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Closes only this window; the application keeps running.
            Close();
        }
        #endregion
        #region 切换元素事件和化学方程式两页
        /// <summary>
        /// 切换元素事件和化学方程式两页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSwitch_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
            // The button label doubles as the state. When it equals the chemical-formula resource,
            // the description is showing and the panels swap toward the equations.
            if (btn.Content.ToString() == Application.Current.FindResource("MainWindow_chemical formula").ToString())
            {
                btn.Content = Application.Current.FindResource("Element description").ToString();
                //标题移动
                TranslateTransform translate1 = new TranslateTransform();
                DoubleAnimation translateAwayAnimation = new DoubleAnimation();
                Duration duration1 = new Duration(TimeSpan.FromSeconds(1));
                // Each click assigns fresh transforms, so every animation starts from the X set
                // just below rather than from where an earlier animation stopped.
                TextDescribe.RenderTransform = translate1;
                translate1.X = 0;
                // No Duration is set, so the default length applies, run 1.3 times faster. The
                // description slides from 0 to 600 while the equation grid slides in from 600 to
                // 0.
                translateAwayAnimation.To = 600;
                translateAwayAnimation.SpeedRatio = 1.3;
                translateAwayAnimation.By = 0.5;
                translate1.BeginAnimation(TranslateTransform.XProperty, translateAwayAnimation);
                //化学方程式
                Gridequation.Visibility = Visibility.Visible;
                TranslateTransform translate2 = new TranslateTransform();
                DoubleAnimation transInAnimation = new DoubleAnimation();
                Duration duration2 = new Duration(TimeSpan.FromSeconds(1));
                Gridequation.RenderTransform = translate2;
                translate2.X = 600;
                transInAnimation.To = 0;
                transInAnimation.SpeedRatio = 1.3;
                transInAnimation.By = 0.5;
                translate2.BeginAnimation(TranslateTransform.XProperty, transInAnimation);
            }
            else
            {
                // Reverse direction: the description comes back from 600 to 0, and the equation
                // grid moves out to 600 but stays Visible.
                btn.Content = Application.Current.FindResource("MainWindow_chemical formula").ToString();
                //标题移动
                TranslateTransform translate1 = new TranslateTransform();
                DoubleAnimation translateAwayAnimation = new DoubleAnimation();
                Duration duration1 = new Duration(TimeSpan.FromSeconds(1));
                TextDescribe.RenderTransform = translate1;
                translate1.X = 600;
                translateAwayAnimation.To = 0;
                translateAwayAnimation.SpeedRatio = 1.3;
                translateAwayAnimation.By = 0.5;
                translate1.BeginAnimation(TranslateTransform.XProperty, translateAwayAnimation);
                //化学方程式
                Gridequation.Visibility = Visibility.Visible;
                TranslateTransform translate2 = new TranslateTransform();
                DoubleAnimation transInAnimation = new DoubleAnimation();
                Duration duration2 = new Duration(TimeSpan.FromSeconds(1));
                Gridequation.RenderTransform = translate2;
                translate2.X = 0;
                transInAnimation.To = 600;
                transInAnimation.SpeedRatio = 1.3;
                transInAnimation.By = 0.5;
                translate2.BeginAnimation(TranslateTransform.XProperty, transInAnimation);
            }
        }
        #endregion
        #region 百度百科
        /// <summary>
        /// Builds the item URL from the Chinese name followed directly by PyBaiduId. It passes the
        /// URL to wb's Navigate on a new WinPageTransition, then closes this window before showing
        /// the new one.
        /// </summary>
        private void navigateTextBlockBaidu_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            win = new WinPageTransition();
            // Width is set to 0 before closing here, which the other two link handlers do not do.
            Width = 0;
            string url = string.Format(@"https://baike.baidu.com/item/" + ChineseName.Text + PyBaiduId.Text);
            win.wb.Navigate(url);
            Close();
            win.Show();
        }
        #endregion
        #region 视频
        /// <summary>
        /// Uses the same URL as the handler above, without the width change.
        /// </summary>
        private void navigateTextBlockVideo_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            win = new WinPageTransition();
            string url = string.Format(@"https://baike.baidu.com/item/" + ChineseName.Text + PyBaiduId.Text);
            win.wb.Navigate(url);
            Close();
            win.Show();
        }
        #endregion
        #region 特殊元素跳转
        /// <summary>
        /// On the special panel, the URL is built from the series title set in the constructor,
        /// that is, the series name with 元素 appended.
        /// </summary>
        private void TextSpecial_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            win = new WinPageTransition();
            string url = string.Format(@"https://baike.baidu.com/item/" + ElementName.Content);
            win.wb.Navigate(url);
            Close();
            win.Show();
        }
        #endregion
    }
}
