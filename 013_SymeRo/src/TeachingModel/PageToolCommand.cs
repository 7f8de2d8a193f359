/*
 * Acts as the single controller for paging and page management in the full-screen teaching view.
 * It keeps TeachingPages and the thumbnail WrapPanel in step: adds, removals and reorders edit
 * both at the same zero-based position. Most of them then renumber through resetgPageAndThumbData,
 * set curPageIndex and call PageThumbManager, which moves the manager bar, updates the next button
 * and counter, and shows the current page. Next and previous commands defer to PowerPoint during a
 * show and step through the page's animations before actually paging. Background clicks from the
 * page-settings panel repaint the current page's canvas and regenerate thumbnails.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using SymeRo;
using SymeRo.CustomCommand;
using SymeRo.DrawViewPage;
using SymeRo.DrawViewTable;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;

namespace SymeRo.TeachingModel
{
    public class PageToolCommand : TeachingCommand
    {
        #region 单例模式
        /// <summary>
        /// Created lazily by GetInstance; every caller in this class, including the background
        /// handlers, goes through that accessor, so all share one instance.
        /// </summary>
        static PageToolCommand instance = null;
        static readonly object _lock = new object();
        /// <summary>
        /// Private so that construction only happens through GetInstance. Building the last-page
        /// tip also wires the page-settings panel. That makes the first GetInstance call read
        /// TeachingCommand.fullScreenWin, so the window must already exist then.
        /// </summary>
        PageToolCommand()
        {
            m_pageTool = null;
            IsNextAddPage = false;

            InitLastPageTipInfp();
        }

        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists, and
        /// the inner test stops two threads that both saw null from each building one.
        /// </summary>
        public static PageToolCommand GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new PageToolCommand();
                }
            }
            return instance;
        }
        #endregion

        /// <summary>
        /// 页面工具按钮
        /// </summary>
        PageTool m_pageTool;

        /// <summary>
        /// 最后一页提示
        /// </summary>
        Grid m_lastPageTip;
        /// <summary>
        /// 略缩图集合面板
        /// </summary>
        WrapPanel m_wrpThumb;

        /// <summary>
        /// 页面管理器
        /// </summary>
        ThumbPageManager thumbPageManager;

        /// <summary>
        ///　页面设置
        /// </summary>
        public TeachingPageSet teachingPageSet;

        //是否添加下一页
        public bool IsNextAddPage;

        //初始化最后一页提示地址
        void InitLastPageTipInfp()
        {
            // Overlay Grid filled with half-transparent black in ARGB notation; its text comes
            // from the "last_page" resource and sits at the top centre.
            m_lastPageTip = new Grid() { Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#80000000")) };
            TextBlock txt = new TextBlock()
            {
                Text = m_lastPageTip.FindResource("last_page").ToString(),
                Foreground = new SolidColorBrush(Colors.White),
                FontSize = 16,
                Margin = new Thickness(0, 20, 0, 0),
                FontWeight = FontWeights.Bold,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                VerticalAlignment = System.Windows.VerticalAlignment.Top
            };
            m_lastPageTip.Children.Add(txt);
            // Clicking anywhere on the overlay leaves through ReturnPreCourse instead of paging.
            m_lastPageTip.MouseDown += LastPageTip_MouseDown;



            // Each ColorBlock click bubbles up as a routed event, so one handler per panel
            // (colour, image, subject) serves all of its blocks; e.OriginalSource identifies the
            // block that was clicked.
            teachingPageSet = TeachingCommand.fullScreenWin.teachingPageSet;
            teachingPageSet.colorFill.AddHandler(ColorBlock.ClickEvent, new RoutedEventHandler(ColorFillPage));
            teachingPageSet.imageFill.AddHandler(ColorBlock.ClickEvent, new RoutedEventHandler(ImageFillPage));
            teachingPageSet.subjectBg.AddHandler(ColorBlock.ClickEvent, new RoutedEventHandler(SubjectFillPage));
            teachingPageSet.btnFillColor.Click += BtnFillColor_Click;
            teachingPageSet.btnImageFill.Click += BtnImageFill_Click;
        }

        /// <summary>
        /// 背景图填充按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnImageFill_Click(object sender, RoutedEventArgs e)
        {
            // The filter lists five image formats, and FilterIndex 1 preselects PNG.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "PNG|*.png|JPG|*.jpg|BMP|*.bmp|JPEG|*.jpeg|GIF|*.gif";
            openFileDialog.FilterIndex = 1;
            // ShowDialog returns true only when a file was chosen. For example "photo.PNG" yields
            // ".png", which appears in the filter, while "notes.txt" yields ".txt" and is refused.
            if (openFileDialog.ShowDialog() == true)
            {
                // The extension, from the last dot and lowercased, must appear in the filter text;
                // a file name with no dot is refused like any other format.
                if (openFileDialog.SafeFileName.LastIndexOf(".") < 0 || openFileDialog.Filter.Contains(openFileDialog.SafeFileName.Substring(openFileDialog.SafeFileName.LastIndexOf("."), openFileDialog.SafeFileName.Length - openFileDialog.SafeFileName.LastIndexOf(".")).ToLower()) == false)
                {
                    // The message is shown through the application dispatcher, so it runs on the
                    // UI thread.
                    System.Windows.Application.Current.Dispatcher.Invoke(delegate
                    {
                        MessageBoxEx.TimeShow(Application.Current.FindResource("CourseFormatNotSupprot").ToString());
                    });

                }
                else
                {
                    // The bitmap is loaded from the chosen file's absolute path and becomes the
                    // current page canvas background as an image brush.
                    BitmapImage b = new BitmapImage(new Uri(openFileDialog.FileName, UriKind.Absolute));//图片当前路径 

                    curPageNode.fullBottomCanvas.Background = CommonMethod.BitmapImageToImageBrush(b);
                }
            }
        }

        /// <summary>
        /// 纯色页面填充
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFillColor_Click(object sender, RoutedEventArgs e)
        {
            // Only marks the click handled, so it does not bubble to ancestor handlers; no colour
            // is applied here.
            e.Handled = true;
        }

        /// <summary>
        /// 主题页面背景填充
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SubjectFillPage(object sender, RoutedEventArgs e)
        {
            // A default block only paints the canvas white; the background type, the thumbnails
            // and the Handled flag are left as they are in that case.
            ColorBlock colorBlock = e.OriginalSource as ColorBlock;
            if (colorBlock.isDefault)
            {
                curPageNode.fullBottomCanvas.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
            }
            else
            {
                BitmapImage image = colorBlock.BigImageSource as BitmapImage;
                // pageBgType holds the enum and BgType its name as text, so both are set together.
                curPageNode.pageBgType = SymeRo.DrawViewPage.EnumPageBackgroundType.PreImageBg;
                curPageNode.BgType = SymeRo.DrawViewPage.EnumPageBackgroundType.PreImageBg.ToString();
                curPageNode.fullBottomCanvas.Background = CommonMethod.BitmapImageToImageBrush(image);
                // Every page thumbnail is regenerated so that the preview panel shows the new
                // background.
                PageToolCommand.GetInstance().RefreshPeviewPageThumb();
                e.Handled = true;
            }
        }

        /// <summary>
        /// 图片填充页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageFillPage(object sender, RoutedEventArgs e)
        {
            // Works the same way as SubjectFillPage: a default block paints white, and any other
            // block applies its BigImageSource as an image background.
            ColorBlock colorBlock = e.OriginalSource as ColorBlock;
            if (colorBlock.isDefault)
            {
                curPageNode.fullBottomCanvas.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
            }
            else
            {
                curPageNode.pageBgType = SymeRo.DrawViewPage.EnumPageBackgroundType.PreImageBg;
                curPageNode.BgType = SymeRo.DrawViewPage.EnumPageBackgroundType.PreImageBg.ToString();
                BitmapImage image = colorBlock.BigImageSource as BitmapImage;
                curPageNode.fullBottomCanvas.Background = CommonMethod.BitmapImageToImageBrush(image);
                PageToolCommand.GetInstance().RefreshPeviewPageThumb();
                e.Handled = true;
            }
        }

        /// <summary>
        /// 颜色填充页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColorFillPage(object sender, RoutedEventArgs e)
        {
            // Unlike the image handlers there is no default case: the block's own fill brush is
            // always used.
            ColorBlock colorBlock = e.OriginalSource as ColorBlock;

            Brush brush = colorBlock.colorBlockFill;
            curPageNode.fullBottomCanvas.Background = brush;

            // The page is marked as a pure-colour background, thumbnails are refreshed, and the
            // event is handled so it stops bubbling.
            curPageNode.pageBgType = SymeRo.DrawViewPage.EnumPageBackgroundType.PureColorBg;
            curPageNode.BgType = SymeRo.DrawViewPage.EnumPageBackgroundType.PureColorBg.ToString();
            PageToolCommand.GetInstance().RefreshPeviewPageThumb();
            e.Handled = true;
        }

        //尾页提示点击处理函数
        private void LastPageTip_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ReturnPreCourse();
        }

        //翻页辅助函数
        void Paging(EnumTeachingCommand cmd)
        {
            // Selection and hierarchy are cleared before the page changes. The active page node's
            // border and strokes are also dealt with here, before curPageIndex moves.
            ElementSelectorCommand.GetInstance().IsSelectOptions(false, MenuToolEnum.SelectOptionsEnum.All);
            ElementSelectorCommand.GetInstance().RemoveHierarchy();
            if (FullScreenManager.GetInstance().teachingPageNode != null)
            {
                FullScreenManager.GetInstance().teachingPageNode.ClearSelectedBorder();
                FullScreenManager.GetInstance().teachingPageNode.AddStrokesToCache();
            }

            switch (cmd)
            {
                case EnumTeachingCommand.PreviousPageCommand:
                    // Previous never goes below page 1; on the first page it only redisplays it.
                    if (curPageIndex > 1)
                        curPageIndex--;
                    break;
                case EnumTeachingCommand.NextPageCommand:
                    // On the last page, Next creates a page instead of moving on, but only outside
                    // a PowerPoint show and when IsBtnClick is set. It returns early because
                    // AddPage already selects and displays the new page.
                    if (curPageIndex == TeachingPages.Count)
                    {
                        //添加新页
                        if (!IsPPTShow)
                        {
                            if (IsBtnClick)
                                AddPage(curPageIndex, new SolidColorBrush((Color)ColorConverter.ConvertFromString(CommonVariable.Page_Bgm_Color)));
                        }
                        return;
                    }
                    // Otherwise curPageIndex advances by one; the grid is then cleared and
                    // refilled with curPageNode.
                    curPageIndex++;
                    break;
            }
            //刷新显示
            TeachingCommand.fullScreenWin.gridContent.Children.Clear();
            TeachingCommand.fullScreenWin.gridContent.Children.Add(curPageNode);
            PageThumbManager();
        }

        //预览页面略缩图按钮点击处理函数
        void Thumb_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A click that arrives while the screen scroll viewer is moving is ignored. Any
                // exception from this check is swallowed and the click goes on.
                if (TeachingCommand.fullScreenWin.ScrollViewer.m_IsMove == true)
                {  //略缩图跟屏幕滑动冲突
                    return;
                }
            }
            catch
            {

            }

            try
            {
                ElementSelectorCommand.GetInstance().IsSelectOptions(false, MenuToolEnum.SelectOptionsEnum.All);

                ElementSelectorCommand.GetInstance().RemoveHierarchy();

                FullScreenManager.GetInstance().teachingPageNode.ClearSelectedBorder();

                FullScreenManager.GetInstance().teachingPageNode.AddStrokesToCache();
                // The thumbnail's index is one-based and matches the page position after
                // resetgPageAndThumbData. PowerPoint takes it minus one.
                int index = (sender as ThumbRadioButton).index;
                curPageIndex = index;
                PageThumbManager();

                //跳转到指定页
                if (IsPPTShow)
                    PowerPointCommand.GetInstance().PPTGoto(index - 1);
            }
            catch
            {

            }
        }

        //翻页管理
        void TeachingPageManager(EnumPageManager manager)
        {
            // Dispatch target for the thumbnail manager bar, set as PageManagerAction in
            // InitContrlInfo. PreviewMore, CopyPage and PastePage do nothing here.
            switch (manager)
            {
                case EnumPageManager.PreviewMore:
                    break;

                case EnumPageManager.PreviewBackTop:
                    //返回页首
                    curPageIndex = 1;
                    //刷新显示
                    PageThumbManager();
                    break;

                case EnumPageManager.PreviewNewPage:
                    //新建页面--默认背景色为白色
                    AddPage(curPageIndex, new SolidColorBrush((Color)ColorConverter.ConvertFromString(CommonVariable.Page_Bgm_Color)));
                    break;

                case EnumPageManager.PreviewDelete:
                    //删除页面
                    RemovePage(curPageIndex);
                    break;

                case EnumPageManager.CopyPage:
                    //复制
                    break;

                case EnumPageManager.PastePage:
                    //粘贴
                    break;

                case EnumPageManager.UpPage:
                case EnumPageManager.DownPage:
                case EnumPageManager.TopPage:
                case EnumPageManager.BottomPage:
                    //上移、下移、页首、页尾
                    OperatePage(manager);
                    break;
            }
        }

        /// <summary>
        /// 页面操作
        /// </summary>
        /// <param name="type">操作类型</param>
        void OperatePage(EnumPageManager type)
        {
            // index is the zero-based position of the current page. For example, page 3 gives
            // index 2.
            int index = curPageIndex - 1;

            if (type == EnumPageManager.UpPage)
            {
                // The first page cannot move up. Returning here also skips RestThumbSort, so the
                // thumbnails are not touched either.
                if (index < 1) return;

                SymeRo.DrawViewPage.PageNode pageNode = TeachingPages[index - 1];

                TeachingPages[index - 1] = TeachingPages[index];
                TeachingPages[index] = pageNode;
            }
            else if (type == EnumPageManager.DownPage)
            {
                // The last page cannot move down; the same early return applies to BottomPage
                // below.
                if (curPageIndex == TeachingPages.Count) return;

                // Moving down swaps the current page with the one after it; moving up swapped it
                // with the one before.
                SymeRo.DrawViewPage.PageNode pageNode = TeachingPages[index + 1];

                TeachingPages[index + 1] = TeachingPages[index];
                TeachingPages[index] = pageNode;
            }
            else if (type == EnumPageManager.TopPage)
            {
                if (index < 1) return;

                SymeRo.DrawViewPage.PageNode pageNode = TeachingPages[index];
                // Top and bottom move the page with a remove and re-insert, shifting the pages in
                // between by one instead of swapping.
                TeachingPages.RemoveAt(index);

                TeachingPages.Insert(0, pageNode);
            }
            else if (type == EnumPageManager.BottomPage)
            {
                if (curPageIndex == TeachingPages.Count) return;

                SymeRo.DrawViewPage.PageNode pageNode = TeachingPages[index];
                TeachingPages.RemoveAt(index);

                TeachingPages.Add(pageNode);
            }

            // The thumbnail panel is reordered the same way so that position k in the panel still
            // shows page k+1.
            RestThumbSort(type, index);
        }
        /// <summary>
        /// 重新设置UI页面略缩图排序类容器
        /// </summary>
        /// <param name="type"></param>操作类型
        /// <param name="index"></param>当前页面位置
        void RestThumbSort(EnumPageManager type, int index)
        {
            // curIndex becomes the moved page's new one-based position so that it stays selected
            // after the move.
            int curIndex = index;

            // The thumbnail is taken out at the page's old zero-based position, then re-inserted
            // where the page now sits.
            ThumbRadioButton thumb = m_wrpThumb.Children[index] as ThumbRadioButton;
            m_wrpThumb.Children.RemoveAt(index);

            switch (type)
            {
                case EnumPageManager.UpPage:
                    {
                        // Up: the page moved from zero-based index to index-1, which is one-based
                        // index. For example, page 3 (index 2) becomes page 2.
                        curIndex = index;
                        m_wrpThumb.Children.Insert(index - 1, thumb);
                    }
                    break;

                case EnumPageManager.DownPage:
                    {
                        // Down: the page moved to zero-based index+1, which is one-based index+2.
                        // For example, page 3 (index 2) becomes page 4.
                        curIndex = index + 2;
                        m_wrpThumb.Children.Insert(index + 1, thumb);
                    }
                    break;
                case EnumPageManager.TopPage:
                    {
                        curIndex = 1;
                        m_wrpThumb.Children.Insert(0, thumb);
                    }
                    break;
                case EnumPageManager.BottomPage:
                    {
                        // Bottom: the thumbnail goes to the last slot, Count-1. That position is
                        // valid because the panel is one short after the RemoveAt above.
                        curIndex = TeachingPages.Count;
                        m_wrpThumb.Children.Insert(TeachingPages.Count - 1, thumb);
                    }
                    break;
            }

            // Page and thumbnail numbers are rebuilt first so that curPageIndex and the thumb
            // indexes agree before display.
            resetgPageAndThumbData();

            curPageIndex = curIndex;
            PageThumbManager();

            RefreshPeviewPageThumb();
        }
        /// <summary>
        /// 动画动作——后退
        /// </summary>
        void PreviousAnimation()
        {
            // animationNo points one past the last step played, so it is decremented first. Every
            // entry with that number is then undone: entrance animations are hidden and exit
            // animations shown again.
            curPageNode.animationNo--;

            AnimationBase animation;

            var tempAnimations = from o in curPageNode.curElementsAnimation where o.AnimationNo == curPageNode.animationNo select o;

            foreach (AnimationList animationList in tempAnimations)
            {
                animation = animationList.AnimationKey as AnimationBase;

                if (animationList.AnimationType == EnumAnimationType._in)
                {
                    animation.Visibility = Visibility.Collapsed;
                }
                else if (animationList.AnimationType == EnumAnimationType._out)
                {
                    animation.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// 动画动作——前进
        /// </summary>
        void NextAnimation()
        {
            AnimationBase animation;

            // Plays every element animation with the current step number, copying its type,
            // effect, time, delay and direction onto the element first. The counter is then
            // advanced so that the next call plays the following step.
            var tempAnimations = from o in curPageNode.curElementsAnimation where o.AnimationNo == curPageNode.animationNo select o;
            foreach (AnimationList animationList in tempAnimations)
            {
                animation = animationList.AnimationKey as AnimationBase;

                animation.animationMode = animationList.AnimationType;
                animation.effectMode = animationList.AnimationMode;
                animation.time = animationList.AnimationTime;
                animation.delay = animationList.AnimationDelay;
                animation.direction = animationList.AnimationDirection;

                animation.StartAnimation();
            }
            curPageNode.animationNo++;
        }

        /// <summary>
        /// 初始化控件信息
        /// </summary>
        /// <typeparam name="T">参数类型</typeparam>
        /// <param name="para">初始化参数</param>
        public override void InitContrlInfo<T>(T para)
        {
            // Must run before paging or thumbnail work, because it supplies m_pageTool, m_wrpThumb
            // and thumbPageManager. Until then those fields are null.
            m_pageTool = para as PageTool;
            // ColorBlock clicks inside the page tool bubble to TeachingCtrlHandler.
            m_pageTool.AddHandler(ColorBlock.ClickEvent, new RoutedEventHandler(TeachingCtrlHandler));

            m_wrpThumb = TeachingCommand.fullScreenWin.wrpThumb;

            thumbPageManager = TeachingCommand.fullScreenWin.thumbPageManager;
            // Buttons on the manager bar report their action through this delegate into
            // TeachingPageManager.
            thumbPageManager.PageManagerAction = TeachingPageManager;

            teachingPageSet = TeachingCommand.fullScreenWin.teachingPageSet;
        }

        /// <summary>
        /// 执行命令
        /// </summary>
        /// <param name="cmd">命令类型</param>
        public override void ExcuteCommand(EnumTeachingCommand cmd)
        {
            // Any open teaching-tool popup is closed before each command.
            TeachingToolCommand.GetInstance().ClosePopup();
            switch (cmd)
            {
                case EnumTeachingCommand.PageSetCommand:
                    PageSet();
                    break;
                case EnumTeachingCommand.PreviousPageCommand:

                    if (IsPPTShow)
                    {  //如果正在放映PPT则直接跳转到指定的页面

                        // During a PowerPoint show the slide step goes to PowerPoint first. Only
                        // when PPTPrev returns false does the local page logic run.
                        if ((PowerPointCommand.GetInstance().PPTPrev())) return;
                    }

                    // Pages back when no animation step has been played yet (animationNo is 1) or
                    // while the last-page tip is in the grid; otherwise the latest step is undone.
                    if (curPageNode.animationNo == 1 || TeachingCommand.fullScreenWin.gridContent.Children.Contains(m_lastPageTip))
                        Paging(cmd);
                    else
                        PreviousAnimation();
                    break;
                case EnumTeachingCommand.NextPageCommand:
                    if (IsPPTShow)
                    {
                        if ((PowerPointCommand.GetInstance().PPTNext())) return;
                    }
                    // Pages forward once every animation step has run. animationNo is one past the
                    // last played step, so no entry numbered animationNo or higher means none are
                    // left. A null list means the page has no animations.
                    if (curPageNode.curElementsAnimation == null || !curPageNode.curElementsAnimation.Any(o => o.AnimationNo >= curPageNode.animationNo))
                        Paging(cmd);
                    else
                        NextAnimation();
                    break;
                case EnumTeachingCommand.PageIndexCommand:
                    PagePreview();
                    break;
            }
        }

        /// <summary>
        /// The generic overload is empty, so commands with a parameter do nothing here.
        /// </summary>
        public override void ExcuteCommand<T>(T para)
        { }

        /// <summary>
        /// 刷新预览面板
        /// </summary>
        public void RefreshPeviewPageThumb()
        {
            try
            {
                // Thumbnails are not regenerated during a PowerPoint show.
                if (IsPPTShow)
                    return;

                // Each page rebuilds its own thumbnail, and the panel is then made visible. Any
                // exception stops the loop quietly, which can leave later pages with old
                // thumbnails.
                foreach (PageNode p in TeachingPages)
                {
                    p.UpdatePreviewPageThumb(p);
                }

                //预览面面板
                m_wrpThumb.Visibility = System.Windows.Visibility.Visible;


            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 添加预览略缩图
        /// </summary>
        /// <param name="thumb">略缩图</param>
        public void AddPreviewPageThumb(ThumbRadioButton thumb)
        {
            // Appends to the end of the panel and wires the click that selects the page. The
            // position only agrees with TeachingPages if the page was also appended.
            m_wrpThumb.Children.Add(thumb);
            thumb.Click += new RoutedEventHandler(Thumb_Click);
        }

        /// <summary>
        /// 添加预览略缩图
        /// </summary>
        /// <param name="thumb">略缩图</param>
        /// <param name="index">位置</param>
        public void AddPreviewPageThumb(ThumbRadioButton thumb, int index)
        {
            // Inserts at the same zero-based position as the page in TeachingPages, which keeps
            // the two lists aligned.
            m_wrpThumb.Children.Insert(index, thumb);
            thumb.Click += new RoutedEventHandler(Thumb_Click);
        }

        /// <summary>
        /// 清除预览页面集合
        /// </summary>
        public void CleraPreviewPageThumb()
        {
            // Clears only the panel; TeachingPages is left unchanged.
            m_wrpThumb.Children.Clear();
        }

        /// <summary>
        /// 添加页面
        /// </summary>
        /// <param name="index">索引</param>
        /// <param name="background">背景画刷</param>
        public void AddPage(int index, Brush background)
        {
            // index is a zero-based insert position, and the new page always uses the 16:9 ratio
            // at full-screen bound size. Registering the thumbnail click action comes before the
            // thumbnail itself is built.
            PageNode pageNode = new PageNode(index, EnumPageTemplate.None, background, EnumPageRatio.Ration_169);
            PageManager.GetInstance().ADDThumbClickAction(pageNode);
            ExcuteCommonCommand.GetInstance(null).SetPageSize(pageNode, EnumPageMode.FullScreen, CommonVariable.s_boundWidth, CommonVariable.s_boundHeight, true);
            TeachingPages.Insert(index, pageNode);

            //再创建略缩图样式，然后添加到预览集合中
            pageNode.InitPageThumb(pageNode.pageIndex);
            AddPreviewPageThumb(pageNode.pagePreviewThumb, index);

            // After the insert, every page and thumbnail is renumbered and the new page, at
            // one-based index+1, becomes current.
            resetgPageAndThumbData();
            curPageIndex = index + 1;
            PageThumbManager();

            RefreshPeviewPageThumb();
        }
        /// <summary>
        /// 新增指定位置页面
        /// </summary>
        /// <param name="index">索引</param>
        /// <param name="background">背景画刷</param>
        public PageNode AddPageNode(int index, Brush background, string Tag = "")
        {
            PageNode pageNode = new PageNode(index, EnumPageTemplate.None, background, EnumPageRatio.Ration_169);
            PageManager.GetInstance().ADDThumbClickAction(pageNode);
            ExcuteCommonCommand.GetInstance(null).SetPageSize(pageNode, EnumPageMode.FullScreen, CommonVariable.s_boundWidth, CommonVariable.s_boundHeight, true);
            TeachingPages.Insert(index, pageNode);

            // Same as AddPage, but the Tag is stored and the page is returned. PageThumbManager
            // reads curPageNode.Tag.
            pageNode.Tag = Tag;
            //再创建略缩图样式，然后添加到预览集合中
            pageNode.InitPageThumb(pageNode.pageIndex);
            AddPreviewPageThumb(pageNode.pagePreviewThumb, index);

            resetgPageAndThumbData();
            curPageIndex = index + 1;
            PageThumbManager();

            RefreshPeviewPageThumb();
            return pageNode;
        }

        /// <summary>
        /// 解锁添加页面(不刷新)
        /// </summary>
        /// <param name="index"></param>
        public PageNode AddPageNoRefresh(int index)
        {
            // Builds and inserts a white page and its thumbnail without renumbering, selecting or
            // refreshing, and without the PageManager click registration. pageIndex values stay
            // stale until resetgPageAndThumbData runs; PPTRefresh does that.
            PageNode pageNode = new PageNode(index, EnumPageTemplate.None, new SolidColorBrush(Colors.White), EnumPageRatio.Ration_169);
            ExcuteCommonCommand.GetInstance(null).SetPageSize(pageNode, EnumPageMode.FullScreen, CommonVariable.s_boundWidth, CommonVariable.s_boundHeight, true);
            TeachingPages.Insert(index, pageNode);

            //再创建略缩图样式，然后添加到预览集合中
            pageNode.InitPageThumb(pageNode.pageIndex);
            AddPreviewPageThumb(pageNode.pagePreviewThumb, index);
            return pageNode;
        }

        /// <summary>
        /// 解锁添加页面(不刷新)
        /// </summary>
        /// <param name="index"></param>
        /// <param name="background"></param>
        public PageNode AddPageNoRefresh(int index, Brush background)
        {
            // Same as the overload above, with a caller-supplied background brush.
            PageNode pageNode = new PageNode(index, EnumPageTemplate.None, background, EnumPageRatio.Ration_169);
            ExcuteCommonCommand.GetInstance(null).SetPageSize(pageNode, EnumPageMode.FullScreen, CommonVariable.s_boundWidth, CommonVariable.s_boundHeight, true);
            TeachingPages.Insert(index, pageNode);

            //再创建略缩图样式，然后添加到预览集合中
            pageNode.InitPageThumb(pageNode.pageIndex);
            AddPreviewPageThumb(pageNode.pagePreviewThumb, index);
            return pageNode;
        }

        /// <summary>
        /// PPT刷新
        /// </summary>
        public void PPTRefresh()
        {
            // Renumbers everything, returns to page 1 and refreshes. This is the step that
            // completes a batch of AddPageNoRefresh calls.
            resetgPageAndThumbData();
            curPageIndex = 1;
            PageThumbManager();
            RefreshPeviewPageThumb();
        }

        /// <summary>
        /// 重设置页面与略缩图绑定数据
        /// </summary>
        public void resetgPageAndThumbData()
        {
            int index;
            // Page numbers are one-based and follow list order.
            for (int i = 1; i <= TeachingPages.Count; i++)
            {
                TeachingPages[i - 1].pageIndex = i;
            }

            index = 1;
            foreach (UIElement item in m_wrpThumb.Children)
            {
                if (item is ThumbRadioButton)
                {
                    (item as ThumbRadioButton).index = index;
                }
                // The counter advances for every child, thumbnail or not, so a thumbnail's index
                // is always its one-based position in the panel.
                index++;
            }
        }

        /// <summary>
        /// 删除所有页面
        /// </summary>
        public void RemovePage()
        {
            // Empties both lists without changing curPageIndex or the display.
            TeachingPages.Clear();

            m_wrpThumb.Children.Clear();
        }

        /// <summary>
        /// 删除页面
        /// </summary>
        /// <param name="index">索引</param>
        public void RemovePage(int index)
        {
            // At least one page is always kept, so deleting the only page does nothing.
            if (TeachingPages.Count <= 1)
            {
                return;
            }
            PageNode pageNode = TeachingPages.Where(x => x.pageIndex == index).First();
            // index is one-based, so the page and its thumbnail are removed at index-1 in both
            // lists.
            TeachingPages.RemoveAt(index - 1);
            m_wrpThumb.Children.RemoveAt(index - 1);

            resetgPageAndThumbData();

            // The next page takes the deleted page's slot. For example, deleting page 3 of 5
            // leaves 4 pages with page 3 current; deleting page 5 of 5 gives 5<4 false, so page 4
            // becomes current.
            curPageIndex = index < TeachingPages.Count ? index : TeachingPages.Count;
            PageThumbManager();
            RefreshPeviewPageThumb();
        }

        /// <summary>
        /// 页面移动
        /// </summary>
        /// <param name="index">移动后页面位置</param>
        public void MovePage(int index)
        {

        }

        /// <summary>
        /// 预览
        /// </summary>
        public void PagePreview()
        {
            // Shows the page-settings panel. Each call flips the border between visible and
            // collapsed, so repeated calls open and close it.
            teachingPageSet.Visibility = System.Windows.Visibility.Visible;
            //预览面板添加事件
            if (TeachingCommand.fullScreenWin.border.Visibility != System.Windows.Visibility.Visible)
                TeachingCommand.fullScreenWin.border.Visibility = System.Windows.Visibility.Visible;
            else
                TeachingCommand.fullScreenWin.border.Visibility = System.Windows.Visibility.Collapsed;
            PageToolCommand.GetInstance().RefreshPeviewPageThumb();

        }

        /// <summary>
        /// 页面设置
        /// </summary>
        public void PageSet()
        {
            // Topmost modal dialog: this call blocks until the window closes.
            WindowPageSet windowPageSet = new WindowPageSet();
            windowPageSet.Topmost = true;
            windowPageSet.ShowDialog();
        }

        /// <summary>
        /// 翻页管理
        /// </summary>
        public void PageThumbManager()
        {
            // The "more" popup is closed and the manager bar learns the new current page. The
            // back-to-top button is shown on every page except the first.
            ClosePopupPreviewMore();
            thumbPageManager.curPageIndex = curPageIndex;

            thumbPageManager.btnPreviewBackTop.Visibility = System.Windows.Visibility.Collapsed;
            if (curPageIndex == 1)
            {
                thumbPageManager.btnPreviewBackTop.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                thumbPageManager.btnPreviewBackTop.Visibility = System.Windows.Visibility.Visible;
            }

            // The manager bar's left margin grows by 225.5 per page. For example, page 1 gives 6
            // and page 3 gives 2*225.5+6 = 457.
            Thickness thickness = new Thickness(((curPageIndex - 1) * 225.5) + 6, 0, 0, 5);
            thumbPageManager.Margin = thickness;

            ChangePageIndex();
            try
            {
                string course_name = "";
                if (curPageNode.Tag != null && (!string.IsNullOrEmpty(curPageNode.Tag.ToString())))
                {
                    course_name = curPageNode.Tag.ToString();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 获取指定页面
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ThumbRadioButton Rthumb(int index)
        {
            // Linear search of the panel by the thumbnail's index; returns null when no thumbnail
            // has that index.
            ThumbRadioButton pan = null;
            foreach (var item in TeachingCommand.fullScreenWin.wrpThumb.Children)
            {

                if ((item) is ThumbRadioButton)
                {
                    if (((item) as ThumbRadioButton).index == index)
                    {
                        pan = (item) as ThumbRadioButton;
                        break;
                    }
                }
            }
            return pan;
        }


        /// <summary>
        /// 改变页面索引
        /// </summary>
        public void ChangePageIndex()
        {
            // IsNextAddPage records which look the next button currently has, so its images and
            // tooltip are swapped only on a change between "last page" and "not last page".
            if (curPageIndex == TeachingPages.Count)
            {
                if (!IsNextAddPage)
                {
                    // On the last page the button turns into "add page". It is disabled during a
                    // PowerPoint show, where no page can be added.
                    if (IsPPTShow)
                    {
                        m_pageTool.btnNextPage.IsEnabled = false;
                    }
                    else
                    {
                        m_pageTool.btnNextPage.IsEnabled = true;
                    }
                    m_pageTool.btnNextPage.SetResourceReference(ContentControl.ContentProperty, "AddPageToolTip");
                    m_pageTool.btnNextPage.normalSource = (BitmapImage)m_pageTool.FindResource("PageAddNormalImage");
                    m_pageTool.btnNextPage.overSource = (BitmapImage)m_pageTool.FindResource("PageAddNormalImage");
                    m_pageTool.btnNextPage.enabledSource = (BitmapImage)m_pageTool.FindResource("PageAddOverImage");
                    m_pageTool.btnNextPage.pressedSource = (BitmapImage)m_pageTool.FindResource("PageAddPressImage");
                    IsNextAddPage = true;
                }
            }
            else
            {
                // Leaving the last page restores the ordinary next-page look and re-enables the
                // button.
                if (IsNextAddPage)
                {
                    m_pageTool.btnNextPage.IsEnabled = true;
                    m_pageTool.btnNextPage.SetResourceReference(ContentControl.ContentProperty, "NextPageToolTip");
                    m_pageTool.btnNextPage.normalSource = (BitmapImage)m_pageTool.FindResource("PageNextNormalImage");
                    m_pageTool.btnNextPage.overSource = (BitmapImage)m_pageTool.FindResource("PageNextNormalImage");
                    m_pageTool.btnNextPage.enabledSource = (BitmapImage)m_pageTool.FindResource("PageNextOverImage");
                    m_pageTool.btnNextPage.pressedSource = (BitmapImage)m_pageTool.FindResource("PageNextOverImage");
                    IsNextAddPage = false;
                }
            }
            // The counter shows current/total, for example "3/5". The grid is then cleared and
            // refilled so that only the current page is displayed.
            m_pageTool.btnPageIndex.Content = curPageIndex + "/" + TeachingPages.Count;
            TeachingCommand.fullScreenWin.gridContent.Children.Clear();
            TeachingCommand.fullScreenWin.gridContent.Children.Add(curPageNode);
        }

        /// <summary>
        /// 清屏
        /// </summary>
        public void ClearScreen()
        {
            // Clears both the child elements and the ink strokes of the current page's cache
            // layer.
            curPageNode.cacheLayer.Children.Clear();
            curPageNode.cacheLayer.Strokes.Clear();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void ClosePopupPreviewMore()
        {
            thumbPageManager.popupPreviewMore.IsOpen = false;
        }

        /// <summary>
        /// 自由建页锁定或解锁时设置相关操作状态
        /// </summary>
        /// <param name="flag"></param>
        public void PreviewNewPageState(bool flag)
        {
            // The same flag drives both the new-page and the delete buttons: true shows them and
            // false collapses them.
            thumbPageManager.btnPreviewNewPage.Visibility = flag ? Visibility.Visible : Visibility.Collapsed;
            thumbPageManager.btnPreviewDelete.Visibility = flag ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
