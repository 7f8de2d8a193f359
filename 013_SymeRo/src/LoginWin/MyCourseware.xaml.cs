/*
 * Shows the signed-in user's cloud courseware as a WPF user control: a list of groups (folders)
 * and courseware files fetched from web API calls, with search, create, rename, delete, move,
 * copy, download, share and open actions. The main list is loaded by GetGroup, which fetches one
 * group on a worker thread, hands the sorted entries to DrawView.ReadJson and then has a second
 * thread call ConvertLocal, which reads OnlineClassware.json back into CoursewareList. DeleteDir
 * removes that cache and CurClassID.json before most reloads. A second list, CoursewareMove,
 * serves as the move/copy target picker and is filled synchronously by GetFolder. Navigation depth
 * lives in two static stacks of group ids, DoubleClick for the main list and MoveDoubleClick for
 * the picker. Many handlers share selection fields (SelectCourse, SelectGroupID,
 * DoubleMoveGroupID, IsCopy, IsAll) that click and selection handlers set beforehand, so an action
 * works on whatever was selected last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Win32;
using System.Net;
using System.IO;
using SymeRo.SaveOpen;
using SymeRo.DrawViewPage;
using Newtonsoft.Json;
using DrawView_CommonLib;
using DrawView_UIResource;
using Newtonsoft.Json.Linq;
using SymeRo.CourseMana;
using System.ComponentModel;
using SymeRo.Properties;
using SymeRo.TextNode;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Threading;
using System.Windows.Threading;
using WinForms = System.Windows.Forms;

using System.Data.SQLite;
using System.IO.Compression;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// 520需求改造 我的课件 大界面
    /// </summary>
    public partial class MyCourseware : UserControl
    {
        /// <summary>
        /// Resets the instance flags and the instance group to the root "/" and focuses the search
        /// box; no data is loaded here, so the list stays empty until Init is called.
        /// </summary>
        public MyCourseware()
        {
            InitializeComponent();
            IsCopy = false;
            number = 0;
            tempDir = string.Empty;
            Ispress = false;
            GroupID = "/";
            IsGroup = false;
            IsSpaceSize = false;
            IsAll = false;
            ImportText.Focus();
        }
       
        /// <summary>
        /// Callbacks supplied by the hosting window. Each is checked for null before it is invoked,
        /// so a host may leave any of them unset; CloseWindows is used by the close button and
        /// CloseWin whenever a courseware is opened.
        /// </summary>
        public Action CloseWindows;
        public Action CloseWin;
        public Action ShrinkWindos;
        public Action MagnifyWindows;
        /// <summary>
        /// Receives the selected courseware's file path from shareBtn_Click before that path is
        /// copied to the clipboard.
        /// </summary>
        public Action<string> _actionShare;
        /// <summary>
        /// Raised by GetUserInformation after the user record has been filled from the server, just
        /// before Init reloads the list.
        /// </summary>
        public Action LoginOKUser;
        #region 数据定义
        private ShareLinks link;
        private bool IsActivate = false;
        /// <summary>
        /// Total byte count of the download in progress, taken from the response's ContentLength.
        /// It is static and overwritten by each DownloadCourseware call, and SetProgressBar divides
        /// by whatever it holds at that moment.
        /// </summary>
        private static double MaxSize;
        /// <summary>
        /// Chooses the endpoint in BtnMoveCourse_Click: true sends GroupCopy, false sends
        /// GroupMove. BtnCopy_Click and CopyMenu_Click set it; the cancel handler and
        /// BtnMoveCourse_Click clear it.
        /// </summary>
        private bool IsCopy = false;
        /// <summary>
        /// Cache folder for downloaded courseware, a subfolder of the shared temp path ending in a
        /// backslash. It is declared as object, so it joins with file names only through string
        /// concatenation.
        /// </summary>
        private static object RootDirectory = DrawView_CommonLib.CommonVariable.s_TempFilePath + "课件\\";
        /// <summary>复制、剪切的课件总数</summary>
        private int number = 0;
        /// <summary>用来保存路径名称</summary>
        private static string Movehierarchy = "";
        /// <summary>加载中课件缓存路径</summary>
        private string tempDir;
        /// <summary>当前组id</summary>
        private static string GroupId = "/";
        /// <summary>文件夹和根目录全局路径</summary>
        private static List<string> DoubleClick;
        /// <summary>用来点击双击获取根目录</summary>
        private static List<string> MoveDoubleClick;
        /// <summary>
        /// Read only by CoursewareList_MouseLeave; every assignment in this class sets it to false,
        /// so leaving a row always goes on to clear that row's move highlight.
        /// </summary>
        private bool Ispress = false;
        /// <summary>下载课件进度条</summary>
        private static string IsDownloadSize = "";
        /// <summary>落下课件id</summary>
        private static string DoubleMoveGroupID = null;
        /// <summary>修改组名所需要的id</summary>
        private static string SelectGroupID = "/";
        /// <summary>修改课件所需要的路径</summary>
        private static string SelectSystemName = string.Empty;
        /// <summary>修改课件所需要的md5</summary>
        private static string SelectFileMd5 = string.Empty;
        /// <summary>修改课件所需要的文件大小</summary>
        private static string SelectFileSize = string.Empty;
        /// <summary>判断选中列表</summary>
        private static bool IsSelectFile = false;
        /// <summary>记录选中的课件</summary>
        private Courseware SelectCourse;
        /// <summary>使用公共属性</summary>
        private DrawViewLogin login;
        /// <summary>
        /// Wait window shown while the open courseware is saved before a different one is opened;
        /// held in a field so the catch block can close it if the save throws.
        /// </summary>
        private WaitLoading waitLoading;
        /// <summary>
        /// Localized network-failure text, looked up once from application resources when the class
        /// is first used; Application.Current must already contain that resource, or the type fails
        /// to initialize.
        /// </summary>
        private static string NetworkConnectionFailed = Application.Current.FindResource("DrawView_UC_Manager_CommonIPage_CheckNetTip").ToString();
        /// <summary>
        /// Instance group id. NewCourseware_Click and BtnNewCourse_Click use it as the parent of a
        /// new group. It is separate from the static GroupId, which GetGroup, ConvertLocal and the
        /// refresh button read, and the two are updated at different points.
        /// </summary>
        private string GroupID = "/";
        //判断最后一级目录 用于不刷新广告
        private bool IsGroup = false;
        /// <summary>
        /// True while GetSpaceSize is working; CloudSpaceSize starts no new thread while it is set.
        /// </summary>
        private bool IsSpaceSize = false;
        /// <summary>
        /// True after a double-click has selected a name's whole text. The row double-click
        /// handlers then stop, so that double-click is not treated as opening or entering the item.
        /// The next mouse down on a name box or a focus loss clears it.
        /// </summary>
        private bool IsAll = false;
        #endregion
        /// <summary>
        /// 我的课件初始化
        /// </summary>
        public void Init()
        {
            // Both navigation stacks are rebuilt here, so Init must run before any handler that
            // pushes to DoubleClick. SelectCourse gets an empty Courseware, so handlers that read
            // it before any row is selected do not meet null.
            DoubleClick = new List<string>();
            MoveDoubleClick = new List<string>();
            SelectCourse = new Courseware(null, null, null, null, 0, null, null);
            GroupId = "/";
            BtnReturn.IsEnabled = false;
            // Offline: shows the empty panel. Its sign-in text is shown only when no user is
            // logged in. The list and toolbar are left as they were.
            if (!NetCore.IsConnectedInternet())
            {
                //没有网的情况下 “我的课件”将不可点
                AbsolutelyEmpty.Visibility = Visibility.Visible;
                if (DrawView.GetInstance().m_Islogin)
                    Text.Visibility = Visibility.Collapsed;
                else
                    Text.Visibility = Visibility.Visible;
            }
            else
            {
                // Signed in and online: loads the root group in the background and starts the
                // cloud-space gauge.
                if (DrawView.GetInstance().m_Islogin)
                {
                    GetGroup("/");

                    CloudSpaceSize();
                }
                else
                {
                    // Online but signed out: m_Islogin is false here, so the empty panel appears
                    // with its sign-in text. The toolbar is disabled until a later GetGroup
                    // succeeds and re-enables it.
                    AbsolutelyEmpty.Visibility = Visibility.Visible;
                    if (DrawView.GetInstance().m_Islogin)
                        Text.Visibility = Visibility.Collapsed;
                    else
                        Text.Visibility = Visibility.Visible;
                    Btnrefresh.IsEnabled = false;
                    BtnReturn.IsEnabled = false;
                    NewCourseware.IsEnabled = false;
                    Compile.IsEnabled = false;
                    ImportText.IsEnabled = false;
                }
            }

        }
        /// <summary>
        /// 从网上下载课件
        /// </summary>
        /// <param name="FileName">文件名称</param>
        private string DownloadCourseware(string FileName,string loacl)
        {
            // Streams the file at the FileName URL into the cache folder under the name loacl and
            // returns the full local path. If any step throws, the message is logged and null is
            // returned. Progress is reported after every chunk through SetProgressBar, which
            // relies on MaxSize being set from this response first.
            try
            {
                // Shows the progress overlay on the UI dispatcher and pumps pending messages, so
                // it paints before the blocking request starts.
                gridded.Dispatcher.Invoke(delegate
                {
                    gridded.Visibility = Visibility.Visible;
                    //更新自身UI
                    WinForms.Application.DoEvents();
                });
                string tempDir = DrawView_CommonLib.CommonVariable.s_TempFilePath + "课件\\";
                // Also stored in the tempDir field, replacing the path of any earlier download.
                this.tempDir = tempDir + loacl;
                System.Net.WebResponse response = null;
                System.Net.WebRequest request = System.Net.WebRequest.Create(FileName);
                response = request.GetResponse();
                // ContentLength is -1 when the server sends no length; the percentage computed in
                // SetProgressBar then comes out negative and never reaches 100.
                MaxSize = response.ContentLength; //课件总大小
                Stream s = response.GetResponseStream();
                Stream so = new FileStream(this.tempDir, FileMode.Create);
                //设置1024B缓冲区 逐次读取
                byte[] by = new byte[1024];
                double osSize = 0;//已经下载数据总大小
                // Copies in 1024-byte chunks until Read returns 0. For example, a 2500-byte body
                // is written as 1024, 1024 and 452 bytes, and SetProgressBar sees running totals
                // of 1024, 2048 and 2500.
                int osize = s.Read(by, 0, by.Length);
                while (osize > 0)
                {
                    so.Write(by, 0, osize);
                    osSize += osize;
                    SetProgressBar(osSize);
                    osize = s.Read(by, 0, by.Length);
                }
                s.Close();
                so.Close();
                // Hides the overlay only after the whole body has been written and both streams
                // closed.
                gridded.Dispatcher.Invoke(delegate
                {
                    gridded.Visibility = Visibility.Collapsed;
                    //更新自身UI
                    WinForms.Application.DoEvents();
                });
                return this.tempDir;
            }
            catch (Exception ex)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message);
                return null;
            }

        }
        /// <summary>
        /// 设置加载比图条进度值
        /// </summary>
        /// <param name="value">已下载大小</param>
        public void SetProgressBar(double value)
        {
            // Turns the downloaded byte count into a percentage of MaxSize through a round trip
            // via string. For example, 2048 of 4096 bytes gives 0.5, then 50, and the text "50%".
            string str = (value / MaxSize).ToString();
            //设置显示课件下载进度条格式
            double percent = Convert.ToDouble(str) * 100;
            //课件下载提示
            string Downloadofthecourse = Application.Current.FindResource("DrawView_UC_MyCourse_DownloadTheCourseware").ToString();
            // Stored in the static IsDownloadSize. ListBoxItem_MouseDoubleClick opens a freshly
            // downloaded file only if this text contains "100", which a finished download produces
            // as "100%".
            IsDownloadSize = percent.ToString("") + "%";
            // The bar is set through the control's own dispatcher, so this can be called from a
            // non-UI thread. Invoke waits until the value is applied and messages have been
            // pumped.
            this.Dispatcher.Invoke((Action)(() =>
            {
                Progress.Value = Convert.ToDouble(percent.ToString(""));
                System.Console.WriteLine(Progress.Value);
                //更新自身UI
                WinForms.Application.DoEvents();
            }));
        }
        /// <summary>
        /// 我的课件搜索
        /// </summary>
        private void SearchBtn_Click(object sender, RoutedEventArgs e)
        {
            // Searches by the text in ImportText. Nothing happens offline or when no user is
            // signed in.
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }
            JsonData result = new JsonData();
            // The parameter array alternates names and values: the group slot is fixed to the root
            // "/" and the DeviceCode slot carries the search text.
            string[] requestParams = { "StudentCode", "/", "DeviceCode", ImportText.Text };
            result = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GroupSearch, EnumApiType.Path, requestParams);

            //网络请求失败
            if (result == null)
            {
                // A null result means the request itself failed rather than the search, so the
                // shared network-failure toast is shown instead of the not-found toast.
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                }));
                return;
            }
            bool IsExixt = result.IsSucceed;
            string Not_FindCourse = Application.Current.FindResource("DrawView_UC_MyCourse_NotCourse").ToString();
            if (IsExixt)
            {
                bool iscourse = false;
                List<Courseware> ListData = new List<Courseware>();
                // Each array element becomes a Courseware row with "/" passed in the size
                // position, as GetFolder does. GetGroup instead passes the server's FileSize.
                JArray json = (JArray)JsonConvert.DeserializeObject(result.data);
                if (json != null)
                {
                    foreach (var q in json)
                    {
                        Courseware courseware = new Courseware(q["GroupId"].ToString(), q["Name"].ToString(), q["Time"].ToString(), "/", (int)q["IsActived"], q["FilePath"].ToString(), q["OutlineMD5"].ToString());
                        ListData.Add(courseware);
                        iscourse = true;
                    }
                    // An empty array still replaces the list, leaving it empty, and also shows the
                    // not-found toast.
                    if (!iscourse)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            MessageBoxEx.TimeShow(Not_FindCourse);
                        });
                    }
                    // The results are bound directly, without writing OnlineClassware.json, so the
                    // refresh button reloads the current group and replaces the search results.
                    CoursewareList.ItemsSource = ListData;
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MessageBoxEx.TimeShow(Not_FindCourse);
                    });
                }
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageBoxEx.TimeShow(Not_FindCourse);
                });
            }
        }
        /// <summary>
        /// 我的课件右键列表
        /// </summary>
        private void CoursewareList_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Builds a context menu from localized strings. For group entries it has Open, Move
            // and Delete. For courseware entries it has Open, a rename-labelled entry wired to
            // shareBtn_Click, Download, Move, Copy and Delete.
            string Open_Str = Application.Current.FindResource("DrawView_UC_MyCourse_Open").ToString();
            string Move_Str = Application.Current.FindResource("DrawView_UC_MyCourse_Move").ToString();
            string Delete_Str = Application.Current.FindResource("DrawView_UC_MyCourse_Delete").ToString();
            string RenameFile_Str = Application.Current.FindResource("DrawView_UC_MyCourse_RenameFile").ToString();
            string Download_Str = Application.Current.FindResource("DrawView_UC_MyCourse_Download").ToString();
            string Copy_Str = Application.Current.FindResource("DrawView_UC_MyCourse_Copy").ToString();
            // Runs once per selected item, building and opening a separate menu for each.
            // BtnMore_Click calls this handler with null arguments, which works because neither
            // argument is read.
            foreach (object item in CoursewareList.SelectedItems)
            {
                Courseware courseware = item as Courseware;
                // Every menu item uses the "ListBox" style found through this control's resources;
                // FindResource throws if it cannot be found.
                Style style = (Style)this.FindResource("ListBox");
                ContextMenu cot = new ContextMenu();


                // IsFile true marks a group: Open, which these entries call, navigates into such
                // an item instead of loading a document.
                if (courseware.IsFile == true)
                {
                    MenuItem OpenLesson = new MenuItem();
                    OpenLesson.Header = Open_Str;
                    OpenLesson.Style = style;
                    OpenLesson.Click += OpenMenu_Click;
                    cot.Items.Add(OpenLesson);


                    MenuItem RemoveLesson = new MenuItem();
                    RemoveLesson.Header = Move_Str;
                    RemoveLesson.Style = style;
                    RemoveLesson.Click += MoveMenu_Click;
                    cot.Items.Add(RemoveLesson);

                    MenuItem DelLesson = new MenuItem();
                    DelLesson.Header = Delete_Str;
                    DelLesson.Style = style;

                    DelLesson.Click += DelMenu_Click;
                    cot.Items.Add(DelLesson);
                    // Setting IsOpen shows the menu at once, instead of waiting for the list's own
                    // context-menu handling.
                    cot.IsOpen = true;
                }
                else
                {
                    MenuItem OpenLesson = new MenuItem();
                    OpenLesson.Header = Open_Str;
                    OpenLesson.Style = style;

                    OpenLesson.Click += OpenMenu_Click;
                    cot.Items.Add(OpenLesson);

                    MenuItem Rename = new MenuItem();
                    Rename.Header = RenameFile_Str;
                    Rename.Style = style;

                    Rename.Click += shareBtn_Click;
                    cot.Items.Add(Rename);

                    MenuItem DownloadLesson = new MenuItem();
                    DownloadLesson.Header = Download_Str;
                    DownloadLesson.Style = style;

                    DownloadLesson.Click += Download;
                    cot.Items.Add(DownloadLesson);

                    MenuItem Reproduce = new MenuItem();
                    Reproduce.Header = Move_Str;
                    Reproduce.Style = style;
                    Reproduce.Click += MoveMenu_Click;
                    cot.Items.Add(Reproduce);

                    MenuItem EditFile = new MenuItem();
                    EditFile.Header = Copy_Str;
                    EditFile.Style = style;

                    EditFile.Click += CopyMenu_Click;
                    cot.Items.Add(EditFile);

                    MenuItem DelFile = new MenuItem();
                    DelFile.Header = Delete_Str;
                    DelFile.Style = style;

                    DelFile.Click += DelMenu_Click;
                    cot.Items.Add(DelFile);
                    cot.IsOpen = true;
                }
                CoursewareList.ContextMenu = cot.ContextMenu;
            }
        }
        /// <summary>
        /// 打开课件
        /// </summary>
        private void OpenMenu_Click(object sender, RoutedEventArgs e)
        {
            // Runs Open on the dispatcher and pumps messages afterwards, so state changes made
            // while opening are painted before the handler returns.
            this.Dispatcher.Invoke(delegate
            {
                Open();
                //更新自身UI
                WinForms.Application.DoEvents();
            });

        }
        private void MoveMenu_Click(object sender, RoutedEventArgs e)
        {
            // Checks the right-clicked row, so BtnMove_Click finds at least one checked item, then
            // opens the target picker with null sender and arguments.
            SelectCourse.Iseditable = true;
            BtnMove_Click(null, null);
        }
        private void Open()
        {
            // Works on SelectCourse, which CoursewareList_Selected sets. A courseware whose
            // DownloadLocal file exists is opened from there; otherwise the double-click path
            // runs, which checks the MD5 and downloads if needed.
            if (!SelectCourse.IsFile)
            {
                //根据课件路径判断文件夹是否存在
                if (!File.Exists(SelectCourse.DownloadLocal))
                {
                    //调用文件下载
                    ListBoxItem_MouseDoubleClick(null, null);
                }
                else
                {
                    // The host window is closed before the main window is shown. The
                    // prepare-lessons start time and counter are updated on every open through
                    // this branch.
                    if (CloseWin != null)
                    {
                        CloseWin();
                    }

                    DrawView.GetInstance().curMainWindow.Show();
                    DrawView.GetInstance().m_StartPrepareLessons = System.DateTime.Now;
                    DrawView.GetInstance().Count_PrepareLessons++;

                    if (!string.IsNullOrEmpty(SelectCourse.DownloadLocal))
                    {
                        string CourseSrc = System.IO.Path.GetExtension(SelectCourse.DownloadLocal);
                        // Only the exact lower-case extension ".iwb" is passed to OpenIwbFile; any
                        // other extension leaves the main window shown with nothing loaded.
                        if (CourseSrc == ".iwb")
                        {
                            OpenIwbFile iwbOpenManager = new OpenIwbFile();
                            iwbOpenManager.OpenFile(SelectCourse.DownloadLocal, 1, SelectCourse.CoursewareName);
                            CourseManager.GetInstance().m_isActivate = false;
                        }
                    }
                }
            }
            else
            {
                // Group branch: pushes each selected group's id onto DoubleClick so
                // BtnReturn_Click can step back, removes the cached list files and loads the
                // group's contents.
                ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
                List<Courseware> ListData = new List<Courseware>();
                if (collectionView == null) return;
                ListData = (List<Courseware>)collectionView.SourceCollection;
                foreach (object item in CoursewareList.SelectedItems)
                {
                    Courseware courseware = item as Courseware;
                    //根据courseware.CoursewareGroupId值来判断
                    DoubleClick.Add(courseware.CoursewareGroupId);

                }
                CoursewareList.Items.Refresh();
                DeleteDir();
                // The static GroupId is set before GetGroup, so the worker's return-button check
                // sees the group being entered.
                GroupId = SelectCourse.CoursewareGroupId;
                GetGroup(SelectCourse.CoursewareGroupId);
            }
        }
        private void BtnMore_Click(object sender, RoutedEventArgs e)
        {
            // Reuses the right-click builder, so the menu lists actions for whatever rows are
            // currently selected.
            CoursewareList_MouseRightButtonUp(null, null);
        }
        /// <summary>
        /// 重命名
        /// </summary>
        private void rename_Click(object sender, RoutedEventArgs e)
        {
            // Walks up from the clicked button to the row's Grid, then down through the panels
            // named spMineThree and spMineCommnetListFive, matched by name.
            Grid grid = ((sender as ImageButton).Parent as StackPanel).Parent as Grid;
            // Both panels start as new empty StackPanels. If a named panel is not found, the later
            // loops have no children to visit and nothing changes.
            StackPanel UserNamePanel = new StackPanel();
            StackPanel UserPanel = new StackPanel();
            foreach (var item in grid.Children)
            {
                if (item is StackPanel)
                {
                    var panel = (item as StackPanel);
                    if (panel.Name == "spMineThree")
                    {
                        UserNamePanel = (item as StackPanel);
                        break;
                    }
                }
            }
            foreach (var item in UserNamePanel.Children)
            {
                if (item is StackPanel)
                {
                    var panel = (item as StackPanel);
                    if (panel.Name == "spMineCommnetListFive")
                    {
                        UserPanel = (item as StackPanel);
                        break;
                    }
                }
            }
            // In the found panel, a TextBox switches to the "textbox" style and gets focus with
            // the caret at its end. The MineGroupID text block supplies SelectGroupID. A
            // CheckBox's state goes to IsSelectFile, which UserName_LostFocus uses to choose
            // between file rename and group rename.
            foreach (var item in UserPanel.Children)
            {
                if (item is TextBox)
                {
                    var textBox = (item as TextBox);
                    textBox.Style = (Style)this.FindResource("textbox");
                    textBox.Focus();
                    textBox.SelectionStart = textBox.Text.Length;
                }
                else if (item is TextBlock)
                {
                    var textBlock = (item as TextBlock);
                    if (textBlock.Name == "MineGroupID")
                    SelectGroupID = textBlock.Text;
                }
                else if (item is CheckBox)
                {
                    var checkBox = (item as CheckBox);
                    IsSelectFile = checkBox.IsChecked.Value;
                }
            }
        }
        /// <summary>
        /// Asks for a save location through FileManager's dialog. An empty result ends the handler.
        /// Otherwise the file is fetched only when DownloadFile reports that the URL exists, though
        /// the row's progress indicator is shown either way.
        /// </summary>
        private void Download(object sender, RoutedEventArgs e)
        {
            string savepath = "";
            // Isdownload is set before the dialog, so it stays set even when the dialog returns no
            // path.
            SelectCourse.Isdownload = true;
            string fileSavePath = FileManager.GetInstance().SaveDialog(ref savepath, SelectCourse.CoursewareName);
            if (!string.IsNullOrEmpty(fileSavePath))
            {
                string GroupId = SelectCourse.CoursewareGroupId;
                string downloadfile = SelectCourse.CourseFilePath;
                if (DownloadFile.HttpFileExist(downloadfile))
                {
                    DownloadFile.DownloadHttpFile(downloadfile, fileSavePath, GroupId);//这个函数是另一个类DownloadFile.cs的
                }
                SelectCourse.IsdownloadVisibility = true;
                // actiongroup is attached to the static DownloadFile.ActionGroup event after the
                // download call has been made; it receives a progress value and a group id.
                DownloadFile.ActionGroup += actiongroup;
            }
        }
        public void actiongroup(string value, string group)
        {
            // value must parse as a number; it is reformatted as a percentage and written to the
            // matching row. For example, "42" is shown as "42%".
            double percent = Convert.ToDouble(value);
            string IsDownloadSize = percent.ToString("") + "%";
            //课件下载提示
            string Downloadofthecourse = Application.Current.FindResource("DrawView_UC_MyCourse_DownloadTheCourseware").ToString();
            // Finds the row by group id and updates only the first match, because the loop breaks
            // after it.
            foreach (object item in CoursewareList.Items)
            {
                Courseware courseware1 = item as Courseware;

                if (courseware1.CoursewareGroupId == group)
                {
                    courseware1.DownloadSize = IsDownloadSize;
                    // Once the text contains "100", the row switches to the completed label and is
                    // marked downloaded. After a one-second pause on the calling thread, its
                    // progress indicator is hidden.
                    if (IsDownloadSize.Contains("100"))
                    {
                        courseware1.DownloadSize = Downloadofthecourse;
                        courseware1.Isdownload = true;
                        System.Threading.Thread.Sleep(1000);
                        courseware1.IsdownloadVisibility = false;
                    }
                    break;
                }
            }

        }
        /// <summary>
        /// 重命名课件或课程组名
        /// </summary>
        private void RechristenMenu_Click(object sender, RoutedEventArgs e)
        {
            // Shows the name editor on the selected row through its IsTextVisibility flag and
            // stores the row's group id in SelectFileSize.
            SelectCourse.IsTextVisibility = true;
            SelectFileSize = SelectCourse.CoursewareGroupId;
        }
        /// <summary>
        /// 删除 组或课件
        /// </summary>
        private void DelMenu_Click(object sender, RoutedEventArgs e)
        {
            // Deletes through GroupDeleteList, inside a dispatcher call. The loop leaves the last
            // selected item's id, file flag and file name in the locals, so the single request
            // covers that item.
            this.Dispatcher.Invoke(delegate
            {
                bool IsFile = false;
                string systemname = null;

                string delstr = "";
                foreach (object item in CoursewareList.SelectedItems)
                {
                    Courseware courseware = item as Courseware;
                    IsFile = courseware.IsFile;
                    delstr = courseware.CoursewareGroupId;
                    string name = courseware.CourseFilePath;
                    // The file name is the last '/' segment of CourseFilePath. For example,
                    // "a/b/c.iwb" yields "c.iwb", and a path without '/' yields the whole path.
                    string[] strArry = name.Split('/');
                    systemname = strArry[strArry.Length - 1];
                    // Deleting the courseware that is currently open is refused: a toast is shown
                    // and no request is sent.
                    if (DrawView.GetInstance().m_openSystemFileName == strArry[strArry.Length - 1])
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            MessageBoxEx.TimeShow(Application.Current.FindResource("DrawView_UC_MyCourse_Not_isDelete").ToString());
                        });
                        return;
                    }
                }
                #region
                JsonData result = new JsonData();
                string[] apiParams = { "StudentCode", delstr };
                result = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GroupDeleteList, EnumApiType.Path, apiParams);

                //网络请求失败
                if (result == null)
                {
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    }));
                    return;
                }
                bool IsExixt = result.IsSucceed;

                Button sc = new Button();
                if (IsExixt)
                {
                    // On success, removes the entry at SelectedIndex from the bound list and
                    // refreshes. With no selection (-1) the handler ends here, without the success
                    // toast or the cache cleanup.
                    int index = CoursewareList.SelectedIndex;
                    //这行代码是为了取到绑定数据源类型
                    ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
                    List<Courseware> ListData = new List<Courseware>();
                    if (collectionView == null || index == -1) return;
                    ListData = (List<Courseware>)collectionView.SourceCollection;
                    //找到我要删除选中课件的索引，进行移除
                    ListData.RemoveAt(index);
                    CoursewareList.Items.Refresh();
                    //删除状态提示吐司
                    string Delete_Success = Application.Current.FindResource("DrawView_UC_MyCourse_Delete_Success").ToString();
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MessageBoxEx.TimeShow(Delete_Success);
                    });

                    // Only courseware entries (IsFile false) have a cached copy in the courseware
                    // folder, so deleting a group touches no files.
                    if (!IsFile)
                    {
                        // When no lesson is open, the cached file is deleted only if it exists;
                        // otherwise File.Delete is called for the deleted lesson's file name, which
                        // does not throw if the file is missing.
                        if (string.IsNullOrEmpty(DrawView.GetInstance().m_openSystemFileName))
                        {
                            if (File.Exists(DrawView_CommonLib.CommonVariable.s_TempFilePath + "课件\\" + systemname))
                                File.Delete(DrawView_CommonLib.CommonVariable.s_TempFilePath + "课件\\" + systemname);
                        }
                        else
                            File.Delete(DrawView_CommonLib.CommonVariable.s_TempFilePath + "课件\\" + systemname);
                    }
                }
                else
                {
                    // On failure, the status code is looked up in the code-to-resource map
                    // DrawView provides for this endpoint, and the first matching resource text is
                    // shown. A code with no entry shows nothing. Other handlers here repeat this
                    // pattern.
                    Dictionary<String, String> dictionary = DrawView.GetInstance().InterfaceCode(EnumApiMethod.GroupDeleteList);
                    if (dictionary.Count != 0)
                    {
                        foreach (var item1 in dictionary)
                        {
                            if (result.StatusCode == item1.Key)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    MessageBoxEx.TimeShow(this.FindResource(item1.Value).ToString());
                                });
                                break;
                            }
                        }
                    }
                }
                #endregion
                // Pumps pending messages so the list refresh and toasts paint before the
                // dispatcher call returns.
                WinForms.Application.DoEvents();
            });
        }
        private void CopyMenu_Click(object sender, RoutedEventArgs e)
        {
            // Checks the right-clicked row and turns on copy mode before opening the picker, so
            // BtnMoveCourse_Click later calls the copy endpoint.
            SelectCourse.Iseditable = true;
            IsCopy = true;
            BtnCopy_Click(null, null);
        }
        /// <summary>
        /// 在当前目录新建课件组
        /// </summary>
        private void NewCourseware_Click(object sender, RoutedEventArgs e)
        {

            // Creates a group under the instance GroupID with the localized default name. Nothing
            // happens offline or when no user is signed in.
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }

            ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            List<Courseware> ListData = new List<Courseware>();
            ListData = (List<Courseware>)collectionView.SourceCollection;
            string Create_Courseware = Application.Current.FindResource("DrawView_UC_MyCourse_Create_Courseware").ToString();
            // If any row already carries the default name, a timestamp in yyMMddHHmmssffff form is
            // appended: 16 digits, two each for year, month, day, hour, minute and second, then
            // four for ten-thousandths of a second.
            foreach (Courseware coll in ListData)
            {
                //如果我的课件列表存在新建课件
                Courseware item = coll;
                if (item.CoursewareName == Application.Current.FindResource("DrawView_UC_MyCourse_Create_Courseware").ToString())
                {
                    string Create_Courseware1 = Application.Current.FindResource("DrawView_UC_MyCourse_Create_Courseware").ToString();
                    Create_Courseware = Create_Courseware1 + DateTime.Now.ToLocalTime().ToString("yyMMddHHmmssffff");
                }
            }
            JsonData jsonData = new JsonData();
            string[] requestParams = { "StudentCode", GroupID, "DeviceCode", Create_Courseware };
            jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GroupAdd, EnumApiType.Path, requestParams);
            //网络请求失败
            if (jsonData == null)
            {
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                }));
                return;
            }
            bool IsSuccessed = jsonData.IsSucceed;
            if (IsSuccessed)
            {
                // The new group is not inserted locally. The cached JSON is removed and the
                // current group reloaded, so GetGroup writes a fresh listing that includes it.
                JObject jObject = (JObject)JsonConvert.DeserializeObject(jsonData.data);
                //创建文件夹
                DateTime dt = DateTime.Now;
                string Time = HanderTime(dt);
                Courseware Draw = new Courseware(jObject["GroupId"].ToString(), jObject["Name"].ToString(), Time, "/", (int)jObject["IsActived"], jObject["FilePath"].ToString(), jObject["OutlineMD5"].ToString());
                //不需要添加列表可以刷新
                DeleteDir();
                GetGroup(GroupID);
                MessageBoxEx.ImportTimeShow(CoursewareType.five, IsCopy);
            }
            else
            {
                Dictionary<String, String> dictionary = DrawView.GetInstance().InterfaceCode(EnumApiMethod.GroupAdd);
                if (dictionary.Count != 0)
                {
                    foreach (var item in dictionary)
                    {
                        if (jsonData.StatusCode == item.Key)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                MessageBoxEx.TimeShow(this.FindResource(item.Value).ToString());
                            });
                            break;
                        }
                    }
                }
                // Failures are logged with the server message and status code whether or not a
                // toast matched.
                DrawView_CommonLib.DrawViewLog.WriteLog(jsonData.Message + " 错误码：" + jsonData.StatusCode);

            }
        }

        /// <summary>
        /// 关闭弹窗
        /// </summary>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // The window buttons only forward to the host's callbacks and do nothing when a
            // callback is unset.
            if (this.CloseWindows != null)
            {
                CloseWindows();
            }
        }

        /// <summary>
        /// 窗口缩小
        /// </summary>
        private void BtnShrink_Click(object sender, RoutedEventArgs e)
        {
            if (ShrinkWindos != null)
            {
                ShrinkWindos();
            }
        }
        /// <summary>
        /// 窗口还原
        /// </summary>
        private void BtnMagnify_Click(object sender, RoutedEventArgs e)
        {
            if (MagnifyWindows != null)
            {
                MagnifyWindows();
            }
        }
        #region 组件逻辑
        /// <summary>
        /// 返回上一层
        /// </summary>
        private void UpperStory_Click(object sender, RoutedEventArgs e)
        {
            // Steps the move/copy picker up one level, using MoveDoubleClick, the stack of group
            // ids entered in the picker.
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
                return;
            string SaveGroupId = string.Empty;
            // With zero or one entry (or a null stack) the parent is the root "/" and the stack is
            // emptied; otherwise the parent is the second-to-last id and the last one is popped.
            // For example, [A, B, C] shows B and leaves [A, B].
            if (MoveDoubleClick == null || MoveDoubleClick.Count <= 1)
            {
                SaveGroupId = "/";
                MoveDoubleClick = new List<string>();
            }
            else
            {
                SaveGroupId = MoveDoubleClick[MoveDoubleClick.Count - 2];
                MoveDoubleClick.RemoveAt(MoveDoubleClick.Count - 1);
            }

            GetFolder(SaveGroupId);
        }
        /// <summary>
        /// 进入下一级
        /// </summary>
        private void NextLayer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
                    return;

                // Pushes every selected picker folder onto MoveDoubleClick and lists the last one
                // pushed, which with a single selection is the selected folder. Any exception
                // inside is caught and ignored.
                if (CoursewareMove.SelectedValue != null)
                {
                    foreach (object item in CoursewareMove.SelectedItems)
                    {
                        Courseware courseware = item as Courseware;
                        Movehierarchy = courseware.CoursewareGroupId;
                        if (MoveDoubleClick == null)
                            MoveDoubleClick = new List<string>();
                        MoveDoubleClick.Add(Movehierarchy);
                    }
                    GetFolder(Movehierarchy);
                }
            }
            catch (System.Exception ex)
            {
            }
        }
        /// <summary>
        /// 返回
        /// </summary>
        private void BtnReturn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
                    return;
                string str = string.Empty;
                // Pops the main list's DoubleClick stack. With exactly one entry it returns to
                // root and empties the stack; with more, it shows the second-to-last id. For
                // example, [A, B] goes to A and leaves [A].
                if (DoubleClick.Count == 1)
                {
                    str = "/";
                    DoubleClick = new List<string>();
                }
                else
                {
                    str = DoubleClick[DoubleClick.Count - 2];
                    DoubleClick.RemoveAt(DoubleClick.Count - 1);
                }
                // Both the instance GroupID and the static GroupId are set, so creating a group
                // and refreshing both act on the group returned to. The cache is cleared before it
                // is loaded.
                GroupID = str;
                DeleteDir();
                GroupId = str;
                // The return button stays enabled only below the root.
                if (str != "/")
                    BtnReturn.IsEnabled = true;
                else
                    BtnReturn.IsEnabled = false;
                GetGroup(str);
            }
            catch (System.Exception ex)
            {
            }


        }
        /// <summary>
        /// 文件夹双击事件
        /// </summary>
        private void ListBoxItemMove_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            // A double-click that selected a name's text (IsAll) is marked handled and does not
            // navigate.
            if (IsAll)
            {
                e.Handled = true;
                return;
            }
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }
            // Local variable hiding the field; it ends as the last selected picker folder's id.
            string GroupID = "";
            foreach (object item in CoursewareMove.SelectedItems)
            {
                Courseware courseware = item as Courseware;
                GroupID = courseware.CoursewareGroupId;
            }
            // The static GroupId is set to the picker folder as well. GetGroup and ConvertLocal
            // read it later when enabling the main list's return button.
            GroupId = GroupID;
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareMove.ItemsSource);
            List<Courseware> ListData = new List<Courseware>();         
            if (collectionView == null) return;
            ListData = (List<Courseware>)collectionView.SourceCollection;
            foreach (object item in CoursewareMove.SelectedItems)
            {
                Courseware courseware = item as Courseware;
                //根据courseware.CoursewareGroupId值来判断
                if (MoveDoubleClick == null)
                    MoveDoubleClick = new List<string>();
                MoveDoubleClick.Add(courseware.CoursewareGroupId);
            }
            // Records the folder entered in the picker. BtnMoveCourse_Click prefers it over the
            // picker's selected row as the move or copy destination.
            DoubleMoveGroupID = GroupID;
            CoursewareMove.Items.Refresh();
            GetFolder(GroupID);

        }
        #endregion
        /// <summary>
        /// 编辑
        /// </summary>
        private void Compile_Click(object sender, RoutedEventArgs e)
        {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }
            // Edit mode: swaps the toolbar panels and sets IsVisibility on every row so their
            // check boxes appear, then refreshes the list so the rows show the new flags.
            SplNormal.Visibility = Visibility.Collapsed;
            SplEditable.Visibility = Visibility.Visible;
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            //等级组ListBox列表数据源
            List<Courseware> ListData = new List<Courseware>();

            if (collectionView == null) return;
            if (collectionView != null)
            {
                ListData = (List<Courseware>)collectionView.SourceCollection;
                foreach (var item in ListData)
                {
                    //获取点击ListBox的值
                    Courseware coursein = item;
                    //课件CheckBox可见
                    coursein.IsVisibility = true;
                }
                CoursewareList.Items.Refresh();
            }
        }
        /// <summary>
        /// 取消
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }

            // Leaves edit mode: hides and unchecks every row's box and clears the select-all box.
            SplNormal.Visibility = Visibility.Visible;
            SplEditable.Visibility = Visibility.Collapsed;
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            //等级组ListBox列表数据源
            List<Courseware> ListData = new List<Courseware>();

            if (collectionView == null) return;
            ListData = (List<Courseware>)collectionView.SourceCollection;
            foreach (var item in ListData)
            {
                //获取点击ListBox的值
                Courseware coursein = item;
                //课件CheckBox隐藏
                coursein.IsVisibility = false;
                //取消CheckBox选择
                coursein.Iseditable = false;
            }
            // If CbxAll was checked, setting it to false raises CbxAll_Unchecked, which clears
            // every Iseditable flag a second time.
            CbxAll.IsChecked = false;
            CoursewareList.Items.Refresh();
        }
        /// <summary>
        /// 全选
        /// </summary>
        private void CbxAll_Checked(object sender, RoutedEventArgs e)
        {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }
            // Select-all sets Iseditable on every row. The delete, move and copy handlers treat
            // that flag as "checked".
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            //等级组ListBox列表数据源
            List<Courseware> ListData = new List<Courseware>();

            if (collectionView == null) return;
            ListData = (List<Courseware>)collectionView.SourceCollection;
            foreach (var item in ListData)
            {
                //获取点击ListBox的值
                Courseware coursein = item;
                //课件CheckBox选中
                coursein.Iseditable = true;
            }
            CoursewareList.Items.Refresh();
        }
        /// <summary>
        /// 全不选
        /// </summary>
        private void CbxAll_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }
            // Clears Iseditable on every row. Like the other edit handlers, it does nothing
            // offline or signed out.
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            //等级组ListBox列表数据源
            List<Courseware> ListData = new List<Courseware>();
            if (collectionView == null) return;
            ListData = (List<Courseware>)collectionView.SourceCollection;
            foreach (var item in ListData)
            {
                //获取点击ListBox的值
                Courseware coursein = item;
                //课件CheckBox不选中
                coursein.Iseditable = false;
            }
            CoursewareList.Items.Refresh();
        }
        /// <summary>
        /// 删除
        /// </summary>
        private void BtnListDel_Click(object sender, RoutedEventArgs e)
        {
            #region
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }
            // IsObj records whether any row is checked at all, even if every checked row turns out
            // to be the open courseware and is skipped.
            bool IsObj = false;

            ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            //等级组ListBox列表数据源
            List<Courseware> ListData = new List<Courseware>();
            //等级组ListBox被选中的课件列表
            List<Courseware> IsRemovedList = new List<Courseware>();
            //等级课件上传数据源
            List<string> CoursewareData = new List<string>();
            if (collectionView == null) return;
            ListData = (List<Courseware>)collectionView.SourceCollection;
            foreach (var item in ListData)
            {

                //课件CheckBox不选中
                Courseware courseware = item;
                if (courseware.Iseditable == true)
                {
                    IsObj = true;
                    // The open courseware, matched by file name, is left out with a toast. Other
                    // checked rows go into IsRemovedList, and their non-empty file names into
                    // CoursewareData, so their cached copies can be removed later.
                    string[] strArry = courseware.CourseFilePath.Split('/');
                    if (DrawView.GetInstance().m_openSystemFileName != strArry[strArry.Length - 1])
                    {
                        IsRemovedList.Add(courseware);
                        if (!string.IsNullOrEmpty(strArry[strArry.Length - 1].ToString()))
                            CoursewareData.Add(strArry[strArry.Length - 1].ToString());
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            MessageBoxEx.TimeShow(Application.Current.FindResource("DrawView_UC_MyCourse_Not_isDelete").ToString());
                        });
                    }
                }
            }
            // With no checked row, a toast asks the user to choose something and no request is
            // sent.
            if (!IsObj)
            {
                string Check_OperitionObject = Application.Current.FindResource("DrawView_UC_MyCourse_NotCheckOperitionObject").ToString();
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageBoxEx.TimeShow(Check_OperitionObject);
                }));
            }
            else
            {
                string GroupToString = "";
                //获取选中的课件组编号，调用删除接口
                foreach (Courseware Item in IsRemovedList)
                {
                    // Ids are joined with commas for a single GroupDeleteList call. For example,
                    // ids 12 and 15 give "12,15". If every checked row was skipped, the string is
                    // empty and the handler returns.
                    GroupToString = GroupToString + Item.CoursewareGroupId + ",";
                }
                GroupToString = GroupToString.TrimEnd(',');
                if (string.IsNullOrEmpty(GroupToString))
                {
                    return;
                }
                JsonData jsonData = new JsonData();
                string[] apiParams = { "StudentCode", GroupToString };
                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GroupDeleteList, EnumApiType.Path, apiParams);
                //网络请求失败
                if (jsonData == null)
                {
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    }));
                    return;
                }
                bool IsSuccessed = jsonData.IsSucceed;
                if (IsSuccessed)
                {
                    //删除列表走Messagebox
                    string Delete_Success = Application.Current.FindResource("DrawView_UC_MyCourse_Delete_Success").ToString();
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        MessageBoxEx.TimeShow(Delete_Success);
                    }));

                    // Data keeps the removed rows so their MD5 values can be matched against the
                    // cached listing below.
                    List<Courseware> Data = new List<Courseware>();

                    //完成列表删除  数组移除 ListData是绑定数据源
                    //要删除的集合数量
                    foreach (var courseinList in IsRemovedList)
                    {
                        //获取到要删除集合的course
                        Courseware deletecourseon = courseinList;
                        Data.Add(deletecourseon);
                        ListData.Remove(deletecourseon);
                    }
                    // The cache is updated only if OnlineClassware.json exists. When it does not,
                    // no cached courseware files are deleted and control goes straight to the
                    // empty-list check at the end.
                    if (File.Exists(DrawView_CommonLib.CommonVariable.s_TempFilePath + "OnlineClassware.json"))
                    {
                        string AboutJson = File.ReadAllText(DrawView_CommonLib.CommonVariable.s_TempFilePath + "OnlineClassware.json");
                        // An empty cache file only refreshes the list and toggles the empty panel,
                        // then returns.
                        if (string.IsNullOrEmpty(AboutJson))
                        {
                            CoursewareList.Items.Refresh();
                            if (CoursewareList.Items.Count == 0)
                            {
                                AbsolutelyEmpty.Visibility = Visibility.Visible;

                                if (DrawView.GetInstance().m_Islogin)
                                    Text.Visibility = Visibility.Collapsed;
                                else
                                    Text.Visibility = Visibility.Visible;
                            }
                            else
                                AbsolutelyEmpty.Visibility = Visibility.Hidden;
                            return;
                        }
                        List<SystemCourseware> systemcourse = JsonConvert.DeserializeObject<List<SystemCourseware>>(AboutJson);
                        //数据集合中是空 删除文件
                        foreach (var removelist in Data)
                        {
                            // Removes the cached entries whose md5 equals a deleted row's MD5Hash,
                            // then passes the reduced list to ReadJson.
                            for (int i = 0; i < systemcourse.Count; i++)
                            {
                                if (removelist.MD5Hash == systemcourse[i].md5)
                                {
                                    SystemCourseware removecourse = systemcourse[i];
                                    systemcourse.Remove(removecourse);
                                }
                            }
                        }
                        DrawView.GetInstance().ReadJson(systemcourse);
                        for (int i = 0; i < CoursewareData.Count; i++)
                        {
                            File.Delete(DrawView_CommonLib.CommonVariable.s_TempFilePath + "课件\\" + CoursewareData[i]);
                        }
                    }
                }
                else
                {
                    string Delete_Failure = Application.Current.FindResource("DrawView_UC_MyCourse_Delete_Failure").ToString();
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        MessageBoxEx.TimeShow(Delete_Failure);
                    }));
                }
                // Runs after success or failure. The empty panel is shown when no rows remain, and
                // its sign-in text only when signed out.
                CoursewareList.Items.Refresh();
                if (CoursewareList.Items.Count == 0)
                {
                    AbsolutelyEmpty.Visibility = Visibility.Visible;

                    if (DrawView.GetInstance().m_Islogin)
                        Text.Visibility = Visibility.Collapsed;
                    else
                        Text.Visibility = Visibility.Visible;
                }
                else
                    AbsolutelyEmpty.Visibility = Visibility.Hidden;
            }
            #endregion
        }

        /// <summary>
        /// 移动课件
        /// </summary>
        private void BtnMove_Click(object sender, RoutedEventArgs e)
        {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }
            // At least one checked row is required. Otherwise a toast is shown and the picker
            // stays closed.
            bool IsObj = false;
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            if (collectionView != null)
            {
                //等级组ListBox列表数据源
                List<Courseware> ListData = new List<Courseware>();

                ListData = (List<Courseware>)collectionView.SourceCollection;
                foreach (var item in ListData)
                {
                    //课件CheckBox不选中
                    Courseware courseware = item;
                    if (courseware.Iseditable == true)
                    {
                        IsObj = true;
                    }
                }
                CoursewareList.Items.Refresh();
                if (!IsObj)
                {
                    string Check_OperitionObject = Application.Current.FindResource("DrawView_UC_MyCourse_NotCheckOperitionObject").ToString();
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        MessageBoxEx.TimeShow(Check_OperitionObject);
                    }));
                    return;
                }
                else
                {
                    // Opens the picker overlay at the root. The action button gets the move-here
                    // label, number is reset and GetFolder lists the top-level groups.
                    Grideditable.Visibility = Visibility.Visible;
                    BtnMoveCourse.Content = Application.Current.FindResource("DrawView_UC_MyCourse_Move_here").ToString();
                    number = 0;
                    GetFolder("/");
                }
            }
        }
        /// <summary>
        /// 复制课件
        /// </summary>
        private void BtnCopy_Click(object sender, RoutedEventArgs e)
        {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }
            bool IsObj = false;
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            if (collectionView != null)
            {
                //等级组ListBox列表数据源
                List<Courseware> ListData = new List<Courseware>();

                ListData = (List<Courseware>)collectionView.SourceCollection;
                foreach (var item in ListData)
                {
                    //课件CheckBox不选中
                    Courseware courseware = item;
                    if (courseware.Iseditable == true)
                    {
                        IsObj = true;
                    }
                }
                CoursewareList.Items.Refresh();
                if (!IsObj)
                {
                    string Check_OperitionObject = Application.Current.FindResource("DrawView_UC_MyCourse_NotCheckOperitionObject").ToString();
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        MessageBoxEx.TimeShow(Check_OperitionObject);
                    }));
                    return;
                }
                else
                {
                    // Same as BtnMove_Click, except the button gets the copy label and IsCopy is
                    // set, which switches BtnMoveCourse_Click to the copy endpoint.
                    Grideditable.Visibility = Visibility.Visible;
                    BtnMoveCourse.Content = Application.Current.FindResource("DrawView_UC_MyCourse_Copy").ToString();
                    IsCopy = true;
                    number = 0;
                    GetFolder("/");
                }
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void Cancle_Click(object sender, RoutedEventArgs e)
        {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }
            // Closes the picker and edit mode, clears every row's flags, resets the picker's
            // navigation stack and reloads the root group.
            IsCopy = false;
            SplNormal.Visibility = Visibility.Visible;
            SplEditable.Visibility = Visibility.Hidden;
            Grideditable.Visibility = Visibility.Hidden;
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            //等级组ListBox列表数据源
            List<Courseware> ListData = new List<Courseware>();

            if (collectionView == null) return;
            ListData = (List<Courseware>)collectionView.SourceCollection;
            foreach (var item in ListData)
            {
                //获取点击ListBox的值
                Courseware coursein = item;
                //课件CheckBox隐藏
                coursein.IsVisibility = false;
                //取消CheckBox选择
                coursein.Iseditable = false;
            }
            IsCopy = false;
            CbxAll.IsChecked = false;
            // Setting it to null is accepted downstream: UpperStory_Click and the picker
            // double-click handlers treat null as an empty stack.
            MoveDoubleClick = null;
            CoursewareList.Items.Refresh();
            GetGroup("/");

        }
        /// <summary>
        /// 新建课件
        /// </summary>
        private void BtnNewCourse_Click(object sender, RoutedEventArgs e)
        {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }
            // Checks the picker's rows for the default name and appends a timestamp on a clash.
            // The parent sent is the instance GroupID, and the picker then reloads at the root.
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareMove.ItemsSource);
            List<Courseware> ListData = new List<Courseware>();
            ListData = (List<Courseware>)collectionView.SourceCollection;
            string Create_Courseware = Application.Current.FindResource("DrawView_UC_MyCourse_Create_Courseware").ToString();
            foreach (Courseware coll in ListData)
            {
                //如果我的课件列表存在新建课件
                Courseware item = coll;
                if (item.CoursewareName == Application.Current.FindResource("DrawView_UC_MyCourse_Create_Courseware").ToString())
                {
                    string Create_Courseware1 = Application.Current.FindResource("DrawView_UC_MyCourse_Create_Courseware").ToString();
                    Create_Courseware = Create_Courseware1 + DateTime.Now.ToLocalTime().ToString("yyMMddHHmmssffff");
                }
            }
            JsonData jsonData = new JsonData();
            string[] requestParams = { "StudentCode", GroupID, "DeviceCode", Create_Courseware };
            jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GroupAdd, EnumApiType.Path, requestParams);
            //网络请求失败
            if (jsonData == null)
            {
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                }));
                return;
            }
            bool IsSuccessed = jsonData.IsSucceed;
            // A failed request shows the create-failure toast; the picker reloads at the root
            // either way.
            if (!IsSuccessed)
            {
                string Create_Failure = Application.Current.FindResource("DrawView_UC_MyCourse_Create_Failure").ToString();
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageBoxEx.TimeShow(Create_Failure);
                }));
            }
            GetFolder("/");
        }
        /// <summary>
        /// 移动课件到此处
        /// </summary>
        private void BtnMoveCourse_Click(object sender, RoutedEventArgs e)
        {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }
            // Sends every checked row of the main list to the destination group as one
            // comma-separated id list, e.g. "7,9".
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            string GroupToString = "";
            List<Courseware> ListData = new List<Courseware>();
            if (collectionView == null) return;
            ListData = (List<Courseware>)collectionView.SourceCollection;
            for (int i = 0; i < ListData.Count; i++)
            {
                //课件CheckBox不选中
                Courseware courseware = ListData[i];
                if (courseware.Iseditable == true)
                {
                    GroupToString = GroupToString + courseware.CoursewareGroupId + ",";
                }
            }
            // The destination is DoubleMoveGroupID when a picker folder was entered or its name
            // box pressed; otherwise it is the picker's selected row. With neither, a prompt is
            // shown and nothing is sent.
            Courseware CourseCoursewareMove = CoursewareMove.SelectedValue as Courseware;
            if (string.IsNullOrEmpty(DoubleMoveGroupID) && CourseCoursewareMove == null)
            {
                MessageBoxEx.ImportTimeShow(CoursewareType.one, false);
                return;
            }
            if (string.IsNullOrEmpty(DoubleMoveGroupID))
            {
                if (CourseCoursewareMove != null)
                {
                    DoubleMoveGroupID = CourseCoursewareMove.CoursewareGroupId;

                }
            }
            GroupToString = GroupToString.TrimEnd(',');
            JsonData jsonData = new JsonData();
            string[] requestParams;
            // Copy and move use the same parameter layout and differ only in the endpoint; both
            // log the id list and the destination.
            if (IsCopy)
            {
                requestParams = new string[] { "StudentCode", GroupToString, "DeviceCode", DoubleMoveGroupID };
                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GroupCopy, EnumApiType.Path, requestParams);
                DrawView_CommonLib.DrawViewLog.WriteLog("################课件组移复制接口 编号列表: " + GroupToString + "选中要复制的编号:" + DoubleMoveGroupID);
            }
            else
            {
                requestParams = new string[] { "StudentCode", GroupToString, "DeviceCode", DoubleMoveGroupID };
                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GroupMove, EnumApiType.Path, requestParams);
                DrawView_CommonLib.DrawViewLog.WriteLog("################课件组移动动接口 编号列表: " + GroupToString + "选中要移动的编号:" + DoubleMoveGroupID);
            }
            //网络请求失败
            if (jsonData == null)
            {
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                }));
                return;
            }
            bool IsSuccessed = jsonData.IsSucceed;
            // On failure a message reports it. The rows are still unchecked, the overlays closed
            // and the root reloaded below.
            if (!IsSuccessed)
            {
                MessageBoxEx.ImportTimeShow(CoursewareType.three, IsCopy);
            }
            else
            {
                // On success the checked rows are removed from the bound list before the success
                // message is shown.
                for (int i = 0; i < ListData.Count; i++)
                {
                    Courseware courseware = ListData[i];
                    if (courseware.Iseditable == true)
                    {
                        ListData.Remove(courseware);
                    }
                }
                // Closes any open message box and waits one second on the UI thread before showing
                // the success message.
                MessageBoxEx.Closed();
                System.Threading.Thread.Sleep(1000);

                MessageBoxEx.ImportTimeShow(CoursewareType.two, IsCopy);
            }
            foreach (var item in ListData)
            {
                //获取点击ListBox的值
                Courseware coursein = item;
                //课件CheckBox隐藏
                coursein.IsVisibility = false;
                //取消CheckBox选择
                coursein.Iseditable = false;
            }
            // Clears the destination and copy mode so the next operation starts fresh. It then
            // closes the overlays and reloads the root after removing the cache files.
            DoubleMoveGroupID = null;
            IsCopy = false;
            SplNormal.Visibility = Visibility.Visible;
            SplEditable.Visibility = Visibility.Hidden;
            Grideditable.Visibility = Visibility.Hidden;
            CoursewareList.Items.Refresh();
            DeleteDir();
            GetGroup("/");
        }

        /// <summary>
        /// 我的课件双击事件
        /// </summary>
        private void ListBoxItem_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Open calls this with null arguments; the IsAll branch is the only place e is
                // read.
                if (IsAll)
                {
                    e.Handled = true;
                    return;
                }
                bool UndoLimit = false;
                //遍历所有的控件是否有可撤销操作

                foreach (PageNode pg in PageManager.GetInstance().pageList)
                {
                    // Text boxes with undo history count as unsaved changes; unless the prompt is
                    // cancelled, setting UndoLimit to 0 clears that history, so the check does not
                    // fire again.
                    foreach (var item in pg.cacheLayer.Children)
                    {
                        if (item is TextBoxNode)
                        {
                            //判断文本是否可以恢复
                            if ((item as TextBoxNode).richTextBox.CanUndo)
                            {
                                UndoLimit = true;
                            }
                        }
                    }
                }

                // isNeedSave reports unsaved edits on the open document. Either that or an
                // undoable text box leads to a save prompt before switching.
                bool isChangeContent = ExcuteMenuCommand.GetInstance(null).isNeedSave();
                if (isChangeContent || UndoLimit)
                {
                    //当前课件还没有保存哦，是否要保存
                    string Save_NoSave = Application.Current.FindResource("DrawView_UC_MyCourse_Save_NoSave").ToString();
                    string Prompting = Application.Current.FindResource("DrawView_UC_MyCourse_Prompting").ToString();
                    // Only Cancel aborts. Any other answer saves the current pages to the open
                    // file's local address before the new courseware is loaded.
                    MsgBoxDialogResult result = MessageBoxEx.Show(Save_NoSave, Prompting, MsgType.warn);
                    if (result == MsgBoxDialogResult.Cancel)
                    {
                        return;
                    }
                    foreach (PageNode pg in PageManager.GetInstance().pageList)
                        foreach (var item in pg.cacheLayer.Children)
                            if (item is TextBoxNode && (item as TextBoxNode).richTextBox.CanUndo)
                                (item as TextBoxNode).richTextBox.UndoLimit = 0;
                    try
                    {
                        // The wait window is shown topmost while SaveIwbFile writes the pages. The
                        // dispatcher Invoke runs the save synchronously, so the window is closed
                        // before loading continues.
                        waitLoading = new WaitLoading();
                        waitLoading.Show();
                        waitLoading.Topmost = true;
                        DrawView.GetInstance().IsCompletionSave = true;
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                      {

                      //正在保存当前课件提示
                      SaveIwbFile saveIwbFile = new SaveIwbFile();
                          saveIwbFile.SySaveFile(DrawViewPage.PageManager.GetInstance().GetPages(), DrawView.GetInstance().m_openFileNameLoaclAddress);
                          waitLoading.Close();
                      }));
                    }
                    catch (Exception ex)
                    {
                        // A save that throws only closes the wait window; the open continues with
                        // the unsaved document.
                        if (waitLoading != null)
                        {
                            waitLoading.Close();
                        }
                    }
                }
                bool OperatedSuccess = false;
                string localpath = string.Empty;
                string CoursewareName = string.Empty;
                // Hides the empty panel before deciding between the file and group branches.
                AbsolutelyEmpty.Visibility = Visibility.Hidden;
                //当前要打开的课件是课件列表还是文件列表
                foreach (object item in CoursewareList.SelectedItems)
                {

                    Courseware courseware = item as Courseware;

                    // A courseware row records its URL, name and group id on DrawView. If its MD5
                    // equals SystemMD5, the file already loaded, the host window closes and
                    // nothing is reloaded.
                    if (courseware.IsFile == false)
                    {
                        //文件打开
                        OperatedSuccess = true;
                        localpath = courseware.CourseFilePath;
                        //查找下载文件下载的地址
                        CoursewareName = courseware.CoursewareName;
                        courseware.IsdownloadVisibility = true;
                        DrawView.GetInstance().m_openFileGroupId = courseware.CoursewareGroupId;
                        DrawView.GetInstance().m_CoursewareName = CoursewareName;
                        if (DrawView.GetInstance().SystemMD5 == courseware.MD5Hash)
                        {
                            if (CloseWin != null)
                            {
                                CloseWin();
                            }
                            return;
                        }
                    }
                    else
                    {
                        // A group row resets DoubleMoveGroupID to root and sets GroupID to that
                        // group, so the else branch below navigates into it.
                        DoubleMoveGroupID = "/";
                        OperatedSuccess = false;
                        GroupID = courseware.CoursewareGroupId;
                    }
                }

                #region
                if (OperatedSuccess == true)
                {

                    string str = "";
                    // The cache name comes from SelectCourse, not from the loop's row: it is the
                    // last '/' segment of CourseFilePath, or the whole value when it has no '/'.
                    string[] strArry = SelectCourse.CourseFilePath.Split('/');
                    if (SelectCourse.CourseFilePath.Contains('/'))
                    {
                        DrawView.GetInstance().m_openSystemFileName = str = strArry[strArry.Length - 1].ToString();
                    }
                    else
                    {
                        DrawView.GetInstance().m_openSystemFileName = str = SelectCourse.CourseFilePath;
                    }
                    // Clears the current pages before the new file is loaded.
                    PageManager.GetInstance().RemovePage();
                    string PathCombine = RootDirectory + @"\" + str;
                    // The cached copy's MD5 decides the route. A match with the server's MD5Hash
                    // opens the cache directly; otherwise the file is downloaded again. A missing
                    // cache file gives a different hash, so it takes the download route.
                    string md5 = StrByParamsHelper.GetFileMD5Hash(PathCombine);
                    DrawView.GetInstance().SystemMD5 = md5;
                    DrawView.GetInstance().m_openFileNameLoaclAddress = PathCombine;

                    if (md5 == SelectCourse.MD5Hash)
                    {
                        DrawView.GetInstance().m_openFileName = str;
                        if (!string.IsNullOrEmpty(PathCombine))
                        {
                            string CourseSrc = System.IO.Path.GetExtension(PathCombine);
                            // An .iwb file is opened and the host window closed. Any other
                            // extension shows the file-error toast and ends the handler.
                            if (CourseSrc == ".iwb")
                            {
                                OpenIwbFile iwbOpenManager = new OpenIwbFile();
                                iwbOpenManager.OpenFile(PathCombine, 1, CoursewareName);
                                DrawView.GetInstance().curMainWindow.Show();
                                DrawView.GetInstance().m_StartPrepareLessons = System.DateTime.Now;
                                DrawView.GetInstance().Count_PrepareLessons++;
                                CourseManager.GetInstance().m_isActivate = false;
                                DrawView.GetInstance().m_IsMainForm = true;
                                if (CloseWin != null)
                                {
                                    CloseWin();
                                }
                            }
                            else
                            {
                                //给出打开错误的提示
                                string Courseware_FileError = Application.Current.FindResource("DrawView_UC_MyCourse_Courseware_FileError").ToString();
                                Application.Current.Dispatcher.Invoke((Action)(() =>
                                {
                                    MessageBoxEx.TimeShow(Courseware_FileError);
                                }));
                                return;
                            }
                        }
                    }
                    else
                    {
                        DrawView.GetInstance().m_openFileName = str;
                        //课件md5值改变，从网上下载课件，并重新打开
                        string local = DownloadCourseware(localpath, str);
                        if (IsDownloadSize.Contains("100"))
                        {
                            DrawView.GetInstance().m_openFileNameLoaclAddress = local;
                            //检查文件存在
                            if (!string.IsNullOrEmpty(local))
                            {
                                if (File.Exists(local))
                                {
                                    DrawView.GetInstance().m_IsMainForm = true;
                                    if (CloseWin != null)
                                    {
                                        CloseWin();
                                    }                             
                                    DrawView.GetInstance().curMainWindow.Show();
                                    DrawView.GetInstance().m_StartPrepareLessons = System.DateTime.Now;
                                    DrawView.GetInstance().Count_PrepareLessons++;
                                    if (!string.IsNullOrEmpty(local))
                                    {
                                        string CourseSrc = System.IO.Path.GetExtension(local);
                                        if (CourseSrc == ".iwb")
                                        {
                                            OpenIwbFile iwbOpenManager = new OpenIwbFile();
                                            // PathCombine and local both join the courseware cache
                                            // folder with str, so they name the same downloaded
                                            // file.
                                            iwbOpenManager.OpenFile(PathCombine, 1, CoursewareName);
                                            CourseManager.GetInstance().m_isActivate = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // A path that does not exist after a full download shows a
                                    // toast instead of opening.
                                    string Save_Relation = Application.Current.FindResource("DrawView_UC_MyCourse_Save_Relation").ToString();
                                    Application.Current.Dispatcher.Invoke((Action)(() =>
                                    {
                                        MessageBoxEx.TimeShow(Save_Relation);
                                        
                                    }));
                                }
                            }
                        }
                    }
                    // Set after every attempt that reached the MD5 comparison, including downloads
                    // that did not complete.
                    DrawView.GetInstance()._IsUploading = true;
          
                }
                else
                {
                    //判断组
                    GroupId = GroupID;
                    // Group branch: an empty id ends the handler. Otherwise each selected id is
                    // pushed onto DoubleClick, the cache cleared and the group loaded.
                    if (string.IsNullOrEmpty(GroupId))
                    {
                        return;
                    }

                    ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
                    List<Courseware> ListData = new List<Courseware>();
                    if (collectionView == null) return;
                    ListData = (List<Courseware>)collectionView.SourceCollection;
                    foreach (object item in CoursewareList.SelectedItems)
                    {
                        Courseware courseware = item as Courseware;
                        //根据courseware.CoursewareGroupId值来判断
                        DoubleClick.Add(courseware.CoursewareGroupId);
                    }
                    CoursewareList.Items.Refresh();
                    DeleteDir();
                    GetGroup(GroupID);
                }
                #endregion
                // Re-enables the upload button on the command bar on every path that reaches here
                // without returning early.
                ExcuteCommonCommand.GetInstance(null).cusFunction.btnUploading.IsEnabled = true;
            }
            catch (System.Exception ex)
            {
                // Any exception is logged and m_isActivate reset; the user sees no message.
                CourseManager.GetInstance().m_isActivate = false;
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message);
                return;
            }
        }

        private void UserName_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The release of a double-click (ClickCount 2) is marked handled and ignored, leaving
            // the selection values from the first click in place.
            if (e.ClickCount == 2)
            {
                e.Handled = true;
                return;
            }
            StackPanel stackPanel = sender as StackPanel;
            // Copies the row's hidden text blocks (group id, file path, MD5, size) into the static
            // fields UserName_LostFocus sends when renaming. The CheckBox state decides between
            // file rename and group rename.
            foreach (var item in stackPanel.Children)
            {
                if (item is TextBlock)
                {
                    var textBlock = (item as TextBlock);
                    if (textBlock.Name == "MineGroupID")
                    {
                        SelectGroupID = textBlock.Text;
                    }
                    if (textBlock.Name == "CoursewareSystemName")
                    {
                        SelectSystemName = textBlock.Text;
                    }
                    if (textBlock.Name == "CoursewareMD5")
                    {
                        SelectFileMd5 = textBlock.Text;
                    }
                    if (textBlock.Name == "CoursewareFileSize")
                    {
                        SelectFileSize = textBlock.Text;
                    }
                }
                else if (item is CheckBox)
                {
                    var checkBox = (item as CheckBox);
                    IsSelectFile = checkBox.IsChecked.Value;
                }
            }
            // Marked handled so the release does not bubble to the list's handlers.
            e.Handled = true;
        }

        /// <summary>
        /// 修改课件请求
        /// </summary>
        private void UserName_LostFocus(object sender, RoutedEventArgs e)
        {
            // Commits a rename when the name box loses focus. An empty name shows a toast and puts
            // the default rename text back, with no request sent.
            IsAll = false;
            TextBox textBox = sender as TextBox;
            JsonData jsonData = new JsonData();
            if (string.IsNullOrEmpty(textBox.Text))
            {
                string Input_Name = Application.Current.FindResource("DrawView_UC_MyCourse_Input_Name").ToString();
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageBoxEx.TimeShow(Input_Name);
                }));
                textBox.Text = Application.Current.FindResource("DrawView_UC_MyCourse_Rename").ToString();
            }
            else
            {
                ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
                //等级组ListBox列表数据源
                List<Courseware> ListData = new List<Courseware>();
                ListData = (List<Courseware>)collectionView.SourceCollection;
                string NewGroupName = textBox.Text;
                // A timestamp is appended only when at least two rows carry the typed name; a
                // single match keeps the name as typed.
                int num = 0;
                foreach (Courseware coll in ListData)
                {
                    Courseware item = coll;
                    if (item.CoursewareName == textBox.Text)
                    {
                        num++;
                        if (num > 1)
                        {
                            NewGroupName = textBox.Text + DateTime.Now.ToLocalTime().ToString("yyMMddHHmmssffff");
                            break;
                        }
                    }
                }
                //重命名文件
                if (!IsSelectFile)
                {
                    // File rename: SelectSystemName is cut down to its last '/' segment before it
                    // is sent.
                    string[] strArry = SelectSystemName.Split('/');
                    if (SelectSystemName.Contains('/'))
                    {
                        SelectSystemName = strArry[strArry.Length - 1].ToString();
                    }
                    if (SelectFileSize.Length == 0)
                    {
                        return;
                    }
                    // The size text loses its last two characters; for example, "350KB" becomes
                    // "350". An empty size text ends the handler with no request.
                    string fileSize = SelectFileSize.Substring(0, SelectFileSize.Length - 2);
                    string[] requestParams = { "Name", SelectSystemName, "CreateDate", fileSize, "IsActived", SelectFileMd5 };
                    // The file fields are stored in the static CommonHttpWebRequest.SaveCourseware
                    // before the CoursewareSave request, which itself carries the group id and the
                    // new name.
                    CommonHttpWebRequest.SaveCourseware = StrByParamsHelper.ReturnStrByParams(requestParams);
                    string[] apiParams = { "StudentCode", SelectGroupID, "DeviceCode", NewGroupName, "UpdateFileName", "" };
                    jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.CoursewareSave, EnumApiType.Path, apiParams);
                    //网络请求失败
                    if (jsonData == null)
                    {
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            MessageBoxEx.TimeShow(NetworkConnectionFailed);
                        }));
                        return;
                    }

                    bool IsSuccessd = jsonData.IsSucceed;
                    if (!IsSuccessd)
                    {
                        string Modify_CoursewareFail = Application.Current.FindResource("DrawView_UC_MyCourse_Modify_CoursewareFail").ToString();
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            MessageBoxEx.TimeShow(Modify_CoursewareFail);
                        }));
                    }
                }
                else//重命名组
                {
                    // Group rename sends the group id and new name to GroupUpdate.
                    string[] apiParams = { "StudentCode", SelectGroupID, "DeviceCode", NewGroupName };
                    jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GroupUpdate, EnumApiType.Path, apiParams);
                    //网络请求失败
                    if (jsonData == null)
                    {
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            MessageBoxEx.TimeShow(NetworkConnectionFailed);
                        }));
                        return;
                    }

                    bool IsSuccessd = jsonData.IsSucceed;
                    if (!IsSuccessd)
                    {
                        string Modify_CoursewareGroupFail = Application.Current.FindResource("DrawView_UC_MyCourse_Modify_CoursewareGroupFail").ToString();
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            MessageBoxEx.TimeShow(Modify_CoursewareGroupFail);
                        }));
                    }
                }
                // Both rename paths reload the root group, whatever group was showing before.
                GetGroup("/");
            }
        }
        private void UserNameMove_LostFocus(object sender, RoutedEventArgs e)
        {
            // Rename inside the picker. It has the same empty-name and duplicate-name handling,
            // but it is always a group rename of DoubleMoveGroupID, which
            // TextName_PreviewMouseDown or a picker double-click set.
            IsAll = false;
            TextBox textBox = sender as TextBox;
            JsonData jsonData = new JsonData();
            if (string.IsNullOrEmpty(textBox.Text))
            {
                string Input_Name = Application.Current.FindResource("DrawView_UC_MyCourse_Input_Name").ToString();
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageBoxEx.TimeShow(Input_Name);
                }));
                textBox.Text = Application.Current.FindResource("DrawView_UC_MyCourse_Rename").ToString();
            }
            else
            {
                ICollectionView collectionView = CollectionViewSource.GetDefaultView(CoursewareMove.ItemsSource);
                //等级组ListBox列表数据源
                List<Courseware> ListData = new List<Courseware>();
                ListData = (List<Courseware>)collectionView.SourceCollection;
                string NewGroupName = textBox.Text;
                int num = 0;
                foreach (Courseware coll in ListData)
                {
                    Courseware item = coll;
                    if (item.CoursewareName == textBox.Text)
                    {
                        num++;
                        if (num > 1)
                        {
                            NewGroupName = textBox.Text + DateTime.Now.ToLocalTime().ToString("yyMMddHHmmssffff");
                            break;
                        }
                    }
                }
                string[] apiParams = { "StudentCode", DoubleMoveGroupID, "DeviceCode", NewGroupName };
                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GroupUpdate, EnumApiType.Path, apiParams);
                //网络请求失败
                if (jsonData == null)
                {
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    }));
                    return;
                }

                bool IsSuccessd = jsonData.IsSucceed;
                // On failure the status-code lookup runs inside the dispatcher call. Success shows
                // nothing and does not reload the picker.
                if (!IsSuccessd)
                {
                    //修改组名报错
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        Dictionary<String, String> dictionary = DrawView.GetInstance().InterfaceCode(EnumApiMethod.GroupUpdate);
                        if (dictionary.Count != 0)
                        {
                            foreach (var item in dictionary)
                            {
                                if (jsonData.StatusCode == item.Key)
                                {
                                    MessageBoxEx.TimeShow(this.FindResource(item.Value).ToString());
                                    break;
                                }
                            }
                        }
                    }));
                }
            }
        }
        /// <summary>
        /// 当列表鼠标进入的时候更改IsPress为true，按压与松开均为鼠标进入事件
        /// </summary>
        private void CoursewareList_MouseEnter(object sender, MouseEventArgs e)
        {
            Ispress = false;
        }
        /// <summary>
        /// 当列表鼠标离开的时候，更改Ispress为false，此时为拖拽，松开鼠标不删除选中的文件，文件处于选中状态
        /// </summary>
        private void CoursewareList_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                // sender is the row's ListBoxItem. Leaving a row clears its move highlight:
                // IsMoveCourseware for courseware rows, IsMoveCoursewareGroup for groups. The loop
                // only confirms that the row belongs to the current list.
                if (!Ispress)
                {
                    ListBoxItem item = sender as ListBoxItem;
                    //curCourse为所选的是课件或则文件夹
                    Courseware curCourse = item.Content as Courseware;
                    foreach (var i in CoursewareList.ItemsSource)
                    {
                        if (i == curCourse)
                        {
                            //如果所选的不是文件夹返回false
                            if (!curCourse.IsFile)
                            {
                                curCourse.IsMoveCourseware = false;
                            }
                            else
                            {
                                curCourse.IsMoveCoursewareGroup = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message);
            }
        }


        #region 一些方法
        /// <summary>
        /// 根据组获取课件
        /// </summary>
        /// <param name="group">组id</param>
        private void GetGroup(string group)
        {
            // Loads one group for the main list with two threads. threadOne makes the request and
            // reports through index as "ok" or "error"; threadTwo loops until index changes and
            // then finishes on that result.
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }
            // Captured by both lambdas. threadOne replaces Localcourseware with the sorted list
            // before setting index, and threadTwo passes that list to ReadJson.
            List<SystemCourseware> Localcourseware = new List<SystemCourseware>();
            string index = null;
            int Index = 0;
            //遍历请求网上文件中的文件
            Thread threadOne = new Thread(() =>
            {
                JsonData jsonData = new JsonData();

                string[] apiParams = { "StudentCode", group };
                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetDeviceGroup, EnumApiType.Path, apiParams);
                //网络请求失败
                if (jsonData == null)
                {
                    // Request failure: a toast is shown and index becomes "error", which disables
                    // the toolbar.
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    }));
                    index = "error";
                    return;
                }
                bool IsSuccessed = jsonData.IsSucceed;
                if (!IsSuccessed)
                {
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        {
                            Dictionary<String, String> dictionary = DrawView.GetInstance().InterfaceCode(EnumApiMethod.GetDeviceGroup);
                            if (dictionary.Count != 0)
                            {
                                foreach (var item in dictionary)
                                {
                                    if (jsonData.StatusCode == item.Key)
                                    {
                                        MessageBoxEx.TimeShow(this.FindResource(item.Value).ToString());
                                        break;
                                    }
                                }
                            }
                        }
                    }));

                    DrawView_CommonLib.DrawViewLog.WriteLog(jsonData.Message + "  错误码" + jsonData.StatusCode);
                    index = "error";
                }
                else
                {
                    JArray json = (JArray)JsonConvert.DeserializeObject(jsonData.data);
                    // An empty group shows the empty panel, but index still becomes "ok" and the
                    // list is still rebuilt from the cache file.
                    if (json.Count == 0)
                    {
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            AbsolutelyEmpty.Visibility = Visibility.Visible;
                        }));
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            if (GroupId != "/")
                                BtnReturn.IsEnabled = true;
                            AbsolutelyEmpty.Visibility = Visibility.Collapsed;

                        }));
                    }

                    foreach (var item in json)
                    {
                        SystemCourseware systemCourseware1 = new SystemCourseware();
                        systemCourseware1.groupId = item["GroupId"].ToString();
                        systemCourseware1.name = item["Name"].ToString();
                        systemCourseware1.time = item["Time"].ToString();
                        // Here size comes from FileSize, while search and the picker pass "/".
                        systemCourseware1.size = item["FileSize"].ToString();
                        systemCourseware1.IsActived = (int)item["IsActived"];
                        systemCourseware1.filepath = item["FilePath"].ToString();
                        systemCourseware1.md5 = item["OutlineMD5"].ToString();
                        Localcourseware.Add(systemCourseware1);
                    }
                    // The server order is reversed, then entries with IsActived 2 are taken before
                    // those with 1; any other value is dropped. For example, [a(1), b(2), c(1),
                    // d(2)] reverses to [d, c, b, a] and sorts to [d, b, c, a].
                    Localcourseware.Reverse();
                    List<SystemCourseware> systemCourseware = new List<SystemCourseware>();

                    //首先进行课件到文件排序  1是课件 2是文件名
                    foreach (SystemCourseware item in Localcourseware)
                    {
                        if (item.IsActived == 2)
                        {
                            systemCourseware.Add(item);
                        }
                    }

                    foreach (SystemCourseware item in Localcourseware)
                    {
                        if (item.IsActived == 1)
                        {
                            systemCourseware.Add(item);
                        }
                    }
                    Localcourseware = null;
                    Localcourseware = systemCourseware;
                    index = "ok";
                }
            });
            threadOne.Start();

            bool isTrue = true;
            Thread threadTwo = new Thread(() =>
            {
                while (isTrue)
                {
                    // The default case keeps the loop running while index is still null.
                    switch (index)
                    {
                        case "ok":
                            {
                                // ReadJson is given the sorted list before ConvertLocal runs, and
                                // ConvertLocal reads the OnlineClassware.json it writes, so this order decides
                                // what the list shows.
                                DrawView.GetInstance().ReadJson(Localcourseware);
                                Index = ConvertLocal();
                                // After a successful load IsGroup is cleared and the toolbar
                                // re-enabled; the return button is enabled only when not at the
                                // root.
                                IsGroup = false;
                                isTrue = false;
                                Application.Current.Dispatcher.Invoke((Action)(() =>
                                {
                                    if (GroupId != "/")
                                        BtnReturn.IsEnabled = true;
                                    Btnrefresh.IsEnabled = true;
                                    NewCourseware.IsEnabled = true;
                                    Compile.IsEnabled = true;
                                    ImportText.IsEnabled = true;
                                }));
                                break;
                            }
                        case "error":
                            {
                                // On error the whole toolbar, including refresh, is disabled until
                                // a later load succeeds.
                                Application.Current.Dispatcher.Invoke((Action)(() =>
                                {
                                    BtnReturn.IsEnabled = false;
                                    Btnrefresh.IsEnabled = false;
                                    NewCourseware.IsEnabled = false;
                                    Compile.IsEnabled = false;
                                    ImportText.IsEnabled = false;
                                }));
                                //退出线程
                                isTrue = false;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            });
            threadTwo.Start();
        }
        /// <summary>
        /// 把课件信息转换为本地信息
        /// </summary>
        private int ConvertLocal()
        {
            //得到的是文件内的课件
            int index = 0;
            // Rebuilds the bound list from OnlineClassware.json. An empty file is deleted and 0
            // returned without touching the list; otherwise each cached entry becomes one
            // Courseware row.
            List<Courseware> courseware = new List<Courseware>();
            string AboutJson = "";
            // ReadAllText throws if OnlineClassware.json is missing; when called from the polling
            // thread the exception is not caught here.
            AboutJson = File.ReadAllText(DrawView_CommonLib.CommonVariable.s_TempFilePath + "OnlineClassware.json");
            if (string.IsNullOrEmpty(AboutJson))
            {
                File.Delete(DrawView_CommonLib.CommonVariable.s_TempFilePath + "OnlineClassware.json");
                return 0;
            }
            List<SystemCourseware> systemCourseware = JsonConvert.DeserializeObject<List<SystemCourseware>>(AboutJson);
            foreach (var item in systemCourseware)
            {
                Courseware SystemList = new Courseware(item.groupId, item.name, item.time, item.size, item.IsActived, item.filepath, item.md5);
                courseware.Add(SystemList);
            }
            // The list is replaced through the application dispatcher because GetGroup calls this
            // from its polling thread. Invoke waits, so index already holds the result when it is
            // returned.
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                CoursewareList.ItemsSource = courseware;
                if (courseware.Count == 0)
                {
                    // Returns 0 for an empty list and 1 otherwise; the empty panel and return
                    // button follow the same split.
                    index = 0;
                    AbsolutelyEmpty.Visibility = Visibility.Visible;
                    if (DrawView.GetInstance().m_Islogin)
                        Text.Visibility = Visibility.Collapsed;
                    else
                        Text.Visibility = Visibility.Visible;
                }
                else
                {
                    index = 1;
                    AbsolutelyEmpty.Visibility = Visibility.Hidden;
                    if (GroupId != "/")
                    {
                        BtnReturn.IsEnabled = true;
                    }
                }
                CoursewareList.Items.Refresh();
            }));
            return index;
        }
        private void DeleteDir()
        {
            // Deletes both cache files when present: the group listing and the cached space
            // figures. Callers run it before GetGroup so that a fresh listing is written.
            if (File.Exists(DrawView_CommonLib.CommonVariable.s_TempFilePath + "OnlineClassware.json"))
            {
                File.Delete(DrawView_CommonLib.CommonVariable.s_TempFilePath + "OnlineClassware.json");
            }
            if (File.Exists(DrawView_CommonLib.CommonVariable.s_TempFilePath + "CurClassID.json"))
            {
                File.Delete(DrawView_CommonLib.CommonVariable.s_TempFilePath + "CurClassID.json");
            }
        }
        /// <summary>
        /// 动画
        /// </summary>
        /// <param name="isAnima">是否旋转</param>
        private void animation(bool isAnima)
        {
            // Spins animationImg. true runs a 0 to 360 degree rotation every second, repeating
            // forever. false installs a new transform and runs a zero-length 0 to 0 animation,
            // leaving the image at 0 degrees.
            Storyboard storyboard = new Storyboard();
            DoubleAnimation doubleAnimation = new DoubleAnimation();
            RotateTransform rotateTransform = new RotateTransform();
            this.animationImg.RenderTransform = rotateTransform;
            storyboard.RepeatBehavior = RepeatBehavior.Forever;
            storyboard.SpeedRatio = 1;   // 所有动画的速度比例， =0 时循环一次不执行
            if (isAnima)
            {
                doubleAnimation.From = 0;
                doubleAnimation.To = 360;
                doubleAnimation.Duration = new Duration(new TimeSpan(0, 0, 1));
            }
            else
            {
                doubleAnimation.From = 0;
                doubleAnimation.To = 0;
                doubleAnimation.Duration = new Duration(new TimeSpan(0, 0, 0));
            }
            Storyboard.SetTarget(doubleAnimation, animationImg);
            // The path reaches the RotateTransform assigned as RenderTransform above, so that
            // assignment must come before the storyboard begins.
            Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("(UIElement.RenderTransform).(RotateTransform.Angle)"));
            storyboard.Children.Add(doubleAnimation);
            storyboard.Begin(animationImg);
        }

        private void GetFolder(string group)
        {
            // Fills the picker (CoursewareMove) synchronously on the calling thread, with a
            // spinner while the request runs. number counts the rows and is shown in Number.
            number = 0;
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }
            this.loadingname.Visibility = Visibility.Visible;
            this.animation(true);
            JsonData JsonDataList = new JsonData();
            string[] requestParams = { "StudentCode", group };
            JsonDataList = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GroupIndex, EnumApiType.Path, requestParams);

            //网络请求失败
            if (JsonDataList == null)
            {
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    // On request failure the spinner stops inside the dispatcher call.
                    this.animation(false);
                }));
                return;
            }
            bool IsSuccessed = JsonDataList.IsSucceed;
            if (!IsSuccessed)
            {
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    Dictionary<String, String> dictionary = DrawView.GetInstance().InterfaceCode(EnumApiMethod.GroupIndex);
                    if (dictionary.Count != 0)
                    {
                        foreach (var item in dictionary)
                        {
                            if (JsonDataList.StatusCode == item.Key)
                            {
                                MessageBoxEx.TimeShow(this.FindResource(item.Value).ToString());
                                this.animation(false);
                                break;
                            }
                        }
                    }
                }));
                DrawView_CommonLib.DrawViewLog.WriteLog(JsonDataList.Message + " 错误码：" + JsonDataList.StatusCode);

                return;
            }

            List<Courseware> ListData = new List<Courseware>();
            JArray json = (JArray)JsonConvert.DeserializeObject(JsonDataList.data);
            foreach (var q in json)
            {
                // Picker rows get "/" in the size position and are counted as they are added.
                Courseware courseware = new Courseware(q["GroupId"].ToString(), q["Name"].ToString(), q["Time"].ToString(), "/", (int)q["IsActived"], q["FilePath"].ToString(), q["OutlineMD5"].ToString());
                number++;
                ListData.Add(courseware);
            }
            CoursewareMove.ItemsSource = ListData;
            Number.Text = number.ToString();
            CoursewareMove.Items.Refresh();
            loadingname.Visibility = Visibility.Hidden;
            this.animation(false);
        }

        private void Btnrefresh_Click(object sender, RoutedEventArgs e)
        {
            // Refresh removes the cache files and reloads the static GroupId, the group last
            // entered.
            DeleteDir();
            GetGroup(GroupId);
        }
        /// <summary>
        /// 课件时间转换为添加课件时候的时间类型
        /// </summary>
        /// <param name="testTime"></param>
        /// <returns></returns>
        public static string HanderTime(DateTime testTime)
        {
            // Formats the short date directly followed by a morning or afternoon prefix and a
            // 12-hour hh:mm. Only hours above 12 get the afternoon prefix, so 12:30 is printed
            // with the morning prefix and 13:05 as the afternoon prefix plus 01:05.
            string timeText = string.Empty;
            string date = testTime.ToShortDateString();
            string timeOfDay = testTime.Hour > 12 ? "下午 " + testTime.ToString("hh:mm") : "上午 " + testTime.ToString("hh:mm");
            timeText = date + timeOfDay;
            return timeText;
        }
        /// <summary>
        /// 当我的课件Selected的时候为该item赋值
        /// </summary>
        private void CoursewareList_Selected(object sender, RoutedEventArgs e)
        {
            // Per-row Selected handler. The row becomes SelectCourse, which the menu actions and
            // Open work on, and its move highlight stays set until the mouse leaves the row.
            ListBoxItem item = sender as ListBoxItem;
            Courseware CourseItem = item.Content as Courseware;
            SelectCourse = CourseItem;
            if (!CourseItem.IsFile)
            {
                CourseItem.IsMoveCourseware = true;
            }
            else
            {
                CourseItem.IsMoveCoursewareGroup = true;
            }
            Ispress = false;
        }
        /// <summary>
        /// 文件大小转换
        /// </summary>
        /// <param name="len">文件大小</param>
        /// <returns>合理后格式</returns>
        public static string ConvertBytes(long len)
        {
            // Divides by 1024 with integer truncation until the value is below 1024 or the unit is
            // GB. For example, 1536 gives "1 KB" and 5368709120 gives "5 GB". Larger values stay
            // in GB.
            string[] sizes = { "B", "KB", "MB", "GB" };

            int order = 0;

            while (len >= 1024 && order + 1 < sizes.Length)
            {
                order++;
                len = len / 1024;
            }
            return string.Format("{0} {1}", len, sizes[order]);
        }
        /// <summary>
        /// 默认云课空间大小
        /// </summary>
        private void CloudSpaceSize()
        {
            // Starts SpaceSizeThread unless a fetch is already under way. That thread only
            // marshals GetSpaceSize onto the UI dispatcher, so the request itself runs on the UI
            // thread.
            if (!IsSpaceSize)
            {
                Thread Size = new Thread(SpaceSizeThread);
                Size.Start();
            }
        }

        private void SpaceSizeThread()
        {
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                GetSpaceSize();
            }));
        }

        /// <summary>
        /// 获取云课空间大小
        /// </summary>
        private void GetSpaceSize()
        {
            // IsSpaceSize is set on entry and cleared once the work below has finished.
            IsSpaceSize = true;
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin)
            {
                return;
            }
            List<SystemCourseware> Localcourseware = new List<SystemCourseware>();
            // A cached CurClassID.json (ReadJson's space list) is used without a request; DeleteDir removes it to force a
            // refresh.
            if (File.Exists(DrawView_CommonLib.CommonVariable.s_TempFilePath + "CurClassID.json"))
            {
                Size();
            }
            else
            {
                List<string> ClusterSize = new List<string>();
                JsonData jsonData = new JsonData();
                // GetCloudSpace takes no parameters. A failure is only toasted or logged, and the
                // gauge keeps its previous values.
                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetCloudSpace, EnumApiType.NoParameter, new string[0]);
                //网络请求失败
                if (jsonData == null)
                {
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    }));
                }
                else if (!jsonData.IsSucceed)
                {
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        Dictionary<String, String> dictionary = DrawView.GetInstance().InterfaceCode(EnumApiMethod.GetCloudSpace);
                        if (dictionary.Count != 0)
                        {
                            foreach (var item in dictionary)
                            {
                                if (jsonData.StatusCode == item.Key)
                                {
                                    DrawView_CommonLib.DrawViewLog.WriteLog(jsonData.Message + " 错误码：" + jsonData.StatusCode);
                                    break;
                                }
                            }
                        }
                    }));
                }
                else
                {
                    // UsedSpace and TotalSpace are kept as text because Size later splits off the
                    // part before any decimal point.
                    JObject jObject = (JObject)JsonConvert.DeserializeObject(jsonData.data);
                    string UsedSpace = jObject["UsedSpace"].ToString();
                    string TotalSpace = jObject["TotalSpace"].ToString();
                    ClusterSize.Add(UsedSpace);
                    ClusterSize.Add(TotalSpace);
                    // ReadJson is called with a list of two strings, used then total, and Size
                    // reads them back from CurClassID.json in that order.
                    DrawView.GetInstance().ReadJson(ClusterSize);
                    Size();
                }
            }
            IsSpaceSize = false;
        }

        private void Size()
        {
            string AboutJson = "";
            // Reads CurClassID.json. An empty file is deleted and the gauge left alone; otherwise
            // the first entry is used space and the last is total, in the order GetSpaceSize wrote
            // them.
            AboutJson = File.ReadAllText(DrawView_CommonLib.CommonVariable.s_TempFilePath + "CurClassID.json");
            if (string.IsNullOrEmpty(AboutJson))
            {
                File.Delete(DrawView_CommonLib.CommonVariable.s_TempFilePath + "CurClassID.json");
            }
            else
            {
                List<string> ClusterSize = JsonConvert.DeserializeObject<List<string>>(AboutJson);
                string[] WidthSize = ClusterSize[0].Split('.');
                string[] EndOfWidth = ClusterSize[ClusterSize.Count - 1].Split('.');
                // Only the digits before '.' are parsed, so "2048.75" becomes 2048 bytes for the
                // labels.
                long endOfWidth = long.Parse(EndOfWidth[0]);
                long widthSize = long.Parse(WidthSize[0]);


                // TextUsable shows the first (used) figure and TextUsed the last (total), both
                // formatted through ConvertBytes.
                memory.TextUsable.Text = ConvertBytes(widthSize);

                memory.TextUsed.Text = ConvertBytes(endOfWidth);

                //（字节/kb）/1024）/(字节/kb)*（最大数值控件的宽度）
                string usedspace = ((double.Parse(ClusterSize[0]) / double.Parse(ClusterSize[ClusterSize.Count - 1]) * this.Width)).ToString();
                double width = 0;
                try
                {
                    // Negative results are clamped to 0, and text that fails to parse also gives
                    // 0.
                    width = double.Parse(usedspace);
                    if (width <= 0)
                    {
                        width = 0;
                    }
                }
                catch (Exception ex)
                {
                    width = 0;
                }
                memory.borderName.Width = width;           
            }
        }

        private void LoginImportId_LostFocus(object sender, RoutedEventArgs e)
        {
            // The search box closes the on-screen keyboard when it loses focus and opens it on
            // touch.
            CommonMethod.CloseKeyboard();
        }

        //输入框弹出键盘
        private void ImportText_TouchDown(object sender, TouchEventArgs e)
        {
            CommonMethod.OpenKeyboard();
        }

        //弹出登录窗口
        private void Run_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Allows one login window at a time. While IsLoginActivate is set, a second click
            // brings the existing window forward instead. The course window drops Topmost while
            // the login window is shown, and Login_Closed restores it.
            if (!DrawView.GetInstance().IsLoginActivate)
            {
                login = new DrawViewLogin();
                DrawView.GetInstance().IsCourseware = true;
                DrawView.GetInstance().IsLoginActivate = true;
                DrawView.GetInstance().m_Direct_login = false;
                login.direct.Visibility = Visibility.Collapsed;

                login.IsOK += new Action(LoginOk);
                login.Topmost = true;
                CourseManager.GetInstance().m_Window.Topmost = false;
                login.Closed += new EventHandler(Login_Closed);
                login.Show();
            }
            else
            {
                login.Activate();
            }
        }

        private void Login_Closed(object sender, EventArgs e)
        {
            CourseManager.GetInstance().m_Window.Topmost = true;
        }

        void LoginOk()
        {
            // After a successful login, a thread loads the user data by marshalling
            // GetUserInformation back onto the UI dispatcher.
            if (NetCore.IsConnectedInternet())
            {
                if (DrawView.GetInstance().m_Islogin)
                {
                    Thread Login = new Thread(LoginMethod);
                    Login.Start();
                }
                else
                {
                    AbsolutelyEmpty.Visibility = Visibility.Visible;
                    if (DrawView.GetInstance().m_Islogin)
                        Text.Visibility = Visibility.Collapsed;
                    else
                        Text.Visibility = Visibility.Visible;
                }
            }
        }

        private void LoginMethod()
        {
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                GetUserInformation();
            }));
        }

        /// <summary>
        /// 登录成功后获取用户信息并刷新我的课件
        /// </summary>
        private void GetUserInformation()
        {
            // Clears the cache files, fetches the profile with a token-authenticated request and
            // copies each field into DrawView's user record. It then raises LoginOKUser and reruns
            // Init to load the list.
            DeleteDir();
            JsonData jsonData = new JsonData();
            jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetUserInfo, EnumApiType.Token, null);
            //网络请求失败
            if (jsonData == null)
            {
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    string CheckNetTip = Application.Current.FindResource("DrawView_UC_Manager_CommonIPage_CheckNetTip").ToString();
                    MessageBoxEx.TimeShow(CheckNetTip);
                }));
                return;
            }
            bool IsSuccessed = jsonData.IsSucceed;
            if (!IsSuccessed)
            {
                string Information_GetError = Application.Current.FindResource("DrawView_UC_MyCourse_Information_GetError").ToString();
                DrawView_CommonLib.DrawViewLog.WriteLog(jsonData.Message + " 错误码：" + jsonData.StatusCode);
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    MessageBoxEx.TimeShow(Information_GetError);
                }));
                return;
            }
            JObject jObject = (JObject)JsonConvert.DeserializeObject(jsonData.data);
            DrawView.GetInstance().user.AuditState = jObject["AuditState"].ToString();
            DrawView.GetInstance().user.AuditTime = jObject["AuditTime"].ToString();
            DrawView.GetInstance().user.AuditUser = jObject["AuditUser"].ToString();
            DrawView.GetInstance().user.Birthdate = jObject["Birthdate"].ToString();
            DrawView.GetInstance().user.CreateTime = jObject["Time"].ToString();
            DrawView.GetInstance().user.CreateUser = jObject["CreateUser"].ToString();
            DrawView.GetInstance().user.Email = jObject["Email"].ToString();
            DrawView.GetInstance().user.Gender = jObject["Gender"].ToString();
            DrawView.GetInstance().user.GradeID = jObject["GradeID"].ToString();
            DrawView.GetInstance().user.LoginTime = jObject["LoginTime"].ToString();
            DrawView.GetInstance().user.ModifyTime = jObject["ModifyTime"].ToString();
            DrawView.GetInstance().user.ModifyUser = jObject["ModifyUser"].ToString();
            DrawView.GetInstance().user.Online = jObject["Online"].ToString();
            DrawView.GetInstance().user.Portrait = jObject["Portrait"].ToString();
            DrawView.GetInstance().user.Post = jObject["Post"].ToString();
            DrawView.GetInstance().user.QQ = jObject["QQ"].ToString();
            DrawView.GetInstance().user.Remark = jObject["Remark"].ToString();
            int SchoolID = 0;
            try
            {
                SchoolID = Convert.ToInt32(jObject["SchoolID"]);
            }
            catch (Exception ex)
            {
                SchoolID = 0;
            }
            DrawView.GetInstance().user.SchoolID = jObject["SchoolID"].ToString();
            DrawView.GetInstance().user.SchoolName = jObject["SchoolName"].ToString();
            DrawView.GetInstance().user.SubjectID = jObject["SubjectID"].ToString();
            DrawView.GetInstance().user.TeacherCode = jObject["TeacherCode"].ToString();
            DrawView.GetInstance().user.TeacherID = jObject["TeacherID"].ToString();
            DrawView.GetInstance().user.TeacherName = jObject["TeacherName"].ToString();
            DrawView.GetInstance().user.TelNo = jObject["TelNo"].ToString();
            DrawView.GetInstance().user.WeChat = jObject["WeChat"].ToString();
            DrawView.GetInstance().user.WorkState = jObject["WorkState"].ToString();
            // HeadAddress is copied from Portrait rather than read from the response.
            DrawView.GetInstance().user.HeadAddress = DrawView.GetInstance().user.Portrait;
            if (LoginOKUser != null)
                LoginOKUser();
            Init();
        }
        /// <summary>
        /// 文件列表方法直接下载
        /// </summary>
        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            // Row download button: same flow as the Download menu entry, but marked handled so the
            // click does not bubble further.
            string savepath = "";
            SelectCourse.Isdownload = true;
            string fileSavePath = FileManager.GetInstance().SaveDialog(ref savepath, SelectCourse.CoursewareName);
            if (!string.IsNullOrEmpty(fileSavePath))
            {
                string GroupId = SelectCourse.CoursewareGroupId;
                string downloadfile = SelectCourse.CourseFilePath;
                if (DownloadFile.HttpFileExist(downloadfile))
                {
                    DownloadFile.DownloadHttpFile(downloadfile, fileSavePath, GroupId);//这个函数是另一个类DownloadFile.cs的
                }
                SelectCourse.IsdownloadVisibility = true;
                DownloadFile.ActionGroup += actiongroup;
            }
            e.Handled = true;

        }

        private void shareBtn_Click(object sender, RoutedEventArgs e)
        {
            // Passes the selected courseware's path to _actionShare, even when it is empty, then
            // copies a non-empty path to the clipboard.
            e.Handled = true;

            if (_actionShare != null)
                _actionShare(SelectCourse.CourseFilePath);
            if (string.IsNullOrEmpty(SelectCourse.CourseFilePath))
            {
                return;
            }
            System.Windows.Clipboard.SetDataObject(SelectCourse.CourseFilePath);
        }

        private void ListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            // Enables the move/copy button once a picker row is selected.
            ListBoxItem item = sender as ListBoxItem;
            if (item != null)
                BtnMoveCourse.IsEnabled = true;
        }

        private void TextName_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // When the name box sits in a panel named CoursewareMove, only the first TextBlock is
            // checked; if it is named MineGroupID, its text becomes DoubleMoveGroupID for
            // UserNameMove_LostFocus.
            StackPanel stackPanel = ((sender as TextBox).Parent as StackPanel);
            if (stackPanel.Name == "CoursewareMove")
            {
                foreach (var item in stackPanel.Children)
                {
                    if (item is TextBlock)
                    {
                        var textBlock = (item as TextBlock);
                        if (textBlock.Name == "MineGroupID") DoubleMoveGroupID = textBlock.Text;
                        break;
                    }
                }
            }
            var textBox = (sender as TextBox);
            // Moves the caret to the end and clears IsAll, so a later row double-click is again
            // treated as navigation.
            textBox.SelectionStart = textBox.Text.Length;

            IsAll = false;
        }
        /// <summary>
        /// 双击全选文本
        /// </summary>

        private void TextName_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Selects the whole name and sets IsAll, which makes the row double-click handlers
            // ignore this double-click; marking it handled stops it bubbling further.
            var textBox = (sender as TextBox);
            textBox.SelectAll();
            IsAll = true;
            e.Handled = true;
            
        }
        #endregion
    }

}
