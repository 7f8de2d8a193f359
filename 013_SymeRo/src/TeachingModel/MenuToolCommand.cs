/*
 * Singleton command handler behind the teaching menu bar. It turns menu and toolbox commands into
 * popups, tool windows, on-canvas geometry tools and external tool processes, and it runs the
 * resource panel. InitContrlInfo must run first, because it caches the popups and panels from the
 * MenuTool control and wires the image downloader's callbacks that later steps rely on. The local
 * resource browser walks the SystemImage folder under the application base directory. It keeps a
 * breadcrumb of folder buttons, directoryPath and the last-clicked item so that clicks, returns
 * and drags stay consistent. Online search runs the downloader on worker threads, whose completion
 * callback posts results to the UI thread and updates the pager fields; the remaining members
 * render pages to PNG files, send them over HTTP and build QR code images.
 */
namespace SymeRo.TeachingModel {
    using SymeRo;
    using SymeRo.CustomCommand;
    using SymeRo.DrawViewMedia;
    using SymeRo.DrawViewPage;
    using SymeRo.SaveOpen;
    using DrawView_CommonLib;
    using DrawView_UIResource;
    using Microsoft.Win32;
    using MyLoadingLib;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using ZXing;
    using ZXing.Common;
    using ZXing.QrCode;

    /// <summary>
    /// Derives from TeachingCommand, whose static TeachingPages collection and IsPPTShow flag this
    /// class reads and sets directly. The constructor is private, so the one instance is reached
    /// only through GetInstance.
    /// </summary>
    public class MenuToolCommand : TeachingCommand {
        /// <summary>
        /// Root address that QR sharing sends first, before the uploaded pages' addresses, when
        /// it asks the share service for the page the QR code points at.
        /// </summary>
        public static string JointPathInterface = CommonHttpWebRequest.m_serviceAddress;
        /// <summary>
        /// Lazily created single instance; _lock guards its first creation in GetInstance.
        /// </summary>
        private static MenuToolCommand instance;
        private static object _lock;
        private MenuTool m_menuTool;
        private Popup popupMenu;
        private List<Thread> listDown;
        private TeachingMenu teachingMenu;
        private Popup fileMenu;
        private Popup PopTool;
        private LectureKit lectureKit;
        public Popup PopResoure;
        private DownLoadImage downLoadImage;
        private int DownLoadIndex;
        /// <summary>
        /// Root folder of the local resource browser, built once in the static constructor.
        /// SystemResource, EnterFile and the constructor all start from it.
        /// </summary>
        private static dynamic OpenSystemImage;
        /// <summary>
        /// Path one level above the folder now shown in the browser. FileListView_MouseDown and
        /// Btn_Click set it to the parent of the folder they open. BtnReturn lists it and then
        /// moves it one level further up.
        /// </summary>
        private string directoryPath;
        /// <summary>
        /// Current online result page, counted from 1. GetPageIndex moves it by one, and the
        /// previous and next handlers pull it back to 1 or 10 when it leaves that range.
        /// </summary>
        private int pageIndex;
        /// <summary>
        /// Number of results per online page, copied from DownLoadImage.PageSize so that SetPager
        /// divides by the same size the downloader uses.
        /// </summary>
        private int PageSize;
        private int PageTotal;
        /// <summary>
        /// Last value reported through the downloader's DownLoadAction. DownLoadCompleted enables
        /// both pager buttons only when it is 19 or more, and every new search or page change
        /// resets it to 0.
        /// </summary>
        private int Downloaderror;
        private Compasses compasses;
        private Protractor protractor;
        private Ruler ruler;
        private Triangle triangle;
        public WinTimepiece winTimepiece;
        public AncientPoetryWin ancientPoetry;
        public ShearSuspensionFrameWin shearWindow;
        public MaskTool maskTool;
        public WhiteBoard whiteBoard;
        /// <summary>
        /// Together with lastClickFolder, holds the last two path segments of the item the browser
        /// last acted on, so FileListView_MouseDown can skip a repeated press on the same item.
        /// </summary>
        private string lastClickName;
        private string lastClickFolder;
        private string UniqueIdentification;
        public List<List<Point>> Points;
        public TeachingResources teachingResources;
        /// <summary>
        /// Open flags for the single-window tools. Each is set when its window is first shown, so
        /// later commands activate the existing window instead of making another; Closed handlers
        /// or CloseWindow clear them again.
        /// </summary>
        public bool m_isActivate;
        public bool m_isActivateInsertType;
        public bool m_isActivateTime;
        public bool m_isActivateMaskTool;
        public bool m_isActivatewhiteBoard;
        public string OneImportText;
        public RandomNum winRandom;
        public Action ShareAction;
        /// <summary>
        /// Maps each caption shown in the local type combo box back to the real folder name it was
        /// built from, so a localized caption can be turned back into a path.
        /// </summary>
        public Dictionary<string, string> tResources;
        public QuickVote quickVote;
        public bool m_isActivateancient;
        private bool IsDown;

        #region 函数
            /// <summary>
            /// Runs once before the type is first used, so OpenSystemImage is ready before the
            /// private constructor copies it into directoryPath. BaseDirectory normally ends with a
            /// separator, which is why SystemImage is appended without one.
            /// </summary>
            static MenuToolCommand()
            {
                instance = null;
                _lock = new object();
                OpenSystemImage = AppDomain.CurrentDomain.BaseDirectory + @"SystemImage";
            }
            /// <summary>
            /// Called only from GetInstance. It puts the browser at the resource root and the pager
            /// on page 1 with no total. It also turns every tool-window flag off and creates the
            /// empty collections that later code adds to without null checks.
            /// </summary>
            private MenuToolCommand()
            {
                this.m_menuTool = null;
                this.listDown = null;
                this.DownLoadIndex = 0;
                this.directoryPath = OpenSystemImage;
                this.pageIndex = 1;
                this.PageSize = DownLoadImage.PageSize;
                this.PageTotal = 0;
                this.compasses = null;
                this.protractor = null;
                this.ruler = null;
                this.triangle = null;
                this.lastClickName = null;
                this.lastClickFolder = null;
                this.UniqueIdentification = null;
                this.m_isActivate = false;
                this.m_isActivateInsertType = false;
                this.m_isActivateTime = false;
                this.m_isActivateMaskTool = false;
                this.m_isActivatewhiteBoard = false;
                this.m_isActivateancient = false;
                this.OneImportText = "";
                this.tResources = new Dictionary<string, string>();
                this.IsDown = false;
                this.listDown = new List<Thread>();
                this.Points = new List<List<Point>>();
            }

            /// <summary>
            /// 双重锁定
            /// </summary>
            /// <returns></returns>
            public static MenuToolCommand GetInstance()
            {
                // The outer check skips the lock once the instance exists. The second check inside
                // the lock stops two threads that both saw null from each building their own
                // instance.
                if (instance == null)
                {
                    lock (_lock)
                    {
                        if (instance == null)
                        {
                            instance = new MenuToolCommand();
                        }
                    }
                }
                return instance;
            }
            /// <summary>
            /// Lets the user pick one media file and inserts it into the current teaching page.
            /// MediaManager decides from the extension whether it becomes an image, audio or video
            /// node. When none of the three checks matches, fe stays null and is still handed to
            /// TeachingInsertMedia.
            /// </summary>
            private void MenuInsert()    //目录插入
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = $"mov flv swf mp3 wav mp4 avi gif jpeg jpg bmp png|*.mov; *.flv; *.swf; *.mp3; *.wav; *.mp4; *.avi; *.gif; *.jpeg; *.jpg; *.bmp; *.png";
                openFileDialog.FilterIndex = 1;

                // ShowDialog returns a nullable bool, which is true only when the user confirmed a
                // file; cancelling skips the whole insert.
                if ((bool)openFileDialog.ShowDialog())
                {
                    FrameworkElement fe = null;
                    //image      png|jpg|jpeg|bmp|gif
                    if (MediaManager.GetInstance().IsImage(Path.GetExtension(openFileDialog.FileName)))
                    {
                        fe = new ImageNode(openFileDialog.FileName, false);
                    }
                    //audio                         mp3|wav
                    else if (MediaManager.GetInstance().IsAudio(Path.GetExtension(openFileDialog.FileName)))
                    {
                        fe = new AudioNode(openFileDialog.FileName);
                    }
                    //video                         mp4|avi
                    else if (MediaManager.GetInstance().IsVideo(Path.GetExtension(openFileDialog.FileName)))
                    {
                        fe = new VideoNode(openFileDialog.FileName);
                    }
                    PageManager.GetInstance().TeachingInsertMedia(fe);
                }
            }
            /// <summary>
            /// Opens a file chosen through FileManager's dialog; an empty or null name returns at
            /// once. Only .ppt and .pptx act, starting a full-screen presentation through
            /// OpenPPTFile, while the image extensions are matched but do nothing.
            /// Path.GetExtension keeps the original case, so a name ending in .PPT falls to
            /// default.
            /// </summary>
            private void OpenFile()
            {
                // 对话框控件（本地文件）
                //PPT ==> 打开PPT
                string FileName = FileManager.GetInstance().OpenDialog();
                if (string.IsNullOrEmpty(FileName))
                {
                    return;
                }

                string fileExtension = Path.GetExtension(FileName);
                switch (fileExtension)
                {
                    case ".jpg":
                    case ".png":
                    case ".bmp":
                    case ".jpeg":

                        break;
                    case ".ppt":
                    case ".pptx":
                        OpenPPTFile openfile = new OpenPPTFile();
                        openfile.OpenPPTFileStart(FileName, EnumPageMode.FullScreen);
                        break;
                    default:
                        break;
                }

            }
            /// <summary>
            /// Must be called once with the MenuTool control before any command runs, because every
            /// popup and panel field used by ExcuteCommand and the resource browser is cached here.
            /// para is cast with as, so anything other than a MenuTool makes the next line throw.
            /// </summary>
            public override void InitContrlInfo<T>(T para)
            {
                this.m_menuTool = para as MenuTool;
                // One routed Click handler on the whole menu bar catches clicks bubbling up from
                // every button inside it; TeachingCtrlHandler comes from the TeachingCommand base.
                this.m_menuTool.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(this.TeachingCtrlHandler));
                this.popupMenu = this.m_menuTool.popupMenu;
                this.teachingMenu = this.m_menuTool.teachingMenu;
                this.fileMenu = this.teachingMenu.popupfileMenu;
                this.PopTool = this.m_menuTool.PopTool;
                this.lectureKit = this.m_menuTool.LectureKit;
                this.PopResoure = this.m_menuTool.PopReference;
                this.teachingResources = this.m_menuTool.teachingResources;
                // The downloader is created once and reused; every search or page change calls
                // Stop on it before starting a new DownProcess thread.
                this.downLoadImage = new DownLoadImage(1);
                // Delegate.Combine keeps any handlers already on the action and appends this one;
                // if the action was null, the result is just the new delegate. Finished images
                // arrive in DownLoadCompleted and error values in DownLoadError.
                this.downLoadImage.DownLoadCompletedAction = (Action<byte[], int>)Delegate.Combine(this.downLoadImage.DownLoadCompletedAction, new Action<byte[], int>(this.DownLoadCompleted));
                this.downLoadImage.DownLoadAction = (Action<int>)Delegate.Combine(this.downLoadImage.DownLoadAction, new Action<int>(this.DownLoadError));
                // Marks every click inside the resource panel as handled, so it stops there
                // instead of bubbling on to outer handlers.
                this.teachingResources.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(this.ResourcesHandler));
                this.teachingResources.systemTab.IsSelected = true;
                
            }
            public override void ExcuteCommand<T>(T para)
            {
            }
            /// <summary>
            /// Central dispatcher for the menu bar and toolbox. Several tool cases add one to
            /// DrawView's count_Tool entry indexed by the command's numeric value, so that array
            /// must be longer than the largest such value.
            /// </summary>
            public override void ExcuteCommand(EnumTeachingCommand cmd) // 执行教学栏中，各栏目执行内容
            {
                if (cmd != EnumTeachingCommand.MenuCommand) // 不是目录执行内容，就要关闭文件菜单目录
                    this.fileMenu.IsOpen = false;

                TeachingToolCommand.GetInstance().ClosePopup();//关闭启动教学栏

                switch (cmd)
                {
                    // Toggling the menu also switches the teaching tool to selection mode and
                    // checks its select button, so no drawing mode stays active while the menu is
                    // up. The toolbox case repeats the same three steps.
                    case EnumTeachingCommand.MenuCommand: // 目录
                        this.popupMenu.IsOpen = !this.popupMenu.IsOpen; 
                        TeachingToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.SelectCommand);
                        FullScreenManager.GetInstance().state = EnumTeachingType.Select; 
                        ((ToggleButton)TeachingToolCommand.GetInstance().m_teachingTool.btnSelect).IsChecked = true;
                        break;
                    case EnumTeachingCommand.DeskTopCommand: // 桌面
                        DeskTopCommand.GetInstance().ShowDeskTop();
                        break;
                    case EnumTeachingCommand.ToolBoxCommand: // 工具箱
                        this.PopTool.IsOpen = !this.PopTool.IsOpen; 
                        TeachingToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.SelectCommand);
                        FullScreenManager.GetInstance().state = EnumTeachingType.Select; 
                        ((ToggleButton)TeachingToolCommand.GetInstance().m_teachingTool.btnSelect).IsChecked = true;
                        break;
                    case EnumTeachingCommand.MenuCollectionCommand: // 收藏
                    // Collection and resource library share one path: EjectResources toggles the
                    // resource popup without starting a search.
                    case EnumTeachingCommand.ReferenceCommand: // 资源库
                        this.EjectResources(false);
                        break;
                    case EnumTeachingCommand.MenuSetCommand: // 设置
                        break;
                    case EnumTeachingCommand.MenuHelpCommand: // 帮助
                        break;
                    case EnumTeachingCommand.MenuExitCommand: // 退出
                        break;
                    // Before leaving the courseware, each page's cacheLayer drops the shared
                    // compass, protractor, ruler and triangle. These single controls are moved
                    // between pages rather than copied, so they must not stay attached to pages of
                    // the old courseware.
                    case EnumTeachingCommand.MenuReturnPreCourseCommand://返回上一课件
                        foreach (PageNode pageNode in TeachingPages)
                        {
                            if (pageNode.cacheLayer.Children.Contains(compasses))
                            {
                                pageNode.cacheLayer.Children.Remove(compasses);
                            }
                            if (pageNode.cacheLayer.Children.Contains(protractor))
                            {
                                pageNode.cacheLayer.Children.Remove(protractor);
                            }
                            if (pageNode.cacheLayer.Children.Contains(ruler))
                            {
                                pageNode.cacheLayer.Children.Remove(ruler);
                            }
                            if (pageNode.cacheLayer.Children.Contains(triangle))
                            {
                                pageNode.cacheLayer.Children.Remove(triangle);
                            }
                        }
                        ReturnPreCourse();
                        break;
                    case EnumTeachingCommand.MenuNewCourseCommand://新建课件
                        break;
                    case EnumTeachingCommand.MenuOpenCommand://打开课件
                        OpenFile();
                        break;
                    case EnumTeachingCommand.MenuOpenPPTCommand: // 打开PPT
                        // The menu popup is toggled first, so choosing Open PPT from the open menu
                        // closes it before the dialog appears.
                        this.popupMenu.IsOpen = !this.popupMenu.IsOpen;

                        System.Windows.Forms.OpenFileDialog openFile = new System.Windows.Forms.OpenFileDialog();
                        openFile.Filter = $" {Application.Current.FindResource("menu_ppt_in")}(*.ppt;*.pptx;*.pps;*.wpt) | *.ppt;*.pptx;*.pps;*.wpt";
                        openFile.FilterIndex = 1;
                        openFile.Multiselect = false;
                        if (openFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // The extension is taken as the text after the last dot and
                            // lowercased, so lesson.v2.PPTX gives pptx. A name with no dot yields
                            // the whole name and falls to default.
                            string[] path = openFile.FileName.Split('.');
                            string datatype = path[path.Length - 1].ToLower();
                            switch (datatype)
                            {
                                case "ppt":
                                case "pptx":
                                case "pps":
                                case "wpt":
                                    // IsPPTShow is set before the show opens. SaveImg and
                                    // SaveImgCur read it to save PPT preview thumbnails instead of
                                    // rendered ink.
                                    TeachingCommand.IsPPTShow = true;
                                    PowerPointCommand.GetInstance().OpenPPTShow(openFile.FileName);
                                    break;
                                default:
                                    break;
                            }

                        }
                        break;
                    case EnumTeachingCommand.MenuOpenPDFCommand: // 打开PDF
                        this.popupMenu.IsOpen = !this.popupMenu.IsOpen;


                        System.Windows.Forms.OpenFileDialog pdfDialog = new System.Windows.Forms.OpenFileDialog();
                        pdfDialog.Filter = $" {Application.Current.FindResource("file_pdf")}(*.pdf) | *.pdf";

                        pdfDialog.FilterIndex = 1;
                        pdfDialog.Multiselect = false;

                        if (pdfDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // Same last-dot rule as the PPT case: report.PDF gives pdf, and only
                            // that value opens the file through OpenPdfFile.
                            var arr = pdfDialog.FileName.Split('.');
                            var contenttype = arr[arr.Length - 1].ToLower();
                            switch (contenttype)
                            {
                                case "pdf":
                                    OpenPdfFile.GetInstance().OpenFile(pdfDialog.FileName);
                                    break;
                                default:
                                    break;
                            }

                        }
                        break;
                    case EnumTeachingCommand.MenuInsertCommand: // 插入
                        MediaManager.GetInstance().OpenMedia(EnumOpenStyle.TeachingInsertMedia, EnumMediaReplaceType.None);
                        break;
                    case EnumTeachingCommand.MenuSaveCommand: // 保存
                        break;
                    case EnumTeachingCommand.MenuSaveAsCommand: // 另存为
                        break;
                    case EnumTeachingCommand.MenuExportCommand: // 导出
                        break;
                    case EnumTeachingCommand.MenuCloudCommand: // 社区
                        break;
                    case EnumTeachingCommand.InsertCommand: // 插入
                        MediaManager.GetInstance().OpenMedia(EnumOpenStyle.TeachingInsertMedia, EnumMediaReplaceType.None);
                        break;
                    case EnumTeachingCommand.ProjectorLampCommand: // 投光灯
                        // The projector tool is started only if its exe exists under the base
                        // directory and no running process named Projectortool was launched from
                        // this exact path.
                        string filepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"ProjectorTool\Projectortool.exe");
                        if (File.Exists(filepath))
                        {
                            Process[] oldProcess = Process.GetProcessesByName("Projectortool");
                            if (oldProcess.Length == 0)
                            {
                                ProcessStartInfo info = new ProcessStartInfo();
                                info.FileName = filepath;
                                info.UseShellExecute = true;
                                Process.Start(info);
                            }
                            else
                            {
                                // i counts the processes passed before a path match and reaches
                                // oldProcess.Length only when none matched. With two Projectortool
                                // processes from other folders, i ends at 2, equal to the length,
                                // and a new one starts. A match at index 0 leaves i at 0, and
                                // nothing starts.
                                int i = 0;
                                foreach (Process process in oldProcess)
                                {
                                    if (process.MainModule.FileName == filepath)
                                    {
                                        break;
                                    }
                                    i++;
                                }

                                if (i == oldProcess.Length)
                                {
                                    ProcessStartInfo info = new ProcessStartInfo();
                                    info.FileName = filepath;
                                    info.UseShellExecute = true;
                                    Process.Start(info);
                                }
                            }
                        }
                        // The usage counter rises even when the exe is missing or already running.
                        DrawView.GetInstance().count_Tool[((int)cmd)]++;
                        break;
                    case EnumTeachingCommand.ClockCommand: // 钟表
                        // m_isActivateTime stays true while the clock window is open.
                        // WinTimepiece_Closed clears it, so the next command makes a fresh window
                        // instead of activating a closed one.
                        if (m_isActivateTime == false)
                        {
                            this.winTimepiece = new WinTimepiece();
                            this.winTimepiece.Topmost = true;
                            m_isActivateTime = true;
                            this.winTimepiece.Show();
                            this.winTimepiece.Closed += WinTimepiece_Closed;
                        }
                        else
                        {
                            this.winTimepiece.Activate();
                        }
                        DrawView.GetInstance().count_Tool[((int)cmd)]++;
                        break;
                    case EnumTeachingCommand.AncientCommand: // 古诗词
                        // Closed is subscribed before Show, so AncientPoetry_Closed clears the
                        // flag whenever this window closes and the next command builds a new one.
                        if (m_isActivateancient == false)
                        {
                            this.ancientPoetry = new AncientPoetryWin();
                            this.ancientPoetry.Closed += AncientPoetry_Closed;
                            m_isActivateancient = true;
                            this.ancientPoetry.Topmost = true;
                            this.ancientPoetry.Show();
                        }
                        else
                        {
                            this.ancientPoetry.Activate();
                        }
                        break;
                    case EnumTeachingCommand.RandomCommand: // 随机数
                        if (this.winRandom == null)
                        {
                            winRandom = new RandomNum();
                            winRandom.Topmost = true;
                            winRandom.Show();
                        }
                        else
                        {
                            winRandom.Activate();
                        }
                        break;
                    case EnumTeachingCommand.ScreenshotCommand: // 截图
                        // No Closed handler is attached here; m_isActivate is cleared through
                        // CloseWindow with the Screenshot value.
                        if (m_isActivate == false)
                        {
                            this.shearWindow = new ShearSuspensionFrameWin();
                            this.shearWindow.Topmost = true;
                            m_isActivate = true;
                            this.shearWindow.Show();
                        }
                        else
                        {
                            this.shearWindow.Activate();
                        }
                        DrawView.GetInstance().count_Tool[((int)cmd)]++;
                        break;
                    case EnumTeachingCommand.ShadeCommand: // 遮罩
                        DrawView.GetInstance().count_Tool[((int)cmd)]++;
                        // The mask is shown by making the full-screen window's stretch element
                        // visible; no new window or flag is involved.
                        FullScreenManager.GetInstance().m_fullSreenWin.stretch.Visibility = Visibility.Visible;
                        break;
                    case EnumTeachingCommand.PlatePlateCommand: // 白板
                        // m_isActivatewhiteBoard is cleared through CloseWindow with the
                        // whiteBoard value, which lets the next command build a new board.
                        if (m_isActivatewhiteBoard == false)
                        {
                            whiteBoard = new WhiteBoard();
                            whiteBoard.Topmost = true;
                            whiteBoard.Show();
                            m_isActivatewhiteBoard = true;
                        }
                        else
                        {
                            whiteBoard.Activate();
                        }
                        DrawView.GetInstance().count_Tool[((int)cmd)]++;
                        break;
                    case EnumTeachingCommand.SetSquareCommand: // 三角板
                        // One shared Triangle is moved, not copied, to the current page. A WPF
                        // element can have only one parent panel, and adding it to a second one
                        // throws, so it is first removed from every page's cacheLayer. A z-index
                        // of 100 places it above children of that layer with a lower index. The
                        // ruler, protractor and compass cases below follow the same steps.
                        if (this.triangle == null)
                            this.triangle = new Triangle();
                        foreach (PageNode pageNode in TeachingCommand.TeachingPages)
                        {
                            if (pageNode.cacheLayer.Children.Contains(this.triangle))
                            {
                                pageNode.cacheLayer.Children.Remove(this.triangle);
                            }
                        }
                        if (!FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Contains(this.triangle))
                        {
                            FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Add(this.triangle);
                            Panel.SetZIndex(this.triangle, 100);
                        }
                        DrawView.GetInstance().count_Tool[((int)cmd)]++;
                        break;
                    case EnumTeachingCommand.RulerCommand: // 尺子
                        if (this.ruler == null)
                            this.ruler = new Ruler();
                        foreach (PageNode pageNode in TeachingCommand.TeachingPages)
                        {
                            if (pageNode.cacheLayer.Children.Contains(this.ruler))
                            {
                                pageNode.cacheLayer.Children.Remove(this.ruler);
                            }
                        }
                        if (!FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Contains(this.ruler))
                        {
                            FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Add(this.ruler);
                            Panel.SetZIndex(this.ruler, 100);
                        }
                        DrawView.GetInstance().count_Tool[((int)cmd)]++;
                        break;
                    case EnumTeachingCommand.AmountSquareCommand: // 量角器
                        if (this.protractor == null)
                            this.protractor = new Protractor();

                        foreach (PageNode pageNode in TeachingCommand.TeachingPages)
                        {
                            if (pageNode.cacheLayer.Children.Contains(this.protractor))
                            {
                                pageNode.cacheLayer.Children.Remove(this.protractor);
                            }
                        }
                        if (!FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Contains(this.protractor))
                        {
                            FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Add(this.protractor);
                            Panel.SetZIndex(this.protractor, 100);
                        }
                        DrawView.GetInstance().count_Tool[((int)cmd)]++;
                        break;
                    case EnumTeachingCommand.CompassesCommand: // 圆规
                        if (this.compasses == null)
                            this.compasses = new Compasses();
                        foreach (PageNode pageNode in TeachingCommand.TeachingPages)
                        {
                            if (pageNode.cacheLayer.Children.Contains(this.compasses))
                            {
                                pageNode.cacheLayer.Children.Remove(this.compasses);
                            }
                        }
                        if (!FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Contains(this.compasses))
                        {
                            FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Add(this.compasses);
                            Panel.SetZIndex(this.compasses, 100);
                        }
                        DrawView.GetInstance().count_Tool[((int)cmd)]++;
                        break;
                    case EnumTeachingCommand.TwoSplitScreenCommand: // 2分屏, from the board key that SetWindow binds
                        new SplitScreen(true).ShowDialog();
                        break;
                    case EnumTeachingCommand.ScreenTranscribeCommand:
                        // The broadcast tool gets -horizontal as its argument unless the
                        // rbtnvertical setting is the exact string True, in which case the
                        // argument is empty. The break inside try leaves the whole switch when a
                        // BroadcastTool process already runs, so a second copy is not started.
                        // Start failures are logged, not rethrown.
                        var Marker = string.Empty;
                        if (CommonMethod.GetConfigValue("rbtnvertical") != "True") Marker = "-horizontal";
                        if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Tool/BoardcastTool/BroadcastTool.exe"))
                        {
                            try
                            {
                                string strName = @"BroadcastTool";//程序进程名
                                var arrProcess = Process.GetProcessesByName(strName);
                                if (arrProcess.Length > 0) //如果数组长度大于0，则说明程序已运行
                                {
                                    break;
                                }
                                else
                                {
                                    Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Tool/BoardcastTool/BroadcastTool.exe", Marker);
                                }
                            }
                            catch (Exception ex)
                            {
                                DrawViewLog.WriteLog(ex.Message);
                            }

                        }
                        break;
                    case EnumTeachingCommand.VisualPresenterCommand:
                        // The raw rbtnvertical setting text is passed on as the visual presenter's
                        // command-line argument.
                        Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Tool/VisualPresenter/VisualPresenter.exe", CommonMethod.GetConfigValue("rbtnvertical"));
                        DrawView.GetInstance().count_Tool[((int)cmd)]++;
                        break;
                    case EnumTeachingCommand.ChemistryCommand:
                        // The chemistry tool receives 0 for the zh-CN language id and 1 for any
                        // other language.
                        Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Tool/ChemistryForm/Chemistry.exe", CommonVariable.s_languageId == "zh-CN" ? "0" : "1");
                        DrawView.GetInstance().count_Tool[((int)cmd)]++;
                        break;
                    case EnumTeachingCommand.NoteCommand: // 便签
                        Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Tool/StickyNotesX/StickyNotesX/StickyNotesX.exe");
                        break;
                    case EnumTeachingCommand.QuickVoteCommand:
                        // A new vote window is made only when all four QuickVoteHelper slots are
                        // empty. It is stored in slot 0, so while that slot holds it, further vote
                        // commands do nothing.
                        if (QuickVoteHelper.quickVoteWindows[0] == null
                            && QuickVoteHelper.quickVoteWindows[1] == null
                            && QuickVoteHelper.quickVoteWindows[2] == null
                            && QuickVoteHelper.quickVoteWindows[3] == null)
                        {
                            // The window is created and then centered on the primary screen. For a
                            // 1920 by 1080 screen and a 600 by 400 window, Left becomes 660 and
                            // Top 340.
                            quickVote = new QuickVote();
                            //移动到中间
                            quickVote.Left = (SystemParameters.PrimaryScreenWidth - quickVote.Width) / 2;
                            quickVote.Top = (SystemParameters.PrimaryScreenHeight - quickVote.Height) / 2;
                            quickVote.Show();
                            quickVote.Activate();
                            QuickVoteHelper.quickVoteWindows[0] = quickVote;
                        }
                        break;
                    case EnumTeachingCommand.FormulasCommand: // 公式箱
                        ExcuteCommonCommand.GetInstance(null).OpenFormulas();
                        break;
                    case EnumTeachingCommand.MathFunctionCommand: // 函数图像
                        try
                        {
                            // Same single-instance rule as the broadcast tool: break inside try
                            // ends the switch when functionImage is already running, and start
                            // failures are logged.
                            String strName = @"functionImage";//程序进程名
                            Process[] arrProcess = Process.GetProcessesByName(strName);
                            if (arrProcess.Length > 0) //如果数组长度大于0，则说明程序已运行
                            {
                                break;
                            }
                            else
                            {
                                System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Tool/functionImage/functionImage.exe");
                            }
                        }
                        catch (Exception ex)
                        {
                            DrawViewLog.WriteLog(ex.Message);
                        }
                        break;

                    case EnumTeachingCommand.BengalDictCommand: // 孟加拉词典
                        try
                        {
                            // GetProcessesByName matches the exe file name without its extension,
                            // so this name must stay in step with bengaliDict.exe for the
                            // running-copy check to work.
                            String strName = @"bengaliDict";//程序进程名
                            Process[] arrProcess = Process.GetProcessesByName(strName);
                            if (arrProcess.Length > 0) //如果数组长度大于0，则说明程序已运行
                            {
                                break;
                            }
                            else
                            {
                                System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Tool/bengaliDict/bengaliDict.exe");
                            }
                        }
                        catch (Exception ex)
                        {
                            DrawViewLog.WriteLog(ex.Message);
                        }
                        break;

                    case EnumTeachingCommand.ChemistrysCommand:
                        // The chemistry and physics experiments share one host exe and differ only
                        // in the HTML page path passed as its argument.
                        System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Tool/ChemicalExperiment/ChemicalExperiment.exe", @"Chemistry/Index.html");
                        break;
                    case EnumTeachingCommand.PhysicsCommand: // 物理实验
                        System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Tool/ChemicalExperiment/ChemicalExperiment.exe", @"phisic/Index.html");
                        break;
                    case EnumTeachingCommand.CircuitCommand: // 电路实验
                        System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Tool/CircuitExperiment/CircuitExperimentsV0.2.exe");
                        break;
                    case EnumTeachingCommand.AlcoholLampCommand:
                        // The lamp picture comes from the full-screen window's resources, keyed by
                        // the same text later set as the node's Name. FindResource throws when the
                        // key cannot be found. The node is then inserted like any other image
                        // through TeachingInsertMedia.
                        var bitmap = new ImageBrush(FullScreenManager.GetInstance().m_fullSreenWin.FindResource("酒精灯") as ImageSource);
                        ImageNode imgnode = new ImageNode(bitmap.ImageSource);
                        ImageNode insertimage = imgnode as ImageNode;
                        insertimage.Name = "酒精灯";
                        System.Windows.FrameworkElement fe1 = imgnode as ImageNode;
                        PageManager.GetInstance().TeachingInsertMedia(fe1);
                        break;
                }

            }
            /// <summary>
            /// Clears the open flag so the next AncientCommand builds a new poetry window instead
            /// of activating a closed one.
            /// </summary>
            private void AncientPoetry_Closed(object sender, EventArgs e)
            {
                m_isActivateancient = false;
            }
            /// <summary>
            /// Runs when the clock window closes, so ClockCommand creates a new window next time.
            /// </summary>
            private void WinTimepiece_Closed(object sender, EventArgs e)
            {
                m_isActivateTime = false;
            }
            /// <summary>
            /// Opens the teaching tool's insert popup, shifted 120 units left of where it would
            /// otherwise be placed.
            /// </summary>
            private void InsertType()
            {
                CommonMethod.POINT pointMouse = new CommonMethod.POINT();
                CommonMethod.GetMousePosition(ref pointMouse);
                double xOff = pointMouse.X - FullScreenManager.GetInstance().m_fullSreenWin.teachingTool.PopInsert.Width;
                FullScreenManager.GetInstance().m_fullSreenWin.teachingTool.PopInsert.HorizontalOffset = -120;
                FullScreenManager.GetInstance().m_fullSreenWin.teachingTool.PopInsert.IsOpen = true;
            }    //插入菜单（暂时不用可以直接打开媒体信息栏开始加载）
            /// <summary>
            /// Shows the resource panel on the system tab. With IsSearch false it toggles the
            /// popup. With true it forces the popup open, switches to the online tab and searches
            /// for the text ElementSelectorCommand reports as selected. Resources are rebuilt only
            /// when the popup ends up open, the teaching tool goes back to selection mode, and any
            /// exception is logged and swallowed.
            /// </summary>
            public void EjectResources(bool IsSearch)
            {
                try
                {
                    this.teachingResources.systemTab.IsSelected = true;

                    // A non-negative sum of the two widths makes this negative, and the next check
                    // then replaces it with -240. For widths 300 and 200 the result is -500, which
                    // becomes -240.
                    PopResoure.HorizontalOffset = -(PopTool.Width + fileMenu.Width);

                    if (PopResoure.HorizontalOffset < 0)
                    {
                        PopResoure.HorizontalOffset = -240;
                    }
                    if (!IsSearch)
                    {
                        PopResoure.IsOpen = !PopResoure.IsOpen;
                    }
                    else
                    {
                        PopResoure.IsOpen = true;
                        this.teachingResources.Online.IsSelected = true;
                        InputControl_ImportText(ElementSelectorCommand.GetInstance().SelectText);


                    }
                    // Rebuilding on each opening means the panel shows any folder changes made
                    // since it was last open.
                    if (PopResoure.IsOpen)
                        InitializeResources();

                    TeachingToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.SelectCommand);
                    FullScreenManager.GetInstance().state = EnumTeachingType.Select;
                    ((ToggleButton)TeachingToolCommand.GetInstance().m_teachingTool.btnSelect).IsChecked = true;
                }
                catch (Exception ex)
                {
                    DrawViewLog.WriteLog(ex.ToString());
                }
            }
            /// <summary>
            /// Clears the breadcrumb, combo box, file grid and caption map before refilling them.
            /// SystemResource adds each caption with Dictionary.Add, which throws on a key already
            /// present, so the map must be empty before each rebuild.
            /// </summary>
            private void InitializeResources()
            {
                //本地资源初始化
                this.teachingResources.system.Folder.Children.Clear();
                this.teachingResources.system.ComboboxName.Items.Clear();
                this.teachingResources.system.wplFolder.Children.Clear();
                this.tResources.Clear();
                this.SystemResource();
                //在线资源初始化
                this.OnlineResource();
                //收藏资源初始化
                this.CollecttionResource();
            }
            public void ResourcesHandler(object sender, RoutedEventArgs e)
            {
                e.Handled = true;
            }
            /// <summary>
            /// Fills the type combo box with an all-files entry followed by one entry per top-level
            /// folder of OpenSystemImage. If the folder cannot be listed, the error is logged and
            /// only the all-files entry remains.
            /// </summary>
            private void SystemResource()//本地资源初始化
            {
                //获取扫描文件路径
                DirectoryInfo folder = new DirectoryInfo(OpenSystemImage);
                FileSystemInfo[] files = null;

                //插入"所有文件"
                string str = Application.Current.FindResource("AllFile").ToString();
                this.teachingResources.system.ComboboxName.Items.Add(str);

                //获取所有文件夹名称
                try
                {
                    // Ordering by Extension puts entries with an empty extension, usually folders,
                    // before files. OrderBy is stable, so entries with equal extensions keep the
                    // order GetFileSystemInfos gave them.
                    files = ((FileSystemInfo[])folder.GetFileSystemInfos().OrderBy(x => x.Extension).ToArray());
                }
                catch (Exception ex)
                {
                    DrawViewLog.WriteLog(ex.ToString());
                    return;
                }

                foreach (FileSystemInfo info in files)
                {
                    if (((info.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden) || ((info.Attributes & FileAttributes.System) == FileAttributes.System))
                        continue;

                    // Exact equality means only entries whose attributes are Directory alone
                    // count. A folder that also carries, say, the Archive or ReadOnly flag is not
                    // added.
                    if (info.Attributes == FileAttributes.Directory)
                    {
                        //给资源类型的ComboBox插入类型名称;
                        string temp = string.Empty;
                        try
                        {
                            // A folder named Video looks up the resource key file_Video for a
                            // localized caption. When that key is missing, FindResource throws and
                            // the raw folder name is used instead.
                            temp = Application.Current.FindResource("file_" + info.Name).ToString();
                        }
                        catch
                        {
                            temp = info.Name;
                        }
                        this.teachingResources.system.ComboboxName.Items.Add(temp);
                        tResources.Add(temp, info.Name);
                    }
                }

                //ComboBox显示全部文件
                this.teachingResources.system.ComboboxName.SelectedIndex = 0;
            }
            /// <summary>
            /// Each handler is removed before it is added, which keeps exactly one subscription
            /// however often the panel is reopened. Recognized handwriting then flows into
            /// ImportText, and the pager's next and previous actions reach the online page
            /// handlers.
            /// </summary>
            private void OnlineResource()//在线资源初始化
            {
                //在线资源   添加手写输入按钮事件
                teachingResources.onLine.HandwritingInput.ImportText = (Action<string>)Delegate.Combine(Delegate.Remove(teachingResources.onLine.HandwritingInput.ImportText, new Action<string>(this.ImportText)), new Action<string>(this.ImportText));

                teachingResources.onLine.onlinePage.ActionbtnNext -= new Action<object>(this.OnlinePage_ActionbtnNext);
                teachingResources.onLine.onlinePage.ActionbtnPrev -= new Action<object>(this.OnlinePage_ActionbtnPrev);
                teachingResources.onLine.onlinePage.ActionbtnNext += new Action<object>(this.OnlinePage_ActionbtnNext);
                teachingResources.onLine.onlinePage.ActionbtnPrev += new Action<object>(this.OnlinePage_ActionbtnPrev);
            }
            /// <summary>
            /// Hooks the five collection category toggles; each of their handlers only marks the
            /// Checked event handled.
            /// </summary>
            private void CollecttionResource()//收藏资源初始化
            {
                //收藏
                teachingResources.collect.CollectionFlash.Checked += CollectionFlash_Checked;
                teachingResources.collect.CollectionImage.Checked += CollectionImage_Checked;
                teachingResources.collect.CollectionOther.Checked += CollectionOther_Checked;
                teachingResources.collect.CollectionVideo.Checked += CollectionVideo_Checked;
                teachingResources.collect.CollectionVoiceFrequency.Checked += CollectionVoiceFrequency_Checked;
            }
            private void CollectionVoiceFrequency_Checked(object sender, RoutedEventArgs e)
            {
                e.Handled = true;
            }
            private void CollectionVideo_Checked(object sender, RoutedEventArgs e)
            {
                e.Handled = true;
            }
            private void CollectionOther_Checked(object sender, RoutedEventArgs e)
            {
                e.Handled = true;
            }

            private void CollectionImage_Checked(object sender, RoutedEventArgs e)
            {
                e.Handled = true;
            }

            private void CollectionFlash_Checked(object sender, RoutedEventArgs e)
            {
                e.Handled = true;
            }
            /// <summary>
            /// Refills the file grid with the visible contents of one folder; an unreadable folder
            /// leaves the grid empty. Each entry is queued through Dispatcher.BeginInvoke, so the
            /// views appear after this method returns, in listing order.
            /// </summary>
            private void PanelAddButtom(DirectoryInfo directoryInfo)
            {
                teachingResources.system.wplFolder.Children.Clear();

                //获取扫描文件路径
                FileSystemInfo[] files = null;
                try
                {
                    files = ((FileSystemInfo[])directoryInfo.GetFileSystemInfos().OrderBy(PageMess => PageMess.Extension).ToArray());
                }
                catch (Exception ex)
                {
                    return;
                }

                foreach (FileSystemInfo info in files)
                {
                    if (((info.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden) || ((info.Attributes & FileAttributes.System) == FileAttributes.System))
                        continue;

                    //主内容
                    string ext = info.Extension.Replace('.', ' ').ToLower().Trim();
                    // The extension was normalized by turning the dot into a space, lowercasing
                    // and trimming, so .INI becomes ini. Such configuration files are kept out of
                    // the grid.
                    if (ext.ToLower() == "ini") continue;
                    // The lambda captures info from this iteration. Since C# 5 each foreach
                    // iteration has its own variable, so each queued action builds the view for
                    // its own entry.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        FileListView view = new FileListView(info);
                        view.MouseDown += FileListView_MouseDown;
                        this.teachingResources.system.wplFolder.Children.Add(view);
                    }));
                }
            }
            /// <summary>
            /// Handles a click on a ResourcesButton from the type list. A SelectIndex of 0 lists
            /// the resource root and clears the breadcrumb. Any other index lists the root
            /// subfolder named by the button's Tag, so a Tag of Video gives OpenSystemImage\Video.
            /// The grid is cleared before listing, so an unreadable folder leaves it empty.
            /// </summary>
            public void EnterFile(object sender, RoutedEventArgs e)
            {
                this.IsDown = false;
                DrawViewMedia.ResourcesButton x = sender as DrawViewMedia.ResourcesButton;

                FileSystemInfo[] files = null;


                string vPath = "";
                if (x.SelectIndex == 0)
                {
                    vPath = OpenSystemImage;
                    this.teachingResources.system.Folder.Children.Clear();
                }
                else
                {
                    vPath = OpenSystemImage + @"\" + x.Tag.ToString();
                }
                //点击details进入之后的本地资源初始化
                DirectoryInfo folder = new DirectoryInfo(vPath);
                try
                {
                    teachingResources.system.wplFolder.Children.Clear();
                    files = ((FileSystemInfo[])folder.GetFileSystemInfos().OrderBy(PageMess => PageMess.Extension).ToArray());

                }
                catch (Exception ex)
                {
                    return;
                }

                foreach (FileSystemInfo item in files)
                {
                    if ((item.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden ||
                            (item.Attributes & FileAttributes.System) == FileAttributes.System)
                        continue;

                    //忽略ini文件类型
                    string ext1 = item.Extension.Replace('.', ' ').ToLower().Trim();
                    if (ext1.ToLower() == "ini") continue;
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        FileListView view = new FileListView(item);
                        view.MouseDown += FileListView_MouseDown;
                        this.teachingResources.system.wplFolder.Children.Add(view);
                    }));
                }
                e.Handled = true;
            }
            /// <summary>
            /// Moves the browser one level up. It lists the folder in directoryPath, which is the
            /// parent of the folder now on screen, then moves directoryPath one more level up so
            /// the next return goes higher still. The pressed button leaves the breadcrumb, and the
            /// return button is disabled once the breadcrumb is empty.
            /// </summary>
            public void BtnReturn(object sender)
            {
                this.IsDown = false;
                DrawViewMedia.ResourcesButton x = sender as DrawViewMedia.ResourcesButton;
                FileSystemInfo[] files = null;


                DirectoryInfo folder = new DirectoryInfo(directoryPath);
                directoryPath = folder.Parent.FullName;
                //点击details进入之后的本地资源初始化
                try
                {

                    files = ((FileSystemInfo[])folder.GetFileSystemInfos().OrderBy(PageMess => PageMess.Extension).ToArray());
                    teachingResources.system.wplFolder.Children.Clear();
                    //找到当前本地资源
                    teachingResources.system.Folder.Children.Remove(x);

                }
                catch (Exception ex)
                {
                    return;
                }
                foreach (FileSystemInfo item in files)
                {
                    if ((item.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden ||
                            (item.Attributes & FileAttributes.System) == FileAttributes.System)
                        continue;
                    //忽略ini文件类型
                    string ext1 = item.Extension.Replace('.', ' ').ToLower().Trim();
                    if (ext1.ToLower() == "ini") continue;
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        FileListView view = new FileListView(item);
                        view.MouseDown += FileListView_MouseDown;
                        this.teachingResources.system.wplFolder.Children.Add(view);
                    }));
                }
                if (teachingResources.system.Folder.Children.Count == 0)
                {
                    teachingResources.system.BtnReturn.IsEnabled = false;
                }
            }
            /// <summary>
            /// Handles a press on an item in the local grid. Images start a drag at once, other
            /// files only mark the event handled, and folders are opened, added to the breadcrumb
            /// and listed.
            /// </summary>
            private void FileListView_MouseDown(object sender, MouseButtonEventArgs e)
            {
                //鼠标左键双击事件没有包含左键点击事件
                DrawViewMedia.FileListView filelistview = sender as DrawViewMedia.FileListView;
                FileSystemInfo[] files = null;

                //获取上次点击的文件夹名称 验证是否重复点击
                string[] arrname = filelistview.fileinfo.FullName.Split('\\');

                //鼠标点击内容重复跳过执行
                if (this.lastClickFolder == arrname[arrname.Length - 2])
                {
                    // A press on the same item as last time, compared by its folder and file name,
                    // is skipped and clears that memory, so the second press of a pair on one item
                    // is ignored. For C:\Res\Video\a.mp4 the pair is Video and a.mp4. Images
                    // return before the pair is recorded, so this check never skips them.
                    if (this.lastClickName == arrname[arrname.Length - 1])
                    {
                        this.lastClickFolder = null;
                        this.lastClickName = null;
                        return;
                    }
                }

                //检测文件类型
                string ext = Path.GetExtension(filelistview.fileinfo.FullName);
                // The same dot-to-space, lowercase and trim normalization as the listings.
                // photo.PNG becomes png, and any listed image type hands the press to the drag
                // handler; the single | evaluates every comparison but gives the same result as
                // ||.
                string ext3 = ext.Replace('.', ' ').ToLower().Trim();

                //图片类型点击，双击事件相同。直接执行MouseDown方法
                if (ext3.ToLower() == MediaFileType.jpg.ToString() |
                     ext3.ToLower() == MediaFileType.jpeg.ToString() |
                     ext3.ToLower() == MediaFileType.png.ToString() |
                     ext3.ToLower() == MediaFileType.bmp.ToString() |
                     ext3.ToLower() == MediaFileType.gif.ToString() |
                     ext3.ToLower() == MediaFileType.svg.ToString() |
                     ext3 == MediaFileType.dib.ToString() |
                     ext3 == MediaFileType.tif.ToString() |
                     ext3 == MediaFileType.tiff.ToString())
                {
                    FileListView_MouseLeftButtonDown(sender, e);
                    return;
                }

                // The loading indicator is shown before a folder is read and hidden again at the
                // end of the non-file branch.
                teachingResources.system.GirdGif.Visibility = Visibility.Visible;
                DirectoryInfo folder = new DirectoryInfo(filelistview.fileinfo.FullName);

                string[] arr1 = filelistview.fileinfo.FullName.Split('\\');
                lastClickName = arr1[arr1.Length - 1];
                lastClickFolder = arr1[arr1.Length - 2];

                if (filelistview.fileinfo is FileInfo)
                {
                    e.Handled = true;
                }
                else
                {
                    if (filelistview.fileinfo is DirectoryInfo)
                    {
                        try
                        {
                            // The first breadcrumb button is built with false and every later one
                            // with true; each gets Btn_Click so the breadcrumb can jump back to
                            // that folder.
                            if (this.teachingResources.system.Folder.Children.Count == 0)
                            {
                                //增加一个按钮对象
                                DrawViewMedia.ResourcesButton dir_btn = new DrawViewMedia.ResourcesButton(filelistview.fileinfo, false);
                                dir_btn.Click += this.Btn_Click;
                                this.teachingResources.system.Folder.Children.Add(dir_btn);
                            }
                            else
                            {
                                DrawViewMedia.ResourcesButton dir_btn = new DrawViewMedia.ResourcesButton(filelistview.fileinfo, true);
                                dir_btn.Click += this.Btn_Click;

                                this.teachingResources.system.Folder.Children.Add(dir_btn);

                            }

                            // directoryPath becomes the parent of the opened folder, which is the
                            // folder BtnReturn lists next.
                            directoryPath = folder.Parent.FullName;//获取当前文件上一级地址
                            teachingResources.system.wplFolder.Children.Clear();
                            files = ((FileSystemInfo[])folder.GetFileSystemInfos().OrderBy(PageMess => PageMess.Extension).ToArray());

                        }
                        catch (Exception ex)
                        {
                            return;
                        }

                        // Unlike the other listing methods, this loop adds the views directly on
                        // the current thread, so the grid is complete before the return button is
                        // enabled.
                        foreach (FileSystemInfo fsinfo in files)
                        {
                            if (((fsinfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden) || ((fsinfo.Attributes & FileAttributes.System) == FileAttributes.System))
                                continue;
                            //忽略ini文件类型
                            string ext1 = fsinfo.Extension.Replace('.', ' ').ToLower().Trim();
                            if (ext1.ToLower() == "ini") continue;
                            FileListView view = new FileListView(fsinfo);
                            view.MouseDown += this.FileListView_MouseDown;
                            teachingResources.system.wplFolder.Children.Add(view);
                        }
                        teachingResources.system.BtnReturn.IsEnabled = true;
                    }

                    teachingResources.system.GirdGif.Visibility = Visibility.Hidden;
                }
            }
            /// <summary>
            /// Handles a click on a breadcrumb button. It lists that folder and trims the
            /// breadcrumb so the clicked button is the last one left; a button holding a file only
            /// marks the event handled.
            /// </summary>
            private void Btn_Click(object sender, RoutedEventArgs e)
            {
                this.IsDown = false;
                DrawViewMedia.ResourcesButton dir_btn = sender as DrawViewMedia.ResourcesButton;
                FileSystemInfo[] files = null;

                DirectoryInfo folder = new DirectoryInfo(dir_btn.fileinfo.FullName);
                directoryPath = folder.Parent.FullName;
                if (dir_btn.fileinfo is FileInfo)
                {
                    e.Handled = true;
                    return;
                }
                if (dir_btn.fileinfo is DirectoryInfo)
                {
                    try
                    {
                        if (this.teachingResources.system.Folder.Children.Count != 0)
                        {
                            //增加一个“>”分隔符
                            DrawViewMedia.ResourcesButton sign = new DrawViewMedia.ResourcesButton(dir_btn.fileinfo, true);
                            this.teachingResources.system.Folder.Children.Add(sign);
                        }

                        //点击某个文件夹时增加改
                        DrawViewMedia.ResourcesButton dir_btns = new DrawViewMedia.ResourcesButton(dir_btn.fileinfo, false);
                        dir_btns.Click += this.Btn_Click;
                        // Everything after the clicked button's index is removed, including the
                        // button appended just above. RemoveAt shifts the rest down, so i steps
                        // back to test the same index again. With six children and a clicked index
                        // of 2, indexes 3 to 5 go and three remain. If the button is not found,
                        // IndexOf gives -1 and all children are removed.
                        int name = this.teachingResources.system.Folder.Children.IndexOf(dir_btn);
                        for (int i = 0; i < teachingResources.system.Folder.Children.Count; i++)
                        {
                            if (i > name)
                            {
                                teachingResources.system.Folder.Children.RemoveAt(i);
                                i--;
                            }
                        }
                        teachingResources.system.wplFolder.Children.Clear();
                        files = ((FileSystemInfo[])folder.GetFileSystemInfos().OrderBy(PageMess => PageMess.Extension).ToArray());

                    }
                    catch (Exception ex)
                    {
                        return;
                    }

                    foreach (FileSystemInfo info in files)
                    {
                        if (((info.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden) || ((info.Attributes & FileAttributes.System) == FileAttributes.System))
                            continue;
                        //忽略ini文件类型
                        string ext1 = info.Extension.Replace('.', ' ').ToLower().Trim();
                        if (ext1.ToLower() == "ini") continue;
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            FileListView view = new FileListView(info);
                            view.MouseDown += FileListView_MouseDown;
                            this.teachingResources.system.wplFolder.Children.Add(view);
                        }));
                    }

                }
                e.Handled = true;
            }
            /// <summary>
            /// Starts a copy drag of a local image and puts the same data on the clipboard. SVG and
            /// GIF files travel as a FileDrop path list and keep their file form, while other
            /// images are decoded and carried as a bitmap. The name test looks at the whole path,
            /// so any path containing svg or gif, even in a folder name, takes the file route.
            /// </summary>
            private void FileListView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    FileListView filelistview = sender as FileListView;
                    System.Windows.DataObject data = new System.Windows.DataObject();
                    Image img = new Image();


                    if (filelistview.fileinfo.FullName.ToLower().Contains(MediaFileType.svg.ToString()) ||
                        filelistview.fileinfo.FullName.ToLower().Contains(MediaFileType.gif.ToString()))
                    {
                        string[] path = { filelistview.fileinfo.FullName };
                        data.SetData(System.Windows.DataFormats.FileDrop, path);
                    }
                    else
                    {
                        var bimage = CommonMethod.GetBitmapImageByPath(filelistview.fileinfo.FullName);
                        img.Source = bimage;
                        data.SetData(System.Windows.DataFormats.Bitmap, img.Source);
                    }

                    // DoDragDrop returns only when the drag ends, so the clipboard is filled and
                    // the page's operatorCanvas shown after the drop. Passing true to
                    // SetDataObject keeps the data on the clipboard after the application exits.
                    System.Windows.DragDrop.DoDragDrop(((e.OriginalSource) as DependencyObject), data, DragDropEffects.Copy);
                    Clipboard.SetDataObject(data, true);
                    TeachingToolCommand.GetInstance().curPageNode.operatorCanvas.Visibility = Visibility.Visible;
                }
            }
            /// <summary>
            /// Keeps the downloader's reported value; DownLoadCompleted compares it with 19 to
            /// decide whether the pager buttons are enabled.
            /// </summary>
            private void DownLoadError(int error)
            {
                Downloaderror = error;

            }
            /// <summary>
            /// Receives each finished image's bytes and the total result count from the downloader.
            /// All UI work is posted to the grid's dispatcher, because WPF elements may be touched
            /// only on the thread that owns them. Each call adds one FileListBox, shows the pager
            /// grid and sets the scroll height to 490 once the total reaches 19, then refreshes the
            /// pager. Any exception in the posted action is swallowed.
            /// </summary>
            private void DownLoadCompleted(byte[] data, int total)
            {
                Action action = () =>
                {
                    try
                    {
                        if (data.Length < 0)
                        {
                            return;
                        }
                        FileListBox fileview = new FileListBox(data);
                        fileview.MouseLeftButtonDown += Img_MouseLeftButtonDown;
                        this.teachingResources.onLine.wplFolder.Children.Add(fileview);
                        this.DownLoadIndex++;
                        if (total >= 19)
                        {
                            this.teachingResources.onLine.grid.Visibility = Visibility.Visible;
                            this.teachingResources.onLine.OnlineScrollview.Height = 490;
                        }
                        try
                        {

                            this.teachingResources.onLine.onlinePage.btnNext.IsEnabled = false;
                            this.teachingResources.onLine.onlinePage.btnPrev.IsEnabled = false;
                            // Both buttons come back only when the last error value is 19 or more.
                            // Otherwise they stay off until GetPageIndex calls
                            // CheckPageChangedEnable on the next page change.
                            if (this.Downloaderror >= 19)
                            {
                                this.teachingResources.onLine.onlinePage.btnNext.IsEnabled = true;
                                this.teachingResources.onLine.onlinePage.btnPrev.IsEnabled = true;
                            }
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                        SetPager(total);
                    }
                    catch (Exception ex)
                    {
                    }
                };
                this.teachingResources.onLine.wplFolder.Dispatcher.BeginInvoke(action);
            }
            /// <summary>
            /// Drags a downloaded result as a bitmap and copies it to the clipboard; a result whose
            /// image is not set yet returns without a drag.
            /// </summary>
            private void Img_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    FileListBox fileview = sender as FileListBox;
                    System.Windows.DataObject data = new System.Windows.DataObject();
                    Image img = new Image();
                    if (fileview.contentSource == null) return;


                    img.Source = fileview.contentSource;
                    data.SetData(System.Windows.DataFormats.Bitmap, img.Source);
                    System.Windows.DragDrop.DoDragDrop(((e.OriginalSource) as DependencyObject), data, DragDropEffects.Copy);
                    Clipboard.SetDataObject(data, true);
                }
            }
            /// <summary>
            /// Starts a fresh online search for objText from page 1. It resets the pager fields and
            /// labels, clears the handwriting panel's recognized words and ink, empties the result
            /// grid and stops the current download. DownProcess then runs on a new thread so the UI
            /// thread is not blocked. Null or empty text does nothing.
            /// </summary>
            private void InputControl_ImportText(string objText)
            {
                try
                {
                    if (!string.IsNullOrEmpty(objText))
                    {
                        Downloaderror = 0;
                        pageIndex = 1;
                        PageTotal = 0;
                        this.teachingResources.onLine.HandwritingInput.WrapName.Children.Clear();
                        this.teachingResources.onLine.HandwritingInput.inkCanvas.Strokes.Clear();
                        teachingResources.onLine.onlinePage.pagetotal.Text = "0";
                        teachingResources.onLine.onlinePage.pageindex.Text = "1";
                        teachingResources.onLine.onlinePage.totalCount.Text = "0";

                        this.OneImportText = objText;
                        this.teachingResources.onLine.wplFolder.Children.Clear();
                        this.downLoadImage.Stop();
                        Thread oThread = new Thread(() => { this.downLoadImage.DownProcess(objText, 1); });
                        oThread.Start();
                    }
                }
                catch (Exception e)
                {
                    throw;
                }

            }
            /// <summary>
            /// Search started from the handwriting panel's ImportText action. It performs the same
            /// reset and page-1 download as InputControl_ImportText, except that the handwriting
            /// words and strokes are left in place.
            /// </summary>
            private void ImportText(string objText)
            {
                try
                {
                    if (!string.IsNullOrEmpty(objText))
                    {
                        Downloaderror = 0;
                        pageIndex = 1;
                        PageTotal = 0;
                        teachingResources.onLine.onlinePage.pagetotal.Text = "0";
                        teachingResources.onLine.onlinePage.pageindex.Text = "1";
                        teachingResources.onLine.onlinePage.totalCount.Text = "0";

                        // The query is kept so that the previous and next page handlers can repeat
                        // it for other pages.
                        this.OneImportText = objText;
                        this.teachingResources.onLine.wplFolder.Children.Clear();
                        this.downLoadImage.Stop();
                        Thread oThread = new Thread(() => { this.downLoadImage.DownProcess(objText, 1); });
                        oThread.Start();
                    }
                }
                catch (Exception e)
                {
                    throw;
                }


            }
            /// <summary>
            /// GetPageIndex lowers pageIndex by one for the - value. Reaching 0 resets the page to
            /// 1 without downloading. Any index of 1 or more stops the current download, resets the
            /// error value, clears the grid and fetches that page for the stored query.
            /// </summary>
            private void OnlinePage_ActionbtnPrev(object obj)
            {
                int index = this.GetPageIndex((string)obj);
                if (index < 1)
                {
                    this.teachingResources.onLine.onlinePage.pageindex.Text = "1";
                    this.pageIndex = 1;
                }
                else
                {
                    this.downLoadImage.Stop();
                    Downloaderror = 0;
                    this.teachingResources.onLine.wplFolder.Children.Clear();
                    // This download runs on its own thread, like the first-page searches.
                    string text = this.OneImportText;
                    Thread oThread = new Thread(() => { this.downLoadImage.DownProcess(text, index); });
                    oThread.Start();
                }
            }
            /// <summary>
            /// Mirror of the previous-page handler with an upper limit of 10. From page 10, + gives
            /// 11, the label and field are set back to 10 and no download starts; pages up to 10
            /// are fetched for the stored query.
            /// </summary>
            private void OnlinePage_ActionbtnNext(object obj)
            {
                int index = GetPageIndex((string)obj);
                if (index > 10)
                {
                    this.teachingResources.onLine.onlinePage.pageindex.Text = "10";
                    this.pageIndex = 10;
                }
                else
                {
                    this.downLoadImage.Stop();
                    Downloaderror = 0;
                    this.teachingResources.onLine.wplFolder.Children.Clear();
                    // The query is copied to a local first, so the thread searches the text as it
                    // was when the button was pressed, even if a new search replaces OneImportText
                    // meanwhile.
                    string text = this.OneImportText;
                    Thread oThread = new Thread(() => { this.downLoadImage.DownProcess(text, index); });
                    oThread.Start();
                }
            }
            /// <summary>
            /// Moves pageIndex by one for + or -, leaves it alone for any other value, shows it in
            /// the page label and refreshes the button states before returning it. Clamping to the
            /// allowed range is left to the callers.
            /// </summary>
            private int GetPageIndex(string pvalue)
            {
                switch (pvalue)
                {
                    case "+":

                        this.pageIndex++;
                        break;
                    case "-":
                        this.pageIndex--;
                        break;
                }
                this.teachingResources.onLine.onlinePage.pageindex.Text = this.pageIndex.ToString();
                this.CheckPageChangedEnable();
                return this.pageIndex;
            }
            /// <summary>
            /// Shows the total item count and the page count, which is the ceiling of totalcount
            /// over PageSize. With a PageSize of 20, 45 items give 2 full pages plus 1 for the
            /// remaining 5, so 3. A PageSize of 0 would throw DivideByZeroException.
            /// </summary>
            public void SetPager(int totalcount)
            {
                PageTotal = totalcount;
                teachingResources.onLine.onlinePage.totalCount.Text = PageTotal.ToString();
                teachingResources.onLine.onlinePage.pagetotal.Text = ((totalcount / PageSize) + ((totalcount % PageSize) == 0 ? 0 : 1)).ToString();
            }
            /// <summary>
            /// Next is enabled while pageIndex is below PageTotal, the stored item count, and Prev
            /// while pageIndex is above 1. Both stay off while PageTotal is 0, before any results
            /// arrive.
            /// </summary>
            private void CheckPageChangedEnable()
            {
                this.teachingResources.onLine.onlinePage.btnNext.IsEnabled = (this.pageIndex < this.PageTotal && this.PageTotal > 0);
                this.teachingResources.onLine.onlinePage.btnPrev.IsEnabled = (this.pageIndex > 1 && this.PageTotal > 0);
            }

            /// <summary>
            /// 关闭启动教学栏菜单，重置toggle状态
            /// </summary>
            public void ClosePopup(EnumTeachingCommand cmd = EnumTeachingCommand.DeskTopCommand)
            {
                // Nothing in the menu part runs before InitContrlInfo has set m_menuTool, but the
                // course vote popup is closed either way. cmd names the command being started, so
                // its own popup or toggle can stay. The three menu commands keep the main menu
                // open, while ToolBox and Reference keep only their toggles checked and still lose
                // their popups. Errors are logged.
                try
                {
                    if (m_menuTool != null)
                    {
                        if (popupMenu != null)
                        {
                            switch (cmd)
                            {
                                case EnumTeachingCommand.MenuCommand:
                                case EnumTeachingCommand.MenuOpenPPTCommand:
                                case EnumTeachingCommand.MenuOpenPDFCommand://这些命令不关闭菜单栏
                                    break;
                                default:
                                    ((ToggleButton)m_menuTool.btnMenu).IsChecked = false;
                                    popupMenu.IsOpen = false;
                                    break;
                            }
                        }
                        if (PopTool != null)
                        {
                            PopTool.IsOpen = false;
                            if (cmd != EnumTeachingCommand.ToolBoxCommand)
                                ((ToggleButton)m_menuTool.btnToolBox).IsChecked = false;
                        }
                        if (PopResoure != null)
                        {
                            PopResoure.IsOpen = false;
                            // Closing the resource panel makes sure at least one page exists,
                            // adding a white page at index 0 when the list is empty. It then hides
                            // the current page's operatorCanvas, which the drag handlers had
                            // shown.
                            if (TeachingPages.Count == 0)
                                PageToolCommand.GetInstance().AddPage(0, new SolidColorBrush(Colors.White));
                            TeachingToolCommand.GetInstance().curPageNode.operatorCanvas.Visibility = Visibility.Collapsed;
                            if (cmd != EnumTeachingCommand.ReferenceCommand)
                                ((ToggleButton)m_menuTool.btnReference).IsChecked = false;
                        }
                    }
                    SiderMenuCommand.GetInstance().m_votetool.popupCourseware.IsOpen = false;
                }
                catch (Exception ex)
                {
                    DrawViewLog.WriteLog(ex.ToString());
                }
            }
            /// <summary>
            /// Sets the open flag of the tool window named by Menuenum to CloseState; any other
            /// enum value changes nothing. Clearing a flag makes the matching command create a new
            /// window next time instead of activating the old one.
            /// </summary>
            public void CloseWindow(bool CloseState, MenuToolEnum.ResourcesUserControl Menuenum)
            {
                if (Menuenum == MenuToolEnum.ResourcesUserControl.Clock)
                {
                    m_isActivateTime = CloseState;
                }
                else if (Menuenum == MenuToolEnum.ResourcesUserControl.Screenshot)
                {
                    m_isActivate = CloseState;
                }
                else if (Menuenum == MenuToolEnum.ResourcesUserControl.Overspread)
                {
                    m_isActivateMaskTool = CloseState;
                }
                else if (Menuenum == MenuToolEnum.ResourcesUserControl.whiteBoard)
                {
                    m_isActivatewhiteBoard = CloseState;
                }
            }

            //公共服务

            public void BuildQRCode()
            {
                // Renders all pages as PNG files into the Share folder under the temporary path,
                // then invokes ShareAction if one is set.
                string tempFilePath = CommonVariable.s_TempFilePath + "Share";
                this.SaveImg(tempFilePath, ".png");
                ShareAction?.Invoke();
            }
            /// <summary>
            /// Writes one image per teaching page into the folder filename, named 0, 1, 2 and so on
            /// plus suffix. A missing folder is created, and an existing one is passed to
            /// DrawView's DeleteDir first.
            /// </summary>
            public void SaveImg(string filename, string suffix = ".png")
            {
                if (!System.IO.Directory.Exists(filename))
                {
                    System.IO.Directory.CreateDirectory(filename);
                }
                else
                {
                    DrawView.GetInstance().DeleteDir(filename, true);
                }

                // The pages are copied into a new collection so the loop walks a fixed snapshot;
                // changing an ObservableCollection while enumerating it directly throws.
                ObservableCollection<PageNode> tempTeachingPages = new ObservableCollection<PageNode>(TeachingPages);
                int fileNumber = 0;
                foreach (PageNode pageNode in tempTeachingPages)
                {
                    // In a PPT show the page's preview thumbnail is saved, and if that fails the
                    // page's ink is rendered instead. Outside a show the rendered page is saved,
                    // and a failure is only logged.
                    if (IsPPTShow)//PPT文件，需要将PPT缩略图保存本地就可以[确定]
                    {
                        try
                        {
                            BitmapHelp.SaveToFile(filename + "/" + fileNumber + suffix, pageNode.pagePreviewThumb.contentSource);
                        }
                        catch
                        {
                            //PPT打开文件时，未加载到缩略图，画板中没有，直接保存原始界面[确定]
                            byte[] arrBmp = BitmapHelp.InkConvertToBy(pageNode);
                            BitmapHelp.SaveToFile(filename + "/" + fileNumber + suffix, arrBmp);

                        }

                    }
                    else
                    {
                        try
                        {
                            byte[] arrBmp = BitmapHelp.InkConvertToBy(pageNode);
                            BitmapHelp.SaveToFile(filename + "/" + fileNumber + suffix, arrBmp);
                        }
                        catch (Exception ex)
                        {
                            DrawViewLog.WriteLog("保存当前画布上图形至当前路径下" + ex.Message);
                        }
                    }
                    // The number advances even when a page failed, so file numbers always match
                    // page positions: if page 1 fails, the folder holds 0.png and 2.png.
                    fileNumber++;
                }
            }
            /// <summary>
            /// Single-page version of SaveImg for the current page, always written as
            /// pagePreviewThumb plus suffix into a newly created or emptied folder.
            /// </summary>
            public void SaveImgCur(string filename, string suffix = ".png")
            {
                if (!System.IO.Directory.Exists(filename))
                {
                    System.IO.Directory.CreateDirectory(filename);
                }
                else
                {
                    DrawView.GetInstance().DeleteDir(filename, true);
                }

                PageNode pageNode = FullScreenManager.GetInstance().teachingPageNode.curPageNode;

                if (IsPPTShow)//PPT文件，需要将PPT缩略图保存本地就可以[确定]
                {
                    try
                    {
                        BitmapHelp.SaveToFile(filename + "/pagePreviewThumb" + suffix, pageNode.pagePreviewThumb.contentSource);
                    }
                    catch
                    {
                        //PPT打开文件时，未加载到缩略图，画板中没有，直接保存原始界面[确定]
                        byte[] arrBmp = BitmapHelp.InkConvertToBy((Canvas)pageNode);
                        BitmapHelp.SaveToFile(filename + "/pagePreviewThumb" + suffix, arrBmp);

                    }

                }
                else
                {
                    try
                    {
                        byte[] arrBmp = BitmapHelp.InkConvertToBy((Canvas)pageNode);
                        BitmapHelp.SaveToFile(filename + "/pagePreviewThumb" + suffix, arrBmp);
                    }
                    catch (Exception ex)
                    {
                        DrawViewLog.WriteLog("保存当前画布上图形至当前路径下" + ex.Message);
                    }
                }
            }

            /// <summary>
            /// Posts buffer as a multipart/form-data upload to the fileupload endpoint under the
            /// service root in api. It returns the response body as text, or an empty string when
            /// anything fails. The media type sends an app field before the file part, while image
            /// and flash send only a file part named image.
            /// </summary>
            public string invoke(byte[] buffer, EnumUpload upload = EnumUpload.media)
            {
                string api = "http://127.0.0.1:5008";
                try
                {

                    string url = api + "/api/common/fileupload";

                    HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                    request.Method = "POST";
                    request.Accept = "application/json, text/javascript, */*; q=0.01";
                    // -1 equals Timeout.Infinite, so the request waits for the server without a
                    // time limit.
                    request.Timeout = -1;
                    request.KeepAlive = true;
                    // The boundary is made from the current tick count in hex, a value unlikely to
                    // occur inside the uploaded bytes.
                    string boundary = "----" + DateTime.Now.Ticks.ToString("x");
                    request.ContentType = string.Format("multipart/form-data; boundary={0}", boundary);

                    string bodyTemp = string.Empty;
                    string _tempFilePath = @"tempScreenshot.png";
                    switch (upload)
                    {
                        case EnumUpload.image:
                            bodyTemp = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"image\"; filename=\"{0}\"\r\nContent-Type: image/png\r\n\r\n";
                            break;
                        case EnumUpload.flash:
                            bodyTemp = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"image\"; filename=\"{0}\"\r\nContent-Type: image/png\r\n\r\n";
                            break;
                        case EnumUpload.media:
                            bodyTemp = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"app\"\r\n\r\n" + api + "\r\n" +
                                "--" + boundary + "\r\nContent-Disposition: form-data; name=\"media\"; filename=\"{0}\"\r\nContent-Type: application/octet-stream\r\n\r\n";
                            break;
                    }

                    // String.Format fills {0} with upload, its first argument; the file name
                    // argument has no placeholder, so the part always declares the file name
                    // upload. For an upload value outside the three cases bodyTemp stays empty,
                    // and only the data and the closing boundary are sent.
                    var body = String.Format(bodyTemp, "upload", Path.GetFileName(_tempFilePath));
                    var postHeaderBytes = Encoding.UTF8.GetBytes(body);
                    var boundarybytes = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
                    // ContentLength must equal exactly the bytes written below: header part, file
                    // data and closing boundary. A 300-byte header, 10000 data bytes and a 30-byte
                    // trailer give 10330.
                    var length = postHeaderBytes.Length + buffer.Length + boundarybytes.Length;
                    request.ContentLength = length;

                    Stream requestStream = request.GetRequestStream();
                    requestStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);
                    requestStream.Write(buffer, 0, buffer.Length);
                    requestStream.Write(boundarybytes, 0, boundarybytes.Length);
                    requestStream.Close();
                    HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        return reader.ReadToEnd();
                    }
                }
                catch (Exception ex)
                {
                }
                return string.Empty;
            }

            /// <summary>
            /// Sends the strings in arr, turned into JSON by
            /// CommonHttpWebRequest.ReturnStrByParams, to the filegeneshare endpoint. It returns
            /// the reply's data field when its success field is true. An unsuccessful reply or any
            /// failure while sending or reading gives an empty string, and null comes back only if
            /// building the request itself throws.
            /// </summary>
            public string InvokeWebGetPost(string[] arr)
            {
                try
                {
                    string url = "http://127.0.0.1:5008/api/common/filegeneshare";

                    //构造一个Web请求的对象
                    string str = string.Empty;
                    HttpWebRequest webRequest = WebRequest.Create(url) as HttpWebRequest;
                    webRequest.Method = "POST";
                    webRequest.ContentType = "application/json";
                    string jsonParas = CommonHttpWebRequest.ReturnStrByParams(arr, null);

                    try
                    {
                        using (StreamWriter dataStream = new StreamWriter(webRequest.GetRequestStream()))//由HTTP服务器发出请求
                        {
                            //将请求的字符串数据写到流中
                            dataStream.Write(jsonParas);
                            dataStream.Close();
                        }

                        //发送请求并获取相应回应数据
                        HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse;
                        //直到request.GetResponse()程序才开始向目标网页发送Post请求
                        string resultContentType = response.ContentEncoding;
                        // When the response names no content encoding, the body is read as UTF-8.
                        if (resultContentType == null || resultContentType.Length < 1)
                        {
                            resultContentType = "UTF-8";
                        }
                        StreamReader responseReader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(resultContentType));

                        string str1 = responseReader.ReadToEnd();
                        JObject obj = (JObject)JsonConvert.DeserializeObject(str1);

                        // Any exception while reading or parsing the reply lands in the inner
                        // catch, so str stays empty.
                        if ((bool)obj["success"])
                        {
                            str = obj["data"].ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    return str;
                }
                catch
                {
                    return null;
                }
            }
            /// <summary>
            /// GDI function that frees the bitmap handle createQRCode gets from GetHbitmap.
            /// </summary>
            [DllImport("gdi32")]
            private static extern int DeleteObject(IntPtr o);
            /// <summary>
            /// Encodes content as a QR code of width by height pixels with ZXing, with no
            /// quiet-zone margin, UTF-8 text and no ECI segment, and returns a WPF BitmapSource.
            /// The GDI bitmap from GetHbitmap is copied into the BitmapSource before its handle is
            /// released with DeleteObject. The garbage collector does not free GDI handles, so each
            /// call would otherwise keep one.
            /// </summary>
            public ImageSource createQRCode(string content, int width, int height)
            {
                ZXing.QrCode.QrCodeEncodingOptions qrCodeEncodingOptions = new ZXing.QrCode.QrCodeEncodingOptions { DisableECI = true, CharacterSet = "UTF-8", Width = width, Height = height,Margin=0 };
                EncodingOptions operations;
                BarcodeWriter barcodeWriter = null;

                operations = qrCodeEncodingOptions;

                barcodeWriter = new BarcodeWriter();
                barcodeWriter.Format = BarcodeFormat.QR_CODE;
                barcodeWriter.Options = operations;
                System.Drawing.Bitmap qrCodeImage = barcodeWriter.Write(content);

                IntPtr ip;
                ip = qrCodeImage.GetHbitmap();

                BitmapSource bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(ip, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                DeleteObject(ip);//不删除，会出问题
                return bitmapSource;
            }

            /// <summary>
            /// Exports every page as numbered PNG files, starting at 1.png, into a new desktop
            /// folder under the printExport caption, in a subfolder named from the current time
            /// down to the second. pError counts pages that failed to render or save, and their
            /// numbers are skipped.
            /// </summary>
            public void SaveFileImgToDesktop()
            {
                string folderName = DateTime.Now.ToString("yyyyMMddhhmmss");
                string filename = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop).Trim() + "/" + Application.Current.FindResource("printExport").ToString() + "/" + folderName;
                if (!System.IO.Directory.Exists(filename))
                {
                    System.IO.Directory.CreateDirectory(filename);
                }
                else
                {
                    DrawView.GetInstance().DeleteDir(filename, true);
                }

                ObservableCollection<PageNode> tempTeachingPages = new ObservableCollection<PageNode>(TeachingPages);
                int fileNumber = 1, pError = 0;

                foreach (PageNode pageNode in tempTeachingPages)
                {
                    try
                    {
                        byte[] arrBmp = BitmapHelp.InkConvertToBy(pageNode);
                        BitmapHelp.SaveToFile(filename + "/" + fileNumber + ".png", arrBmp);
                    }
                    catch (Exception ex)
                    {
                        DrawViewLog.WriteLog("保存当前画布上图形至当前路径下" + ex.Message);
                        pError++;
                    }
                    fileNumber++;
                }
                // The prompt is shown through the UI dispatcher after all pages are written.
                // printPagePrompt's placeholder is filled with the printExport folder caption, so
                // the message names where the files went.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    string message = Application.Current.FindResource("printPagePrompt").ToString();
                    message = string.Format(message, Application.Current.FindResource("printExport").ToString());
                    // When every page failed (fileNumber - 1 equals pError) the failure message is
                    // shown; a partial failure still shows the normal prompt.
                    if (pError > 0)
                        if (fileNumber - 1 == pError)
                            message = Application.Current.FindResource("printFail").ToString();
                    MessageBoxEx.TimeShow(message);
                }));

            }
        #endregion

    }
}
