/*
 * Adds a string attached property to WPF Image controls that downloads a picture at the control's
 * own size and reports progress through a UcWaitingProgress. The Image must carry that indicator
 * in its Tag, or setting the property does nothing. The coerce callback enqueues a request on the
 * shared WPFImageDownloader, passing the indicator along. On completion an error message is shown
 * first and cleared only when a bitmap arrived, so a null result leaves the error visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace SymeRo.LoginWin
{
    public static class ImageLoaderDecoder
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.RegisterAttached(
            "Source", typeof(string), typeof(ImageLoaderDecoder), new FrameworkPropertyMetadata(string.Empty, null, CoerceSource)
            );

        public static object CoerceSource(DependencyObject sender, object baseValue)
        {
            // Coercion is used only to start the download; the value is returned unchanged.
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
            // Without a UcWaitingProgress in Tag there is nowhere to report state, so the request
            // is dropped entirely, not loaded silently.
            if (waitProgress == null)
                return;

            if (string.IsNullOrEmpty(imageUriPath))
            {
                // An empty path produces no request; the indicator shows the invalid-resource
                // message instead.
                waitProgress.ShowErrorMessage("资源无效");
                return;
            }
            ImageDownloaderObject imageDownloaderObject = new ImageDownloaderObject();
            // Width and Height come from the control; if they were never set explicitly, WPF
            // reports them as NaN and that is what the downloader receives.
            imageDownloaderObject.width = image.Width;
            imageDownloaderObject.height = image.Height;
            imageDownloaderObject.DownloaderId = Guid.NewGuid().ToString();
            imageDownloaderObject.ImageControl = image;
            imageDownloaderObject.ImageUriPath = imageUriPath;
            // The indicator travels with the request, so the downloader can update it while the
            // load is in progress.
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
            // The error text is set before the outcome is checked; a successful load overwrites it
            // with an empty message just below.
            if (waitProgress != null)
                waitProgress.ShowErrorMessage("资源错误");
            image.Source = bitmap;
            // Example: a null bitmap clears the Image and leaves the resource-error text; a real
            // bitmap is shown and the message reset to empty.
            if (bitmap != null)
                if (waitProgress != null)
                    waitProgress.ShowErrorMessage("");
        }
    }


}
