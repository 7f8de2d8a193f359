/*
 * Implements a window for browsing a cloud store of courseware files and folders through a web
 * API. From it the user can list a folder, open or download a file, and create, rename, move,
 * copy, delete or share entries. Folder listings are fetched on a background thread in GetGroup,
 * written to a local OnlineClassware.json cache through DrawView.ReadJson, and read back by
 * ConvertLocal into CoursewareList. A second list, CoursewareMove, is filled synchronously by
 * GetFolder and serves as a picker for the target of a move or copy. Navigation state lives in
 * fields, several of them static and so shared by every instance: the DoubleClick stack and
 * GroupId/GroupID for the main list, the comma-separated MoveDoubleClick trail for the picker, and
 * SelectCourse plus the Select* fields for the row being acted on. Init must run after
 * construction, since it creates DoubleClick and SelectCourse and loads the root folder.
 */
namespace SymeRo.TeachingModel {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using DrawView_CommonLib;
    using DrawView_UIResource;
    using SymeRo.DrawViewPage;
    using SymeRo.TextNode;
    using SymeRo.LoginWin;
    using SymeRo.SaveOpen;
    using SymeRo.CourseMana;
    using SymeRo.CustomCommand;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// CloudWin.xaml 的交互逻辑
    /// </summary>
    public partial class CloudWin : Window {
        /// <summary>
        /// Invoked by BtnClose_Click right after the window closes, so whoever opened this window
        /// can react to it closing; it stays null unless the opener assigns it.
        /// </summary>
        public Action CloseAction;
        /// <summary>
        /// The one share window kept open at a time. IsActivate records whether it is showing, so
        /// shareBtn_Click brings it forward with Activate instead of opening a second one.
        /// </summary>
        ShareLinks link;
        /// <summary>
        /// Content length of the current download, set by DownloadCourseware before the first chunk
        /// is read and used by SetProgressBar as the divisor for the percentage. Being static, it
        /// is shared by all instances of this window.
        /// </summary>
        private static double MaxSize;
        /// <summary>
        /// Chooses the request that BtnMoveCourse_Click sends: true sends a batch copy, false a
        /// batch move. BtnCopy_Click and CopyMenu_Click set it; Cancle_Click clears it.
        /// </summary>
        private bool IsCopy = false;
        /// <summary>
        /// Folder under the common temp path where downloaded courseware is kept.
        /// ListBoxItem_MouseDoubleClick appends a file name to it to look for an existing copy
        /// before downloading again.
        /// </summary>
        private static object RootDirectory = DrawView_CommonLib.CommonVariable.s_TempFilePath + "temp\\";
        /// <summary>
        /// Running count of rows listed in the picker, shown in the Number text. GetFolder adds one
        /// for each row it lists, and only BtnMove_Click and BtnCopy_Click set it back to 0.
        /// </summary>
        private int number = 0;
        /// <summary>
        /// Folder id the picker is showing, taken from the selected row by NextLayer_Click or from
        /// the trail by UpperStory_Click.
        /// </summary>
        private static string Movehierarchy = "";
        /// <summary>
        /// Full local path of the last download, built by DownloadCourseware from the temp folder
        /// and the requested file name, and returned by it.
        /// </summary>
        private string tempDir = string.Empty;
        /// <summary>
        /// Id of the folder the main list shows, with "0" for the root. Btnrefresh_Click reloads
        /// it, BtnNewCourse_Click uses it as parent, and GetGroup enables the Return button only
        /// when it is not "0". Being static, it survives between window instances until Init resets
        /// it.
        /// </summary>
        private static string GroupId = "0";
        /// <summary>
        /// Stack of folder ids entered in the main list; its last element is the folder currently
        /// listed. Open and ListBoxItem_MouseDoubleClick push onto it and BtnReturn_Click pops. It
        /// is created only in Init, so it is null until Init runs.
        /// </summary>
        private static List<string> DoubleClick;
        /// <summary>
        /// Comma-separated trail of folder ids entered in the picker, starting as ",".
        /// NextLayer_Click and ListBoxItemMove_MouseDoubleClick append "id,", and UpperStory_Click
        /// trims the last id off. Example: after entering A and then B it holds ",A,B,".
        /// </summary>
        private static string MoveDoubleClick = ",";
        /// <summary>
        /// Checked by CoursewareList_MouseLeave before it clears a row's hover flags; the
        /// constructor, CoursewareList_MouseEnter and CoursewareList_Selected set it to false.
        /// </summary>
        private bool Ispress = false;
        /// <summary>
        /// Last percentage text written by SetProgressBar, such as "50%".
        /// ListBoxItem_MouseDoubleClick checks it for "100" to decide whether a download reached
        /// its end before opening the file.
        /// </summary>
        private static string IsDownloadSize;
        /// <summary>
        /// Folder id captured by StackPanelFileName_MouseLeftButtonUp, which UserNameMove_LostFocus
        /// then renames.
        /// </summary>
        private static string SelectMoveGroupID = "0";
        /// <summary>
        /// These fields, down to SelectFileSize, hold row data that UserName_MouseLeftButtonUp
        /// reads from the clicked row's named text blocks. UserName_LostFocus consumes them when
        /// the rename box loses focus.
        /// </summary>
        private static string SelectGroupID = "0";
        private static string SelectSystemName = string.Empty;
        private static string SelectFileMd5 = string.Empty;
        private static string SelectFileSize = string.Empty;
        /// <summary>
        /// Checkbox state captured from the clicked row. UserName_LostFocus renames the entry as a
        /// file when this is false and as a group when it is true.
        /// </summary>
        private static bool IsSelectFile = false;
        /// <summary>
        /// Row last selected in CoursewareList, set by CoursewareList_Selected; open, download,
        /// share and move all act on it. Init replaces it with an empty placeholder so that it is
        /// not null before the first selection.
        /// </summary>
        private SymeRo.LoginWin.Courseware SelectCourse;
        /// <summary>
        /// Busy window shown while unsaved work is saved before another file opens. It is closed
        /// once the new file has opened, or when the save throws.
        /// </summary>
        private LoginWin.WaitLoading waitLoading;
        /// <summary>
        /// True while the share window is open. ActivateLink resets it when that window reports
        /// closing.
        /// </summary>
        private bool IsActivate = false;
        /// <summary>
        /// Resolved once, when the type is first used, so Application.Current must exist with this
        /// resource loaded by then.
        /// </summary>
        private static string NetworkConnectionFailed = Application.Current.FindResource("T_NetHint").ToString();
        /// <summary>
        /// Instance copy of the current main-list folder id. It is passed to GetGroup and used as
        /// parent by NewCourseware_Click, and is kept in step with the static GroupId during
        /// navigation.
        /// </summary>
        private string GroupID = "0";
        /// <summary>
        /// Set by a click on a folder name in the picker. UserNameMove_LostFocus sends a rename
        /// only while it is true and clears it once a response arrives.
        /// </summary>
        private bool UpdateCoursewareGroup = false;
        private bool IsGroup = false;
        /// <summary>
        /// Guards CloudSpaceSize so that no new space query starts while QuerySpaceSize is marked
        /// as running.
        /// </summary>
        private bool IsSpaceSize = false;

        /// <summary>
        /// Only instance fields are reset here. The static navigation and selection fields keep
        /// their values from any earlier window until Init runs.
        /// </summary>
        public CloudWin() {
            IsCopy = false;
            number = 0;
            tempDir = string.Empty;
            Ispress = false;
            GroupID = "0";
            UpdateCoursewareGroup = false;
            IsGroup = false;
            IsSpaceSize = false;
            this.InitializeComponent();
            ((UIElement)ImportText).Focus();
        }
        /// <summary>
        /// Must be called after construction and before the navigation handlers, because it creates
        /// the DoubleClick stack and the placeholder SelectCourse. Offline it only shows the empty
        /// placeholder. When logged out it also disables the toolbar buttons. Otherwise it lists
        /// the root folder "0" and starts the storage usage query.
        /// </summary>
        public void Init() {
            DoubleClick = new List<string>();
            SelectCourse = new Courseware(null, null, null, null, 0, null, null);
            GroupId = "0";

            if (!NetCore.IsConnectedInternet()) {
                AbsolutelyEmpty.Visibility = Visibility.Visible;
                return;
            }

            if (DrawView.GetInstance().m_Islogin) {
                GetGroup("0");
                CloudSpaceSize();
            }
            else {
                AbsolutelyEmpty.Visibility = Visibility.Visible;
                Btnrefresh.IsEnabled = false;
                BtnReturn.IsEnabled = false;
                NewCourseware.IsEnabled = false;
                Compile.IsEnabled = false;
                ImportText.IsEnabled = false;
            }
        }

        /// <summary>
        /// Downloads the URL in FileName into the temp folder under the name loacl and returns the
        /// local path, or null if any step throws, in which case the message is logged. It runs on
        /// the caller's thread and reads 1 KB chunks, calling SetProgressBar after each so the
        /// progress overlay can repaint while the loop blocks.
        /// </summary>
        private string DownloadCourseware(string FileName, string loacl) {
            WebResponse myResp = null;
            Stream stream = null;
            Stream fileso = null;
            try {

                // gridded is the progress overlay. Invoke runs synchronously, so the overlay is
                // visible before the request is sent.
                this.gridded.Dispatcher.Invoke(ShowDownloadProgress);

                string Mytemp = CommonVariable.s_TempFilePath + "temp\\";
                tempDir = Mytemp + loacl;

                //创建WebResponse实例 
                myResp = null;
                //创建WebRequest实例 
                WebRequest myReq = WebRequest.Create(FileName);
                //赋值WebRequest实例的响应给WebResponse实例 
                myResp = myReq.GetResponse();

                // SetProgressBar divides by this, so it has to be set before the first chunk is
                // reported.
                MaxSize = myResp.ContentLength;
                //创建文件流 来读取WebResponse响应流 
                stream = myResp.GetResponseStream();
                //创建FileStream流 给WebResponse流指定一个输出流源 
                fileso = new FileStream(tempDir, FileMode.Create);
                //赋值以1KB为单位来读取的实际为1KB 
                byte[] by = new byte[1024];
                double s = 0;
                //用FileStream流写WebResponse流的1KB 
                int osize = stream.Read(by, 0, by.Length);
                // Read returns 0 only at the end of the stream, which ends the loop; a chunk can
                // be shorter than 1024 bytes, so only osize bytes are written.
                while (osize > 0) {
                    fileso.Write(by, 0, osize);
                    // s is the running byte total passed to SetProgressBar, for example 1024 after
                    // the first full chunk.
                    s += osize;
                    SetProgressBar(s);
                    osize = stream.Read(by, 0, by.Length);
                }
                stream.Close();
                fileso.Close();
                this.gridded.Dispatcher.Invoke(HideDownloadProgress);
                return tempDir;


            }
            catch (Exception ex) {
                DrawViewLog.WriteLog(ex.Message);
                return null;
            }
            finally {
                if (stream != null) stream.Close();
                if (fileso != null) fileso.Close();
                if (myResp != null) myResp.Close();
                this.gridded.Dispatcher.Invoke(HideDownloadProgress);
            }

        }
        /// <summary>
        /// Turns a byte count into a whole percentage of MaxSize, stores it as text in
        /// IsDownloadSize and shows it on the Progress bar. Example: 512000 of 1024000 bytes gives
        /// 0.5, then 50, so IsDownloadSize becomes "50%" and the bar value 50.
        /// </summary>
        public void SetProgressBar(double value) {
            string ProgressBar = (value / MaxSize).ToString();
            double val = Convert.ToDouble(ProgressBar) * 100;
            string BytesSize = Application.Current.FindResource("Size_Kb").ToString();
            IsDownloadSize = val.ToString("0") + "%";
            this.Dispatcher.Invoke(delegate {
                Progress.Value = Convert.ToDouble(val.ToString("0"));
                Console.WriteLine(Progress.Value);
                // DoEvents pumps pending window messages, which lets the bar redraw while the
                // download loop is holding the UI thread.
                System.Windows.Forms.Application.DoEvents();
            });

        }
        /// <summary>
        /// 查询云课件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchBtn_Click(object sender, RoutedEventArgs e) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }

            JsonData jsonData = new JsonData();
            // Sends the search box text together with the user id and business code; the second
            // parameter is fixed at "0".
            string[] paras = new string[] { DrawView.GetInstance().m_UserID, "0", DrawView.GetInstance().m_businessexcode, ImportText.Text };
            jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetCourseware, EnumApiType.ZALDARIOCloudClassroom, paras);



            // A null result is treated as a network failure, and a false IsSucceed as "nothing
            // found".
            if (jsonData == null) {
                Application.Current.Dispatcher.Invoke(() => {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                });
                return;
            }

            bool success = jsonData.IsSucceed;

            string Not_FindCourse = Application.Current.FindResource("Not_FindCourse").ToString();
            if (success == false) {

                Application.Current.Dispatcher.Invoke(() => {
                    MessageBoxEx.TimeShow(Not_FindCourse);
                });
                return;
            }
            bool IsSelect = false;
            List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();
            JArray JData;
            JData = (JArray)JsonConvert.DeserializeObject(jsonData.data);
            if (JData != null) {
                foreach (JToken jchild in JData) {
                    // Search results carry no size, so each row gets "0" for it. A missing field
                    // in an element would throw here.
                    SymeRo.LoginWin.Courseware Cloudcourseware = new SymeRo.LoginWin.Courseware(jchild["FCoursewareGroupId"].ToString(), jchild["FCoursewareName"].ToString(), jchild["FCreateDate"].ToString(), "0", (int)jchild["FIsActive"], jchild["FFilePath"].ToString(), jchild["FSystemFileName"].ToString());
                    courseware.Add(Cloudcourseware);
                    IsSelect = true;
                }
                // For an empty array the not-found message is shown, and the list below is still
                // replaced by the empty result.
                if (IsSelect == false) {
                    Application.Current.Dispatcher.Invoke(() => {
                        MessageBoxEx.TimeShow(Not_FindCourse);
                    });
                }
                CoursewareList.ItemsSource = courseware;
            }
            else {
                Application.Current.Dispatcher.Invoke(() => {
                    MessageBoxEx.TimeShow(Not_FindCourse);
                });
            }
        }
        /// <summary>
        /// 右键显示下拉菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CoursewareList_MouseRightButtonUp(object sender, MouseButtonEventArgs e) {

            //标题下拉菜单
            string open = Application.Current.FindResource("OpenFile").ToString();
            string move = Application.Current.FindResource("MoveTo").ToString();
            string del = Application.Current.FindResource("B_DeleteCheck").ToString();
            string share = Application.Current.FindResource("File_shareLink").ToString();
            string download = Application.Current.FindResource("De_FileToLoca").ToString();
            string copy = Application.Current.FindResource("B_Copy").ToString();
            // Builds one context menu per selected row and opens it at once through IsOpen, so
            // with several rows selected each row gets its own menu.
            foreach (var item1 in CoursewareList.SelectedItems) {
                SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                Style menuStyle = (Style)this.FindResource("MenuItem_Style");
                ContextMenu ToggleButtnContextMenu = new ContextMenu();
                // Rows with IsFile true get open, move and delete only. Other rows also get share,
                // download and copy.
                if (course.IsFile) {
                    MenuItem openItem = new MenuItem();
                    openItem.Header = open;
                    openItem.Style = menuStyle;
                    openItem.Click += OpenMenu_Click;
                    ToggleButtnContextMenu.Items.Add(openItem);

                    MenuItem moveItem = new MenuItem();
                    moveItem.Header = move;
                    moveItem.Style = menuStyle;
                    moveItem.Click += MoveMenu_Click;
                    ToggleButtnContextMenu.Items.Add(moveItem);

                    MenuItem deleteItem = new MenuItem();
                    deleteItem.Header = del;
                    deleteItem.Style = menuStyle;
                    deleteItem.Click += DelMenu_Click;
                    ToggleButtnContextMenu.Items.Add(deleteItem);

                    ToggleButtnContextMenu.IsOpen = true;

                }
                else {
                    MenuItem openItem = new MenuItem();
                    openItem.Header = open;
                    openItem.Style = menuStyle;
                    openItem.Click += OpenMenu_Click;
                    ToggleButtnContextMenu.Items.Add(openItem);

                    MenuItem shareItem = new MenuItem();
                    shareItem.Header = share;
                    shareItem.Style = menuStyle;
                    shareItem.Click += shareBtn_Click;
                    ToggleButtnContextMenu.Items.Add(shareItem);

                    MenuItem downloadItem = new MenuItem();
                    downloadItem.Header = download;
                    downloadItem.Style = menuStyle;
                    downloadItem.Click += Download;
                    ToggleButtnContextMenu.Items.Add(downloadItem);

                    MenuItem moveItem = new MenuItem();
                    moveItem.Header = move;
                    moveItem.Style = menuStyle;
                    moveItem.Click += MoveMenu_Click;
                    ToggleButtnContextMenu.Items.Add(moveItem);

                    MenuItem copyItem = new MenuItem();
                    copyItem.Header = copy;
                    copyItem.Style = menuStyle;
                    copyItem.Click += CopyMenu_Click;
                    ToggleButtnContextMenu.Items.Add(copyItem);

                    MenuItem deleteItem = new MenuItem();
                    deleteItem.Header = del;
                    deleteItem.Style = menuStyle;
                    deleteItem.Click += DelMenu_Click;
                    ToggleButtnContextMenu.Items.Add(deleteItem);
                    ToggleButtnContextMenu.IsOpen = true;
                }
                CoursewareList.ContextMenu = ToggleButtnContextMenu.ContextMenu;
            }
        }
        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenMenu_Click(object sender, RoutedEventArgs e) {
            // Open runs on the UI thread; DoEvents then lets the window process queued messages
            // before the handler returns.
            this.Dispatcher.Invoke(() => {
                Open();
                System.Windows.Forms.Application.DoEvents();
            });
        }
        /// <summary>
        /// Marking the selected row as checked lets BtnMove_Click find a checked row, so a one-row
        /// move from the menu goes through the same picker as a batch move.
        /// </summary>
        private void MoveMenu_Click(object sender, RoutedEventArgs e) {
            SelectCourse.Iseditable = true;
            BtnMove_Click(null, null);
        }
        /// <summary>
        /// For a row with IsFile false, opens the local copy at DownloadLocal when that file
        /// exists; otherwise it falls back to the double-click path, which checks the cache and
        /// downloads. For a row with IsFile true, it enters that folder: the id is pushed on
        /// DoubleClick, the cache files are cleared and the folder is listed.
        /// </summary>
        private void Open() {
            if (SelectCourse.IsFile == false) {
                if (File.Exists(SelectCourse.DownloadLocal)) {
                    DrawView.GetInstance().curMainWindow.Show();
                    DrawView.GetInstance().m_StartPrepareLessons = DateTime.Now;
                    DrawView.GetInstance().Count_PrepareLessons++;
                    if (!String.IsNullOrEmpty(SelectCourse.DownloadLocal)) {
                        string extension = System.IO.Path.GetExtension(SelectCourse.DownloadLocal);

                        // Only .iwb files are opened. With any other extension the main window is
                        // shown without loading anything.
                        if (extension == ".iwb") {
                            TeachingCommand.fullScreenWin.Hide();
                            OpenIwbFile openIwb = new OpenIwbFile();
                            openIwb. OpenFile(SelectCourse.DownloadLocal, 1, SelectCourse.CoursewareName);
                            DrawView.GetInstance().curMainWindow.Show();
                            //打开课堂时操作
                            ExcuteCommonCommand.GetInstance(null).ExcuteCommand<String>(EnumCommonCmdType.StartCourserCommand.ToString());
                            TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PencilPen);
                            TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.Select);
                            DrawView.GetInstance().Count_TeachingLessons++;
                            Close();
                            CourseManager.GetInstance().m_isActivate = false;


                        }
                    }
                }
                else {
                    ListBoxItem_MouseDoubleClick(null, null);
                }

            }
            else {
                var view = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
                List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();
                if (view == null) return;
                courseware = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;
                foreach (var item1 in CoursewareList.SelectedItems) {
                    SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                    // Pushing before GetGroup keeps the top of the stack equal to the folder being
                    // listed, which is what BtnReturn_Click relies on.
                    DoubleClick.Add(course.CoursewareGroupId);
                }
                CoursewareList.Items.Refresh();
                // Clears the cached listing and space files before the new folder is fetched.
                DeleteDir();
                GroupID = SelectCourse.CoursewareGroupId;
                GroupId = GroupID;
                GetGroup(SelectCourse.CoursewareGroupId);
            }
        }
        /// <summary>
        /// 更多
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMore_Click(object sender, RoutedEventArgs e) {
            // Reuses the right-click handler, which builds menus from the current selection; with
            // nothing selected, no menu opens.
            CoursewareList_MouseRightButtonUp(null, null);
        }
        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Download(object sender, RoutedEventArgs e) {
            // Asks where to save, then starts DownloadFile.DownloadHttpFile for the selected row
            // when the URL exists. It also subscribes actiongroup to the progress callback, which
            // finds the row by group id. If the dialog is cancelled, nothing is downloaded.
            string CurrentPosition = "";
            SelectCourse.Isdownload = true;
            string SavePosition = SaveOpen.FileManager.GetInstance().SaveDialog(ref CurrentPosition, SelectCourse.CoursewareName);
            if (!string.IsNullOrEmpty(SavePosition)) {
                string FileGroupId = SelectCourse.CoursewareGroupId;
                string FileAddress = SelectCourse.CourseFilePath;
                if (DownloadFile.HttpFileExist(FileAddress)) {
                    DownloadFile.DownloadHttpFile(FileAddress, SavePosition, FileGroupId);
                }
                SelectCourse.IsdownloadVisibility = true;
                //动态加载进度条显示
                DownloadFile.ActionGroup += actiongroup;
            }
        }
        /// <summary>
        /// Progress callback, where value is a percentage as text and group is the id of the row
        /// being downloaded. Example: "37.5" becomes "37.50%" on that row. Once the text contains
        /// "100", it is replaced by the Size_Kb resource, the row is marked downloaded and its
        /// indicator is hidden after a one-second pause. Only the first row with a matching id is
        /// updated.
        /// </summary>
        public void actiongroup(string value, string group) {
            double val = Convert.ToDouble(value);
            string BytesSize = val.ToString("0.00") + "%";
            string BytesSizeText = Application.Current.FindResource("Size_Kb").ToString();
            foreach (var item1 in CoursewareList.Items) {
                SymeRo.LoginWin.Courseware cloudcourse = item1 as SymeRo.LoginWin.Courseware;
                if (cloudcourse.CoursewareGroupId == group) {
                    cloudcourse.DownloadSize = BytesSize;
                    if (BytesSize.Contains("100")) {
                        cloudcourse.DownloadSize = BytesSizeText;
                        cloudcourse.Isdownload = true;
                        // Thread.Sleep blocks whichever thread raised the callback for that second
                        // before the indicator is hidden.
                        Thread.Sleep(1000);
                        cloudcourse.IsdownloadVisibility = false;
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Shows the row's rename box and stores the row's group id in SelectFileSize.
        /// </summary>
        private void RechristenMenu_Click(object sender, RoutedEventArgs e) {
            SelectCourse.IsTextVisibility = true;
            SelectFileSize = SelectCourse.CoursewareGroupId;
        }
        /// <summary>
        /// Deletes through one DelCourseware request carrying the id of the last selected row. If
        /// any selected row's file name matches the file open on the board, a message is shown and
        /// nothing is sent.
        /// </summary>
        private void DelMenu_Click(object sender, RoutedEventArgs e) {
            this.Dispatcher.Invoke(() => {

                string CoursewareId = "";
                string DeletedFileName = "";
                foreach (var item1 in CoursewareList.SelectedItems) {
                    SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                    CoursewareId = course.CoursewareGroupId;
                    // The file name is the last '/' segment of the path, so "a/b/c.iwb" gives
                    // "c.iwb". The same name identifies the cached copy in temp that is removed
                    // after success.
                    string[] FileAddress = course.CourseFilePath.Split('/');
                    DeletedFileName = FileAddress[FileAddress.Length - 1];
                    if (DrawView.GetInstance().m_openSystemFileName == FileAddress[FileAddress.Length - 1]) {

                        Application.Current.Dispatcher.Invoke(() => {
                            MessageBoxEx.TimeShow(Application.Current.FindResource("Courseware_Delete").ToString());
                        });
                        return;
                    }
                }
                JsonData jsonData = new JsonData();
                string[] paras = new string[] { DrawView.GetInstance().m_UserID, CoursewareId };
                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.DelCourseware, EnumApiType.ZALDARIOCloudClassroom, paras);


                if (jsonData == null) {
                    Application.Current.Dispatcher.Invoke(() => {
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    });

                    return;
                }
                bool success = jsonData.IsSucceed;
                Button uc = new Button();
                if (success == false) {
                    string Delete_Failure = Application.Current.FindResource("Delete_Failure").ToString();
                    Application.Current.Dispatcher.Invoke(() => {

                        MessageBoxEx.TimeShow(Delete_Failure);
                    });

                }
                else {
                    // On success, the row at SelectedIndex is removed from the list behind the
                    // view, the list is refreshed, and the cached copy is deleted.
                    int index = CoursewareList.SelectedIndex;
                    var view = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
                    List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();
                    if (view == null) return;
                    courseware = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;
                    courseware.RemoveAt(index);
                    CoursewareList.Items.Refresh();
                    string Delete_Success = Application.Current.FindResource("Delete_Success").ToString();
                    Application.Current.Dispatcher.Invoke(() => {

                        MessageBoxEx.TimeShow(Delete_Success);
                    });
                    File.Delete(CommonVariable.s_TempFilePath + "temp\\" + DeletedFileName);
                }
                // DoEvents lets the refreshed list and the message repaint before the handler
                // ends.
                System.Windows.Forms.Application.DoEvents();


            });
        }
        private void CopyMenu_Click(object sender, RoutedEventArgs e) {
            SelectCourse.Iseditable = true;
            IsCopy = true;
            BtnCopy_Click(null, null);
        }
        /// <summary>
        /// Creates a new group with a fixed default name in the current folder, GroupID. On success
        /// the returned row is put at the top of the bound list, or becomes the whole list when
        /// none is bound. The folder is then reloaded from the server through DeleteDir and
        /// GetGroup.
        /// </summary>
        private void NewCourseware_Click(object sender, RoutedEventArgs e) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }

            JsonData jsonData = new JsonData();
            string[] paras = new string[] { DrawView.GetInstance().m_UserID, GroupID, DrawView.GetInstance().m_businessexcode, "新建文本文档.txt" };
            jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.CreateCoursewareGroup, EnumApiType.ZALDARIOCloudClassroom, paras);
            if (jsonData == null) {
                Application.Current.Dispatcher.Invoke(() => {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                });
                return;
            }
            bool success = jsonData.IsSucceed;
            if (success) {

                JObject JData = (JObject)JsonConvert.DeserializeObject(jsonData.data);

                // The row shows a locally formatted creation time from HanderTime; the server's
                // creation date is not read here.
                string time = HanderTime(DateTime.Now);
                SymeRo.LoginWin.Courseware course = new SymeRo.LoginWin.Courseware(JData["FCoursewareGroupId"].ToString(), JData["FCoursewareName"].ToString(), time, "0", (int)JData["FIsActive"], JData["FFilePath"].ToString(), JData["FSystemFileName"].ToString());
                if (CoursewareList.ItemsSource == null) {
                    var newview = new List<SymeRo.LoginWin.Courseware>();
                    newview.Add(course);
                    CoursewareList.ItemsSource = newview;
                }
                else {
                    var view = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);

                    List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();

                    courseware = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;

                    courseware.Insert(0, course);
                }


                CoursewareList.Items.Refresh();
                DeleteDir();
                GetGroup(GroupID);
            }
            else {
                string Create_Failure = Application.Current.FindResource("C_Fail").ToString();
                // Failure is logged with the server message and status code; the user sees only
                // the generic creation-failed message.
                DrawViewLog.WriteLog(jsonData.Message + "---错误码---" + jsonData.StatusCode);
                Application.Current.Dispatcher.Invoke(() => {
                    MessageBoxEx.TimeShow(Create_Failure);
                });
            }

        }
        /// <summary>
        /// Goes up one folder using the DoubleClick stack. Example: with [A, B] the list shows B; B
        /// is removed and A is listed. With one entry the stack is cleared and the root "0" is
        /// listed. With none, Return is just disabled. Any exception is swallowed.
        /// </summary>
        private void BtnReturn_Click(object sender, RoutedEventArgs e) {
            try {
                if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                    return;
                }


                string A_GroupId = string.Empty;
                if (DoubleClick.Count == 0) {
                    BtnReturn.IsEnabled = false;
                    return;
                }
                else if (DoubleClick.Count == 1) {
                    A_GroupId = "0";
                    DoubleClick = new List<string>();
                }
                else {
                    DoubleClick.RemoveAt(DoubleClick.Count - 1);
                    A_GroupId = DoubleClick[DoubleClick.Count - 1];
                }
                GroupID = A_GroupId;
                DeleteDir();
                GroupId = A_GroupId;
                // Return stays enabled only below the root.
                if (A_GroupId != "0") BtnReturn.IsEnabled = true; else BtnReturn.IsEnabled = false;
                GetGroup(A_GroupId);

            }
            catch (Exception) { }

        }
        /// <summary>
        /// Enters the folder of the last selected picker row: GroupId is set to it, its id is
        /// appended to MoveDoubleClick, and its subfolders are listed by GetFolder. GroupId is the
        /// static field the main list also reads, so refresh and new-folder actions follow this
        /// change too.
        /// </summary>
        private void ListBoxItemMove_MouseDoubleClick(object sender, RoutedEventArgs e) {

            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }
            string SelectGroupid = "";
            foreach (var item1 in CoursewareMove.SelectedItems) {
                SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                SelectGroupid = course.CoursewareGroupId;
            }
            GroupId = SelectGroupid;
            var view = CollectionViewSource.GetDefaultView(CoursewareMove.ItemsSource);

            List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();
            if (view == null) return;
            courseware = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;
            foreach (var item1 in CoursewareMove.SelectedItems) {
                SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                MoveDoubleClick = MoveDoubleClick + course.CoursewareGroupId + ",";
            }
            CoursewareMove.Items.Refresh();
            GetFolder(SelectGroupid);
        }

        /// <summary>
        /// Enters edit mode: the normal toolbar is swapped for the edit one and IsVisibility is set
        /// on every row, and Refresh makes the list redraw with those flags.
        /// </summary>
        private void Compile_Click(object sender, RoutedEventArgs e) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }
            SplNormal.Visibility = Visibility.Collapsed;
            SplEditable.Visibility = Visibility.Visible;
            var view = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();
            if (view == null) return;
            if (view != null) {
                courseware = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;
                foreach (var item1 in courseware) {
                    SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                    course.IsVisibility = true;
                }
                CoursewareList.Items.Refresh();
            }
        }

        /// <summary>
        /// Leaves edit mode and clears every row's check flag, Iseditable, together with the
        /// select-all box.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }
            SplNormal.Visibility = Visibility.Visible;
            SplEditable.Visibility = Visibility.Collapsed;
            var view = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();
            if (view == null) return;
            courseware = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;
            foreach (var item1 in courseware) {
                SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                course.IsVisibility = false;
                course.Iseditable = false;
            }
            CbxAll.IsChecked = false;
            CoursewareList.Items.Refresh();
        }

        /// <summary>
        /// Select-all marks every row as checked. Iseditable is the checked flag that delete, move
        /// and copy read later.
        /// </summary>
        private void CbxAll_Checked(object sender, RoutedEventArgs e) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }
            var view = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();
            if (view == null) return;
            courseware = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;
            foreach (var item1 in courseware) {
                SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                course.Iseditable = true;
            }
            CoursewareList.Items.Refresh();
        }

        private void CbxAll_Unchecked(object sender, RoutedEventArgs e) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }
            var view = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();
            if (view == null) return;
            courseware = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;
            foreach (var item1 in courseware) {
                SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                course.Iseditable = false;
            }
            CoursewareList.Items.Refresh();
        }

        /// <summary>
        /// Deletes all checked rows in one DelCourseware request with comma-joined ids, skipping
        /// the file open on the board with a message. If no row is checked, the user is asked to
        /// pick one. If only the open file was checked, nothing is sent.
        /// </summary>
        private void BtnListDel_Click(object sender, RoutedEventArgs e) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }
            bool IscheckCourse = false;
            var view = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();
            List<SymeRo.LoginWin.Courseware> courseware1 = new List<SymeRo.LoginWin.Courseware>();
            List<string> filename = new List<string>();
            if (view == null) return;
            courseware = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;
            foreach (var item1 in courseware) {
                SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                if (course.Iseditable) {
                    IscheckCourse = true;
                    string[] FileAddress = course.CourseFilePath.Split('/');
                    if (DrawView.GetInstance().m_openSystemFileName != FileAddress[FileAddress.Length - 1]) {
                        courseware1.Add(course);
                        filename.Add(FileAddress[FileAddress.Length - 1].ToString());
                    }
                    else {

                        Application.Current.Dispatcher.Invoke(() => {
                            MessageBoxEx.TimeShow(Application.Current.FindResource("Courseware_Delete").ToString());
                        });
                    }
                }
            }
            if (IscheckCourse == false) {
                string Check_OperitionObject = Application.Current.FindResource("Check_OperitionObject").ToString();

                Application.Current.Dispatcher.Invoke(() => {
                    MessageBoxEx.TimeShow(Check_OperitionObject);
                });
                return;
            }
            string BatchDeletion = "";
            foreach (var item in courseware1) {
                SymeRo.LoginWin.Courseware course = item as SymeRo.LoginWin.Courseware;
                // Example: ids 12, 15 and 20 become "12,15,20" once TrimEnd removes the final
                // comma.
                BatchDeletion = BatchDeletion + course.CoursewareGroupId + ",";

            }
            BatchDeletion = BatchDeletion.TrimEnd(',');
            if (String.IsNullOrEmpty(BatchDeletion)) {
                return;
            }
            JsonData jsonData = new JsonData();
            string[] paras = new string[] { DrawView.GetInstance().m_UserID, BatchDeletion };
            jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.DelCourseware, EnumApiType.ZALDARIOCloudClassroom, paras);

            if (jsonData == null) {
                Application.Current.Dispatcher.Invoke(() => {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                });
                return;
            }
            bool success = jsonData.IsSucceed;
            if (success == false) {
                string Delete_Failure = Application.Current.FindResource("Delete_Failure").ToString();
                Application.Current.Dispatcher.Invoke(() => {
                    MessageBoxEx.TimeShow(Delete_Failure);
                });
            }
            else {
                string Delete_Success = Application.Current.FindResource("Delete_Success").ToString();
                Application.Current.Dispatcher.Invoke(() => {
                    MessageBoxEx.TimeShow(Delete_Success);
                });
                // Deleted rows are kept in DelCoursewares so their entries can be dropped from the
                // cached listing below.
                List<SymeRo.LoginWin.Courseware> DelCoursewares = new List<SymeRo.LoginWin.Courseware>();
                foreach (var item in courseware1) {
                    SymeRo.LoginWin.Courseware course = item as SymeRo.LoginWin.Courseware;
                    DelCoursewares.Add(course);
                    courseware.Remove(course);
                }
                // When the cache exists, entries whose md5 equals a deleted row's MD5Hash are
                // dropped, the rest are passed back to ReadJson, and the cached copies in temp are
                // deleted. Without the cache, local copies stay where they are.
                if (File.Exists(CommonVariable.s_TempFilePath + "OnlineClassware.json")) {
                    string fs = File.ReadAllText(CommonVariable.s_TempFilePath + "OnlineClassware.json");
                    // An empty cache file still updates the placeholder before returning.
                    if (String.IsNullOrEmpty(fs)) {
                        CoursewareList.Items.Refresh();
                        if (CoursewareList.Items.Count == 0) {
                            AbsolutelyEmpty.Visibility = Visibility.Visible;
                        }
                        else {
                            AbsolutelyEmpty.Visibility = Visibility.Hidden;
                        }


                        return;
                    }
                    List<SystemCourseware> courses = JsonConvert.DeserializeObject<List<SystemCourseware>>(fs);

                    foreach (var Delete in DelCoursewares) {
                        for (int i = 0; i < courses.Count; i++) {
                            if (Delete.MD5Hash == courses[i].md5) {
                                SystemCourseware transcourse = courses[i];
                                courses.Remove(transcourse);

                            }
                        }
                    }
                    DrawView.GetInstance().ReadJson(courses);
                    for (int i = 0; i < filename.Count; i++) {
                        File.Delete(CommonVariable.s_TempFilePath + "temp\\" + filename[i]);
                    }
                }
            }
            // The empty placeholder shows only when no row is left.
            CoursewareList.Items.Refresh();
            if (CoursewareList.Items.Count == 0) {
                AbsolutelyEmpty.Visibility = Visibility.Visible;
            }
            else {
                AbsolutelyEmpty.Visibility = Visibility.Hidden;
            }

        }
        /// <summary>
        /// Opens the picker for a move when at least one row is checked; otherwise it shows a
        /// prompt. It labels the confirm button as move, resets the row count and the trail, and
        /// lists the root folders.
        /// </summary>
        private void BtnMove_Click(object sender, RoutedEventArgs e) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }
            bool IscheckCourse = false;
            var view = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            if (view != null) {
                List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();
                courseware = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;
                foreach (var item1 in courseware) {
                    SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                    if (course.Iseditable) {
                        IscheckCourse = true;
                    }
                }
                CoursewareList.Items.Refresh();
                if (IscheckCourse == false) {
                    string Check_OperitionObject = Application.Current.FindResource("Check_OperitionObject").ToString();

                    Application.Current.Dispatcher.Invoke(() => {
                        MessageBoxEx.TimeShow(Check_OperitionObject);
                    });
                }
                else {
                    Grideditable.Visibility = Visibility.Visible;
                    BtnMoveCourse.Content = Application.Current.FindResource("B_removeTo").ToString();
                    number = 0;
                    MoveDoubleClick = ",";
                    GetFolder("0");
                }
            }
        }
        /// <summary>
        /// Works like BtnMove_Click, but labels the confirm button as copy and sets IsCopy, so
        /// BtnMoveCourse_Click sends a batch copy.
        /// </summary>
        private void BtnCopy_Click(object sender, RoutedEventArgs e) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }
            bool IscheckCourse = false;
            var view = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            if (view != null) {
                List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();
                courseware = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;
                foreach (var item1 in courseware) {
                    SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                    if (course.Iseditable) {
                        IscheckCourse = true;
                    }
                }
                CoursewareList.Items.Refresh();
                if (IscheckCourse == false) {
                    string Check_OperitionObject = Application.Current.FindResource("Check_OperitionObject").ToString();

                    Application.Current.Dispatcher.Invoke(() => {
                        MessageBoxEx.TimeShow(Check_OperitionObject);
                    });
                }
                else {
                    Grideditable.Visibility = Visibility.Visible;
                    BtnMoveCourse.Content = Application.Current.FindResource("B_Copy").ToString();
                    IsCopy = true;
                    number = 0;
                    MoveDoubleClick = ",";
                    GetFolder("0");
                }
            }
        }

        /// <summary>
        /// Up drops the last folder entered from MoveDoubleClick and lists the one before it, or
        /// the root if none is left, and only while a row is selected.
        /// </summary>
        private void UpperStory_Click(object sender, RoutedEventArgs e) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }
            // Example: ",A,B," becomes ",A," and A is listed; ",A," becomes "," and the root is
            // listed, because the trimmed trail is then empty.
            if (CoursewareMove.SelectedValue != null) {
                string trail = MoveDoubleClick.TrimEnd(',');
                MoveDoubleClick = trail.Substring(0, trail.LastIndexOf(',') + 1);
                trail = MoveDoubleClick.TrimEnd(',');
                Movehierarchy = trail.Substring(trail.LastIndexOf(',') + 1);
                if (string.IsNullOrEmpty(Movehierarchy)) {
                    GetFolder("0");
                }
                else {
                    GetFolder(Movehierarchy);
                }
            }
        }

        /// <summary>
        /// Goes into the folder of the last selected picker row and appends its id to the trail.
        /// With no selection, nothing happens.
        /// </summary>
        private void NextLayer_Click(object sender, RoutedEventArgs e) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }

            if (CoursewareMove.SelectedValue != null) {
                foreach (var item1 in CoursewareMove.SelectedItems) {
                    SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                    Movehierarchy = course.CoursewareGroupId;
                }
                MoveDoubleClick = MoveDoubleClick + Movehierarchy + ",";
                GetFolder(Movehierarchy);
            }
        }

        /// <summary>
        /// Closes the picker and edit mode, clears every row's flags, unchecks select-all and turns
        /// copy mode off.
        /// </summary>
        private void Cancle_Click(object sender, RoutedEventArgs e) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }
            IsCopy = false;
            SplNormal.Visibility = Visibility.Visible;
            SplEditable.Visibility = Visibility.Hidden;
            Grideditable.Visibility = Visibility.Hidden;
            var view = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();
            if (view == null) return;
            courseware = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;
            foreach (var item1 in courseware) {
                SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                course.IsVisibility = false;
                course.Iseditable = false;
            }
            IsCopy = false;
            CbxAll.IsChecked = false;
            CoursewareList.Items.Refresh();
        }

        /// <summary>
        /// Creates a group with a fixed default name inside GroupId, the picker's current folder,
        /// using "0" when it is empty. On success GetFolder relists that folder in the picker.
        /// </summary>
        private void BtnNewCourse_Click(object sender, RoutedEventArgs e) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }
            JsonData jsonData = new JsonData();
            if (string.IsNullOrEmpty(GroupId)) {
                GroupId = "0";
            }
            string[] paras = new string[] { DrawView.GetInstance().m_UserID, GroupId, DrawView.GetInstance().m_businessexcode, "新建文本文档.txt" };
            jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.CreateCoursewareGroup, EnumApiType.ZALDARIOCloudClassroom, paras);
            if (jsonData == null) {
                Application.Current.Dispatcher.Invoke(() => {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                });
                return;
            }
            bool success = jsonData.IsSucceed;
            if (success) {
                JObject JData = (JObject)JsonConvert.DeserializeObject(jsonData.data);
                var view = CollectionViewSource.GetDefaultView(CoursewareMove.ItemsSource);

                List<SymeRo.LoginWin.Courseware> courseware1 = new List<SymeRo.LoginWin.Courseware>();
                if (view == null) return;
                courseware1 = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;
                string time = HanderTime(DateTime.Now);


                GetFolder(GroupId);


                SymeRo.LoginWin.Courseware course1 = new SymeRo.LoginWin.Courseware(JData["FCoursewareGroupId"].ToString(), JData["FCoursewareName"].ToString(), time, "0", (int)JData["FIsActive"], JData["FFilePath"].ToString(), JData["FSystemFileName"].ToString());
                courseware1.Insert(0, course1);

                CoursewareMove.Items.Refresh();
            }
            else {
                string Create_Failure = Application.Current.FindResource("C_Fail").ToString();

                Application.Current.Dispatcher.Invoke(() => {
                    MessageBoxEx.TimeShow(Create_Failure);
                });
            }
        }

        /// <summary>
        /// Sends all checked rows to the folder of the last selected picker row as one comma-joined
        /// id list. Nothing happens when no picker row is selected. Afterwards every row's flags
        /// are cleared, the picker and edit panels are hidden, the cache is cleared and the root
        /// folder is reloaded.
        /// </summary>
        private void BtnMoveCourse_Click(object sender, RoutedEventArgs e) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }
            var view = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);
            List<SymeRo.LoginWin.Courseware> courseware1 = new List<SymeRo.LoginWin.Courseware>();
            List<SymeRo.LoginWin.Courseware> courseware2 = new List<SymeRo.LoginWin.Courseware>();
            if (view == null) return;
            courseware2 = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;

            for (int i = 0; i < courseware2.Count; i++) {
                SymeRo.LoginWin.Courseware course = courseware2[i];
                if (course.Iseditable) {
                    courseware1.Add(course);
                }
            }
            string SelectGroupid = "";
            foreach (var item1 in CoursewareMove.SelectedItems) {
                SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                SelectGroupid = course.CoursewareGroupId;
            }
            CoursewareList.Items.Refresh();
            SymeRo.LoginWin.Courseware courses = CoursewareMove.SelectedValue as SymeRo.LoginWin.Courseware;
            if (courses == null) {
                return;
            }
            string pendingSelection = string.Empty;
            foreach (var item in courseware1) {
                SymeRo.LoginWin.Courseware course = item as SymeRo.LoginWin.Courseware;
                pendingSelection = pendingSelection + course.CoursewareGroupId + ",";

            }
            pendingSelection = pendingSelection.TrimEnd(',');
            foreach (var item in courseware1) {
                SymeRo.LoginWin.Courseware course = item as SymeRo.LoginWin.Courseware;

                // Copy sends one BatchCopyCourseware request for all ids and then leaves the loop;
                // its result is not checked.
                if (IsCopy == true) {
                    JsonData jsonData = new JsonData();
                    string[] paras = new string[] { DrawView.GetInstance().m_UserID, pendingSelection, DrawView.GetInstance().m_businessexcode, SelectGroupid };
                    jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.BatchCopyCourseware, EnumApiType.ZALDARIOCloudClassroom, paras);
                    break;
                }
                else {
                    // A move is refused when a checked row is itself the destination folder.
                    if (course.CoursewareGroupId == courses.CoursewareGroupId) {
                        string Not_MoveFile = Application.Current.FindResource("Not_MoveFile").ToString();
                        Application.Current.Dispatcher.Invoke(() => {
                            MessageBoxEx.TimeShow(Not_MoveFile);
                        });
                        return;
                    }

                    JsonData jsonData = new JsonData();
                    string[] paras = new string[] { DrawView.GetInstance().m_UserID, pendingSelection, DrawView.GetInstance().m_businessexcode, SelectGroupid };
                    jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.BatchMoveCourseware, EnumApiType.ZALDARIOCloudClassroom, paras);
                    DrawViewLog.WriteLog("移动课件集ID： " + pendingSelection + "-----移动课件组ID---" + SelectGroupid);
                    if (jsonData == null) {

                        Application.Current.Dispatcher.Invoke(() => {
                            MessageBoxEx.TimeShow(NetworkConnectionFailed);
                        });

                        return;
                    }
                    bool success = jsonData.IsSucceed;
                    // A failed move returns before the panels and flags are reset.
                    if (!success) {
                        return;
                    }
                    else {
                        // On success the checked rows are taken out of the list behind the view.
                        for (int i = 0; i < courseware2.Count; i++) {
                            SymeRo.LoginWin.Courseware course2 = courseware2[i];
                            if (course2.Iseditable) {
                                courseware2.Remove(course2);
                            }
                        }
                    }
                }
            }
            foreach (var item in courseware2) {
                SymeRo.LoginWin.Courseware course = item as SymeRo.LoginWin.Courseware;
                course.IsVisibility = false;
                course.Iseditable = false;
            }
            SplNormal.Visibility = Visibility.Visible;
            SplEditable.Visibility = Visibility.Hidden;
            Grideditable.Visibility = Visibility.Hidden;
            CoursewareList.Items.Refresh();
            DeleteDir();
            GetGroup("0");
        }

        /// <summary>
        /// Opens the selected file or enters the selected folder. First, unsaved work on the board
        /// is offered for saving. For a file, the cached copy in temp is opened when its MD5
        /// matches the row; otherwise the file is downloaded with DownloadCourseware and opened
        /// once the progress text reached 100. Errors are logged and the course manager is marked
        /// inactive.
        /// </summary>
        private void ListBoxItem_MouseDoubleClick(object sender, RoutedEventArgs e) {
            try {
                bool undoAction = false;
                // Text boxes that can still undo hold edits that isNeedSave may not report.
                // Finding one counts as unsaved work. Unless the prompt is cancelled, its UndoLimit
                // is then set to 0, which clears that undo history.
                foreach (PageNode pageNode in PageManager.GetInstance().pageList) {
                    foreach (var node in pageNode.cacheLayer.Children) {
                        if (node is TextBoxNode) {
                            if (((TextBoxNode)node).richTextBox.CanUndo) {
                                undoAction = true;
                            }

                        }
                    }
                }
                bool needSave = ExcuteMenuCommand.GetInstance(null).isNeedSave();

                if (needSave || undoAction) {
                    string saveText = Application.Current.FindResource("T_SavePrompt").ToString();
                    string remind = Application.Current.FindResource("KindTips").ToString();
                    MsgBoxDialogResult dialogResult = MessageBoxEx.Show(saveText, remind, MsgType.warn);
                    // Cancel leaves the current board untouched. Any other answer saves to the
                    // currently opened local address and continues opening only if the save succeeds.
                    if (dialogResult == MsgBoxDialogResult.Cancel) { return; }
                    foreach (PageNode pageNode in PageManager.GetInstance().pageList)
                        foreach (var node in pageNode.cacheLayer.Children)
                            if (node is TextBoxNode && ((TextBoxNode)node).richTextBox.CanUndo)
                                ((TextBoxNode)node).richTextBox.UndoLimit = 0;
                    // The save runs through Dispatcher.Invoke. If it throws, the busy window is
                    // closed and the open is abandoned.
                    try {
                        waitLoading = new WaitLoading();
                        waitLoading.Show();
                        waitLoading.Topmost = true;
                        DrawView.GetInstance().IsCompletionSave = true;
                        Application.Current.Dispatcher.Invoke(() => {
                            SaveIwbFile save = new SaveIwbFile();
                            save.SySaveFile(PageManager.GetInstance().GetPages(), DrawView.GetInstance().m_openFileNameLoaclAddress);
                        });
                    }
                    catch (Exception) {
                        if (waitLoading != null) {
                            waitLoading.Close();
                        }
                        return;
                    }
                }

                bool Iscourseware = false;
                string AddressFile = "";
                string Filename = "";
                AbsolutelyEmpty.Visibility = Visibility.Hidden;

                foreach (var item1 in CoursewareList.SelectedItems) {
                    SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                    if (!course.IsFile) {
                        Iscourseware = true;
                        AddressFile = course.CourseFilePath;
                        Filename = course.CoursewareName;
                        course.IsdownloadVisibility = true;
                        DrawView.GetInstance().m_openFileGroupId = course.CoursewareGroupId;
                        DrawView.GetInstance().m_CoursewareName = Filename;
                        // SystemMD5 holds the hash of the file already on the board; when it
                        // matches this row, the same file is already open and the window just
                        // closes.
                        if (DrawView.GetInstance().SystemMD5 == course.MD5Hash) {

                            this.Close();
                            return;
                        }
                    }
                    else {
                        Iscourseware = false;
                        GroupID = course.CoursewareGroupId;
                    }
                }
                if (Iscourseware) {
                    string DownloadFileName = "";
                    // The file name comes from SelectCourse, the row set by
                    // CoursewareList_Selected, not from the loop above. Example: "x/abc.iwb" gives
                    // "abc.iwb"; a path without '/' is used as it is.
                    string[] Save = SelectCourse.CourseFilePath.Split('/');
                    if (SelectCourse.CourseFilePath.Contains('/')) {
                        DrawView.GetInstance().m_openSystemFileName = Save[Save.Length - 1].ToString();
                        DownloadFileName = Save[Save.Length - 1].ToString();
                    }
                    else {
                        DrawView.GetInstance().m_openSystemFileName = SelectCourse.CourseFilePath;
                        DownloadFileName = SelectCourse.CourseFilePath;
                    }

                    // RemovePage clears the board before the new file is loaded.
                    PageManager.GetInstance().RemovePage();
                    string AddressFilename = RootDirectory + DownloadFileName;
                    // Hash of the cached copy, stored in SystemMD5 so that a later double-click on
                    // the same row can tell the file is already open.
                    string GetMD5 = StrByParamsHelper.GetFileMD5Hash(AddressFilename);
                    DrawView.GetInstance().SystemMD5 = GetMD5;
                    DrawView.GetInstance().m_openFileNameLoaclAddress = AddressFilename;
                    // A matching hash means the cached copy is current, so no download happens.
                    if (GetMD5 == SelectCourse.MD5Hash) {
                        DrawView.GetInstance().m_openFileName = DownloadFileName;
                        if (!string.IsNullOrEmpty(AddressFilename)) {
                            string extension = System.IO.Path.GetExtension(AddressFilename);
                            // Only .iwb files open. Other extensions show Courseware_FileError and
                            // stop.
                            if (extension == ".iwb") {
                                OpenIwbFile openIwb = new OpenIwbFile();
                                openIwb.OpenFile(AddressFilename, 1, Filename);
                                DrawView.GetInstance().curMainWindow.Show();
                                DrawView.GetInstance().m_StartPrepareLessons = DateTime.Now;
                                DrawView.GetInstance().Count_PrepareLessons++;
                                CourseManager.GetInstance().m_isActivate = false;
                                DrawView.GetInstance().m_IsMainForm = true;
                                waitLoading?.Close();
                            }
                            else {
                                string Courseware_FileError = Application.Current.FindResource("Courseware_FileError").ToString();
                                Application.Current.Dispatcher.Invoke(() => {
                                    MessageBoxEx.TimeShow(Courseware_FileError);
                                });
                                return;
                            }
                        }
                    }
                    else {
                        DrawView.GetInstance().m_openFileName = DownloadFileName;
                        string FilenameLocal = DownloadCourseware(AddressFile, DownloadFileName);
                        // IsDownloadSize is written by SetProgressBar during the download, and the
                        // file opens only when that text contains "100".
                        if (IsDownloadSize.Contains("100")) {
                            DrawView.GetInstance().m_openFileNameLoaclAddress = FilenameLocal;
                            if (!string.IsNullOrEmpty(FilenameLocal)) {
                                if (File.Exists(FilenameLocal)) {
                                    DrawView.GetInstance().m_IsMainForm = true;
                                    DrawView.GetInstance().curMainWindow.Show();
                                    DrawView.GetInstance().m_StartPrepareLessons = DateTime.Now;
                                    DrawView.GetInstance().Count_PrepareLessons++;
                                    if (!string.IsNullOrEmpty(FilenameLocal)) {
                                        string extension = System.IO.Path.GetExtension(FilenameLocal);
                                        if (extension == ".iwb") {
                                            // AddressFilename and FilenameLocal name the same
                                            // path, since both join the temp folder and
                                            // DownloadFileName.
                                            OpenIwbFile open = new OpenIwbFile();
                                            open.OpenFile(AddressFilename, 1, Filename);
                                            CourseManager.GetInstance().m_isActivate = false;
                                            waitLoading?.Close();
                                        }
                                    }
                                }
                                else {
                                    string Save_Relation = Application.Current.FindResource("Save_Relation").ToString();

                                    Application.Current.Dispatcher.Invoke(() => {
                                        MessageBoxEx.TimeShow(Save_Relation);
                                    });

                                }
                            }
                        }
                    }
                    // Set after both the cached and the downloaded path.
                    DrawView.GetInstance()._IsUploading = true;
                }
                else {
                    // GroupID holds the last selected folder row's id from the loop above. The ids
                    // are pushed on DoubleClick and the folder is listed.
                    GroupId = GroupID;
                    if (string.IsNullOrEmpty(GroupId)) {
                        return;
                    }
                    var view = CollectionViewSource.GetDefaultView(CoursewareList.ItemsSource);

                    List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();

                    if (view == null) return;
                    courseware = (List<SymeRo.LoginWin.Courseware>)view.SourceCollection;
                    foreach (var item1 in CoursewareList.SelectedItems) {
                        SymeRo.LoginWin.Courseware course = item1 as SymeRo.LoginWin.Courseware;
                        DoubleClick.Add(course.CoursewareGroupId);
                    }
                    CoursewareList.Items.Refresh();
                    DeleteDir();
                    GetGroup(GroupID);

                }
                // The upload button is enabled again after either branch.
                ExcuteCommonCommand.GetInstance(null).cusFunction.btnUploading.IsEnabled = true;

            }
            catch (Exception ex) {
                CourseManager.GetInstance().m_isActivate = false;
                DrawViewLog.WriteLog(ex.Message);

            }
        }

        /// <summary>
        /// A single click on a row's name captures the row's data from its named text blocks, and
        /// its checkbox state, into the static Select* fields for UserName_LostFocus. A double
        /// click is only marked handled.
        /// </summary>
        private void UserName_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            if (e.ClickCount == 2) {
                e.Handled = true;
                return;
            }
            else {

                StackPanel stackpanel = sender as StackPanel;

                foreach (var ctrl in stackpanel.Children) {
                    if (ctrl is TextBlock) {
                        TextBlock text = ctrl as TextBlock;
                        if (text.Name == "FileGroupId") {
                            SelectGroupID = text.Text;
                        }
                        if (text.Name == "SystemcoursewareName") {
                            SelectSystemName = text.Text;
                        }
                        if (text.Name == "FileMd5") {
                            SelectFileMd5 = text.Text;
                        }
                        if (text.Name == "FileSize") {
                            SelectFileSize = text.Text;
                        }
                    }
                    else if (ctrl is CheckBox) {
                        CheckBox checkbox = ctrl as CheckBox;
                        IsSelectFile = (bool)checkbox.IsChecked;
                    }
                }

                e.Handled = true;

            }
        }

        /// <summary>
        /// Sends a rename when the name box loses focus. An empty name restores the default name
        /// resource without any request. With IsSelectFile false, the entry is saved as a file
        /// under its system file name; otherwise a group rename is sent.
        /// </summary>
        private void UserName_LostFocus(object sender, RoutedEventArgs e) {
            TextBox text = sender as TextBox;
            JsonData jsonData = new JsonData();
            if (string.IsNullOrEmpty(text.Text)) {
                string Input_Name = Application.Current.FindResource("Input_Name").ToString();
                Application.Current.Dispatcher.Invoke(() => {
                    MessageBoxEx.TimeShow(Input_Name);
                });
                text.Text = Application.Current.FindResource("File_DefaultName").ToString();

            }
            else if (IsSelectFile == false) {
                // Keeps only the part after the last '/', so "docs/abc.iwb" becomes "abc.iwb".
                string[] Save = SelectSystemName.Split('/');
                if (SelectSystemName.Contains('/')) {
                    SelectSystemName = Save[Save.Length - 1].ToString();
                }
                if (SelectFileSize.Length == 0) {
                    return;
                }
                // Drops the last two characters of the captured size text; for example "120KB"
                // becomes "120".
                SelectFileSize = SelectFileSize.Substring(0, SelectFileSize.Length - 2);
                string[] parametersUser = new string[] { DrawView.GetInstance().m_businessexcode, SelectSystemName, text.Text, SelectFileSize, DrawView.GetInstance().m_UserID, SelectFileMd5 };
                // The packed parameters are assigned to CommonHttpWebRequest.SaveCourseware before
                // the SaveCourseware request below is sent.
                CommonHttpWebRequest.SaveCourseware = StrByParamsHelper.ReturnStrByParams(parametersUser);
                string[] paras = new string[] { DrawView.GetInstance().m_UserID, SelectGroupID, DrawView.GetInstance().m_businessexcode, text.Text, "", "" };
                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.SaveCourseware, EnumApiType.ZALDARIOCloudClassroom, paras);

                if (jsonData == null) {
                    Application.Current.Dispatcher.Invoke(() => {
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    });
                    return;
                }
                bool success = jsonData.IsSucceed;
                if (success == false) {
                    string Modify_CoursewareFail = Application.Current.FindResource("Modify_CoursewareFail").ToString();

                    Application.Current.Dispatcher.Invoke(() => {
                        MessageBoxEx.TimeShow(Modify_CoursewareFail);
                    });
                }
            }
            else {
                // A group rename sends the captured group id and the new name.
                string[] paras = new string[] { DrawView.GetInstance().m_UserID, SelectGroupID, DrawView.GetInstance().m_businessexcode, text.Text };
                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.UpdateCoursewareGroup, EnumApiType.ZALDARIOCloudClassroom, paras);

                if (jsonData == null) {
                    Application.Current.Dispatcher.Invoke(() => {
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    });
                    return;
                }
                bool success = jsonData.IsSucceed;
                if (success == false) {
                    string Modify_CoursewareGroupFail = Application.Current.FindResource("Modify_CoursewareGroupFail").ToString();

                    Application.Current.Dispatcher.Invoke(() => {
                        MessageBoxEx.TimeShow(Modify_CoursewareGroupFail);
                    });
                }

            }
        }
        /// <summary>
        /// Renames a picker folder, acting only after StackPanelFileName_MouseLeftButtonUp has set
        /// UpdateCoursewareGroup. After a response, whether success or failure, the flag is
        /// cleared, the cached listing deleted and the root reloaded. An empty name keeps the flag
        /// set.
        /// </summary>
        private void UserNameMove_LostFocus(object sender, RoutedEventArgs e) {
            if (UpdateCoursewareGroup) {
                TextBox text = sender as TextBox;
                if (string.IsNullOrEmpty(text.Text)) {
                    string Input_Name = Application.Current.FindResource("Input_Name").ToString();
                    Application.Current.Dispatcher.Invoke(() => {
                        MessageBoxEx.TimeShow(Input_Name);
                    });
                    text.Text = Application.Current.FindResource("File_DefaultName").ToString();

                }
                else {
                    JsonData jsonData = new JsonData();
                    string[] paras = new string[] { DrawView.GetInstance().m_UserID, SelectMoveGroupID, DrawView.GetInstance().m_businessexcode, text.Text };
                    jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.UpdateCoursewareGroup, EnumApiType.ZALDARIOCloudClassroom, paras);

                    if (jsonData == null) {

                        Application.Current.Dispatcher.Invoke(() => {
                            MessageBoxEx.TimeShow(NetworkConnectionFailed);
                        });
                        return;
                    }
                    bool success = jsonData.IsSucceed;
                    if (success == false) {
                        string Modify_CoursewareGroupFail = Application.Current.FindResource("Modify_CoursewareGroupFail").ToString();
                        Application.Current.Dispatcher.Invoke(() => {
                            MessageBoxEx.TimeShow(Modify_CoursewareGroupFail);
                        });
                    }
                    UpdateCoursewareGroup = false;
                    if (File.Exists(CommonVariable.s_TempFilePath + "OnlineClassware.json")) {
                        File.Delete(CommonVariable.s_TempFilePath + "OnlineClassware.json");
                    }
                    GetGroup("0");
                }
            }
        }
        /// <summary>
        /// Each TextBlock in the row overwrites SelectMoveGroupID, so the last one in the panel
        /// wins; the checkbox state goes to IsSelectFile.
        /// </summary>
        private void StackPanelFileName_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            StackPanel stackpanel = sender as StackPanel;

            foreach (var ctrl in stackpanel.Children) {
                if (ctrl is TextBlock) {
                    TextBlock text = ctrl as TextBlock;
                    SelectMoveGroupID = text.Text;
                }
                else if (ctrl is CheckBox) {
                    CheckBox checkbox = ctrl as CheckBox;
                    IsSelectFile = (bool)checkbox.IsChecked;

                }
            }
            UpdateCoursewareGroup = true;


            e.Handled = true;
        }

        private void CoursewareList_MouseEnter(object sender, MouseEventArgs e) {
            Ispress = false;

        }

        /// <summary>
        /// When the pointer leaves a row, clears the hover flag that CoursewareList_Selected set:
        /// IsMoveCourseware for rows with IsFile false, IsMoveCoursewareGroup otherwise.
        /// Exceptions, such as one from a sender that is not a ListBoxItem, are logged.
        /// </summary>
        private void CoursewareList_MouseLeave(object sender, MouseEventArgs e) {
            try {
                if (Ispress == false) {
                    ListBoxItem item = sender as ListBoxItem;
                    SymeRo.LoginWin.Courseware course = item.Content as SymeRo.LoginWin.Courseware;
                    foreach (var item1 in CoursewareList.ItemsSource) {
                        if (item1 == course) {
                            if (!course.IsFile) {
                                course.IsMoveCourseware = false;
                            }
                            else {
                                course.IsMoveCoursewareGroup = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                DrawViewLog.WriteLog(ex.Message);
            }

        }
        /// <summary>
        /// 获取目录
        /// </summary>
        void GetGroup(string group) {
            // Lists the given folder in the main list using two threads. One thread fetches and
            // orders the rows; the other waits for it, writes the rows with ReadJson and binds
            // them through ConvertLocal. The method returns right after starting both threads, so
            // the list fills in later.
            int Index = 0;

            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }

            // Captured by both threads. The fetch thread replaces it with the ordered list before
            // it sets index to "1", so the waiting thread sees the ordered list.
            List<SystemCourseware> Localcourseware = new List<SystemCourseware>();
            // Handoff flag between the two threads: null while the request runs, "1" when the list
            // is ready, and "0" on failure.
            string index = null;
            Thread thread = new Thread(delegate () {
                JsonData jsonData = new JsonData();
                string[] paras = new string[] { DrawView.GetInstance().m_UserID, group };
                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetCoursewareByGroup, EnumApiType.ZALDARIOCloudClassroom, paras);



                if (jsonData == null) {
                    Application.Current.Dispatcher.Invoke(() => {
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    });
                    index = "0";
                    return;
                }
                bool success = jsonData.IsSucceed;
                // A false IsSucceed is only logged, with no message shown; the waiting thread
                // still disables the toolbar.
                if (success == false) {
                    DrawViewLog.WriteLog(jsonData.Message + "---错误码---" + jsonData.StatusCode);
                    index = "0";
                }
                else {
                    JArray JData = (JArray)JsonConvert.DeserializeObject(jsonData.data);
                    if (JData.Count == 0) {
                        Application.Current.Dispatcher.Invoke(() => {
                            AbsolutelyEmpty.Visibility = Visibility.Visible;
                        });
                    }
                    else {
                        Application.Current.Dispatcher.Invoke(() => {
                            if (GroupId != "0") BtnReturn.IsEnabled = true;
                            AbsolutelyEmpty.Visibility = Visibility.Collapsed;
                        });
                    }

                    foreach (JToken jchild in JData) {
                        SystemCourseware course = new SystemCourseware();
                        course.groupId = jchild["FCoursewareGroupId"].ToString();
                        course.name = jchild["FCoursewareName"].ToString();
                        course.time = jchild["FCreateDate"].ToString();
                        course.size = jchild["FCoursewareSize"].ToString();
                        course.IsActived = (int)jchild["FIsActive"];
                        course.filepath = jchild["FFilePath"].ToString();
                        course.md5 = jchild["FSystemFileName"].ToString();
                        Localcourseware.Add(course);
                    }
                    // Example: server order a(1), b(2), c(1), d(2) is reversed to d, c, b, a, and
                    // then rows with IsActived 2 come first, giving d, b, c, a. Rows with any
                    // other IsActived value are left out.
                    Localcourseware.Reverse();
                    List<SystemCourseware> Nameaxis = new List<SystemCourseware>();
                    foreach (var Title in Localcourseware) {
                        if (Title.IsActived == 2) {
                            Nameaxis.Add(Title);
                        }
                    }
                    foreach (var Title in Localcourseware) {
                        if (Title.IsActived == 1) {
                            Nameaxis.Add(Title);
                        }
                    }
                    Localcourseware = null;
                    Localcourseware = Nameaxis;
                    index = "1";
                }
            });
            thread.Start();

            // Polls index until the fetch thread sets it. On "1" it writes the list with ReadJson,
            // binds it through ConvertLocal and enables the toolbar; on "0" it disables the
            // toolbar. Both branches end the loop, so the thread exits after one outcome.
            Thread thread1 = new Thread(delegate () {
                bool waiting = true;
                while (waiting) {
                    while (index == "1") {
                        DrawView.GetInstance().ReadJson(Localcourseware);
                        Index = ConvertLocal();
                        IsGroup = false;
                        waiting = false;
                        Application.Current.Dispatcher.Invoke(() => {
                            if (GroupId != "0") BtnReturn.IsEnabled = true;
                            Btnrefresh.IsEnabled = true;
                            NewCourseware.IsEnabled = true;
                            Compile.IsEnabled = true;
                            ImportText.IsEnabled = true;
                        });
                        break;
                    }
                    while (index == "0") {
                        Application.Current.Dispatcher.Invoke(() => {
                            BtnReturn.IsEnabled = false;
                            Btnrefresh.IsEnabled = false;
                            NewCourseware.IsEnabled = false;
                            Compile.IsEnabled = false;
                            ImportText.IsEnabled = false;
                        });
                        waiting = false;
                        break;
                    }
                }
            });
            thread1.Start();


        }
        /// <summary>
        /// 初始化
        /// </summary>

        private int ConvertLocal() {
            // Reads OnlineClassware.json, turns each entry into a Courseware row and binds the
            // rows to CoursewareList on the UI thread. Returns 1 when rows were bound and 0 when
            // there were none; an empty file is deleted and also gives 0. GetGroup's waiting
            // thread calls it right after ReadJson.
            int index = 0;
            List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();
            string fs = "";
            fs = File.ReadAllText(CommonVariable.s_TempFilePath + "OnlineClassware.json");
            if (String.IsNullOrEmpty(fs)) {
                File.Delete(CommonVariable.s_TempFilePath + "OnlineClassware.json");
                return 0;
            }
            List<SystemCourseware> coursewarelist = JsonConvert.DeserializeObject<List<SystemCourseware>>(fs);
            foreach (var item in coursewarelist) {
                SymeRo.LoginWin.Courseware cs = new SymeRo.LoginWin.Courseware(item.groupId, item.name,
                 item.time, item.size, item.IsActived, item.filepath, item.md5);
                courseware.Add(cs);

            }

            // Invoke waits for the UI thread, so index is set before the method returns it.
            Application.Current.Dispatcher.Invoke(() => {
                CoursewareList.ItemsSource = courseware;
                if (courseware.Count == 0) {
                    index = 0;
                    AbsolutelyEmpty.Visibility = Visibility.Visible;
                }
                else {
                    index = 1;
                    AbsolutelyEmpty.Visibility = Visibility.Hidden;
                    if (GroupId != "0") BtnReturn.IsEnabled = true;
                }
                CoursewareList.Items.Refresh();
            });

            return index;
        }
        /// <summary>
        /// 删除缓存
        /// </summary>
        private void DeleteDir() {
            // Removes the cached listing and the cached space figures. With CurClassID.json gone,
            // the next QuerySpaceSize asks the server again instead of reading the file.
            if (File.Exists(CommonVariable.s_TempFilePath + "OnlineClassware.json")) {
                File.Delete(CommonVariable.s_TempFilePath + "OnlineClassware.json");
            }
            if (File.Exists(CommonVariable.s_TempFilePath + "CurClassID.json")) {
                File.Delete(CommonVariable.s_TempFilePath + "CurClassID.json");
            }
        }
        /// <summary>
        /// Lists the subfolders of group in the picker, on the calling thread. Each listed row adds
        /// one to number, which is shown in Number. A null response shows the network message; a
        /// failure is only logged and the picker keeps its current rows.
        /// </summary>
        private void GetFolder(string group) {
            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }
            JsonData jsonData = new JsonData();
            string[] paras = new string[] { DrawView.GetInstance().m_UserID, group };
            jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetCoursewareGroup, EnumApiType.ZALDARIOCloudClassroom, paras);



            if (jsonData == null) {

                Application.Current.Dispatcher.Invoke(() => {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                });
                return;
            }
            bool success = jsonData.IsSucceed;
            if (success == false) {
                DrawViewLog.WriteLog(jsonData.Message + "---错误码---" + jsonData.StatusCode);
                return;
            }
            List<SymeRo.LoginWin.Courseware> courseware = new List<SymeRo.LoginWin.Courseware>();
            JArray JData = (JArray)JsonConvert.DeserializeObject(jsonData.data);


            foreach (JToken jchild in JData) {
                SymeRo.LoginWin.Courseware Cloud = new SymeRo.LoginWin.Courseware(jchild["FCoursewareGroupId"].ToString(), jchild["FCoursewareName"].ToString(), jchild["FCreateDate"].ToString(), "0", (int)jchild["FIsActive"], jchild["FFilePath"].ToString(), jchild["FSystemFileName"].ToString());
                number++;
                courseware.Add(Cloud);
            }
            CoursewareMove.ItemsSource = courseware;
            Number.Text = number.ToString();

            CoursewareMove.Items.Refresh();
        }

        /// <summary>
        /// Clears the caches and reloads whatever folder GroupId holds.
        /// </summary>
        private void Btnrefresh_Click(object sender, RoutedEventArgs e) {
            DeleteDir();
            GetGroup(GroupId);
        }

        /// <summary>
        /// Example: at 14:05 the result is the short date followed by " PM14:05". The date part
        /// follows the current culture's short date format.
        /// </summary>
        public static string HanderTime(DateTime testTime) {

            String baseTime = string.Empty;
            string Year = testTime.ToShortDateString();
            string time = testTime.Hour > 12 ? " PM" + testTime.ToString("HH:mm") : " AM" + testTime.ToString("HH:mm");
            baseTime = Year + time;
            return baseTime;

        }

        private void CoursewareList_Selected(object sender, RoutedEventArgs e) {
            ListBoxItem item = sender as ListBoxItem;
            SymeRo.LoginWin.Courseware course = item.Content as SymeRo.LoginWin.Courseware;
            SelectCourse = course;
            if (!course.IsFile) {
                course.IsMoveCourseware = true;
            }
            else {
                course.IsMoveCoursewareGroup = true;
            }
            Ispress = false;
        }
        /// <summary>
        /// Divides by 1024 while the value is at least 1024, stopping at GB. Example: 2048 gives "2
        /// KB", and 3 x 1024^3 gives "3 GB". The division is on longs, so any remainder is dropped.
        /// </summary>
        public static string ConvertBytes(long len) {
            string[] sizes = { "B", "KB", "MB", "GB" };
            int order = 0;
            while (len >= 1024 && order + 1 < sizes.Length) {
                order++;
                len = len / 1024;
            }
            return String.Format("{0:0.##} {1}", len, sizes[order]);
        }
        /// <summary>
        /// Starts LoadSpaceSize on a new thread unless a query is marked running. LoadSpaceSize
        /// hands QuerySpaceSize back to the UI thread with Invoke, so the query itself runs there.
        /// </summary>
        private void CloudSpaceSize() {
            if (IsSpaceSize == false) {
                Thread spaceSizeThread = new Thread(LoadSpaceSize);
                spaceSizeThread.Start();
            }
        }
        private void LoadSpaceSize() {
            Application.Current.Dispatcher.Invoke(QuerySpaceSize);
        }
        /// <summary>
        /// Uses the cached CurClassID.json when it exists. Otherwise it asks the server for used
        /// and total capacity, stores them as a two-item list through ReadJson, and displays them
        /// with Size. IsSpaceSize is set while it runs, and a null response resets it.
        /// </summary>
        private void QuerySpaceSize() {
            IsSpaceSize = true;

            if (!NetCore.IsConnectedInternet() || !DrawView.GetInstance().m_Islogin) {
                return;
            }
            List<SystemCourseware> Localcourseware = new List<SystemCourseware>();
            if (File.Exists(CommonVariable.s_TempFilePath + "CurClassID.json")) {
                Size();
            }
            else {
                List<string> Language = new List<string>();
                JsonData jsonData = new JsonData();

                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetSpaceSize, EnumApiType.ZALDARIOCloudSpace);

                if (jsonData == null) {
                    Application.Current.Dispatcher.Invoke(() => {
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    });
                    IsSpaceSize = false;
                    return;
                }

                bool success = jsonData.IsSucceed;

                if (success == false) {
                    DrawViewLog.WriteLog(jsonData.Message + "---错误码---" + jsonData.StatusCode);
                }
                else {
                    JObject JData = (JObject)JsonConvert.DeserializeObject(jsonData.data);

                    String Usecapacity = JData["Usecapacity"].ToString();
                    String Totalcapacity = JData["Totalcapacity"].ToString();

                    Language.Add(Usecapacity);
                    Language.Add(Totalcapacity);
                    DrawView.GetInstance().ReadJson(Language);
                    Size();
                }
            }
            IsSpaceSize = false;
        }
        /// <summary>
        /// Reads the cached list, deleting the file if it is empty. Otherwise the integer part
        /// before '.' of the first entry goes to TextUsable and that of the last entry to TextUsed,
        /// each through ConvertBytes. Example: "1048576.5" gives 1048576, shown as "1 MB".
        /// </summary>
        private void Size() {
            string content = "";
            content = File.ReadAllText(CommonVariable.s_TempFilePath + "CurClassID.json");
            if (String.IsNullOrEmpty(content)) {
                File.Delete(CommonVariable.s_TempFilePath + "CurClassID.json");
            }
            else {
                List<string> Language = JsonConvert.DeserializeObject<List<string>>(content);
                string[] parameters = Language[0].Split('.');
                string[] parameterses = Language[Language.Count - 1].Split('.');
                long SpaceUse = long.Parse(parameterses[0]);
                long SpaceSize = long.Parse(parameters[0]);
                memory.TextUsable.Text = ConvertBytes(SpaceSize);
                memory.TextUsed.Text = ConvertBytes(SpaceUse);
                string TotalSpace = ((double.Parse(Language[0]) / double.Parse(Language[Language.Count - 1])) * this.Width).ToString();
                double val = 0;
                try {
                    val = double.Parse(TotalSpace);
                    if (val > 0) {
                        val = 0;
                    }
                }
                catch (Exception) {
                    val = 0;
                }
                memory.borderName.Width = val;
            }
        }
        /// <summary>
        /// Opens one share window showing the selected row's file path, or brings the open one
        /// forward, and copies the path to the clipboard. Rows with no path do nothing. Handled
        /// stops the click from reaching the row.
        /// </summary>
        private void shareBtn_Click(object sender, RoutedEventArgs e) {
            if (string.IsNullOrEmpty(SelectCourse.CourseFilePath)) {
                return;
            }
            e.Handled = true;
            ShareLinks shareLinks = new ShareLinks();
            shareLinks.Address.Text = SelectCourse.CourseFilePath;
            if (IsActivate == false) {
                link = new ShareLinks();
                link.Show();
                link._IsClose += ActivateLink;
                link.Address.Text = SelectCourse.CourseFilePath;
                IsActivate = true;
            }
            else {
                link.Activate();
            }
            System.Windows.Clipboard.SetDataObject(SelectCourse.CourseFilePath);
        }
        /// <summary>
        /// Subscribed to the share window's _IsClose, so the next share opens a new window.
        /// </summary>
        public void ActivateLink() {
            IsActivate = false;
        }

        private void ListBoxItem_Selected(object sender, RoutedEventArgs e) {
            ListBoxItem item = sender as ListBoxItem;
            // The move/copy confirm button becomes usable once a picker row is selected.
            if (item != null) BtnMoveCourse.IsEnabled = true;
        }

        private void TextName_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            TextBox text = sender as TextBox;
            // Puts the caret after the existing text when the name box is pressed.
            text.SelectionStart = text.Text.Length;

        }

        private void LoginImportId_LostFocus(object sender, RoutedEventArgs e) {
            // The on-screen keyboard closes when the search box loses focus and opens on touch
            // below.
            CommonMethod.CloseKeyboard();
        }

        private void ImportText_TouchDown(object sender, System.Windows.Input.TouchEventArgs e) {
            CommonMethod.OpenKeyboard();

        }

        /// <summary>
        /// Same as Download, but marks the click handled so it does not also reach the row under
        /// the button.
        /// </summary>
        private void ImageButton_Click(object sender, RoutedEventArgs e) {

            string CurrentPosition = "";
            SelectCourse.Isdownload = true;
            string SavePosition = SaveOpen.FileManager.GetInstance().SaveDialog(ref CurrentPosition, SelectCourse.CoursewareName);
            if (!string.IsNullOrEmpty(SavePosition)) {
                string FileGroupId = SelectCourse.CoursewareGroupId;
                string FileAddress = SelectCourse.CourseFilePath;
                if (DownloadFile.HttpFileExist(FileAddress)) {
                    DownloadFile.DownloadHttpFile(FileAddress, SavePosition, FileGroupId);
                }
                SelectCourse.IsdownloadVisibility = true;
                //动态加载进度条显示
                DownloadFile.ActionGroup += actiongroup;
            }
            e.Handled = true;

        }
        private void rename_Click(object sender, RoutedEventArgs e) {

        }

        private void BtnClose_Click(object sender, RoutedEventArgs e) {
            // The window closes first, then CloseAction runs if it is set.
            this.Close();
            CloseAction?.Invoke();
        }

        /// <summary>
        /// DoEvents lets the overlay appear before the blocking download starts;
        /// HideDownloadProgress does the same when it is removed.
        /// </summary>
        private void ShowDownloadProgress() {
            gridded.Visibility = Visibility.Visible;
            System.Windows.Forms.Application.DoEvents();
        }

        private void HideDownloadProgress() {
            gridded.Visibility = Visibility.Collapsed;
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
