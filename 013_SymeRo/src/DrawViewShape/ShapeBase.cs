/*
 * Defines a shape element that holds one Path child on an InkCanvas page. It keeps model state for
 * that shape: start and end points, a bound rectangle, stroke and fill settings, and a four-part
 * render transform. A new shape is built from a ShapeParameter, or a copy is made of another shape
 * by writing its Path out as XAML, loading it back and cloning its transforms. The resize, pinch,
 * undo, zoom and rotate methods each update the scale transform, stroke thickness, bound,
 * Width/Height and attached Left/Top together. Line shapes are resized by editing their
 * LineGeometry end points instead of scaling. A left click on the path selects the shape while the
 * current page is in edit mode.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Runtime.Serialization.Formatters.Binary;

using System.Windows.Input.StylusPlugIns;
using SymeRo.CustomCommand;
using SymeRo.DrawViewPage;

using DrawView_UIResource;
using DrawView_CommonLib;

using System.Runtime.Serialization.Formatters;


namespace SymeRo.DrawViewShape
{
    /// <summary>
    /// Shape element derived from AnimationBase. Its Children collection receives the Path built in
    /// the constructors. The fields below hold the model state that the transform methods update
    /// along with the visual.
    /// </summary>
    [Serializable]   
    public class ShapeBase : AnimationBase
    {
        private ContextMenu m_ContextMenu = null;
        
        /// <summary>
        /// When true, the non-line handle resize sets the path's stroke thickness to zero instead
        /// of adjusting it for the current scale.
        /// </summary>
        public bool IsShowStroke = false;

        /// <summary>
        /// inkcanvas
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private InkCanvas _container;
        /// <summary>
        /// InkCanvas the shape is drawn on. GetRelativePoint translates points from it into this
        /// shape's coordinates, so it must be set before that call.
        /// </summary>
        public InkCanvas container
        {
            get { return _container; }
            set { _container = value; }
        }

        private bool _isSelected;
        public bool isSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Shapes.Path _path;
        /// <summary>
        /// The single Path child, whose Data geometry is the visible shape. Both constructors add
        /// it to Children and attach its mouse handlers.
        /// </summary>
        public System.Windows.Shapes.Path path
        {
            get { return _path; }
            set { _path = value; }
        }
        private System.Windows.Point _startPoint;
        /// <summary>
        /// Page coordinates of the first point. TranslateTransform shifts it with the shape, and
        /// the line resize methods recompute it from the LineGeometry.
        /// </summary>
        public System.Windows.Point startPoint
        {
           get { return _startPoint; }
           set { _startPoint = value; }
        }
        private System.Windows.Point _endPoint;
        /// <summary>
        /// The parameter constructor leaves this at (0,0). The copy constructor and the line resize
        /// methods set it.
        /// </summary>
        public System.Windows.Point endPoint
        {
            get { return _endPoint; }
            set { _endPoint = value; }
        }
        private double _strokeWidth;
        /// <summary>
        /// Nominal stroke width. The non-line handle resize divides it by the larger scale factor
        /// to get Path.StrokeThickness, so the drawn width stays near this value on screen.
        /// </summary>
        public double strokeWidth
        {
            get { return _strokeWidth; }
            set { _strokeWidth = value; }
        }
        private Brush _strokeColor;
        public Brush strokeColor
        {
            get { return _strokeColor; }
            set { _strokeColor = value; }
        }

        private EnumBorderType _strokeType;
        public EnumBorderType strokeType
        {
            get { return _strokeType; }
            set { _strokeType = value; }
        }
        private Brush _fillColor;
        public Brush fillColor
        {
            get { return _fillColor; }
            set { _fillColor = value; }
        }
        /// <summary>
        /// Starts as an empty collection rather than null.
        /// </summary>
        private DoubleCollection _dashArray = new DoubleCollection ();
        public DoubleCollection dashArray
        {
            get { return _dashArray; }
            set { _dashArray = value; }
        }

        private PenLineCap _lineCap = PenLineCap.Flat;
        public PenLineCap lineCap
        {
            get { return _lineCap; }
            set { _lineCap = value; }
        }

        private PenLineJoin _lineJoin = PenLineJoin.Miter;
        public PenLineJoin lineJoin
        {
            get { return _lineJoin; }
            set { _lineJoin = value; }
        }
        /// <summary>
        /// These four transforms are the children of the TransformGroup assigned to
        /// RenderTransform, in the order translate, scale, rotate, skew. GestureRotateTransform
        /// reaches the rotation through index 2, so that order must not change.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SkewTransform _skewTransform;
        public SkewTransform skewTransform
        {
            get { return _skewTransform; }
            set { _skewTransform = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ScaleTransform _scaleTransform;
        public ScaleTransform scaleTransform
        {
            get { return _scaleTransform; }
            set { _scaleTransform = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RotateTransform _rotateTransform;
        public RotateTransform rotateTransform
        {
            get { return _rotateTransform; }
            set { _rotateTransform = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TranslateTransform _translateTransform;
        public TranslateTransform translateTransform
        {
            get { return _translateTransform; }
            set { _translateTransform = value; }
        }

        /// <summary>
        /// Rectangle in page coordinates: X/Y follow the element's Left/Top and Width/Height its
        /// size. The scale, gesture, zoom and translate methods rewrite it whenever they move or
        /// resize the shape.
        /// </summary>
        private Rect _bound;
        public Rect bound
        {
            get { return _bound; }
            set { _bound = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TextBox _textBox;
        public TextBox textBox
        {
            get { return _textBox; }
            set { _textBox = value; }
        }
 
        /// <summary>
        /// Builds a new shape from drawing parameters: copies container, start point, stroke and
        /// fill, then creates an empty Path as the child and installs identity transforms. endPoint
        /// and bound keep their default values here.
        /// </summary>
        public ShapeBase(ShapeParameter parameter)
            : base()
        {
            container = parameter.container;
            startPoint = parameter.startPoint;
            strokeWidth = parameter.strokeWidth;
            strokeColor = parameter.strokeColor;
            fillColor = parameter.fillColor;

            path = new System.Windows.Shapes.Path();
            Children.Add(path);
            // Handlers sit on the Path rather than on the shape, so clicks are caught where the
            // geometry is hit, not across the whole element box.
            path.MouseLeftButtonDown += new MouseButtonEventHandler(Path_MouseLeftButtonDown);
            path.MouseRightButtonDown += new MouseButtonEventHandler(Path_MouseRightButtonDown);
            path.MouseMove += new MouseEventHandler(Path_MouseMove);

            // Translation starts at zero and scale at 1 with origin (0,0), so a new shape renders
            // untransformed until a transform method changes these.
            translateTransform = new TranslateTransform();
            translateTransform.X = 0;
            translateTransform.Y = 0;

            scaleTransform = new ScaleTransform();
            scaleTransform.CenterX = 0;
            scaleTransform.CenterY = 0;
            scaleTransform.ScaleX = 1;
            scaleTransform.ScaleY = 1;
            
            rotateTransform = new RotateTransform();
            skewTransform = new SkewTransform();
            
            // WPF applies TransformGroup children in the order they were added, so translation
            // comes first, then scale, rotation and skew.
            TransformGroup renderTransform = new TransformGroup();
            renderTransform.Children.Add(translateTransform);
            renderTransform.Children.Add(scaleTransform);
            renderTransform.Children.Add(rotateTransform);
            renderTransform.Children.Add(skewTransform);
            RenderTransform = renderTransform ;          
        }

        /// <summary>
        /// Builds an independent copy of another shape. Model fields are copied, the Path is
        /// duplicated through XAML, and each transform is cloned, so changing the copy's transforms
        /// leaves the source untouched.
        /// </summary>
        public ShapeBase(ShapeBase shape):base()
        {
            container = shape.container;
            startPoint = shape.startPoint;
            strokeWidth = shape.strokeWidth;
            strokeColor = shape.strokeColor;
            fillColor = shape.fillColor;
            endPoint = shape.endPoint;
            bound = shape.bound;
            path = new System.Windows.Shapes.Path();
            using (MemoryStream stream = new MemoryStream())
            {
                XamlWriter.Save(shape.path, stream);
                // Saving leaves the stream positioned at its end, so it is rewound before
                // XamlReader reads the whole document back as a new Path object.
                stream.Seek(0, SeekOrigin.Begin);
                Object obj = XamlReader.Load(stream);

                path = obj as System.Windows.Shapes.Path;
                Children.Add(path);

                stream.Close();
                stream.Dispose();
            }
            // Event handlers do not travel through XAML serialization, so they are attached again
            // to the loaded Path.
            path.MouseLeftButtonDown += new MouseButtonEventHandler(Path_MouseLeftButtonDown);
            path.MouseRightButtonDown += new MouseButtonEventHandler(Path_MouseRightButtonDown);
            path.MouseMove += new MouseEventHandler(Path_MouseMove);
            // Clone on these Freezable transforms returns separate objects, so the copy and the
            // source can later be scaled or rotated independently.
            translateTransform = shape.translateTransform.Clone();
            scaleTransform = shape.scaleTransform.Clone();
            rotateTransform = shape.rotateTransform.Clone();
            skewTransform = shape.skewTransform.Clone();

            TransformGroup renderTransform = new TransformGroup();
            renderTransform.Children.Add(translateTransform);
            renderTransform.Children.Add(scaleTransform);
            renderTransform.Children.Add(rotateTransform);
            renderTransform.Children.Add(skewTransform);
            RenderTransform = renderTransform;
            RenderTransformOrigin = shape.RenderTransformOrigin;


            // Takes the source's InkCanvas Left/Top and gives the copy the same size at the same
            // place.
            double _left = 0;
            double _top = 0;
            _left = InkCanvas.GetLeft(shape);
            _top = InkCanvas.GetTop(shape);
            SetPathContainerLocation(shape, _left, _top);
        }

        /// <summary>
        /// Marks right clicks on the path as handled so the event does not bubble further up to
        /// containers.
        /// </summary>
        private void Path_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// In edit mode, a left click selects the shape through the attribute command singleton and
        /// marks the event handled. In other page modes, the click passes on unchanged.
        /// </summary>
        private void Path_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
            {
                ExcuteAttribuateCommand.GetInstance(null).SelectedElement(sender);
                e.Handled = true;
            }
        }

       
        private void Path_MouseMove(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// Virtual hook whose base version does nothing, so a plain ShapeBase keeps whatever
        /// geometry its Path already has.
        /// </summary>
        public virtual void DrawShape(Point endPoint)
        {
        }

        public virtual void ChangeStrokeWidth(double width)
        {
        }

        /// <summary>
        /// Moves the shape by an offset without touching the translate transform. Bound, element
        /// position and both stored points all shift by the same amount. Example: Left 100 with
        /// offset (10, -5) becomes Left 110, and startPoint.Y drops by 5.
        /// </summary>
        public void TranslateTransform(double offsetX, double offsetY)
        {
            double _left = 0, _top = 0;

            _bound.X += offsetX;
            _bound.Y += offsetY;

            CommonMethod.GetPosition(this, out _left, out _top);
            CommonMethod.SetPosition(this, _left + offsetX, _top + offsetY);
            _startPoint.X += offsetX;
            _startPoint.Y += offsetY;
            _endPoint.X += offsetX;
            _endPoint.Y += offsetY;
        }
        
        /// <summary>
        /// Reads the InkCanvas attached Left/Top. For an element that was never positioned these
        /// come back as NaN, which then spreads through any arithmetic on them.
        /// </summary>
        private void GetPosition(FrameworkElement element, out double xPosition, out double yPosition)
        {
            xPosition = InkCanvas.GetLeft(element);
            yPosition = InkCanvas.GetTop(element);
        }

        /// <summary>
        /// Writes the InkCanvas attached Left/Top, which are separate attached properties from
        /// Canvas.Left/Top.
        /// </summary>
        private void SetPosition(FrameworkElement element, double xPosition, double yPosition)
        {
            InkCanvas.SetLeft(element, xPosition);
            InkCanvas.SetTop(element, yPosition);
        }

        /// <summary>
        /// Resizes the shape for a drag on one selection handle. Lines go to ScaleTransformLine.
        /// Other shapes get a ratio per axis from the handle side, applied on top of the source
        /// shape's existing scale, so the opposite edge stays fixed. Sizes are read from shape, but
        /// the transform, bound and position written are this instance's. Center or Stretch
        /// alignment leaves that axis at ratio 1.
        /// </summary>
        public void ScaleTransform(ShapeBase shape, ScaleParameter scaleInfo, HorizontalAlignment hor, VerticalAlignment ver)
        {
            if (shape is LineNode)
            {
                ScaleTransformLine(shape, scaleInfo, hor);
            }
            else
            {
                // Left handle: moving right (positive offsetX) shrinks the width. Right handle:
                // moving right grows it. Example: width 200 and offsetX 50 gives 250/200 = 1.25 on
                // the right handle and 150/200 = 0.75 on the left.
                scaleInfo.scaleX = 1;

                
                if (hor == HorizontalAlignment.Left)
                {
                    if ((shape._bound.Width - scaleInfo.offsetX) > CommonVariable.s_MinSize)
                    {
                        scaleInfo.scaleX = (shape._bound.Width - scaleInfo.offsetX) / shape._bound.Width;
                    }
                    else
                    {
                        // If the new width would not exceed s_MinSize, the ratio is chosen to make
                        // it exactly s_MinSize instead.
                        scaleInfo.scaleX = CommonVariable.s_MinSize / shape._bound.Width;
                    }
                }
                else if (hor == HorizontalAlignment.Right)
                {
                    if ((shape._bound.Width + scaleInfo.offsetX) > CommonVariable.s_MinSize)
                    {
                        scaleInfo.scaleX = (shape._bound.Width + scaleInfo.offsetX) / shape._bound.Width;
                    }
                    else
                    {
                        scaleInfo.scaleX = CommonVariable.s_MinSize / shape._bound.Width;
                    }
                }

                // Same rule for height: the top handle subtracts offsetY, the bottom handle adds
                // it, and the result is clamped at s_MinSize.
                scaleInfo.scaleY = 1;
                if (ver == VerticalAlignment.Top)
                {
                    if ((shape._bound.Height - scaleInfo.offsetY) > CommonVariable.s_MinSize)
                    {
                        scaleInfo.scaleY = (shape._bound.Height - scaleInfo.offsetY) / shape._bound.Height;
                    }
                    else
                    {
                        scaleInfo.scaleY = CommonVariable.s_MinSize / shape._bound.Height;
                    }
                }
                else if (ver == VerticalAlignment.Bottom)
                {
                    if ((shape._bound.Height + scaleInfo.offsetY) > CommonVariable.s_MinSize)
                    {
                        scaleInfo.scaleY = (shape._bound.Height + scaleInfo.offsetY) / shape._bound.Height;
                    }
                    else
                    {
                        scaleInfo.scaleY = CommonVariable.s_MinSize / shape._bound.Height;
                    }
                }

               
                // A negative ratio stops the method before any transform, bound or position is
                // changed.
                if (scaleInfo.scaleX < 0 || scaleInfo.scaleY < 0) return;

                double _left = 0;
                double _top = 0;
                GetPosition(shape, out _left, out _top);

                // Ratios multiply onto the source's current scale, so two successive 1.25 drags
                // give ScaleX 1.5625.
                scaleTransform.ScaleX = shape.scaleTransform.ScaleX * scaleInfo.scaleX;
                scaleTransform.ScaleY = shape.scaleTransform.ScaleY * scaleInfo.scaleY;



                _bound.Width = shape._bound.Width * scaleInfo.scaleX;
                _bound.Height = shape._bound.Height * scaleInfo.scaleY;

                this.Width *= scaleInfo.scaleX;
                this.Height *= scaleInfo.scaleY;

                // With IsShowStroke the outline is hidden. Otherwise the thickness is divided by
                // the larger scale factor. Example: strokeWidth 2 at scale 1.25 gives 1.6 in path
                // units, which renders about 2 wide on screen.
                if (IsShowStroke) path.StrokeThickness = 0; 
                else
                {
                    double scale = shape.scaleTransform.ScaleX > shape.scaleTransform.ScaleY ? shape.scaleTransform.ScaleX : shape.scaleTransform.ScaleY;
                    path.StrokeThickness = this.strokeWidth / scale; 
                }

                // The left and top handles move the origin by the offset so the right or bottom
                // edge stays where it was. This happens only while the new size exceeds s_MinSize,
                // so a clamped shape stops moving instead of sliding. Right and bottom handles
                // keep the origin.
                switch (hor)
                {
                    case HorizontalAlignment.Right:
                        break;
                    case HorizontalAlignment.Left:
                        if (this.Width > CommonVariable.s_MinSize)
                        {
                            if (shape.Parent.GetType().Name == typeof(Canvas).ToString())
                            {
                                InkCanvas.SetLeft(this, _left + scaleInfo.offsetX);
                            }
                            else
                            {
                                InkCanvas.SetLeft(this, _left + scaleInfo.offsetX);
                            }
                        }
                        break;
                    default:
                        break;
                }
                switch (ver)
                {
                    case VerticalAlignment.Top:
                        if (this.Height > CommonVariable.s_MinSize)
                        {
                            if (shape.Parent.GetType().Name == typeof(Canvas).ToString())
                            {
                                InkCanvas.SetTop(this, _top + scaleInfo.offsetY);
                            }
                            else
                            {
                                InkCanvas.SetTop(this, _top + scaleInfo.offsetY);
                            }
                        }
                        break;
                    case VerticalAlignment.Bottom:
                    default:
                        break;
                }
                // The bound's location is read back from the final InkCanvas position so X/Y match
                // where the element now sits.
                double left = 0;
                double top = 0;
                GetPosition(this, out left, out top);
                _bound = new Rect { X = left, Y = top, Width = _bound.Width, Height = _bound.Height };
            }


        }
        /// <summary>
        /// Resizes a line by editing its geometry rather than scaling it. Example: element at
        /// (100,100), geometry (0,0)-(80,40), left handle with offset (10,5). The element moves to
        /// (110,105) and the end becomes (70,35), so the page end stays at (180,140) and only the
        /// start moves.
        /// </summary>
        public void ScaleTransformLine(ShapeBase shape,ScaleParameter scaleInfo, HorizontalAlignment hor)
        {
            double _startX = 0;
            double _startY = 0;
            double _endX = 0;
            double _endY = 0;
            LineGeometry _geo = null;
            // path.Data must hold a LineGeometry. The same geometry object is edited and then
            // assigned back to the path.
            _geo = shape.path.Data as LineGeometry;
            _startX = _geo.StartPoint.X;
            _startY = _geo.StartPoint.Y;
            _endX = _geo.EndPoint.X;
            _endY = _geo.EndPoint.Y;

            double _oriLeft = 0;
            double _oriTop = 0;

            GetPosition(shape, out _oriLeft, out _oriTop);
            switch (hor)
            {
                case HorizontalAlignment.Right:
                    _endX = _geo.EndPoint.X + scaleInfo.offsetX;
                    _endY = _geo.EndPoint.Y + scaleInfo.offsetY;

                    break;
                case HorizontalAlignment.Left:
                    SetPosition(shape, _oriLeft + scaleInfo.offsetX, _oriTop + scaleInfo.offsetY);
                    _bound.X = _oriLeft + scaleInfo.offsetX;
                    _bound.Y = _oriTop + scaleInfo.offsetY;
                    _endX = _geo.EndPoint.X - scaleInfo.offsetX;
                    _endY = _geo.EndPoint.Y - scaleInfo.offsetY;
                    break;
                default:
                    break;
            }
            _geo.StartPoint = new Point(_startX, _startY);
            _geo.EndPoint = new Point(_endX+0, _endY+0);
            shape.path.Data = _geo;           
            // Stored points are converted from local geometry coordinates into the parent's
            // coordinates with TranslatePoint. The cast needs Parent to be a UIElement.
            startPoint = this.TranslatePoint (_geo.StartPoint,(UIElement)this.Parent);
            endPoint = this.TranslatePoint (_geo.EndPoint,(UIElement)this.Parent);
           

        }

      
        /// <summary>
        /// A flag of 0 multiplies the position by the factor and any other flag divides by it.
        /// </summary>
        public void ScaleTransform(double scaleX, double scaleY,  double flag)
        {
            double _top = 0;
            double _left = 0;

            // Scale factors multiply into the current transform, while the thickness is divided by
            // scaleX so the drawn line width stays roughly constant.
            scaleTransform.ScaleX *= scaleX;
            scaleTransform.ScaleY *= scaleY;

            path.StrokeThickness /= scaleX;

            // Example: Left 50 with scaleX 2 becomes 100 when flag is 0, and 25 for any other
            // flag.
            _top = flag == 0 ? InkCanvas.GetTop(this) * scaleY : InkCanvas.GetTop(this) / scaleY;
            _left = flag == 0 ? InkCanvas.GetLeft(this) * scaleX : InkCanvas.GetLeft(this) / scaleX;
            // The parent is matched by its short class name. Under an InkCanvas, the bound, the
            // element size and the attached Left/Top are all rescaled.
            if (this.Parent.GetType().Name == nameof(InkCanvas))
            {
                _top = flag == 0 ? InkCanvas.GetTop(this) * scaleY : InkCanvas.GetTop(this) / scaleY;
                _left = flag == 0 ? InkCanvas.GetLeft(this) * scaleX : InkCanvas.GetLeft(this) / scaleX;

                _bound = new Rect { X = _left, Y = _top, Width = _bound.Width * scaleX, Height = _bound.Height * scaleY };
                Width *= scaleX;
                Height *= scaleY;
                InkCanvas.SetTop(this, _top);
                InkCanvas.SetLeft(this, _left);

            }
            else if (this.Parent.GetType().Name == typeof(Image).ToString())
            {
                _bound = new Rect { X = _left, Y = _top, Width = _bound.Width * scaleX, Height = _bound.Height * scaleY };
                Canvas.SetTop(this, _top);
                Canvas.SetLeft(this, _left);
                
            }

        }

        /// <summary>
        /// Applies one pinch step around a given center point, or hands off to UndoTransform when
        /// IsUndo is set. Left shifts by (center.X - Left)·(1 - scaleX) so the center keeps its
        /// page position. Example: Left 100, center.X 200, scaleX 1.5 gives a shift of -50. The
        /// point that was 100 units in is now 150 units in from Left 50, still at 200.
        /// </summary>
        public void GestureTransform(double scaleX, double scaleY, Point center, bool IsUndo = false)
        {
            //缩放
            if (IsUndo)
            {
                UndoTransform(scaleX, scaleY);
            }
            else
            {
                double _top = 0;
                double _left = 0;

                //缩放尺度
                scaleTransform.ScaleX *= scaleX;
                scaleTransform.ScaleY *= scaleY;

                //路径大小不随着缩放而增大减小
                path.StrokeThickness /= scaleX;

                _left = (center.X - InkCanvas.GetLeft(this)) * (1 - scaleX);
                _top = (center.Y - InkCanvas.GetTop(this)) * (1 - scaleY);

                // Only the InkCanvas branch changes Width and Height. The other branch moves and
                // re-bounds the shape through Canvas Left/Top.
                if (this.Parent.GetType().Name == nameof(InkCanvas))
                {
                    double left = InkCanvas.GetLeft(this) + _left;
                    double top = InkCanvas.GetTop(this) + _top;
                    _bound = new Rect { X = left, Y = top, Width = _bound.Width * scaleX, Height = _bound.Height * scaleY };
                    Width *= scaleX;
                    Height *= scaleY;
                    InkCanvas.SetTop(this, top);
                    InkCanvas.SetLeft(this, left);

                }
                else if (this.Parent.GetType().Name == typeof(Image).ToString())
                {
                    double left = Canvas.GetLeft(this) + _left;
                    double top = Canvas.GetTop(this) + _top;
                    _bound = new Rect { X = left, Y = top, Width = _bound.Width * scaleX, Height = _bound.Height * scaleY };

                    Canvas.SetTop(this, top);
                    Canvas.SetLeft(this, left);
                }
            }
        }

        /// <summary>
        /// Same as the overload above but scales about the middle of the bound, so the origin moves
        /// by half the size change. Example: width 200 and scaleX 1.2 move Left by 200·(-0.2)/2 =
        /// -20, and the new 240-wide box keeps the same center.
        /// </summary>
        public void GestureTransform(double scaleX, double scaleY, bool IsUndo = false)
        {
            //缩放
            if (IsUndo)
            {
                UndoTransform(scaleX, scaleY);
            }
            else
            {
                double _top = 0;
                double _left = 0;

                //缩放尺度
                scaleTransform.ScaleX *= scaleX;
                scaleTransform.ScaleY *= scaleY;

                //路径大小不随着缩放而增大减小
                path.StrokeThickness /= scaleX;

                _left = (_bound.Width * (1 - scaleX)) / 2;
                _top = (_bound.Height * (1 - scaleY)) / 2;

                if (this.Parent.GetType().Name == nameof(InkCanvas))
                {
                    double left = InkCanvas.GetLeft(this) + _left;
                    double top = InkCanvas.GetTop(this) + _top;
                    _bound = new Rect { X = left, Y = top, Width = _bound.Width * scaleX, Height = _bound.Height * scaleY };
                    Width *= scaleX;
                    Height *= scaleY;
                    InkCanvas.SetTop(this, top);
                    InkCanvas.SetLeft(this, left);

                }
                else if (this.Parent.GetType().Name == typeof(Image).ToString())
                {
                    double left = Canvas.GetLeft(this) + _left;
                    double top = Canvas.GetTop(this) + _top;
                    _bound = new Rect { X = left, Y = top, Width = _bound.Width * scaleX, Height = _bound.Height * scaleY };

                    Canvas.SetTop(this, top);
                    Canvas.SetLeft(this, left);
                }
            }
        }
        /// <summary>
        /// Reverses one center-based gesture step with the same factors: divides the scale,
        /// multiplies the thickness back, and moves the origin back by the shift that step applied.
        /// _bound.Width / scaleX is the width before the step. Example: current width 240 and
        /// scaleX 1.2 give 200·(-0.2)/2 = -20, so Left grows by 20 and the width returns to 200.
        /// </summary>
        public void UndoTransform(double scaleX, double scaleY)
        {
            //缩放尺度
            scaleTransform.ScaleX = scaleTransform.ScaleX / scaleX;
            scaleTransform.ScaleY = scaleTransform.ScaleY / scaleY;

            //路径大小不随着缩放而增大减小
            path.StrokeThickness *= scaleX;

            double _left = (_bound.Width / scaleX) * (1 - scaleX) / 2;
            double _top = (_bound.Height / scaleY) * (1 - scaleY) / 2;

            if (this.Parent.GetType().Name == nameof(InkCanvas))
            {
                double left = InkCanvas.GetLeft(this) - _left;
                double top = InkCanvas.GetTop(this) - _top;
                _bound = new Rect { X = left, Y = top, Width = _bound.Width / scaleX, Height = _bound.Height / scaleY };
                Width /= scaleX;
                Height /= scaleY;
                InkCanvas.SetTop(this, top);
                InkCanvas.SetLeft(this, left);

            }
            else if (this.Parent.GetType().Name == typeof(Image).ToString())
            {
                double left = Canvas.GetLeft(this) - _left;
                double top = Canvas.GetTop(this) - _top;
                _bound = new Rect { X = left, Y = top, Width = _bound.Width / scaleX, Height = _bound.Height / scaleY };

                Canvas.SetTop(this, top);
                Canvas.SetLeft(this, left);
            }
        }

        /// <summary>
        /// Rescales for a page zoom change from originalScale to currentScale. Their ratio
        /// multiplies the transform, position, bound and size, and divides the stroke thickness.
        /// Example: going from 1.0 to 1.5 moves Left 40 to 60 and grows a 100-wide shape to 150.
        /// </summary>
        public void ScaleTransform(double currentScale, double originalScale)
        {
            double _top = 0;
            double _left = 0;

            scaleTransform.ScaleX *= currentScale / originalScale;
            scaleTransform.ScaleY *= currentScale / originalScale;

            path.StrokeThickness *= originalScale / currentScale;

            _top = InkCanvas.GetTop(this) * currentScale / originalScale;
            _left = InkCanvas.GetLeft(this) * currentScale / originalScale;

            _bound = new Rect { X = _left, Y = _top, Width = _bound.Width * currentScale / originalScale, Height = _bound.Height * currentScale / originalScale };
            Width *= currentScale / originalScale;
            Height *= currentScale / originalScale;
            SetPosition(this, _left, _top);
        }

        /// <summary>
        /// Adds the angle (IsDirection true) or subtracts it, rounded to whole degrees, pivoting
        /// around the element's current center. Example: 30 plus 12.6 clockwise gives 43.
        /// Math.Round uses banker's rounding, so 12.5 rounds to 12. The new RotateTransform is only
        /// held in the field; its values are copied into the group child at index 2, which is the
        /// object actually rendered.
        /// </summary>
        public void GestureRotateTransform(double angle, bool IsDirection)
        {
            // 顺时针
            if (IsDirection)
            {
                rotateTransform = new RotateTransform { Angle = rotateTransform.Angle + Math.Round(angle, 0), CenterX = Width / 2, CenterY = Height / 2 };

                (((this.RenderTransform as TransformGroup).Children[2]) as RotateTransform).Angle = rotateTransform.Angle;
                (((this.RenderTransform as TransformGroup).Children[2]) as RotateTransform).CenterX = rotateTransform.CenterX;
                (((this.RenderTransform as TransformGroup).Children[2]) as RotateTransform).CenterY = rotateTransform.CenterY;
            }
            else
            {
                rotateTransform = new RotateTransform { Angle = rotateTransform.Angle - Math.Round(angle, 0), CenterX = Width / 2, CenterY = Height / 2 };

                (((this.RenderTransform as TransformGroup).Children[2]) as RotateTransform).Angle = rotateTransform.Angle;
                (((this.RenderTransform as TransformGroup).Children[2]) as RotateTransform).CenterX = rotateTransform.CenterX;
                (((this.RenderTransform as TransformGroup).Children[2]) as RotateTransform).CenterY = rotateTransform.CenterY;
            }
        }
        /// <summary>
        /// Converts a point from the container's coordinates into this shape's local coordinates.
        /// The container must be set and must share a visual tree with the shape.
        /// </summary>
        public void GetRelativePoint(Point absolutePoint, out Point relativePoint)
        {
            relativePoint = container.TranslatePoint(absolutePoint, this);
        }
        /// <summary>
        /// Sizes the element to its geometry's bounds and places it at left/top. An empty geometry
        /// reports Rect.Empty, whose Width and Height are negative infinity, so the check skips the
        /// update in that case.
        /// </summary>
        public void SetPathContainerLocation(double left, double top)
        {
            if (path.Data.Bounds.Width >= 0 && path.Data.Bounds.Height >= 0)
            {
                _bound = new Rect(left, top, path.Data.Bounds.Width, path.Data.Bounds.Height);
                this.Width = bound.Width;
                this.Height = bound.Height;
                SetPosition(this, left, top);
            }
        }
        /// <summary>
        /// Takes its size from another shape. Position is written to both the InkCanvas and the
        /// Canvas attached Left/Top, so it applies under either parent type.
        /// </summary>
        public void SetPathContainerLocation(ShapeBase shape, double left, double top)
        {
            _bound = new Rect(left, top, shape.Width, shape.Height);
            this.Width = shape.Width;
            this.Height = shape.Height;
            InkCanvas.SetLeft(this, left);
            InkCanvas.SetTop(this, top);
            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
        }

        /// <summary>
        /// Returns a plain ShapeBase copy at 30% opacity, whatever the source's concrete type.
        /// CloneElement keeps the concrete type.
        /// </summary>
        public ShapeBase Clone(ShapeBase shape)
        {
            ShapeBase result = new ShapeBase(shape);
            result.Opacity =0.3;
            return result;
        }

        /// <summary>
        /// Chooses the concrete copy constructor by parsing the runtime class name as an
        /// EnumElements member. Enum.Parse throws ArgumentException for a name with no member, so
        /// the default branch is reached only for members not listed here.
        /// </summary>
        public ShapeBase CloneElement(ShapeBase shape)
        {
            ShapeBase result = null;
            switch ((EnumElements)Enum.Parse(typeof(EnumElements), shape.GetType().Name.ToString()))
            {
                case EnumElements.LineNode:
                    result = new LineNode(shape);
                    break;
                case EnumElements.ArrowNode:
                    return new ArrowNode(shape);
                case EnumElements.DiamondNode:
                    result = new DiamondNode(shape);
                    break;
                case EnumElements.EllipseNode:
                    result = new EllipseNode(shape);
                    break;
                case EnumElements.ParallelogramNode:
                    result = new ParallelogramNode(shape);
                    break;
                case EnumElements.RectangleNode:
                    result = new RectangleNode(shape);
                    break;
                case EnumElements.TrapezoidNode:
                    result = new TrapezoidNode(shape);
                    break;
                case EnumElements.TriangleNode:
                    result = new TriangleNode(shape);
                    break;
                case EnumElements.ConeNode:
                    result = new ConeNode(shape);
                    break;
                case EnumElements.CubeNode:
                    result = new CubeNode(shape);
                    break;
                case EnumElements.CuboidNode:
                    result = new CuboidNode(shape);
                    break;
                case EnumElements.CylinderNode:
                    result = new CylinderNode(shape);
                    break;
                default:
                    result = new ShapeBase(shape);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Requires a LineNode whose path holds a LineGeometry. The right handle moves the end
        /// point; the left handle moves the origin by the offset and the end point back by it, so
        /// the start moves and the end stays put, as in ScaleTransformLine.
        /// </summary>
        public void ScaleLineNode(ShapeBase shape, ScaleParameter scaleInfo, HorizontalAlignment hor)
        {
            double _startX = 0;
            double _startY = 0;
            double _endX = 0;
            double _endY = 0;
            LineGeometry _geo = null;
            _geo = shape.path.Data as LineGeometry;
            _startX = _geo.StartPoint.X;
            _startY = _geo.StartPoint.Y;
            _endX = _geo.EndPoint.X;
            _endY = _geo.EndPoint.Y;

            double _oriLeft = 0;
            double _oriTop = 0;

            // Once the element has moved, Left/Top are read back so the bound and stored points
            // below use the new position.
            GetPosition(shape, out _oriLeft, out _oriTop);
            switch (hor)
            {
                case HorizontalAlignment.Right:
                    _endX = _geo.EndPoint.X + scaleInfo.offsetX;
                    _endY = _geo.EndPoint.Y + scaleInfo.offsetY;
                    break;
                case HorizontalAlignment.Left:
                    SetPosition(shape, _oriLeft + scaleInfo.offsetX, _oriTop + scaleInfo.offsetY);
                    GetPosition(shape, out _oriLeft, out _oriTop);
                    _endX = _geo.EndPoint.X - scaleInfo.offsetX;
                    _endY = _geo.EndPoint.Y - scaleInfo.offsetY;
                    break;
                default:
                    break;
            }
            _geo.StartPoint = new Point(_startX, _startY);
            _geo.EndPoint = new Point(_endX, _endY);
            shape.path.Data = _geo;
            // The bound starts at the smaller coordinate of the two ends, plus the shape's
            // position after the move, so it covers the line whichever way it points.
            _bound.Location = new Point(Math.Min(_endX, _startX) + _oriLeft, Math.Min(_startY, _endY) + _oriTop);
            // The geometry's bounds give the line's extent. A horizontal line therefore gets a
            // bound height of 0.
            _bound.Width = _geo.Bounds.Width;
            _bound.Height = _geo.Bounds.Height;

            // The stored start and end points are page coordinates, which are the local points
            // plus the Left and Top after the move.
            startPoint = new Point(_geo.StartPoint.X + _oriLeft, _geo.StartPoint.Y + _oriTop);
            endPoint = new Point(_geo.EndPoint.X + _oriLeft, _geo.EndPoint.Y + _oriTop);
            (shape as LineNode).SetEndTopStyle((shape as LineNode).endTopStyle);
        }
        /// <summary>
        /// Zooms about a fixed page point: Left/Top are scaled away from (centerX, centerY), and
        /// size, bound and transform grow by the same factor. Example: Left 300, centerX 100 and
        /// scaleX 0.5 give (300 - 100)·0.5 + 100 = 200. Position is always written through the
        /// InkCanvas attached properties.
        /// </summary>
        public void ShapeBaseZoom(double scaleX, double scaleY, double centerX, double centerY)
        {
            //缩放尺度
            scaleTransform.ScaleX *= scaleX;
            scaleTransform.ScaleY *= scaleY;

            //路径大小不随着缩放而增大减小
            path.StrokeThickness /= scaleX;

            double _left = (InkCanvas.GetLeft(this)- centerX) * scaleX+ centerX;
          
            double _top = (InkCanvas.GetTop(this)- centerY) * scaleY+ centerY;

            _bound = new Rect { X = _left, Y = _top, Width = _bound.Width * scaleX, Height = _bound.Height * scaleY };
            Width *= scaleX;
            Height *= scaleY;
            InkCanvas.SetTop(this, _top);
            InkCanvas.SetLeft(this, _left);

        }
    }
}
