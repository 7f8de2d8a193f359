/*
 * Turns mouse and touch input on one InkCanvas into pen strokes, keeping one DrawingData per input
 * id (the mouse uses id 0), and hands finished strokes to the page node's cache. A large touch
 * contact switches that finger to gesture erasing, which is tracked in eraseOrPen and forwarded to
 * the page node as TouchPressedData. For the fountain pen, each stroke's points are gathered into
 * listList. A 500 ms timer passes them to RecontionText once half a second goes by with no new
 * stroke. Five-finger manipulation pans the cached page and two-finger manipulation scales it. The
 * shared touchDown flag on FullScreenManager keeps mouse and touch from drawing at the same time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace SymeRo.TeachingModel
{
    public class PageDrawing
    {
        
        /// <summary>
        /// True while a five-finger pan is in progress. It is set on the first five-finger delta
        /// and cleared when the manipulation completes, and it blocks scaling until then.
        /// </summary>
        public bool m_isRoam = false;
        /// <summary>
        /// True while a two-finger scale is in progress; it blocks panning until the manipulation
        /// completes.
        /// </summary>
        public bool m_isScale = false;
        private int m_touchNum = 0;
        /// <summary>
        /// Last position of the first manipulator during a pan. Each delta is measured from it, and
        /// it then moves to the current position.
        /// </summary>
        private Point startPoint = new Point(0, 0);
        public ImageSource m_curImage = (ImageSource)Application.Current.FindResource(MagicStringDecryptGui.DecryptString(40514));
        public ImageBrush m_ImageBrush = new ImageBrush((ImageSource)Application.Current.FindResource(MagicStringDecryptGui.DecryptString(40548)));
        /// <summary>
        /// Pans or scales the current page depending on how many manipulators are down; any count
        /// other than five or two does nothing.
        /// </summary>
        private void DrawingInkCanvas_ManipulationDelta(Object sender, ManipulationDeltaEventArgs e)
        {
            m_touchNum = e.Manipulators.Count();
            if (m_touchNum == 5 && !m_isScale)
            {
                FullScreenManager.GetInstance().teachingPageNode.RemoveSelect();
                if (!m_isRoam)
                {
                    // The first five-finger delta only records the start point, so nothing moves
                    // until the next delta arrives.
                    startPoint = e.Manipulators.First().GetPosition(drawingInkCanvas);
                    m_isRoam = true;
                }
                else
                {
                    var cur = e.Manipulators.First().GetPosition(drawingInkCanvas);
                    var deltaX = cur.X - startPoint.X;
                    var deltaY = cur.Y - startPoint.Y;
                    Matrix matrix = new Matrix();
                    // Child elements and strokes of cacheLayer move by the same delta. For
                    // example, a finger moving from (100,100) to (130,90) shifts everything by
                    // (30,-10).
                    foreach (FrameworkElement element in FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children)
                    {
                        FullScreenManager.GetInstance().teachingPageNode.TranslateElements(element, deltaX, deltaY);
                    }
                    matrix.Translate(deltaX, deltaY);
                    FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Strokes.Transform(matrix, false);
                    startPoint = cur;
                    // m_RoamPoint accumulates the total pan offset across all deltas of the
                    // gesture.
                    FullScreenManager.GetInstance().teachingPageNode.curPageNode.m_RoamPoint.X += deltaX;
                    FullScreenManager.GetInstance().teachingPageNode.curPageNode.m_RoamPoint.Y += deltaY;
                }
            }
            else if (m_touchNum == 2 && !m_isRoam)
            {
                
                m_isScale = true;
                FullScreenManager.GetInstance().teachingPageNode.RemoveSelect();
                // Requires the event source's RenderTransform to be a MatrixTransform, since the
                // cast throws otherwise.
                FrameworkElement element = (FrameworkElement)e.Source;
                Matrix matrix = ((MatrixTransform)element.RenderTransform).Matrix;
                
                // The source's current matrix is scaled about the page centre, so an 800x600 page
                // scales about (400,300). That matrix is applied to the cached strokes, while
                // child elements get only the raw scale factors.
                matrix.ScaleAt(e.DeltaManipulation.Scale.X, e.DeltaManipulation.Scale.Y, TeachingToolCommand.GetInstance().curPageNode.pageWidth/ 2, TeachingToolCommand.GetInstance().curPageNode.pageHeight / 2);
                TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Strokes.Transform(matrix, false);
                foreach (FrameworkElement bg in TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Children)
                {
                    TeachingToolCommand.GetInstance().curPageNode.ScaleElements(bg, e.DeltaManipulation.Scale.X, e.DeltaManipulation.Scale.Y);
                }
                
            }
        }
        /// <summary>
        /// Ends either gesture so that the other kind of gesture, and touch drawing, can start
        /// again.
        /// </summary>
        private void DrawingInkCanvas_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            if (m_isRoam)
            {
                m_isRoam = false;
            }
            if (m_isScale)
            {
                m_isScale = false;
            }
        }
        /// <summary>
        /// True only when both flags are set; the touch handlers return early in that case.
        /// </summary>
        public bool GetGestureState()
        {
            return m_isRoam == true && m_isScale == true;
        }
        //手指书写部分
        private long mouseUpTime;
        /// <summary>
        /// Points of the mouse fountain-pen stroke being drawn. A fresh list is made on each button
        /// down and added to listList on button up.
        /// </summary>
        private List<Point> listPoint = new List<Point>();
        /// <summary>
        /// Setting the width also resizes the shared default drawing attributes once they exist,
        /// keeping width and height equal.
        /// </summary>
        public double penWidth
        {
            get { return _penWidth; }
            set
            {
                _penWidth = value;
                if (_defaultAttribuate != null)
                {
                    _defaultAttribuate.Width = value;
                    _defaultAttribuate.Height = value;
                }
            }
        }
        /// <summary>
        /// The brush's text form is parsed back into a Color. This works for a SolidColorBrush,
        /// whose ToString gives its hex colour.
        /// </summary>
        public Brush penColor
        {
            get { return _penColor; }
            set
            {
                _penColor = value;
                if (_defaultAttribuate != null)
                    _defaultAttribuate.Color = (Color)ColorConverter.ConvertFromString(value.ToString());
            }
        }
        /// <summary>
        /// Selecting any of the listed pen types increments that type's counter in DrawView's
        /// count_Pen, indexed by the enum's underlying value. Other types are stored without
        /// counting.
        /// </summary>
        public EnumTeachingType penType
        {
            get { return _penType; }
            set
            {
                _penType = value;
                switch (_penType)
                {
                    case EnumTeachingType.PencilPen:
                    case EnumTeachingType.FountainPen:
                    case EnumTeachingType.BrushPen:
                    case EnumTeachingType.WatercolorPen:
                    case EnumTeachingType.MarkerPen:
                    case EnumTeachingType.FluorPen:
                    case EnumTeachingType.SmartPen:
                    case EnumTeachingType.ObjectPen:
                    case EnumTeachingType.TexturedPen:
                    case EnumTeachingType.PressurePen:
                    case EnumTeachingType.multiPointPencilPen:
                        DrawView.GetInstance().count_Pen[_penType.GetHashCode()]++;
                        break;
                }
            }
        }
        /// <summary>
        /// Shared with the InkCanvas as its DefaultDrawingAttributes, so width and colour changes
        /// reach new ink directly.
        /// </summary>
        public DrawingAttributes _defaultAttribuate { get; set; }
        private double _penWidth;
        private Brush _penColor = Brushes.Red;
        private EnumTeachingType _penType = EnumTeachingType.PressurePen;
        /// <summary>
        /// Touch id that started the current single-finger stroke. Only moves and ups from this id
        /// are drawn, unless the multi-point pen is selected.
        /// </summary>
        private int m_curId;
        /// <summary>
        /// Hooks the mouse, touch and visibility events on the canvas. penWidth and penColor are
        /// set before the attributes exist, so their setters only store values, and the attributes
        /// are then built from them. The recognition timer is created with a 500 ms interval but is
        /// not started.
        /// </summary>
        public PageDrawing(InkCanvas ink)
        {
            drawingInkCanvas = ink;
            drawingInkCanvas.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.DrawingInkCanvas_MouseLeftButtonDown);
            drawingInkCanvas.MouseMove += new System.Windows.Input.MouseEventHandler(this.DrawingInkCanvas_MouseMove);
            drawingInkCanvas.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.DrawingInkCanvas_MouseLeftButtonUp);
            drawingInkCanvas.TouchDown += new System.EventHandler<TouchEventArgs>(DrawingInkCanvas_TouchDown);
            drawingInkCanvas.TouchMove += new System.EventHandler<TouchEventArgs>(DrawingInkCanvas_TouchMove);
            drawingInkCanvas.TouchUp += new System.EventHandler<TouchEventArgs>(DrawingInkCanvas_TouchUp);
            drawingInkCanvas.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(DrawingInkCanvas_IsVisibleChanged);
            penWidth = 3;
            penColor = new SolidColorBrush(Colors.Red);
            drawingDatas = new Dictionary<int, DrawingData>();
            DrawingAttributes newDefaultAttribuate = new DrawingAttributes();
            newDefaultAttribuate.Color = (Color)ColorConverter.ConvertFromString(penColor.ToString());
            newDefaultAttribuate.Width = penWidth;
            newDefaultAttribuate.Height = penWidth;
            this._defaultAttribuate = newDefaultAttribuate;
            drawingInkCanvas.DefaultDrawingAttributes = _defaultAttribuate;
            _curDispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            _curDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _curDispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
        }
        InkCanvas drawingInkCanvas;
        /// <summary>
        /// Strokes in progress, keyed by input id: 0 for the mouse and the touch device id for
        /// fingers.
        /// </summary>
        Dictionary<int, DrawingData> drawingDatas;
        /// <summary>
        /// Starts a mouse stroke only when no touch is down. It closes popups and hides the border
        /// even when no stroke starts, and always marks the event handled.
        /// </summary>
        private void DrawingInkCanvas_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TeachingToolCommand.GetInstance().ClosePopup();
            if (!FullScreenManager.GetInstance().touchDown && e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                DrawingStroke(EnumState.Down, e.GetPosition(drawingInkCanvas), 0);
                if (penType == EnumTeachingType.FountainPen) {
                    listPoint = new List<Point>();
                    listPoint.Clear();
                    _curDispatcherTimer.Stop();
                    listPoint.Add(e.GetPosition(drawingInkCanvas));
                    // On the first stroke after m_firstTime is set, timeFlag records whether more
                    // than 2 s (20,000,000 ticks) passed since the page node's m_curTime. This
                    // flag is later passed to RecontionText.
                    if (FullScreenManager.GetInstance().teachingPageNode.m_firstTime)
                    {
                        if (DateTime.Now.Ticks - FullScreenManager.GetInstance().teachingPageNode.m_curTime > 20000000)
                            timeFlag = true;
                        else
                            timeFlag = false;
                        FullScreenManager.GetInstance().teachingPageNode.m_firstTime = false;
                    }
                }
            }
            FullScreenManager.GetInstance().HideBorder();
            e.Handled = true;
        }
        private void DrawingInkCanvas_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!FullScreenManager.GetInstance().touchDown && e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                DrawingStroke(EnumState.Move, e.GetPosition(drawingInkCanvas), 0);
                if (penType == EnumTeachingType.FountainPen)
                    listPoint.Add(e.GetPosition(drawingInkCanvas));
                // A hidden cursor is restored to the arrow once the mouse draws.
                if (System.Windows.Input.Mouse.OverrideCursor == System.Windows.Input.Cursors.None)
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;

            }
            e.Handled = true;
        }
        private void DrawingInkCanvas_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!FullScreenManager.GetInstance().touchDown)
            {
                DrawingStroke(EnumState.Up, e.GetPosition(drawingInkCanvas), 0);
                // The point list is queued and the timer restarted only when listPoint holds
                // points, which is not the case after the timer has cleared it.
                if (penType == EnumTeachingType.FountainPen&&listPoint.Count!=0)
                {
                    listPoint.Add(e.GetPosition(drawingInkCanvas));
                    listList.Add(listPoint);
                    mouseUpTime = DateTime.Now.Ticks;
                    _curDispatcherTimer.Start();
                }
            }
            e.Handled = true;
        }
        /// <summary>
        /// Starts a touch stroke. Capturing the touch on the canvas keeps later moves and the up
        /// for this device coming to these handlers.
        /// </summary>
        private void DrawingInkCanvas_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            if (GetGestureState())
                return;
            TeachingToolCommand.GetInstance().ClosePopup();
            var tp = e.GetTouchPoint(drawingInkCanvas);
            var size = tp.Size; var position = e.GetTouchPoint(drawingInkCanvas).Position;
            // Traced out, this draws when no finger is erasing and the pen type is None, the
            // multi-point pen, or no touch is already down. As a result, single-finger pens draw
            // only with the first finger.
            if (eraseOrPen.Count == 0 && (!((penType == EnumTeachingType.None || FullScreenManager.GetInstance().touchDown == true || penType == EnumTeachingType.multiPointPencilPen) && penType != EnumTeachingType.None) || penType == EnumTeachingType.multiPointPencilPen))
            {
                m_curId = e.TouchDevice.Id;
                DrawingStroke(EnumState.Down, position, e.TouchDevice.Id);
                if (penType == EnumTeachingType.FountainPen)
                {
                    List<Point> list = new List<Point>();
                    list.Clear();
                    _curDispatcherTimer.Stop();                
                    list.Add(position);
                    // Unlike the mouse path, a touch stroke's list is added to listList
                    // immediately, and later points are appended to its last entry.
                    listList.Add(list);
                    if (FullScreenManager.GetInstance().teachingPageNode.m_firstTime)
                    {
                        if (DateTime.Now.Ticks - FullScreenManager.GetInstance().teachingPageNode.m_curTime > 20000000)
                            timeFlag = true;
                        else
                            timeFlag = false;
                        FullScreenManager.GetInstance().teachingPageNode.m_firstTime = false;
                    }
                }
            }
            // Set even when no stroke starts, so a second finger on a single-finger pen is ignored
            // and the mouse stays disabled until a stroke end clears the flag.
            FullScreenManager.GetInstance().touchDown = true;
       
            drawingInkCanvas.CaptureTouch(e.TouchDevice);
            e.Handled = true;
        }
        /// <summary>
        /// Routes a move to erasing, switches a large contact to erasing, or extends the current
        /// stroke.
        /// </summary>
        private void DrawingInkCanvas_TouchMove(object sender, System.Windows.Input.TouchEventArgs e)
        {
            if (GetGestureState())
                return;
            var tp = e.GetTouchPoint(drawingInkCanvas);
            var size = tp.Size; var position = tp.Position;
            if (eraseOrPen.ContainsKey(e.TouchDevice.Id) && eraseOrPen[e.TouchDevice.Id])
            {
                TouchPressedData mdata = new TouchPressedData()
                {
                    touchID = e.TouchDevice.Id,
                    point = position,
                    state = EnumState.Move,
                    timestamp = e.Timestamp,
                    size = size,
                };
                FullScreenManager.GetInstance().teachingPageNode.TeachingModelMove(mdata, false);

            }
            else if (size.Width > 100 && size.Height > 100 && !eraseOrPen.ContainsValue(true))
            {
                DrawingStroke(EnumState.Up, position, e.TouchDevice.Id);
                drawingDatas.Clear();
                // The TouchUp call runs before the id is marked as eraser, so it takes the pen
                // branch and releases capture. The capture is therefore taken again right after.
                DrawingInkCanvas_TouchUp(sender, e);
                eraseOrPen[e.TouchDevice.Id] = true;
                drawingInkCanvas.CaptureTouch(e.TouchDevice);
                FullScreenManager.GetInstance().teachingPageNode.eraserSize = Math.Max(size.Width, size.Height);
                TouchPressedData mdata = new TouchPressedData()
                {
                    touchID = e.TouchDevice.Id,
                    point = position,
                    state = EnumState.Down,
                    timestamp = e.Timestamp,
                    size = size,
                };
                FullScreenManager.GetInstance().state = EnumTeachingType.GuestureEraser; 
                FullScreenManager.GetInstance().teachingPageNode.TeachingModelDown(mdata);
            }
            else if (eraseOrPen.Count == 0 && (!((penType == EnumTeachingType.None || m_curId != e.TouchDevice.Id || penType == EnumTeachingType.multiPointPencilPen) && penType != EnumTeachingType.None) || penType == EnumTeachingType.multiPointPencilPen))
            {
                DrawingStroke(EnumState.Move, position, e.TouchDevice.Id);
                if (penType == EnumTeachingType.FountainPen)
                   listList.Last().Add(position);
            }
            e.Handled = true;
        }
        /// <summary>
        /// Finishes an eraser contact or a stroke, and always releases this device's touch capture.
        /// </summary>
        private void DrawingInkCanvas_TouchUp(object sender, System.Windows.Input.TouchEventArgs e)
        {
            if (GetGestureState())
                return;
            var tp = e.GetTouchPoint(drawingInkCanvas);
            Point point = new Point(tp.Position.X, tp.Position.Y);
            var size = tp.Size;
            if (eraseOrPen.ContainsKey(e.TouchDevice.Id) && eraseOrPen[e.TouchDevice.Id])
            {
                TouchPressedData mdata = new TouchPressedData()
                {
                    touchID = e.TouchDevice.Id,
                    point = point,
                    state = EnumState.Up,
                    timestamp = e.Timestamp,
                    size = size,
                };
                FullScreenManager.GetInstance().teachingPageNode.TeachingModelUp(mdata);
                // Removing the id lets later touches draw again, since TouchDown needs eraseOrPen
                // to be empty.
                eraseOrPen.Remove(e.TouchDevice.Id);
                drawingDatas.Clear();
            }
            else if (!((penType == EnumTeachingType.None || m_curId != e.TouchDevice.Id || penType == EnumTeachingType.multiPointPencilPen) && penType != EnumTeachingType.None) || penType== EnumTeachingType.multiPointPencilPen)
            {
                DrawingStroke(EnumState.Up, point, e.TouchDevice.Id);
                if (penType == EnumTeachingType.FountainPen)
                {
                    listList.Last().Add(point);
                    mouseUpTime = DateTime.Now.Ticks;
                    _curDispatcherTimer.Start();
                }
            }
            drawingInkCanvas.ReleaseTouchCapture(e.TouchDevice);
            e.Handled = true;

        }
        /// <summary>
        /// Shared stroke step for mouse and touch. Down replaces any stroke under the same id, Move
        /// and Up ignore unknown ids, and Up finalises and removes the stroke.
        /// </summary>
        private void DrawingStroke(EnumState state, Point point, int id)
        {
            switch (state)
            {
                case EnumState.Down:
                    TeachingToolCommand.GetInstance().CloseMorePop();
                    MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);
                     DrawingData newDate = new DrawingData(drawingInkCanvas);
                    newDate.penType=FullScreenManager.GetInstance().pageDrawing.penType;
                    drawingDatas[id] = newDate;
                    newDate.AddPoint(point);
                    break;
                case EnumState.Move:
                    if (drawingDatas.ContainsKey(id))
                    {
                       
                        DrawingData curData = drawingDatas[id];
                        curData.DrawLine(point,false);
                    }
                    break;
                case EnumState.Up:
                    if (drawingDatas.ContainsKey(id))
                    {
                        DrawingData curData = drawingDatas[id];
                        curData.DrawLine(point, false);
                        curData.RefreshStroke();
                        drawingDatas.Remove(id);
                    }
                    // When the last stroke ends, fountain-pen strokes stay on the canvas for the
                    // recognition timer, while other pens move their strokes to the page cache. In
                    // both cases touchDown is cleared.
                    if (penType == EnumTeachingType.FountainPen && drawingDatas.Count == 0)
                    {
                        FullScreenManager.GetInstance().touchDown = false;
                    }
                    else if (drawingDatas.Count == 0)
                    {
                        FullScreenManager.GetInstance().teachingPageNode.AddStrokesToCache();
                        FullScreenManager.GetInstance().touchDown = false;
                    }

                    break;
            }
        }
        /// <summary>
        /// Same flow as the private overload but driven by TouchState, with new strokes fixed at
        /// width 2 and DrawLine called with true.
        /// </summary>
        public void DrawingStroke(TouchState state, Point point, int id)
        {
            switch (state)
            {
                case TouchState.Down:
                    TeachingToolCommand.GetInstance().CloseMorePop();
                    MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);
                     DrawingData newDate = new DrawingData(drawingInkCanvas);
                    newDate.penType = FullScreenManager.GetInstance().pageDrawing.penType; 
                    newDate._defaultAttribuate.Width = 2;
                    newDate._defaultAttribuate.Height = 2;
                    drawingDatas[id] = newDate;
                    newDate.AddPoint(point);
                    break;
                case TouchState.Move:
                    if (drawingDatas.ContainsKey(id))
                    {
                        DrawingData curData = drawingDatas[id];
                        curData.DrawLine(point, true);
                    }
                    break;
                case TouchState.Up:
                    if (drawingDatas.ContainsKey(id))
                    {
                        DrawingData curData = drawingDatas[id];
                        curData.DrawLine(point, true);
                        curData.RefreshStroke();
                        drawingDatas.Remove(id);
                    }
                    if (penType == EnumTeachingType.FountainPen && drawingDatas.Count == 0)
                    {
                        FullScreenManager.GetInstance().touchDown = false;
                    }
                    else if (drawingDatas.Count == 0)
                    {
                        FullScreenManager.GetInstance().teachingPageNode.AddStrokesToCache();
                        FullScreenManager.GetInstance().touchDown = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Finalises the stroke for the id if one exists, then clears the page node's drawingLayer
        /// strokes in every case.
        /// </summary>
        public void RemoveDrawingData(int touchid)
        {
            if (drawingDatas.ContainsKey(touchid))
            {
                DrawingData curData = drawingDatas[touchid];
                curData.RefreshStroke();
                drawingDatas.Remove(touchid);
            }
            FullScreenManager.GetInstance().teachingPageNode.drawingLayer.Strokes.Clear();
        }
        /// <summary>
        /// Touch ids switched to erasing; a true value routes that finger's moves and up to the
        /// page node.
        /// </summary>
        Dictionary<int, bool> eraseOrPen = new Dictionary<int, bool>();
        bool timeFlag;
        /// <summary>
        /// Flushes strokes into the page cache whenever the canvas is shown or hidden, provided a
        /// page node exists.
        /// </summary>
        void DrawingInkCanvas_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (FullScreenManager.GetInstance().teachingPageNode != null)
            FullScreenManager.GetInstance().teachingPageNode.AddStrokesToCache();

        }
        /// <summary>
        /// Point lists of fountain-pen strokes waiting for recognition, passed by reference to
        /// RecontionText.
        /// </summary>
        List<List<Point>> listList = new List<List<Point>>();
        DispatcherTimer _curDispatcherTimer;
        /// <summary>
        /// Runs every 500 ms after a fountain-pen stroke ends and waits until 0.5 s have passed
        /// since the last up. A new stroke started in time stops the timer, so it joins the same
        /// batch.
        /// </summary>
        void DispatcherTimer_Tick(Object sender, EventArgs e)
        {
            if (DateTime.Now.Ticks - mouseUpTime < 5000000)
                return;
            FullScreenManager.GetInstance().teachingPageNode.RecontionText( ref listList, timeFlag);
            listPoint.Clear();
            _curDispatcherTimer.Stop();
            // The raw ink is cleared after the point lists have been handed over.
            drawingInkCanvas.Strokes.Clear();
            
        }

        /// <summary>
        /// Tiles the image in squares as wide as the current pen, so width 3 gives 3x3 tiles; the
        /// attribute height is not used.
        /// </summary>
        public void SetImageBrush(ImageSource _source)
        {
            m_curImage = _source;
            m_ImageBrush = new ImageBrush(m_curImage);
            m_ImageBrush.TileMode = TileMode.Tile;
            m_ImageBrush.ViewportUnits = BrushMappingMode.Absolute;
            m_ImageBrush.Viewport = new Rect(0, 0, _defaultAttribuate.Width, _defaultAttribuate.Width);
        }
        /// <summary>
        /// Drops strokes in progress without finalising them or touching the canvas.
        /// </summary>
        public void DrawingClear()
        {
            drawingDatas.Clear();
        }
    }
}
