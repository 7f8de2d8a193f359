/*
 * Shows the details of one courseware item and acts on it: marking it as excellent, paging through
 * its slide images, sharing or copying its address, saving it to disk, inserting it as media on
 * the current page, or opening it. Slide paging moves index over SlideImage and pushes the chosen
 * path into opera, which is the data context of the image control. Insert and open download IwbUrl
 * on one worker thread, while a second thread joins it and then sends every UI change back through
 * the application dispatcher. Local copies go under the temp folder with names built by
 * LocalFileName, and a cached copy is reused where the code checks for one. Callers are notified
 * through the public actions _actionShare, _actionAction and _actionClose.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using SymeRo.CourseMana;
using SymeRo.DrawViewMedia;
using SymeRo.DrawViewPage;
using SymeRo.SaveOpen;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// 作品详情界面
    /// </summary>
    public partial class Particulars : UserControl
    {
        #region 属性
        private ShareLinks _link = null;                                        //分享
        /// <summary>
        /// Receives IwbUrl each time the share button is clicked, even when it is null or empty.
        /// </summary>
        public Action<string> _actionShare;                                     //执行事件
        /// <summary>
        /// Invoked after a courseware has been opened; in the converted-document path it runs on a
        /// worker thread rather than the dispatcher thread.
        /// </summary>
        public Action _actionClose;                                             //关闭微课事件
        /// <summary>
        /// Invoked on the dispatcher thread after a media element has been inserted into the
        /// current page.
        /// </summary>
        public Action _actionAction;                                            //执行事件

        /// <summary>
        /// Slide image paths, paged through by the two slide buttons.
        /// </summary>
        public List<string> SlideImage { get; set; }                            //课件详情下所有的图片集合

        public string FileId { get; set; }                                      //课件的fileid

        /// <summary>
        /// Tracks the state of the excellent toggle; btnText_Click flips it before sending the
        /// matching request, and it stays flipped whatever the response is.
        /// </summary>
        public bool IsBtn = false;                                              //标记布尔值

        /// <summary>
        /// Its text after the last '.' is taken as the file extension for saving, inserting and
        /// opening.
        /// </summary>
        public string IwbUrl { get; set; }                                      //课件的下载地址

        /// <summary>
        /// Data context of imageSource; the slide buttons change the displayed image by setting its
        /// fileName.
        /// </summary>
        public Operation opera = null;

        /// <summary>
        /// Slide position: 0 before any step, otherwise 1-based, so index 1 shows SlideImage[0].
        /// </summary>
        public int index = 0;

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public Particulars()
        {
            // opera is created before InitializeComponent, and imageSource is bound only
            // afterwards, because named XAML elements exist only once InitializeComponent has run.
            opera = new Operation();
            InitializeComponent();
            SlideImage = new List<string>();
            imageSource.DataContext = opera;
        }

        #region 对应界面控件的事件
        /// <summary>
        /// 设为精品按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnText_Click(object sender, RoutedEventArgs e)
        {
            // When the toggle is off, the item is marked with Api_Excellent; otherwise the mark is
            // removed with Api_UnCollection. Both requests send an empty first parameter followed
            // by FileId.
            if (!IsBtn)
            {
                ImageRadioButton BtnRadioButton = sender as ImageRadioButton;
                BtnRadioButton.IsChecked = true;
                IsBtn = true;
                JsonData dataJson = new JsonData();
                var arrayPara = new string[]
                {
                    "",
                    FileId//课件的fileid
                };
                // The handler waits here for the response before any message is shown.
                dataJson = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Api_Excellent, EnumApiType.Builder, arrayPara);

                // IsSucceed is read only when a response was returned; a null response reaches the
                // network warning below.
                bool jsonState = dataJson != null && dataJson.IsSucceed;
                if (dataJson == null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        //网络异常
                        string warn = Application.Current.FindResource("Login_Warn3").ToString();
                        MessageBoxEx.TimeShow(warn);
                    }));
                    return;
                }
                if (jsonState == false)
                {
                    Dictionary<string, string> Dictionarydrfrom = new Dictionary<string, string>();
                    // InterfaceCode supplies a map from status code to resource key for this API.
                    // The first entry whose key equals StatusCode picks the message, and a code
                    // that is not listed shows nothing.
                    Dictionarydrfrom = DrawView.GetInstance().InterfaceCode(EnumApiMethod.Api_Excellent);
                    if (Dictionarydrfrom.Count != 0)
                    {
                        foreach (var item in Dictionarydrfrom)
                        {
                            if (dataJson.StatusCode == item.Key)
                            {
                                // The key is looked up with this.FindResource, so it can come from
                                // the control's own resources as well as from the application's.
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    //系统异常
                                    string warn = this.FindResource(item.Value).ToString();
                                    MessageBoxEx.TimeShow(warn);
                                }));
                                break;
                            }
                        }
                    }
                }
                else
                {
                }
            }
            else
            {
                // Clearing mirrors setting: the button is unchecked and IsBtn is reset before
                // Api_UnCollection is called, with the same null and status-code handling.
                ImageRadioButton BtnRadioButton = sender as ImageRadioButton;
                BtnRadioButton.IsChecked = false;
                IsBtn = false;
                JsonData dataJson = new JsonData();
                var arrayPara = new string[]
                {
                    "",
                    FileId//课件的fileid
                };
                dataJson = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Api_UnCollection, EnumApiType.Builder, arrayPara);

                bool jsonState = dataJson != null && dataJson.IsSucceed;
                if (dataJson == null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        //网络异常
                        string warn = Application.Current.FindResource("Login_Warn3").ToString();
                        MessageBoxEx.TimeShow(warn);
                    }));
                    return;
                }
                if (jsonState == false)
                {
                    Dictionary<string, string> Dictionarydrfrom = new Dictionary<string, string>();
                    Dictionarydrfrom = DrawView.GetInstance().InterfaceCode(EnumApiMethod.Api_UnCollection);
                    if (Dictionarydrfrom.Count != 0)
                    {
                        foreach (var item in Dictionarydrfrom)
                        {
                            if (dataJson.StatusCode == item.Key)
                            {
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    //系统异常
                                    string warn = this.FindResource(item.Value).ToString();
                                    MessageBoxEx.TimeShow(warn);
                                }));
                                break;
                            }
                        }
                    }
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// 向左滑动
        /// </summary>
        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            // Stepping back from index 2 gives 1 and shows SlideImage[0]; stepping back from 1 or
            // 0 pins index at 0 and leaves the current image in place.
            index--;
            if (index <= 0)
            {
                index = 0;
                return;
            }
            else
            {
                opera.fileName = SlideImage[index - 1];
            }
        }

        /// <summary>
        /// 向右滑动
        /// </summary>
        private void NextBtn_Click(object sender, RoutedEventArgs e)
        {
            // Stepping forward stops once index passes SlideImage.Count, so with 3 images index
            // can reach 3 and the last image reached is SlideImage[2].
            index++;
            if (index > SlideImage.Count)
            {
                // Undoes the step so that index never exceeds SlideImage.Count; with an empty
                // list, index stays 0.
                index--;
                return;
            }
            else
            {
                // Any exception raised while showing the slide is caught and reported with the
                // Image_Error text instead of reaching the caller.
                try
                {
                    opera.fileName = SlideImage[index - 1];
                }
                catch (Exception){

                    string Image_Error = Application.Current.FindResource("Image_Error").ToString();
                    Application.Current.Dispatcher.Invoke(new Action(() => {
                        MessageBoxEx.CozyTimeShow(Image_Error);
                    }));
                    
                }
                
            }
        }

        /// <summary>
        /// 收藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Collecting_Click(object sender, RoutedEventArgs e)
        {
            // Sharing runs before the copy, and the clipboard is touched only when IwbUrl has
            // text.
            _actionShare?.Invoke(IwbUrl);
            if (string.IsNullOrEmpty(IwbUrl))
            {
            }
            else
            {
                Clipboard.SetDataObject(IwbUrl);
            }
        }

        /// <summary>
        /// 点击下载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDownLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();

                // Example: a URL ending in 'lesson.iwb' splits into pieces whose last is 'iwb',
                // giving the filter '(iwb) Iwb文件|*.iwb'.
                string[] str = IwbUrl.Split('.');

                dlg.Filter = string.Format("({0}) Iwb文件|*.{0}", str[str.Length - 1]);
                dlg.FilterIndex = 2;

                // The suggested name is the courseware title shown in CoursewareName; the download
                // runs only when the dialog is confirmed.
                dlg.FileName = CoursewareName.Content.ToString();
                if (dlg.ShowDialog() == true)
                    DownloadFile.DownloadHttpFile(IwbUrl, dlg.FileName);   //保存到所选择的路径下
            }
            catch (Exception ex)
            {
                // Any failure here, including Split on a null IwbUrl or an error from the
                // download, is logged and reported with the Login_Warn3 text.
                DrawViewLog.WriteLog(ex.Message);
                string warn = Application.Current.FindResource("Login_Warn3").ToString();
                MessageBoxEx.TimeShow(warn);
            }
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnInsert_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens without an address; otherwise BtnInsert stays disabled until one of
            // the outcomes below re-enables it.
            if (string.IsNullOrEmpty(IwbUrl))
            {

            }
            else
            {
                BtnInsert.IsEnabled = false;

                FrameworkElement element = null;

                // Media is inserted only while the main drawing window is active; otherwise the
                // user is shown Particulars_Warn6 and the button is re-enabled.
                if (DrawView.GetInstance().m_IsMainForm)
                {
                    // Downloads for insertion are kept in the OPEN folder under the temp path and
                    // reused by name.
                    if (!Directory.Exists(CommonVariable.s_TempFilePath + "OPEN"))
                    {
                        Directory.CreateDirectory(CommonVariable.s_TempFilePath + "OPEN");
                    }

                    string path = null;

                    string[] str = null;

                    // The title is read here on the dispatcher thread, because a worker thread
                    // cannot read the label's Content.
                    string name = CoursewareName.Content.ToString();

                    // The download thread fills path and str, and thread1 reads them only after
                    // Join, so both are final by then.
                    Thread thread = new Thread(() => {
                        WinCurrencyLoading loading = null;

                        // The loading window is created through BeginInvoke and later closed
                        // through another BeginInvoke on the same dispatcher; queued at the same
                        // priority they run in order, so the window exists before the queued Close
                        // runs.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            loading = new WinCurrencyLoading();
                            loading.Show();

                        }));

                        str = IwbUrl.Split('.');

                        // Example: the title 'Unit 1' with the extension 'mp4' gives 'Unit 1.mp4',
                        // stored in the OPEN folder under the temp path.
                        string localName = LocalFileName(name, str[str.Length - 1]);

                        // An existing file of that name is used as it is, so a second insert of
                        // the same title and extension skips the download.
                        if (!File.Exists(CommonVariable.s_TempFilePath + "OPEN" + @"\" + localName))
                            path = DownloadFile.DownloadHttpFileResource(IwbUrl, CommonVariable.s_TempFilePath + "OPEN" + @"\" + localName);
                        else
                            path = CommonVariable.s_TempFilePath + "OPEN" + @"\" + localName;
                        
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>{ loading.Close(); }));
                        
                    });
                    thread.Start();

                    Thread thread1 = new Thread(() =>
                    {
                        // Waits for the download to end; a null path means it failed, and the user
                        // gets Login_Warn3 with the button re-enabled.
                        thread.Join();
                        if (path == null)
                        {
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                BtnInsert.IsEnabled = true;
                                string warn = Application.Current.FindResource("Login_Warn3").ToString();
                                MessageBoxEx.TimeShow(warn);
                            }));
                            return;
                        }
                        while (true)
                        {
                            // Polls until the download thread assigns path; the outer loop never
                            // ends on its own, so the return below is its exit once path is set,
                            // and it also runs when no node type matches the extension.
                            while (path != null)
                            {

                                // The extension is compared with exact case, so "JPG" falls to
                                // the default branch and nothing is inserted; in that case the
                                // user is told and BtnInsert is re-enabled below.
                                switch (str[str.Length - 1])
                                {
                                    // Image extensions become an ImageNode. Each node is built
                                    // inside Dispatcher.Invoke because WPF elements have to be
                                    // created on the dispatcher thread to be placed on the page.
                                    case "jpg":
                                    case "png":
                                    case "bmp":
                                    case "jpeg":
                                    case "wmf":
                                    case "gif":
                                        {
                                            Application.Current.Dispatcher.Invoke(new Action(() =>
                                            {
                                                element = new ImageNode(path, false);
                                            }));
                                            break;
                                        }
                                    // Audio extensions become an AudioNode.
                                    case "wav":
                                    case "mp3":
                                    case "wma":
                                    case "mid":
                                    case "ape":
                                    case "flac":
                                    case "asf":
                                    case "vqf":
                                        {
                                            Application.Current.Dispatcher.Invoke(new Action(() =>
                                            {
                                                element = new AudioNode(path);
                                            }));
                                            break;
                                        }

                                    // Video extensions become a VideoNode.
                                    case "avi":
                                    case "wmv":
                                    case "rmvb":
                                    case "rm":
                                    case "mp4":
                                    case "3gp":
                                    case "mkv":
                                    case "mpg":
                                    case "mpe":
                                        {
                                            Application.Current.Dispatcher.Invoke(new Action(() =>
                                            {
                                                element = new VideoNode(path);
                                            }));
                                            break;
                                        }
                                    // Flash matches a few case variants, and path is checked for
                                    // text before a FlashNode is built.
                                    case "FLV":
                                    case "Swf":
                                    case "flv":
                                    case "swf":
                                        {
                                            if (!string.IsNullOrEmpty(path))
                                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                                {
                                                    element = new FlashNode(path);
                                                }));
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }

                                // If no node was built, the insert button is re-enabled and the
                                // user is told.
                                if (element != null)
                                {
                                    // The insert, the _actionAction callback and the
                                    // Particulars_Warn6 confirmation all run together in one
                                    // dispatcher call.
                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        BtnInsert.IsEnabled = true;
                                        if (element != null)
                                        {
                                            PageManager.GetInstance().InsertMedia(element);
                                            _actionAction?.Invoke();
                                            string warn = Application.Current.FindResource("Particulars_Warn6").ToString();
                                            MessageBoxEx.CozyTimeShow(warn);
                                        }
                                    }));
                                }
                                else
                                {
                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        BtnInsert.IsEnabled = true;
                                        string warn = Application.Current.FindResource("Convert_Error").ToString();
                                        MessageBoxEx.TimeShow(warn);
                                    }));
                                }

                                // Returning ends thread1 after a single pass through the switch.
                                return;
                            }
                        }
                    });
                    thread1.Start();}
                else
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        BtnInsert.IsEnabled = true;
                        string warn = Application.Current.FindResource("Particulars_Warn6").ToString();
                        MessageBoxEx.TimeShow(warn);
                    }));
                }
            }
        }

        /// <summary>
        /// 点击打开按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOpen_Click(object sender, RoutedEventArgs e)
        {
            // Declared before downloadFailed, so that lambda captures the variable and closes
            // whichever window is assigned later; while the variable is still null, the Close is
            // skipped.
            WinCurrencyLoading loading = null;
            // A download that yields no path re-enables BtnOpen, closes the loading window and
            // tells the user.
            Action downloadFailed = () => Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                BtnOpen.IsEnabled = true;
                loading?.Close();
                MessageBoxEx.TimeShow(Application.Current.FindResource("Login_Warn3").ToString());
            }));
            // An empty address does nothing, and BtnOpen stays enabled.
            if (string.IsNullOrEmpty(IwbUrl))
            {
            }
            else
            {
                // Files to open are kept in the INSERT folder under the temp path.
                if (!Directory.Exists(CommonVariable.s_TempFilePath + "INSERT"))
                {
                    Directory.CreateDirectory(CommonVariable.s_TempFilePath + "INSERT");
                }
                // BtnOpen stays disabled until the open finishes or fails.
                BtnOpen.IsEnabled = false;

                string path = null;

                string name = CoursewareName.Content.ToString();

                string[] str = null;

                str = IwbUrl.Split('.');

                string localName = LocalFileName(name, str[str.Length - 1]);

                // Only the exact extension 'ppt' is handed to OpenIwbFile; any other extension,
                // including 'PPT', goes through printer conversion below.
                if (str[str.Length-1] == "ppt")
                {
                    // This branch always downloads, with no check for an existing copy, and does
                    // not require the main window to be active.
                    Thread thread = new Thread(() => {
                        
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            loading = new WinCurrencyLoading();
                            loading.Show();
                        }));

                        path = DownloadFile.DownloadHttpFileResource(IwbUrl, CommonVariable.s_TempFilePath + "INSERT" + @"\" + localName);
                    });
                    thread.Start();

                    Thread thread1 = new Thread(() =>
                    {
                        // After Join, a null path reports failure; otherwise the file is opened.
                        thread.Join();
                        if (path == null)
                        {
                            downloadFailed();
                            return;
                        }
                        bool flag = true;

                        while (flag)
                        {
                            while (path != null)
                            {
                                // One dispatcher call shows the main window, records the start
                                // time, increments Count_PrepareLessons, opens the file through
                                // OpenIwbFile, re-enables BtnOpen, calls _actionClose and closes
                                // the loading window.
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    DrawView.GetInstance().curMainWindow.Show();
                                    DrawView.GetInstance().m_StartPrepareLessons = DateTime.Now;

                                    DrawView.GetInstance().Count_PrepareLessons++;
                                    CourseManager.GetInstance().m_isActivate = false;
                                    DrawView.GetInstance().m_IsMainForm = true;

                                    OpenIwbFile openIwbFile = new OpenIwbFile();
                                    openIwbFile.OpenFile(path, 0, "");
                                    BtnOpen.IsEnabled = true;
                                    // Clearing flag inside the Invoke lets the outer loop stop
                                    // after the inner break.
                                    flag = false;
                                    _actionClose?.Invoke();
                                    //加载展示页
                                    loading.Close();
                                }));
                                break;
                            }
                        }
                    });
                    thread1.Start();

                }
                else
                {
                    // Conversion runs only while the main drawing window is active; otherwise
                    // Particulars_Warn6 is shown and BtnOpen is re-enabled.
                    if (DrawView.GetInstance().m_IsMainForm)
                    {
                        //加载展示页
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            loading = new WinCurrencyLoading();
                            loading.Show();
                        }));

                        Thread thread = new Thread(() => {
                            // A cached copy in INSERT is reused; otherwise the file is downloaded
                            // there.
                            if (File.Exists(CommonVariable.s_TempFilePath + "INSERT" + @"\" + localName))
                                path = CommonVariable.s_TempFilePath + "INSERT" + @"\" + localName;
                            else
                                path = DownloadFile.DownloadHttpFileResource(IwbUrl, CommonVariable.s_TempFilePath + "INSERT" + @"\" + localName);
                        });
                        thread.Start();

                        // isOk and path together keep the conversion loop to a single pass, and
                        // every exit clears one or both of them.
                        bool isOk = true;

                        Thread thread1 = new Thread(() =>
                        {
                            thread.Join();
                            if (path == null)
                            {
                                downloadFailed();
                                return;
                            }
                            // The download thread has ended here, and a null path was reported
                            // above; clearing path together with isOk is what lets the loops exit.
                            while (isOk)
                            {
                                while (!string.IsNullOrEmpty(path))
                                {
                                    // Converted output goes to OPENPPT, which is deleted after
                                    // both a completed and a failed page build, so a later
                                    // conversion does not pick up old pages.
                                    if (!Directory.Exists(CommonVariable.s_TempFilePath + "OPENPPT"))
                                    {
                                        Directory.CreateDirectory(CommonVariable.s_TempFilePath + "OPENPPT");
                                    }

                                    // Conversion prints through the printer named
                                    // "ConvertPrinter", so it must be the system default first; if
                                    // that fails, BtnOpen is re-enabled, the loading window is
                                    // closed and both loops stop.
                                    if (!ChangeDefaultPrinter("ConvertPrinter"))
                                    {
                                        Application.Current.Dispatcher.Invoke(new Action(() =>
                                        {
                                            BtnOpen.IsEnabled = true;
                                            loading?.Close();
                                        }));
                                        isOk = false;
                                        path = "";
                                        return;
                                    }

                                    // DocConvert writes the document's pages into OPENPPT; an
                                    // empty folder afterwards is treated as a failed conversion
                                    // and reported with Convert_Error.
                                    OpenExternalResources.DocConvert(path, CommonVariable.s_TempFilePath + "OPENPPT" + @"\");

                                    DirectoryInfo dirInfo = new DirectoryInfo(CommonVariable.s_TempFilePath + "OPENPPT");
                                    if (dirInfo.GetFiles().Length + dirInfo.GetDirectories().Length == 0)
                                    {
                                        Application.Current.Dispatcher.Invoke(new Action(() =>
                                        {
                                            string warn = Application.Current.FindResource("Convert_Error").ToString();
                                            MessageBoxEx.CozyTimeShow(warn);
                                            isOk = false;
                                            BtnOpen.IsEnabled = true;
                                            loading.Close();
                                            path = "";
                                        }));
                                        break;
                                    }

                                    // Only the bare file names are kept, split on backslashes, so
                                    // the matching below looks at names rather than folders.
                                    string[] files = Directory.GetFiles(CommonVariable.s_TempFilePath + "OPENPPT");
                                    // Maps page number to file name; it starts empty and is filled
                                    // from the highest page down.
                                    Dictionary<int, string> directory = new Dictionary<int, string>();
                                    List<string> fileNames = new List<string>();
                                    foreach (string file in files)
                                    {
                                        string[] parts = file.Split('\\');
                                        fileNames.Add(parts[parts.Length - 1]);
                                    }

                                    //按页码排列转换出的图片
                                    for (int page = files.Length; page > 1; page--)
                                    {
                                        // Pages are matched from the highest number down. For
                                        // example, with 12 files the name holding '12' is claimed
                                        // before page 2 or page 1 could match it. Each match is
                                        // removed from fileNames, so every name is used at most
                                        // once.
                                        for (int s = 0; s < fileNames.Count; s++)
                                        {
                                            if (fileNames[s].Contains(page.ToString()))
                                            {
                                                directory[page] = fileNames[s];
                                                fileNames.RemoveAt(s);
                                                break;
                                            }
                                        }
                                    }
                                    // Page 1 is never searched for: it takes what is left,
                                    // choosing the longer of the first two names if more than one
                                    // remains. At least one name is always left, since the loop
                                    // removes at most files.Length - 1 names. Example: with p1, p2
                                    // and p3, page 3 takes p3, page 2 takes p2, and p1 is left for
                                    // page 1.
                                    if (fileNames.Count > 1)
                                        directory[1] = fileNames[0].Length > fileNames[1].Length ? fileNames[0] : fileNames[1];
                                    else
                                        directory[1] = fileNames[0];

                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        // The page rebuild starts with RemovePage, then marks the
                                        // main window as active and shows it, all on the
                                        // dispatcher thread.
                                        PageManager.GetInstance().RemovePage();
                                        DrawView.GetInstance().curMainWindow.Show();
                                        DrawView.GetInstance().m_StartPrepareLessons = DateTime.Now;
                                        CourseManager.GetInstance().m_isActivate = false;
                                        DrawView.GetInstance().m_IsMainForm = true;
                                    }));

                                    try
                                    {
                                        // Each page is added in its own synchronous Invoke, so the
                                        // lambda reads i before the loop advances. Pages past 120
                                        // are skipped, and an image whose IsImageRrror is set
                                        // leaves its page empty.
                                        for (int i = 1; i < directory.Count + 1; i++)
                                        {
                                            Application.Current.Dispatcher.Invoke(new Action(() =>
                                            {
                                                if (i <= 120)
                                                {
                                                    PageManager.GetInstance().AddPage();
                                                    ImageNode image = new ImageNode(CommonVariable.s_TempFilePath + "OPENPPT" + @"\" + directory[i], false);
                                                    if (!image.IsImageRrror)
                                                    {
                                                        PageManager.GetInstance().InsertMedia(image);
                                                    }
                                                }
                                            }));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure while building pages closes the loading
                                        // window, re-enables BtnOpen, deletes OPENPPT and logs the
                                        // message; _actionClose is not called.
                                        Application.Current.Dispatcher.Invoke(new Action(() =>
                                        {
                                            loading.Close();
                                            BtnOpen.IsEnabled = true;
                                            DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + "OPENPPT", false);
                                        }));
                                        DrawViewLog.WriteLog(ex.Message);
                                        isOk = false;
                                        break;
                                    }

                                    // On success the folder is deleted from the worker thread, and
                                    // _actionClose runs on that thread too. Then path and isOk are
                                    // cleared to end both loops.
                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        loading.Close();
                                        BtnOpen.IsEnabled = true;
                                    }));
                                    DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + "OPENPPT", false);
                                    _actionClose?.Invoke();
                                    path = "";
                                    isOk = false;
                                    break;
                                }
                            }
                        });
                        thread1.Start();
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            BtnOpen.IsEnabled = true;
                            string warn = Application.Current.FindResource("Particulars_Warn6").ToString();
                            MessageBoxEx.TimeShow(warn);
                        }));
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 由课件名称和扩展名生成本地文件名（不含目录）
        /// </summary>
        private static string LocalFileName(string name, string extension)
        {
            // Example: the title 'Unit:1' with the extension 'iwb' gives 'Unit_1.iwb', since ':'
            // is in the invalid-name set. Characters such as '/' or '?' taken from the URL's tail
            // are replaced the same way.
            string fileName = name + "." + extension;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(c, '_');
            }
            // A name made only of dots, such as '.' from an empty title and an empty extension,
            // would name a folder rather than a file, so its dots become underscores, giving '_'.
            if (fileName.Trim('.').Length == 0)
            {
                fileName = fileName.Replace('.', '_');
            }
            return fileName;
        }

        /// <summary>
        /// 根据打印机的名称设置默认打印机
        /// </summary>
        /// <param name="name">打印机的名称</param>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool SetDefaultPrinter(string name);
        /// <summary>
        /// Sets the Windows default printer by name through SetDefaultPrinter in winspool.drv. On
        /// failure it shows a fixed message through Dispatcher.Invoke, which lets worker threads
        /// call it, and returns false.
        /// </summary>
        public static bool ChangeDefaultPrinter(string name)
        {
            bool success = SetDefaultPrinter(name);
            if (!success)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    //设置默认打印机失败！
                    MessageBoxEx.TimeShow("设置默认打印机失败！");
                }));
                return false;
            }
            return true;
        }
    }
}
