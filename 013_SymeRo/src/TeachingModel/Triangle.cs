/*
 * Draws an on-screen set square, a right-triangle ruler of 30 or 45 degrees, and lets the user
 * move it, rotate it, measure along its edges, switch its angle or remove it, by mouse or touch.
 * Every shape lives in an inner canvas whose render transform flips the Y axis and carries the
 * accumulated moves and rotations. CreatTriangle rebuilds all shapes and hit regions from the
 * current angle and size, and CreatMark adds the ruler ticks. Mouse and touch input both funnel
 * into MouseEventDown, MouseEventMove and MouseEventUp, which must run in that order. The press
 * picks a mode and stores the press point, each move applies that mode, and the release commits a
 * line, snaps the rotation, or removes or switches the triangle, then clears the mode. Committed
 * lines go into the current page's cache layer, reached through FullScreenManager.
 */
using SymeRo.DrawViewShape;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SymeRo.TeachingModel
{
    internal class Triangle : Canvas
    {
        /// <summary>
        /// Builds the default triangle: 30 degrees, mid size. CreatTriangle fills _TriCanvas and
        /// styles textLength, so both must exist and _TriCanvas must already be a child before the
        /// call. The transform is installed afterwards and is never touched by rebuilds.
        /// </summary>
        public Triangle()
        {
            _TriCanvas = new Canvas();

            _RotatorCanvas = new Canvas();

            _WriteCanvas = new Canvas();

            textLength = new TextBlock();

            _originalAngle = 0.0;

            _touchDown = false;

            // X and Y stay 0, so the right-angle corner sits at the local origin. That origin is
            // the rotation pivot, and CreatMark's hypotenuse formula assumes Top is 0.
            this._RtTriangle = default(Rect);
            this._RtTriangle.X = 0;
            this._RtTriangle.Y = 0;
            this._typeangle = 30;

            Children.Add(_TriCanvas);
            // With Mid the height is 300 and the width is 300 / tan 30°, about 519.6. The third
            // argument is read only for SizeType.None.
            CreatTriangle(30, SizeType.Mid, 200);
            this._TriSizeType = SizeType.Mid;

            // default(Matrix) is the identity in WPF. Setting M22 to -1 mirrors Y so local
            // coordinates grow upward, and the translation puts the local origin at (700, 350) in
            // this control. For example, local (0, 300) lands at (700, 50).
            this._Matrix = default(Matrix);
            _Matrix.M22 = -1;
            this._Matrix.Translate(700, 350);

            // Matrix is a struct, so the transform holds its own copy; every later change to
            // _Matrix is written back to this transform explicitly.
            _MatrixTransform = new MatrixTransform();
            _MatrixTransform.Matrix = _Matrix;
            _TriCanvas.RenderTransform = _MatrixTransform;

            // Mouse and touch drive the same three MouseEvent methods. The _touchDown flag keeps
            // the mouse handlers idle during a touch gesture, so each step of a gesture runs once.
            MouseLeftButtonDown += Triangle_MouseLeftButtonDown;
            MouseMove += Triangle_MouseMove;
            MouseLeftButtonUp += Triangle_MouseLeftButtonUp;
            MouseRightButtonUp += Triangle_MouseRightButtonUp;
            TouchDown += Triangle_TouchDown;
            TouchMove += Triangle_TouchMove;
            TouchUp += Triangle_TouchUp;
        }

        /// <summary>
        /// Ends a touch gesture: it finishes the current mode with the lift point, then clears
        /// _touchDown last, which lets the mouse handlers work again.
        /// </summary>
        private void Triangle_TouchUp(object sender, TouchEventArgs e)
        {
            try
            {
                var touchPoint = e.GetTouchPoint(this);
                var pt = new Point(touchPoint.Position.X, touchPoint.Position.Y);
                MouseEventUp(pt);
                this._TriCanvas.ReleaseStylusCapture();

                e.Handled = true;

                _touchDown = false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes _touchDown as the pressed flag, so touch moves act only between TouchDown and
        /// TouchUp.
        /// </summary>
        private void Triangle_TouchMove(object sender, TouchEventArgs e)
        {
            try
            {
                var touchPoint = e.GetTouchPoint(this);
                var pt = new Point(touchPoint.Position.X, touchPoint.Position.Y);
                MouseEventMove(pt, this._touchDown);

                e.Handled = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Starts a touch gesture the same way a left-button press does. Capturing the touch on the
        /// inner canvas keeps move events arriving when the finger slides off the shapes during a
        /// drag.
        /// </summary>
        private void Triangle_TouchDown(object sender, TouchEventArgs e)
        {
            var touchPoint = e.GetTouchPoint(this);
            var pt = new Point(touchPoint.Position.X, touchPoint.Position.Y);
            MouseEventDown(pt);
            this._TriCanvas.CaptureTouch(e.TouchDevice);
            e.Handled = true;
            this._touchDown = true;
        }


        /// <summary>
        /// Builds a new menu on every right-button release and assigns it to ContextMenu, replacing
        /// any earlier one. Items are identified by their Tag strings, which MenuItem_Click
        /// switches on. Headers come from resources looked up by key, and the size and angle items
        /// sit in two submenus whose parent items have no click handler.
        /// </summary>
        private void Triangle_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.StaysOpen = true;

            MenuItem menuItemTriangle = new MenuItem();
            menuItemTriangle.Tag = ("Triangle");
            menuItemTriangle.Header = menuItemTriangle.FindResource("Triangle");
            contextMenu.Items.Add(menuItemTriangle);


            MenuItem menuItemBigger = new MenuItem();
            menuItemBigger.Tag = ("Triangle_Bigger");
            menuItemBigger.Header = menuItemBigger.FindResource("TriangleSize_Big");
            menuItemBigger.Click += MenuItem_Click;
            menuItemTriangle.Items.Add(menuItemBigger);

            MenuItem menumidRadio = new MenuItem();
            menumidRadio.Tag = ("Triangle_middle");
            menumidRadio.Header = menumidRadio.FindResource("TriangleSize_Mid");
            menumidRadio.Click += MenuItem_Click;
            menuItemTriangle.Items.Add(menumidRadio);

            MenuItem menuSmallRadio = new MenuItem();
            menuSmallRadio.Tag = ("Triangle_Smaller");
            menuSmallRadio.Header = menuSmallRadio.FindResource("TriangleSize_Small");
            menuSmallRadio.Click += MenuItem_Click;
            menuItemTriangle.Items.Add(menuSmallRadio);



            MenuItem menuItemSetType = new MenuItem();
            menuItemSetType.Tag = ("TriangleType");
            menuItemSetType.Header = menuItemSetType.FindResource("TriangleKind");
            contextMenu.Items.Add(menuItemSetType);

            MenuItem menutriType3 = new MenuItem();
            menutriType3.Tag = ("Triangle_30");
            menutriType3.Header = menutriType3.FindResource("Triangle_30");
            menutriType3.Click += MenuItem_Click;
            menuItemSetType.Items.Add(menutriType3);

            MenuItem menutriType4 = new MenuItem();
            menutriType4.Tag = ("Triangle_45");
            menutriType4.Header = menutriType4.FindResource("Triangle_45");
            menutriType4.Click += MenuItem_Click;
            menuItemSetType.Items.Add(menutriType4);




            // The clear item sits at the top level of the menu, beside the two submenus.
            MenuItem menuItemClear = new MenuItem();
            menuItemClear.Tag = "ClearTriangle";
            menuItemClear.Header = menuItemClear.FindResource("ClearTriangle");
            menuItemClear.Click += MenuItem_Click;
            contextMenu.Items.Add(menuItemClear);

            this.ContextMenu = contextMenu;
        }

        /// <summary>
        /// Dispatches on the clicked item's Tag. Size and angle items rebuild the shape, and a Tag
        /// matching no case does nothing.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (e.Source is MenuItem)
            {
                var temp = (MenuItem)e.Source;

                // Every item built in Triangle_MouseRightButtonUp sets a string Tag, so ToString
                // returns that string.
                var tag = temp.Tag.ToString();
                switch (tag)
                {
                    case "Triangle_Bigger":
                        SetTriangleType(SizeType.Big);
                        break;
                    case "Triangle_middle":
                        SetTriangleType(SizeType.Mid);
                        break;
                    case "Triangle_Smaller":
                        SetTriangleType(SizeType.Small);
                        break;
                    case "Triangle_30":
                        {
                            SetTriangleAngle(30);
                        }
                        break;
                    case "Triangle_45":
                        {
                            SetTriangleAngle(45);
                        }
                        break;
                    case "ClearTriangle":
                        // Removes the first element of type Triangle found in the page's cache
                        // layer. The loop breaks at once because removing an item invalidates the
                        // running enumerator.
                        foreach (var item in FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children)
                        {
                            if (item is Triangle)
                            {
                                FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Remove((UIElement)item);
                                break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds with the new size and the current angle. _Matrix is untouched, so position and
        /// rotation survive the rebuild.
        /// </summary>
        private void SetTriangleType(SizeType tSizeType)
        {
            this._TriSizeType = tSizeType;
            CreatTriangle(_typeangle, _TriSizeType, 200);
        }

        /// <summary>
        /// Rebuilds with the new angle and the current size, keeping position and rotation as in
        /// SetTriangleType.
        /// </summary>
        private void SetTriangleAngle(double tAngle)
        {
            this._typeangle = tAngle;
            CreatTriangle(_typeangle, _TriSizeType, 200);
        }

        /// <summary>
        /// Starts a mouse drag only when no touch is active. It captures the mouse on the inner
        /// canvas so moves keep arriving outside the shapes, and marks the event handled in both
        /// cases.
        /// </summary>
        private void Triangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_touchDown == false)
            {
                Point pt = e.GetPosition(this);
                MouseEventDown(pt);
                _TriCanvas.CaptureMouse();

                e.Handled = true;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Turns the left-button state into the pressed flag. With the button up, MouseEventMove
        /// only resets the cursor.
        /// </summary>
        private void Triangle_MouseMove(object sender, MouseEventArgs e)
        {
            if (_touchDown == false)
            {
                Point pt = e.GetPosition(this);
                bool bpreass = false;
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    bpreass = true;
                }
                MouseEventMove(pt, bpreass);
                e.Handled = true;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Finishes the mouse drag and releases the capture taken on the press; it is skipped while
        /// a touch gesture owns the interaction.
        /// </summary>
        private void Triangle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_touchDown == false)
            {
                Point pt = e.GetPosition(this);
                MouseEventUp(pt);
                _TriCanvas.ReleaseMouseCapture();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Start of the current measuring line in this control's coordinates, rewritten on every
        /// write-mode move.
        /// </summary>
        private Point _lineFist;
        /// <summary>
        /// Triangle bounds in local coordinates, with the right angle at (Left, Top). Height comes
        /// from the size type and Width from the angle.
        /// </summary>
        private Rect _RtTriangle;
        /// <summary>
        /// Strip just outside the inset triangle's top edge; it is joined with rectLfRotator into
        /// _RotatoGeo.
        /// </summary>
        private Rect rectUpRotator;
        /// <summary>
        /// Strip just outside the inset triangle's left edge, the partner of rectUpRotator.
        /// </summary>
        private Rect rectLfRotator;
        /// <summary>
        /// Strip 2·markwidth/3 thick, centred on the outer top edge. MouseEventDown uses it to
        /// start top-edge measuring.
        /// </summary>
        private Rect rectUpWriter;
        /// <summary>
        /// Strip 2·markwidth/3 thick, centred on the outer left edge. MouseEventDown uses it to
        /// start left-edge measuring.
        /// </summary>
        private Rect rectLfWriter;
        /// <summary>
        /// Base tick length for the rulers, one fiftieth of the height (6 at mid size).
        /// </summary>
        private double dwidth;

        /// <summary>
        /// 移动
        /// </summary>
        private Path _pathMove;
        /// <summary>
        /// 锚点
        /// </summary>
        private Path _pathRotato;
        /// <summary>
        /// 写字
        /// </summary>
        private Path _pathWrite;
        /// <summary>
        /// 角度中点
        /// </summary>
        private Path _midPathWrite;
        /// <summary>
        /// Square handle that starts a rotation when pressed.
        /// </summary>
        private Path _midPathRotato;
        /// <summary>
        /// Square handle that removes this triangle when released on.
        /// </summary>
        private Path _pathCloseTriangle;
        /// <summary>
        /// Square handle that switches between 30 and 45 degrees when released on.
        /// </summary>
        private Path _pathChangeTriangle;
        /// <summary>
        /// Inset distance of the rim and the unit for the edge strips. It is 3/50 of the height, 18
        /// at mid size.
        /// </summary>
        private double markwidth;

        /// <summary>
        /// 功能区
        /// </summary>
        private Canvas _TriCanvas;
        /// <summary>
        /// Child canvas for rotation feedback, emptied when a rotation ends.
        /// </summary>
        private Canvas _RotatorCanvas;
        /// <summary>
        /// Holds at most one preview line while measuring; it is emptied before each redraw and on
        /// release.
        /// </summary>
        private Canvas _WriteCanvas;
        /// <summary>
        /// 功能
        /// </summary>
        private enum CompType
        {
            /// <summary>
            /// The default value of _curCompType, so nothing acts until a press lands on a region.
            /// </summary>
            none,
            /// <summary>
            /// 旋转
            /// </summary>
            rotate,
            /// <summary>
            /// 移动
            /// </summary>
            move,
            /// <summary>
            /// 书写
            /// </summary>
            Upwrite, Leftwrite, Midwrite,
            /// <summary>
            /// 其他功能
            /// </summary>
            Close,
            Change
        }
        /// <summary>
        /// Maps the flipped local coordinates into this control's coordinates. It accumulates every
        /// move and rotation and outlives CreatTriangle.
        /// </summary>
        private Matrix _Matrix;
        /// <summary>
        /// Shared render transform of _TriCanvas; its Matrix is reassigned after each change to
        /// _Matrix.
        /// </summary>
        private MatrixTransform _MatrixTransform;
        /// <summary>
        /// Current size type, kept so an angle change rebuilds at the same size.
        /// </summary>
        private SizeType _TriSizeType;
        /// <summary>
        /// Current angle in degrees, 30 or 45 from the menu and the change handle. It is the angle
        /// at the (Right, Top) corner.
        /// </summary>
        private double _typeangle;
        /// <summary>
        /// Running total of applied rotation in degrees, including snap corrections. MouseEventUp
        /// reduces it modulo 90 to decide snapping.
        /// </summary>
        private double _originalAngle;
        /// <summary>
        /// True from TouchDown until TouchUp.
        /// </summary>
        private bool _touchDown;
        /// <summary>
        /// Length readout, created once and reused across rebuilds and moves.
        /// </summary>
        private TextBlock textLength;
        /// <summary>
        /// Mode chosen on press, read on every move and on release, then reset to none.
        /// </summary>
        private CompType _curCompType;
        /// <summary>
        /// Last pointer position in this control's coordinates. Move and rotate take deltas from it
        /// and update it each step.
        /// </summary>
        Point _OldPoint;
        /// <summary>
        /// Press point in local coordinates, moved onto the hypotenuse for Midwrite. It anchors
        /// every measuring line.
        /// </summary>
        private Point ptdown;
        /// <summary>
        /// Union of the two rotator strips, reused by AddRotatorCanvas.
        /// </summary>
        private Geometry _RotatoGeo;
        /// <summary>
        /// Union of the two writer strips, used as the data of _pathWrite.
        /// </summary>
        private Geometry _WriterGeo;

        /// <summary>
        /// Chooses the drag mode from where the press lands. The point is converted into _TriCanvas
        /// local coordinates, through the flipped transform, because every hit geometry is built
        /// there. Regions are tested in a fixed priority: edge strips, close, change, rotate
        /// handle, move band, then the hypotenuse strip. The first region containing the point
        /// wins, and a press outside all of them leaves the mode at none.
        /// </summary>
        private void MouseEventDown(Point tPoint)
        {
            _OldPoint = tPoint;
            var point = this.TranslatePoint(tPoint, _TriCanvas);
            ptdown = point;
            // The two writer strips overlap in a small square at the right-angle corner; a press
            // there counts as top-edge measuring because that strip is checked first.
            if (_pathWrite.Data.FillContains(point))
            {
                if (rectUpWriter.Contains(point))
                {
                    _curCompType = CompType.Upwrite;
                }
                else if (rectLfWriter.Contains(point))
                {
                    _curCompType = CompType.Leftwrite;
                }
            }
            else if (_pathCloseTriangle.Data.FillContains(point))
            {
                _curCompType = CompType.Close;
            
            }
            else if (_pathChangeTriangle.Data.FillContains(point))
            {
                _curCompType = CompType.Change;

            }
            else if (_midPathRotato.Data.FillContains(point))
            {
                _curCompType = CompType.rotate;

            }
            else if (_pathMove.Data.FillContains(point))
            {
                _curCompType = CompType.move;
            }
            else if (_midPathWrite.Data.FillContains(point))
            {
                _curCompType = CompType.Midwrite;
                // Drops the press point vertically onto the hypotenuse, y = Bottom − (x −
                // Left)·tan(angle), so the line starts exactly on the edge. Example for 30° at mid
                // size: x = 100 gives 300 − 57.7 ≈ 242.3.
                ptdown = new Point(point.X, _RtTriangle.Bottom - (point.X - _RtTriangle.Left) * Math.Tan(Math.PI / 180 * _typeangle));
            }
        }

        /// <summary>
        /// Applies the current mode for one pointer step, and does nothing more unless bPress is
        /// true. Move and rotate work in this control's coordinates and update _OldPoint each time,
        /// so each call adds only the change since the last one. The write modes convert the point
        /// to local coordinates and redraw a preview from ptdown.
        /// </summary>
        private void MouseEventMove(Point tPoint, bool bPress)
        {
            try
            {
                Cursor = Cursors.Arrow;
                if (bPress)
                {
                    Console.WriteLine(_curCompType);
                    switch (_curCompType)
                    {
                        case CompType.move:
                            var XM = tPoint.X - _OldPoint.X;
                            var YM = tPoint.Y - _OldPoint.Y;

                            // Translate appends to the matrix, so the delta applies in this
                            // control's space after the flip and any rotation. A 10-pixel drag to
                            // the right moves the triangle 10 pixels right whatever its
                            // orientation.
                            _Matrix.Translate(XM, YM);
                            _MatrixTransform.Matrix = _Matrix;
                            _TriCanvas.RenderTransform = _MatrixTransform;
                            _OldPoint = tPoint;
                            break;
                        case CompType.rotate:
                            // The pivot is the local origin, the right-angle corner, mapped into
                            // this control's space. The result is the signed sweep in degrees from
                            // the previous to the current pointer position around that pivot.
                            var angle = GetRotateAngle(_OldPoint, tPoint, new Point(0, 0));
                            _OldPoint = tPoint;
                            _originalAngle += angle;

                            Point RotatePoint = _Matrix.Transform(new Point(0, 0));
                            // RotateAt also appends and turns about the corner's current position,
                            // so the corner stays where it is on screen.
                            _Matrix.RotateAt(angle, RotatePoint.X, RotatePoint.Y);
                            _MatrixTransform.Matrix = _Matrix;
                            _TriCanvas.RenderTransform = _MatrixTransform;

                            break;
                        case CompType.Upwrite:
                            var ptUp = this.TranslatePoint(tPoint, _TriCanvas);
                            this.AddLineCanvas(ptUp, true);
                            break;
                        case CompType.Leftwrite:
                            var ptLf = this.TranslatePoint(tPoint, _TriCanvas);
                            this.AddLineCanvas(ptLf, false);

                            break;
                        case CompType.Midwrite:
                            var ptmid = this.TranslatePoint(tPoint, _TriCanvas);
                            // Emptying the write canvas before drawing keeps a single preview
                            // line.
                            _WriteCanvas.Children.Clear();
                            Path pathLine = new Path();
                            Point p1 = new Point(this.ptdown.X, this.ptdown.Y);
                            // The end point is the pointer's X projected onto the hypotenuse, so
                            // the preview always lies on the edge, however far the pointer is from
                            // it.
                            LineGeometry myLineGeometry = new LineGeometry(p1, new Point(ptmid.X, _RtTriangle.Bottom - (ptmid.X - _RtTriangle.Left) * Math.Tan(Math.PI / 180 * _typeangle)));
                            pathLine.Data = myLineGeometry;
                            pathLine.Stroke = FullScreenManager.GetInstance().pageDrawing.penColor;
                            pathLine.StrokeThickness = 3;
                            _WriteCanvas.Children.Add(pathLine);
                            //画图
                            this._lineFist = _TriCanvas.TranslatePoint(p1, this);
                            double x = Classes_2_point_distance.Distance(p1, new Point(ptmid.X, _RtTriangle.Bottom - (ptmid.X - _RtTriangle.Left) * Math.Tan(Math.PI / 180 * _typeangle)));

                            // Removing and re-adding textLength moves it to the end of the
                            // children so it draws above the preview. Removing first also avoids
                            // adding an element that already has a parent, which WPF rejects.
                            _TriCanvas.Children.Remove(textLength);
                            // Lengths are shown in units of 50 local pixels, the spacing of the
                            // numbered ruler ticks, after truncating to whole pixels. A distance
                            // of 137.8 gives 137 / 50 = 2.74, followed by a fixed suffix.
                            var length = Math.Truncate(x) / 50;
                            textLength.Text = length.ToString() + "RuleSpaceTag";
                            _TriCanvas.Children.Add(textLength);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Draws the preview for edge measuring. On the top edge it is a horizontal segment at Top
        /// from the press X to the pointer X; otherwise it is a vertical segment at Left from the
        /// press Y to the pointer Y. Only the pointer coordinate along the edge is used, so the
        /// line stays on the edge, and the readout is refreshed as in the hypotenuse case.
        /// </summary>
        private void AddLineCanvas(Point pt, bool IsUp)
        {
            try
            {
                _WriteCanvas.Children.Clear();
                if (IsUp)
                {
                    Path line = new Path();
                    Point p1 = new Point(ptdown.X, this._RtTriangle.Top);
                    LineGeometry myLineGeometry = new LineGeometry(p1, new Point(pt.X, this._RtTriangle.Top));
                    line.Data = myLineGeometry;
                    line.Stroke = FullScreenManager.GetInstance().pageDrawing.penColor;
                    line.StrokeThickness = 3;
                    _WriteCanvas.Children.Add(line);
                    //画图
                    _lineFist = _TriCanvas.TranslatePoint(p1, this);
                    Point touchPositionT = new Point(pt.X, this._RtTriangle.Top);
                    double x = Classes_2_point_distance.Distance(p1, touchPositionT);

                    _TriCanvas.Children.Remove(textLength);
                    // Same 50-pixel unit as the ruler labels: a 250-pixel segment reads 5.
                    var length = Math.Truncate(x) / 50;
                    textLength.Text = length.ToString() + "RuleSpaceTag";
                    _TriCanvas.Children.Add(textLength);
                }
                else
                {
                    Path line = new Path();
                    Point p1 = new Point(_RtTriangle.Left, this.ptdown.Y);
                    LineGeometry myLineGeometry = new LineGeometry(p1, new Point(_RtTriangle.Left, pt.Y));
                    line.Data = myLineGeometry;
                    line.Stroke = FullScreenManager.GetInstance().pageDrawing.penColor;
                    line.StrokeThickness = 3;
                    _WriteCanvas.Children.Add(line);
                    //画图
                    this._lineFist = _TriCanvas.TranslatePoint(p1, this);
                    Point touchPositionL = new Point(_RtTriangle.Left, pt.Y);

                    double x = Classes_2_point_distance.Distance(p1, touchPositionL);

                    _TriCanvas.Children.Remove(textLength);
                    // Same 50-pixel unit as the ruler labels: a 250-pixel segment reads 5.
                    var length = Math.Truncate(x) / 50;
                    textLength.Text = length.ToString() + "RuleSpaceTag";
                    _TriCanvas.Children.Add(textLength);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The pivot is given in local coordinates and mapped through _Matrix, while both pointer
        /// points must already be in this control's coordinates.
        /// </summary>
        public double GetRotateAngle(Point tOldPoint, Point tNewPoint, Point tRotatePoint)
        {
            Point rPt = _Matrix.Transform(tRotatePoint);
            double a = GetAngle_3Pt(tOldPoint, rPt, tNewPoint);
            return a;
        }

        /// <summary>
        /// Maps the two far ends of the hypotenuse strip's outer side through _Matrix. It measures
        /// the angle at the first end between the given point and the second end, and the distance
        /// from the given point to that end. It then shifts ptdown by half that distance times the
        /// sine of the measured angle, along (sin, −cos) of the triangle angle.
        /// </summary>
        public void GetPointsAngle(Point tRotatePoint)
        {
            Point A = _Matrix.Transform(new Point(_RtTriangle.Left + markwidth / 3 * Math.Sin(Math.PI / 180 * _typeangle), _RtTriangle.Bottom + markwidth / 3 * Math.Cos(Math.PI / 180 * _typeangle)));
            Point B = _Matrix.Transform(new Point(_RtTriangle.Right + markwidth / 3 * Math.Sin(Math.PI / 180 * _typeangle), _RtTriangle.Top + markwidth / 3 * Math.Cos(Math.PI / 180 * _typeangle)));

            Point rPt = tRotatePoint;
            var angle = GetAngle_3Pt(rPt, A, B);
            var height = Classes_2_point_distance.Distance(rPt, A);
            ptdown.X = ptdown.X + height * Math.Sin(Math.PI / 180 * _typeangle) * Math.Sin(Math.PI / 180 * angle) / 2;
            ptdown.Y = ptdown.Y - height * Math.Cos(Math.PI / 180 * _typeangle) * Math.Sin(Math.PI / 180 * angle) / 2;

        }

        /// <summary>
        /// Returns the signed sweep in degrees from ray point2→point1 to ray point2→point3, as the
        /// difference of their directions from GetAngleLine_xLine. Those directions lie in [0,
        /// 360), so the raw difference jumps by about 360 when a ray crosses the positive X
        /// direction. The two corrections below handle that crossing when both points lie to the
        /// right of point2.
        /// </summary>
        public double GetAngle_3Pt(Point point1, Point point2, Point point3)
        {

            double a = GetAngleLine_xLine(point2, point1);
            double b = GetAngleLine_xLine(point2, point3);
            double c = b - a;
            var y1 = point1.Y - point2.Y;
            var y2 = point3.Y - point2.Y;
            var x1 = point1.X - point2.X;
            var x2 = point3.X - point2.X;
            // Example: the first ray has a small negative Y offset (direction about 359) and the
            // second a small positive one (about 1). The raw −358 becomes 2.
            if (y1 < 0 && y2 >= 0 && x1 > 0 && x2 > 0)
                c += 360;
            // The reverse crossing: raw 358 becomes −2.
            if (y1 >= 0 && y2 < 0 && x1 > 0 && x2 > 0)
                c -= 360;

            return c;
        }

        public double GetAngleLine_xLine(Point point1, Point point2)//传入的是点在图控件上的位置，返回点与点连线和x轴之间的夹角角度，以度为单位
        {
            double a = point2.X - point1.X;
            double b = point2.Y - point1.Y;
            // Atan2 gives radians in [−π, π], converted to degrees with the constant 3.14159. A
            // negative Y offset then adds 360, so an offset of (1, −1) gives −45 and is returned
            // as about 315.
            double c = 180 * Math.Atan2(b, a) / 3.14159f;
            if (b >= 0)
                return c;
            else
                return 360 + c;
        }

        /// <summary>
        /// Finishes the mode chosen on press. A rotation snaps to the nearest multiple of 90
        /// degrees when within 5 of it, and the write modes replace the preview with a permanent
        /// line in the page layer. Close and Change act only here, so pressing those handles does
        /// nothing until release. Every path leaves the mode at none.
        /// </summary>
        private void MouseEventUp(Point tPoint)
        {
            switch (_curCompType)
            {
                case CompType.rotate:
                    _RotatorCanvas.Children.Clear();
                    double angleOr = 0;
                    // C# % keeps the sign of the dividend, so r = _originalAngle % 90 lies in
                    // (−90, 90). Within 5 of the lower multiple, the rotation is pulled back by r:
                    // 93 becomes 90.
                    if (Math.Abs(_originalAngle % 90) < 5)
                    {
                        angleOr -= _originalAngle % 90;
                    }
                    else if (Math.Abs(_originalAngle % 90) - 90 > -5)
                    {
                        angleOr -= Math.Sign(_originalAngle % 90) * (Math.Abs(_originalAngle % 90) - 90);
                    }
                    else
                    {
                        // Outside both windows the rotation stays as it is. The mode is reset here
                        // because this return skips the reset at the end.
                        _curCompType = CompType.none;
                        return;
                    }

                    // Adding the correction keeps the running total equal to the rotation actually
                    // applied.
                    _originalAngle = _originalAngle + angleOr;
                    Point rPt = _Matrix.Transform(new Point(0, 0));
                    _Matrix.RotateAt(angleOr, rPt.X, rPt.Y);
                    _MatrixTransform.Matrix = _Matrix;
                    _TriCanvas.RenderTransform = _MatrixTransform;
                    break;
                case CompType.Upwrite:

                    this._WriteCanvas.Children.Clear();
                    var pt = this.TranslatePoint(tPoint, _TriCanvas);
                    // The committed line runs along Top from the press X to the release X. Both
                    // ends are converted from local to this control's coordinates before they
                    // reach the layer.
                    this.addline(this._TriCanvas.TranslatePoint(new Point(ptdown.X, this._RtTriangle.Top), this), this._TriCanvas.TranslatePoint(new Point(pt.X, this._RtTriangle.Top), this));
                    break;
                case CompType.Leftwrite:
                    this._WriteCanvas.Children.Clear();
                    var ptLeft = this.TranslatePoint(tPoint, _TriCanvas);
                    // The committed line runs along Left from the press Y to the release Y,
                    // converted the same way.
                    this.addline(this._TriCanvas.TranslatePoint(new Point(_RtTriangle.Left, ptdown.Y), this), this._TriCanvas.TranslatePoint(new Point(_RtTriangle.Left, ptLeft.Y), this));
                    break;
                case CompType.Midwrite:
                    this._WriteCanvas.Children.Clear();
                    var ptMid = this.TranslatePoint(tPoint, _TriCanvas);
                    // The committed line runs from the projected press point to the release X
                    // projected onto the hypotenuse.
                    this.addline(this._TriCanvas.TranslatePoint(ptdown, this), this._TriCanvas.TranslatePoint(new Point(ptMid.X, _RtTriangle.Bottom - (ptMid.X - _RtTriangle.Left) * Math.Tan(Math.PI / 180 * _typeangle)), this));
                    break;
                case CompType.Close:
                    // Removes this Triangle from the layer, then
                    // break to avoid changing the collection during enumeration.
                    foreach (var item in FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children)
                    {
                        if (item == this)
                        {
                            FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Remove((UIElement)item);
                            break;
                        }
                    }
                    break;
                case CompType.Change:
                    // Toggles between 30 and 45; any angle other than 30 switches to 30.
                    if (30 == _typeangle)
                    {
                        SetTriangleAngle(45);
                    }
                    else
                    {
                        SetTriangleAngle(30);
                    }
                    break;
                default:
                    break;
            }
            // Reached by every case except the early return in rotation, which resets the mode
            // itself.
            this._curCompType = CompType.none;
        }

        /// <summary>
        /// Turns a measured segment into a permanent LineNode, drawn with the page pen color at
        /// width 3, and adds it to the current page's cache layer before drawing it to end. It is
        /// placed by the top-left corner of the two points' bounding box: start (120, 80) and end
        /// (40, 200) put it at (40, 80).
        /// </summary>
        protected void addline(Point start, Point end)
        {
            var shapeParm = new ShapeParameter()
            {
                startPoint = start,
                strokeWidth = 3,
                strokeColor = FullScreenManager.GetInstance().pageDrawing.penColor,
                fillColor = FullScreenManager.GetInstance().pageDrawing.penColor,
            };

            LineNode line = new LineNode(shapeParm);

            FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Add(line);

            line.DrawShape(end);
            InkCanvas.SetLeft(line, start.X > end.X ? end.X : start.X);
            InkCanvas.SetTop(line, start.Y > end.Y ? end.Y : start.Y);

        }

        /// <summary>
        /// Rebuilds every shape and hit region for the given angle and size, then replaces
        /// _TriCanvas's children, so it can run repeatedly. The reused canvases and readout are
        /// added again, and the ruler marks come last from CreatMark. The hypotenuse runs from
        /// (Left, Bottom) to (Right, Top). SizeType.None takes heigh as the height, and the default
        /// branch keeps the previous height.
        /// </summary>
        protected void CreatTriangle(double typeangle, SizeType sizetype, double heigh = 200)
        {
            switch (sizetype)
            {
                case SizeType.Big:
                    this._RtTriangle.Height = 400;
                    break;
                case SizeType.Mid:
                    this._RtTriangle.Height = 300;
                    break;
                case SizeType.Small:
                    this._RtTriangle.Height = 200;
                    break;
                case SizeType.None:
                    this._RtTriangle.Height = heigh;
                    break;
                default:
                    break;
            }
            // The width follows from tan(angle) = Height / Width. At mid size, 30 degrees gives
            // 300 / 0.577 ≈ 519.6, and 45 degrees makes the width equal to the height.
            this._RtTriangle.Width = this._RtTriangle.Height / Math.Abs(Math.Tan(typeangle * 3.14159 / 180.0));
            this.Width = _RtTriangle.Width;
            this.Height = 200;
            // At mid size this gives width = 60 (inset for the hollow), dwidth = 6 (tick unit) and
            // markwidth = 18 (rim and strip unit).
            var width = _RtTriangle.Height / 5;
            this.dwidth = width / 10;//移动宽度
            this.markwidth = _RtTriangle.Height * 3 / 50;   //控件宽度
            Color color1 = Color.FromArgb(100, 110, 110, 255);
            Color color2 = Color.FromArgb(100, 220, 220, 255);
            LinearGradientBrush downBrush = new LinearGradientBrush(color1, color2, new Point(.5, 1), new Point(.5, 0));
            LinearGradientBrush rotateBrush = new LinearGradientBrush(color1, color2, new Point(1, .5), new Point(0, .5));

            //画锚点
            SolidColorBrush rotatBrush = new SolidColorBrush(Color.FromArgb(150, 238, 238, 238));
            //画写边
            LinearGradientBrush WriteBrush = new LinearGradientBrush(color1, color2, new Point(0, 0), new Point(3, 4));
            //画内部线
            LinearGradientBrush inhideBrush = new LinearGradientBrush(color1, color2, new Point(0, 0), new Point(1, 1));
            // rect is the triangle moved inward by markwidth on every side. Each leg shortens by
            // markwidth at the right angle and by markwidth / tan(half the corner angle) at the
            // acute corner. For 30° at mid size, the width shrinks by 18 + 18/tan 15° ≈ 85.2 and
            // the height by 18 + 18/tan 30° ≈ 49.2.
            Rect rect = new Rect(this._RtTriangle.Left + markwidth,
                                this._RtTriangle.Top + markwidth,
                                this._RtTriangle.Width - (markwidth + markwidth / Math.Tan(typeangle / 2 * 3.14159 / 180)),
                                this._RtTriangle.Height - (markwidth + markwidth / Math.Tan((90 - typeangle) / 2 * 3.14159 / 180)));
            // Starts from the triangle moved inward by width, takes two thirds of that size and
            // shifts it by a seventh of it, giving the hollow in the middle.
            Rect rectInHide = new Rect(this._RtTriangle.Left + width + (this._RtTriangle.Width - (width + width / Math.Tan(typeangle / 2 * 3.14159 / 180))) / 7,
                                this._RtTriangle.Top + width + (this._RtTriangle.Height - (width + width / Math.Tan((90 - typeangle) / 2 * 3.14159 / 180))) / 7,
                                (this._RtTriangle.Width - (width + width / Math.Tan(typeangle / 2 * 3.14159 / 180))) * 2 / 3,
                                (this._RtTriangle.Height - (width + width / Math.Tan((90 - typeangle) / 2 * 3.14159 / 180))) * 2 / 3
                                );

            //内部的轮廓
            Path pathInSide = new Path();
            // Outline of the whole plate with the hollow cut out, drawn with an almost invisible
            // stroke.
            pathInSide.Data = CreatPathDataTrianle(_RtTriangle, rectInHide);
            pathInSide.Stroke = new SolidColorBrush(Color.FromArgb(10, 255, 255, 255));
            pathInSide.StrokeThickness = 0.9;


            //移动画实内部
            this._pathMove = new Path()
            {
                Data = CreatPathDataTrianle(rect, rectInHide),
                Fill = rotatBrush
            };

            //上方长方形画刷
            Path pathtop = new Path();
            // Quadrilateral between the outer and the inset top edges, forming the ruler band
            // along the top.
            var toplistpoint = new ArrayList() {
                        new Point(_RtTriangle.Left, _RtTriangle.Top),
                        new Point(_RtTriangle.Right, _RtTriangle.Top),
                        new Point(rect.Right, rect.Top),
                        new Point(rect.Left, rect.Top)
                        };

            pathtop.Data = CreatPathGeoTrianle(toplistpoint);
            pathtop.Fill = new SolidColorBrush(Color.FromArgb(255, 221, 221, 221));

            //左边长方形画刷
            ArrayList path4B = new ArrayList() {
                        new Point(_RtTriangle.Left, _RtTriangle.Top),
                        new Point(_RtTriangle.Left, _RtTriangle.Bottom),
                        new Point(rect.Left, rect.Bottom),
                        new Point(rect.Left, rect.Top)
                        };

            // Quadrilateral between the outer and the inset left edges, forming the ruler band
            // along the left side.
            Path pathLeft = new Path();
            pathLeft.Data = CreatPathGeoTrianle(path4B);
            pathLeft.Fill = new SolidColorBrush(Color.FromArgb(255, 221, 221, 221));


            //角度与标尺交界处
            ArrayList midpath = new ArrayList() {
                        new Point(_RtTriangle.Left-(markwidth/3)*Math.Sin((Math.PI/180)*_typeangle), _RtTriangle.Bottom-(markwidth/3)*Math.Cos((Math.PI/180)*_typeangle)),
                        new Point(_RtTriangle.Left+(markwidth/3)*Math.Sin((Math.PI/180)*_typeangle), _RtTriangle.Bottom+(markwidth/3)*Math.Cos((Math.PI/180)*_typeangle)),
                        new Point(_RtTriangle.Right+(markwidth/3)*Math.Sin((Math.PI/180)*_typeangle), _RtTriangle.Top+(markwidth/3)*Math.Cos((Math.PI/180)*_typeangle)),
                        new Point(_RtTriangle.Right-(markwidth/3)*Math.Sin((Math.PI/180)*_typeangle), _RtTriangle.Top-(markwidth/3)*Math.Cos((Math.PI/180)*_typeangle)),
                        };
            // Strip 2·markwidth/3 wide centred on the hypotenuse. Its corners are offset by
            // ±markwidth/3 along (sin, cos) of the angle, which is perpendicular to the hypotenuse
            // direction (cos, −sin).
            _midPathWrite = new Path();
            _midPathWrite.Data = CreatPathGeoTrianle(midpath);
            _midPathWrite.Fill = new SolidColorBrush(Color.FromArgb(10, 255, 255, 255));

            //特殊锚点
            ArrayList pathRotatoTypes = new ArrayList();

            // The handle squares use fixed offsets scaled by Height/300, so they keep their place
            // on the plate at every size. Each square's side is 30·Height/300, which is 30 at mid
            // size.
            if (typeangle == 30)
            {
                pathRotatoTypes.Add(new Point(_RtTriangle.Right - 190 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300));
                pathRotatoTypes.Add(new Point(_RtTriangle.Right - 190 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300));
                pathRotatoTypes.Add(new Point(_RtTriangle.Right - 190 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300));
                pathRotatoTypes.Add(new Point(_RtTriangle.Right - 190 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300));
            }
            else
            {
                pathRotatoTypes.Add(new Point(_RtTriangle.Right - 140 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300));
                pathRotatoTypes.Add(new Point(_RtTriangle.Right - 140 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300));
                pathRotatoTypes.Add(new Point(_RtTriangle.Right - 140 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300));
                pathRotatoTypes.Add(new Point(_RtTriangle.Right - 140 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300));
            }


            _midPathRotato = new Path();
            _midPathRotato.Data = CreatPathGeoTrianle(pathRotatoTypes);
            // FindResource throws when the key cannot be found, so the handle images must be
            // reachable from this control.
            _midPathRotato.Fill = new ImageBrush((ImageSource)this.FindResource("Triangle_Rotile"));

            ArrayList pathCloses = new ArrayList();

            if (typeangle == 30)
            {
                pathCloses.Add(new Point(_RtTriangle.Left + 38 * _RtTriangle.Height / 300, _RtTriangle.Bottom - 95 * _RtTriangle.Height / 300));
                pathCloses.Add(new Point(_RtTriangle.Left + 38 * _RtTriangle.Height / 300, _RtTriangle.Bottom - 95 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300));
                pathCloses.Add(new Point(_RtTriangle.Left + 38 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300, _RtTriangle.Bottom - 95 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300));
                pathCloses.Add(new Point(_RtTriangle.Left + 38 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300, _RtTriangle.Bottom - 95 * _RtTriangle.Height / 300));
            }
            else
            {
                pathCloses.Add(new Point(_RtTriangle.Left + 22 * _RtTriangle.Height / 300, _RtTriangle.Bottom - 100 * _RtTriangle.Height / 300));
                pathCloses.Add(new Point(_RtTriangle.Left + 22 * _RtTriangle.Height / 300, _RtTriangle.Bottom - 100 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300));
                pathCloses.Add(new Point(_RtTriangle.Left + 22 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300, _RtTriangle.Bottom - 100 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300));
                pathCloses.Add(new Point(_RtTriangle.Left + 22 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300, _RtTriangle.Bottom - 100 * _RtTriangle.Height / 300));
            }

            //删除三角板
            _pathCloseTriangle = new Path();
            _pathCloseTriangle.Data = CreatPathGeoTrianle(pathCloses);
            _pathCloseTriangle.Fill = new ImageBrush((ImageSource)this.FindResource("Triangle_Follow_Delete"));

            //更换三角板
            ArrayList Types = new ArrayList();


            if (typeangle == 30)
            {
                Types.Add(new Point(_RtTriangle.Right - 150 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300));
                Types.Add(new Point(_RtTriangle.Right - 150 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300));
                Types.Add(new Point(_RtTriangle.Right - 150 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300));
                Types.Add(new Point(_RtTriangle.Right - 150 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300));
            }
            else
            {
                Types.Add(new Point(_RtTriangle.Right - 100 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300));
                Types.Add(new Point(_RtTriangle.Right - 100 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300));
                Types.Add(new Point(_RtTriangle.Right - 100 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300));
                Types.Add(new Point(_RtTriangle.Right - 100 * _RtTriangle.Height / 300 + 30 * _RtTriangle.Height / 300, _RtTriangle.Top + 20 * _RtTriangle.Height / 300));
            }



            _pathChangeTriangle = new Path();
            _pathChangeTriangle.Data = CreatPathGeoTrianle(Types);
            // The change handle shows the image for the angle it would switch to.
            if (typeangle == 30)
                _pathChangeTriangle.Fill = new ImageBrush((ImageSource)this.FindResource("Triangle_Change_45"));
            else
                _pathChangeTriangle.Fill = new ImageBrush((ImageSource)this.FindResource("Triangle_Change_30"));

            //制做触摸角度标记
            Path path4 = new Path();
            // Quadrilateral between the hypotenuse and the inset triangle's hypotenuse, forming
            // the band along the slanted edge.
            ArrayList path61 = new ArrayList() {
                        new Point(_RtTriangle.Right, _RtTriangle.Top),
                        new Point(rect.Right, rect.Top),
                        new Point(rect.Left, rect.Bottom),
                        new Point(_RtTriangle.Left, _RtTriangle.Bottom)
                        };


            path4.Data = CreatPathGeoTrianle(path61);
            path4.Fill = new SolidColorBrush(Color.FromArgb(255, 221, 221, 221));

            // Strips 2·markwidth/3 thick just outside the inset triangle's top and left edges.
            // Their union is drawn almost transparent and reused by AddRotatorCanvas.
            rectUpRotator = new Rect(rect.Left,
                                    rect.Top - 2 * markwidth / 3,
                                    rect.Width + markwidth,
                                    2 * markwidth / 3);
            rectLfRotator = new Rect(rect.Left - 2 * markwidth / 3,
                                    rect.Top,
                                    2 * markwidth / 3,
                                     rect.Height + markwidth);
            _RotatoGeo = new CombinedGeometry(GeometryCombineMode.Union, new RectangleGeometry(rectUpRotator), new RectangleGeometry(rectLfRotator));
            this._pathRotato = new Path()
            {
                Data = _RotatoGeo,
                Fill = new SolidColorBrush(Color.FromArgb(10, 255, 255, 255))
            };


            // Strips centred on the outer top and left edges. MouseEventDown tests them separately
            // to tell which edge is being measured.
            rectUpWriter = new Rect(_RtTriangle.Left,
                _RtTriangle.Top - markwidth / 3,
                _RtTriangle.Width,
                2 * markwidth / 3
                );

            rectLfWriter = new Rect(_RtTriangle.Left - markwidth / 3,
                _RtTriangle.Top,
                2 * markwidth / 3,
                _RtTriangle.Height
            );
            _WriterGeo = new CombinedGeometry(GeometryCombineMode.Union, new RectangleGeometry(rectUpWriter), new RectangleGeometry(rectLfWriter));
            this._pathWrite = new Path()
            {
                Data = _WriterGeo,
                Fill = new SolidColorBrush(Color.FromArgb(10, 255, 255, 255))
            };

            //创建度数显示
            textLength.Background = Brushes.Transparent;
            // Places the readout inside the plate near the right-angle corner. Its own Y flip
            // cancels the inner canvas's flip, so the text reads upright.
            textLength.Margin = new Thickness(_RtTriangle.Left + 30, _RtTriangle.Top + 70, 0, 0);
            textLength.Width = 119;
            textLength.Height = 40;
            textLength.TextAlignment = TextAlignment.Center;
            textLength.FontSize = 30;
            textLength.Foreground = new SolidColorBrush(Color.FromArgb(255, 37, 147, 251));
            Matrix RtMatrix = default(Matrix);
            RtMatrix.M22 = -1;
            MatrixTransform tm = new MatrixTransform();
            tm.Matrix = RtMatrix;
            textLength.RenderTransform = tm;

            // Children are drawn in the order added, with later ones on top. Mode selection does
            // not depend on this order, because MouseEventDown tests the geometries directly.
            this._TriCanvas.Children.Clear();
            this._TriCanvas.Children.Add(pathInSide);
            this._TriCanvas.Children.Add(_pathMove);
            this._TriCanvas.Children.Add(pathtop);
            this._TriCanvas.Children.Add(pathLeft);
            this._TriCanvas.Children.Add(path4);
            this._TriCanvas.Children.Add(this._pathRotato);
            this._TriCanvas.Children.Add(this._pathWrite);
            this._TriCanvas.Children.Add(this._RotatorCanvas);
            this._TriCanvas.Children.Add(this._WriteCanvas);
            this._TriCanvas.Children.Add(textLength);
            this._TriCanvas.Children.Add(_pathCloseTriangle);

            this._TriCanvas.Children.Add(_midPathRotato);
            this._TriCanvas.Children.Add(_pathChangeTriangle);
            // The marks are added after the clear, so they are rebuilt for the new size and angle.
            this.CreatMark();
        }

        /// <summary>
        /// Draws rotation feedback: the rotator strips filled green, plus a pair of arrows at the
        /// pointer. The arrows go across the top strip when IsinUpRct is true and across the left
        /// strip otherwise. The canvas is emptied first, so repeated calls keep a single set.
        /// </summary>
        private void AddRotatorCanvas(Point pt, bool IsinUpRct)
        {
            this._RotatorCanvas.Children.Clear();
            Path pathpt = new Path();
            pathpt.Data = _RotatoGeo;
            pathpt.Stroke = Brushes.Green;
            pathpt.Fill = new SolidColorBrush(Color.FromArgb(100, 20, 140, 20));
            this._RotatorCanvas.Children.Add(pathpt);



            Path pathptg = new Path();
            if (IsinUpRct)
            {
                pathptg.Data = new CombinedGeometry(GeometryCombineMode.Union,
                    CreatArrowGeo(new Point(pt.X, _RtTriangle.Top + markwidth / 3), 105 / 180.0 * Math.PI, true),
                    CreatArrowGeo(new Point(pt.X, _RtTriangle.Top + markwidth), 255 / 180.0 * Math.PI, true)
                    );
            }
            else
            {
                pathptg.Data = new CombinedGeometry(GeometryCombineMode.Union,
                    CreatArrowGeo(new Point(_RtTriangle.Left + markwidth / 3, pt.Y), 75 / 180.0 * Math.PI, false),
                    CreatArrowGeo(new Point(_RtTriangle.Left + 3 * markwidth / 3, pt.Y), 285 / 180.0 * Math.PI, false)
                    );
            }

            pathptg.Fill = new SolidColorBrush(Color.FromArgb(100, 20, 140, 20));
            this._RotatorCanvas.Children.Add(pathptg);
        }


        /// <summary>
        /// Builds a seven-point arrow polygon sized Height/20, starting at pt. It has two base
        /// corners width/4 either side of pt, a shaft, head flanks offset by width/3, and a tip at
        /// distance width in the direction set by anglePi. IsUp spreads the base along X (top edge)
        /// or along Y (left edge). The anglePi &lt; π test flips the sign of the width/3 flank
        /// offset.
        /// </summary>
        private PathGeometry CreatArrowGeo(Point pt, double anglePi, bool IsUp)
        {
            double width = _RtTriangle.Height / 20;
            var listpt = new Point[] { };
            if (IsUp)
            {
                if (anglePi < Math.PI)
                {
                    listpt = new Point[] {
                   new Point(pt.X+width/4,pt.Y),
                   new Point(pt.X+width/4+(width/2-width/4*Math.Cos(anglePi))*Math.Cos(anglePi),pt.Y-(width / 2 - width / 4 * Math.Cos(anglePi))*Math.Sin(anglePi)),
                   new Point(pt.X+width/4+(width/2-width/4*Math.Cos(anglePi))*Math.Cos(anglePi)+width/3 * Math.Sin(anglePi),pt.Y-(width / 2 - width / 4 * Math.Cos(anglePi))*Math.Sin(anglePi)+width/3 * Math.Cos(anglePi)),
                   new Point(pt.X+width * Math.Cos(anglePi),pt.Y-width * Math.Sin(anglePi)),
                   new Point(pt.X-width/4+(width / 2 + width / 4 * Math.Cos(anglePi))*Math.Cos(anglePi)-width/3 * Math.Sin(anglePi),pt.Y-(width / 2 + width / 4 * Math.Cos(anglePi))*Math.Sin(anglePi)-width/3 * Math.Cos(anglePi)),
                   new Point(pt.X-width/4+(width/2+width/4*Math.Cos(anglePi))*Math.Cos(anglePi),pt.Y-(width/2+width/4*Math.Cos(anglePi))*Math.Sin(anglePi)),
                   new Point(pt.X-width/4,pt.Y),
                    };

                }
                else
                {
                    listpt = new Point[] {
                   new Point(pt.X+width/4,pt.Y),
                   new Point(pt.X+width/4+(width/2-width/4*Math.Cos(anglePi))*Math.Cos(anglePi),pt.Y-(width / 2 - width / 4 * Math.Cos(anglePi))*Math.Sin(anglePi)),
                   new Point(pt.X+width/4+(width/2-width/4*Math.Cos(anglePi))*Math.Cos(anglePi)-width/3 * Math.Sin(anglePi),pt.Y-(width / 2 - width / 4 * Math.Cos(anglePi))*Math.Sin(anglePi)-width/3 * Math.Cos(anglePi)),
                   new Point(pt.X+width * Math.Cos(anglePi),pt.Y-width * Math.Sin(anglePi)),
                   new Point(pt.X-width/4+(width / 2 + width / 4 * Math.Cos(anglePi))*Math.Cos(anglePi)+width/3 * Math.Sin(anglePi),pt.Y-(width / 2 + width / 4 * Math.Cos(anglePi))*Math.Sin(anglePi)+width/3 * Math.Cos(anglePi)),
                   new Point(pt.X-width/4+(width/2+width/4*Math.Cos(anglePi))*Math.Cos(anglePi),pt.Y-(width/2+width/4*Math.Cos(anglePi))*Math.Sin(anglePi)),
                   new Point(pt.X-width/4,pt.Y),
                    };
                }
            }
            else
            {
                if (anglePi < Math.PI)
                {
                    listpt = new Point[] {
                   new Point(pt.X, pt.Y+width/4),
                   new Point(pt.X-(width / 2 - width / 4 * Math.Cos(anglePi))*Math.Sin(anglePi),pt.Y+width/4+(width/2-width/4*Math.Cos(anglePi))*Math.Cos(anglePi)),
                   new Point(pt.X -(width / 2 - width / 4 * Math.Cos(anglePi))*Math.Sin(anglePi)+width/3 * Math.Cos(anglePi),pt.Y+width/4+(width/2-width/4*Math.Cos(anglePi))*Math.Cos(anglePi)+width/3 * Math.Sin(anglePi)),
                   new Point(pt.X-width * Math.Sin(anglePi),pt.Y+width * Math.Cos(anglePi)),
                   new Point(pt.X-(width / 2 + width / 4 * Math.Cos(anglePi))*Math.Sin(anglePi)-width/3 * Math.Cos(anglePi),pt.Y-width/4+(width / 2 + width / 4 * Math.Cos(anglePi))*Math.Cos(anglePi)-width/3 * Math.Sin(anglePi)),
                   new Point(pt.X- (width / 2 + width / 4 * Math.Cos(anglePi))*Math.Sin(anglePi),pt.Y-width/4+(width/2+width/4*Math.Cos(anglePi))*Math.Cos(anglePi)),
                   new Point(pt.X,pt.Y-width/4),
                    };

                }
                else
                {
                    listpt = new Point[] {
                   new Point(pt.X, pt.Y+width/4),
                   new Point(pt.X-(width / 2 - width / 4 * Math.Cos(anglePi))*Math.Sin(anglePi),pt.Y+width/4+(width/2-width/4*Math.Cos(anglePi))*Math.Cos(anglePi)),
                   new Point(pt.X -(width / 2 - width / 4 * Math.Cos(anglePi))*Math.Sin(anglePi)-width/3 * Math.Cos(anglePi),pt.Y+width/4+(width/2-width/4*Math.Cos(anglePi))*Math.Cos(anglePi)-width/3 * Math.Sin(anglePi)),
                   new Point(pt.X-width * Math.Sin(anglePi),pt.Y+width * Math.Cos(anglePi)),
                   new Point(pt.X-(width / 2 + width / 4 * Math.Cos(anglePi))*Math.Sin(anglePi)+width/3 * Math.Cos(anglePi),pt.Y-width/4+(width / 2 + width / 4 * Math.Cos(anglePi))*Math.Cos(anglePi)+width/3 * Math.Sin(anglePi)),
                   new Point(pt.X- (width / 2 + width / 4 * Math.Cos(anglePi))*Math.Sin(anglePi),pt.Y-width/4+(width/2+width/4*Math.Cos(anglePi))*Math.Cos(anglePi)),
                   new Point(pt.X,pt.Y-width/4),
                    };
                }
            }

            // Copied into an ArrayList because CreatPathGeoTrianle takes one.
            ArrayList path51 = new ArrayList();
            for (int kk = 0; kk < listpt.Length; kk++)
                path51.Add(listpt[kk]);
            return CreatPathGeoTrianle(path51);
        }

        /// <summary>
        /// Builds one closed polygon from the points in order, with a final segment back to the
        /// first point. The list must hold only Point values, since ToArray with typeof(Point)
        /// rejects others, and it must not be empty, because the first point is read
        /// unconditionally.
        /// </summary>
        public static PathGeometry CreatPathGeoTrianle(ArrayList points)
        {

            Point[] pointlist = (Point[])points.ToArray(typeof(Point));

            PathGeometry path = new PathGeometry();
            PathFigureCollection fig = new PathFigureCollection();
            PathFigure fig1 = new PathFigure();
            PathSegmentCollection points1 = new PathSegmentCollection();
            fig1.StartPoint = pointlist[0];
            for (int i = 0; i < pointlist.GetLength(0) - 1; i++)
            {
                points1.Add(new LineSegment(pointlist[i + 1], true));
            }
            points1.Add(new LineSegment(pointlist[0], true));
            fig1.Segments = points1;
            fig.Add(fig1);
            path.Figures = fig;
            return path;
        }

        /// <summary>
        /// Returns the big triangle with the small one cut out, giving a triangular ring. Exclude
        /// removes only the overlap, so a small triangle outside the big one cuts nothing.
        /// </summary>
        protected Geometry CreatPathDataTrianle(Rect bigRect, Rect smallRect)
        {
            PathGeometry bigRoundbox = this.CreatPathGeoTrianle(bigRect);
            PathGeometry smallRoundbox = this.CreatPathGeoTrianle(smallRect);
            CombinedGeometry dataValue = new CombinedGeometry(GeometryCombineMode.Exclude, bigRoundbox, smallRoundbox);
            return dataValue;
        }

        /// <summary>
        /// Builds the triangle laid out in rect: right angle at (Left, Top), one leg down to (Left,
        /// Bottom), the hypotenuse to (Right, Top). Both triangles in CreatPathDataTrianle use this
        /// layout.
        /// </summary>
        protected PathGeometry CreatPathGeoTrianle(Rect rect)
        {
            PathGeometry path = new PathGeometry();
            PathFigureCollection fig = new PathFigureCollection();
            PathFigure fig1 = new PathFigure();
            PathSegmentCollection points1 = new PathSegmentCollection();
            fig1.StartPoint = new Point(rect.Left, rect.Top);
            points1.Add(new LineSegment(new Point(rect.Left, rect.Bottom), true));
            points1.Add(new LineSegment(new Point(rect.Right, rect.Top), true));
            points1.Add(new LineSegment(new Point(rect.Left, rect.Top), true));
            
            fig1.Segments = points1;
            fig.Add(fig1);
            path.Figures = fig;
            return path;
        }

        /// <summary>
        /// Draws the ruler scales on all three edges as one Path of tick figures, plus numbered
        /// labels added straight to _TriCanvas. On each leg, ticks every 5, 25 and 50 local pixels
        /// have lengths dwidth, 2·dwidth and 3·dwidth. Each 50-pixel tick gets a label 0, 1, 2 and
        /// so on, matching the 50-pixel unit of the length readout.
        /// </summary>
        protected void CreatMark()
        {
            Path path = new Path();
            PathGeometry geo = new PathGeometry();
            PathFigureCollection pf = new PathFigureCollection();
            MatrixTransform tm = new MatrixTransform();
            Matrix RtMatrix = default(Matrix);
            RtMatrix.M22 = -1;
            // One shared Y flip for all labels, so they read upright inside the flipped canvas.
            tm.Matrix = RtMatrix;


            int i = 0;
            int j = 0;
            double height_Tri = _RtTriangle.Top;
            double width_Tri = _RtTriangle.Left;
            double height_Wtri = 2 * dwidth;//竖线高度
            double height_Stri = 3 * dwidth;//横线x高度
            // The top scale runs from Left + 2·dwidth to Right − 6·dwidth, and the left scale from
            // Top + 6·dwidth to Bottom − 3·dwidth. For 30° at mid size that is 12 to about 483.6,
            // giving labels 0 to 9, and 36 to 282, giving labels 0 to 4.
            double width_center = _RtTriangle.Right - 2 * height_Stri;//横向标尺横坐标终点
            double initWidth_Tri = _RtTriangle.Left + height_Wtri;//横向标尺横坐标源点
            double height_Ntri = _RtTriangle.Bottom - height_Stri;//纵向标尺纵坐标源点
            double inithalfheight_Ntri = _RtTriangle.Top + 2 * height_Stri;//纵向标尺纵坐标终点

            for (double k = initWidth_Tri; k < width_center; k += 5)
            {
                PathFigure f1 = new PathFigure();
                f1.StartPoint = new Point(k, height_Tri);
                //创建数据集
                PathSegmentCollection pt1 = new PathSegmentCollection();
                //创建线
                pt1.Add(new LineSegment(new Point(k, height_Tri + dwidth), true));

                f1.Segments = pt1;
                pf.Add(f1);


            }

            for (double k = initWidth_Tri; k < width_center; k += 25)
            {
                PathFigure f1 = new PathFigure();
                f1.StartPoint = new Point(k, height_Tri);
                //创建数据集
                PathSegmentCollection pt1 = new PathSegmentCollection();
                //创建线
                pt1.Add(new LineSegment(new Point(k, height_Tri + height_Wtri), true));

                f1.Segments = pt1;
                pf.Add(f1);


            }

            for (double k = initWidth_Tri; k < width_center; k += 50)
            {
                PathFigure f1 = new PathFigure();
                f1.StartPoint = new Point(k, height_Tri);
                //创建数据集
                PathSegmentCollection pt1 = new PathSegmentCollection();
                //创建线
                pt1.Add(new LineSegment(new Point(k, height_Tri + height_Stri), true));

                f1.Segments = pt1;
                pf.Add(f1);

                TextBlock tx = new TextBlock();
                tx.RenderTransform = tm;
                tx.Text = j.ToString();
                tx.Foreground = new SolidColorBrush(Color.FromArgb(150, 153, 153, 153));
                tx.Background = Brushes.Transparent;
                // Each label sits 4 pixels left of its tick and 6·dwidth in from the edge.
                tx.Margin = new Thickness(k - 4, height_Tri + height_Stri * 2, 0, 0);
                j++;
                _TriCanvas.Children.Add(tx);
            }

            for (double k = inithalfheight_Ntri; k < height_Ntri; k += 50)
            {
                PathFigure f1 = new PathFigure();
                f1.StartPoint = new Point(width_Tri, k);
                //创建数据集
                PathSegmentCollection pt1 = new PathSegmentCollection();
                //创建线
                pt1.Add(new LineSegment(new Point(width_Tri + height_Stri, k), true));

                f1.Segments = pt1;
                //字体显示
                pf.Add(f1);

                TextBlock tx = new TextBlock();
                tx.RenderTransform = tm;
                tx.Text = i.ToString();
                tx.Foreground = new SolidColorBrush(Color.FromArgb(150, 153, 153, 153));
                tx.Background = Brushes.Transparent;
                // Each label sits just beside the tick's end, shifted 8 pixels along the edge.
                tx.Margin = new Thickness(width_Tri + height_Stri + 4, k - 8, 0, 0);
                i++;
                _TriCanvas.Children.Add(tx);
            }

            for (double k = inithalfheight_Ntri; k < height_Ntri; k += 25)
            {
                PathFigure f1 = new PathFigure();
                f1.StartPoint = new Point(width_Tri, k);
                //创建数据集
                PathSegmentCollection pt1 = new PathSegmentCollection();
                //创建线
                pt1.Add(new LineSegment(new Point(width_Tri + height_Wtri, k), true));

                f1.Segments = pt1;
                pf.Add(f1);


            }

            for (double k = inithalfheight_Ntri; k < height_Ntri; k += 5)
            {
                PathFigure f1 = new PathFigure();
                f1.StartPoint = new Point(width_Tri, k);
                //创建数据集
                PathSegmentCollection pt1 = new PathSegmentCollection();
                //创建线
                pt1.Add(new LineSegment(new Point(width_Tri + dwidth, k), true));

                f1.Segments = pt1;
                pf.Add(f1);


            }

            // Stepping X by 5·cos(angle) moves 5 pixels along the hypotenuse, so its ticks share
            // the legs' spacing. The start Y, (Right − k)·tan(angle), lies on the hypotenuse
            // because Top is 0, and each tick runs inward along (−sin, −cos) of the angle.
            for (double k = initWidth_Tri; k < width_center; k += 5 * Math.Cos((Math.PI / 180) * _typeangle))
            {
                PathFigure f1 = new PathFigure();
                f1.StartPoint = new Point(k, (_RtTriangle.Right - k) * (Math.Tan(Math.PI / 180 * _typeangle)));
                //创建数据集
                PathSegmentCollection pt1 = new PathSegmentCollection();
                //创建线
                pt1.Add(new LineSegment(new Point(k - dwidth * Math.Sin((Math.PI / 180) * _typeangle), (_RtTriangle.Right - k) * (Math.Tan(Math.PI / 180 * _typeangle)) - dwidth * Math.Cos((Math.PI / 180) * _typeangle)), true));

                f1.Segments = pt1;
                pf.Add(f1);


            }

            // Medium hypotenuse ticks, 25 pixels apart along the edge and 2·dwidth long.
            for (double k = initWidth_Tri; k < width_center; k += 25 * Math.Cos((Math.PI / 180) * _typeangle))
            {
                PathFigure f1 = new PathFigure();
                f1.StartPoint = new Point(k, (_RtTriangle.Right - k) * (Math.Tan(Math.PI / 180 * _typeangle)));
                //创建数据集
                PathSegmentCollection pt1 = new PathSegmentCollection();
                //创建线
                pt1.Add(new LineSegment(new Point(k - height_Wtri * Math.Sin((Math.PI / 180) * _typeangle), (_RtTriangle.Right - k) * (Math.Tan(Math.PI / 180 * _typeangle)) - height_Wtri * Math.Cos((Math.PI / 180) * _typeangle)), true));

                f1.Segments = pt1;
                pf.Add(f1);


            }

            // Long hypotenuse ticks, 50 pixels apart along the edge and 3·dwidth long; unlike the
            // legs, this scale has no labels.
            for (double k = initWidth_Tri; k < width_center; k += 50 * Math.Cos((Math.PI / 180) * _typeangle))
            {
                PathFigure fig3 = new PathFigure();
                fig3.StartPoint = new Point(k, (_RtTriangle.Right - k) * (Math.Tan(Math.PI / 180 * _typeangle)));
                //创建数据集
                PathSegmentCollection pts3 = new PathSegmentCollection();
                //创建线
                pts3.Add(new LineSegment(new Point(k - height_Stri * Math.Sin((Math.PI / 180) * _typeangle), (_RtTriangle.Right - k) * (Math.Tan(Math.PI / 180 * _typeangle)) - height_Stri * Math.Cos((Math.PI / 180) * _typeangle)), true));

                fig3.Segments = pts3;
                pf.Add(fig3);

            }
            // All ticks share one Path, so a single stroke brush and thickness apply to every
            // scale.
            geo.Figures = pf;
            path.Data = geo;
            path.StrokeThickness = 0.9;
            path.Stroke = new SolidColorBrush(Color.FromArgb(150, 153, 153, 153));
            this._TriCanvas.Children.Add(path);
        }
    }
}
