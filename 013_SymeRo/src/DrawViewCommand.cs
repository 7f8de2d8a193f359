/*
 * Turns clicks in the page-management panel, the status bar and two pop-up windows into page
 * operations on PageManager, TextManager and SelectToolManager. The abstract base maps the clicked
 * element's Name to a command string through the main window's resources and parses strings into
 * enums. The subclass is a lazily created singleton whose constructor builds its controls, adds
 * them to the window and wires every handler. PageSizeChanged and PageSizeAuto share
 * m_originalScale: both take a base page size from CalculatePageSize and resize every page from
 * it. The first GetInstance call must pass a real window, because the constructor adds controls to
 * it.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using SymeRo.DrawViewPage;
using SymeRo.DrawViewWin;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;
using SymeRo.TextNode;
using SymeRo.CustomCommand;
using SymeRo.DrawViewMedia;
namespace SymeRo
{
    public abstract class DrawViewCommand
    {
        /// <summary>
        /// Must be set before either GetCmdString overload runs, since both call FindResource on
        /// it.
        /// </summary>
        public MainWindow mainWindow { get; set; }
        public PageNode pageNode { get; set; }
        /// <summary>
        /// Each subclass decides how to read para; ExcutePageManageCommand calls ToString on it and
        /// parses the result as an enum name.
        /// </summary>
        public abstract void ExcuteCommand<T>(T para);
        /// <summary>
        /// Uses the Name of the element actually clicked (OriginalSource, not the element holding
        /// the handler) as a resource key. An unnamed source or one that is not a FrameworkElement
        /// gives an empty string; WPF's FindResource throws for a missing key, and the cast throws
        /// if the resource is not a string.
        /// </summary>
        public string GetCmdString(RoutedEventArgs e)
        {
            FrameworkElement originalSource = e.OriginalSource as FrameworkElement;
            if (originalSource != null && !string.IsNullOrEmpty(originalSource.Name))
            {
                string result = (string)mainWindow.FindResource(originalSource.Name);
                if (result != null)
                {
                    return result;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Same lookup with the key passed in directly; a null or empty key gives an empty string
        /// without touching resources.
        /// </summary>
        public string GetCmdString(string strPar)
        {
            if (!string.IsNullOrEmpty(strPar))
            {
                return (string)mainWindow.FindResource(strPar);
            }
            return string.Empty;
        }
        public string GetElementName(RoutedEventArgs e)
        {
            FrameworkElement originalSource = e.OriginalSource as FrameworkElement;
            if (null != originalSource)
                return originalSource.Name;
            return string.Empty;
        }
        public object GetElementTag(RoutedEventArgs e)
        {
            FrameworkElement originalSource = e.OriginalSource as FrameworkElement;
            if (null != originalSource)
                return originalSource.Tag;
            else return null;
        }
        /// <summary>
        /// Enum.Parse is case-sensitive here and throws for null or for a name that is not a member
        /// of T.
        /// </summary>
        public T StringToEnum<T>(string strCmd)
        {
            return (T)Enum.Parse(typeof(T), strCmd);
        }
    }

    public class ExcutePageManageCommand : DrawViewCommand
    {
        #region 变量

        /// <summary>
        /// Created once by GetInstance under the double-checked lock on _lock.
        /// </summary>
        private static ExcutePageManageCommand instance = null;
        private static readonly object _lock = new object();


        private CustomControl.Cus_PageStatus m_pageStatus;
        private Popup m_popupNewPage;
        private CustomControl.Cus_PageLayout m_pageLayout;
        private Border m_border;
        private PageLayoutWin m_pageLayoutWin;
        private CourseBackgroundWin m_courseBgWin;

        /// <summary>
        /// Scale percentage that the most recent resize started from; begins at 100 and is passed
        /// by ref to ScaleCompletedScale, which can overwrite it.
        /// </summary>
        private double m_originalScale;

        public bool m_IsAdaptive;
        #endregion

        public CustomControl.Cus_PageManament pageManage { get; set; }

        #region 构造函数

        /// <summary>
        /// Private, so instances come only from GetInstance; mainWindow is assigned before it is
        /// used to host pageManage and the status bar.
        /// </summary>
        private ExcutePageManageCommand(MainWindow window)
        {
            m_pageStatus = null;
            m_popupNewPage = null;
            m_pageLayout = null;
            m_border = null;
            m_pageLayoutWin = null;
            m_courseBgWin = null;
            m_originalScale = 100;
            m_IsAdaptive = true;
            pageManage = new CustomControl.Cus_PageManament();
            // Registered on the container, so one handler catches Click bubbling up from any
            // button inside it.
            pageManage.splPageMana.AddHandler(Button.ClickEvent, new RoutedEventHandler(PageManageHandler));
            pageManage.wrpnlpageThumb.MouseDown += new MouseButtonEventHandler(WrpnlpageThumb_MouseDown);
            mainWindow = window;
            mainWindow.gridPageMana.Children.Add(pageManage);

            //状态条
            m_pageStatus = new CustomControl.Cus_PageStatus();
            m_pageStatus.PageSizeChangedAction = PageSizeChanged;
            m_pageStatus.PageSizeAutoAction = PageSizeAuto;
            // handledEventsToo is true so the handler still runs when the slider itself marks
            // MouseUp handled; the thumbnail is refreshed once, on release.
            m_pageStatus.slider.AddHandler(Mouse.MouseUpEvent, new RoutedEventHandler(Slider_MouseUpEvent), true);
            mainWindow.gridStatus.Children.Add(m_pageStatus);

            //新建页面
            m_popupNewPage = pageManage.popupNewPage;
            m_border = pageManage.border;
            m_pageLayout = new CustomControl.Cus_PageLayout();
            m_pageLayout.AddHandler(Button.ClickEvent, new RoutedEventHandler(NewPageLayoutHandler));
            m_border.Child = m_pageLayout;
        }

        /// <summary>
        /// Later calls return the existing instance and ignore window; a first call with null fails
        /// inside the constructor.
        /// </summary>
        public static ExcutePageManageCommand GetInstance(MainWindow window = null)
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new ExcutePageManageCommand(window);
                }
            }

            return instance;
        }
        #endregion

        #region 事件处理函数
        /// <summary>
        /// Closes other open popups first, then runs the command mapped from the clicked button's
        /// resource name.
        /// </summary>
        private void PageManageHandler(object sender, RoutedEventArgs e)
        {
            ExcuteCommonCommand.GetInstance(null).CloseOpenedPopup();
            string strCmd = GetCmdString(e);
            this.ExcuteCommand<string>(strCmd);
        }
        private void WrpnlpageThumb_MouseDown(object sender, MouseButtonEventArgs e)
        {
            PageManager.GetInstance().CloseOpenedPopup();
        }
        /// <summary>
        /// Stores the current background in PageManager before AddPage runs. Characters from index
        /// 10 of the clicked element's name must spell an EnumPageTemplate member; a shorter name
        /// makes Substring throw. The source must be an ImageButton for UpdateLayout to get its
        /// image.
        /// </summary>
        private void NewPageLayoutHandler(object sender, RoutedEventArgs e)
        {
            //页面背景状态
            PageManager.GetInstance().curPageBackground = DrawView.GetInstance().m_pageBackground;

            string strCmd = GetElementName(e);
            EnumPageTemplate enumTemp = StringToEnum<EnumPageTemplate>(strCmd.Substring(10));
            PageManager.GetInstance().AddPage(enumTemp, true, false);
            CloseOpenedPopup();
            //右键菜单-排版图片
            ExcuteAttribuateCommand.GetInstance(null).UpdateLayout((e.OriginalSource as ImageButton).normalSource, enumTemp);
            // Stops the click from bubbling to outer handlers.
            e.Handled = true;
        }

        /// <summary>
        /// Same name parsing as NewPageLayoutHandler, but applies the template to the current
        /// page's text instead of adding a page, then hides the reusable window.
        /// </summary>
        private void ChangePageLayoutHandler(object sender, RoutedEventArgs e)
        {
            string strCmd = GetElementName(e);
            EnumPageTemplate enumTemp = StringToEnum<EnumPageTemplate>(strCmd.Substring(10));
            TextManager.GetInstance().ChangeTextTemplate(PageManager.GetInstance().curPageNode, enumTemp);
            m_pageLayoutWin.Hide();
            e.Handled = true;
            //右键菜单-排版图片
            ExcuteAttribuateCommand.GetInstance(null).UpdateLayout((e.OriginalSource as ImageButton).normalSource, enumTemp);
        }

        /// <summary>
        /// The background image changes only when the source is a ThumbSeletButton. The PreImageBg
        /// type is still written to the page node (string and enum) and to DrawView either way.
        /// </summary>
        private void CourseBgHandler(object sender, RoutedEventArgs e)
        {
            ThumbSeletButton btn = e.OriginalSource as ThumbSeletButton;
            if (btn != null)
            {
                ImageSource source = btn.originalSource;
                PageManager.GetInstance().ChangePageBackground(source, btn.contentSource);
            }
            PageManager.GetInstance().curPageNode.BgType = EnumPageBackgroundType.PreImageBg.ToString();
            PageManager.GetInstance().curPageNode.pageBgType = EnumPageBackgroundType.PreImageBg;
            DrawView.GetInstance().pageBgType = EnumPageBackgroundType.PreImageBg;
            m_courseBgWin.Hide();
            e.Handled = true;
        }
        /// <summary>
        /// value is the slider percentage. The base size comes from CalculatePageSize for the
        /// current ratio; any other ratio leaves width and height at 0. Each page gets base * value
        /// / 100, e.g. base 1472x828 at value 150 becomes 2208x1242.
        /// </summary>
        private void PageSizeChanged(double value)
        {
            double originalScale = m_originalScale;
            PageManager.GetInstance().RemoveSelectedTool();
            double width = 0d, height = 0d;

            switch (PageManager.GetInstance().pageRatio)
            {
                case EnumPageRatio.Ration_169:
                    {
                        var param = new PageSizeParameter();
                        param.width = CommonVariable.s_areaWidth;
                        param.height = CommonVariable.s_areaHeight;
                        param.ratioWidth = 16;
                        param.ratioHeight = 9;
                        CalculatePageSize(param, out width, out height);
                    }
                    break;
                case EnumPageRatio.Ratio_43:
                    {
                        var param = new PageSizeParameter();
                        param.width = CommonVariable.s_areaWidth;
                        param.height = CommonVariable.s_areaHeight;
                        param.ratioWidth = 4;
                        param.ratioHeight = 3;
                        CalculatePageSize(param, out width, out height);
                    }
                    break;
            }
            var pages = PageManager.GetInstance().GetPages().ToList();
            foreach (var page in pages)
            {
                if (page == null)
                    continue;
                page.SetPageSize(width * value / 100, height * value / 100);

                // Restored before each page so every page scales from the same starting scale,
                // even after ScaleCompletedScale changed it through ref for the previous page.
                m_originalScale = originalScale;
                SelectToolManager.GetInstance().ScaleCompletedScale(value, ref m_originalScale, page);
            }

            //清空情况，调整缩放比例
            if (pages.Count == 0)
            {
                // With no pages the loop never updates the scale, so the new value is recorded
                // directly and the next change starts from it.
                m_originalScale = value;
            }
        }

        /// <summary>
        /// Thumbnails are rebuilt when the mouse is released, not on every value change during a
        /// drag.
        /// </summary>
        private void Slider_MouseUpEvent(object sender, RoutedEventArgs e)
        {
            PageManager.GetInstance().UpdatePageThumb();
        }

        #endregion
        
        #region 函数
        /// <summary>
        /// Any selected tool is removed first. Enum members other than the two handled cases do
        /// nothing more.
        /// </summary>
        public override void ExcuteCommand<T>(T para)
        {
            EnumPageManaCmdType enumCmd = StringToEnum<EnumPageManaCmdType>(para.ToString());
            PageManager.GetInstance().RemoveSelectedTool();
            switch (enumCmd)
            {
                //新建页面
                case EnumPageManaCmdType.NewPageCommand:
                    // Toggles, so a second click on the same button closes the popup.
                    m_popupNewPage.IsOpen = !m_popupNewPage.IsOpen;
                    break;
                case EnumPageManaCmdType.CopyPageCommand:
                    m_popupNewPage.IsOpen = false;
                    PageManager.GetInstance().CopyPage();
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 添加缩略图
        /// </summary>
        /// <param name="element"></param>
        public void AddPageThumb(FrameworkElement element)
        {
            // The element is checked as a ThumbRadioButton after being added, so any other type
            // throws there. The status labels are updated and the list scrolls down to show the
            // new thumbnail.
            element.Margin = new Thickness(0, 14, 0, 0);
            pageManage.wrpnlpageThumb.Children.Add(element);
            (element as ThumbRadioButton).IsChecked = true;

            //更新状态
            UpdatePageStatus();
            pageManage.scroller.ScrollToBottom();
        }
        /// <summary>
        /// Requires a current page; shows its pageIndex and the total page count.
        /// </summary>
        public void UpdatePageStatus()
        {
            int num = PageManager.GetInstance().curPageNode.pageIndex;
            int count = PageManager.GetInstance().GetPages().Count;
            m_pageStatus.lblNum.Content = num.ToString();
            m_pageStatus.lblCount.Content = count.ToString();
        }
        public void CloseOpenedPopup()
        {
            if (m_popupNewPage.IsOpen)
                m_popupNewPage.IsOpen = false;
        }
        /// <summary>
        /// The window and its handler are created once and then reused. It is right-aligned 20
        /// units inside the main window and placed 15 below the cursor; e.g. main Left 100, Width
        /// 1600, layout Width 300 gives Left = 1600 - 300 - 20 + 100 = 1380.
        /// </summary>
        public void ChangePageLayout()
        {
            if (m_pageLayoutWin == null)
            {
                m_pageLayoutWin = new PageLayoutWin();
                m_pageLayoutWin.pagelayout.AddHandler(Button.ClickEvent, new RoutedEventHandler(ChangePageLayoutHandler));
            }
            CommonMethod.POINT pt = new CommonMethod.POINT();
            CommonMethod.GetMousePosition(ref pt);
            m_pageLayoutWin.Left = mainWindow.Width - m_pageLayoutWin.Width - 20 + mainWindow.Left;
            m_pageLayoutWin.Top = pt.Y + 15;
            m_pageLayoutWin.Show();
            m_pageLayoutWin.Activate();
        }
        /// <summary>
        /// Created and wired once; ShowDialog blocks until CourseBgHandler hides the window or the
        /// user closes it.
        /// </summary>
        public void MorePageStyle()
        {
            if (m_courseBgWin == null)
            {
                m_courseBgWin = new CourseBackgroundWin();
                m_courseBgWin.courseBg.AddHandler(Button.ClickEvent, new RoutedEventHandler(CourseBgHandler));
            }
            m_courseBgWin.ShowDialog();
        }
        //图片
        public void LocalImage()
        {
            MediaManager.GetInstance().OpenMedia(EnumOpenStyle.localImage, EnumMediaReplaceType.Image);
        }

        //页面采用自适应的缩放比例
        public void PageSizeAuto()
        {
            // width1 is the page width for the drawing area and width2 for the whole main window;
            // ratio = width2 / width1 * 100. For example 800 and 1200 give 150, so pages become
            // 1200 wide and the slider shows 150. The scale is restored per page as in
            // PageSizeChanged.
            double originalScale = m_originalScale;
            PageManager.GetInstance().RemoveSelectedTool();
            double width1 = 0d, height1 = 0d, width2 = 0d, height2 = 0d;

            switch (PageManager.GetInstance().pageRatio)
            {
                case EnumPageRatio.Ration_169:
                    {
                        var param = new PageSizeParameter();
                        param.width = CommonVariable.s_areaWidth;
                        param.height = CommonVariable.s_areaHeight;
                        param.ratioWidth = 16;
                        param.ratioHeight = 9;
                        CalculatePageSize(param, out width1, out height1);

                        param = new PageSizeParameter();
                        param.width = mainWindow.Width;
                        param.height = mainWindow.Height;
                        param.ratioWidth = 16;
                        param.ratioHeight = 9;
                        CalculatePageSize(param, out width2, out height2);
                    }
                    break;
                case EnumPageRatio.Ratio_43:
                    {
                        var param = new PageSizeParameter();
                        param.width = CommonVariable.s_areaWidth;
                        param.height = CommonVariable.s_areaHeight;
                        param.ratioWidth = 4;
                        param.ratioHeight = 3;
                        CalculatePageSize(param, out width1, out height1);

                        param = new PageSizeParameter();
                        param.width = mainWindow.Width;
                        param.height = mainWindow.Height;
                        param.ratioWidth = 4;
                        param.ratioHeight = 3;
                        CalculatePageSize(param, out width2, out height2);
                    }
                    break;
            }
            double ratio = width2 / width1 * 100;
            var pages = PageManager.GetInstance().GetPages().ToList();
            foreach (var page in pages)
            {
                if (page == null)
                    continue;
                page.SetPageSize(width1 * ratio / 100, height1 * ratio / 100);
                m_originalScale = originalScale;
                SelectToolManager.GetInstance().ScaleCompletedScale(ratio, ref m_originalScale, page);
            }
            SetRatioSlider(ratio);
        }
        public void SetRatioSlider(double ratio)
        {
            // The slider receives the rounded percentage, e.g. 149.6 becomes 150.
            m_pageStatus.SetSliderValue(Math.Round(ratio));
        }

        /// <summary>
        /// Fits a ratioWidth:ratioHeight rectangle into the area width minus exceptWidth and the
        /// area height minus 176. If the height derived from the full width fits, width is kept;
        /// otherwise height is capped and width derived. Example 16:9, area 1920x1080, exceptWidth
        /// 448: 1472 gives height 828, less than 904, so 1472x828. With area height 900 the cap is
        /// 724, so the result is 1287.1x724.
        /// </summary>
        public void CalculatePageSize(PageSizeParameter parameter, out double pageWidth, out double pageHeihgt)
        {
            //采用从左到右布局，不去统计右侧菜单栏,针对startup页面，宽度初始化一个值
            double exceptWidth = PageManager.GetInstance().curPageNode != null ? PageManager.GetInstance().curPageNode.changeWidth : 448;
            // exceptWidth comes from the current page's changeWidth, or 448 when there is no
            // current page.
            pageWidth = (parameter.width - exceptWidth) / parameter.ratioWidth * parameter.ratioHeight < parameter.height - (88 + 88) ? parameter.width - exceptWidth : (parameter.height - (88 + 88)) / parameter.ratioHeight * parameter.ratioWidth;
            pageHeihgt = (parameter.width - exceptWidth) / parameter.ratioWidth * parameter.ratioHeight < parameter.height - (88 + 88) ? (parameter.width - exceptWidth) / parameter.ratioWidth * parameter.ratioHeight : (parameter.height - (88 + 88));
        }

        public void SetSlider(int num)
        {
            // Adds num to the current value; WPF's RangeBase coerces the result into the slider's
            // minimum-maximum range.
            m_pageStatus.slider.Value += num; 
        }
    }
}
