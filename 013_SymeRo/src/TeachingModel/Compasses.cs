/*
 * Renders an interactive drawing compass on a WPF canvas and turns its rotation into arc or circle
 * shapes on the current page. The constructor builds the geometry through CreatCompasses and wires
 * mouse and touch handlers. Both input paths funnel into MouseEventDown, MouseEventMove and
 * MouseEventUp. A press picks a mode by hit-testing the close button, the left leg and top, the
 * right leg and the linkage. Moves then translate the compass, rotate it about its left tip or
 * change the tip spacing, and release commits the rotation as a page shape or removes the compass.
 * All placement goes through one shared Matrix applied to the inner canvas as a render transform.
 */
using SymeRo.DrawViewShape;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Automation;
using System.Collections.Generic;

namespace SymeRo.TeachingModel
{       
    /// <summary>
    /// Holds the compass drawing in _CompCanvas, while the outer canvas itself receives input, so
    /// positions are read relative to it and then mapped into the compass frame.
    /// </summary>
    class Compasses : Canvas
    {
        /// <summary>
        /// Invisible hit areas rebuilt by every CreatCompasses call; MouseEventDown tests them in
        /// compass-local coordinates to pick the drag mode.
        /// </summary>
        private Path _pathRotato;
        private Path _pathMove;
        private Path _pathRadius;
        private Path _pathClose;
        /// <summary>
        /// _CompCanvas carries the compass and the shared transform; _DrawCanvas sits inside it so
        /// the preview arc turns with the compass.
        /// </summary>
        private Canvas _CompCanvas, _DrawCanvas;
        /// <summary>
        /// Compass frame at the origin: Width is the distance between the two tips (2 × radius + 4)
        /// and Height comes from the leg length, so the Left/Bottom corner is the left tip.
        /// </summary>
        private Rect _RtCompass;
        /// <summary>
        /// Height before the latest rebuild, used to shift the compass so its tips stay on the same
        /// baseline when the height changes.
        /// </summary>
        private double _dOrigheight = 0;
        /// <summary>
        /// Angle in radians between each leg and the baseline, for a leg length of 265: r = 0 gives
        /// π/2 (closed and upright), r = 200 gives about 0.716 (about 41°). Every part position is
        /// built from its sine and cosine.
        /// </summary>
        private double Angle
        {
            get
            {
                double angle = Math.Acos(_dRadius / 265);

                if (angle < 0) angle = -angle;

                //0~270°
                if (angle > Math.PI * 3 / 2) angle = angle - Math.PI * 3 / 2;

                return angle;
            }
        }

        /// <summary>
        /// Preview arc start, end and centre in _DrawCanvas coordinates, saved by DrawArc so AddArc
        /// can map them to page coordinates on release.
        /// </summary>
        private Point _ptArcStart, _ptArcEnd, _ptArcCent;
        /// <summary>
        /// Set by DrawArc when the preview sweep reaches a full turn; AddArc then emits an ellipse
        /// instead of an arc.
        /// </summary>
        private bool _bDrawRound = false;

        /// <summary>
        /// _OrigAngle is the compass's total rotation in degrees; _ArcAngleStart is its value when
        /// the rotate drag began and _ArcAngleEnd its latest value, so their difference is the arc
        /// being drawn.
        /// </summary>
        private double _OrigAngle = 0, _ArcAngleStart, _ArcAngleEnd = 0;

        /// <summary>
        /// _textRadius shows the numeric spacing; _textRadiusMeasu shows a unit label beside it.
        /// </summary>
        private TextBlock _textRadius, _textRadiusMeasu;
        /// <summary>
        /// Half the tip spacing in pixels, kept within 0..200 by the radius drag.
        /// </summary>
        private double _dRadius = 0;

        /// <summary>
        /// Matrix is a value type, so each change to _Matrix must be copied back into
        /// _MatrixTransform before it shows on screen.
        /// </summary>
        private Matrix _Matrix;
        private MatrixTransform _MatrixTransform;
        /// <summary>
        /// Set on a mouse press and cleared on a touch press.
        /// </summary>
        public bool BeMouseDown = false;

        /// <summary>
        /// Creates the parts, starts the compass translated by (550, 350) and builds the closed
        /// compass with radius zero.
        /// </summary>
        public Compasses()
        {
            _pathRotato = new Path();
            _pathMove = new Path();
            _pathRadius = new Path();
            _pathClose = new Path();
            _CompCanvas = new Canvas();
            _DrawCanvas = new Canvas();
            _Matrix = new Matrix();
            _ArcAngleEnd = 0;
            _bDrawRound = false;
            _OrigAngle = 0;
            _textRadius = new TextBlock();
            _textRadiusMeasu = new TextBlock();
            _Matrix.Translate(550, 350);
            _MatrixTransform = new MatrixTransform();
            _MatrixTransform.Matrix = _Matrix;
            _CompCanvas.RenderTransform = _MatrixTransform;
            // Only _CompCanvas is a direct child; every part is added inside it so one transform
            // moves them all.
            this.Children.Add(_CompCanvas);

            InitCompasses();
        }

        /// <summary>
        /// Set by the touch handlers so the mouse event WPF promotes from the same touch is
        /// swallowed once instead of being handled a second time.
        /// </summary>
        private bool _BeTouchDownState = false;
        private bool _BeTouchMoveState = false;
        private bool _BeTouchUpState = false;
        private bool _beCaptureState = false;
        private Point _curDownPoint;
        /// <summary>
        /// Sets a 350-high starting frame, builds the geometry and hooks mouse and touch events;
        /// CreatCompasses needs the canvases the constructor has already created.
        /// </summary>
        private void InitCompasses()
        {
            _RtCompass = new Rect();
            _RtCompass.X = 0;
            _RtCompass.Y = 0;
            _RtCompass.Height = 350;
            _dRadius = 0;

            CreatCompasses(_dRadius);
            this.MouseLeftButtonDown += new MouseButtonEventHandler(Comp_MouseDown);
            this.MouseMove += new MouseEventHandler(Comp_MouseMove);
            this.MouseLeftButtonUp += new MouseButtonEventHandler(Comp_MouseUp);

            //touch
            this.TouchDown += Compasses_TouchDown;
            this.TouchMove += Compasses_TouchMove;
            this.TouchUp += Compasses_TouchUp;
        }

        /// <summary>
        /// Marks the touch so the promoted mouse press is skipped, then captures the touch so moves
        /// keep arriving when the finger leaves the shapes.
        /// </summary>
        private void Compasses_TouchDown(object sender, TouchEventArgs e)
        {
            _BeTouchDownState = true;
            BeMouseDown = false;
            var points = e.GetTouchPoint((IInputElement)this);
            Point tPoint = points.Position;
            MouseEventDown(tPoint, 1);
            e.Handled = true;
            this.CaptureTouch(e.TouchDevice);
            _beCaptureState = true;
        }

        private void Compasses_TouchMove(object sender, TouchEventArgs e)
        {
            _BeTouchMoveState = true;
            var points = e.GetTouchPoint((IInputElement)this);
            Point tPoint = points.Position;
            // Stylus capture is taken only after the finger is more than 10 px from _curDownPoint
            // on both axes.
            if (Math.Abs(tPoint.X - _curDownPoint.X) > 10 && Math.Abs(tPoint.Y - _curDownPoint.Y) > 10)
            {
                //触屏
                _beCaptureState = true;
                this.CaptureStylus();
            }
            // Passes the move flag as the pressed state, so every touch move acts as a drag.
            MouseEventMove(tPoint, _BeTouchMoveState, 1);
        }

        private void Compasses_TouchUp(object sender, TouchEventArgs e)
        {
            _BeTouchUpState = true;
            var points = e.GetTouchPoint((IInputElement)this);
            Point tPoint = points.Position;
            MouseEventUp(tPoint, 1);
            // Releases the stylus capture only if a touch handler marked it as taken.
            if (_beCaptureState)
            {
                this.ReleaseStylusCapture();
                _beCaptureState = false;
            }
        }

        private void Comp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Skips the mouse press promoted from a touch that TouchDown already handled, and
            // clears the flag so the next real press goes through.
            if (_BeTouchDownState)
            {
                _BeTouchDownState = false;
                e.Handled = true;
                return;
            }

            Point tPoint = e.GetPosition(this);
            MouseEventDown(tPoint, 1);
            BeMouseDown = true;
            // Captures the mouse on the inner canvas so a fast drag keeps producing moves outside
            // the compass.
            _CompCanvas.CaptureMouse();
            e.Handled = true;
        }

        private void Comp_MouseMove(object sender, MouseEventArgs e)
        {
            if (_BeTouchMoveState)
            {
                _BeTouchMoveState = false;
                e.Handled = true;
                return;
            }

            Point tPoint = e.GetPosition(this);

            bool bpress = false;
            // Only a held left button turns a move into a drag; hover moves reach MouseEventMove
            // but change nothing.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                bpress = true;
            }

            MouseEventMove(tPoint, bpress, 1);
            e.Handled = true;
        }

        private void Comp_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (_BeTouchUpState)
            {
                _BeTouchUpState = false;
                e.Handled = true;
                return;
            }


            Point tPoint = e.GetPosition(this);
            MouseEventUp(tPoint, 1);
            // Pairs with the capture taken on the mouse press.
            _CompCanvas.ReleaseMouseCapture();
            e.Handled = true;
        }



        /// <summary>
        /// The drag mode chosen at press time and reset to none on release.
        /// </summary>
        private enum CompType
        {
            none,
            rotate,
            move,
            radius,
            exitComp,
        }//圆规当前功能

        private Point _DownPoint, _OldPoint;
        private CompType _curCompType = CompType.none;
        /// <summary>
        /// Records the press point as the start of the drag and picks the mode from the first hit
        /// area containing it, in the order close, move, rotate, radius; a press outside all of
        /// them leaves the mode at none.
        /// </summary>
        private void MouseEventDown(Point tPoint, int iFlag)
        {
            _DownPoint = tPoint;
            _OldPoint = tPoint;
            // TranslatePoint undoes the render transform, so the untransformed hit geometry can be
            // tested directly.
            Point Origin = this.TranslatePoint(tPoint, _CompCanvas);

            if (_pathClose.Data.FillContains(Origin))//关闭
            {
                _curCompType = CompType.exitComp;
            }
            else if (_pathMove.Data.FillContains(Origin))//移动
            {
                _curCompType = CompType.move;
            }
            else if (_pathRotato.Data.FillContains(Origin))//转向
            {
                // A new rotation starts its arc from where the last one ended.
                _ArcAngleStart = _ArcAngleEnd;
                _curCompType = CompType.rotate;
            }
            else if (_pathRadius.Data.FillContains(Origin))//手柄-调节半径
            {
                _curCompType = CompType.radius;
            }
        }

        /// <summary>
        /// Applies one drag step from _OldPoint to the new point; each mode updates _OldPoint so
        /// steps stay incremental rather than measured from the press.
        /// </summary>
        private void MouseEventMove(Point tPoint, bool bPress, int iFlag)
        {
            if (bPress == true)
            {
                switch (_curCompType)
                {
                    case CompType.move:

                        double tX = tPoint.X - _OldPoint.X;
                        double tY = tPoint.Y - _OldPoint.Y;
                        // A plain translation appended to the matrix moves the compass by the
                        // pointer delta in screen space, whatever its rotation.
                        _Matrix.Translate(tX, tY);
                        _MatrixTransform.Matrix = _Matrix;
                        _CompCanvas.RenderTransform = _MatrixTransform;
                        _OldPoint = tPoint;//更新起始点
                        break;

                    case CompType.rotate:

                        // Angle in degrees swept around the pivot, the frame's Left/Bottom corner,
                        // which is the tip of the left leg.
                        double angleDiff = GetRotateAngle(_OldPoint, tPoint, new Point(_RtCompass.Left, _RtCompass.Bottom));
                        _OrigAngle += angleDiff;
                        _ArcAngleEnd += angleDiff;//处于不同象限，使弧起始角随之变换
                        // RotateAt works in the transformed space, so the pivot is first mapped
                        // through the current matrix; this keeps the left tip fixed on screen.
                        Point pt = _Matrix.Transform(new Point(_RtCompass.Left, _RtCompass.Bottom));
                        _Matrix.RotateAt(angleDiff, pt.X, pt.Y);
                        _MatrixTransform.Matrix = _Matrix;
                        _CompCanvas.RenderTransform = _MatrixTransform;

                        // Redraws the preview arc for the rotation so far.
                        AddDrawCanvas();
                        _OldPoint = tPoint;//更新起始点

                        break;

                    case CompType.radius:
                        {
                            double offsetX = tPoint.X - _OldPoint.X;
                            double offsetY = tPoint.Y - _OldPoint.Y;
                            _OldPoint = tPoint;

                            //转换到圆规坐标系上
                            double dis = Math.Sqrt(offsetX * offsetX + offsetY * offsetY);
                            double jiaodu = Math.Atan2(offsetY, offsetX);
                            double a = Math.Abs(jiaodu - _OrigAngle * Math.PI / 180);

                            _dRadius += dis * Math.Cos(a)/2;

                            if (_dRadius > 200) _dRadius = 200;//半径约束在此
                            if (_dRadius < 0) _dRadius = 0;
                            // Rebuilds the geometry, which also resets the hit areas and the
                            // displayed value for the new radius.
                            CreatCompasses(_dRadius);

                            // The frame's top stays at 0 while its height changes, so the tips
                            // would move; subHeig shifts the compass along its own rotated
                            // vertical to keep the baseline in place. Raising r from 0 to 200
                            // drops the height from 350 to about 258.85, so with no rotation the
                            // compass moves down about 91.15 px.
                            double subHeig = _dOrigheight - _RtCompass.Height;
                            if (subHeig == 0)
                            {
                                _Matrix.Translate(0, 0);
                                _MatrixTransform.Matrix = _Matrix;
                                _CompCanvas.RenderTransform = _MatrixTransform;
                            }
                            else
                            {
                                double ang = _OrigAngle * Math.PI / 180;
                                _Matrix.Translate(-subHeig * Math.Sin(ang), subHeig * Math.Cos(ang));
                                _MatrixTransform.Matrix = _Matrix;
                                _CompCanvas.RenderTransform = _MatrixTransform;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Ends a drag: removes the preview arc, commits a rotation that changed the angle as a
        /// page shape, or removes a compass from the page for the close button, then returns to no
        /// mode.
        /// </summary>
        private void MouseEventUp(Point tPoint, int iFlag)
        {
            _DrawCanvas.Children.Clear();
            switch (_curCompType)
            {
                case CompType.rotate:
                    if (_ArcAngleEnd != _ArcAngleStart)
                        AddArc();
                    break;
                case CompType.exitComp:
                    // Removes the first Compasses found in the cache layer and stops at once,
                    // since changing a collection while it is being enumerated would throw on the
                    // next step.
                    foreach (object element in FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children)
                    {
                        if (element is Compasses)
                        {
                            FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Remove((UIElement)element);
                            break;
                        }
                    }
                    break;
                default:
                    break;
            }
            _curCompType = CompType.none;
        }

        /// <summary>
        /// Turns the last preview into a shape on the current page's cache layer, mapping the
        /// stored points from the rotated compass frame into this canvas's coordinates.
        /// </summary>
        private void AddArc()
        {
            Point pt = _DrawCanvas.TranslatePoint(_ptArcCent, this);
            if (!_bDrawRound)
            {
                Point ptStart = _DrawCanvas.TranslatePoint(_ptArcStart, this);
                Point ptEnd = _DrawCanvas.TranslatePoint(_ptArcEnd, this);

                // The radius is the distance from the mapped centre to the mapped end point, the
                // tip spacing in page pixels.
                double tWidth = pt.X - ptEnd.X;
                double tHeight = pt.Y - ptEnd.Y;
                double dArcR = Math.Sqrt(tWidth * tWidth + tHeight * tHeight);

                // GetAngle_3Pt can return a negative sweep; values between −270 and 0 get 360
                // added, so −90 becomes 270 and takes the large-arc flag below.
                double dSweepang = GetAngle_3Pt(ptStart, pt, ptEnd);

                if (dSweepang > -270 && dSweepang < 0)
                    dSweepang = dSweepang + 360;

                PathGeometry tGeometry = new PathGeometry();
                PathFigureCollection figureCollection = new PathFigureCollection();
                PathFigure figure = new PathFigure();
                PathSegmentCollection segments = new PathSegmentCollection();
                figure.StartPoint = ptStart;
                bool bBigArc = false;
                if (dSweepang > 180) bBigArc = true;
                segments.Add(new ArcSegment(ptEnd, new Size(dArcR, dArcR), 0.0, bBigArc, SweepDirection.Clockwise, true));
                figure.Segments = segments;
                figureCollection.Add(figure);
                tGeometry.Figures = figureCollection;
                // The geometry keeps page coordinates; the path is shifted by minus its bound's
                // top-left and the ShapeBase is placed at that corner, so the arc appears where it
                // was drawn while the shape's own box starts at zero.
                ShapeBase tShapeBase = new ShapeBase(new ShapeParameter());
                tShapeBase.path.Data = tGeometry;
                tShapeBase.path.Stroke = tShapeBase.strokeColor = FullScreenManager.GetInstance().pageDrawing.penColor;
                tShapeBase.path.StrokeThickness = tShapeBase.strokeWidth = 3;
                tShapeBase.bound = tShapeBase.path.Data.Bounds;
                tShapeBase.Width = tShapeBase.bound.Width;
                tShapeBase.Height = tShapeBase.bound.Height;
                FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Add(tShapeBase);
                Canvas.SetLeft(tShapeBase.path, -tShapeBase.bound.Left);
                Canvas.SetTop(tShapeBase.path, -tShapeBase.bound.Top);
                InkCanvas.SetLeft(tShapeBase, tShapeBase.bound.Left);
                InkCanvas.SetTop(tShapeBase, tShapeBase.bound.Top);
            }
            else
            {
                // Full turn: an ellipse node whose box runs from the centre minus to the centre
                // plus the tip spacing, e.g. centre (500, 400) with spacing 104 gives a box from
                // (396, 296) to (604, 504).
                ShapeParameter initParam = new ShapeParameter();
                initParam.startPoint = new Point(pt.X - _RtCompass.Width, pt.Y - _RtCompass.Width);
                initParam.strokeWidth = 3;
                initParam.strokeColor = FullScreenManager.GetInstance().pageDrawing.penColor;

                EllipseNode tEllipseNode = new EllipseNode(initParam);
                FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Add(tEllipseNode);
                tEllipseNode.DrawShape(new Point(pt.X + _RtCompass.Width, pt.Y + _RtCompass.Width));
                InkCanvas.SetLeft(tEllipseNode, pt.X - _RtCompass.Width);
                InkCanvas.SetTop(tEllipseNode, pt.Y - _RtCompass.Width);

            }
        }
        /// <summary>
        /// Because the preview is drawn in the rotating frame, where the pencil tip always lies at
        /// angle 0 on the baseline, a turn of +30° gives an arc from −30° to 0 and a turn of −30°
        /// gives 0 to 30°; either way the arc ends at the pencil and starts where the turn began.
        /// </summary>
        private void AddDrawCanvas()
        {
            _DrawCanvas.Children.Clear();
            _ArcAngleEnd = _OrigAngle;
            double sweepAngle = Math.Abs(_ArcAngleStart - _OrigAngle);

            if (_ArcAngleStart < _OrigAngle)
            {
                DrawArc(new Point(_RtCompass.Left, _RtCompass.Bottom), _RtCompass.Width, -sweepAngle * Math.PI / 180, sweepAngle * Math.PI / 180);
            }
            else
            {
                DrawArc(new Point(_RtCompass.Left, _RtCompass.Bottom), _RtCompass.Width, 0, sweepAngle * Math.PI / 180);
            }
        }
        //绘制圆弧
        private void DrawArc(Point ptcent, double radius, double angleStart, double angleSweep)
        {
            Path arcPath = new Path();
            if (angleSweep < Math.PI * 2)
            {
                _bDrawRound = false;
                PathGeometry tGeometry = new PathGeometry();
                PathFigureCollection figureCollection = new PathFigureCollection();
                PathSegmentCollection segments = new PathSegmentCollection();
                PathFigure figure = new PathFigure();
                Point startPoint = new Point(ptcent.X + radius * Math.Cos(angleStart), ptcent.Y + radius * Math.Sin(angleStart));
                figure.StartPoint = startPoint;
                Point endPoint = new Point(ptcent.X + radius * Math.Cos(angleStart + angleSweep), ptcent.Y + radius * Math.Sin(angleStart + angleSweep));
                bool bBigArc = false;
                // ArcSegment needs the large-arc flag to choose between the two arcs joining the
                // same points; above π the longer one is meant.
                if (angleSweep > Math.PI) bBigArc = true;
                else bBigArc = false;
                segments.Add(new ArcSegment(endPoint, new Size(radius, radius), 0.0, bBigArc, SweepDirection.Clockwise, true));
                figure.Segments = segments;
                figureCollection.Add(figure);
                tGeometry.Figures = figureCollection;
                arcPath.Data = tGeometry;

                _ptArcEnd = endPoint;
                _ptArcStart = startPoint;
                _ptArcCent = ptcent;
            }
            else //画完整的圆
            {
                _bDrawRound = true;
                EllipseGeometry eg = new EllipseGeometry(ptcent, radius, radius);
                arcPath.Data = eg;
            }
            arcPath.Stroke = FullScreenManager.GetInstance().pageDrawing.penColor;
            arcPath.StrokeThickness = 3;
            _DrawCanvas.Children.Add(arcPath);
        }

        //计算圆规的旋转角度
        public double GetRotateAngle(Point tOldPoint, Point tNewPoint, Point tRotatePoint)
        {
            Point pt = _Matrix.Transform(tRotatePoint);//圆规的旋转中心经矩阵变换后的中心位置，是世界坐标
            return GetAngle_3Pt(tOldPoint, pt, tNewPoint);
        }
        //计算旋转角度
        public double GetAngle_3Pt(Point point1, Point point2, Point point3)
        {
            double angle1, angle2;
            angle1 = GetAngleLine_xLine(point2, point1);
            angle2 = GetAngleLine_xLine(point2, point3);
            double angle = angle2 - angle1;
            double offsetY1, offsetY2, offsetX1, offsetX2;
            offsetY1 = point1.Y - point2.Y;
            offsetY2 = point3.Y - point2.Y;
            offsetX1 = point1.X - point2.X;
            offsetX2 = point3.X - point2.X;

            if (offsetY1 < 0 && offsetY2 >= 0 && offsetX1 > 0 && offsetX2 > 0)//四象限   P1在第1象限
            {
                angle += 360;
            }
            if (offsetY1 >= 0 && offsetY2 < 0 && offsetX1 > 0 && offsetX2 > 0)//第4象限  P1在第4象限
            {
                angle -= 360;
            }
            return angle;
        }
        /// <summary>
        /// Direction of the ray from point1 to point2, with Atan2's radians converted to degrees
        /// and folded into 0..360 by adding 360 when dy is negative.
        /// </summary>
        public double GetAngleLine_xLine(Point point1, Point point2)
        {
            double dx, dy, sitaInReturn;
            dx = point2.X - point1.X;
            dy = point2.Y - point1.Y;
            sitaInReturn = 180 * Math.Atan2(dy, dx) / 3.141590118408203;

            if (dy >= 0)
                return sitaInReturn;
            else
                return 360 + sitaInReturn;
        }
        //创建新的圆规实心图像

        public void CreatCompasses(double radius)
        {
            _dRadius = radius;
            SetWidth(2 * radius + 4);
            _dOrigheight = _RtCompass.Height;
            double height = 85 + Math.Sqrt(70225 - radius * radius);
            SetHeight(height);

            // Keeps the frame height within 130..350 before any part is placed.
            if (_RtCompass.Height > 350)//限定高度范围
            {
                _RtCompass.Height = 350;
            }
            else if (_RtCompass.Height < 130)
            {
                _RtCompass.Height = 130;
            }

            double CenterX = (_RtCompass.Left + _RtCompass.Right) / 2;
            double Top = _RtCompass.Top;
            double Bottom = _RtCompass.Bottom;
            double Left = _RtCompass.Left;
            #region  Creat Compasses
            Path path1 = new Path();
            Path path2 = new Path();
            Path path3 = new Path();
            Path path4 = new Path();
            Path path5 = new Path();
            Color tColor = Color.FromArgb(77, 74, 74, 74);
            Geometry tRecGeoPencil = new RectangleGeometry(new Rect(CenterX - 6, _RtCompass.Top, 12, 40));//上部矩形
            Path tP = new Path();
            tP.Data = tRecGeoPencil;
            tP.Stroke = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            path1.Data = DrawCompassTop();
            path1.Stroke = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            path2.Data = DrawCompassLeft();
            path2.Stroke = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            path3.Data = DrawCompassRight();
            path3.Stroke = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            path4.Data = DrawCompassLink();
            path4.Stroke = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            path5.Data = DrawPencial();
            path5.Stroke = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            Path tpath = new Path();
            tpath.Data = new EllipseGeometry(new Point(CenterX, _RtCompass.Top + 40 + 22), 20, 15);
            tpath.StrokeThickness = 0.8;
            tpath.Stroke = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));

            // Close button: a 15-radius circle 95 below the top, filled with an image resource.
            _pathClose.Data = new EllipseGeometry(new Point(CenterX, _RtCompass.Top + 40 + 55), 15, 15);
            _pathClose.StrokeThickness = 0.8;
            _pathClose.Fill = new ImageBrush((ImageSource)FindResource(StringResources.XZC));
            #endregion

            // Children are cleared and re-added in draw order, so later entries paint over earlier
            // ones; DrawRadius runs first because it removes and re-adds the value text.
            _CompCanvas.Children.Clear();
            DrawRadius();
            _CompCanvas.Children.Add(_textRadiusMeasu);
            _CompCanvas.Children.Add(tP);
            _CompCanvas.Children.Add(path2);
            _CompCanvas.Children.Add(path3);
            _CompCanvas.Children.Add(path4);
            _CompCanvas.Children.Add(path5);
            _CompCanvas.Children.Add(path1);

            _CompCanvas.Children.Add(_DrawCanvas);
            _CompCanvas.Children.Add(tpath);
            _CompCanvas.Children.Add(_pathClose);
            DrawTopRotator();////处于组合关系的顶部比例绘制完  再加下边的条件

            //根据图元的组合和添加关系，能够用如下的表示式表示当前的顶部
            CombinedGeometry tCombLfUp = new CombinedGeometry(GeometryCombineMode.Union, DrawCompassLeft(), DrawCompassTop());
            CombinedGeometry tCombRtPncl = new CombinedGeometry(GeometryCombineMode.Union, tRecGeoPencil, DrawCompassRight());
            CombinedGeometry tUpPncl = new CombinedGeometry(GeometryCombineMode.Union, tCombRtPncl, DrawPencial());
            CombinedGeometry tUpLink = new CombinedGeometry(GeometryCombineMode.Union, tUpPncl, DrawCompassLink());
            CombinedGeometry tAllCom = new CombinedGeometry(GeometryCombineMode.Union, tCombLfUp, tUpLink);
            Path tAllPath = new Path();
            tAllPath.Data = tAllCom;
            tAllPath.Fill = new SolidColorBrush(tColor);
            _CompCanvas.Children.Add(tAllPath);

            // Hit areas: rotate is the right leg, pencil rectangle and pencil minus the linkage;
            // move is the left leg and top; radius is the linkage. A transparent fill, unlike
            // none, lets them receive input.
            _pathRotato.Data = new CombinedGeometry(GeometryCombineMode.Exclude, tUpPncl, DrawCompassLink());

            _pathRotato.Fill = new SolidColorBrush(Colors.Transparent);
            _pathMove.Data = tCombLfUp;
            _pathMove.Fill = new SolidColorBrush(Colors.Transparent);
            _pathRadius.Data = DrawCompassLink();
            _pathRadius.Fill = new SolidColorBrush(Colors.Transparent);

            _CompCanvas.Children.Add(_pathRotato);
            _CompCanvas.Children.Add(_pathMove);
            _CompCanvas.Children.Add(_pathRadius);

            Path path6 = new Path();

            Rect tCenterRectangle = new Rect();
            // An image-filled box positioned on the linkage with the same Angle terms the linkage
            // uses, so it follows the legs as they open.
            tCenterRectangle.Location = new Point(CenterX + 35 * Math.Sin(Angle) + 171 * Math.Cos(Angle), Bottom - 97 * Math.Sin(Angle) - 40 * Math.Cos(Angle));
            tCenterRectangle.Width = (CenterX + 52 * Math.Sin(Angle) + 178 * Math.Cos(Angle)) - (CenterX + 35 * Math.Sin(Angle) + 171 * Math.Cos(Angle));
            tCenterRectangle.Height = (Bottom - 85 * Math.Sin(Angle) - 45 * Math.Cos(Angle)) - (Bottom - 97 * Math.Sin(Angle) - 40 * Math.Cos(Angle)) + 10;
            path6.Data = new RectangleGeometry(tCenterRectangle);
            path6.Fill = new ImageBrush((ImageSource)FindResource(StringResources.HCZ));
            _CompCanvas.Children.Add(path6);

            _textRadius.Background = Brushes.Transparent;
            // Places the value text over the top piece, centred on the frame's middle; the unit
            // label sits just to its right.
            _textRadius.Margin = new Thickness((_RtCompass.Left + _RtCompass.Right) / 2 - 20, _RtCompass.Top + 40 + 12, 0, 0);
            _textRadius.Width = 40;
            _textRadius.Height = 20;
            _textRadius.TextAlignment = TextAlignment.Center;

            _textRadiusMeasu.Background = Brushes.Transparent;
            _textRadiusMeasu.Margin = new Thickness((_RtCompass.Left + _RtCompass.Right) / 2 + 12, _RtCompass.Top + 40 + 20, 0, 0);
            _textRadiusMeasu.Width = 20;
            _textRadiusMeasu.Height = 20;
            _textRadiusMeasu.TextAlignment = TextAlignment.Center;


            _textRadiusMeasu.Text = StringResources.CM;

        }

        #region 优化
        public void SetWidth(double tWidth)
        {
            _RtCompass.Width = tWidth;
        }
        public void SetHeight(double tHeight)
        {
            _RtCompass.Height = tHeight;
        }
        /// <summary>
        /// A pentagon 60 wide starting 40 below the top, with straight sides for 45 that then meet
        /// in a point 90 below its top edge, where the legs join.
        /// </summary>
        protected PathGeometry DrawCompassTop()
        {
            double x = (_RtCompass.Left + _RtCompass.Right) / 2;
            double up = _RtCompass.Top;
            double down = _RtCompass.Bottom;


            PathGeometry tReturn = new PathGeometry();
            ArrayList aPlist = new ArrayList();
            aPlist.Add(new Point(x + 30, up + 40));
            aPlist.Add(new Point(x + 30, up + 40 + 45));
            aPlist.Add(new Point(x, up + 40 + 90));
            aPlist.Add(new Point(x - 30, up + 40 + 45));
            aPlist.Add(new Point(x - 30, up + 40));
            tReturn = CreatPathGeoTrianle(aPlist);
            return tReturn;
        }
        /// <summary>
        /// Quadrilateral from the hinge 85 below the top down to the left tip. With x = (r + 2) − 2
        /// = r, the tip at x − r lands at 0, the frame's Left/Bottom, which is why rotation pivots
        /// there.
        /// </summary>
        protected PathGeometry DrawCompassLeft()//上面铅笔左边的支撑腿
        {
            double x = (_RtCompass.Left + _RtCompass.Right) / 2 - 2;
            double up = _RtCompass.Top + 40 + 45;
            double down = _RtCompass.Bottom;


            PathGeometry tRet = new PathGeometry();
            ArrayList aPlist = new ArrayList();
            aPlist.Add(new Point(x - 18 * Math.Sin(Angle), up - 18 * Math.Cos(Angle)));
            aPlist.Add(new Point(x, up));
            aPlist.Add(new Point(x - _dRadius, down));
            aPlist.Add(new Point(x - 18 * Math.Sin(Angle) - 215 * Math.Cos(Angle), down - 50 * Math.Sin(Angle) - 18 * Math.Cos(Angle)));
            tRet = CreatPathGeoTrianle(aPlist);
            return tRet;
        }
        /// <summary>
        /// Right leg from the hinge to the point where the linkage meets it, using 195·cos(Angle)
        /// and 70·sin(Angle) offsets along the leg.
        /// </summary>
        protected PathGeometry DrawCompassRight()//上面右边的支撑腿
        {
            double x = (_RtCompass.Left + _RtCompass.Right) / 2 + 2;
            double up = _RtCompass.Top + 40 + 45;
            double down = _RtCompass.Bottom;


            PathGeometry tRet = new PathGeometry();
            ArrayList aPlist = new ArrayList();
            aPlist.Add(new Point(x + 18 * Math.Sin(Angle), up - 18 * Math.Cos(Angle)));
            aPlist.Add(new Point(x, up));
            aPlist.Add(new Point(x + 195 * Math.Cos(Angle), down - 70 * Math.Sin(Angle)));
            aPlist.Add(new Point(x + 18 * Math.Sin(Angle) + 195 * Math.Cos(Angle), down - 70 * Math.Sin(Angle) - 18 * Math.Cos(Angle)));
            tRet = CreatPathGeoTrianle(aPlist);
            return tRet;
        }
        /// <summary>
        /// Quadrilateral joining the right leg to the pencil part; it also serves as the radius
        /// drag handle.
        /// </summary>
        protected PathGeometry DrawCompassLink()//中间连杆
        {
            double x = (_RtCompass.Left + _RtCompass.Right) / 2 + 2;
            double down = _RtCompass.Bottom;


            PathGeometry tRet = new PathGeometry();
            ArrayList aPlist = new ArrayList();
            aPlist.Add(new Point(x + 18 * Math.Sin(Angle) + 145 * Math.Cos(Angle), down - 120 * Math.Sin(Angle) - 18 * Math.Cos(Angle)));
            aPlist.Add(new Point(x + 68 * Math.Sin(Angle) + 167 * Math.Cos(Angle), down - 98 * Math.Sin(Angle) - 68 * Math.Cos(Angle)));
            aPlist.Add(new Point(x + 56 * Math.Sin(Angle) + 190 * Math.Cos(Angle), down - 75 * Math.Sin(Angle) - 56 * Math.Cos(Angle)));
            aPlist.Add(new Point(x + 18 * Math.Sin(Angle) + 195 * Math.Cos(Angle), down - 70 * Math.Sin(Angle) - 18 * Math.Cos(Angle)));
            tRet = CreatPathGeoTrianle(aPlist);
            return tRet;
        }
        /// <summary>
        /// Pencil outline whose tip, at x + 265·cos(Angle) with x = r + 4, reaches 2r + 4, the
        /// frame's right edge, so the tips are exactly Width apart and DrawArc can use Width as the
        /// radius. A second open figure near the tip is appended to tRet.Figures, which
        /// tFigureCollection refers to.
        /// </summary>
        protected PathGeometry DrawPencial()//下面铅笔支撑杆
        {
            double x = (_RtCompass.Left + _RtCompass.Right) / 2 + 2;
            double down = _RtCompass.Bottom;

            PathGeometry tRet = new PathGeometry();
            PathFigureCollection tFigureCollection = new PathFigureCollection();
            ArrayList aPlist = new ArrayList();
            aPlist.Add(new Point(x + 48 * Math.Sin(Angle) + 133 * Math.Cos(Angle), down - 132 * Math.Sin(Angle) - 48 * Math.Cos(Angle)));
            aPlist.Add(new Point(x + 74 * Math.Sin(Angle) + 145 * Math.Cos(Angle), down - 120 * Math.Sin(Angle) - 74 * Math.Cos(Angle)));
            aPlist.Add(new Point(x + 26 * Math.Sin(Angle) + 243 * Math.Cos(Angle), down - 22 * Math.Sin(Angle) - 26 * Math.Cos(Angle)));
            aPlist.Add(new Point(x + 265 * Math.Cos(Angle), down));
            aPlist.Add(new Point(x + 231 * Math.Cos(Angle), down - 34 * Math.Sin(Angle)));
            tRet = CreatPathGeoTrianle(aPlist);
            tFigureCollection = tRet.Figures;
            PathFigure tPathFigure = new PathFigure();
            PathSegmentCollection segements = new PathSegmentCollection();
            tPathFigure.StartPoint = new Point(x + 231 * Math.Cos(Angle), down - 34 * Math.Sin(Angle));
            segements.Add(new LineSegment(new Point(x + 7.5 * Math.Sin(Angle) + 227.5 * Math.Cos(Angle), down - 37.5 * Math.Sin(Angle) - 7.5 * Math.Cos(Angle)), true));
            segements.Add(new LineSegment(new Point(x + 8.5 * Math.Sin(Angle) + 242.5 * Math.Cos(Angle), down - 22.5 * Math.Sin(Angle) - 8.5 * Math.Cos(Angle)), true));
            segements.Add(new LineSegment(new Point(x + 23.5 * Math.Sin(Angle) + 235.5 * Math.Cos(Angle), down - 29.5 * Math.Sin(Angle) - 23.5 * Math.Cos(Angle)), true));
            segements.Add(new LineSegment(new Point(x + 26 * Math.Sin(Angle) + 243 * Math.Cos(Angle), down - 22 * Math.Sin(Angle) - 26 * Math.Cos(Angle)), true));
            tPathFigure.Segments = segements;
            tFigureCollection.Add(tPathFigure);
            return tRet;
        }
        /// <summary>
        /// Shows the tip spacing divided by 50, cut (not rounded) to two decimals: r = 200 gives
        /// 404 / 50 = 8.08, and a spacing of 70.6 gives 1.412 → 1.41.
        /// </summary>
        protected void DrawRadius()
        {
            double dVisiRadius = (_dRadius * 2 + 4) / 50;
            _CompCanvas.Children.Remove(_textRadius);
            dVisiRadius = (int)(dVisiRadius * 100) / 100.00;
            _textRadius.Text = dVisiRadius + "";
            _CompCanvas.Children.Add(_textRadius);
        }

        /// <summary>
        /// Draws the top stem as a zig-zag outline of three bars over the 40-high strip above the
        /// top piece.
        /// </summary>
        private void DrawTopRotator()//绘制顶部旋转及粗细定杆
        {
            double x = (_RtCompass.Left + _RtCompass.Right) / 2;
            //绘制粗细定杆
            PathFigure fig = new PathFigure();
            PathSegmentCollection psc = new PathSegmentCollection();
            fig.StartPoint = new Point(x - 3.6, _RtCompass.Top);
            psc.Add(new LineSegment(new Point(x - 3.6, _RtCompass.Top + 40), true));
            psc.Add(new LineSegment(new Point(x - 1.2, _RtCompass.Top + 40), true));
            psc.Add(new LineSegment(new Point(x - 1.2, _RtCompass.Top), true));
            psc.Add(new LineSegment(new Point(x + 1.2, _RtCompass.Top), true));
            psc.Add(new LineSegment(new Point(x + 1.2, _RtCompass.Top + 40), true));
            psc.Add(new LineSegment(new Point(x + 3.6, _RtCompass.Top + 40), true));
            psc.Add(new LineSegment(new Point(x + 3.6, _RtCompass.Top), true));

            fig.Segments = psc;
            Path path = new Path();
            PathFigureCollection figs = new PathFigureCollection();
            figs.Add(fig);
            PathGeometry tPathGeometry = new PathGeometry();
            tPathGeometry.Figures = figs;
            path.Data = tPathGeometry;
            path.Stroke = Brushes.Black;
            _CompCanvas.Children.Add(path);
        }
        /// <summary>
        /// Builds one closed polygon from a list of Points, with lines to each later point and back
        /// to the first. The list must hold only Point values and at least one of them, or the cast
        /// or pt[0] throws.
        /// </summary>
        public PathGeometry CreatPathGeoTrianle(ArrayList points)
        {
            Point[] pt = (Point[])points.ToArray(typeof(Point));
            PathGeometry rgn = new PathGeometry();
            PathFigureCollection figs = new PathFigureCollection();
            PathFigure pf = new PathFigure();
            PathSegmentCollection collection = new PathSegmentCollection();
            pf.StartPoint = pt[0];

            for (int i = 0; i < pt.GetLength(0) - 1; i++)
                collection.Add(new LineSegment(pt[i + 1], true));

            collection.Add(new LineSegment(pt[0], true));
            pf.Segments = collection;
            figs.Add(pf);
            rgn.Figures = figs;

            return rgn;
        }
        #endregion

    }
}
