/*
 * Captures part of the screen and inserts it into the drawing page as an image. GetInstance lazily
 * creates one shared manager. Each StartShot opens a new ShotWindow and registers ShotCompleted as
 * its callback. When the user confirms, the window passes back the cropped bitmap and its ink
 * canvas. ShotCompleted wraps the result in an ImageNode, inserts it through the page manager, and
 * returns the main window to the normal state. ToBitmap composites strokes by rendering them into
 * a WPF visual, encoding it as PNG in memory, and decoding it back into a System.Drawing bitmap.
 */
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DrawView_CommonLib;
using DrawView_UIResource;
using System.Windows.Controls;
using SymeRo.DrawViewPage;
using SymeRo.DrawViewMedia;

namespace SymeRo.ScreenShot
{
    public class ScreenShotManager
    {
        #region 单例
        private static ScreenShotManager instance = null;
        static object _lock = new object();

        private ScreenShotManager()
        {}
        public static ScreenShotManager GetInstance()
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads that both passed the outer test from each creating
            // an instance.
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        instance = new ScreenShotManager();
                    }
                }
            }
            return instance;
        }
        #endregion

        public void StartShot()
        {
            // ShotWindow captures the whole screen in its constructor, so the frozen image is what
            // was on screen when StartShot ran.
            ShotWindow window = new ShotWindow();
            window.ShotCompletedAction = ShotCompleted;
            window.Show();
        }

        /// <summary>
        /// The capture is inserted as an image node whether or not an ink canvas is passed; with an
        /// ink canvas, its strokes are composited onto the capture first.
        /// </summary>
        private void ShotCompleted(Bitmap bitmap, InkCanvas inkEdit = null)
        {
            DrawView drawView = DrawView.GetInstance();
            // The draw view's shaer counter goes up once for every completed capture, before the
            // node is inserted.
            drawView.shaer++;

            ImageNode imageNode;
            if (inkEdit == null)
            {
                imageNode = new ImageNode(bitmap);
                SymeRo.DrawViewPage.PageManager.GetInstance().InsertMedia(imageNode);
            }
            else
            {
                imageNode = new ImageNode(ToBitmap(bitmap, inkEdit));
                SymeRo.DrawViewPage.PageManager.GetInstance().InsertMedia(imageNode);
            }

            ExcuteMenuCommand.GetInstance().mainWindow.WindowState = WindowState.Normal;
        }

        private static Bitmap ToBitmap(Bitmap bitmap, InkCanvas inkEdit)
        {
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                context.DrawImage(BitmapHelp.BitmapToImagesource(bitmap), new Rect(0, 0, bitmap.Width, bitmap.Height));
                // The strokes are in the selection's device-independent units and the capture is in
                // pixels, scaled by the same factors as the crop in ShotWindow.
                context.PushTransform(new ScaleTransform(CommonVariable.s_dpiX, CommonVariable.s_dpiY));
                inkEdit.Strokes.Draw(context);
                context.Pop();
            }
            // The target has the capture's pixel size at 96 DPI, so one WPF unit is one pixel and
            // the image drawn above fills it exactly.
            RenderTargetBitmap target = new RenderTargetBitmap(bitmap.Width, bitmap.Height, 96, 96, PixelFormats.Pbgra32);
            target.Render(visual);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(target));
            using (MemoryStream stream = new MemoryStream())
            {
                encoder.Save(stream);
                // A GDI+ bitmap loaded from a stream needs that stream to stay open. The copy made
                // from temp lets both the stream and temp be disposed before returning.
                using (Bitmap temp = new Bitmap(stream))
                {
                    return new Bitmap(temp);
                }
            }
        }
    }
}
