/*
 * Covers the screen area with a topmost window over a one-time full-screen capture, where the user
 * drags out, moves, or resizes a selection. Every change converts the selection from
 * device-independent units to pixels by s_dpiX and s_dpiY. It then crops that region from the
 * stored capture into m_screenPartBmp and paints it as the selection's background. Mouse down,
 * move and up must come in that order, because m_mouseDown gates the move handler. The selection's
 * Ok, Cancle and Pen events arrive in ShotCompleted, where Ok hands the latest crop and the ink
 * canvas to ShotCompletedAction.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DrawView_CommonLib;
using System.Drawing;
using DrawView_UIResource;
using System.Windows.Ink;

namespace SymeRo.ScreenShot
{
    /// <summary>
    /// ShotWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ShotWindow : Window
    {
        public Action<Bitmap, InkCanvas> ShotCompletedAction;

        private ShotRectangle m_shotRectangle;
        private System.Windows.Point m_startPoint;
        private bool m_mouseDown;
        /// <summary>
        /// Taken once in the constructor; every crop is cut from it, so later changes on screen
        /// never show up.
        /// </summary>
        private Bitmap m_screenShotBmp;
        /// <summary>
        /// Replaced by each ShotFromBitmap call and null until the first crop, so it always holds
        /// the latest selection.
        /// </summary>
        private Bitmap m_screenPartBmp;
        private InkCanvas inkEdit;

        public ShotWindow()
        {
            this.m_shotRectangle = null;
            this.m_mouseDown = false;
            InitializeComponent();
            this.Topmost = true;
            this.canvas.Background.Opacity = 0.4;
            this.m_screenShotBmp = ShortScreen.GetFullScreen();
            // The same area bounds are used by MoveThumb_DragDelta to keep the selection inside
            // the window.
            this.Width = CommonVariable.s_areaWidth;
            this.Height = CommonVariable.s_areaHeight;
            this.Left = this.Top = 0;

            m_shotRectangle = new ShotRectangle();
            m_shotRectangle.ShotCompletdAction = ShotCompleted;

            canvas.MouseLeftButtonDown += new MouseButtonEventHandler(ShotWindow_MouseLeftButtonDown);
            canvas.MouseMove += new MouseEventHandler(ShotWindow_MouseMove);
            canvas.MouseLeftButtonUp += new MouseButtonEventHandler(ShotWindow_MouseLeftButtonUp);

            // Thumb drags report back here so that each move or resize recrops the capture.
            ShotMoveThumb.ShotMoveThumbAction = MoveThumb_DragDelta;
            ShotResizeThumb.ShotResizeThumbAction = ResizeThumb_DragDelta;
        }
        private void InitInkEdit()
        {
            inkEdit = new InkCanvas();
            inkEdit.Background = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"));
            inkEdit.Background.Opacity = 0.01;
            inkEdit.DefaultDrawingAttributes = new DrawingAttributes
            {
                Color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF9C09"),
                Width = 3,
                Height = 3
            };
            // Binding to the selection's Width and Height makes the ink canvas follow resizes, so
            // strokes share the selection's coordinate space.
            inkEdit.SetBinding(InkCanvas.WidthProperty, new Binding("Width") { Source = m_shotRectangle });
            inkEdit.SetBinding(InkCanvas.HeightProperty, new Binding("Height") { Source = m_shotRectangle });
        }
        #region 事件
        private void ShotWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.m_mouseDown = true;
            this.m_startPoint = e.GetPosition(this.canvas);
            // Removing first makes a repeated press re-add the same control without error and puts
            // it last among the children, so it is drawn on top.
            canvas.Children.Remove(m_shotRectangle);
            canvas.Children.Add(m_shotRectangle);
            Canvas.SetLeft(m_shotRectangle, m_startPoint.X);
            Canvas.SetTop(m_shotRectangle, m_startPoint.Y);
            // The toolbar stays hidden while dragging and reappears on mouse up.
            this.m_shotRectangle.gdToolShot.Visibility = Visibility.Hidden;
        }

        private void ShotWindow_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.m_mouseDown)
            {
                Rect rect = new Rect();
                System.Windows.Point endPoint = e.GetPosition(this.canvas);
                rect.Width = Math.Abs(this.m_startPoint.X - endPoint.X);
                rect.Height = Math.Abs(this.m_startPoint.Y - endPoint.Y);

                // Example: start (100,50), end (40,80) gives width 60, height 30, X=40 taken from
                // the end point, and Y=50 taken from the start point. When coordinates are equal,
                // neither branch runs, but the size is then 0 and no crop happens.
                if (m_startPoint.X < endPoint.X)
                {
                    rect.X = m_startPoint.X;
                    Canvas.SetLeft(m_shotRectangle, m_startPoint.X);
                }
                else if (m_startPoint.X > endPoint.X)
                {
                    rect.X = endPoint.X;
                    Canvas.SetLeft(m_shotRectangle, endPoint.X);
                }

                if (m_startPoint.Y < endPoint.Y)
                {
                    rect.Y = m_startPoint.Y;
                    Canvas.SetTop(m_shotRectangle, m_startPoint.Y);
                }
                else if (m_startPoint.Y > endPoint.Y)
                {
                    rect.Y = endPoint.Y;
                    Canvas.SetTop(m_shotRectangle, endPoint.Y);
                }

                this.m_shotRectangle.Width = rect.Width;
                this.m_shotRectangle.Height = rect.Height;
                // Only the crop rectangle is scaled; the control keeps its size in
                // device-independent units. At a factor of 1.5, the example above crops 90x45
                // pixels at (60,75).
                rect.Width *= CommonVariable.s_dpiX;
                rect.Height *= CommonVariable.s_dpiY;
                 rect.X *= CommonVariable.s_dpiX;
                 rect.Y *= CommonVariable.s_dpiY;
                // Skips crops of one pixel or less, such as a click without movement, so the
                // previous crop remains.
                if (rect.Width > 1 && rect.Height > 1)
                {
                    ShotFromBitmap(rect);//从图像中截取
                }
            }
        }

        private void ShotWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.m_mouseDown = false;
            this.m_shotRectangle.gdToolShot.Visibility = Visibility.Visible;
        }

        private void ShotCompleted(EnumEventType type)
        {
            switch (type)
            {
                case EnumEventType.Ok:
                    if (ShotCompletedAction != null)
                    {
                        ShotCompletedAction.Invoke(m_screenPartBmp, inkEdit);
                    }
                    // The callback runs before Close, so the crop and ink canvas are handed over
                    // while the window still exists.
                    this.Close();
                    break;
                case EnumEventType.Cancle:
                    this.Close();

                    // Cancelling brings the main window back without inserting anything.
                    ExcuteMenuCommand.GetInstance().RestoreWindow();
                    break;
                case EnumEventType.Pen:
                    // Places the ink canvas at the selection's top-left corner; its size comes
                    // from the bindings set in InitInkEdit.
                    canvas.Children.Add(inkEdit);
                    Canvas.SetLeft(inkEdit, Canvas.GetLeft(m_shotRectangle));
                    Canvas.SetTop(inkEdit, Canvas.GetTop(m_shotRectangle));
                    break;
            }

        }

        private void MoveThumb_DragDelta(double HorizontalChange, double VerticalChange)
        {
            // Size is scaled to pixels at once, but position is worked out in device-independent
            // units, clamped, truncated to an int, and only then scaled.
            Rect rect = new Rect();

            rect.Width = m_shotRectangle.Width * CommonVariable.s_dpiX;
            rect.Height = m_shotRectangle.Height * CommonVariable.s_dpiY;

            double newLeft = 0;
            double newTop = 0;

            double oldLeft = newLeft = Canvas.GetLeft(m_shotRectangle);
            double oldTop = newTop = Canvas.GetTop(m_shotRectangle);

            // Example with area width 1920 and selection width 200: left 10 moved by -12 gives -2,
            // so leftIsPast holds and newLeft becomes 0. Left 1800 moved by +30 gives 2030 ≥ 1920,
            // so newLeft becomes 1720.
            bool leftIsPast = oldLeft + HorizontalChange <= 5 && HorizontalChange < 0;
            bool topIsPast = oldTop + VerticalChange <= 5 && VerticalChange < 0;

            bool rightIsPast = oldLeft + HorizontalChange + m_shotRectangle.Width >= CommonVariable.s_areaWidth && HorizontalChange > 0;
            bool bottomIsPast = oldTop + VerticalChange + m_shotRectangle.Height >= CommonVariable.s_areaHeight && VerticalChange > 0;

            newLeft = oldLeft + HorizontalChange;
            newTop = oldTop + VerticalChange;

            rect.X = (int)(oldLeft + HorizontalChange);
            rect.Y = (int)(oldTop + VerticalChange);

            // Clamping applies only when the move ends near or past an edge while moving
            // outward; otherwise the raw delta is used.
            if (leftIsPast || rightIsPast || topIsPast || bottomIsPast)
            {
                // An edge is pinned only when the new position is at or beyond it, so a position
                // between 0 and 5 still moves by the delta.
                if (newLeft <= 0)
                {
                    newLeft = 0;
                    rect.X = 0;
                }
                else if (newLeft + m_shotRectangle.Width >= CommonVariable.s_areaWidth)
                {
                    newLeft = CommonVariable.s_areaWidth - m_shotRectangle.Width;
                    rect.X = (int)newLeft;
                }

                if (newTop <= 0)
                {
                    newTop = 0;
                    rect.Y = 0;
                }
                else if (newTop + m_shotRectangle.Height >= CommonVariable.s_areaHeight)
                {
                    newTop = CommonVariable.s_areaHeight - m_shotRectangle.Height;
                    rect.Y = (int)newTop;
                }
            }

            rect.X *= CommonVariable.s_dpiX;
            rect.Y *= CommonVariable.s_dpiY;

            // The crop uses the clamped position before the control is moved, so image and frame
            // stay in step.
            ShotFromBitmap(rect);
            Canvas.SetLeft(m_shotRectangle, newLeft);
            Canvas.SetTop(m_shotRectangle, newTop);
        }

        private void ResizeThumb_DragDelta(Control control)
        {
            Rect rect = new Rect();

            // Position is truncated to whole units before scaling, while size is scaled without
            // truncation, matching MoveThumb_DragDelta.
            rect.X = (int)Canvas.GetLeft(m_shotRectangle);
            rect.Y = (int)Canvas.GetTop(m_shotRectangle);
            rect.Width = m_shotRectangle.Width * CommonVariable.s_dpiX;
            rect.Height = m_shotRectangle.Height * CommonVariable.s_dpiY;
            rect.X *= CommonVariable.s_dpiX;
            rect.Y *= CommonVariable.s_dpiY;

            ShotFromBitmap(rect);
        }

        #endregion

        /// <summary>
        /// The crop is shown as the selection's background, so the selected region displays the
        /// captured pixels; m_screenPartBmp is what Ok later hands on.
        /// </summary>
        private void ShotFromBitmap(Rect rect)
        {
            m_screenPartBmp = ShortScreen.ShotPartFromBitmap(rect, m_screenShotBmp);
            ImageBrush tboImageBrush = BitmapHelp.BitmapToImageBrush(m_screenPartBmp);
            m_shotRectangle.partImageCanvas.Background = tboImageBrush;
        }
    }
}
