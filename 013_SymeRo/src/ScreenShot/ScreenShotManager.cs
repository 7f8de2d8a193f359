using System.Drawing;
using System.Windows;
using System.Windows.Media;
using DrawView_CommonLib;
using DrawView_UIResource;
using System.Windows.Controls;
using SymeRo.DrawViewPage;
using SymeRo.DrawViewMedia;

namespace SymeRo.ScreenShot
{
    /// <summary>
    /// Entry point for screen capture: opens the overlay window and inserts the confirmed region
    /// into the current page.
    /// </summary>
    public class ScreenShotManager
    {
        #region 单例
        private static ScreenShotManager instance = null;
        static object _lock = new object();

        private ScreenShotManager()
        {}
        /// <summary>
        /// Double-checked lock: the outer null test skips locking once the instance exists, the
        /// inner one stops two threads both creating it.
        /// </summary>
        public static ScreenShotManager GetInstance()
        {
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
            ShotWindow window = new ShotWindow();
            window.ShotCompletedAction = ShotCompleted;
            window.Show();
        }

        /// <summary>
        /// The capture is inserted as an image node whether or not an ink canvas is passed; both
        /// branches insert the same bitmap.
        /// </summary>
        private void ShotCompleted(Bitmap bitmap, InkCanvas inkEdit = null)
        {
            DrawView drawView = DrawView.GetInstance();
            drawView.shaer++;

            ImageNode imageNode;
            if (inkEdit == null)
            {
                imageNode = new ImageNode(bitmap);
                SymeRo.DrawViewPage.PageManager.GetInstance().InsertMedia(imageNode);
            }
            else
            {
                ImageSource imageSource = DrawView_CommonLib.CommonMethod.InkCanvasToImageBrush(inkEdit, bitmap);

                imageNode = new ImageNode(bitmap);
                SymeRo.DrawViewPage.PageManager.GetInstance().InsertMedia(imageNode);
            }

            // Runs only on confirm; the cancel path restores the main window from within the shot
            // window.
            ExcuteMenuCommand.GetInstance().mainWindow.WindowState = WindowState.Normal;
        }
    }
}
