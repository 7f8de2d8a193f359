/*
 * Drives a topmost floating annotation toolbar. It builds the toolbar window and wires mouse and
 * click handlers on its collapsed button, expanded panel, colour list and eraser button. Each user
 * action becomes one call of the HoverMenuAction delegate, carrying an EnumHoverOperation and one
 * argument: a colour string, a button name or a Visibility. Clicks inside the expanded panel are
 * routed by the clicked element's Name into btnclick, which also keeps the toolbar's own state:
 * the IsEraser and eraserState flags, the colour list's visibility and the pen and eraser button
 * templates. Dragging moves the window with DragMove, and the m_IsMove, mouseDown and mouseMove
 * flags let the release handlers tell a tap from a drag.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// 悬浮菜单命令处理
    /// </summary>
    public class HoverMenu : INotifyPropertyChanged
    {
        /// <summary>
        /// Window owned by this menu and created in the constructor; the collapsed button (hoverUp)
        /// and the expanded panel (hoverExpand) are its children.
        /// </summary>
        private WhiteBoardHoverWin hoverWindow;
        /// <summary>
        /// Expanded tool panel, created here and inserted into the window's gridHoverMenu; the
        /// Names of its buttons are what btnclick compares against.
        /// </summary>
        public WhiteBoardExpand hoverExpandCtrl;
        /// <summary>
        /// Colour list taken from hoverExpandCtrl; only the Pen branch of btnclick shows it, while
        /// every other name and every change of window visibility collapses it.
        /// </summary>
        public HoverColor hoverColor;
        private HoverEraser hoverEraser;
        private Brush curHoverColor;
        /// <summary>
        /// Read by all three drag handlers: while true, no DragMove is started.
        /// </summary>
        public bool IsCut;//是否是截屏
        public bool IsShow;//是否显示
        /// <summary>
        /// Toggle for the Eraser button: it is true after a first Eraser click, and every other
        /// branch of btnclick and chuangecolorstate clear it.
        /// </summary>
        public bool IsEraser;//是否擦除
        /// <summary>
        /// Gates the press-and-hold eraser panel; only the Eraser branch of btnclick sets it true,
        /// and btnclick's start, a colour click, the second Eraser click and ShowHoverMenu reset
        /// it.
        /// </summary>
        private bool eraserState;
        /// <summary>
        /// 判断是否显示上一页下一页按钮栏
        /// </summary>
        private bool showPageManage;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set true by the drag handlers and reset at each mouse move over the collapsed button's
        /// border; HoverUp_MouseLeftButtonUp reads it so that releasing after a drag does not count
        /// as a tap.
        /// </summary>
        private bool m_IsMove = false;
        /// <summary>
        /// visiable becomes showPageManage: when true, tapping the collapsed button sends
        /// ReturnHomePage; when false, the tap opens the expanded panel instead.
        /// </summary>
        public HoverMenu(bool visiable = true)
        {
            this.IsCut = false;//是否是截屏
            this.IsShow = false;//是否显示
            this.IsEraser = false;//是否擦除
            this.eraserState = false;
            showPageManage = visiable;
            this.hoverWindow = new WhiteBoardHoverWin();
            this.hoverWindow.Topmost = true;
            this.hoverWindow.IsVisibleChanged += HoverWindow_IsVisibleChanged;

            #region 悬浮菜单栏控制
            // Press, move and release on the expand button are tracked separately so
            // BtnHoverExpand_MouseUp can treat a release without movement as a tap.
            this.hoverWindow.hoverExpand.btnHoverExpand.MouseDown += BtnHoverExpand_MouseDown;
            this.hoverWindow.hoverExpand.btnHoverExpand.MouseMove += BtnHoverExpand_MouseMove;
            this.hoverWindow.hoverExpand.btnHoverExpand.MouseUp += BtnHoverExpand_MouseUp;
            // The panel starts collapsed; HoverUp_MouseLeftButtonUp is what shows it when
            // showPageManage is false.
            this.hoverWindow.hoverExpand.Visibility = Visibility.Collapsed;
            this.hoverWindow.hoverUp.MouseLeftButtonDown += HoverUp_MouseLeftButtonDown;
            this.hoverWindow.hoverUp.borderBackgroup.MouseMove += GridHoverUp_MouseMove;
            this.hoverWindow.hoverUp.MouseLeftButtonUp += HoverUp_MouseLeftButtonUp;
            this.hoverExpandCtrl = new WhiteBoardExpand();
            this.hoverWindow.hoverExpand.gridHoverMenu.Children.Add(hoverExpandCtrl);
            // Click is a bubbling routed event, so this one handler on the grid serves every
            // button inside it and dispatches on the clicked element's Name.
            this.hoverExpandCtrl.gridWhiteBoardExpandMenu.AddHandler(Button.ClickEvent, new RoutedEventHandler(ExpandMenu_Click));

            // handledEventsToo is true because a Button marks its own left-button press and
            // release as handled, which would otherwise keep these handlers from running.
            this.hoverExpandCtrl.btnHoverEraser.AddHandler(Button.MouseDownEvent, new MouseButtonEventHandler(BtnHoverEraser_MouseDown), true);
            this.hoverExpandCtrl.btnHoverEraser.AddHandler(Button.MouseUpEvent, new MouseButtonEventHandler(BtnHoverEraser_MouseUp), true);

            this.hoverColor = this.hoverExpandCtrl.hoverColor;
            // Catches Click from any swatch in the colour list; the swatch's Tag carries the
            // colour string.
            this.hoverColor.AddHandler(Button.ClickEvent, new RoutedEventHandler(HoverColor_Click));

            this.hoverEraser = this.hoverExpandCtrl.hoverEraser;
            // The eraser panel's EraserAction ends in ClearScreen, i.e. a Clear operation.
            this.hoverEraser.EraserAction += ClearScreen;

            this.curHoverColor = new SolidColorBrush(Colors.Red);
            #endregion
            this.hoverWindow.hoverExpand.gridContent.MouseMove += GridContent_MouseMove;
        }

        /// <summary>
        /// 颜色列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HoverColor_Click(object sender, RoutedEventArgs e)
        {
            // Picking a colour leaves press-and-hold eraser mode, so pressing the eraser button no
            // longer opens the clear panel.
            this.eraserState = false;

            // A Tag of "Red" or "#FF0000", for example, travels unchanged to ColorConverter in
            // HoverMenuCommand.
            string strColor = (e.OriginalSource as System.Windows.FrameworkElement).Tag.ToString();
            changecolor(strColor);
            // Marking it handled stops the Click from bubbling further up the element tree.
            e.Handled = true;
        }
        /// <summary>
        /// 改变画笔颜色
        /// </summary>
        /// <param name="strColor"></param>
        public void changecolor(string strColor)
        { 
            // Only emits PenColor; it does not change how the colour list looks, which
            // chuangecolorstate does.
            this.HoverMenuAction?.Invoke(strColor,EnumHoverOperation.PenColor);
        }

        /// <summary>
        /// 开始擦除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHoverEraser_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing opens the eraser panel only after an Eraser click has set eraserState; the
            // visibility check keeps start() from running twice while the panel is already shown.
            if (this.eraserState)
            {
                if (this.hoverEraser.Visibility != Visibility.Visible)
                {
                    this.hoverEraser.Visibility = Visibility.Visible;
                    this.hoverEraser.start();
                }
            }
            // The press is marked handled whether or not eraser mode is on.
            e.Handled = true;
        }

        /// <summary>
        /// 清屏
        /// </summary>
        private void ClearScreen()
        {
            // The argument is the Eraser button name; the Clear case in HoverMenuCommand ignores
            // it and clears the page.
            HoverMenuAction?.Invoke(EnumButtonName.Eraser, EnumHoverOperation.Clear);
        }

        /// <summary>
        /// 结束擦除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHoverEraser_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Release hides the panel and calls end() only in eraser mode and only when it is
            // shown, pairing each end() with a start().
            if (this.eraserState)
            {
                if (this.hoverEraser.Visibility == Visibility.Visible)
                {
                    this.hoverEraser.Visibility = Visibility.Collapsed;
                    this.hoverEraser.end();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// 批注工具悬浮菜单栏按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExpandMenu_Click(object sender, RoutedEventArgs e)
        {
            // The Name matches an EnumButtonName constant for buttons that btnclick handles; any
            // other name matches no branch and only resets eraserState and collapses the colour
            // list.
            string strButName = (e.OriginalSource as System.Windows.FrameworkElement).Name;
            this.btnclick(strButName);
        }
        /// <summary>
        ///模拟画笔
        /// </summary>
        /// <param name="strName"></param>
        public void btnclick(string strName)
        {
            // Every button except Eraser leaves press-and-hold eraser mode; the Eraser branch sets
            // it again below.
            this.eraserState = false;
            #region 调整菜单项显示风格
            // Only Pen leaves the colour list as it is, because the Pen branch toggles it itself.
            switch (strName)
            {
                case EnumButtonName.Pen:
                    break;
                default:
                    this.hoverColor.Visibility = Visibility.Collapsed;
                    break;
            }
            #endregion
            // An unparented Button serves only to call FindResource, so the lookup falls through
            // to application resources; a missing key throws.
            Button resourceButton = new Button();
            if (strName == EnumButtonName.Pen)
            {
                this.IsEraser = false;
                this.ClsoeCut();
                this.IsCut = false;
                // Pen toggles the colour list: the first click applies the first template, shows
                // the list and sends Pen with Visible.
                if (this.hoverColor.Visibility != Visibility.Visible)
                {
                    this.hoverExpandCtrl.btnHoverPen.Template = (ControlTemplate)resourceButton.FindResource("syteRio_FunctionExpandButton1");
                    this.hoverColor.Visibility = (Visibility.Visible);
                }
                else
                {
                    // A second click applies the second template and checks the mouse tool, then
                    // sends Select while the list is still Visible, collapses it and sends Pen
                    // with Collapsed.
                    this.hoverExpandCtrl.btnHoverPen.Template = (ControlTemplate)resourceButton.FindResource("syteRio_FunctionExpandButton2");
                    this.hoverExpandCtrl.btnHoverMouse.IsChecked = true;
                    this.HoverMenuAction?.Invoke(this.hoverColor.Visibility, EnumHoverOperation.Select);

                    this.hoverColor.Visibility = Visibility.Collapsed;
                }
                this.HoverMenuAction?.Invoke(this.hoverColor.Visibility, EnumHoverOperation.Pen);
            }
            else if (strName == EnumButtonName.Mouse)
            {
                this.IsEraser = false;
                this.IsCut = false;
                this.ClsoeCut();
                this.hoverColor.Visibility = Visibility.Collapsed;
                // Mouse collapses the list and sends Select with Collapsed as the argument.
                this.HoverMenuAction?.Invoke(this.hoverColor.Visibility, EnumHoverOperation.Select);
            }
            else if (strName == EnumButtonName.Eraser)
            {
                // Setting this lets the next press on the eraser button open the clear panel.
                this.eraserState = true;
                this.IsCut = false;
                this.ClsoeCut();
                EnumHoverOperation operation = EnumHoverOperation.Eraser;
                // Eraser toggles the same way: the second click leaves eraser mode and falls back
                // to select mode, without sending the Eraser operation below.
                if (!this.IsEraser)
                {
                    this.IsEraser = true;
                    this.hoverExpandCtrl.btnHoverEraser.Template = (ControlTemplate)resourceButton.FindResource("syteRio_FunctionExpandButton1");
                }
                else
                {
                    this.hoverExpandCtrl.btnHoverEraser.Template = (ControlTemplate)resourceButton.FindResource("syteRio_FunctionExpandButton2");
                    this.hoverExpandCtrl.btnHoverMouse.IsChecked = true;
                    this.IsEraser = false;
                    this.eraserState = false;
                    this.hoverColor.Visibility = Visibility.Collapsed;
                    this.HoverMenuAction?.Invoke(this.hoverColor.Visibility, EnumHoverOperation.Select);
                    return;
                }
                // Reached only on the first click of the toggle; the argument is the button name.
                this.HoverMenuAction?.Invoke(strName, operation);
            }
            else if (strName == EnumButtonName.Back)
            {
                this.IsEraser = false;
                // Back and Menu both send ReturnHomePage; Back and Next leave an open cut window
                // alone, while Up and Menu close it first.
                this.HoverMenuAction?.Invoke(strName, EnumHoverOperation.ReturnHomePage);
            }
            else if (strName == EnumButtonName.Next)
            {
                this.IsEraser = false;
                this.HoverMenuAction?.Invoke(strName, EnumHoverOperation.Next);
            }
            else if (strName == EnumButtonName.Up)
            {
                this.ClsoeCut();
                this.IsEraser = false;
                this.HoverMenuAction?.Invoke(strName, EnumHoverOperation.Previous);
            }
            else if (strName == EnumButtonName.Menu)
            {
                this.ClsoeCut();
                this.IsEraser = false;
                this.HoverMenuAction?.Invoke(strName, EnumHoverOperation.ReturnHomePage);
            }
            else if (strName == EnumButtonName.Close)
            {
                this.ClsoeCut();
                this.IsEraser = false;
                // Close folds the expanded panel back into the collapsed button and starts
                // hoverUp's timer.
                this.hoverWindow.hoverUp.borderBackgroup.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#47B175"));
                this.hoverWindow.hoverExpand.Visibility = Visibility.Collapsed;
                this.hoverWindow.hoverUp.gridHoverUp.Visibility = Visibility.Visible;
                this.hoverWindow.hoverUp.timer.Start();
            }
            else if (strName == EnumButtonName.Cut)
            {
                this.IsEraser = false;
                // m_isActivate on the MenuToolCommand singleton records whether a cut window is
                // open; when it is set, the existing window is brought forward instead of opening
                // a second one.
                if (!MenuToolCommand.GetInstance().m_isActivate)
                {
                    IsEraser = false;
                    // An open colour list is folded first, sending Select while it is still
                    // Visible; unlike the Pen branch, the mouse tool is unchecked here.
                    if (this.hoverColor.Visibility == Visibility.Visible)
                    {
                        this.hoverExpandCtrl.btnHoverPen.Template = (ControlTemplate)resourceButton.FindResource("syteRio_FunctionExpandButton2");
                        this.hoverExpandCtrl.btnHoverMouse.IsChecked = false;
                        this.HoverMenuAction?.Invoke(this.hoverColor.Visibility, EnumHoverOperation.Select);

                        this.hoverColor.Visibility = Visibility.Collapsed;
                    }
                    // Each new cut window replaces shearWindow and shows the return-to-teaching
                    // button instead of the display-desktop button.
                    MenuToolCommand.GetInstance().shearWindow = new ShearSuspensionFrameWin();
                    MenuToolCommand.GetInstance().shearWindow.Topmost = true;
                    MenuToolCommand.GetInstance().m_isActivate = true;
                    MenuToolCommand.GetInstance().shearWindow.BtnReturnteaching.Visibility = Visibility.Visible;
                    MenuToolCommand.GetInstance().shearWindow.BtnDisplayDesktop.Visibility = Visibility.Collapsed;
                    MenuToolCommand.GetInstance().shearWindow.Show();
                }
                else
                {
                    MenuToolCommand.GetInstance().shearWindow.Activate();
                }
            }

        }
        /// <summary>
        /// Closes the cut window if one was ever created and clears m_isActivate; Pen, Mouse,
        /// Eraser, Up, Menu and Close call it first.
        /// </summary>
        public void ClsoeCut()
        {
            if (MenuToolCommand.GetInstance().shearWindow != null)
            {
                // 截图窗口未关闭先关闭截图窗口
                MenuToolCommand.GetInstance().shearWindow.Close();
                MenuToolCommand.GetInstance().m_isActivate = false;
            }
        }
        /// <summary>
        /// 展开悬浮菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HoverUp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void GridHoverUp_MouseMove(object sender, MouseEventArgs e)
        {
            // Any exception from DragMove is swallowed, so a failed drag just leaves the window
            // where it was.
            try
            {
                if (!this.IsCut)
                {
                    // m_IsMove is reset on every move and set true only when DragMove actually ran
                    // with the left button held.
                    this.m_IsMove = false;
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        this.hoverWindow.DragMove();
                        this.m_IsMove = true;
                        e.Handled = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 退出悬浮菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HoverUp_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // With showPageManage on, a release without a preceding drag returns to the home page;
            // with it off, the expanded panel opens.
            if (this.showPageManage)
            {
                if (this.m_IsMove == false)
                    this.HoverMenuAction?.Invoke(EnumButtonName.Menu, EnumHoverOperation.ReturnHomePage);//返回主页
            }
            else
            {
                this.hoverWindow.hoverExpand.Visibility = Visibility.Visible;
            }
            // In both cases the collapsed button's grid is hidden and its background made
            // transparent, even after a drag.
            this.hoverWindow.hoverUp.gridHoverUp.Visibility = Visibility.Hidden;
            this.hoverWindow.hoverUp.borderBackgroup.Background = Brushes.Transparent;
            e.Handled = true;
        }

        /// <summary>
        /// 悬浮按钮关闭状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHoverExpand_Click(object sender, RoutedEventArgs e)
        {
            this.hoverWindow.hoverExpand.Visibility = Visibility.Collapsed;
            this.hoverWindow.hoverUp.timer.Start();
        }
        /// <summary>
        /// mouseDown and mouseMove tell a tap on the expand button from a drag of it.
        /// </summary>
        bool mouseDown = false;
        bool mouseMove = false;
        /// <summary>
        /// 按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHoverExpand_MouseDown(object sender, MouseButtonEventArgs e)
        {
            mouseDown = true;
        }

        /// <summary>
        /// 滑动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHoverExpand_MouseMove(object sender, MouseEventArgs e)
        {
            // Movement counts only after a press on this same button.
            if (mouseDown)
            {
                mouseMove = true;
                try
                {
                    if (!this.IsCut)
                    {
                        if (e.LeftButton == MouseButtonState.Pressed)
                        {
                            this.hoverWindow.DragMove();
                        }
                        // m_IsMove is set while mouseDown holds, even when the left button is no
                        // longer pressed.
                        this.m_IsMove = true;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 抬起
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHoverExpand_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // A release with no movement is a tap: it collapses the panel and starts the timer, as
            // Close does. Both flags are then cleared for the next press.
            if (!mouseMove)
            {
                this.hoverWindow.hoverExpand.Visibility = Visibility.Collapsed;
                this.hoverWindow.hoverUp.timer.Start();
            }
            mouseMove = false;
            mouseDown = false;
        }
        /// <summary>
        /// 悬浮按钮移动状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridContent_MouseMove(object sender, MouseEventArgs e)
        {
            // Lets the expanded panel be dragged by its content area; unlike the other drag
            // handlers, there is no catch here.
            if (!this.IsCut)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    this.hoverWindow.DragMove();
                }
            }
        }
        /// <summary>
        /// 菜单栏展开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HoverWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs on both show and hide, so the window always reappears with the colour list
            // folded.
            this.hoverColor.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 悬浮菜单显示状态
        /// </summary>
        public void ShowHoverMenu()
        {
            // The menu always opens outside press-and-hold eraser mode.
            this.eraserState = false;
            this.hoverWindow.Show();
            // IsShow follows only ShowHoverMenu and HideHoverMenu calls.
            this.IsShow = true;
        }

        /// <summary>
        /// 悬浮菜单隐藏状态
        /// </summary>
        public void HideHoverMenu()
        {
            App.DoEvents();
            this.hoverWindow.Hide();
            this.IsShow = false;
        }


        /// <summary>
        /// A single delegate rather than an event: assigning it replaces any earlier handler. Every
        /// emit uses ?. and does nothing while it is null. The argument is a colour string, a
        /// button name or a Visibility, depending on the operation.
        /// </summary>
        public Action<object, EnumHoverOperation> HoverMenuAction;
        /// <summary>
        /// 悬浮按钮菜单栏按钮状态改变
        /// </summary>
        /// <param name="color"></param>
        public void chuangecolorstate(string color)
        {
            // Updates the colour list from outside and clears IsEraser, but leaves eraserState as
            // it is.
            this.IsEraser = false;
            this.hoverExpandCtrl.hoverColor.chuangecolor(color);
        }
    }
}
