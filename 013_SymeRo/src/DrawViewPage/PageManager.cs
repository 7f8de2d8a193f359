/*
 * Keeps a single shared list of slide pages and the one page being edited, and drives the page
 * editor. It holds the page thumbnail strip and the undo history in step with that list. Pages are
 * numbered from 1. Adding, copying, pasting or removing a page changes the list and the strip at
 * the same position. UpdatePage then renumbers both, and PageTurning/ChangeThumb swap which page
 * sits in the edit grid. Background, ratio, template and media-placement calls act on curPageNode,
 * so most members need a current page and an assigned gridPageEdit first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DrawView_CommonLib;
using DrawView_UIResource;
using SymeRo.CustomCommand;
using SymeRo.RecoderAction;
using SymeRo.TeachingModel;
using SymeRo.DrawViewMedia;
using SymeRo.DrawViewShape;
using SymeRo.TextNode;
using SymeRo.DrawViewTable;
using SymeRo.DrawViewFormulas;

namespace SymeRo.DrawViewPage
{
    public class PageManager
    {
        /// <summary>
        /// Lazily created by GetInstance; _lock guards only its first creation.
        /// </summary>
        private static PageManager instance = null;
        private static object _lock = new object();
        /// <summary>
        /// Background type remembered between AddPage calls. The template AddPage overload either
        /// applies it to the new page or copies the page's own type into it.
        /// </summary>
        public EnumPageBackgroundType BackgroundType;

        /// <summary>
        /// Pages in display order; position i holds the page whose pageIndex is i+1 after
        /// UpdatePage has run.
        /// </summary>
        private ObservableCollection<PageNode> m_pageList;

        private EnumPageCommand _curPageCmd;
        private Brush _curPageBackground;
        /// <summary>
        /// Cascade counter shared by InsertMedia and TeachingInsertMedia. Only those methods change
        /// it after construction, and they only increment it, so each collision pushes later
        /// inserts further along the diagonal.
        /// </summary>
        private int index;

        private PageManager()
        {
            m_pageList = null;
            this._curPageBackground = new SolidColorBrush(Colors.White);
            this._pageRatio = EnumPageRatio.Ration_169;
            this.index = 0;
            m_pageList = new ObservableCollection<PageNode>();
        }

        /// <summary>
        /// Double-checked locking: the unlocked null test skips the lock once the instance exists,
        /// and the second test inside the lock stops two threads from each building one.
        /// </summary>
        public static PageManager GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new PageManager();
                }
            }
            return instance;
        }

        public PageNode curPageNode { get; set; }
        public EnumPageTemplate pageTemplate { get; set; }
        public Grid gridPageEdit { get; set; }
        /// <summary>
        /// The setter writes straight through to curPageNode, so a current page must exist before
        /// this is assigned.
        /// </summary>
        public EnumPageCommand curPageCmd
        {
            get
            {
                return _curPageCmd;
            }
            set
            {
                _curPageCmd = value;
                curPageNode.pageCmd = _curPageCmd;
            }
        }
        public Brush curPageBackground
        {
            get
            {
                return _curPageBackground;
            }
            set
            {
                _curPageBackground = value;
            }
        }

        public ImageSource curBgThumbImagesource { get; set; }

        private EnumPageRatio _pageRatio;
        /// <summary>
        /// Setting the ratio updates the current page at once; other pages get it only through
        /// ScaleElement.
        /// </summary>
        public EnumPageRatio pageRatio
        {
            get
            {
                return _pageRatio;
            }
            set
            {
                _pageRatio = value;
                if (curPageNode != null)
                {
                    curPageNode.pageRation = value;
                }
            }
        }

        public ObservableCollection<PageNode> pageList
        {
            get
            {
                return m_pageList;
            }
        }

        /// <summary>
        /// Handler attached to every page's ThumbClickAction; the thumb's index is the 1-based page
        /// number that UpdatePage gave it.
        /// </summary>
        private void Thumb_Click(ThumbRadioButton obj)
        {
            ChangeThumb(obj.index);
        }

        /// <summary>
        /// Duplicates the current page just after it. With current page 3, the copy gets index 4
        /// and is inserted at list position 3, directly after the original at position 2. The
        /// matching thumbnail goes to the same strip position, and UpdatePage then renumbers
        /// everything.
        /// </summary>
        public void CopyPage()
        {
            int index = curPageNode.pageIndex + 1;
            PageNode page = new PageNode(curPageNode, index, 1);

            // Detaching before attaching leaves exactly one subscription even if the handler was
            // already present.
            page.ThumbClickAction -= Thumb_Click;
            page.ThumbClickAction += Thumb_Click;
            m_pageList.Insert(index - 1, page);
            ExcutePageManageCommand.GetInstance(null).pageManage.wrpnlpageThumb.Children.Insert(index - 1, page.pageThumb);
            ExcuteAttribuateCommand.GetInstance(null).ChageCurPageBgThumb(curBgThumbImagesource);
            GetInstance().UpdatePage();
            if (this.m_pageList.Count == 1)
            {
                curPageNode = page;
                gridPageEdit.Children.Add(curPageNode);
            }
            // Turns to the copy; SwitchPage compares page numbers, which UpdatePage has just made
            // consistent.
            SwitchPage(page);
            GetInstance().UpdatePageThumb();
        }

        /// <summary>
        /// Looks the page up by pageIndex rather than by list position, so numbering must be
        /// current. The old page's tool canvas is emptied before the swap so selection adorners do
        /// not stay on it. Resetting the paste counter means the next paste on the newly shown page
        /// starts again from 1.
        /// </summary>
        public void ChangeThumb(int index)
        {
            curPageNode.toolCanvas.Children.Clear();
            curPageNode = m_pageList.FirstOrDefault(o => o.pageIndex == index);
            gridPageEdit.Children.Clear();
            gridPageEdit.Children.Add(curPageNode);
            ExcutePageManageCommand.GetInstance(null).UpdatePageStatus();
            ExcuteAttribuateCommand.GetInstance(null).SelectedElement<PageNode>(curPageNode);
            ExcuteAttribuateCommand.GetInstance(null).AddSelectedElement(curPageNode);
            CommonVariable.s_curPasteCount = 1;
        }
        private void Page_Down()
        {
            ExcuteCommonCommand.GetInstance(null).CloseOpenedPopup();
        }
        /// <summary>
        /// Copies the current page's background brush and type onto every page and refreshes each
        /// thumbnail. DrawView's pageBgType is written on each pass, so it ends holding the current
        /// page's type.
        /// </summary>
        private void AppliactionBgToAllPage()
        {
            //设置背景
            foreach (PageNode page in m_pageList)
            {
                page.pageBackground = curPageNode.pageBackground;
                page.pageBgType = curPageNode.pageBgType;
                page.UpdatePageThumb(page.cacheLayer);
                page.BgType = page.pageBgType.ToString();
                DrawView.GetInstance().pageBgType = page.pageBgType;
            }
        }

        /// <summary>
        /// Changes the page ratio and rescales the contents of every page by the change in width.
        /// The old width must be read before pageRatio is assigned, because the setter passes the
        /// new ratio to the current page. If pageWidth read 1600 before and 1200 after, scaleValue
        /// is 0.75.
        /// </summary>
        private void ScaleElement(EnumPageRatio ratio)
        {
            // 比率没有变化，不处理
            if (pageRatio == ratio)
                return;

            ExcutePageManageCommand.GetInstance(null).PageSizeAuto();

            double oldPageWidth = GetInstance().curPageNode.pageWidth;
            pageRatio = ratio;
            double scaleValue = GetInstance().curPageNode.pageWidth / oldPageWidth;
            // A ToList snapshot, so the loop does not enumerate the live collection.
            List<PageNode> pages = GetInstance().GetPages().ToList();

            foreach (PageNode page in pages)
            {
                if (page == null)
                    continue;

                page.pageRation = ratio;
                // Passed by reference to the scaling call, starting from 1.0 for each page.
                double simpleUniformScale = 1.0;
                // 缩放
                SelectToolManager.GetInstance().ScaleCompletedScale(scaleValue, ref simpleUniformScale, page);
            }
        }

        public void SetPageNodeBgType(EnumPageBackgroundType type)
        {
            curPageNode.pageBgType = type;
        }
        public void UpdatePageThumb()
        {
            curPageNode.UpdatePageThumb(curPageNode.cacheLayer);
        }

        /// <summary>
        /// Returns the live collection itself, so changes made by callers change the manager's
        /// pages.
        /// </summary>
        public ObservableCollection<PageNode> GetPages()
        {
            return m_pageList;
        }

        public int GetPagesCount()
        {
            return m_pageList.Count;
        }

        /// <summary>
        /// Creates a page from a template, appends it and shows it. For a template click in
        /// direct-login mode, the background is first reset to the configured colour, both here and
        /// in DrawView. With IsTemplate, the remembered BackgroundType is pushed onto the page;
        /// otherwise the page's own type becomes the remembered one.
        /// </summary>
        public void AddPage(EnumPageTemplate template = EnumPageTemplate.Template1, bool IsTemplate = false, bool IsTemplateClick = false)
        {
            if (IsTemplateClick)
            {
                if (DrawView.GetInstance().m_Direct_login)
                {
                    curPageBackground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(CommonVariable.Page_Bgm_Color));
                    DrawView.GetInstance().m_pageBackground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(CommonVariable.Page_Bgm_Color));
                }
            }
            curPageNode = new PageNode(m_pageList.Count, template, curPageBackground, pageRatio);
            // Any non-pure-colour background in DrawView makes the remembered type PreImageBg
            // before the IsTemplate branch reads it.
            if (DrawView.GetInstance().pageBgType != EnumPageBackgroundType.PureColorBg)
            {
                BackgroundType = EnumPageBackgroundType.PreImageBg;
            }
            if (IsTemplate)
            {
                curPageNode.pageBgType = BackgroundType;
            }
            else
            {
                BackgroundType = curPageNode.pageBgType;
            }

            curPageNode.ThumbClickAction -= Thumb_Click;
            curPageNode.ThumbClickAction += Thumb_Click;
            m_pageList.Add(curPageNode);
            // The edit grid holds only the page being edited, so it is emptied before the new page
            // is added.
            gridPageEdit.Children.Clear();
            gridPageEdit.Children.Add(curPageNode);
            ExcutePageManageCommand.GetInstance(null).AddPageThumb(curPageNode.pageThumb);
            ExcuteAttribuateCommand.GetInstance(null).ChageCurPageBgThumb(curBgThumbImagesource);
            UpdatePageThumb();

            // The first page is not written to the undo history, so undo cannot remove the last
            // remaining page.
            if (m_pageList.Count != 1)
            {
                ExcuteMenuCommand.GetInstance(null).RecorderPageCollection(curPageNode, EnumPageActionType.New, null);
            }
        }
        /// <summary>
        /// Blank page with the current background; the remembered type is always set to PreImageBg.
        /// The rest follows the template overload.
        /// </summary>
        public void AddPage()
        {
            curPageNode = new PageNode(m_pageList.Count, EnumPageTemplate.None, curPageBackground, pageRatio);
            BackgroundType = EnumPageBackgroundType.PreImageBg;
            curPageNode.ThumbClickAction -= Thumb_Click;
            curPageNode.ThumbClickAction += Thumb_Click;
            m_pageList.Add(curPageNode);
            gridPageEdit.Children.Clear();
            gridPageEdit.Children.Add(curPageNode);
            ExcutePageManageCommand.GetInstance(null).AddPageThumb(curPageNode.pageThumb);
            ExcuteAttribuateCommand.GetInstance(null).ChageCurPageBgThumb(curBgThumbImagesource);
            UpdatePageThumb();
            if (m_pageList.Count != 1)
            {
                ExcuteMenuCommand.GetInstance(null).RecorderPageCollection(curPageNode, EnumPageActionType.New, null);
            }
        }
        /// <summary>
        /// Same append-and-show sequence, with the caller's brush as the background and the
        /// remembered type taken from the new page.
        /// </summary>
        public void AddPage(EnumPageTemplate template, Brush bgbrush)
        {
            curPageNode = new PageNode(m_pageList.Count, template, bgbrush, pageRatio);
            BackgroundType = curPageNode.pageBgType;
            curPageNode.ThumbClickAction -= Thumb_Click;
            curPageNode.ThumbClickAction += Thumb_Click;
            m_pageList.Add(curPageNode);
            gridPageEdit.Children.Clear();
            gridPageEdit.Children.Add(curPageNode);
            ExcutePageManageCommand.GetInstance(null).AddPageThumb(curPageNode.pageThumb);
            ExcuteAttribuateCommand.GetInstance(null).ChageCurPageBgThumb(curBgThumbImagesource);
            UpdatePageThumb();
            if (m_pageList.Count != 1)
            {
                ExcuteMenuCommand.GetInstance(null).RecorderPageCollection(curPageNode, EnumPageActionType.New, null);
            }
        }
        /// <summary>
        /// Re-inserts an existing page at its own number. Page 3 goes to position 2, while a
        /// pageIndex of 0 or below appends it. The number must be at most Count+1, or Insert
        /// throws. Nothing is written to history here, and the edit grid is filled only when this
        /// becomes the sole page.
        /// </summary>
        public void AddPage(PageNode page)
        {
            int index = page.pageIndex - 1;
            if (index < 0)
                index = m_pageList.Count;
            m_pageList.Insert(index, page);
            ExcutePageManageCommand.GetInstance(null).pageManage.wrpnlpageThumb.Children.Insert(index, page.pageThumb);
            GetInstance().UpdatePage();

            if (m_pageList.Count == 1)
            {
                curPageNode = page;
                gridPageEdit.Children.Add(curPageNode);
            }
        }

        /// <summary>
        /// Appends a page and its thumbnail and makes it current. It does not renumber, show the
        /// page in the grid or record history. PPTRefresh does the renumbering and turns to the
        /// first page.
        /// </summary>
        public PageNode AddPageNoRefresh()
        {
            PageNode page = new PageNode(m_pageList.Count, EnumPageTemplate.None, curPageBackground, pageRatio);
            page.ThumbClickAction -= Thumb_Click;
            page.ThumbClickAction += Thumb_Click;
            m_pageList.Add(page);
            ExcutePageManageCommand.GetInstance(null).pageManage.wrpnlpageThumb.Children.Add(page.pageThumb);
            curPageNode = page;
            return page;
        }
        public void PPTRefresh()
        {
            UpdatePage();
            PageTurning(1);
        }

        /// <summary>
        /// Tears down all pages. It empties the thumbnail strip, drops image references held by
        /// each page in the edit grid and on the current page, clears the grid, resets the current
        /// page, list and background, and wipes both history stores. Every child of gridPageEdit
        /// must be a PageNode, because the foreach casts each one.
        /// </summary>
        public void RemovePage()
        {
            ExcutePageManageCommand.GetInstance(null).pageManage.wrpnlpageThumb.Children.Clear();
            if (GetInstance().gridPageEdit != null)
            {
                foreach (PageNode page in GetInstance().gridPageEdit.Children)
                {
                    foreach (object cache in page.cacheLayer.Children)
                    {
                        if (cache is ImageNode)
                        {
                            ImageNode image = cache as ImageNode;
                            image.bitmap = null;
                            image.bitmapImage = null;
                            image.border = null;
                            image.Clear();
                            image = null;

                            UpdatePageThumb();
                        }
                    }
                    // The cache layer is dropped after its images are released; the page itself is
                    // discarded with the list below.
                    page.cacheLayer = null;
                }
                GetInstance().gridPageEdit.Children.Clear();
            }

            if (curPageNode != null)
            {
                foreach (object myChild in curPageNode.Children)
                {
                    if (myChild is ImageNode)
                    {
                        ImageNode image = myChild as ImageNode;
                        image.bitmap = null;
                        image.bitmapImage = null;
                        image.Clear();
                        image.border = null;
                        image = null;
                    }
                }
            }

            curPageNode = null;
            m_pageList.Clear();
            curPageBackground = null;
            curBgThumbImagesource = null;
            HistoryActionManager.GetInstance().HistoryNodeClear();
            HistoryActionManager.GetInstance().HistoryNodeFullClear();
        }

        /// <summary>
        /// Deletes one page but refuses to delete the last one. The page to show next is the
        /// following page, or the previous one if the deleted page is last. Deleting page 2 of 5
        /// targets 3; deleting page 5 of 5 targets 4.
        /// </summary>
        public void RemovePage(PageNode page)
        {
            if (m_pageList.Count == 1)
                return;
            int index = page.pageIndex;
            index = index + 1 <= m_pageList.Count ? index + 1 : index - 1;
            int count = m_pageList.Count;
            // Turning happens before removal, while the target number still names the right page.
            // UpdatePage afterwards renumbers it, so old page 3 becomes page 2.
            if (page.pageIndex == curPageNode.pageIndex)
            {
                if (count > 0)
                {
                    PageTurning(index);
                }
            }
            m_pageList.Remove(page);
            ExcutePageManageCommand.GetInstance(null).pageManage.wrpnlpageThumb.Children.Remove(page.pageThumb);
            UpdatePage();
        }

        /// <summary>
        /// Renumbers pages 1..Count in list order and redraws each thumbnail. It then numbers the
        /// strip's children by position. The counter advances for every child, so a
        /// non-ThumbRadioButton child still uses up a number.
        /// </summary>
        public void UpdatePage()
        {
            for (int i = 1; i <= m_pageList.Count; i++)
            {
                m_pageList[i - 1].pageIndex = i;
                m_pageList[i - 1].UpdatePageThumb(m_pageList[i - 1].cacheLayer);
            }
            int pageIndex = 1;
            foreach (FrameworkElement popupLine in ExcutePageManageCommand.GetInstance(null).pageManage.wrpnlpageThumb.Children)
            {
                if ((popupLine as ThumbRadioButton) != null)
                {
                    (popupLine as ThumbRadioButton).index = pageIndex;
                }
                pageIndex++;
            }
            ExcutePageManageCommand.GetInstance(null).UpdatePageStatus();
        }

        /// <summary>
        /// Turns only when the page numbers differ; equal numbers are treated as the same page.
        /// </summary>
        public void SwitchPage(PageNode page)
        {
            if (page.pageIndex != curPageNode.pageIndex)
            {
                PageTurning(page.pageIndex);
            }
        }

        /// <summary>
        /// Applies the template to every page and refreshes each thumbnail from the whole page, not
        /// only its cache layer.
        /// </summary>
        public void ApplicationTemplate(EnumPageTemplate template)
        {
            foreach (PageNode page in m_pageList)
            {
                page.ChangeTemplate(template);
                page.UpdatePageThumb(page);
            }
        }

        /// <summary>
        /// Routes page-style commands. The two ratio commands map to 4:3 and 16:9 through
        /// ScaleElement, which does nothing when the ratio is unchanged.
        /// </summary>
        public void ChangePageStyle(EnumPageStyleCmd cmd)
        {
            switch (cmd)
            {
                case EnumPageStyleCmd.ChangeLayoutCommand:
                    ExcutePageManageCommand.GetInstance(null).ChangePageLayout();
                    break;
                case EnumPageStyleCmd.MoreBackgroundCommand:
                    ExcutePageManageCommand.GetInstance(null).MorePageStyle();
                    break;
                case EnumPageStyleCmd.LocalImageCommand:
                    ExcutePageManageCommand.GetInstance(null).LocalImage();
                    break;
                case EnumPageStyleCmd.ApplyAllCommand:
                    AppliactionBgToAllPage();
                    break;
                case EnumPageStyleCmd.RatioSmallCommand:
                    ScaleElement(EnumPageRatio.Ratio_43);
                    break;
                case EnumPageStyleCmd.RatioBigCommand:
                    ScaleElement(EnumPageRatio.Ration_169);
                    break;
                default:
                    break;
            }
        }
        public void CloseOpenedPopup()
        {
            ExcuteCommonCommand.GetInstance(null).CloseOpenedPopup();
            ExcutePageManageCommand.GetInstance(null).CloseOpenedPopup();
        }

        /// <summary>
        /// A null image resets the current page to plain white with PureColorBg. Otherwise the
        /// image becomes an image brush shared by the page and DrawView. The thumbnail image is
        /// passed separately to the attribute panel.
        /// </summary>
        public void ChangePageBackground(ImageSource bg, ImageSource thumbBg)
        {
            if (bg == null)
            {
                curPageNode.pageBackground = new SolidColorBrush(Colors.White);
                SetPageNodeBgType(EnumPageBackgroundType.PureColorBg);
            }
            else
            {
                // The as-cast yields null for an ImageSource that is not a BitmapImage.
                BitmapImage bmg = (bg as BitmapImage);
                DrawView.GetInstance().m_pageBackground = curPageNode.pageBackground = DrawView_CommonLib.CommonMethod.BitmapImageToImageBrush(bmg);
                SetPageNodeBgType(EnumPageBackgroundType.PreImageBg);
                DrawView.GetInstance().m_pageBackground = curPageNode.pageBackground;
            }
            ExcuteAttribuateCommand.GetInstance(null).ChageCurPageBgThumb(thumbBg);
            UpdatePageThumb();
        }
        /// <summary>
        /// Loads a background from a file path. A relative path makes the Uri constructor throw,
        /// and that, like any other failure while loading or converting, is caught and shown as the
        /// localized "not supported" tip instead of escaping.
        /// </summary>
        public void ChangePageBackground(string fileName)
        {
            try
            {
                BitmapImage myBitmapImage = new BitmapImage();
                myBitmapImage.BeginInit();
                myBitmapImage.UriSource = new Uri(fileName);

                // BitmapImage.UriSource must be in a BeginInit/EndInit block.
                myBitmapImage.EndInit();
                curPageNode.pageBackground = DrawView_CommonLib.CommonMethod.BitmapImageToImageBrush(myBitmapImage);
                curPageNode.pageBgType = EnumPageBackgroundType.LocalImageBg;
                ExcuteAttribuateCommand.GetInstance(null).ChageCurPageBgThumb(CommonMethod.GetOriImageThumb(fileName));
                UpdatePageThumb();
                SetPageNodeBgType(EnumPageBackgroundType.LocalImageBg);
            }
            catch (Exception)
            {
                string str = Application.Current.FindResource(EnumTipResourceKey.NotSupported.ToString()).ToString();
                MessageBoxEx.CozyTimeShow(str);
            }
        }

        /// <summary>
        /// Only swaps the brush and redraws the thumbnail; the page's background type is left as it
        /// was.
        /// </summary>
        public void ChangePageBackground(Brush brush)
        {
            curPageNode.pageBackground = brush;
            UpdatePageThumb();
        }

        /// <summary>
        /// Centres the element on the current page, cascading it when the centre is taken. For a
        /// 1000x600 page and a 200x100 element, the centre is (400,250). If a child already sits at
        /// left 400 and index goes 0→1, the spot becomes (450,300). The check at left 400 then
        /// succeeds and the loop ends there.
        /// </summary>
        public void InsertMedia(FrameworkElement element)
        {
            double tempL = 0;
            double l = (curPageNode.Width - element.Width) / 2;
            double t = (curPageNode.Height - element.Height) / 2;
            foreach (FrameworkElement item in curPageNode.cacheLayer.Children)
            {
                tempL = InkCanvas.GetLeft(item);

                // Only the left coordinate is compared, with exact double equality. A child with
                // no Left set returns NaN and never matches.
                if (l == tempL)
                {
                    index++;

                    l += index * 50;
                    t += index * 50;

                    // Steps back 50 at a time until some child sits at left l-50. Because index
                    // persists across calls, the jump can overshoot, and this pulls the element
                    // back to just past the last occupied step.
                    while (!Inkchildren(curPageNode.cacheLayer, l - 50, t))
                    {
                        l -= 50;
                        t -= 50;
                    }
                    break;
                }
            }

            // The element is added before its position is set, and the insert is written to the
            // undo history last.
            curPageNode.cacheLayer.Children.Add(element);

            InkCanvas.SetLeft(element, l);
            InkCanvas.SetTop(element, t);
            UpdatePageThumb();
            ExcuteMenuCommand.GetInstance(null).RecorderCollection(new List<FrameworkElement> { element }, EnumElementActionType.Add, null, null);
        }

        /// <summary>
        /// Same centring and cascade as InsertMedia, on the teaching tool's current page. It
        /// refreshes that tool's preview thumbnail and records through its history, and it shares
        /// the same index counter.
        /// </summary>
        public void TeachingInsertMedia(FrameworkElement element)
        {
            double tempL = 0;
            PageNode tmpPagenode = PageToolCommand.GetInstance().curPageNode;
            double l = (tmpPagenode.Width - element.Width) / 2;
            double t = (tmpPagenode.Height - element.Height) / 2;
            foreach (FrameworkElement item in tmpPagenode.cacheLayer.Children)
            {
                tempL = InkCanvas.GetLeft(item);

                if (l == tempL)
                {
                    index++;

                    l += index * 50;
                    t += index * 50;

                    while (!Inkchildren(tmpPagenode.cacheLayer, l - 50, t))
                    {
                        l -= 50;
                        t -= 50;
                    }
                    break;
                }
            }

            tmpPagenode.cacheLayer.Children.Add(element);

            InkCanvas.SetLeft(element, l);
            InkCanvas.SetTop(element, t);
            PageToolCommand.GetInstance().RefreshPeviewPageThumb();
            TeachingToolCommand.GetInstance().RecorderCollection(new List<FrameworkElement> { element }, EnumElementActionType.Add, null, null);
        }
        /// <summary>
        /// True when any child's left coordinate equals left exactly; the top argument is not
        /// compared.
        /// </summary>
        private bool Inkchildren(InkCanvas ink, double left, double top)
        {
            foreach (FrameworkElement item in ink.Children)
            {
                double l = InkCanvas.GetLeft(item);

                if (l == left)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears selection tools from the current page, if there is one, including the text
        /// selection tool.
        /// </summary>
        public void RemoveSelectedTool()
        {
            if (curPageNode != null)
            {
                curPageNode.toolCanvas.Children.Clear();
                curPageNode.CollapsedTextSelectedTool();
            }
        }

        /// <summary>
        /// Clears the tool canvas first so no selection tool stays over the operator layer being
        /// shown or hidden.
        /// </summary>
        public void SetPageNodeToOperator(bool visiable = true)
        {
            curPageNode.toolCanvas.Children.Clear();
            if (visiable)
                curPageNode.operatorCanvas.Visibility = Visibility.Visible;
            else
                curPageNode.operatorCanvas.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Empties only the strip; the page list must be rebuilt alongside it or strip positions
        /// stop matching page numbers.
        /// </summary>
        public void ClearPageThumb()
        {
            ExcutePageManageCommand.GetInstance(null).pageManage.wrpnlpageThumb.Children.Clear();
        }

        /// <summary>
        /// Detach-then-attach keeps repeated calls to a single subscription on pages added without
        /// it.
        /// </summary>
        public void ADDThumbClickAction(PageNode pagenode)
        {
            pagenode.ThumbClickAction -= Thumb_Click;
            pagenode.ThumbClickAction += Thumb_Click;
        }

        /// <summary>
        /// Takes a 1-based page number and ignores numbers outside 1..Count. It checks the
        /// thumbnail at the same strip position, which relies on the strip and list being in the
        /// same order, then swaps the page into the editor.
        /// </summary>
        public void PageTurning(int index)
        {
            if (index > 0 && index <= pageList.Count)
            {
                (ExcutePageManageCommand.GetInstance(null).pageManage.wrpnlpageThumb.Children[index - 1] as ThumbRadioButton).IsChecked = true;
                ChangeThumb(index);
            }
        }

        /// <summary>
        /// Copies a page to the shared clipboard only when exactly one element is selected and its
        /// runtime type name matches the PageNode enum name. The copy is taken now, so later edits
        /// to the source page do not change what is pasted.
        /// </summary>
        public void RightButtonCopy()
        {
            if (ExcuteAttribuateCommand.GetInstance(null).selectedElementList == null)
                return;
            if (ExcuteAttribuateCommand.GetInstance(null).selectedElementList.Count == 1 &&
                ExcuteAttribuateCommand.GetInstance(null).selectedElementList[0].GetType().Name == EnumSelectElements.PageNode.ToString())
            {
                int pageIndex = 0;

                PageNode mypage = new PageNode(ExcuteAttribuateCommand.GetInstance(null).selectedElementList[0] as PageNode, pageIndex, 1);

                mypage.ThumbClickAction -= Thumb_Click;
                mypage.ThumbClickAction += Thumb_Click;
                if (CommonVariable.copyElements != null)
                {
                    CommonVariable.copyElements.Clear();
                }
                CommonVariable.copyElements.Add(mypage);
            }
        }

        public void RightButtonPaste()
        {
            if (ExcuteAttribuateCommand.GetInstance(null).selectedElementList == null)
                return;
            // Pastes only when the clipboard holds a single page. A fresh copy is made on each
            // paste, so pasting twice gives two separate pages.
            if (CommonVariable.copyElements.Count == 1 &&
                CommonVariable.copyElements[0].GetType().Name == EnumSelectElements.PageNode.ToString())
            {
                // The paste lands just after the current page, as in CopyPage: current page 2
                // inserts at list position 2 as page 3.
                int pageIndex = curPageNode.pageIndex + 1;
                foreach (FrameworkElement element in CommonVariable.copyElements)
                {
                    if (element is PageNode)
                    {
                        PageNode currentPageNode = new PageNode(element as PageNode, pageIndex, 1);

                        m_pageList.Insert(pageIndex - 1, currentPageNode);
                        ExcutePageManageCommand.GetInstance(null).pageManage.wrpnlpageThumb.Children.Insert(pageIndex - 1, currentPageNode.pageThumb);
                        ExcuteAttribuateCommand.GetInstance(null).ChageCurPageBgThumb(curBgThumbImagesource);
                        UpdatePage();
                        if (m_pageList.Count == 1)
                        {
                            curPageNode = currentPageNode;
                            gridPageEdit.Children.Add(currentPageNode);
                        }
                        SwitchPage(currentPageNode);
                        UpdatePageThumb();
                    }
                }
            }
        }

        /// <summary>
        /// Moves an element by the offsets through its own TranslateTransform. Elements of other
        /// types are left where they are.
        /// </summary>
        public void TranslateElements(FrameworkElement element, double offsetX, double offsetY)
        {
            var ctl = element;
            if (ctl is VideoNode)
            {
                VideoNode vNode = ctl as VideoNode;
                vNode.TranslateTransform(offsetX, offsetY);
            }
            else if (ctl is FlashNode)
            {
                FlashNode fNode = ctl as FlashNode;
                fNode.TranslateTransform(offsetX, offsetY);
            }
            else if (ctl is ImageNode)
            {
                ImageNode iNode = ctl as ImageNode;
                iNode.TranslateTransform(offsetX, offsetY);
            }
            else if (ctl is AudioNode)
            {
                AudioNode aNode = ctl as AudioNode;
                aNode.TranslateTransform(offsetX, offsetY);
            }
            else if ((ctl is System.Windows.Shapes.Path) || (ctl is ShapeBase))
            {
                if (ctl is System.Windows.Shapes.Path)
                {
                    // Compares the exact runtime type name, so a path directly on an InkCanvas is
                    // moved through its attached Left/Top. A path whose parent is any other type,
                    // including an InkCanvas subclass, moves its parent ShapeBase instead.
                    if (ctl.Parent.GetType().Name == "InkCanvas")
                    {
                        System.Windows.Shapes.Path pathNode = ctl as System.Windows.Shapes.Path;
                        // An unset position reads as NaN and is treated as 0, so the path ends up
                        // at exactly the offset.
                        double left = double.IsNaN(InkCanvas.GetLeft(pathNode)) ? 0 : InkCanvas.GetLeft(pathNode);
                        double top = double.IsNaN(InkCanvas.GetTop(pathNode)) ? 0 : InkCanvas.GetTop(pathNode);
                        InkCanvas.SetLeft(pathNode, left + offsetX);
                        InkCanvas.SetTop(pathNode, top + offsetY);
                    }
                    else
                    {
                        ShapeBase shapeBase = ctl.Parent as ShapeBase;
                        shapeBase.TranslateTransform(offsetX, offsetY);
                    }
                }
                else if (ctl is ShapeBase)
                {
                    ShapeBase shape = ctl as ShapeBase;
                    shape.TranslateTransform(offsetX, offsetY);
                }
            }
            else if (ctl is TextBoxNode)
            {
                TextBoxNode textBox = ctl as TextBoxNode;
                textBox.TranslateTransform(offsetX, offsetY);
            }
            else if (ctl is TextTableNode)
            {
                TextTableNode textTable = ctl as TextTableNode;
                textTable.TranslateTransform(offsetX, offsetY);
            }
            else if (ctl is OfficefileNode)
            {
                OfficefileNode officeFile = ctl as OfficefileNode;
                officeFile.TranslateTransform(offsetX, offsetY);
            }
            else if (ctl is FormulasNode)
            {
                FormulasNode formulas = ctl as FormulasNode;
                formulas.TranslateTransform(offsetX, offsetY);
            }
        }
    }
}
