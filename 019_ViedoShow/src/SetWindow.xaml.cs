/*
 * A settings window that fills its combo boxes with the available video devices, two fixed
 * resolutions and two languages, and applies each change as soon as it is selected. Device and
 * resolution changes reach the current page's capture element only when that page is the camera
 * page, pageIndex 0. A language change swaps the first merged resource dictionary and stores the
 * matching id in the exe configuration through SetConfigValue; ViedoShowStart reads that id at the
 * next start. The rotation buttons turn every page by 90 degrees and update the shared angle new
 * pages start with.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ViedoShow
{
    public partial class SetWindow : Window
    {
        public SetWindow()
        {
            InitializeComponent();

            #region 摄像头设备
            if (WPFMediaKit.DirectShow.Controls.MultimediaUtil.VideoInputNames.Length != 0)
            {
                for (int i = 0; i < WPFMediaKit.DirectShow.Controls.MultimediaUtil.VideoInputNames.Length; i++)
                {
                    cbEquipment.Items.Add(WPFMediaKit.DirectShow.Controls.MultimediaUtil.VideoInputNames[i]);
                }
            }
            // The device name saved in CommonMethod is shown as the initial choice.
            cbEquipment.Text = CommonMethod.s_VideoName;
            #endregion

            #region 比例
            ComboBoxItem comboBoxItem = new ComboBoxItem();
            comboBoxItem.Content = "640*480";
            // The items added are plain strings, which cbRatio_SelectionChanged splits on '*'.
            cbRatio.Items.Add("640*480");
            comboBoxItem = new ComboBoxItem();
            comboBoxItem.Content = "480*360";
            cbRatio.Items.Add("480*360");
            cbRatio.SelectedIndex = 0;
            #endregion

            #region
            ComboBoxItem chineseItem = new ComboBoxItem();
            chineseItem.Content = "Chinese";
            cbLanguage.Items.Add(chineseItem);

                    ComboBoxItem englishItem = new ComboBoxItem();
                    englishItem.Content = "English";
                    cbLanguage.Items.Add(englishItem);

            // Any LanguageStr other than "Chinese" selects the English entry at index 1.
            if (ViedoShowStart.GetInstance().LanguageStr == "Chinese")
            {
                cbLanguage.SelectedIndex = 0;
            }
            else
            {
                cbLanguage.SelectedIndex = 1;
            }
            #endregion
            // The handler is attached only after the initial selection, so opening the window does
            // not reload resources or rewrite the configuration.
            cbLanguage.SelectionChanged += cbLanguage_SelectionChanged;
           
        }

        /// <summary>
        /// 改变比例时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbRatio_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PageManager.GetInstance().curPageNode.pageIndex == 0)
            {
                // For example, "640*480" splits into "640" and "480", giving a desired capture
                // size of 640 by 480 pixels.
                string[] strs = cbRatio.SelectedItem.ToString().Split('*');
                PageManager.GetInstance().curPageNode._vce.DesiredPixelWidth = int.Parse(strs[0]);
                PageManager.GetInstance().curPageNode._vce.DesiredPixelHeight = int.Parse(strs[1]);
            }
           
        }

        /// <summary>
        ///改变摄像头设备 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbEquipment_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The name is stored globally even when the current page is not the camera page, and
            // it is shown again the next time this window is built.
            CommonMethod.s_VideoName = cbEquipment.SelectedValue.ToString();
            if (PageManager.GetInstance().curPageNode.pageIndex == 0)
            {
                PageManager.GetInstance().curPageNode._vce.VideoCaptureSource = CommonMethod.s_VideoName;
            }
        }
        /// <summary>
        /// 切换语言
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cbLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                string curLanguageName = (cbLanguage.SelectedItem as ComboBoxItem).Content.ToString();

                // The id defaults to "1000", which SetCurLanguage reads as Chinese. English is
                // stored as "1002", which it reads as English because every id other than "1000"
                // is.
                string localization = "1000";
                Uri uri = new Uri("LanResource/" + curLanguageName + ".xaml", UriKind.Relative);
                // Replacing merged dictionary 0 swaps the language resources in place, as
                // SetCurLanguage does at startup. Any failure, such as a missing resource file, is
                // ignored by the catch.
                Application.Current.Resources.MergedDictionaries[0] = new ResourceDictionary() { Source = uri };
                if (curLanguageName == "English")
                {
                    localization = "1002";
                }

                //修改语言及目录
                SetConfigValue("curLanguageID", localization);

            }
            catch
            {

            }

        }

        /// <summary>
        /// 顺时针旋转
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClockwise_Click(object sender, RoutedEventArgs e)
        {
            // The shared angle is what PageNode constructors apply, so pages added later match the
            // current rotation. Existing pages are turned by the same 90 degrees through the
            // RotateTransform at child 2.
            CommonMethod.s_angle += 90;
            foreach (PageNode item in PageManager.GetInstance().m_pageList)
            {
                ((item._inkCanvas.RenderTransform as TransformGroup).Children[2] as RotateTransform).Angle += 90;
            }
        }
        /// <summary>
        /// 逆时针旋转
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAnticlockwise_Click(object sender, RoutedEventArgs e)
        {
            CommonMethod.s_angle -= 90;

            foreach (PageNode item in PageManager.GetInstance().m_pageList)
            {
                ((item._inkCanvas.RenderTransform as TransformGroup).Children[2] as RotateTransform).Angle -= 90;
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        public  bool SetConfigValue(string key, string value)
        {
            try
            {
                // Opens the configuration of the running executable. The key is updated if present
                // and added otherwise.
                var opt = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);

                if (opt.AppSettings.Settings[key] != null)
                    opt.AppSettings.Settings[key].Value = value;
                else
                    opt.AppSettings.Settings.Add(key, value);

                // Saving with Modified writes only changed settings. RefreshSection makes the next
                // ConfigurationManager.AppSettings read return the new value instead of a cached
                // one.
                opt.Save(System.Configuration.ConfigurationSaveMode.Modified);

                System.Configuration.ConfigurationManager.RefreshSection("appSettings");
                return true;
            }
            catch
            {
                // Any failure, such as no write access to the configuration file, yields false;
                // the language handler ignores the result.
                return false;
            }
        }
      
    }
}
