/*
 * Hooks one InkCanvas to handle pen, touch and mouse input on the teaching drawing layer, and
 * keeps pen width and color in a single DrawingAttributes object that the canvas uses as its
 * default. A large touch contact switches the canvas into an eraser mode, in which a dashed
 * rectangle follows that one contact and erases strokes under it from the current page's cache
 * layer until the contact lifts. The public DrawingStroke overload keeps one DrawingData per touch
 * id, so several fingers can draw separate lines at once, and it moves strokes to the page cache
 * when the last finger lifts. Strokes are also moved to the cache when a stylus lifts with no
 * touch lines open and when the canvas changes visibility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Media;
using DrawView_CommonLib;

namespace SymeRo.TeachingModel
{
    public class PressureDrawing
    {
        InkCanvas drawingInkCanvas;

        long mouseUpTime = 0;

        /// <summary>
        /// Maps a touch device id to the line that contact is drawing; an entry exists only from
        /// that contact's Down until its Up.
        /// </summary>
        Dictionary<int, DrawingData> drawingDatas = null;

        /// <summary>
        /// True from a large TouchDown until EraseClear; while it is set, new touch-downs are
        /// ignored and only moves from m_curId erase.
        /// </summary>
        bool IsErase = false;
        List<Point> listPoint = new List<Point>();
        /// <summary>
        /// 画笔粗细
        /// </summary>
        private Double _penWidth = 3;
        /// <summary>
        /// 画笔颜色
        /// </summary>
        private Brush _penColor = Brushes.Red;

        private EnumTeachingType _penType = EnumTeachingType.PencilPen;

        public ImageSource m_curImage = null;
        public ImageBrush m_ImageBrush = null;
        /// <summary>
        /// 画笔初始属性
        /// </summary>
        public DrawingAttributes _defaultAttribuate { get; set; }

        /// <summary>
        /// Id of the touch device that started erasing; moves and lifts from other contacts are
        /// ignored while erasing.
        /// </summary>
        int m_curId;

        /// <summary>
        /// Created on the first erase move, reused afterwards, and placed among the canvas children
        /// only while erasing.
        /// </summary>
        private System.Windows.Shapes.Rectangle m_eraserShape;

        public PressureDrawing(InkCanvas ink)
        {
            drawingInkCanvas = ink;

            ink.PreviewMouseDown += new MouseButtonEventHandler(DrawingInkCanvas_MouseLeftButtonDown);

            ink.StylusDown += new StylusDownEventHandler(DrawingInkCanvas_StylusDown);
            ink.StylusMove += new StylusEventHandler(DrawingInkCanvas_StylusMove);
            ink.StylusUp += new StylusEventHandler(DrawingInkCanvas_StylusUp);

            ink.TouchDown += DrawingInkCanvas_TouchDown;
            ink.TouchMove += DrawingInkCanvas_TouchMove;
            ink.TouchUp += DrawingInkCanvas_TouchUp;

            ink.IsVisibleChanged += DrawingInkCanvas_IsVisibleChanged;
            // These setters run before _defaultAttribuate exists, so they only store the values;
            // the attribute object is built from those values just below.
            this.penWidth = 3;
            this.penColor = new SolidColorBrush(Colors.Red);
            drawingDatas = new Dictionary<int, DrawingData>();

            DrawingAttributes tempAttribute= new System.Windows.Ink.DrawingAttributes();
            // The color is parsed from the brush's string form; a SolidColorBrush gives a value
            // such as #FFFF0000, while a brush whose string is not a color makes ConvertFromString
            // throw.
            tempAttribute.Color = (Color)System.Windows.Media.ColorConverter.ConvertFromString(penColor.ToString());

            tempAttribute.Width = penWidth;
            tempAttribute.Height = penWidth;
            _defaultAttribuate = tempAttribute;
            // The canvas keeps this same object, so later penWidth and penColor changes reach new
            // ink without reassigning it.
            drawingInkCanvas.DefaultDrawingAttributes = _defaultAttribuate;
        }

        public Double penWidth
        {
            get
            {
                return _penWidth;
            }
            set
            {
                _penWidth = value;
                // The null test covers the constructor, which sets the width before the attributes
                // exist.
                if (_defaultAttribuate != null)
                {
                    _defaultAttribuate.Width = value;
                    _defaultAttribuate.Height = value;
                }
            }
        }

        public Brush penColor
        {
            get
            {
                return _penColor;
            }
            set
            {
                _penColor = value;
                if (_defaultAttribuate != null)
                    _defaultAttribuate.Color = (Color)System.Windows.Media.ColorConverter.ConvertFromString(value.ToString());
            }
        }

        public EnumTeachingType penType
        {
            get
            {
                return _penType;
            }
            set
            {
                _penType = value;
            }
        }

        private void DrawingInkCanvas_TouchUp(object sender, TouchEventArgs e)
        {
            if (IsErase)
            {
                if (m_curId == e.TouchDevice.Id)
                {
                    this.EraseClear();
                }
            }
        }

        private void DrawingInkCanvas_TouchMove(object sender, TouchEventArgs e)
        {
            if (IsErase)
            {
                if (m_curId == e.TouchDevice.Id)
                {
                    var touchPoint = e.GetTouchPoint(drawingInkCanvas);
                    Size size = touchPoint.Size;
                    // The eraser size comes from the contact: the smaller side is capped at 150,
                    // the height is that value times 9/7, and both are scaled by the bound size
                    // over 1920 by 1080. For example, a 200 by 120 contact on a 1920 by 1080 bound
                    // gives 120 by about 154.3.
                    double minValue = Math.Min(size.Width, size.Height);
                    if (minValue > 150.0)
                    {
                        minValue = 150.0;
                    }

                    size = new Size(minValue, minValue / 7 * 9);
                    size.Width = size.Width * CommonVariable.s_boundWidth / 1920.0;
                    size.Height = size.Height * CommonVariable.s_boundHeight / 1080.0;
                    // The rectangle is centred on the contact point.
                    double left = touchPoint.Position.X - size.Width / 2.0;
                    double top = touchPoint.Position.Y - size.Height / 2.0;
                    if (m_eraserShape == null)
                    {
                        m_eraserShape = new System.Windows.Shapes.Rectangle()
                        {
                            Width = size.Width,
                            Height = size.Height,
                            Fill = System.Windows.Media.Brushes.Transparent,
                            Stroke = System.Windows.Media.Brushes.White,
                            StrokeDashArray = new System.Windows.Media.DoubleCollection()
                            {
                                5,3
                            }
                        };
                    }

                    if (!drawingInkCanvas.Children.Contains(m_eraserShape))
                        drawingInkCanvas.Children.Add(m_eraserShape);
                    m_eraserShape.Width = size.Width;
                    m_eraserShape.Height = size.Height;
                    InkCanvas.SetLeft(m_eraserShape, left);
                    InkCanvas.SetTop(m_eraserShape, top);

                    // Strokes.Erase clips every stroke in the page's cache layer where it crosses
                    // the rectangle; strokes held only on the canvas are not touched.
                    FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Strokes.Erase(new Rect(left, top, m_eraserShape.Width, m_eraserShape.Height));
                }
            }
        }

        private void DrawingInkCanvas_TouchDown(object sender, TouchEventArgs e)
        {
            if (IsErase)
                return;
            var touchPoint = e.GetTouchPoint(drawingInkCanvas);
            Size size = touchPoint.Size;
            // Only a contact larger than 100 on both sides starts erasing; EditingMode None stops
            // the canvas from inking that contact, and strokes are moved to the cache first
            // because erasing acts only on the cache layer.
            if (size.Width > 100 && size.Height > 100)
            {
                drawingInkCanvas.EditingMode = InkCanvasEditingMode.None;
                m_curId = e.TouchDevice.Id;
                IsErase = true;
                FullScreenManager.GetInstance().teachingPageNode.AddStrokesToCache();
            }
            else
            {
                // Smaller contacts put the canvas back into ink mode.
                drawingInkCanvas.EditingMode = InkCanvasEditingMode.Ink;
            }
        }


        void DrawingInkCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TeachingToolCommand.GetInstance().ClosePopup();
        }

        void DrawingInkCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            TeachingToolCommand.GetInstance().ClosePopup();
            // Left-button drags are handled only while no touch is down; the event is marked
            // handled either way.
            if (!FullScreenManager.GetInstance().touchDown && e.LeftButton == MouseButtonState.Pressed)
            {
                DrawingStroke(EnumState.Move, e.GetPosition(drawingInkCanvas), 0);
                if (Mouse.OverrideCursor == Cursors.None)
                    Mouse.OverrideCursor = Cursors.Arrow;
            }
            
            e.Handled = true;
        }

        void DrawingInkCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TeachingToolCommand.GetInstance().ClosePopup();
            
            if (!FullScreenManager.GetInstance().touchDown)
            {
                DrawingStroke(EnumState.Up, e.GetPosition(drawingInkCanvas), 0);
            }
            e.Handled = true;
        }
        
        void DrawingInkCanvas_StylusUp(object sender, StylusEventArgs e)
        {
            // A stylus lift runs the Up branch, which moves strokes to the cache when no touch
            // line is open.
            this.DrawingStroke(EnumState.Up, e.GetPosition(drawingInkCanvas), 0);
        }

        void DrawingInkCanvas_StylusMove(object sender, StylusEventArgs e)
        {
        }

        void DrawingInkCanvas_StylusDown(object sender, StylusDownEventArgs e)
        {
            TeachingToolCommand.GetInstance().ClosePopup();
            DrawingStroke(EnumState.Down, e.GetPosition(drawingInkCanvas), 0);
        
            oldpoint = e.GetPosition(drawingInkCanvas);
        }
        Point oldpoint = new Point(0, 0);
        Point newpoint = new Point(0, 0);
        /// <summary>
        /// With ox and op fixed, cosm is pi/2, so the result reduces to the absolute value of atan2
        /// in degrees, from 0 to 180. For example, start (0,0) and end (1,1) give atan2(1,1) =
        /// pi/4, so the result is 45; WPF's Y axis points down.
        /// </summary>
        public double angle(Point startpoint, Point endpoint)//计算当前绘制的直线与x轴的夹角  
        {
            //startpoint是前一个点的值 endpoint是当前点的值
            Point ox = new Point(-1, 1);
            Point op = new Point(-1, 2);
            //计算
            double cosfi = Math.Atan2((endpoint.Y - startpoint.Y), (endpoint.X - startpoint.X));
            double cosm = Math.Atan2((op.Y - ox.Y), (op.X - ox.X));
            double result = 180 * (float)(cosm - cosfi) / Math.PI - 90;
            return Math.Abs(result);                          //得出结果
        } //计算2点形成的直线与X轴的夹角
        /// <summary>
        /// 绘制Stroke
        /// </summary>
        /// <param name="state">状态</param>
        /// <param name="point">开始点</param>
        private void DrawingStroke(EnumState state, Point point, int id)
        {
            // Down only closes popups, Move does nothing, and Up moves strokes to the cache when
            // no touch line is open.
            switch (state)
            {
                case EnumState.Down://  在某一点按下时触发，响应函数的鼠标位置信息是按下时的位置  
                    TeachingToolCommand.GetInstance().CloseMorePop();
                    MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);
                    break;
                case EnumState.Move:
                    break;
                case EnumState.Up:
                    //如果第一下queDrawingDatas Count =0 时，Move事件报异常 无addtocash()，故做预先处理
                    if (drawingDatas.Count == 0)
                    {
                        FullScreenManager.GetInstance().teachingPageNode.AddStrokesToCache();
                    }
                    break;
                default:
                    break;
            }

        }

        private void DrawingInkCanvas_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Strokes are moved to the cache, any eraser is removed, and the touch flag is reset
            // whenever the canvas is shown or hidden.
            if (this.drawingInkCanvas.Strokes.Count > 0)
            {               
                FullScreenManager.GetInstance().teachingPageNode.AddStrokesToCache();
            }
            if(this.drawingInkCanvas.Children.Count>0)
            {
                EraseClear();
            }
            FullScreenManager.GetInstance().touchDown = false;
        }

        /// <summary>
        /// Drops every open touch line without moving its strokes to the cache.
        /// </summary>
        public void DrawingClear()
        {
            drawingDatas.Clear();
        }
        public void EraseClear()
        {
            // Ends eraser mode, restores inking and takes the dashed rectangle off the canvas.
            IsErase = false;
            drawingInkCanvas.EditingMode = InkCanvasEditingMode.Ink;

            if (drawingInkCanvas.Children.Contains(m_eraserShape))
                drawingInkCanvas.Children.Remove(m_eraserShape);
        }

        public void DrawingStroke(TouchState state, Point point, int id)
        {
            switch (state)
            {
                case TouchState.Down:
                    TeachingToolCommand.GetInstance().ClosePopup();
                    MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);

                    // A Down for an id that is already open replaces its line; the new line takes
                    // its pen type from the page drawing, and its width is fixed at 2 whatever
                    // penWidth holds.
                    DrawingData node = new DrawingData(drawingInkCanvas);
                    node.penType = FullScreenManager.GetInstance().pageDrawing.penType;
                    node._defaultAttribuate.Width =2;
                    node._defaultAttribuate.Height = 2;
                    drawingDatas[id] = node;
                    node.AddPoint(point);

                    break;
                case TouchState.Move:
                    // Move and Up ignore ids that have no open line, such as a Down that arrived
                    // while erasing.
                    if (drawingDatas.ContainsKey(id))
                    {
                        DrawingData node1 = drawingDatas[id];
                        node1.DrawLine(point, true);
                    }
                    break;
                case TouchState.Up:
                    if (drawingDatas.ContainsKey(id))
                    {
                        DrawingData node1 = drawingDatas[id];
                        node1.DrawLine(point, true);
                        drawingDatas.Remove(id);
                    }
                    // Strokes go to the cache only after the last open line ends: with fingers 3
                    // and 5 down, lifting 3 leaves 5 open and moves nothing, and lifting 5 then
                    // moves the strokes and clears touchDown.
                    if (drawingDatas.Count == 0)
                    {
                        FullScreenManager.GetInstance().teachingPageNode.AddStrokesToCache();
                        FullScreenManager.GetInstance().touchDown = false;
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
