/*
 * Lets a teacher start a new lesson from a page template and browse cloud courseware, lesson
 * packages and saved favourites in separate tabs of one window. The constructor and WindowType
 * connect callbacks raised by the child views (share, close, details, window buttons, pager
 * buttons) to handlers in this class. Tab selection and pager clicks start background threads that
 * call CommonHttpWebRequest.InvokeWebGetPost, deserialize the returned rows and queue one
 * CollectListView per row onto the UI dispatcher; clicking a card then loads one record into a
 * details panel. State is shared through the DrawView and CourseManager singletons, whose login,
 * exit and main-form flags decide in Window_Closed whether closing this window ends the whole
 * process. Paging keeps item totals in the *PageCount fields and zero-based page numbers in the
 * *PageIndex fields, with 20 items per page.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using UIWindow = System.Windows.Window;
using MessageBox = System.Windows.MessageBox;
using DrawView_CommonLib;
using SymeRo.CourseMana;
using SymeRo.CustomCommand;
using SymeRo.DrawViewMedia;
using SymeRo.DrawViewPage;
using SymeRo.TeachingModel;
using Application = System.Windows.Application;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using NPOI.OpenXmlFormats.Dml;
using DrawView_UIResource;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// NewPrepareLessons.xaml 的交互逻辑
    /// </summary>
    public partial class NewPrepareLessons : System.Windows.Window
    {
        #region 变量属性
        /// <summary>
        /// 相应备课资源库预设备课方案加载
        /// </summary>
        public Action Preparing;
        /// <summary>
        /// Default avatar path inside the program folder. ObtainUserInfo replaces it with the
        /// user's portrait through ContentSource after it makes this window the DataContext of
        /// BtnImage.
        /// </summary>
        string _contentSource = AppDomain.CurrentDomain.BaseDirectory + "image\\logo.png";
        public string ContentSource
        {
            get
            {
                return _contentSource;
            }
            set
            {
                _contentSource = value;
            }
        }
        /// <summary>
        /// Personal-centre window, created on first use by TextDown_MouseDown or
        /// ImageRadioButton_Click. IsActivate records that it exists, so a later click calls
        /// Activate on this instance instead of creating a second window.
        /// </summary>
        PersonalInformation personal;
        /// <summary>
        /// 是否是加载
        /// </summary>
        bool IsLoading = false;

        string tempDir = CommonVariable.s_TempFilePath + "Template";

        static string uploadingImge = "";
        static string openImgaddress = "";

        /// <summary>
        /// Template button chosen last, set by btnSelectTemplate_Click. Null means no template has
        /// been chosen. The double-click handler refuses to continue on null, and BtnNew_Click
        /// builds a blank template in its place.
        /// </summary>
        ThumbSeletButton m_thumbElement = null;

        /// <summary>
        /// Login window opened from this window. IsLoginActivate records that it was created, so
        /// later requests call Activate on it instead of opening another one.
        /// </summary>
        DrawViewLogin login;

        /// <summary>
        /// 是否已激活个人中心窗口
        /// </summary>
        private bool IsActivate = false;


        /// <summary>
        /// 是否已激活登陆窗口
        /// </summary>
        bool IsLoginActivate = false;

        /// <summary>
        /// 判断准备文件是否打开
        /// </summary>
        public bool IsDoubleClick = false;

        /// <summary>
        /// 判断是否收藏
        /// </summary>
        private bool IsCollect = false;
        /// <summary>
        /// 备课资源分页总数
        /// </summary>
        public int OnlinePageCount = 0;
        /// <summary>
        /// 资源库备课方案页面索引
        /// </summary>
        public int OnlinePageIndex = 0;

        /// <summary>
        /// 备课资源库分页总数
        /// </summary>
        public int subjectPageCount = 0;
        /// <summary>
        /// 资源库备课方案页面索引
        /// </summary>
        public int subjectPageIndex = 0;

        
        /// <summary>
        /// 教案包分页总数
        /// </summary>
        public int TeachingPageCount = 0;
        /// <summary>
        /// 教案包页面索引
        /// </summary>
        public int TeachingPageIndex = 0;
        /// <summary>
        /// 分享网址
        /// </summary>
        string address = CommonVariable.s_TempFilePath + "Local";

        /// <summary>
        /// 网址类型
        /// </summary>
        string addressType = CommonVariable.s_TempFilePath + "Type";

        /// <summary>
        /// Static initializer. It runs once, when the class is first used, and needs
        /// Application.Current and the "NetworkConnectionFailed" resource at that moment.
        /// FindResource throws when the key is missing, and an exception here surfaces as a
        /// TypeInitializationException on the first use of the class.
        /// </summary>
        static string NetworkConnectionFailed = Application.Current.FindResource("NetworkConnectionFailed").ToString();

        static object user_head = AppDomain.CurrentDomain.BaseDirectory + "image\\logo.png";

        /// <summary>
        /// 鼠标是否开始移动的flag
        /// </summary>
        bool m_IsMove = false;
        #endregion
        /// <summary>
        /// IsPreparing defaults to false. In that case, and only when DrawView is not running as
        /// the main form, DrawView.Init runs before any handlers are connected. Every exception in
        /// the constructor is logged and swallowed, so the window can still be shown with only some
        /// of its callbacks connected.
        /// </summary>
        public NewPrepareLessons(bool IsPreparing = false)
        {
            try
            {
                
                InitializeComponent();
                if (!IsPreparing)
                {
                    if(!DrawView.GetInstance().m_IsMainForm)
                    {
                        DrawView.GetInstance().Init();
                    }
                    
                }
                
                #region 相应事件绑定
                // online and collect raise actionHelper with a CollectHelper for the clicked item,
                // and ActionHelperExport fills the details panel from it. details and
                // Collectdetails raise share, close and activate callbacks. The close and activate
                // handlers queue the work on the dispatcher.
                this.online.actionHelper += ActionHelperExport;
                this.collect.actionHelper += ActionHelperExport;
                this.online.ClearAction += ClearAction;
                this.courseware._actionShare += share;
                this.details._actionShare += share;
                this.Collectdetails._actionShare += share;
                this.details._actionClose += ParticularsClose;
                this.Collectdetails._actionClose += ParticularsClose;
                this.details._actionAction += ParticularsActivate;
                this.Collectdetails._actionAction += ParticularsActivate;
                // The handlers are registered on the Theme container, not on each template button,
                // so a Click bubbling up from any button inside Theme reaches
                // btnSelectTemplate_Click with that button as e.OriginalSource.
                Theme.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(btnSelectTemplate_Click));
                Theme.AddHandler(Button.MouseDoubleClickEvent, new RoutedEventHandler(btnSelectTemplate_MouseDoubleClick));
                #endregion
                // Connects the minimise, maximise and close callbacks of the child views, then
                // resets the pager handlers through ClearAction followed by InrestAction.
                WindowType();

                // Stays true while this window is open. Window_Closed sets it back to false.
                DrawView.GetInstance().m_Is_Courseware = true;
                // The favourites and online tabs appear only when cloud resources are enabled.
                // BtnExits_Click clears that flag and collapses both tabs again on logout.
                if (DrawView.GetInstance().IsShowCloudResource)
                {
                    TabCollect.Visibility = System.Windows.Visibility.Visible;
                    TabOnline.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    TabCollect.Visibility = System.Windows.Visibility.Collapsed;
                    TabOnline.Visibility = System.Windows.Visibility.Collapsed;
                }

            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// Shows the share panel with the address passed by the details view. BtnShare_Click copies
        /// Address.Text to the clipboard, and Button_Click hides the panel and empties the text.
        /// </summary>
        private void share(string address)
        {
            GridShare.Visibility = Visibility.Visible;
            Address.Text = address;
        }

        private void ParticularsClose()
        {
            // BeginInvoke queues Close on the application dispatcher, so the window closes after
            // the detail control's callback has returned rather than inside it.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Close();
            }));
        }

        private void ParticularsActivate()
        {
            // Queued the same way as ParticularsClose, so Activate runs after the detail control's
            // callback has finished.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Activate();
            }));
        }


        /// <summary>
        /// Removes all six pager handlers and hides the three pager panels. Removing a delegate
        /// that is not subscribed does nothing in C#, so running this before InrestAction leaves
        /// exactly one subscription per button, however often the pair runs. When online raises
        /// ClearAction on its own, the pager buttons stop calling the paging methods here until
        /// InrestAction runs again.
        /// </summary>
        private void ClearAction()
        {
            this.online.onlinecourseware.btnNextPage.Click -= new RoutedEventHandler(BtnNextPage_Click);
            this.online.onlinecourseware.btnPrePage.Click -= new RoutedEventHandler(BtnPrePage_Click);
            this.online.subjectResources.btnNextPage.Click -= new RoutedEventHandler(subjectPageBtnNextPage_Click);
            this.online.subjectResources.btnPrePage.Click -= new RoutedEventHandler(subjectBtnPrePage_Click);
            this.online.NumberTeaching.btnNextPage.Click -= new RoutedEventHandler(BookPageBtnNextPage_Click);
            this.online.NumberTeaching.btnPrePage.Click -= new RoutedEventHandler(BookBtnPrePage_Click);
            online.subjectResources.SplPage.Visibility = Visibility.Hidden;
            online.onlinecourseware.SplPage.Visibility = Visibility.Hidden;
            online.NumberTeaching.SplPage.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Subscribes the Next/Prev buttons of the three online lists to their paging handlers. It
        /// also hides the pager panels; SelectOnline shows the courseware pager again once a total
        /// of 20 or more items is known.
        /// </summary>
        private void InrestAction()
        {
            this.online.onlinecourseware.btnNextPage.Click += new RoutedEventHandler(BtnNextPage_Click);
            this.online.onlinecourseware.btnPrePage.Click += new RoutedEventHandler(BtnPrePage_Click);
            this.online.subjectResources.btnNextPage.Click += new RoutedEventHandler(subjectPageBtnNextPage_Click);
            this.online.subjectResources.btnPrePage.Click += new RoutedEventHandler(subjectBtnPrePage_Click);
            this.online.NumberTeaching.btnNextPage.Click += new RoutedEventHandler(BookPageBtnNextPage_Click);
            this.online.NumberTeaching.btnPrePage.Click += new RoutedEventHandler(BookBtnPrePage_Click);
            online.subjectResources.SplPage.Visibility = Visibility.Hidden;
            online.onlinecourseware.SplPage.Visibility = Visibility.Hidden;
            online.NumberTeaching.SplPage.Visibility = Visibility.Hidden;
        }
        #region 事件
        /// <summary>
        /// 该窗口的最大化，最小化，关闭等按钮的响应实现
        /// </summary>
        public void WindowType()
        {
            // Only courseware raises CloseWin, LoginOKUser and the misspelt ShrinkWindos event.
            // bookreck, collect and online raise only the shared close, maximise and minimise
            // callbacks.
            this.courseware.CloseWindows += CloseWindows;
            this.courseware.CloseWin += CloseWin;
            this.courseware.MagnifyWindows += MagnifyWindows;
            this.courseware.LoginOKUser += LoginUser;
            this.courseware.ShrinkWindos += ShrinkWindows;

            this.bookreck.CloseWindows += CloseWindows;
            this.bookreck.MagnifyWindows += MagnifyWindows;
            this.bookreck.ShrinkWindows += ShrinkWindows;

            this.collect.CloseWindows += CloseWindows;
            this.collect.MagnifyWindows += MagnifyWindows;
            this.collect.ShrinkWindows += ShrinkWindows;

            this.online.CloseWindows += CloseWindows;
            this.online.MagnifyWindows += MagnifyWindows;
            this.online.ShrinkWindows += ShrinkWindows;

            // The collect view raises these two callbacks when its favourites lists need loading.
            // Each handler fetches on a background thread.
            this.collect.ResoucesAction += CollectsResouces;
            this.collect.BookAction += CollectsBook;
            // Remove-then-add order: it keeps a single subscription per pager button even if
            // WindowType is called more than once.
            ClearAction();
            InrestAction();
        }
        /// <summary>
        /// 关闭弹出菜单并拖动窗口
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Searches the "GridName" element of BtnImage and closes the first Popup inside
                // each StackPanel child. A mouse press anywhere on the window therefore dismisses
                // the user-menu dropdown before the window is dragged.
                Grid grid = ChildObject.GetChildObject<Grid>(BtnImage, "GridName"); //获取鼠标点控件的父控件对象
                foreach (var item in grid.Children)
                {
                    if (item is StackPanel)
                    {
                        StackPanel panel = item as StackPanel;
                        foreach (var item1 in panel.Children)
                        {
                            if (item1 is Popup)
                            {
                                Popup popup = item1 as Popup;
                                popup.IsOpen = false;
                                break;
                            }
                        }
                    }
                }

                // DragMove is called only while the left button is down. WPF's DragMove throws
                // InvalidOperationException when the primary button is not pressed.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    DragMove();
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 文字下面那个地方的响应实现
        /// </summary>
        private void TextDown_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Not logged in: opens the login window, or brings the existing one forward.
                // DrawView.IsPrepareClose blocks a second login window while one opened from here
                // is showing. Logged in: opens or activates the personal centre. Both paths then
                // set IsDoubleClick and close this window.
                if (!DrawView.GetInstance().m_Islogin)
                {
                    if (!DrawView.GetInstance().IsPrepareClose)
                    {
                        if (!IsLoginActivate)
                        {
                            login = new DrawViewLogin();
                            login.Directlogin += IsDirectlogin;
                            login.IsRemark += Ismark;
                            login.Closed += Login_Closed;
                            IsLoginActivate = true;
                            // Set while the login window opened here is alive; Login_Closed clears
                            // it when that window closes.
                            DrawView.GetInstance().IsPrepareClose = true;
                            login.Show();
                        }
                        else
                        {
                            login.Activate();
                        }
                    }
                }
                else
                {
                    if (!IsActivate)
                    {
                        personal = new PersonalInformation();
                        personal._pRepeat = true;
                        IsActivate = true;
                        DrawView.GetInstance().m_Is_Courseware = true;
                        personal.Show();
                    }
                    else
                    {
                        personal.Activate();
                    }
                }
                // IsDoubleClick must be set before Close. Window_Closed runs during Close and,
                // when DrawView is not the main form, ends the process only while IsDoubleClick is
                // false.
                IsDoubleClick = true;
                Close();
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 登陆界面
        /// </summary>
        private void Login_Closed(object sender, EventArgs e)
        {
            // Clears the flag raised in TextDown_MouseDown, so the text area can open a login
            // window again.
            DrawView.GetInstance().IsPrepareClose = false;
        }

        /// <summary>
        /// 关闭界面响应实现
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            try
            {
                // Decides what closing means. After a logout m_IsExit is set and only the flags
                // are cleared. In main-form mode PreparingOpen is raised. Standalone with
                // IsDoubleClick false: the end time and statistics are recorded, the Video and
                // Music temp folders are emptied and the process exits with code 0. Example: a
                // standalone user closes the window with its close button, IsDoubleClick is false,
                // and the application ends. If the user opened the personal centre instead,
                // IsDoubleClick is true and the process keeps running.
                CourseManager.GetInstance().m_isActivate = false;
                DrawView.GetInstance().m_Is_Courseware = false;
                if (!DrawView.GetInstance().m_IsExit)
                {
                    if (DrawView.GetInstance().m_IsMainForm)
                    {
                        DrawView.GetInstance().PreparingOpen = true;
                    }
                    else
                    {
                        if ((IsDoubleClick == false) && (!DrawView.GetInstance().m_IsMainForm))
                        {
                            DrawView.GetInstance().m_endTime = DateTime.Now.ToLocalTime().ToString();
                            DrawView.GetInstance().statistical();
                            DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + "Video", false);
                            DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + "Music", false);
                            // Environment.Exit ends the process at this point, so no code after it
                            // in this handler or in the caller of Close runs.
                            Environment.Exit(0);
                        }
                    }
                    CourseManager.GetInstance().m_isActivate = false;
                }

            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 窗口加载响应实现
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {

                // Focuses the lesson-name box and selects its text, so typed input replaces the
                // current name.
                TextName.Focus();
                TextName.SelectAll();

                // Name and avatar are filled in only for a logged-in user. Otherwise the default
                // logo stays.
                if (DrawView.GetInstance().m_Islogin)
                {
                    ObtainUserInfo();
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }
        /// <summary>
        /// 登录获取用户信息
        /// </summary>
        public void ObtainUserInfo()
        {
            // An empty CreateUser means the user record has not been fetched yet.
            // DrawView.ObtainUserInfo is asked to fetch it, and a worker thread keeps re-checking
            // IsUserLogin until it reads true. It then queues one UI update and leaves both loops.
            // When the record is already present, the UI update is queued at once.
            if (string.IsNullOrEmpty(DrawView.GetInstance().user.CreateUser))
            {
                DrawView.GetInstance().ObtainUserInfo();
                Thread thread = new Thread(new ThreadStart(delegate ()
                {
                    bool b = true;
                    while (b)
                    {
                        while (DrawView.GetInstance().IsUserLogin)
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                // In each Grid child of GridName only the first TextBlock is
                                // examined; the inner loop breaks after it whether or not its name
                                // is "username".
                                Grid gridname = ChildObject.GetChildObject<Grid>(BtnImage, "GridName"); //获取鼠标点控件的父控件对象
                                foreach (var item in gridname.Children)
                                {
                                    if (item is Grid)
                                    {
                                        Grid panel = item as Grid;
                                        foreach (var item1 in panel.Children)
                                        {
                                            if ((item1 is TextBlock))
                                            {
                                                TextBlock text = item1 as TextBlock;
                                                if (text.Name == "username")
                                                {
                                                    text.Text = DrawView.GetInstance().user.TeacherName;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                                // BtnImage gets this window as its DataContext before
                                // ContentSource receives the portrait; the else branch below
                                // assigns the two in the opposite order.
                                BtnImage.DataContext = this;
                                ContentSource = DrawView.GetInstance().user.Portrait;
                            }));
                            b = false;
                            break;
                        }

                    }
                }));
                thread.Start();
            }
            else
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // This branch looks for a TextBox, not a TextBlock, and again stops at the
                    // first one in each inner Grid.
                    Grid gridname = ChildObject.GetChildObject<Grid>(BtnImage, "GridName"); //获取鼠标点控件的父控件对象
                    foreach (var item in gridname.Children)
                    {
                        if (item is Grid)
                        {
                            Grid panel = item as Grid;
                            foreach (var item1 in panel.Children)
                            {
                                if ((item1 is TextBox))
                                {
                                    TextBox text = item1 as TextBox;
                                    if (text.Name == "username")
                                    {
                                        text.Text = DrawView.GetInstance().user.TeacherName;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    ContentSource = DrawView.GetInstance().user.Portrait;
                    BtnImage.DataContext = this;
                }));
            }
            // Both flags are reset on the calling thread right after the worker thread is started
            // or the update is queued, whichever branch ran.
            DrawView.GetInstance().IsUserLogin = false;
            DrawView.GetInstance().IsUserType = false;
        }

        /// <summary>
        /// 登陆之后打开备课
        /// </summary>
        private void LoginUser()
        {
            try
            {
                // Close runs first, and the Closed handler runs synchronously inside it, so
                // Window_Closed has already reset the DrawView and CourseManager flags when
                // CourseManagment(true) is called.
                Close();
                CourseManager.GetInstance().CourseManagment(true);
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 收藏备课资源加载
        /// </summary>
        private void CollectsResouces()
        {
            try
            {
                // Nothing is loaded while logged out. IsCollect is set here so that a later card
                // click fills Collectdetails instead of details.
                if (DrawView.GetInstance().m_Islogin)
                {
                    IsCollect = true;
                    Thread thread = new Thread(new ThreadStart(delegate ()
                    {
                        JsonData jsondata = new JsonData();
                        string[] obj = { "keyWords", "" };
                        // Blocking HTTP call on the worker thread. A null result stands for a
                        // network failure and shows the connection message. A result with
                        // IsSucceed false shows the "Collectresources" text.
                        jsondata = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetUserCoursewareResources, EnumApiType.UserMethod, obj);
                        if (jsondata != null)
                        {
                            if (!jsondata.IsSucceed)
                            {
                                string Collectresources = System.Windows.Application.Current.FindResource("Collectresources").ToString();
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    MessageBoxEx.TimeShow(Collectresources);
                                }));
                            }
                            else
                            {
                                // Invoke, not BeginInvoke: the old cards are removed before any
                                // new card is queued, so the clear cannot run after the additions.
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    collect.Resouces.wplFolder.Children.Clear();
                                }));
                                // Newtonsoft deserialises the favourites list. With null or empty
                                // data nothing is added.
                                List<CollectOperation> myDeserializedObjList = string.IsNullOrEmpty(jsondata.data) ? null : JsonConvert.DeserializeObject<List<CollectOperation>>(jsondata.data);
                                if (myDeserializedObjList == null) { return; }
                                // Since C# 5 the foreach variable is a fresh variable in each
                                // iteration, so each queued lambda copies its own row.
                                foreach (CollectOperation item in myDeserializedObjList)
                                {
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        CollectOperation co = new CollectOperation();
                                        // Favourite rows carry the resource id in Resid, and it
                                        // becomes the card's Id. View_MouseUp later sends that Id
                                        // as coursewareId.
                                        co.Id = item.Resid.ToString();
                                        co.ThumbUrl = item.ThumbUrl;
                                        co.Schoolid = item.Schoolid;
                                        co.Rname = item.Rname;
                                        co.Clickcount = item.Clickcount;
                                        co.Createuser = item.Createuser;
                                        co.ReMark = item.ReMark;
                                        co.pressname = item.pressname;
                                        co.gradeName = item.gradeName;
                                        co.url = item.url;
                                        co.Collection = item.Collection;
                                        CollectListView Coursewart = new CollectListView(co, false);
                                        Coursewart.MouseDown += View_MouseDown;
                                        Coursewart.MouseMove += View_MouseMove;
                                        Coursewart.MouseUp += View_MouseUp;
                                        // Only cards in this favourites list get the
                                        // PreviewMouseMove handler, which starts a drag of the
                                        // slide images.
                                        Coursewart.PreviewMouseMove += View_PreviewMouseMove;
                                        this.collect.Resouces.wplFolder.Children.Add(Coursewart);
                                    }));
                                }
                            }
                        }
                        else
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                MessageBoxEx.TimeShow(NetworkConnectionFailed);
                            }));
                        }
                    }));
                    thread.Start();

                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 收藏教案包加载
        /// </summary>
        private void CollectsBook()
        {
            try
            {
                // Same flow as CollectsResouces, with the GetCollectionCoursewareCollectionInfo
                // endpoint, the collect.subiect panel and cards built with true as the second
                // argument. On failure the server message and status code are also logged.
                if (DrawView.GetInstance().m_Islogin)
                {
                    IsCollect = true;
                    Thread thread = new Thread(new ThreadStart(delegate ()
                    {
                        JsonData JsonDataNumberTeaching = new JsonData();
                        string[] obj = { "keyWords", "" };
                        JsonDataNumberTeaching = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetCollectionCoursewareCollectionInfo, EnumApiType.UserMethod, obj);
                        if (JsonDataNumberTeaching != null)
                        {
                            if (!JsonDataNumberTeaching.IsSucceed)
                            {
                                string Online_obtain = System.Windows.Application.Current.FindResource("CollectBook").ToString();
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    DrawView_CommonLib.DrawViewLog.WriteLog(JsonDataNumberTeaching.Message + "\t   StatusCode:" + JsonDataNumberTeaching.StatusCode);
                                    MessageBoxEx.TimeShow(Online_obtain);
                                }));
                            }
                            else
                            {
                                // Synchronous clear, for the same reason as in CollectsResouces:
                                // the panel is emptied before the queued additions run.
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    collect.subiect.wplFolder.Children.Clear();
                                }));
                                List<CollectOperation> myDeserializedObjList = string.IsNullOrEmpty(JsonDataNumberTeaching.data) ? null : JsonConvert.DeserializeObject<List<CollectOperation>>(JsonDataNumberTeaching.data);
                                if (myDeserializedObjList == null) { return; }
                                foreach (CollectOperation item in myDeserializedObjList)
                                {
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        CollectOperation co = new CollectOperation();
                                        co.Id = item.Resid.ToString();
                                        co.ThumbUrl = item.ThumbUrl;
                                        co.Schoolid = item.Schoolid;
                                        co.Rname = item.Rname;
                                        co.Clickcount = item.Clickcount;
                                        co.Createuser = item.Createuser;
                                        co.pressname = item.pressname;
                                        co.ReMark = item.ReMark;
                                        co.Collection = item.Collection;
                                        co.gradeName = item.gradeName;
                                        co.url = item.url;
                                        co.Collection = item.Collection;
                                        // The second argument is true for lesson-package lists
                                        // (this one and BookPage) and false for courseware lists.
                                        CollectListView Coursewart = new CollectListView(co, true);
                                        Coursewart.MouseDown += View_MouseDown;
                                        Coursewart.MouseMove += View_MouseMove;
                                        Coursewart.MouseUp += View_MouseUp;
                                        this.collect.subiect.wplFolder.Children.Add(Coursewart);
                                    }));
                                }
                            }
                        }
                        else
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                MessageBoxEx.TimeShow(NetworkConnectionFailed);
                            }));
                        }
                    }));
                    thread.Start();

                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }
        /// <summary>
        /// 鼠标移动
        /// </summary>
        private void View_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // A drag starts only while the left button is held. A card without slide images
                // returns before any DataObject is used.
                if (e.LeftButton == MouseButtonState.Pressed)
                {

                    CollectListView item = sender as CollectListView;
                    DataObject dataObject = new DataObject();
                    Image img = new Image();
                    if (item.CoursewareSlideImg == null)
                    {
                        return;
                    }

                    // The data format name is the slide-image string joined to the card name with
                    // ';', and the stored value is the slide-image string, so a drop target must
                    // know that combined key to read it.
                    dataObject.SetData(item.CoursewareSlideImg + ";" + item.SaidName, item.CoursewareSlideImg);
                    // DoDragDrop blocks until the drop finishes or is cancelled. Only then is the
                    // same DataObject put on the clipboard. With the second argument true it stays
                    // on the clipboard after the application exits.
                    DragDrop.DoDragDrop((DependencyObject)e.OriginalSource, dataObject, DragDropEffects.Copy);
                    Clipboard.SetDataObject(dataObject, true);
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }

        }
        /// <summary>
        /// 单个备课资源单机响应实现
        /// </summary>
        /// <param name="helper"></param>
        private void ActionHelperExport(CollectHelper helper)
        {
            try
            {
                try
                {
                    // Boolean.Parse accepts "true" or "false" in any letter case. null or any
                    // other text throws, and the catch turns that into false. Example:
                    // IsCollection "True" checks the favourite button; "1" leaves it unchecked.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        bool bl = false;
                        try
                        {
                            bl = Boolean.Parse(helper.IsCollection);
                        }
                        catch (Exception)
                        {
                            bl = false;
                        }
                        this.details.btnText.IsChecked = bl;
                        this.details.IsBtn = bl;
                    }));
                }
                catch (Exception)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.details.btnText.IsChecked = false;
                        this.details.IsBtn = false;
                    }));
                }
                // Queued after the favourite-state update on the same dispatcher, so the two run
                // in that order. IsOpenFile sets the buttons: for doc, docx, wps, spl, xlsx or xls
                // BtnOpen shows and BtnInsert is hidden; any other extension does the reverse.
                // Example: "lesson.pptx" hides BtnOpen and shows BtnInsert.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                 {
                     //界面跳转，进入详细信息界面
                     bool bl = IsOpenFile(helper.Address);
                     if (bl)
                     {
                         details.BtnOpen.Visibility = Visibility.Visible;
                     }
                     else
                     {
                         details.BtnOpen.Visibility = Visibility.Collapsed;
                     }
                     bool isopen = IsOpenFile(helper.Address);
                     // The BtnInsert choice uses bl, the same result as the BtnOpen choice above.
                     if (bl)
                     {
                         details.BtnInsert.Visibility = Visibility.Collapsed;
                     }
                     else
                     {
                         details.BtnInsert.Visibility = Visibility.Visible;
                     }
                     details.CoursewareName.Content = helper.SaidName;
                     details.CreateUserName.Content = helper.Author;
                     details.Remark.Content = helper.CoursewareIntroduce;
                     details.IwbUrl = helper.Address;
                     // The slide list and its index are reset before loading, so no images from a
                     // previously viewed item remain.
                     details.SlideImage.Clear();
                     details.index = 0;
                     details.opera.fileName = helper.ThumbURL;
                     details.FileId = helper.Id;
                     // Empty segments are skipped. Example: "a.png;b.png;" gives two slides,
                     // because the trailing ';' yields an empty last part.
                     string[] slideImgs = helper.CoursewareSlideImg.ToString().Split(';');
                     foreach (string img in slideImgs)
                     {
                         if (string.IsNullOrEmpty(img))
                         {
                             continue;
                         }
                         details.SlideImage.Add(img);
                     }
                     // Switches the online tab from its list view to the details panel.
                     // BtnReturn_Click switches back.
                     particulars.Visibility = Visibility.Visible;
                     online.Visibility = Visibility.Collapsed;
                 }));
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 最小化
        /// </summary>
        private void BtnShrink_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        private void ShrinkWindows()
        {
            // Adapter for the child views' parameterless callback; BtnShrink_Click ignores its
            // arguments, so nulls are passed.
            BtnShrink_Click(null, null);
        }

        /// <summary>
        /// 放大
        /// </summary>
        private void BtnMagnify_Click(object sender, RoutedEventArgs e)
        {
            // Toggle. Maximized goes back to Normal; Normal and Minimized both become Maximized.
            if (this.WindowState == System.Windows.WindowState.Maximized)
            {
                this.WindowState = System.Windows.WindowState.Normal;
            }
            else
            {
                this.WindowState = System.Windows.WindowState.Maximized;
            }
        }

        private void MagnifyWindows()
        {
            BtnMagnify_Click(null, null);
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void BtnClose_btn_normal(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void CloseWindows()
        {
            // Closing runs Window_Closed, which may end the process, as described there.
            BtnClose_btn_normal(null, null);
        }

        private void CloseWin()
        {
            // Raised only by courseware. It does the same as CloseWindows.
            this.Close();
        }


        #region 模板响应实现
        /// <summary>
        /// 页面摸板选择
        /// </summary>
        private void btnSelectTemplate_Click(object sender, RoutedEventArgs e)
        {
            // The cast assumes every Click reaching Theme comes from a ThumbSeletButton. Any other
            // clicked element throws InvalidCastException here, and this handler has no catch.
            m_thumbElement = (ThumbSeletButton)e.OriginalSource;

            //如果父模板是WrapPanel则是系统模板,将所有其他系统模板设为未选择状态
            if (m_thumbElement.Parent is WrapPanel)
            {
                // Each child of the panel is cast to ThumbSeletButton, so the panel must contain
                // only such buttons.
                foreach (ThumbSeletButton button in Theme.StaName.Children)
                {
                    button.IsChecked = false;
                }
            }
            else
            {
                foreach (ThumbSeletButton button in Theme.wplTemplateList.Children)
                {
                    button.IsChecked = false;
                }
            }
            // Only the group of the clicked button is unchecked. A checked button in the other
            // group keeps its state, while m_thumbElement follows the button clicked last.
            m_thumbElement.IsChecked = true;
        }
        /// <summary>
        /// 双击模板新建备课
        /// </summary>
        private void btnSelectTemplate_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Called from the UI thread, so Invoke runs the message immediately.
                if (m_thumbElement == null)
                {
                    string Check_Template = Application.Current.FindResource("Check_Template").ToString();
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageBoxEx.TimeShow(Check_Template);
                    }));
                    return;
                }
                // Order: show the main window, record the start time, count one more lesson
                // preparation, create the lesson from the chosen template with the name in
                // TextName, then close this window.
                DrawView.GetInstance().curMainWindow.Show();
                DrawView.GetInstance().m_StartPrepareLessons = DateTime.Now;
                DrawView.GetInstance().Count_PrepareLessons++;
                CourseManager.GetInstance().NewNewTemplate(m_thumbElement, TextName.Text);
                Close();
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }
        #endregion
        /// <summary>
        /// 新建的响应实现
        /// </summary>
        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            // With no template chosen, a blank template button is built from this window's
            // resources ("ThumbTemplate", "space", "space23") and kept in m_thumbElement, so a
            // later click reuses it. This branch does not call Close, so the window stays open
            // after the lesson is created.
            if (m_thumbElement == null)
            {
                ThumbSeletButton tempButton0 = new ThumbSeletButton();
                tempButton0.BgColor = "空白";
                tempButton0.Template = (ControlTemplate)this.FindResource("ThumbTemplate");
                tempButton0.Tag = this.FindResource("space");
                tempButton0.contentSource = (BitmapImage)this.FindResource("space23");
                m_thumbElement = new ThumbSeletButton();
                m_thumbElement = tempButton0;
                DrawView.GetInstance().curMainWindow.Show();
                DrawView.GetInstance().m_StartPrepareLessons = DateTime.Now;
                DrawView.GetInstance().Count_PrepareLessons++;
                CourseManager.GetInstance().NewNewTemplate(m_thumbElement, TextName.Text);

            }
            else
            {
                // Same steps as the double-click handler, including closing this window.
                DrawView.GetInstance().curMainWindow.Show();
                DrawView.GetInstance().m_StartPrepareLessons = DateTime.Now;
                DrawView.GetInstance().Count_PrepareLessons++;
                CourseManager.GetInstance().NewNewTemplate(m_thumbElement, TextName.Text);
                Close();
            }
        }

        private void TabItemStyle_SelectedNew(object sender, RoutedEventArgs e)
        {
            // TextName can still be null if the tab is selected while the XAML is loading.
            if (TextName==null) return;
            // Focus is deferred until TextName is loaded; a control that is not loaded yet cannot
            // take keyboard focus.
            TextName.Loaded += new RoutedEventHandler(TextName_Loaded);
        }

        private void TextName_Loaded(object sender, RoutedEventArgs e)
        {
            TextName.Focus();
        }

        /// <summary>
        /// 双击选中文字
        /// </summary>
        private void TextName_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Same null guard as TabItemStyle_SelectedNew, since this handler can fire during
            // loading too.
            if (TextName==null)
            {
                return;
            }
            TextName.Focus();
            TextName.SelectAll();
        }


        /// <summary>
        /// 资源库备课方案返回按钮
        /// </summary>
        private void BtnReturn_Click(object sender, RoutedEventArgs e)
        {
            // Reverses what ActionHelperExport and View_MouseUp do for the online tab: hides the
            // details and shows the list again.
            particulars.Visibility = Visibility.Collapsed;
            online.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 收藏备课方案返回按钮
        /// </summary>
        private void BtnReturnCollect_Click(object sender, RoutedEventArgs e)
        {
            // Counterpart for the favourites tab: hides Collectdetails and shows the collect list.
            Collectparticulars.Visibility = Visibility.Collapsed;
            collect.Visibility = Visibility.Visible;
        }
        #endregion


        #region 选项卡
        /// <summary>
        /// 设置的响应实现
        /// </summary>
        private void SetBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The settings window is shown topmost and is not owned by this window.
                // BtnDrap_Click then toggles the dropdown that was open when the menu item was
                // clicked.
                SetULik uLik = new SetULik();
                uLik.Topmost = true;
                uLik.Show();
                BtnDrap_Click(null, null);
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 打开个人中心
        /// </summary>
        private void ImageRadioButton_Click(object sender, RoutedEventArgs e)
        {
            // Acts only when logged in. It follows the logged-in branch of TextDown_MouseDown,
            // except that m_Is_Courseware is not set here.
            if (DrawView.GetInstance().m_Islogin)
            {
                if (!IsActivate)
                {
                    personal = new PersonalInformation();
                    personal._pRepeat = true;
                    IsActivate = true;
                    personal.Show();
                }
                else
                {
                    personal.Activate();
                }
                // Set before Close so that Window_Closed does not end the process in standalone
                // mode.
                IsDoubleClick = true;
                Close();
            }
        }


        /// <summary>
        /// 选项卡按钮
        /// </summary>
        private void BtnDrap_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Every Popup directly inside "GridToobr" is toggled, so one call opens a closed
                // menu and the next call closes it.
                Grid grid = ChildObject.GetChildObject<Grid>(BtnImage, "GridToobr"); //获取鼠标点控件的父控件对象
                foreach (var item in grid.Children)
                {
                    if (item is Popup)
                    {
                        Popup ppopup = item as Popup;
                        ppopup.IsOpen = !ppopup.IsOpen;
                    }
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 退出
        /// </summary>
        private void BtnExits_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dropdown is closed first. The token check that follows is a blocking HTTP
                // call on the UI thread, so the window does not respond until it returns.
                BtnDrap_Click(null, null);
                JsonData jsondata = new JsonData();
                jsondata = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.TokenValid, EnumApiType.BasicMethod);
                if (jsondata == null)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { MessageBoxEx.TimeShow(NetworkConnectionFailed); }));
                }
                else
                {
                    if (!jsondata.IsSucceed)
                    {
                        // This handler runs on the UI thread, so Invoke runs the lambda inline.
                        // When the token check fails, the status code is logged only if it is one
                        // of the codes InterfaceCode returns for TokenValid, and the user stays
                        // logged in.
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            //检验是否为公用WebAPI错误
                            Dictionary<string, string> result = DrawView.GetInstance().InterfaceCode(EnumApiMethod.TokenValid);
                            if (result.Count != 0)
                            {
                                foreach (var item in result)
                                {
                                    if (jsondata.StatusCode == item.Key)
                                    {
                                        DrawViewLog.WriteLog(jsondata.Message + "\t   StatusCode:" + jsondata.StatusCode);
                                        break;
                                    }

                                }
                            }
                        }));
                    }
                    else
                    {
                        // Logout: clears the stored request credential, hides cloud content and
                        // resets the DrawView session flags. In main-form mode the next login is
                        // marked as direct.
                        CommonHttpWebRequest.Succes = "";
                        DrawView.GetInstance().IsShowCloudResource = false;
                        courseware.CoursewareList.ItemsSource = null;
                        courseware.CoursewareMove.ItemsSource = null;
                        // m_IsExit must be set before this.Close() below. Window_Closed checks it
                        // first and then skips both the PreparingOpen update and the
                        // statistics-and-exit branch.
                        DrawView.GetInstance().m_IsExit = true;
                        DrawView.GetInstance().m_Islogin = false;
                        DrawView.GetInstance().user = null;
                        DrawView.GetInstance().PreparingOpen = false;
                        if(DrawView.GetInstance().m_IsMainForm)DrawView.GetInstance().m_Direct_login = true;
                        //退出当前账号，上传状态设为false
                        DrawView.GetInstance()._IsUploading = false;
                        TabCollect.Visibility = System.Windows.Visibility.Collapsed;
                        TabOnline.Visibility = System.Windows.Visibility.Collapsed;

                        // Reuses the login window if one was created before; otherwise opens a new
                        // one and connects its callbacks. Unlike TextDown_MouseDown, no Closed
                        // handler is attached here.
                        if (!IsLoginActivate)
                        {
                            login = new DrawViewLogin();
                            IsLoginActivate = true;
                            login.Directlogin += IsDirectlogin;
                            login.IsRemark += Ismark;
                            login.Show();
                        }
                        else
                        {
                            login.Activate();
                        }

                        this.Close();
                        // ExcuteCommonCommand.GetInstance(null) must already hold an instance with
                        // cusFunction set. The upload button stays disabled until something
                        // enables it again.
                        ExcuteCommonCommand.GetInstance(null).cusFunction.btnUploading.IsEnabled = false;
                        if (!DrawView.GetInstance().m_IsMainForm)
                        {
                            // Standalone mode only: every page node loses its thumbnail,
                            // background and children, then the page list and thumbnail panel are
                            // emptied. curPageNode must be non-null at this point, because its
                            // background is cleared before the reference itself is set to null.
                            foreach (PageNode node in PageManager.GetInstance().pageList)
                            {
                                node.pageThumb = null;
                                node.pageBackground = null;
                                node.Children.Clear();
                            }
                            PageManager.GetInstance().pageList.Clear();
                            PageManager.GetInstance().curPageNode.pageBackground = null;
                            PageManager.GetInstance().curPageNode = null;
                            ExcutePageManageCommand.GetInstance(null).pageManage.wrpnlpageThumb.Children.Clear();
                        }
                        DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + "Video", false);
                        DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + "Music", false);
                    }
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 用户是否关闭刚刚启动后弹出的登陆界面
        /// </summary>
        private void Ismark(bool IsOk)
        {
            try
            {
                // Called by the login window with IsOk. Nothing happens on false. On true the main
                // window is shown and the preparation start time is recorded.
                if (IsOk)
                {
                    DrawView.GetInstance().curMainWindow.Show();
                    //根据USB连接情况开启点击器工具
                    if (CommonMethod.BeConnectUsb() && DrawView.GetInstance().m_IsNoLoginBtn)
                    {
                        ExcuteCommonCommand.GetInstance(null).ExcuteCommand<string>(EnumCommonCmdType.StartCourserCommand.ToString());
                        TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PencilPen);
                        TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.PencilPen);
                        DrawView.GetInstance().m_StartTeachingLessons = DateTime.Now;
                        DrawView.GetInstance().Count_TeachingLessons++;
                    }
                    DrawView.GetInstance().m_StartPrepareLessons = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 第一次启动首次登陆窗口
        /// </summary>
        /// <param name="Islogin"></param>
        private void IsDirectlogin(bool Islogin)
        {
            try
            {
                // The login window reports whether this was a direct login. DrawView.Init runs
                // again only when no logout is in progress, so after BtnExits_Click (m_IsExit
                // true) the flag is stored but Init is skipped.
                DrawView.GetInstance().m_Direct_login = Islogin;
                if (!DrawView.GetInstance().m_IsExit)
                {
                    DrawView.GetInstance().Init();
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }
        #endregion


        #region 备课资源库
        
        private void subjectPageBtnNextPage_Click(object sender, RoutedEventArgs e)
        {
            // The index is raised before subjectPage checks it against the page count.
            subjectPageIndex++;
            subjectPage(subjectPageIndex);
        }
        private void subjectBtnPrePage_Click(object sender, RoutedEventArgs e)
        {
            // Clamped at zero without a request. Example: from index 0, Prev gives -1, which is
            // reset to 0, and the list stays as it is.
            subjectPageIndex--;
            if (subjectPageIndex < 0)
            {
                subjectPageIndex = 0;
            }
            else
                subjectPage(subjectPageIndex);
        }

        /// <summary>
        /// 方案页面查询方式 
        /// </summary>
        public void subjectPage(int index)
        {
            // Marks the online lists as the current source, so a card click fills details instead
            // of Collectdetails.
            IsCollect = false;
            // Page count is the item total divided by 20, rounded up. Example: 45 items gives
            // 45/20 = 2, and the remainder 5 adds one page, so 3 pages, indexes 0 to 2. A single
            // page or an index past the end returns with no request; with 0 items allPage is 0 and
            // every index returns.
            int allPage = subjectPageCount / 20;
            allPage = subjectPageCount % 20 > 0 ? allPage + 1 : allPage;
            if (1 == allPage || index >= allPage)
            {
                return;
            }
            // Offset of the first item on the page. Example: index 2 sends "40".
            string num = (20 * index).ToString();
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // The loading indicator is shown before the request. On the null, failed or
                // empty-data paths the worker returns before the line that hides it again.
                online.subjectlib.Visibility = System.Windows.Visibility.Visible;
            }));
            Thread thread = new Thread(new ThreadStart(delegate ()
            {
                JsonData JsonData = new JsonData();
                // The offset is the entry after "edition" in the argument array; every other entry
                // is empty except the one after "m2".
                string[] obj = { "keyWords", "", "pageSize", "", "page", "", "grade", "", "subject", "", "edition", num, "m2", "_" };
                JsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetUserCoursewareResources, EnumApiType.CommonResource, obj);
                if (JsonData == null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    }));
                    return;
                }
                if (!JsonData.IsSucceed)
                {
                    string Online_obtain = System.Windows.Application.Current.FindResource("Collectresources").ToString();
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBoxEx.TimeShow(Online_obtain);
                    }));
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        online.subjectResources.wplFolder.Children.Clear();
                    }));
                    if (JsonData.data == null) { return; }
                    // Paged endpoints wrap their items in a NewJsonFormat whose rows become the
                    // cards. Here the card Id comes from Id, whereas the favourites lists use
                    // Resid.
                    JavaScriptSerializer JavaScript = new JavaScriptSerializer();
                    NewJsonFormat list = JavaScript.Deserialize<NewJsonFormat>(JsonData.data);
                    if (list == null || list.rows == null)
                    {
                        return;
                    }
                    List<CollectOperation> myDeserializedObjList = list.rows;
                    foreach (CollectOperation item in myDeserializedObjList)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            CollectOperation co = new CollectOperation();
                            co.Id = item.Id.ToString();
                            co.ThumbUrl = item.ThumbUrl;
                            co.Schoolid = item.Schoolid;
                            co.Rname = item.Rname;
                            co.Clickcount = item.Clickcount;
                            co.Createuser = item.Createuser;
                            co.pressname = item.pressname;
                            co.gradeName = item.gradeName;
                            co.ReMark = item.ReMark;
                            co.url = item.url;
                            co.Collection = item.Collection;
                            CollectListView Coursewart = new CollectListView(co, false);
                            Coursewart.MouseDown += View_MouseDown;
                            Coursewart.MouseMove += View_MouseMove;
                            Coursewart.MouseUp += View_MouseUp;
                            this.online.subjectResources.wplFolder.Children.Add(Coursewart);
                        }));
                    }
                    // Runs after the row loop has queued its cards. On success the indicator is
                    // hidden.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        online.subjectlib.Visibility = System.Windows.Visibility.Hidden;
                    }));
                }
            }));
            thread.Start();
        }
        #endregion


        #region 教案包
        private void BookPageBtnNextPage_Click(object sender, RoutedEventArgs e)
        {
            // The lesson-package pager uses the same scheme as the subject pager, with
            // TeachingPageIndex and TeachingPageCount.
            TeachingPageIndex++;
            BookPage(TeachingPageIndex);
        }
        private void BookBtnPrePage_Click(object sender, RoutedEventArgs e)
        {
            TeachingPageIndex--;
            if (TeachingPageIndex < 0)
            {
                TeachingPageIndex = 0;
            }
            else
                BookPage(TeachingPageIndex);
        }

        /// <summary>
        /// 教案包页面查询方式 
        /// </summary>
        public void BookPage(int index)
        {
            // Same page arithmetic as subjectPage, based on TeachingPageCount. Results fill
            // NumberTeaching, with numberlib as the loading indicator.
            IsCollect = false;
            int allPage = TeachingPageCount / 20;
            allPage = TeachingPageCount % 20 > 0 ? allPage + 1 : allPage;
            if (1 == allPage || index >= allPage)
            {
                return;
            }
            string num = (20 * index).ToString();
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                online.numberlib.Visibility = System.Windows.Visibility.Visible;
            }));
            Thread thread = new Thread(new ThreadStart(delegate ()
            {
                JsonData JsonDataNumberTeaching = new JsonData();
                string[] obj = { "keyWords", "", "pageSize", "", "page", "", "grade", "", "subject", "", "edition", num, "m2", "_" };
                // Lesson packages come from the collection endpoint under the common-resource
                // type, not the user type that CollectsBook uses.
                JsonDataNumberTeaching = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetCollectionCoursewareCollectionInfo, EnumApiType.CommonResource, obj);
                if (JsonDataNumberTeaching == null)
                {
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { MessageBoxEx.TimeShow(NetworkConnectionFailed); }));
                    return;
                }
                if (!JsonDataNumberTeaching.IsSucceed)
                {
                    string Online_obtain_NumberTeaching_resource = System.Windows.Application.Current.FindResource("Online_obtain_NumberTeaching_resource").ToString();
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        DrawView_CommonLib.DrawViewLog.WriteLog(JsonDataNumberTeaching.Message + "\t   StatusCode:" + JsonDataNumberTeaching.StatusCode);
                        MessageBoxEx.TimeShow(Online_obtain_NumberTeaching_resource);
                    }));
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        online.NumberTeaching.wplFolder.Children.Clear();
                    }));
                    if (JsonDataNumberTeaching.data == null) { return; }
                    JavaScriptSerializer JavaScript = new JavaScriptSerializer();
                    NewJsonFormat list = JavaScript.Deserialize<NewJsonFormat>(JsonDataNumberTeaching.data);
                    // A null result or missing rows returns early.
                    if (list == null || list.rows == null) { return; }
                    List<CollectOperation> myDeserializedObjList = list.rows;
                    foreach (CollectOperation item in myDeserializedObjList)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            CollectOperation co = new CollectOperation();
                            co.Id = item.Id.ToString();
                            co.ThumbUrl = item.ThumbUrl;
                            co.Schoolid = item.Schoolid;
                            co.Rname = item.Rname;
                            co.Clickcount = item.Clickcount;
                            co.Createuser = item.Createuser;
                            co.pressname = item.pressname;
                            co.gradeName = item.gradeName;
                            co.ReMark = item.ReMark;
                            co.url = item.url;
                            co.Collection = item.Collection;
                            // true marks these cards as lesson packages, as in CollectsBook.
                            CollectListView Coursewart = new CollectListView(co, true);
                            Coursewart.MouseDown += View_MouseDown;
                            Coursewart.MouseMove += View_MouseMove;
                            Coursewart.MouseUp += View_MouseUp;
                            this.online.NumberTeaching.wplFolder.Children.Add(Coursewart);
                        }));
                    }
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        online.numberlib.Visibility = System.Windows.Visibility.Hidden;
                    }));
                }
            }));
            thread.Start();
        }
        #endregion



        #region 备课资源库
        private void BtnNextPage_Click(object sender, RoutedEventArgs e)
        {
            // Index raised first; OnlinePage then checks it against the total stored by
            // SelectOnline.
            OnlinePageIndex++;
            OnlinePage(OnlinePageIndex);
        }
        private void BtnPrePage_Click(object sender, RoutedEventArgs e)
        {
            OnlinePageIndex--;
            if (OnlinePageIndex < 0)
            {
                OnlinePageIndex = 0;
            }
            else
                OnlinePage(OnlinePageIndex);
        }

        /// <summary>
        /// 资源库备课方案页面查询方式 
        /// </summary>
        public void OnlinePage(int index)
        {
            IsCollect = false;
            // OnlinePageCount holds the item total set by SelectOnline. Example: a total of 45
            // gives 3 pages; Next from page 0 requests offset "20", the next Next "40", and a
            // third Next reaches index 3, which is not less than 3, so nothing is requested.
            int allPage = OnlinePageCount / 20;
            allPage = OnlinePageCount % 20 > 0 ? allPage + 1 : allPage;
            if (1 == allPage || index >= allPage)
            {
                return;
            }
            string num = (20 * index).ToString();
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                online.onlinelib.Visibility = System.Windows.Visibility.Visible; ;
            }));
            Thread thread = new Thread(new ThreadStart(delegate ()
            {
                JsonData JsonData = new JsonData();
                string[] obj = { "keyWords", "", "pageSize", "", "page", "", "grade", "", "subject", "", "edition", num, "m2", "_" };
                // Same endpoint and arguments as SelectOnline, except that the offset follows the
                // page index instead of being "0".
                JsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetResourceCourseware, EnumApiType.CommonResource, obj);
                if (JsonData == null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    }));
                    return;
                }
                if (!JsonData.IsSucceed)
                {
                    string Online_obtain_online_resource = Application.Current.FindResource("Online_obtain_online_resource").ToString();
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        DrawView_CommonLib.DrawViewLog.WriteLog(JsonData.Message + "\t   StatusCode:" + JsonData.StatusCode);
                        MessageBoxEx.TimeShow(Online_obtain_online_resource);
                    }));
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // Synchronous clear, so the previous page's cards are gone before this
                        // page's cards are queued.
                        online.onlinecourseware.wplFolder.Children.Clear();
                    }));
                    if (JsonData.data == null) { return; }
                    JavaScriptSerializer JavaScript = new JavaScriptSerializer();
                    NewJsonFormat list = JavaScript.Deserialize<NewJsonFormat>(JsonData.data);
                    if (list == null || list.rows == null) { return; }
                    List<CollectOperation> myDeserializedObjList = list.rows;
                    foreach (CollectOperation item in myDeserializedObjList)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            CollectOperation co = new CollectOperation();
                            co.Id = item.Id.ToString();
                            co.ThumbUrl = item.ThumbUrl;
                            co.Schoolid = item.Schoolid;
                            co.Rname = item.Rname;
                            co.Clickcount = item.Clickcount;
                            co.Createuser = item.Createuser;
                            co.pressname = item.pressname;
                            co.gradeName = item.gradeName;
                            co.ReMark = item.ReMark;
                            co.url = item.url;
                            co.Collection = item.Collection;
                            CollectListView Coursewart = new CollectListView(co, false);
                            Coursewart.MouseDown += View_MouseDown;
                            Coursewart.MouseMove += View_MouseMove;
                            Coursewart.MouseUp += View_MouseUp;
                            this.online.onlinecourseware.wplFolder.Children.Add(Coursewart);
                        }));
                    }
                    // Runs after the row loop has queued its cards. On success the indicator is
                    // hidden.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        online.onlinelib.Visibility = System.Windows.Visibility.Hidden; ;
                    }));
                }

            }));
            thread.Start();
        }
        #endregion

        #region 点击响应
        /// <summary>
        /// 备课资源库备课方案点击响应
        /// </summary>
        private void View_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A press followed by any MouseMove on the card counts as a drag and opens
                // nothing. View_MouseDown resets the flag on every press, so each click is judged
                // on its own.
                if (!m_IsMove)
                {
                    CollectListView view = sender as CollectListView;
                    JsonData JsonData = new JsonData();
                    string[] obj = { "coursewareId", view.Id };
                    // Runs on the UI thread and blocks it for both requests in this handler. A
                    // null result means no connection. A result with IsSucceed false is only
                    // logged.
                    JsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.coursewareOne, EnumApiType.CommonResource, obj);
                    if (JsonData == null)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { MessageBoxEx.TimeShow(NetworkConnectionFailed); }));
                        return;
                    }
                    if (!JsonData.IsSucceed)
                    {
                        DrawView_CommonLib.DrawViewLog.WriteLog(JsonData.Message + "\t   StatusCode:" + JsonData.StatusCode);
                        return;
                    }
                    // JsonConvert.DeserializeObject returns a JObject for a JSON object. A JSON
                    // array makes the cast throw, and the exception is logged by the outer catch.
                    // The JObject indexer returns null for a missing key, so each ToString() below
                    // throws if that field is absent.
                    JObject JObject = (JObject)JsonConvert.DeserializeObject(JsonData.data);
                    if (JObject == null)
                    {
                        string Online_obtain = Application.Current.FindResource("Online_obtain").ToString();
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            MessageBoxEx.TimeShow(Online_obtain);
                        }));
                        return;
                    }

                    string id = JObject["Id"].ToString();

                    // IsCollect is set true by the favourites loaders and false by the three
                    // paging methods; SelectOnline leaves it unchanged. It decides whether
                    // Collectdetails or details receives the record.
                    if (IsCollect)
                    {
                        bool bl = IsOpenFile(JObject["CoursewareUrl"].ToString());
                        if (bl)
                        {
                            Collectdetails.BtnOpen.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            Collectdetails.BtnOpen.Visibility = Visibility.Collapsed;
                        }
                        bool isopen = IsOpenFile(JObject["CoursewareUrl"].ToString());
                        if (isopen)
                        {
                            Collectdetails.BtnInsert.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            Collectdetails.BtnInsert.Visibility = Visibility.Visible;
                        }
                        string open = "";
                        string[] address1 = JObject["CoursewareUrl"].ToString().Split('.');
                        string tpad1ath = address1[address1.Length - 1];
                        switch (tpad1ath)
                        {
                            case "doc":
                            case "docx":
                            case "wps":
                            case "swf":
                                open = JObject["CoursewareUrl"].ToString();
                                break;
                            case "ppt":
                            case "pptx":
                                open = JObject["CoursewareUrl"].ToString();
                                break;
                            default:
                                open = this.FindResource("WpsCode").ToString();
                                break;
                        }

                        // The favourite toggle is hidden in the favourites details, since the item
                        // is already a favourite.
                        Collectdetails.btnText.Visibility = Visibility.Hidden;
                        Collectdetails.opera.fileName = JObject["Picture"].ToString();
                        Collectdetails.CoursewareName.Content = JObject["CoursewareName"].ToString();
                        Collectdetails.CreateUserName.Content = JObject["CreateUserName"].ToString();
                        Collectdetails.Remark.Content = JObject["Remark"].ToString();
                        Collectdetails.IwbUrl = JObject["CoursewareUrl"].ToString();
                        Collectdetails.SlideImage.Clear();
                        Collectdetails.FileId = JObject["Id"].ToString();
                        Collectdetails.index = 0;
                        // Unlike the details branch below, empty segments are added here as well;
                        // a trailing ';' adds an empty entry.
                        string[] slideImgs = JObject["SlideImgaes"].ToString().Split(';');
                        foreach (string img in slideImgs)
                        {
                            Collectdetails.SlideImage.Add(img);
                        }
                        Collectdetails.FileId = id;
                    }
                    else
                    {
                        try
                        {
                            // A card whose IsCollection is null or not "true"/"false" leaves the
                            // favourite button unchecked.
                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { details.btnText.IsChecked = Boolean.Parse(view.IsCollection); }));
                        }
                        catch (Exception)
                        {
                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { details.btnText.IsChecked = false; }));
                        }
                        bool bl = IsOpenFile(JObject["CoursewareUrl"].ToString());
                        if (bl)
                        {
                            details.BtnOpen.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            details.BtnOpen.Visibility = Visibility.Collapsed;
                        }
                        bool isopen = IsOpenFile(JObject["CoursewareUrl"].ToString());
                        if (isopen)
                        {
                            details.BtnInsert.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            details.BtnInsert.Visibility = Visibility.Visible;
                        }
                        details.opera.fileName = JObject["Picture"].ToString();
                        details.CoursewareName.Content = JObject["CoursewareName"].ToString();
                        details.CreateUserName.Content = JObject["CreateUserName"].ToString();
                        details.Remark.Content = JObject["Remark"].ToString();
                        details.IwbUrl = JObject["CoursewareUrl"].ToString();
                        details.FileId = JObject["Id"].ToString();
                        details.SlideImage.Clear();
                        details.index = 0;
                        string[] slideImgs = JObject["SlideImgaes"].ToString().Split(';');
                        foreach (string img in slideImgs)
                        {
                            if (string.IsNullOrEmpty(img))
                            {
                                continue;
                            }
                            details.SlideImage.Add(img);
                        }
                    }


                    // The panel shown depends on the selected tab. On the lesson-package tab the
                    // details are shown inside bookreck, and its import text and folder list are
                    // hidden.
                    if (TabCollect.IsSelected == true)
                    {
                        Collectparticulars.Visibility = Visibility.Visible;
                        collect.Visibility = Visibility.Collapsed;

                    }
                    else if (TabBook.IsSelected == true)
                    {
                        bookreck.particulars.Visibility = Visibility.Visible;
                        bookreck.Particulars.Visibility = Visibility.Visible;
                        bookreck.ImportText.Visibility = Visibility.Collapsed;
                        bookreck.wplFolder.Visibility = Visibility.Collapsed;

                    }
                    else if (TabOnline.IsSelected == true)
                    {
                        particulars.Visibility = Visibility.Visible;
                        online.Visibility = Visibility.Collapsed;
                    }

                    JsonData = new JsonData();
                    string[] objc = { "coursewareId", id };
                    // Second request for the same id with detailInfo. A failure only logs the
                    // localised "Online_Click" text; the panel has already been switched.
                    JsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.detailInfo, EnumApiType.CommonResource, objc);
                    if (JsonData == null)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { MessageBoxEx.TimeShow(NetworkConnectionFailed); }));
                        return;
                    }
                    if (!JsonData.IsSucceed)
                    {
                        string Online_Click = Application.Current.FindResource("Online_Click").ToString();
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            DrawView_CommonLib.DrawViewLog.WriteLog(Online_Click + "\t   StatusCode:");
                        }));

                        return;
                    }
                    else
                    {
                        m_IsMove = false;
                    }
                }

            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }
        #endregion
        /// <summary>
        /// 判断是否可打开或添加到备课文件窗口
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        private bool IsOpenFile(string FileName)
        {
            bool IsOpen;
            // The extension is the text after the last '.', compared with exact case. Examples:
            // "plan.docx" gives true, "plan.DOCX" and "plan.pptx" give false, and a name without a
            // dot is compared as a whole. FileName must not be null.
            string[] tpad = FileName.Split('.');
            string path = tpad[tpad.Length - 1];
            switch (path)
            {
                case "doc":
                case "docx":
                case "wps":
                case "spl":
                case "xlsx":
                case "xls":
                    IsOpen = true;
                    break;
                default:
                    IsOpen = false;
                    break;
            }
            return IsOpen;
        }
        /// <summary>
        /// 判断鼠鼠标和点击事件是否冲突
        /// </summary>
        private void View_MouseMove(object sender, MouseEventArgs e)
        {
            // Any pointer movement over a card sets the flag, with or without a button held.
            // View_MouseUp then ignores the release.
            m_IsMove = true;
        }
        /// <summary>
        /// 鼠标点击或移动后标志位
        /// </summary>
        private void View_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clears the flag at the start of each press, so only movement after this press
            // suppresses the click.
            m_IsMove = false;
        }


        #region 资源库
        private void TabItemStyle_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                // Re-initialises the courseware view each time its tab is selected; errors are
                // only logged.
                courseware.Init();
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }
        /// <summary>
        /// 收藏备课资源库
        /// </summary>
        private void TabCollect_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loads only when logged in. SelectCollect runs on its own thread, and IsCollect
                // directs card clicks to Collectdetails.
                if (DrawView.GetInstance().m_Islogin)
                {
                    IsCollect = true;
                    Thread thread = new Thread(new ThreadStart(SelectCollect));
                    thread.Start();
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 收藏备课方案加载
        /// </summary>
        private void SelectCollect()
        {
            JsonData jsondata = new JsonData();
            string[] obj = { "keyWords", "" };
            // Courseware favourites, loaded into collect.courseware. A null result shows the
            // network message; IsSucceed false shows the "Collectcourseware" text.
            jsondata = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetCollectionCourseware, EnumApiType.UserMethod, obj);
            if (jsondata == null)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                }));
                return;
            }
            if (!jsondata.IsSucceed)
            {
                string Collectcourseware = Application.Current.FindResource("Collectcourseware").ToString();
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBoxEx.TimeShow(Collectcourseware);
                }));
            }
            else
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    collect.courseware.wplFolder.Children.Clear();
                }));
                // If the data is null or empty, nothing is added.
                List<CollectOperation> myDeserializedObjList = string.IsNullOrEmpty(jsondata.data) ? null : JsonConvert.DeserializeObject<List<CollectOperation>>(jsondata.data);
                if (myDeserializedObjList == null) { return; }
                foreach (CollectOperation item in myDeserializedObjList)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CollectOperation co = new CollectOperation();
                        // As in the other favourites lists, Resid becomes the card Id. Collection
                        // is not copied onto the card here.
                        co.Id = item.Resid.ToString();
                        co.ThumbUrl = item.ThumbUrl;
                        co.Schoolid = item.Schoolid;
                        co.Rname = item.Rname;
                        co.Clickcount = item.Clickcount;
                        co.Createuser = item.Createuser;
                        co.pressname = item.pressname;
                        co.gradeName = item.gradeName;
                        co.ReMark = item.ReMark;
                        co.url = item.url;
                        CollectListView Coursewart = new CollectListView(co, false);
                        Coursewart.MouseDown += View_MouseDown;
                        Coursewart.MouseMove += View_MouseMove;
                        Coursewart.MouseUp += View_MouseUp;
                        this.collect.courseware.wplFolder.Children.Add(Coursewart);
                    }));
                }
            }
        }

        /// <summary>
        /// 资源库备课方案选项卡响应实现
        /// </summary>
        private void TabOnline_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                // online.Clearaction belongs to the online view and is a different method from
                // ClearAction in this class. The first page is requested only when NetCore reports
                // a connection and the user is logged in.
                online.Clearaction();
                online.onlinecourseware.Init();
                if (NetCore.IsConnectedInternet())
                {
                    if (DrawView.GetInstance().m_Islogin)
                    {
                        Thread thread = new Thread(new ThreadStart(SelectOnline));
                        thread.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 资源库备课方案首页加载
        /// </summary>
        private void SelectOnline()
        {
            JsonData JsonData = new JsonData();
            // First page: offset "0". OnlinePage later sends multiples of 20 in the same position.
            string[] obj = { "keyWords", "", "pageSize", "", "page", "", "grade", "", "subject", "", "edition", "0", "m2", "_" };
            JsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetResourceCourseware, EnumApiType.CommonResource, obj);
            if (JsonData == null)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                }));
                return;
            }
            if (!JsonData.IsSucceed)
            {
                string Online_obtain_online_resource = Application.Current.FindResource("Online_obtain_online_resource").ToString();
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    DrawView_CommonLib.DrawViewLog.WriteLog(JsonData.Message + "\t   StatusCode:" + JsonData.StatusCode);
                    MessageBoxEx.TimeShow(Online_obtain_online_resource);
                }));
            }
            else
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    online.onlinecourseware.wplFolder.Children.Clear();
                }));
                if (JsonData.data == null) { return; }
                JavaScriptSerializer JavaScript = new JavaScriptSerializer();
                NewJsonFormat list = JavaScript.Deserialize<NewJsonFormat>(JsonData.data);
                if (list == null || list.rows == null)
                {
                    return;
                }
                List<CollectOperation> myDeserializedObjList = list.rows;
                // Queued before the cards, so the page state is updated first. int.Parse throws
                // FormatException on a non-numeric total; that happens inside the dispatcher call,
                // not in this method. The pager shows only when there are at least 20 items: a
                // total of 19 hides it, 20 shows it.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The server's total is a count of items, not pages. OnlinePageCount keeps
                    // that item count, and OnlinePage divides it by 20. The index is set to 0 for
                    // the first page (offset "0"), and the Next handler increments it before
                    // fetching.
                    OnlinePageCount = int.Parse(list.total);
                    OnlinePageIndex = 0;
                    if (OnlinePageCount < 20)
                        online.onlinecourseware.SplPage.Visibility = Visibility.Hidden;
                    else
                        online.onlinecourseware.SplPage.Visibility = Visibility.Visible;
                }));
                foreach (CollectOperation item in myDeserializedObjList)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CollectOperation co = new CollectOperation();
                        co.Id = item.Id.ToString();
                        co.ThumbUrl = item.ThumbUrl;
                        co.Schoolid = item.Schoolid;
                        co.Rname = item.Rname;
                        co.Clickcount = item.Clickcount;
                        co.Createuser = item.Createuser;
                        co.pressname = item.pressname;
                        co.gradeName = item.gradeName;
                        co.ReMark = item.ReMark;
                        co.url = item.url;
                        co.Collection = item.Collection;
                        CollectListView Coursewart = new CollectListView(co, false);
                        Coursewart.MouseDown += View_MouseDown;
                        Coursewart.MouseMove += View_MouseMove;
                        Coursewart.MouseUp += View_MouseUp;
                        this.online.onlinecourseware.wplFolder.Children.Add(Coursewart);
                    }));
                }
                // Called directly on this worker thread after the cards are queued; it is not
                // marshalled through the dispatcher.
                online.onlinecourseware.OnlineselectionCondition.Init();
            }
        }

        #endregion

        private void StackPanelName_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Looks up "GridToobr" as a StackPanel, while BtnDrap_Click looks up the same name
                // as a Grid.
                StackPanel grid = ChildObject.GetChildObject<StackPanel>(BtnImage, "GridToobr"); //获取鼠标点控件的父控件对象
                foreach (var item in grid.Children)
                {
                    if (item is Popup)
                    {
                        Popup ppopup = item as Popup;
                        ppopup.IsOpen = ppopup.IsOpen;
                    }
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        private void BtnShare_Click(object sender, RoutedEventArgs e)
        {
            // Copies the share address to the clipboard and shows the GridName confirmation. A
            // one-shot timer hides it again after 2000 ms.
            Clipboard.SetDataObject(Address.Text);
            GridName.Visibility = Visibility.Visible;
            // Each click creates its own timer; with AutoReset false, each timer raises Elapsed
            // once.
            System.Timers.Timer t = new System.Timers.Timer(2000);//实例化Timer类，设置间隔时间为2000毫秒（即2秒）；   
            t.Elapsed += new System.Timers.ElapsedEventHandler(theout);//到达时间的时候执行事件；   
            t.AutoReset = false;//设置是执行一次（false）还是一直执行(true)；   
            t.Enabled = true;//是否执行System.Timers.Timer.Elapsed事件；   
        }



        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the element is hidden
        /// through Dispatcher.Invoke, which runs the change on the UI thread.
        /// </summary>
        public void theout(object source, System.Timers.ElapsedEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                GridName.Visibility = Visibility.Collapsed;
            }));
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Closes the share panel and empties the address, so the next share starts with the
            // address passed by the details view.
            GridShare.Visibility = Visibility.Hidden;
            Address.Text = "";
        }
    }
}
