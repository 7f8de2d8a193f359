/*
 * Runs the whiteboard application's startup and keeps its process-wide state, shared through one
 * lazily created instance. Start refuses a second running copy, builds the main window and starts
 * a loopback listener thread. It then either enters teaching directly (start argument "0", "1" or
 * a .ewb path) or shows the login window and resets the temp folders. The listener receives file
 * paths and inserts them, on the UI thread, as video, audio or office media into the current page;
 * archives are extracted first. Usage counters and minute lists feed statistical, which appends a
 * record to DynamicData.json; DataStatistics uploads that file and empties it on success. Further
 * worker threads fetch teacher details and grade, subject and resource lists into files under
 * CommonVariable.s_TempFilePath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows;
using System.IO;
using System.Windows.Media;
using System.Windows.Threading;
using SymeRo.LoginWin;
using SymeRo.SaveOpen;
using SymeRo.TeachingModel;
using SymeRo.DrawViewPage;
using SymeRo.CustomCommand;
using System.Net;
using System.Threading;
using System.Net.Sockets;
using SymeRo.DrawViewMedia;
using System.Windows.Controls;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using DrawView_CommonLib;
using ICSharpCode.SharpZipLib.Zip;
using System.Net.NetworkInformation;
using System.Management;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SymeRo
{
    /// <summary>
    /// Its constructor is private, so every caller, including this class's own static and
    /// worker-thread code, reaches the single instance through GetInstance.
    /// </summary>
    public class DrawView
    {
        /// <summary>
        /// Created on the first GetInstance call and never replaced afterwards.
        /// </summary>
        private static DrawView instance = null;

        /// <summary>
        /// Serializes the first creation so two threads that both see a null instance do not each
        /// build one.
        /// </summary>
        private static object _lock = new object();

        /// <summary>
        /// Kept as object, so Start casts it to string before deleting this folder recursively at
        /// each login-path start.
        /// </summary>
        private static object RootDirectory = CommonVariable.s_TempFilePath + "InitTemp";

        /// <summary>
        /// Start deletes this extraction folder and then recreates it empty, which also removes
        /// every archive that UsbListen extracted during an earlier run.
        /// </summary>
        private static object RootDirectoryTemp = CommonVariable.s_TempFilePath + "TempFolder";

        /// <summary>
        /// Extension of a courseware file.
        /// </summary>
        public static string _FileExtension = ".iwb";

        /// <summary>
        /// A new loading window is assigned for each non-empty message UsbListen receives, and it
        /// is closed once that message has been handled.
        /// </summary>
        private WaitLoading waitLoading;

        /// <summary>
        /// When true, UsbListen hides the transparent pen window and calls ReturnSoft before
        /// inserting received media.
        /// </summary>
        public bool IsReturnWin;

        private XmlDocument doc;

        /// <summary>
        /// Path of imgTime.xml, set by the constructor; the ResouceType worker rebuilds this file
        /// with grade, subject and resource entries.
        /// </summary>
        private string address;

        /// <summary>
        /// Path of imgType.xml, set by the constructor; ResouceType passes it to
        /// IncreaseCurrencyXML.AddXMLFile with the resource-type data.
        /// </summary>
        private string addressType;

        /// <summary>
        /// 强制完成保存
        /// </summary>
        public bool IsCompletionEnforcement;
        public bool IsCompletionSave;

        /// <summary>
        /// 是否已经登录（直接使用不登录）
        /// </summary>
        public bool m_Direct_login;

        /// <summary>
        /// 判断时候保存过iwb文件
        /// </summary>
        public bool m_IsSave;
        /// <summary>
        /// 判断是否是从本地打开的文件的 在关闭的时候会用到
        /// </summary>
        public bool m_IsSaveLocal;
        /// <summary>
        /// 聊报教师号
        /// </summary>
        public string m_Obtain;
        /// <summary>
        /// 本地打开文件的路径 判断是否动态修改
        /// </summary>
        public string m_OpenLocal;
        /// <summary>
        /// 打开课件的名称
        /// </summary>
        public string m_openFileName;

        public string m_openFileNameLoaclAddress;

        /// <summary>
        /// The constructor starts this at "1".
        /// </summary>
        public string m_openFileGroupId;
        /// <summary>
        /// 打开系统课件的路径
        /// </summary>
        public string m_openSystemFileName;
        /// <summary>
        /// 课件名称
        /// </summary>
        public string m_CoursewareName;
        /// <summary>
        /// 课件路径
        /// </summary>
        public string m_CoursewareSize;
        /// <summary>
        /// 判断第一次保存  后台调用
        /// </summary>
        public bool m_New;

        /// <summary>
        /// 是否登录
        /// </summary>
        public bool m_Islogin;

        /// <summary>
        /// 用户信息
        /// </summary>
        public UsesInfo user;

        /// <summary>
        /// 判断时候退出
        /// </summary>
        public bool m_IsExit;
        public bool m_Is_Courseware;
        public bool m_Is_UserInfo;
        //页面背景色
        public Brush m_pageBackground = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FFFFFFFF"));
        //空白页点击下一页
        public bool m_Blank;
        //教学模式进入主页面标识
        public bool m_IsMainForm;
        //老师预设上课时间
        public int m_SetTime;
        // 打开文件的时候是否准备打开
        public bool PreparingOpen;
        //教学模式退出 点击登录按钮
        public string m_pwd;
        public string m_Id;
        public string m_CurClassID;
        //判断是否在登录界面隐藏登录按钮
        public bool m_IsNoLoginBtn;
        //打开文件类型
        public DrawViewPage.EnumPageBackgroundType pageBgType = DrawViewPage.EnumPageBackgroundType.PureColorBg;
        //判断预设课是否已经在准备
        public bool _preparing;
        //预备课数据统计
        List<DataHelper> helper;
        //判断是否正在上传
        public bool _IsUploading;
        /// <summary>
        /// 登录窗口是否激活
        /// </summary>
        public bool IsLoginActivate;

        /// <summary>
        /// 是否打开了课件
        /// </summary>
        public bool IsCourseware;

        /// <summary>
        /// 是否已经登录教学模式
        /// </summary>
        public bool IsTeaching;

        /// <summary>
        /// 是否点击了任务资源按钮
        /// </summary>
        public bool IsShowCloudResource;

        /// <summary>
        /// 是否已经保存本地
        /// </summary>
        public bool IsSaveLocal;

        /// <summary>
        /// 是否云端保存成功
        /// </summary>
        public bool IsSaveCloud;

        /// <summary>
        /// 临时文件夹里面的MD5码
        /// </summary>
        public string SystemMD5;

        /// <summary>
        /// Set to true only after LoginUserInfo has filled user from a successful reply, and to
        /// false when the server rejects the request.
        /// </summary>
        public bool IsUserLogin = false;

        /// <summary>
        /// Set to true when the ResouceType worker reaches its end, whether or not the individual
        /// list requests succeeded.
        /// </summary>
        public bool IsUserType = false;

        /// <summary>
        /// 打开临时ewb文件的时间
        /// </summary>
        public string OpenTime = "";

        /// <summary>
        /// 是否关闭软件
        /// </summary>
        public bool IsCloseWin = false;

        /// <summary>
        /// 是否关闭软件  总开关
        /// </summary>
        public bool IsPrepareClose = false;

        /// <summary>
        /// 是否直接进入教学模式
        /// </summary>
        public bool IsDirectTeaching = false;

        public int shaer = 0;

        /// <summary>
        /// Listening socket created by UsbListen; CancleTcp closes it and sets it back to null.
        /// </summary>
        public Socket server;

        /// <summary>
        /// 收藏课件集合
        /// </summary>
        public List<string> ListAncientCollect = new List<string>();


        /// <summary>
        /// 收藏课件 年级
        /// </summary>
        public string AncientGrade = "";

        /// <summary>
        /// 获取已经打开的文件名
        /// </summary>
        private List<string> m_DateName;

        /// <summary>
        /// Start stores the local start time here as "yyyy-MM-dd HH:mm:ss", and statistical copies
        /// it into each record.
        /// </summary>
        public string m_start = "";

        public string m_endTime = "";

        public string m_Versions = "";

        /// <summary>
        /// Starts as "1" in both the initializer and the constructor.
        /// </summary>
        public string m_DeviceType = "1";

        /// <summary>
        /// LoginUserInfo sets this from TeacherID, and statistical writes it into each record.
        /// </summary>
        public string m_UserID = "";

        /// <summary>
        /// Business code that CloudWin sends with its cloud-classroom requests (empty unless set).
        /// </summary>
        public string m_businessexcode = "";

        /// <summary>
        /// GetIP fills this and the next two fields; they keep their earlier values when the lookup
        /// fails.
        /// </summary>
        public string m_UserIP = "";

        public string m_Province = "";

        public string m_City = "";

        public string m_StartPrepare = "";

        public string m_StartTeaching = "";

        /// <summary>
        /// Each Start/End pair is subtracted by TimeMilliseconds to get whole minutes; Ismark
        /// resets the start values when a session begins.
        /// </summary>
        public DateTime m_StartPrepareLessons = DateTime.Now;

        public DateTime m_StartTeachingLessons = DateTime.Now;

        public DateTime m_EndPrepareLessons = DateTime.Now;

        public DateTime m_EndTeachingLessons = DateTime.Now;

        public string m_StudentsNum = "";

        /// <summary>
        /// Twelve pen counters; statistical writes index i as count_Pen(i+1), so count_Pen[0]
        /// becomes count_Pen1.
        /// </summary>
        public int[] count_Pen = new int[12];

        /// <summary>
        /// Eleven tool counters, mapped the same way to count_Tool1 to count_Tool11.
        /// </summary>
        public int[] count_Tool = new int[11];

        /// <summary>
        /// Minutes per preparation session, appended by TimeMilliseconds(true), summed by
        /// Time(true) and cleared after statistical records them.
        /// </summary>
        public List<int> PrepareLessons = new List<int>();

        /// <summary>
        /// Minutes per teaching session, appended by TimeMilliseconds(false), summed by Time(false)
        /// and cleared the same way.
        /// </summary>
        public List<int> TeachingLessons = new List<int>();

        public int Count_PrepareLessons = 0;

        /// <summary>
        /// Ismark adds one each time it starts a teaching session directly.
        /// </summary>
        public int Count_TeachingLessons = 0;

        /// <summary>
        /// statistical copies this and the following vote counters into each record without
        /// resetting them afterwards.
        /// </summary>
        public int Count_VoteMachine = 0;

        public int count_VoteDM = 0;

        public int count_VoteQD = 0;

        public int count_VoteTP = 0;

        /// <summary>
        /// 获取用户信息失败时的回调
        /// </summary>
        public Action IsactionUserError;

        /// <summary>
        /// The most recent media node that UsbListen inserted; it is overwritten by each inserted
        /// file.
        /// </summary>
        private FrameworkElement element;

        /// <summary>
        /// Shared by the three ReadJson overloads, and each sets it before use; statistical
        /// declares its own local of the same name and does not touch this field.
        /// </summary>
        private string Address;

        /// <summary>
        /// Puts every flag and counter into its starting state; the temp XML paths depend on
        /// CommonVariable.s_TempFilePath already holding its value when the first GetInstance call
        /// runs.
        /// </summary>
        private DrawView()
        {
            IsReturnWin = false;
            // Only the paths are built here; the files themselves are created later by the
            // ResouceType worker if they are missing.
            address = CommonVariable.s_TempFilePath + "imgTime.xml";
            addressType = CommonVariable.s_TempFilePath + "imgType.xml";
            IsCompletionEnforcement = false;
            IsCompletionSave = false;
            m_openFileGroupId = "1";
            m_Is_Courseware = false;
            m_Is_UserInfo = false;
            m_pageBackground = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FFFFFFFF"));
            m_Blank = false;
            m_IsMainForm = false;
            m_SetTime = 0;
            PreparingOpen = false;
            m_IsNoLoginBtn = false;
            pageBgType = DrawViewPage.EnumPageBackgroundType.PureColorBg;
            IsLoginActivate = false;
            IsCourseware = false;
            IsTeaching = false;
            IsShowCloudResource = false;
            IsSaveLocal = false;
            IsSaveCloud = false;
            SystemMD5 = "";
            IsUserLogin = false;
            IsUserType = false;
            OpenTime = "";
            IsCloseWin = false;
            IsPrepareClose = false;
            IsDirectTeaching = false;
            shaer = 0;
            ListAncientCollect = new List<string>();
            m_start = "";
            m_endTime = "";
            m_Versions = "";
            m_DeviceType = "1";
            m_UserID = "";
            m_UserIP = "";
            m_Province = "";
            m_City = "";
            m_StartPrepare = "";
            m_StartTeaching = "";
            m_StartPrepareLessons = DateTime.Now;
            m_StartTeachingLessons = DateTime.Now;
            m_EndPrepareLessons = DateTime.Now;
            m_EndTeachingLessons = DateTime.Now;
            m_StudentsNum = "";
            // Fresh arrays sized to match the count_Pen1..12 and count_Tool1..11 fields that
            // statistical fills.
            count_Pen = new int[12];
            count_Tool = new int[11];
            PrepareLessons = new List<int>();
            TeachingLessons = new List<int>();
            Count_PrepareLessons = 0;
            Count_TeachingLessons = 0;
            Count_VoteMachine = 0;
            count_VoteDM = 0;
            count_VoteQD = 0;
            count_VoteTP = 0;
            element = null;
            m_CurClassID = "";
        }

        /// <summary>
        /// Double-checked creation: after the first call the outer test returns without taking the
        /// lock.
        /// </summary>
        public static DrawView GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    // Rechecked under the lock because another thread may have created the
                    // instance between the outer test and acquiring the lock.
                    if (instance == null)
                        instance = new DrawView();
                }
            }

            return instance;
        }

        /// <summary>
        /// 当前正在操作的软件页面
        /// </summary>
        public MainWindow curMainWindow { get; set; }

        /// <summary>
        /// 配置类
        /// </summary>
        public DrawView_CommonLib.DrawViewConfig drawViewConfig { get; set; }
        /// <summary>
        /// Page editing control created by InitMainWindow; InitDefalutPage hands its gridPageEdit
        /// to PageManager, so it must exist before Init runs.
        /// </summary>
        public CustomControl.Cus_PageEdit pageEdit { get; set; }

        /// <summary>
        /// 启动路径--通过双击ewb文件启动
        /// </summary>
        public string startPath { get; set; }

        /// <summary>
        /// 定义DLL
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage")]

        public static extern int PostMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// 使用Windows API函数查找窗体，返回句柄
        [DllImport("User32.dll ", EntryPoint = "FindWindow")]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        //最小化：61472   最大化：61488
        public const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// Well-known Win32 system-command codes; UsbListen posts SC_MINIMIZE together with
        /// WM_SYSCOMMAND.
        /// </summary>
        public const int SC_MINIMIZE = 0xF020;
        public const int SC_MAXIMIZE = 0xF030;
        /// <summary>
        /// Unsigned copies of the same two codes, for APIs that take uint parameters.
        /// </summary>
        public const uint WM_SYSCOMMAND2 = 0x0112;
        public const uint SC_MAXIMIZE2 = 0xF030;

        /// <summary>
        /// Called by FlushMemory with -1 for both sizes, which asks Windows to trim the process
        /// working set.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        public static extern bool SetProcessWorkingSetSize(IntPtr proc, int min, int max);

        /// <summary>
        /// 初始化主窗口
        /// </summary>
        private void InitMainWindow()
        {
            // The window and the page editor must be created before Init and Ismark run, because
            // both use them.
            curMainWindow = new MainWindow();
            pageEdit = new CustomControl.Cus_PageEdit();
            curMainWindow.gridPage.Children.Add(pageEdit);
            try
            {
                // The listener runs on its own thread because UsbListen blocks in Accept for as
                // long as the loop runs.
                Thread thr = new Thread(new ThreadStart(UsbListen));
                thr.Start();
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, so a failure to start the thread reaches
                // Start.
                throw;
            }
        }

        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="fileToUnZip">要解压的文件</param>
        /// <param name="zipedFolder">解压目标文件夹</param>
        /// <param name="password">解压密码</param>
        /// <returns>解压结果</returns>
        public static bool UnZip(string fileToUnZip, string zipedFolder, string password)
        {
            // Stays true unless an exception is caught, so entries skipped by the folder check
            // below still count as success.
            bool result = true;
            FileStream fs = null;
            ZipInputStream zipStream = null;
            ZipEntry ent = null;

            // A missing archive returns false before any folder is created.
            if (!File.Exists(fileToUnZip))
                return false;
            if (!Directory.Exists(zipedFolder))
                Directory.CreateDirectory(zipedFolder);
            try
            {
                // Normalized with a trailing separator, so a sibling folder whose name only begins
                // with the same text does not pass the prefix test below.
                string baseFolder = Path.GetFullPath(zipedFolder);
                if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    baseFolder += Path.DirectorySeparatorChar;
                zipStream = new ZipInputStream(File.OpenRead(fileToUnZip));
                // An empty or null password leaves the stream unencrypted.
                if (!string.IsNullOrEmpty(password))
                    zipStream.Password = password;
                // GetNextEntry advances past the current entry even when the loop skips it with
                // continue.
                while ((ent = zipStream.GetNextEntry()) != null)
                {
                    if (!string.IsNullOrEmpty(ent.Name))
                    {
                        // Forward slashes from archive names become backslashes, so "a/b.mp4"
                        // under folder F becomes F\a\b.mp4.
                        string fileName = Path.Combine(zipedFolder, ent.Name);
                        fileName = fileName.Replace('/', '\\');
                        // Entries whose resolved path leaves the target folder are skipped, for
                        // example names with "..\" segments or rooted names that Path.Combine
                        // returns unchanged.
                        if (!Path.GetFullPath(fileName).StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        // A '/' in the archive name means the entry sits in, or is, a subfolder.
                        int pos = ent.Name.LastIndexOf('/');
                        //文件夹检测
                        if (pos != -1 || fileName.EndsWith(@"\"))//文件夹
                        {
                            // For "a/b.mp4" the folder F\a\ is created and the file is then
                            // written; for "a/" the result F\a\ equals fileName, so the entry is
                            // treated as a folder only.
                            string tempDir = (pos != -1 ? fileName.Substring(0, fileName.LastIndexOf('\\')) : fileName) + @"\";
                            if (!Directory.Exists(tempDir))
                            {
                                Directory.CreateDirectory(tempDir);
                            }
                            if (tempDir == fileName) //此次循环为文件夹，跳出  
                            {
                                continue;
                            }
                        }
                        // File.Create overwrites an existing file of the same name, so a later
                        // entry with a duplicate name replaces the earlier one.
                        fs = File.Create(fileName);
                        int size = 2048;
                        byte[] data = new byte[size];
                        while (true)
                        {
                            // Copies the entry in 2048-byte chunks; Read returns 0 at the end of
                            // the current entry, which ends the copy.
                            size = zipStream.Read(data, 0, data.Length);
                            if (size > 0)
                                fs.Write(data, 0, size);
                            else
                                break;
                        }
                        // Each entry's file is closed here; finally closes the last stream again
                        // if an exception left it open.
                        fs.Close();
                    }
                }
            }
            catch
            {
                // Any failure, including a wrong password or a corrupt entry, returns false, and
                // files already extracted stay on disk.
                result = false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
                if (zipStream != null)
                {
                    zipStream.Close();
                    zipStream.Dispose();
                }
                if (ent != null)
                {
                    ent = null;
                }
                // Forces collection after each extraction, whether it succeeded or not.
                GC.Collect();
                GC.Collect(1);
            }
            return result;
        }

        /// <summary>
        /// 解压功能(解压压缩文件到指定目录)
        /// </summary>
        /// <param name="fileToUnZip">待解压的文件</param>
        /// <param name="zipedFolder">指定解压目标目录</param>
        /// <returns>解压结果</returns>
        public static bool UnZip(string fileToUnZip, string zipedFolder)
        {
            // Passes null, so no password is set on the stream.
            return UnZip(fileToUnZip, zipedFolder, null);
        }

        /// <summary>
        /// 关闭TCP 监听
        /// </summary>
        public void CancleTcp()
        {
            // Closing the socket and setting it to null lets a second call do nothing.
            if (server != null)
            {
                server.Close();
                server = null;
            }
        }

        /// <summary>
        /// Reads one message from a connected client: the text returned by a single Receive call,
        /// decoded as UTF-8.
        /// </summary>
        public string Receive(Socket socket)
        {
            string msg = null;
            try
            {
                byte[] recByte = new byte[1024];
                // Takes at most 1024 bytes from one read, so a longer path or one that arrives in
                // several pieces is cut to what came first.
                int count = socket.Receive(recByte, recByte.Length, SocketFlags.None);
                Encoding encoding = Encoding.GetEncoding("UTF-8");
                // A peer that closes without sending gives count 0 and an empty string, which
                // UsbListen ignores.
                msg = encoding.GetString(recByte, 0, count);
                return msg;
            }
            catch (Exception)
            {
                // A socket error returns null, which UsbListen also ignores.
                msg = null;
                return null;
            }
        }

        /// <summary>
        /// 加载配置文件
        /// </summary>
        public void LoadConfig()
        {
            // The config file is looked up under the application base folder, not the temp path.
            string configPath = AppDomain.CurrentDomain.BaseDirectory + "configFile/setting.cfg";
            drawViewConfig = new DrawView_CommonLib.DrawViewConfig(configPath);
            //使用配置文件中的语言字典
            drawViewConfig.SetCurLanguage();
            // Replaces the first merged dictionary with the chosen language's strings, so at least
            // one merged dictionary must already exist.
            Application.Current.Resources.MergedDictionaries[0] = new ResourceDictionary()
            {
                Source = new Uri(this.drawViewConfig.curLanguage.headerHref, UriKind.RelativeOrAbsolute)
            };
            // Creates the IwbTempPic folder under the temp path if it does not exist.
            if (!Directory.Exists(CommonVariable.s_TempFilePath + "IwbTempPic"))
            {
                Directory.CreateDirectory(CommonVariable.s_TempFilePath + "IwbTempPic");
            }
            // CommonMethod.GetConfigValue and SetConfigValue keep the settings in this empty file's
            // configuration; the installer puts it there, so a machine without it gets it here.
            if (!File.Exists(CommonVariable.s_TempFilePath + "/xxxUninstaller.exe"))
            {
                File.Create(CommonVariable.s_TempFilePath + "/xxxUninstaller.exe").Dispose();
            }
            // InterfaceCode later reads this id to pick which string dictionary to search.
            CommonVariable.s_languageId = drawViewConfig.curLanguage.languageId;

            // The current culture is set to zh-CN whatever language the config selected.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
        }

        /// <summary>
        /// 初始化默认页面
        /// </summary>
        private void InitDefalutPage()
        {
            //绑定全局PageManager中静态变量GridPageView
            PageManager.GetInstance().gridPageEdit = pageEdit.gridPageEdit;
            //添加第一个页面
            if (CommonMethod.BeConnectUsb() && m_IsNoLoginBtn || IsDirectTeaching)
            {
                // Taken when a USB device is connected and the login button is hidden, or when
                // teaching was entered directly (&& binds tighter than ||); the first page then
                // gets the Page_Bgm_Color background. Otherwise the page is added through the
                // other AddPage overload.
                PageManager.GetInstance().AddPage(EnumPageTemplate.None, new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString(CommonVariable.Page_Bgm_Color)));
            }
            else
                PageManager.GetInstance().AddPage(EnumPageTemplate.None, false, true);

        }

        /// <summary>
        /// 修改JSON值
        /// </summary>
        /// <param name="uses">用户信息</param>
        public void ReadJson(UsesInfo uses)
        {
            // Stores the user information as Data.json in the temp folder, deleting the old file
            // first.
            try
            {
                Address = CommonVariable.s_TempFilePath + "Data.json";
                if (File.Exists(Address))
                {
                    File.Delete(Address);
                }
                JsonSerializer serializer = new JsonSerializer();

                // The object is serialized and read back through JsonSerializer; only a non-null
                // result lets the file be written.
                var jsonData = JsonConvert.SerializeObject(uses);
                TextReader reader1 = new StringReader(jsonData);
                JsonTextReader jsonReder = new JsonTextReader(reader1);
                var parsed = serializer.Deserialize(jsonReder);
                // Passing null serializes to "null", which reads back as null, so nothing is
                // written and, because the old file was already deleted, no Data.json remains.
                if (parsed != null)
                {
                    StringWriter textWriter = new StringWriter();
                    Newtonsoft.Json.JsonTextWriter jsonOut = new JsonTextWriter(textWriter)
                    {
                        Formatting = Newtonsoft.Json.Formatting.Indented,
                        Indentation = 4,
                        IndentChar = ' '
                    };
                    serializer.Serialize(jsonOut, parsed);
                    // The file receives jsonData exactly as SerializeObject produced it.
                    File.WriteAllText(CommonVariable.s_TempFilePath + "Data.json", jsonData);
                }
            }
            catch (Exception)
            {
                DeleteDir(Address);
            }
        }

        /// <summary>
        /// 修改JSON值
        /// </summary>
        /// <param name="list">配置文件</param>
        public void ReadJson(List<LoginWin.SystemCourseware> list)
        {
            // Writes the system courseware list to OnlineClassware.json in the temp folder,
            // creating the file first if it is missing.
            try
            {
                Address = CommonVariable.s_TempFilePath + "OnlineClassware.json";
                if (!File.Exists(Address))
                {
                    File.Create(Address).Dispose();
                }
                JsonSerializer serializer = new JsonSerializer();

                var jsonData = JsonConvert.SerializeObject(list);
                TextReader reader1 = new StringReader(jsonData);
                JsonTextReader jsonReder = new JsonTextReader(reader1);
                var parsed = serializer.Deserialize(jsonReder);
                if (parsed != null)
                {
                    StringWriter textWriter = new StringWriter();
                    Newtonsoft.Json.JsonTextWriter jsonOut = new JsonTextWriter(textWriter)
                    {
                        Formatting = Newtonsoft.Json.Formatting.Indented,
                        Indentation = 4,
                        IndentChar = ' '
                    };
                    serializer.Serialize(jsonOut, parsed);
                    // WriteAllText replaces the whole file content, so the list passed in fully
                    // replaces any earlier list.
                    File.WriteAllText(CommonVariable.s_TempFilePath + "OnlineClassware.json", jsonData);
                }
            }
            catch (Exception)
            {
                DeleteDir(Address);
            }
        }

        /// <summary>
        /// 修改JSON值
        /// </summary>
        /// <param name="list">配置文件</param>
        public void ReadJson(List<string> list)
        {
            // Writes the list of strings to CurClassID.json with the same serialize, read-back and
            // write steps as the other overloads.
            try
            {
                Address = CommonVariable.s_TempFilePath + "CurClassID.json";
                if (!File.Exists(Address))
                {
                    File.Create(Address).Dispose();
                }
                JsonSerializer serializer = new JsonSerializer();

                var jsonData = JsonConvert.SerializeObject(list);
                TextReader reader1 = new StringReader(jsonData);
                JsonTextReader jsonReder = new JsonTextReader(reader1);
                var parsed = serializer.Deserialize(jsonReder);
                if (parsed != null)
                {
                    StringWriter textWriter = new StringWriter();
                    Newtonsoft.Json.JsonTextWriter jsonOut = new JsonTextWriter(textWriter)
                    {
                        Formatting = Newtonsoft.Json.Formatting.Indented,
                        Indentation = 4,
                        IndentChar = ' '
                    };
                    serializer.Serialize(jsonOut, parsed);
                    File.WriteAllText(CommonVariable.s_TempFilePath + "CurClassID.json", jsonData);
                }
            }
            catch (Exception)
            {
                DeleteDir(Address);
            }
        }

        /// <summary>
        /// 初始化白板
        /// </summary>
        public void Start()
        {
            //获取程序已运行的实例
            Process myProcess = GetExistProcess();
            // A second launch ends here with exit code 0 before any window exists, so its start
            // argument is not handed to the running copy.
            if (myProcess != null)
            {
                Environment.Exit(0);
            }
            CommonMethod.GetScreenSize();
            // Must precede the startPath handling, because IsDirectlogin and Ismark use the window
            // and page editor created here.
            InitMainWindow();
            if (!string.IsNullOrEmpty(startPath))
            {
                // "0" and "1" enter teaching mode at once and return, which skips the login
                // window, the temp folder reset, the loading of saved collections and the
                // statistics upload.
                if (startPath == "0" || startPath == "1")
                {
                    this.IsDirectTeaching = true;
                    IsDirectlogin(true);
                    Ismark(true);
                    m_IsMainForm = true;
                    // Only "1" also calls AddPri on the full-screen window.
                    if (startPath == "1")
                        FullScreenManager.GetInstance().m_fullSreenWin.AddPri();
                    return;
                }
                string ewbExtensionName = System.IO.Path.GetExtension(startPath);
                // The comparison is case-sensitive, so a ".EWB" path is not opened here and falls
                // through to the login window.
                if (ewbExtensionName == ".ewb")
                {
                    IsDirectlogin(true);
                    Ismark(true);
                    OpenIwbFile openIwbFile = new OpenIwbFile();
                    // The file is opened after Init has added the default page and Ismark has
                    // shown the main window.
                    openIwbFile.OpenFile(startPath, 1, "");
                    m_IsMainForm = true;
                    return;
                }
            }

            // Show does not block, so the temp folder reset below runs while the login window is
            // open.
            Login();
            // Stamped after the login window is shown, as local time.
            DrawView.GetInstance().m_start = DateTime.Now.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");

            if (Directory.Exists((string)RootDirectory))
            {
                Directory.Delete((string)RootDirectory, true);
            }
            if (Directory.Exists((string)RootDirectoryTemp))
            {
                Directory.Delete((string)RootDirectoryTemp, true);
            }
            // InitTemp was deleted just above, so this always recreates it empty.
            if (!Directory.Exists(CommonVariable.s_TempFilePath + "InitTemp"))
            {
                Directory.CreateDirectory(CommonVariable.s_TempFilePath + "InitTemp");
            }

            // Cleared through DeleteDir, which also deletes the folder itself because delDir is
            // false.
            if (Directory.Exists(CommonVariable.s_TempFilePath + "TempAdvancePreparation"))
            {
                GetInstance().DeleteDir(CommonVariable.s_TempFilePath + "TempAdvancePreparation");
            }
            if (!Directory.Exists(CommonVariable.s_TempFilePath + "TempFolder"))
            {
                Directory.CreateDirectory(CommonVariable.s_TempFilePath + "TempFolder");
            }

            // Each non-empty line of AncientCollect.txt becomes one entry; empty lines are skipped
            // and repeated lines are kept as duplicates.
            if (File.Exists(CommonVariable.s_TempFilePath + "AncientCollect.txt"))
            {
                using (StreamReader stream = new StreamReader(CommonVariable.s_TempFilePath + "AncientCollect.txt"))
                {
                    string Texts;
                    while ((Texts = stream.ReadLine()) != null)
                    {
                        if (string.IsNullOrEmpty(Texts))
                        {
                            continue;
                        }
                        else
                        {
                            GetInstance().ListAncientCollect.Add(Texts);
                        }
                    }
                }
            }

            // Uploads any statistics left over from earlier runs on a separate thread, so Start
            // does not wait for the network.
            Thread thr = new Thread(new ThreadStart(statisticalF));
            thr.Start();
        }

        /// <summary>
        /// 登录软件
        /// </summary>
        public void Login()
        {
            // The login window reports back through two events: Directlogin runs IsDirectlogin
            // (page set-up) and IsRemark runs Ismark (main window and session start).
            DrawViewLogin drawViewLogin = new DrawViewLogin();
            drawViewLogin.Directlogin += new System.Action<bool>(IsDirectlogin);
            drawViewLogin.IsRemark += new System.Action<bool>(Ismark);
            drawViewLogin.Show();
        }

        /// <summary>
        /// 统计
        /// </summary>
        public void statistical()
        {
            // Starts from an empty list, which is used when the file is missing or empty.
            helper = new List<DataHelper>();
            //读取文件
            string text = "";
            string Address = CommonVariable.s_TempFilePath + "DynamicData.json";
            if (File.Exists(Address))
            {
                text = File.ReadAllText(Address);
                if (!string.IsNullOrEmpty(text))
                {
                    // File content "null" deserializes to null, and the check below then returns
                    // without adding a record.
                    helper = JsonConvert.DeserializeObject<List<DataHelper>>(text);
                }
            }
            else
            {
                // A missing file is created empty, and this run's record becomes the first entry
                // of a new list.
                if (!File.Exists(Address))
                {
                    File.Create(Address).Dispose();
                }
            }

            if (helper == null)
                return;
            //添加数据
            DataHelper data = new DataHelper();
            data.City = this.m_City;
            // Each array slot is stored as a string under the field whose number is the index plus
            // one.
            data.count_Pen1 = this.count_Pen[0].ToString();
            data.count_Pen10 = this.count_Pen[9].ToString();
            data.count_Pen11 = this.count_Pen[10].ToString();
            data.count_Pen12 = this.count_Pen[11].ToString();
            data.count_Pen2 = this.count_Pen[1].ToString();
            data.count_Pen3 = this.count_Pen[2].ToString();
            data.count_Pen4 = this.count_Pen[3].ToString();
            data.count_Pen5 = this.count_Pen[4].ToString();
            data.count_Pen6 = this.count_Pen[5].ToString();
            data.count_Pen7 = this.count_Pen[6].ToString();
            data.count_Pen8 = this.count_Pen[7].ToString();
            data.count_Pen9 = this.count_Pen[8].ToString();
            data.Count_PrepareLessons = Count_PrepareLessons.ToString();
            data.Count_TeachingLessons = Count_TeachingLessons.ToString();
            data.count_Tool1 = this.count_Tool[0].ToString();
            data.count_Tool10 = this.count_Tool[9].ToString();
            data.count_Tool11 = this.count_Tool[10].ToString();
            data.count_Tool2 = this.count_Tool[1].ToString();
            data.count_Tool3 = this.count_Tool[2].ToString();
            data.count_Tool4 = this.count_Tool[3].ToString();
            data.count_Tool5 = this.count_Tool[4].ToString();
            data.count_Tool6 = this.count_Tool[5].ToString();
            data.count_Tool7 = this.count_Tool[6].ToString();
            data.count_Tool8 = this.count_Tool[7].ToString();
            data.count_Tool9 = this.count_Tool[8].ToString();
            data.count_VoteDM = count_VoteDM.ToString();
            data.Count_VoteMachine = Count_VoteMachine.ToString();
            data.count_VoteQD = count_VoteQD.ToString();
            data.count_VoteTP = count_VoteTP.ToString();
            data.endTime = m_endTime;
            data.mac = CommonVariable.s_MacID;
            // Total minutes summed from the session lists: for prepare sessions of 5 and 12
            // minutes, PreparingTime is "17".
            data.PreparingTime = Time(true).ToString();
            data.TeachingTime = Time(false).ToString();
            data.Province = this.m_Province;
            data.start = this.m_start;
            data.StartPrepareLessons = m_StartPrepareLessons.ToString("yyyy-MM-dd HH:mm:ss");
            data.StartTeachingLessons = m_StartTeachingLessons.ToString("yyyy-MM-dd HH:mm:ss");
            data.StudentsNum = this.m_StudentsNum;
            data.UserID = this.m_UserID;
            data.UserIP = this.m_UserIP;
            // The new record is appended to the records still waiting for upload, so the file
            // grows until DataStatistics succeeds and empties it.
            helper.Add(data);

            #region 写入文件

            JsonSerializer serializer = new JsonSerializer();

            var jsonData = JsonConvert.SerializeObject(helper);
            TextReader reader1 = new StringReader(jsonData);
            JsonTextReader jsonReder = new JsonTextReader(reader1);
            var parsed = serializer.Deserialize(jsonReder);
            if (parsed != null)
            {
                StringWriter textWriter = new StringWriter();
                Newtonsoft.Json.JsonTextWriter jsonOut = new JsonTextWriter(textWriter)
                {
                    Formatting = Newtonsoft.Json.Formatting.Indented,
                    Indentation = 4,
                    IndentChar = ' '
                };
                serializer.Serialize(jsonOut, parsed);
                // Rewrites the whole file with every pending record.
                File.WriteAllText(CommonVariable.s_TempFilePath + "DynamicData.json", jsonData);
            }
            #endregion
            // Only the minute lists are cleared; the counters and vote totals keep their values.
            PrepareLessons.Clear();
            TeachingLessons.Clear();

        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="file"></param>
        public void DeleteDir(string file, bool delDir = false)
        {
            // Deletes a folder tree: files are removed directly and subfolders through recursion.
            // With delDir true the top folder is kept but emptied, while subfolders are always
            // deleted because the recursive call uses the default.
            try
            {
                //去除文件夹和子文件的只读属性
                //去除文件夹的只读属性
                DirectoryInfo fileInfo = new DirectoryInfo(file);
                // For a path that does not exist this setter throws, so the catch below turns a
                // missing folder into a no-op that only prints the message.
                fileInfo.Attributes = FileAttributes.Normal & FileAttributes.Directory;
                //去除文件的只读属性
                System.IO.File.SetAttributes(file, System.IO.FileAttributes.Normal);
                //判断文件夹是否还存在
                if (Directory.Exists(file))
                {
                    // Entries are removed one at a time; if one fails, the catch ends the whole
                    // call and later entries stay.
                    foreach (string f in Directory.GetFileSystemEntries(file))
                    {
                        if (File.Exists(f))
                        {
                            //如果有子文件删除文件
                            File.Delete(f);
                            Console.WriteLine(f);
                        }
                        else
                        {
                            //循环递归删除子文件夹
                            DeleteDir(f);
                        }
                    }
                    //删除空文件夹
                    if (!delDir)
                        Directory.Delete(file);
                }
            }
            catch (Exception ex) // 异常处理
            {
                // Errors go only to the console; callers get no signal of failure.
                Console.WriteLine(ex.Message.ToString());// 异常信息
            }
        }

        /// <summary>
        /// 获取ip
        /// </summary>
        public void GetIP()
        {
            try
            {
                // Fetches the public IP location lookup and stores the IP, province and city.
                using (var client = new WebClient())
                {
                    try
                    {
                        client.Credentials = CredentialCache.DefaultCredentials;

                        // Blocks the calling thread until the download finishes or fails.
                        Byte[] pageData = client.DownloadData("http://apis.juhe.cn/iplookup/ip2addr?ip=&dtype=xml&key=YOUR_JUHE_API_KEY");
                        string pageHtml = Encoding.UTF8.GetString(pageData); //如果获取网站不是utf-8编码 则这里需要修改 
                        // Only the text from the first '{' to the first '}' is parsed, so the
                        // wanted values must sit in one flat object; with no '{' Substring throws
                        // and the inner catch leaves the fields unchanged.
                        int begini = pageHtml.IndexOf('{');
                        int endi = pageHtml.IndexOf('}');
                        pageHtml = pageHtml.Substring(begini, endi - begini + 1);
                        var userInfo = Newtonsoft.Json.Linq.JObject.Parse(pageHtml);

                        // Splits the location text at a fixed character: the part before it, with
                        // the character added back, becomes the province, and the part after it
                        // becomes the city.
                        var ip = userInfo["ipinfo"].ToString().Split('省');

                        this.m_UserIP = userInfo["searchip"].ToString() == null ? "" : userInfo["searchip"].ToString();
                        this.m_Province = ip[0] + "省";
                        // With no split character ip has one element, so this line throws after
                        // the IP and province were already updated, and the city keeps its old
                        // value.
                        this.m_City = ip[1];
                        client.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// 获取电脑硬件信息
        /// </summary>
        /// <returns></returns>
        private string GetOSNameInfo()
        {
            // Reads the operating system caption and returns its second and third space-separated
            // words: a caption "A B C D" gives "B C".
            try
            {
                //OSName   操作系统名称
                ManagementClass s = new ManagementClass("Win32_OperatingSystem");

                foreach (ManagementObject strItem in s.GetInstances())
                {
                    PropertyDataCollection items = strItem.Properties;
                    foreach (var item in items)
                    {
                        if (item.Name == "Caption")
                        {
                            var name = item.Value.ToString().Split(' ');
                            // A caption with fewer than three words throws here, and the catch
                            // returns "".
                            return string.Format("{0} {1}", name[1], name[2]);
                        }
                    }
                }
                // Reached when no Caption property was found.
                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 获取cpuId
        /// </summary>
        /// <returns></returns>
        private static string GetCpuID()
        {
            try
            {
                // Stays "" when there are no processors, and Trim then returns "".
                string cpuInfo = "";
                ManagementClass mc = new ManagementClass("Win32_Processor");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    // Only the first processor is read; a null ProcessorId throws, which leads to
                    // the fallback below.
                    cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                    break;
                }
                moc = null;
                mc = null;
                return cpuInfo.Trim();
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog("获取CPU序列号失败：" + ex.ToString());
                // On failure a fixed string is returned in place of a real id, after logging the
                // error.
                return "BFEBFBFF0006E6A3";
            }
        }

        /// <summary>
        /// Mac地址
        /// </summary>
        /// <returns></returns>
        public static string GetMacByNetworkInterface()
        {
            try
            {

                // Returns the address of whichever interface is listed first, hex bytes joined by
                // hyphens; an interface with no physical address gives "".
                NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface ni in interfaces)
                {
                    return BitConverter.ToString(ni.GetPhysicalAddress().GetAddressBytes());
                }
            }
            catch (Exception)
            {
            }
            // A fixed fallback string, returned when there are no interfaces or when listing them
            // fails.
            return "60-84-CA-59-08-ED";
        }

        /// <summary>
        /// 统计
        /// </summary>
        private void DataStatistics()
        {
            //读取文件
            string text = "";
            // Nothing is uploaded when the file is missing or empty; an empty file is the state
            // left after an earlier successful upload.
            if (!File.Exists(CommonVariable.s_TempFilePath + "DynamicData.json")) return;
            text = File.ReadAllText(CommonVariable.s_TempFilePath + "DynamicData.json");
            if (string.IsNullOrEmpty(text)) return;
            var NetworkConnectionFailed = System.Windows.Application.Current.FindResource("NetworkConnectionFailed").ToString();

            // Sends the whole file content, every pending record, in one request.
            JsonData jsonResp = CommonHttpWebRequest.InvokWetPost(EnumApiMethod.TeachingDrawViewData, EnumApiType.TeachingDrawViewData, text);
            if (jsonResp == null)
            {
                // This runs on a worker thread, so the message is marshalled to the UI thread;
                // Invoke waits until it has been shown.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                }));
                return;
            }
            var isSucceed = jsonResp.IsSucceed;
            // Only a successful reply empties the file; on failure the records stay and are sent
            // again with the next start's upload.
            if (isSucceed)
            {
                //清空文件
                if (File.Exists(CommonVariable.s_TempFilePath + "DynamicData.json"))
                    File.WriteAllText(CommonVariable.s_TempFilePath + "DynamicData.json", "");
            }
            else
            {
                // Writes the server's message and status code to the log.
                DrawViewLog.WriteLog(jsonResp.Message + "     StatusCode:" + jsonResp.StatusCode);
            }

        }

        /// <summary>
        /// 显示时长和上课时长
        /// </summary>
        /// <param name="IsTime">True为写入文件 False为上课统计</param>
        public void TimeMilliseconds(bool IsTime)
        {
            // true measures the prepare session and false the teaching session, each from its
            // Start/End pair.
            if (IsTime)
            {
                string TimeMilliseconds = (m_EndPrepareLessons - m_StartPrepareLessons).TotalMilliseconds.ToString();
                // Truncates to whole milliseconds; Convert.ToInt32 throws OverflowException for a
                // span over int.MaxValue ms, about 24.8 days.
                long t1 = Convert.ToInt32(Math.Truncate(Convert.ToDouble(TimeMilliseconds)));
                // Integer division drops partial minutes: 125,400 ms gives 2; a negative span of
                // -90,000 ms gives -1.
                long minutes = t1 / (1000 * 60);
                PrepareLessons.Add(Convert.ToInt32(minutes));
            }
            else
            {
                string TimeMilliseconds = (m_EndTeachingLessons - m_StartTeachingLessons).TotalMilliseconds.ToString();
                long t1 = Convert.ToInt32(Math.Truncate(Convert.ToDouble(TimeMilliseconds)));
                long minutes = t1 / (1000 * 60);
                TeachingLessons.Add(Convert.ToInt32(minutes));
            }
        }

        /// <summary>
        /// 预备课上课
        /// </summary>
        /// <param name="IsTime"></param>
        /// <returns></returns>
        private string Time(bool IsTime)
        {
            // Sums the chosen list in int and returns the total as a string; an empty list gives
            // "0".
            int times = 0;
            if (IsTime)
            {
                for (int i = 0; i < PrepareLessons.Count; i++)
                {
                    times += PrepareLessons[i];
                }
                return times.ToString();
            }
            else
            {
                for (int i = 0; i < TeachingLessons.Count; i++)
                {
                    times += TeachingLessons[i];
                }
                return times.ToString();
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Adds the default page and then refreshes the page thumbnails, so the thumbnail list
            // includes that page.
            InitDefalutPage();
            PageManager.GetInstance().UpdatePageThumb();
        }

        /// <summary>
        /// 获取已经打开的程序实例
        /// </summary>
        /// <returns></returns>
        public static Process GetExistProcess()
        {
            // Looks for another process with the same name and a different Id; Start ends the new
            // process when one is found.
            Process currentProcess = Process.GetCurrentProcess();
            foreach (Process process in Process.GetProcessesByName(currentProcess.ProcessName))
            {
                //根据进程ID排除当前进程和检查进程文件的完整路径是否一致
                if (process.Id != currentProcess.Id &&
                    Assembly.GetExecutingAssembly().Location == currentProcess.MainModule.FileName)
                {
                    // The first match is returned; the caller needs only to know whether any
                    // exists.
                    return process;
                }
            }
            return null;
        }

        /// <summary>
        /// Handler for the login window's IsRemark event and called directly by Start; false does
        /// nothing.
        /// </summary>
        private void Ismark(bool IsOk)
        {
            //是否显示登录窗口
            if (IsOk)
            {
                curMainWindow.Show();
                // The same condition InitDefalutPage uses: teaching starts at once with the
                // pressure pen selected, and the teaching start time and count are recorded.
                if (CommonMethod.BeConnectUsb() && m_IsNoLoginBtn || IsDirectTeaching)
                {
                    ExcuteCommonCommand.GetInstance(null).ExcuteCommand(EnumCommonCmdType.StartCourserCommand.ToString());
                    TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PressurePen);
                    TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.PressurePen);
                    m_StartTeachingLessons = System.DateTime.Now;
                    GetInstance().Count_TeachingLessons += 1;
                }
                // The prepare start time is reset on every call with true, including calls that
                // also start teaching.
                m_StartPrepareLessons = System.DateTime.Now;
            }
        }

        #region  获取用户信息

        /// <summary>
        /// 获取用户信息
        /// </summary>
        public void ObtainUserInfo()
        {
            // Fetches teacher details only when the machine is online and m_Islogin is set;
            // otherwise user is left as it is.
            if (NetCore.IsConnectedInternet())
            {
                if (GetInstance().m_Islogin)
                {
                    // LoginUserInfo blocks on its request, so it runs on its own thread.
                    Thread thr = new Thread(LoginUserInfo);
                    thr.Start();
                }
            }
        }

        /// <summary>
        /// 获取教材版本判断
        /// </summary>
        public void ResouceType()
        {
            // Resolved before the worker starts, so the worker needs no resource lookup for the
            // network-failure message.
            string NetworkConnectionFailed = System.Windows.Application.Current.FindResource("NetworkConnectionFailed").ToString();
            //判断网络
            if (NetCore.IsConnectedInternet())
            {
                if (GetInstance().m_Islogin)
                {
                    // Builds imgTime.xml from three server lists (grades, subjects, resource
                    // types) and then imgType.xml, all on this worker thread.
                    Thread thr = new Thread(() =>
                    {
                        //是否存在这个文件  不存在则创建文件
                        if (!File.Exists(address))
                        {
                            File.Create(address).Dispose();
                        }
                        // A new document is built each time and saved over the old file only if
                        // every request got a reply.
                        XmlDocument doc = new XmlDocument();
                        XmlDeclaration time = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                        doc.AppendChild(time);
                        XmlElement timeLog = doc.CreateElement("infos");
                        doc.AppendChild(timeLog);

                        JsonData jsonData = new JsonData();
                        string[] arrary = new string[]
                        {
                        };

                        // The three list requests run one after another; a null reply (no
                        // response) at any of them shows the network message and ends the worker
                        // before saving, so earlier lists are lost and IsUserType stays unchanged.
                        jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.統計webindex, EnumApiType.統計webindex, arrary);

                        if (jsonData == null)
                        { 
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            MessageBoxEx.TimeShow(NetworkConnectionFailed);
                        }));
                            return;
                        }
                        if (jsonData.IsSucceed)
                        {
                            // data must hold a JSON array; anything else makes this cast throw on
                            // the worker thread.
                            JArray jAry = (JArray)JsonConvert.DeserializeObject(jsonData.data);
                            //年级菜单
                            int cgId = 0;
                            foreach (var item in jAry)
                            {
                                // Ids count from 1 within each group, so two grades get Crs1 and
                                // Crs2, and the subjects start again at sbj1.
                                cgId = cgId + 1;
                                XmlElement childLog = doc.CreateElement("KeyValueOfstringstring");
                                XmlElement key = doc.CreateElement("key");
                                key.InnerText = "NgridCrs";
                                childLog.AppendChild(key);
                                XmlElement timeElement = doc.CreateElement("time");
                                timeElement.InnerText = item["GradeID"].ToString();
                                childLog.AppendChild(timeElement);
                                XmlElement ifmerPNElement = doc.CreateElement("IfmerPN");
                                ifmerPNElement.InnerText = item["Remark"].ToString();
                                childLog.AppendChild(ifmerPNElement);
                                XmlElement idElement = doc.CreateElement("id");
                                // Each grade entry holds the key "NgridCrs", time set to GradeID,
                                // IfmerPN set to Remark, and this generated id.
                                idElement.InnerText = "Crs" + cgId.ToString();
                                childLog.AppendChild(idElement);
                                timeLog.AppendChild(childLog);
                            }
                        }
                        else
                        {
                            string Online_Grade_error = System.Windows.Application.Current.FindResource("Online_Grade_error").ToString();
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                MessageBoxEx.TimeShow(Online_Grade_error);
                            }));
                        }

                        JsonData jsonSubject = new JsonData();
                        string[] arraySubject = new string[]
                        {
                        };

                        jsonSubject = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.BookIndex, EnumApiType.BookIndex, arraySubject);

                        // A reply that arrives but reports failure only shows a message; that
                        // group is left out and the worker goes on.
                        int cnt_s = 0;
                        if (jsonSubject == null)
                        { 
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            MessageBoxEx.TimeShow(NetworkConnectionFailed);
                        }));
                        return;
                        }
                        if (jsonSubject.IsSucceed)
                        {
                            // Subject entries use SubjectID for time and the prefix "sbj" for
                            // their id.
                            JArray jAryS = (JArray)JsonConvert.DeserializeObject(jsonSubject.data);
                            //学科菜单
                            foreach (var item in jAryS)
                            {
                                cnt_s = cnt_s + 1;
                                XmlElement childLog = doc.CreateElement("subject");
                                XmlElement key = doc.CreateElement("key");
                                key.InnerText = "subject";
                                childLog.AppendChild(key);
                                XmlElement timeElement = doc.CreateElement("time");
                                timeElement.InnerText = item["SubjectID"].ToString();
                                childLog.AppendChild(timeElement);
                                XmlElement ifmerPNElement = doc.CreateElement("IfmerPN");
                                ifmerPNElement.InnerText = item["Remark"].ToString();
                                childLog.AppendChild(ifmerPNElement);
                                XmlElement idElement = doc.CreateElement("id");
                                idElement.InnerText = "sbj" + cnt_s.ToString();
                                childLog.AppendChild(idElement);
                                timeLog.AppendChild(childLog);
                            }
                        }
                        else
                        {
                            string Online_Subject_error = System.Windows.Application.Current.FindResource("Online_Subject_error").ToString();
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                MessageBoxEx.TimeShow(Online_Subject_error);
                            }));
                        }

                        JsonData jsonressource = new JsonData();
                        string[] arrayressource = new string[]
                        {
                        };

                        jsonressource = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.ResourceType, EnumApiType.ResourceType, arrayressource);

                        // Resource entries use RtypeID for time and the item's "id" value for
                        // IfmerPN, with the prefix "rws".
                        int resourceNumber = 0;
                        if (jsonressource == null)
                        { 
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            MessageBoxEx.TimeShow(NetworkConnectionFailed);
                        }));
                        return;
                        }
                        if (jsonressource.IsSucceed)
                        {
                            JArray jArysy = (JArray)JsonConvert.DeserializeObject(jsonressource.data);
                            //资源类型
                            foreach (var item in jArysy)
                            {
                                resourceNumber = resourceNumber + 1;
                                XmlElement childLog = doc.CreateElement("resources");
                                XmlElement key = doc.CreateElement("key");
                                key.InnerText = "resources";
                                childLog.AppendChild(key);
                                XmlElement timeElement = doc.CreateElement("time");
                                timeElement.InnerText = item["RtypeID"].ToString();
                                childLog.AppendChild(timeElement);
                                XmlElement ifmerPNElement = doc.CreateElement("IfmerPN");
                                ifmerPNElement.InnerText = item["id"].ToString();
                                childLog.AppendChild(ifmerPNElement);
                                XmlElement idElement = doc.CreateElement("id");
                                idElement.InnerText = "rws" + resourceNumber.ToString();
                                childLog.AppendChild(idElement);
                                timeLog.AppendChild(childLog);
                            }
                        }
                        else
                        {
                            string PressError = System.Windows.Application.Current.FindResource("PressError").ToString();
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                MessageBoxEx.TimeShow(PressError);
                            }));
                        }

                        // Overwrites imgTime.xml with whatever groups succeeded.
                        doc.Save(address);

                        //判断是否存在这个文件  不存在则创建文件
                        if (!File.Exists(addressType))
                        {
                            File.Create(addressType).Dispose();
                        }
                        JsonData resourceJd = new JsonData();
                        // The resource-type data is handed to IncreaseCurrencyXML.AddXMLFile,
                        // which works on imgType.xml.
                        resourceJd = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.資源類型, EnumApiType.ResourceType, null);
                        if (resourceJd == null)
                        {
                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                MessageBoxEx.TimeShow(NetworkConnectionFailed);
                            }));
                            return;
                        }
                        var IsSucceed = resourceJd.IsSucceed;
                        if (!IsSucceed)
                        {
                            string OnlineTypeError = System.Windows.Application.Current.FindResource("OnlineTypeError").ToString();
                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                MessageBoxEx.TimeShow(OnlineTypeError);
                            }));
                        }
                        else
                        {
                            IncreaseCurrencyXML.AddXMLFile(resourceJd.data, "systemFileType.xml", "systemType", addressType);
                        }
                        // Reached after a reply to the last request, even when it reported
                        // failure.
                        IsUserType = true;
                    }
                    );
                    thr.Start();
                }
            }
        }

        #endregion

        #region  登录步骤

        /// <summary>
        /// 是否直接登录
        /// </summary>
        /// <param name="Islogin"></param>
        private void IsDirectlogin(bool Islogin)
        {
            //直接使用不登录
            m_Direct_login = Islogin;
            //初始化
            Init();
        }
        #endregion

        #region  获取接口方法
        /// <summary>
        /// 获取接口方法
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        public Dictionary<string, string> InterfaceCode(DrawView_CommonLib.EnumApiMethod method)
        {
            // Maps each suffix of a string key belonging to the given API method to the full key.
            // A key "BookIndex_path" for method BookIndex gives dic["path"] = "BookIndex_path".
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // Language "0" searches one string dictionary file and every other language searches
            // the other.
            if (CommonVariable.s_languageId == "0")
            {
                foreach (ResourceDictionary dic2 in System.Windows.Application.Current.Resources.MergedDictionaries)
                {
                    // Only the first merged dictionary whose source matches is searched; the
                    // method returns right after it.
                    if (dic2.Source.AbsoluteUri.Contains("ResourceDictionary_AncientStringZH_CN.xaml"))
                    {
                        foreach (var item in dic2.Keys)
                        {
                            if (item.ToString().Contains(method.ToString()))
                            {
                                // A key of the form method_suffix is required: "BookIndexX_a"
                                // contains the name but fails the equality test, a key equal to
                                // the method with no '_' throws on keyParts[1], and two keys with
                                // the same suffix make Add throw.
                                var keyParts = item.ToString().Split('_');
                                if (keyParts[0].ToString() == method.ToString())
                                    dic.Add(keyParts[1], item.ToString());
                            }
                        }
                        return dic;
                    }
                }
            }
            else
            {
                foreach (ResourceDictionary dic2 in System.Windows.Application.Current.Resources.MergedDictionaries)
                {
                    if (dic2.Source.AbsoluteUri.Contains("ResourceDictionary1StringZH_CN.xaml"))
                    {
                        foreach (var item in dic2.Keys)
                        {
                            if (item.ToString().Contains(method.ToString()))
                            {
                                var keyParts = item.ToString().Split('_');
                                if (keyParts[0].ToString() == method.ToString())
                                    dic.Add(keyParts[1], item.ToString());
                            }
                        }
                        return dic;
                    }
                }
            }
            // An empty dictionary is returned when no merged dictionary matched.
            return dic;
        }
        #endregion


        #region  释放内存


        /// <summary>
        /// Runs a full collection and waits for finalizers before trimming, so freed objects are
        /// gone when the working set shrinks.
        /// </summary>
        public void FlushMemory()//定义方法
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // The working set is trimmed only on Windows NT platforms.
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
        }
        #endregion



        /// <summary>
        /// 递归删除
        /// </summary>
        /// <param name="file"></param>
        public void ChildDeleteDir( string file,string del)
        {
            // Deletes every subfolder of file except the one named by the second-to-last backslash
            // segment of del; files directly inside file are left alone.
            try
            {
                // For del = "C:\T\keep\x.ewb" the kept name is "keep"; a del without any backslash
                // makes the index -1, which throws and is caught, so nothing is deleted.
                var vs = del.Split('\\');
                //去除文件夹和子文件的只读属性
                //去除文件夹的只读属性
                DirectoryInfo fileInfo = new DirectoryInfo(file);
                fileInfo.Attributes = FileAttributes.Normal & FileAttributes.Directory;
                //去除文件的只读属性
                System.IO.File.SetAttributes(file, System.IO.FileAttributes.Normal);
                //判断文件夹是否还存在
                if (Directory.Exists(file))
                {
                    foreach (string f in Directory.GetFileSystemEntries(file))
                    {
                        var cv = f.Split('\\');
                        // Only the last path segment is compared, so a subfolder is kept when its
                        // name matches exactly.
                        if (cv[cv.Length - 1] == vs[vs.Length - 2])
                        {
                            continue;
                        }

                        // Each other subfolder is removed whole, itself included, through
                        // DeleteDir.
                        if (Directory.Exists(f))
                        {
                            DeleteDir(f);
                        }
                    }
                }
            }
            catch (Exception ex) // 异常处理
            {
                Console.WriteLine(ex.Message.ToString());// 异常信息
            }
        }

        /// <summary>
        /// Thread entry used by Start; uploads only when the machine is online.
        /// </summary>
        private void statisticalF()
        {
            if (NetCore.IsConnectedInternet())
                DataStatistics();
        }

        /// <summary>
        /// Fetches the teacher record and copies its fields into a new user object, setting
        /// IsUserLogin to match the outcome.
        /// </summary>
        private void LoginUserInfo()
        {
            if (!Directory.Exists(CommonVariable.s_TempFilePath + "InitTemp"))
            {
                Directory.CreateDirectory(CommonVariable.s_TempFilePath + "InitTemp");
            }
            var NetworkConnectionFailed = System.Windows.Application.Current.FindResource("NetworkConnectionFailed").ToString();
            JsonData jsonss = new JsonData();
            // A null reply means no response: the network message is queued with BeginInvoke, and
            // user and IsUserLogin stay unchanged.
            jsonss = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetTeacherInfo, EnumApiType.GetTeacherInfo, null);

            if (jsonss == null)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                }));
                return;
            }
            var IsSucceed = jsonss.IsSucceed;

            if (!IsSucceed)
            {
                // The callback runs on this worker thread, so a handler that touches WPF controls
                // has to go through the dispatcher.
                IsactionUserError?.Invoke();
                GetInstance().IsUserLogin = false;
                string Information_GetError = System.Windows.Application.Current.FindResource("Information_GetError").ToString();
                DrawViewLog.WriteLog(jsonss.Message + "     StatusCode:" + jsonss.StatusCode);
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    MessageBoxEx.TimeShow(Information_GetError);
                }));
            }
            else
            {
                // Each property below must be present: userJson["X"] returns null for a missing
                // key and the ToString call then throws, leaving user partly filled and
                // IsUserLogin unchanged.
                JObject userJson = (JObject)JsonConvert.DeserializeObject(jsonss.data);

                user = new UsesInfo();
                user.AuditState = userJson["AuditState"].ToString();
                user.AuditTime = userJson["AuditTime"].ToString();
                user.AuditUser = userJson["AuditUser"].ToString();
                user.Birthdate = userJson["Birthdate"].ToString();
                user.CreateTime = userJson["CreateTime"].ToString();
                user.CreateUser = userJson["CreateUser"].ToString();
                user.Email = userJson["Email"].ToString();
                user.Gender = userJson["Gender"].ToString();
                user.GradeID = userJson["GradeID"].ToString();
                user.LoginTime = userJson["LoginTime"].ToString();
                user.ModifyTime = userJson["ModifyTime"].ToString();
                user.ModifyUser = userJson["ModifyUser"].ToString();
                user.Online = userJson["Online"].ToString();
                user.Portrait = userJson["Portrait"].ToString();
                user.Post = userJson["Post"].ToString();
                user.QQ = userJson["QQ"].ToString();
                user.Remark = userJson["Remark"].ToString();
                // The parsed number is kept only in this local variable; user.SchoolID receives
                // the raw text below.
                int SchoolID = 0;
                try
                {
                    SchoolID = Convert.ToInt32(userJson["SchoolID"]);
                }
                catch (Exception)
                {
                    SchoolID = 0;
                }
                user.SchoolID = userJson["SchoolID"].ToString();
                user.SchoolName = userJson["SchoolName"].ToString();
                user.SubjectID = userJson["SubjectID"].ToString();
                user.TeacherCode = userJson["TeacherCode"].ToString();
                // The teacher id is stored both on user and in m_UserID, which statistical writes
                // into its records.
                m_UserID = user.TeacherID = userJson["TeacherID"].ToString();
                user.TeacherName = userJson["TeacherName"].ToString();
                user.TelNo = userJson["TelNo"].ToString();
                user.WeChat = userJson["WeChat"].ToString();
                user.WorkState = userJson["WorkState"].ToString();


                // The avatar address is copied from Portrait.
                user.HeadAddress = user.Portrait;
                IsUserLogin = true;
            }
        }

        /// <summary>
        /// Accepts connections on a loopback port and treats the text of each one as a path to
        /// insert into the current page.
        /// </summary>
        private void UsbListen()
        {
            IPAddress ip = IPAddress.Parse("127.0.0.1");
            IPEndPoint point = new IPEndPoint(ip, 21000);
            bool listening = true;
            // server is assigned before Bind, so CancleTcp can close it.
            server = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            server.Bind(point);
            // A backlog of 0 leaves the queue length of pending connections to the system.
            server.Listen(0);
            while (listening)
            {
                // Accept blocks until a client connects; each client gets one Receive call.
                Socket client = server.Accept();
                // text is declared inside the loop, so each queued callback keeps its own message.
                var text = Receive(client);
                // Handling is queued on the UI thread, and the loop returns to Accept without
                // waiting for it.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // An empty or null message (peer closed or read failed) is dropped without
                    // showing the loading window.
                    if (string.IsNullOrEmpty(text))
                    {
                        return;
                    }
                    else
                    {
                        // The window is created and closed within this one callback, so callbacks
                        // that run later cannot close the wrong one.
                        waitLoading = new WaitLoading();
                        waitLoading.Show();
                        waitLoading.Topmost = true;
                        try
                        {
                            // Before inserting, the application returns from the desktop pen mode
                            // if it is active.
                            if (DrawView.GetInstance().IsReturnWin)
                            {
                                DeskTopCommand.GetInstance().transparentPenWin.Hide();
                                DeskTopCommand.GetInstance().ReturnSoft();
                            }
                            // Finds a top-level window by its exact title and posts it a minimize
                            // command without waiting for it to act.
                            IntPtr ptrWnd = FindWindow(null, "图片格式转换器");
                            PostMessage(ptrWnd, WM_SYSCOMMAND, SC_MINIMIZE, 0);
                            // The extension is the text after the last '.', lower-cased:
                            // "D:\a\b.PPTX" gives "pptx". A path like "C:\v1.2\notes" gives
                            // "2\notes" and falls to the unsupported-format message.
                            var parts = text.Split('.');
                            string extension = parts[parts.Length - 1].ToLower();
                            // 视频 mp4  音频 mp3  办公 doc/docx/ppt/pptx/pdf  压缩包 zip
                            switch (extension)
                            {
                                // Video, audio and office files each become a node type of their
                                // own, inserted through the same PageManager call.
                                case "mp4":
                                    this.element = new VideoNode(text);
                                    PageManager.GetInstance().TeachingInsertMedia(element);
                                    break;
                                case "mp3":
                                    this.element = new AudioNode(text);
                                    PageManager.GetInstance().TeachingInsertMedia(element);
                                    break;
                                case "doc":
                                case "docx":
                                case "ppt":
                                case "pptx":
                                case "pdf":
                                    this.element = new OfficefileNode(text, true);
                                    PageManager.GetInstance().TeachingInsertMedia(element);
                                    break;
                                case "zip":
                                    // Each archive is extracted into a new folder of its own under
                                    // TempFolder, so only its files are inserted, and media already
                                    // inserted from an earlier archive keep their files.
                                    string zipFolder = CommonVariable.s_TempFilePath + "TempFolder\\" + Guid.NewGuid().ToString("N");
                                    // On failure, meaning a missing file or any extraction error,
                                    // only the message below is shown; files extracted before the
                                    // error stay in the folder.
                                    if (UnZip(text, zipFolder))
                                    {
                                        try
                                        {
                                            var Address = zipFolder;
                                            //去除文件夹和子文件的只读属性
                                            //去除文件夹的只读属性
                                            DirectoryInfo fileInfo = new DirectoryInfo(Address);
                                            // The same attribute reset as at the start of
                                            // DeleteDir is applied to the extraction folder before
                                            // it is listed.
                                            fileInfo.Attributes = FileAttributes.Normal & FileAttributes.Directory;
                                            //去除文件的只读属性
                                            System.IO.File.SetAttributes(Address, System.IO.FileAttributes.Normal);
                                            //判断文件夹是否还存在
                                            if (Directory.Exists(Address))
                                            {
                                                // Only files directly under the archive's folder
                                                // are inserted. Files in its subfolders are ignored.
                                                foreach (string f in Directory.GetFileSystemEntries(Address))
                                                {
                                                    if (File.Exists(f))
                                                    {
                                                        //如果有子文件 检测文件类型
                                                        var entryParts = f.Split('.');
                                                        // Each top-level file gets its extension in the same
                                                        // way as the received path.
                                                        string entryExtension = entryParts[entryParts.Length - 1].ToLower();
                                                        switch (entryExtension)
                                                        {
                                                            case "mp4":
                                                                this.element = new VideoNode(f);
                                                                PageManager.GetInstance().TeachingInsertMedia(element);
                                                                break;
                                                            case "mp3":
                                                                this.element = new AudioNode(f);
                                                                PageManager.GetInstance().TeachingInsertMedia(element);
                                                                break;
                                                            case "doc":
                                                            case "docx":
                                                            case "ppt":
                                                            case "pptx":
                                                            case "pdf":
                                                                this.element = new OfficefileNode(f, true);
                                                                PageManager.GetInstance().TeachingInsertMedia(element);
                                                                break;
                                                            // Unsupported files inside an archive are skipped
                                                            // without a message, unlike an unsupported top-level
                                                            // path.
                                                            default:
                                                                break;
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                        catch (Exception ex) // 异常处理
                                        {
                                            Console.WriteLine(ex.Message.ToString());// 异常信息
                                        }
                                    }
                                    else
                                    {
                                        // Shows an import error through ImportTimeShow.
                                        MessageBoxEx.ImportTimeShow("文件内容改变，或者压缩包无法打开，请重新导入iEast授课白板的压缩包文件");

                                    }

                                    break;

                                // Any other extension gets the unsupported-format message and
                                // nothing is inserted.
                                default:
                                    MessageBoxEx.ImportTimeShow("当前文件格式还未支持，请选择其它文件");
                                    break;
                            }

                            // After insertion every process with this name is killed; a process
                            // that exits first makes Kill throw, which the catch below logs.
                            var name = "图片格式转换器";
                            var myProc = Process.GetProcessesByName(name);
                            if (myProc.Length != 0)
                                foreach (Process p in myProc)
                                {
                                    p.Kill();
                                }
                        }
                        catch (Exception ex)
                        {
                            DrawViewLog.WriteLog(ex.ToString());
                        }

                        // Placed after the catch, so the loading window closes whether the
                        // insertion succeeded or threw.
                        waitLoading.Close();
                    }
                }));
            }
        }
    }
}
