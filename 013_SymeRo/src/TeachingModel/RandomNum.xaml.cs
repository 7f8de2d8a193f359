/*
 * Floating, draggable window that draws random numbers and shows them as three digit boxes. Start
 * creates a 20 ms System.Timers.Timer; each tick picks a number in [1, curNumber) and splits it
 * into hundreds, tens and ones. The same handler stops the timer on the next press. A button click
 * inside gridNum resets the bound from the three displayed digits, and closing the window stops
 * and disposes the timer.
 */
using DrawView_UIResource;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// RandomNum.xaml 的交互逻辑
    /// </summary>
    public partial class RandomNum : Window
    {
        System.Timers.Timer aTimer;
        int curNumber;
        /// <summary>
        /// True while the timer runs; BtnStart_Click uses it to choose between stop and start.
        /// </summary>
        bool curStyle;
        /// <summary>
        /// 初始化RandomNum
        /// </summary>
        public RandomNum()
        {
            aTimer = null;
            InitializeComponent();
            gridNum.AddHandler(Button.ClickEvent, new RoutedEventHandler(Button_Click));
            // The upper bound is exclusive, so draws are 1 to 54 until it is changed.
            curNumber = 55;
            Number2.txtValue.Text = "0";
            Number3.txtValue.Text = "0";
            curStyle = false;
            Number1.txtValue.FontSize = 150;
            Number2.txtValue.FontSize = 150;
            Number3.txtValue.FontSize = 150;
            this.MouseMove += VoteWindow_MouseMove;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Digits 1, 2, 0 give curNumber 120, so later draws fall in 1 to 119.
            curNumber = int.Parse(Number1.txtValue.Text) * 100 + int.Parse(Number2.txtValue.Text) * 10 + int.Parse(Number3.txtValue.Text);
        }

        private void BtnStart_Click(object sender, RoutedEventArgs e)
        {
            if (curStyle)
            {
                aTimer.Stop();
                curStyle = !curStyle;
                BtnStart.Visibility = Visibility.Visible;
                BtnStop.Visibility = Visibility.Hidden;

            }
            else
            {
                // A new timer is made on each start; stopping only stops the old one.
                aTimer = new System.Timers.Timer();
                aTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
                aTimer.Interval = 20;
                aTimer.Enabled = true;
                aTimer.Start();
                curStyle = !curStyle;
                BtnStart.Visibility = Visibility.Hidden;
                BtnStop.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 进行时间计划定时生成随机数字 并显示出来
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTimedEvent(object sender, EventArgs e)
        {
            Random rand = new Random();
            // Timer ticks run off the UI thread, so the text boxes are updated through the
            // dispatcher.
            App.Current.Dispatcher.Invoke(() =>
            {
                int temp = rand.Next(1, curNumber);
                // Example: 137 shows as 1, 3, 7, and 42 shows as 0, 4, 2.
                Number1.txtValue.Text = (temp / 100).ToString();
                Number2.txtValue.Text = (temp % 100 / 10).ToString();
                Number3.txtValue.Text = (temp % 10).ToString();
            });
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            // Clears the reference to this window held by MenuToolCommand.
            MenuToolCommand.GetInstance().winRandom = null;
        }

        /// <summary>
        /// The close button and the end of teaching (TeachingCommand) both close the window, so the
        /// running timer is stopped here.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (aTimer != null)
            {
                aTimer.Stop();
                aTimer.Dispose();
            }
            base.OnClosed(e);
        }

        /// <summary>
        /// 窗口拖拽方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VoteWindow_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
    }
}
