/*
 * Draws an on-screen ruler with centimetre and inch scales and turns mouse and touch input on it
 * into moving, rotating, lengthening, sliding a small marker, or drawing a straight line along one
 * edge. Touch and mouse handlers pass a position in this control's coordinates to MouseEventDown,
 * MouseEventMove and MouseEventUp. Down picks an action into _pathtype by hit-testing in the
 * ruler's own coordinates. Move applies that action using the change since _OldPoint. Up snaps the
 * rotation, commits an edge line to the current page's cacheLayer, or removes the ruler. Placement
 * lives in _Matrix and _OrigAngle, size in _rtRuler, and CreatRuler rebuilds every child of the
 * inner canvas whenever the size changes.
 */
#pragma warning disable 1591

namespace SymeRo.TeachingModel
{

    using System;
    using System.Collections;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// 尺子
    /// </summary>
    internal class Ruler : Canvas
    {
        /// <summary>
        /// 英寸和厘米
        /// </summary>
        private bool _bInchDown;

        /// <summary>
        /// 尺子的矩形
        /// </summary>
        private Rect _rtRuler;

        /// <summary>
        /// 画边框的关闭 旋转  移动 改变长度的按钮
        /// </summary>
        private Rect rectRight, rectURotator, rectDRotator, rectUWriter, rectdWriter, rectMeasure;

        /// <summary>
        /// 鼠标或手指按下时按下路径的判断
        /// </summary>
        private PathType _pathtype;

        /// <summary>
        /// 画布
        /// </summary>
        private Canvas _RulerCanvas, _RotatorCanvas, _LengthCanvas, _LineCanvas;

        /// <summary>
        /// Gradient brushes built in InitRuler from the same two colours, one running bottom to top
        /// and the other top to bottom.
        /// </summary>
        private LinearGradientBrush linedownbrush, lineUpbrush;

        /// <summary>
        /// Fill for the middle band that CreatRuler draws between the two edge bands.
        /// </summary>
        private SolidColorBrush middbrush;

        /// <summary>
        /// A single TextBlock reused for the length readout; AddLineCanvas removes it and adds it
        /// again, and CreatRuler sets its style and position on every rebuild.
        /// </summary>
        private TextBlock textLength = new TextBlock();

        /// <summary>
        /// Total rotation of the ruler in degrees, the running sum of every increment applied to
        /// _Matrix; it is not wrapped, so it can pass 360 or go negative, and it is used to project
        /// drags onto the ruler's axis and to snap on release.
        /// </summary>
        private double _OrigAngle = 0;

        private Path _pathMeasure = new Path();

        /// <summary>
        /// 箭头的填充区域宽度
        /// </summary>
        private double dwidth;

        /// <summary>
        /// Maps the inner ruler canvas into this control's coordinates; moves and rotations are
        /// appended to it, and _Matrix.Transform(new Point(0, 0)) gives the on-screen position of
        /// the ruler's top-left corner, which serves as the rotation pivot.
        /// </summary>
        private Matrix _Matrix;

        /// <summary>
        /// Matrix is a value type, so this transform holds a copy; every change to _Matrix must be
        /// assigned here again before it shows on screen.
        /// </summary>
        private MatrixTransform _MatrixTransform;

        /// <summary>
        /// 关闭标志路径
        /// </summary>
        private System.Windows.Shapes.Path _pathCloseRuler;

        /// <summary>
        /// Rotate icon hit area; CreatRuler creates it again on every rebuild because its position
        /// follows the ruler's right end.
        /// </summary>
        private System.Windows.Shapes.Path _pathRotatoRuler;

        /// <summary>
        /// Resize icon hit area, created again by CreatRuler on every rebuild like the rotate icon.
        /// </summary>
        private System.Windows.Shapes.Path _pathChangeRuler;

        /// <summary>
        /// True from TouchDown until TouchUp; the mouse handlers skip their work while it is set,
        /// so the same gesture is not handled by both the touch and the mouse paths.
        /// </summary>
        private bool _isTouchDown = false;

        /// <summary>
        /// Press point in the inner canvas's local coordinates; its X is where a preview or
        /// committed edge line starts.
        /// </summary>
        private Point ptdown = new Point();

        /// <summary>
        /// Start of an edge line in this control's coordinates, as passed to addline.
        /// </summary>
        private Point _lineFist = new Point();

        /// <summary>
        /// End of an edge line in this control's coordinates, as passed to addline.
        /// </summary>
        private Point _lineEnd = new Point();

        /// <summary>
        /// Last pointer position in this control's coordinates; every move step works from the
        /// change since this point and then stores the new position, so each bit of motion is
        /// applied once.
        /// </summary>
        private Point _OldPoint = new Point();

        
        /// <summary>
        /// The four canvases are created before InitRuler because CreatRuler, called from it, adds
        /// them as children; the transform is set up afterwards and is first used only when input
        /// arrives.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Ruler()
        {
            _RulerCanvas = new Canvas() as Canvas;
            _RotatorCanvas = new Canvas() as Canvas;
            _LengthCanvas = new Canvas() as Canvas;
            _LineCanvas = new Canvas() as Canvas;
            InitRuler();

            _Matrix = new Matrix();
            // The ruler starts with its top-left corner at (550, 350) in this control's
            // coordinates.
            _Matrix.Translate(550, 350);

            _MatrixTransform = new MatrixTransform();
            _MatrixTransform.Matrix = _Matrix;
            // Only the inner canvas is transformed, so the hit tests in MouseEventDown convert the
            // pointer into its coordinates first.
            _RulerCanvas.RenderTransform = _MatrixTransform;
        }

        #region  方法
        /// <summary>
        /// 初始画尺子
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitRuler()
        {
            // True puts the centimetre scale on the top edge and the inch scale on the bottom;
            // DrawMark swaps both scales to the other edge when false.
            _bInchDown = true;

            // The ruler is 520 by 96, and most other sizes derive from its height; the marker
            // square is at X = 96·3/40 = 7.2 and Y = 96·13/30 = 41.6, with a side of 9.6.
            _rtRuler = new Rect(0, 0, 520, 96);
            //测量路径
            rectMeasure = new Rect(_rtRuler.Left + _rtRuler.Height * 3 / 40, _rtRuler.Top + _rtRuler.Height * 13 / 30, _rtRuler.Height / 10, _rtRuler.Height / 10);

            // With a height of 96 this is 24: the length of the arrows drawn by CreatArrowGeo and
            // the width of the right-end zone that caps the marker.
            dwidth = _rtRuler.Height / 4;

            //createpatah
            Color cbegin;
            cbegin = new Color();
            cbegin = Color.FromArgb( (byte)0x64, (byte)0x6E, (byte)0x6E, (byte)0xFF);
            Color cend = Color.FromArgb( (byte)0x64, (byte)0xDC, (byte)0xDC, (byte)0xFF);
            lineUpbrush = new LinearGradientBrush(cbegin, cend, new Point(0.5, 1), new Point(0.5, 0));
            linedownbrush = new LinearGradientBrush(cbegin, cend, new Point(0.5, 0), new Point(0.5, 1));
            middbrush = new SolidColorBrush(Color.FromArgb( (byte)0x96, (byte)0xEE, (byte)0xEE, (byte)0xEE));

            // Square hit area for the close icon near the left end; with height 96 its corners are
            // (24,32), (24,64), (56,64) and (56,32), a 32-pixel square.
            ArrayList alist = new ArrayList();
            alist.Add(new Point(_rtRuler.Left + _rtRuler.Height / 4, _rtRuler.Top + _rtRuler.Height / 3));
            alist.Add(new Point(_rtRuler.Left + _rtRuler.Height / 4, _rtRuler.Top + _rtRuler.Height / 3 + _rtRuler.Height / 3));
            alist.Add(new Point(_rtRuler.Left + _rtRuler.Height / 4 + _rtRuler.Height / 3, _rtRuler.Top + _rtRuler.Height / 3 + _rtRuler.Height / 3));
            alist.Add(new Point(_rtRuler.Left + _rtRuler.Height / 4 + _rtRuler.Height / 3, _rtRuler.Top + _rtRuler.Height / 3));

            _pathCloseRuler = new System.Windows.Shapes.Path();
            _pathCloseRuler.Data = CreatPathGeoTrianle(alist);
            // FindResource throws if the key is not found in the resources this control can reach.
            _pathCloseRuler.Fill = new ImageBrush((ImageSource)this.FindResource("CloseRuler"));
            // This must come after _pathCloseRuler exists, because CreatRuler adds it as a child;
            // CreatRuler also creates the rotate and resize paths that MouseEventDown hit-tests.
            CreatRuler(_bInchDown);
            this.Children.Add(_RulerCanvas);

            // The handlers are on the inner canvas, which has no background, so events arrive only
            // when the pointer is over one of its drawn children.
            _RulerCanvas.MouseLeftButtonDown += new MouseButtonEventHandler(RulerCanvas_MouseLeftButtonDown);
            _RulerCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(RulerCanvas_MouseLeftButtonUp);
            _RulerCanvas.MouseMove += new MouseEventHandler(RulerCanvas_MouseMove);
            _RulerCanvas.MouseRightButtonUp += new MouseButtonEventHandler(_RulerCanvas_MouseRightButtonUp);

            //触摸
            _RulerCanvas.TouchDown += new EventHandler<TouchEventArgs>(_RulerCanvas_TouchDown);
            _RulerCanvas.TouchMove += new EventHandler<TouchEventArgs>(_RulerCanvas_TouchMove);
            _RulerCanvas.TouchUp += new EventHandler<TouchEventArgs>(_RulerCanvas_TouchUp);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _RulerCanvas_TouchUp(object sender, TouchEventArgs e)
        {
            // Taking the position relative to this control puts touch input in the same coordinate
            // space as the mouse handlers.
            TouchPoint touchPoint = e.GetTouchPoint(this);
            Point point = new Point(touchPoint.Position.X, touchPoint.Position.Y);

            MouseEventUp(point, 1);

            // Ends the drag and clears the touch flag after MouseEventUp has run, so mouse input
            // is accepted again for the next gesture.
            _RulerCanvas.ReleaseStylusCapture();
            e.Handled = true;
            _isTouchDown = false;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _RulerCanvas_TouchMove(object sender, TouchEventArgs e)
        {
            TouchPoint touchPoint = e.GetTouchPoint(this);
            Point point = new Point(touchPoint.Position.X, touchPoint.Position.Y);
            // The pressed flag is _isTouchDown, so a touch move acts only between TouchDown and
            // TouchUp.
            MouseEventMove(point, _isTouchDown, 1);
            e.Handled = true;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _RulerCanvas_TouchDown(object sender, TouchEventArgs e)
        {
            // The flag is set before anything else so the mouse handlers ignore input during this
            // touch gesture.
            _isTouchDown = true;
            TouchPoint touchPoint = e.GetTouchPoint(this);
            Point point = new Point(touchPoint.Position.X, touchPoint.Position.Y);

            MouseEventDown(point, 1);
            // Capturing the touch device keeps move and up events coming to the ruler when the
            // finger slides off its drawn parts.
            _RulerCanvas.CaptureTouch(e.TouchDevice);
            e.Handled = true;
        }


        /// <summary>
        /// Every right-button release replaces this control's ContextMenu with a new menu holding
        /// one item, whose Tag picks the action in MenuItem_Click.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _RulerCanvas_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            //右键菜单
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.StaysOpen = true;


            // 你的右键菜单
            MenuItem item = new MenuItem();
            item.Tag = "CloseRuler";
            // The item's text is looked up as a resource, so its wording comes from the
            // application's resources.
            item.Header = item.FindResource("CloseThisRuler");
            item.Click += new RoutedEventHandler(MenuItem_Click);
            contextMenu.Items.Add(item);


            this.ContextMenu = contextMenu;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The switch on the item's Tag leaves room for more menu actions; any unknown tag does
            // nothing.
            if (e.Source is MenuItem)
            {
                MenuItem item = (MenuItem)e.Source;
                String tag = item.Tag.ToString();

                String upTag = tag;

                switch (upTag)
                {
                    case "CloseRuler":
                        {
                            // Removes the first Ruler child found in the current page's
                            // cacheLayer; the break is needed because removing an item while
                            // foreach is still enumerating the same collection would make the next
                            // step throw.
                            foreach (Object obj in FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children)
                            {
                                if (obj is Ruler)
                                {
                                    FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Remove((Ruler)obj);
                                    break;
                                }

                            }

                        }
                        break;

                    default:
                        break;
                }
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RulerCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // While a touch gesture is running the mouse press is ignored but still marked
            // handled.
            if (!_isTouchDown)
            {
                Point tPoint = e.GetPosition(this);

                MouseEventDown(tPoint, 1);
                // Capturing the mouse keeps move and up events coming to the ruler when a drag
                // leaves its drawn parts.
                _RulerCanvas.CaptureMouse();
            }
            e.Handled = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RulerCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_isTouchDown)
            {
                Point tPoint = e.GetPosition(this);
                bool bPress = false;
                // The move is treated as a drag only while the left button is held, so plain
                // hovering changes nothing.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    bPress = true;
                }
                this.MouseEventMove(tPoint, bPress, 1);
            }
            e.Handled = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RulerCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!_isTouchDown)
            {
                Point tPoint = e.GetPosition(this);
                this.MouseEventUp(tPoint, 1);
                // Releases the capture taken on the press after the release has been processed.
                _RulerCanvas.ReleaseMouseCapture();
            }
            e.Handled = true;
        }

        /// <summary>
        /// 判断手指落下点对于标尺是属于那个类别
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MouseEventDown(Point tPoint, int iFlag)
        {
            // _OldPoint stays in this control's coordinates for computing deltas, while pt is
            // converted to the inner canvas so the hit tests work on the untransformed geometry at
            // any position or angle.
            _OldPoint = tPoint;

            Point pt = this.TranslatePoint(tPoint, _RulerCanvas);
            ptdown = pt;
            //判断属于哪类的落下点
            if (_pathChangeRuler.Data.FillContains(pt))
            {
                _pathtype = PathType.pathchange;
            }
            else if (_pathCloseRuler.Data.FillContains(pt))
            {
                _pathtype = PathType.closeRuler;
            }
            else if (_pathRotatoRuler.Data.FillContains(pt))
            {
                _pathtype = PathType.pathrotato;
            }
            else if (rectMeasure.Contains(pt))
            {
                _pathtype = PathType.pathMeasure;
            }
            else if (rectUWriter.Contains(pt))
            {
                _pathtype = PathType.pathUWrite;
            }
            else if (rectdWriter.Contains(pt))
            {
                _pathtype = PathType.pathDWrite;
            }
            else
            {
                _pathtype = PathType.pathmove;
            }
        }

        /// <summary>
        /// 判断手指移动点对于标尺是属于那个类别
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MouseEventMove(Point tPoint, bool bPress, int iFlag)
        {
            // Without a press, or after MouseEventUp has reset the mode to Null, moves do nothing.
            if (bPress)
            {
                switch (_pathtype)
                {
                    case PathType.pathmove:
                        {
                            //移动尺子
                            double half_Width = tPoint.X - _OldPoint.X;
                            double half_Height = tPoint.Y - _OldPoint.Y;
                            _Matrix.Translate(0 + half_Width, 0 + half_Height);
                            // The matrix must be copied into the transform again, since the
                            // transform holds its own copy.
                            _MatrixTransform.Matrix = _Matrix;
                            _RulerCanvas.RenderTransform = _MatrixTransform;
                            _OldPoint = tPoint;
                            break;
                        }
                    case PathType.pathMeasure:
                        {
                            //计算最终的线段量
                            double dX = tPoint.X - _OldPoint.X;
                            double dY = tPoint.Y - _OldPoint.Y;
                            _OldPoint = tPoint;

                            double distance = System.Math.Sqrt(dX * dX + dY * dY); //两点间的直线距离
                            double anglex = System.Math.Atan2(dY, dX);//直线所成的余弦角
                            double angle = System.Math.Abs(anglex - (_OrigAngle * System.Math.PI) / 180);//直线角与尺子角的夹角
                            rectMeasure.X += distance * System.Math.Cos(angle); //最终变量

                            //足迹的边界
                            if (rectMeasure.X < 1 * 7.2)
                            {
                                rectMeasure.X = 1 * 7.2;
                            }
                            else if (rectMeasure.X > _rtRuler.Right - dwidth - rectMeasure.Width / 2)
                            {
                                rectMeasure.X = _rtRuler.Right - dwidth - rectMeasure.Width / 2;
                            }


                            // Rebuilds the ruler's children after the marker has moved.
                            CreatRuler(_bInchDown);
                            break;
                        }
                    case PathType.pathrotato:
                        {
                            //尺子旋转角度度
                            double dRotatoAngle = this.GetRotateAngle(_OldPoint, tPoint, new Point(0, 0));
                            _OldPoint = tPoint;

                            Point cAnglePoint = _Matrix.Transform(new Point(0, 0));
                            // Rotating about that same corner keeps it fixed on screen while the
                            // rest of the ruler turns.
                            _Matrix.RotateAt(dRotatoAngle, cAnglePoint.X, cAnglePoint.Y);
                            _MatrixTransform.Matrix = _Matrix;
                            _RulerCanvas.RenderTransform = _MatrixTransform;
                            // The increment is added to the running angle so later projections and
                            // the snap on release see the new angle.
                            _OrigAngle += dRotatoAngle;
                            break;
                        }
                    case PathType.pathchange:
                        {
                            //尺子长度的改变
                            double dChangeWidth = tPoint.X - _OldPoint.X;

                            if (System.Math.Abs(_OrigAngle % 180) == 90)
                                dChangeWidth = (tPoint.Y - _OldPoint.Y);
                            else
                                dChangeWidth /= System.Math.Cos((_OrigAngle * System.Math.PI) / 180);

                            _OldPoint = tPoint;

                            double dWidth = _rtRuler.Width;
                            dWidth += dChangeWidth;
                            // The ruler can never be shorter than 100 pixels.
                            if (dWidth < 1 * 100)
                                dWidth = 1 * 100;

                            _rtRuler.Width = dWidth;
                            // After shortening, the marker is pulled back inside the right-end
                            // limit used when it is dragged.
                            if (rectMeasure.X > _rtRuler.Right - dwidth - rectMeasure.Width / 2)
                            {
                                rectMeasure.X = _rtRuler.Right - dwidth - rectMeasure.Width / 2;
                            }

                            // Rebuilding moves the right-end icons and the scale marks to the new
                            // length.
                            CreatRuler(_bInchDown);
                            break;
                        }
                    case PathType.pathUWrite:
                        {
                            // Previews a line along the top edge from the press X to the pointer's
                            // X; only X is used, so the line stays on the edge wherever the
                            // pointer goes.
                            Point pt = this.TranslatePoint(tPoint, _RulerCanvas);
                            AddLineCanvas(pt, true);
                            break;
                        }

                    case PathType.pathDWrite:
                        {
                            // Same preview as above, but along the bottom edge.
                            Point pt = this.TranslatePoint(tPoint, _RulerCanvas);
                            AddLineCanvas(pt, false);
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddLineCanvas(Point pt, bool IsUp)
        {
            // Clearing first keeps a single preview line on screen during the drag.
            _LineCanvas.Children.Clear();
            double length;
            double distance;

            if (IsUp)
            {
                Path path = new Path();
                // Both ends use the top edge's Y, so the preview is a straight horizontal line in
                // the ruler's own coordinates.
                Point tNewPoint = new Point(ptdown.X, _rtRuler.Top);
                LineGeometry line = new LineGeometry(tNewPoint, new Point(pt.X, _rtRuler.Top));
                path.Data = line;
                System.Windows.Media.Color mycolor = System.Windows.Media.Color.FromArgb((byte)255, (byte)0, (byte)0, (byte)0);
                // The preview uses the page's current pen colour, the same one addline uses for
                // the committed line.
                path.Stroke = FullScreenManager.GetInstance().pageDrawing.penColor;
                path.StrokeThickness = 3;
                _LineCanvas.Children.Add(path);
               
                // Kept in this control's coordinates; MouseEventUp sets both ends again before
                // committing the line.
                _lineFist = _RulerCanvas.TranslatePoint(tNewPoint, this);
               
            }

            else
            {
                Path path = new Path();
                Point tNewPoint = new Point(ptdown.X, _rtRuler.Bottom);
                LineGeometry line = new LineGeometry(tNewPoint, new Point(pt.X, _rtRuler.Bottom));
                path.Data = line;
              
                System.Windows.Media.Color mycolor = System.Windows.Media.Colors.Black;
                path.Stroke = FullScreenManager.GetInstance().pageDrawing.penColor; ;
                path.StrokeThickness = 3;
                _LineCanvas.Children.Add(path);

                _lineFist = _RulerCanvas.TranslatePoint(tNewPoint, this);
                
            }
            // The distance is measured between the press point and the current pointer point, both
            // in the inner canvas's coordinates.
            distance = Classes_2_point_distance.Distance(ptdown, pt);//计算两点间的距离
            // Removing before adding keeps the TextBlock a child at most once; adding an element
            // that already has a parent would throw.
            _RulerCanvas.Children.Remove(textLength);
            // 50 pixels make one centimetre, matching DrawMark's centimetre spacing; a distance of
            // 137.8 is truncated to 137 and shown as 2.74cm.
            length = System.Math.Truncate(distance) / 50;//截取成整数
            textLength.Text = length.ToString() + "cm";
            _RulerCanvas.Children.Add(textLength);
         

        }

        /// <summary>
        /// 鼠标或手指按下路径是抬起时进行尺子的合法性判定
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MouseEventUp(Point tPoint, int iFlag)
        {
            // Releasing clears every overlay, so the preview line and any highlights disappear
            // before the action is finished.
            _RotatorCanvas.Children.Clear();
            _LengthCanvas.Children.Clear();
            _LineCanvas.Children.Clear();
            switch (_pathtype)
            {
                case PathType.pathrotato:
                    {
                        //根据角度转动尺子的角度
                        _RotatorCanvas.Children.Clear();
                        double rotata = 0;
                        // Snaps to the nearest multiple of 90° when within 5° of it. At 93°, the
                        // remainder 3 gives −3, ending at 90. At 87°, 87 − 90 = −3 > −5 gives +3,
                        // ending at 90. At −87°, C#'s remainder keeps the sign, so −87 + 90 = 3
                        // gives −3, ending at −90.
                        if (System.Math.Abs(_OrigAngle % 90) < 5)
                        {
                            rotata -= _OrigAngle % 90;
                        }
                        else if (((System.Math.Abs(_OrigAngle % 90) - 90) > -5))
                        {
                            rotata -= (_OrigAngle % 90) - 90 * System.Math.Sign(_OrigAngle % 90);
                        }
                        else
                        {
                            // Angles outside the snap range, such as 45°, stay as they are; the
                            // mode is reset here because the return skips the reset at the end.
                            _pathtype = PathType.Null;
                            return;
                        }
                        _OrigAngle += rotata;
                        // Snaps about the same on-screen corner used while dragging, so that
                        // corner does not move.
                        Point cAnglePoint = _Matrix.Transform(new Point(0, 0));
                        _Matrix.RotateAt(rotata, cAnglePoint.X, cAnglePoint.Y);
                        _MatrixTransform.Matrix = _Matrix;
                        _RulerCanvas.RenderTransform = _MatrixTransform;
                        break;
                    }
                case PathType.pathUWrite:
                    {
                        // Both ends are put on the top edge in the inner canvas and mapped back to
                        // this control's coordinates, so the committed line matches the preview
                        // and follows the ruler's angle.
                        Point pt = this.TranslatePoint(tPoint, _RulerCanvas);
                        _lineEnd = _RulerCanvas.TranslatePoint(new Point(pt.X, _rtRuler.Top), this);
                        _lineFist = _RulerCanvas.TranslatePoint(new Point(ptdown.X, _rtRuler.Top), this);
                        addline(_lineFist,_lineEnd);

                        break;
                    }

                case PathType.pathDWrite:
                    {
                        // Same as the top edge case, but on the bottom edge.
                        Point pt = this.TranslatePoint(tPoint, _RulerCanvas);
                        _lineEnd =_RulerCanvas.TranslatePoint(new Point(pt.X, _rtRuler.Bottom), this);
                        _lineFist = _RulerCanvas.TranslatePoint(new Point(ptdown.X, _rtRuler.Bottom), this);
                        addline(_lineFist, _lineEnd);

                        break;
                    }

                case PathType.closeRuler:
                    {
                        // Releasing after a press on the close icon removes the first Ruler found
                        // in the page's cacheLayer; the break avoids changing the collection
                        // during further enumeration.
                        foreach (Object obj in FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children)
                        {
                            if (obj is Ruler)
                            {
                                FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Remove((Ruler)obj);
                                break;
                            }
                        }
                        break;
                    }
              
                case PathType.pathZearo:
                    break;
                default:
                    break;
            }
            // Resetting the mode means later moves without a new press do nothing.
            _pathtype = PathType.Null;
        }


        /// <summary>
        /// Commits an edge line to the current page as a line node drawn in the page's pen colour
        /// at width 3; start and end are in this control's coordinates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void addline(Point start, Point end)
        {
           //画线
                SymeRo.DrawViewShape.ShapeParameter sp = new SymeRo.DrawViewShape.ShapeParameter()
                {
                    startPoint = start,
                    strokeWidth = 3.0,
                    strokeColor = FullScreenManager.GetInstance().pageDrawing.penColor,
                    fillColor = FullScreenManager.GetInstance().pageDrawing.penColor
                };         
                var node = new SymeRo.DrawViewShape.LineNode(sp);
                //加到 画笔层 上画出来
                FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Add(node);
                // The node is added to the page's cacheLayer before its shape is drawn to the end
                // point.
                node.DrawShape(end);
                //消除抖动的情况
                InkCanvas.SetLeft(node, start.X > end.X ? end.X : start.X);
                // The node is placed at the top-left of the box around both ends: from (300,200)
                // to (120,260) it goes to Left 120, Top 200.
                InkCanvas.SetTop(node, start.Y > end.Y ? end.Y : start.Y);

        }
        /// <summary>
        /// 尺长显示
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddLengthCanvas(Point pt)
        {
            // Highlights the length strip at the right end and draws two arrows at height pt.Y:
            // one from Right − dwidth pointing left and one from Right pointing right, so they
            // point away from each other.
            _LengthCanvas.Children.Clear();
            Path dw = new Path();
            RectangleGeometry rct = new RectangleGeometry(rectRight);
            dw.Data = rct;
            dw.Stroke = Brushes.Green;
            dw.Fill = new SolidColorBrush(Color.FromArgb( (byte)0x64, (byte)0x14, (byte)0x64, (byte)0x14));
            _LengthCanvas.Children.Add(dw);

            Path dw1 = new Path();
            dw1.Data = new CombinedGeometry(GeometryCombineMode.Union, CreatArrowGeo(new Point(_rtRuler.Right - dwidth, pt.Y), 0), CreatArrowGeo(new Point(_rtRuler.Right, pt.Y), Math.PI));//加入长度位置pt相关

            dw1.Fill = new SolidColorBrush(Color.FromArgb( (byte)0x64, (byte)0x14, (byte)0x64, (byte)0x14));
            _LengthCanvas.Children.Add(dw1);
        }

        /// <summary>
        /// 生成标尺的删除，旋转，平移，更改箭头路径
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private PathGeometry CreatArrowGeo(Point pt, double anglePi)
        {
            // Builds a seven-point arrow polygon starting at pt with a length of dwidth. With
            // dwidth 24 the shaft is 12 wide and 12 long, and the head is 28 wide. An angle within
            // 0.0001 of 0 points the tip to pt.X − dwidth, and exactly π points it to pt.X +
            // dwidth. Any other angle puts the tip at (pt.X + dwidth·cos a, pt.Y − dwidth·sin a).
            // Subtracting sin means larger angles turn toward the top of the screen.
            Point[] points = new Point[0];
            if (anglePi < Math.PI)
            {
                if (anglePi < .0001 && anglePi > -.0001)
                {
                    points = new Point[]{
						new Point (pt.X, pt.Y-dwidth/4),
						new Point (pt.X-dwidth/2,pt.Y-dwidth/4),
						new Point (pt.X-dwidth/2,pt.Y-7*dwidth/12),
						new Point(pt.X-dwidth,pt.Y),
						new Point(pt.X-dwidth/2,pt.Y+7*dwidth/12),
						new Point(pt.X-dwidth/2,pt.Y+dwidth/4),
						new Point(pt.X,pt.Y+dwidth/4)};
                }
                else
                {
                    points = new Point[]{
						new Point(pt.X+dwidth/4,pt.Y),
						new Point(pt.X+dwidth/4+(dwidth/2-dwidth/4*Math.Cos(anglePi))*Math.Cos(anglePi),pt.Y-(dwidth/2-dwidth/4*Math.Cos(anglePi))*Math.Sin(anglePi)),
						new Point (pt.X+dwidth/4+(dwidth/2-dwidth/4*Math.Cos(anglePi))*Math.Cos(anglePi)+dwidth/3*Math.Sin(anglePi),pt.Y-(dwidth/2-dwidth/4*Math.Cos(anglePi))*Math.Sin(anglePi)+dwidth/3*Math.Cos(anglePi)),
						new Point (pt.X+dwidth*Math.Cos(anglePi),pt.Y-dwidth*Math.Sin(anglePi)),
						new Point (pt.X-dwidth/4+(dwidth/2+dwidth/4*Math.Cos(anglePi))*Math.Cos(anglePi)-dwidth/3*Math.Sin(anglePi),pt.Y-(dwidth/2+dwidth/4*Math.Cos(anglePi))*Math.Sin(anglePi)-dwidth/3*Math.Cos(anglePi)),
						new Point (pt.X-dwidth/4+(dwidth/2+dwidth/4*Math.Cos(anglePi))*Math.Cos(anglePi),pt.Y-(dwidth/2+dwidth/4*Math.Cos(anglePi))*Math.Sin(anglePi)),
						new Point (pt.X-dwidth/4,pt.Y)};
                }
            }
            else
            {
                // Only an exact π takes the axis-aligned shape; angles above π, such as 17π/12
                // from AddRotatorCanvas, use the general formula.
                if (anglePi.CompareTo(Math.PI) == 0)
                {
                    points = new Point[]{
						new Point (pt.X, pt.Y-dwidth/4),
						new Point (pt.X+dwidth/2,pt.Y-dwidth/4),
						new Point (pt.X+dwidth/2,pt.Y-7*dwidth/12),
						new Point(pt.X+dwidth,pt.Y),
						new Point(pt.X+dwidth/2,pt.Y+7*dwidth/12),
						new Point(pt.X+dwidth/2,pt.Y+dwidth/4),
						new Point(pt.X,pt.Y+dwidth/4)};
                }
                else
                {
                    points = new Point[]{
						new Point (pt.X+dwidth/4,pt.Y),
						new Point (pt.X+dwidth/4+(dwidth/2-dwidth/4*Math.Cos(anglePi))*Math.Cos(anglePi),pt.Y-(dwidth/2-dwidth/4*Math.Cos(anglePi))*Math.Sin(anglePi)),
						new Point (pt.X+dwidth/4+(dwidth/2-dwidth/4*Math.Cos(anglePi))*Math.Cos(anglePi)-dwidth/3*Math.Sin(anglePi),pt.Y-(dwidth/2-dwidth/4*Math.Cos(anglePi))*Math.Sin(anglePi)-dwidth/3*Math.Cos(anglePi)),
						new Point (pt.X+dwidth*Math.Cos(anglePi),pt.Y-dwidth*Math.Sin(anglePi)),
						new Point (pt.X-dwidth/4+(dwidth/2+dwidth/4*Math.Cos(anglePi))*Math.Cos(anglePi)+dwidth/3*Math.Sin(anglePi),pt.Y-(dwidth/2+dwidth/4*Math.Cos(anglePi))*Math.Sin(anglePi)+dwidth/3*Math.Cos(anglePi)),
						new Point (pt.X-dwidth/4+(dwidth/2+dwidth/4*Math.Cos(anglePi))*Math.Cos(anglePi),pt.Y-(dwidth/2+dwidth/4*Math.Cos(anglePi))*Math.Sin(anglePi)),
						new Point (pt.X-dwidth/4,pt.Y)};
                }
            }
            // Copied into an ArrayList because CreatPathGeoTrianle takes one.
            ArrayList pList = new ArrayList();
            for (int i = 0; i < points.Length; i++) pList.Add(points[i]);
            return CreatPathGeoTrianle(pList);
        }

        /// <summary>
        /// 加入更改Rotator的时候的shape
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddRotatorCanvas(Point pt, bool IsinUpRct)
        {
            // Highlights both rotate strips and draws a pair of arrows at pt.X near the top or
            // bottom edge. With dwidth 24, 7π/12 puts the tip about (−6.2, −23.2) from its start,
            // pointing up; 17π/12 puts it about (−6.2, +23.2), pointing down.
            Path dw = new Path();

            RectangleGeometry rct = new RectangleGeometry(rectURotator);
            RectangleGeometry rct1 = new RectangleGeometry(rectDRotator);

            dw.Data = new CombinedGeometry(GeometryCombineMode.Union, rct, rct1);
            dw.Stroke = Brushes.Green;
            dw.Fill = new SolidColorBrush(Color.FromArgb( (byte)0x64, (byte)0x14, (byte)0x64, (byte)0x14));
            _RotatorCanvas.Children.Add(dw);

            Path dw1 = new Path();
            if (IsinUpRct)
            {
                dw1.Data = new CombinedGeometry(GeometryCombineMode.Union, CreatArrowGeo(new Point(pt.X, _rtRuler.Top + dwidth / 3), Math.PI*7/12), CreatArrowGeo(new Point(pt.X, _rtRuler.Top + dwidth), Math.PI*17/12));//加入长度位置pt相关
            }
            else
            {
                dw1.Data = new CombinedGeometry(GeometryCombineMode.Union, CreatArrowGeo(new Point(pt.X, _rtRuler.Bottom - dwidth), Math.PI*7/12), CreatArrowGeo(new Point(pt.X, _rtRuler.Bottom - dwidth / 3), Math.PI*17/12));//加入长度位置pt相关
            }

            dw1.Fill = new SolidColorBrush(Color.FromArgb( (byte)0x64, (byte)0x14, (byte)0x64, (byte)0x14));
            _RotatorCanvas.Children.Add(dw1);

        }

        /// <summary>
        /// 画尺子
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void CreatRuler(bool binchdown)
        {
            // With height 96, tblackwidth is 24: the top band covers Y 0–24, the middle 24–72, and
            // the bottom 72–96.
            double tblackwidth = _rtRuler.Height / 4;
            System.Windows.Shapes.Path pathup = new System.Windows.Shapes.Path();
            System.Windows.Shapes.Path pathdown = new System.Windows.Shapes.Path();
            System.Windows.Shapes.Path pathmiddle = new System.Windows.Shapes.Path();


            RectangleGeometry myRectangleGeometryfind = new RectangleGeometry(_rtRuler);
            System.Windows.Shapes.Path myPatbackfind = new System.Windows.Shapes.Path();
            myPatbackfind.Data = myRectangleGeometryfind;
            // A transparent brush still counts for hit testing, so the thin outline can receive
            // input even though it cannot be seen.
            myPatbackfind.Stroke = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
            myPatbackfind.StrokeThickness = .9;

            Rect rectdown = new Rect(_rtRuler.Left, _rtRuler.Bottom - tblackwidth, _rtRuler.Width, tblackwidth);
            RectangleGeometry myRectangleGeometrydown = new RectangleGeometry(rectdown);
            pathdown.Data = myRectangleGeometrydown;
            pathdown.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb( (byte)0xff, (byte)0xdd, (byte)0xdd, (byte)0xdd));

            Rect rectup = new Rect(_rtRuler.Left, _rtRuler.Top, _rtRuler.Width, tblackwidth);
            RectangleGeometry myRectangleGeometryup = new RectangleGeometry(rectup);
            pathup.Data = myRectangleGeometryup;
            pathup.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb( (byte)0xff, (byte)0xdd, (byte)0xdd, (byte)0xdd));

            // Rotate strips: the top one covers Y 8–24 and the bottom one 72–88, both stopping 24
            // short of the right end; AddRotatorCanvas draws them, but MouseEventDown does not
            // test them.
            rectURotator = new Rect(_rtRuler.Left, _rtRuler.Top + tblackwidth / 3, _rtRuler.Width - tblackwidth, 2 * tblackwidth / 3);//上旋转路径
            rectDRotator = new Rect(_rtRuler.Left, _rtRuler.Bottom - tblackwidth, _rtRuler.Width - tblackwidth, 2 * tblackwidth / 3);//下旋转路径

            // Edge-writing strips straddle the edges: the top covers Y −16 to 8 and the bottom 88
            // to 112, so a press just inside or just outside either edge starts an edge line.
            rectUWriter = new Rect(_rtRuler.Left, _rtRuler.Top - 2 * tblackwidth / 3, _rtRuler.Width, tblackwidth);//上转笔路径
            rectdWriter = new Rect(_rtRuler.Left, _rtRuler.Bottom - tblackwidth / 3, _rtRuler.Width, tblackwidth);//下转笔路径
            // Length strip at the right end: X from Right − 24 to Right, Y from 8 to 88.
            rectRight = new Rect(_rtRuler.Right - tblackwidth, _rtRuler.Top + tblackwidth / 3, tblackwidth, _rtRuler.Height - 2 * tblackwidth / 3);//长度路径

            ArrayList alistTrangleChang = new ArrayList();
            // Square hit area for the resize icon: with width 520 it spans X 472–504 and Y 32–64;
            // it is rebuilt here because it follows the right end.
            alistTrangleChang.Add(new Point(_rtRuler.Right - _rtRuler.Height / 2, _rtRuler.Top + _rtRuler.Height / 3));
            alistTrangleChang.Add(new Point(_rtRuler.Right - _rtRuler.Height / 2, _rtRuler.Top + _rtRuler.Height / 3 + _rtRuler.Height / 3));
            alistTrangleChang.Add(new Point(_rtRuler.Right - _rtRuler.Height / 2 + _rtRuler.Height / 3, _rtRuler.Top + _rtRuler.Height / 3 + _rtRuler.Height / 3));
            alistTrangleChang.Add(new Point(_rtRuler.Right - _rtRuler.Height / 2 + _rtRuler.Height / 3, _rtRuler.Top + _rtRuler.Height / 3));

            _pathChangeRuler = new System.Windows.Shapes.Path();
            _pathChangeRuler.Data = CreatPathGeoTrianle(alistTrangleChang);
            _pathChangeRuler.Fill = new ImageBrush((ImageSource)this.FindResource("chageRuler"));

            textLength.Background = Brushes.Transparent;
            // Centres the readout: a width of 2·96 = 192 starting at 260 − 96 = 164 puts its
            // middle at X 260, the ruler's midpoint, in the Y 32–64 band.
            textLength.Margin = new Thickness(_rtRuler.Left + _rtRuler.Width / 2 - _rtRuler.Height, _rtRuler.Top + _rtRuler.Height / 3, 0, 0);
            textLength.Width = _rtRuler.Height * 2;
            textLength.Height = _rtRuler.Height / 3;
            textLength.TextAlignment = TextAlignment.Center;
            textLength.FontSize = 30;
            textLength.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb( (byte)0xff, (byte)0x25, (byte)0x93, (byte)0xfb));

            Path dr = new Path();
            // The parts of the writer strips that lie outside the ruler, Y −16 to 0 and 96 to 112,
            // get a nearly transparent fill, so the inner canvas receives presses there even
            // though nothing visible is drawn.
            dr.Data = new CombinedGeometry(GeometryCombineMode.Union, new RectangleGeometry(new Rect(rectUWriter.Left, rectUWriter.Top, rectUWriter.Width, tblackwidth * 2 / 3)),
                new RectangleGeometry(new Rect(rectdWriter.Left, rectdWriter.Top + tblackwidth / 3, rectdWriter.Width, tblackwidth * 2 / 3)));

            dr.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb( (byte)0x0a, (byte)0xff, (byte)0xff, (byte)0xff));

            Rect rectmiddle = new Rect(_rtRuler.Left, _rtRuler.Top + tblackwidth, _rtRuler.Width, 2 * tblackwidth);
            RectangleGeometry myRectangleGeometrymiddle = new RectangleGeometry(rectmiddle);
            pathmiddle.Data = myRectangleGeometrymiddle;
            pathmiddle.Fill = middbrush;

            Rect rectright = new Rect(_rtRuler.Right - tblackwidth, _rtRuler.Top, tblackwidth, _rtRuler.Height);
            RectangleGeometry myRectanglegeometryright = new RectangleGeometry(rectright);

            //半圆路径
            Path cpath = new Path();
            cpath.Data = new EllipseGeometry(new Point(_rtRuler.Left + _rtRuler.Height / 3, _rtRuler.Top + _rtRuler.Height / 2), _rtRuler.Height / 6, _rtRuler.Height / 6);
            cpath.StrokeThickness = .8;
            cpath.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromArgb( (byte)0xff, (byte)0x00, (byte)0x00, (byte)0x00));

            //矩形路径
            Path rpath = new Path();
            rpath.Data = new RectangleGeometry(new Rect(_rtRuler.Left + 5 * tblackwidth / 2, _rtRuler.Top + _rtRuler.Height * 3 / 8, _rtRuler.Height / 3, _rtRuler.Height / 4));
            rpath.StrokeThickness = .8;
            rpath.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromArgb( (byte)0xff, (byte)0x00, (byte)0x00, (byte)0x00));

            ArrayList alistRotato = new ArrayList();
            // Square hit area for the rotate icon, one ruler height in from the right end: X
            // 424–456 and Y 32–64 at the default size.
            alistRotato.Add(new Point(_rtRuler.Right - _rtRuler.Height, _rtRuler.Top + _rtRuler.Height / 3));
            alistRotato.Add(new Point(_rtRuler.Right - _rtRuler.Height, _rtRuler.Top + _rtRuler.Height / 3 + _rtRuler.Height / 3));
            alistRotato.Add(new Point(_rtRuler.Right - _rtRuler.Height + _rtRuler.Height / 3, _rtRuler.Top + _rtRuler.Height / 3 + _rtRuler.Height / 3));
            alistRotato.Add(new Point(_rtRuler.Right - _rtRuler.Height + _rtRuler.Height / 3, _rtRuler.Top + _rtRuler.Height / 3));

            _pathRotatoRuler = new System.Windows.Shapes.Path();
            _pathRotatoRuler.Data = CreatPathGeoTrianle(alistRotato);
            _pathRotatoRuler.Fill = new ImageBrush((ImageSource)this.FindResource("RotatoRuler"));
            // Clearing removes the readout and the old scale labels; they are added again later.
            // The reused overlay canvases can then be added again without already having a parent.
            // Adding order sets stacking: overlays at the back, then bands, outline, writer strips
            // and icons.
            _RulerCanvas.Children.Clear();
            _RulerCanvas.Children.Add(_RotatorCanvas);
            _RulerCanvas.Children.Add(_LengthCanvas);
            _RulerCanvas.Children.Add(_LineCanvas);
            _RulerCanvas.Children.Add(pathup);
            _RulerCanvas.Children.Add(pathdown);
            _RulerCanvas.Children.Add(pathmiddle);
            _RulerCanvas.Children.Add(myPatbackfind);

            _RulerCanvas.Children.Add(dr);
            _RulerCanvas.Children.Add(_pathCloseRuler);
            _RulerCanvas.Children.Add(_pathRotatoRuler);
            _RulerCanvas.Children.Add(_pathChangeRuler);
            // Scale marks and labels are added last, so they draw above the bands.
            DrawMark(binchdown);

        }

        /// <summary>
        ///  画尺子上面的刻度
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void DrawMark(bool binchdown)
        {
            // All tick lines go into one PathGeometry drawn by a single Path; the numbers are
            // separate TextBlocks added straight to the inner canvas.
            Path canytpath = new Path();
            PathGeometry ExGeometry = new PathGeometry();
            PathFigureCollection collection = new PathFigureCollection();
            int i = 0;
            int j = 0;


            // With height 96: tHeight 12, middlevblackwidth 18, vblackWidth 24; ticks run from X
            // 12 up to, but not including, Right − 12, which is 508 at the default width.
            double tHeight = _rtRuler.Height / 8, StartTop = _rtRuler.Top, StartBottom = _rtRuler.Bottom, middlevblackwidth = tHeight + tHeight / 2, vblackWidth = _rtRuler.Height / 4;

            double RightX = _rtRuler.Right - tHeight, LeftX = _rtRuler.Left + tHeight;

            double horizontalLineStartTop = StartTop, horizontalLineEndTop = StartTop + tHeight;
            double verticalLineEndTop = StartTop + middlevblackwidth, cmTextTop = StartTop + middlevblackwidth;
            double longLineEndTop = StartTop + vblackWidth;
            double numbertop = StartTop + vblackWidth;
            double horizontalLineStartBottom = StartBottom;
            double numbertBottom = StartBottom - vblackWidth - 16;
            double umiddletextBottom = StartBottom - tHeight / 3;
            double middletextBottom = StartBottom - 2 * tHeight / 3;
            double cmiddletextBottom = StartBottom - 4*tHeight / 3;
            double cmmiddletextBottom = StartBottom -middlevblackwidth - tHeight / 3;
            double lengthnumbertBottom = StartBottom - vblackWidth;
            double textwriterpostion = lengthnumbertBottom;
            // When false, every tick start, tick end and label position is mirrored, so the
            // centimetre scale hangs from the bottom edge and the inch scale from the top.
            if (!binchdown)
            {
                horizontalLineStartTop = StartBottom;
                horizontalLineEndTop = StartBottom - tHeight;
                verticalLineEndTop = StartBottom - middlevblackwidth;
                cmTextTop = StartBottom - middlevblackwidth - 16;
                longLineEndTop = StartBottom - vblackWidth;
                numbertop = StartBottom - vblackWidth - 16;

                horizontalLineStartBottom = StartTop;
                numbertBottom = StartTop + vblackWidth;
                lengthnumbertBottom = StartTop + vblackWidth;
                textwriterpostion = StartTop + vblackWidth - 16;
                cmmiddletextBottom = StartTop + middlevblackwidth + tHeight / 3;
                cmiddletextBottom = StartTop + 4 * tHeight / 3;
                middletextBottom = StartTop + 2 * tHeight / 3;
                umiddletextBottom = StartTop + tHeight / 3;
            }

            //毫米刻度上侧
            for (double m = LeftX; m < RightX; m += 5)
            {
                PathFigure pFig = new PathFigure();
                pFig.StartPoint = new Point(m, horizontalLineStartTop);
                PathSegmentCollection psc = new PathSegmentCollection();
                psc.Add(new LineSegment(new Point(m, horizontalLineEndTop), true));
                pFig.Segments = psc;
                collection.Add(pFig);
            }

            //半厘米刻度上侧
            for (double n = LeftX; n < RightX; n += 5 * 5)
            {
                PathFigure pFig = new PathFigure();
                pFig.StartPoint = new Point(n, horizontalLineStartTop);
                PathSegmentCollection psc = new PathSegmentCollection();
                psc.Add(new LineSegment(new Point(n, verticalLineEndTop), true));
                pFig.Segments = psc;
                collection.Add(pFig);
            }

            //厘米刻度和厘米数上侧
            for (double l = LeftX; l < RightX; l += 10 * 5)
            {
                PathFigure pFig = new PathFigure();
                pFig.StartPoint = new Point(l, horizontalLineStartTop);
                PathSegmentCollection psc = new PathSegmentCollection();
                psc.Add(new LineSegment(new Point(l, longLineEndTop), true));
                pFig.Segments = psc;
                collection.Add(pFig);

                TextBlock centertext = new TextBlock();
                centertext.Text = j.ToString();
                centertext.Background = Brushes.Transparent;
                // Shifting the label left by 4 roughly centres a one-digit number on its tick.
                centertext.Margin = new Thickness(l - 4, numbertop, 0, 0);
                j++;
                _RulerCanvas.Children.Add(centertext);

            }

            TextBlock textindeex = new TextBlock();
            textindeex.Text = "cm";
            textindeex.Background = Brushes.Transparent;
            // The unit label sits just left of the last tick position, at Right − 24.
            textindeex.Margin = new Thickness(RightX - tHeight, cmTextTop, 0, 0);
            _RulerCanvas.Children.Add(textindeex);

            TextBlock textindeex1 = new TextBlock();
            textindeex1.Text = "19";
            textindeex1.Background = Brushes.Transparent;
            textindeex1.Margin = new Thickness(RightX - tHeight / 2, textwriterpostion, 0, 0);
            _RulerCanvas.Children.Add(textindeex1);

            //英寸刻度和英寸数下侧
            for (double x = LeftX; x < RightX; x += 127)
            {
                PathFigure pFig = new PathFigure();
                pFig.StartPoint = new Point(x, horizontalLineStartBottom);
                PathSegmentCollection psc = new PathSegmentCollection();
                psc.Add(new LineSegment(new Point(x, lengthnumbertBottom), true));
                pFig.Segments = psc;
                collection.Add(pFig);

                TextBlock centertext = new TextBlock();
                centertext.Text = i.ToString();
                centertext.Background = Brushes.Transparent;
                centertext.Margin = new Thickness(x - 4, numbertBottom, 0, 0);
                i++;
                _RulerCanvas.Children.Add(centertext);
            }

            //英寸的1/2刻度下侧
            for (double x = LeftX; x < RightX; x += 63.5)
            {
                PathFigure pFig = new PathFigure();
                pFig.StartPoint = new Point(x, horizontalLineStartBottom);
                PathSegmentCollection psc = new PathSegmentCollection();
                psc.Add(new LineSegment(new Point(x, cmmiddletextBottom), true));
                pFig.Segments = psc;
                collection.Add(pFig);
            }

            //英寸的1/4刻度下侧
            for (double x = LeftX; x < RightX; x += 31.75)
            {
                PathFigure pFig = new PathFigure();
                pFig.StartPoint = new Point(x, horizontalLineStartBottom);
                PathSegmentCollection psc = new PathSegmentCollection();
                psc.Add(new LineSegment(new Point(x, cmiddletextBottom), true));
                pFig.Segments = psc;
                collection.Add(pFig);
            }

            //英寸的1/8刻度下侧
            for (double x = LeftX; x < RightX; x += 15.875)
            {
                PathFigure pFig = new PathFigure();
                pFig.StartPoint = new Point(x, horizontalLineStartBottom);
                PathSegmentCollection psc = new PathSegmentCollection();
                psc.Add(new LineSegment(new Point(x, middletextBottom), true));
                pFig.Segments = psc;
                collection.Add(pFig);
            }

            //英寸的1/16刻度下侧
            for (double x = LeftX; x < RightX; x += 7.9375)
            {
                PathFigure pFig = new PathFigure();
                pFig.StartPoint = new Point(x, horizontalLineStartBottom);
                PathSegmentCollection psc = new PathSegmentCollection();
                psc.Add(new LineSegment(new Point(x, umiddletextBottom), true));
                pFig.Segments = psc;
                collection.Add(pFig);
            }

            // One stroke colour and thickness apply to every tick, since they all share this
            // single geometry.
            ExGeometry.Figures = collection;
            canytpath.Data = ExGeometry;
            canytpath.StrokeThickness = .9;
            canytpath.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromArgb( (byte)0x96, (byte)0x99, (byte)0x99, (byte)0x99));

            _RulerCanvas.Children.Add(canytpath);
        }

        /// <summary>
        /// 根据坐标点绘制多边形，数组的大小不定，-后者在前
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PathGeometry CreatPathGeoTrianle(ArrayList points)
        {
            // Every item must be a Point, or the conversion throws; an empty list makes
            // pointArray[0] throw.
            Point[] pointArray = (Point[])points.ToArray(typeof(Point));

            PathGeometry ExGeometry = new PathGeometry();
            PathFigureCollection collection = new PathFigureCollection();
            PathFigure pFig = new PathFigure();
            PathSegmentCollection psc = new PathSegmentCollection();

            pFig.StartPoint = pointArray[0];
            // Joins the points in order and then adds a segment back to the first, so n points
            // give n segments and a closed figure; a filled figure is what FillContains tests in
            // MouseEventDown.
            for (int i = 0; i < (pointArray.GetLength(0) - 1); ++i)
                psc.Add(new LineSegment(pointArray[i + 1], true));
            psc.Add(new LineSegment(pointArray[0], true));
            pFig.Segments = psc;
            collection.Add(pFig);
            ExGeometry.Figures = collection;
            return ExGeometry;
        }

        /// <summary>
        ///  设置旋转角度
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl  (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double GetRotateAngle(Point tOldPoint, Point tNewPoint, Point tRotatePoint)
        {
            // The pivot is given in the ruler's local coordinates and mapped to the screen, so the
            // angle is measured about the pivot's current on-screen position.
            Point tPoint = _Matrix.Transform(tRotatePoint);
            return GetAngle_3Pt(tOldPoint, tPoint, tNewPoint);
        }

        /// <summary>
        /// 从点P2开始，计算由P1至P3的夹角度度数
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl  (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double GetAngle_3Pt(Point point1, Point point2, Point point3)
        {
            // Each direction from P2 is in degrees in [0, 360), measured clockwise on screen, and
            // the result is the second minus the first.
            double var_angle_1 = GetAngleLine_xLine(point2, point1);  //Point先计算角度，Point
            double var_angle_2 = GetAngleLine_xLine(point2, point3);
            double last_angle = var_angle_2 - var_angle_1;

            double var_y_1 = point1.Y - point2.Y;
            double var_y_2 = point3.Y - point2.Y;

            double var_x_1 = point1.X - point2.X;
            double var_x_2 = point3.X - point2.X;

            // These fixes handle crossing the positive X axis to the right of P2, where the
            // directions jump between near 360 and near 0. Going from 359 to 1 gives −358,
            // corrected to +2; going from 1 to 359 gives 358, corrected to −2.
            if (var_y_1 < 0 && var_y_2 >= 0 && var_x_1 > 0 && var_x_2 > 0)//第四象限
            {
                last_angle = last_angle + 360;
            }
            if (var_y_1 >= 0 && var_y_2 < 0 && var_x_1 > 0 && var_x_2 > 0)//第一象限
            {
                last_angle = last_angle - 360;
            }
            return last_angle; //弧度值按  return（Math.PI * last_angle / 180.0）
        }
        /// <summary>
        /// 计算直线相对于X的角度 L1 point1 to point2，沿顺时针方向度数（是度数值，不是弧度值）
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl  (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double GetAngleLine_xLine(Point point1, Point point2)
        {
            // Screen Y grows downward, so the angle from atan2 runs clockwise: (0,0) to (0,10)
            // gives about 90, and (0,0) to (10,−10) gives −45, returned as 315.
            double delta_x = point2.X - point1.X;
            double delta_y = point2.Y - point1.Y;
            double angle = 180.0 * Math.Atan2(delta_y, delta_x) / 3.14159f;
            if (delta_y >= 0)
            {
                return angle;
            }
            else
            {
                return 360 + angle;
            }
        }

        #endregion

    }
}
