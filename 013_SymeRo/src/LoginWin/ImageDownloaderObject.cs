/*
 * Holds the settings of one image download (kind, id, source path, size, target control and an
 * optional progress indicator) and passes the finished result to subscribers on that control's
 * dispatcher thread. BeginInvoke freezes a decoded bitmap and raises OnComplated with it.
 * SetCallBack raises OnDownloadComplated with any payload, such as raw bytes. Both run the
 * handlers through Dispatcher.Invoke, so the calling thread waits until they finish, and both need
 * ImageControl to be set first.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// 图片下载对象
    /// </summary>
    public class ImageDownloaderObject
    {
        /// <summary>
        /// Signature of OnComplated: the downloader that finished and the bitmap it produced, which
        /// may be null.
        /// </summary>
        public delegate void ComplateDelegate(ImageDownloaderObject i, BitmapImage b);
        public event ComplateDelegate OnComplated;
        public event Action<ImageDownloaderObject,object> OnDownloadComplated;

        public int DownTimes { get; set; }

        /// <summary>
        /// 下载类别
        /// </summary>
        public int DownloadType { get; set; }

        /// <summary>
        /// ID
        /// </summary>
        public string DownloaderId { get; set; }

        /// <summary>
        /// 路径
        /// </summary>
        public string ImageUriPath { get; set; }

        public double width { get; set; }

        public double height { get; set; }

        /// <summary>
        /// 绑定控件
        /// </summary>
        public UIElement ImageControl { get; set; }

        /// <summary>
        /// 提示进度框
        /// </summary>
        public UcWaitingProgress WaitProgress { get; set; }

        /// <summary>
        /// ImageControl starts null, so it must be assigned before BeginInvoke or SetCallBack is
        /// called, because both read its Dispatcher.
        /// </summary>
        public ImageDownloaderObject()
        {
            WaitProgress = null;
            ImageControl = null;
            ImageUriPath = string.Empty;
            DownTimes = 0;
        }

        /// <summary>
        /// 错误提示
        /// </summary>
        /// <param name="errorMessage"></param>
        public void WaitProgressShowErrorMessage(string errorMessage)
        {
            if (WaitProgress != null)
            {
                // The text shown is the LoadingError application resource; FindResource throws if
                // that key is missing.
                string sEbmCode = Application.Current.FindResource("LoadingError").ToString();
                WaitProgress.ShowErrorMessage(sEbmCode);
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void WaitProgressRefresh()
        {
            if (WaitProgress != null)
                WaitProgress.Refresh();
        }

        /// <summary>
        /// UI线程回掉
        /// </summary>
        /// <param name="bitmapImage"></param>
        public void BeginInvoke(BitmapImage bitmapImage)
        {
            // A frozen bitmap is read-only and can be used from a thread other than the one that
            // created it, so the download thread can hand it to the UI thread.
            if (bitmapImage != null && bitmapImage.CanFreeze)
                bitmapImage.Freeze();

            ImageControl.Dispatcher.Invoke(new Action<ImageDownloaderObject, BitmapImage>((iObject, bmp) =>
            {
                // Any exception thrown by a handler is swallowed here, so the caller never sees
                // it.
                try
                {
                    if (iObject.OnComplated != null)
                        OnComplated.Invoke(this, bitmapImage);
                }
                catch (Exception)
                {
                }
            }), this, bitmapImage);
        }

        /// <summary>
        /// 回掉
        /// </summary>
        /// <param name="picBytes"></param>
        public void SetCallBack(object picBytes)
        {
            ImageControl.Dispatcher.Invoke(new Action<ImageDownloaderObject, object>((o, datas) =>
            {
                try
                {
                    if (OnDownloadComplated != null)
                        OnDownloadComplated.Invoke(this, picBytes);
                }
                catch (Exception)
                {
                }
            }), this, picBytes);
        }
    }

    /// <summary>
    /// 图片下载方式（ImageDownloaderObject.DownloadType）: PNG keeps the raw bytes.
    /// </summary>
    public enum EnumImgDownloadType
    {
        /// <summary>
        /// DownloadType is an int, so 0 means Default and 1 means PNG.
        /// </summary>
        Default,
        PNG
    }
}
