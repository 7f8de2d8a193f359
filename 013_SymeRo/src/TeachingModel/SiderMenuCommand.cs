/*
 * Runs the teaching view's side menu. A single shared instance takes button clicks from a
 * VoteTool, and ExcuteCommand sends each EnumTeachingCommand to the right action: the login
 * window, the courseware popup, the class pickers, the left/right layout swap, the local file
 * opener or the cloud courseware window. Login is a chain of calls. The login window's IsOK event
 * calls LoginOk. LoginOk starts a thread that hands LoadSelfInfo to the UI dispatcher.
 * LoadSelfInfo fetches the profile, stores the portrait locally, passes the profile to DrawView,
 * copies the login window's credentials and ends with LoginUser, which shows the name and portrait
 * on the user button. MenuToolEnum only holds enums for selection and toolbar buttons.
 */
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SymeRo.CourseMana;
using DrawView_CommonLib;
using System.Threading;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SymeRo.DrawVote;
using System;
using System.Windows.Threading;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Singleton: with a private constructor, GetInstance is the only way to get an instance.
    /// </summary>
    public class SiderMenuCommand : TeachingCommand
    {
        #region 单例模式
        /// <summary>
        /// Created on the first GetInstance call and kept for the life of the AppDomain; _lock
        /// guards only its creation.
        /// </summary>
        private static SiderMenuCommand instance = null;
        private static object _lock = new object();
        #endregion


        /// <summary>
        /// Set by InitContrlInfo. Every command that touches BtnUser or popupCourseware needs
        /// InitContrlInfo to have run first, or it throws NullReferenceException.
        /// </summary>
        public VoteTool m_votetool;
        /// <summary>
        /// Created on the first UserCommand and kept. LoadSelfInfo reads the password and id boxes
        /// of this same window.
        /// </summary>
        private SymeRo.LoginWin.DrawViewLogin login;

        /// <summary>
        /// Once started, it fires after three seconds, sets BtnUser enabled again and stops itself,
        /// so it ticks once per Start.
        /// </summary>
        DispatcherTimer dispatcherTimer;


     

        /// <summary>
        /// False until UserCommand first builds the login window. While it is true, UserCommand
        /// only brings the existing window to the front.
        /// </summary>
        public bool IsActivate;

        /// <summary>
        /// True while a cloud window is open. CloseCloud clears it through the window's
        /// CloseAction.
        /// </summary>
        public bool LinkIsActivate;

        public CloudWin win;


        /// <summary>
        /// Holds the most recent class picker, created by VoteCommand with true or by ScreenCommand
        /// with false.
        /// </summary>
        public SwitchClbum switchclbun;

        private SiderMenuCommand()
        {
            switchclbun= null;
            InitSiderMenu();
        }

        /// <summary>
        /// Double-checked locking. The outer test skips the lock once the instance exists. The
        /// inner test stops two threads that both passed the outer test from each building an
        /// instance.
        /// </summary>
        public static SiderMenuCommand GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new SiderMenuCommand();
                }
            }
            return instance;
        }

        /// <summary>
        /// 初始化侧边栏菜单
        /// </summary>
        void InitSiderMenu()
        {
        }

        /// <summary>
        /// Expects a VoteTool. Any other type makes the "as" cast give null, and AddHandler then
        /// throws.
        /// </summary>
        public override void InitContrlInfo<T>(T para)
        {
            // It is safe to call this before m_votetool is set. LoginUser reaches m_votetool only
            // inside a BeginInvoke delegate, which on the UI thread runs after this method
            // returns.
            LoginUser();
            this.m_votetool = para as VoteTool;
            // Every Button.Click that bubbles up from a button inside the VoteTool goes to
            // TeachingCtrlHandler.
            m_votetool.AddHandler(Button.ClickEvent, new RoutedEventHandler(TeachingCtrlHandler));

            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            // TimeSpan(0, 0, 3) means 0 hours, 0 minutes and 3 seconds.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 3);

        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            m_votetool.BtnUser.IsEnabled = true;
            dispatcherTimer.Stop();

        }

        /// <summary>
        /// 检测有无登录
        /// </summary>
        public void LoginUser()
        {
            // Does nothing unless DrawView reports a login. A missing judge_Login.txt or an empty
            // one also leaves the button as it is.
            if (DrawView.GetInstance().m_Islogin)
            {
                if (File.Exists(CommonVariable.s_TempFilePath + "judge_Login.txt"))
                {
                    string s = "";
                    s = File.ReadAllText(CommonVariable.s_TempFilePath + "judge_Login.txt");
                    if (string.IsNullOrEmpty(s))
                    {

                        return;
                    }

                    // Malformed JSON throws here, on the calling thread, before any UI work is
                    // queued.
                    UsesInfo students = JsonConvert.DeserializeObject<UsesInfo>(s);
                    // The button is updated through the dispatcher because LoadSelfInfo can reach
                    // here from a worker path; students is captured before the delegate runs.
                    Application.Current.Dispatcher.BeginInvoke(new Action(delegate
                    {

                        // Looks up the Grid named "Surface" in the button's visual tree. This
                        // gives null if the template has not been applied, and then the button is
                        // left unchanged.
                        Grid grid = SymeRo.LoginWin.ChildObject.GetChildObject<Grid>(m_votetool.BtnUser, "Surface");

                    

                        if (grid == null)
                            return;

                        foreach (object obj in grid.Children)
                        {
                            if (obj is Image)
                            {
                                Image img = (Image)obj;
                                // Only the first Image inside the "Surface" template grid gets the
                                // portrait; GetBitmapImageByPath is given Portrait, which is a
                                // local path once LoadSelfInfo has downloaded it.
                                img.Source = CommonMethod.GetBitmapImageByPath(students.Portrait);
                                break;
                            }
                        }

                        // The teacher's name replaces the button content. Disabling the button
                        // means a logged-in user cannot start UserCommand from it again.
                        m_votetool.BtnUser.Content = students.TeacherName;

                        m_votetool.BtnUser.IsEnabled = false;

                       



                    }), System.Windows.Threading.DispatcherPriority.Normal);
                }
            }
        }



        /// <summary>
        /// Handler for the login window's IsOK event. It skips loading the profile when direct
        /// login or exit is flagged. Otherwise it loads the profile through readjson on a new
        /// thread.
        /// </summary>
        private void LoginOk()
        {
            if (!DrawView.GetInstance().m_Direct_login)
            {
                if (!DrawView.GetInstance().m_IsExit)
                {
                    Thread myThread = new Thread(readjson);
                    myThread.Start();
                }


            }
        }

        /// <summary>
        /// Commands without a case here do nothing.
        /// </summary>
        public override void ExcuteCommand(EnumTeachingCommand cmd)
        {
            switch (cmd)
            {
                case EnumTeachingCommand.UserCommand:

                    // When there is no internet connection, UserCommand does nothing and the
                    // button stays enabled.
                    if (LoginWin.NetCore.IsConnectedInternet())
                    {
                        

                        // The button stays disabled while the login window is open.
                        m_votetool.BtnUser.IsEnabled = false;


                        if (IsActivate==false)
                        {
                            login = new SymeRo.LoginWin.DrawViewLogin();
                            IsActivate = true;
                            // Setting this to false lets LoginOk go on to load the profile after a
                            // successful login.
                            DrawView.GetInstance().m_Direct_login = false;

                            // Three controls of the login window are collapsed for this login
                            // path.
                            login.direct.Visibility = Visibility.Collapsed;
                            login.Immediately.Visibility = Visibility.Collapsed;
                            login.ForgetPassword.Visibility = Visibility.Collapsed;
                            login.Topmost = true;
                            // LoginOk runs when the window raises IsOK, which is what starts the
                            // profile load.
                            login.IsOK += new Action(LoginOk);
                            DrawView.GetInstance().IsTeaching = true;
                            login.Show();
                        }
                        else
                        {
                            login.Activate();
                        }
                    }
                    break;
                case EnumTeachingCommand.CoursewareCommand:
                    ///课件
                    m_votetool.popupCourseware.IsOpen = !m_votetool.popupCourseware.IsOpen;
                    break;
                case EnumTeachingCommand.VoteCommand:
                    // With no current class, the class picker opens modally; switchclbun stays set
                    // afterwards, but later votes only Activate it while it is still shown;
                    // otherwise they open Curriculum.
                    if (DrawView.GetInstance().m_CurClassID=="")
                    {
                        switchclbun = new SwitchClbum(true);
                        switchclbun.ShowDialog();
                    }
                    else
                    {
                        if (switchclbun!=null && switchclbun.IsVisible)
                        {
                            switchclbun.Activate();
                        }
                        else
                        {
                            // A class id is set, so the Curriculum window opens modally and blocks
                            // until it is closed.
                            Curriculum curriculum = new Curriculum();
                            curriculum.ShowDialog();

                        }

                        

                    }


                    break;
                case EnumTeachingCommand.ScreenCommand:
                    
                    // Always builds a new picker with false and shows it modally. This replaces
                    // any picker VoteCommand left in switchclbun.
                    switchclbun = new SwitchClbum(false);
                    switchclbun.ShowDialog();



                    break;
                case EnumTeachingCommand.OthersideCommand:
                    // Mirrors the layout. A right-aligned menu moves to the left, and the side
                    // button moves to the opposite edge, and the reverse.
                    if (TeachingCommand.fullScreenWin.sidermenu.HorizontalAlignment == HorizontalAlignment.Right)
                    {
                        TeachingCommand.fullScreenWin.sidermenu.HorizontalAlignment = HorizontalAlignment.Left;
                        // CornerRadius takes topLeft, topRight, bottomRight, bottomLeft. So (0, 6,
                        // 6, 0) rounds only the right-hand corners, the side that now faces the
                        // screen.
                        TeachingCommand.fullScreenWin.sidermenu.VoteBorder.CornerRadius = new CornerRadius(0, 6, 6, 0);
                        TeachingCommand.fullScreenWin.BtnOtherside.HorizontalAlignment = HorizontalAlignment.Right;
                        TeachingCommand.fullScreenWin.BtnOtherside.CornerRadius = new CornerRadius(6, 0, 0, 6);

                        // The button and the side menu each hold a grid named OthersideGrid, and
                        // every Image in it gets the left-facing resource. A null grid would throw
                        // at the foreach, and FindResource throws if the key is missing.
                        Grid btnGrid = SymeRo.LoginWin.ChildObject.GetChildObject<Grid>(TeachingCommand.fullScreenWin.BtnOtherside, "OthersideGrid");
                        foreach (object obj in btnGrid.Children)
                        {
                            if (obj is Image)
                            {
                                Image img = obj as Image;
                                img.Source = (ImageSource)TeachingCommand.fullScreenWin.BtnOtherside.FindResource("OthersideLeftImage");
                            }
                        }

                        Grid menuGrid = SymeRo.LoginWin.ChildObject.GetChildObject<Grid>(TeachingCommand.fullScreenWin.sidermenu, "OthersideGrid");
                        foreach (object obj in menuGrid.Children)
                        {
                            if (obj is Image)
                            {
                                Image img = obj as Image;
                                img.Source = (ImageSource)TeachingCommand.fullScreenWin.sidermenu.FindResource("OthersideLeftImage");
                            }
                        }
                    }
                    else
                    {
                        // The mirror of the branch above: the menu goes right with its left
                        // corners rounded, the button goes left, and both grids get
                        // OthersideRightImage.
                        TeachingCommand.fullScreenWin.sidermenu.HorizontalAlignment = HorizontalAlignment.Right;
                        TeachingCommand.fullScreenWin.sidermenu.VoteBorder.CornerRadius = new CornerRadius(6, 0, 0, 6);
                        TeachingCommand.fullScreenWin.BtnOtherside.HorizontalAlignment = HorizontalAlignment.Left;
                        TeachingCommand.fullScreenWin.BtnOtherside.CornerRadius = new CornerRadius(0, 6, 6, 0);

                        Grid btnGrid = SymeRo.LoginWin.ChildObject.GetChildObject<Grid>(TeachingCommand.fullScreenWin.BtnOtherside, "OthersideGrid");
                        foreach (object obj in btnGrid.Children)
                        {
                            if (obj is Image)
                            {
                                Image img = obj as Image;
                                img.Source = (ImageSource)TeachingCommand.fullScreenWin.BtnOtherside.FindResource("OthersideRightImage");
                            }
                        }

                        Grid menuGrid = SymeRo.LoginWin.ChildObject.GetChildObject<Grid>(TeachingCommand.fullScreenWin.sidermenu, "OthersideGrid");
                        foreach (object obj in menuGrid.Children)
                        {
                            if (obj is Image)
                            {
                                Image img = obj as Image;
                                img.Source = (ImageSource)TeachingCommand.fullScreenWin.sidermenu.FindResource("OthersideRightImage");
                            }
                        }
                    }
                    break;
                // Any exception from the dialog or from opening the file is caught and ignored, so
                // the command just ends.
                case EnumTeachingCommand.LocalCoursewareCommand: //提供本地打开功能
                    try
                    {
                        #region 提供本地打开课件功能

                        m_votetool.popupCourseware.IsOpen = false;
                        System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                        // The filter has a single entry, so FilterIndex 1 selects it.
                        openFileDialog.Filter = "课件文件(*.mspt,*.jpg,*.jpeg,*.gif,*.png,*.pdf,*.ppt,*.pptx,*.mp4)|*.mspt;*.jpg;*.jpeg;*.gif;*.png;*.pdf;*.ppt;*.pptx;*.mp4";
                        openFileDialog.FilterIndex = 1;
                        openFileDialog.Multiselect = false;

                        // If the dialog is cancelled, nothing is opened.
                        if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            //定义鞥打开的类型
                            string[] array = openFileDialog.FileName.Split('.');
                            // The extension is taken after the last '.', so "a.b.PPTX" gives
                            // "pptx"; images and videos go onto the lesson page, as the menu's
                            // insert does. An .mspt file is accepted by the dialog but not opened.
                            string astype = array[array.Length - 1].ToLower();
                            if (astype == "ppt" || astype == "pptx")
                            {
                                // IsPPTShow is set before the slide show is opened.
                                TeachingCommand.IsPPTShow = true;
                                PowerPointCommand.GetInstance().OpenPPTShow(openFileDialog.FileName);
                            }
                            else if (astype == "pdf")
                            {
                                OpenPdfFile.GetInstance().OpenFile(openFileDialog.FileName);
                            }
                            else if (DrawViewMedia.MediaManager.GetInstance().IsImage(astype))
                            {
                                DrawViewPage.PageManager.GetInstance().TeachingInsertMedia(new DrawViewMedia.ImageNode(openFileDialog.FileName, false));
                            }
                            else if (DrawViewMedia.MediaManager.GetInstance().IsVideo(astype))
                            {
                                DrawViewPage.PageManager.GetInstance().TeachingInsertMedia(new DrawViewMedia.VideoNode(openFileDialog.FileName));
                            }

                        }
                        #endregion

                    }
                    catch (Exception)
                    {
                    }


                    break;
                case EnumTeachingCommand.CloudCoursewareCommand:
                    ///云课件

                    if (DrawView.GetInstance().m_Islogin)
                    {
                        // Cloud courseware opens only when logged in. CloseAction is subscribed
                        // after Show, and when it fires, CloseCloud lets the next call build a new
                        // window.
                        if (LinkIsActivate==false)
                        {
                            win = new CloudWin();
                            win.Init();
                            win.Show();
                            win.CloseAction += CloseCloud;
                            LinkIsActivate = true;
                        }
                        else
                        {
                            win.Activate();

                        }
                    }
                    break;
            }
        }
        private void CloseCloud()
        {
            LinkIsActivate = false;
        }
        /// <summary>
        /// 个人资料 图片路径
        /// </summary>
        static string user_head;
        /// <summary>
        /// Sets the fallback portrait path under the application base directory. LoadSelfInfo uses
        /// it when the download fails.
        /// </summary>
        static SiderMenuCommand()
        {
            user_head = AppDomain.CurrentDomain.BaseDirectory + "Image/user_head.png";
        }

        private void readjson()
        {
            // Dispatcher.Invoke blocks this thread until LoadSelfInfo finishes on the UI thread.
            // So the HTTP request and the portrait download run on the UI thread, and this thread
            // only waits.
            Application.Current.Dispatcher.Invoke(LoadSelfInfo);
          
        }

        /// <summary>
        /// Gets the GetSelfInfo response. A null response shows the network-error message and
        /// returns. A response with IsSucceed false logs its message and status code and shows the
        /// get-error message. Otherwise it builds a UsesInfo and finishes the login.
        /// </summary>
        private void LoadSelfInfo()
        {
            JsonData tJsonData = new JsonData();
            tJsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetSelfInfo, EnumApiType.ApiLink);

            if (tJsonData == null)
            {

                // Invoke here runs synchronously because LoadSelfInfo is already on the dispatcher
                // thread.
                Application.Current.Dispatcher.Invoke(delegate
                {
                    String Information_GetError = Application.Current.FindResource("Information_NetError").ToString();
                    MessageBoxEx.TimeShow(Information_GetError);

                });
                return;
            }
            bool Result = tJsonData.IsSucceed;
            if(Result == false)
            {
                String Information_GetError = Application.Current.FindResource("Information_GetError").ToString();
                DrawViewLog.WriteLog(tJsonData.Message + "，状态码" + tJsonData.StatusCode);
                
                Application.Current.Dispatcher.Invoke(delegate
                {
                    MessageBoxEx.TimeShow(Information_GetError);

                });
            }
            else
            {
                // The JObject indexer gives null for a missing key, so any absent field below
                // throws NullReferenceException on ToString. A JSON null value instead becomes an
                // empty string.
                JObject reversed = (JObject)JsonConvert.DeserializeObject(tJsonData.data);
                // The chained assignment gives DrawView's m_UserID the same TeacherID string.
                // HeadAddress keeps the remote Portrait URL, while Portrait is later replaced with
                // a local path.
                UsesInfo tUsesInfo = new UsesInfo
                {
                    AuditState = reversed["AuditState"].ToString(),
                    AuditTime = reversed["AuditTime"].ToString(),
                    AuditUser = reversed["AuditUser"].ToString(),
                    Birthdate = reversed["Birthdate"].ToString(),
                    CreateTime = reversed["CreateTime"].ToString(),
                    CreateUser = reversed["CreateUser"].ToString(),
                    Email = reversed["Email"].ToString(),
                    Gender = reversed["Gender"].ToString(),
                    GradeID = reversed["GradeID"].ToString(),
                    LoginTime = reversed["LoginTime"].ToString(),
                    ModifyTime = reversed["ModifyTime"].ToString(),
                    ModifyUser = reversed["ModifyUser"].ToString(),
                    Online = reversed["Online"].ToString(),
                    Portrait = reversed["Portrait"].ToString(),
                    HeadAddress = reversed["Portrait"].ToString(),
                    Post = reversed["Post"].ToString(),
                    QQ = reversed["QQ"].ToString(),
                    Remark = reversed["Remark"].ToString(),
                    SchoolID = reversed["SchoolID"].ToString(),
                    SchoolName = reversed["SchoolName"].ToString(),
                    SubjectID = reversed["SubjectID"].ToString(),
                    TeacherCode = reversed["TeacherCode"].ToString(),
                    TeacherID = DrawView.GetInstance().m_UserID = reversed["TeacherID"].ToString(),
                    TeacherName = reversed["TeacherName"].ToString(),
                    TelNo = reversed["TelNo"].ToString(),
                    WeChat = reversed["WeChat"].ToString(),
                    WorkState = reversed["WorkState"].ToString()
                };

                // A fixed file name. FileMode.Create overwrites it on every login.
                string Url = CommonVariable.s_TempFilePath + "Portrait.jpg";//保存路径

                // If the download fails, the exception is swallowed and Portrait falls back to the
                // default head image; ReadJson, the stored credentials and LoginUser still run
                // below.
                try
                {
                    // An empty or non-URI Portrait makes Create throw, and the catch below handles
                    // it.
                    WebRequest wReq = WebRequest.Create(tUsesInfo.Portrait);
                    WebResponse wResp = wReq.GetResponse();
                    Stream s = wResp.GetResponseStream();
                    FileStream fs = new FileStream(Url, FileMode.Create, FileAccess.Write);
                    // Copies in 512-byte chunks until Read returns 0. For example, a 1300-byte
                    // image is read as 512, 512 and 276 bytes, and then 0 ends the loop.
                    Byte[] read = new Byte[512];
                    int readLength = 0;
                    while ((readLength = s.Read(read, 0, read.Length)) > 0)
                    {
                        fs.Write(read, 0, readLength);
                    }
                    fs.Close();
                    fs.Dispose();
                    s.Close();
                    s.Dispose();
                    wResp.Close();
                    // Portrait switches to the local file only after the whole copy succeeds.
                    tUsesInfo.Portrait = Url;
                }
                catch (Exception)
                {
                    tUsesInfo.Portrait = user_head;
                }
                // DrawView receives the profile with Portrait set to either the downloaded file or
                // the default head image.
                DrawView.GetInstance().ReadJson(tUsesInfo);


                // This reads the password and id from the login window opened by UserCommand, so
                // LoadSelfInfo needs that window to have been created first; LoginOk is only wired to
                // that window's IsOK event.
                DrawView.GetInstance().m_pwd = login.LoginImportPwd.Password;
                DrawView.GetInstance().m_Id = ((TextBox)login.LoginImportId).Text;
                CourseManager.GetInstance().m_isActivate = false;
                if (DrawView.GetInstance().m_Direct_login)
                {
                    DrawView.GetInstance().m_IsMainForm = true;

                }
                // The flag is cleared after any main-form switch, so the next IsOK is treated as a
                // normal login.
                DrawView.GetInstance().m_Direct_login = false;
                // Refreshes the user button from judge_Login.txt now that the login has finished.
                LoginUser();
            }
            
        }

        /// <summary>
        /// The generic overload does nothing here. All the work goes through the enum overload.
        /// </summary>
        public override void ExcuteCommand<T>(T para)
        {
        }
    }

    /// <summary>
    /// Holds only nested enums: selection kinds, toolbar buttons, layer buttons, line end styles
    /// and resource controls.
    /// </summary>
    public class MenuToolEnum
    {
        /// <summary>
        /// 画笔工具
        /// 多选、线条、几何图形、图片、文档、视频、图表、音频、菜单工具
        /// </summary>
        public enum SelectOptionsEnum
        {
            MultiSelect,
            Strokes,
            Form,
            Image,
            Text,
            Video,
            VoiceFrequency,
            Line,
            Geometry,
            /// <summary>
            /// The members before this run from 0 to 8, so 9 has no name. All is set to 10, which
            /// makes Formulas 11 and Chemistry 12.
            /// </summary>
            All = 10,
            Formulas,
            Chemistry,
        }

        //辅助操作栏
        public enum SelectOptionsBtn
        {
            //辅助栏
            Border,
            /// <summary>
            /// These members take implicit values in order: Border is 0, Color 1 and so on, ending
            /// with Chemistry at 14. Inserting a member shifts every value after it.
            /// </summary>
            Color,
            Cloning,
            Hierarchy,
            Delete,
            Tailor,
            Export,
            //线条辅助栏
            Endpoint,
            //几何图形
            GeometricColor,
            Rotate,
            //PDF辅助栏
            Page,
            //图片辅助栏
            Image,
            //透明度
            Transparency,
            //编辑
            Edit,
            //化学
            Chemistry
        }

        /// <summary>
        /// 层级操作按钮
        /// </summary>
        public enum PopHierarchyBtn
        {
            /// <summary>
            /// MoveUp is 0 through AtBottom at 3, in the order the layer buttons are declared.
            /// </summary>
            MoveUp,
            MoveDown,
            BringFront,
            AtBottom,
        }

        /// <summary>
        /// 端点操作按钮
        /// </summary>
        public enum EndpointSecondaryBtn
        {
            /// <summary>
            /// Six end-point choices, with values 0 to 5.
            /// </summary>
            Line1,
            Line2,
            Line3,
            Line4,
            Line5,
            Line6

        }


        /// <summary>
        /// Clock 0, Screenshot 1, Overspread 2 and whiteBoard 3.
        /// </summary>
        public enum ResourcesUserControl
        {
            /// <summary>
            /// 时钟
            /// </summary>
            Clock,
            /// <summary>
            /// 截屏
            /// </summary>
            Screenshot,
            /// <summary>
            /// 遮盖
            /// </summary>
            Overspread,
            /// <summary>
            /// 白板
            /// </summary>
            whiteBoard
        }
    }
}
