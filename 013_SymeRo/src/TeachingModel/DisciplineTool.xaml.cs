/*
 * Loads a list of web resources in the background and turns each entry into a button on the grid.
 * The constructor creates the worker and starts it at once. Worker_DoWork picks a config file by
 * language and stores the fetched list in the gameclass field. Worker_RunWorkerCompleted reads
 * that list and builds the buttons. It runs on the thread that started the worker, here the UI
 * thread, so it can touch controls.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// DisciplineTool.xaml 的交互逻辑
    /// </summary>
    public partial class DisciplineTool : UserControl
    {
        private BackgroundWorker worker;
        /// <summary>
        /// Written only by Worker_DoWork and read only after it completes; stays null if the fetch
        /// throws, so no buttons appear.
        /// </summary>
        List<GameClass> gameclass;

        public DisciplineTool()
        {
            InitializeComponent();
            InitializeBackgroundWorker();

            //讲台工具 网页加载
            worker.RunWorkerAsync();
        }

        #region 优化启动

        private void InitializeBackgroundWorker()
        {
            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            string LanguagefileName = "TeachingModelWebResourceConfig.json";
            // Any language id other than the decimal string of this constant switches to the
            // alternate config file.
            if (CommonVariable.s_languageId != 0x1712.ToString()) LanguagefileName = "TeachingModelWebResourceConfig.Mi.json";
            gameclass = CommonHttpWebRequest.GetWebResourceList(LanguagefileName);
        }
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A null or empty list, including after a failed DoWork, leaves the grid untouched.
            if (gameclass != null && gameclass.Count > 0)
            {
                foreach (var item in gameclass)
                {
                    ImageButton btn = new ImageButton();
                    btn.Width = 72;
                    btn.Height = 80;
                    btn.Name = "Cmd_PageWebGame";
                    btn.FontFamily = (FontFamily)this.FindResource("fzFont");
                    // The resource's text must parse as an integer, or int.Parse throws.
                    btn.FontSize = int.Parse(this.FindResource("teachAssist_fontsize").ToString());
                    btn.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff"));
                    btn.rectHeight = 40;
                    btn.rectWidth = 40;
                    // An address containing "://" gets "/" appended, any other gets "?", so "page"
                    // becomes "page?".
                    btn.Tag = item.address + (item.address.Contains("://")?"/":"?");
                    if (CommonVariable.s_languageId != 0x1712.ToString()) btn.Tag = item.address + (item.address.Contains("://") ? "/" : "?");
                    btn.Content = item.name;
                    var source = new BitmapImage();
                    source.BeginInit();
                    // The icon must be an absolute URI, since new Uri throws on a relative string.
                    source.UriSource = new Uri(item.icon);
                    source.CacheOption = BitmapCacheOption.OnLoad;//图片完全加载到内存。
                    source.EndInit();
                    ImageSource img = source;
                    // One image serves all four states, so the button looks the same when pressed
                    // or hovered.
                    btn.normalSource = img;
                    btn.pressedSource = img;
                    btn.overSource = img;
                    btn.enabledSource = img;
                    btn.Template = (ControlTemplate)this.FindResource("TeachingControlTemplate");
                    grid.Children.Add(btn);
                }
            }
        }
        #endregion

    }
}
