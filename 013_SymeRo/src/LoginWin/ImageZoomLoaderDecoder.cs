/*
 * Adds a string attached property to WPF Image controls that downloads a picture once, at the
 * control's own size, reporting through a UcWaitingProgress held in the Image's Tag. The coerce
 * callback starts the work, but returns early when the Image already has a Source, so later
 * changes to the property do not reload the picture. An empty path shows an invalid-resource
 * message. Otherwise a request goes to the shared WPFImageDownloader, and its completion handler
 * hides the indicator and assigns the bitmap.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace SymeRo.LoginWin
{
    public static class ImageZoomLoaderDecoder
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.RegisterAttached(
            "Source", typeof(string), typeof(ImageZoomLoaderDecoder), new FrameworkPropertyMetadata(string.Empty, null, CoerceSource)
            );

        /// <summary>
        /// Runs whenever the attached value is coerced; the download is a side effect and the value
        /// is stored unchanged.
        /// </summary>
        public static object CoerceSource(DependencyObject sender, object baseValue)
        {
            AppendDownloader(sender, (string)baseValue);
            return baseValue;
        }


        public static string GetSource(Image image)
        {
            return (string)image.GetValue(SourceProperty);
        }

        public static void SetSource(Image image, string value)
        {
            image.SetValue(SourceProperty, value);
        }

        private static void AppendDownloader(DependencyObject sender, string imageUriPath)
        {
            Image image = sender as Image;
            if (image == null)
                return;
            UcWaitingProgress waitProgress = image.Tag as UcWaitingProgress;
            // An Image without a UcWaitingProgress in Tag is ignored, so no download happens for
            // it at all.
            if (waitProgress == null)
                return;
            // Once any Source is present, even one assigned elsewhere, a new path is ignored: the
            // message is cleared and nothing is queued.
            if (image.Source != null)
            {
                waitProgress.ShowErrorMessage("");
                return;
            }

            if (string.IsNullOrEmpty(imageUriPath))
            {
                waitProgress.ShowErrorMessage("资源无效");
                return;
            }

            ImageDownloaderObject imageDownloaderObject = new ImageDownloaderObject();
            // Uses the control's Width and Height; unset sizes arrive as NaN, as with any WPF
            // element whose size was never assigned.
            imageDownloaderObject.width = image.Width;
            imageDownloaderObject.height = image.Height ;
            imageDownloaderObject.DownloaderId = Guid.NewGuid().ToString();
            imageDownloaderObject.ImageControl = image;
            imageDownloaderObject.ImageUriPath = imageUriPath;
            imageDownloaderObject.WaitProgress = waitProgress;
            imageDownloaderObject.OnComplated += new ImageDownloaderObject.ComplateDelegate(imageDownloaderObject_OnComplated);
            WPFImageDownloader.Instance.Enqueue(imageDownloaderObject);
        }

        private static void imageDownloaderObject_OnComplated(ImageDownloaderObject imageDownloaderObject, BitmapImage bitmap)
        {
            Image image = imageDownloaderObject.ImageControl as Image;
            if (image == null)
                return;

            UcWaitingProgress waitProgress = image.Tag as UcWaitingProgress;
            // Hides the indicator whatever the outcome; a null bitmap leaves an empty Image with
            // no error shown, unlike ImageLoaderDecoder.
            if (waitProgress != null)
                waitProgress.Visibility = System.Windows.Visibility.Hidden;
            // After this the Image has a non-null Source on success, which makes later coercions
            // take the early return above.
            image.Source = bitmap;
        }
    }


}
