/*
 * Collects static helpers for a WPF drawing application. They read screen scale and size into
 * CommonVariable fields, and convert between GDI+ bitmaps, WPF bitmaps and brushes. They render
 * InkCanvas or Canvas content to bitmaps, thumbnails or numbered JPEG files, and position elements
 * through either InkCanvas or Canvas attached properties. They run small geometry tests, start and
 * kill helper processes, open a USB device, check registration from an XML file against the first
 * network interface's address, read and write appSettings, and animate a tooltip label. The
 * methods mostly communicate through CommonVariable statics rather than return values, so order
 * matters: GetScreenDpi (or GetScreenSize) must run before InkCanvasToImageBrush reads
 * s_dpiX/s_dpiY, and IsActivate refreshes s_MacID itself before comparing. Several private statics
 * (_RenderTargetBitmap, timer, pr, config, tempImagePath) and the public PageCode are shared and
 * overwritten by every call that uses them.
 */
using System;
using Microsoft.Win32;
using System.IO;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shell;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;
using System.Xml;
using System.Windows.Threading;
using System.Windows.Input;
using System.Xml.Serialization;
using System.Windows.Media.Animation;
using System.Management;
using System.Net.NetworkInformation;
using System.Configuration;
using System.Windows.Forms;
using Point = System.Windows.Point;
using Brush = System.Windows.Media.Brush;
using Image = System.Drawing.Image;

namespace DrawView_CommonLib
{
    /// <summary>
    /// Apart from the private constructor, the only instance member is ReadXML; everything else is
    /// static and can be called without GetInstance.
    /// </summary>
    public class CommonMethod
    {
        #region -- instance --

        /// <summary>
        /// Stays null until the first GetInstance call creates the single instance.
        /// </summary>
        private static CommonMethod instance = null;
        /// <summary>
        /// Guards creation of the instance so concurrent first calls to GetInstance build only one
        /// object.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// Page counter used by InkCanvasImageSource: it is incremented before each save and
        /// becomes the JPEG file name, so successive saves write 1.jpg, 2.jpg, 3.jpg and so on;
        /// being public static, any caller can read or reset it.
        /// </summary>
        public static int PageCode = 0;

        /// <summary>
        /// Full path of the touch keyboard executable in the Tools folder under the application
        /// base directory; it is typed as object, so OpenKeyboard casts it back to string.
        /// </summary>
        private static object SoftKeyboard = AppDomain.CurrentDomain.BaseDirectory + @"Tools\BraledexTouchKeyboard.exe";
        /// <summary>
        /// Full path of the calibration executable in the same Tools folder, started by
        /// OpenCalibration.
        /// </summary>
        private static object SoftCalibration = AppDomain.CurrentDomain.BaseDirectory + @"Tools\TpCalibration.exe";
        /// <summary>
        /// Set by GetNetaddress to its download target; every download overwrites the same file.
        /// </summary>
        private static string tempImagePath = string.Empty;
        /// <summary>
        /// Timer that restores the default tooltip text and icon; SetToolTip stops it first so a
        /// pending restore cannot overwrite a newer message.
        /// </summary>
        private static DispatcherTimer timer = null;
        /// <summary>
        /// Holds the last process started by OpenKeyboard or OpenCalibration; CloseKeyboard does
        /// not use it, because its loop variable of the same name hides this field.
        /// </summary>
        private static Process pr = null;
        /// <summary>
        /// Holds the configuration last opened by GetConfigValue or SetConfigValue; each call
        /// replaces it.
        /// </summary>
        private static System.Configuration.Configuration config;

        /// <summary>
        /// Private, so the only way to get an instance is GetInstance.
        /// </summary>
        private CommonMethod()
        {
        }

        public static CommonMethod GetInstance()
        {
            // This first check skips the lock on every call after the instance exists.
            if (instance == null)
            {
                lock (_lock)
                {
                    // This second check is needed because two threads can both pass the outer
                    // check; only the first one to take the lock creates the object.
                    if (instance == null)
                    {
                        instance = new CommonMethod();
                    }
                }
            }
            return instance;
        }

        #endregion

        #region -- dpi  --

        /// <summary>
        /// Matches the Win32 POINT layout, two 32-bit integers in order, so GetCursorPos can fill
        /// it directly.
        /// </summary>
        public struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                X = x;
                Y = y;
            }
        }
        /// <summary>
        /// Returns the cursor position in physical screen pixels, not in WPF device-independent
        /// units.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetCursorPos(out POINT pt);
        //获取鼠标的位置  
        public static void GetMousePosition(ref POINT point)
        {
            // Converts the physical cursor position to device-independent units by dividing by the
            // scale factor from GetScreenDpi; for example, at 144 DPI the factor is 1.5, so a
            // physical X of 300 becomes 200. As a side effect, CommonVariable's DPI fields are
            // refreshed.
            double dpiX = 0;
            double dpiY = 0;
            bool blnResult = GetCursorPos(out point);
            GetScreenDpi(ref dpiX, ref dpiY);  //缩放比例值
            // The int casts truncate, so at a 1.25 factor a physical X of 301 gives 240 rather
            // than 240.8.
            point.X = (int)(point.X / dpiX);
            point.Y = (int)(point.Y / dpiY);
        }


        //读取XML配置
        public void ReadXML(string path)
        {

        }


        /// <summary>
        /// 获取屏幕缩放比例
        /// </summary>
        public static void GetScreenDpi(ref double dpiX, ref double dpiY)
        {
            // A Graphics object built from the zero window handle reports the desktop DPI;
            // dividing by 96 turns it into a scale factor, for example 96 gives 1.0, 120 gives
            // 1.25 and 144 gives 1.5.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = g.DpiX / 96;
                dpiY = g.DpiY / 96;
                // The factors are also stored globally so methods without ref parameters, such as
                // InkCanvasToImageBrush, can read the last measured values.
                CommonVariable.s_dpiX = dpiX;
                CommonVariable.s_dpiY = dpiY;
            }
        }

        /// <summary>
        /// 判断白板程序是否在原地址下运行
        /// </summary>
        /// <returns></returns>
        public static bool IsPathCordinate(Process p)
        {
            // Both paths are cut at their last backslash to get the folder, for example a main
            // module file name ending in App\run.exe yields the folder ending in App; the method
            // returns true only when this assembly's folder and the process's folder are identical
            // strings, compared case-sensitively.
            int mainLength = p.MainModule.FileName.LastIndexOf('\\');
            int runLength = Assembly.GetExecutingAssembly().Location.LastIndexOf('\\');
            string rundir = Assembly.GetExecutingAssembly().Location.Substring(0, runLength);
            string maindir = p.MainModule.FileName.Substring(0, mainLength);
            if (rundir != maindir)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取屏幕尺寸
        /// </summary> 
        public static void GetScreenSize()
        {
            // Only the first entry of Screen.AllScreens is measured; other monitors are ignored.
            Screen[] sc;
            sc = Screen.AllScreens;
            double dpx = 0, dpy = 0;
            GetScreenDpi(ref dpx, ref dpy);
            // The working area excludes the taskbar and is divided by the scale factor to get
            // device-independent units; for example, a working width of 1920 pixels at a 1.25
            // factor gives 1536.
            CommonVariable.s_areaWidth = sc[0].WorkingArea.Width / dpx;
            CommonVariable.s_areaHeight = sc[0].WorkingArea.Height / dpy;
            // The unscaled pixel sizes are kept alongside the scaled ones.
            CommonVariable.s_oriScreenWidth = sc[0].WorkingArea.Width;
            CommonVariable.s_oriScreenHeight = sc[0].WorkingArea.Height;
            CommonVariable.s_boundWidth = sc[0].Bounds.Width / dpx;
            CommonVariable.s_boundHeight = sc[0].Bounds.Height / dpy;
            // Below 1500 device-independent units the screen is flagged as short, for example 1920
            // pixels at a 1.5 factor gives 1280; nothing here sets the flag back to false, so a
            // wider result leaves it unchanged.
            if (CommonVariable.s_areaWidth < 1500)
                CommonVariable.s_IsShortScreen = true;
        }

        /// <summary>
        /// 获取操作系统版本
        /// </summary>
        public static void GetOSystem()
        {
            // Builds a Major.Minor string; versions listed in neither group, such as 6.3, leave
            // s_IsHighVersion unchanged.
            string strVersion = Environment.OSVersion.Version.Major + "." + Environment.OSVersion.Version.Minor;
            switch (strVersion)
            {
                // 5.x and 6.0/6.1 count as low versions; 6.2 and 10.0 count as high.
                case "5.0":
                case "5.1":
                case "5.2":
                case "6.0":
                case "6.1":
                    CommonVariable.s_IsHighVersion = false;
                    break;
                case "6.2":
                case "10.0":
                    CommonVariable.s_IsHighVersion = true;
                    break;
            }
        }

        public static string DateFormatString(object dTime)
        {
            DateTime d;
            try
            {
                // Values that cannot be converted are logged and yield an empty string; a null
                // argument converts to DateTime.MinValue and so ends up in the short-date branch.
                d = Convert.ToDateTime(dTime);
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
                return "";
            }
            // A date in the future gives a negative span that fails every test below and returns
            // an empty string.
            TimeSpan span = DateTime.Now - d;

            // The thresholds are checked from largest to smallest, so the first match wins: 40
            // days gives the one-month label, 10 days the one-week label, and 3.7 days gives a "3
            // days ago" label through Math.Floor.
            if (span.TotalDays > 60)
            {
                return d.ToShortDateString();
            }
            else if (span.TotalDays > 30)
            {
                return ("1个月前");
            }
            else if (span.TotalDays > 14)
            {
                return ("2周前");
            }
            else if (span.TotalDays > 7)
            {
                return ("1周前");
            }
            else if (span.TotalDays > 1)
            {
                return string.Format("{0}天前", (int)Math.Floor(span.TotalDays));
            }
            else if (span.TotalHours > 1)
            {
                // Spans of more than one hour but at most one day report whole hours, for example
                // 5.9 hours gives 5.
                return string.Format("{0}小时前", (int)Math.Floor(span.TotalHours));
            }
            else if (span.TotalMinutes > 1)
            {
                // Anything up to one minute falls through to an empty string.
                return string.Format("{0}分钟前", (int)Math.Floor(span.TotalMinutes));
            }
            else
                return "";
        }

        public static string FormatTotalSeconds(double totalSeconds)
        {
            // Zero, negative or NaN input returns this default unchanged.
            string Duration = "00:00";

            if (totalSeconds > 0)
            {
                // The cast drops fractional seconds; because only Hours, Minutes and Seconds are
                // used, whole days are lost, so 90000 seconds (one day and one hour) prints as
                // 01:00:00.
                TimeSpan ts = new TimeSpan(0, 0, (int)totalSeconds);

                string hs = ts.Hours.ToString().PadLeft(2, '0');
                string ms = ts.Minutes.ToString().PadLeft(2, '0');
                string ss = ts.Seconds.ToString().PadLeft(2, '0');

                // Minutes and seconds are always shown, and hours are prefixed only when non-zero:
                // 125 gives 02:05 and 3725 gives 01:02:05.
                Duration = ms + ":" + ss;
                if (int.Parse(hs) > 0)
                {
                    Duration = hs + ":" + Duration;
                }
            }
            return Duration;
        }

        /// <summary>
        /// 文件大小长度转化
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public static string FileUnitsConerter(object size)
        {
            // Unboxing needs a boxed long exactly; passing a boxed int throws an
            // InvalidCastException.
            long length = (long)size;
            EnumFileUnits units = EnumFileUnits.B;
            int i = 0;
            long num = length;
            // Each pass divides by 1024 with integer division, so fractions are lost and the
            // "0.00" format prints .00: 1536 gives 1.00 KB, and 5242880 gives 5120 and then 5,
            // which is 5.00 MB. Values under 1024 skip the loop and print in B, for example 500.00
            // B.
            while (length >= 1024 && i <= 4)
            {
                num = length / 1024;
                length = (int)num;
                i++;
            }
            // The number of divisions selects the unit through the numeric values of
            // EnumFileUnits.
            units = (EnumFileUnits)i;
            return num.ToString("0.00") + " " + units.ToString();
        }

        /// <summary>
        /// BitmapImage转换ImageBrush
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public static ImageBrush BitmapImageToImageBrush(BitmapImage bitmap)
        {
            // Wraps the bitmap in a brush with the default Fill stretch, so it scales to whatever
            // area it paints.
            return new ImageBrush { ImageSource = bitmap };
        }

        /// <summary>
        /// 获取图片的缩略图
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static ImageSource GetOriImageThumb(string filePath)
        {
            // GetThumbnailImage requires an abort delegate; ThumbnailCallback returns false,
            // meaning do not abort.
            Image.GetThumbnailImageAbort callback = new Image.GetThumbnailImageAbort(ThumbnailCallback);
            // The Bitmap keeps the file open until it is disposed below.
            Bitmap bitmap = new Bitmap(filePath);
            // The thumbnail is exactly 40 by 40 pixels whatever the source's aspect ratio, so
            // non-square images are stretched.
            Image thumbImage = bitmap.GetThumbnailImage(40, 40, callback, IntPtr.Zero);
            Bitmap thumbBitmap = new Bitmap(thumbImage);
            // GetHbitmap creates a GDI handle that the caller must free;
            // CreateBitmapSourceFromHBitmap copies the pixels into a WPF source, which is why
            // DeleteObject can release the handle right after.
            IntPtr hBitmap = thumbBitmap.GetHbitmap();
            BitmapSource source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(hBitmap);
            bitmap.Dispose();
            thumbImage.Dispose();
            thumbBitmap.Dispose();
            GC.Collect();
            return source;
        }

        /// <summary>
        /// Returning false tells GetThumbnailImage to continue.
        /// </summary>
        public static bool ThumbnailCallback()
        {
            return false;
        }

        /// <summary>
        /// 画布转换图片源
        /// </summary>
        /// <param name="cvs"></param>
        /// <param name="background"></param>
        /// <returns></returns>
        public static ImageBrush CanvasToImageBrush(InkCanvas cvs, Brush background = null)
        {
            // The background rectangle is rendered before the canvas so that the ink lies on top;
            // a null background with a null pen draws nothing, which leaves transparent pixels.
            DrawingVisual visual = new DrawingVisual();
            DrawingContext dc = visual.RenderOpen();
            dc.DrawRectangle(background, null, new Rect(new Point(0, 0), new Point(cvs.Width, cvs.Height)));
            dc.Close();
            // The canvas needs explicit Width and Height, because an auto-sized element reports
            // NaN there; at 96 DPI one pixel equals one device-independent unit, whatever the
            // screen scale.
            RenderTargetBitmap bmp = new RenderTargetBitmap((int)cvs.Width, (int)cvs.Height, 96, 96, PixelFormats.Default);
            bmp.Render(visual);
            bmp.Render(cvs);
            return new ImageBrush { ImageSource = bmp };

        }

        /// <summary>
        /// Shared by both CanvasToImageSource overloads and CanvasToImageSource2; each call
        /// replaces it, and callers receive a Clone so later calls do not alter images already
        /// returned.
        /// </summary>
        private static RenderTargetBitmap _RenderTargetBitmap;
        /// <summary>
        /// Produces an eighth-size preview: the pixel size is the canvas size cast to int and then
        /// integer-divided by 8, so a 1600 by 900 canvas gives 200 by 112 pixels.
        /// </summary>
        public static ImageSource CanvasToImageSource(InkCanvas cvs, Brush background = null)
        {
            //创建一个和canvas大小一样的rendertargetBitmap  
             _RenderTargetBitmap = new RenderTargetBitmap(
                (int)cvs.Width / 8,
                (int)cvs.Height / 8,
                //分辨率
                96,
                96,
                //像素格式
                PixelFormats.Default
                );

            //VisualBrush包含一个指定哦个对象，这里是准备渲染的元素canvas。值将为 Visual 对象的该绘图表面的全部内容提供与分辨率无关的表示形式。  
            VisualBrush vb = new VisualBrush(cvs); //创建图层  

            //创建一个visual 对象，用于呈现的矢量图形  
            //函数原型:public class DrawingVisual : ContainerVisual  
            //此类的主要目标是作为着色构造 /操作画面的集装箱。拥有的 VisualCollection ，反过来，让控制通过每个子 Visual 被渲染层次分明。  
            //特征包括性能优化呈现， Visual和 VisualCollection的使用，并能专注于直接绘制与持有的累积效果的细节。  
            DrawingVisual drawingVisual = new DrawingVisual();
            //DrawingContext对象 ，用于为接收直接的绘图命令 DrawingVisual对象。  
            //与 RenderOpen DrawingVisual的次要要素是 GetContext:=创建一个 DrawingContext获取新的形象的形式。  
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                // The VisualBrush stretches the whole canvas into this rectangle, which is where
                // the reduction by eight happens.
                dc.DrawRectangle(vb, null, new System.Windows.Rect(0, 0, cvs.Width / 8, cvs.Height / 8)); //把和手写板一样大小和位置的矩形用VisualBrush填充  
            }
            // When a background is given it is rendered into the bitmap first, and the canvas
            // image is layered over it.
            if (background != null)
            {
                DrawingVisual dv = new DrawingVisual();
                using (DrawingContext dc = dv.RenderOpen())
                {
                    dc.DrawRectangle(background, null, new System.Windows.Rect(0, 0, cvs.Width / 8, cvs.Height / 8));
                }
                _RenderTargetBitmap.Render(dv);  //visual进行呈现表示的位图。  

            }
            _RenderTargetBitmap.Render(drawingVisual);  //visual进行呈现表示的位图。  
            // The clone separates the result from the shared field, which the next capture
            // overwrites.
            return _RenderTargetBitmap.Clone();   //最后响就是渲染了  

        }

        public static void InkCanvasImageSource(InkCanvas cvs, Brush background = null, string Details = null)
        {
            // Incrementing before building the name makes the first saved page 1.jpg.
            PageCode++;

            DrawingVisual visual = new DrawingVisual();
            DrawingContext dc = visual.RenderOpen();
            dc.DrawRectangle(background, null, new Rect(new Point(0, 0), new Point(cvs.Width, cvs.Height)));
            dc.Close();
            // Same composition as CanvasToImageBrush: background first, then the canvas, at full
            // size and 96 DPI.
            RenderTargetBitmap bmp = new RenderTargetBitmap((int)cvs.Width, (int)cvs.Height, 96, 96, PixelFormats.Default);
            bmp.Render(visual);
            bmp.Render(cvs);
            cvs.InvalidateArrange();
            cvs.InvalidateMeasure();
            cvs.UpdateLayout();


            // JPEG has no alpha channel, so pass a background brush to get an opaque page instead
            // of encoding transparent areas.
            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));
            // The file is named after the current PageCode inside the Details folder; File.Create
            // overwrites any existing file of that name.
            using (FileStream file = File.Create(Details + @"\\" + PageCode.ToString() + @".jpg"))
            {
                encoder.Save(file);
                file.Dispose();
            }

        }
        /// <summary>
        /// Same eighth-size capture as the InkCanvas overload, for a plain Canvas, with the pixel
        /// format given explicitly as Pbgra32.
        /// </summary>
        public static ImageSource CanvasToImageSource(Canvas cvs, Brush background = null)
        {
            //创建一个和canvas大小一样的rendertargetBitmap  
            _RenderTargetBitmap = new RenderTargetBitmap(
                (int)cvs.Width / 8,
                (int)cvs.Height / 8,
                //分辨率
                96,
                96,
                //像素格式
                PixelFormats.Pbgra32
                );

            //VisualBrush(可视笔刷)能使用一个Visual对象来绘制一个图形，
            //可视笔刷与图形笔刷不同，即图形笔刷只能渲染矢量图，而可视笔刷可以渲染周围环境一切能呈现的图形，
            //包括所选对象的碰撞结果。就好像你对着一个桔子画了张桔子的图画。
            //VisualBrush包含一个指定哦个对象，这里是准备渲染的元素canvas。值将为 Visual 对象的该绘图表面的全部内容提供与分辨率无关的表示形式。  
            VisualBrush vb = new VisualBrush(cvs); //创建图层  

            //创建一个visual 对象，用于呈现的矢量图形  
            //函数原型:public class DrawingVisual : ContainerVisual  
            //此类的主要目标是作为着色构造 /操作画面的集装箱。拥有的 VisualCollection ，反过来，让控制通过每个子 Visual 被渲染层次分明。  
            DrawingVisual drawingVisual = new DrawingVisual();
            //DrawingContext对象 ，用于为接收直接的绘图命令 DrawingVisual对象。  
            //与 RenderOpen DrawingVisual的次要要素是 GetContext:=创建一个 DrawingContext获取新的形象的形式。  
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                dc.DrawRectangle(vb, null, new System.Windows.Rect(0, 0, cvs.Width / 8, cvs.Height / 8)); //把和手写板一样大小和位置的矩形用VisualBrush填充  
            }
            if (background != null)
            {
                DrawingVisual dv = new DrawingVisual();
                using (DrawingContext dc = dv.RenderOpen())
                {
                    dc.DrawRectangle(background, null, new System.Windows.Rect(0, 0, cvs.Width / 8, cvs.Height / 8));
                }
                _RenderTargetBitmap.Render(dv);  //visual进行呈现表示的位图。  

            }
            _RenderTargetBitmap.Render(drawingVisual);  //visual进行呈现表示的位图。  
            return _RenderTargetBitmap.Clone();   //最后响就是渲染了  
        }
        /// <summary>
        /// Captures a Canvas into a fixed 511 by 224 pixel image; the VisualBrush stretches the
        /// canvas to fit, so a canvas with a different aspect ratio is distorted.
        /// </summary>
        public static ImageSource CanvasToImageSource2(Canvas cnv, Brush background = null)
        {
            // Clipping during the capture cuts off children that extend past the canvas, so they
            // do not enlarge the area the VisualBrush scales into the output.
            cnv.ClipToBounds = true;
            cnv.UpdateLayout();
            //创建一个固定大小的rendertargetBitmap  
            _RenderTargetBitmap = new RenderTargetBitmap(
                511,
                224,
                //分辨率
                96,
                96,
                //像素格式
                PixelFormats.Pbgra32
                );

            //VisualBrush(可视笔刷)能使用一个Visual对象来绘制一个图形，
            //可视笔刷与图形笔刷不同，即图形笔刷只能渲染矢量图，而可视笔刷可以渲染周围环境一切能呈现的图形，
            //包括所选对象的碰撞结果。就好像你对着一个桔子画了张桔子的图画。
            //VisualBrush包含一个指定哦个对象，这里是准备渲染的元素canvas。值将为 Visual 对象的该绘图表面的全部内容提供与分辨率无关的表示形式。  
            VisualBrush vb = new VisualBrush(cnv); //创建图层  

            //创建一个visual 对象，用于呈现的矢量图形  
            //函数原型:public class DrawingVisual : ContainerVisual  
            //此类的主要目标是作为着色构造 /操作画面的集装箱。拥有的 VisualCollection ，反过来，让控制通过每个子 Visual 被渲染层次分明。  
            DrawingVisual drawingVisual = new DrawingVisual();
            //DrawingContext对象 ，用于为接收直接的绘图命令 DrawingVisual对象。  
            //与 RenderOpen DrawingVisual的次要要素是 GetContext:=创建一个 DrawingContext获取新的形象的形式。  
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                dc.DrawRectangle(vb, null, new System.Windows.Rect(0, 0, 511, 224)); //把和手写板一样大小和位置的矩形用VisualBrush填充  
            }
            if (background != null)
            {
                DrawingVisual dv = new DrawingVisual();
                using (DrawingContext dc = dv.RenderOpen())
                {
                    dc.DrawRectangle(background, null, new System.Windows.Rect(0, 0, 511, 224));
                }
                _RenderTargetBitmap.Render(dv);  //visual进行呈现表示的位图。  

            }
            _RenderTargetBitmap.Render(drawingVisual);  //visual进行呈现表示的位图。  

            ImageSource imagesource = _RenderTargetBitmap.Clone();   //最后响就是渲染了  

            // Clipping is set back to false afterwards whatever its value was before the call.
            cnv.ClipToBounds = false;
            cnv.UpdateLayout();

            return imagesource;
        }

        /// <summary>
        /// 根据路径获取网络图片
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static ImageSource GetNetaddress(string filePath)
        {
            // Downloads the URL into a single temporary file and loads it through
            // GetBitmapImageByPath; a null or empty path, or any network, file or decode error,
            // yields null.
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    return null;
                }
                // The name is fixed, so each download overwrites the previous one whatever the
                // real image format.
                tempImagePath = CommonVariable.s_TempFilePath + @"\NetTemp.jpg";
                using (WebResponse response = WebRequest.Create(filePath).GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (FileStream fileStream = new FileStream(tempImagePath, FileMode.Create, FileAccess.Write))
                {
                    // Copies in 512-byte chunks until Read returns 0, which marks the end of the
                    // response stream.
                    byte[] buffer = new byte[512];
                    int c = 0;
                    while ((c = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        fileStream.Write(buffer, 0, c);
                    }
                }

                // Loading through a byte copy means the temporary file is not held open and can be
                // overwritten by the next download.
                return GetBitmapImageByPath(tempImagePath);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Renders only the ink strokes, over an optional bitmap stretched to the canvas size;
        /// child elements placed on the InkCanvas are not part of the image.
        /// </summary>
        public static ImageSource InkCanvasToImageBrush(InkCanvas cvs, Bitmap bitmap = null)
        {
            //创建一个和canvas大小和分辨率一样的rendertargetBitmap  
            RenderTargetBitmap r_bit = new RenderTargetBitmap(
                (int)cvs.Width,
                (int)cvs.Height,
                ////实际分辨率
                CommonVariable.s_dpiX * 100,
                CommonVariable.s_dpiY * 100,
                //像素格式
                PixelFormats.Pbgra32
                );

            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext dc = drawingVisual.RenderOpen();
            if (bitmap != null)
            {
                Brush brush = BitmapHelp.BitmapToImageBrush(bitmap);
                dc.DrawRectangle(brush, null, new Rect(new Point(0, 0), new Point(cvs.Width, cvs.Height)));
            }
            // StrokeCollection.Draw writes each stroke into the drawing context in collection
            // order, so later strokes cover earlier ones.
            cvs.Strokes.Draw(dc);
            dc.Close();

            r_bit.Render(drawingVisual);
            return r_bit;
        }


        /// <summary>
        /// Only the optional bitmap is drawn; the canvas supplies just the size and DPI, and a null
        /// bitmap yields an empty transparent image.
        /// </summary>
        public static ImageSource InkCanvasToImageBrush(Canvas cvs, Bitmap bitmap = null)
        {
            //创建一个和canvas大小和分辨率一样的rendertargetBitmap  
            RenderTargetBitmap r_bit = new RenderTargetBitmap(
                (int)cvs.Width,
                (int)cvs.Height,
                ////实际分辨率
                CommonVariable.s_dpiX * 100,
                CommonVariable.s_dpiY * 100,
                //像素格式
                PixelFormats.Pbgra32
                );

            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext dc = drawingVisual.RenderOpen();
            if (bitmap != null)
            {
                Brush brush = BitmapHelp.BitmapToImageBrush(bitmap);
                dc.DrawRectangle(brush, null, new Rect(new Point(0, 0), new Point(cvs.Width, cvs.Height)));
            }
            dc.Close();

            r_bit.Render(drawingVisual);
            return r_bit;
        }


        /// <summary>
        /// 保存图像
        /// </summary>
        /// <param name="bitmapImage"></param>
        /// <param name="filePath"></param>
        public static void SaveBitmapImageIntoFile(BitmapImage bitmapImage, string filePath)
        {
            // Writes the image as PNG, replacing any existing file at the path.
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
            {
                encoder.Save(fileStream);
                fileStream.Dispose();
            }
            GC.Collect();
        }

        /// <summary>
        /// Writes the image as JPEG and replaces any existing file; a null source returns without
        /// writing, and errors are logged rather than thrown, using the inner exception's Source
        /// when there is one.
        /// </summary>
        public static void SaveWriteableBitmap(BitmapImage source, string filePath)
        {
            if (source == null)
            {
                return;
            }
            try
            {
                JpegBitmapEncoder jpegBitmapEncoder = new JpegBitmapEncoder();
                jpegBitmapEncoder.Frames.Add(BitmapFrame.Create(source));
                using (Stream stream = new FileStream(filePath, FileMode.Create))
                {
                    jpegBitmapEncoder.Save(stream);
                    stream.Dispose();
                }
                jpegBitmapEncoder = null;
                GC.Collect();
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.InnerException != null ? ex.InnerException.Source : ex.Message);
            }
        }

        /// <summary>
        /// Its body is identical to SaveWriteableBitmap: same JPEG encoding, overwrite and logging
        /// behaviour.
        /// </summary>
        public static void SaveWriteableBitmapExists(BitmapImage source, string filePath)
        {
            if (source == null)
            {
                return;
            }
            try
            {
                JpegBitmapEncoder jpegBitmapEncoder = new JpegBitmapEncoder();
                jpegBitmapEncoder.Frames.Add(BitmapFrame.Create(source));
                using (Stream stream = new FileStream(filePath, FileMode.Create))
                {
                    jpegBitmapEncoder.Save(stream);
                    stream.Dispose();
                }
                jpegBitmapEncoder = null;
                GC.Collect();
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.InnerException != null ? ex.InnerException.Source : ex.Message);
            }
        }

        /// <summary>
        /// Returns the encoded bytes from the image's source stream, not decoded pixels; images
        /// loaded from a URI, or whose stream is null or empty, give null, and so does any error.
        /// </summary>
        public static byte[] bitmapimagetobytearray(BitmapImage bmp)
        {
            byte[] data = null;
            try
            {
                Stream stream = bmp.StreamSource;
                if ((stream != null) && (stream.Length > 0))
                {
                    // Rewinds first because decoding has already read the stream to its end.
                    stream.Position = 0;
                    using (BinaryReader br = new BinaryReader(stream))
                    {
                        data = br.ReadBytes((int)stream.Length);
                        br.Dispose();
                    }
                    // The source stream is disposed here, so a second call on the same image fails
                    // inside the try and returns null.
                    stream.Dispose();
                }
            }
            catch { }
            return data;
        }

        /// <summary> 
        /// BitMap 转 BitmapImage 
        /// </summary> 
        /// <param name="ImageOriginal"></param> 
        /// <returns></returns> 
        public static BitmapImage ToBitmapImage(System.Drawing.Bitmap ImageOriginal)
        {
            // Copies the bitmap, encodes it as PNG in memory and decodes it into a WPF image;
            // OnLoad decodes during EndInit, so the stream can be disposed when the using block
            // ends.
            Bitmap ImageNow = new Bitmap(ImageOriginal);
            BitmapImage bitmapImage = new BitmapImage();
            using (MemoryStream stream = new MemoryStream())
            {
                ImageNow.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = stream;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                // Freezing makes the image read-only and usable from threads other than the one
                // that created it.
                bitmapImage.Freeze();
            }
            return bitmapImage;
        }

        /// <summary>
        /// 使用 FileStream 打开图片防止被占用
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static System.Windows.Media.Imaging.BitmapImage GetBitmapImageByPath(string filePath)
        {
            // Reads the whole file into memory and closes the reader before decoding, so the file
            // stays unlocked; a missing file makes File.Open throw.
            BinaryReader binReader = new BinaryReader(System.IO.File.Open(filePath, System.IO.FileMode.Open,
            System.IO.FileAccess.Read));
           
            System.IO.FileInfo info = new System.IO.FileInfo(filePath);
            byte[] data = binReader.ReadBytes((int)info.Length);
            binReader.Close();
            System.Windows.Media.Imaging.BitmapImage bitmap = new System.Windows.Media.Imaging.BitmapImage();
            bitmap.BeginInit();
            // The MemoryStream is left open because, with the default cache option, the image may
            // read from it after EndInit.
            bitmap.StreamSource = new System.IO.MemoryStream(data);
            bitmap.EndInit();
            return bitmap;
        }

        public static System.Windows.Media.Imaging.BitmapImage LoadBitmapImageFromFile(string filepath)
        {
            // Same byte-copy loading as GetBitmapImageByPath, so the file stays unlocked after the
            // call.
            BinaryReader binReader = new BinaryReader(System.IO.File.Open(filepath, System.IO.FileMode.Open,
              System.IO.FileAccess.Read));
            System.IO.FileInfo info = new System.IO.FileInfo(filepath);
            byte[] data = binReader.ReadBytes((int)info.Length);
            binReader.Close();
            System.Windows.Media.Imaging.BitmapImage bitmap = new System.Windows.Media.Imaging.BitmapImage();
            bitmap.BeginInit();
            bitmap.StreamSource = new System.IO.MemoryStream(data);
            bitmap.EndInit();
            return bitmap;
        }

        /// <summary>
        /// 使用 FileStream 打开图片防止被占用
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static BitmapImage GetBitmapImageByPathForWord(string filePath, int height)
        {
            // A missing file returns a BitmapImage that was never initialised.
            BitmapImage img = new BitmapImage();
            if (System.IO.File.Exists(filePath))
            {
                Image sourceImage = Image.FromFile(filePath);
                img.BeginInit();
                img.CacheOption = BitmapCacheOption.OnLoad;
                // The decode size comes from the target height and the file's resolution: an 800
                // by 600 image at 96 DPI with height 100 gives a width of (800*100*96/100)/600 =
                // 128 and a height of 100*96/100 = 96, which keeps the 4:3 ratio.
                img.DecodePixelWidth = (int)((sourceImage.Width * height) * sourceImage.HorizontalResolution / 100) / sourceImage.Height;
                img.DecodePixelHeight = (int)(height * sourceImage.VerticalResolution / 100);
                // Image.FromFile holds the file open, so it is disposed before the bytes are read
                // again for decoding.
                sourceImage.Dispose();

                using (Stream ms = new MemoryStream(File.ReadAllBytes(filePath)))
                {
                    // OnLoad, set above, decodes during EndInit, so the stream can be closed right
                    // after and the frozen image stands alone.
                    img.StreamSource = ms;
                    img.EndInit();
                    img.Freeze();
                    ms.Dispose();
                    ms.Close();
                }

            }
            return img;
        }

        public static ImageSource ChangeBitmapToImageSource(Bitmap bitmap)
        {
            // The GDI handle from GetHbitmap is freed once WPF has copied the pixels; if
            // DeleteObject fails, the Win32Exception carries the last error, which SetLastError on
            // the import keeps.
            IntPtr hBitmap = bitmap.GetHbitmap();

            ImageSource wpfBitmap = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            if (!DeleteObject(hBitmap))
            {
                throw new Win32Exception();
            }
            return wpfBitmap;
        }


        /// <summary>
        /// Frees the GDI bitmap handles made by GetHbitmap in GetOriImageThumb and
        /// ChangeBitmapToImageSource.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);

        public static BitmapImage BitmapToBitmapImage(Bitmap bitmap)
        {
            // The PNG stream stays referenced as the image source and is not disposed, because
            // with the default cache option decoding can happen after EndInit; the result is not
            // frozen, so it belongs to the calling thread.
            MemoryStream ms = new MemoryStream();
            bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = ms;
            image.EndInit();
            return image;
        }

        public static void OpenKeyboard()
        {
            try
            {
                // The keyboard is started only if its executable exists; start errors are logged,
                // not thrown.
                if (File.Exists((string)SoftKeyboard))
                {
                    pr = Process.Start((string)SoftKeyboard);
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        public static void CloseKeyboard()
        {
            // Kills every running process whose lower-cased name matches the keyboard's name,
            // whoever started it; ProcessName normally has no extension, and the second comparison
            // also covers a name that ends in .exe.
            Process[] processes = Process.GetProcesses();
            foreach (Process pr in processes)
            {
                // The try is per process, so a process that cannot be read or killed is logged and
                // the loop continues with the rest.
                try
                {
                    string str = pr.ProcessName.ToLower().Trim();
                    if (str == "braledextouchkeyboard" || str == "braledextouchkeyboard.exe")
                    {
                        pr.Kill();
                    }
                }
                catch (Exception ex)
                {
                    DrawViewLog.WriteLog(ex.Message);
                }
            }
        }

        public static void OpenCalibration()
        {
            try
            {
                // Started only if the calibration executable exists; errors are logged.
                if (File.Exists((string)SoftCalibration))
                {
                    pr = Process.Start((string)SoftCalibration);
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 获得左标签位置
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xPosition"></param>
        public static void GetLeftPosition(FrameworkElement element, out double xPosition)
        {
            // An element with no parent, or whose parent's type name is WS_DrawableCanvas3DGrid,
            // uses the InkCanvas Left property, and any other element uses Canvas Left; the two
            // are separate attached properties, so a value set by one branch is not seen by the
            // other, and an unset value reads as NaN.
            if (element.Parent == null || element.Parent.GetType().Name == "WS_DrawableCanvas3DGrid")
                xPosition = InkCanvas.GetLeft(element);  //获得左标签位置
            else
                xPosition = Canvas.GetLeft(element);
        }

        /// <summary>
        /// 获取上标签位置
        /// </summary>
        /// <param name="element"></param>
        /// <param name="yPosition"></param>
        public static void GetTopPosition(FrameworkElement element, out double yPosition)
        {
            // Uses the same parent test as GetLeftPosition, so reads and writes made through these
            // helpers use the same attached property.
            if (element.Parent == null || element.Parent.GetType().Name == "WS_DrawableCanvas3DGrid")
                yPosition = InkCanvas.GetTop(element); //获得上标签位置
            else
                yPosition = Canvas.GetTop(element);
        }

        /// <summary>
        /// 获取标签位置对象
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xPosition"></param>
        /// <param name="yPosition"></param>
        public static void GetPosition(FrameworkElement element, out double xPosition, out double yPosition)
        {
            // Reads both coordinates with a single parent test, giving the same results as
            // GetLeftPosition and GetTopPosition together.
            if (element.Parent == null || element.Parent.GetType().Name == "WS_DrawableCanvas3DGrid")
            {
                xPosition = InkCanvas.GetLeft(element); //获得左标签位置
                yPosition = InkCanvas.GetTop(element); //获得上标签位置
            }
            else
            {
                xPosition = Canvas.GetLeft(element);
                yPosition = Canvas.GetTop(element);
            }
        }

        /// <summary>
        /// 设置左标签位置
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xPosition"></param>
        public static void SetLeftPosition(FrameworkElement element, double xPosition)
        {
            // An element positioned before it has a parent gets the InkCanvas value; if it is
            // later added to some other parent, the Canvas branch will not see that value.
            if (element.Parent == null || element.Parent.GetType().Name == "WS_DrawableCanvas3DGrid")
                InkCanvas.SetLeft(element, xPosition);  //设置左标签位置
            else
                Canvas.SetLeft(element, xPosition);
        }

        /// <summary>
        /// 设置上标签位置
        /// </summary>
        /// <param name="element"></param>
        /// <param name="yPosition"></param>
        public static void SetTopPosition(FrameworkElement element, double yPosition)
        {
            // Mirrors GetTopPosition, so a value written here is read back by it while the parent
            // stays the same.
            if (element.Parent == null || element.Parent.GetType().Name == "WS_DrawableCanvas3DGrid")
                InkCanvas.SetTop(element, yPosition); //设置上标签位置
            else
                Canvas.SetTop(element, yPosition);
        }

        /// <summary>
        /// 设置标签位置对象
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xPosition"></param>
        /// <param name="yPosition"></param>
        public static void SetPosition(FrameworkElement element, double xPosition, double yPosition)
        {
            // Sets both coordinates through one parent test, matching GetPosition.
            if (element.Parent == null || element.Parent.GetType().Name == "WS_DrawableCanvas3DGrid")
            {
                InkCanvas.SetLeft(element, xPosition); //设置左标签位置
                InkCanvas.SetTop(element, yPosition); //设置上标签位置
            }
            else
            {
                Canvas.SetLeft(element, xPosition);
                Canvas.SetTop(element, yPosition);
            }
        }


        /// <summary>
        /// 计算两点之间的距离
        /// </summary>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        /// <param name="endX"></param>
        /// <param name="endY"></param>
        /// <returns></returns>
        public static double CalculateLineLength(double startX, double startY, double endX, double endY)
        {
            // Gives the Euclidean distance, for example (0,0) to (3,4) gives 5.
            double OA = Math.Abs(startX - endX);
            double AB = Math.Abs(startY - endY);
            return Math.Pow(OA * OA + AB * AB, 0.5);
        }

        /// <summary>
        /// 检测点是否在线段的区域范围内
        /// </summary>
        ///<param name="target">要检测的点</param>
        /// <param name="start">线段起点</param>
        /// <param name="end">线段结束点</param>
        /// <returns>是否在线段的范围内</returns>
        public static bool PointBelongLine(Point target, Point start, Point end, double range = 0.0)
        {
            // 垂足在线外
            var r = (end.X - start.X) * (target.X - start.X) + (end.Y - start.Y) * (target.Y - start.Y);
            // r is the dot product of the segment vector and the start-to-target vector; r <= 0
            // means the perpendicular foot lies at or before start, and a zero-length segment also
            // gives 0 here, so it returns false without dividing by zero.
            if (r <= 0)
            {
                return false;
            }
            var dd = (end.X - start.X) * (end.X - start.X) + (end.Y - start.Y) * (end.Y - start.Y);
            // dd is the squared segment length; r >= dd means the foot lies at or beyond end, so
            // points opposite either endpoint exactly return false.
            if (r >= dd)
            {
                return false;
            }
            // rd is the fraction along the segment where the foot lies. For start (0,0), end
            // (10,0) and target (4,2): r is 40, dd is 100, rd is 0.4, the foot is (4,0) and the
            // distance is 2, so the result is true only if range is at least 2; with the default
            // range of 0, only exactly collinear points match.
            var rd = r / dd;
            var px = start.X + (end.X - start.X) * rd;
            var py = start.Y + (end.Y - start.Y) * rd;
            var dist = Math.Sqrt((target.X - px) * (target.X - px) + (py - target.Y) * (py - target.Y));

            return dist <= range;
        }


        /// <summary>
        /// 依据点位置判断当前点在该直线上方/下方/直线上
        /// 从直线起点看向直线终点 垂直方向为正距离，水平方向为负距离
        /// < 0 点位于左侧(上方)
        ///== 0 点位于直线上
        /// > 0 点位于右侧(下方)
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="target"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public static double PointOnLine(Point target, Point start, Point end, double range = 0.0)
        {
            //使用精度修复提高点线判断准确度 
            double A = Math.Round(end.Y - start.Y, 2);
            // Builds the line equation Ax+By+C = 0 through start and end and evaluates it at
            // target, rounding each term and the result to two places so tiny floating errors read
            // as 0. For start (0,0) and end (10,0), A is 0, B is -10 and C is 0, so target (5,3)
            // returns -30 and (5,-3) returns 30; the range parameter is not read.
            double B = Math.Round(start.X - end.X, 2);
            double C = Math.Round(end.X * start.Y - start.X * end.Y, 2);
            // < 0 点位于左侧(上方)
            //== 0 点位于直线上
            // > 0 点位于右侧(下方)
            return Math.Round(target.X * A + target.Y * B + C, 2);
        }


        /// <summary>
        /// 计算一个矩形的四个角的坐标点
        /// </summary>
        /// <param name="rect">需要处理的矩形</param>
        /// <param name="point1">左上方的点</param>
        /// <param name="point2">右上方的点</param>
        /// <param name="point3">左下方的点</param>
        /// <param name="point4">右下方的点</param>
        public static void CaculatePoint(Rect rect, ref Point point1, ref Point point2, ref Point point3, ref Point point4)
        {
            // For Rect(10,20,30,40) the corners come out as (10,20), (40,20), (10,60) and (40,60),
            // in the order top-left, top-right, bottom-left, bottom-right.
            point1.X = rect.X;
            point1.Y = rect.Y;
            point2.X = rect.X + rect.Width;
            point2.Y = rect.Y;
            point3.X = rect.X;
            point3.Y = rect.Y + rect.Height;
            point4.X = rect.X + rect.Width;
            point4.Y = rect.Y + rect.Height;
        }

        /// <summary>
        /// 求两个矩的并集
        /// </summary>
        /// <param name="rec1"></param>
        /// <param name="rec2"></param>
        /// <returns></returns>
        public static Rect GetUnionRect(Rect rec1, Rect rec2)
        {
            // An empty rectangle is skipped so the other is returned as it is; if both are empty,
            // rec2, which is empty, is returned.
            if (rec1.IsEmpty)
            {
                return rec2;
            }
            if (rec2.IsEmpty)
            {
                return rec1;
            }
            return Rect.Union(rec1, rec2);
        }

        /// <summary>
        /// 连接USB设备
        /// </summary>
        /// <returns></returns>
        public static bool BeConnectUsb()
        {
            // Closes any open device first, then tries each PID/VID pair in list order until one
            // opens; s_IsOpenDevice records the outcome, and an empty list returns false.
            CommonMethod.tAccessUSB.CloseDevice();

            foreach (PIDVID pidvid in pidvidList)
            {
                if (!CommonMethod.tAccessUSB.DeviceOpened)
                {
                    CommonMethod.tAccessUSB.OpenDevice(pidvid.VID, pidvid.PID);
                }
                if (CommonMethod.tAccessUSB.DeviceOpened)
                {
                    CommonVariable.s_IsOpenDevice = true;
                    return true;
                }
            }
            CommonVariable.s_IsOpenDevice = false;
            return false;
        }

        /// <summary>
        /// Candidate device IDs for BeConnectUsb, holding one pair; being public static, entries
        /// can be added before connecting.
        /// </summary>
        public static List<PIDVID> pidvidList = new List<PIDVID>
        {
            new PIDVID()
            {
                PID = 8,
                VID = 5119
            }
        };

        /// <summary>
        /// The single device accessor shared by every call; BeConnectUsb uses only CloseDevice,
        /// OpenDevice and DeviceOpened on it.
        /// </summary>
        public static Calibration.AccessUSB tAccessUSB = new Calibration.AccessUSB();

        /// <summary>
        /// 判断是否已激活
        /// </summary>
        /// <returns></returns>
        public static bool IsActivate()
        {
            // Refreshes s_MacID first so the comparison uses the current first interface address.
            // Name and Key are read from an XML file in the user's Documents folder, and a missing
            // file or tag leaves them empty.
            GetMacID();
            string key = string.Empty;
            string name = string.Empty;
            XmlDocument doc = new XmlDocument();
            string xmlUrl = Environment.GetFolderPath(Environment.SpecialFolder.Personal).Trim() + @"\Hiteach_Register.xml";
            if (File.Exists(xmlUrl))
            {
                try
                {
                    doc.Load(xmlUrl);
                    name = doc.GetElementsByTagName("Name")[0].InnerText;
                    key = doc.GetElementsByTagName("Key")[0].InnerText;//产品key
                }
                catch { }
            }
            // Activation needs both values non-empty, and then Name must either equal s_MacID or
            // be exactly 16 characters long; the result is also stored in s_IsActivate for
            // IsCanEngine.
            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(name))
            {
                if (name == CommonVariable.s_MacID) // mac 地址注册
                {
                    CommonVariable.s_IsActivate = true;
                    return true;
                }
                else if (name.Length == 16)// 注册码注册
                {
                    CommonVariable.s_IsActivate = true;
                    return true;
                }
            }
            CommonVariable.s_IsActivate = false;
            return false;
        }

        /// <summary>
        /// 获取cpuID
        /// </summary>
        /// <returns></returns>
        public static void GetCpuID()
        {
            string cpuId = "";
            try
            {
                // Queries Win32_Processor through WMI; with several processor instances the last
                // UniqueId wins, and a null value or any WMI error falls back to a fixed string.
                ManagementClass mc = new ManagementClass("Win32_Processor");
                foreach (ManagementObject mo in mc.GetInstances())
                {
                    cpuId = mo.Properties["UniqueId"].Value.ToString();
                }
            }
            catch
            {
                cpuId = "Braledex";
            }
            CommonVariable.s_CpuID = cpuId;
        }

        /// <summary>
        /// 获取Mac ID
        /// </summary>
        /// <returns></returns>
        public static void GetMacID()
        {
            // Starts from a fixed fallback string that is kept if enumeration throws or finds no
            // interfaces.
            string macAddress = "Braledex";
            try
            {
                NetworkInterface[] electedNetworkInterfaceAry = NetworkInterface.GetAllNetworkInterfaces();
                for (int i = 0; i < electedNetworkInterfaceAry.Length; i++)
                {
                    // Only the first interface returned is used, since the loop breaks at once;
                    // BitConverter.ToString formats the bytes as hyphen-separated uppercase hex
                    // pairs, and an interface with no physical address gives an empty string.
                    macAddress = BitConverter.ToString(electedNetworkInterfaceAry[i].GetPhysicalAddress().GetAddressBytes());
                    break;
                }
            }
            catch (Exception)
            {

            }
            CommonVariable.s_MacID = macAddress;
        }

        /// <summary>
        /// 启动外部程序
        /// </summary>
        ///<param name="fileName">外部程序路径</param>
        public static bool StartProcess(string fileName)
        {
            // Returns false for a missing file; otherwise it starts the file through the shell, so
            // documents open in their associated program, and exceptions from Start reach the
            // caller.
            if (!System.IO.File.Exists(fileName))
            {
                return false;
            }
            else
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo(fileName);
                processStartInfo.UseShellExecute = true;
                Process process = new Process();
                process.StartInfo = processStartInfo;
                process.Start();
                return true;
            }
        }

        public static void StartProcess(object fileName)
        {
            // Accepts an object argument; anything that is not a string, or a path that does not
            // exist, is ignored without error.
            string FileName = fileName as string;
            if (FileName != null && System.IO.File.Exists(FileName))
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo(FileName);
                processStartInfo.UseShellExecute = true;
                Process process = new Process();
                process.StartInfo = processStartInfo;
                process.Start();
            }
        }

        public static bool IsCanEngine()
        {
            // Returns the flag last stored by IsActivate; no registration check is run here.
            return CommonVariable.s_IsActivate;
        }


        /// <summary>
        /// 从当前 UIElement 递归返回可视化树
        /// </summary>
        public static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            // Starts with the element itself, so an element that is already a T is returned; the
            // climb stops with null when a parent is not a UIElement or the root is passed, and a
            // null argument returns null at once.
            UIElement parent = element;
            while (parent != null)
            {
                T correctlyTyped = parent as T;
                if (correctlyTyped != null)
                    return correctlyTyped;
                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }
            return null;
        }

        /// <summary>
        /// 获取当前选定控件
        /// </summary>
        public static T GetElementUnderMouse<T>() where T : UIElement
        {
            // When the element under the mouse is a ContentElement rather than a UIElement, the
            // cast gives null and so does the result.
            return FindVisualParent<T>(Mouse.DirectlyOver as UIElement);
        }

        /// <summary>
        /// 获取注册信息
        /// </summary>
        public static Register GetRegisterInfo()
        {
            // Returns a new Register even when the file is missing or unreadable; fields read
            // before a failing tag stay set, so a bad InstalledTime still leaves Name and Keys
            // filled while IsUsed keeps its default.
            Register model = new Register();
            string filePath = CommonVariable.S_MyDocumentFilePath + @"\Hiteach_Register.xml";
            XmlDocument docNode = new XmlDocument();
            if (System.IO.File.Exists(filePath))
            {
                try
                {
                    docNode.Load(filePath);
                    model.Name = docNode.GetElementsByTagName("Name")[0].InnerText;
                    model.Keys = docNode.GetElementsByTagName("Key")[0].InnerText;//产品key
                    model.InstalledTime = Convert.ToDateTime(docNode.GetElementsByTagName("InstalledTime")[0].InnerText);//安装时间
                    model.IsUsed = Convert.ToBoolean(docNode.GetElementsByTagName("IsUsed")[0].InnerText);//是否已使用
                }
                catch
                {
                }
            }
            return model;
        }

        /// <summary>
        /// 设置软件已使用标记
        /// </summary>
        /// <returns></returns>
        public static void SetRegisterInfo()
        {
            XmlDocument docNode = new XmlDocument();
            docNode.Load(CommonVariable.S_MyDocumentFilePath + @"\Hiteach_Register.xml");
            // Writes "True" into the fourth child of the root element by position, not by tag
            // name, which GetRegisterInfo reads back as IsUsed via Convert.ToBoolean; the file
            // must exist and have at least four children, and no errors are caught here.
            docNode.DocumentElement.FirstChild.NextSibling.NextSibling.NextSibling.InnerText = "True";
            docNode.Save(CommonVariable.S_MyDocumentFilePath + @"\Hiteach_Register.xml");
        }

        public static string GetConfigValue(string key)
        {
            try
            {
                string result = string.Empty;
                // OpenExeConfiguration opens the .config file that belongs to the given executable
                // path under s_TempFilePath; an absent key and any failure both return an empty
                // string, so the two cannot be told apart.
                config = ConfigurationManager.OpenExeConfiguration(CommonVariable.s_TempFilePath + "/xxxUninstaller.exe");//获得配置文件的全路径 
                if (config.AppSettings.Settings[key] != null)
                {
                    result = config.AppSettings.Settings[key].Value;
                }
                return result;
            }
            catch
            {
                return string.Empty;
            }
        }

        public static bool SetConfigValue(string key, string value)
        {
            try
            {
                // Updates the key if present, otherwise adds it, then saves only modified
                // settings; any exception gives false.
                config = System.Configuration.ConfigurationManager.OpenExeConfiguration(CommonVariable.s_TempFilePath + "/xxxUninstaller.exe");//获得配置文件的全路径 
                if (config.AppSettings.Settings[key] != null)
                {
                    config.AppSettings.Settings[key].Value = value;
                }
                else
                {
                    config.AppSettings.Settings.Add(key, value);
                }
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");//重新加载新的配置文件 
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 显示提示框
        /// </summary>
        /// <param name="tool_title"></param>
        /// <param name="tool_icon"></param>
        public static void SetToolTip(string tool_title, ImageSource tool_icon)
        {
            try
            {
                // Stopping the restore timer first keeps a previous message's restore from
                // replacing this one while it is shown.
                if (timer != null)
                {
                    timer.Stop();
                }
                // Without the label nothing is shown; the icon and the label's parent are used
                // without null checks, so a failure there is swallowed by the outer catch.
                if (CommonVariable.lbltool == null)
                {
                    return;
                }
                FrameworkElement spparent = (CommonVariable.lbltool.Parent as FrameworkElement);
                CommonVariable.lbltool.Visibility = Visibility.Visible;
                CommonVariable.lbltool.Content = tool_title;
                ImageBrush tool_icon_temp = new ImageBrush(tool_icon);
                tool_icon_temp.Stretch = Stretch.Uniform;
                CommonVariable.icontool.Margin = new Thickness(16, 4, 16, 4);
                CommonVariable.icontool.Visibility = Visibility.Visible;
                CommonVariable.icontool.Fill = tool_icon_temp;
                //计算宽度
                double width = GetTextDisplayWidthHelper.GetTextDisplayWidth(CommonVariable.lbltool, tool_title) + 40 + 16 + 16;
                spparent.Width = width;
                var newStoryboard = new Storyboard();
                //设置动画
                var to = new Thickness(0, 0, 0, 0);
                var from = new Thickness(240, 0, 0, 0);
                var targetProperty = FrameworkElement.MarginProperty;
                // Slides the label's margin from 240 on the left to 0 over two seconds;
                // FillBehavior.Stop drops the animated value when it ends, so the margin returns
                // to its base value.
                ThicknessAnimation image_ta = new ThicknessAnimation(from, to, new System.Windows.Duration(TimeSpan.FromSeconds(2.0)));
                image_ta.FillBehavior = FillBehavior.Stop;
                // No target object is set, so BeginStoryboard on the label animates the label
                // itself.
                Storyboard.SetTargetProperty(image_ta, new PropertyPath(targetProperty));
                newStoryboard.Children.Add(image_ta);
                newStoryboard.Completed += (a, e) =>
                {
                    newStoryboard.Stop();
                    // A new timer is created after each slide and fires once two seconds later, so
                    // a message stays for about four seconds before the default text and icon come
                    // back.
                    timer = new DispatcherTimer();
                    timer.Interval = TimeSpan.FromMilliseconds(2000);//设置计时的时间间隔 
                    timer.Tick += (sender, b) =>
                    {
                        if (timer.IsEnabled)
                        {
                            CommonVariable.lbltool.Content = CommonVariable.lbltext;
                            ImageBrush icon_temp = new ImageBrush(CommonVariable.iconsource);
                            icon_temp.Stretch = Stretch.Uniform;
                            CommonVariable.icontool.Fill = icon_temp;
                            double w = GetTextDisplayWidthHelper.GetTextDisplayWidth(CommonVariable.lbltool, CommonVariable.lbltext);
                            double width_temp = w + 40 + 16 + 16;
                            spparent.Width = width_temp;
                            // Centres the icon within a minimum width of 220: text 80 wide gives a
                            // width of 152, so 220 is used and the padding is (220-80-40-16)/2 =
                            // 42; when the width is 220 or more the padding is (72-56)/2 = 8.
                            double padding = ((spparent.Width < 220 ? 220 : width_temp) - w - 40 - 16) / 2;
                            CommonVariable.icontool.Margin = new Thickness(padding, 4, 16, 4);
                            // Stopping on the first tick makes the restore run once.
                            timer.Stop();
                        }
                    };
                    timer.Start();
                };
                CommonVariable.lbltool.BeginStoryboard(newStoryboard);
            }
            catch { }
        }

        /// <summary>
        /// Each value equals the number of 1024 divisions made in FileUnitsConerter, so the cast
        /// there picks the matching unit name.
        /// </summary>
        public enum EnumFileUnits
        {
            B = 0,
            KB = 1,
            MB = 2,
            GB = 3,
            TB = 4
        }
        #endregion
    }
}
