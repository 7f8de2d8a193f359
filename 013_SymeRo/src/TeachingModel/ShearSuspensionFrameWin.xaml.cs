/*
 * A floating, draggable screen-capture toolbar for teaching mode. The full-screen capture button
 * grabs the whole screen, scales the image to 70% and inserts it into the current lesson page. The
 * two region-capture buttons open a ShearWindow and take its result back through callbacks, which
 * insert the image and restore this toolbar. The static m_isActivate flag is shared across
 * instances and lets only one ShearWindow be opened from here at a time. The display-desktop and
 * return-to-teaching buttons swap visibility, and the close handler reads that state to decide how
 * to restore the full-screen window.
 */
using DrawView_UIResource;
using DrawView_CommonLib;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Drawing;
using SymeRo.DrawViewMedia;
using SymeRo.DrawViewPage;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// ShearSuspensionFrameWin.xaml 的交互逻辑
    /// </summary>
    public partial class ShearSuspensionFrameWin : Window
    {
        FullScreenWin fullScreenWin;
        ShearWindow shearWindow;
        /// <summary>
        /// Static, so every instance shares it. It is true while a ShearWindow opened here is
        /// pending, so a repeat click activates that window instead of creating another. It is
        /// cleared on completion, on save-or-cancel and on close.
        /// </summary>
        static bool m_isActivate = false;
        public ShearSuspensionFrameWin()
        {
            InitializeComponent();
            fullScreenWin = TeachingCommand.fullScreenWin;
            double width = SystemParameters.PrimaryScreenWidth;
            double height = SystemParameters.PrimaryScreenHeight;
            // Places the toolbar near the bottom of the primary screen, using the full-screen
            // window's actual height plus 45, and centres it horizontally by this window's Width.
            // For example, on a 1080-high screen with a 300-high full-screen window, Top is 825.
            Top = height - TeachingCommand.fullScreenWin.ActualHeight + 45;
            Left = width / 2 - this.Width / 2;
        }

        //获取截屏的图片
        private void BtnPrtScrSyspq_Click(object sender, RoutedEventArgs e)
        {
            // The shear window and hover menu are hidden before GetAllScreen runs so they do not
            // appear in the capture.
            MenuToolCommand.GetInstance().shearWindow.Hide();
            DeskTopCommand.GetInstance().deskTopHoverMenu.HideHoverMenu();
            Bitmap eMap = ScreenShot.ShortScreen.GetAllScreen();
            ImageNode imgNode = new ImageNode(eMap);

            // The chained assignment sets the border, Width and the width field to one value at
            // 70%, so a 1920-wide capture becomes 1344.
            imgNode.border.Width = imgNode.Width = imgNode.width = imgNode.Width * 0.7;
            imgNode.border.Height = imgNode.Height = imgNode.height = imgNode.Height * 0.7;
            PageManager.GetInstance().TeachingInsertMedia(imgNode);
            // After inserting, the toolbar switches to the teaching-view state: display-desktop is
            // offered and return-to-teaching is hidden.
            fullScreenWin.border.Visibility = System.Windows.Visibility.Collapsed;
            BtnDisplayDesktop.Visibility = System.Windows.Visibility.Visible;
            BtnReturnteaching.Visibility = System.Windows.Visibility.Collapsed;

            DeskTopCommand.GetInstance().ReturnSoft();
            DeskTopCommand.GetInstance().deskTopHoverMenu.ClsoeCut();
            DeskTopCommand.GetInstance().transparentPenWin.Hide();
        }

        /// <summary>
        /// Region capture with ShearWindow(false). BtnScreenshot_Click follows the same path with
        /// true.
        /// </summary>
        private void BtnFreeScreenshot_Click(object sender, RoutedEventArgs e)
        {
            if (!m_isActivate)
            {
                Hide();
                DeskTopCommand.GetInstance().deskTopHoverMenu.HideHoverMenu();
                // Both callbacks are wired before Show so the shear window can report back.
                // ShotCompletedSaveOrCancel clears the flag so capturing can be repeated.
                shearWindow = new ShearWindow(false);
                shearWindow.ShotCompletedAction = new Action<Bitmap, System.Windows.Controls.InkCanvas>(ShotCompleted);
                shearWindow.ShotSaveOrCancelAction = ShotCompletedSaveOrCancel;//允许程序反复截图
                shearWindow.Show();
                m_isActivate = true;
            }
            else
            {
                shearWindow.Activate();
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // A visible return-to-teaching button means the desktop is showing. The full-screen
            // window is restored, but kept hidden while the desktop hover menu is shown.
            if (BtnReturnteaching.Visibility == Visibility.Visible)
            {
                fullScreenWin.border.Visibility = Visibility.Collapsed;
                if (DeskTopCommand.GetInstance().deskTopHoverMenu.IsShow)
                {
                    fullScreenWin.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    fullScreenWin.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                // Otherwise the close goes through MenuToolCommand for the Screenshot resource.
                MenuToolCommand.GetInstance().CloseWindow(false, MenuToolEnum.ResourcesUserControl.Screenshot);
            }
            this.Close();
            // Both this flag and the menu tool's flag are cleared so the next open starts fresh.
            m_isActivate = false;
            MenuToolCommand.GetInstance().m_isActivate = false;
        }

        private void BtnDisplayDesktop_Click(object sender, RoutedEventArgs e)
        {
            fullScreenWin.border.Visibility = System.Windows.Visibility.Collapsed;
            fullScreenWin.Hide();
            BtnDisplayDesktop.Visibility = System.Windows.Visibility.Collapsed;
            BtnReturnteaching.Visibility = System.Windows.Visibility.Visible;

            // Closes the volume popup of each audio node on every page so none stays open while
            // the teaching window is hidden.
            foreach (PageNode item in PageManager.GetInstance().pageList)
            {
                foreach (FrameworkElement e1 in item.Children)
                {
                    if (e1 is AudioNode)
                    {
                        AudioNode node = e1 as AudioNode;
                        node.popupVolume.IsOpen = false;
                    }
                }
            }
        }

        private void BtnReturnteaching_Click(object sender, RoutedEventArgs e)
        {
            DeskTopCommand.GetInstance().ReturnSoft();
            fullScreenWin.border.Visibility = System.Windows.Visibility.Collapsed;
            fullScreenWin.Show();
            BtnDisplayDesktop.Visibility = System.Windows.Visibility.Visible;
            BtnReturnteaching.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void BtnScreenshot_Click(object sender, RoutedEventArgs e)
        {
            if (!m_isActivate)
            {
                Hide();
                DeskTopCommand.GetInstance().deskTopHoverMenu.HideHoverMenu();
                shearWindow = new ShearWindow(true);
                shearWindow.ShotCompletedAction = new Action<Bitmap, System.Windows.Controls.InkCanvas>(ShotCompleted);
                shearWindow.ShotSaveOrCancelAction = ShotCompletedSaveOrCancel;//允许程序反复截图
                shearWindow.Show();
                m_isActivate = true;
            }
            else
            {
                shearWindow.Activate();
            }
        }

        /// <summary>
        /// Runs when a capture is saved or cancelled rather than inserted. It shows the toolbar
        /// again and brings back the hover menu only when the full-screen window isn't visible.
        /// </summary>
        void ShotCompletedSaveOrCancel()
        {
            Show();
            if (fullScreenWin.Visibility != System.Windows.Visibility.Visible)
                DeskTopCommand.GetInstance().deskTopHoverMenu.ShowHoverMenu();

            m_isActivate = false;
        }
        /// <summary>
        /// Receives the captured bitmap, plus an ink canvas when one is passed; without one, the
        /// raw bitmap is inserted as it is.
        /// </summary>
        void ShotCompleted(Bitmap bitmap, System.Windows.Controls.InkCanvas inkEdit = null)
        {
            DrawView.GetInstance().shaer++;
            ImageNode imgNode = null;
           

            // The capture goes into the current lesson page, with the ink drawn over it when an
            // ink canvas is given.
            if (inkEdit == null)
            {
                imgNode = new ImageNode(bitmap);
                PageManager.GetInstance().TeachingInsertMedia(imgNode);
            }
            else
            {
                // The ink canvas and bitmap are passed together to build the single image source
                // that is inserted.
                ImageSource image = CommonMethod.InkCanvasToImageBrush(inkEdit, bitmap);
                imgNode = new ImageNode(image);

                PageManager.GetInstance().TeachingInsertMedia(imgNode);
            }

            ExcuteMenuCommand.GetInstance().mainWindow.WindowState = System.Windows.WindowState.Normal;

            Show();

            // Unlike the save-or-cancel path, completion returns to the teaching view, so the
            // button pair is reset to match.
            m_isActivate = false;
            fullScreenWin.border.Visibility = System.Windows.Visibility.Collapsed;
            fullScreenWin.Show();
            BtnDisplayDesktop.Visibility = System.Windows.Visibility.Visible;
            BtnReturnteaching.Visibility = System.Windows.Visibility.Collapsed;

            DeskTopCommand.GetInstance().transparentPenWin.Hide();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove lets the toolbar be dragged by pressing the left button on any part of it
            // that does not handle the click itself.
            DragMove();
        }
    }
}
