/*
 * Shows one picture on the drawing page, either a raster image, an animated GIF, a WebP image or
 * an SVG, inside a Border. The node carries translate, scale and rotate transforms, and its border
 * style is bound to a BorderBrushStyle object. Most constructors load the content and then call
 * SetDefaultAttribuates, which fits the size to the current page, builds the bordered content,
 * resets the transforms and places the node at 0,0. File-based loads copy the source into a
 * per-session cache folder on a background thread, and screenshot-type loads save a PNG there. The
 * move, resize and undo methods read and write position through the InkCanvas or Canvas attached
 * properties, chosen by the parent's type name. Load failures set IsImageRrror and return before
 * any border is built.
 */
using Microsoft.Web.WebView2.Core;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using SharpVectors.Converters;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using XamlAnimatedGif;
using SymeRo.CustomCommand;
using SymeRo.DrawViewPage;
using DrawView_CommonLib;
using DrawView_UIResource;
using System.ComponentModel;

namespace SymeRo.DrawViewMedia
{
    /// <summary>
    /// 图片元素
    /// </summary>
    public class ImageNode : AnimationBase, INotifyPropertyChanged
    {
        /// <summary>
        /// 缩放
        /// </summary>
        public ScaleTransform scaleTransform { get; set; }

        /// <summary>
        /// 旋转
        /// </summary>
        public RotateTransform rotateTransform { get; set; }

        /// <summary>
        /// 位移
        /// </summary>
        public TranslateTransform translateTransform { get; set; }

        /// <summary>
        /// 线条类型
        /// </summary>
        public EnumBorderStyle borderLineStyle { get; set; }

        /// <summary>
        /// 线条颜色
        /// </summary>
        public BorderBrushStyle borderBrushColor { get; set; }

        /// <summary>
        /// 二维坐标
        /// </summary>
        public Point point { get; set; }

        /// <summary>
        /// 图片路径
        /// </summary>
        public string sourcePath { get; set; }

        /// <summary>
        /// 宽度
        /// </summary>
        public double width { get; set; }

        /// <summary>
        /// 高度
        /// </summary>
        public double height { get; set; }

        /// <summary>
        /// 边框菜单
        /// </summary>
        public Border border { get; set; }

        /// <summary>
        /// 图片是否复制成功
        /// </summary>
        public bool IsOkCopy;

        /// <summary>
        /// 图像是否出错
        /// </summary>
        public bool IsImageRrror;

        /// <summary>
        /// Maps the value returned by StrByParamsHelper.GetFileMD5Hash for a cached file to that
        /// file's name. Only SavaLocal's copy thread adds entries, and SavaLocal reads it to skip
        /// copying a file already recorded.
        /// </summary>
        private Dictionary<string, string> ImagePath;

        /// <summary>
        /// At most one of m_image and m_svg is meant to hold content. SetDefaultAttribuates checks
        /// m_image first and falls back to m_svg when placing content in the border.
        /// </summary>
        private Image m_image;
        private SvgViewbox m_svg;

        /// <summary>
        /// 元素图片类型
        /// </summary>
        public EnumImageNodeType imageNodeType { get; set; }

        /// <summary>
        /// 存储图片位图信息
        /// </summary>
        public System.Drawing.Bitmap bitmap { get; set; }

        /// <summary>
        /// 作为image的Source，使用bitmapImage可以正确适应Image大小
        /// </summary>
        private BitmapImage _bitmapImage;
        /// <summary>
        /// Raster content for the node. For non-ShotImageNode types, SetDefaultAttribuates binds
        /// the displayed Image.Source to this property, so assigning it through the setter changes
        /// what is shown.
        /// </summary>
        public BitmapImage bitmapImage
        {
            get { return _bitmapImage; }
            set
            {
                _bitmapImage = value;
                // The binding at 250 and this event use the same Help.ImageSource name, so raising
                // it makes any Image bound to this node re-read the source. Constructors that
                // assign _bitmapImage directly raise nothing, because the binding reads the
                // current value when it is created.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(DrawView_CommonLib.Help.ImageSource.ToString()));
            }
        }

        private Rect _bound;

        public Rect bound 
        {
            get 
            {
                // The parent is told apart by type name, and InkCanvas and Canvas keep separate
                // attached Left/Top properties, so the rectangle has to read the set that matches
                // the container.
                if (this.Parent.GetType().Name == nameof(InkCanvas))
                {
                    return new Rect { X = InkCanvas.GetLeft(this), Y = InkCanvas.GetTop(this), Width = this.Width, Height = this.Height };
                }
                else 
                {
                    return new Rect { X = Canvas.GetLeft(this), Y = Canvas.GetTop(this), Width = this.Width, Height = this.Height };
                }
            }
        }

        /// <summary>
        /// Raised only from the bitmapImage setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 编辑模式下选中图片
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // Only in Edit mode does a click select the node and mark the event handled, which
            // stops it from bubbling to the parent. In other modes the event passes through
            // unchanged.
            if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
            {
                ExcuteAttribuateCommand.GetInstance().SelectedElement(this);
                e.Handled = true;
            }
        }

        /// <summary>
        /// 图像变换方式，包括缩小、平移、旋转
        /// </summary>
        private void ImageRenderTransform()
        {
            // Builds identity transforms. WPF applies TransformGroup children in order, so a later
            // scale also scales the earlier translation. For example, X = 10 with ScaleX = 2 moves
            // the image by 20. The public fields keep references to these exact objects, so
            // changing them changes the rendered transform.
            translateTransform = new TranslateTransform { X = 0, Y = 0 };
            scaleTransform = new ScaleTransform { CenterX = 0, CenterY = 0, ScaleX = 1, ScaleY = 1 };
            rotateTransform = new RotateTransform();
            this.RenderTransform = new TransformGroup
            {
                Children = new TransformCollection()
                {
                    translateTransform,
                    scaleTransform,
                    rotateTransform
                }
            };
        }

        /// <summary>
        /// 设置图像默认位置
        /// </summary>
        private void SetDefaultLocation()
        {
            // Writes only the InkCanvas attached position, so the node starts at the page origin
            // when placed in an InkCanvas.
            InkCanvas.SetLeft(this, 0);
            InkCanvas.SetTop(this, 0);
        }

        /// <summary>
        /// 设置图像默认属性
        /// </summary>
        /// <param name="image">图像资源</param>
        /// <param name="imgwidth">宽度</param>
        /// <param name="imgheight">高度</param>
        private void SetDefaultAttribuates(Image image, double imgwidth, double imgheight)
        {
            //设置线条属性
            this.borderBrushColor = new BorderBrushStyle(EnumBorderType.Cir, new SolidColorBrush(Colors.White), 0, 0);
            // Creates a new Border whose brush, thickness and corner radius are bound to the fresh
            // BorderBrushStyle above. Later style changes on borderBrushColor therefore show up
            // without touching the Border directly.
            this.border = new Border();

            this.border.SetBinding(Border.BorderBrushProperty, new Binding(DrawView_CommonLib.Help.ImageBorderBrushColor.ToString())
            {
                Source = borderBrushColor
            });
            this.border.SetBinding(Border.BorderThicknessProperty, new Binding(DrawView_CommonLib.Help.ImageBorderThickness.ToString())
            {
                Source = borderBrushColor
            });
            this.border.SetBinding(Border.CornerRadiusProperty, new Binding(DrawView_CommonLib.Help.ImageCornerRadius.ToString())
            {
                Source = borderBrushColor
            });

            //设置图片尺寸，适当缩小图片尺寸
            if (null != image)
                image.Stretch = System.Windows.Media.Stretch.Fill;
            else if (null != m_svg)
                m_svg.Stretch = System.Windows.Media.Stretch.Fill;

            // The fit uses the current page size, so one image gets different sizes on pages of
            // different dimensions. Images that fit on both axes keep their own size.
            var width = PageManager.GetInstance().curPageNode.Width;
            var height = PageManager.GetInstance().curPageNode.Height;
            if (imgheight > height || imgwidth > width)
            {
                // A wider page ratio fixes the height to the page. Example: a 1000x3000 image on a
                // 1920x1080 page, where 1.78 > 0.33, gives Width = 1000 / (3000 / 1080) = 360 and
                // Height = 1080.
                if (width / height > imgwidth / imgheight)
                {
                    this.Width = imgwidth / (imgheight / height);
                    this.Height = height;
                }
                else if (width / height < imgwidth / imgheight)
                {
                    // A narrower page ratio fixes the width. Example: a 4000x1000 image on a
                    // 1920x1080 page, where 1.78 < 4, gives Width = 1920 and Height = 1000 / (4000
                    // / 1920) = 480.
                    this.Width = width;
                    this.Height = imgheight / (imgwidth / width);
                }
                else
                {
                    // When the two ratios are equal, both sides are halved together until neither
                    // exceeds the page size. Example: 3840x2160 on a 1920x1080 page goes to
                    // 1920x1080 after one halving.
                    while (imgwidth > width || imgheight > height)
                    {
                        imgwidth /= 2;
                        imgheight /= 2;
                    }
                    this.Width = imgwidth;
                    this.Height = imgheight;
                }
            }
            else
            {
                this.Width = imgwidth;
                this.Height = imgheight;
            }
            // The chained assignment keeps the lowercase width/height fields and the Border in
            // step with the element's WPF Width/Height after fitting.
            this.border.Height = this.height = this.Height;
            this.border.Width = this.width = this.Width;
            if (image != null)
            {
                // A ShotImageNode keeps the Source it was given at construction, because it is not
                // bound to bitmapImage. Changing bitmapImage later will not update its display.
                if (imageNodeType != EnumImageNodeType.ShotImageNode)
                {
                    image.SetBinding(Image.SourceProperty, new Binding(DrawView_CommonLib.Help.ImageSource.ToString()) { Source = this });
                }
                // The Image goes into the Border here. The Border is added to the node's Children
                // at 258, so the node shows nothing until that step has run.
                this.border.Child = image;
            }
            else if (m_svg != null)
            {
                this.border.Child = m_svg;
            }
            // Adds the border, then resets the transforms to identity and the position to 0,0.
            // Callers that need an existing transform or position, such as the copy constructor,
            // must restore them after this call.
            this.Children.Add(this.border);
            this.ImageRenderTransform();
            this.SetDefaultLocation();
        }

        /// <summary>
        /// Refreshes content inside the existing border without resizing. It reuses
        /// this.Width/this.Height, rebinds the Image source and swaps the Border's child, but it
        /// does not add the border to Children or reset the transforms. The border must already
        /// exist from an earlier SetDefaultAttribuates call.
        /// </summary>
        private void SetDefaultAttribuates(double imgwidth, double imgheight)
        {
            //设置图片尺寸，适当缩小图片尺寸
            if (null != m_image)
                m_image.Stretch = System.Windows.Media.Stretch.Fill;
            else if (null != m_svg)
                m_svg.Stretch = System.Windows.Media.Stretch.Fill;

            this.border.Height = this.height = this.Height;
            this.border.Width = this.width = this.Width;
            if (m_image != null)
            {
                if (imageNodeType != EnumImageNodeType.ShotImageNode)
                {
                    m_image.SetBinding(Image.SourceProperty, new Binding(DrawView_CommonLib.Help.ImageSource.ToString()) { Source = this });
                }
                this.border.Child = m_image;
            }
            else if (m_svg != null)
            {
                this.border.Child = m_svg;
            }
        }

        /// <summary>
        /// 清理当前类资源
        /// </summary>
        public void Clear()
        {
            // Goes through the property setter, so PropertyChanged fires and any bound Image loses
            // its source.
            bitmapImage = null;
        }

        /// <summary>
        /// 复制图片
        /// </summary>
        /// <param name="Image"></param>
        public ImageNode(ImageNode Image)
        {
            // Copy constructor. The clone gets its own transforms, bitmap copy and border style,
            // and takes its source's InkCanvas position. An SVG source is reloaded from
            // sourcePath. A raster source without a bitmapImage stops with IsImageRrror set and no
            // border.
            IsOkCopy = false;
            ImagePath = new Dictionary<string, string>();
            m_image = null;
            m_svg = null;
            IsImageRrror = false;
            // Clone gives independent transform objects, so later moves or rotations of the copy
            // do not affect the source node.
            translateTransform = Image.translateTransform.Clone() as TranslateTransform;
            scaleTransform = Image.scaleTransform.Clone() as ScaleTransform;
            rotateTransform = Image.rotateTransform.Clone() as RotateTransform;

            TransformGroup tempTransformGroup = new TransformGroup();
            tempTransformGroup.Children.Add(translateTransform);
            tempTransformGroup.Children.Add(scaleTransform);
            tempTransformGroup.Children.Add(rotateTransform);
            this.RenderTransform = tempTransformGroup;

            this.RenderTransformOrigin = Image.RenderTransformOrigin;

            this.imageNodeType = Image.imageNodeType;
            this.sourcePath = Image.sourcePath;

            string fileType = string.Empty;
            // Takes the text after the last dot as the extension. For example, "C:\\pics\\a.PNG"
            // gives "PNG", which ToLower makes "png". A path with no dot yields the whole path,
            // which matches no known type.
            if (this.sourcePath != null && this.sourcePath.Length > 0)
                fileType = this.sourcePath.Substring(sourcePath.LastIndexOf('.') + 1, this.sourcePath.Length - this.sourcePath.LastIndexOf('.') - 1);

            if (fileType.ToLower() == MediaFileType.svg.ToString())
            {
                this.m_svg = new SvgViewbox { IsHitTestVisible = false, Source = new Uri(sourcePath) };
            }
            else
            {
                // Without a source bitmap, a non-SVG node cannot be rebuilt, so the copy stops
                // here with only its transforms set.
                if (Image.bitmapImage == null)
                {
                    IsImageRrror = true;
                    string mstrHint = Application.Current.FindResource(ResourceConstPara.ImageError.ToString()).ToString();
                    MessageBoxEx.ImportTimeShow(mstrHint);

                    return;
                }
                // Freezable.Clone makes a separate BitmapImage, so the two nodes do not share one
                // image object for the bound Image source.
                _bitmapImage = Image.bitmapImage.Clone();
                // The System.Drawing bitmap is assigned by reference, so both nodes point to the
                // same Bitmap object.
                this.bitmap = Image.bitmap;
                this.m_image = new Image() { Source = _bitmapImage };
                if (fileType.ToLower() == MediaFileType.gif.ToString())
                {
                    // XamlAnimatedGif plays the GIF's frames in the Image, which a BitmapImage
                    // alone shows as a still picture.
                    AnimationBehavior.SetSourceUri(m_image, new Uri(sourcePath));
                }

                GC.SuppressFinalize(m_image);
                IsImageRrror = false;
            }

            // Uses the source node's current Width/Height as the image size, so that size is still
            // fitted to the page if it is larger.
            SetDefaultAttribuates(m_image, Image.Width, Image.Height);
            // SetDefaultAttribuates replaced RenderTransform with identity transforms. These lines
            // put back the cloned group and point the public fields at its members again.
            translateTransform = tempTransformGroup.Children[0] as TranslateTransform;
            scaleTransform = tempTransformGroup.Children[1] as ScaleTransform;
            rotateTransform = tempTransformGroup.Children[2] as RotateTransform;
            this.RenderTransform = tempTransformGroup;
            this.borderLineStyle = Image.borderLineStyle;
            if (Image.borderBrushColor != null)
            {
                // The border is bound to borderBrushColor, so the style is copied there; the
                // saved file and the style panel read it from there too.
                this.borderBrushColor.strokeBorderType = Image.borderBrushColor.strokeBorderType;
                this.borderBrushColor.strokeWidth = Image.borderBrushColor.strokeWidth;
                this.borderBrushColor.strokeCornerRadius = Image.borderBrushColor.strokeCornerRadius;
                this.borderBrushColor.colorBrush = Image.borderBrushColor.colorBrush;
            }

            double left = 0.0;
            double top = 0.0;
            // Restores the source's InkCanvas position, overriding the 0,0 set during
            // SetDefaultAttribuates.
            left = InkCanvas.GetLeft(Image);
            top = InkCanvas.GetTop(Image);

            InkCanvas.SetLeft(this, left);
            InkCanvas.SetTop(this, top);
        }

        /// <summary>
        /// 通过ImageSource生成图片
        /// </summary>
        /// <param name="imageSource"></param>
        public ImageNode(ImageSource imageSource)
        {
            // Builds a ShotImageNode from an in-memory ImageSource. The Image shows imageSource
            // directly. A System.Drawing copy and a BitmapImage made from it are also kept, and
            // LoaclImageNode then saves that bitmap as a PNG in the cache.
            IsOkCopy = false;
            ImagePath = new Dictionary<string, string>();
            m_image = null;
            m_svg = null;
            IsImageRrror = false;
            imageNodeType = EnumImageNodeType.ShotImageNode;

            m_image = new Image() { Source = imageSource };
            bitmap = DrawView_CommonLib.BitmapHelp.ImageSourceToBitmap(imageSource);
            _bitmapImage = DrawView_CommonLib.CommonMethod.BitmapToBitmapImage(bitmap);

            // The size comes from the ImageSource's Width/Height in device-independent units, and
            // it is page-fitted like every other load.
            SetDefaultAttribuates(m_image, imageSource.Width, imageSource.Height);

            // Must run after bitmap is assigned, since the background save writes that field to
            // disk.
            LoaclImageNode();
        }

        /// <summary>
        /// 通过ImageSource生成指定尺寸的图片
        /// </summary>
        /// <param name="imageSource"></param>
        public ImageNode(ImageSource imageSource, double m_width, double m_height)
        {
            // Same as the single-argument ImageSource constructor, except that the caller's size
            // replaces the source's own size before page fitting.
            IsOkCopy = false;
            ImagePath = new Dictionary<string, string>();
            m_image = null;
            m_svg = null;
            IsImageRrror = false;
            imageNodeType = EnumImageNodeType.ShotImageNode;

            m_image = new Image() { Source = imageSource };
            bitmap = DrawView_CommonLib.BitmapHelp.ImageSourceToBitmap(imageSource);
            _bitmapImage = DrawView_CommonLib.CommonMethod.BitmapToBitmapImage(bitmap);

            SetDefaultAttribuates(m_image, m_width, m_height);

            LoaclImageNode();
        }

        /// <summary>
        /// 通过BITMAP生成图片
        /// </summary>
        /// <param name="bitmap"></param>
        public ImageNode(System.Drawing.Bitmap bitmap)
        {
            // Builds a ShotImageNode from a System.Drawing bitmap, keeping that same Bitmap object
            // in the bitmap field for the PNG save in LoaclImageNode.
            IsOkCopy = false;
            ImagePath = new Dictionary<string, string>();
            m_image = null;
            m_svg = null;
            IsImageRrror = false;
            imageNodeType = EnumImageNodeType.ShotImageNode;
            this.bitmap = bitmap;
            m_image = new Image() { Source = DrawView_CommonLib.BitmapHelp.BitmapToImagesource(bitmap) };
            // With a null bitmap the constructor stops here, so no border, transforms or cache
            // save are set up.
            if (bitmap == null)
            {
                return;
            }
            _bitmapImage = DrawView_CommonLib.CommonMethod.BitmapToBitmapImage(bitmap);

            SetDefaultAttribuates(m_image, bitmap.Width, bitmap.Height);


            LoaclImageNode();
        }

        /// <summary>
        /// 保存图片信息到本地
        /// </summary>
        private void LoaclImageNode()
        {
            // Saves the bitmap field as a PNG on a new thread, so the constructor returns before
            // the file exists. sourcePath is assigned inside the thread, so until the thread runs
            // it keeps its previous value, which is null for a new node.
            Thread t = new Thread(delegate ()
            {
               
                string tempFiles = null;
                // The cache folder depends on DrawView's OpenTime: "Default\\" when it is empty,
                // otherwise "TempFiles-" plus OpenTime. SavaLocal picks the folder the same way,
                // so both save into one images folder.
                if (string.IsNullOrEmpty(DrawView.GetInstance().OpenTime))
                {
                    tempFiles = CommonVariable.s_TempFilePath + "Default\\";
                }
                else
                {
                    tempFiles = CommonVariable.s_TempFilePath + "TempFiles-" + DrawView.GetInstance().OpenTime + "\\";
                }
                if (!Directory.Exists(tempFiles + "images\\"))
                {
                    Directory.CreateDirectory(tempFiles + "images\\");
                }

                // The file name comes from DrawView.GetInstance().shaer read on this thread, and
                // any file of the same name in the images folder is overwritten by Save.
                sourcePath = tempFiles + "images\\" + DrawView.GetInstance().shaer + ".png";
                bitmap.Save(tempFiles + "images\\" + DrawView.GetInstance().shaer + ".png", System.Drawing.Imaging.ImageFormat.Png);
                GC.Collect();
            });
            t.Start();
        }

        /// <summary>
        /// 初始化图片，该函数适用于上传图片操作，可以限定图片上传
        /// 路径，限定图片大小不符合的部分自动按比例缩小
        /// </summary>
        /// <param name="filePath"></param>
        public ImageNode(string filePath, bool flag = false)
        {
            // Loads a picture chosen by the user from disk. SVG, WebP and other raster files are
            // handled separately, and each successful path stores sourcePath, copies the file into
            // the cache and fits the size to the page. Any failure logs, sets IsImageRrror, shows
            // the localized ImageError hint and leaves the node without a border.
            IsOkCopy = false;
            ImagePath = new Dictionary<string, string>();
            m_image = null;
            m_svg = null;
            IsImageRrror = false;

            string fileType = string.Empty;
            if (filePath.Length > 0)
                fileType = filePath.Substring(filePath.LastIndexOf('.') + 1, filePath.Length - filePath.LastIndexOf('.') - 1);


            // The extension decides the decoder, so a file with the wrong extension is routed to
            // the wrong branch.
            if (fileType.ToLower() == MediaFileType.svg.ToString())
            {
                imageNodeType = EnumImageNodeType.DriverImageNode;
                try
                {
                    this.m_svg = new SvgViewbox { IsHitTestVisible = false, Source = new Uri(filePath) };
                }
                catch (Exception e)
                {
                    DrawView_CommonLib.DrawViewLog.WriteLog("ImageCreatorError");
                    IsImageRrror = true;
                    string mstrHint = Application.Current.FindResource(ResourceConstPara.ImageError.ToString()).ToString();
                    MessageBoxEx.ImportTimeShow(mstrHint);

                    return;
                }

                sourcePath = filePath;
                SavaLocal(filePath);
                // m_image is null here, so SetDefaultAttribuates places m_svg. The size comes from
                // the SVG viewbox's descendant bounds.
                SetDefaultAttribuates(m_image, VisualTreeHelper.GetDescendantBounds(m_svg).Width, VisualTreeHelper.GetDescendantBounds(m_svg).Height);

                GC.Collect();
            }
            else
            {
                // WebP is decoded with Imazen.WebP into a System.Drawing bitmap and then converted
                // to a BitmapImage, since the other branch loads through GetBitmapImageByPath.
                if (fileType.ToLower() == MediaFileType.webp.ToString())
                {
                    imageNodeType = EnumImageNodeType.DriverImageNode;

                    System.Drawing.Bitmap bt = null;
                    try
                    {

                        byte[] buffer = File.ReadAllBytes(filePath);
                        var dec = new Imazen.WebP.SimpleDecoder();
                        bt = dec.DecodeFromBytes(buffer, buffer.Length);
                    }
                    catch (Exception e)
                    {
                        DrawView_CommonLib.DrawViewLog.WriteLog("ImageCreatorError");
                        IsImageRrror = true;
                        string mstrHint = Application.Current.FindResource(ResourceConstPara.ImageError.ToString()).ToString();
                        MessageBoxEx.ImportTimeShow(mstrHint);

                        return;
                    }

                    // Switching to ShotImageNode after a successful decode stops
                    // SetDefaultAttribuates from binding Image.Source to bitmapImage. The Image
                    // then keeps the decoded image it is given at 544.
                    imageNodeType = EnumImageNodeType.ShotImageNode;

                    BitmapImage image = DrawView_CommonLib.CommonMethod.ToBitmapImage(bt);

                    this.m_image = new Image { Source = image };
                    sourcePath = filePath;
                    if (image == null)
                    {
                        DrawView_CommonLib.DrawViewLog.WriteLog("ImageCreatorError");
                        IsImageRrror = true;

                        string mstrHint = Application.Current.FindResource(ResourceConstPara.ImageError.ToString()).ToString();
                        MessageBoxEx.ImportTimeShow(mstrHint);
                    }
                    else
                    {
                        SavaLocal(filePath);
                        IsImageRrror = false;
                        _bitmapImage = image;
                        SetDefaultAttribuates(m_image, image.Width, image.Height);

                        image = null;
                        GC.Collect();
                    }
                }
                else
                {
                    imageNodeType = EnumImageNodeType.DriverImageNode;



                    System.Drawing.Bitmap bt = null;
                    try
                    {
                        // Opening the file as a System.Drawing bitmap checks that it is a readable
                        // image before the WPF load. The object is disposed at once at 585, so the
                        // file is not held open.
                        bt = new System.Drawing.Bitmap(filePath);
                    }
                    catch (Exception e)
                    {
                        DrawView_CommonLib.DrawViewLog.WriteLog("ImageCreatorError");
                        IsImageRrror = true;
                        string mstrHint = Application.Current.FindResource(ResourceConstPara.ImageError.ToString()).ToString();
                        MessageBoxEx.ImportTimeShow(mstrHint);

                        return;
                    }
                    bt.Dispose();

                    sourcePath = filePath;
                    BitmapImage image;
                    // When flag is true, the page height cast to int is passed to
                    // GetBitmapImageByPathForWord. Otherwise the plain path loader is used.
                    if (flag == true)
                    {
                        int Dpis = (int)PageManager.GetInstance().curPageNode.Height;
                        image = DrawView_CommonLib.CommonMethod.GetBitmapImageByPathForWord(filePath, Dpis);
                    }
                    else
                    {
                        image = DrawView_CommonLib.CommonMethod.GetBitmapImageByPath(filePath);
                    }
                    // A null result means the loader could not produce an image. The node is left
                    // without content or border, and IsImageRrror tells callers to discard it.
                    if (image == null)
                    {
                        DrawView_CommonLib.DrawViewLog.WriteLog("ImageCreatorError");
                        IsImageRrror = true;

                        string mstrHint = Application.Current.FindResource(ResourceConstPara.ImageError.ToString()).ToString();
                        MessageBoxEx.ImportTimeShow(mstrHint);
                    }
                    else
                    {
                        SavaLocal(filePath);


                        this.m_image = new Image { Source = image };
                        // Only GIFs get animated playback. The BitmapImage still supplies the size
                        // and the bound source.
                        if (fileType.ToLower() == MediaFileType.gif.ToString())
                        {
                            AnimationBehavior.SetSourceUri(m_image, new Uri(filePath));
                        }
                        IsImageRrror = false;
                        _bitmapImage = image;
                        SetDefaultAttribuates(m_image, image.Width, image.Height);

                        image = null;
                        GC.Collect();
                    }
                }
            }
        }

        /// <summary>
        /// 初始化图片，该函数适用于上传图片操作，可以限定图片上传
        /// 路径，限定图片大小不符合的部分自动按比例缩小
        /// </summary>
        /// <param name="filePath">图片资源相对路径</param>
        public ImageNode(string filePath, string pri)
        {
            // Variant for print loading. It tags the node "Print" and fails silently: on an
            // unreadable file it sets IsImageRrror and returns with no log or message box. The
            // second parameter serves only to select this overload.
            IsOkCopy = false;
            ImagePath = new Dictionary<string, string>();
            m_image = null;
            m_svg = null;
            IsImageRrror = false;
            Tag = "Print";

            string fileType = string.Empty;
            if (filePath.Length > 0)
                fileType = filePath.Substring(filePath.LastIndexOf('.') + 1, filePath.Length - filePath.LastIndexOf('.') - 1);

            imageNodeType = EnumImageNodeType.DriverImageNode;

            System.Drawing.Bitmap bt = null;

            try
            {
                {
                    bt = new System.Drawing.Bitmap(filePath);
                }
            }
            catch (Exception)
            {
                IsImageRrror = true;
                return;
            }
            bt.Dispose();

            sourcePath = filePath;

            BitmapImage image = DrawView_CommonLib.CommonMethod.GetBitmapImageByPath(filePath);
            if (image == null)
            {
                IsImageRrror = true;
                return;
            }

            SavaLocal(filePath);

            this.m_image = new Image { Source = image };
            IsImageRrror = false;
            _bitmapImage = image;
            SetDefaultAttribuates(m_image, image.Width, image.Height);

            image = null;
            GC.Collect();

        }

        /// <summary>
        /// 保存当前图片到本地缓存
        /// </summary>
        /// <param name="path"></param>
        private void SavaLocal(string path)
        {
            // Copies the file at sourcePath, not the path argument, into the cache folder under
            // path's file name. Every caller sets sourcePath first. The copy runs on a new thread,
            // so SavaLocal returns before the file is in place.
            string m_tempFiles = null;
            if (string.IsNullOrEmpty(DrawView.GetInstance().OpenTime))
            {
                m_tempFiles = CommonVariable.s_TempFilePath + "Default\\";
            }
            else
            {
                m_tempFiles = CommonVariable.s_TempFilePath + "TempFiles-" + DrawView.GetInstance().OpenTime + "\\";
            }

            // Only the file name is kept, so two sources with the same name in different folders
            // map to one cache file.
            var ImageName = System.IO.Path.GetFileName(path);

            if (!System.IO.Directory.Exists(m_tempFiles + "images\\"))
            {
                System.IO.Directory.CreateDirectory(m_tempFiles + "images\\");
            }
    
            try
            {
                // Looks for an entry whose key equals the hash of the cached file. Any exception
                // thrown during the lookup is logged by the outer catch and the copy is skipped.
                bool isexist = false;
                //存在同名文件
                foreach (KeyValuePair<string, string> item in ImagePath)
                {
                    if (item.Key == StrByParamsHelper.GetFileMD5Hash(m_tempFiles + "images\\" + ImageName))
                    {
                        isexist = true;
                        ImageName = item.Value;
                        break;
                    }
                }

                // The copy thread captures m_tempFiles and ImageName, and it reads sourcePath when
                // it runs, so a later change to sourcePath before the thread starts changes what
                // gets copied.
                if (!isexist)
                {
                    Thread t = new Thread(delegate ()
                    {
                        string tempFiles = m_tempFiles + "images\\";
                        try
                        {
                            // An existing cache file is left as is, so the copy and its ImagePath
                            // entry happen only the first time a name is seen.
                            if (!File.Exists(tempFiles + ImageName))
                            {
                                // IsOkCopy is true only while File.Copy runs. It is reset both
                                // after success and in the catch, so a failed copy does not leave
                                // it set.
                                this.IsOkCopy = true;
                                //复制图片到本地缓存
                                File.Copy(sourcePath, tempFiles + ImageName, true);
                                this.IsOkCopy = false;
                                // The hash is taken from the freshly copied cache file, matching
                                // the key the lookup at 712 computes.
                                ImagePath.Add(StrByParamsHelper.GetFileMD5Hash(m_tempFiles + "images\\" + ImageName), ImageName);
                                GC.Collect();
                            }
                        }
                        catch (Exception ex)
                        {
                            this.IsOkCopy = false;
                            DrawView_CommonLib.DrawViewLog.WriteLog(EnumlogType.ERROR, ex.Message);
                        }
                    });
                    t.Start();
                }
            }
            catch (Exception e)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(EnumlogType.ERROR, e.Message);
            }
        }

        /// <summary>
        /// 改变图像
        /// </summary>
        /// <param name="filePath"></param>
        public void ChangeSource(string filePath)
        {
            // Replaces the node's content in place while keeping its current size, border,
            // transforms and position. Afterwards the node is always treated as a DriverImageNode,
            // so a raster Image is bound to bitmapImage.
            imageNodeType = EnumImageNodeType.DriverImageNode;

            string fileType = string.Empty;
            if (filePath.Length > 0)
                fileType = filePath.Substring(filePath.LastIndexOf('.') + 1, filePath.Length - filePath.LastIndexOf('.') - 1);

            // For SVG, the Image is dropped so that the two-argument SetDefaultAttribuates places
            // the SvgViewbox.
            if (fileType.ToLower() == MediaFileType.svg.ToString())
            {
                this.sourcePath = filePath;
                this.m_svg = new SvgViewbox { IsHitTestVisible = false, Source = new Uri(filePath) };
                this.m_image = null;
                SavaLocal(filePath);
            }
            else
            {
                System.Drawing.Bitmap bt = null;
                try
                {
                    bt = new System.Drawing.Bitmap(filePath);
                }
                catch (Exception)
                {
                    IsImageRrror = true;
                    return;
                }
                bt.Dispose();
                this.sourcePath = filePath;
                // Assigning through the property raises PropertyChanged, so a bound Image
                // refreshes before the new Image is built.
                bitmapImage = DrawView_CommonLib.CommonMethod.GetBitmapImageByPath(filePath);
                if (bitmapImage == null)
                {
                    DrawView_CommonLib.DrawViewLog.WriteLog("ImageCreatorError");
                    IsImageRrror = true;

                    return;
                }
                SavaLocal(filePath);
                this.m_image = new Image { Source = bitmapImage };
                if (fileType.ToLower() == MediaFileType.gif.ToString())
                {
                    AnimationBehavior.SetSourceUri(m_image, new Uri(filePath));
                }
                this.m_svg = null;
            }
            this.IsImageRrror = false;
            // Uses the stored width/height fields, so the new picture is stretched to the old node
            // size rather than its own size.
            SetDefaultAttribuates(this.width, this.height);
        }

        /// <summary>
        /// 初始化图片，该函数适用于批处理，限定路径，
        /// 设定图片尺寸
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public ImageNode(string filePath, double width, double height, EnumImageNodeType type = EnumImageNodeType.DriverImageNode)
        {
            // Batch-load constructor. It trusts the path without a readability check and uses the
            // given width/height, still page-fitted, instead of the image's own size. It always
            // ends as a DriverImageNode.
            IsOkCopy = false;
            ImagePath = new Dictionary<string, string>();
            m_image = null;
            m_svg = null;
            IsImageRrror = false;
            imageNodeType = EnumImageNodeType.DriverImageNode;
            this.sourcePath = filePath;
            string fileType = string.Empty;
            if (this.sourcePath.Length > 0)
                fileType = this.sourcePath.Substring(sourcePath.LastIndexOf('.') + 1, this.sourcePath.Length - this.sourcePath.LastIndexOf('.') - 1);

            if (fileType.ToLower() == MediaFileType.svg.ToString())
            {
                this.m_svg = new SvgViewbox { IsHitTestVisible = false, Source = new Uri(sourcePath) };
                SavaLocal(filePath);
                // m_image is still null in the SVG branch, so the SVG viewbox is what gets placed,
                // sized from its descendant bounds.
                SetDefaultAttribuates(m_image, VisualTreeHelper.GetDescendantBounds(m_svg).Width, VisualTreeHelper.GetDescendantBounds(m_svg).Height);
            }
            else
            {
                BitmapImage image = DrawView_CommonLib.CommonMethod.GetBitmapImageByPath(filePath);

                SavaLocal(filePath);

                this.m_image = new Image { Source = image };
                if (fileType.ToLower() == MediaFileType.gif.ToString())
                {
                    AnimationBehavior.SetSourceUri(m_image, new Uri(filePath));
                }
                GC.SuppressFinalize(m_image);
                _bitmapImage = image;
                // Sets _bitmapImage before this call so that the binding created inside picks up
                // the loaded image.
                SetDefaultAttribuates(m_image, width, height);
            }
        }

        /// <summary>
        /// 通过字节数组生成图片
        /// </summary>
        public ImageNode(byte[] bytes)
        {
            // Builds a ShotImageNode from encoded image bytes. Unlike the other ShotImageNode
            // constructors it writes nothing to the cache, so sourcePath stays null.
            IsOkCopy = false;
            ImagePath = new Dictionary<string, string>();
            m_image = null;
            m_svg = null;
            IsImageRrror = false;
            imageNodeType = EnumImageNodeType.ShotImageNode;
            BitmapImage imageSource = DrawView_CommonLib.BitmapHelp.BytesToBitmapImage(bytes);
            Image img = new Image { Source = imageSource, Width = imageSource.Width, Height = imageSource.Height };
            this.m_image = img;
            _bitmapImage = imageSource;
            SetDefaultAttribuates(m_image, imageSource.Width, imageSource.Height);
        }

        /// <summary>
        /// 镜像变化
        /// </summary>
        /// <param name="tempImageClass"></param>
        public ImageNode(ImageNode tempImageClass, EnumMirrorStyle flag)
        {
            // Mirror constructor. It copies the source's look through BorderClone and flips the
            // node with a LayoutTransform. It does not call SetDefaultAttribuates, so the
            // transforms and canvas position are not set here.
            IsOkCopy = false;
            ImagePath = new Dictionary<string, string>();
            m_image = null;
            m_svg = null;
            IsImageRrror = false;
            double borderx = tempImageClass.point.X;
            double bordery = tempImageClass.point.Y;
            this.border = new Border();
            BorderClone(tempImageClass);

            // The stored point moves one node width or height toward the mirror side. Example:
            // point (100,50) with width 80 becomes (20,50) for LeftStyle and (180,50) for
            // RightStyle. TopStyle and BottomStyle do the same with the height.
            if (flag == EnumMirrorStyle.LeftStyle)
            {
                this.LayoutTransform = new ScaleTransform(-1, 1);
                this.point = new System.Windows.Point(borderx - this.width, bordery);
            }
            else if (flag == EnumMirrorStyle.RightStyle)
            {
                this.LayoutTransform = new ScaleTransform(-1, 1);
                this.point = new System.Windows.Point(borderx + this.width, bordery);
            }
            else if (flag == EnumMirrorStyle.TopStyle)
            {
                this.LayoutTransform = new ScaleTransform(1, -1);
                this.point = new System.Windows.Point(borderx, bordery - this.height);
            }
            else if (flag == EnumMirrorStyle.BottomStyle)
            {
                this.LayoutTransform = new ScaleTransform(1, -1);
                this.point = new System.Windows.Point(borderx, bordery + this.height);
            }
            else
            {
                // Any other style gives an identity layout transform and keeps the copied point.
                this.LayoutTransform = new ScaleTransform(1, 1);
            }
        }

        /// <summary>
        /// 克隆时的绘制
        /// </summary>
        public void BorderClone(ImageNode border)
        {
            // Shares the source's BorderBrushStyle object rather than copying it, and copies the
            // Border's current values instead of binding them. A later style edit on
            // borderBrushColor therefore does not reach this border.
            this.borderBrushColor = border.borderBrushColor;
            this.borderLineStyle = border.borderLineStyle;
            this.point = border.point;
            this.sourcePath = border.sourcePath;
           
            this.border.CornerRadius = border.border.CornerRadius;
            this.border.BorderThickness = border.border.BorderThickness;
            this.border.BorderBrush = border.border.BorderBrush;

            this.width = border.width;
            this.height = border.height;

            //设置图片内容
            Image img = new Image();

            // Needs a non-null bitmapImage on the source. The Image is sized to the bitmap's own
            // dimensions rather than to the node's width/height.
            BitmapImage selectedImageSource = border.bitmapImage as BitmapImage;

            img.Width = selectedImageSource.Width;
            img.Height = selectedImageSource.Height;
            img.Source = selectedImageSource;
            this.border.Child = img;

            // Adds the border to Children, which the mirror constructor depends on because it
            // never calls SetDefaultAttribuates.
            this.Children.Add(this.border);
        }

        /// <summary>
        /// 设置阴影
        /// </summary>
        /// <param name="flag"></param>
        public void SpecialEffects(EnumSpecialEffects flag)
        {
            // One white DropShadowEffect serves both styles. ShadowStyle uses depth 5 for an
            // offset shadow, and LuminousStyle uses depth 0 so the 30-pixel blur forms a glow all
            // around.
            DropShadowEffect myDropShadowEffect = new DropShadowEffect();
            myDropShadowEffect.Color = Colors.White;
            myDropShadowEffect.Direction = 350;
            myDropShadowEffect.BlurRadius = 30;

            if (flag == EnumSpecialEffects.ShadowStyle)
            {
                myDropShadowEffect.Opacity = 1;
                myDropShadowEffect.ShadowDepth = 5;
            }
            else if (flag == EnumSpecialEffects.LuminousStyle)
            {
                myDropShadowEffect.Opacity = 1;
                myDropShadowEffect.ShadowDepth = 0;
            }
            else
            {
                // Any other flag keeps an effect on the node but makes it fully transparent.
                myDropShadowEffect.Opacity = 0;
            }
            this.Effect = myDropShadowEffect;
        }

        /// <summary>
        /// 设置线条
        /// </summary>
        /// <param name="flag"></param>
        public void SetLineStyle(EnumBorderStyle flag)
        {

        }

        /// <summary>
        /// 平移
        /// </summary>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        public void TranslateTransform(double offsetX, double offsetY)
        {

            // Adds the offset to the current attached position. When there is no parent, the
            // InkCanvas properties are used, so a node not yet inserted can be moved. A parent
            // that is neither an InkCanvas nor a Canvas leaves the position unchanged.
            double tempLeft = Canvas.GetLeft(this);
            double tempTop = Canvas.GetTop(this);

            if (this.Parent == null || this.Parent.GetType().Name == nameof(InkCanvas))
            {
                tempLeft = InkCanvas.GetLeft(this);
                tempTop = InkCanvas.GetTop(this);
                InkCanvas.SetLeft(this, tempLeft + offsetX);
                InkCanvas.SetTop(this, tempTop + offsetY);
            }
            else if (this.Parent.GetType().Name == nameof(Canvas))
            {
                Canvas.SetLeft(this, tempLeft + offsetX);
                Canvas.SetTop(this, tempTop + offsetY);
            }
        }

        /// <summary>
        /// 缩放
        /// </summary>
        /// <param name="rect"></param>
        public void ScaleTransform(Rect rect)
        {
            // Sets size and position to the given rectangle.
            border.Width = this.width = this.Width = rect.Width;
            border.Height = this.height = this.Height = rect.Height;

            // The minimum size is applied to the Border only, so the node's Width/Height and the
            // width/height fields keep the requested rect size.
            if (border.Width < CommonVariable.s_MinSize)
            {
                border.Width = CommonVariable.s_MinSize;
            }
            if (border.Height < CommonVariable.s_MinSize)
            {
                border.Height = CommonVariable.s_MinSize;
            }
            // Writes the rect's corner into whichever attached properties match the parent type.
            // Other parents get the new size but keep their old position.
            if (this.Parent.GetType().Name == nameof(InkCanvas))
            {
                InkCanvas.SetLeft(this, rect.X);
                InkCanvas.SetTop(this, rect.Y);
            }
            else if (this.Parent.GetType().Name == nameof(Canvas))
            {
                Canvas.SetLeft(this, rect.X);
                Canvas.SetTop(this, rect.Y);
            }

        }

        /// <summary>
        /// 缩放
        /// </summary>
        /// <param name="originalScale"></param>
        /// <param name="currentScale"></param>
        public void ScaleTransform(double currentScale, double originalScale)
        {
            // Scales both size and InkCanvas position by currentScale / originalScale, so the node
            // keeps its place when the page zoom changes. Example: going from 1.0 to 1.5 turns
            // width 200 into 300 and left 40 into 60.
            border.Width = this.width = (this.Width *= currentScale / originalScale);
            border.Height = this.height = (this.Height *= currentScale / originalScale);

            // The clamp raises Width/Height and the Border to the minimum, but the width/height
            // fields keep the scaled value from 1037.
            if (border.Width < CommonVariable.s_MinSize)
            {
                this.Width = CommonVariable.s_MinSize;
                border.Width = CommonVariable.s_MinSize;
            }
            if (border.Height < CommonVariable.s_MinSize)
            {
                this.Height = CommonVariable.s_MinSize;
                border.Height = CommonVariable.s_MinSize;
            }

            // Only the InkCanvas attached properties are scaled here, whatever the parent type.
            double top = InkCanvas.GetTop(this) * currentScale / originalScale;
            double left = InkCanvas.GetLeft(this) * currentScale / originalScale;
            InkCanvas.SetTop(this, top);
            InkCanvas.SetLeft(this, left);
        }

        /// <summary>
        /// 缩放
        /// </summary>
        public void ScaleTransform(double scaleX, double scaleY, double flag)
        {
            // A node that never built a border cannot be resized, so the method returns without
            // changes.
            if (this.border == null)
            {
                return;
            }
            border.Width = this.width = (this.Width *= scaleX);
            border.Height = this.height = (this.Height *= scaleY);

            // Size is always multiplied. Position is multiplied when flag is 0 and divided
            // otherwise. Example: top 100 with scaleY 2 becomes 200 for flag 0 and 50 for any
            // other flag.
            double top = flag == 0 ? Canvas.GetTop(this) * scaleY : Canvas.GetTop(this) / scaleY;
            double left = flag == 0 ? Canvas.GetLeft(this) * scaleX : Canvas.GetLeft(this) / scaleX;
            if (this.Parent.GetType().Name == nameof(InkCanvas))
            {
                top = flag == 0 ? InkCanvas.GetTop(this) * scaleY : InkCanvas.GetTop(this) / scaleY;
                left = flag == 0 ? InkCanvas.GetLeft(this) * scaleX : InkCanvas.GetLeft(this) / scaleX;
                _bound = new Rect { X = left, Y = top, Width = _bound.Width * scaleX, Height = _bound.Height * scaleY };
                InkCanvas.SetTop(this, top);
                InkCanvas.SetLeft(this, left);
            }
            else if (this.Parent.GetType().Name == nameof(Canvas))
            {
                _bound = new Rect { X = left, Y = top, Width = _bound.Width * scaleX, Height = _bound.Height * scaleY };
                Canvas.SetTop(this, top);
                Canvas.SetLeft(this, left);
            }
        }

        /// <summary>
        /// 缩放
        /// </summary>
        public void GestureTransform(double scaleX, double scaleY, Point center, bool IsUndo = false)
        {
            // Scales about a fixed point. Example: left 100, width 50, center.X 200 and scaleX 2
            // give an offset of (200 - 100) * (1 - 2) = -100, so left becomes 0 and the width 100.
            // The point at 200 stays put. Passing IsUndo true reverses an earlier call with the
            // same arguments.
            if (IsUndo == false)
            {
                double offsetX = (center.X - InkCanvas.GetLeft(this)) * (1 - scaleX);
                double offsetY = (center.Y - InkCanvas.GetTop(this)) * (1 - scaleY);

                border.Width = this.width = (this.Width *= scaleX);
                border.Height = this.height = (this.Height *= scaleY);

                if (this.Parent.GetType().Name == nameof(InkCanvas))
                {
                    double left = InkCanvas.GetLeft(this) + offsetX;
                    double top = InkCanvas.GetTop(this) + offsetY;
                    _bound = new Rect { X = left, Y = top, Width = _bound.Width * scaleX, Height = _bound.Height * scaleY };
                    InkCanvas.SetTop(this, top);
                    InkCanvas.SetLeft(this, left);
                }
                else if (this.Parent.GetType().Name == nameof(Canvas))
                {
                    // The Canvas branch recomputes the offset from the Canvas attached properties,
                    // since the offsets at 1094 were read from the InkCanvas ones.
                    double left = Canvas.GetLeft(this) + (center.X - Canvas.GetLeft(this)) * (1 - scaleX);
                    double top = Canvas.GetTop(this) + (center.Y - Canvas.GetTop(this)) * (1 - scaleY);
                    _bound = new Rect { X = left, Y = top, Width = _bound.Width * scaleX, Height = _bound.Height * scaleY };
                    Canvas.SetTop(this, top);
                    Canvas.SetLeft(this, left);
                }
            }
            else
            {
                UndoTransform(scaleX, scaleY, center);
            }
        }

        /// <summary>
        /// 缩放
        /// </summary>
        public void GestureTransform(double scaleX, double scaleY, bool IsUndo = false)
        {
            if (IsUndo == false)
            {
                // This keeps the element's own middle fixed, as UndoTransform expects. Half of the
                // size change is shifted onto the left/top edge.
                double offsetX = this.Width * (1 - scaleX) / 2;
                double offsetY = this.Height * (1 - scaleY) / 2;

                border.Width = this.width = (this.Width *= scaleX);
                border.Height = this.height = (this.Height *= scaleY);

                if (this.Parent.GetType().Name == nameof(InkCanvas))
                {
                    double left = InkCanvas.GetLeft(this);
                    double top = InkCanvas.GetTop(this);

                    // Width/scaleX recovers the width before this call, so this is the old center.
                    // offsetXX therefore equals offsetX from 1132. Example: left 100, width 200,
                    // scaleX 1.5 gives center 200, offset -50, new left 50 and width 300.
                    var VisualCenter = new Point(left + this.Width / scaleX / 2, top + this.Height / scaleY / 2);
                    double offsetXX = (VisualCenter.X - InkCanvas.GetLeft(this)) * (1 - scaleX);
                    double offsetYY = (VisualCenter.Y - InkCanvas.GetTop(this)) * (1 - scaleY);
                    left += offsetXX;
                    top += offsetYY;


                    _bound = new Rect { X = left, Y = top, Width = _bound.Width * scaleX, Height = _bound.Height * scaleY };
                    InkCanvas.SetTop(this, top);
                    InkCanvas.SetLeft(this, left);
                }
                else if (this.Parent.GetType().Name == nameof(Canvas))
                {
                    // Uses the half-size offset directly, which gives the same result as the
                    // center-based steps in the InkCanvas branch.
                    double left = Canvas.GetLeft(this) + offsetX;
                    double top = Canvas.GetTop(this) + offsetY;
                    _bound = new Rect { X = left, Y = top, Width = _bound.Width * scaleX, Height = _bound.Height * scaleY };
                    Canvas.SetTop(this, top);
                    Canvas.SetLeft(this, left);
                }
            }
            else
            {
                UndoTransform(scaleX, scaleY);
            }
        }

        /// <summary>
        /// Reverses GestureTransform(scaleX, scaleY) by dividing the size and moving the corner
        /// back by the same half-size offset. It must get the same factors as the forward call.
        /// </summary>
        public void UndoTransform(double scaleX, double scaleY)
        {
            // The offset is computed from the pre-scale size, Width / scaleX. Example: after the
            // forward example, 300 / 1.5 * (1 - 1.5) / 2 = -50, so left goes from 50 back to 100
            // and the width from 300 back to 200.
            double offsetX = this.Width / scaleX * (1 - scaleX) / 2;
            double offsetY = this.Height / scaleY * (1 - scaleY) / 2;

            border.Width = this.width = (this.Width /= scaleX);
            border.Height = this.height = (this.Height /= scaleY);

            if (this.Parent.GetType().Name == nameof(InkCanvas))
            {
                double left = InkCanvas.GetLeft(this) - offsetX;
                double top = InkCanvas.GetTop(this) - offsetY;
                _bound = new Rect { X = left, Y = top, Width = _bound.Width / scaleX, Height = _bound.Height / scaleY };
                InkCanvas.SetTop(this, top);
                InkCanvas.SetLeft(this, left);
            }
            else if (this.Parent.GetType().Name == nameof(Canvas))
            {
                double left = Canvas.GetLeft(this) - offsetX;
                double top = Canvas.GetTop(this) - offsetY;
                _bound = new Rect { X = left, Y = top, Width = _bound.Width / scaleX, Height = _bound.Height / scaleY };
                Canvas.SetTop(this, top);
                Canvas.SetLeft(this, left);
            }
        }

        /// <summary>
        /// Reverses GestureTransform with a center. It needs the same center and factors as the
        /// forward call.
        /// </summary>
        public void UndoTransform(double scaleX, double scaleY, Point center)
        {
            // Dividing by scaleX gives the distance from the center before the scale. Example:
            // after the forward example, left 0 and center.X 200 give (200 - 0) / 2 * (1 - 2) =
            // -100, so left returns to 100 and the width to 50.
            double offsetX = (center.X - InkCanvas.GetLeft(this)) / scaleX * (1 - scaleX);
            double offsetY = (center.Y - InkCanvas.GetTop(this)) / scaleY * (1 - scaleY);

            border.Width = this.width = (this.Width /= scaleX);
            border.Height = this.height = (this.Height /= scaleY);

            if (this.Parent.GetType().Name == nameof(InkCanvas))
            {
                double left = InkCanvas.GetLeft(this) - offsetX;
                double top = InkCanvas.GetTop(this) - offsetY;
                _bound = new Rect { X = left, Y = top, Width = _bound.Width / scaleX, Height = _bound.Height / scaleY };
                InkCanvas.SetTop(this, top);
                InkCanvas.SetLeft(this, left);
            }
            else if (this.Parent.GetType().Name == nameof(Canvas))
            {
                double left = Canvas.GetLeft(this) - (center.X - Canvas.GetLeft(this)) / scaleX * (1 - scaleX);
                double top = Canvas.GetTop(this) - (center.Y - Canvas.GetTop(this)) / scaleY * (1 - scaleY);
                _bound = new Rect { X = left, Y = top, Width = _bound.Width / scaleX, Height = _bound.Height / scaleY };
                Canvas.SetTop(this, top);
                Canvas.SetLeft(this, left);
            }
        }

        /// <summary>
        /// 深克隆对象
        /// </summary>
        /// <returns></returns>
        public ImageNode Clone()
        {
            // Goes through the copy constructor, so the clone gets the source's InkCanvas position
            // and separate transforms.
            return new ImageNode(this);
        }

        /// <summary>
        /// 深克隆对象
        /// </summary>
        /// <returns></returns>
        public ImageNode ImageClone(ImageNode Image)
        {
            // Copies the argument, not this node. The instance it is called on is not used.
            ImageNode temp = new ImageNode(Image);

            return temp;
        }
    }
}
