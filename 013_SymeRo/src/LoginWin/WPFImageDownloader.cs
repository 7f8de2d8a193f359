/*
 * Downloads images for WPF in the background and turns each request into a frozen BitmapImage.
 * When a non-PNG download fails, it renders an SVG or picks a file-type icon instead. Callers pass
 * requests to Enqueue, and a single dispatcher thread drains that inbox in batches. The dispatcher
 * keeps only the newest request per DownloaderId and holds a request back while a worker for its
 * id is still registered in Threads. Each ready request runs on its own background worker, with no
 * more than MaxThreadsCount workers at once. A worker retries after an exception while DownTimes
 * is below 2, reports through the request object, then unregisters itself and wakes the
 * dispatcher.
 */
using SymeRo.LoginWin.SynthesizeClass;
using DrawView_CommonLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Threading;
using System.IO;
using System.Windows;


namespace SymeRo.LoginWin
{
    public class WPFImageDownloader
    {
        #region Fields
        /// <summary>
        /// Requests taken from the inbox that wait for a worker slot, keyed by DownloaderId so that
        /// a newer request for the same id replaces an older one. It is read and written only on
        /// the dispatcher thread.
        /// </summary>
        private Dictionary<string, ImageDownloaderObject> DicWaiterQueue;
        /// <summary>
        /// Requests ready to get a worker thread. It is filled by MsgMoveToDownloaderQueue and
        /// drained by AppendDownloadThread, both on the dispatcher thread.
        /// </summary>
        private Queue<ImageDownloaderObject> DownloaderQueue;

        /// <summary>
        /// Inbox shared between callers and the dispatcher. Every access is made under a lock on
        /// the queue itself.
        /// </summary>
        private Queue<ImageDownloaderObject> SrcManagerQueue;

        private static readonly object threadsLocker;

        /// <summary>
        /// Signalled by Enqueue so that an idle dispatcher wakes up. It starts signalled, so the
        /// first wait passes without blocking.
        /// </summary>
        private AutoResetEvent AutoEventByQueues;

        /// <summary>
        /// Signalled by each worker as it finishes, so a dispatcher waiting at the thread cap can
        /// go on.
        /// </summary>
        private AutoResetEvent AutoEventByThread;

        /// <summary>
        /// Worker threads keyed by DownloaderId. Workers remove their own entry, and changes are
        /// made under lock (Threads).
        /// </summary>
        private Dictionary<string, Thread> Threads;

        /// <summary>
        /// The cap on concurrent workers. It equals the processor count but is never below 9: 4
        /// cores give 9, and 16 cores give 16.
        /// </summary>
        private int MaxThreadsCount;
        #endregion

        #region Properties
        private static WPFImageDownloader _instance;
        public static WPFImageDownloader Instance
        {
            get
            {
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// Creates the lock object and the shared instance once, before Instance is first read.
        /// </summary>
        static WPFImageDownloader()
        {
            threadsLocker = new object();
            _instance = new WPFImageDownloader();
        }

        #region 构造函数
        /// <summary>
        /// WPFImageDownloader构造函数
        /// </summary>
        public WPFImageDownloader()
        {
            SrcManagerQueue = new Queue<ImageDownloaderObject>();
            // Same rule as the field: a floor of 9 threads, otherwise one per processor.
            MaxThreadsCount = Environment.ProcessorCount < 9 ? 9 : Environment.ProcessorCount;
            AutoEventByThread = new AutoResetEvent(true);
            AutoEventByQueues = new AutoResetEvent(true);

            Threads = new Dictionary<string, Thread>();

            DicWaiterQueue = new Dictionary<string, ImageDownloaderObject>();
            DownloaderQueue = new Queue<ImageDownloaderObject>();

            // Each construction starts its own dispatcher loop. It is a background thread, so it
            // does not keep the process alive at exit.
            Thread downloadThread = new Thread(new ThreadStart(this.DownloadImage));
            downloadThread.IsBackground = true;
            downloadThread.Start();
        }
        #endregion

        #region Enqueue

        //添加任务
        public void Enqueue(ImageDownloaderObject imageDownloaderObject)
        {
            lock (SrcManagerQueue)
                SrcManagerQueue.Enqueue(imageDownloaderObject);
            // Wakes the dispatcher if it is blocked in DownloadImage waiting for work.
            AutoEventByQueues.Set();
        }
        #endregion

        #region MsgMoveToDownloaderQueue
        //把消息队列数据移动到DownloaderQueue队列（每次次数最多30条）
        private void MsgMoveToDownloaderQueue()
        {
            // Counts dequeued items so that one call moves at most 30 requests. Because index++ <
            // 30 is checked only while items remain, it allows dequeues for index 0 through 29.
            int index = 0;

            // The lock covers only the while loop that follows. The DicWaiterQueue pass below runs
            // unlocked because only the dispatcher thread touches it.
            lock (SrcManagerQueue)
            while (SrcManagerQueue.Count > 0 && index++ < 30)
            {
                var data = SrcManagerQueue.Dequeue();
                if (DicWaiterQueue.ContainsKey(data.DownloaderId))
                {
                    // Keeps only the newest request per id. If one batch holds two requests for id
                    // A, only the second survives.
                    DicWaiterQueue[data.DownloaderId] = data;
                }
                else
                {
                    DicWaiterQueue.Add(data.DownloaderId, data);
                }
            }

            // Promotes waiting requests whose id has no registered worker. Entries whose id is
            // still busy stay here for a later pass.
            for (int i = 0; i < DicWaiterQueue.Count; i++)
            {
                try
                {
                    var data = DicWaiterQueue.ElementAt(i);
                    if (!Threads.ContainsKey(data.Key))
                    {
                        // Called as the request leaves the waiting set, before it is queued for a
                        // thread.
                        data.Value.WaitProgressRefresh();
                        DownloaderQueue.Enqueue(data.Value);
                        DicWaiterQueue.Remove(data.Key);
                        // Removing the entry shifts the later entries down one position, so i
                        // steps back to avoid skipping the next one.
                        --i;
                    }
                }
                catch (Exception ex)
                {
                    // A request that throws while being promoted is dropped, and i steps back for
                    // the same reason as above.
                    DicWaiterQueue.Remove(DicWaiterQueue.ElementAt(i).Key);
                    --i;
                }
            }
        }
        #endregion

        #region BeginDownloadImage
        /// <summary>
        /// Runs on a worker thread with one ImageDownloaderObject as its parameter. On an exception
        /// it calls itself once more on the same thread; after a second failure it shows the error
        /// message. Its finally block always frees the worker slot.
        /// </summary>
        private void BeginDownloadImage(object parameter)
        {
            bool isReDown = false;
            ImageDownloaderObject data = parameter as ImageDownloaderObject;
            try
            {
                BitmapImage bmpImage;
                // The attempt counter lives on the request object and is not reset here, so it
                // drives the retry limit in the finally block.
                ++data.DownTimes;
                // PNG requests are decoded from raw bytes and delivered through SetCallBack. Other
                // types use DownBitmapImage and are delivered through BeginInvoke.
                if (data.DownloadType == (int)EnumImgDownloadType.PNG)
                {

                    byte[] Bytes = ImageDownloadtor.GetPicBytesByImageUrl(data.ImageUriPath);
                    BitmapImage BootBitmap = new System.Windows.Media.Imaging.BitmapImage();
                    using (MemoryStream ms = new MemoryStream(Bytes))
                    {
                        BootBitmap.BeginInit();
                        // OnLoad reads the whole stream during EndInit, so the MemoryStream can be
                        // disposed when the using block ends.
                        BootBitmap.CacheOption = BitmapCacheOption.OnLoad;
                        BootBitmap.StreamSource = ms;
                        BootBitmap.EndInit();
                        // Freezing makes the bitmap read-only, so it can be used on the UI thread
                        // even though it was created on this worker.
                        BootBitmap.Freeze();

                    }
                    Bytes = null;
                    data.SetCallBack(BootBitmap);
                }
                else
                {
                    // Downloads and sizes the image to the requested width and height. A null
                    // result leads to the fallback chosen by extension below.
                    bmpImage = ImageDownloadtor.DownBitmapImage((data.ImageUriPath), data.width, data.height);
                    //如果为空则表示下载失败
                    if (bmpImage == null)
                    {
                        // Takes the extension from the part before any query string. For example,
                        // "a/b.svg?v=1" gives "svg". A path with no dot yields the whole path,
                        // which falls to the default icon.
                        string[] split = (data.ImageUriPath).Split('?');
                        string[] split1 = split[0].Split('.');
                        string endName = split1[split1.Length - 1];
                        // Matching is case-sensitive, so only the spellings listed count. For
                        // example, only lowercase "svg" is rendered, while "SVG" gets the default
                        // other.png icon.
                        switch (endName)
                        {
                            case "svg":
                                {
                                    Svg.SvgDocument svgDocument;
                                    // Fetches the raw bytes again and parses them as an SVG
                                    // document.
                                    using (MemoryStream svgStream = new MemoryStream(new EWebClient().DownloadData(data.ImageUriPath)))
                                        svgDocument = Svg.SvgDocument.Open<Svg.SvgDocument>(svgStream);
                                    // The SVG's declared size is rounded to whole pixels and used
                                    // as the canvas size for rasterising.
                                    int svgWidth = Convert.ToInt32((float)svgDocument.Width);
                                    int svgHeight = Convert.ToInt32((float)svgDocument.Height);
                                    using (System.Drawing.Bitmap svgBitmap = new System.Drawing.Bitmap(svgWidth, svgHeight))
                                    {
                                        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(svgBitmap))
                                        {
                                            Svg.ISvgRenderer renderer = Svg.SvgRenderer.FromGraphics(graphics);
                                            svgDocument.Draw(renderer);
                                        }
                                        // Converts the GDI+ bitmap before it is disposed at the
                                        // end of the using block.
                                        bmpImage = BitmapHelp.BitmapToBitmapImage(svgBitmap);
                                    }
                                    break;
                                }
                            case "psd":
                            case "Psd":
                            case "PSD":
                            case "eps":
                            case "Eps":
                            case "EPS":
                            case "ai":
                            case "Ai":
                            case "AI":
                            case "tif":
                            case "Tif":
                            case "TIF":
                            case "bmp":
                            case "Bmp":
                            case "BMP":
                            case "png":
                            case "PNG":
                            case "Png":
                            case "gif":
                            case "GIF":
                            case "Gif":
                            case "PBM":
                            case "Pbm":
                            case "pbm":
                            case "PGM":
                            case "Pgm":
                            case "pgm":
                            case "PPM":
                            case "Ppm":
                            case "ppm":
                            case "PNM":
                            case "Pnm":
                            case "pnm":
                                {
                                    // The icons are loaded from the Images/fileicon folder under
                                    // the application base directory.
                                    bmpImage = CommonMethod.GetBitmapImageByPath(AppDomain.CurrentDomain.BaseDirectory + @"Images/fileicon/Image.png");
                                    break;
                                }
                            case "mp3":
                            case "Mp3":
                            case "MP3":
                            case "wav":
                            case "Wav":
                            case "WAV":
                            case "ogg":
                            case "OGG":
                            case "Ogg":
                            case "ape":
                            case "Ape":
                            case "APE":
                                {
                                    bmpImage = CommonMethod.GetBitmapImageByPath(AppDomain.CurrentDomain.BaseDirectory + @"Images/fileicon/Audio.png");
                                    break;
                                }
                            case "mp4":
                            case "Mp4":
                            case "MP4":
                            case "m4a":
                            case "M4A":
                            case "M4a":
                            case "webm":
                            case "WEBM":
                            case "Webm":
                            case "mov":
                            case "MOV":
                            case "Mov":
                            case "ogv":
                            case "OGV":
                            case "Ogv":
                                {
                                    bmpImage = CommonMethod.GetBitmapImageByPath(AppDomain.CurrentDomain.BaseDirectory + @"Images/fileicon/Video.png");
                                    break;
                                }
                            case "doc":
                            case "Doc":
                            case "DOC":
                            case "docx":
                            case "Docx":
                            case "DOCX":
                            case "txt":
                            case "Txt":
                            case "TXT":
                                {
                                    bmpImage = CommonMethod.GetBitmapImageByPath(AppDomain.CurrentDomain.BaseDirectory + @"Images/fileicon/Word.png");
                                    break;
                                }
                            case "ppt":
                            case "Ppt":
                            case "PPT":
                            case "pptx":
                            case "Pptx":
                            case "PPTX":
                                {
                                    bmpImage = CommonMethod.GetBitmapImageByPath(AppDomain.CurrentDomain.BaseDirectory + @"Images/fileicon/PPT.png");
                                    break;
                                }
                            case "pdf":
                            case "Pdf":
                            case "PDF":
                            case "pub":
                            case "Pub":
                            case "PUB":
                                {
                                    bmpImage = CommonMethod.GetBitmapImageByPath(AppDomain.CurrentDomain.BaseDirectory + @"Images/fileicon/PDF.png");
                                    break;
                                }
                            case "xls":
                            case "xlsx":
                            case "xml":
                            case "Xls":
                            case "Xlsx":
                            case "Xml":
                            case "XLS":
                            case "XLSX":
                            case "XML":
                                {
                                    bmpImage = CommonMethod.GetBitmapImageByPath(AppDomain.CurrentDomain.BaseDirectory + @"Images/fileicon/Excel.png");
                                    break;
                                }
                            case "rar":
                            case "zip":
                            case "Rar":
                            case "Zip":
                            case "RAR":
                            case "ZIP":
                            case "7Z":
                            case "7z":
                            case "tar":
                            case "Tar":
                            case "TAR":
                            case "gz":
                            case "Gz":
                            case "GZ":
                                {
                                    bmpImage = CommonMethod.GetBitmapImageByPath(AppDomain.CurrentDomain.BaseDirectory + @"Images/fileicon/Rar.png");
                                    break;
                                }
                            default:
                                {
                                    bmpImage = CommonMethod.GetBitmapImageByPath(AppDomain.CurrentDomain.BaseDirectory + @"Images/fileicon/other.png");
                                    break;
                                }
                        }
                    }
                    // Delivers either the downloaded image or the chosen fallback, and the
                    // fallback may be an icon.
                    data.BeginInvoke(bmpImage);
                }
            }
            catch (ThreadAbortException thEx)
            {
                // Reached when AppendDownloadThread aborts this worker. The error display gets an
                // empty message, and the finally block still releases the slot.
                data.WaitProgressShowErrorMessage("");
            }
            catch (Exception ex)
            {
                // Any other exception marks the attempt for a retry, which the finally block
                // decides on.
                isReDown = true;
            }
            finally
            {
                try
                {
                    // The retry runs in the same thread and raises DownTimes again. Starting from
                    // 0, the first failure gives 1, which is below 2, so one retry runs; a second
                    // failure brings it to 2.
                    if (isReDown && data.DownTimes < 2)
                    {
                        isReDown = false;
                        BeginDownloadImage(parameter);
                    }
                    // This is reached only when the second attempt has also failed. The outer
                    // frame has cleared isReDown before the retry, so it does not repeat it.
                    if (isReDown && data.DownTimes >= 2)
                    {
                        // The message text comes from the application resource DownloadFilelError.
                        // An exception from this block, such as a missing resource, is swallowed
                        // by the catch below.
                        var message = Application.Current.FindResource("DownloadFilelError").ToString();
                        data.WaitProgressShowErrorMessage(message);
                    }
                    // Unregistering the id lets MsgMoveToDownloaderQueue promote the next waiting
                    // request for it. The ContainsKey check matters because a retried call has
                    // already removed the entry in its own finally.
                    lock (Threads)
                    {
                        if (Threads.ContainsKey(data.DownloaderId))
                            Threads.Remove(data.DownloaderId);
                    }
                }
                catch (Exception exx)
                {
                }
                // Placed outside the inner try, so the dispatcher is woken even if the cleanup
                // above throws. A retried attempt signals twice.
                this.AutoEventByThread.Set();
            }
        }

        #endregion

        #region AppendDownloadThread

        /// <summary>
        /// Called by the dispatcher only when DownloaderQueue is not empty. If a worker for the
        /// same id is still registered, that worker is aborted and replaced before the new thread
        /// starts.
        /// </summary>
        private void AppendDownloadThread()
        {
            ImageDownloaderObject ImageDownloaderObject = DownloaderQueue.Dequeue();
            lock (Threads)
            {
                if (Threads.ContainsKey(ImageDownloaderObject.DownloaderId))
                {
                    Threads[ImageDownloaderObject.DownloaderId].Abort();
                    Threads[ImageDownloaderObject.DownloaderId] = null;
                    Threads.Remove(ImageDownloaderObject.DownloaderId);
                }
                Threads.Add(ImageDownloaderObject.DownloaderId, new Thread(new ParameterizedThreadStart(BeginDownloadImage)) { IsBackground = true });
            }
            // Start runs outside the lock. The new worker cannot remove its own entry before it
            // starts, so the lookup still finds it.
            Threads[ImageDownloaderObject.DownloaderId].Start(ImageDownloaderObject);
        }
        #endregion

        #region 主下载工作函数DownloadImage
        /// <summary>
        /// 下载图片
        /// </summary>
        private void DownloadImage()
        {
            // The dispatcher loop. Each pass starts at most one worker, then refills from the
            // inbox, and blocks on AutoEventByQueues only when nothing is queued or waiting.
            while (true)
            {
                try
                {
                    if (DownloaderQueue.Count > 0)
                    {
                        // At the cap, the loop waits until a worker signals on finishing, then
                        // starts the next worker.
                        if (Threads.Count >= MaxThreadsCount)
                            AutoEventByThread.WaitOne();
                        AppendDownloadThread();
                    }

                    // Yields the rest of the time slice so workers and callers can run between
                    // passes.
                    Thread.Sleep(0);

                    if (DownloaderQueue.Count > 0)
                        continue;

                    MsgMoveToDownloaderQueue();
                    // Held-back requests in DicWaiterQueue keep the loop polling instead of
                    // blocking, so they are retried once their worker unregisters.
                    if (DownloaderQueue.Count > 0 || DicWaiterQueue.Count > 0)
                        continue;

                    // Blocks until Enqueue signals new work.
                    AutoEventByQueues.WaitOne();
                }
                catch (Exception ex)
                {

                }
            }
        }
        #endregion
    }
}
