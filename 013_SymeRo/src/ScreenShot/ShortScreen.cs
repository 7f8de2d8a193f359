/*
 * Captures screen pixels into GDI+ bitmaps and encodes bitmaps as JPEG bytes. GetFullScreenImage
 * sizes its capture from the nested ScreenResolution properties, which re-read the primary screen
 * on every access. It then draws the current mouse cursor on top and scales the result to a
 * 1280x720 thumbnail. GetFullScreen and GetAllScreen size their captures from values held in
 * CommonVariable, GetPartScreenImage grabs one screen rectangle, and ShotPartFromBitmap crops an
 * existing bitmap. Every capture method and the encoder catch all exceptions and return null, so
 * callers must check for null.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Animation;
using DrawView_CommonLib;

namespace SymeRo.ScreenShot
{
    public class ShortScreen
    {
        /// <summary>
        /// Pixel size the cursor is stretched to when it is neither Default nor IBeam; those two
        /// are always drawn at 32x32.
        /// </summary>
        public static int curWidth = 32;
        public static int curHeight = 32;
        /// <summary>
        /// Mirrors the native POINT and CURSORINFO layouts so GetCursorInfo can fill them, so field
        /// order and types must stay as they are.
        /// </summary>
        private struct POINT
        {
            public int x;
            public int y;
        }
        private struct CURSORINFO
        {
            public Int32 cbSize;
            public Int32 flags;
            public IntPtr hCursor;
            public POINT ptScreenPos;
        }


        [DllImport("user32.dll")]
        private static extern bool GetCursorInfo(out CURSORINFO pci);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap GetFullScreenImage()
        {
            Bitmap srceenImage;
            try
            {
                srceenImage = new Bitmap(ScreenResolution.screenWidth, ScreenResolution.screenHeight);
                CURSORINFO pci;
                // The native call expects cbSize to hold the struct's size before it fills in the
                // other fields.
                pci.cbSize = Marshal.SizeOf(typeof(CURSORINFO));
                GetCursorInfo(out pci);
                using (Graphics g = System.Drawing.Graphics.FromImage(srceenImage))
                {
                    // Copies the whole primary screen at its pixel size, from the screen's
                    // top-left corner to the bitmap's top-left corner.
                    g.CopyFromScreen(new System.Drawing.Point(0, 0), new System.Drawing.Point(0, 0), new System.Drawing.Size(ScreenResolution.screenWidth, ScreenResolution.screenHeight));
                    try
                    {
                        // A zero handle means there is no cursor to draw. Any error while drawing
                        // the cursor is swallowed by the inner catch, so the screenshot is still
                        // returned, just without the cursor.
                        if (pci.hCursor != System.IntPtr.Zero)
                        {
                            Cursor c = new Cursor(pci.hCursor);
                            // Default and IBeam cursors are drawn at a fixed 32x32 and any other
                            // cursor at curWidth x curHeight, both placed at ptScreenPos.
                            if (Cursors.Default == c || Cursors.IBeam == c)
                            {
                                c.DrawStretched(g, new System.Drawing.Rectangle(pci.ptScreenPos.x, pci.ptScreenPos.y, 32, 32));
                            }
                            else
                            {
                                if (c != null)
                                    c.DrawStretched(g, new System.Drawing.Rectangle(pci.ptScreenPos.x, pci.ptScreenPos.y, curWidth, curHeight));
                            }
                        }
                    }
                    catch
                    {
                    }
                    // Scales the capture to exactly 1280x720 whatever the screen's aspect ratio: a
                    // 1920x1080 screen shrinks by 2/3 on both axes, while a 1920x1200 screen is
                    // squashed to 0.6 of its height.
                    Bitmap thumbnailImg = (Bitmap)srceenImage.GetThumbnailImage(1280, 720, new Image.GetThumbnailImageAbort(ThumbnailCallback), IntPtr.Zero);
                    return thumbnailImg;
                }
            }
            catch
            {
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ThumbnailCallback()
        {
            return false;
        }

        /// <summary>
        /// The int properties are physical pixels from Windows Forms, and the double properties are
        /// WPF device-independent units from SystemParameters, so the two sets differ when display
        /// scaling is not 100%.
        /// </summary>
        public class ScreenResolution
        {
            public static int standardWidth = 1920;
            public static int standardHeight = 1040;

            private static int _screenWidth;
            private static int _screenHeight;
            private static int _workAreaWidth;
            private static int _workAreaHeight;
            private static int _taskHeight;
            private static double _displayWidth;
            private static double _displayHeight;
            private static double _displayBoundHeight;

            /// <summary>
            /// Each getter re-reads the primary screen and overwrites its backing field, so the
            /// value follows resolution changes.
            /// </summary>
            public static int screenWidth
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _screenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                    return _screenWidth;
                }
            }

            public static int screenHeight
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _screenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                    return _screenHeight;
                }
            }

            public static int workerAreaWidth
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _workAreaWidth = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                    return _workAreaWidth;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    _workAreaWidth = value;
                }
            }

            public static int workAreaHeight
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _workAreaHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                    return _workAreaHeight;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    _workAreaHeight = value;
                }
            }

            /// <summary>
            /// Screen height minus working-area height, for example 1080 - 1040 = 40. A taskbar
            /// docked at the left or right leaves the two heights equal and gives 0.
            /// </summary>
            public static int taskHeight
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _taskHeight = screenHeight - workAreaHeight;
                    return _taskHeight;
                }
            }

            /// <summary>
            /// At 150% scaling, a 1920-pixel-wide work area reads 1280 here while workerAreaWidth
            /// reads 1920.
            /// </summary>
            public static double displayWidth
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _displayWidth = System.Windows.SystemParameters.WorkArea.Width;
                    return _displayWidth;
                }
            }

            public static double displayHeight
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _displayHeight = System.Windows.SystemParameters.WorkArea.Height;
                    return _displayHeight;
                }
            }

            public static double displayBoundHeight
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _displayBoundHeight = System.Windows.SystemParameters.FullPrimaryScreenHeight;
                    return _displayBoundHeight;
                }

            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap GetFullScreen()
        {
            try
            {
                // Captures the top-left area sized by CommonVariable's stored width and height;
                // unlike GetFullScreenImage it neither draws the cursor nor scales.
                Bitmap srceenImage = new Bitmap(CommonVariable.s_oriScreenWidth, CommonVariable.s_oriScreenHeight, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(srceenImage))
                {
                    g.CopyFromScreen(0, 0, 0, 0, new System.Drawing.Size(CommonVariable.s_oriScreenWidth, CommonVariable.s_oriScreenHeight), CopyPixelOperation.SourceCopy);
                    g.Dispose();
                }
                return srceenImage;
            }
            catch (Exception)
            {
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap GetAllScreen()
        {
            try
            {
                // Each size is the bound size times its axis factor, truncated: for example 1280 x
                // 1.5 = 1920, and 720.4 x 1.5 = 1080.6 becomes 1080. The copy uses the same
                // numbers, so it fills the bitmap exactly.
                Bitmap srceenImage = new Bitmap((int)(CommonVariable.s_boundWidth * CommonVariable.s_dpiX), (int)(CommonVariable.s_boundHeight * CommonVariable.s_dpiY), PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(srceenImage))
                {
                    g.CopyFromScreen(0, 0, 0, 0, new System.Drawing.Size((int)(CommonVariable.s_boundWidth * CommonVariable.s_dpiX), (int)(CommonVariable.s_boundHeight * CommonVariable.s_dpiY)), CopyPixelOperation.SourceCopy);
                    g.Dispose();
                }
                return srceenImage;
            }
            catch (Exception)
            {
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap GetPartScreenImage(double x, double y, double width, double height)
        {
            try
            {
                // The int casts truncate toward zero, so x = 10.7 becomes 10 and width = 99.9
                // becomes 99. A width or height below 1 makes the Bitmap constructor throw, which
                // ends in the catch and returns null.
                Bitmap srceenImage = new Bitmap((int)width, (int)height, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(srceenImage))
                {
                    g.CopyFromScreen((int)x, (int)y, 0, 0, new System.Drawing.Size((int)width, (int)height), CopyPixelOperation.SourceCopy);
                    g.Dispose();
                }
                return srceenImage;
            }
            catch (Exception)
            {
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap ShotPartFromBitmap(Rect rect, Bitmap bitmap)
        {
            try
            {
                Bitmap srceenImage = new Bitmap((int)(rect.Width), (int)(rect.Height));
                using (Graphics g = Graphics.FromImage(srceenImage))
                {
                    // Copies the rect's pixels from the source bitmap to the new bitmap's origin;
                    // source and destination sizes match, so nothing is scaled.
                    g.DrawImage(bitmap, 0, 0, new System.Drawing.Rectangle((int)(rect.X), (int)(rect.Y), (int)(rect.Width), (int)(rect.Height)), GraphicsUnit.Pixel);
                    g.Dispose();
                }
                return srceenImage;
            }
            catch (Exception)
            {
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] CompressedImageQuality(Bitmap img, long quality)
        {
            try
            {
                // Carries one quality value; for JPEG it runs from 0 to 100, and lower values give
                // smaller, lossier output.
                EncoderParameters eps = new EncoderParameters(1);
                EncoderParameter ep = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                eps.Param[0] = ep;
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                // Finds the JPEG encoder by its format GUID. If none is found, the image is saved
                // as JPEG without the parameters, so the requested quality is not applied.
                ImageCodecInfo jpegCodec = Array.Find(ImageCodecInfo.GetImageEncoders(), codec => codec.FormatID == ImageFormat.Jpeg.Guid);
                if (jpegCodec != null)
                    img.Save(ms, jpegCodec, eps);
                else
                    img.Save(ms, ImageFormat.Jpeg);
                return ms.GetBuffer();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
