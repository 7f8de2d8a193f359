/*
 * Plays an entrance effect for a line of text. On load the control zooms in from twenty times its
 * size while fading in, and then the host window jitters horizontally and vertically. The
 * constructor keeps the grid, the window and the window's position at that moment. The Completed
 * handler clears the grid and moves the window back, except for one text.
 */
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
                // Also writes the value straight into tb.Text, so setting TxtValue changes what is
                // shown without a binding.
                tb.Text = txtValue;
            }
        }
        public TextCtl(Grid _grid, Window _wm)
        {
            InitializeComponent();
            grid = _grid;
            wm = _wm;
            left = wm.Left;
            top = wm.Top;
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            sb = new Storyboard();
            DoubleAnimation zoomX = new DoubleAnimation();
            zoomX.Duration = TimeSpan.FromSeconds(0.4);
            zoomX.From = 20;
            zoomX.To = 1;
            Storyboard.SetTarget(zoomX, this);
            // The path assumes RenderTransform is a ScaleTransform; with any other transform the
            // storyboard cannot resolve ScaleX when it begins.
            Storyboard.SetTargetProperty(zoomX, new PropertyPath("(UserControl.RenderTransform).(ScaleTransform.ScaleX)"));

            DoubleAnimation zoomY = new DoubleAnimation();
            zoomY.Duration = TimeSpan.FromSeconds(0.4);
            zoomY.From = 20;
            zoomY.To = 1;
            Storyboard.SetTarget(zoomY, this);
            Storyboard.SetTargetProperty(zoomY, new PropertyPath("(UserControl.RenderTransform).(ScaleTransform.ScaleY)"));

            DoubleAnimation fadeIn = new DoubleAnimation();
            fadeIn.Duration = TimeSpan.FromSeconds(0.4);
            fadeIn.From = 0;
            fadeIn.To = 1;
            Storyboard.SetTarget(fadeIn, this);
            Storyboard.SetTargetProperty(fadeIn, new PropertyPath("(UserControl.Opacity)"));

            sb.Children.Add(zoomX);
            sb.Children.Add(zoomY);
            sb.Children.Add(fadeIn);

            // Starts at 0.4 s, just as the zoom and fade end, and moves the window 10 units left
            // over 0.2 s; the ten-bounce ease makes the motion jitter instead of glide.
            DoubleAnimation shakeLeft = new DoubleAnimation()
            {
                BeginTime = TimeSpan.FromSeconds(0.4),
                Duration = TimeSpan.FromSeconds(0.2),
                From = wm.Left,
                To = wm.Left - 10,
                EasingFunction = new BounceEase() { Bounces = 10, EasingMode = EasingMode.EaseInOut }
            };

            Storyboard.SetTarget(shakeLeft, wm);
            Storyboard.SetTargetProperty(shakeLeft, new PropertyPath("(Window.Left)"));

            // Begins at 0.5 s while shakeLeft still runs until 0.6 s, so both target Window.Left
            // at once; the storyboard ends at 0.7 s.
            DoubleAnimation shakeRight = new DoubleAnimation()
            {
                BeginTime = TimeSpan.FromSeconds(0.5),
                Duration = TimeSpan.FromSeconds(0.2),
                From = wm.Left,
                To = wm.Left + 10,
                EasingFunction = new BounceEase() { Bounces = 10, EasingMode = EasingMode.EaseInOut }
            };

            Storyboard.SetTarget(shakeRight, wm);
            Storyboard.SetTargetProperty(shakeRight, new PropertyPath("(Window.Left)"));

            // The vertical pair mirrors the horizontal timing: down 10 from 0.4 s, then up 10 from
            // 0.5 s.
            DoubleAnimation shakeDown = new DoubleAnimation()
            {
                BeginTime = TimeSpan.FromSeconds(0.4),
                Duration = TimeSpan.FromSeconds(0.2),
                From = wm.Top,
                To = wm.Top + 10,
                EasingFunction = new BounceEase() { Bounces = 10, EasingMode = EasingMode.EaseInOut }
            };

            Storyboard.SetTarget(shakeDown, wm);
            Storyboard.SetTargetProperty(shakeDown, new PropertyPath("(Window.Top)"));

            DoubleAnimation shakeUp = new DoubleAnimation()
            {
                BeginTime = TimeSpan.FromSeconds(0.5),
                Duration = TimeSpan.FromSeconds(0.2),
                From = wm.Top,
                To = wm.Top - 10,
                EasingFunction = new BounceEase() { Bounces = 10, EasingMode = EasingMode.EaseInOut }
            };

            Storyboard.SetTarget(shakeUp, wm);
            Storyboard.SetTargetProperty(shakeUp, new PropertyPath("(Window.Top)"));

            sb.Children.Add(shakeLeft);
            sb.Children.Add(shakeRight);
            sb.Children.Add(shakeDown);
            sb.Children.Add(shakeUp);
            sb.Completed += new EventHandler(sb_Completed);
            // Passing true makes the storyboard controllable, which the later sb.Remove(this) call
            // needs.
            sb.Begin(this, true);
        }

        private void sb_Completed(object sender, EventArgs e)
        {
            // For the text 投票关闭 the handler stops here, so the text stays in the grid and the
            // window keeps its last animated position.
            if (TxtValue == "投票关闭") return;
            // Removing the storyboard drops its held values, so Left and Top fall back to their
            // base values before they are set explicitly below.
            sb.Remove(this);
            sb.Children.Clear();
            grid.Children.Clear();
            wm.Left = left;
            wm.Top = top;
        }
    }
}
