using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace SymeRo.DrawVote
{
    /// <summary>
    /// TextCtl.xaml 的交互逻辑
    /// </summary>
    public partial class TextCtl : UserControl
    {
        private Grid grid;
        private Window wm;
        private Storyboard sb;
        private string txtValue = string.Empty;
        private double left;
        private double top;
        public string TxtValue
        {
            get { return txtValue; }
            set
            {
                txtValue = value;
                tb.Text = txtValue;
            }
        }
        /// <summary>
        /// Captures the window position at construction so it can be restored after the shake
        /// animations leave the window offset.
        /// </summary>
        public TextCtl(Grid _grid, Window _wm)
        {
            InitializeComponent();
            grid = _grid;
            wm = _wm;
            left = wm.Left;
            top = wm.Top;
        }
        /// <summary>
        /// Runs on every Loaded event, building and starting a new storyboard each time the control
        /// enters the visual tree.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            sb = new Storyboard();
            DoubleAnimation doubleAnimation = new DoubleAnimation();
            doubleAnimation.Duration = TimeSpan.FromSeconds(0.4);
            // Zooms from 20 times size down to normal in 0.4 s while fading in from transparent,
            // so the text appears to fly at the viewer.
            doubleAnimation.From = 20;
            doubleAnimation.To = 1;
            Storyboard.SetTarget(doubleAnimation, this);
            Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("(UserControl.RenderTransform).(ScaleTransform.ScaleX)"));

            DoubleAnimation animation1 = new DoubleAnimation();
            animation1.Duration = TimeSpan.FromSeconds(0.4);
            animation1.From = 20;
            animation1.To = 1;
            Storyboard.SetTarget(animation1, this);
            Storyboard.SetTargetProperty(animation1, new PropertyPath("(UserControl.RenderTransform).(ScaleTransform.ScaleY)"));

            DoubleAnimation doubleAnimation2 = new DoubleAnimation();
            doubleAnimation2.Duration = TimeSpan.FromSeconds(0.4);
            doubleAnimation2.From = 0;
            doubleAnimation2.To = 1;
            Storyboard.SetTarget(doubleAnimation2, this);
            Storyboard.SetTargetProperty(doubleAnimation2, new PropertyPath("(UserControl.Opacity)"));

            sb.Children.Add(doubleAnimation);
            sb.Children.Add(animation1);
            sb.Children.Add(doubleAnimation2);

            // The window shake starts at 0.4 s, once the zoom ends. Left and Top move by 10 pixels
            // each, with the second pair starting 0.1 s later, so the whole storyboard lasts 0.7
            // s.
            DoubleAnimation ani1 = new DoubleAnimation()
            {
                BeginTime = TimeSpan.FromSeconds(0.4),
                Duration = TimeSpan.FromSeconds(0.2),
                From = wm.Left,
                To = wm.Left - 10,
                EasingFunction = new BounceEase() { Bounces = 10, EasingMode = EasingMode.EaseInOut }
            };

            Storyboard.SetTarget(ani1, wm);
            Storyboard.SetTargetProperty(ani1, new PropertyPath("(Window.Left)"));

            DoubleAnimation ani2 = new DoubleAnimation()
            {
                BeginTime = TimeSpan.FromSeconds(0.5),
                Duration = TimeSpan.FromSeconds(0.2),
                From = wm.Left,
                To = wm.Left + 10,
                EasingFunction = new BounceEase() { Bounces = 10, EasingMode = EasingMode.EaseInOut }
            };

            Storyboard.SetTarget(ani2, wm);
            Storyboard.SetTargetProperty(ani2, new PropertyPath("(Window.Left)"));

            DoubleAnimation ani3 = new DoubleAnimation()
            {
                BeginTime = TimeSpan.FromSeconds(0.4),
                Duration = TimeSpan.FromSeconds(0.2),
                From = wm.Top,
                To = wm.Top + 10,
                EasingFunction = new BounceEase() { Bounces = 10, EasingMode = EasingMode.EaseInOut }
            };

            Storyboard.SetTarget(ani3, wm);
            Storyboard.SetTargetProperty(ani3, new PropertyPath("(Window.Top)"));

            DoubleAnimation ani4 = new DoubleAnimation()
            {
                BeginTime = TimeSpan.FromSeconds(0.5),
                Duration = TimeSpan.FromSeconds(0.2),
                From = wm.Top,
                To = wm.Top - 10,
                EasingFunction = new BounceEase() { Bounces = 10, EasingMode = EasingMode.EaseInOut }
            };

            Storyboard.SetTarget(ani4, wm);
            Storyboard.SetTargetProperty(ani4, new PropertyPath("(Window.Top)"));

            sb.Children.Add(ani1);
            sb.Children.Add(ani2);
            sb.Children.Add(ani3);
            sb.Children.Add(ani4);
            // Hooked before Begin so the completion of this run is never missed.
            sb.Completed += new EventHandler(sb_Completed);
            // Started as controllable on this control, which is what lets sb_Completed call Remove
            // with the same target.
            sb.Begin(this, true);
        }

        /// <summary>
        /// Fires once, 0.7 s after Begin, when every child animation has finished.
        /// </summary>
        private void sb_Completed(object sender, EventArgs e)
        {
            // When the vote-closed text is shown, nothing is cleared, so that message stays on
            // screen and the window keeps its final animated position.
            if (TxtValue == "投票关闭") return;
            // Removing the storyboard drops the held animation values. Without it, the window
            // could not be moved back by setting Left and Top below.
            sb.Remove(this);
            sb.Children.Clear();
            // Clears every child of the host grid, including this control and anything else placed
            // in it.
            grid.Children.Clear();
            // Restores the position captured in the constructor.
            wm.Left = left;
            wm.Top = top;
        }
    }
}
