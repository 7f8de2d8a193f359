/*
 * Runs the desktop annotation mode as a single lazily created instance that owns a hover toolbar,
 * a transparent pen window and that window's drawing and cache ink layers. Mouse and touch events
 * on the window's grid become TouchPressedData records. TransparentEvent routes each record by the
 * shared state field to pen, eraser or selection handling. Pen strokes are built on the drawing
 * layer, one per touch ID, and moved to the cache layer on release; erasing and selecting act on
 * the cache layer. Toolbar callbacks change the state and show or hide windows, and ReturnSoft and
 * ShowDeskTop swap between the full-screen window and the desktop.
 */
namespace SymeRo.TeachingModel
{
    using DrawView_CommonLib;
    using Microsoft.CSharp.RuntimeBinder;
    using Microsoft.Office.Interop.PowerPoint;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Ink;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;

    public class DeskTopCommand
    {
        /// <summary>
        /// Created once by GetInstance under _lock and never replaced afterwards.
        /// </summary>
        private static DeskTopCommand instance;
        private static object _lock = new object();
        /// <summary>
        /// Fetched again from the running PowerPoint process on each Page Up or Page Down key
        /// press.
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.Application pptApplication;
        /// <summary>
        /// 讲课桌面工具栏
        /// </summary>
        public HoverMenu deskTopHoverMenu;
        /// <summary>
        /// 展示窗口
        /// </summary>
        public FullScreenWin fullScreenWin;
        /// <summary>
        /// 透明画笔窗口
        /// </summary>
        public TransparentPenWin transparentPenWin;
        /// <summary>
        /// 模型状态
        /// </summary>
        public EnumTeachingType state;
        /// <summary>
        /// 手写事件是否按下
        /// </summary>
        private bool touchDown;
        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        private bool mouseDown;
        /// <summary>
        /// 透明画笔书写层
        /// </summary>
        private InkCanvas drawingBoard;
        /// <summary>
        /// 透明画笔缓存层
        /// </summary>
        private InkCanvas cacheBoard;
        /// <summary>
        /// 记录绘图数据
        /// </summary>
        private Dictionary<int, DrawingData> drawingDatas;
        /// <summary>
        /// 默认画笔属性
        /// </summary>
        private DrawingAttributes defaultAttribuate;
        /// <summary>
        /// 橡皮擦形状
        /// </summary>
        private Rectangle eraserShape;
        /// <summary>
        /// 选择区域
        /// </summary>
        private SelectionRectangle selectionRectangle;
        /// <summary>
        /// 选择区域起始点
        /// </summary>
        private Point startPoint;
        /// <summary>
        /// 记录已选择的墨迹
        /// </summary>
        private StrokeCollection selectedStrokes;
        /// <summary>
        /// 选择区域边框
        /// </summary>
        private TeachingSelectedBorder selectedBorder;

        /// <summary>
        /// Returns the handle as an int; ReturnSoft uses it to look up a window by its title and
        /// gets 0 when no such window exists.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="FindWindow")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", EntryPoint="SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll", CharSet=CharSet.Auto, EntryPoint="GetForegroundWindow")]
        private static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll", EntryPoint="ShowWindow")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// Used by ActivateWindow to send a synthetic key press and release before it takes the
        /// foreground.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="keybd_event")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, int dwExtraInfo);
        [DllImport("user32.dll", EntryPoint="mouse_event")]
        private static extern int mouse_event(int dwFlags, int dx, int dy, int cButtons, int dwExtraInfo);
        [DllImport("user32.dll", EntryPoint="SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Builds both windows, wires every grid input event and the toolbar and selection-border
        /// callbacks, and sets the default pen to red with a width and height of 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DeskTopCommand()
        {
            this.touchDown = false;
            this.mouseDown = false;
            this.drawingDatas = null;
            // Toolbar actions arrive in DeskTopHoverMenuEvent through this callback.
            this.deskTopHoverMenu = new HoverMenu(false);
            this.deskTopHoverMenu.HoverMenuAction = new Action<object, EnumHoverOperation>(this.DeskTopHoverMenuEvent);
            // Copies the reference held in TeachingCommand at construction time, so a later
            // reassignment of that static field is not seen here.
            this.fullScreenWin = TeachingCommand.fullScreenWin;
            this.transparentPenWin = new TransparentPenWin();
            this.drawingBoard = this.transparentPenWin.drawingLayter;
            this.cacheBoard = this.transparentPenWin.cacheLayer;
            // This instance becomes the drawing layer's default attributes, and HoverMenuOpertion
            // later changes its Color in place to set the pen colour.
            this.defaultAttribuate = new DrawingAttributes();
            this.defaultAttribuate.Color = Colors.Red;
            this.defaultAttribuate.Width = 3.0;
            this.defaultAttribuate.Height = 3.0;
            this.drawingBoard.DefaultDrawingAttributes = this.defaultAttribuate;
            this.transparentPenWin.grid.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.Grid_MouseLeftButtonDown);
            this.transparentPenWin.grid.MouseMove += new System.Windows.Input.MouseEventHandler(this.Grid_MouseMove);
            this.transparentPenWin.grid.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.Grid_MouseLeftButtonUp);
            this.transparentPenWin.grid.TouchDown += new EventHandler<System.Windows.Input.TouchEventArgs>(this.Grid_TouchDown);
            this.transparentPenWin.grid.TouchMove += new EventHandler<System.Windows.Input.TouchEventArgs>(this.Grid_TouchMove);
            this.transparentPenWin.grid.TouchUp += new EventHandler<System.Windows.Input.TouchEventArgs>(this.Grid_TouchUp);
            // Without this flag the grid raises no Manipulation events, and dragging a selection
            // in the SelectDrag state would not work.
            this.transparentPenWin.grid.IsManipulationEnabled = true;
            this.transparentPenWin.grid.ManipulationStarting += new EventHandler<System.Windows.Input.ManipulationStartingEventArgs>(this.Grid_ManipulationStarting);
            this.transparentPenWin.grid.ManipulationDelta += new EventHandler<System.Windows.Input.ManipulationDeltaEventArgs>(this.Grid_ManipulationDelta);
            this.transparentPenWin.grid.ManipulationCompleted += new EventHandler<System.Windows.Input.ManipulationCompletedEventArgs>(this.Grid_ManipulationCompleted);
            this.transparentPenWin.KeyDown += new System.Windows.Input.KeyEventHandler(this.TransparentPenWin_KeyDown);
            this.drawingDatas = new Dictionary<int, DrawingData>();
            // The button is created only to call FindResource, which falls back to the application
            // resources because the button has no parent; the cast throws if the resource is not a
            // BitmapImage.
            Button button = new Button();
            ImageBrush textureBrush = new ImageBrush((BitmapImage) button.FindResource("draw_eraser"));
            Rectangle rectangle = new Rectangle();
            // Eraser sets Width and Height from the contact size, and these minimums keep the
            // eraser image at least 40 units across even when that size is smaller.
            rectangle.MinWidth = 40.0;
            rectangle.MinHeight = 40.0;
            rectangle.Fill = textureBrush;
            this.eraserShape = rectangle;
            // The border reports press and release through SelectedBorder, which toggles the state
            // between Select and SelectDrag.
            TeachingSelectedBorder border = new TeachingSelectedBorder(null);
            border.SelectedBorderAction = new Action<EnumState>(this.SelectedBorder);
            this.selectedBorder = border;
            this.selectedStrokes = new StrokeCollection();
        }

        /// <summary>
        /// Page Down (Key.Next) and Page Up (Key.Prior) attach to a running PowerPoint through COM
        /// and move its first slide-show window forward or back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TransparentPenWin_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Next)
            {
                try
                {
                    // GetActiveObject throws when no PowerPoint is running, and the outer catch
                    // then ignores the key.
                    this.pptApplication = Marshal.GetActiveObject("PowerPoint.Application") as Microsoft.Office.Interop.PowerPoint.Application;
                    Presentation activePresentation = this.pptApplication.ActivePresentation;
                    Slides slides = activePresentation.Slides;
                    try
                    {
                        // Selects the neighbouring slide in the editing window before stepping the
                        // show; for example, with slide 3 selected it selects slide 4 and then
                        // calls Next. If the selection step throws, the inner catch still steps
                        // the show.
                        slides[this.pptApplication.ActiveWindow.Selection.SlideRange.SlideNumber + 1].Select();
                        this.pptApplication.SlideShowWindows[1].View.Next();
                    }
                    catch
                    {
                        // If no slide show is open this also throws, and the outer catch ignores
                        // it.
                        this.pptApplication.SlideShowWindows[1].View.Next();
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (e.Key == Key.Prior)
            {
                try
                {
                    this.pptApplication = Marshal.GetActiveObject("PowerPoint.Application") as Microsoft.Office.Interop.PowerPoint.Application;
                    Presentation presentation2 = this.pptApplication.ActivePresentation;
                    Slides slides2 = presentation2.Slides;
                    try
                    {
                        // On slide 1 the index becomes 0, which throws, so the catch only calls
                        // Previous.
                        slides2[this.pptApplication.ActiveWindow.Selection.SlideRange.SlideNumber - 1].Select();
                        this.pptApplication.SlideShowWindows[1].View.Previous();
                    }
                    catch
                    {
                        this.pptApplication.SlideShowWindows[1].View.Previous();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Packs three channels into one 0xRRGGBB integer; for example, (255, 0, 0) gives 255
        /// &lt;&lt; 16 = 16711680. Nothing is clamped, so a green of 256 adds 65536 and spills into
        /// the red bits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int SetPointerColor(int red, int green, int blue)
        {
            return ((red << 0x10) + (green << 8)) + blue;
        }

        /// <summary>
        /// Uses double-checked locking: the outer test skips the lock once the instance exists, and
        /// the inner test stops two threads that both passed the outer test from each building one.
        /// The constructor creates WPF windows, so those windows belong to the thread that makes
        /// the first call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DeskTopCommand GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        instance = new DeskTopCommand();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// The touchDown test ignores mouse events that WPF promotes from touch input, so a finger
        /// is not handled twice. The mouse always uses touch ID 0 and a fixed 50 by 50 size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.touchDown)
            {
                this.mouseDown = true;
                // startPoint is shared with Select(Point), which uses it as the other corner of
                // the selection, and with Eraser, which uses it as the previous eraser position.
                this.startPoint = e.GetPosition(this.transparentPenWin);
                TouchPressedData data = new TouchPressedData {
                    point = this.startPoint,
                    state = EnumState.Down,
                    touchID = 0,
                    size = new Size(50.0, 50.0)
                };
                this.TransparentEvent(data);
            }
            e.Handled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            // A move is forwarded only between a left-button press and release on this grid;
            // hovering alone sends nothing.
            if (!this.touchDown && this.mouseDown)
            {
                Point point = e.GetPosition(this.transparentPenWin);
                TouchPressedData data = new TouchPressedData {
                    point = point,
                    state = EnumState.Move,
                    touchID = 0,
                    size = new Size(50.0, 50.0)
                };
                this.TransparentEvent(data);
            }
            // IsCut on the hover menu is set true during any move over the grid and reset to false
            // on release.
            this.deskTopHoverMenu.IsCut = true;
            e.Handled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!this.touchDown)
            {
                Point point = e.GetPosition(this.transparentPenWin);
                TouchPressedData data = new TouchPressedData {
                    point = point,
                    state = EnumState.Up,
                    touchID = 0
                };
                this.TransparentEvent(data);
            }
            this.deskTopHoverMenu.IsCut = false;
            this.mouseDown = false;
            e.Handled = true;
        }

        /// <summary>
        /// Sets touchDown first so that mouse events promoted from this touch are ignored by the
        /// mouse handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Grid_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            this.touchDown = true;
            System.Windows.Input.TouchPoint touchPoint = e.GetTouchPoint(this.transparentPenWin);
            this.startPoint = touchPoint.Position;
            TouchPressedData data = new TouchPressedData {
                point = this.startPoint,
                touchID = e.TouchDevice.Id,
                size = new Size(50.0, 50.0),
                state = EnumState.Down,
                timestamp = (int) e.Timestamp
            };
            // A contact larger than 60 by 60 while in PencilPen, such as an 80 by 70 palm,
            // switches the state to GuestureEraser and passes the real contact size instead of 50
            // by 50. Eraser switches back to PencilPen when the contact lifts.
            if (((this.state == EnumTeachingType.PencilPen) && (touchPoint.Size.Width > 60.0)) && (touchPoint.Size.Height > 60.0))
            {
                this.state = EnumTeachingType.GuestureEraser;
                data.size = touchPoint.Size;
            }
            this.TransparentEvent(data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Grid_TouchMove(object sender, System.Windows.Input.TouchEventArgs e)
        {
            System.Windows.Input.TouchPoint touch = e.GetTouchPoint(this.transparentPenWin);
            TouchPressedData data = new TouchPressedData {
                point = touch.Position,
                touchID = e.TouchDevice.Id,
                size = new Size(50.0, 50.0),
                state = EnumState.Move,
                timestamp = (int) e.Timestamp
            };
            this.deskTopHoverMenu.IsCut = true;
            // In gesture-eraser mode the live contact size is passed, so the eraser square follows
            // the size of the palm.
            if (this.state == EnumTeachingType.GuestureEraser)
            {
                data.size = touch.Size;
            }
            this.TransparentEvent(data);
        }

        /// <summary>
        /// touchDown is one flag for all fingers, so the first finger lifted clears it. It is
        /// cleared only after the Up record has been dispatched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Grid_TouchUp(object sender, System.Windows.Input.TouchEventArgs e)
        {
            System.Windows.Input.TouchPoint touchPoint = e.GetTouchPoint(this.transparentPenWin);
            TouchPressedData data = new TouchPressedData {
                point = touchPoint.Position,
                touchID = e.TouchDevice.Id,
                size = touchPoint.Size,
                state = EnumState.Up,
                timestamp = (int) e.Timestamp
            };
            deskTopHoverMenu.IsCut = false;
            TransparentEvent(data);
            touchDown = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Grid_ManipulationStarting(object sender, System.Windows.Input.ManipulationStartingEventArgs e)
        {
            // Making the window the container puts the manipulation deltas in window coordinates;
            // Mode All allows translation, scaling and rotation together.
            e.ManipulationContainer = this.transparentPenWin;
            e.Mode = System.Windows.Input.ManipulationModes.All;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Grid_ManipulationDelta(object sender, System.Windows.Input.ManipulationDeltaEventArgs e)
        {
            // Manipulation gestures act only while a selection is being dragged (SelectDrag). In
            // every other state they are ignored.
            if (this.state == EnumTeachingType.SelectDrag)
            {
                FrameworkElement source = (FrameworkElement) e.Source;
                // The cast requires the event source's RenderTransform to be a MatrixTransform.
                // Matrix is a struct, so each of the three calls below receives the same starting
                // value.
                System.Windows.Media.Matrix matrix = ((MatrixTransform) source.RenderTransform).Matrix;
                System.Windows.Input.ManipulationDelta deltaManipulation = e.DeltaManipulation;
                double x = deltaManipulation.Translation.X;
                double y = deltaManipulation.Translation.Y;
                // Each part of the delta is applied only when it differs from its identity value:
                // zero translation, a scale of 1 or zero rotation.
                if ((x != 0.0) || (y != 0.0))
                {
                    this.selectedBorder.TranslateSelectedElements(matrix, x, y);
                }
                deltaManipulation = e.DeltaManipulation;
                double scaleX = deltaManipulation.Scale.X;
                deltaManipulation = e.DeltaManipulation;
                double scaleY = deltaManipulation.Scale.Y;
                if ((scaleX != 1.0) || (scaleY != 1.0))
                {
                    this.selectedBorder.ScaleSelectedElements(matrix, scaleX, scaleY);
                }
                double rotation = e.DeltaManipulation.Rotation;
                if (rotation != 0.0)
                {
                    this.selectedBorder.RoateSelectedElements(matrix, rotation);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Grid_ManipulationCompleted(object sender, System.Windows.Input.ManipulationCompletedEventArgs e)
        {
            // At the end of a drag the state returns to Select, and the border's own touchDown
            // flag is reset.
            if (this.state == EnumTeachingType.SelectDrag)
            {
                this.state = EnumTeachingType.Select;
                this.selectedBorder.touchDown = false;
            }
        }

        /// <summary>
        /// Any pointer event outside SelectDrag clears the current selection border first, so
        /// starting a stroke, an erase or a new selection drops the old selection. States with no
        /// case below, SelectDrag included, do nothing more.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TransparentEvent(TouchPressedData data)
        {
            if (this.state != EnumTeachingType.SelectDrag)
            {
                this.selectedBorder.Clear();
            }
            switch (this.state)
            {
                case EnumTeachingType.PencilPen:
                    this.Pen(data);
                    return;

                case EnumTeachingType.PointEraser:
                case EnumTeachingType.GuestureEraser:
                    this.Eraser(data);
                    return;

                case EnumTeachingType.Select:
                    this.Select(data);
                    return;
            }
        }

        /// <summary>
        /// Keeping one DrawingData per touch ID lets several fingers draw at once, with the mouse
        /// using key 0. A Down replaces any entry with the same ID, and a Move or Up with no
        /// matching Down is skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Pen(TouchPressedData data)
        {
            switch (data.state)
            {
                case EnumState.Down:
                {
                    DrawingData data2 = new DrawingData(this.drawingBoard) {
                        penType = this.state
                    };
                    this.drawingDatas[data.touchID] = data2;
                    data2.AddPoint(data.point);
                    return;
                }
                case EnumState.Move:
                    if (this.drawingDatas.ContainsKey(data.touchID))
                    {
                        DrawingData data3 = this.drawingDatas[data.touchID];
                        data3.DrawLine(data.point, false);
                    }
                    return;

                case EnumState.Up:
                {
                    if (this.drawingDatas.ContainsKey(data.touchID))
                    {
                        DrawingData data4 = this.drawingDatas[data.touchID];
                        data4.RefreshStroke();
                        this.drawingDatas.Remove(data.touchID);
                    }
                    // Every stroke currently on the drawing layer is cloned into the cache layer
                    // and the drawing layer is emptied. Erasing and selecting only ever look at
                    // the cache layer.
                    this.cacheBoard.Strokes.Add(this.drawingBoard.Strokes.Clone());
                    this.drawingBoard.Strokes.Clear();
                    return;
                }
                default:
                    return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Select(TouchPressedData data)
        {
            switch (data.state)
            {
                // Starts a 1 by 1 rectangle at the press point; Move resizes it, and Up removes it
                // and selects between startPoint and the release point.
                case EnumState.Down:
                {
                    Point endPoint = new Point(data.point.X + 1.0, data.point.Y + 1.0);
                    this.selectionRectangle = new SelectionRectangle(data.point, endPoint);
                    this.drawingBoard.Children.Add(this.selectionRectangle);
                    return;
                }
                case EnumState.Move:
                    if (this.selectionRectangle != null)
                    {
                        this.selectionRectangle.Move(data.point.X, data.point.Y);
                    }
                    return;

                case EnumState.Up:
                {
                    this.drawingBoard.Children.Remove(this.selectionRectangle);
                    this.Select(data.point);
                    return;
                }
                default:
                    return;
            }
        }

        /// <summary>
        /// The Rect constructor orders the two corners. When either side is under 5 units the
        /// gesture counts as a tap, and strokes whose bounds contain the point are picked;
        /// otherwise only strokes whose bounds lie wholly inside the rectangle are picked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Select(Point point)
        {
            Rect rect2 = new Rect(point, startPoint);
            this.selectedStrokes.Clear();
            Rect empty = Rect.Empty;
            // For example, a press at (100, 100) and a release at (102, 300) give a width of 2, so
            // only strokes whose bounds contain (102, 300) are chosen.
            if ((rect2.Width < 5.0) || (rect2.Height < 5.0))
            {
                foreach (Stroke stroke in this.cacheBoard.Strokes)
                {
                    Rect bounds = stroke.GetBounds();
                    if (bounds.Contains(point))
                    {
                        // The bounds of the picked strokes are merged one by one into a single
                        // rectangle, which later sizes the selection border.
                        empty = CommonMethod.GetUnionRect(empty, bounds);
                        this.selectedStrokes.Add(stroke);
                    }
                }
            }
            else
            {
                foreach (Stroke stroke2 in this.cacheBoard.Strokes)
                {
                    Rect rect4 = stroke2.GetBounds();
                    if (rect2.Contains(rect4))
                    {
                        empty = CommonMethod.GetUnionRect(empty, rect4);
                        this.selectedStrokes.Add(stroke2);
                    }
                }
            }
            // The previous selection was cleared above, so a gesture that picks nothing leaves
            // nothing selected and shows no border.
            if (this.selectedStrokes.Count > 0)
            {
                this.selectedBorder.SetBorderSize(empty, this.drawingBoard);
                this.selectedBorder.SetSelectedStrokes(this.selectedStrokes);
            }
        }

        /// <summary>
        /// A press on the border enters SelectDrag, so manipulation deltas move the selected
        /// strokes and TransparentEvent keeps the border; a release returns to Select.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectedBorder(EnumState _state)
        {
            switch (_state)
            {
                case EnumState.Down:
                    this.state = EnumTeachingType.SelectDrag;
                    break;

                case EnumState.Up:
                    this.state = EnumTeachingType.Select;
                    break;
            }
        }

        /// <summary>
        /// The eraser is a square whose side is the smaller side of the contact, centred on the
        /// pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Eraser(TouchPressedData data)
        {
            double length = Math.Min(data.size.Width, data.size.Height);
            this.eraserShape.Width = this.eraserShape.Height = length;
            InkCanvas.SetLeft(this.eraserShape, data.point.X - (length / 2.0));
            InkCanvas.SetTop(this.eraserShape, data.point.Y - (length / 2.0));
            switch (data.state)
            {
                case EnumState.Down:
                    if (!this.drawingBoard.Children.Contains(this.eraserShape))
                    {
                        this.drawingBoard.Children.Add(this.eraserShape);
                    }
                    break;

                case EnumState.Move:
                {
                    if (!this.drawingBoard.Children.Contains(this.eraserShape))
                    {
                        this.drawingBoard.Children.Add(this.eraserShape);
                    }
                    // Each Move erases the square at the previous position, startPoint, and then
                    // stores the new position. For example, a press at (200, 200) with side 50
                    // followed by a move to (210, 200) erases Rect(175, 175, 50, 50). A tap with
                    // no movement erases nothing.
                    double x = this.startPoint.X - (length / 2.0);
                    double y = this.startPoint.Y - (length / 2.0);
                    Rect rect = new Rect(x, y, length, length);
                    this.cacheBoard.Strokes.Erase(rect);
                    this.startPoint = data.point;
                    break;
                }
                case EnumState.Up:
                    this.drawingBoard.Children.Remove(this.eraserShape);
                    // Only the palm-triggered eraser returns to the pen on release; the toolbar's
                    // point eraser stays active.
                    if (this.state == EnumTeachingType.GuestureEraser)
                    {
                        this.state = EnumTeachingType.PencilPen;
                    }
                    break;
            }
        }

        /// <summary>
        /// Clears any selection first. For Pen, obj must be a Visibility. Visible shows the pen
        /// window, brings it to the foreground and then falls through to HoverMenuOpertion, which
        /// sets PencilPen. Any other value clears the ink, hides the window, sets Select and
        /// returns early.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeskTopHoverMenuEvent(object obj, EnumHoverOperation opertion)
        {
            this.selectedBorder.Clear();
            if (opertion == EnumHoverOperation.Pen)
            {
                Visibility visibility = (Visibility) obj;
                if (visibility == Visibility.Visible)
                {
                    this.drawingBoard.Visibility = Visibility.Visible;
                    this.transparentPenWin.Show();
                    SetForegroundWindow(new WindowInteropHelper(this.transparentPenWin).Handle);
                }
                else
                {
                    this.cacheBoard.Strokes.Clear();
                    this.deskTopHoverMenu.IsCut = false;
                    App.DoEvents();
                    this.transparentPenWin.Hide();
                    this.state = EnumTeachingType.Select;
                    return;
                }
            }
            // Select hides the pen window instead of keeping it for lasso selection. Every other
            // operation is forwarded with obj as text, which only PenColor reads.
            if (opertion == EnumHoverOperation.Select)
            {
                Visibility visibility2 = (Visibility) obj;
                this.state = EnumTeachingType.Select;
                this.transparentPenWin.Hide();
            }
            else
            {
                this.HoverMenuOpertion(opertion, obj.ToString());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HoverMenuOpertion(EnumHoverOperation opertion, string color)
        {
            switch (opertion)
            {
                case EnumHoverOperation.Pen:
                    this.state = EnumTeachingType.PencilPen;
                    break;

                case EnumHoverOperation.PenColor:
                    // Accepts any string that ColorConverter can parse, such as "Red" or
                    // "#FF0000", and throws on a string it cannot parse. The new colour applies
                    // through the shared default attributes.
                    this.defaultAttribuate.Color = (Color) ColorConverter.ConvertFromString(color);
                    break;

                case EnumHoverOperation.Eraser:
                    this.state = EnumTeachingType.PointEraser;
                    break;

                // Clear empties only the cache layer; strokes still being drawn on the drawing
                // layer stay.
                case EnumHoverOperation.Clear:
                    this.cacheBoard.Strokes.Clear();
                    break;

                case EnumHoverOperation.Select:
                    this.state = EnumTeachingType.Select;
                    break;

                case EnumHoverOperation.ReturnHomePage:
                    this.transparentPenWin.Hide();
                    this.state = EnumTeachingType.Select;
                    this.ReturnSoft();
                    break;
            }
        }

        /// <summary>
        /// Leaves desktop mode. It shows and restores the full-screen window, starts ElectronicPen
        /// on it again, activates the toolbar window found by its title and any quick-vote windows,
        /// hides the hover menu, clears both ink layers and maximises PowerPoint when a show is
        /// running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReturnSoft()
        {
            this.fullScreenWin.Show();
            ElectronicPen.GetInstance().Init(this.fullScreenWin);
            if (this.fullScreenWin.WindowState == WindowState.Minimized)
            {
                this.fullScreenWin.WindowState = WindowState.Normal;
            }
            // FindWindow returns 0 when no window has this title, and ActivateWindow then does
            // nothing.
            int toolbarWindow = FindWindow(null, "惠立得工具栏");
            ActivateWindow(new System.IntPtr(toolbarWindow));
            // The windows are used through dynamic, so Activate is bound at run time, and null
            // entries are skipped.
            foreach (dynamic window in QuickVoteHelper.quickVoteWindows)
            {
                if (window != null)
                {
                    window.Activate();
                }
            }
            this.deskTopHoverMenu.HideHoverMenu();
            this.drawingBoard.Strokes.Clear();
            this.cacheBoard.Strokes.Clear();
            if (TeachingCommand.IsPPTShow)
            {
                PowerPointCommand.GetInstance().PPTMaxSize();
            }
            // Processes pending UI work before the final foreground switch to the full-screen
            // window.
            App.DoEvents();
            SetForegroundWindow((IntPtr) this.fullScreenWin.thisHandle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ActivateWindow(IntPtr mainWindowHandle)
        {
            // Does nothing for a zero handle or for a window that is already in the foreground.
            if (mainWindowHandle.ToInt32() != 0)
            {
                if (mainWindowHandle != GetForegroundWindow())
                {
                    // 9 is SW_RESTORE. 0xA4 is the left Alt virtual key, flag 1 marks an extended
                    // key and 3 adds key-up, so Alt is pressed and released just before
                    // SetForegroundWindow is called.
                    ShowWindow(mainWindowHandle, 9);
                    keybd_event(0xa4, 0x45, 1, 0);
                    keybd_event(0xa4, 0x45, 3, 0);
                    SetForegroundWindow(mainWindowHandle);
                }
            }
        }

        /// <summary>
        /// Enters desktop mode, mostly the reverse of ReturnSoft. It minimises PowerPoint when a
        /// show is running, hides the pen and full-screen windows, stops ElectronicPen, closes the
        /// quick-vote windows instead of activating them, shows the hover menu and sets the state
        /// to Select.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowDeskTop()
        {
            if (TeachingCommand.IsPPTShow)
            {
                PowerPointCommand.GetInstance().PPTMinSize();
            }
            this.transparentPenWin.Hide();
            ElectronicPen.GetInstance().unInit(this.fullScreenWin);
            this.state = EnumTeachingType.Select;
            this.fullScreenWin.Hide();
            foreach (dynamic window in QuickVoteHelper.quickVoteWindows)
            {
                if (window != null)
                {
                    window.Close();
                }
            }
            this.deskTopHoverMenu.ShowHoverMenu();
            // Closes the volume popup of every audio node on the current page's cache layer;
            // curPageNode must not be null here.
            foreach (FrameworkElement frameworkElement in TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Children)
            {
                SymeRo.DrawViewMedia.AudioNode audioNode = frameworkElement as SymeRo.DrawViewMedia.AudioNode;
                if (audioNode != null)
                {
                    audioNode.popupVolume.IsOpen = false;
                }
            }
            // The flag is set on DrawView after the switch to desktop mode.
            DrawView.GetInstance().IsReturnWin = true;
        }

    }
}
