/*
 * Shows a PDF in moonPdfPanel as a single shared window, with a toolbar. Every button click inside
 * the toolbar reaches one handler, which acts according to the clicked element's Name. The
 * toolbar's rotate and go-to-page events call back into this window. OpenFile loads the document,
 * sets the page count and the page indicator, swaps two teaching tool buttons, shows the desktop
 * and then the window. Clicking the PDF hides the toolbar and shows Btns, and ImageButton_Click
 * reverses that. Closing replaces the shared instance with a new one, while hiding keeps the
 * loaded document.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// OpenPdfFile.xaml 的交互逻辑
    /// </summary>
    public partial class OpenPdfFile : Window
    {
        /// <summary>
        /// The instance is created lazily on the first GetInstance call and shared from then on.
        /// </summary>
        private static OpenPdfFile instance = null;
        private static readonly object _lock = new object();
        public static OpenPdfFile GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    // This second check runs inside the lock, so two threads that both passed the
                    // first check still create only one window.
                    if (instance == null)
                        instance = new OpenPdfFile();
                }
            }
            return instance;
        }

        /// <summary>
        /// OpenPdfFile.xaml 的交互逻辑
        /// </summary>
        private OpenPdfFile()
        {
            InitializeComponent();

            // Registering for Button.ClickEvent on the toolbar catches clicks that bubble up from
            // any button inside it, so a single handler serves the whole toolbar.
            pdftoolbar.AddHandler(Button.ClickEvent, new RoutedEventHandler(TeachingCtrlHandler));
            pdftoolbar._ActRotate += Rotate;
            pdftoolbar._GotoPage += _GotoPage;
            // Zooming is limited to between half and two and a half times.
            moonPdfPanel.MaxZoomFactor = 2.5;
            moonPdfPanel.MinZoomFactor = 0.5;
        }
        /// <summary>
        /// 教学模式处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TeachingCtrlHandler(object sender, RoutedEventArgs e)
        {
            // OriginalSource is the element actually clicked. A click that is not on a
            // FrameworkElement, or lands on one with no name, is ignored.
            FrameworkElement fsource = e.OriginalSource as FrameworkElement;
            if (fsource == null) return;
            if (string.IsNullOrEmpty(fsource.Name.ToString())) return;

            switch (fsource.Name.ToString())
            {
                case "btnPageViewX":
                    this.moonPdfPanel.SetOperateMode(MoonPdfLib.OperateStyle.CurTool_X);
                    break;
                case "btnPenPM":
                    this.moonPdfPanel.SetOperateMode(MoonPdfLib.OperateStyle.CurTool_PM);
                    break;
                case "btnPenX":
                    this.moonPdfPanel.SetErase();
                    break;
                case "btnIdentificationExpand":
                    this.moonPdfPanel.ZoomIn();
                    break;
                case "btnIdentification":
                    this.moonPdfPanel.ZoomOut();
                    break;
                case "btnSinglePage":
                    this.moonPdfPanel.ViewType = MoonPdfLib.ViewType.SinglePage;
                    this.moonPdfPanel.ClearDrawingDatas();
                    break;
                case "btnContinuous":
                    this.moonPdfPanel.ViewType = MoonPdfLib.ViewType.Continuous;
                    this.moonPdfPanel.ClearDrawingDatas();
                    break;
                case "btnPageFrontNew":
                    this.moonPdfPanel.GotoPreviousPage();
                    // The page indicator has the form current/total; for example, page 3 of 10
                    // gives "3/10".
                    this.pdftoolbar.btnPageCode.Tag = this.moonPdfPanel.GetCurrentPageNumber() + "/" + this.moonPdfPanel.TotalPages.ToString();
                    break;
                case "btnPageFront":
                    this.moonPdfPanel.GotoNextPage();
                    this.pdftoolbar.btnPageCode.Tag = this.moonPdfPanel.GetCurrentPageNumber() + "/" + this.moonPdfPanel.TotalPages.ToString();
                    break;
                case "btnPic1":
                    this.moonPdfPanel.SetInkPenColor(System.Windows.Media.Color.FromRgb(255, 0, 0));
                    break;
                case "btnPic2":
                    this.moonPdfPanel.SetInkPenColor(System.Windows.Media.Color.FromRgb(255, 255, 0));
                    break;
                case "btnPic3":
                    this.moonPdfPanel.SetInkPenColor(System.Windows.Media.Color.FromRgb(0, 0, 255));
                    break;
                default:
                    break;
            }

            // The pen popup closes after any button except btnPenPM, which is left able to keep it
            // open.
            if (fsource.Name != "btnPenPM")
                this.pdftoolbar.popupPen.IsOpen = false;
        }

        public void _GotoPage(int index)
        {
            // The indicator shows the requested index before the panel moves to that page.
            this.pdftoolbar.btnPageCode.Tag = index + "/" + this.moonPdfPanel.TotalPages.ToString();
            this.moonPdfPanel.GotoPage(index);
        }

        private void Rotate()
        {
            // Drawing data is cleared before rotating unless the view is single-page.
            if (this.moonPdfPanel.ViewType != MoonPdfLib.ViewType.SinglePage)
            {
                this.moonPdfPanel.ClearDrawingDatas();
            }
            // The zoom is read before rotating and applied again afterwards, so the page keeps its
            // zoom level.
            double dCurZoom = moonPdfPanel.CurrentZoom;
            this.moonPdfPanel.RotateRight();
            this.moonPdfPanel.Zoom(dCurZoom);
        }

        public void OpenFile(string FileName)
        {
            try
            {
                // While a PDF is open, btnOtherWin is shown and btnLock is hidden; btnClose_Click
                // switches them back.
                TeachingToolCommand.GetInstance().m_teachingTool.btnOtherWin.Visibility = Visibility.Visible;
                TeachingToolCommand.GetInstance().m_teachingTool.btnLock.Visibility = Visibility.Collapsed;
                this.moonPdfPanel.OpenFile(FileName, null);
                this.pdftoolbar.SetPageCount(moonPdfPanel.TotalPages);
                // A newly opened document always starts the indicator at page 1.
                this.pdftoolbar.btnPageCode.Tag = "1/" + moonPdfPanel.TotalPages.ToString();
                DeskTopCommand.GetInstance().ShowDeskTop();
                DeskTopCommand.GetInstance().deskTopHoverMenu.HideHoverMenu();
                this.Show();
                this.Activate();
            }
            catch (Exception err)
            {
                // Any exception raised in the steps above goes to a message box. If it happens
                // before Show, the window is not shown.
                string strErr = "打开文件错误！" + err.Message;
                MessageBox.Show(strErr);
            }
        }

        public void SetPdfPenColor()
        {
            this.moonPdfPanel.SetInkPenColor(Brushes.Red.Color);
        }

        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            this.Stap.Visibility = Visibility.Visible;
            this.pdftoolbar.Visibility = Visibility.Visible;
            this.Btns.Visibility = Visibility.Collapsed;
            e.Handled = true;
        }
        public void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            // A closed WPF window cannot be shown again, so the shared instance is replaced with a
            // fresh one for the next GetInstance call.
            instance = new OpenPdfFile();
            TeachingToolCommand.GetInstance().m_teachingTool.btnOtherWin.Visibility = Visibility.Collapsed;
            TeachingToolCommand.GetInstance().m_teachingTool.btnLock.Visibility = Visibility.Visible;

            DeskTopCommand.GetInstance().ReturnSoft();
        }
        private void btnHide_Click(object sender, RoutedEventArgs e)
        {
            // Hiding keeps the instance and its loaded document, so the same window can be shown
            // again.
            this.Hide();
            DeskTopCommand.GetInstance().ReturnSoft();
        }
        private void moonPdfPanel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hidden, unlike Collapsed, keeps the toolbar's layout space while it is invisible.
            this.Stap.Visibility = Visibility.Hidden;
            this.pdftoolbar.Visibility = Visibility.Hidden;
            this.Btns.Visibility = Visibility.Visible;
            this.pdftoolbar.popupPage.IsOpen = false;
            this.pdftoolbar.popupPen.IsOpen = false;
        }
    }
}
