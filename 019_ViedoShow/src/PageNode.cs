/*
 * A PageNode is a Canvas holding one page: either a live camera view (parameterless constructor,
 * pageIndex 0) or a still picture (image and index). It exposes that page's InkCanvas as
 * _inkCanvas for annotation. Both constructors copy PageManager's drawing attributes and editing
 * mode onto the ink canvas, create a thumbnail button whose clicks are forwarded through
 * ThumbClickAction, and apply the shared rotation CommonMethod.s_angle. In Normal mode the mouse
 * drags the ink canvas, and the wheel zooms it around the cursor. The eraser, clearing and capture
 * methods act on that same canvas.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using UIResource = DrawView_UIResource;

namespace ViedoShow
{
    public partial class PageNode : Canvas
    {
        public InkCanvas _inkCanvas;
        /// <summary>
        /// This is set only by the camera constructor, so it stays null on picture pages and
        /// Capture returns null for them.
        /// </summary>
        public WPFMediaKit.DirectShow.Controls.VideoCaptureElement _vce;
        private double _pageWidth;
        private double _pageHeight;

        /// <summary>
        /// Index 0 marks the camera page, and SetWindow checks for it before changing capture
        /// settings.
        /// </summary>
        public int pageIndex { get; set; }

        //图片页面
        public UCPicture pic { get; set; }
        //摄像头页面
        public UCCamera camera { get; set; }

        /// <summary>
        /// 页面缩略图
        /// </summary>
        public UIResource.ThumbButton pageThumb { get; set; }
        /// <summary>
        /// 页面宽度
        /// </summary>
        public double pageWidth
        {
            get { return _pageWidth; }
            set
            {
                _pageWidth = value;
                this.Width = _pageWidth;
                // The picture gets both dimensions, using whatever height is stored at this
                // moment. The camera only gets its Width here; its full SetSize call runs from the
                // pageHeight setter.
                if (pic != null)
                    pic.SetSize(_pageWidth, _pageHeight);
                if (camera != null)
                    camera.Width = _pageWidth;
            }
        }
        /// <summary>
        /// 页面高度
        /// </summary>
        public double pageHeight
        {
            get { return _pageHeight; }
            set
            {
                _pageHeight = value;
                this.Height = _pageHeight;
                if (pic != null)
                    pic.SetSize(_pageWidth, _pageHeight);
                if (camera != null)
                    camera.SetSize(_pageWidth, _pageHeight);
            }
        }


        /// <summary>
        /// 摄像头页面
        /// </summary>
        public PageNode()
        { 
            // pageIndex must be set before InitCameraThumb, which copies it into the thumbnail's
            // index.
            pageIndex = 0;

            camera = new UCCamera();
            camera.ink.DefaultDrawingAttributes = PageManager.GetInstance()._defaultAttribuate;
            camera.ink.EditingMode = PageManager.GetInstance().editingMode;

            // The node's ink canvas and capture element are the ones inside the camera control, so
            // drawing and capture act on that control's children.
            _inkCanvas = camera.ink;
            _vce = camera.vce;

            InitCameraThumb();
            this.Children.Add(camera);

            // Manipulation must be enabled for the touch overrides in the manipulation part of
            // this class to receive events.
            _inkCanvas.IsManipulationEnabled = true;
            _inkCanvas.Focusable = true;



            _inkCanvas.PreviewMouseDown += new MouseButtonEventHandler(_inkCanvas_PreviewMouseDown);

            ((_inkCanvas.RenderTransform as TransformGroup).Children[2] as RotateTransform).Angle = CommonMethod.s_angle;
        }

        private void _inkCanvas_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A press on the ink canvas closes any open popup menu before the canvas itself
            // handles the press.
            ExcuteMenuCommand.GetInstance().CloseOpenedPopup();
        }

        /// <summary>
        /// 其他页面
        /// </summary>
        /// <param name="source"></param>
        /// <param name="index"></param>
        public PageNode(ImageSource source, int index)
        {
            // The index is assigned before InitPageThumb so the thumbnail receives it.
            pageIndex = index;
            pic = new UCPicture(source);
            pic.ink.DefaultDrawingAttributes = PageManager.GetInstance()._defaultAttribuate;
            pic.ink.EditingMode = PageManager.GetInstance().editingMode;

            _inkCanvas = pic.ink;

            InitPageThumb();
            // The source is set after InitPageThumb because that method replaces pageThumb with a
            // new button.
            pageThumb.contentSource = source;

            this.Children.Add(pic);
            _inkCanvas.IsManipulationEnabled = true;
            _inkCanvas.Focusable = true;  
            _inkCanvas.PreviewMouseDown += new MouseButtonEventHandler(_inkCanvas_PreviewMouseDown);
            ((_inkCanvas.RenderTransform as TransformGroup).Children[2] as RotateTransform).Angle = CommonMethod.s_angle;
        }
        #region 鼠标事件

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            ExcuteMenuCommand.GetInstance().CloseOpenedPopup();

            base.OnMouseDown(e);
            // The press position starts the drag tracked by OnMouseMove, and IsMouseDown stays
            // true until OnMouseUp.
            LastPoint = e.GetPosition(this);
            IsMouseDown = true;
        }

        private System.Windows.Point LastPoint;
        private bool IsMouseDown;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (IsMouseDown)
            {
              

                //拖动
                if (PageManager.GetInstance().curPageMode != EnumPageMode.Normal)
                    return;

                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    Point p = e.GetPosition(this);

                    // The canvas moves by the pointer's change since the last event. For example,
                    // LastPoint (100,50) to p (110,45) moves it 10 right and 5 up. LastPoint then
                    // advances so the same movement is not applied twice.
                    Canvas.SetLeft(_inkCanvas, Canvas.GetLeft(_inkCanvas) + p.X - LastPoint.X);
                    Canvas.SetTop(_inkCanvas, Canvas.GetTop(_inkCanvas) + p.Y - LastPoint.Y);

                    LastPoint = p;
                }
                base.OnMouseMove(e);
                // This is reached only in Normal mode while the button is down, so such moves are
                // marked handled and go no further.
                e.Handled = true;
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            IsMouseDown = false;
        }
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            Point p = e.GetPosition(this._inkCanvas);

            ScaleTransform transform = (_inkCanvas.RenderTransform as TransformGroup).Children[0] as ScaleTransform;

            // Centering the scale on the cursor keeps the point under the mouse fixed while
            // zooming.
            transform.CenterX = p.X;
            transform.CenterY = p.Y;
            // Zooming out stops once both scales are below 0.3; zooming in has no limit here.
            if (transform.ScaleX < 0.3 && transform.ScaleY < 0.3 && e.Delta < 0)
            {

            }
            else
            {
                // A wheel notch with Delta 120 adds about 0.034 (120 / 3500) to each axis, and a
                // notch of -120 subtracts the same.
                transform.ScaleX += e.Delta / 3500.0;
                transform.ScaleY += e.Delta / 3500.0;
            }
        }
        #endregion

        public void ChangedEditMode(InkCanvasEditingMode editmode)
        {
            _inkCanvas.EditingMode = editmode;
        }
        /// <summary>
        /// 更新橡皮擦的大小
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void ChangeEraserSize(double width, double height)
        {
            // The new EraserShape takes effect only when the editing mode is set again, hence the
            // switch to None and back to EraseByPoint. DoEvents then lets the dispatcher process
            // the change at once.
            _inkCanvas.EditingMode = InkCanvasEditingMode.None;

            _inkCanvas.EraserShape = new RectangleStylusShape(width, height);

            _inkCanvas.EditingMode = InkCanvasEditingMode.EraseByPoint;

            App.DoEvents();
        }

        /// <summary>
        /// 清楚批注
        /// </summary>
        public void ClaerEraser()
        {
            // This removes every stroke on this page's ink canvas only; other pages keep theirs.
            _inkCanvas.Strokes.Clear();
        }

        /// <summary>
        /// 截图
        /// </summary>
        /// <returns></returns>
         public ImageSource Capture()
        {
            if (_vce == null)
                return null;
         
            // The bitmap uses the element's current size truncated to whole pixels at 96 DPI.
            // Measure and Arrange run with the render size before Render so the element is laid
            // out at that size.
            RenderTargetBitmap rtb=new RenderTargetBitmap((int)_vce.ActualWidth,(int)_vce.ActualHeight,96,96,PixelFormats.Default);
            _vce.Measure(_vce.RenderSize);
            _vce.Arrange(new Rect(_vce.RenderSize));
            rtb.Render(_vce);
        
            return rtb;
        }

        #region 左边缩略图
        /// <summary>
        /// 初始化缩略图
        /// </summary>
        public void InitPageThumb()
        {
            pageThumb = new UIResource.ThumbButton();
            pageThumb.Click += new RoutedEventHandler(PageThumb_Click);
            // FindResource throws if the key is found neither on this element nor in the
            // application's resources.
            pageThumb.Template = (ControlTemplate)this.FindResource("ThumbButtonTemplate");
            pageThumb.Width = 256;
            pageThumb.Height = 108;
            pageThumb.Margin = new Thickness(0, 4, 0, 4);

            pageThumb.index = pageIndex;
        }

        /// <summary>
        /// 初始化摄像头上的缩略图
        /// </summary>
        public void InitCameraThumb()
        {
            pageThumb = new UIResource.ThumbButton();
            pageThumb.Click += new RoutedEventHandler(PageThumb_Click);
            pageThumb.Template = (ControlTemplate)this.FindResource("ThumbCameraTemplate");
            pageThumb.Width = 256;
            pageThumb.Height = 108;
            pageThumb.Margin = new Thickness(0, 16, 0, 16);

            pageThumb.index = pageIndex;
            // The camera thumbnail starts checked; picture thumbnails built by InitPageThumb do
            // not.
            pageThumb.IsChecked = true;

        }


        /// <summary>
        /// This is invoked with this node's thumbnail on each click; when it is unset, clicks do
        /// nothing.
        /// </summary>
        public Action<UIResource.ThumbButton> ThumbClickAction;
        void PageThumb_Click(object sender, RoutedEventArgs e)
        {
            if (ThumbClickAction != null)
                ThumbClickAction(pageThumb);
        }
        #endregion
    }
}
