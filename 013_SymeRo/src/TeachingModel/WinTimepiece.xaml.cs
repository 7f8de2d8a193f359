/*
 * Runs a timer window with two modes: a countdown set through four digit pickers, and a count-up
 * clock shown in a label. Start reads the mode radio button. For a countdown, it turns the picker
 * digits into a seconds total, and a one-second DispatcherTimer lowers the digits through
 * CounDown. For a count-up, it resets and ticks a second timer, and GetAllTime formats the elapsed
 * seconds. Stop only pauses the active timer and sets IsSuspend, so the next Start resumes without
 * recalculating; Reset, Close and the mode buttons all go through BtnReset_Click to stop the
 * timers and zero the digits. A third timer counts idle seconds and shrinks the window after six;
 * a mouse press restores the full layout and also leaves full screen, using brushes saved in the
 * constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using Svg;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// WinTimepiece.xaml 的交互逻辑
    /// </summary>
    public partial class WinTimepiece : Window
    {
        /// <summary>
        /// Counts countdown ticks; only disTimer_Tick increments it, and that method hides the
        /// header grids when it reaches 6.
        /// </summary>
        int Num = 0;
        int i = 0;
        /// <summary>
        /// Becomes true at the end of the first Start and is not cleared in this class; it decides
        /// whether Start wires the idle timer and whether Reset replaces the timer instances.
        /// </summary>
        bool IsStart = false;
        bool IsReset = false;
        int time = 0;
        /// <summary>
        /// True while paused by Stop; Start then restarts the existing timer instead of recomputing
        /// the countdown or resetting the count-up.
        /// </summary>
        bool IsSuspend = false;
        string NumSelect1Text;
        string NumSelect2Text;
        /// <summary>
        /// Remaining countdown seconds, set by Tickminure and lowered by one on each CounDown call;
        /// disTimer_Tick stops the countdown when it reads 0.
        /// </summary>
        int countSecond = 0;
        /// <summary>
        /// Borrow flags used only inside CounDown and cleared at its end.
        /// </summary>
        bool IsMinSecond = false;
        bool IsMaxSecond = false;
        /// <summary>
        /// Countdown timer, ticking disTimer_Tick each second. Reset may swap this timer and
        /// disTimerTwo for new instances, so Start attaches the handlers again each time.
        /// </summary>
        System.Windows.Threading.DispatcherTimer disTimer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Count-up timer, ticking Timeer_tick.
        /// </summary>
        System.Windows.Threading.DispatcherTimer disTimerTwo = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Idle timer; leave_Tick counts its ticks in leave.
        /// </summary>
        System.Windows.Threading.DispatcherTimer MouseTimer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Set while the full-screen layout is shown; it blocks the idle shrink and tells
        /// win_MouseDown to restore the normal layout.
        /// </summary>
        bool IsFullScreen = false;
        int leave = 0;
        /// <summary>
        /// Window position saved on entering full screen and restored by win_MouseDown.
        /// </summary>
        System.Windows.Point win_point;
        /// <summary>
        /// Brushes captured in the constructor so win_MouseDown can undo the black-and-white
        /// full-screen colours. The picker brushes come from NumSelect1 only and are applied to all
        /// four pickers.
        /// </summary>
        System.Windows.Media.Brush win_Background;
        System.Windows.Media.Brush NumSelect_txtValue_Foreground;
        System.Windows.Media.Brush NumSelect_grid_Background;
        System.Windows.Media.Brush TxtValue_Foreground;
        System.Windows.Media.Brush TxtValue_Background;
        System.Windows.Media.Brush LbTime_Foreground;
        System.Windows.Media.Brush LbTime_Background;
        public WinTimepiece()
        {
            InitializeComponent();
            // Hooked on the whole window, not just GridHead, so a left-button drag anywhere moves
            // it.
            this.MouseMove += new System.Windows.Input.MouseEventHandler(GridHead_MouseMove);
            this.TouchMove += GridHead_TouchMove;
            // Captured before any full-screen change, so these hold the look defined in XAML.
            win_Background = win.Background;
            NumSelect_txtValue_Foreground = NumSelect1.txtValue.Foreground;
            NumSelect_grid_Background = NumSelect1.grid.Background;
            TxtValue_Foreground = txtValue.Foreground;
            TxtValue_Background = txtValue.Background;
            LbTime_Foreground = lbTime.Foreground;
            LbTime_Background = lbTime.Background;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Reports the close of the Clock resource to the shared MenuToolCommand instance, then
            // resets so no timer keeps ticking after the window closes.
            MenuToolCommand.GetInstance().CloseWindow(false, MenuToolEnum.ResourcesUserControl.Clock);

            BtnReset_Click(null, null);
            this.Close();
        }

        #region 全屏
        /// <summary>
        /// 全屏点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FullScreen_Click(object sender, RoutedEventArgs e)
        {
            // The window stays hidden while its size, colours and fonts change, and is shown again
            // at the end.
            win.Visibility = Visibility.Hidden;
            GridHead.Visibility = Visibility.Hidden;
            GridRadio.Visibility = Visibility.Hidden;
            Gridtail.Visibility = Visibility.Hidden;
            HideNumSelect();
            win.Width = 0;
            win.Height = 0;
            // Saved before the move to 0,0 so the normal position can be restored.
            win_point = new Point(win.Left, win.Top);
            win.Width = System.Windows.SystemParameters.PrimaryScreenWidth;
            win.Height = System.Windows.SystemParameters.PrimaryScreenHeight;
            // A default SolidColorBrush has a transparent colour, so the picker, text and label
            // backgrounds below let the black window show through.
            win.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("black"));
            NumSelect1.txtValue.Foreground = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("white"));
            NumSelect1.grid.Background = new SolidColorBrush();
            NumSelect2.txtValue.Foreground = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("white"));
            NumSelect2.grid.Background = new SolidColorBrush();
            NumSelect3.txtValue.Foreground = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("white"));
            NumSelect3.grid.Background = new SolidColorBrush();
            NumSelect4.txtValue.Foreground = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("white"));
            NumSelect4.grid.Background = new SolidColorBrush();
            txtValue.Foreground = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("white"));
            txtValue.Background = new SolidColorBrush();
            lbTime.Foreground = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("white"));
            lbTime.Background = new SolidColorBrush();
            // Centres the enlarged pickers vertically; on a screen 1080 pixels high, the top
            // margin is 540 - 238 = 302.
            GridNumSelect.Margin = new Thickness(0, win.Height / 2 - 238, 0, 0);
            GridNumSelect.Height = 288;
            NumSelectStack.Width = 750;
            NumSelect1.txtValue.FontSize = 24 * 12;
            NumSelect1.Width = 160;
            NumSelect2.txtValue.FontSize = 24 * 12;
            NumSelect2.Width = 160;
            NumSelect2.Margin = new Thickness(10, 0, 0, 0);
            NumSelect3.txtValue.FontSize = 24 * 12;
            NumSelect3.Width = 160;
            NumSelect3.Margin = new Thickness(10, 0, 0, 0);
            NumSelect4.txtValue.FontSize = 24 * 12;
            NumSelect4.Width = 160;
            NumSelect4.Margin = new Thickness(10, 0, 0, 0);
            // Keeps leave_Tick from shrinking the window while it is full screen.
            IsFullScreen = true;
            GridBorder.Margin = new Thickness(0, win.Height / 2 - 238, 0, 0);
            GridBorder.Height = 288;
            lbTime.Margin = new Thickness(0);
            lbTime.FontSize = 30 * 8;
            // The window is sized by hand to the primary screen, so its state stays Normal and its
            // border and resizing are removed.
            win.WindowState = WindowState.Normal;
            win.WindowStyle = WindowStyle.None;
            win.ResizeMode = ResizeMode.NoResize;
            win.Left = 0.0;
            win.Top = 0.0;
            win.Visibility = Visibility.Visible;
        }
        #endregion

        #region 计算时间，开始暂停事件
        /// <summary>
        /// 开始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnStart_Click(object sender, RoutedEventArgs e)
        {
            // A fresh start, not a resume after a pause.
            if (IsSuspend == false)
            {
                if (btnCountDown.IsChecked == true)
                {
                    // Recomputes countSecond from the current picker digits before the first tick.
                    Tickminure();
                    disTimer.Interval = new TimeSpan(0, 0, 0, 1);
                    // Removing the handler before adding it keeps exactly one handler on the timer
                    // when Start is pressed again on the same instance.
                    disTimer.Tick -= new EventHandler(disTimer_Tick);
                    disTimer.Tick += new EventHandler(disTimer_Tick);
                    disTimer.Start();
                    disTimerTwo.Stop();
                    lbTime.Content = "00:00:00";
                }
                else
                {
                    disTimer.Stop();
                    // Reset zeroes the elapsed seconds (once IsStart is set) and may replace
                    // disTimerTwo, so its handler and interval are set after this call.
                    BtnReset_Click(null, null);
                    disTimerTwo.Interval = new TimeSpan(0, 0, 0, 1);
                    disTimerTwo.Tick -= new EventHandler(Timeer_tick);
                    disTimerTwo.Tick += new EventHandler(Timeer_tick);
                    disTimerTwo.Start();
                }
                leave = 0;
                // On the first Start, IsStart is still false, so the idle timer is attached only
                // on later Starts; Reset stops that timer, so this block also restarts it.
                if (IsStart)
                {
                    MouseTimer.Interval = new TimeSpan(0, 0, 0, 1);
                    MouseTimer.Tick -= new EventHandler(leave_Tick);
                    MouseTimer.Tick += new EventHandler(leave_Tick);
                    MouseTimer.Start();
                }
            }
            else
            {
                // Resuming: the paused timer restarts with countSecond or time unchanged.
                if (btnCountDown.IsChecked == true)
                {
                    disTimer.Start();
                }
                else
                {
                    disTimerTwo.Start();
                }
                FullScreen.IsEnabled = true;
                MouseTimer.Start();
            }
            IsStart = true;
            // The picker arrows are hidden while the timer runs, so the digits cannot be changed
            // mid-count.
            HideNumSelect();
            BtnStart.Visibility = Visibility.Collapsed;
            BtnStop.Visibility = Visibility.Visible;
            FullScreen.IsEnabled = true;

        }


        /// <summary>
        /// Adds one second to the elapsed count and redraws the label.
        /// </summary>
        private void Timeer_tick(object sender, EventArgs e)
        {
            time++;
            lbTime.Content = GetAllTime(time);
        }

        /// <summary>
        /// 计时
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public string GetAllTime(int time)
        {
            // Splits seconds into hours, minutes and seconds. For example, 3725 gives 5 s and 62
            // min, then 1 h and 2 min, returned as "01:02:05".
            string hour; string min; string second;

            int m_second = time % 60;
            int minute = time / 60;
            int houre = minute / 60;
            minute = minute % 60;
            if (m_second < 10)
            {
                second = "0" + m_second.ToString();
            }
            else
            {
                // Values of 10 or more get a space between their two digits, so 754 seconds
                // becomes "00:1 2:3 4". Only the first two characters are used, so an hour count
                // of 100 or more shows just its leading two digits.
                second = m_second.ToString().Substring(0, 1) + " " + m_second.ToString().Substring(1, 1);
            }
            if (minute < 10)
            {
                min = "0" + minute.ToString();
            }
            else
            {
                min = minute.ToString().Substring(0, 1) + " " + minute.ToString().Substring(1, 1);
            }
            if (houre < 10)
            {
                hour = "0" + houre.ToString();
            }
            else
            {
                hour = houre.ToString().Substring(0, 1) + " " + houre.ToString().Substring(1, 1);
            }
            return hour + ":" + min + ":" + second;
        }

        private void disTimer_Tick(object sender, EventArgs e)
        {
            Num++;
            // The stop check runs before the decrement. After CounDown brings countSecond to 0 and
            // the pickers show 00:00, the timer stops on the following tick; starting from 2
            // seconds, it stops on the third tick.
            if (countSecond == 0)
            {
                disTimer.Stop();
                IsSuspend = false;
                BtnStart.Visibility = Visibility.Visible;
                BtnStop.Visibility = Visibility.Collapsed;
                VisiNumSelect();
            }
            else
            {
                CounDown();
            }

            // Num is not reset in this class, so this hide happens on the sixth countdown tick
            // since the window opened; VisiNumSelect or a mouse press shows the grids again.
            if (Num == 6)
            {
                GridHead.Visibility = Visibility.Hidden;
                GridRadio.Visibility = Visibility.Hidden;
                Gridtail.Visibility = Visibility.Hidden;

            }
        }
        #endregion

        #region 计算时长方法
        public void Tickminure()
        {
            // Cleared so that a zero tens digit stays null, which Convert.ToInt32 turns into 0.
            NumSelect1Text = null;
            NumSelect2Text = null;
            if (NumSelect1.TextValue != "0")
            {
                // Appending "0" turns the tens digit into its value, so "3" becomes 30.
                NumSelect1Text = NumSelect1.TextValue + "0";
            }
            if (NumSelect3.TextValue != "0")
            {
                NumSelect2Text = NumSelect3.TextValue + "0";
            }
            int second = Convert.ToInt32(NumSelect1Text) + Convert.ToInt32(NumSelect2.TextValue);
            int minute = Convert.ToInt32(NumSelect2Text) + Convert.ToInt32(NumSelect4.TextValue);
            // The value in second is multiplied by 60, so the first picker pair acts as minutes
            // and the second pair as seconds; digits 3, 5, 4, 2 give 35 * 60 + 42 = 2142.
            countSecond = second * 60 + minute;
        }
        #endregion

        #region 倒数
        /// <summary>
        /// Lowers the shown digits by one second in step with countSecond. Traced from 10:00,
        /// NumSelect4 goes from 0 to 9 and the flag path sets NumSelect3 to 5, NumSelect2 to 9 and
        /// NumSelect1 to 0, giving 09:59. From 05:00, only NumSelect2 drops, giving 04:59.
        /// </summary>
        public void CounDown()
        {
            // This is a digit-by-digit borrow. When the ones place of the right pair is 0, it
            // becomes 9 and the borrow moves to NumSelect3. IsMinSecond marks that NumSelect3 was
            // already 0, so the borrow continues into NumSelect2. IsMaxSecond then carries it on
            // to NumSelect1.
            if (int.Parse(NumSelect4.TextValue) == 0)
            {
                if (int.Parse(NumSelect3.TextValue) > 0)
                {
                    NumSelect3.TextValue = (int.Parse(NumSelect3.TextValue) - 1).ToString();
                }
                else
                {
                    NumSelect3.TextValue = "0";
                    IsMinSecond = true;

                }
                // After a borrow, the ones digit of the seconds pair wraps to 9.
                NumSelect4.TextValue = "9";
            }
            else
            {
                NumSelect4.TextValue = (int.Parse(NumSelect4.TextValue) - 1).ToString();
            }
            if (IsMinSecond)
            {
                if (int.Parse(NumSelect3.TextValue) == 0)
                {
                    if (int.Parse(NumSelect2.TextValue) > 0)
                    {
                        NumSelect2.TextValue = (int.Parse(NumSelect2.TextValue) - 1).ToString();

                    }
                    else
                    {
                        NumSelect2.TextValue = "0";
                        IsMaxSecond = true;
                    }
                    // The seconds tens digit wraps to 5, which keeps the pair within 0–59.
                    NumSelect3.TextValue = "5";
                }
                else
                {
                    NumSelect3.TextValue = (int.Parse(NumSelect3.TextValue) - 1).ToString();
                }
            }
            if (IsMaxSecond)
            {
                if (int.Parse(NumSelect2.TextValue) == 0)
                {
                    if (int.Parse(NumSelect1.TextValue) > 0)
                    {
                        NumSelect1.TextValue = (int.Parse(NumSelect1.TextValue) - 1).ToString();
                    }
                    else
                    {
                        NumSelect1.TextValue = "0";
                    }
                    // The minutes ones digit wraps to 9 after borrowing from NumSelect1.
                    NumSelect2.TextValue = "9";
                }
                else if (int.Parse(NumSelect1.TextValue) != 0)
                {
                    NumSelect1.TextValue = (int.Parse(NumSelect1.TextValue) - 1).ToString();
                }
            }
            // Kept in step with the digits; disTimer_Tick reads it to decide when to stop.
            countSecond = countSecond - 1;
            // Cleared so the next call starts with no pending borrow.
            IsMinSecond = false;
            IsMaxSecond = false;
        }
        #endregion

        #region 重置
        /// <summary>
        /// Shared by the Reset button, Close, both mode switches and the count-up Start; those
        /// callers pass null arguments, which the body never reads.
        /// </summary>
        private void BtnReset_Click(object sender, RoutedEventArgs e)
        {
            VisiNumSelect();
            IsReset = true;
            IsSuspend = false;
            disTimer.Stop();
            disTimerTwo.Stop();
            if (IsStart)
            {
                // Replacing the instances drops their handlers and intervals; Start sets both
                // again before starting a timer.
                disTimerTwo = new System.Windows.Threading.DispatcherTimer();
                disTimer = new System.Windows.Threading.DispatcherTimer();
                // time is zeroed only here, so the count-up restarts from zero only once IsStart
                // has been set.
                time = 0;
            }
            BtnStart.Visibility = Visibility.Visible;
            BtnStop.Visibility = Visibility.Collapsed;
            lbTime.Content = "00:00:00";
            NumSelect1.TextValue = "0";
            // Reset values for the pickers; Tickminure and CounDown both read "00" as 0.
            NumSelect2.TextValue = "00";
            NumSelect3.TextValue = "0";
            NumSelect4.TextValue = "0";
            MouseTimer.Stop();
            leave = 0;
            // Full screen stays disabled until the next Start.
            FullScreen.IsEnabled = false;

        }


        #endregion

        private void win_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape only restores the border; sizes, colours and IsFullScreen stay as they are,
            // so a mouse press is still needed to bring back the normal layout.
            if (e.Key == Key.Escape)
            {
                win.WindowState = WindowState.Normal;
                win.WindowStyle = WindowStyle.SingleBorderWindow;
            }
        }
        private void leave_Tick(object sender, EventArgs e)
        {
            // Counts idle seconds and keeps rising past 6, so the shrink below runs once until a
            // press, Start, Stop or Reset sets leave back to 0.
            leave++;
            if (leave == 6 && IsFullScreen == false)
            {
                GridHead.Visibility = Visibility.Hidden;
                GridRadio.Visibility = Visibility.Hidden;
                Gridtail.Visibility = Visibility.Hidden;
                // Moves the top down by 91 while the height drops from 368 to 166; win_MouseDown
                // subtracts the same 91 when it finds a height of 166.
                win.Top = win.Top + 91;
                win.Height = 166;
                win.Width = 544;
                // A top margin of -94 pulls the picker and label areas up into the compact window.
                GridNumSelect.Margin = new Thickness(0, -63-31, 0, 0);
                GridBorder.Margin = new Thickness(0, -63 - 31, 0, 0);
                HideNumSelect();
            }
        }
        #region 缩小
        /// <summary>
        /// Any mouse press either leaves full screen or undoes the idle shrink, and it restarts the
        /// idle count.
        /// </summary>
        private void win_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (IsFullScreen == true)
            {
                win.Visibility = Visibility.Hidden;
                // Restores the brushes captured in the constructor.
                win.Background = win_Background;
                NumSelect1.txtValue.Foreground = NumSelect_txtValue_Foreground;
                NumSelect2.txtValue.Foreground = NumSelect_txtValue_Foreground;
                NumSelect3.txtValue.Foreground = NumSelect_txtValue_Foreground;
                NumSelect4.txtValue.Foreground = NumSelect_txtValue_Foreground;
                NumSelect1.grid.Background = NumSelect_grid_Background;
                NumSelect2.grid.Background = NumSelect_grid_Background;
                NumSelect3.grid.Background = NumSelect_grid_Background;
                NumSelect4.grid.Background = NumSelect_grid_Background;
                txtValue.Foreground = TxtValue_Foreground;
                txtValue.Background = TxtValue_Background;
                lbTime.Foreground = LbTime_Foreground;
                lbTime.Background = LbTime_Background;
                win.Left = win_point.X;
                win.Top = win_point.Y;
                // Normal window size; the fonts below also go back from the full-screen 288 and
                // 240 to 72 and 55.
                win.Width = 544;
                win.Height = 368;
                GridNumSelect.Margin = new Thickness(0);
                GridNumSelect.Height = 166;
                NumSelectStack.Width = 412;
                NumSelect1.txtValue.FontSize = 18 * 4;
                NumSelect1.Width = 87;
                NumSelect2.txtValue.FontSize = 18 * 4;
                NumSelect2.Width = 87;
                NumSelect2.Margin = new Thickness(0);
                NumSelect3.txtValue.FontSize = 18 * 4;
                NumSelect3.Width = 87;
                NumSelect3.Margin = new Thickness(0);
                NumSelect4.txtValue.FontSize = 18 * 4;
                NumSelect4.Width = 87;
                NumSelect4.Margin = new Thickness(0);
                IsFullScreen = false;
                GridBorder.Margin = new Thickness(0);
                GridBorder.Height = 166;
                lbTime.Margin = new Thickness(0, 43, 0, 43);
                lbTime.FontSize = 55;
                win.Visibility = Visibility.Visible;

            }
            // Runs on every press, in or out of full screen, to bring back the header, mode and
            // tail grids.
            GridHead.Visibility = Visibility.Visible;
            GridRadio.Visibility = Visibility.Visible;
            Gridtail.Visibility = Visibility.Visible;
            // A height of 166 is the compact size set by leave_Tick, so the 91-pixel shift is
            // undone only in that case.
            if (win.Height == 166)
                win.Top = win.Top - 91;
            win.Height = 368;
            win.Width = 544;
            GridNumSelect.Margin = new Thickness(0, 0, 0, 0);
            GridBorder.Margin = new Thickness(0, 0, 0, 0);
            leave = 0;
        }
        private void BtnStop_Click(object sender, RoutedEventArgs e)
        {
            // Marks a pause so the next Start resumes instead of restarting.
            IsSuspend = true;
            BtnStart.Visibility = Visibility.Visible;
            BtnStop.Visibility = Visibility.Collapsed;
            if (btnCountDown.IsChecked == true)
                disTimer.Stop();
            else
            {
                disTimerTwo.Stop();
            }
            // The idle shrink is suspended while paused; Start restarts the idle timer.
            MouseTimer.Stop();
            leave = 0;
            FullScreen.IsEnabled = false;
        }
        #endregion

        #region 挡住数值上下键方法
        /// <summary>
        /// Hides the up and down buttons on all four pickers.
        /// </summary>
        private void HideNumSelect()
        {
            NumSelect1.BtnUp.Visibility = Visibility.Hidden;
            NumSelect2.BtnUp.Visibility = Visibility.Hidden;
            NumSelect3.BtnUp.Visibility = Visibility.Hidden;
            NumSelect4.BtnUp.Visibility = Visibility.Hidden;
            NumSelect1.BtnDown.Visibility = Visibility.Hidden;
            NumSelect2.BtnDown.Visibility = Visibility.Hidden;
            NumSelect3.BtnDown.Visibility = Visibility.Hidden;
            NumSelect4.BtnDown.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 显示上下键
        /// </summary>
        private void VisiNumSelect()
        {
            NumSelect1.BtnUp.Visibility = Visibility.Visible;
            NumSelect2.BtnUp.Visibility = Visibility.Visible;
            NumSelect3.BtnUp.Visibility = Visibility.Visible;
            NumSelect4.BtnUp.Visibility = Visibility.Visible;
            NumSelect1.BtnDown.Visibility = Visibility.Visible;
            NumSelect2.BtnDown.Visibility = Visibility.Visible;
            NumSelect3.BtnDown.Visibility = Visibility.Visible;
            NumSelect4.BtnDown.Visibility = Visibility.Visible;
            // Also brings back the header, mode and tail grids, which the countdown tick and the
            // idle shrink hide.
            GridHead.Visibility = Visibility.Visible;
            GridRadio.Visibility = Visibility.Visible;
            Gridtail.Visibility = Visibility.Visible;
        }
        #endregion
        #region 倒数和计时切换
        private void btnCountDown_Click(object sender, RoutedEventArgs e)
        {
            // Switching mode resets both timers and the digits, which also clears any pause.
            BtnReset_Click(null, null);
            // The selected mode's text turns white and the other turns black.
            btnCountDown.Foreground = System.Windows.Media.Brushes.White;
            btnTimepiece.Foreground = System.Windows.Media.Brushes.Black;
        }

        private void btnTimepiece_Click(object sender, RoutedEventArgs e)
        {
            BtnReset_Click(null, null);
            btnCountDown.Foreground = System.Windows.Media.Brushes.Black;
            btnTimepiece.Foreground = System.Windows.Media.Brushes.White;
        }
        #endregion
        #region 窗体拖动
        /// <summary>
        /// 窗体拖动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridHead_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // DragMove is called only while the left button is down, because it needs that button
            // state.
            if (e.LeftButton == MouseButtonState.Pressed) DragMove();
        }

        private void GridHead_TouchMove(object sender, System.Windows.Input.TouchEventArgs e)
        {
            // DragMove needs the primary mouse button pressed and throws otherwise, which a touch
            // move may not satisfy, so the exception is swallowed.
            try
            {
                DragMove();
            }
            catch { }
        }
        #endregion
    }
}
