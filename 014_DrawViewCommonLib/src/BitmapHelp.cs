using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DrawView_CommonLib
{
    /// <summary>
    /// Conversions between GDI+ bitmaps, WPF images and PNG bytes.
    /// </summary>
    public class BitmapHelp
    {
        /// <summary>
        /// Bitmap 转 ImageBrush
        /// </summary>
        public static ImageBrush BitmapToImageBrush(Bitmap bitmap)
        {
            return new ImageBrush(BitmapToBitmapImage(bitmap));
        }

        /// <summary>
        /// Bitmap 转 ImageSource
        /// </summary>
        public static ImageSource BitmapToImagesource(Bitmap bitmap)
        {
            return BitmapToBitmapImage(bitmap);
        }

        /// <summary>
        /// Bitmap 转 BitmapImage (PNG in memory, loaded at once so the bitmap can be disposed)
        /// </summary>
        public static BitmapImage BitmapToBitmapImage(Bitmap bitmap)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // PNG keeps the alpha channel, so transparent areas of a cut survive the
                // conversion.
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return BytesToBitmapImage(ms.ToArray());
            }
        }

        /// <summary>
        /// byte[] 转 BitmapImage
        /// </summary>
        public static BitmapImage BytesToBitmapImage(byte[] bytes)
        {
            BitmapImage image = new BitmapImage();
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                image.BeginInit();
                // OnLoad decodes during EndInit, so the stream can be disposed right after;
                // without it the image would later read a closed stream.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = ms;
                image.EndInit();
            }
            // Frozen, the image can be used from any thread but can no longer be changed.
            image.Freeze();
            return image;
        }

        /// <summary>
        /// ImageSource 转 Bitmap
        /// </summary>
        public static Bitmap ImageSourceToBitmap(ImageSource imageSource)
        {
            using (MemoryStream ms = new MemoryStream(ToPngBytes(imageSource)))
            using (Bitmap bitmap = new Bitmap(ms))
            {
                // A Bitmap built on a stream needs that stream for its whole life; the copy frees
                // it from the stream being disposed here.
                return new Bitmap(bitmap);
            }
        }

        /// <summary>
        /// 画布内容转 PNG 字节
        /// </summary>
        public static byte[] InkConvertToBy(Canvas canvas)
        {
            // NaN means no explicit size was set, so the laid-out size is used. Sizes are
            // truncated, e.g. 799.6 gives 799 pixels.
            double width = double.IsNaN(canvas.Width) ? canvas.ActualWidth : canvas.Width;
            double height = double.IsNaN(canvas.Height) ? canvas.ActualHeight : canvas.Height;
            // At 96 DPI one device-independent unit is one pixel.
            RenderTargetBitmap bmp = new RenderTargetBitmap((int)width, (int)height, 96, 96, PixelFormats.Pbgra32);
            bmp.Render(canvas);
            return ToPngBytes(bmp);
        }

        /// <summary>
        /// 保存字节到文件
        /// </summary>
        public static void SaveToFile(string filePath, byte[] data)
        {
            // An existing file is overwritten.
            File.WriteAllBytes(filePath, data);
        }

        /// <summary>
        /// 保存图片到文件 (PNG)
        /// </summary>
        public static void SaveToFile(string filePath, ImageSource imageSource)
        {
            File.WriteAllBytes(filePath, ToPngBytes(imageSource));
        }

        private static byte[] ToPngBytes(ImageSource imageSource)
        {
            BitmapSource source = imageSource as BitmapSource;
            if (source == null)
            {
                // A drawing image is rendered at its own size first.
                DrawingVisual visual = new DrawingVisual();
                using (DrawingContext dc = visual.RenderOpen())
                {
                    dc.DrawImage(imageSource, new Rect(0, 0, imageSource.Width, imageSource.Height));
                }
                // Rounds up so no partial pixel is lost, e.g. a width of 10.2 gives 11 pixels.
                RenderTargetBitmap rtb = new RenderTargetBitmap((int)Math.Ceiling(imageSource.Width), (int)Math.Ceiling(imageSource.Height), 96, 96, PixelFormats.Pbgra32);
                rtb.Render(visual);
                source = rtb;
            }
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(source));
            using (MemoryStream ms = new MemoryStream())
            {
                encoder.Save(ms);
                return ms.ToArray();
            }
        }
    }
}
