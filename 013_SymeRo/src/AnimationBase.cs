/*
 * Plays a WPF storyboard effect on this canvas element, chosen by effectMode from four groups:
 * replacement, entrance, emphasis and exit. StartAnimation is the entry point. It stops the
 * running storyboard and collapses the current page's tool canvas. Then ChangeAnimation,
 * InAnimation, emphasisAnimation or OutAnimation rebuilds the shared newStoryboard field from
 * time, delay, direction and the element's current position, scale and rotation. Every animation
 * these builders create uses FillBehavior.Stop, so each animated property returns to its base
 * value when the effect ends. On completion the element's visibility and the tool canvas are
 * restored, and exit effects in full-screen page mode leave the element collapsed.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using Newtonsoft.Json.Linq;
using SymeRo.DrawViewPage;

namespace SymeRo
{
    /// <summary>
    /// Canvas that carries its own effect settings and storyboard. The storyboard is begun on the
    /// element itself, so every animation without an explicit target animates this element.
    /// </summary>
    public class AnimationBase : Canvas
    {
        private EnumAnimationType animationTypeValue;

        /// <summary>
        /// 动作类型
        /// </summary>
        public EnumAnimationType animationMode { get { return animationTypeValue; } set { animationTypeValue = value; } }

        /// <summary>
        /// Backing value for effectMode. StartAnimation and each builder switch on effectMode to
        /// decide which storyboard to build.
        /// </summary>
        private EnumAnimationMode effectModeValue;

        /// <summary>
        /// 具体动作类型
        /// </summary>
        public EnumAnimationMode effectMode { get { return effectModeValue; } set { effectModeValue = value; } }

        /// <summary>
        /// 持续时间
        /// </summary>
        public double time;

        /// <summary>
        /// 延迟
        /// </summary>
        public double delay;

        /// <summary>
        /// 方向
        /// </summary>
        public EnumDirection direction;

        /// <summary>
        ///动画模式
        /// </summary>
        public Storyboard newStoryboard;

        /// <summary>
        /// 工具图标是否显示
        /// </summary>
        public Visibility toolShow;
        /// <summary>
        /// 构造函数
        /// </summary>
        static AnimationBase()
        {
            // Makes WPF look up the default style keyed by AnimationBase instead of Canvas, so a
            // theme style for this type applies to it.
            System.Windows.FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(AnimationBase), new System.Windows.FrameworkPropertyMetadata(typeof(AnimationBase)));
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public AnimationBase()
        {
            // Defaults: a one-second effect with no delay, moving from the left. time and delay
            // are read as seconds through TimeSpan.FromSeconds.
            time = 1d;
            delay = 0d;
            direction = EnumDirection.left;
            // Starts empty. A mode whose builder case only breaks leaves newStoryboard as it is,
            // so StartAnimation plays whatever storyboard was built before, or this empty one.
            newStoryboard = new Storyboard();
            toolShow = Visibility.Visible;
        }

        /// <summary>
        /// 开始动画效果
        /// </summary>
        public void StartAnimation()
        {
            // Stops the previous run before the field may be replaced, so a storyboard still
            // playing on this element does not keep driving its properties.
            newStoryboard.Stop();
            // The tool canvas stays collapsed for the whole effect. The Completed handler below
            // sets it back to toolShow.
            DrawViewPage.PageManager.GetInstance().curPageNode.toolCanvas.Visibility = Visibility.Collapsed;
            // Captured by the Completed handler. Only the exit branch in full-screen mode clears
            // it, which makes the element end up collapsed.
            bool isshow = true;
            // Modes not listed here call no builder, so the existing newStoryboard is replayed
            // unchanged.
            switch (this.effectMode)
            {

                case EnumAnimationMode.change_cutout:
                case EnumAnimationMode.change_fadeout:
                case EnumAnimationMode.change_circular:
                case EnumAnimationMode.change_zoom:
                case EnumAnimationMode.change_erase:
                case EnumAnimationMode.change_advance:
                case EnumAnimationMode.change_line:
                    ChangeAnimation();
                    break;
                case EnumAnimationMode.in_zoom:
                case EnumAnimationMode.in_fade:
                case EnumAnimationMode.in_erase:
                case EnumAnimationMode.in_fly:
                case EnumAnimationMode.in_shutters:
                case EnumAnimationMode.in_float:
                case EnumAnimationMode.in_rotate:
                    InAnimation();
                    // Makes an element that an earlier full-screen exit effect collapsed visible
                    // again before the entrance animation starts.
                    this.Visibility = Visibility.Visible;
                    break;
                case EnumAnimationMode.emphasis_custom:
                case EnumAnimationMode.emphasis_straightline:
                case EnumAnimationMode.emphasis_jitter:
                case EnumAnimationMode.emphasis_heartbeat:
                case EnumAnimationMode.emphasis_flash:
                case EnumAnimationMode.emphasis_bounce:
                case EnumAnimationMode.emphasis_spiralturn:
                    emphasisAnimation();
                    break;
                case EnumAnimationMode.out_zoom:
                case EnumAnimationMode.out_fade:
                case EnumAnimationMode.out_erase:
                case EnumAnimationMode.out_fly:
                case EnumAnimationMode.out_shutters:
                case EnumAnimationMode.out_float:
                case EnumAnimationMode.out_rotate:
                    OutAnimation();
                    // Exit animations use FillBehavior.Stop, so opacity or position reverts when
                    // they finish. In full-screen mode the element is collapsed afterwards so it
                    // does not reappear; in other modes it stays visible.
                    if (DrawViewPage.PageManager.GetInstance().curPageNode.curPageMode == SymeRo.CustomCommand.EnumPageMode.FullScreen)
                    {
                        isshow = false;
                    }
                    break;
            }
            // The handler is attached after the builder ran because the builders assign a new
            // Storyboard to the field. Attaching it earlier would hook the previous storyboard
            // instead of the one about to play.
            newStoryboard.Completed += (a, b) =>
            {
                // Stopping releases every animated value, so the element shows its base property
                // values again.
                newStoryboard.Stop();
                // Resets the centre origin that the zoom, rotate, jitter, heartbeat, flash, bounce
                // and spiral cases set, so later layout and transforms use the top-left corner
                // again.
                this.RenderTransformOrigin = new Point(0, 0);
                if (!isshow)
                {
                    this.Visibility = Visibility.Collapsed;
                }
                else
                this.Visibility = Visibility.Visible;
                // Restores the tool canvas that was collapsed when the effect started, using the
                // per-element toolShow setting.
                DrawViewPage.PageManager.GetInstance().curPageNode.toolCanvas.Visibility = this.toolShow;
            };
            // The storyboard's animations carry only a target property, so BeginStoryboard applies
            // them to this element.
            this.BeginStoryboard(newStoryboard);
        }

        /// <summary>
        /// 替换式动画
        /// </summary>
        public void ChangeAnimation()
        {
            // Only change_fadeout builds a storyboard. Every other replacement mode leaves
            // newStoryboard as it was.
            switch (this.effectMode)
            {
                case EnumAnimationMode.change_cutout:
                    break;
                case EnumAnimationMode.change_fadeout:
                    newStoryboard = new Storyboard();
                    // Both animations target Opacity; the second begins when the first ends, so the
                    // element fades out and then back in.
                    DoubleAnimation a = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(this.time)));
                    // With Stop, the opacity snaps back to its base value after each half ends
                    // instead of holding 0 or 1.
                    a.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(a, new PropertyPath(UIElement.OpacityProperty));
                    newStoryboard.Children.Add(a);
                    DoubleAnimation b = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(this.time)));
                    // Example with time = 1: opacity goes 1 to 0 over 0–1 s, then 0 to 1 over 1–2
                    // s, so the storyboard lasts 2 s.
                    b.BeginTime = TimeSpan.FromSeconds(this.time);
                    b.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(b, new PropertyPath(UIElement.OpacityProperty));
                    newStoryboard.Children.Add(b);
                    break;
                case EnumAnimationMode.change_circular:
                    break;
                case EnumAnimationMode.change_zoom:
                    break;
                case EnumAnimationMode.change_erase:
                    break;
                case EnumAnimationMode.change_advance:
                    break;
                case EnumAnimationMode.change_line:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 进入动画
        /// </summary>
        public void InAnimation()
        {
            // The zoom and rotate cases need RenderTransform to be a TransformGroup whose child 1
            // is a ScaleTransform. Otherwise the cast yields null and reading ScaleX or ScaleY
            // throws.
            switch (this.effectMode)
            {
                case EnumAnimationMode.in_zoom:
                    // Scaling about the centre (0.5, 0.5) makes the element grow from its middle
                    // instead of its top-left corner.
                    this.RenderTransformOrigin = new Point(0.5, 0.5);
                    newStoryboard = new Storyboard();
                    DoubleAnimation a = new DoubleAnimation();
                    a.From = 0;
                    // The end value is the element's current scale, so an element scaled to 1.5
                    // zooms from 0 to 1.5 and not to 1.
                    a.To = ((this.RenderTransform as TransformGroup).Children[1] as ScaleTransform).ScaleX;
                    a.Duration = new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time));
                    a.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    // DependencyProperty.ToString returns the property name, so this builds the
                    // path "RenderTransform.Children[1].ScaleX".
                    Storyboard.SetTargetProperty(a, new PropertyPath(UIElement.RenderTransformProperty + "." + TransformGroup.ChildrenProperty + "[" + 1 + "]." + ScaleTransform.ScaleXProperty));
                    newStoryboard.Children.Add(a);
                    // The clone keeps From, Duration and FillBehavior, so only the end value and
                    // the target need changing for the Y axis.
                    DoubleAnimation a1 = a.Clone();
                    a1.To = ((this.RenderTransform as TransformGroup).Children[1] as ScaleTransform).ScaleY;
                    Storyboard.SetTargetProperty(a1, new PropertyPath(UIElement.RenderTransformProperty + "." + TransformGroup.ChildrenProperty + "[" + 1 + "]." + ScaleTransform.ScaleYProperty));
                    newStoryboard.Children.Add(a1);
                    break;
                case EnumAnimationMode.in_fade:
                    newStoryboard = new Storyboard();
                    DoubleAnimation animation = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(this.time)));
                    animation.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(animation, new PropertyPath(UIElement.OpacityProperty));
                    newStoryboard.Children.Add(animation);
                    break;
                case EnumAnimationMode.in_erase:
                    // Opacity mask made of two opaque white stops at offsets 0 and 1. The
                    // animations below change the stops' colours to reveal the element.
                    GradientStopCollection grad1 = new GradientStopCollection();
                    GradientStop tg1 = new GradientStop();
                    tg1.Color = Colors.White;
                    tg1.Offset = 0;
                    GradientStop tg2 = new GradientStop();
                    tg2.Color = Colors.White;
                    tg2.Offset = 1;
                    grad1.Add(tg1); grad1.Add(tg2);
                    LinearGradientBrush b = new LinearGradientBrush(grad1);
                    // The default gradient runs right to left and is used for left and any
                    // direction not matched below. right runs left to right, up runs bottom to top
                    // and down runs top to bottom.
                    b.StartPoint = new Point(1, 0);
                    b.EndPoint = new Point(0, 0);
                    if (this.direction == EnumDirection.right)
                    {
                        b.StartPoint = new Point(0, 0);
                        b.EndPoint = new Point(1, 0);
                    }
                    else if (this.direction == EnumDirection.up)
                    {
                        b.StartPoint = new Point(0, 1);
                        b.EndPoint = new Point(0, 0);
                    }
                    else if (this.direction == EnumDirection.down)
                    {
                        b.StartPoint = new Point(0, 0);
                        b.EndPoint = new Point(0, 1);
                    }
                    // The brush stays assigned as the element's OpacityMask after the storyboard
                    // ends.
                    this.OpacityMask = b;

                    newStoryboard = new Storyboard();
                    PointAnimation doubleAnimation2 = new PointAnimation();
                    // During the animation EndPoint moves from (0,0) to (1,1). This overrides the
                    // direction-based EndPoint set above until the storyboard stops.
                    doubleAnimation2.From = new Point(0.0, 0.0);
                    doubleAnimation2.To = new Point(1, 1);
                    doubleAnimation2.Duration = new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time));
                    doubleAnimation2.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    // These paths reach the brush through this canvas's OpacityMask; EndPoint is a
                    // Point, so it is animated as a whole.
                    Storyboard.SetTargetProperty(doubleAnimation2, new PropertyPath(UIElement.OpacityMaskProperty + "." + LinearGradientBrush.EndPointProperty.ToString()));
                    newStoryboard.Children.Add(doubleAnimation2);

                    PointAnimation doubleAnimation3 = new PointAnimation();
                    doubleAnimation3.From = new Point(0.0, 0.0);
                    doubleAnimation3.To = new Point(1, 1);
                    doubleAnimation3.Duration = new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time));
                    doubleAnimation3.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(doubleAnimation3, new PropertyPath(UIElement.OpacityMaskProperty + "." + LinearGradientBrush.EndPointProperty.ToString()));
                    newStoryboard.Children.Add(doubleAnimation3);

                    ColorAnimation colorAnimation1 = new ColorAnimation();
                    // In ARGB, #FFFFFFFF is opaque white. Stop 0 is held opaque for the full
                    // duration.
                    colorAnimation1.From = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
                    colorAnimation1.To = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
                    colorAnimation1.Duration = new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time));
                    colorAnimation1.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(colorAnimation1, new PropertyPath(UIElement.OpacityMaskProperty + "." + LinearGradientBrush.GradientStopsProperty.ToString() + "[0]." + GradientStop.ColorProperty));
                    newStoryboard.Children.Add(colorAnimation1);

                    ColorAnimation colorAnimation2 = new ColorAnimation();
                    colorAnimation2.From = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
                    colorAnimation2.To = (Color)ColorConverter.ConvertFromString("#00FFFFFF");
                    // Stop 1 is animated from opaque to fully transparent white (#00FFFFFF) with
                    // zero duration.
                    colorAnimation2.Duration = new System.Windows.Duration(System.TimeSpan.FromSeconds(0.0));
                    colorAnimation2.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(colorAnimation2, new PropertyPath(UIElement.OpacityMaskProperty + "." + LinearGradientBrush.GradientStopsProperty.ToString() + "[1]." + GradientStop.ColorProperty));
                    newStoryboard.Children.Add(colorAnimation2);
                    break;
                case EnumAnimationMode.in_fly:
                    newStoryboard = new Storyboard();
                    // The element starts fully off the left edge. This needs an explicit Width;
                    // Width is NaN when it was never set.
                    double from = -this.Width;
                    // InkCanvas.GetLeft returns NaN for an element whose Left was never set, so
                    // the element needs an explicit InkCanvas position.
                    double to_at = InkCanvas.GetLeft(this);
                    DependencyProperty flyProperty = InkCanvas.LeftProperty;
                    if (this.direction == EnumDirection.up || this.direction == EnumDirection.down)
                    {
                        flyProperty = InkCanvas.TopProperty;
                        to_at = InkCanvas.GetTop(this);
                        from = -this.Height;
                        if (this.direction == EnumDirection.down)
                        {
                            // For down the start lies below the page bottom: page height plus the
                            // element height.
                            from = SymeRo.DrawViewPage.PageManager.GetInstance().curPageNode.pageHeight + this.Height;
                        }
                    }
                    if (this.direction == EnumDirection.right)
                    {
                        // For right the start lies past the page's right edge: page width plus the
                        // element width.
                        from = SymeRo.DrawViewPage.PageManager.GetInstance().curPageNode.pageWidth + this.Width;
                    }
                    // Example, left with Width 200 and Left 300: InkCanvas.Left runs from -200 to
                    // 300 over time seconds.
                    DoubleAnimation doubleAnimation1 = new DoubleAnimation(from, to_at, new Duration(TimeSpan.FromSeconds(this.time)));
                    doubleAnimation1.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(doubleAnimation1, new PropertyPath(flyProperty));
                    newStoryboard.Children.Add(doubleAnimation1);
                    break;
                case EnumAnimationMode.in_shutters:
                    break;
                case EnumAnimationMode.in_float:
                    // Fades opacity from 0 to 1 while f2 slides the element into place.
                    DoubleAnimation f1 = new DoubleAnimation(0, 1, new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time)));
                    Duration duration = new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time));
                    double floatTo = InkCanvas.GetLeft(this);
                    // The slide covers 50 px. left starts 50 px to the left, right 50 px to the
                    // right, up 50 px above and down 50 px below.
                    double from3 = floatTo - 50;
                    DependencyProperty floatProperty = InkCanvas.LeftProperty;
                    if (this.direction == EnumDirection.up || this.direction == EnumDirection.down)
                    {
                        floatProperty = InkCanvas.TopProperty;
                        floatTo = InkCanvas.GetTop(this);
                        from3 = floatTo - 50;
                        if (this.direction == EnumDirection.down)
                        {
                            from3 = floatTo + 50;
                        }
                    }
                    if (this.direction == EnumDirection.right)
                    {
                        from3 = floatTo + 50;
                    }
                    f1.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    // Example, down with Top 100: Top runs from 150 to 100 together with the fade.
                    DoubleAnimation f2 = new DoubleAnimation(from3, floatTo, duration);
                    f2.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    newStoryboard = new Storyboard();
                    Storyboard.SetTargetProperty(f1, new PropertyPath(UIElement.OpacityProperty));
                    newStoryboard.Children.Add(f1);
                    Storyboard.SetTargetProperty(f2, new PropertyPath(floatProperty));
                    newStoryboard.Children.Add(f2);
                    break;
                case EnumAnimationMode.in_rotate:
                    // Centre origin makes the ScaleX flips below mirror the element about its
                    // vertical middle.
                    this.RenderTransformOrigin = new Point(0.5, 0.5);
                    newStoryboard = new Storyboard();
                    DoubleAnimationUsingKeyFrames rotate1 = new DoubleAnimationUsingKeyFrames();
                    // Only the flip waits for delay. The opacity animation below starts at once,
                    // so with a delay the fade-in finishes or progresses before flipping begins.
                    rotate1.BeginTime = TimeSpan.FromSeconds(this.delay);
                    rotate1.Duration = TimeSpan.FromSeconds(this.time);
                    rotate1.RepeatBehavior = new RepeatBehavior(1);
                    rotate1.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(rotate1, new PropertyPath(UIElement.RenderTransformProperty + "." + TransformGroup.ChildrenProperty + "[" + 1 + "]." + ScaleTransform.ScaleXProperty));
                    // Current horizontal scale. The key frames swing between it and its negative,
                    // which mirrors the element.
                    double startScaleX = ((this.RenderTransform as TransformGroup).Children[1] as ScaleTransform).ScaleX;
                    // The key frames have no KeyTime, so they take the default uniform spacing.
                    // With time = 1.2 they fall at 0.2, 0.4, … 1.2 s.
                    SplineDoubleKeyFrame x1 = new SplineDoubleKeyFrame(startScaleX);
                    SplineDoubleKeyFrame x2 = new SplineDoubleKeyFrame(-startScaleX);
                    SplineDoubleKeyFrame x3 = new SplineDoubleKeyFrame(startScaleX);
                    SplineDoubleKeyFrame x4 = new SplineDoubleKeyFrame(-startScaleX);
                    SplineDoubleKeyFrame x5 = new SplineDoubleKeyFrame(startScaleX);
                    SplineDoubleKeyFrame x6 = new SplineDoubleKeyFrame(-startScaleX);
                    rotate1.KeyFrames.Add(x1);
                    rotate1.KeyFrames.Add(x2);
                    rotate1.KeyFrames.Add(x3);
                    rotate1.KeyFrames.Add(x4);
                    rotate1.KeyFrames.Add(x5);
                    rotate1.KeyFrames.Add(x6);
                    newStoryboard.Children.Add(rotate1);

                    // Opacity rises from 0 to 1 over time seconds, so the element appears while it
                    // flips.
                    DoubleAnimation b1 = new DoubleAnimation(0, 1, new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time)));
                    b1.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(b1, new PropertyPath(UIElement.OpacityProperty));
                    newStoryboard.Children.Add(b1);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 强调动画
        /// </summary>
        public void emphasisAnimation()
        {
            // Each built case reads the element's current position, angle or scale as its base.
            // With FillBehavior.Stop the element returns to that base when the storyboard stops.
            switch (this.effectMode)
            {
                case EnumAnimationMode.emphasis_custom:
                    break;
                case EnumAnimationMode.emphasis_straightline:
                    newStoryboard = new Storyboard();
                    // Moves the element's top-left corner to the fixed canvas point (700, 450),
                    // whatever its current position.
                    Point endPoint = new Point(700.0, 450.0);  // 目标位置
                    double from = InkCanvas.GetLeft(this);
                    double to = endPoint.X;
                    DependencyProperty prop = InkCanvas.LeftProperty;
                    // When the storyboard stops, the element jumps back to its original Left and
                    // Top, since nothing sets the base values.
                    DoubleAnimation xAnimation = new DoubleAnimation(from, to, new Duration(TimeSpan.FromSeconds(this.time)));
                    xAnimation.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(xAnimation, new PropertyPath(prop));
                    newStoryboard.Children.Add(xAnimation);

                    double from1 = InkCanvas.GetTop(this);
                    double to1 = endPoint.Y;
                    DependencyProperty prop1 = InkCanvas.TopProperty;
                    DoubleAnimation yAnimation = new DoubleAnimation(from1, to1, new Duration(TimeSpan.FromSeconds(this.time)));
                    yAnimation.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(yAnimation, new PropertyPath(prop1));
                    newStoryboard.Children.Add(yAnimation);
                    break;
                case EnumAnimationMode.emphasis_jitter:
                    this.RenderTransformOrigin = new Point(0.5, 0.5);
                    newStoryboard = new Storyboard();
                    // One variable is reused across the key-frame cases. Each case assigns a new
                    // instance before adding it, so storyboards never share a timeline.
                    DoubleAnimationUsingKeyFrames a = null;
                    a = new DoubleAnimationUsingKeyFrames();
                    a.BeginTime = TimeSpan.FromSeconds(this.delay);
                    a.Duration = TimeSpan.FromSeconds(this.time);
                    a.RepeatBehavior = new RepeatBehavior(1);
                    a.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    // Child 2 of the RenderTransform group must be a RotateTransform; the angle
                    // read below, like the one in emphasis_spiralturn, fails if it is not.
                    Storyboard.SetTargetProperty(a, new PropertyPath("RenderTransform.Children[2].Angle"));
                    // The jitter swings around the current rotation angle, so an already rotated
                    // element shakes about its own tilt.
                    double jitterStartAngle = ((this.RenderTransform as TransformGroup).Children[2] as RotateTransform).Angle;
                    // Example with a start angle of 10°: the key frames give 25, -5, 25, -5, 25,
                    // -5 degrees, and the angle returns to 10 when the storyboard stops.
                    double t = 15;
                    SplineDoubleKeyFrame y1 = new SplineDoubleKeyFrame(jitterStartAngle + t);
                    SplineDoubleKeyFrame y2 = new SplineDoubleKeyFrame(jitterStartAngle - t);
                    SplineDoubleKeyFrame y3 = new SplineDoubleKeyFrame(jitterStartAngle + t);
                    SplineDoubleKeyFrame y4 = new SplineDoubleKeyFrame(jitterStartAngle - t);
                    SplineDoubleKeyFrame y5 = new SplineDoubleKeyFrame(jitterStartAngle + t);
                    SplineDoubleKeyFrame y6 = new SplineDoubleKeyFrame(jitterStartAngle - t);
                    a.KeyFrames.Add(y1);
                    a.KeyFrames.Add(y2);
                    a.KeyFrames.Add(y3);
                    a.KeyFrames.Add(y4);
                    a.KeyFrames.Add(y5);
                    a.KeyFrames.Add(y6);
                    newStoryboard.Children.Add(a);
                    break;
                case EnumAnimationMode.emphasis_heartbeat:
                    this.RenderTransformOrigin = new Point(0.5, 0.5);
                    newStoryboard = new Storyboard();
                    a = new DoubleAnimationUsingKeyFrames();
                    a.BeginTime = TimeSpan.FromSeconds(this.delay);
                    a.Duration = TimeSpan.FromSeconds(this.time);
                    a.RepeatBehavior = new RepeatBehavior(1);
                    a.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    // Heartbeat pulses ScaleX and ScaleY together. Both use child 1 of the
                    // transform group, so that child must be a ScaleTransform.
                    Storyboard.SetTargetProperty(a, new PropertyPath(UIElement.RenderTransformProperty + "." + TransformGroup.ChildrenProperty + "[" + 1 + "]." + ScaleTransform.ScaleXProperty));
                    double k1 = ((this.RenderTransform as TransformGroup).Children[1] as ScaleTransform).ScaleX;
                    // Pulse factor. With a base scale of 1 the frames run 1, 1.2, 1, 1.2, 1, 1.2.
                    double n = 1.2;
                    SplineDoubleKeyFrame hx1 = new SplineDoubleKeyFrame(k1);
                    SplineDoubleKeyFrame hx2 = new SplineDoubleKeyFrame(k1 * n);
                    SplineDoubleKeyFrame hx3 = new SplineDoubleKeyFrame(k1);
                    SplineDoubleKeyFrame hx4 = new SplineDoubleKeyFrame(k1 * n);
                    SplineDoubleKeyFrame hx5 = new SplineDoubleKeyFrame(k1);
                    SplineDoubleKeyFrame hx6 = new SplineDoubleKeyFrame(k1 * n);
                    a.KeyFrames.Add(hx1);
                    a.KeyFrames.Add(hx2);
                    a.KeyFrames.Add(hx3);
                    a.KeyFrames.Add(hx4);
                    a.KeyFrames.Add(hx5);
                    a.KeyFrames.Add(hx6);
                    newStoryboard.Children.Add(a);

                    // A second, separate timeline animates ScaleY with the same timing, so the
                    // element scales evenly on both axes.
                    a = new DoubleAnimationUsingKeyFrames();
                    a.BeginTime = TimeSpan.FromSeconds(this.delay);
                    a.Duration = TimeSpan.FromSeconds(this.time);
                    a.RepeatBehavior = new RepeatBehavior(1);
                    a.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(a, new PropertyPath(UIElement.RenderTransformProperty + "." + TransformGroup.ChildrenProperty + "[" + 1 + "]." + ScaleTransform.ScaleYProperty));
                    double k2 = ((this.RenderTransform as TransformGroup).Children[1] as ScaleTransform).ScaleY;
                    SplineDoubleKeyFrame hy1 = new SplineDoubleKeyFrame(k2);
                    SplineDoubleKeyFrame hy2 = new SplineDoubleKeyFrame(k2 * n);
                    SplineDoubleKeyFrame hy3 = new SplineDoubleKeyFrame(k2);
                    SplineDoubleKeyFrame hy4 = new SplineDoubleKeyFrame(k2 * n);
                    SplineDoubleKeyFrame hy5 = new SplineDoubleKeyFrame(k2);
                    SplineDoubleKeyFrame hy6 = new SplineDoubleKeyFrame(k2 * n);
                    a.KeyFrames.Add(hy1);
                    a.KeyFrames.Add(hy2);
                    a.KeyFrames.Add(hy3);
                    a.KeyFrames.Add(hy4);
                    a.KeyFrames.Add(hy5);
                    a.KeyFrames.Add(hy6);
                    newStoryboard.Children.Add(a);
                    break;
                case EnumAnimationMode.emphasis_flash:
                    this.RenderTransformOrigin = new Point(0.5, 0.5);
                    newStoryboard = new Storyboard();
                    a = new DoubleAnimationUsingKeyFrames();
                    a.BeginTime = TimeSpan.FromSeconds(this.delay);
                    a.Duration = TimeSpan.FromSeconds(this.time);
                    a.RepeatBehavior = new RepeatBehavior(1);
                    a.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    // Flash animates only Opacity, so the centre origin set above has no visible
                    // effect here.
                    Storyboard.SetTargetProperty(a, new PropertyPath(UIElement.OpacityProperty));
                    // Opacity runs 1, 0, 1, 0, 1, 0 across the duration, then returns to its base
                    // value when the storyboard stops.
                    SplineDoubleKeyFrame h1 = new SplineDoubleKeyFrame(1);
                    SplineDoubleKeyFrame h2 = new SplineDoubleKeyFrame(0);
                    SplineDoubleKeyFrame h3 = new SplineDoubleKeyFrame(1);
                    SplineDoubleKeyFrame h4 = new SplineDoubleKeyFrame(0);
                    SplineDoubleKeyFrame h5 = new SplineDoubleKeyFrame(1);
                    SplineDoubleKeyFrame h6 = new SplineDoubleKeyFrame(0);
                    a.KeyFrames.Add(h1);
                    a.KeyFrames.Add(h2);
                    a.KeyFrames.Add(h3);
                    a.KeyFrames.Add(h4);
                    a.KeyFrames.Add(h5);
                    a.KeyFrames.Add(h6);
                    newStoryboard.Children.Add(a);
                    break;
                case EnumAnimationMode.emphasis_bounce:
                    this.RenderTransformOrigin = new Point(0.5, 0.5);
                    newStoryboard = new Storyboard();
                    a = new DoubleAnimationUsingKeyFrames();
                    a.BeginTime = TimeSpan.FromSeconds(this.delay);
                    a.Duration = TimeSpan.FromSeconds(this.time);
                    a.RepeatBehavior = new RepeatBehavior(1);
                    a.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    // Bounce moves InkCanvas.Top. A smaller Top places the element higher, so
                    // subtracting p lifts it.
                    Storyboard.SetTargetProperty(a, new PropertyPath(InkCanvas.TopProperty));
                    double o = InkCanvas.GetTop(this);
                    double p = 50;
                    // Example with Top 200: the frames give 150, 200, 150, 200, 150, 200.
                    SplineDoubleKeyFrame by1 = new SplineDoubleKeyFrame(o - p);
                    SplineDoubleKeyFrame by2 = new SplineDoubleKeyFrame(o);
                    SplineDoubleKeyFrame by3 = new SplineDoubleKeyFrame(o - p);
                    SplineDoubleKeyFrame by4 = new SplineDoubleKeyFrame(o);
                    SplineDoubleKeyFrame by5 = new SplineDoubleKeyFrame(o - p);
                    SplineDoubleKeyFrame by6 = new SplineDoubleKeyFrame(o);
                    a.KeyFrames.Add(by1);
                    a.KeyFrames.Add(by2);
                    a.KeyFrames.Add(by3);
                    a.KeyFrames.Add(by4);
                    a.KeyFrames.Add(by5);
                    a.KeyFrames.Add(by6);
                    newStoryboard.Children.Add(a);
                    break;
                case EnumAnimationMode.emphasis_spiralturn:
                    this.RenderTransformOrigin = new Point(0.5, 0.5);
                    newStoryboard = new Storyboard();
                    DoubleAnimation d1 = new DoubleAnimation();
                    // Like jitter, this needs child 2 of the transform group to be a
                    // RotateTransform, or the cast yields null and the read throws.
                    double spiralStartAngle = ((this.RenderTransform as TransformGroup).Children[2] as RotateTransform).Angle;
                    d1.From = spiralStartAngle;
                    // One full turn from the current angle. Example: 30° goes to 390°, which looks
                    // the same, and then the angle reverts to 30.
                    d1.To = spiralStartAngle + 360;
                    d1.Duration = new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time));
                    d1.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(d1, new PropertyPath("RenderTransform.Children[2].Angle"));
                    newStoryboard.Children.Add(d1);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 退出动画
        /// </summary>
        public void OutAnimation()
        {
            // Counterpart of InAnimation: each built case ends at the hidden or displaced state.
            // StartAnimation collapses the element afterwards in full-screen mode.
            switch (this.effectMode)
            {
                case EnumAnimationMode.out_zoom:
                    this.RenderTransformOrigin = new Point(0.5, 0.5);
                    newStoryboard = new Storyboard();
                    DoubleAnimation a = new DoubleAnimation();
                    // Starts from the current scale and shrinks to 0 about the centre. Example:
                    // ScaleX 1.5 runs down to 0.
                    a.From = ((this.RenderTransform as TransformGroup).Children[1] as ScaleTransform).ScaleX;
                    a.To = 0;
                    a.Duration = new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time));
                    a.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(a, new PropertyPath(UIElement.RenderTransformProperty + "." + TransformGroup.ChildrenProperty + "[" + 1 + "]." + ScaleTransform.ScaleXProperty));
                    newStoryboard.Children.Add(a);
                    DoubleAnimation a1 = a.Clone();
                    a1.From = ((this.RenderTransform as TransformGroup).Children[1] as ScaleTransform).ScaleY;
                    Storyboard.SetTargetProperty(a1, new PropertyPath(UIElement.RenderTransformProperty + "." + TransformGroup.ChildrenProperty + "[" + 1 + "]." + ScaleTransform.ScaleYProperty));
                    newStoryboard.Children.Add(a1);
                    this.BeginStoryboard(newStoryboard);
                    break;
                case EnumAnimationMode.out_fade:
                    // This case builds a fresh storyboard, so nothing from the previous effect
                    // runs along with the fade.
                    newStoryboard = new Storyboard();
                    DoubleAnimation animation = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(this.time)));
                    animation.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(animation, new PropertyPath(UIElement.OpacityProperty));
                    newStoryboard.Children.Add(animation);
                    break;
                case EnumAnimationMode.out_erase:
                    // Builds the same directional white mask as in_erase. Here stop 0 is the one
                    // that turns transparent and stop 1 stays opaque.
                    GradientStopCollection grad1 = new GradientStopCollection();
                    GradientStop tg1 = new GradientStop();
                    tg1.Color = Colors.White;
                    tg1.Offset = 0;
                    GradientStop tg2 = new GradientStop();
                    tg2.Color = Colors.White;
                    tg2.Offset = 1;
                    grad1.Add(tg1); grad1.Add(tg2);
                    LinearGradientBrush b = new LinearGradientBrush(grad1);
                    b.StartPoint = new Point(1, 0);
                    b.EndPoint = new Point(0, 0);
                    if (this.direction == EnumDirection.right)
                    {
                        b.StartPoint = new Point(0, 0);
                        b.EndPoint = new Point(1, 0);
                    }
                    else if (this.direction == EnumDirection.up)
                    {
                        b.StartPoint = new Point(0, 1);
                        b.EndPoint = new Point(0, 0);
                    }
                    else if (this.direction == EnumDirection.down)
                    {
                        b.StartPoint = new Point(0, 0);
                        b.EndPoint = new Point(0, 1);
                    }
                    this.OpacityMask = b;

                    newStoryboard = new Storyboard();
                    PointAnimation doubleAnimation2 = new PointAnimation();
                    doubleAnimation2.From = new Point(0.0, 0.0);
                    doubleAnimation2.To = new Point(1, 1);
                    doubleAnimation2.Duration = new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time));
                    doubleAnimation2.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(doubleAnimation2, new PropertyPath(UIElement.OpacityMaskProperty + "." + LinearGradientBrush.EndPointProperty.ToString()));
                    newStoryboard.Children.Add(doubleAnimation2);

                    PointAnimation doubleAnimation3 = new PointAnimation();
                    doubleAnimation3.From = new Point(0.0, 0.0);
                    doubleAnimation3.To = new Point(1, 1);
                    doubleAnimation3.Duration = new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time));
                    doubleAnimation3.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(doubleAnimation3, new PropertyPath(UIElement.OpacityMaskProperty + "." + LinearGradientBrush.EndPointProperty.ToString()));
                    newStoryboard.Children.Add(doubleAnimation3);

                    ColorAnimation colorAnimation1 = new ColorAnimation();
                    colorAnimation1.From = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
                    colorAnimation1.To = (Color)ColorConverter.ConvertFromString("#00FFFFFF");
                    // Zero duration: stop 0 is animated from opaque to transparent without a time
                    // span, unlike stop 1, which runs for time seconds.
                    colorAnimation1.Duration = new System.Windows.Duration(System.TimeSpan.FromSeconds(0.0));
                    colorAnimation1.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(colorAnimation1, new PropertyPath(UIElement.OpacityMaskProperty + "." + LinearGradientBrush.GradientStopsProperty.ToString() + "[0]." + GradientStop.ColorProperty));
                    newStoryboard.Children.Add(colorAnimation1);

                    ColorAnimation colorAnimation2 = new ColorAnimation();
                    colorAnimation2.From = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
                    // Stop 1 is held opaque white for the whole duration.
                    colorAnimation2.To = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
                    colorAnimation2.Duration = new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time));
                    colorAnimation2.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(colorAnimation2, new PropertyPath(UIElement.OpacityMaskProperty + "." + LinearGradientBrush.GradientStopsProperty.ToString() + "[1]." + GradientStop.ColorProperty));
                    newStoryboard.Children.Add(colorAnimation2);
                    break;
                case EnumAnimationMode.out_fly:
                    newStoryboard = new Storyboard();
                    // Flies from the current position to just off an edge. left ends at -Width,
                    // right at the page width, up at -Height and down at the page height.
                    double fromot = InkCanvas.GetLeft(this);
                    double flyTo = -this.Width;
                    DependencyProperty flyProperty = InkCanvas.LeftProperty;
                    if (this.direction == EnumDirection.up || this.direction == EnumDirection.down)
                    {
                        flyProperty = InkCanvas.TopProperty;
                        fromot = InkCanvas.GetTop(this);
                        flyTo = -this.Height;
                        if (this.direction == EnumDirection.down)
                        {
                            // For down the end value is the page height, which puts the element's
                            // top edge at the page bottom.
                            flyTo = SymeRo.DrawViewPage.PageManager.GetInstance().curPageNode.pageHeight;
                        }
                    }
                    if (this.direction == EnumDirection.right)
                    {
                        flyTo = SymeRo.DrawViewPage.PageManager.GetInstance().curPageNode.pageWidth;
                    }
                    // Example, left with Left 300 and Width 200: InkCanvas.Left runs from 300 to
                    // -200.
                    DoubleAnimation doubleAnimation1 = new DoubleAnimation(fromot, flyTo, new Duration(TimeSpan.FromSeconds(this.time)));
                    doubleAnimation1.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(doubleAnimation1, new PropertyPath(flyProperty));
                    newStoryboard.Children.Add(doubleAnimation1);
                    break;
                case EnumAnimationMode.out_shutters:
                    break;
                case EnumAnimationMode.out_float:
                    // Fades opacity from 1 to 0 while f2 moves the element away from its position.
                    DoubleAnimation f1 = new DoubleAnimation(1, 0, new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time)));
                    Duration d1 = new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time));
                    double floatFrom = InkCanvas.GetLeft(this);
                    // The drift covers 70 px. left and up move by -70, right and down by +70.
                    double from3 = floatFrom - 70;
                    DependencyProperty floatProperty = InkCanvas.LeftProperty;
                    if (this.direction == EnumDirection.up || this.direction == EnumDirection.down)
                    {
                        floatProperty = InkCanvas.TopProperty;
                        floatFrom = InkCanvas.GetTop(this);
                        from3 = floatFrom - 70;
                        if (this.direction == EnumDirection.down)
                        {
                            from3 = floatFrom + 70;
                        }
                    }
                    if (this.direction == EnumDirection.right)
                    {
                        from3 = floatFrom + 70;
                    }
                    f1.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    // Example, right with Left 100: Left runs from 100 to 170 while the element
                    // fades out.
                    DoubleAnimation f2 = new DoubleAnimation(floatFrom, from3, d1);
                    f2.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    newStoryboard = new Storyboard();
                    Storyboard.SetTargetProperty(f1, new PropertyPath(UIElement.OpacityProperty));
                    newStoryboard.Children.Add(f1);
                    Storyboard.SetTargetProperty(f2, new PropertyPath(floatProperty));
                    newStoryboard.Children.Add(f2);
                    break;
                case EnumAnimationMode.out_rotate:
                    // Same ScaleX flip as in_rotate, including the delay on the flip alone.
                    this.RenderTransformOrigin = new Point(0.5, 0.5);
                    newStoryboard = new Storyboard();
                    DoubleAnimationUsingKeyFrames rotate1 = new DoubleAnimationUsingKeyFrames();
                    rotate1.BeginTime = TimeSpan.FromSeconds(this.delay);
                    rotate1.Duration = TimeSpan.FromSeconds(this.time);
                    rotate1.RepeatBehavior = new RepeatBehavior(1);
                    rotate1.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(rotate1, new PropertyPath(UIElement.RenderTransformProperty + "." + TransformGroup.ChildrenProperty + "[" + 1 + "]." + ScaleTransform.ScaleXProperty));
                    double startScaleX = ((this.RenderTransform as TransformGroup).Children[1] as ScaleTransform).ScaleX;
                    SplineDoubleKeyFrame x1 = new SplineDoubleKeyFrame(startScaleX);
                    SplineDoubleKeyFrame x2 = new SplineDoubleKeyFrame(-startScaleX);
                    SplineDoubleKeyFrame x3 = new SplineDoubleKeyFrame(startScaleX);
                    SplineDoubleKeyFrame x4 = new SplineDoubleKeyFrame(-startScaleX);
                    SplineDoubleKeyFrame x5 = new SplineDoubleKeyFrame(startScaleX);
                    SplineDoubleKeyFrame x6 = new SplineDoubleKeyFrame(-startScaleX);
                    rotate1.KeyFrames.Add(x1);
                    rotate1.KeyFrames.Add(x2);
                    rotate1.KeyFrames.Add(x3);
                    rotate1.KeyFrames.Add(x4);
                    rotate1.KeyFrames.Add(x5);
                    rotate1.KeyFrames.Add(x6);
                    newStoryboard.Children.Add(rotate1);

                    // Opacity falls from 1 to 0 over time seconds. The opacity animation has no
                    // delay, so with a delay the element fades before the flip starts.
                    DoubleAnimation b1 = new DoubleAnimation(1, 0, new System.Windows.Duration(System.TimeSpan.FromSeconds(this.time)));
                    b1.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
                    Storyboard.SetTargetProperty(b1, new PropertyPath(UIElement.OpacityProperty));
                    newStoryboard.Children.Add(b1);
                    break;
                default:
                    break;
            }
        }

        #region 特效类型
        #region <<开始种子方块>>
        /// <summary>
        /// Width of each strip in the timer reveal. timer_Tick recomputes it as one ninth of the
        /// element width.
        /// </summary>
        private double size = 100;

        /// <summary>
        /// Current width of every revealed strip. It grows by one pixel per tick.
        /// </summary>
        private double size1 = 0;

        /// <summary>
        /// Grows the clip one pixel per tick. Each tick adds rectangles of width size1 at every
        /// strip's left edge to the union in pg and assigns the result as the clip. Once size1
        /// passes the strip width, the timer stops.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Nine strips across the element. Example: Width 90 gives strips 10 px wide.
            size = this.Width / 9;
            if (size1 <= size)
            {
                // Example with Width 90 and size 10: Math.Ceiling(9) = 9, so rectangles start at x
                // = 0, 10, … 80 and span the full height.
                for (int i = 0; i < Math.Ceiling(this.Width / size); i++)
                {
                    RectangleGeometry rg = new RectangleGeometry();
                    rg.Rect = new Rect(i * size, 0, size1, this.Height);
                    // pg keeps the union of every earlier rectangle, so the clipped area only
                    // grows from tick to tick.
                    pg = Geometry.Combine(pg, rg, GeometryCombineMode.Union, null);
                    this.Clip = pg;
                }
            }
            else
            {
                // Stopping resets size1 to 0. The increment below still runs, so size1 is 1
                // afterwards.
                timer.Stop();
                size1 = 0;
            }
            // Runs on every tick, including the one that stops the timer.
            size1 += 1;
        }
        #endregion 开始种子方块

        /// <summary>
        /// Applies a brush resource as the opacity mask and begins a storyboard resource on this
        /// element. FindResource throws when either key cannot be resolved, and the casts throw if
        /// a resource has another type.
        /// </summary>
        private void StartAnimationFromResource(object pro, object res)
        {
            this.OpacityMask = (Brush)this.FindResource(pro);
            this.BeginStoryboard((Storyboard)this.FindResource(res));
        }

        /// <summary>
        /// Timer that drives timer_Tick. It runs on the UI thread, so each tick can set Clip
        /// directly.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer();

        /// <summary>
        /// Accumulated clip shape shared by every tick of timer_Tick. It starts as an empty
        /// PathGeometry.
        /// </summary>
        private PathGeometry pg = new PathGeometry();
        #endregion
    }
}
