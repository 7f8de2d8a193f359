/*
 * Shows a document file as a node on the drawing page: an icon picked by the file's extension, the
 * trimmed file name below it and a centred play icon that opens the file. The path constructor and
 * ChangeSource pass the path to SavaLocal, which copies the file on a worker thread into a temp
 * Resources\officeFile folder and then points sourcePath at the copy, so sourcePath can change
 * after the constructor returns. Position lives in the InkCanvas or Canvas attached Left/Top,
 * chosen by the parent's type name in bound, TranslateTransform and Clone. In edit mode a press on
 * the node selects it through ExcuteAttribuateCommand.
 */
using SymeRo.DrawViewPage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeRo.DrawViewMedia
{
    public class OfficefileNode : AnimationBase, INotifyPropertyChanged
    {
        private Dictionary<string, string> ImagePath;

        private Image m_image;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ScaleTransform m_scaleTransform;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RotateTransform m_rotateTransform;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TranslateTransform m_translateTransform;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Point m_point;
        private bool IsOkCopy;
        private TextBlock block;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_sourcePath;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_filename;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double m_width;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double m_height;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Border m_border;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Drawing.Bitmap m_bitmap;
        /// <summary>
        /// Backing field for bitmapImage; its setter raises PropertyChanged with the name
        /// "bitmapImage" on every set, including the null set done by Clear.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage _bitmapImage;

        private Rect _bound;
        public ScaleTransform scaleTransform
        {
            get
            {
                return m_scaleTransform;
            }
            set
            {
                m_scaleTransform = value;
            }
        }
        public RotateTransform rotateTransform
        {
            get
            {
                return m_rotateTransform;
            }
            set
            {
                m_rotateTransform = value;
            }
        }
        public TranslateTransform translateTransform
        {
            get
            {
                return m_translateTransform;
            }
            set
            {
                m_translateTransform = value;
            }
        }
        public Point point
        {
            get
            {
                return m_point;
            }
            set
            {
                m_point = value;
            }
        }
        public string sourcePath
        {
            get
            {
                return m_sourcePath;
            }
            set
            {
                m_sourcePath = value;
            }
        }
        public string filename
        {
            get
            {
                return m_filename;
            }
            set
            {
                m_filename = value;
            }
        }
        public double width
        {
            get
            {
                return m_width;
            }
            set
            {
                m_width = value;
            }
        }
        public double height
        {
            get
            {
                return m_height;
            }
            set
            {
                m_height = value;
            }
        }
        public Border border
        {
            get
            {
                return m_border;
            }
            set
            {
                m_border = value;
            }
        }
        public System.Drawing.Bitmap bitmap
        {
            get
            {
                return m_bitmap;
            }
            set
            {
                m_bitmap = value;
            }
        }
        public System.Windows.Media.Imaging.BitmapImage bitmapImage
        {
            get
            {
                return this._bitmapImage;
            }
            set
            {
                this._bitmapImage = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("bitmapImage"));
                }
            }
        }
        /// <summary>
        /// Position comes from the InkCanvas attached Left/Top when the parent's type name is
        /// exactly "InkCanvas", otherwise from the Canvas ones. Size comes from the element's Width
        /// and Height, not from the width/height fields or _bound.
        /// </summary>
        public Rect bound
        {
            get
            {
                if (Parent.GetType().Name == "InkCanvas")
                    return new Rect()
                    {
                        X = InkCanvas.GetLeft(this),
                        Y = InkCanvas.GetTop(this),
                        Width = Width,
                        Height = Height
                    };
                else
                    return new Rect()
                    {
                        X = Canvas.GetLeft(this),
                        Y = Canvas.GetTop(this),
                        Width = Width,
                        Height = Height
                    };
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Selection happens only in Edit mode, and only then is the press marked handled; in other
        /// modes it keeps bubbling to the parent.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            if (PageManager.GetInstance().curPageNode.curPageMode == CustomCommand.EnumPageMode.Edit)
            {
                ExcuteAttribuateCommand.GetInstance(null).SelectedElement(this);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Children of a TransformGroup apply in order, so translation comes first and is then
        /// scaled about (0,0) and rotated. For example, X = 10 with ScaleX = 2 moves the node 20
        /// units. The copy constructor builds the same order.
        /// </summary>
        private void ImageRenderTransform()
        {
            TransformGroup transformGroup = new TransformGroup();
            this.translateTransform = new TranslateTransform
            {

                X = 0.0,
                Y = 0.0
            };
            this.scaleTransform = new ScaleTransform
            {
                CenterX = 0.0,
                CenterY = 0.0,
                ScaleX = 1.0,
                ScaleY = 1.0
            };
            this.rotateTransform = new RotateTransform();
            transformGroup.Children.Add(this.translateTransform);
            transformGroup.Children.Add(this.scaleTransform);
            transformGroup.Children.Add(this.rotateTransform);
            this.RenderTransform = transformGroup;
        }
        /// <summary>
        /// Moves the node to the InkCanvas origin; the Canvas attached position is not touched.
        /// </summary>
        private void SetDefaultLocation()
        {
            InkCanvas.SetLeft(this, 0);
            InkCanvas.SetTop(this, 0);
        }

        /// <summary>
        /// Fixes the size at 72 by 72 and copies it into the element, the width/height fields and
        /// the border through chained assignment. border must already be set because it is
        /// dereferenced. After the border is added, fresh transforms are installed and the node is
        /// moved to (0,0).
        /// </summary>
        private void SetDefaultAttribuates(Image image, double imgwidth, double imgheight)
        {
            this.Width = 72.0;
            this.Height = 72.0;
            if (image != null)
                image.Stretch = Stretch.Fill;
            border.Height = height = Height;
            border.Width = width = Width;
            if (image != null)
            {
                border.Child = image;
            }
            this.Children.Add(border);
            this.ImageRenderTransform();
            this.SetDefaultLocation();
        }
        public void Clear()
        {
            bitmapImage = null;
        }

        /// <summary>
        /// Copies only the transforms, render origin, source path and InkCanvas position. Clone
        /// gives independent transform objects, so changing the copy does not move the original. No
        /// children, size or m_image are set, and an unset InkCanvas Left/Top comes through as NaN.
        /// </summary>
        public OfficefileNode(OfficefileNode Image)
        {
            this.ImagePath = new Dictionary<string, string>();
            this.m_image = null;
            this.translateTransform = Image.translateTransform.Clone();
            this.scaleTransform = Image.scaleTransform.Clone();
            this.rotateTransform = Image.rotateTransform.Clone();
            TransformGroup transformGroup = new TransformGroup();
            transformGroup.Children.Add(this.translateTransform);
            transformGroup.Children.Add(this.scaleTransform);
            transformGroup.Children.Add(this.rotateTransform);
            this.RenderTransform = transformGroup;
            this.RenderTransformOrigin = Image.RenderTransformOrigin;
            this.sourcePath = Image.sourcePath;
            double left = 0;
            double top = 0;
            left = InkCanvas.GetLeft(Image);
            top = InkCanvas.GetTop(Image);
            InkCanvas.SetLeft(this, left);
            InkCanvas.SetTop(this, top);
        }

        /// <summary>
        /// The node is 110 by 154 with a 124-high icon. With an empty source it returns after
        /// creating m_image, so no children are added and filename stays null. With IsCopyFile
        /// false, sourcePath stays on the user's file.
        /// </summary>
        public OfficefileNode(string source,bool IsCopyFile=true)
        {
            this.ImagePath = new Dictionary<string, string>();
            this.m_image = null;
            this.Width = 110.0;
            this.Height = 154.0;
            this.sourcePath = source;
            this.m_image = new Image
            {
                Source = (System.Windows.Media.Imaging.BitmapImage)base.FindResource("FileLogo"),
                Width = this.Width,
                Height = 124.0
            };
            string text = string.Empty;
            if (source.Length == 0)
                return;
            // With no '.' in the source, LastIndexOf returns -1 and the whole string is used as
            // the extension. For "C:\\docs\\plan.xlsx" this gives "xlsx", and the next line gives
            // "plan.xlsx".
            text = source.Substring(source.LastIndexOf('.') + 1, source.Length - source.LastIndexOf('.') - 1);
            this.filename = source.Substring(source.LastIndexOf('\\') + 1, source.Length - source.LastIndexOf('\\') - 1);
            if (IsCopyFile)
                SavaLocal(source);
            // An extension not listed in GetNormal keeps the "FileLogo" image set above.
            GetNormal(text);
            Grid grid = new Grid();
            RowDefinition item = new RowDefinition();
            RowDefinition item2 = new RowDefinition();
            // item2 is added first, so it is row 0 (icon) and item is row 1 (name); both rows are
            // star-sized by default.
            grid.RowDefinitions.Add(item2);
            grid.RowDefinitions.Add(item);
            this.block = new TextBlock();
            this.block.Text = this.filename;
            this.block.SetValue(Grid.RowProperty, 1);
            block.TextTrimming = TextTrimming.CharacterEllipsis;
            block.Width = 110;
            this.m_image.SetValue(Grid.RowProperty, 0);
            grid.Children.Add(this.block);
            grid.Children.Add(this.m_image);
            this.Children.Add(grid);
            // The play icon goes into row 0 after m_image, so it is drawn centred on top of the
            // file icon and takes both mouse and touch presses.
            Image image = new Image
            {
                Source = (System.Windows.Media.Imaging.BitmapImage)base.FindResource("PlayLogo"),
                Width = 50.0,
                Height = 50.0
            };
            image.SetValue(Grid.RowProperty, 0);
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.VerticalAlignment = VerticalAlignment.Center;
            image.MouseDown += M_play_MouseDown;
            grid.Children.Add(image);
            image.TouchDown += M_play_TouchDown;
        }

        /// <summary>
        /// 触碰事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_play_TouchDown(object sender, TouchEventArgs e)
        {
            // The extension is the text after the last '.', so "a.b.PDF" gives "pdf". A PDF opens
            // in the in-app viewer only in FullScreen mode; every other case, including a PDF in
            // edit mode, goes to Process.Start. sourcePath is the temp copy once the copy has
            // finished, and the picked file before that.
            string[] sourcepath = this.sourcePath.Split('.');
            if (sourcepath[sourcepath.Length - 1].ToLower() == "pdf"&&PageManager.GetInstance().curPageNode.curPageMode == CustomCommand.EnumPageMode.FullScreen)
            {
                TeachingModel.OpenPdfFile.GetInstance().OpenFile(this.sourcePath);
            }
            else
                System.Diagnostics.Process.Start(this.sourcePath);
            // Handling the touch keeps it from bubbling on as unhandled to the node.
            e.Handled = true;
        }
        /// <summary>
        /// 鼠标点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_play_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same choice as the touch handler. Marking the press handled keeps OnMouseDown from
            // running for it, so clicking the play icon opens the file without selecting the node.
            string[] sourcepath = this.sourcePath.Split('.');
            if (sourcepath[sourcepath.Length - 1].ToLower() == "pdf"&&PageManager.GetInstance().curPageNode.curPageMode == CustomCommand.EnumPageMode.FullScreen)
            {
                TeachingModel.OpenPdfFile.GetInstance().OpenFile(this.sourcePath);
            }
            else
                System.Diagnostics.Process.Start(this.sourcePath);
            e.Handled = true;
        }

        /// <summary>
        /// 文件存储到本地
        /// </summary>
        /// <returns></returns>
        private string SavaLocal(string path)
        {
            string m_path = string.Empty;
            string m_tempFiles = string.Empty;
            if (string.IsNullOrEmpty(DrawView.GetInstance().OpenTime))
            {
                m_tempFiles = DrawView_CommonLib.CommonVariable.s_TempFilePath + "\\" + "Resources";
            }
            else
            {
                m_tempFiles = DrawView_CommonLib.CommonVariable.s_TempFilePath + "\\" + DrawView.GetInstance().OpenTime + "\\" + "Resources";
            }
            string ImageName = System.IO.Path.GetFileName(path);
            // The folder is created on the calling thread, before the worker starts.
            if (!Directory.Exists(m_tempFiles + "\\" + "officeFile"))
            {
                Directory.CreateDirectory(m_tempFiles + "\\" + "officeFile");
            }
            try
            {
                Thread thread = new Thread(() =>
                {
                    try
                    {
                    m_path = m_tempFiles + "\\" + "officeFile" + "\\" + ImageName;
                    // If a file with that name is already there, nothing is copied and sourcePath
                    // is left unchanged. Two files with the same name from different folders
                    // therefore share one slot, and only the first is copied.
                    if (File.Exists(m_path))
                    {
                        return;
                    }
                    // IsOkCopy is true only while File.Copy runs. If the copy throws, the
                    // error is logged and the flag is cleared.
                    IsOkCopy = true;
                    // The copy reads this.sourcePath, not the path argument; both shown callers
                    // make them equal. sourcePath is reassigned here on the worker thread.
                    File.Copy(this.sourcePath, m_path, true);
                    IsOkCopy = false;
                    this.sourcePath = m_path;
                    GC.Collect();
                    }
                    catch (Exception ex)
                    {
                        IsOkCopy = false;
                        DrawView_CommonLib.DrawViewLog.WriteLog(DrawView_CommonLib.EnumlogType.Error, ex.Message);
                    }

                });
                thread.Start();

            }
            catch (Exception ee)
            {
                // Only errors from creating or starting the thread reach this catch; errors inside
                // the worker are caught by the inner handler.
                DrawView_CommonLib.DrawViewLog.WriteLog(DrawView_CommonLib.EnumlogType.Error, ee.Message);
                return m_path;
            }

            return m_path;
        }
        /// <summary>
        /// Order matters: the old temp copy is removed, then the new path, name and icon are set,
        /// then a new copy starts, and the default attributes are reapplied. File.Delete does not
        /// throw when the file is already gone.
        /// </summary>
        public void ChangeSource(string filePath)
        {
            // The file at the current sourcePath is deleted before switching only when it lies in
            // the temporary folder. Before the copy ends it is still the file the user picked,
            // which is kept.
            if (this.sourcePath.Length > 0 && this.sourcePath.StartsWith(DrawView_CommonLib.CommonVariable.s_TempFilePath, StringComparison.OrdinalIgnoreCase))
                File.Delete(this.sourcePath);
            this.sourcePath = filePath;
            string suffix = string.Empty;
            // With an empty path the suffix stays empty, so GetNormal keeps the current icon and
            // the name text is not changed.
            if (filePath.Length > 0)
            {
                suffix = filePath.Substring(filePath.LastIndexOf('.') + 1, filePath.Length - filePath.LastIndexOf('.') - 1);
                this.filename = filePath.Substring(filePath.LastIndexOf('\\') + 1, filePath.Length - filePath.LastIndexOf('\\') - 1);
                if (this.block != null)
                    this.block.Text = this.filename;
            }

            GetNormal(suffix);

            SavaLocal(this.sourcePath);
            ExcuteAttribuateCommand.GetInstance(null).SetElementDefaultAttri(this);
        }

        /// <summary>
        /// Matching is case-insensitive, so "DOCX" gets "FileLogo". Unlisted suffixes leave the
        /// current image. m_image must be non-null, and only the path constructor sets it.
        /// </summary>
        public void GetNormal(string suffix)
        {
            string su = suffix.ToLower();
            switch (su)
            {
                case "doc":
                case "docx":
                    this.m_image.Source = (System.Windows.Media.Imaging.BitmapImage)base.FindResource("FileLogo");
                    break;
                case "xls":
                case "xlsx":
                    this.m_image.Source = (System.Windows.Media.Imaging.BitmapImage)base.FindResource("ExcelLogo");
                    break;
                case "ppt":
                case "pptx":
                    this.m_image.Source = (System.Windows.Media.Imaging.BitmapImage)base.FindResource("PPTLogo");
                    break;
                case "pdf":
                    this.m_image.Source = (System.Windows.Media.Imaging.BitmapImage)base.FindResource("PDFLogo");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 平移变换
        /// </summary>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        public void TranslateTransform(double offsetX, double offsetY)
        {
            // These Canvas values are overwritten in the InkCanvas branch, because InkCanvas keeps
            // its own attached Left/Top. A node with no parent is moved as if it were on an
            // InkCanvas, and a parent of another type leaves it where it is.
            double left = Canvas.GetLeft(this);
            double top = Canvas.GetTop(this);
            if (this.Parent == null || this.Parent.GetType().Name == "InkCanvas")
            {
                left = InkCanvas.GetLeft(this);
                top = InkCanvas.GetTop(this);
                // For example, Left 100 with offsetX 20 becomes 120; an unset Left is NaN and
                // stays NaN.
                InkCanvas.SetLeft(this, left + offsetX);
                InkCanvas.SetTop(this, top + offsetY);
            }
            else if (this.Parent.GetType().Name == "Canvas")
            {
                Canvas.SetLeft(this, left + offsetX);
                Canvas.SetTop(this, top + offsetY);
            }
        }

        /// <summary>
        /// Works only from the argument, not from this. It builds a new node through the path
        /// constructor, which starts another SavaLocal copy; if office.sourcePath already points at
        /// the temp copy, that file exists and no copy is made. Unlike the copy constructor,
        /// transforms and render origin are not carried over.
        /// </summary>
        public OfficefileNode Clone(OfficefileNode office)
        {
            OfficefileNode officefileNode = new OfficefileNode(office.sourcePath,true);
            officefileNode._bound = office._bound;
            officefileNode.Height = office.Height;
            officefileNode.Width = office.Width;
            double left = 0;
            double top = 0;
            // Uses the same parent test as TranslateTransform, but any parent that is not an
            // InkCanvas takes the Canvas branch here.
            if (office.Parent == null|| office.Parent.GetType().Name == "InkCanvas")
            {
                left = InkCanvas.GetLeft(office);
                top = InkCanvas.GetTop(office);
                InkCanvas.SetLeft(officefileNode, left);
                InkCanvas.SetTop(officefileNode, top);
            }
            else
            {
                left = Canvas.GetLeft(office);
                top = Canvas.GetTop(office);
                Canvas.SetLeft(officefileNode, left);
                Canvas.SetTop(officefileNode, top);
            }           
            return officefileNode;
        }
    }
}
