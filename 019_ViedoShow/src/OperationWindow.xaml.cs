/*
 * Frames one page node as a selectable cell that accepts drops. The constructor sizes the cell
 * from the bound size in CommonMethod, so GetScreenSize must run first. It then makes the page the
 * first child of its canvas, so other canvas children draw over it, and wires the input handlers.
 * A press on the border selects the cell through the page manager, and dropped or stored seal
 * images show in an overlay image.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;

namespace ViedoShow
{
    /// <summary>
    /// OperationWindow.xaml 的交互逻辑
    /// </summary>
    public partial class OperationWindow : UserControl
    {
        public PageNode m_PageNode;
        public int pageindex;

        public OperationWindow(PageNode page)
        {
            this.InitializeComponent();
            this.m_PageNode = page;
            this.SetSize(CommonMethod.s_boundWidth, CommonMethod.s_boundHeight);
            // The index is copied at construction, so pageindex does not follow later changes to
            // the node.
            pageindex = page.pageIndex;
            this.SetDefaultBorder();
            this.AllowDrop = true;
            _canvas.Children.Insert(0, page);
            this.border.PreviewMouseDown += new MouseButtonEventHandler(Border_PreviewMouseDown);
            this.border.PreviewTouchDown += Border_PreviewTouchDown;
            this.Drop += OperationWindow_Drop;
        }

        public OperationWindow()
        {
            // Only InitializeComponent runs here; no page node, size or handlers are set.
            this.InitializeComponent();
        }

        private void OperationWindow_Drop(object sender, DragEventArgs e)
        {
            IDataObject ido = e.Data;
            // 判断拖拽进行里是否有文件  
            String[] formats = ido.GetFormats(); //文件名信息可能需要带上路径；HTML文字和富文本式的文字形式不同，前者可以直接获取；  
            string[] imgType = new string[] { ".jpg", ".png" };
            // Extensions are lower-cased so that .JPG also matches; each match replaces the shown
            // image, so when several files are dropped the last one wins.
            if (formats.Contains("FileDrop"))
            {
                string[] filePath = (string[])ido.GetData("FileNameW");
                foreach (var item in filePath)
                {
                    string extension = System.IO.Path.GetExtension(item).ToLowerInvariant();//扩展名  
                    if (imgType.Contains(extension))
                    {
                        this.SetImg(new BitmapImage(new Uri(item)));
                    }
                }
            }
            else if (formats.Contains("Bitmap"))
            {
                ImageSource img = (ImageSource)ido.GetData(DataFormats.Bitmap);
                this.SetImg(img);
            }
        }

        private void Border_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            // Only an unselected cell reacts: the other cells are cleared first, then this one is
            // selected and becomes the manager's current page. The mouse handler below follows the
            // same steps.
            if (!this.IsSelect)
            {
                PageManager.GetInstance().ContrastClearSelect();
                this.IsSelect = !this.IsSelect;
                PageManager.GetInstance().curPageNode = this.m_PageNode;
            }
        }

        private void Border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.IsSelect)
            {
                PageManager.GetInstance().ContrastClearSelect();
                this.IsSelect = !this.IsSelect;
                PageManager.GetInstance().curPageNode = this.m_PageNode;
            }
        }

        private bool isSelect = false;
        public bool IsSelect
        {
            get
            {
                return this.isSelect;
            }
            set
            {
                isSelect = value;
                // The flag is stored every time, but the look changes only in contrast mode;
                // outside contrast mode the border is left as it is.
                if (!PageManager.GetInstance().IsContrast) return;
                if (this.isSelect)
                {
                    this.border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2EA4FF"));
                    this.border.BorderThickness = new Thickness(4);
                    this.OperationTool.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    this.SetContrastBorder();
                }
            }
        }

        public void SetSize(double width, double height)
        {
            this.Width = width;
            this.Height = height;
            // The page node gets the same size, so the node and the cell keep the same dimensions.
            this.m_PageNode.pageWidth = width;
            this.m_PageNode.pageHeight = height;
        }

        public void SetImg(int type)
        {
            // The number builds the resource key, so type 3 looks up btnSeal_3; FindResource
            // throws if that resource does not exist.
            this.zan_img.Source = (BitmapImage)this.FindResource("btnSeal_" + type);
            this.zan_img.Visibility = System.Windows.Visibility.Visible;
        }

        public void SetImg(ImageSource imagesource)
        {
            this.zan_img.Source = imagesource;
            this.zan_img.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Expects the ink canvas's RenderTransform to be a TransformGroup with a scale at index 0,
        /// a rotation at 2 and a translation at 3. Scale goes back to 1 and offset to 0, rotation
        /// is set to the shared s_angle rather than 0, and index 1 is left unchanged.
        /// </summary>
        public void RestoreState()
        {
            ((m_PageNode._inkCanvas.RenderTransform as TransformGroup).Children[0] as ScaleTransform).ScaleX = 1D;
            ((m_PageNode._inkCanvas.RenderTransform as TransformGroup).Children[0] as ScaleTransform).ScaleY = 1D;
            ((m_PageNode._inkCanvas.RenderTransform as TransformGroup).Children[2] as RotateTransform).Angle = CommonMethod.s_angle;
            ((m_PageNode._inkCanvas.RenderTransform as TransformGroup).Children[3] as TranslateTransform).X = 0;
            ((m_PageNode._inkCanvas.RenderTransform as TransformGroup).Children[3] as TranslateTransform).Y = 0;
        }

        public void HiddenImg()
        {
            zan_img.Visibility = System.Windows.Visibility.Collapsed;
        }

        public void SetDefaultBorder()
        {
            this.border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#494949"));
            this.border.BorderThickness = new Thickness(1);
            this.OperationTool.Visibility = System.Windows.Visibility.Collapsed;
            // In the default state the toolbar offers maximize rather than restore, so the next
            // time it is shown it starts with the normal-size buttons.
            this.OperationTool.btnWindowMax.Visibility = System.Windows.Visibility.Visible;

            this.OperationTool.btnWindowNormal.Visibility = System.Windows.Visibility.Collapsed;
        }

        public void SetContrastBorder()
        {
            // Unlike SetDefaultBorder, this leaves the maximize and restore buttons as they were.
            this.border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D8D8D8"));
            this.border.BorderThickness = new Thickness(1);
            this.OperationTool.Visibility = System.Windows.Visibility.Collapsed;
        }

    }
}
