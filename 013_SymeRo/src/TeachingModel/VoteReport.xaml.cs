/*
 * Shows a vote report window whose main image is a snapshot of the current teaching page, and lets
 * the user save the whole window as a PNG. The save handler paints a white 688 by 892 base and
 * paints the window over it through a VisualBrush. It then asks for a file name and hands the
 * bitmap to SaveBitmapImageIntoFile. Closing clears slot 3 of QuickVoteHelper, which VoteResult
 * checks before it creates a new report.
 */
using DrawView_CommonLib;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// VoteReport.xaml 的交互逻辑
    /// </summary>
    public partial class VoteReport : Window
    {
        public VoteReport()
        {
            InitializeComponent();
            // Renders the teaching tool's current page node into the report's content image.
            imgcontent.Source = CommonMethod.CanvasToImageSource2(TeachingToolCommand.GetInstance().curPageNode, null);
        }

        private void windowVoteReport_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        public void SaveBitmapImageIntoFile(RenderTargetBitmap bitmap, string filePath)
        {

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));

            // FileMode.Create overwrites any file that already exists at the chosen path.
            using (FileStream file = new FileStream(filePath, FileMode.Create))
            {
                encoder.Save(file);
                file.Dispose();
            }
            GC.Collect();

        }
        private void imageSave_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                //创建一个用来保存截图的位图对象  
                RenderTargetBitmap bmp = new RenderTargetBitmap(688, 892, 96, 96, PixelFormats.Default);
                //1、先拿到页面位图  
                //2、用唤醒截图  
                VisualBrush myVisualBrush = new VisualBrush(this);
                // The brush stretches the window to fill a fixed 688 by 892 rectangle, so a window
                // of another size is scaled to fit.
                DrawingVisual dv1 = new DrawingVisual();
                using (DrawingContext dc = dv1.RenderOpen())
                {
                    //3、用矩形填充页面位图  
                    dc.DrawRectangle(myVisualBrush, null, new Rect(new System.Windows.Point(), new System.Windows.Size(688, 892)));
                }
                //【注】如果不设置下面的矩形，则保存的是背景透明的图片，将其导入word中背景会显示灰色  
                DrawingVisual dv = new DrawingVisual();
                using (DrawingContext dc = dv.RenderOpen())
                {
                    //4、用白色背景来填充上面填充图上的区域  
                    dc.DrawRectangle(new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255)), null, new Rect(new System.Windows.Point(), new System.Windows.Size(688, 892)));

                }

                bmp.Render(dv);//先铺上白底  
                bmp.Render(dv1);//再铺上你要存储的控件，注意两者一定要底图在下，前景图在上的顺序  
                                //弹出一个窗体，询问用户是否要保存文件  
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                // Hyphens stand in for colons because colons are not allowed in Windows file
                // names; the hour uses the 12-hour hh field.
                string str = DateTime.Now.ToString("yyyy-MM-dd hh-mm-ss");
                dlg.FileName = str + ".png";
                dlg.Filter = "PNG|*.png"; //文件扩展名
                // Returning here on a cancelled dialog means no file is written.
                if (dlg.ShowDialog(this) == false)
                {
                    return;
                }
                dlg.DefaultExt = ".png";
                //存储文件到路径  
                String fileName = dlg.FileName;
                this.SaveBitmapImageIntoFile(bmp, fileName);
            }
            catch (Exception exception)
            {
                // Only the Source of the inner exception is logged, or the Source of the exception
                // itself when it has no inner exception.
                DrawViewLog.WriteLog((exception.InnerException ?? exception).Source);
            }
        }

        private void imgQRCodeShare_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void imageClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
            // Clearing slot 3 lets VoteResult build a fresh report on its next click instead of
            // activating this closed one.
            QuickVoteHelper.quickVoteWindows[3] = null;
        }

    }
}
