using DrawView_CommonLib;
using SymeRo.ScreenShot;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Screenshot of the screenshot toolbar (ShearSuspensionFrameWin): freezes the screen, then a
    /// drag cuts a rectangle (rectangle mode) or a freehand outline (free mode) out of it. A
    /// finished cut goes to ShotCompletedAction; Escape or the right button cancels and calls
    /// ShotSaveOrCancelAction, so the toolbar can start another capture.
    /// </summary>
    public partial class ShearWindow : Window
    {
        public Action<Bitmap, System.Windows.Controls.InkCanvas> ShotCompletedAction;
        public Action ShotSaveOrCancelAction;

        private readonly bool m_isRectangle;
        private readonly Bitmap m_screenShotBmp;
        private PathFigure m_figure;
        private System.Windows.Point m_startPoint;
        private bool m_mouseDown;

        public ShearWindow(bool isRectangle)
        {
            InitializeComponent();
            m_isRectangle = isRectangle;
            // The screen is captured once, before the overlay shows, so the cut never holds it.
            m_screenShotBmp = ShortScreen.GetFullScreen();
            Left = Top = 0;
            Width = CommonVariable.s_areaWidth;
            Height = CommonVariable.s_areaHeight;
            canvas.MouseLeftButtonDown += Canvas_MouseLeftButtonDown;
            canvas.MouseMove += Canvas_MouseMove;
            canvas.MouseLeftButtonUp += Canvas_MouseLeftButtonUp;
            MouseRightButtonUp += (s, e) => Cancel();
            KeyDown += (s, e) => { if (e.Key == Key.Escape) Cancel(); };
        }

        private void Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_mouseDown = true;
            m_startPoint = e.GetPosition(canvas);
            m_figure = new PathFigure { StartPoint = m_startPoint, IsClosed = true };
            shotPath.Data = new PathGeometry(new[] { m_figure });
            canvas.CaptureMouse();
        }

        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (!m_mouseDown) return;
            System.Windows.Point p = e.GetPosition(canvas);
            if (m_isRectangle)
            {
                shotPath.Data = new RectangleGeometry(new Rect(m_startPoint, p));
            }
            else
            {
                m_figure.Segments.Add(new LineSegment(p, true));
            }
        }

        private void Canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!m_mouseDown) return;
            m_mouseDown = false;
            canvas.ReleaseMouseCapture();
            Rect bounds = shotPath.Data.Bounds;
            if (m_screenShotBmp == null || bounds.IsEmpty || bounds.Width < 2 || bounds.Height < 2)
            {
                return;
            }
            Bitmap part = Cut(bounds);
            Close();
            ShotCompletedAction?.Invoke(part, null);
        }

        /// <summary>
        /// Crops the frozen screen to the outline's bounds (in pixels); in free mode what lies
        /// outside the outline stays transparent.
        /// </summary>
        private Bitmap Cut(Rect bounds)
        {
            double dx = CommonVariable.s_dpiX, dy = CommonVariable.s_dpiY;
            Rect pixels = new Rect(bounds.X * dx, bounds.Y * dy, bounds.Width * dx, bounds.Height * dy);
            if (m_isRectangle)
            {
                return ShortScreen.ShotPartFromBitmap(pixels, m_screenShotBmp);
            }
            Bitmap part = new Bitmap((int)pixels.Width, (int)pixels.Height);
            using (Graphics g = Graphics.FromImage(part))
            using (GraphicsPath outline = new GraphicsPath())
            {
                PointF last = ToPixel(m_figure.StartPoint, pixels, dx, dy);
                foreach (PathSegment segment in m_figure.Segments)
                {
                    PointF next = ToPixel(((LineSegment)segment).Point, pixels, dx, dy);
                    outline.AddLine(last, next);
                    last = next;
                }
                outline.CloseFigure();
                g.SetClip(outline);
                g.DrawImage(m_screenShotBmp, 0, 0, new Rectangle((int)pixels.X, (int)pixels.Y, (int)pixels.Width, (int)pixels.Height), GraphicsUnit.Pixel);
            }
            return part;
        }

        private static PointF ToPixel(System.Windows.Point p, Rect pixels, double dx, double dy)
        {
            return new PointF((float)(p.X * dx - pixels.X), (float)(p.Y * dy - pixels.Y));
        }

        private void Cancel()
        {
            Close();
            ShotSaveOrCancelAction?.Invoke();
        }
    }
}
