/*
 * Draws a semicircular protractor with degree scales, two draggable angle handles and a drag band
 * for tracing arcs. It also moves, rotates, scales or removes that protractor in response to
 * pointer input. All visuals live in one inner canvas whose RenderTransform is the shared _Matrix,
 * so the geometry stays in fixed local coordinates with the center at (230, 230). Mouse and touch
 * handlers both forward to the same three routines. MouseEventDown hit-tests the press in local
 * coordinates and stores a mode in _pathtype. MouseEventMove acts on that mode using _OldPoint
 * deltas, and MouseEventUp commits a traced arc or removes the protractor, then resets the mode to
 * Null. While a touch is down, the mouse handlers do nothing, so touch-promoted mouse events are
 * not handled twice.
 */
using SymeRo.DrawViewShape;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

/*
*****文件名：Protractor.cs
*****文件功能：量角器相关，包含：
绘制量角器及刻度；
拖动量角器内部可以移动量角器；
拖动量角器上的图标可以旋转、缩放或关闭量角器；
拖动角标测量角度，沿弧线拖动可画出圆弧
*/

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// A Canvas that owns the whole protractor. Its only child is _ProCanvas, and all pointer input
    /// arrives through handlers attached to that child.
    /// </summary>
    class Protractor : Canvas
    {
        #region 成员变量

        #region 父、子Canvas变量

        /// <summary>
        /// Holds every drawn part and receives all input events. Its RenderTransform carries every
        /// move, rotation and scale, so shapes inside never need rebuilding after a transform.
        /// </summary>
        Canvas _ProCanvas;//量角器的父Canvas
        Canvas _ScaleCanvas;//量角器匾的内容Canvas
        Canvas _RotatorCanvas;//量角器的旋转Canvas
        /// <summary>
        /// Holds only the live preview arc during a ring drag. It is cleared on every move and
        /// again on release, before the arc is committed.
        /// </summary>
        Canvas _ArcCanvas;

        #endregion

        #region 绘制量角器的静态变量

        /// <summary>
        /// Only ever set to false here. While false, handle angles are clamped to the upper half
        /// and traced arcs are limited to it.
        /// </summary>
        bool _bRound;//是否整圆

        /// <summary>
        /// 230 px, derived from the 460 px width in InitProtractor; all other radii are fractions
        /// of it.
        /// </summary>
        double _dRadius;//半径
        double _dcenterradius;
        double _dhandleradius;
        /// <summary>
        /// Inner and outer radius of the band where a press starts arc tracing, 222.33 px and
        /// 237.67 px when the radius is 230.
        /// </summary>
        double _dWriterInSRadius;//绘制时内曲线半径
        double _dWriterOutSRadius;//绘制时外曲线半径

        /// <summary>
        /// Handle angles in degrees, measured on screen with y pointing down: 0 is to the right and
        /// -90 is straight up. When not a full circle they stay within [-180, 0].
        /// </summary>
        double _dMeasAngle;
        double _dZaroAngle;

        /// <summary>
        /// Local layout box. Height stays 0 until DrawHalfProtractor sets it to 235, which puts
        /// Bottom 5 px below the baseline.
        /// </summary>
        Rect _RtProtrator;//量角器Rect

        /// <summary>
        /// (230, 230) in _ProCanvas coordinates. It is the pivot for every scale line, label,
        /// handle and arc.
        /// </summary>
        Point _ptCenter;//量角器中心

        Path _pathRotato;//中心上图标
        Path _pathMove;//左边图标
        Path _pathScale;//右边图标

        Path _pathZearo;//零度角标
        Path _pathMeasure;//测量角标

        #endregion

        #region 拖动、旋转时变量

        /// <summary>
        /// Mode chosen on press and read by each later move and by the release. MouseEventUp resets
        /// it to Null.
        /// </summary>
        PathType _pathtype;//拖动的路径

        /// <summary>
        /// Centres of the two handle dots in local coordinates, always 15 px outside the radius.
        /// MouseEventDown hit-tests against them.
        /// </summary>
        Point _ptEllipseMeasu;
        Point _ptEllipseZearo;

        /// <summary>
        /// End points of the latest preview arc, in local coordinates. AddArc reads them on
        /// release.
        /// </summary>
        Point _ptArcStart;
        Point _ptArcEnd;

        /// <summary>
        /// Matrix is a value type, so each change to _Matrix is written back into
        /// _MatrixTransform.Matrix before it has any effect on screen.
        /// </summary>
        Matrix _Matrix;
        MatrixTransform _MatrixTransform;

        /// <summary>
        /// Shows the unsigned difference between the two handle angles.
        /// </summary>
        TextBlock textLength;   //角度值显示

        /// <summary>
        /// Zeroed on every press and incremented by Get_bClock, so the arc direction is decided
        /// once per drag.
        /// </summary>
        int _nClick;
        /// <summary>
        /// Both points are in this canvas's coordinates, outside the render transform; _OldPoint
        /// moves forward after each applied step so deltas stay incremental.
        /// </summary>
        Point _DownPoint;//用于记录按下时的点
        Point _OldPoint;//用于记录上一个点

        /// <summary>
        /// Arc direction flag. Get_bClock sets it on the first move of a ring drag, and
        /// AddArcCanvas may change it again in half mode.
        /// </summary>
        bool _bColorDraw;
        #endregion

        #region Touch相关
        /// <summary>
        /// True between TouchDown and TouchUp; the mouse handlers test it and skip their work while
        /// it is set.
        /// </summary>
        bool _touchIsDown;
        #endregion 
        #endregion
        /// <summary>
        /// InitProtractor draws all parts and attaches the handlers before the transform exists.
        /// The transform is then set so the local origin (the top-left of the 460 px box) lands at
        /// (550, 350).
        /// </summary>
        public Protractor()
        {

            //创建Canvas 
            _ProCanvas = new Canvas();
            _ScaleCanvas = new Canvas();
            _RotatorCanvas = new Canvas();
            _ArcCanvas = new Canvas();

            _pathRotato = new Path();
            _pathMove = new Path();
            _pathScale = new Path();
            _pathZearo = new Path();
            _pathMeasure = new Path();

            textLength = new TextBlock();
            _nClick = 0;

            //初始化量角器默认参数
            InitProtractor();

            //设置量角器位置
            _Matrix = new Matrix();
            _Matrix.Translate(550, 350);//550,350为量角器在画布中的位置

            _MatrixTransform = new MatrixTransform();
            _MatrixTransform.Matrix = _Matrix;
            // Until this assignment the inner canvas is drawn untransformed.
            _ProCanvas.RenderTransform = _MatrixTransform;

        }

        //初始化量角器默认参数
        private void InitProtractor()
        {
            _bRound = false;
            _touchIsDown = false;
            _RtProtrator = new Rect();

            _dMeasAngle = 0;
            _dZaroAngle = 0;

            _RtProtrator.X = 0;
            _RtProtrator.Y = 0;
            _RtProtrator.Width = 460;

            // With width 460: radius 230, handle ring 187.83, inner disc 153.33, band from 222.33
            // to 237.67.
            _dRadius = _RtProtrator.Width / 2;
            _dhandleradius = _dRadius * 49 / 60;
            _dcenterradius = _dRadius * 2 / 3;
            _dWriterInSRadius = _dRadius * 29 / 30;
            _dWriterOutSRadius = _dRadius * 31 / 30;
            _ptCenter = new Point(_RtProtrator.Left + _dRadius, _RtProtrator.Top + _dRadius);

            // Both handles start at the same place, (475, 230): angle 0, 15 px beyond the right
            // end of the baseline.
            _ptEllipseMeasu = new Point(_ptCenter.X + _dRadius + 5 + 10, _ptCenter.Y);
            _ptEllipseZearo = new Point(_ptCenter.X + _dRadius + 5 + 10, _ptCenter.Y);

            // The inner canvas is added before drawing so everything built later ends up inside
            // this control.
            this.Children.Add(_ProCanvas);
            CreatProtractor(_bRound);
            //鼠标事件
            _ProCanvas.MouseLeftButtonDown += ProCanvas_MouseLeftButtonDown;
            _ProCanvas.MouseLeftButtonUp += ProCanvas_MouseLeftButtonUp;
            _ProCanvas.MouseMove += ProCanvas_MouseMove;

            //Touch面板事件
            _ProCanvas.TouchDown += ProCanvas_TouchDown;
            _ProCanvas.TouchMove += ProCanvas_TouchMove;
            _ProCanvas.TouchUp += ProCanvas_TouchUp;
        }

        private void ProCanvas_TouchUp(object sender, TouchEventArgs e)
        {
            _touchIsDown = false;
            // Touch positions are taken relative to this canvas, like mouse positions, so both
            // feed the same coordinate space into the shared routines.
            TouchPoint touch = e.GetTouchPoint(this);
            Point point = new Point(touch.Position.X, touch.Position.Y);
            MouseEventUp(point, 1);
            _ProCanvas.ReleaseStylusCapture();
            e.Handled = true;
        }

        private void ProCanvas_TouchMove(object sender, TouchEventArgs e)
        {
            TouchPoint touch = e.GetTouchPoint(this);
            Point point = new Point(touch.Position.X, touch.Position.Y);
            MouseEventMove(point, _touchIsDown, 1);
            e.Handled = true;
        }

        private void ProCanvas_TouchDown(object sender, TouchEventArgs e)
        {
            // The flag is raised before forwarding, so mouse events that WPF promotes from this
            // touch are ignored by the mouse handlers.
            _touchIsDown = true;
            TouchPoint touch = e.GetTouchPoint(this);
            Point point = new Point(touch.Position.X, touch.Position.Y);
            MouseEventDown(point, 1);
            // Capturing the touch device keeps move and up events arriving even when the finger
            // leaves the painted area.
            _ProCanvas.CaptureTouch(e.TouchDevice);
            e.Handled = true;
        }
        /// <summary>
        /// Straight-line distance between two points.
        /// </summary>
        private double PtdisPt(Point pt1, Point pt2)
        {
            return Math.Sqrt((pt1.X - pt2.X) * (pt1.X - pt2.X) + (pt1.Y - pt2.Y) * (pt1.Y - pt2.Y));
        }
        /// <summary>
        /// 左键按下
        /// </summary>
        void ProCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Skipped while a touch is active, because the touch handlers already forwarded the
            // same gesture.
            if (_touchIsDown == false)
            {
                Point pt = e.GetPosition(this);
                MouseEventDown(pt, 1);
                _ProCanvas.CaptureMouse();
            }
            e.Handled = true;
        }
        /// <summary>
        /// 移动
        /// </summary>
        void ProCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (_touchIsDown == false)
            {
                Point pt = e.GetPosition(this);
                Boolean mouseDown = false;
                // The move handler also fires with no button down. In that case MouseEventMove
                // gets false and does nothing.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    mouseDown = true;
                }
                MouseEventMove(pt, mouseDown, 1);
            }
            e.Handled = true;
        }
        /// <summary>
        /// 左键弹起
        /// </summary>
        void ProCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_touchIsDown == false)
            {
                Point pt = e.GetPosition(this);
                MouseEventUp(pt, 1);
                _ProCanvas.ReleaseMouseCapture();
            }
            e.Handled = true;
        }
        /// <summary>
        /// Chooses the drag mode. It starts from the press point converted into local coordinates,
        /// so the checks compare against untransformed geometry and radii whatever the current
        /// move, rotation or scale.
        /// </summary>
        private void MouseEventDown(Point tPoint, Int32 iFlag)
        {
            _DownPoint = tPoint;
            _OldPoint = tPoint;
            _nClick = 0;

            Point ptNew = this.TranslatePoint(tPoint, _ProCanvas);
            double distance = PtdisPt(ptNew, _ptCenter);

            //量角器旋转框
            if (_pathRotato.Data.FillContains(ptNew))
                _pathtype = PathType.pathrotato;
            else if (_pathScale.Data.FillContains(ptNew))//量角器放大框
                _pathtype = PathType.pathScale;
            else if (_pathMove.Data.FillContains(ptNew))//量角器关闭框
                _pathtype = PathType.closeRuler;
            else if (distance > _dWriterInSRadius && distance < _dWriterOutSRadius)//量角器弧形半径距离内
            {
                _pathtype = PathType.pathUWrite;
                _nClick = 0;
            }
            else if (distance < _dWriterInSRadius)//移动整个量角器
                _pathtype = PathType.pathmove;

            // The handle checks run after the branches above and override them within 5 px of a
            // dot. The measuring handle is tested last, so it wins when both dots coincide, as
            // they do at start.
            double distanceZero = PtdisPt(ptNew, _ptEllipseZearo);
            if (distanceZero < 5)
            {
                _pathtype = PathType.pathZearo;
            }
            double distanceMeasure = PtdisPt(ptNew, _ptEllipseMeasu);
            if (distanceMeasure < 5)
            {
                _pathtype = PathType.pathMeasure;
            }

        }
        /// <summary>
        /// Does nothing unless the button or touch is held. Each mode works from the difference
        /// between tPoint and _OldPoint, so it changes the protractor step by step.
        /// </summary>
        private void MouseEventMove(Point tPoint, Boolean bPress, Int32 iFlag)
        {
            if (bPress == true)
            {
                switch (_pathtype)
                {
                    case PathType.pathmove://移动量角器
                        {
                            // The delta is in outer coordinates and Translate appends, so the
                            // protractor follows the pointer whatever its rotation or scale.
                            double x1 = tPoint.X - _OldPoint.X;
                            double y1 = tPoint.Y - _OldPoint.Y;
                            _Matrix.Translate(x1, y1);
                            // Writing the struct back is what makes the change visible; changing
                            // _Matrix alone does nothing on screen.
                            _MatrixTransform.Matrix = _Matrix;
                            _ProCanvas.RenderTransform = _MatrixTransform;
                            _OldPoint = tPoint;
                            break;
                        }
                    case PathType.pathrotato://旋转量角器
                        {
                            // Signed angle, in degrees, swept by the pointer around the on-screen
                            // center (the local center passed through _Matrix). It is positive
                            // when the pointer moves clockwise on screen.
                            double angle = GetRotateAngle(_OldPoint, tPoint, new Point(_dRadius, _dRadius));
                            _OldPoint = tPoint;
                            Point ptCtent = _Matrix.Transform(new Point(_dRadius, _dRadius));
                            // RotateAt also works clockwise on screen for a positive angle, so the
                            // protractor turns with the pointer about its current on-screen
                            // center.
                            _Matrix.RotateAt(angle, ptCtent.X, ptCtent.Y);
                            _MatrixTransform.Matrix = _Matrix;
                            _ProCanvas.RenderTransform = _MatrixTransform;

                            break;
                        }
                    case PathType.pathScale://放大缩小量角器
                        {
                            // The scale factor is the ratio of the pointer's new to old distance
                            // from the on-screen center. For example, going from 100 to 110 px
                            // gives 1.1.
                            Point ptCtent = _Matrix.Transform(new Point(_dRadius, _dRadius));
                            double d1 = Classes_2_point_distance.Distance(_OldPoint, ptCtent);
                            double d2 = Classes_2_point_distance.Distance(tPoint, ptCtent);
                            // The step is dropped when the pointer is within 50 px of the center.
                            // _OldPoint is not advanced then, so the next step measures from the
                            // last applied point.
                            if (d2 < 50) break;//最小可以是100px

                            // Prepending scales in local coordinates about the local center (230,
                            // 230), so the center stays where it is on screen.
                            _Matrix.ScaleAtPrepend(d2 / d1, d2 / d1, (double)_dRadius, (double)_dRadius);
                            _MatrixTransform.Matrix = _Matrix;
                            _ProCanvas.RenderTransform = _MatrixTransform;

                            _OldPoint = tPoint;
                            break;
                        }
                    case PathType.pathMeasure://旋转量角器测量角标
                        {
                            // The pointer's turning angle is added to the handle angle. Angle
                            // differences do not change under rotation, so this works whatever the
                            // protractor's orientation.
                            double angle = GetRotateAngle(_OldPoint, tPoint, new Point(_dRadius, _dRadius));
                            _OldPoint = tPoint;
                            _dMeasAngle += angle;
                            // In half mode the handle stops at the two ends of the upper
                            // semicircle. For example, a total of -200 is held at -180, the left
                            // end.
                            if (!_bRound)
                            {
                                if (_dMeasAngle > 0)
                                    _dMeasAngle = 0;
                                else if (_dMeasAngle < -180)
                                    _dMeasAngle = -180;
                            }
                            double radian = (this._dMeasAngle * Math.PI) / 180;

                            // The dot is placed 245 px (radius + 15) from the center along the
                            // angle. For example, -90 gives (230, -15), just above the top.
                            _ptEllipseMeasu.X = _RtProtrator.Left + _dRadius + (_dRadius + 5 + 10) * Math.Cos(radian);
                            _ptEllipseMeasu.Y = _RtProtrator.Top + _dRadius + (_dRadius + 5 + 10) * Math.Sin(radian);

                            DrawMeasure();
                            break;
                        }
                    case PathType.pathZearo://旋转量角器0度角标
                        {
                            // Same steps as the measuring handle above, applied to the zero
                            // handle; both end by redrawing both handles and the text.
                            double angle = GetRotateAngle(_OldPoint, tPoint, new Point(_dRadius, _dRadius));
                            _OldPoint = tPoint;
                            _dZaroAngle += angle;
                            if (!_bRound)
                            {
                                if (_dZaroAngle > 0)
                                    _dZaroAngle = 0;
                                else if (_dZaroAngle < -180)
                                    _dZaroAngle = -180;
                            }
                            double radian = (this._dZaroAngle * Math.PI) / 180;

                            _ptEllipseZearo.X = _RtProtrator.Left + _dRadius + (_dRadius + 5 + 10) * Math.Cos(radian);
                            _ptEllipseZearo.Y = _RtProtrator.Top + _dRadius + (_dRadius + 5 + 10) * Math.Sin(radian);
                            DrawMeasure();
                            break;
                        }
                    case PathType.pathUWrite://量角器弧形
                        {
                            // The press point is converted every time, so the preview always runs
                            // from where the drag began to the current pointer rather than growing
                            // step by step.
                            Point ptDown = this.TranslatePoint(_DownPoint, _ProCanvas);
                            Point ptMove = this.TranslatePoint(tPoint, _ProCanvas);
                            Get_bClock(ptMove);
                            AddArcCanvas(ptDown, ptMove);
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        void MouseEventUp(Point tPoint, Int32 iFlag)
        {
            switch (_pathtype)
            {
                case PathType.pathUWrite://量角器弧形
                    {
                        // The preview is removed first so that only the committed shape remains
                        // after release.
                        _ArcCanvas.Children.Clear();
                        AddArc();
                        break;
                    }
                case PathType.closeRuler://关闭量角器
                    {
                        // Removes the first Protractor found in the current page's cache layer.
                        // The break is required because changing the collection inside foreach
                        // would throw on the next iteration.
                        foreach (var v in FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children)
                        {
                            if (v is Protractor)
                            {
                                FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Remove((UIElement)v);
                                break;
                            }
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }



            }
            // Resetting here means a later press that matches no hit zone starts with no mode,
            // instead of repeating the last drag.
            _pathtype = PathType.Null;
        }

        /// <summary>
        /// 生成量角器
        /// </summary>
        private void CreatProtractor(Boolean bround)
        {
            #region 量角器路径
            // Each icon is a circle of diameter radius/10 (23 px). The rotate icon is centred at
            // about (230, 95.8), above the center on the vertical axis.
            Rect rtrotato = new Rect(_ptCenter.X - _dRadius / 20, _ptCenter.Y - _dRadius * 19 / 30, _dRadius / 10, _dRadius / 10);
            _pathRotato.Data = new EllipseGeometry(rtrotato);
            _pathRotato.Fill = new ImageBrush(FindResource(TeachingTrans.ImgFullPath + @"teachProtractor/teachProtractor_rotate.png") as ImageSource);

            // The scale icon is centred at (345, 218.5) and the left icon at (115, 218.5), half a
            // radius either side of the center, just above the baseline.
            Rect rtScalemove = new Rect(_ptCenter.X - _dRadius / 20 + _dRadius / 2, _ptCenter.Y - _dRadius / 10, _dRadius / 10, _dRadius / 10);
            _pathScale.Data = new EllipseGeometry(rtScalemove);
            _pathScale.Fill = new ImageBrush(FindResource(TeachingTrans.ImgFullPath + @"teachProtractor/teachProtractor_scale.png") as ImageSource);

            Rect rtMove = new Rect(_ptCenter.X - _dRadius / 20 - _dRadius / 2, _ptCenter.Y - _dRadius / 10, _dRadius / 10, _dRadius / 10);
            _pathMove.Data = new EllipseGeometry(rtMove);
            _pathMove.Fill = new ImageBrush(FindResource(TeachingTrans.ImgFullPath + @"teachProtractor/teachProtractor_move.png") as ImageSource);
            #endregion

            //中心绘图区
            Path path = new Path();
            // Half ring between 222.33 and 237.67 px, made by cutting the inner half-disc out of
            // the outer one. Its faint fill gives the arc-tracing band something to receive hits.
            path.Data = new CombinedGeometry(GeometryCombineMode.Exclude, CreatPartyPath(_dWriterOutSRadius), CreatPartyPath(_dWriterInSRadius));
            path.Fill = new SolidColorBrush(Color.FromArgb(20, 255, 255, 255));

            // All children are cleared first so a rebuild starts empty; the sub-canvases go in
            // before the body, so the body paints above them.
            _ProCanvas.Children.Clear();
            _ProCanvas.Children.Add(path);
            _ProCanvas.Children.Add(_ScaleCanvas);
            _ProCanvas.Children.Add(_RotatorCanvas);
            _ProCanvas.Children.Add(_ArcCanvas);

            //绘制量角器刻度
            DrawHalfProtractor();

            //绘制量角器0度和测角度
            DrawMeasure();
        }

        /// <summary>
        /// 绘制量角度刻度
        /// </summary>
        private void DrawHalfProtractor()
        {
            Color color1 = Color.FromArgb(100, 60, 60, 255);//量角器本体外圈
            Color color2 = Color.FromArgb(100, 220, 220, 255);//量角器本体内圈
            Color color3 = Color.FromArgb(100, 110, 110, 255);
            // Must be set before CreatHandlePartyPath below, which uses Bottom to extend the
            // outline 5 px below the baseline.
            _RtProtrator.Height = 235;
            Path path1 = new Path();
            // Layers from the inside out: a disc to 153.33 px, a half ring from 153.33 to 230, an
            // outline with a transparent stroke, then bands from 187.83 to 207 and from 168.67 to
            // 187.83.
            path1.Data = CreatPartyPath(_dcenterradius);
            path1.Fill = new SolidColorBrush(Color.FromArgb(150, 238, 238, 238));

            Path path2 = new Path();
            path2.Data = new CombinedGeometry(GeometryCombineMode.Exclude, CreatPartyPath(_dRadius), CreatPartyPath(_dcenterradius));
            path2.Fill = new SolidColorBrush(Color.FromArgb(150, 238, 238, 238));


            Path path3 = new Path();
            path3.Data = CreatHandlePartyPath(_dRadius);
            path3.StrokeThickness = 0.9;
            path3.Stroke = Brushes.Transparent;
            _ProCanvas.Children.Add(path1);
            _ProCanvas.Children.Add(path2);
            _ProCanvas.Children.Add(path3);

            Path path4 = new Path();
            path4.Data = new CombinedGeometry(GeometryCombineMode.Exclude, CreatPartyPath(_dRadius * 9 / 10), CreatPartyPath(_dhandleradius));
            path4.Stroke = Brushes.Transparent;
            path4.Fill = new SolidColorBrush(Color.FromArgb(150, 224, 224, 224));
            _ProCanvas.Children.Add(path4);

            Path path5 = new Path();
            path5.Data = new CombinedGeometry(GeometryCombineMode.Exclude, CreatPartyPath(_dhandleradius), CreatPartyPath(_dRadius * 22 / 30));
            path5.Stroke = Brushes.Transparent;
            path5.Fill = new SolidColorBrush(Color.FromArgb(150, 214, 214, 214));
            _ProCanvas.Children.Add(path5);

            // Scale lines and labels are drawn over the body layers.
            DrawMark(180);

            // The icons are added after the body and scale, so they render on top and their fills
            // take presses.
            _ProCanvas.Children.Add(_pathRotato);
            _ProCanvas.Children.Add(_pathScale);
            _ProCanvas.Children.Add(_pathMove);

            textLength.Background = Brushes.Transparent;
            // The text box is 76.67 × 23 with its top-left at (207, 207), centred horizontally
            // just above the bottom of the box.
            textLength.Margin = new Thickness(_RtProtrator.Left + _RtProtrator.Width / 2 - _dRadius / 10, _RtProtrator.Bottom - _dRadius / 10 - 5, 0, 0);
            textLength.Width = _dRadius / 3;
            textLength.Height = _dRadius / 10;
            textLength.TextAlignment = TextAlignment.Center;
            textLength.FontSize = 20;
            textLength.Foreground = new SolidColorBrush(Color.FromArgb(255, 37, 147, 251));

            // Removing before adding avoids adding the same element twice, which WPF rejects. It
            // also puts the text last, on top of the body.
            _ProCanvas.Children.Remove(textLength);
            double currentMeasureAngle = Math.Abs(_dMeasAngle - _dZaroAngle);
            // Shows the unsigned difference between the handle angles. DrawMeasure, called right
            // after in CreatProtractor, replaces this with a one-decimal format.
            textLength.Text = "左夹角：" + currentMeasureAngle.ToString() + "°";
            _ProCanvas.Children.Add(textLength);
        }

        /// <summary>
        /// 画量角器刻度
        /// </summary>
        protected void DrawMark(double markMax)
        {
            // Draws the scale for angles 0 to markMax. Here the angle runs counterclockwise on
            // screen because the y term is subtracted: 0 is to the right and 90 is straight up.
            // The loop bound markMax + 1 includes markMax itself, so 180 gives 19 ten-degree steps
            // and 181 one-degree ticks.
            Path p = new Path();
            PathGeometry aPath1 = new PathGeometry();
            PathFigureCollection figures = new PathFigureCollection();

            //外半径
            double outerRadius_1 = _dRadius / 7;//最短的刻度线
            // With radius 230: label rings at 180.17 and 197.42 px, ten-degree long lines from 207
            // px, one-degree ticks from 222.33 px, all running out to 230.
            double outerRadius_2 = _dRadius * 22 / 30;//30和10的刻度半径
            double outerRadius_3 = _dRadius * 4 / 5;//整十刻度的内半径
            double outerRadius_4 = _dRadius * 5 / 6;//整5刻度的内半径
            double outerRadius_5 = _dRadius * 9 / 10;
            double outerRadius_6 = _dRadius * 29 / 30;
            double outerTextRadius_1 = _dRadius * 47 / 60;
            double outerTextRadius_2 = _dRadius * 51.5 / 60;

            for (double i = 0; i < markMax + 1; i += 10)
            {
                double Radian = i * 3.14159 / 180;
                Point ptToWrite = new Point(_ptCenter.X + outerTextRadius_1 * Math.Cos(Radian),
                                                    _ptCenter.Y - outerTextRadius_1 * Math.Sin(Radian)
                                                    );
                Point ptRWrite = new Point(_ptCenter.X + outerTextRadius_2 * Math.Cos(Radian),
                                                   _ptCenter.Y - outerTextRadius_2 * Math.Sin(Radian)
                                                   );
                // Each ten-degree step also gets a long line from 32.86 to 168.67 px, drawn across
                // the body.
                figures.Add(CreatLineFigure(i, outerRadius_1, outerRadius_2));
                // This skip only matters for a full-circle scale, so the 360 label does not
                // overlap the 0 label.
                if (i == 360)
                    continue;

                Matrix MatrixText = new Matrix();
                MatrixTransform MatrixTransformText = new MatrixTransform();
                Point pt = _Matrix.Transform(new Point(ptToWrite.X, ptToWrite.Y));
                // Each label is rotated by 90 - i degrees: upright at 90, turned a quarter
                // clockwise at 0. The margins below then nudge the rotated box onto its ring
                // point.
                MatrixText.Rotate(90 - i);
                MatrixTransformText.Matrix = MatrixText;
                //每隔10度 显示内外两圈数字
                #region writer
                TextBlock tb1 = new TextBlock();
                tb1.Height = 12;
                tb1.Width = 20;
                tb1.RenderTransform = MatrixTransformText;
                tb1.Text = i.ToString();
                tb1.TextAlignment = TextAlignment.Center;
                tb1.Background = Brushes.Transparent;
                if (i < 90)
                    tb1.Margin = new Thickness(ptToWrite.X - 8 + 10 * Math.Sin(Math.PI / 180 * (90 - i)) + Math.Cos(Math.PI / 180 * (90 - i)), ptToWrite.Y - 8, 0, 0);
                else
                    tb1.Margin = new Thickness(ptToWrite.X - 8 + 4 * Math.Sin(Math.PI / 180 * (90 - i)), ptToWrite.Y - 8 + 12 * Math.Sin(Math.PI / 180 * (i - 90)), 0, 0);
                tb1.Foreground = new SolidColorBrush(Color.FromArgb(150, 136, 136, 136));

                _ProCanvas.Children.Add(tb1);

                TextBlock tb2 = new TextBlock();
                tb2.Height = 12;
                tb2.Width = 20;
                tb2.RenderTransform = MatrixTransformText;
                // The outer ring counts the other way: at i = 0 it shows markMax, so it reads 180
                // at the right end and 0 at the left.
                tb2.Text = (markMax - i).ToString();
                tb2.Background = Brushes.Transparent;
                if (i < 91)
                    tb2.Margin = new Thickness(ptRWrite.X - 8 + 10 * Math.Sin(Math.PI / 180 * (90 - i)) + Math.Cos(Math.PI / 180 * (90 - i)), ptRWrite.Y - 8 - 10 * Math.Sin(Math.PI / 180 * (90 - i)), 0, 0);
                else
                    tb2.Margin = new Thickness(ptRWrite.X - 8 + 4 * Math.Sin(Math.PI / 180 * (90 - i)), ptRWrite.Y - 8 + 12 * Math.Sin(Math.PI / 180 * (i - 90)), 0, 0);
                tb2.Foreground = new SolidColorBrush(Color.FromArgb(150, 136, 136, 136));

                _ProCanvas.Children.Add(tb2);
                #endregion
            }

            //整10度的长刻度线
            for (double i = 0; i < markMax + 1; i += 10)
            {
                // Ten-degree lines from 207 px to the edge, laid over the one-degree ticks added
                // next.
                figures.Add(CreatLineFigure(i, outerRadius_5, _dRadius));
            }

            // One-degree ticks from 222.33 px to the edge. All lines share one path with a single
            // stroke.
            for (double i = 0; i < markMax + 1; i += 1)
            {
                figures.Add(CreatLineFigure(i, outerRadius_6, _dRadius));
            }

            aPath1.Figures = figures;
            p.Data = aPath1;
            p.StrokeThickness = 0.9;
            p.Stroke = new SolidColorBrush(Color.FromArgb(150, 153, 153, 153));
            _ProCanvas.Children.Add(p);
        }

        /// <summary>
        /// 绘制圆弧
        /// </summary>
        /// <param name="radius"></param>
        /// <returns></returns>
        private PathFigure CreatArcFigure(double radius)
        {
            // Builds a clockwise arc from the left end of the baseline to the right end, which on
            // screen is the upper semicircle of the given radius.
            Point pstart = new Point(_ptCenter.X - radius, _ptCenter.Y);
            Point pend = new Point(_ptCenter.X + radius, _ptCenter.Y);

            PathFigure pf = new PathFigure();
            pf.StartPoint = pstart;
            PathSegmentCollection psc = new PathSegmentCollection();
            psc.Add(new ArcSegment(pend, new Size(radius, radius), 0, false, SweepDirection.Clockwise, true));
            pf.Segments = psc;
            return pf;
        }
        /// <summary>
        /// 绘制线段
        /// </summary>
        /// <param name="angle"></param>
        /// <param name="dstart"></param>
        /// <param name="dend"></param>
        /// <returns></returns>
        private PathFigure CreatLineFigure(double angle, double dstart, double dend)
        {
            // Builds a radial segment at the given angle in degrees, counterclockwise on screen,
            // from radius dstart to dend. For example, angle 90 from 207 to 230 runs from (230,
            // 23) to (230, 0).
            double radian = angle * Math.PI / 180;
            Point pstart = new Point(_ptCenter.X + dstart * Math.Cos(radian),
                                                _ptCenter.Y - dstart * Math.Sin(radian)
                                                );

            Point pend = new Point(_ptCenter.X + dend * Math.Cos(radian),
                                               _ptCenter.Y - dend * Math.Sin(radian)
                                               );
            PathFigure pf = new PathFigure();
            pf.StartPoint = pstart;
            PathSegmentCollection psc = new PathSegmentCollection();
            psc.Add(new LineSegment(pend, true));
            pf.Segments = psc;
            return pf;
        }

        /// <summary>
        /// 绘制半圆形
        /// </summary>
        /// <param name="radius"></param>
        /// <returns></returns>
        private PathGeometry CreatPartyPath(double radius)
        {
            PathGeometry pathGeometry = new PathGeometry();

            PathFigureCollection pfc = new PathFigureCollection();

            PathFigure pf = new PathFigure();
            PathSegmentCollection psc = new PathSegmentCollection();
            // The figure goes from the right end of the baseline to the left, then clockwise over
            // the top back to the start, giving an upper half-disc. The half rings above are made
            // by cutting one of these out of another.
            pf.StartPoint = new Point(_ptCenter.X + radius, _ptCenter.Y);
            psc.Add(new LineSegment(new Point(_ptCenter.X - radius, _ptCenter.Y), true));
            psc.Add(new ArcSegment(new Point(_ptCenter.X + radius, _ptCenter.Y), new Size(radius, radius), 0, false, SweepDirection.Clockwise, true));
            pf.Segments = psc;
            pfc.Add(pf);
            pathGeometry.Figures = pfc;

            return pathGeometry;

        }

        /// <summary>
        /// 绘制半圆加底部矩形的外框
        /// </summary>
        /// <param name="radius"></param>
        /// <returns></returns>
        private PathGeometry CreatHandlePartyPath(double radius)
        {
            PathGeometry pathGeometry = new PathGeometry();

            PathFigureCollection pfc = new PathFigureCollection();

            PathFigure pf = new PathFigure();
            PathSegmentCollection psc = new PathSegmentCollection();

            // Upper semicircle, then down to Bottom (235), across and back up. The result is a
            // half-disc with a 5 px strip below the baseline.
            pf.StartPoint = new Point(_ptCenter.X - radius, _ptCenter.Y);
            psc.Add(new ArcSegment(new Point(_ptCenter.X + radius, _ptCenter.Y), new Size(radius, radius), 0, false, SweepDirection.Clockwise, true));
            psc.Add(new LineSegment(new Point(_ptCenter.X + radius, _RtProtrator.Bottom), true));
            psc.Add(new LineSegment(new Point(_ptCenter.X - radius, _RtProtrator.Bottom), true));
            psc.Add(new LineSegment(new Point(_ptCenter.X - radius, _ptCenter.Y), true));
            pf.Segments = psc;
            pfc.Add(pf);
            pathGeometry.Figures = pfc;

            return pathGeometry;

        }
        /// <summary>
        /// 绘制测量标志
        /// </summary>
        private void DrawMeasure()
        {
            // The old handle paths are removed first because the same Path objects are added again
            // below.
            if (_ProCanvas.Children.Contains(_pathZearo))
                _ProCanvas.Children.Remove(_pathZearo);
            if (_ProCanvas.Children.Contains(_pathMeasure))
                _ProCanvas.Children.Remove(_pathMeasure);

            PathGeometry path = new PathGeometry();
            PathFigureCollection pc = new PathFigureCollection();

            PathFigure pf = new PathFigure();
            PathSegmentCollection psc = new PathSegmentCollection();

            pf.StartPoint = _ptCenter;
            // Each handle is a needle from the center to 5 px short of its dot, then two half-arcs
            // of radius 5 forming a filled dot. The dot is centred 245 px out, matching the 5 px
            // hit radius in MouseEventDown.
            psc.Add(new LineSegment(new Point(_ptEllipseZearo.X - 5 * Math.Cos(_dZaroAngle * Math.PI / 180), _ptEllipseZearo.Y - 5 * Math.Sin(_dZaroAngle * Math.PI / 180)), true));
            psc.Add(new ArcSegment(new Point(_ptEllipseZearo.X + 5 * Math.Cos(_dZaroAngle * Math.PI / 180), _ptEllipseZearo.Y + 5 * Math.Sin(_dZaroAngle * Math.PI / 180)), new Size(5, 5), 0, true, SweepDirection.Clockwise, true));
            psc.Add(new ArcSegment(new Point(_ptEllipseZearo.X - 5 * Math.Cos(_dZaroAngle * Math.PI / 180), _ptEllipseZearo.Y - 5 * Math.Sin(_dZaroAngle * Math.PI / 180)), new Size(5, 5), 0, true, SweepDirection.Clockwise, true));

            pf.Segments = psc;
            pc.Add(pf);
            path.Figures = pc;


            _pathZearo.Data = path;
            _pathZearo.Stroke = new SolidColorBrush(Color.FromArgb(255, 37, 147, 251));
            _pathZearo.Fill = new SolidColorBrush(Color.FromArgb(255, 37, 147, 251));
            _ProCanvas.Children.Add(_pathZearo);

            PathGeometry path2 = new PathGeometry();
            PathFigureCollection pc2 = new PathFigureCollection();

            PathFigure pf2 = new PathFigure();
            PathSegmentCollection psc2 = new PathSegmentCollection();

            pf2.StartPoint = _ptCenter;
            // The measuring handle uses the same shape, driven by _dMeasAngle and its own dot
            // centre.
            psc2.Add(new LineSegment(new Point(_ptEllipseMeasu.X - 5 * Math.Cos(_dMeasAngle * Math.PI / 180), _ptEllipseMeasu.Y - 5 * Math.Sin(_dMeasAngle * Math.PI / 180)), true));
            psc2.Add(new ArcSegment(new Point(_ptEllipseMeasu.X + 5 * Math.Cos(_dMeasAngle * Math.PI / 180), _ptEllipseMeasu.Y + 5 * Math.Sin(_dMeasAngle * Math.PI / 180)), new Size(5, 5), 0, true, SweepDirection.Clockwise, true));
            psc2.Add(new ArcSegment(new Point(_ptEllipseMeasu.X - 5 * Math.Cos(_dMeasAngle * Math.PI / 180), _ptEllipseMeasu.Y - 5 * Math.Sin(_dMeasAngle * Math.PI / 180)), new Size(5, 5), 0, true, SweepDirection.Clockwise, true));

            pf2.Segments = psc2;
            pc2.Add(pf2);
            path2.Figures = pc2;

            _pathMeasure.Data = path2;
            _pathMeasure.Stroke = new SolidColorBrush(Color.FromArgb(255, 37, 147, 251));
            _pathMeasure.Fill = new SolidColorBrush(Color.FromArgb(255, 37, 147, 251));
            _ProCanvas.Children.Add(_pathMeasure);

            // For example, zero at -30 and measure at -100 displays 70.0°.
            double currentMeasureAngle = Math.Abs(_dMeasAngle - _dZaroAngle);
            textLength.Text = "左夹角：" + currentMeasureAngle.ToString("0.0") + "°";
        }

        /// <summary>
        /// 判断弧线为顺时针还是逆时针
        /// </summary>
        /// <param name="ptup"></param>
        private void Get_bClock(Point ptup)
        {
            // Runs only on the first move after a press. It compares the angles of the press point
            // and the current point around (r, r) and sets _bColorDraw from which is larger;
            // AddArcCanvas then uses the flag to pick the sweep direction.
            if (_nClick == 0)
            {
                //求角1
                Point ptNew = _ProCanvas.TranslatePoint(_DownPoint, this);
                double angle1 = GetAngle_3Pt(ptNew, new Point(_dRadius, _dRadius), new Point(2 * _dRadius, _dRadius));
                double angle2 = GetAngle_3Pt(ptup, new Point(_dRadius, _dRadius), new Point(2 * _dRadius, _dRadius));
                if (angle1 > 0 && angle1 < 90)
                    angle1 -= 360 / 180 * Math.PI;
                if (angle2 > 0 && angle2 < 90)
                    angle2 -= 360 / 180 * Math.PI;

                angle1 = -angle1;
                angle2 = -angle2;

                if (angle1 > angle2)
                    _bColorDraw = false;
                else
                    _bColorDraw = true;
                _nClick++;
            }
        }

        /// <summary>
        /// 添加弧线
        /// </summary>
        private void AddArc()
        {
            //转换坐标
            Point pt1 = _ProCanvas.TranslatePoint(_ptArcStart, this);
            Point pt2 = _ProCanvas.TranslatePoint(_ptArcEnd, this);
            // The stored end points and center are converted to this canvas's coordinates, so the
            // committed arc includes the current move, rotation and scale. The radius is measured
            // again for the same reason.
            Point newCt = _ProCanvas.TranslatePoint(_ptCenter, this);
            double distX = newCt.X - pt2.X;
            double distY = newCt.Y - pt2.Y;
            double radiusNew = Math.Sqrt(distX * distX + distY * distY);
            // Signed angle from start to end around the center. Values between -270 and 0 are
            // turned positive by adding 360, so that a sweep over 180 can be recognised.
            double angle2 = GetAngle_3Pt(pt1, newCt, pt2);
            if (angle2 > -270 && angle2 < 0)
                angle2 += 360;
            PathGeometry path = new PathGeometry();
            PathFigureCollection pc = new PathFigureCollection();

            PathFigure pf = new PathFigure();
            PathSegmentCollection psc = new PathSegmentCollection();
            pf.StartPoint = pt1;

            Boolean combinelarge = false;
            // Large-arc is needed for ArcSegment to take the longer of the two arcs that join the
            // end points.
            if (angle2 > 180)
                combinelarge = true;
            psc.Add(new ArcSegment(pt2, new Size(radiusNew, radiusNew), 0, combinelarge, SweepDirection.Clockwise, true));
            pf.Segments = psc;
            pc.Add(pf);
            path.Figures = pc;

            #region 添加画布
            // The arc becomes a ShapeBase using the current pen colour and a width of 3, and is
            // added to the page's cache layer, outside the protractor.
            ShapeBase shape = new ShapeBase(new ShapeParameter());
            shape.path.Data = path;
            shape.path.Stroke = shape.strokeColor = FullScreenManager.GetInstance().pageDrawing.penColor;
            shape.path.StrokeThickness = shape.strokeWidth = 3;
            shape.bound = shape.path.Data.Bounds;
            shape.Width = shape.bound.Width;
            shape.Height = shape.bound.Height;

            FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Add(shape);

            // The path is shifted by minus the bound's top-left and the shape is placed at that
            // top-left, so the shape's box starts at the arc's bounding box.
            Canvas.SetLeft(shape.path, -shape.bound.Left);
            Canvas.SetTop(shape.path, -shape.bound.Top);
            InkCanvas.SetLeft(shape, shape.bound.Left);
            InkCanvas.SetTop(shape, shape.bound.Top);

            #endregion
        }

        /// <summary>
        /// Redraws the preview arc from the press point pt1 to the current point pt2, both in local
        /// coordinates.
        /// </summary>
        private void AddArcCanvas(Point pt1, Point pt2)
        {
            this._ArcCanvas.Children.Clear();
            // Together, the next lines turn each point's angle around (r, r) into a screen angle
            // in [0, 2π): 0 is to the right, π/2 straight down, π to the left, 3π/2 straight up.
            // For example, a point straight above the center ends as 3π/2. The upper half of the
            // protractor is [π, 2π].
            double angle1 = (GetAngle_3Pt(pt1, new Point(_dRadius, _dRadius), new Point(2 * _dRadius, _dRadius))) * Math.PI / 180;
            double angle2 = (GetAngle_3Pt(pt2, new Point(_dRadius, _dRadius), new Point(2 * _dRadius, _dRadius))) * Math.PI / 180;
            // Points above-right of the center come back in (0, π/2). Subtracting 2π there, then
            // negating both angles, gives the continuous screen angle.
            if (angle1 > 0 && angle1 < Math.PI / 2)
                angle1 -= 2 * Math.PI;
            if (angle2 > 0 && angle2 < Math.PI / 2)
                angle2 -= 2 * Math.PI;

            angle1 = -angle1;
            angle2 = -angle2;

            // The sweep before any clamping. The branches below change it whenever they move an
            // end point.
            double degree = Math.Abs(angle1 - angle2);

            if (!_bRound)
            {
                //量角器一半
                if (angle2 < Math.PI)
                {
                    // In half mode a pointer below the baseline (angle under π) is pinned to the
                    // right end (2π) or the left end (π) of the baseline, depending on the
                    // direction flag.
                    if (_bColorDraw)
                    {
                        angle2 = 2 * Math.PI;
                        degree = Math.Abs(angle1 - 2 * Math.PI);
                    }
                    else
                    {
                        angle2 = Math.PI;
                        degree = Math.Abs(angle1 - Math.PI);
                    }
                }
                // The arc always starts at the smaller angle and sweeps clockwise by the
                // difference. For example, a press straight up (3π/2) dragged to the upper right
                // (7π/4) draws π/4 starting at 3π/2. The flag is updated to match.
                if (angle1 > angle2)
                {
                    _bColorDraw = false;
                    DrawArc(new Point(_dRadius, _dRadius), _dRadius, angle2, degree);
                }
                else
                {
                    DrawArc(new Point(_dRadius, _dRadius), _dRadius, angle1, degree);
                    _bColorDraw = true;
                }
            }
            else
            {
                // In full-circle mode the direction flag is kept, and 2π is added to or taken from
                // angle2 so the sweep runs that way across 0. For example, going clockwise from
                // 350° to 10° becomes 350° to 370°, a 20° sweep.
                if (_bColorDraw)
                {
                    if (angle2 < angle1)
                    {
                        angle2 += 2 * Math.PI;
                        degree = Math.Abs(angle1 - angle2);
                    }
                    DrawArc(new Point(_dRadius, _dRadius), _dRadius, angle1, degree);
                }
                else
                {
                    if (angle2 > angle1)
                    {
                        angle2 -= 2 * Math.PI;
                        degree = Math.Abs(angle1 - angle2);
                    }
                    DrawArc(new Point(_dRadius, _dRadius), _dRadius, angle2, degree);
                }
            }

        }

        /// <summary>
        /// 绘制弧线
        /// </summary>
        /// <param name="ptcent">圆心</param>
        /// <param name="radius">半径</param>
        /// <param name="angleStart">起始角度</param>
        /// <param name="angleSweep">扇形夹角</param>
        private void DrawArc(Point ptcent, double radius, double angleStart, double angleSweep)
        {
            // Draws an arc clockwise on screen from angleStart to angleStart + angleSweep
            // (radians) at the given radius, into the preview canvas.
            Path p = new Path();
            PathGeometry path = new PathGeometry();
            PathFigureCollection pc = new PathFigureCollection();

            PathSegmentCollection psc = new PathSegmentCollection();

            PathFigure pf1 = new PathFigure();
            Point pt1 = new Point(ptcent.X + radius * Math.Cos(angleStart), ptcent.Y + radius * Math.Sin(angleStart));
            pf1.StartPoint = pt1;
            Point pt2 = new Point(ptcent.X + radius * Math.Cos(angleStart + angleSweep), ptcent.Y + radius * Math.Sin(angleStart + angleSweep));

            // Sweeps over π need the large-arc flag; without it, ArcSegment would draw the shorter
            // way between the same end points.
            Boolean isLargeArc = false;
            if (angleSweep > Math.PI)
                isLargeArc = true;
            else
                isLargeArc = false;
            psc.Add(new ArcSegment(pt2, new Size(radius, radius), 0, isLargeArc, SweepDirection.Clockwise, true));
            pf1.Segments = psc;
            pc.Add(pf1);
            path.Figures = pc;

            p.Data = path;
            p.Stroke = FullScreenManager.GetInstance().pageDrawing.penColor;
            p.StrokeThickness = 3;

            _ArcCanvas.Children.Add(p);
            // The end points are saved so that release can commit exactly what the preview shows.
            _ptArcEnd = pt2;
            _ptArcStart = pt1;

        }
        /// <summary>
        /// The pointer points are in this canvas's coordinates, so the local pivot is passed
        /// through _Matrix before the angle is measured. The result is in degrees, positive
        /// clockwise on screen.
        /// </summary>
        public double GetRotateAngle(Point tOldPoint, Point tNewPoint, Point tRotatePoint)
        {
            Point tRotatePointMatrix = _Matrix.Transform(tRotatePoint);
            return GetAngle_3Pt(tOldPoint, tRotatePointMatrix, tNewPoint);
        }
        /// <summary>
        /// 获取任意三点间的角度，逆时针为正，顺时针为负
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <param name="point3"></param>
        /// <returns></returns>
        public double GetAngle_3Pt(Point point1, Point point2, Point point3)
        {
            //角CAB
            double angleCAx = GetAngleLine_xLine(point2, point1);//AC和x轴夹角
            double angleBAx = GetAngleLine_xLine(point2, point3);//AB和x轴夹角
            // The angle from the point1 ray to the point3 ray, in degrees. Both ray angles come
            // from GetAngleLine_xLine in [0, 360) with y down, so a positive result means point3
            // is clockwise of point1 on screen.
            double angleCAB = angleBAx - angleCAx;//角CAB = 角BAx - 角CAx

            double dy1 = point1.Y - point2.Y;
            double dy3 = point3.Y - point2.Y;
            double dx1 = point1.X - point2.X;
            double dx3 = point3.X - point2.X;
            // The only jump in the [0, 360) ray angles is on the positive x axis, so a crossing
            // there to the right is corrected. For example, going from 359° (just above) to 1°
            // (just below) gives 1 - 359 = -358, and adding 360 gives 2.
            if (dy1 < 0 && dy3 >= 0 && dx1 > 0 && dx3 > 0)
                angleCAB += 360;
            // This is the reverse crossing: 359 - 1 = 358 becomes -2.
            if (dy1 >= 0 && dy3 < 0 && dx1 > 0 && dx3 > 0)
                angleCAB -= 360;

            return angleCAB;
        }
        /// <summary>
        /// 获取（点1、点2）连线与x轴夹角y;(x1,y1)为线段起点,(x2,y2)为线段终点
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>

        public double GetAngleLine_xLine(Point point1, Point point2)
        {
            // Angle of the ray from point1 to point2, in degrees.
            double dx = point2.X - point1.X;
            double dy = point2.Y - point1.Y;
            //角度三角函数Math.Atan2(double y, double x)，弧度转换为角度（弧度*180/PI）
            double angle = 180 * Math.Atan2(dy, dx) / 3.14159f;
            // With y down, a negative dy is above the start point. Adding 360 maps the range into
            // [0, 360), growing clockwise on screen. For example, (1, 1) gives 45 and (1, -1)
            // gives 315.
            if (dy < 0)
                return 360 + angle;
            return angle;
        }
    }
}
