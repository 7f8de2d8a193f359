/*
 * Receives raw HID reports from a touch-screen digitizer and turns vendor-specific button reports
 * into actions. Hook takes each WM_INPUT message, pulls out the report bytes and passes them to
 * AnalyzeByte. AnalyzeByte matches fixed byte positions and then does one of two things. It either
 * acts at once, by starting or activating helper programs, minimizing the foreground window or
 * switching the PowerPoint slide-show pointer, or it picks an operation code and sends it with
 * SendMessage to a viewer window found by title. IsSameMsg drops repeats through the shared
 * lastAccessTime field, and a custom message makes Hook reload the shared settings object.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;
using System.Xml.Serialization;
using System.Collections.Generic;
using RawInput = Linearstar.Windows.RawInput;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using System.Runtime.InteropServices;

namespace HidService
{
    public partial class MainWindow
    {
        /// <summary>
        /// Win32 WM_COMMAND message id. The show-desktop branch sends it to the taskbar window
        /// (class Shell_TrayWnd) with command id 419 as wParam.
        /// </summary>
        private const uint WM_COMMAND = 0x0111;

        private string X_Sum;
        private string Y_Sum;

        /// <summary>
        /// Created in the constructor. It stays null if the AccessUSB constructor throws, because
        /// that exception is swallowed there.
        /// </summary>
        private Calibration.AccessUSB m_AccessUSB;

        /// <summary>
        /// Time of the last IsSameMsg call. It starts at DateTime.MinValue, so the first report is
        /// never treated as a repeat.
        /// </summary>
        private DateTime lastAccessTime;
        /// <summary>
        /// Path handed to ConfigurationManager.OpenExeConfiguration in GetConfigValue, which reads
        /// the settings file at this path with .config appended. The path is built once, when the
        /// type loads, under the user's local application data folder.
        /// </summary>
        static private string S_TempFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData).Trim() + "\\DrawView\\.temp\\xxxUninstaller.exe";
        /// <summary>
        /// Handles collected by handler. The list is static and shared by every instance, and
        /// nothing here clears it, so each enumeration that uses handler appends to whatever
        /// earlier ones left.
        /// </summary>
        static private List<IntPtr> windowList = new List<IntPtr>();
        /// <summary>
        /// Right-hand icon shown by the 0x33 report. Together with touchTriggerWindowleft it holds
        /// only the most recent pair, and the 0x32 report closes the pair these fields point to.
        /// </summary>
        private TouchTriggerIcon touchTriggerWindow;
        private TouchTriggerIcon touchTriggerWindowleft;
        //获取系统屏幕大小
        static double screenWidth = SystemParameters.PrimaryScreenWidth;
        /// <summary>
        /// Both sizes are read once, at type load, from the primary screen in device-independent
        /// units. Later resolution changes are therefore not seen by the icon placement in
        /// AnalyzeByte.
        /// </summary>
        static double screenHeight = SystemParameters.PrimaryScreenHeight;


        /// <summary>
        /// Mirror of the Win32 RAWINPUTDEVICE layout. The MarshalAs attributes fix the two usage
        /// fields at 2 bytes each and dwFlags at 4 bytes, followed by a pointer-sized window
        /// handle. The registration in MainWindow_SourceInitialized goes through the RawInput
        /// library, not through this struct.
        /// </summary>
        public struct RAWINPUTDEVICE
        {
            [MarshalAs(UnmanagedType.U2)]
            public ushort usUsagePage;
            [MarshalAs(UnmanagedType.U2)]
            public ushort usUsage;
            [MarshalAs(UnmanagedType.U4)]
            public int dwFlags;
            public IntPtr hwndTarget;
        }

        /// <summary>
        /// Returns the live static list rather than a copy, so callers also see entries handler
        /// adds later.
        /// </summary>
        public static List<IntPtr> getAllWindows()
        {
            return windowList;
        }
        /// <summary>
        /// Callback shaped like a window-enumeration procedure. It records each handle it is given
        /// and returns true, which tells the enumerator to go on to the next window.
        /// </summary>
        public static bool handler(IntPtr hWnd, int lParam)
        {
            windowList.Add(hWnd);
            return true;
        }

        /// <summary>
        /// Command 6 minimizes the window. The minimize shortcut calls this only after the
        /// foreground window has been checked against the shell windows.
        /// </summary>
        private static void MinimizeWindow(IntPtr handle)
        {
            CommunicationHelper.ShowWindow(handle, 6);//SW_MINIMIZE
        }

        int num = 0;
        List<int> touchIDList = new List<int>();
        TouchPointInfo oldtouchinfo = new TouchPointInfo() { TouchPointX = 0, TouchPointY = 0 };//记录当前的触摸点

        /// <summary>
        /// InitializeComponent runs outside the try, so XAML load errors still propagate. Only the
        /// event wiring and the AccessUSB creation are guarded.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            try
            {
                // The hook is attached in SourceInitialized because the window handle does not
                // exist before then. The event is subscribed before AccessUSB is created, so input
                // is still received if that creation throws.
                SourceInitialized += new EventHandler(MainWindow_SourceInitialized);
                m_AccessUSB = new Calibration.AccessUSB();
            }
            catch { }
        }

        /// <summary>
        /// Runs once the native handle exists. It keeps the window off the taskbar, registers for
        /// touch-screen raw input and hooks the message loop so that Hook sees WM_INPUT.
        /// </summary>
        private void MainWindow_SourceInitialized(object sender, EventArgs e)
        {
            var winInteropHelper = new WindowInteropHelper(this);
            var hWnd = winInteropHelper.Handle;

            // SetWindowLong replaces the whole extended-style value, so the window ends up with
            // only the tool-window style. Tool windows are left out of the taskbar and the Alt+Tab
            // list.
            CommunicationHelper.SetWindowLong(hWnd, -20, 0x80);//GWL_EXSTYLE, WS_EX_TOOLWINDOW

            // Usage page 0x0D with usage 0x04 is the Touch Screen usage on the HID Digitizer page,
            // so only touch-screen collections are requested.
            var rawInputDevice = new Linearstar.Windows.RawInput.HidUsageAndPage(0x0D, 0x04);
            // InputSink makes Windows deliver WM_INPUT to hWnd even when this window is not in the
            // foreground. Panel buttons are therefore handled while other programs have focus.
            Linearstar.Windows.RawInput.RawInputDevice.RegisterDevice(rawInputDevice, RawInput.RawInputDeviceFlags.InputSink, hWnd);
            var hs = HwndSource.FromHwnd(hWnd);
            // The hook stays attached for the life of the HwndSource. Hiding the window does not
            // destroy its handle, so input keeps arriving after Image_MouseUp.
            hs.AddHook(new HwndSourceHook(Hook));
        }

        private void Image_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Hide, unlike Close, keeps the window and its native handle alive, so the raw-input
            // registration and the hook stay active.
            Hide();
        }

        /// <summary>
        /// 接收消息
        /// </summary>
        IntPtr Hook(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam, ref bool handled)
        {
            #region 接收USB消息
            // Raw-input path. Every exception raised while decoding or parsing is swallowed by the
            // catch below, so a malformed report or a failing process or COM call in AnalyzeByte
            // ends only that one report and not the message loop. This includes a report too short
            // for the fixed indexes.
            if (msg == MSGPara.WM_INPUT)
            {
                try
                {
                    // lparam carries the raw-input handle, and FromHandle reads the report data it
                    // refers to.
                    var data = RawInput.RawInputData.FromHandle(lparam);

                    // 根据条件，转到 HID 数据类型
                    if (data.Header.Type == RawInput.RawInputDeviceType.Hid)
                    {
                        // Only HID-type input is parsed; keyboard and mouse raw input is ignored.
                        // The cast matches the header type checked just above.
                        var hidData = (RawInput.RawInputHidData)data;

                        // 在这里，访问 HID 数据部分
                        var hid = hidData.Hid;
                        // RawData holds the report bytes that AnalyzeByte reads by fixed position.
                        byte[] bt = hid.RawData;
                        AnalyzeByte(bt);
                    }
                }
                catch (Exception) { }
            }
            #endregion 接收USB消息
            else if (msg == 6074)
            {
                // Custom message number 6074 reloads the settings from disk into the shared
                // DoubleBoardHelpher.setting. The custom-key branch of AnalyzeByte reads that
                // object.
                XmlSerializer xmlSerializer = new XmlSerializer(new Setting().GetType());

                // Dropping the last 12 characters leaves just the folder only when the file name
                // plus its leading separator is exactly 12 characters long. Remove also needs
                // setting_path to be at least 12 characters, and this check runs outside the try.
                if (Directory.Exists(DoubleBoardHelpher.setting_path.Remove(DoubleBoardHelpher.setting_path.Length - 12)) && File.Exists(DoubleBoardHelpher.setting_path))
                    try
                    {
                        // Deserializing builds a whole new Setting object, so any field missing
                        // from the XML takes Setting's default value instead of keeping the old
                        // one.
                        using (Stream fs = new FileStream(DoubleBoardHelpher.setting_path, FileMode.Open, FileAccess.Read))
                        {
                            // If the file cannot be opened or read, the previous settings object is kept.
                            DoubleBoardHelpher.setting = (Setting)xmlSerializer.Deserialize(fs);
                            fs.Close();
                            fs.Dispose();
                        }
                    }
                    catch (Exception) { }
            }
            // Always returns zero and never sets handled, so every message, WM_INPUT included,
            // continues through WPF's normal handling.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Parses one HID report by fixed byte positions. Reading bt[10] means any report shorter
        /// than 11 bytes throws, and Hook's catch absorbs that. Launch-type keys act directly and
        /// return. The others pick an EnumOperate value eo, which is delivered by one SendMessage
        /// at the end.
        /// </summary>
        public void AnalyzeByte(byte[] bt)
        {
            List<TouchPointInfo> touchList = new List<TouchPointInfo>();
            // eo starts as None. A path that reaches the final send after IsSameMsg reported a
            // repeat, or through a branch that sets nothing, sends None's numeric value.
            DoubleBoardHelpher.EnumOperate eo = DoubleBoardHelpher.EnumOperate.None;
            int mode = 0;
            TouchPointInfo tp = new TouchPointInfo();
            #region 快捷键解析 原来底层数据慢慢加上的 hardcode

            // Header gate: any report that fails these four byte tests is ignored and nothing is
            // sent. Throughout the branches below, bt[5] values 0x1f and 0x1e are accepted alike.
            if (bt[0] == 0x02 && bt[1] == 0x80 && bt[2] == 0x00 && bt[10] == 0x01)
            {

                // This first chain handles keys that start or switch programs, or minimize a
                // window, and returns at once. No operation code is sent for them.
                if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x40)
                {
                    #region 批注/推送 1E/1F(01.23)
                    // IsSameMsg is checked before acting and also stamps the current time, so a
                    // second report of the same press within 50 ms returns without launching
                    // twice.
                    if (IsSameMsg())
                        return;
                    // Starts a new drawing instance on every accepted press; StartDrawView does
                    // not look for one already running.
                    StartDrawView();
                    return;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x04)
                {
                    #region 校准
                    if (IsSameMsg())
                        return;
                    // Brings an existing calibration tool from the install folder to the front, or
                    // else starts one.
                    OpenCalibration();
                    return;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x38)
                {
                    #region boardview
                    if (IsSameMsg())
                        return;
                    OpenVisualPresenter();
                    return;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x39)
                {
                    #region 实物展示
                    if (IsSameMsg())
                        return;
                    OpenScreenTranscribe();
                    return;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x45)
                {
                    #region 最小化
                    if (IsSameMsg())
                        return;
                    // Collects the shell windows the minimize key must leave alone: the tray-icon
                    // window class, the desktop, the taskbar and a window found by its exact
                    // title. FindWindow returns 0 when nothing matches.
                    int tryWindowHandle = CommunicationHelper.FindWindow("TryIconWindowClass", null);
                    IntPtr ptr = IntPtr.Zero;
                    // Walks the top-level windows of class Progman until one hosts a
                    // SHELLDLL_DefView child. Passing the previous Progman as the child-after
                    // argument continues the search from there. desktopptr ends on that window, or
                    // on zero if none has the child.
                    IntPtr desktopptr = CommunicationHelper.FindWindowEx(IntPtr.Zero, IntPtr.Zero, "Progman", null);
                    while (desktopptr.ToInt32() != 0)
                    {
                        ptr = CommunicationHelper.FindWindowEx(desktopptr, IntPtr.Zero, "SHELLDLL_DefView", null);
                        if (ptr.ToInt32() != 0)
                        {
                            break;
                        }
                        else
                        {
                            desktopptr = CommunicationHelper.FindWindowEx(IntPtr.Zero, desktopptr, "Progman", null);
                        }
                    }

                    int taskbarWindowHandle = CommunicationHelper.FindWindow("Shell_TrayWnd", null);
                    // The handles are compared as 32-bit integers, and a match with any excluded
                    // window leaves the focus untouched.
                    IntPtr foreWindow = CommunicationHelper.GetForegroundWindow();
                    int gestureWindowHandle = CommunicationHelper.FindWindow(null, "手势之道");

                    if (taskbarWindowHandle == foreWindow.ToInt32())
                        return;
                    if (tryWindowHandle == foreWindow.ToInt32())
                        return;
                    if (desktopptr.ToInt32() == foreWindow.ToInt32())
                        return;
                    if (gestureWindowHandle == foreWindow.ToInt32())
                        return;

                    // Any other foreground window is minimized, whichever program owns it.
                    MinimizeWindow(foreWindow);
                    return;
                    #endregion
                }
                else if (bt[4] == 0x00 && bt[5] == 0x50 && bt[6] == 0)
                {
                    // Keys with bt[4]=0x00 and bt[5] 0x50 or 0x4f select the front-page or
                    // next-page code. This chain ends here, and a separate if chain follows.
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_FRONTPAGE;
                }
                else if (bt[4] == 0x00 && bt[5] == 0x4f && bt[6] == 0)
                {
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_NEXTPAGE;
                }

                // Second chain, independent of the first. An eo set just above still passes
                // through these tests, and none of them matches bt[4]=0x00, so that value reaches
                // the final send unchanged.
                if (bt[4] == 0x02 && bt[5] == 0x22 && bt[6] == 0x10)
                {
                    #region 漫游手势
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_ROAM_GESTURE;
                    #endregion
                }
                else if (bt[4] == 0x02 && bt[5] == 0x22 && bt[6] == 0x08)
                {
                    #region 橡皮擦
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_ERASE;
                    #endregion
                }
                else if (bt[4] == 0x02 && bt[5] == 0x22 && bt[6] == 0x15)
                {
                    #region 红笔架
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_REDPENRACK;
                    #endregion
                }
                else if (bt[4] == 0x02 && bt[5] == 0x22 && bt[6] == 0x1a)
                {
                    #region 白笔架
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_WHITEPENRACK;
                    #endregion
                }
                else if (bt[4] == 0x02 && bt[5] == 0x22 && bt[6] == 0x05)
                {
                    #region 蓝笔架
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_BLUEPENRACK;
                    #endregion
                }
                else if (bt[4] == 0x02 && bt[5] == 0x22 && bt[6] == 0xf2)
                {
                    #region 打开软件
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_OPENSOFTWARE;
                    #endregion
                }
                else if (bt[4] == 0x02 && bt[5] == 0x22 && bt[6] == 0x20)
                {
                    #region 手写输入
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_TEXTINPUT;
                    #endregion
                }
                else if (bt[4] == 0x02 && bt[5] == 0x22 && bt[6] == 0x21)
                {
                    #region 打开软件1 Hardcoded software
                    // Uses the same operation code as the 0xf2 key.
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_OPENSOFTWARE;
                    #endregion
                }
                else if (bt[4] == 0x02 && bt[5] == 0x22 && bt[6] == 0x22)
                {
                    #region 自定义按键1
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_CUSTOMKEY1;
                    #endregion
                }
                else if (bt[4] == 0x02 && bt[5] == 0x22 && bt[6] == 0x23)
                {
                    #region 自定义按键2
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_CUSTOMKEY2;
                    #endregion
                }
                else if (bt[4] == 0x02 && bt[5] == 0x22 && bt[6] == 0x24)
                {
                    #region 自定义按键3
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_CUSTOMKEY3;
                    #endregion
                }
                else if (bt[4] == 0x02 && bt[5] == 0x2e && bt[6] == 0x00)
                {
                    // Zoom keys use bt[5] 0x2e or 0x2d with bt[6] zero, and the rotate keys below
                    // use bt[4]=0x01 with bt[5] 0x0F or 0x0E.
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_ZOOMIN;
                }
                else if (bt[4] == 0x02 && bt[5] == 0x2d && bt[6] == 0x00)
                {
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_ZOOMOUT;
                }
                else if (bt[4] == 0x01 && bt[5] == 0x0F && bt[6] == 0x00)
                {
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_LEFTROTATE;
                }
                else if (bt[4] == 0x01 && bt[5] == 0x0E && bt[6] == 0x00)
                {
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_RIGHTROTATE;
                }

                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x27)
                {
                    #region 撤销
                    // Undo applies only while the window titled WhiteBoardViewer is in the
                    // foreground. Otherwise the report is dropped before IsSameMsg is reached, so
                    // lastAccessTime is not updated.
                    int whiteviewerptr = CommunicationHelper.FindWindow(null, "WhiteBoardViewer");
                    if (whiteviewerptr != CommunicationHelper.GetForegroundWindow().ToInt32())//不是icpviewer为前台窗口，直接返回
                        return;
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_UNDO;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x28)
                {
                    #region 重做
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_REDO;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x29)
                {
                    #region 选择
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_SELECT_2;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x2a)
                {
                    #region 红笔
                    // When no viewer window exists, this key drives a running PowerPoint slide
                    // show instead.
                    if (CommunicationHelper.FindWindow(null, "WhiteBoardViewer") == 0)
                    {
                        //使用PPT
                        PowerPoint.Application app = System.Runtime.InteropServices.Marshal.GetActiveObject("PowerPoint.Application") as PowerPoint.Application;

                        // GetActiveObject is outside this inner try, so with PowerPoint not
                        // running it throws and Hook's catch ends the report. SlideShowWindows is
                        // 1-based, so [1] is the first running show. With no show running, the
                        // index fails here and the key does nothing.
                        try
                        {
                            app.SlideShowWindows[1].View.PointerType = PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen;
                            // SetPointerColor(0, 0, 255) packs to 255. Office colour values keep
                            // red in the low byte, so the pen turns red.
                            app.SlideShowWindows[1].View.PointerColor.RGB = SetPointerColor(0, 0, 255);
                        }
                        catch { }
                        // Returns before IsSameMsg, so presses in PowerPoint mode are neither
                        // debounced nor forwarded to the viewer.
                        return;
                    }
                    // If the viewer exists but is not in front, the window titled 3DViewer is
                    // activated first. That activation happens even when IsSameMsg then reports a
                    // repeat.
                    if (CommunicationHelper.GetForegroundWindow().ToInt32() != CommunicationHelper.FindWindow(null, "WhiteBoardViewer"))
                        ActivateWindow(new System.IntPtr(CommunicationHelper.FindWindow(null, "3DViewer")));
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_REDPENRACK;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x31)
                {
                    #region 黑笔
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_BLACKPEN;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x2b)
                {
                    #region 全部清屏
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_ALLCLEAR;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x11)
                {
                    #region 普通画笔
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_PENCIL;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x2a)
                {
                    #region 红色
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_RED;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x2c)
                {
                    #region 黄色
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_YELLOW;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x10)
                {
                    #region 批注橡皮
                    if (CommunicationHelper.FindWindow(null, "WhiteBoardViewer")== 0)
                    {
                        //使用PPT
                        PowerPoint.Application app = System.Runtime.InteropServices.Marshal.GetActiveObject("PowerPoint.Application") as PowerPoint.Application;

                        try
                        {
                            // Switches the slide-show pointer to the eraser and returns without
                            // sending anything to the viewer.
                            app.SlideShowWindows[1].View.PointerType = PowerPoint.PpSlideShowPointerType.ppSlideShowPointerEraser;
                        }
                        catch { }
                        return;
                    }
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_ERASE;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x0E)
                {
                    #region 新建白板
                    // Like undo, this key works only while the viewer window is in the foreground.
                    int whiteviewerptr = CommunicationHelper.FindWindow(null, "WhiteBoardViewer");
                    if (whiteviewerptr != CommunicationHelper.GetForegroundWindow().ToInt32())//不是icpviewer为前台窗口，直接返回
                        return;
                    if (!IsSameMsg())
                    {
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_NEWWHITEBOARD;
                        // Both viewer windows receive the operation, and the return skips the
                        // shared send at the end. A repeat within 50 ms instead falls through and
                        // sends None to the first viewer only.
                        SendMessageToWindow("WhiteBoardViewer", DoubleBoardHelpher.EnumMSGType.MsgShortCutId, 1026, Convert.ToInt32(eo));
                        SendMessageToWindow("WhiteBoardViewer2", DoubleBoardHelpher.EnumMSGType.MsgShortCutId, 1026, Convert.ToInt32(eo));
                        return;
                    }
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x25)
                {
                    #region 选择
                    if (CommunicationHelper.FindWindow(null, "WhiteBoardViewer") == 0)
                    {
                        //使用PPT
                        PowerPoint.Application app = System.Runtime.InteropServices.Marshal.GetActiveObject("PowerPoint.Application") as PowerPoint.Application;

                        try
                        {
                            // Restores the arrow pointer in the slide show.
                            app.SlideShowWindows[1].View.PointerType = PowerPoint.PpSlideShowPointerType.ppSlideShowPointerArrow;
                        }
                        catch { }
                        return;
                    }
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_SELECT_2;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x4A)
                {
                    #region 智能笔
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_SMARTPEN;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x22)
                {
                    #region 自定义按键
                    if (!IsSameMsg())
                    {
                        // Reads the settings last loaded by Hook's reload message. An empty
                        // FileName does nothing, and a two-character FileName sends
                        // SHORTCUT_SELFDEFINE. Any longer value is treated as a program path to
                        // activate or start. A null FileName throws, and Hook's catch absorbs it.
                        // A null setting leaves eo as None, which is still sent.
                        if (DoubleBoardHelpher.setting != null)
                        {
                            string path = DoubleBoardHelpher.setting.FileName;
                            if (path.Length == 0) return;
                            else if (path.Length == 2)
                            {
                                eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_SELFDEFINE;
                            }
                            else
                            {
                                OpenSomeoneApplication(path);
                                return;
                            }
                        }
                    }
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x04)
                {
                    #region 校准
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_CALIBRATION;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x38)
                {
                    #region video
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_VIDEOPLATEFORM;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x39)
                {
                    #region 录制
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_RECORD;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x42)
                {
                    #region 画中画
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_BOARDINBOARD;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x45)
                {
                    #region 最小化到任务栏
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_MINIMUN;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x43)
                {
                    #region 工具箱
                    // The toolkit operation is sent only while the viewer window is in the
                    // foreground.
                    if (CommunicationHelper.GetForegroundWindow().ToInt32() != CommunicationHelper.FindWindow(null, "WhiteBoardViewer"))
                        return;
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_TOOLKIT;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x32)
                {
                    #region 桌面按键
                    // Closes both trigger icons when the right one exists. The fields keep their
                    // references after Close.
                    if (!IsSameMsg())
                        if(touchTriggerWindow!=null)
                        {
                            touchTriggerWindow.Close();
                            touchTriggerWindowleft.Close();
                        }
                    return;
                    #endregion
                }

                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x33)
                {
                    #region 触控桌面按键
                    if (IsSameMsg())
                        return;
                    TouchTriggerIcon touchTriggerwindow = new TouchTriggerIcon();
                    // Right icon: Left is the screen width minus the icon's Height minus 10, for
                    // example 1920 − 60 − 10 = 1850 for a 60-unit icon. Top places it one seventh
                    // of the screen height above the bottom edge, for example 1080 − 1080/7 ≈
                    // 925.7.
                    touchTriggerwindow.Left = screenWidth-touchTriggerwindow.Height-10;
                    touchTriggerwindow.Top = screenHeight - screenHeight /7;
                    touchTriggerwindow.Show();
                    // Stored after Show so the 0x32 key can close it. A second 0x33 press creates
                    // a new pair and overwrites these references.
                    touchTriggerWindow = touchTriggerwindow;


                    TouchTriggerIcon touchTriggerwindowleft = new TouchTriggerIcon();
                    // The left icon sits 10 units from the left edge, at the same Top as the right
                    // one.
                    touchTriggerwindowleft.Left = 10;
                    touchTriggerwindowleft.Top = screenHeight - screenHeight / 7;
                    touchTriggerwindowleft.Show();
                    touchTriggerWindowleft = touchTriggerwindowleft;
                    return;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x41)
                {
                    #region 黑板笔
                    //iCPviewter判断
                    if (CommunicationHelper.FindWindow(null, "WhiteBoardViewer") == 0)
                    {
                        //使用PPT
                        PowerPoint.Application app = System.Runtime.InteropServices.Marshal.GetActiveObject("PowerPoint.Application") as PowerPoint.Application;
                        try
                        {
                            app.SlideShowWindows[1].View.PointerType = PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen;
                            app.SlideShowWindows[1].View.PointerColor.RGB = SetPointerColor(0, 0, 0);
                        }
                        catch { }

                        return;
                    }
                    // Same activate-then-send order as the red-pen key, but with the black-pen
                    // code.
                    if (CommunicationHelper.GetForegroundWindow().ToInt32() != CommunicationHelper.FindWindow(null, "WhiteBoardViewer"))
                        ActivateWindow(new System.IntPtr(CommunicationHelper.FindWindow(null, "3DViewer")));
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_BLACKPEN;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x44)
                {
                    #region 蓝色
                    if (CommunicationHelper.FindWindow(null, "WhiteBoardViewer") == 0)
                    {
                        //使用PPT
                        PowerPoint.Application app = System.Runtime.InteropServices.Marshal.GetActiveObject("PowerPoint.Application") as PowerPoint.Application;

                        try
                        {
                            app.SlideShowWindows[1].View.PointerType = PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen;
                            // (255, 0, 0) packs to 0xFF0000. With red held in Office's low byte,
                            // this gives blue.
                            app.SlideShowWindows[1].View.PointerColor.RGB = SetPointerColor(255, 0, 0);
                        }
                        catch { }

                        return;
                    }
                    if (CommunicationHelper.GetForegroundWindow().ToInt32() != CommunicationHelper.FindWindow(null, "WhiteBoardViewer"))
                        ActivateWindow(new System.IntPtr(CommunicationHelper.FindWindow(null, "3DViewer")));
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_BLUEPEN;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x0F)
                {
                    #region 显示桌面
                    if (!IsSameMsg())
                    {
                        // If no process with this name is running, the key only sends taskbar
                        // command 419 and stops.
                        Process[] viewerProcesses = Process.GetProcessesByName("SymeRo");
                        if (viewerProcesses.Length == 0)
                        {
                            int taskbarHandle = CommunicationHelper.FindWindow("Shell_TrayWnd", null);
                            CommunicationHelper.SendMessage(new IntPtr(taskbarHandle), WM_COMMAND, new IntPtr(419), IntPtr.Zero);
                            return;
                        }
                        int viewerWindowHandle = CommunicationHelper.FindWindow(null, "WhiteBoardViewer");
                        // Reached when the first viewer is missing or hidden. If neither viewer
                        // window exists, only the taskbar command is sent. Otherwise the taskbar
                        // command is sent, and the viewer operation is skipped when the second
                        // viewer is visible. In every other case eo becomes SHORTCUT_DESKTOP for
                        // the first viewer.
                        if (!(viewerWindowHandle > 0 && CommunicationHelper.IsWindowVisible(new IntPtr(viewerWindowHandle))))
                        {
                            if (CommunicationHelper.FindWindow(null, "WhiteBoardViewer") == 0 && CommunicationHelper.FindWindow(null, "WhiteBoardViewer2") == 0)
                            {
                                int taskbarHandle = CommunicationHelper.FindWindow("Shell_TrayWnd", null);
                                CommunicationHelper.SendMessage(new IntPtr(taskbarHandle), WM_COMMAND, new IntPtr(419), IntPtr.Zero);
                                return;
                            }
                            int secondViewerHandle = CommunicationHelper.FindWindow(null, "WhiteBoardViewer2");
                            // When the second viewer does not exist its handle is 0, which
                            // IsWindowVisible reports as not visible, so execution falls through
                            // to SHORTCUT_DESKTOP.
                            bool secondViewerVisible = CommunicationHelper.IsWindowVisible(new IntPtr(secondViewerHandle));
                            int trayHandle = CommunicationHelper.FindWindow("Shell_TrayWnd", null);
                            CommunicationHelper.SendMessage(new IntPtr(trayHandle), WM_COMMAND, new IntPtr(419), IntPtr.Zero);
                            if (secondViewerVisible)
                                return;
                        }
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_DESKTOP;
                    }
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x19)
                {
                    #region 屏幕键盘
                    // Opens the on-screen keyboard but leaves eo as None, so the final send still
                    // goes out with None.
                    if (!IsSameMsg())
                        OpenScreenKeyBoard();
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x0B)
                {
                    #region 上一页
                    // Page navigation works only while the viewer window is in the foreground, as
                    // with undo.
                    int whiteviewerptr = CommunicationHelper.FindWindow(null, "WhiteBoardViewer");
                    if (whiteviewerptr != CommunicationHelper.GetForegroundWindow().ToInt32())//不是icpviewer为前台窗口，直接返回
                        return;
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_PREVIROUS;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x0A)
                {
                    #region 下一页
                    int whiteviewerptr = CommunicationHelper.FindWindow(null, "WhiteBoardViewer");
                    if (whiteviewerptr != CommunicationHelper.GetForegroundWindow().ToInt32())//不是icpviewer为前台窗口，直接返回
                        return;
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_NEXT;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x05)
                {
                    #region 资源
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_RESOURCE_2;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x06)
                {
                    #region 漫游按钮
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_ROAM_2;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x07)
                {
                    #region 漫游还原
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_ROAMRETUREN_2;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x08)
                {
                    #region 放大
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_ZOOMIN_2;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x09)
                {
                    #region 缩小
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_ZOOMOUT_2;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x0E)
                {
                    #region 新建白板
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_NEWWHITEBOARD;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x0D)
                {
                    #region 新建黑板
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_BLACKBOARD_2;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x0C)
                {
                    #region 新建绿板
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_GREENBOARD_2;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x2f || bt[5] == 0x2e) && bt[6] == 0x0B)
                {
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x2f || bt[5] == 0x2e) && bt[6] == 0x0A)
                {
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x13)
                {
                    #region 笔刷
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_BRUSH;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x14)
                {
                    #region 荧光笔
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_FLUOR;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x12)
                {
                    #region 软笔
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_SOFTPEN_2;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x15)
                {
                    #region 黑笔
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_BLACKPEN_2;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x16)
                {
                    #region 蓝色
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_BLUEPEN_2;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x17)
                {
                    #region 细笔
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_NARROWPEN;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e) && bt[6] == 0x18)
                {
                    #region 粗笔
                    if (!IsSameMsg())
                        eo = DoubleBoardHelpher.EnumOperate.SHORTCUT_WILDEPEN;
                    #endregion

                }
                else if (bt[3] == 0x1a && bt[4] == 0xfa && bt[5] == 0x52)
                {
                    #region 绘画打开
                    if (!IsSameMsg())
                        mode = 3;
                    #endregion
                }
                else if (bt[3] == 0x1a && bt[4] == 0xfa && bt[5] == 0x51)
                {
                    #region 绘画关闭
                    if (!IsSameMsg())
                        mode = 4;
                    #endregion
                }
                else if (bt[3] == 0x1a && bt[4] == 0xfa && bt[5] == 0x50)
                {
                    #region 绘画关闭
                    if (!IsSameMsg())
                        mode = 1;
                    #endregion
                }
                else if (bt[3] == 0x1a && bt[4] == 0xfa && bt[5] == 0x4f)
                {
                    #region 绘画关闭
                    if (!IsSameMsg())
                        mode = 2;
                    #endregion
                }
                else if (bt[4] == 0x02 && (bt[5] == 0x1f || bt[5] == 0x1e))
                {
                    // Catch-all for any other bt[5] 0x1f/0x1e key: bt[6] itself is forwarded as
                    // the operation code, with no IsSameMsg check, and the return skips the final
                    // send.
                    SendMessageToWindow("WhiteBoardViewer", DoubleBoardHelpher.EnumMSGType.MsgShortCutId, 1026, bt[6]);
                    return;
                }
                // Shared exit for the second chain. The message number is MsgShortCutId's value,
                // wParam is 1026 and lParam is the operation code. It also runs with eo still None
                // when a branch matched but IsSameMsg reported a repeat, or when the matching
                // branch set nothing.
                SendMessageToWindow("WhiteBoardViewer", DoubleBoardHelpher.EnumMSGType.MsgShortCutId, 1026, Convert.ToInt32(eo));
            }
            #endregion
        }


        /// <summary>
        /// Debounce shared by every branch: it measures the time since the previous call, stamps
        /// now, and reports a repeat when the gap is 50 ms or less. The stamp moves on every call,
        /// suppressed ones included, so reports 40 ms apart are all dropped after the first. For
        /// example, t=0 passes, t=40 and t=80 are repeats, and t=200 passes. All keys share the one
        /// timestamp, so two different keys pressed within 50 ms also count as a repeat.
        /// </summary>
        private bool IsSameMsg()
        {
            var tempSpan = DateTime.Now - lastAccessTime;
            lastAccessTime = DateTime.Now;
            return tempSpan.TotalMilliseconds <= 50;
        }

        #region 工具方法

        /// <summary>
        /// 开启画笔
        /// </summary>
        public void StartDrawView()
        {
            // Starts DoubleView.exe from the install folder with argument 21 and ignores any start
            // failure. It checks neither for the file nor for a running instance.
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.UseShellExecute = true;//外部程序执行 
            psi.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Plain concatenation relies on BaseDirectory ending with a path separator.
            psi.FileName = AppDomain.CurrentDomain.BaseDirectory + "DoubleView.exe";
            psi.Arguments = "21";//表示画笔
            try
            {
                Process.Start(psi);
            }
            catch (Exception) { }

        }

        /// <summary>
        /// 判断进程是否为程序安装目录下的进程
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private bool IsPathCordinate(Process p)
        {
            // Compares the folder of the process's main module with the folder of this assembly,
            // each cut at its last backslash. For example, C:\Apps\Board\a.exe and
            // C:\Apps\Board\b.exe both give C:\Apps\Board and match. The == comparison is ordinal
            // and case-sensitive. Reading MainModule can throw for processes this one may not
            // inspect, and that exception propagates to the caller.
            int startIndex = p.MainModule.FileName.LastIndexOf('\\');
            int lastIndex = Assembly.GetExecutingAssembly().Location.LastIndexOf('\\');
            return Assembly.GetExecutingAssembly().Location.Substring(0, lastIndex) == p.MainModule.FileName.Substring(0, startIndex);
        }


        /// <summary>
        /// 打开校准程序
        /// </summary>
        public void OpenCalibration()
        {
            // Looks for a touch_config process started from this program's folder and activates
            // the first one found. tempCount counts the non-matching processes passed before the
            // break, so tempCount < Length means a match was found. For example, three processes
            // with the second one matching leave tempCount at 1 and return. With none matching it
            // reaches 3 and falls through to the start below.
            Process[] processes = Process.GetProcessesByName("touch_config");
            if (processes.Length != 0)
            {
                int tempCount = 0;
                foreach (Process p in processes)
                {
                    if (IsPathCordinate(p))
                    {
                        IntPtr ptr = p.MainWindowHandle;
                        ActivateWindow(ptr);
                        break;
                    }
                    tempCount++;
                }
                if (tempCount < processes.Length)
                {
                    return;
                }
            }
            //启动校准程序
            try
            {
                // Starts the tool only if the executable exists in the install folder. Otherwise
                // the press does nothing.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "touch_config.exe"))
                {
                    Process.Start(AppDomain.CurrentDomain.BaseDirectory + "touch_config.exe");
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// boardview
        /// </summary>
        public void OpenVisualPresenter()
        {
            // Same find-or-start pattern as OpenCalibration. The started process gets the
            // LangSetting config value as its argument string, which is empty when the key or the
            // file is missing.
            Process[] processes = Process.GetProcessesByName("RentetraVisualPresenter");
            if (processes.Length != 0)
            {
                int tempCount = 0;
                foreach (Process p in processes)
                {
                    if (IsPathCordinate(p))
                    {
                        IntPtr ptr = p.MainWindowHandle;
                        ActivateWindow(ptr);
                        break;
                    }
                    tempCount++;
                }
                if (tempCount < processes.Length)
                {
                    return;
                }
            }
            try
            {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "RentetraVisualPresenter.exe"))
                {
                    Process.Start(AppDomain.CurrentDomain.BaseDirectory + "RentetraVisualPresenter.exe", GetConfigValue("LangSetting"));
                }
            }
            catch (Exception) { }
        }

        public void OpenScreenTranscribe()
        {
            //判断 DoubleView是否存在，如果已经存在，则不重复打开。
            var processes = Process.GetProcessesByName("DoubleView");
            // Any process with this name counts, wherever it was started from; unlike the other
            // launchers, there is no folder check.
            if (processes.Length != 0)
                return;

            string tempStr = string.Empty;
            // Any value other than "0", including the empty string GetConfigValue returns on
            // failure, adds -lang=false.
            if (GetConfigValue("LangSetting") != "0")
                tempStr = "-lang=false";
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "DoubleView.exe"))
            {
                try
                {
                    Process.Start(AppDomain.CurrentDomain.BaseDirectory + "DoubleView.exe", tempStr);
                }
                catch { }
            }
        }

        public void OpenScreenKeyBoard()
        {
            // An osk instance is activated only when it runs from this program's folder. Otherwise
            // ShowOSK.exe from the install folder is started, if that file exists.
            Process[] processes = Process.GetProcessesByName("osk");
            if (processes.Length != 0)
            {
                int tempCount = 0;
                foreach (Process p in processes)
                {
                    if (IsPathCordinate(p))
                    {
                        IntPtr ptr = p.MainWindowHandle;
                        ActivateWindow(ptr);
                        break;
                    }
                    tempCount++;
                }
                if (tempCount < processes.Length)
                {
                    return;
                }
            }
            try
            {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "ShowOSK.exe"))
                {
                    Process.Start(AppDomain.CurrentDomain.BaseDirectory + "ShowOSK.exe");
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// 激活窗体
        /// </summary>
        /// <param name="mainWindowHandle"></param>
        public static void ActivateWindow(IntPtr mainWindowHandle)
        {
            // Does nothing if the window is already in front, so repeated calls do not toggle or
            // restore it.
            if (mainWindowHandle == CommunicationHelper.GetForegroundWindow())
                return;
            //调用相关方法将进程显示出来
            CommunicationHelper.ShowWindow(mainWindowHandle, 9);//SW_RESTORE
            // Sends a key-down of virtual key 0xA4 (left Alt), then a key-up (flag 2), both marked
            // extended by flag 1. Windows lets a process change the foreground window only under
            // certain conditions, one being that it received the last input event, so this
            // keystroke comes before SetForegroundWindow.
            CommunicationHelper.keybd_event(0xA4, 0x45, 1 | 0, 0);
            CommunicationHelper.keybd_event(0xA4, 0x45, 2 | 1, 0);
            //将进程转到前台
            CommunicationHelper.SetForegroundWindow(mainWindowHandle);

        }

        /// <summary>
        /// Starts or activates the program at path, used by the custom key with a path from the
        /// settings file.
        /// </summary>
        public void OpenSomeoneApplication(string path)
        {
            int index = path.LastIndexOf('\\');
            // The process name is the file name minus its last four characters, assuming a
            // three-letter extension. For C:\Tools\app.exe the index is 8 and the length is 16 − 8
            // − 1 − 4 = 3, giving "app". A file name shorter than four characters makes the length
            // negative, and Substring throws.
            string processName = path.Substring(index + 1, path.Length - index - 1 - 4);
            Process[] processes = Process.GetProcessesByName(processName);
            // Every running process with that name is brought forward. The file is started only
            // when none is running and it exists.
            if (processes.Length != 0)
            {
                foreach (Process p in processes)
                {
                    ActivateWindow(p.MainWindowHandle);
                }
            }
            else if (File.Exists(path))
            {
                Process.Start(path);
            }
        }

        /// <summary>
        /// 给指定的窗体发送消息
        /// </summary>
        /// <param name="wndTitle"></param>
        /// <param name="msgType"></param>
        /// <param name="message1"></param>
        /// <param name="message2"></param>
        public static void SendMessageToWindow(string wndTitle, DoubleBoardHelpher.EnumMSGType msgType, int message1, int message2)
        {
            // FindWindow matches the exact title, and nothing is sent when no such window exists.
            // SendMessage is synchronous, so the caller, here the UI thread handling WM_INPUT,
            // waits until the target window has processed the message.
            int windowHandle = CommunicationHelper.FindWindow(null, wndTitle);
            if (windowHandle != 0)
            {
                // msgType's numeric value becomes the message number, message1 the wParam and
                // message2 the lParam.
                CommunicationHelper.SendMessage(new IntPtr(windowHandle), Convert.ToUInt32(msgType), new IntPtr(message1), new IntPtr(message2));
            }
        }

        public static string GetConfigValue(string key)
        {
            try
            {
                string strTemp = string.Empty;
                // A missing key gives the empty string, and so does any failure to open or read
                // the file, because the catch swallows it. Callers cannot tell the two cases
                // apart.
                System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(S_TempFilePath);
                if (config.AppSettings.Settings[key] != null)
                    strTemp = config.AppSettings.Settings[key].Value;
                return strTemp;
            }
            catch { }
            return string.Empty;
        }

        #endregion

        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        private void head_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // DragMove throws unless the left mouse button is down, which is why the button state
            // is checked first.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private int SetPointerColor(int red, int green, int blue)
        {
            // Puts the first argument in bits 16–23, the second in bits 8–15 and the third in bits
            // 0–7. For example, (255, 0, 0) gives 0xFF0000 = 16711680 and (0, 0, 255) gives 255.
            // Office colour values hold red in the low byte, so the PowerPoint callers pass the
            // channels in reverse order.
            return ((red << 16) + (green << 8) + blue);
        }
    }
}
