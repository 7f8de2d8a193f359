/*
 * Runs a full-screen whiteboard window whose InkCanvas either takes pen ink or is erased by the
 * window's own mouse and touch handlers. The handlers share the state field. In an eraser mode, a
 * press clones the strokes into m_stroke and calls GestureEraser to show an eraser image and erase
 * a square. Each move calls ChangeEraserSize to follow the pointer and keep erasing, and release
 * hides the image or, through StopGuestureEraser, returns to Pen. m_touchDown blocks the mouse
 * handlers from touch down to touch up. The buttons switch modes, close the window, or slide it
 * off the top of the screen and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Ink;
using System.Windows.Threading;


namespace SymeRo.TeachingModel
{
    /// <summary>
    /// WhiteBoard.xaml 的交互逻辑
    /// </summary>
    public partial class WhiteBoard : Window
    {
        /// <summary>
        /// Current tool, read by every pointer handler to decide whether to erase and how big the
        /// square is; set by the Pen and Erase buttons and by StopGuestureEraser.
        /// </summary>
        private EnumBoardType state;
        private DrawingAttributes drawingAttributes;
        /// <summary>
        /// True from OnTouchDown until OnTouchUp; while set, the mouse overrides only mark their
        /// events handled, so mouse input during a touch does no erasing of its own.
        /// </summary>
        private bool m_touchDown = false;
        /// <summary>
        /// Set on left press and cleared on release; OnMouseMove erases only while this is set.
        /// </summary>
        private bool m_mouseDown = false;
        private StrokeCollection m_stroke = null;
        /// <summary>
        /// Side of the square used by PointEraser for both mouse and touch; GuestureEraser uses a
        /// fixed 60 with the mouse and the touch contact size with touch.
        /// </summary>
        private double _eraserSize = 60;
        /// <summary>
        /// Last point erased at: GestureEraser sets it on press and ChangeEraserSize advances it on
        /// each move.
        /// </summary>
        private Point m_startPoint;
        /// <summary>
        /// Eraser image shown under the pointer; created once by whichever erase method runs first,
        /// then reused and added to or removed from inkCanvas.Children.
        /// </summary>
        Rectangle m_eraserShape;
        public double eraserSize
        {
            get { return _eraserSize; }
            set { _eraserSize = value; }
        }

        public WhiteBoard()
        {
            InitializeComponent();
            this.WindowState = WindowState.Normal;
            this.WindowStyle = WindowStyle.None;
            this.ResizeMode = ResizeMode.NoResize;
            //拿到屏幕宽高
            this.Width = SystemParameters.PrimaryScreenWidth;
            this.Height = SystemParameters.PrimaryScreenHeight;

            this.WindowState = WindowState.Maximized;

            //TopName 相对于系统界面的大小比例
            TopName.Height = this.Height / 100 * 89.6;
            TopName.Width = this.Width / 100 * 72.9;

            //设置为画笔模式
            drawingAttributes = new DrawingAttributes();
            inkCanvas.DefaultDrawingAttributes = drawingAttributes;
            drawingAttributes.Color = (Color)ColorConverter.ConvertFromString("#080C10");
            drawingAttributes.Width = 4;
            drawingAttributes.Height = 4;
            stackPanelBottom.Margin = new Thickness(0, 0, 16, 16);

            // Places stackPanlePack 4.5% of screen width from the left and 1.05% of height from
            // the bottom, e.g. 86.4 and 11.34 on 1920x1080.
            Canvas.SetLeft(stackPanlePack, this.Width / 100 * 4.5);
            Canvas.SetBottom(stackPanlePack, this.Height / 100 * 1.05);

            // Pins the window to the primary screen origin; PutDown animates Top back to this 0.
            this.Left = 0;
            this.Top = 0;
        }


        #region 鼠标事件
        /// <summary>
        /// Mouse press: in PointEraser it erases an eraserSize square at the press, in
        /// GuestureEraser a fixed 60 square; in other modes it only records that the button is
        /// down.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            //如果有触摸时，退出鼠标处理
            if (m_touchDown)
            {
                e.Handled = true;
                return;
            }

            m_mouseDown = true;
            // The position is relative to the window; the erase methods shift it left by
            // Stackpanel.ActualWidth to reach the canvas position.
            Point touchPoint = e.GetPosition((IInputElement)this);
            switch (state)
            {
                case EnumBoardType.PointEraser:
                    m_stroke = inkCanvas.Strokes.Clone();
                    this.GestureEraser(new Size(eraserSize, eraserSize), touchPoint);
                    break;
                case EnumBoardType.GuestureEraser:
                    m_stroke = inkCanvas.Strokes.Clone();
                    this.GestureEraser(new Size(60, 60), touchPoint);
                    break;
            }
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            //如果有触摸时，退出鼠标处理
            if (m_touchDown)
            {
                e.Handled = true;
                return;
            }

            if (m_mouseDown == true)
            {
                Point touchPoint = e.GetPosition((IInputElement)this);
                // Checking the button as well as m_mouseDown keeps a hover from erasing if the
                // release happened where OnMouseLeftButtonUp did not run.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    switch (state)
                    {
                        case EnumBoardType.PointEraser:
                            this.ChangeEraserSize(new Size(eraserSize, eraserSize), touchPoint);
                            break;
                        case EnumBoardType.GuestureEraser:
                            this.ChangeEraserSize(new Size(60, 60), touchPoint);
                            break;
                    }
                }
                e.Handled = true;
            }
        }


        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            //如果有触摸时，退出鼠标处理
            if (m_touchDown)
            {
                e.Handled = true;
                return;
            }

            // PointEraser only hides the image and stays in eraser mode; GuestureEraser also
            // switches back to Pen.
            switch (state)
            {
                case EnumBoardType.PointEraser:
                    inkCanvas.Children.Remove(m_eraserShape);
                    break;
                case EnumBoardType.GuestureEraser:
                    this.StopGuestureEraser();
                    break;
            }
            m_mouseDown = false;
            e.Handled = true;
        }


        #endregion

        #region 触摸事件
        //下
        protected override void OnTouchDown(TouchEventArgs e)
        {
            // Set before anything else so that any mouse events raised during this touch are
            // ignored by the mouse overrides.
            this.m_touchDown = true;
            Point touchPoint = e.GetTouchPoint((IInputElement)this).Position;

            TouchPressedData touchData = new TouchPressedData()
            {
                touchID = e.TouchDevice.Id,
                point = touchPoint,
                state = EnumState.Down,
                timestamp = e.Timestamp,
                size = e.GetTouchPoint(this).Size
            };

            switch (state)
            {
                case EnumBoardType.PointEraser:
                    m_stroke = inkCanvas.Strokes.Clone();
                    this.GestureEraser(new Size(eraserSize, eraserSize), touchData.point);
                    break;
                case EnumBoardType.GuestureEraser:
                    m_stroke = inkCanvas.Strokes.Clone();
                    // GuestureEraser sizes the square from the finger contact; GestureEraser takes
                    // the smaller side, so a 40x25 contact erases a 25x25 square.
                    this.GestureEraser(touchData.size, touchData.point);
                    break;
            }
        }

        //移动  一直触发 不挪开就一直有数据传进来
        protected override void OnTouchMove(TouchEventArgs e)
        {
            Point touchPoint = e.GetTouchPoint((IInputElement)this).Position;

            TouchPressedData touchData = new TouchPressedData()
            {
                touchID = e.TouchDevice.Id,
                point = touchPoint,
                state = EnumState.Move,
                timestamp = e.Timestamp,
                size = e.GetTouchPoint(this).Size
            };
            switch (state)
            {
                case EnumBoardType.PointEraser:
                    this.ChangeEraserSize(new Size(eraserSize, eraserSize), touchData.point);
                    break;
                case EnumBoardType.GuestureEraser:
                    // With touch the square follows the contact size on each move, so
                    // ChangeEraserSize resizes the image as the contact grows or shrinks.
                    this.ChangeEraserSize(touchData.size, touchData.point);
                    break;
            }
            e.Handled = true;
        }

        //离开
        protected override void OnTouchUp(TouchEventArgs e)
        {
            Point touchPoint = e.GetTouchPoint((IInputElement)this).Position;

            TouchPressedData touchData = new TouchPressedData()
            {
                touchID = e.TouchDevice.Id,
                point = touchPoint,
                state = EnumState.Up,
                timestamp = e.Timestamp
            };
            switch (state)
            {
                case EnumBoardType.PointEraser:
                    inkCanvas.Children.Remove(m_eraserShape);
                    break;
                case EnumBoardType.GuestureEraser:
                    this.StopGuestureEraser();
                    break;
            }

            // Cleared last so the mouse handlers resume only after the touch's own cleanup.
            this.m_touchDown = false;
        }


        #endregion


        #region 擦除处理
        /// <summary>
        /// Handles an erase press: centers the image on the point and erases a square there. With
        /// eraserSize 60, point (500, 300) and Stackpanel 100 wide, the square spans x 370 to 430
        /// and y 270 to 330 in canvas coordinates.
        /// </summary>
        private void GestureEraser(Size size, Point point)
        {
            this.m_startPoint = point;

            var canvas = this.inkCanvas;

            double eraserSize = Math.Min(size.Width, size.Height);

            // The image keeps the size it was created with until ChangeEraserSize resizes it; this
            // method does not change Width or Height.
            if (this.m_eraserShape == null)
            {
                ImageBrush ib = new ImageBrush(inkCanvas.FindResource("eraser") as BitmapImage);

                this.m_eraserShape = new Rectangle
                {
                    Width = eraserSize,
                    Height = eraserSize,
                    Fill = ib
                };
            }
            InkCanvas.SetLeft(m_eraserShape, point.X - eraserSize / 2 - Stackpanel.ActualWidth);
            InkCanvas.SetTop(m_eraserShape, point.Y - eraserSize / 2);

            // Removing then adding leaves the image last in Children, so it is drawn above any
            // other canvas children.
            if (canvas.Children.Contains(this.m_eraserShape))
                canvas.Children.Remove(this.m_eraserShape);
            canvas.Children.Add(this.m_eraserShape);

            // Strokes.Erase cuts out only the parts of strokes inside the rectangle, splitting
            // strokes that cross it.
            canvas.Strokes.Erase(new Rect(point.X - Stackpanel.ActualWidth - eraserSize / 2, point.Y - eraserSize / 2, eraserSize, eraserSize));
        }

        /// <summary>
        /// Handles each drag step: moves the image to the point, resizes it to the smaller side of
        /// size, and erases the square centered there.
        /// </summary>
        private void ChangeEraserSize(Size size, Point point)
        {

            var canvas = this.inkCanvas;

            double eraserSize = Math.Min(size.Width, size.Height);

            if (this.m_eraserShape == null)
            {
                ImageBrush ib = new ImageBrush(inkCanvas.FindResource("eraser") as BitmapImage);

                this.m_eraserShape = new Rectangle
                {
                    Width = eraserSize,
                    Height = eraserSize,
                    Fill = ib
                };
            }
            // Position is computed from the image's current Width and Height, before they are set
            // to the new size below.
            InkCanvas.SetLeft(m_eraserShape, point.X - m_eraserShape.Width / 2 - Stackpanel.ActualWidth);
            InkCanvas.SetTop(m_eraserShape, point.Y - m_eraserShape.Height / 2);

            // Added only when missing, for example after a release removed it; unlike
            // GestureEraser it is not moved to the end of Children.
            if (!canvas.Children.Contains(this.m_eraserShape))
                canvas.Children.Add(this.m_eraserShape);

            m_eraserShape.Width = m_eraserShape.Height = eraserSize;


            // This erases the square at the current point and then advances m_startPoint. The
            // press point itself is erased by GestureEraser.
            double x = (point.X - Stackpanel.ActualWidth) - eraserSize / 2;
            double y = point.Y - eraserSize / 2;
            canvas.Strokes.Erase(new Rect(x, y, eraserSize, eraserSize));

            m_startPoint = point;
        }


        /// <summary>
        /// Ends a gesture erase: state goes back to Pen and the image is removed, while
        /// inkCanvas.EditingMode is left as it was.
        /// </summary>
        private void StopGuestureEraser()
        {
            state = EnumBoardType.Pen;
            inkCanvas.Children.Remove(m_eraserShape);
        }
        #endregion




        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            // After closing, reports the close of the whiteBoard entry to the shared
            // MenuToolCommand instance.
            MenuToolCommand.GetInstance().CloseWindow(false, MenuToolEnum.ResourcesUserControl.whiteBoard);

        }

        private void BtnPen_Click(object sender, RoutedEventArgs e)
        {
            state = EnumBoardType.Pen;
            // Ink mode lets InkCanvas draw strokes itself using drawingAttributes.
            inkCanvas.EditingMode = InkCanvasEditingMode.Ink;
        }


        private void BtnErase_Click(object sender, RoutedEventArgs e)
        {
            state = EnumBoardType.PointEraser;
            // None stops InkCanvas from inking or selecting, so only the window's erase handlers
            // change strokes.
            inkCanvas.EditingMode = InkCanvasEditingMode.None;
        }

        private void PackUp_Click(object sender, RoutedEventArgs e)
        {
            // Leaves the maximized state so the Top animation below can move the window.
            this.WindowState = WindowState.Normal;

            DoubleAnimation animLine = new DoubleAnimation(0.5, 0, new Duration(TimeSpan.FromSeconds(.1)));
            animLine.FillBehavior = FillBehavior.HoldEnd;
            Storyboard storyLine = new Storyboard();
            Storyboard.SetTarget(animLine, this);
            Storyboard.SetTargetProperty(animLine, new PropertyPath("Opacity"));
            storyLine.Children.Add(animLine);
            storyLine.Begin();

            // Slides the window up by 86% of screen height: on a 1080-high screen TopName.Height
            // is 967.68, so Top goes from 0 to -928.8 and about 151 units stay visible. HoldEnd
            // keeps it there.
            DoubleAnimation anim = new DoubleAnimation(0, 0 - (TopName.Height * 86 / 89.6), new Duration(TimeSpan.FromSeconds(.3)));
            anim.FillBehavior = FillBehavior.HoldEnd;
            // The 100 ms delay starts the slide when the 0.1 s fade has finished.
            anim.BeginTime = new TimeSpan(0, 0, 0, 0, 100);
            this.BeginAnimation(Window.TopProperty, anim);

            PutDown.Visibility = Visibility.Visible;
            PackUp.Visibility = Visibility.Hidden;

        }

        private void PutDown_Click(object sender, RoutedEventArgs e)
        {
            PutDown.Visibility = Visibility.Hidden;
            PackUp.Visibility = Visibility.Visible;
            // Reverses PackUp, animating Top from the same -928.8 (on 1080 high) back to 0 over
            // 0.3 s; WindowState stays Normal.
            DoubleAnimation anim = new DoubleAnimation(0-(TopName.Height * 86 / 89.6), 0, new Duration(TimeSpan.FromSeconds(.3)));
            anim.FillBehavior = FillBehavior.HoldEnd;
            this.BeginAnimation(Window.TopProperty, anim);



            DoubleAnimation animLine = new DoubleAnimation(0, 0.5, new Duration(TimeSpan.FromSeconds(.1)));
            animLine.FillBehavior = FillBehavior.HoldEnd;
            // Delayed 300 ms so the opacity returns to 0.5 only after the slide down is done.
            animLine.BeginTime = new TimeSpan(0, 0, 0, 0, 300);
            Storyboard storyLine = new Storyboard();
            Storyboard.SetTarget(animLine, this);
            Storyboard.SetTargetProperty(animLine, new PropertyPath("Opacity"));
            storyLine.Children.Add(animLine);
            storyLine.Begin();

        }

    }
}
