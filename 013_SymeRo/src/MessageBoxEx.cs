/*
 * Shows the application's pop-up boxes through one shared MsgBoxWin. The two Show overloads open a
 * modal box and return its Result, while TimeShow, CozyTimeShow and both ImportTimeShow overloads
 * open a non-modal notice that a DispatcherTimer closes after 2000 ms. Each of these methods
 * branches on IsActivate: when it is false a new window is built and stored in dialogForm,
 * otherwise the open window's contents are changed and it is activated. DialogForm_Closed, hooked
 * to each new window's Closed event, clears IsActivate, and ShowInTaskbar tells a modal box (true)
 * from a timed notice (false).
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media;
using SymeRo.MsgBox;
using System.Runtime.CompilerServices;
using Imazen.WebP;

namespace SymeRo
{
    /// <summary>
    /// Keeps at most one pop-up open at a time through the shared dialogForm and IsActivate fields.
    /// A call made while a box is open rewrites that box's text and brings it forward instead of
    /// opening a second one, except that the three-argument Show and a two-button Show replace an
    /// open timed notice.
    /// </summary>
    public class MessageBoxEx
    {
        /// <summary>
        /// Holds the most recently built window and is never set back to null, so once that window
        /// closes the field still refers to it.
        /// </summary>
        private static MsgBoxWin dialogForm;
        /// <summary>
        /// True from just before a window is shown until its Closed event runs DialogForm_Closed
        /// (or a timer tick clears it); it decides between building a new window and reusing
        /// dialogForm.
        /// </summary>
        private static bool IsActivate;
        /// <summary>
        /// 弹出消息提示框
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MsgBoxDialogResult Show(string text, string caption, MsgType type = MsgType.warn)
        {
            // IsActivate is set only after the window is built and just before ShowDialog, because
            // ShowDialog blocks until the window closes. A call made while the box is modal (for
            // example from a handler inside it) therefore takes the else branch.
            // A timed notice has no buttons to answer with, so it is closed before asking.
            if (IsActivate && !dialogForm.ShowInTaskbar) dialogForm.Close();
            // If the line above closed a timed notice, its Closed event has already run
            // DialogForm_Closed, so IsActivate is false here and a fresh box is built.
            if (!IsActivate)
            {
                // A new window gets text, caption and type through its constructor; the switch in
                // the else branch runs only for a window that is already open.
                dialogForm = new MsgBoxWin(text, caption, type);
                // ShowInTaskbar doubles as the marker of a modal box; the checks at the top of
                // both Show overloads read it to tell it from a timed notice, which sets it false.
                dialogForm.ShowInTaskbar = true;
                dialogForm.Topmost = true;
                // Registered before ShowDialog so that closing this box clears IsActivate; without
                // it the flag would stay true and every later call would only rewrite a closed
                // window.
                dialogForm.Closed += new EventHandler(DialogForm_Closed);
                IsActivate = true;
                dialogForm.ShowDialog();
            }
            else
            {
                // Each case leaves exactly one of the five button panels visible and collapses the
                // rest; a type outside these five cases leaves the panels as they were. The panels
                // are changed on whichever window is open, including one built by the two-argument
                // Show or a timed method.
                switch (type)
                {
                    //警告框
                    case MsgType.warn:
                        dialogForm.ConfimBtnReturn.Visibility = Visibility.Collapsed;
                        dialogForm.stackpanle.Visibility = Visibility.Visible;
                        dialogForm.BtnAagin.Visibility = Visibility.Collapsed;
                        dialogForm.ThreeType.Visibility = Visibility.Collapsed;
                        dialogForm.FourType.Visibility = Visibility.Collapsed;
                        break;
                    //错误框
                    case MsgType.error:
                        dialogForm.ConfimBtnReturn.Visibility = Visibility.Visible;
                        dialogForm.stackpanle.Visibility = Visibility.Collapsed;
                        dialogForm.BtnAagin.Visibility = Visibility.Collapsed;
                        dialogForm.ThreeType.Visibility = Visibility.Collapsed;
                        dialogForm.FourType.Visibility = Visibility.Collapsed;
                        break;
                    //登陆失败框
                    case MsgType.defeated:
                        dialogForm.ConfimBtnReturn.Visibility = Visibility.Collapsed;
                        dialogForm.stackpanle.Visibility = Visibility.Collapsed;
                        dialogForm.BtnAagin.Visibility = Visibility.Visible;
                        dialogForm.ThreeType.Visibility = Visibility.Collapsed;
                        dialogForm.FourType.Visibility = Visibility.Collapsed;
                        break;
                    //三类型框 
                    case MsgType.three:
                        dialogForm.ConfimBtnReturn.Visibility = Visibility.Collapsed;
                        dialogForm.stackpanle.Visibility = Visibility.Collapsed;
                        dialogForm.BtnAagin.Visibility = Visibility.Collapsed;
                        dialogForm.ThreeType.Visibility = Visibility.Visible;
                        dialogForm.FourType.Visibility = Visibility.Collapsed;
                        break;
                    //是否二次下载
                    case MsgType.four:
                        dialogForm.ConfimBtnReturn.Visibility = Visibility.Collapsed;
                        dialogForm.stackpanle.Visibility = Visibility.Collapsed;
                        dialogForm.BtnAagin.Visibility = Visibility.Collapsed;
                        dialogForm.ThreeType.Visibility = Visibility.Collapsed;
                        dialogForm.FourType.Visibility = Visibility.Visible;
                        break;
                }
                dialogForm.HintTxt.Text = caption;
                dialogForm.TextShow.Text = text;
                dialogForm.Activate();
            }
            // After ShowDialog this is the closed box's answer; on the reuse path nothing waited,
            // so it is the Result the open window holds at this moment.
            return dialogForm.Result;
        }
        /// <summary>
        /// Attached to every window built in this class, so any way a window closes (its own
        /// buttons, Closed(), a timer tick) lets the next call build a new one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DialogForm_Closed(object sender, EventArgs e)
        {
            IsActivate = false;
        }

        /// <summary>
        /// 关闭弹出
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Closed()
        {
            // Closes whatever window dialogForm last held; before the first window is built the
            // field is null and nothing happens.
            if (dialogForm != null)
                dialogForm.Close();
        }

        /// <summary>
        /// 二次确认消息提示框
        /// </summary>
        /// <param name="text"></param>
        /// <param name="IsBtn"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MsgBoxDialogResult Show(string text, bool IsBtn)
        {
            // A timed notice cannot answer a confirmation, so it is closed before asking.
            if (IsBtn && IsActivate && !dialogForm.ShowInTaskbar) dialogForm.Close();
            // With IsBtn false an open timed notice is not closed, so the else branch writes the
            // text into that notice instead.
            if (!IsActivate)
            {
                dialogForm = new MsgBoxWin(text, IsBtn);
                dialogForm.ShowInTaskbar = true;
                dialogForm.Topmost = true;
                IsActivate = true;
                dialogForm.Closed += new EventHandler(DialogForm_Closed);
                dialogForm.ShowDialog();
            }
            else
            {
                ////警告框
                if (IsBtn)
                    dialogForm.stackpanel.Visibility = Visibility.Visible;
                else
                    dialogForm.stackpanel.Visibility = Visibility.Collapsed;
                // Only TextShow is rewritten here; no caption is touched, and the panel toggled
                // above is stackpanel, not the stackpanle used by the three-argument Show.
                dialogForm.TextShow.Text = text;
                dialogForm.Activate();
            }
            return dialogForm.Result;
        }

        /// <summary>
        /// 自动关闭提示框
        /// </summary>
        /// <param name="text"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TimeShow(string text)
        {
            // A timed notice never replaces an open window: when one is open only its TextCozy
            // text changes, and the running timer, if any, is not restarted, so the remaining time
            // is not extended.
            if (!IsActivate)
            {
                dialogForm = new MsgBoxWin(text);
                //调用计时器 
                DispatcherTimer timer = new DispatcherTimer();
                // Counts from Start; with a non-modal Show the caller continues while the notice
                // counts down.
                timer.Interval = TimeSpan.FromMilliseconds(2000);//时间设定
                // The handler reads the static dialogForm, not a local copy, so it closes whatever
                // window is stored there when it fires.
                timer.Tick += delegate//计时器中断 设定执行动作
                {
                    IsActivate = false;
                    dialogForm.Close();
                    timer.Stop();
                };
                timer.Start();//开始计时
                // Stopping on Closed keeps a notice closed early (by Closed() or a Show call) from
                // leaving a pending tick that would close the next window stored in dialogForm.
                dialogForm.Closed += delegate { timer.Stop(); };
                IsActivate = true;
                // False marks this window as a timed notice for the checks at the top of both Show
                // overloads.
                dialogForm.ShowInTaskbar = false;
                dialogForm.Topmost = true;
                dialogForm.Closed += new EventHandler(DialogForm_Closed);
                // Show rather than ShowDialog, so the method returns at once.
                dialogForm.Show();
            }
            else
            {
                dialogForm.TextCozy.Text = text;
                dialogForm.Activate();
            }
        }

        /// <summary>
        /// 自动关闭提示框
        /// </summary>
        /// <param name="text"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CozyTimeShow(string text)
        {
            // Same flow as TimeShow; here the Stop on Closed is attached before the timer starts,
            // which has the same effect.
            if (!IsActivate)
            {
                dialogForm = new MsgBoxWin(text);
                //调用计时器 
                DispatcherTimer timer = new DispatcherTimer();
                dialogForm.Closed += delegate { timer.Stop(); };
                timer.Interval = TimeSpan.FromMilliseconds(2000);//时间设定
                timer.Tick += delegate//计时器中断 设定执行动作
                {
                    IsActivate = false;
                    dialogForm.Close();
                    timer.Stop();
                };
                timer.Start();//开始计时
                IsActivate = true;
                dialogForm.ShowInTaskbar = false;
                dialogForm.Topmost = true;
                dialogForm.Closed += new EventHandler(DialogForm_Closed);
                dialogForm.Show();
            }
            else
            {
                // Reuse writes to TextCozy, as TimeShow does, whatever kind of window is open.
                dialogForm.TextCozy.Text = text;
                dialogForm.Activate();
            }
        }

        /// <summary>
        /// 公式导入自动关闭提示框
        /// </summary>
        /// <param name="text"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ImportTimeShow(object text)
        {
            // The text goes to the constructor as an object; on reuse it is converted with
            // ToString and written to ImportText, which throws NullReferenceException if text is
            // null.
            if (!IsActivate)
            {
                dialogForm = new MsgBoxWin(text);
                //调用计时器 
                DispatcherTimer timer = new DispatcherTimer();
                dialogForm.Closed += delegate { timer.Stop(); };
                timer.Interval = TimeSpan.FromMilliseconds(2000);//时间设定
                timer.Tick += delegate//计时器中断 设定执行动作
                {
                    IsActivate = false;
                    dialogForm.Close();
                    timer.Stop();
                };
                timer.Start();//开始计时
                IsActivate = true;
                dialogForm.ShowInTaskbar = false;
                dialogForm.Topmost = true;
                dialogForm.Closed += new EventHandler(DialogForm_Closed);
                dialogForm.Show();
            }
            else
            {
                dialogForm.ImportText.Text = text.ToString();
                dialogForm.Activate();
            }
        }

        /// <summary>
        /// 填色提示框
        /// </summary>
        /// <param name="type"></param>
        /// <param name="IsCopy"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ImportTimeShow(CoursewareType type,bool IsCopy)
        {
            // While any window is open a call only activates it; neither type nor IsCopy is
            // applied, so the open window keeps its text and colours.
            if (!IsActivate)
            {
                dialogForm = new MsgBoxWin(type);
                // Each case colours the TopText band and TipText, sets the message and makes
                // TopText as wide as the window: 200 for one and four, 120 for two, three and
                // five. IsCopy picks the message only for two, three and four; any other type
                // skips all styling here.
                switch (type)
                {
                    case CoursewareType.one:
                        dialogForm.TopText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F7B500"));
                        dialogForm.TipText.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E6181C"));
                        dialogForm.TipText.Text = "课件填色模式已开启";
                        dialogForm.TopText.Width = 200;
                        dialogForm.Width = 200;
                        break;
                    case CoursewareType.two:
                        dialogForm.TopText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#418ee6"));
                        dialogForm.TipText.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f2f2f2"));
                        if (IsCopy)
                            dialogForm.TipText.Text = "复制课件模式已开启";
                        else
                            dialogForm.TipText.Text = "白底课件模式已开启";
                        dialogForm.TopText.Width = 120;
                        dialogForm.Width = 120;
                        break;
                    case CoursewareType.three:
                        dialogForm.TopText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#37C41F"));
                        dialogForm.TipText.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f2f2f2"));
                        dialogForm.TopText.Width = 120;
                        dialogForm.Width = 120;
                        if (IsCopy)
                            dialogForm.TipText.Text = "链接课件模式已开启";
                        else
                            dialogForm.TipText.Text = "图片课件模式已开启";
                        break;
                    case CoursewareType.four:
                        dialogForm.TopText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E6181C"));
                        dialogForm.TipText.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                        dialogForm.TopText.Width = 200;
                        dialogForm.Width = 200;
                        if (IsCopy)
                            dialogForm.TipText.Text = "复制手写公式模式已开启";
                        else
                            dialogForm.TipText.Text = "公式导入模式已开启";
                        break;
                    case CoursewareType.five:
                        dialogForm.TopText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#418ee6"));
                        dialogForm.TipText.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f2f2f2"));
                        dialogForm.TipText.Text = "开发者模式已开启";
                        dialogForm.TopText.Width = 120;
                        dialogForm.Width = 120;
                        break;
                }
                //调用计时器 
                DispatcherTimer timer = new DispatcherTimer();
                dialogForm.Closed += delegate { timer.Stop(); };
                timer.Interval = TimeSpan.FromMilliseconds(2000);//时间设定
                timer.Tick += delegate//计时器中断 设定执行动作
                {
                    IsActivate = false;
                    dialogForm.Close();
                    timer.Stop();
                };
                timer.Start();//开始计时
                IsActivate = true;
                dialogForm.Height = 40;
                dialogForm.ShowInTaskbar = false;
                dialogForm.Topmost = true;
                dialogForm.Top = -100;
                dialogForm.Closed += new EventHandler(DialogForm_Closed);
                dialogForm.Show();
            }
            else
            {
                dialogForm.Activate();
            }
        }
    }
}
