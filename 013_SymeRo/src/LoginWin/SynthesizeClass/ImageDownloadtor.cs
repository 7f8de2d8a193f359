/*
 * Loads, crops, downloads and saves images for WPF and System.Drawing callers. Addresses that
 * start with http or ftp are downloaded whole into memory through EWebClient, which gives each
 * request a timeout in seconds (5 by default); file addresses are opened from disk. Downloaded
 * bytes become BitmapImage objects that are fully decoded during EndInit, so their source stream
 * can be closed right after, or they are re-encoded through System.Drawing into a file. Several
 * entry points turn failures into null, false, a file path or a placeholder image instead of
 * throwing, while others let exceptions reach the caller. ImageSourceConverter lets a XAML binding
 * turn a CollectOperation value into its url member.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace SymeRo.LoginWin.SynthesizeClass
{
    /// <summary>
    /// Static helpers with no fields, so every call builds its own client, streams and bitmaps and
    /// nothing is shared between calls.
    /// </summary>
    public class ImageDownloadtor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BitmapSource GetPartImage(string imgUri, int x, int y, int width, int height)
        {
            // UriKind.Absolute makes a relative path throw here, before any cropping happens.
            BitmapSource bitmap = BitmapFrame.Create(new Uri(imgUri, UriKind.Absolute));

            // The rectangle is in source pixels: x=10, y=20, width=100, height=50 keeps columns 10
            // to 109 and rows 20 to 69.
            System.Windows.Int32Rect cropRect = new System.Windows.Int32Rect(x, y, width, height);
            return new System.Windows.Media.Imaging.CroppedBitmap(bitmap, cropRect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DownAndSaveImage(BitmapSource bitmapSource, string filename, int x, int y, int width, int height)
        {
            System.Windows.Int32Rect cropRect = new System.Windows.Int32Rect(x, y, width, height);
            // The crop works the same way as in GetPartImage, and only the selected region is
            // encoded.
            System.Windows.Media.Imaging.CroppedBitmap photoface = new System.Windows.Media.Imaging.CroppedBitmap(bitmapSource, cropRect);

            //只储存一张，随便选择哪种方式编码  
            JpegBitmapEncoder encoder = new JpegBitmapEncoder(); encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(photoface));
            // FileMode.Create overwrites a file that already exists; encoding or IO errors
            // propagate to the caller, so a returned value is always true.
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
            {
                encoder.Save(fs);
            }
            
            encoder.Frames.Clear();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DownAndSaveImage(string imageUrl, string filename, ImageFormat format)
        {
            bool ret = false;
            // DownImageStream can throw, and nothing here catches it; TryDownloadImage is the
            // wrapper that turns failures into false.
            using (Stream stream = DownImageStream(imageUrl))
            {
                // The Bitmap constructor throws when the stream is null or holds no decodable
                // image.
                System.Drawing.Image image = new Bitmap(stream);
                if (image != null)
                {
                    // The image is re-encoded into the requested format whatever format the
                    // download used.
                    image.Save(filename, format);
                    image.Dispose();
                    image = null;
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// 通过地址获取图片
        /// </summary>
        /// <param name="imageUrl"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] GetPicBytesByImageUrl(string imageUrl)
        {
            try
            {
                byte[] imageBytes = null;
                // A null or empty address returns null without any request.
                if (string.IsNullOrEmpty(imageUrl))
                    return imageBytes;
                if (imageUrl.Length > 4 && (imageUrl.Substring(0, "http".Length).ToLower() == "http" || imageUrl.Substring(0, "ftp".Length).ToLower() == "ftp"))
                {
                   
                    imageBytes = GetPicByteByNetUrl(imageUrl);
                    return imageBytes;
                }
                return imageBytes;
            }

            catch (Exception )
            {
                // Any download failure also returns null, so callers can't tell a failed download
                // from an address that was never tried.
                return null;
            }
        }
        

       
        /// <summary>
        /// 根据给定的Uri读取Stream,支持http, ftp和file
        /// </summary>
        /// <param name="uri">给定的Uri</param>
        /// <returns>返回Stream</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Stream DownImageStream(string imageUrl)
        {
            // A relative or malformed address throws here, outside the try block, straight to the
            // caller.
            var uri = new Uri(imageUrl);
            Stream stream = null;
            try
            {
                // Only http, https, ftp and file schemes produce a stream. Any other scheme
                // returns null, which makes new Bitmap(null) throw in DownAndSaveImage.
                if ("http".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase) || "https".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase) || "ftp".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase))
                {
                    // The whole response is buffered first; the new MemoryStream is positioned at
                    // 0, ready for a decoder to read from the start.
                    stream = new MemoryStream(new EWebClient().DownloadData(uri));
                }
                else if ("file".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase))
                {
                    // FileMode.Open throws when the file is missing. The open stream is returned
                    // and the caller must dispose it, as DownAndSaveImage does with its using
                    // block.
                    stream = new FileStream(uri.LocalPath, FileMode.Open);
                }
            }
            catch (Exception e)
            {
                if (stream != null)
                {
                    stream.Dispose();
                    stream = null;
                }
                // Any failure is passed on to the caller after the cleanup above.
                throw e;
            }
            return stream;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryDownloadImage(string imageUrl, string filename, ImageFormat format)
        {
            try
            {
                // Every exception from downloading, decoding or saving becomes false.
                bool ret = DownAndSaveImage(imageUrl, filename, format);
                return ret;
            }
            catch (Exception )
            {
                return false;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetpathDownImage(string imageUrl)
        {
            try
            {
                // The name has one-second resolution, so two calls in the same second share a file
                // name and the later save overwrites the earlier one.
                string time = System.DateTime.Now.ToString("yyyyMMddhhmmss");
                // The path is built, and its directory created, before the address is checked, so
                // even rejected addresses create the folder.
                string filepath =GetTempFilePath(time);
                // Only an empty address returns ""; every other case that returns normally returns
                // the path.
                if (string.IsNullOrEmpty(imageUrl))
                    return "";
                if (imageUrl.Length > 4 && (imageUrl.Substring(0, "http".Length).ToLower() == "http" || imageUrl.Substring(0, "ftp".Length).ToLower() == "ftp"))
                {
                    var uri = new Uri(imageUrl);
                    if ("http".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase) || "https".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase) || "ftp".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // The Uri above was built from the string before these replacements; the
                        // three escapes are decoded and the token removed only in the string that
                        // is downloaded.
                        imageUrl = imageUrl
                                  .Replace("%3A", ":")
                                  .Replace("%2F", "/")
                                  .Replace("%5E", "^")
                                  .Replace("UNREADABLE_URL_TOKEN", "");
                        using (MemoryStream memoryStream =
                                   new MemoryStream(new EWebClient().DownloadData(imageUrl)))
                        {
                            try
                            {
                                Bitmap photoimg = new Bitmap(memoryStream);
                                // Saved as JPEG whatever the source format, matching the .jpg
                                // extension from GetTempFilePath.
                                photoimg.Save(filepath, ImageFormat.Jpeg);
                                photoimg = null;
                                memoryStream.Close();
                                return filepath;
                            }
                            catch (Exception )
                            {
                                
                            }
                        }
                    }
                   
                }
                return filepath;
            }
            catch (Exception e)
            {
                // Download and Uri errors from outside the inner try reach the caller.
                throw e;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetTempFilePath(string fileName) {
            // BaseDirectory normally ends with a separator, so fileName "abc" gives BaseDirectory
            // + "Temp/BrushBitmap/abc.jpg"; CreateDirectory also creates the missing parent
            // folders.
            string saveDir = string.Format("{0}Temp/BrushBitmap/", AppDomain.CurrentDomain.BaseDirectory);
            if (!Directory.Exists(saveDir))
                Directory.CreateDirectory(saveDir);
            return string.Format("{0}{1}.jpg", saveDir, fileName);
        }
        /// <summary>
        /// 通过给定的图片地址获取BitmapImage
        /// </summary>
        /// <param name="imageUrl"></param>
        /// <returns></returns>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Windows.Media.Imaging.BitmapImage DownBitmapImage(string imageUrl)
        {
            try
            {
                BitmapImage image = null;
                if (string.IsNullOrEmpty(imageUrl))
                    return image;
                // Besides http or ftp prefixes, an existing local file is let through; an absolute
                // path such as C:\a.jpg parses to the file scheme, while a relative one makes new
                // Uri throw and ends in the catch below.
                if ((imageUrl.Length > 4 && (imageUrl.Substring(0, "http".Length).ToLower() == "http" || imageUrl.Substring(0, "ftp".Length).ToLower() == "ftp")) || File.Exists(imageUrl))
                {
                    var uri = new Uri(imageUrl);
                    if ("http".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase) || "https".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase) || "ftp".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase))
                    {
                        imageUrl = imageUrl
                                  .Replace("%3A", ":")
                                  .Replace("%2F", "/")
                                  .Replace("%5E", "^")
                                  .Replace("UNREADABLE_URL_TOKEN", "");
                        using (MemoryStream memoryStream =
                                   new MemoryStream(new EWebClient().DownloadData(imageUrl)))
                        {
                            image = new BitmapImage();
                            image.BeginInit();
                            // OnLoad decodes every pixel during EndInit, so closing the stream
                            // afterwards is allowed; Freeze lets the image be used from threads
                            // other than the one that created it.
                            image.CacheOption = BitmapCacheOption.OnLoad;
                            image.StreamSource = memoryStream;
                            image.EndInit();
                            image.Freeze();
                            memoryStream.Close();
                        }

                    }
                    else if ("file".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // The raw address string, not uri.LocalPath, is passed to FileStream, so
                        // only a path of an existing file, let through above, reaches this branch.
                        using (FileStream fs = new FileStream(imageUrl, FileMode.Open))
                        {
                            image = new BitmapImage();
                            image.BeginInit();
                            image.CacheOption = BitmapCacheOption.OnLoad;
                            image.StreamSource = fs;
                            image.EndInit();
                            image.Freeze();
                        }

                    }
                    return image;
                }
                // An address that passes neither test returns null, not the placeholder.
                return image;
            }
            catch (Exception )
            {
                // Any exception returns the placeholder Normal.jpg from Image/Librarys under the
                // application folder. The folder is created if missing, but a missing placeholder
                // file, or one of 1 MiB or more, still yields null from GetBitmapImageByFilePath.
                string saveDir = string.Format("{0}Image/Librarys/", AppDomain.CurrentDomain.BaseDirectory);
                if (!Directory.Exists(saveDir))
                {
                    Directory.CreateDirectory(saveDir);
                }
                string picname = string.Format("{0}{1}", saveDir, "Normal.jpg");
                return GetBitmapImageByFilePath(picname);
            }

        }

        
        /// <summary>
        /// 通过给定的图片地址获取BitmapImage
        /// </summary>
        /// <param name="imageUrl"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Windows.Media.Imaging.BitmapImage DownBitmapImage(string imageUrl, double width, double height)
        {
            try
            {
                BitmapImage image = null;
                if (string.IsNullOrEmpty(imageUrl))
                    return image;
                try
                {
                    // The address goes to DownloadData with no prefix check and no escape
                    // decoding, unlike the one-argument overload.
                    using (MemoryStream memoryStream =
                               new MemoryStream(new EWebClient().DownloadData(imageUrl)))
                    {
                        image = new BitmapImage();
                        image.BeginInit();
                        image.CacheOption = BitmapCacheOption.OnLoad;
                        image.StreamSource = memoryStream;
                        image.EndInit();
                        image.Freeze();
                        memoryStream.Close();
                    }
                }
                catch (Exception )
                {
                    // Any download or decode failure gives null here, not the placeholder the
                    // one-argument overload falls back to.
                    image = null;
                }
                return image;
            }
            catch (Exception )
            {
                return null;
            }

        }

        /// <summary>
        /// Copies the response stream in 1024-byte chunks until Read returns 0; a 2500-byte body is
        /// read as 1024, 1024 and 452 bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static byte[] GetImageFromResponse(WebResponse response)
        {
            using (Stream stream = response.GetResponseStream())
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    byte[] bytes = new byte[1024];
                    int readLength = 0;
                    while ((readLength = stream.Read(bytes, 0, bytes.Length)) != 0)
                    {
                        ms.Write(bytes, 0, readLength);
                    }
                    return ms.ToArray();
                }
            }
        }



        /// <summary>
        /// 通过给定的图片地址获取BitmapImage
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Windows.Media.Imaging.BitmapImage DownBitmapImage(string imageUrl, double width, double height, string rt)
        {


            try
            {

                BitmapImage image = null;


                // && binds tighter than ||, so the overload delegates when either size is NaN or
                // when both are 0; width 0 with height 100 does not delegate. Delegating gives the
                // placeholder fallback of the one-argument overload.
                if (double.IsNaN(width) || double.IsNaN(height) || width == 0 && height == 0)
                    return DownBitmapImage(imageUrl);
                if (string.IsNullOrEmpty(imageUrl))
                    return image;
                if ((imageUrl.Length > 4 && (imageUrl.Substring(0, "http".Length).ToLower() == "http" || imageUrl.Substring(0, "ftp".Length).ToLower() == "ftp")) || File.Exists(imageUrl))
                {
                    var uri = new Uri(imageUrl);
                    if ("http".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase) || "https".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase) || "ftp".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase))
                    {
                        imageUrl = imageUrl
                            .Replace("%3A", ":")
                            .Replace("%2F", "/")
                            .Replace("%5E", "^")
                            .Replace("UNREADABLE_URL_TOKEN", "");
                        image = new BitmapImage();
                        using (MemoryStream memoryStream =
                                   new MemoryStream(new EWebClient().DownloadData(imageUrl)))
                        {
                            image.BeginInit();
                            image.CacheOption = BitmapCacheOption.OnLoad;
                            image.StreamSource = memoryStream;
                            // Setting both decode sizes gives exactly 600 by 600 pixels and does
                            // not keep the aspect ratio; the width and height arguments don't
                            // affect this size.
                            image.DecodePixelHeight = 600;
                            image.DecodePixelWidth = 600;
                            image.EndInit();
                            image.Freeze();

                        }
                    }
                    else if ("file".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase))
                    {
                        image = new BitmapImage();
                        using (FileStream fs = new FileStream(imageUrl, FileMode.Open))
                        {
                            image.BeginInit();
                            image.CacheOption = BitmapCacheOption.OnLoad;
                            image.StreamSource = fs;
                            // Local files are decoded to 200 by 150 pixels, a different fixed size
                            // from the 600 by 600 used for downloads.
                            image.DecodePixelHeight = 150;
                            image.DecodePixelWidth = 200;
                            image.EndInit();
                            image.Freeze();
                        }
                    }
                    return image;
                }
                return image; ;
            }
            catch (Exception e)
            {
                // Unlike the other DownBitmapImage overloads, failures here reach the caller.
                throw e;
            }



        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BitmapImage GetBitmapImageByFilePath(string filepath)
        {
            try
            {
                if (string.IsNullOrEmpty(filepath)) return null;
                BitmapImage image = null;
                using (FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read))
                {
                    // Only files under 1048576 bytes (1024 × 1024) are decoded; larger files
                    // return null.
                    if (fs.Length < 1048576)
                    {
                        byte[] imgByteArr = new byte[fs.Length];
                        // The file is read into memory with a single Read call and closed, so the
                        // image doesn't keep the file open.
                        fs.Read(imgByteArr, 0, imgByteArr.Length);
                        fs.Close();
                        fs.Dispose();
                        MemoryStream ms = new MemoryStream(imgByteArr);
                        image = new BitmapImage();
                        image.BeginInit();
                        image.StreamSource = ms;
                        image.CacheOption = BitmapCacheOption.OnLoad;
                        image.EndInit();
                        // Disposing the memory stream is allowed because OnLoad already decoded
                        // the pixels. This image is not frozen, so it stays bound to the thread
                        // that created it.
                        ms.Dispose();
                        imgByteArr = null;
                    }
                }
                return image;
            }
            catch (Exception )
            {
                // Missing files, access errors and decode failures all give null.
                return null;
            }


        }


        /// <summary>
        /// 通过文件路径直接读取图片字节流
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] GetPicByteByFileUrl(string imageUrl)
        {
            // There is no catch, so a missing file or a read error reaches the caller.
            FileStream fs = new FileStream(imageUrl, FileMode.Open);
            byte[] imageBytes = new byte[fs.Length];
            fs.Read(imageBytes, 0, imageBytes.Length);
            fs.Close();
            return imageBytes;
        }

        /// <summary>
        /// 通过图片网络连接读取图片字节流
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] GetPicByteByNetUrl(string imageUrl)
        {
            // Applies the same escape decoding and token removal as the other download paths,
            // before the request is made.
            imageUrl = imageUrl.Replace("%3A", ":").
                Replace("%2F", "/")
                .Replace("%5E", "^")
                .Replace("UNREADABLE_URL_TOKEN", "");
            EWebClient MyWebClient = new EWebClient();//通过URL下载图片
            // DownloadData throws on network or server errors; GetPicBytesByImageUrl turns that
            // into null.
            byte[] imageBytes = MyWebClient.DownloadData(imageUrl);//保存图片数据

            MyWebClient.Dispose();
            return imageBytes;
        }
    }
    public class EWebClient : WebClient
    {
        // Property for the timeout in seconds which 
        // is not really supplied by WebClient...
        private int _timeout;

        /// <summary>
        /// Value in seconds, read each time a request is created, so a change affects later
        /// downloads by the same client.
        /// </summary>
        public int Timeout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _timeout; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _timeout = value; }
        }

        /// <summary>
        /// WebClient calls this for each request, which is where the seconds value is applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest result = base.GetWebRequest(address);
            if (result is FtpWebRequest)
            {
                FtpWebRequest ftpRequest = (FtpWebRequest)result;
                // Seconds become milliseconds, so the default 5 gives 5000 ms for both connecting
                // and each read.
                ftpRequest.Timeout = 1000 * _timeout;
                ftpRequest.ReadWriteTimeout = 1000 * _timeout;
                return ftpRequest;
            }
            else if (result is HttpWebRequest)
            {
                HttpWebRequest httpRequest = (HttpWebRequest)result;
                httpRequest.Timeout = 1000 * _timeout;
                httpRequest.ReadWriteTimeout = 1000 * _timeout;
                return httpRequest;
            }
            // Other request types, such as file requests, are returned without a timeout.
            return result;
        }

        /// <summary>
        /// Every download in ImageDownloadtor uses a new client built here, so each one runs with
        /// the 5-second default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EWebClient()
        {
            // This is the default of 5 seconds
            _timeout = 5;
        }
    }



    /// <summary>
    /// One-way binding converter.
    /// </summary>
    public class ImageSourceConverter : System.Windows.Data.IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not a CollectOperation, including null, becomes null, which leaves
            // the bound image empty.
            if (value is CollectOperation)
            {
                CollectOperation mydata = value as CollectOperation;
                return mydata.url;
            }
            else
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding back from the target is not supported, so a TwoWay binding that writes a
            // value back throws here.
            throw new NotImplementedException();
        }
    }
}
