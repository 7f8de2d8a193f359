/*
 * Adds a string attached property to WPF Image controls that loads a remote picture at a fixed 200
 * by 150 size. Setting the property runs the coerce callback, which builds an
 * ImageDownloaderObject and enqueues it on the shared WPFImageDownloader instance. When the
 * downloader reports completion, the static handler hides any UcWaitingProgress kept in the
 * Image's Tag and assigns the bitmap. An empty value clears the image without queuing anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace SymeRo.LoginWin
{
    public static class ImageDistinctDecoder
    {
        /// <summary>
        /// The download is started from the coerce callback rather than a property-changed
        /// callback; the stored string is never altered, so the side effect is the only purpose of
        /// the coercion.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.RegisterAttached(
            "Source", typeof(string), typeof(ImageDistinctDecoder), new FrameworkPropertyMetadata(string.Empty, null, CoerceSource)
            );  

       public static object CoerceSource(DependencyObject sender, object baseValue)
        {
            // Runs before the value is stored; the string is returned unchanged so the property
            // still holds exactly what was set.
            AppendDownloader(sender, (string)baseValue);
            return baseValue;
        }


       public static string GetSource(Image image)
        {
            if (image == null)
                throw new ArgumentNullException("image");

            return (string)image.GetValue(SourceProperty);
        }

       public static void SetSource(Image image, string value)
        {
            if (image == null)
                throw new ArgumentNullException("image");

            image.SetValue(SourceProperty, value);
        }

       private static void AppendDownloader(DependencyObject sender, string imageUriPath)
        {
            Image image = sender as Image;
            // Only Image targets are handled; on any other element the value is stored but nothing
            // is downloaded.
            if (image == null)
                return;

            if (string.IsNullOrEmpty(imageUriPath))
            {
                // A null or empty path clears the picture at once and queues no download.
                image.Source = null;
                return;
            }
            ImageDownloaderObject imageDownloaderObject = new ImageDownloaderObject();
            // The requested size is fixed at 200 by 150 regardless of the control's own Width and
            // Height.
            imageDownloaderObject.width = 200;
            imageDownloaderObject.height = 150;
            imageDownloaderObject.DownloaderId = Guid.NewGuid().ToString();
            imageDownloaderObject.ImageControl = image;
            imageDownloaderObject.ImageUriPath = imageUriPath;
            // The handler is static, so it finds its target through the ImageControl carried by
            // the completed request rather than through captured state.
            imageDownloaderObject.OnComplated += new ImageDownloaderObject.ComplateDelegate(imageDownloaderObject_OnComplated);
            WPFImageDownloader.Instance.Enqueue(imageDownloaderObject);
        }

        private static void imageDownloaderObject_OnComplated(ImageDownloaderObject imageDownloaderObject, BitmapImage bitmap)
        {
            Image image = imageDownloaderObject.ImageControl as Image;
            if (image == null)
                return;

            // By convention the Image's Tag may hold its waiting indicator; it is hidden even when
            // the bitmap is null.
            UcWaitingProgress waitProgress = image.Tag as UcWaitingProgress;
            if (waitProgress != null)
                waitProgress.Visibility = System.Windows.Visibility.Hidden;
            image.Source = bitmap;
        }
    }


}
