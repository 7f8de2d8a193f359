/*
 * Turns a full-screen teaching window's touch, mouse, drag-and-drop and Windows-message input into
 * actions on the current page and the teaching tools. A 500 ms timer polls the touches recorded by
 * the preview touch handlers and reacts to a held two-finger gesture (a pen/select switch box) or
 * a held five-finger gesture (an area eraser). A window-procedure hook handles two messages:
 * WM_COPYDATA, which carries an image path to place on the page, and message 17185, whose
 * wParam/lParam pick a command. Dropped bitmaps and media files become nodes on the current page's
 * cacheLayer. Closing the window deletes temporary folders and ends the process.
 */
using SymeRo.CustomCommand;
using SymeRo.CustomControl;
using SymeRo.DrawViewMedia;
using SymeRo.DrawViewPage;
using SymeRo.LoginWin;
using SymeRo.TeachingModel.Control;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using DrawView_CommonLib;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// FullScreenWin.xaml 的交互逻辑
    /// </summary>
    public partial class FullScreenWin : Window
    {
        public int thisHandle;

        /// <summary>
        /// Holds the FullScreenManager state from just before the five-finger eraser gesture takes
        /// over.
        /// </summary>
        public EnumTeachingType teachingType;

        /// <summary>
        /// 获取鼠标位置 DLL声明
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetCursorPos(out CommonMethod.POINT pt);

        /// <summary>
        /// Start position, relative to this window, of each touch that is still down, keyed by
        /// TouchDevice.Id. Entries are added only when the state is None or Select, and removed on
        /// touch up.
        /// </summary>
        Dictionary<int, System.Windows.Point> drawingDatas;

        /// <summary>
        /// Latest position of each touch, keyed by TouchDevice.Id. It is set on touch down
        /// (None/Select only) and on every touch move in any state. GetPointsIsMove compares it
        /// with drawingDatas.
        /// </summary>
        Dictionary<int, System.Windows.Point> moveDatas;

        /// <summary>
        /// DateTime ticks of the most recent touch down, in any state. GetGuestesTimer measures the
        /// gesture hold time from it.
        /// </summary>
        double mTouchDownTime;

        /// <summary>
        /// Polls every 500 ms for held multi-finger gestures. Touch events only record data; this
        /// timer decides when a gesture has happened.
        /// </summary>
        DispatcherTimer guestesTimer;

        /// <summary>
        /// Ids of the touches down in None/Select state, in press order. Its Count (2 or 5) selects
        /// the gesture, and its first id seeds the five-finger bounding box.
        /// </summary>
        List<int> mTouchDownNum;

        /// <summary>
        /// Pointer Y, relative to ScrollViewer, when a thumb-strip drag started.
        /// </summary>
        double mPointY;

        /// <summary>
        /// ScrollViewer.HorizontalOffset when the drag started. Despite the name, it is a
        /// horizontal offset that vertical pointer motion drives.
        /// </summary>
        double mOffsetY;

        /// <summary>
        /// True while the thumb strip is being dragged by mouse or touch. Both input kinds share
        /// this flag.
        /// </summary>
        bool mIsMouse;

        /// <summary>
        /// Set by Canvas_MouseDown and checked in stretch_MouseMove.
        /// </summary>
        bool IsDown;

        public FullScreenWin()
        {
            // The touch dictionaries are created before the timer starts, because
            // guestesTimer_Tick and the touch handlers read them.
            drawingDatas = new Dictionary<int, System.Windows.Point>();
            moveDatas = new Dictionary<int, System.Windows.Point>();
            mTouchDownTime = 0;
            mIsMouse = false;
            IsDown = false;
            // gridTool is a XAML element, so its TouchUp subscription below must come after
            // InitializeComponent.
            InitializeComponent();
            mTouchDownNum = new List<int>();
            guestesTimer = new DispatcherTimer();
            // The timer starts right away and runs for the life of the window, so gesture checks
            // happen every half second whether or not a touch is down.
            guestesTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            guestesTimer.Tick += guestesTimer_Tick;
            guestesTimer.Start();
            Loaded += MainWindow_Loaded;
            CommonMethod.IsActivate();
            gridTool.TouchUp += GridTool_TouchUp;
            // The window is sized from the shared bound dimensions instead of relying on the XAML
            // size.
            Width = CommonVariable.s_boundWidth;
            Height = CommonVariable.s_boundHeight;

            Closed += FullScreenWin_Closed;
        }

        /// <summary>
        /// Runs after the window closes. It removes the extracted temp folders and then ends the
        /// whole process, so no other window keeps the application alive.
        /// </summary>
        private void FullScreenWin_Closed(object sender, EventArgs e)
        {
            SymeRo.DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + @"Resource/temp", false);//删除解压后的Resource文件夹
            SymeRo.DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + @"temp", false);//删除解压后的Library文件夹

            // Environment.Exit(0) terminates the process at once, so the folder cleanup above must
            // come first.
            Environment.Exit(0);
        }




        /// <summary>
        /// Lifting a finger on the tool grid clears the eraser shape drawn on the teaching page.
        /// </summary>
        private void GridTool_TouchUp(object sender, System.Windows.Input.TouchEventArgs e)
        {
            FullScreenManager.GetInstance().teachingPageNode.ClearEraserShape();
        }

        /// <summary>
        /// Handles drops on drawingLayer, which is subscribed in MainWindow_Loaded. A dropped
        /// bitmap is placed around the cursor. For a dropped file list, only the first file counts:
        /// it becomes an image, audio or video node centered on the current page. Other extensions
        /// show a timed message and return early.
        /// </summary>
        private void DrawingLayer_PreviewDrop(object sender, DragEventArgs e)
        {

            IDataObject iData = e.Data;
            String[] formats = iData.GetFormats();
            // The "BitmapSource" format is checked before FileDrop, so data offering both formats
            // is added as a bitmap image, not as a file.
            if (formats.Contains("BitmapSource"))
            {
                ImageSource imageSource = (ImageSource)iData.GetData(DataFormats.Bitmap);
                ImageNode imageNode = new ImageNode(imageSource);
                TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Children.Add(imageNode);
                SymeRo.DrawViewPage.PageNode.Win32.POINT pt;
                pt = new SymeRo.DrawViewPage.PageNode.Win32.POINT();
                // GetCursorPos gives screen coordinates. Converting them with the new node's
                // PointFromScreen and subtracting half the node size sets the node's Left/Top
                // around the converted cursor point.
                if (SymeRo.DrawViewPage.PageNode.Win32.GetCursorPos(ref pt))
                {

                    Point pp = new Point(pt.X, pt.Y);
                    pp = imageNode.PointFromScreen(pp);
                    InkCanvas.SetLeft(imageNode, pp.X - imageNode.Width / 2);
                    InkCanvas.SetTop(imageNode, pp.Y - imageNode.Height / 2);
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Only the first dropped path is used; any other dropped files are ignored.
                string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();
                // A path that is not an existing file, such as a dropped folder, adds nothing but
                // still falls through to hide operatorCanvas.
                if (File.Exists(path))
                {
                    string ext = System.IO.Path.GetExtension(path);
                    FrameworkElement node = null;
                    // The extension decides the node type. Image is tested first, then audio, then
                    // video, so an extension matching more than one list gets the first match.
                    if (MediaManager.GetInstance().IsImage(ext))
                    {
                        node = new ImageNode(path, false);
                    }
                    else if (MediaManager.GetInstance().IsAudio(ext))
                    {
                        node = new AudioNode(path);
                    }
                    else if (MediaManager.GetInstance().IsVideo(ext))
                    {
                        node = new VideoNode(path);
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(new Action(delegate
                        {
                            MessageBoxEx.TimeShow(Application.Current.FindResource("UnsupportedFormat").ToString());
                        }));
                        // This return skips hiding operatorCanvas at the end, so the
                        // unsupported-format path leaves it as it was.
                        return;
                    }
                    TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Children.Add(node);
                    // Centers the node on the page. Example: a 1920×1080 page and a 400×300 node
                    // give left (1920−400)/2 = 760 and top (1080−300)/2 = 390.
                    double left = (TeachingToolCommand.GetInstance().curPageNode.Width - node.Width) / 2;
                    double top = (TeachingToolCommand.GetInstance().curPageNode.Height - node.Height) / 2;
                    InkCanvas.SetLeft(node, left);
                    InkCanvas.SetTop(node, top);
                }
            }
            // Reached after a bitmap drop, a handled file drop, a missing file or data in neither
            // format. It hides operatorCanvas in all these cases.
            TeachingToolCommand.GetInstance().curPageNode.operatorCanvas.Visibility = Visibility.Collapsed;
        }



        /// <summary>
        /// Starts a mouse drag of the thumb strip by recording the scroll offset and the pointer Y
        /// in ScrollViewer coordinates.
        /// </summary>
        private void wrpThumb_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mIsMouse = true;
            mOffsetY = ScrollViewer.HorizontalOffset;
            var point = e.GetPosition(ScrollViewer);
            mPointY = point.Y;
        }

        /// <summary>
        /// Vertical pointer motion scrolls horizontally. Example: start offset 300 and start Y 100,
        /// pointer now at Y 140, gives offset 140−100 = 40 and a scroll to 300−40 = 260. Dragging
        /// down scrolls toward the start.
        /// </summary>
        private void wrpThumb_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (mIsMouse)
            {
                var point = e.GetPosition(ScrollViewer);

                var offset = point.Y - mPointY;

                ScrollViewer.ScrollToHorizontalOffset(mOffsetY - offset);
            }
        }

        /// <summary>
        /// Ends the drag. Releasing any mouse button clears the shared flag, including when the
        /// drag began by touch.
        /// </summary>
        private void wrpThumb_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            mIsMouse = false;

        }

        /// <summary>
        /// Touch counterpart of the mouse-down handler. It sets the same fields, so a touch drag
        /// and a mouse drag cannot be told apart afterwards.
        /// </summary>
        private void wrpThumb_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            mIsMouse = true;
            mOffsetY = ScrollViewer.HorizontalOffset;
            var point = e.GetTouchPoint(ScrollViewer);
            mPointY = point.Position.Y;
        }

        /// <summary>
        /// Marks TouchEnter as handled so that it does not route further up the tree.
        /// </summary>
        private void wrpThumb_TouchEnter(object sender, System.Windows.Input.TouchEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Same offset arithmetic as the mouse-move handler, using the touch position in
        /// ScrollViewer coordinates.
        /// </summary>
        private void wrpThumb_TouchMove(object sender, System.Windows.Input.TouchEventArgs e)
        {
            if (mIsMouse)
            {
                var point = e.GetTouchPoint(ScrollViewer);

                var offset = point.Position.Y - mPointY;

                ScrollViewer.ScrollToHorizontalOffset(mOffsetY - offset);
            }
        }

        private void wrpThumb_TouchUp(object sender, System.Windows.Input.TouchEventArgs e)
        {
            mIsMouse = false;
            // Marking TouchUp handled stops the bubbling event here.
            e.Handled = true;
        }
        /// <summary>
        /// The drop handler and the electronic pen are wired only after load, when the visual tree
        /// and drawingLayer exist.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            drawingLayer.PreviewDrop += DrawingLayer_PreviewDrop;
            ElectronicPen.GetInstance().Init(this);
        }

        /// <summary>
        /// The HWND exists only once the source is initialized, so the window-procedure hook has to
        /// be added here rather than in the constructor.
        /// </summary>
        protected override void OnSourceInitialized(System.EventArgs e)
        {
            HwndSource hWndSource = PresentationSource.FromVisual(this) as HwndSource;
            if (hWndSource != null)
            {
                hWndSource.AddHook(new HwndSourceHook(WndProc));
            }
            base.OnSourceInitialized(e);
        }

        #region MESSAGE

        public const int WM_COPYDATA = 0x4A;
        public const int WM_DEVICECHANGE = 0x219;
        public const int DBT_DEVICEARRIVAL = 0x8000;
        public const int DBT_CONFIGCHANGECANCELED = 0x19;
        public const int DBT_CONFIGCHANGED = 0x18;
        public const int DBT_CUSTOMEVENT = 0x8006;
        public const int DBT_DEVICEQUERYREMOVE = 0x8001;
        public const int DBT_DEVICEQUERYREMOVEFAILED = 0x8002;
        public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        public const int DBT_DEVICEREMOVEPENDING = 0x8003;
        public const int DBT_DEVICETYPESPECIFIC = 0x8005;
        public const int DBT_DEVNODES_CHANGED = 0x7;
        public const int DBT_QUERYCHANGECONFIG = 0x17;
        public const int DBT_USERDEFINED = 0xFFFF;
        /// <summary>
        /// Matches the Win32 COPYDATASTRUCT layout. lpData is marshalled as an ANSI null-terminated
        /// string, so the sender has to pass the path as ANSI text.
        /// </summary>
        public struct CopyDataStruct
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }
        /// <summary>
        /// Hooked window procedure. WM_COPYDATA places the sent image path on the page and sets
        /// handled. Message 17185 runs a command chosen by wParam and lParam and leaves handled
        /// false, so default processing still sees it. Every path returns hwnd.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch ((uint)msg)
            {
                case WM_COPYDATA:
                    try
                    {
                        // 通过Message的LPARAM参数获取
                        CopyDataStruct cds = (CopyDataStruct)Marshal.PtrToStructure(lParam, typeof(CopyDataStruct));
                        // The received text is used as an image file path with no check that it
                        // exists. Any failure building the node lands in the catch below and is
                        // logged instead of escaping the window procedure.
                        string path = cds.lpData.ToString();
                        FrameworkElement node = null;
                        node = new ImageNode(path, false);
                        TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Children.Add(node);

                        // Centers the new image node on the current page the same way the
                        // file-drop handler does.
                        double left = (TeachingToolCommand.GetInstance().curPageNode.Width - node.Width) / 2;
                        double top = (TeachingToolCommand.GetInstance().curPageNode.Height - node.Height) / 2;
                        InkCanvas.SetLeft(node, left);
                        InkCanvas.SetTop(node, top);
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine(ex.ToString());
                        DrawViewLog.WriteLog(ex.ToString());
                    }
                  
                    // handled is set even when placing the image failed, so WM_COPYDATA is never
                    // passed to default processing.
                    handled = true;
                    break;
                case 17185:
                    // While the current page is in Edit mode, the whole message is ignored,
                    // whatever wParam and lParam hold.
                    if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
                    {
                        //编辑状态下不可操作                                                                                             
                        break;
                    }
                    // wParam is the command group: 1027 places a picture, and 1026 reads the
                    // specific command from lParam.
                    int commandGroup = wParam.ToInt32();
                    if (commandGroup == 1027)
                    {
                        //导入图片
                        if (DeskTopCommand.GetInstance().fullScreenWin.Visibility != Visibility.Visible)
                             DeskTopCommand.GetInstance().HoverMenuOpertion(EnumHoverOperation.ReturnHomePage, string.Empty);
                        AddPri();
                        
                    }
                    else if (commandGroup == 1026)
                    {
                        int value = lParam.ToInt32();
                        // Several branches below check whether the full-screen window is hidden or
                        // minimized. If it is, the command goes through the desktop hover menu;
                        // otherwise it goes to the teaching tools.
                        if (value == 111)
                        {
                            // This eraser branch checks only Hidden, not Minimized, so a minimized
                            // window takes the teaching-tool path.
                            if (DeskTopCommand.GetInstance().fullScreenWin.Visibility == System.Windows.Visibility.Hidden)
                            {
                                DeskTopCommand.GetInstance().deskTopHoverMenu.btnclick(EnumButtonName.Eraser);
                                DeskTopCommand.GetInstance().DeskTopHoverMenuEvent(HoverMenuCommand.GetInstance().whiteboardHoverMenu.hoverColor.Visibility, EnumHoverOperation.Eraser);
                                DeskTopCommand.GetInstance().HoverMenuOpertion(EnumHoverOperation.Eraser, string.Empty);
                            }
                            else
                            {
                                TeachingToolCommand.GetInstance().Eraser();
                                TeachingToolCommand.GetInstance().SetEraserSelectBtnIsChecked();
                            }
                        }
                        else if (value == 123 || value == 156)
                        {
                            //黑色笔
                            if (DeskTopCommand.GetInstance().fullScreenWin.Visibility == System.Windows.Visibility.Hidden
                                || DeskTopCommand.GetInstance().fullScreenWin.WindowState == WindowState.Minimized)
                            {
                                DeskTopCommand.GetInstance().DeskTopHoverMenuEvent(Visibility.Visible, EnumHoverOperation.Pen);
                                DeskTopCommand.GetInstance().HoverMenuOpertion(EnumHoverOperation.PenColor, "#FF000000");
                                DeskTopCommand.GetInstance().deskTopHoverMenu.chuangecolorstate("sketchcolor_0");
                            }
                            else
                            {
                                TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PencilPen);
                                TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.PencilPen);
                                TeachingToolCommand.GetInstance().PenColorChanged(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF000000")));
                            }
                        }
                        else if (value == 122 || value == 157)
                        {
                            //红色笔
                            if (DeskTopCommand.GetInstance().fullScreenWin.Visibility == System.Windows.Visibility.Hidden
                                || DeskTopCommand.GetInstance().fullScreenWin.WindowState == WindowState.Minimized)
                            {
                                DeskTopCommand.GetInstance().DeskTopHoverMenuEvent(Visibility.Visible, EnumHoverOperation.Pen);
                                DeskTopCommand.GetInstance().HoverMenuOpertion(EnumHoverOperation.PenColor, "#FFC35A52");
                                DeskTopCommand.GetInstance().deskTopHoverMenu.chuangecolorstate("sketchcolor_1");
                            }
                            else
                            {
                                TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PencilPen);
                                TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.PencilPen);
                                TeachingToolCommand.GetInstance().PenColorChanged(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFC35A52")));
                            }

                        }
                        else if (value == 121 || value == 154)
                        {
                            //蓝色笔
                            if (DeskTopCommand.GetInstance().fullScreenWin.Visibility == System.Windows.Visibility.Hidden
                                || DeskTopCommand.GetInstance().fullScreenWin.WindowState == WindowState.Minimized)
                            {
                                DeskTopCommand.GetInstance().DeskTopHoverMenuEvent(Visibility.Visible, EnumHoverOperation.Pen);
                                DeskTopCommand.GetInstance().HoverMenuOpertion(EnumHoverOperation.PenColor, "#FF5896C2");
                                DeskTopCommand.GetInstance().deskTopHoverMenu.chuangecolorstate("sketchcolor_2");
                            }
                            else
                            {
                                TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PencilPen);
                                TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.PencilPen);
                                TeachingToolCommand.GetInstance().PenColorChanged(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF5896C2")));
                            }

                        }
                        else if (value == 150)
                        {
                            //undo
                            if (DeskTopCommand.GetInstance().fullScreenWin.Visibility == System.Windows.Visibility.Hidden
                                || DeskTopCommand.GetInstance().fullScreenWin.WindowState == WindowState.Minimized)
                            {
                            }
                            else
                            {
                                TeachingToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.UndoCommand);
                            }

                           
                        }
                        else if (value == 151)
                        {
                            //redo
                            TeachingToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.RedoCommand);

                        }
                        else if (value == 152)
                        {
                            //select
                            if (DeskTopCommand.GetInstance().fullScreenWin.Visibility == System.Windows.Visibility.Hidden
                                || DeskTopCommand.GetInstance().fullScreenWin.WindowState == WindowState.Minimized)
                            {
                                DeskTopCommand.GetInstance().deskTopHoverMenu.btnclick(EnumButtonName.Mouse);
                                DeskTopCommand.GetInstance().HoverMenuOpertion(EnumHoverOperation.Select, string.Empty);
                                DeskTopCommand.GetInstance().DeskTopHoverMenuEvent(HoverMenuCommand.GetInstance().whiteboardHoverMenu.hoverColor.Visibility, EnumHoverOperation.Select);
                            }
                            else
                            {
                                TeachingToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.SelectCommand);
                                TeachingToolCommand.GetInstance().SetSelectBtnIsChecked();
                            }

                        }
                        else if (value == 153)
                        {
                            //clear
                            TeachingToolCommand.GetInstance().Clear();
                        }
                        else if (value == 155)
                        {
                            //白色笔
                            TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PencilPen);
                            TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.PencilPen);
                            TeachingToolCommand.GetInstance().PenColorChanged(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFffffff")));
                        }
                        else if (value == 136)
                        {
                            //截屏
                            MenuToolCommand.GetInstance().SaveFileImgToDesktop();
                        }
                        else if (value == 158)
                        {
                            //绿色笔
                            TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PencilPen);
                            TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.PencilPen);
                            TeachingToolCommand.GetInstance().PenColorChanged(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF55AA7F")));
                        }
                        else if (value == 125)
                        {
                            //黄色笔
                            TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PencilPen);
                            TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.PencilPen);
                            TeachingToolCommand.GetInstance().PenColorChanged(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFC6F05E")));
                        }
                        else if (value == 107)
                        {

                            //新建白纸页
                            PageToolCommand.GetInstance().AddPage(TeachingCommand.curPageIndex, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF3F3F3")));
                        }
                        else if (value == 159)
                        {
                            //智能笔
                            TeachingToolCommand.GetInstance().Pen(EnumTeachingType.SmartPen);
                            TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.SmartPen);
                        }
                        else if (value == 160)
                        {
                            // Nothing happens while the full-screen window is hidden. Returning
                            // hwnd here leaves handled false, just like the normal exit.
                            if (DeskTopCommand.GetInstance().fullScreenWin.Visibility == System.Windows.Visibility.Hidden)
                                return hwnd;
                            string sTitle = "";
                            // Without a saved setting, sTitle stays empty, and the switch's empty
                            // case below does nothing.
                            if (SetWindow.trueSetting != null)
                            {
                                sTitle = SetWindow.trueSetting.FileName;
                            }
                            // The command comes from the FileName of the saved setting: the tool
                            // code that SetWindow stores for a dragged tool (S1..T3), or the path
                            // of the program chosen there, which is started.
                            switch (sTitle)
                            {
                                // The empty case stops the default branch from calling
                                // Process.Start with an empty name.
                                case "":
                                    break;
                                case "S1":
                                    MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.ProjectorLampCommand);
                                    break;
                                case "S2":
                                    MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.ShadeCommand);
                                    break;
                                case "S3":
                                    MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.ClockCommand);
                                    break;
                                case "S4":
                                    MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.ScreenshotCommand);
                                    break;
                                case "S5":
                                    MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.RulerCommand);
                                    break;
                                case "S6":
                                    MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.NoteCommand);
                                    break;
                                case "S7":
                                    MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.SetSquareCommand);
                                    break;
                                case "S8":
                                    MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.AmountSquareCommand);
                                    break;
                                case "S9":
                                    MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.RandomCommand);
                                    break;
                                case "T1":
                                    MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.CompassesCommand);
                                    break;
                                case "T2":
                                    MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.TwoSplitScreenCommand);
                                    break;
                               
                                case "T3":
                                    MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.QuickVoteCommand);
                                    break;
                         
                                default:
                                    // Any other FileName is passed to Process.Start as a program
                                    // or file to open. An exception from it is not caught here.
                                    Process.Start(sTitle);
                                    break;
                            }
                        }
                        else if (value == 161)
                        {
                            //实物展台
                            MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.VisualPresenterCommand);
                        }
                        else if (value == 162)
                        {
                            //屏幕誊写
                            MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.ScreenTranscribeCommand);
                        }
                        else if (value == 164)
                        {
                            //亲情板
                            if (DeskTopCommand.GetInstance().fullScreenWin.Visibility == System.Windows.Visibility.Hidden)
                                return hwnd;
                            MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.PlatePlateCommand);
                        }
                        else if (value == 165)
                        {
                            // Turning ShowInTaskbar on before minimizing leaves a taskbar button
                            // for restoring the window.
                            ShowInTaskbar = true;
                            WindowState = WindowState.Minimized;
                        }
                        else if (value == 166)
                        {
                            //工具包事件
                            if (DeskTopCommand.GetInstance().fullScreenWin.Visibility == System.Windows.Visibility.Hidden
                                || DeskTopCommand.GetInstance().fullScreenWin.WindowState == WindowState.Minimized)
                            {
                                // The toolbox command is dropped while the full-screen window is
                                // hidden or minimized.
                                return hwnd;
                            }
                            else
                            {
                                
                                MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.ToolBoxCommand);
                            }
                        }
                        else
                        {
                            // Any lParam code not matched above is passed to the shortcut handler
                            // as a raw value.
                            ShortCutCommand.GetInstance().ExcuteShortCut(value);
                        }

                    }
                    break;
            }
            return hwnd;
        }
        #endregion


        /// <summary>
        /// Runs every 500 ms. Each gesture fires only when exactly 2 or exactly 5 recorded touches
        /// are down, the fingers have been held long enough (GetGuestesTimer) and they have stayed
        /// nearly still (GetPointsIsMove).
        /// </summary>
        private void guestesTimer_Tick(object sender, EventArgs e)
        {
            #region 手势

            
            // The two-finger gesture needs the state to be None or Select, the same states in
            // which PreviewTouchDown records touches.
            if (mTouchDownNum.Count == 2 && GetGuestesTimer() && (FullScreenManager.GetInstance().state == EnumTeachingType.None || FullScreenManager.GetInstance().state == EnumTeachingType.Select))
            {
                FullScreenManager.GetInstance().teachingPageNode.ClearSelectedBorder();

                MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);

                // Border clearing and popup closing happen before this check, so they run on every
                // qualifying tick, even when the fingers have moved and no switch box appears.
                if (!GetPointsIsMove())
                    return;

                // The switch box is 220×136 and lets the user choose between pen and select after
                // the gesture.
                ThreeSwitchBox threeSwitchBox = new ThreeSwitchBox();
                threeSwitchBox.Width = 220;
                threeSwitchBox.Height = 136;
                if (FullScreenManager.GetInstance().state == EnumTeachingType.PencilPen)
                {
                    TeachingToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.SelectCommand);
                    FullScreenManager.GetInstance().state = EnumTeachingType.Select;
                    TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Children.Add(threeSwitchBox);
                    threeSwitchBox.Select.IsChecked = true;
                    threeSwitchBox.Pen.IsChecked = false;
                    teachingTool.btnSelect.IsChecked = true;
                    teachingTool.btnPen.IsChecked = false;
                }
                else
                {
                    // Switches to the pencil pen and puts the switch box on drawingLayer with Pen
                    // checked. touchDown is reset on the manager before the toolbar buttons are
                    // synced.
                    TeachingToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.PenCommand, EnumTeachingType.PencilPen);
                    drawingLayer.Children.Add(threeSwitchBox);
                    threeSwitchBox.Select.IsChecked = false;
                    threeSwitchBox.Pen.IsChecked = true;
                    FullScreenManager.GetInstance().touchDown = false;
                    teachingTool.btnSelect.IsChecked = false;
                    teachingTool.btnPen.IsChecked = true;
                }
                // Left = Width/2 − 110 centers the 220-wide box horizontally. Example: a 1920×1080
                // window gives left 850 and top 540−78 = 462.
                InkCanvas.SetLeft(threeSwitchBox, Width / 2 - 110);
                InkCanvas.SetTop(threeSwitchBox, Height / 2 - 78);
                // Clearing the id list stops the gesture from firing again on the next tick while
                // the same fingers stay down. drawingDatas keeps its entries until the touches
                // lift.
                mTouchDownNum.Clear();
            }
            // The five-finger eraser gesture skips repeats while the eraser state is already
            // active. teachingType saves the state it replaces.
            if (mTouchDownNum.Count == 5 && GetGuestesTimer() && FullScreenManager.GetInstance().state != EnumTeachingType.MultiGuestureEraser)
            {
                teachingType = FullScreenManager.GetInstance().state;
                FullScreenManager.GetInstance().teachingPageNode.ClearSelectedBorder();

                MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);

                if (!GetPointsIsMove())
                    return;

                // Both corners start at the first recorded touch, and the loop widens them to the
                // bounding box of every start position in drawingDatas.
                Point minp = drawingDatas[mTouchDownNum[0]], maxp = drawingDatas[mTouchDownNum[0]];

                foreach (var item in drawingDatas)
                {
                    minp.X = Math.Min(minp.X, item.Value.X);
                    maxp.X = Math.Max(maxp.X, item.Value.X);
                    minp.Y = Math.Min(minp.Y, item.Value.Y);
                    maxp.Y = Math.Max(maxp.Y, item.Value.Y);
                }

                // Ink editing on the cache layer is turned off and drawingLayer is collapsed, so
                // the eraser driven through TeachingModelDown is the only thing acting on the
                // page.
                TeachingToolCommand.GetInstance().curPageNode.cacheLayer.EditingMode = InkCanvasEditingMode.None;

                FullScreenManager.GetInstance().state = EnumTeachingType.MultiGuestureEraser;

                drawingLayer.Visibility = Visibility.Collapsed;
                // The eraser size is the width of the finger bounding box, and the eraser is
                // pressed at its center. Example: x from 100 to 400 and y from 200 to 300 give
                // size 300 and center (250, 250).
                FullScreenManager.GetInstance().teachingPageNode.eraserSize = maxp.X - minp.X;
                TouchPressedData touch = new TouchPressedData
                {
                    point = new Point((minp.X + maxp.X) / 2, (minp.Y + maxp.Y) / 2),
                    state = EnumState.Down
                };
                FullScreenManager.GetInstance().teachingPageNode.TeachingModelDown(touch);
            }
            #endregion
        }

        /// <summary>
        /// TouchUp
        /// </summary>
        private void FullScreenWin_PreviewTouchUp(object sender, System.Windows.Input.TouchEventArgs e)
        {
            // Removes the lifted touch from the start-position records. moveDatas keeps its entry.
            mTouchDownNum.Remove(e.TouchDevice.Id);
            drawingDatas.Remove(e.TouchDevice.Id);

            // When the last recorded finger lifts, the switch box from the two-finger gesture is
            // removed from whichever layer matches the current state: cacheLayer for Select,
            // drawingLayer for PencilPen. If the layer holds several switch boxes, only the last
            // one found is removed.
            if (mTouchDownNum.Count == 0)
            {
                if (FullScreenManager.GetInstance().state == EnumTeachingType.Select)
                {
                    UIElement dlt = null;
                    foreach (var item in TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Children)
                    {
                        if (item is ThreeSwitchBox)
                        {
                            dlt = (UIElement)item;
                        }
                    }
                    TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Children.Remove(dlt);
                }
                if (FullScreenManager.GetInstance().state == EnumTeachingType.PencilPen)
                {
                    UIElement dlt = null;
                    foreach (var item in drawingLayer.Children)
                    {
                        if (item is ThreeSwitchBox)
                        {
                            dlt = (UIElement)item;
                        }
                    }
                    drawingLayer.Children.Remove(dlt);
                }
            }
        }

        /// <summary>
        /// TouchDown
        /// </summary>
        private void FullScreenWin_PreviewTouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            // Touches are recorded only in None or Select state, so gestures cannot start while a
            // pen or the eraser is active.
            if (FullScreenManager.GetInstance().state == EnumTeachingType.None || FullScreenManager.GetInstance().state == EnumTeachingType.Select)
            {
                mTouchDownNum.Add(e.TouchDevice.Id);
                drawingDatas[e.TouchDevice.Id] = e.GetTouchPoint(this).Position;
                moveDatas[e.TouchDevice.Id] = e.GetTouchPoint(this).Position;
            }

            // The touch-down time is updated on every touch in any state, so each new finger
            // restarts the hold time that GetGuestesTimer measures.
            mTouchDownTime = DateTime.Now.Ticks;
            // The page node receives the number of recorded touches, which stays unchanged when
            // the touch was not recorded.
            FullScreenManager.GetInstance().teachingPageNode.touchDownPoint = mTouchDownNum.Count;
        }

        /// <summary>
        /// Ticks are 100 ns, so dividing by 1,000,000 counts tenths of a second. The current ticks
        /// are divided as an integer and truncated, while the stored double is divided exactly.
        /// Example: down at 50,500,000 (50.5) and now 58,400,000 (58) give 7.5 &gt; 7, so true,
        /// after about 0.79 s.
        /// </summary>
        private bool GetGuestesTimer()
        {
            if (DateTime.Now.Ticks / 1000000 - mTouchDownTime / 1000000 > 7)
                return true;
            else
                return false;
        }

        /// <summary>
        /// TouchMove
        /// </summary>
        private void FullScreenWin_PreviewTouchMove(object sender, System.Windows.Input.TouchEventArgs e)
        {
            // Stores the latest position of every moving touch, recorded or not.
            moveDatas.Remove(e.TouchDevice.Id);
            moveDatas[e.TouchDevice.Id] = e.GetTouchPoint(this).Position;
        }

        #region 手势判断
        /// <summary>
        /// Returns true only when each recorded touch that also has a move record is less than 30
        /// units from where it started. Touches without a move record are skipped, and empty data
        /// returns true. Example: start (100,100) and now (118,124) give distance 30, which is not
        /// &lt; 30, so false.
        /// </summary>
        private bool GetPointsIsMove()
        {
            foreach (var item in drawingDatas)
            {
                if (moveDatas.Keys.Contains(item.Key))
                {
                    if (PtdisPt(item.Value, moveDatas[item.Key]) < 30)
                    {
                        continue;
                    }
                    else
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Straight-line (Euclidean) distance between two points.
        /// </summary>
        private double PtdisPt(Point pt1, Point pt2)
        {
            return Math.Sqrt((pt1.X - pt2.X) * (pt1.X - pt2.X) + (pt1.Y - pt2.Y) * (pt1.Y - pt2.Y));
        }
        #endregion

        /// <summary>
        /// Toggles the side menu between the right and left edges. The toggle button goes to the
        /// opposite side, the corner radii round only the edge facing the screen, and the arrow
        /// image in both btnOtherside grids (in leftmenu and sidermenu) is swapped to match.
        /// </summary>
        private void BtnOtherSide_Click(object sender, RoutedEventArgs e)
        {
            if (sidermenu.HorizontalAlignment == HorizontalAlignment.Right)
            {
                sidermenu.HorizontalAlignment = HorizontalAlignment.Left;
                sidermenu.VoteBorder.CornerRadius = new CornerRadius(0, 6, 6, 0);
                BtnOtherside.HorizontalAlignment = HorizontalAlignment.Right;
                BtnOtherside.CornerRadius = new CornerRadius(6, 0, 0, 6);
                Grid grid = leftmenu.GetChildObject<Grid>("btnOtherside");
                foreach (var item in grid.Children)
                {
                    if (item is Image)
                    {
                        Image image = item as Image;
                        image.Source = (ImageSource)FindResource("btnothersideleft");
                    }
                }
                Grid grid1 = sidermenu.GetChildObject<Grid>("btnOtherside");
                foreach (var item in grid1.Children)
                {
                    if (item is Image)
                    {
                        Image image = item as Image;
                        image.Source = (ImageSource)FindResource("btnothersideleft");
                    }
                }
            }
            else
            {
                sidermenu.HorizontalAlignment = HorizontalAlignment.Right;
                sidermenu.VoteBorder.CornerRadius = new CornerRadius(6, 0, 0, 6);
                BtnOtherside.HorizontalAlignment = HorizontalAlignment.Left;
                BtnOtherside.CornerRadius = new CornerRadius(0, 6, 6, 0);
                Grid grid = leftmenu.GetChildObject<Grid>("btnOtherside");
                foreach (var item in grid.Children)
                {
                    if (item is Image)
                    {
                        Image image = item as Image;
                        image.Source = (ImageSource)FindResource("btnothersideright");
                    }
                }
                Grid grid1 = sidermenu.GetChildObject<Grid>("btnOtherside");
                foreach (var item in grid1.Children)
                {
                    if (item is Image)
                    {
                        Image image = item as Image;
                        image.Source = (ImageSource)FindResource("btnothersideright");
                    }
                }
            }
        }

        /// <summary>
        /// 激活码
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens the activation dialog modally, without a taskbar button. Its label shows the
            // CodeingAddr resource text and, on the next line, the machine id. The previous-step
            // button is hidden.
            Activate activate = new Activate();
            activate.ShowInTaskbar = false;
            activate.lblAddr.Content = FindResource("CodeingAddr").ToString() + "\r\n" + CommonVariable.s_MacID;
            activate.btnPrevious.Visibility = Visibility.Hidden;
            activate.ShowDialog();
        }

        private void Canvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Sets IsDown, which stretch_MouseMove checks.
            IsDown = true;
            var pt = Mouse.GetPosition(TeachingToolCommand.GetInstance().curPageNode.cacheLayer);
        }

        private void stretch_MouseMove(object sender, MouseEventArgs e)
        {
            if(IsDown)
            {
               
            }
            

        }

        /// <summary>
        /// Places the image stored at LocalApplicationData\res\&lt;s_DeviceInfo&gt;.jpg centered on
        /// the current page. It does nothing if the file is missing. An earlier ImageNode whose Tag
        /// is "pri" is removed first.
        /// </summary>
        public void AddPri()
        {
            string sPath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData).Trim() + "\\res\\" + CommonVariable.s_DeviceInfo + ".jpg";
            if (!File.Exists(sPath))
                return;
            // The break right after the removal stops the loop at once, so at most one node is
            // removed and enumeration does not continue over the changed collection.
            foreach (var item in TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Children)
            {
                if(item is ImageNode)
                {
                    if((item as ImageNode).Tag.ToString() == "pri" )
                    {
                        TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Children.Remove(item as ImageNode);
                        break;
                    }
                }
            }
            // The new node is added and then centered with the same (page − node)/2 arithmetic
            // used for dropped files.
            ImageNode imageNode = new ImageNode(sPath, string.Empty);
            TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Children.Add(imageNode);

            double left = (TeachingToolCommand.GetInstance().curPageNode.Width - imageNode.Width) / 2;
            double top = (TeachingToolCommand.GetInstance().curPageNode.Height - imageNode.Height) / 2;
            InkCanvas.SetLeft(imageNode, left);
            InkCanvas.SetTop(imageNode, top);

        }
    }
}
