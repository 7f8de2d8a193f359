/*
 * The main window fills a configured screen area from the top-left corner, registers the keyboard
 * shortcut bindings, and passes itself to the GetInstance methods of four command classes. Plain
 * letter keys pressed with nothing selected switch the current page to shape drawing or run the
 * text, table and arrange commands. A Win32 message hook handles a custom USB message. On arrival
 * it starts courseware and picks the pencil pen. On a change with an increase code in magnifier
 * mode it adds a page. Right mouse down shows a page thumbnail menu over the page panel, left
 * mouse down clears it, and closing deletes two temp folders and ends the process.
 */
using SymeRo.CustomCommand;
using SymeRo.CustomControl;
using SymeRo.DrawViewPage;
using SymeRo.DrawViewShape;
using SymeRo.TeachingModel;
using DrawView_CommonLib;
using DrawView_UIResource;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace SymeRo
{
    /// <summary>
    /// 主面板
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Custom window message number compared in WndProc; wParam holds the event type, and for a
        /// change event lParam is compared with DEVC_INCREASE.
        /// </summary>
        private const uint WM_USBEVENT = 17185;
        private const int USB_EVENT_ARRIVAL = 1027;
        private const int USB_EVENT_CHANGE = 1026;
        private const int DEVC_INCREASE = 4034;

        /// <summary>
        /// Backing field for Current, set in the constructor, so it refers to the last MainWindow
        /// constructed.
        /// </summary>
        private static MainWindow _current;

        /// <summary>
        /// The thumbnail menu created by the latest AddRightMenu call; it stays non-null once set,
        /// even after RemoveRightMenu clears the container.
        /// </summary>
        private PageThumbMenu menuRight;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            InitCommand();

            // Size comes from the configured area and the window is pinned to screen origin (0,
            // 0).
            Height = CommonVariable.s_areaHeight;
            Width = CommonVariable.s_areaWidth;
            Left = 0;
            Top = 0;
            // Assigned before Loaded fires, so other code can reach the window through Current as
            // soon as the constructor returns.
            _current = this;
            Loaded += MainWindow_Loaded;
            Closed += MainWindow_Closed;

            // Registered without handledEventsToo, so mouse presses already marked handled by
            // child controls never reach these handlers.
            AddHandler(UIElement.MouseRightButtonDownEvent, new RoutedEventHandler(Add_RightMenu));
            AddHandler(UIElement.MouseLeftButtonDownEvent, new RoutedEventHandler(RemoveRightMenu));
            // These calls pass the window in; the later GetInstance(null) calls in this file rely
            // on the instances set up here.
            ExcuteMenuCommand.GetInstance(this);
            ExcuteCommonCommand.GetInstance(this);
            ExcutePageManageCommand.GetInstance(this);
            ExcuteAttribuateCommand.GetInstance(this);
        }

        /// <summary>
        /// 当前对象实例
        /// </summary>
        public static MainWindow Current
        {
            get { return _current; }
        }

        /// <summary>
        /// 窗口关闭后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Closed(object sender, EventArgs e)
        {
            DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + "\\pptSlides", false);
            DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + "\\htmlSource", false);
            
            // Environment.Exit ends the whole process at once, including any other open windows
            // and running foreground threads.
            Environment.Exit(0);
        }

        /// <summary>
        /// 状态改变
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStateChanged(EventArgs e)
        {
            // Maximize is intercepted and routed to MaxWindow. Setting WindowState to Normal
            // re-enters this override, which takes the else branch, so StateChanged is raised only
            // for Normal.
            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
                ExcuteMenuCommand.GetInstance(null).MaxWindow();
            }
            else
                base.OnStateChanged(e);
        }

        /// <summary>
        /// 键盘按键
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            //静止键盘快捷键，并屏蔽掉与ctrl复合键
            if (e.KeyboardDevice.Modifiers == ModifierKeys.None && ExcuteAttribuateCommand.GetInstance(null).GetSelectedCount() == 0)
            {
                // The T, F and A keys go through ExcuteCommand, while L, O and R set the page and
                // shape command fields directly. Shift+R, for example, fails the Modifiers check
                // and does nothing here.
                if (e.Key == Key.T)
                    ExcuteCommonCommand.GetInstance(null).ExcuteCommand(EnumCommonCmdType.TextCommand.ToString());
                else if (e.Key == Key.L)
                {
                    PageManager.GetInstance().curPageNode.pageCmd = EnumPageCommand.ShapeElement;
                    ShapeManager.GetInstance().m_curShapeCmd = EnumShapeCmdType.LineCommand;
                }
                else if (e.Key == Key.O)
                {
                    PageManager.GetInstance().curPageNode.pageCmd = EnumPageCommand.ShapeElement;
                    ShapeManager.GetInstance().m_curShapeCmd = EnumShapeCmdType.EllipseCommand;
                }
                else if (e.Key == Key.R)
                {
                    PageManager.GetInstance().curPageNode.pageCmd = EnumPageCommand.ShapeElement;
                    ShapeManager.GetInstance().m_curShapeCmd = EnumShapeCmdType.RectangleCommand;
                }
                else if (e.Key == Key.F)
                    ExcuteCommonCommand.GetInstance(null).ExcuteCommand(EnumCommonCmdType.TableCommand.ToString());
                else if (e.Key == Key.A)
                    ExcuteCommonCommand.GetInstance(null).ExcuteCommand(EnumCommonCmdType.ArrangeCommand.ToString());
            }
            // Reached for every key, so KeyDown handlers and command bindings still see shortcut
            // keys handled above.
            base.OnKeyDown(e);
        }

        /// <summary>
        /// 初始化绑定的命令
        /// </summary>
        private void InitCommand()
        {
            //各种快捷键绑定
            this.CommandBindings.Add(ShotCutCommand.SaveCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.UndoCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.EscCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.DeleteCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.DeleteElementCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.RedoCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.ShotCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.OpenCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.NewCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.CopyCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.PasteCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.CutCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.CloneCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.SelectAllCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.CancelSelectAllCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.ZoomInCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.ZoomOutCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.ScreenSizeZoomCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.CompleteZoomCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.SuggestionCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.CoursewareManageCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.TextBoxCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.RoundRectCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.CircleCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.RectangleCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.TableCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.LineCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.ArrangeCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.ArrangeCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.CombinationCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.LockCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.MoveUpCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.MoveDownCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.PutTopCommandBinding);
            this.CommandBindings.Add(ShotCutCommand.PutBottomCommandBinding);
        }

        /// <summary>
        /// 窗口加载后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // && binds tighter than ||, so the window hides when a USB device is connected with
            // m_IsNoLoginBtn set, or whenever IsDirectTeaching is true, whatever the USB state.
            if (CommonMethod.BeConnectUsb() && DrawView.GetInstance().m_IsNoLoginBtn
                || DrawView.GetInstance().IsDirectTeaching)
            {
                Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// The HWND exists only from this point, so the hook can't be added in the constructor.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            (PresentationSource.FromVisual(this) as HwndSource)?.AddHook(new HwndSourceHook(WndProc));
            base.OnSourceInitialized(e);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // msg is cast to uint to match the type of the WM_USBEVENT constant.
            switch ((uint)msg)
            {
                case WM_USBEVENT:
                    {
                        //将m参转化程系统定义的消息类型  
                        int messageType = wParam.ToInt32();             //从C/C++ wParam, lParam 都是永远有32位带符号整数转换来的                
                        if (messageType == USB_EVENT_ARRIVAL)    //wParam：USB设备事件类型
                        {
                            // Runs in order: start the courseware command, select the pencil pen
                            // and press its button, then call AddPri on the full-screen window.
                            ExcuteCommonCommand.GetInstance(null).ExcuteCommand<EnumCommonCmdType>(EnumCommonCmdType.StartCourserCommand);
                            TeachingToolCommand.GetInstance().Pen(EnumTeachingType.PencilPen);
                            TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(EnumTeachingType.PencilPen);
                            FullScreenManager.GetInstance().m_fullSreenWin.AddPri();
                        }
                        else if (messageType == USB_EVENT_CHANGE)
                        {
                            // Outside magnifier mode change events are ignored. The hook never
                            // sets handled to true, so the message still passes on to other hooks
                            // and default processing.
                            if (PageManager.GetInstance().curPageNode.curPageMode != DrawViewPage.PageModeBar.MagnifierMode)
                                return hwnd;

                            int changeType = lParam.ToInt32();
                            if (changeType == DEVC_INCREASE)
                            {
                                PageManager.GetInstance().AddPage(EnumPageTemplate.None, false, true);
                            }
                        }
                    }
                    break;
            }
            return hwnd;
        }

        /// <summary>
        /// 右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Add_RightMenu(object sender, RoutedEventArgs e)
        {
            AddRightMenu();
        }

        /// <summary>
        /// 右侧菜单
        /// </summary>
        public void AddRightMenu()
        {
            // The previous menu is removed first, so at most one menu created here stays in
            // menuOperation.
            if (menuRight != null)
                ExcutePageManageCommand.GetInstance(null).mainWindow.menuOperation.Children.Remove(menuRight);

            menuRight = new PageThumbMenu();
            // The position is measured relative to this window. The Canvas.SetLeft and SetTop
            // values below only place the menu if menuOperation lays out as a Canvas.
            Point point = Mouse.GetPosition(this);

            WrapPanel currentWrapPanel = CommonMethod.GetElementUnderMouse<WrapPanel>();
            ThumbRadioButton currentRadioButton = CommonMethod.GetElementUnderMouse<ThumbRadioButton>();

            // The WrapPanel test uses the element name, and the radio button test uses the runtime
            // type name. If neither matches, menuRight is created but never added.
            bool WrapPanelIspanel = currentWrapPanel != null && currentWrapPanel.Name == "pagePanel";
            bool RadioButtonIspanel = currentRadioButton != null && currentRadioButton.GetType().Name == "PageRadioButton";

            if (WrapPanelIspanel || RadioButtonIspanel)
            {
                Canvas.SetLeft(menuRight, point.X);
                Canvas.SetTop(menuRight, point.Y);
                ExcutePageManageCommand.GetInstance(null).mainWindow.menuOperation.Children.Add(menuRight);
            }
        }

        /// <summary>
        /// 移除右键菜单
        /// </summary>
        public void RemoveRightMenu(object sender, RoutedEventArgs e)
        {
            // Clear removes every child of menuOperation, not just menuRight.
            if (menuRight != null)
                ExcutePageManageCommand.GetInstance(null).mainWindow.menuOperation.Children.Clear();
        }
    }
}
