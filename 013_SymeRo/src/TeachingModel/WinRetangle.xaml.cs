/*
 * Shows a movable, resizable frame that previews part of the screen. The whole screen is captured
 * once at load. Every move or resize then crops that stored bitmap to the frame's area and paints
 * the crop into the frame's shape. Frame positions live in canvas units, and crop rectangles are
 * the same values multiplied by the CommonVariable dpi factors. Input arrives two ways: from the
 * thumb delegates, and from multi-touch manipulation. Manipulation is honoured only while
 * isManipulation is set, which happens when a touch lands on the frame and is cleared at touch up.
 */
using SymeRo.ScreenShot;
using DrawView_CommonLib;
using DrawView_UIResource.CustomCtrl;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// WinRectangle.xaml 的交互逻辑
    /// </summary>
    public partial class WinRectangle : Window
    {
        /// <summary>
        /// Set only by a touch on the frame and cleared on any touch up. The manipulation handlers
        /// check it, so touches elsewhere on the window do not move or scale the frame.
        /// </summary>
        private  bool isManipulation = false;

        #region 字段
        /// <summary>
        /// Captured once in Window_Loaded. All later crops come from it, so the preview shows the
        /// screen as it was at load, not live content.
        /// </summary>
        private System.Drawing.Bitmap m_screenShotBmp;
        private System.Drawing.Bitmap m_screenPartBmp;
        private RectangleRegion rectangleRegion = null;
        private double Screentop;
        private double Screenleft;
        /// <summary>
        /// Height of the working area of the first entry in Screen.AllScreens. Pinch scaling uses
        /// it as the upper limit for both the frame's width and its height.
        /// </summary>
        private int m_screenHeight;
        #endregion

        public WinRectangle()
        {
            InitializeComponent();

            // The virtual screen origin can be negative when a monitor sits left of or above the
            // primary one. Window_Loaded moves the window to this point.
            Screentop = SystemParameters.VirtualScreenTop;
            Screenleft = SystemParameters.VirtualScreenLeft;

            m_screenHeight = System.Windows.Forms.Screen.AllScreens[0].WorkingArea.Height;


            this.BtnEllipse.TouchDown += BtnEllipse_TouchDown;
            this.BtnRectangle.TouchDown += BtnRectangle_TouchDown;
            this.BtnClose.TouchDown += BtnClose_TouchDown;

            // Without this, touch input would not raise the manipulation overrides below.
            this.IsManipulationEnabled = true;
         


        }

        private void RectangleRegion_TouchDown(object sender, TouchEventArgs e)
        {
            isManipulation = true;
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);
            isManipulation = false;
        }




        /// <summary>
        /// 窗口加载完成 实现拍照方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Window_Loaded sizes the window, centres a 300-unit frame, and fills it with its
            // first crop. Example: bound 1920x1080 with dpi factors 1.25 gives a 2400x1350 window.
            // The frame sits at canvas 810,390, and the crop rect is 1012.5,487.5 with size
            // 375x375.
            this.Topmost = true;

            //此处为照片预览 在画布中
            m_screenShotBmp = SymeRo.ScreenShot.ShortScreen.GetAllScreen();
            //截图框方框
            rectangleRegion = new RectangleRegion();
            rectangleRegion.TouchDown += RectangleRegion_TouchDown;

            //初始值设置
            Top = Screentop;
            Left = Screenleft;
            rectangleRegion.Width = 300;
            rectangleRegion.Height = 300;
            double boundaryWidth = CommonVariable.s_boundWidth;
            double boundaryHeight = CommonVariable.s_boundHeight;


            this.Width = boundaryWidth * CommonVariable.s_dpiX;
            this.Height = boundaryHeight * CommonVariable.s_dpiY;
            Rect rectPre = new Rect();
            rectPre.Height = 300 * CommonVariable.s_dpiY;
            rectPre.Width = 300 * CommonVariable.s_dpiX;
            rectPre.X = ((boundaryWidth / 2 - rectangleRegion.Width / 2) * CommonVariable.s_dpiX);
            rectPre.Y = ((boundaryHeight / 2 - rectangleRegion.Height / 2) * CommonVariable.s_dpiY);

            // Removing before adding keeps this window's handler subscribed at most once, even if
            // Loaded runs again.
            CurtainMoveThumb.MoveDragDeltaAction -= MoveThumb_DragDelta;
            CurtainMoveThumb.MoveDragDeltaAction += MoveThumb_DragDelta;

            CurtainScaleThumb.ScaleDragDeltaAction -= ResizeThumb_DragDelta;
            CurtainScaleThumb.ScaleDragDeltaAction += ResizeThumb_DragDelta;

            Canvas.SetLeft(rectangleRegion, (boundaryWidth / 2 - rectangleRegion.Width / 2));
            Canvas.SetTop(rectangleRegion, (boundaryHeight / 2 - rectangleRegion.Height / 2));
            ShotFromBitmap(rectPre);
            // The frame starts as a circle. ResizeThumb_DragDelta later treats a RadiusX above
            // zero as meaning ellipse mode.
            rectangleRegion.partImageCanvas.RadiusX = rectangleRegion.Width;
            rectangleRegion.partImageCanvas.RadiusY = rectangleRegion.Width;
            rectangleRegion.controlBorder.CornerRadius = new CornerRadius(rectangleRegion.Width / 2);

            // The frame is added only after its first crop is painted, so it never appears empty.
            canvas.Children.Add(rectangleRegion);
        }


        /// <summary>
        /// 截屏控件拖动移动改变
        /// </summary>
        /// <param name="HorizontalChange"></param>
        /// <param name="VerticalChange"></param>
        private void MoveThumb_DragDelta(double HorizontalChange, double VerticalChange)
        {
            // The crop size is the frame size converted to bitmap pixels. Only the position
            // changes in this method.
            Rect rect = new Rect();
            rect.Width = rectangleRegion.Width * CommonVariable.s_dpiX;
            rect.Height = rectangleRegion.Height * CommonVariable.s_dpiY;

            double curLeft = 0;
            double curTop = 0;
            double left = curLeft = Canvas.GetLeft(rectangleRegion);
            double top = curTop = Canvas.GetTop(rectangleRegion);


            // Clamping is considered only when the frame is already within 5 units of the left or
            // top edge and moving toward it, or when its far side already reaches the bound and it
            // is moving outward.
            bool IsLeftChange = (left <= 5) && HorizontalChange < 0;
            bool IsTopChange = (top <= 5) && VerticalChange < 0;
            bool IsWidthChange = (left + rectangleRegion.Width >= CommonVariable.s_boundWidth) && HorizontalChange > 0;
            bool IsHightChange = (top + rectangleRegion.Height >= CommonVariable.s_boundHeight) && VerticalChange > 0;

            curLeft = left + HorizontalChange;
            curTop = top + VerticalChange;

            //防止截屏图片漂移
            rect.X = (int)(left + HorizontalChange);
            rect.Y = (int)(top + VerticalChange);

            // Example: bound 1920, width 300, left 1620, change +20. IsWidthChange is true, and
            // curLeft becomes 1640. Since 1640+300 ≥ 1920, curLeft is reset to 1620. Likewise left
            // 3 with change -10 gives -7, which is clamped to 0.
            if (IsLeftChange || IsWidthChange || IsTopChange || IsHightChange)
            {
                // Clamping uses the position after the move, so the frame stops flush with the
                // edge instead of passing it.
                if (curLeft <= 0)
                {
                    curLeft = 0;
                    rect.X = 0;
                }
                else if (curLeft + rectangleRegion.Width >= CommonVariable.s_boundWidth)
                {
                    curLeft = CommonVariable.s_boundWidth - rectangleRegion.Width;
                    rect.X = (int)curLeft;
                }
                if (curTop <= 0)
                {
                    curTop = 0;
                    rect.Y = 0;
                }
                else if (curTop + rectangleRegion.Height >= CommonVariable.s_boundHeight)
                {
                    curTop = CommonVariable.s_boundHeight - rectangleRegion.Height;
                    rect.Y = (int)curTop;
                }
            }
            // Scaling to bitmap pixels happens only after clamping, so the crop matches the
            // frame's final position. For example, X 1620 at dpiX 1.25 gives 2025.
            rect.X *= CommonVariable.s_dpiX;
            rect.Y *= CommonVariable.s_dpiY;
            // The crop is taken before the frame is repositioned. Both use the same clamped
            // values, so the preview and the frame agree.
            ShotFromBitmap(rect);
            Console.WriteLine(rect.X + "," + rect.Y + "," + rect.Width + "," + rect.Height);
            Canvas.SetLeft(rectangleRegion, curLeft);
            Canvas.SetTop(rectangleRegion, curTop);

        }

        /// <summary>
        /// 拖动控件改变截图区域大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Rebuilds the crop from the frame's current position and size. The pinch handler
            // calls it with null arguments, which this method never reads.
            Rect rect = new Rect();

            rect.X = (int)Canvas.GetLeft(rectangleRegion);
            rect.Y = (int)Canvas.GetTop(rectangleRegion);
            rect.Width = rectangleRegion.Width * CommonVariable.s_dpiX;
            rect.Height = rectangleRegion.Height * CommonVariable.s_dpiY;
            // Dividing by the dpi factors brings the size back to canvas units. The inner canvas
            // is then kept 8 units smaller than the frame.
            double rectWidth = rect.Width / CommonVariable.s_dpiX;
            double rectHeight = rect.Height / CommonVariable.s_dpiY;
            rectangleRegion.partImageCanvas.Width = rectWidth - 8;
            rectangleRegion.partImageCanvas.Height = rectHeight - 8;
            rect.X *= CommonVariable.s_dpiX;
            rect.Y *= CommonVariable.s_dpiY;

            // Radii are recomputed only in ellipse mode. Rectangle mode keeps zero radii. Example:
            // width 300 at dpi 1.25 gives rect.Width 375 and radius 371, an inner canvas of 292,
            // and a corner radius of 146.
            if (rectangleRegion.partImageCanvas.RadiusX > 0)
            {
                rectangleRegion.partImageCanvas.RadiusX = rect.Width - 4;
                rectangleRegion.partImageCanvas.RadiusY = rect.Width - 4;
                rectangleRegion.controlBorder.CornerRadius = new CornerRadius(rectangleRegion.partImageCanvas.Width / 2);
            }
            Console.WriteLine(rect.X + "," + rect.Y + "," + rect.Width + "," + rect.Height);
            //此处改变图形大小
            ShotFromBitmap(rect);
        }

        /// <summary>
        /// 实现图片截取
        /// </summary>
        /// <param name="rect"></param>
        private void ShotFromBitmap(Rect rect)
        {
            // rect must be in bitmap pixels. Each call replaces the previous crop held in
            // m_screenPartBmp and repaints the frame's fill.
            m_screenPartBmp = ShortScreen.ShotPartFromBitmap(rect, m_screenShotBmp);
            ImageBrush brush = BitmapHelp.BitmapToImageBrush(m_screenPartBmp);
            rectangleRegion.partImageCanvas.Fill = brush;
        }

        #region 基础按钮


        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Marking the touch handled stops WPF from promoting it to mouse events, so the click
        /// logic runs once per tap.
        /// </summary>
        private void BtnClose_TouchDown(object sender, TouchEventArgs e)
        {
            BtnClose_Click(null, null);
            e.Handled = true;
        }

        private void BtnRectangle_Click(object sender, RoutedEventArgs e)
        {
            // Zero radii switch to rectangle mode. Because RadiusX is zero, later resizes also
            // keep square corners.
            rectangleRegion.partImageCanvas.RadiusX = 0;
            rectangleRegion.partImageCanvas.RadiusY = 0;
            rectangleRegion.controlBorder.CornerRadius = new CornerRadius(0);

        }
        private void BtnRectangle_TouchDown(object sender, TouchEventArgs e)
        {
            BtnRectangle_Click(null, null);
            e.Handled = true;
        }

        private void BtnEllipse_Click(object sender, RoutedEventArgs e)
        {
            // Restores the circular shape used at load, based on the frame's current width.
            rectangleRegion.partImageCanvas.RadiusX = rectangleRegion.Width;
            rectangleRegion.partImageCanvas.RadiusY = rectangleRegion.Width;
            rectangleRegion.controlBorder.CornerRadius = new CornerRadius(rectangleRegion.Width / 2);

        }
        private void BtnEllipse_TouchDown(object sender, TouchEventArgs e)
        {
            BtnEllipse_Click(null, null);
            e.Handled = true;
        }
        #endregion


        //多指触屏操作 拖动与缩放
        #region
        protected override void OnManipulationStarting(ManipulationStartingEventArgs e)
        {
            // The manipulation container is set to the window, so translation deltas are in window
            // coordinates and match the canvas positions used by MoveThumb_DragDelta.
            if (isManipulation == true)
            {
                e.ManipulationContainer = this;
                e.Mode = ManipulationModes.All;
            }

        }
        protected override void OnManipulationDelta(System.Windows.Input.ManipulationDeltaEventArgs e)
        {
            if (isManipulation == true)
            {
                ManipulationDelta delta = e.DeltaManipulation;
                //处理拖动

                double deltaX = delta.Translation.X;

                double deltaY = delta.Translation.Y;

                // Translation goes through the same edge clamping and recropping as thumb
                // dragging.
                if (deltaX != 0 || deltaY != 0)
                {
                    MoveThumb_DragDelta(deltaX, deltaY);
                }

                //处理缩放

                double deltaScaleX = delta.Scale.X;

                double deltaScaleY = delta.Scale.Y;

                // Scale deltas arrive per event and multiply the current size. Example: width 300
                // with scale 1.1 gives 330.
                double renderWidth = rectangleRegion.Width * deltaScaleX;
                double renderHeight = rectangleRegion.Height * deltaScaleY;
                // Set only when the new width lies strictly between 100 and the screen height. A
                // clamped width, or any height clamping alone, leaves the frame's position
                // unchanged.
                bool labelScale = false;
                if (deltaScaleX != 1 || deltaScaleY != 1)
                {
                    //限制缩小最小尺寸为100维度
                    if (renderWidth <= 100)
                    {
                        renderWidth = 100;
                    }
                    //限制缩放最大化 为屏幕高度
                    else if (renderWidth > m_screenHeight)
                    {
                        renderWidth = m_screenHeight;
                    }
                    else
                    {
                        //表示宽度可以缩放
                        labelScale = true;
                    }

                    if (renderHeight <= 100)
                    {
                        renderHeight = 100;
                    }
                    //限制缩放最大化 为屏幕高度
                    else if (renderHeight > m_screenHeight)
                    {
                        renderHeight = m_screenHeight;
                    }

                    //改变整体控件大小
                    rectangleRegion.Width = renderWidth;
                    rectangleRegion.Height = renderHeight;

                    //获取缩放大小变化值
                    double scaleOffsetX = rectangleRegion.Width * (1 - deltaScaleX) / 2;
                    double scaleOffsetY = rectangleRegion.Height * (1 - deltaScaleY) / 2;
                    //当前控件位置
                    double curTop = Canvas.GetTop(rectangleRegion);
                    double curLeft = Canvas.GetLeft(rectangleRegion);
                    if (labelScale)
                    {
                        //设置旧位置坐标加上缩放变化值
                        Canvas.SetTop(rectangleRegion, curTop + scaleOffsetY);
                        Canvas.SetLeft(rectangleRegion, curLeft + scaleOffsetX);
                    }
                    // Recrops with the new size and position, and refits the inner shape to them.
                    ResizeThumb_DragDelta(null, null);

                }
            }
        }
        protected override void OnManipulationInertiaStarting(ManipulationInertiaStartingEventArgs e)
        {

        }
        protected override void OnManipulationCompleted(ManipulationCompletedEventArgs e)
        {

        }
        #endregion
    }
}
