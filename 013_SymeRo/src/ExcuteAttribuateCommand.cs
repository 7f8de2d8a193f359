/*
 * Builds and runs the editor's properties panel. A lazily created single instance places the
 * style, animation and layout sub-panels into the main window and routes each panel's callbacks to
 * handlers that apply the edit to the selected elements. SelectedElement picks which sub-panels to
 * show from the runtime type name of the clicked element, narrows the working list
 * m_selectedElementList to that one element (or empties it for a page) and loads the panel's
 * defaults; PullSelectedElementsToList replaces the list for a multi-selection. The style, delete
 * and stacking-order methods read m_selectedElementList, while the animation and arrange methods
 * read SelectToolManager's selectedElments dictionary, and the selection methods here set both
 * together. Arrange commands first reorder that dictionary by left or top, then move each element
 * on the InkCanvas together with its selection frame. They align to the bounds of the selection
 * or, when Arrange_flag is set or one element is selected, to the page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DrawView_CommonLib;
using DrawView_UIResource;
using DrawView_UIResource.SelectResource;
using SymeRo.CustomCommand;
using SymeRo.CustomControl;
using SymeRo.DrawViewFormulas;
using SymeRo.DrawViewMedia;
using SymeRo.DrawViewPage;
using SymeRo.DrawViewShape;
using SymeRo.DrawViewTable;
using SymeRo.RecoderAction;
using SymeRo.TeachingModel;
using SymeRo.TextNode;
using Path = System.Windows.Shapes.Path;
namespace SymeRo
{
    public class ExcuteAttribuateCommand : DrawViewCommand
    {
        /// <summary>
        /// The single shared instance. GetInstance creates it under _lock so that two threads
        /// making the first call at the same moment still build only one panel set.
        /// </summary>
        private static ExcuteAttribuateCommand instance;
        private static Object _lock = new Object();
        /// <summary>
        /// Static, so one value is shared by every caller. ExcuteCommand sets it true for
        /// AlignSlides and false for SelectedObject, and it keeps that value until the next of
        /// those two commands. While it is true, the align and distribute methods measure against
        /// the page (0 to pageWidth or pageHeight) instead of the bounds of the selected frames.
        /// </summary>
        public static Boolean Arrange_flag;

        /// <summary>
        /// Each of these sub-panels is created once in the constructor and then swapped in and out
        /// of the attribuates grids by SelectedElement. The same instance, holding whatever values
        /// it last showed, is reused for every selection of its kind.
        /// </summary>
        private Cus_PageStyle m_pageStyle;

        private Cus_PageAnimation m_pageAnimation;

        private Cus_ShapeStyle m_shapeStype;

        private Cus_ElementAnimation m_elementAnimation;

        private Cus_TextStyle m_textStyle;

        private Cus_ImageStyle m_imageStyle;

        private Cus_VideoStyle m_videoStyle;

        private Cus_AudioStyle m_audioStyle;

        private Cus_TableStyle m_tableStyle;

        private Cus_UCArrange m_Arrange;

        private Cus_OfficeStyle m_officeStyle;

        private String m_oldType;

        public Boolean m_Video;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Cus_Attribuates m_attribuates;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.FrameworkElement _selectedElement;


        /// <summary>
        /// Working selection for the style, delete and stacking-order methods. It stays null until
        /// PullSelectedElementsToList or AddSelectedElement first supplies a list. After that, the
        /// clear methods empty it in place rather than setting it back to null.
        /// </summary>
        private List<System.Windows.FrameworkElement> m_selectedElementList;

        public Cus_Attribuates attribuates
        {
            get
            {
                return this.m_attribuates;
            }

            set
            {
                this.m_attribuates = value;
            }
        }

        public FrameworkElement m_selectedElement
        {
            get
            {
                return this._selectedElement;
            }

            set
            {
                this._selectedElement = value;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, and can be null before any selection has been stored.
        /// The Hierarchy_* methods read the selection through this property.
        /// </summary>
        public List<System.Windows.FrameworkElement> selectedElementList
        {
            get
            {
                return m_selectedElementList;
            }
        }

        /// <summary>
        /// Builds the whole panel tree once. window must not be null, because its Height and
        /// gridAttribuate are read here. The host panel joins the window before any sub-panel is
        /// placed in it. Every sub-panel's callback is wired here, so SelectedElement only moves
        /// panels between grids and never rewires them.
        /// </summary>
        private ExcuteAttribuateCommand(MainWindow window)
        {
            m_pageStyle = null;
            m_pageAnimation = null;
            m_shapeStype = null;
            m_elementAnimation = null;
            m_textStyle = null;
            m_imageStyle = null;
            m_videoStyle = null;
            m_audioStyle = null;
            m_tableStyle = null;
            m_Arrange = null;
            m_officeStyle = null;

            m_oldType = string.Empty;
            m_Video = false;
            m_selectedElementList = null;

            mainWindow = window;

            // The arrange panel is created first so that its height can be set and it can be
            // placed in gridLayout further down.
            m_Arrange = new Cus_UCArrange();

            attribuates = new Cus_Attribuates();
            // The host panel is added to the main window first; every sub-panel below is placed
            // inside one of its grids.
            mainWindow.gridAttribuate.Children.Add(attribuates);

            m_pageStyle = new Cus_PageStyle();
            // ChangedColorAction is assigned rather than added to, so this handler replaces
            // whatever delegate the panel held. The other panels' callbacks are subscribed with
            // +=.
            m_pageStyle.ChangedColorAction = new Action<Brush>(ChangedBgColor);
            // Button.ClickEvent is a routed event, so a click on any Button inside the page style
            // panel bubbles up to PageStyleHandler.
            m_pageStyle.AddHandler(Button.ClickEvent, new RoutedEventHandler(PageStyleHandler));

            m_pageAnimation = new Cus_PageAnimation();
            // Both the element-animation scroll view and the layout panel take the window height
            // minus 160; for example, a 900-high window gives 740. Nothing in this class resizes
            // them later.
            m_pageAnimation.shape.OnlineScrollview.Height = mainWindow.Height - 160;
            this.m_Arrange.Height = mainWindow.Height - 160;
            // Nothing is selected yet, so the page half of the animation panel is shown and the
            // element half hidden. This matches the PageNode branch of SelectedElement.
            m_pageAnimation.shape.Visibility = Visibility.Collapsed;
            m_pageAnimation.page.Visibility = Visibility.Visible;
            attribuates.gridStyle.Children.Add(m_pageStyle);
            attribuates.gridAnimation.Children.Add(m_pageAnimation);
            // A click in the page half picks a page transition, and a click in the element half
            // picks an element effect. Property edits made in the element half arrive as text
            // through shapeAnimationAction.
            m_pageAnimation.page.AddHandler(Button.ClickEvent, new RoutedEventHandler(PageAnimationHandler));
            m_pageAnimation.shape.AddHandler(Button.ClickEvent, new RoutedEventHandler(ElementAnimationHandler));
            m_pageAnimation.shape.shapeAnimationAction += new Action<object>(ChangeAnimationStyle);

            attribuates.gridLayout.Children.Add(m_Arrange);

            m_elementAnimation = new Cus_ElementAnimation();

            // Each style panel reports edits through a callback that applies them to
            // m_selectedElementList. The image, video, audio and office panels all feed
            // ChangeMediaStyle, which filters by node type.
            m_shapeStype = new Cus_ShapeStyle();
            m_shapeStype.shapeTypeAction += new Action<EnumActionShapeType, object>(ChangeShapeStyle);

            m_textStyle = new Cus_TextStyle();
            m_textStyle.TextAttribuateAction = new Action<EnumTextAttribuateType, object>(TextAttribuate);

            m_imageStyle = new Cus_ImageStyle();
            m_imageStyle.ImageTypeAction += new Action<EnumMediaActionType, object>(ChangeMediaStyle);

            m_videoStyle = new Cus_VideoStyle();
            m_videoStyle.VideoStyleAction += new Action<EnumMediaActionType, object>(ChangeMediaStyle);

            m_audioStyle = new Cus_AudioStyle();
            m_audioStyle.AudioStyleAction += new Action<EnumMediaActionType, object>(ChangeMediaStyle);

            m_tableStyle = new Cus_TableStyle();
            m_tableStyle.tableStyleAction += new Action<EnumTableActionStyle, object>(TableAttribuate);

            m_officeStyle = new Cus_OfficeStyle();
            m_officeStyle.OfficeTypeAction += new Action<EnumMediaActionType, object>(ChangeMediaStyle);
        }

        /// <summary>
        /// Lazy singleton with double-checked locking. The first call must pass the main window,
        /// because construction reads the window's height and grids. Later calls return the
        /// existing instance and ignore the argument.
        /// </summary>
        public static ExcuteAttribuateCommand GetInstance(MainWindow window = null)
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        instance = new ExcuteAttribuateCommand(window);
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// 修改页面风格
        /// </summary>
        private void PageStyleHandler(object sender, RoutedEventArgs e)
        {
            // GetCmdString takes the clicked button's command name from the routed event, and
            // StringToEnum parses it into EnumPageStyleCmd. PageManager then applies the style to
            // the current page.
            string name = GetCmdString(e);

            EnumPageStyleCmd style = this.StringToEnum<EnumPageStyleCmd>(name.ToString());

            PageManager.GetInstance().ChangePageStyle(style);
        }

        /// <summary>
        /// 修改背景（纯色）_仅修改当前页背景
        /// </summary>
        /// <param name="brush"></param>
        private void ChangedBgColor(Brush brush)
        {
            // The page background is changed first. The style panel thumbnail then follows through
            // the Brush overload of ChageCurPageBgThumb, which also marks the page background as
            // pure colour.
            PageManager.GetInstance().ChangePageBackground(brush);

            //修改当前页面背景缩略图
            ChageCurPageBgThumb(brush);
        }

        /// <summary>
        /// 修改图形风格
        /// </summary>
        private void ChangeShapeStyle(EnumActionShapeType cmd, object obj)
        {
            // Every selected element is cast to Path with as and passed to ShapeManager together
            // with the command and its value. The page thumbnail is refreshed once after the loop
            // rather than once per element.
            foreach (FrameworkElement element in m_selectedElementList)
            {
                Path path = element as Path;
                ShapeManager.GetInstance().ChangeShapeStyle(cmd, obj, path);
            }

            PageManager.GetInstance().UpdatePageThumb();
        }

        /// <summary>
        /// 修改文本属性
        /// 字体，字号，颜色等
        /// </summary>
        private void TextAttribuate(EnumTextAttribuateType type, object obj)
        {
            // Only TextBoxNode items are changed, so a mixed selection edits its text boxes and
            // leaves the other elements alone. The page thumbnail is refreshed once at the end.
            for (int i = 0; i < m_selectedElementList.Count; i++)
            {
                FrameworkElement element = m_selectedElementList[i];
                if (element is TextBoxNode)
                {
                    TextManager.GetInstance().ChangeTextAttribuate(element as TextBoxNode, type, obj);
                }
            }

            PageManager.GetInstance().UpdatePageThumb();
        }

        /// <summary>
        /// 修改多媒体的风格
        /// </summary>
        private void ChangeMediaStyle(EnumMediaActionType cmd, object obj)
        {
            // Image, audio, video and office nodes share this handler for all four media panels.
            // cmd says what to change and obj carries the value; other node types in the selection
            // are skipped.
            foreach (FrameworkElement element in m_selectedElementList)
            {
                if (element is ImageNode || element is AudioNode || element is VideoNode || element is OfficefileNode)
                {
                    MediaManager.GetInstance().ChangeMedioStyle(cmd, obj, element);
                }
            }

            PageManager.GetInstance().UpdatePageThumb();
        }

        /// <summary>
        /// 清空原有的选择元素列表
        /// </summary>
        private void ClearOldSelectedElementList()
        {
            // Empties the old list object in place rather than setting the field to null. Any
            // other holder of that same list therefore sees it empty too.
            if (m_selectedElementList != null && m_selectedElementList.Count > 0)
            {
                m_selectedElementList.Clear();
            }
        }

        /// <summary>
        /// 修改表格属性
        /// </summary>
        private void TableAttribuate(EnumTableActionStyle type, object obj)
        {
            // Only TextTableNode items in the selection receive the change.
            foreach (FrameworkElement element in m_selectedElementList)
            {
                if (element is TextTableNode)
                {
                    TableManager.GetInstance().ChangeTableAttribuate(element as TextTableNode, type, obj);
                }
            }
        }

        /// <summary>
        /// 页面动画
        /// </summary>
        private void PageAnimationHandler(object sender, RoutedEventArgs e)
        {
            // Only clicks whose original source is an ImageRadioButton with a non-empty effectMode
            // change the page animation. Clicks on anything else inside the page half are ignored.
            if (e.OriginalSource is DrawView_UIResource.ImageRadioButton)
            {
                String Para = (e.OriginalSource as DrawView_UIResource.ImageRadioButton).effectMode;

                if (String.IsNullOrEmpty(Para))
                    return;

                // Enum.Parse throws ArgumentException when effectMode is not an EnumAnimationMode
                // member name.
                EnumAnimationMode mode = (EnumAnimationMode)Enum.Parse(typeof(EnumAnimationMode), Para);

                AnimationBase page = PageManager.GetInstance().curPageNode;
                page.effectMode = mode;
                // The current page gets the chosen effect as a _change animation and plays it once
                // as a preview.
                page.animationMode = EnumAnimationType._change;
                page.StartAnimation();

                // The page holds a single animation record, which is replaced on every choice. The
                // record has number 1, the fixed name Fade, and the chosen mode in AnimationMode.
                AnimationList item = new AnimationList();
                item.AnimationNo = 1;
                item.AnimationName = "Fade";
                item.AnimationKey = page;
                item.AnimationType = page.animationMode;
                item.AnimationMode = mode;

                PageManager.GetInstance().curPageNode.curPageAnimation = item;
            }
        }

        /// <summary>
        /// 元素动画
        /// </summary>
        private void ElementAnimationHandler(object sender, RoutedEventArgs e)
        {
            // Applies the chosen effect to every selected element that is an AnimationBase. It
            // reads SelectToolManager's selection, not m_selectedElementList, and ignores clicks
            // without an effectMode.
            if (e.OriginalSource is DrawView_UIResource.ImageRadioButton)
            {
                String Para = (e.OriginalSource as DrawView_UIResource.ImageRadioButton).effectMode;
                if (String.IsNullOrEmpty(Para))
                    return;

                EnumAnimationMode ItemMode = (EnumAnimationMode)Enum.Parse(typeof(EnumAnimationMode), Para);

                //给选中的元素添加动画
                if (SelectToolManager.GetInstance().selectedElments.Count > 0)
                {
                    foreach (KeyValuePair<FrameworkElement, SelectContentControl> select
                        in SelectToolManager.GetInstance().selectedElments)
                    {
                        if (select.Key is AnimationBase)
                        {
                            AnimationBase animation = select.Key as AnimationBase;
                            animation.effectMode = ItemMode;
                            animation.StartAnimation();

                            // A new element animation starts with duration 1.0, direction left,
                            // delay 0.0 and play on click. ChangeAnimationStyle can change these
                            // values afterwards.
                            PageManager.GetInstance().curPageNode.AddElementsAnimation(animation, ItemMode, 1.0, EnumDirection.left, 0.0, EnumPlayMode.play_click);

                            // The list box is rebound to the page's element animations and
                            // refreshed so it shows the new entry. This happens once per animated
                            // element.
                            m_pageAnimation.shape.PageListBox.ItemsSource = PageManager.GetInstance().curPageNode.curElementsAnimation;
                            m_pageAnimation.shape.PageListBox.Items.Refresh();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 修改当前动画参数
        /// </summary>
        private void UpdateAninmation(Double? time = 1.0, EnumDirection? direction = null, Double? delay = 0.0, EnumPlayMode? playmode = EnumPlayMode.play_click)
        {
            // Updates every selected element that is an AnimationBase and skips the rest. The
            // default parameter values apply only when an argument is omitted;
            // ChangeAnimationStyle passes all four, with null for every property it is not
            // changing.
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> select in
               SelectToolManager.GetInstance().selectedElments)
            {
                AnimationBase animation = select.Key as AnimationBase;
                if (animation == null)
                    continue;

                // A null argument leaves that property of the animation as it is, so one call can
                // change just the duration, the direction or the delay.
                if (time != null)
                {
                    animation.time      =  (Double)time;
                }


                if (direction != null)
                {
                    animation.direction = (EnumDirection)direction;
                }

                if (delay != null)
                {
                    animation.delay     = (Double)delay;
                }


                animation.StartAnimation();
                // The raw nullable arguments go to AddElementsAnimation, not the animation's
                // current values. playmode reaches the page only through this call, because it is
                // never set on the animation itself.
                PageManager.GetInstance().curPageNode.AddElementsAnimation(animation, animation.effectMode,time,direction,delay,playmode);

                
                m_pageAnimation.shape.PageListBox.ItemsSource = PageManager.GetInstance().curPageNode.curElementsAnimation;
                m_pageAnimation.shape.PageListBox.Items.Refresh();
            }
        }

        /// <summary>
        /// 响应具体动画属性设置
        /// </summary>
        private void ChangeAnimationStyle(object obj)
        {
            // obj is text of the form label,value. The label before the first comma picks the
            // property and the value after it is parsed for that property; for example, the
            // duration label with 3 gives a duration of 3.0. Text without a comma makes codes[1]
            // throw IndexOutOfRangeException, and an unknown label matches no case and changes
            // nothing.
            String str = obj.ToString();
            String[] codes = str.Split(',');
            String _type = codes[0];
            
               
                switch (_type) 
                {
                    case "属性播放方式":
                        // The play-mode value is an integer cast straight to EnumPlayMode. A
                        // number with no matching member still casts without error.
                        int nPlayCode = int.Parse(codes[1]);
                        UpdateAninmation(null,null,null,(EnumPlayMode)nPlayCode);
                        break;

                    case "持续时间":
                        // Duration and delay are parsed with int.Parse and then widened to double.
                        // A value such as 2 works, while 1.5 throws FormatException.
                        double NTime = int.Parse(codes[1]);
                        UpdateAninmation(NTime, null, null, null);
                        break;

                    case "延迟时间":
                        double NDelay = int.Parse(codes[1]);
                        UpdateAninmation(null,null,NDelay,null);
                        break;

                    case "方向":
                        // The direction value is an EnumDirection member name, converted by
                        // StringToEnum.
                        EnumDirection direction = StringToEnum<EnumDirection>(codes[1]);
                        UpdateAninmation(null, direction, null, null);
                        break;
                }

        }


        /// <summary>
        /// Re-reads the element animation list box from its current source without rebinding it.
        /// </summary>
        public void AninmationRefresh()
        {
            m_pageAnimation.shape.PageListBox.Items.Refresh();
        }

        #region 重写接口

        public override void ExcuteCommand<T>(T para)
        {

            
        }
        #endregion

        /// <summary>
        /// Counts a list that does not exist yet as zero.
        /// </summary>
        public int GetSelectedCount()
        {
            return m_selectedElementList == null ? 0 : m_selectedElementList.Count;
        }

        /// <summary>
        /// 传递选择元素列表  exceed
        /// </summary>
        /// <param name="list"></param>
        public void PullSelectedElementsToList(List<FrameworkElement> list, Rect rect)
        {
            // After clearing the previous list, the field adopts the caller's list by reference.
            // Later AddSelectedElement, RemoveSelectedElement and clear calls therefore act on the
            // caller's list too. The same list and its bounding rectangle are also handed to
            // SelectToolManager.
            ClearOldSelectedElementList();
            m_selectedElementList = list;

            SelectToolManager.GetInstance().SetSelectedElements(list, rect);
        }

        /// <summary>
        /// 选中元素时 获得属性
        /// </summary>
        public void SelectedElement<T>(T element)
        {
            // A null element is treated as the page, so passing null and passing the current page
            // both show the page panels. The runtime type name, not the name of a base class, is
            // what StringToEnum turns into the EnumSelectElements value below.
            String name = "";
            if (element == null)
            {
                name = "PageNode";
            }
            else
            {
                name = element.GetType().Name;
            }
            m_selectedElement = element as FrameworkElement;

            // Both grids are emptied first because the same sub-panel instances are re-added
            // below, and WPF refuses to add a child that still has a parent.
            attribuates.gridStyle.Children.Clear();
            attribuates.gridAnimation.Children.Clear();

            switch (StringToEnum<EnumSelectElements>(name))
            {
                case EnumSelectElements.TextBoxNode:
                    attribuates.gridStyle.Children.Add(m_textStyle);
                    attribuates.gridAnimation.Children.Add(m_pageAnimation);
                    TextBoxNode textBox = element as TextBoxNode;

                    // A text box is handed to SelectToolManager as itself, and the animation panel
                    // switches to its element half.
                    SelectToolManager.GetInstance().SetSelectedElements(new List<FrameworkElement> { element as TextBoxNode });

                    m_pageAnimation.shape.Visibility = Visibility.Visible;
                    m_pageAnimation.page.Visibility = Visibility.Collapsed;
                    break;
                case EnumSelectElements.Path:
                    attribuates.gridStyle.Children.Add(m_shapeStype);
                    attribuates.gridAnimation.Children.Add(m_pageAnimation);
                    Path path = element as Path;
                    // A Path is drawn inside a ShapeBase, so the selection frame is set on the
                    // parent shape. The style panel and m_selectedElementList still receive the
                    // Path itself.
                    ShapeBase shapeBase = path.Parent as ShapeBase;

                    SelectToolManager.GetInstance().SetSelectedElements(new List<FrameworkElement> { shapeBase });

                    m_pageAnimation.shape.Visibility = Visibility.Visible;
                    m_pageAnimation.page.Visibility = Visibility.Collapsed;
                    break;
                case EnumSelectElements.ImageNode:
                    attribuates.gridStyle.Children.Add(m_imageStyle);
                    attribuates.gridAnimation.Children.Add(m_pageAnimation);
                    ImageNode image = element as ImageNode;

                    m_pageAnimation.shape.Visibility = Visibility.Visible;
                    m_pageAnimation.page.Visibility = Visibility.Collapsed;

                    SelectToolManager.GetInstance().SetSelectedElements(new List<FrameworkElement> { image });
                    break;
                case EnumSelectElements.VideoNode:
                    attribuates.gridStyle.Children.Add(m_videoStyle);
                    attribuates.gridAnimation.Children.Add(m_pageAnimation);
                    VideoNode video = element as VideoNode;

                    // A video whose isToolbar is true returns here after its panels are added.
                    // SelectToolManager, the animation visibility, m_selectedElementList and the
                    // panel defaults all keep their previous state.
                    if (video.isToolbar)
                    {
                        return;
                    }

                    m_pageAnimation.shape.Visibility = Visibility.Visible;
                    m_pageAnimation.page.Visibility = Visibility.Collapsed;

                    SelectToolManager.GetInstance().SetSelectedElements(new List<FrameworkElement> { video });
                    break;
                case EnumSelectElements.AudioNode:
                    attribuates.gridStyle.Children.Add(m_audioStyle);
                    attribuates.gridAnimation.Children.Add(m_pageAnimation);
                    AudioNode audio = element as AudioNode;

                    SelectToolManager.GetInstance().SetSelectedElements(new List<FrameworkElement> { audio });
                    m_pageAnimation.shape.Visibility = Visibility.Visible;
                    m_pageAnimation.page.Visibility = Visibility.Collapsed;
                    break;
                // The page leaves SelectToolManager untouched and shows the page half of the
                // animation panel. Below, it is also left out of m_selectedElementList.
                case EnumSelectElements.PageNode:
                    attribuates.gridStyle.Children.Add(m_pageStyle);
                    attribuates.gridAnimation.Children.Add(m_pageAnimation);

                    m_pageAnimation.page.Visibility = Visibility.Visible;
                    m_pageAnimation.shape.Visibility = Visibility.Collapsed;
                    break;
                case EnumSelectElements.TextTableNode:
                    attribuates.gridStyle.Children.Add(m_tableStyle);
                    attribuates.gridAnimation.Children.Add(m_pageAnimation);
                    SelectToolManager.GetInstance().SetSelectedElements(new List<FrameworkElement> { element as TextTableNode });

                    m_pageAnimation.shape.Visibility = Visibility.Visible;
                    m_pageAnimation.page.Visibility = Visibility.Collapsed;
                    break;
                // Flash reuses the video style panel. It leaves both animation halves with
                // whatever visibility the previous selection set.
                case EnumSelectElements.FlashNode:
                    attribuates.gridStyle.Children.Add(m_videoStyle);
                    attribuates.gridAnimation.Children.Add(m_pageAnimation);
                    FlashNode flash = element as FlashNode;

                    SelectToolManager.GetInstance().SetSelectedElements(new List<FrameworkElement> { flash });
                    break;
                 // A formula adds no sub-panel, so both grids stay empty, and both animation
                 // halves are hidden.
                 case EnumSelectElements.FormulasNode:
                    SelectToolManager.GetInstance().SetSelectedElements(new List<FrameworkElement> { element as FormulasNode });

                    m_pageAnimation.shape.Visibility = Visibility.Collapsed;
                    m_pageAnimation.page.Visibility = Visibility.Collapsed;
                    break;
                case EnumSelectElements.OfficefileNode:
                    attribuates.gridStyle.Children.Add(m_officeStyle);
                    attribuates.gridAnimation.Children.Add(m_pageAnimation);
                    m_pageAnimation.shape.Visibility = Visibility.Visible;
                    m_pageAnimation.page.Visibility = Visibility.Collapsed;
                    OfficefileNode officeFile = element as OfficefileNode;
                    SelectToolManager.GetInstance().SetSelectedElements(new List<FrameworkElement> { officeFile });
                    break;
            }

            // Whatever was selected before, the list is emptied and refilled with this one
            // element, so a single click replaces a multi-selection. A page is not added and the
            // list stays empty, so DeleteElements then has nothing to remove.
            FrameworkElement currentCmdNode = element as FrameworkElement;
            ClearOldSelectedElementList();
            if (currentCmdNode != null && currentCmdNode.GetType().Name != EnumSelectElements.PageNode.ToString())
            {
                AddSelectedElement(currentCmdNode);
            }
            // Defaults load last, after the switch has placed the matching panel in its grid.
            SetElementDefaultAttri<T>(element);
        }

        /// <summary>
        /// 清空选择的元素
        /// </summary>
        public void ClearSelectedElements()
        {
            // Empties the list object in place, so a caller that handed this list in through
            // PullSelectedElementsToList sees it empty as well.
            if (m_selectedElementList != null)
            {
                m_selectedElementList.Clear();
            }
        }

        public void AddSelectedElement(FrameworkElement element)
        {
            // Creates the list on first use. The same element can be added twice, because nothing
            // checks for duplicates.
            if (m_selectedElementList == null)
                m_selectedElementList = new List<FrameworkElement>();
            m_selectedElementList.Add(element);
        }

        public void RemoveSelectedElement(FrameworkElement element)
        {
            // Expects the list to exist already. Removing an element that is not in the list
            // changes nothing.
            m_selectedElementList.Remove(element);
        }

        /// <summary>
        /// 修改当前页面背景缩略图
        /// </summary>
        /// <param name="thumbBg"></param>
        public void ChageCurPageBgThumb(ImageSource thumbBg)
        {
            // Image background: the thumbnail shows the picture and the border behind it is reset
            // to white. Unlike the Brush overload, this overload leaves the page's background type
            // unchanged.
            m_pageStyle.imageBgThumb.Source = thumbBg;
            m_pageStyle.borderBackground.Background = new SolidColorBrush(Colors.White);
        }
        public void ChageCurPageBgThumb(Brush brush)
        {
            // Solid-colour background: the border shows the brush, the image thumbnail is cleared,
            // and the page is marked as PureColorBg.
            m_pageStyle.borderBackground.Background = brush;
            m_pageStyle.imageBgThumb.Source = null;

            PageManager.GetInstance().SetPageNodeBgType(EnumPageBackgroundType.PureColorBg);
        }

        /// <summary>
        /// 删除元素
        /// </summary>
        /// <param name="flag">true表示在某些情况下不允许删除PageNode,而其他情况下根据当前页的数目还是删除。反之亦然</param>
        public void DeleteElements(bool flag = false)
        {
            // Returns without doing anything when no list exists yet or the list is empty.
            if (m_selectedElementList == null || m_selectedElementList.Count == 0)
                return;
            //exceed录播情况下，不让删除PageNode
            if (m_selectedElementList.Count == 1 && m_selectedElementList[0].GetType().Name == EnumSelectElements.PageNode.ToString())
            {
                if (flag)
                {
                    return;
                }
                // Without flag, a lone selected page is still kept when it is the only page, so a
                // one-page document keeps its page when only the page is selected.
                if (PageManager.GetInstance().GetPagesCount() == 1)
                    return;
            }

            bool Is_Del = false;
            PageNode PageNode = null;
            // Elements are deleted in list order. Reaching a PageNode deletes it, which removes
            // the current page, and stops the loop; the deletion is then recorded as a page
            // action.
            foreach (FrameworkElement element in m_selectedElementList)
            {
                DeleteElement(element);
                if (element.GetType().Name == EnumSelectElements.PageNode.ToString())
                {
                    PageNode = element as PageNode;
                    Is_Del = true;
                    break;
                }
            }
            //当要删除的元素类型是PageNode，则调用专门的方法
            if (Is_Del)
            {
                ExcuteMenuCommand.GetInstance(null).RecorderPageCollection(PageNode, EnumPageActionType.Dele, null);
            }
            else
            {
                // The record uses ConvertParent, which swaps Path entries for their ShapeBase
                // parents and copies the list. The record therefore keeps its entries when the
                // reselect below clears m_selectedElementList.
                ExcuteMenuCommand.GetInstance(null).RecorderCollection(ConvertParent(m_selectedElementList), EnumElementActionType.Dele, null, null);
            }
            // The thumbnail is refreshed and the tool canvas emptied before the current page is
            // reselected. Reselecting shows the page panels and empties m_selectedElementList.
            PageManager.GetInstance().UpdatePageThumb();
            PageManager.GetInstance().curPageNode.toolCanvas.Children.Clear();
            SelectedElement<PageNode>(PageManager.GetInstance().curPageNode);
        }

        /// <summary>
        /// 删除元素的附属属性
        /// </summary>
        public void DeleteElement(FrameworkElement element)
        {
            // Temp media copies live under CommonVariable.s_TempFilePath in a TempFile folder,
            // prefixed with OpenTime when one is set. For example, base C:\T with OpenTime abc
            // gives C:\T\abcTempFile, and with no OpenTime it gives C:\T\TempFile.
            String tempFiles = "";
            if (string.IsNullOrEmpty(DrawView.GetInstance().OpenTime))
            {
                tempFiles = CommonVariable.s_TempFilePath + "\\TempFile";
            }
            else
            {
                tempFiles = CommonVariable.s_TempFilePath + "\\" + DrawView.GetInstance().OpenTime + "TempFile";
            }

            String name = element.GetType().Name;
            // Any ShapeBase is routed to the Path case, so a shape arrives at the same branch
            // whether it was selected as its Path or as the ShapeBase. Inside that case a Path is
            // swapped for its parent, so the cacheLayer removal below targets the shape.
            if (element is ShapeBase)
            {
                name = EnumSelectElements.Path.ToString();
            }
            switch (StringToEnum<EnumSelectElements>(name))
            {
                case EnumSelectElements.Path:
                    //所有图形元素在添加时，采用的是Path的父类ShapeBase
                    if (element is Path)
                        element = element.Parent as FrameworkElement;
                    break;
                case EnumSelectElements.TextBoxNode:
                    break;
                case EnumSelectElements.PageNode:
                    // A PageNode removes the current page, not necessarily the element passed in.
                    // It returns early, so the cacheLayer and animation clean-up below is skipped.
                    PageManager.GetInstance().RemovePage(PageManager.GetInstance().curPageNode);
                    return;
                case EnumSelectElements.ImageNode:
                    if (element is ImageNode)
                    {
                        ImageNode image = element as ImageNode;
                        String imageName = System.IO.Path.GetFileName(image.sourcePath);

                        // The image's temp copy, named after the file name of sourcePath, is
                        // removed on a new thread so this method returns at once.
                        Thread imageThread = new Thread(new ThreadStart(delegate
                        {
                            bool waiting = true;
                            while (waiting)
                            {
                                // Traced: while IsOkCopy is false, the inner loop body runs once,
                                // deleting the file and ending both loops. While IsOkCopy is true,
                                // the inner loop is skipped and the outer loop polls again without
                                // pausing, until the flag turns false.
                                while (!image.IsOkCopy)
                                {
                                    // Invoke runs the existence check and the delete on the UI
                                    // dispatcher thread and blocks this worker until they finish.
                                    Application.Current.Dispatcher.Invoke(new Action(delegate
                                    {
                                        if (File.Exists(tempFiles + @"\" + imageName))
                                        {
                                            File.Delete(tempFiles + @"\" + imageName);
                                        }
                                    }));
                                    waiting = false;
                                    break;
                                }
                            }
                        }));
                        imageThread.Start();
                    }
                    break;
                case EnumSelectElements.AudioNode:
                    if (element is AudioNode)
                    {
                        AudioNode audio = element as AudioNode;
                        String audioName = System.IO.Path.GetFileName(audio.filePath);

                        // Same temp-copy clean-up as for images, keyed on the file name of the
                        // audio node's filePath.
                        Thread audioThread = new Thread(new ThreadStart(delegate
                        {
                            bool waiting = true;
                            while (waiting)
                            {
                                while (!audio.IsOkCopy)
                                {
                                    Application.Current.Dispatcher.Invoke(new Action(delegate
                                    {
                                        if (File.Exists(tempFiles + @"\" + audioName))
                                        {
                                            File.Delete(tempFiles + @"\" + audioName);
                                        }
                                    }));
                                    waiting = false;
                                    break;
                                }
                            }
                        }));
                        audioThread.Start();
                    }
                    break;
                case EnumSelectElements.VideoNode:
                    if (element is VideoNode)
                    {
                        VideoNode video = element as VideoNode;
                        String videoName = System.IO.Path.GetFileName(video.filePath);

                        // Same temp-copy clean-up as for images, keyed on the file name of the
                        // video node's filePath.
                        Thread videoThread = new Thread(new ThreadStart(delegate
                        {
                            bool waiting = true;
                            while (waiting)
                            {
                                while (!video.IsOkCopy)
                                {
                                    Application.Current.Dispatcher.Invoke(new Action(delegate
                                    {
                                        if (File.Exists(tempFiles + @"\" + videoName))
                                        {
                                            File.Delete(tempFiles + @"\" + videoName);
                                        }
                                    }));
                                    waiting = false;
                                    break;
                                }
                            }
                        }));
                        videoThread.Start();
                    }
                    break;
                case EnumSelectElements.TextTableNode:
                    break;
                case EnumSelectElements.FlashNode:
                    break;
            }

            // Removes the element, or the ShapeBase for shapes, from the current page's layer.
            PageManager.GetInstance().curPageNode.cacheLayer.Children.Remove(element);

            // Drops the animation entries that the current page holds for this element.
            PageManager.GetInstance().curPageNode.DeleteElementsAnimation(element, null);

            // On a page using Template5, deleting an image makes TextManager add an image text box
            // node to that page.
            if (element is ImageNode && PageManager.GetInstance().curPageNode.pageTemplate == EnumPageTemplate.Template5)
            {
                TextManager.GetInstance().AddImageTextBoxNode(PageManager.GetInstance().curPageNode);
            }
        }

        /// <summary>
        /// 更新布局
        /// </summary>
        /// <param name="source"></param>
        public void UpdateLayout(ImageSource source, EnumPageTemplate template)
        {
            // Shows the chosen layout's preview in the page style panel, stores the template on
            // the current page and refreshes the page thumbnail.
            m_pageStyle.imageLayout.Source = source;
            PageManager.GetInstance().curPageNode.pageTemplate = template;
            PageManager.GetInstance().UpdatePageThumb();
        }

        /// <summary>
        /// 获取边框类型
        /// </summary>
        public EnumBorderType GetBorderType(string btnName)
        {
            // Maps a border button's name to a border type. Any name not listed, including null,
            // gives Border_None, the same result as noBorder.
            EnumBorderType border = EnumBorderType.Border_None;
            switch (btnName)
            {
                case "noBorder":
                    border = EnumBorderType.Border_None;
                    break;
                case "BlackBorder":
                    border = EnumBorderType.Border_Black;
                    break;
                case "SlateBlueBorder":
                    border = EnumBorderType.Border_SlateBlue;
                    break;
                case "WhiteBorder":
                    border = EnumBorderType.Border_White;
                    break;
                case "GreenBorder":
                    border = EnumBorderType.Border_Green;
                    break;
                case "PurpleBorder":
                    border = EnumBorderType.Border_Purple;
                    break;
                default:
                    break;
            }
            return border;
        }

        public void SetElementDefaultAttri<T>(T element)
        {
            // Loads panel defaults from the element, and the first matching type wins. A Path
            // hands its parent ShapeBase to the shape panel; video, audio, flash and formula nodes
            // load no defaults here.
            if (element is Path)
            {
                Path path = element as Path;
                m_shapeStype.SetDefaultAttribuate(path.Parent as ShapeBase);
            }
            else if (element is OfficefileNode)
            {
                m_officeStyle.SetDefaultAttribuate<T>(element);
            }
            else if (element is TextBoxNode)
            {
                m_textStyle.SetDefaultAttribuate<T>(element);
            }
            else if (element is ImageNode)
            {
                m_imageStyle.SetDefaultAttribuate<T>(element);
            }
            else if (element is PageNode)
            {
                m_pageStyle.SetDefaultAttribuate<T>(element);
            }
            else if (element is TextTableNode)
            {
                m_tableStyle.SetDefaultAttribuate<T>(element);
            }

        }

        /// <summary>
        /// 转换元素列表指定的Parent //收集元素，收集列表为selectelements中FrameworkElement为key的集合
        /// </summary>
        /// <param name="list"></param>
        public List<FrameworkElement> ConvertParent(List<FrameworkElement> list)
        {
            // Works on a copy made by ToList, so the caller's list keeps its entries. For example,
            // [path, image] becomes [the path's parent, image]. A Path whose parent is not a
            // FrameworkElement becomes null in the copy.
            list = list.ToList();
            for (int i = 0; i < list.Count; i++)
            {
                FrameworkElement element = list[i];
                if (element is Path)
                    element = element.Parent as FrameworkElement;
                list[i] = element;
            }

            return list;
        }

        /// <summary>
        /// 更新动画列表
        /// </summary>
        public void UpdateAnimationList(List<AnimationList> items)
        {
            // When no source is bound yet, a one-item list holding a Fade entry in in_fade mode is
            // bound, and items is not used.
            if (m_pageAnimation.shape.PageListBox.ItemsSource == null)
            {
                List<AnimationList> list = new List<AnimationList>() {
                    new AnimationList(){ AnimationNo=1,
                        AnimationName = "Fade",AnimationMode= EnumAnimationMode.in_fade}};
                m_pageAnimation.shape.PageListBox.ItemsSource = list;
            }
            else
            {
                var source = System.Windows.Data.CollectionViewSource.GetDefaultView(m_pageAnimation.shape.PageListBox.ItemsSource);

                // The bound source is expected to be a List<AnimationList>. Each new item is
                // inserted at the front, so items [a, b] end up as b, a, followed by the old
                // entries.
                List<AnimationList> sourceList = source.SourceCollection as List<AnimationList>;

                foreach (AnimationList item in items)
                {
                    sourceList.Insert(0, item);
                }
                m_pageAnimation.shape.PageListBox.Items.Refresh();
            }
        }

        public void Hierarchy_BringFront()
        {
            // Each selected element that still sits on the InkCanvas is taken out of
            // cacheLayer.Children and put back at the end. With several elements selected, their
            // relative order follows the selection list.
            PageNode currentPage = PageManager.GetInstance().curPageNode;
            if (selectedElementList != null && selectedElementList.Count > 0)
            {
                foreach (FrameworkElement element in selectedElementList)
                {
                    FrameworkElement tempElement = element;
                    if (tempElement is Path)
                        tempElement = tempElement.Parent as FrameworkElement;

                    // Only elements that sit in the page's InkCanvas are reordered. Path elements
                    // are handled through their parent ShapeBase.
                    if (tempElement.Parent.GetType().Name == "InkCanvas")
                    {
                        currentPage.cacheLayer.Children.Remove(tempElement);
                        // WPF draws later children of a panel over earlier ones, so the last child
                        // appears in front.
                        currentPage.cacheLayer.Children.Add(tempElement);
                    }
                }
            }
        }

        public void Hierarchy_AtBottom()
        {
            // Re-inserting at index 0 makes the element the first child, so it is drawn beneath
            // every other child of the layer.
            PageNode currentPage = PageManager.GetInstance().curPageNode;
            if (selectedElementList != null && selectedElementList.Count > 0)
            {
                foreach (FrameworkElement element in selectedElementList)
                {
                    FrameworkElement tempElement = element;
                    if (tempElement is Path)
                        tempElement = tempElement.Parent as FrameworkElement;

                    if (tempElement.Parent.GetType().Name == "InkCanvas")
                    {
                        currentPage.cacheLayer.Children.Remove(tempElement);
                        currentPage.cacheLayer.Children.Insert(0, tempElement);
                    }
                }
            }
        }
        public void Hierarchy_MoveDown()
        {
            PageNode currentPage = PageManager.GetInstance().curPageNode;
            if (selectedElementList != null && selectedElementList.Count > 0)
            {
                foreach (FrameworkElement element in selectedElementList)
                {
                    FrameworkElement tempElement = element;
                    if (tempElement is Path)
                        tempElement = tempElement.Parent as FrameworkElement;
                    int index = 0;
                    if (tempElement.Parent.GetType().Name == "InkCanvas")
                    {
                        // Moves one step toward the back; for example, an element at index 3 moves
                        // to index 2.
                        index = currentPage.cacheLayer.Children.IndexOf(tempElement);
                        // An element already at index 0 ends the whole method with return, so
                        // selected elements after it in the list are not moved.
                        if (index == 0)
                            return;
                        currentPage.cacheLayer.Children.Remove(tempElement);
                        currentPage.cacheLayer.Children.Insert(index - 1, tempElement);
                    }
                }
            }
        }

        public void Hierarchy_MoveUp()
        {
            PageNode currentPage = PageManager.GetInstance().curPageNode;
            if (selectedElementList != null && selectedElementList.Count > 0)
            {
                foreach (FrameworkElement element in selectedElementList)
                {
                    FrameworkElement tempElement = element;
                    if (tempElement is Path)
                        tempElement = tempElement.Parent as FrameworkElement;
                    int index = 0;
                    if (tempElement.Parent.GetType().Name == "InkCanvas")
                    {
                        index = currentPage.cacheLayer.Children.IndexOf(tempElement);
                        // An element that is already the last child ends the whole method with
                        // return. Otherwise it moves one index up; for example, index 2 moves to
                        // 3.
                        if (index == currentPage.cacheLayer.Children.Count - 1)
                            return;
                        currentPage.cacheLayer.Children.Remove(tempElement);
                        currentPage.cacheLayer.Children.Insert(index + 1, tempElement);
                    }
                }
            }
        }

        public void SetTextOpacity()
        {
            // Forwards to the text style panel, which handles the opacity itself.
            m_textStyle.SetOpacity();
        }



        /// <summary>
        /// 教学模式工具箱排列对齐
        /// </summary>
        /// <param name="cmd"></param>
        public void ExcuteCommand(ArrangeObject cmd)
        {
            // Horizontal commands go through LeftJustifying and vertical ones through
            // TopJustifying, and each sorts the selection first. AlignSlides and SelectedObject
            // move nothing; they only set Arrange_flag for later commands.
            switch (cmd)
            {
                case ArrangeObject.LeftJustifying:
                case ArrangeObject.FlushRight:
                case ArrangeObject.Center:
                case ArrangeObject.TransverseDispersion:
                    LeftJustifying(cmd);
                    break;
                case ArrangeObject.TopAlignment:
                case ArrangeObject.VerticalCenter:
                case ArrangeObject.BottomAlignment:
                case ArrangeObject.LongitudinalDispersion:
                    TopJustifying(cmd);
                    break;
                case ArrangeObject.AlignSlides:
                    Arrange_flag = true;
                    break;
                case ArrangeObject.SelectedObject:
                    Arrange_flag = false;
                    break;
                default:
                    break;
            }
        }

        private void LeftJustifying(ArrangeObject arrange)
        {
            // Rebuilds SelectToolManager's dictionary sorted by InkCanvas left, with a Path using
            // its parent shape's left, and assigns the new dictionary back. The distribution mode
            // walks the entries in this order, so outside page mode the leftmost element keeps its
            // place.
            SelectToolManager.GetInstance().selectedElments =
                 SelectToolManager.GetInstance().selectedElments.OrderBy(p =>
                 p.Key is Path ? InkCanvas.GetLeft(p.Key.Parent as FrameworkElement) : InkCanvas.GetLeft(p.Key)).
                  ToDictionary(p => p.Key, o => o.Value);

            switch (arrange)
            {
                case ArrangeObject.LeftJustifying:
                    ArrangementLeftMode();
                    break;
                case ArrangeObject.FlushRight:
                    ArrangementRightMode();
                    break;
                case ArrangeObject.Center:
                    ArrangementCenterMode();
                    break;
                case ArrangeObject.TransverseDispersion:
                    HorizontalDistributionMode();
                    break;
            }
        }

        private void TopJustifying(ArrangeObject arrange)
        {
            // Same re-sorting as LeftJustifying, by InkCanvas top, so vertical distribution walks
            // from the topmost element down.
            SelectToolManager.GetInstance().selectedElments =
                 SelectToolManager.GetInstance().selectedElments.
                 OrderBy(p => p.Key is Path ? InkCanvas.GetTop(p.Key.Parent as FrameworkElement) : InkCanvas.GetTop(p.Key)).
                  ToDictionary(p => p.Key, o => o.Value);
            switch (arrange)
            {
                case ArrangeObject.TopAlignment:
                    ArrangementTopMode();
                    break;
                case ArrangeObject.VerticalCenter:
                    ArrangementVerticalCenterMode();
                    break;
                case ArrangeObject.BottomAlignment:
                    ArrangementBottomMode();
                    break;
                case ArrangeObject.LongitudinalDispersion:
                    VerticalDistributionMode();
                    break;

            }
        }

        private void ArrangementTopMode()
        {
            // The target top is the page top (0) when Arrange_flag is set or only one element is
            // selected. Otherwise it is the smallest Canvas top of the selection frames; for
            // example, frames at 40, 25 and 60 give 25.
            double targetTop = 0;
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
            {
                if (Arrange_flag || SelectToolManager.GetInstance().selectedElments.Count == 1)
                {
                    targetTop = 0;
                    break;
                }
                SelectContentControl select_item = item.Value;
                double Top = Canvas.GetTop(select_item);
                // A targetTop of 0 is treated as "not yet set", so this loop finds the smallest top
                // among the selection frames.
                if (targetTop > Top || targetTop == 0)
                {
                    targetTop = Top;
                }
            }
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
            {
                FrameworkElement element = item.Key;

                SelectContentControl select_item = item.Value;
                if (element is ShapeBase || element is Path)
                {
                    if (element is Path)
                    {
                        element = element.Parent as FrameworkElement;
                    }
                    // Shapes also get their bound rectangle rewritten with the new top so it
                    // matches the InkCanvas position. Each element and its frame end up at the
                    // same top.
                    InkCanvas.SetTop(element as ShapeBase, targetTop);
                    Canvas.SetTop(select_item, targetTop);
                    (element as ShapeBase).bound = new System.Windows.Rect((element as ShapeBase).bound.X, targetTop, (element as ShapeBase).Width, (element as ShapeBase).Height);
                }
                else
                {
                    InkCanvas.SetTop(element, targetTop);
                    Canvas.SetTop(select_item, targetTop);
                }
            }
        }

        private void ArrangementLeftMode()
        {
            // Same scheme as ArrangementTopMode on the x axis: the page left 0 in page mode,
            // otherwise the smallest frame left. For example, frames at 120 and 80 move both
            // elements and both frames to 80.
            double targetLeft = 0;
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
            {
                if (Arrange_flag || SelectToolManager.GetInstance().selectedElments.Count == 1)
                {
                    targetLeft = 0;
                    break;
                }
                SelectContentControl select_item = item.Value;
                double left = Canvas.GetLeft(select_item);
                if (targetLeft > left || targetLeft == 0)
                {
                    targetLeft = left;
                }
            }
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
            {
                FrameworkElement element = item.Key;

                SelectContentControl select_item = item.Value;
                if (element is ShapeBase || element is Path)
                {
                    if (element is Path)
                    {
                        element = element.Parent as ShapeBase;
                    }
                    InkCanvas.SetLeft(element as ShapeBase, targetLeft);
                    (element as ShapeBase).bound = new System.Windows.Rect(targetLeft, (element as ShapeBase).bound.Y, (element as ShapeBase).Width, (element as ShapeBase).Height);
                    Canvas.SetLeft(select_item, targetLeft);
                }
                else
                {
                    InkCanvas.SetLeft(element, targetLeft);
                    Canvas.SetLeft(select_item, targetLeft);
                }
            }
        }

        private void ArrangementBottomMode()
        {
            // The target bottom is the page height in page mode, otherwise the largest frame
            // bottom (frame top plus frame height). For example, frames spanning 10 to 60 and 40
            // to 150 give 150.
            double targetBottom = 0;
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
            {
                if (Arrange_flag || SelectToolManager.GetInstance().selectedElments.Count == 1)
                {
                    targetBottom = PageManager.GetInstance().curPageNode.pageHeight;
                    break;
                }
                SelectContentControl select_item = item.Value;
                double bottom = Canvas.GetTop(select_item) + select_item.Height;
                if (targetBottom < bottom || targetBottom == 0)
                {
                    targetBottom = bottom;
                }
            }
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
            {
                FrameworkElement element = item.Key;

                SelectContentControl select_item = item.Value;

                if (element is ShapeBase || element is Path)
                {
                    if (element is Path)
                        element = element.Parent as FrameworkElement;
                    // Shapes are placed using their own height: a 50-high shape under a target of
                    // 150 gets top 100, and its frame gets the same top.
                    double _top = targetBottom - element.Height;
                    InkCanvas.SetTop(element as ShapeBase, _top);
                    (element as ShapeBase).bound = new System.Windows.Rect((element as ShapeBase).bound.X, _top, (element as ShapeBase).Width, (element as ShapeBase).Height);
                    Canvas.SetTop(select_item, _top);
                }
                else
                {
                    // Other elements are shifted by the gap between their bottom and the target,
                    // and only when that gap is not zero. Their frame is placed at the target
                    // minus the element's height.
                    double _top = InkCanvas.GetTop(element) + element.Height;
                    if (_top != targetBottom)
                    {
                        InkCanvas.SetTop(element, InkCanvas.GetTop(element) + (targetBottom - _top));
                        Canvas.SetTop(select_item, targetBottom - element.Height);

                    }
                }
            }

        }

        private void ArrangementRightMode()
        {
            // The target right is the largest frame right (left plus width), or the page width in
            // page mode. Here the first frame is measured before the page-mode check, and the
            // check then overrides that value.
            double targetRight = 0;
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
            {
                SelectContentControl select_item = item.Value;
                double right = Canvas.GetLeft(select_item) + select_item.Width;
                if (targetRight < right || targetRight == 0)
                {
                    targetRight = right;
                }
                if (Arrange_flag || SelectToolManager.GetInstance().selectedElments.Count == 1)
                {
                    targetRight = PageManager.GetInstance().curPageNode.pageWidth;
                    break;
                }
            }
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
            {
                FrameworkElement element = item.Key;

                SelectContentControl select_item = item.Value;

                if (element is ShapeBase || element is Path)
                {
                    if (element is Path)
                    {
                        element = element.Parent as FrameworkElement;
                    }
                    // For example, a target of 500 and a 120-wide shape give a left of 380.
                    double _left = targetRight - element.Width;
                    InkCanvas.SetLeft(element as ShapeBase, _left);
                    (element as ShapeBase).bound = new System.Windows.Rect(_left, (element as ShapeBase).bound.Y, (element as ShapeBase).Width, (element as ShapeBase).Height);
                    Canvas.SetLeft(select_item, _left);
                }
                else
                {
                    double _left = InkCanvas.GetLeft(element) + element.Width;
                    if (_left != targetRight)
                    {
                        InkCanvas.SetLeft(element, InkCanvas.GetLeft(element) + (targetRight - _left));
                        Canvas.SetLeft(select_item, targetRight - element.Width);
                    }
                }
            }
        }

        private void HorizontalDistributionMode()
        {

            Dictionary<FrameworkElement, SelectContentControl> selectedElments_index = new Dictionary<FrameworkElement, SelectContentControl>();
            selectedElments_index.Clear();
            double colWidth = 0;
            // Distribution runs for three or more elements, or in page mode, which includes a
            // single element. Exactly two elements outside page mode stay where they are.
            if (SelectToolManager.GetInstance().selectedElments.Count > 2 || Arrange_flag || SelectToolManager.GetInstance().selectedElments.Count == 1)
            {
                double _right = 0;
                double _left = 0;
                // Gathers the span from the leftmost left to the rightmost right (0 to pageWidth
                // in page mode) and the sum of all widths. A Path contributes its parent shape.
                foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
                {
                    FrameworkElement element = item.Key;
                    if (element is Path)
                        element = element.Parent as FrameworkElement;
                    double element_left = InkCanvas.GetLeft(element);
                    double element_width = element.Width;
                    if (Arrange_flag || SelectToolManager.GetInstance().selectedElments.Count == 1)
                    {
                        _left = 0;
                        _right = PageManager.GetInstance().curPageNode.pageWidth;
                    }
                    else
                    {
                        if (_left > element_left || _left == 0)
                        {
                            _left = element_left;
                        }
                        if (_right < element_left + element_width)
                        {
                            _right = element_left + element_width;
                        }
                    }
                    colWidth += element_width;
                    selectedElments_index.Add(element, item.Value);
                }
                double W_element = _right - _left;
                // Equal gaps between neighbours. For example, lefts 10, 50 and 100 with widths 20,
                // 10 and 30 span 10 to 130, leaving free space 120 - 60 = 60 and a gap of 60 / 2 =
                // 30, which gives lefts 10, 60 and 100.
                double margin_space = (W_element - colWidth) / (SelectToolManager.GetInstance().selectedElments.Count - 1);
                double nextLeft = 0;
                // In page mode the free space is split into count + 1 gaps, leaving room before
                // the first and after the last element. For example, one 200-wide element on an
                // 800-wide page gets a gap of 300 and left 300. If the widths exceed the page, the
                // divisor becomes count - 1 and placing starts at 0.
                if (Arrange_flag || SelectToolManager.GetInstance().selectedElments.Count == 1)
                {
                    double W_element_no = W_element - colWidth;
                    double count = SelectToolManager.GetInstance().selectedElments.Count + 1;
                    if (W_element_no < 0)
                        count = SelectToolManager.GetInstance().selectedElments.Count - 1;
                    margin_space = W_element_no / (count);
                    nextLeft = margin_space;
                    if (nextLeft < 0)
                        nextLeft = 0;
                }
                // Outside page mode the first element keeps its own left. Each later element
                // starts at the previous left plus the gap plus the previous width, and its frame
                // gets the same left.
                for (int i = 0; i < SelectToolManager.GetInstance().selectedElments.Count; i++)
                {
                    KeyValuePair<FrameworkElement, SelectContentControl> item = SelectToolManager.GetInstance().selectedElments.ElementAt(i);
                    FrameworkElement element = item.Key;
                    SelectContentControl select_item = item.Value;

                    if (element is ShapeBase || element is Path)
                    {
                        if (element is Path)
                            element = element.Parent as FrameworkElement;
                        if (i == 0 && !Arrange_flag && SelectToolManager.GetInstance().selectedElments.Count != 1)
                        {
                            nextLeft = InkCanvas.GetLeft(element);
                        }
                        InkCanvas.SetLeft(element as ShapeBase, nextLeft);
                        (element as ShapeBase).bound = new System.Windows.Rect(nextLeft, (element as ShapeBase).bound.Y, (element as ShapeBase).Width, (element as ShapeBase).Height);
                        Canvas.SetLeft(select_item, nextLeft);
                    }
                    else
                    {
                        if (i == 0 && !Arrange_flag && SelectToolManager.GetInstance().selectedElments.Count != 1)
                        {
                            nextLeft = InkCanvas.GetLeft(element);
                        }
                        InkCanvas.SetLeft(element, nextLeft);
                        Canvas.SetLeft(select_item, nextLeft);
                    }
                    // Steps to the next left using the width of the element placed in this pass,
                    // which is the parent shape for a Path.
                    nextLeft = nextLeft + margin_space + element.Width;
                }
            }

        }

        private void VerticalDistributionMode()
        {
            // Vertical counterpart of HorizontalDistributionMode using tops and heights. The same
            // two-element exemption and page-mode rules apply.
            if (SelectToolManager.GetInstance().selectedElments.Count > 2 || Arrange_flag || SelectToolManager.GetInstance().selectedElments.Count == 1)
            {
                double _bottom = 0;
                double _top = 0;
                double row_Height = 0;
                foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
                {
                    FrameworkElement element = item.Key;
                    if (element is Path)
                        element = element.Parent as FrameworkElement;
                    double element_top = InkCanvas.GetTop(element);
                    double element_height = element.Height;
                    if (Arrange_flag || SelectToolManager.GetInstance().selectedElments.Count == 1)
                    {
                        _top = 0;
                        _bottom = PageManager.GetInstance().curPageNode.pageHeight;
                    }
                    else
                    {

                        if (_top > element_top || _top == 0)
                        {
                            _top = element_top;
                        }
                        if (_bottom < element_top + element_height)
                        {
                            _bottom = element_top + element_height;
                        }
                    }
                    row_Height += element_height;
                }
                double H_element = _bottom - _top;
                // For example, tops 20, 90 and 200 with heights 40, 30 and 50 span 20 to 250,
                // leaving free space 230 - 120 = 110 and a gap of 55, which gives tops 20, 115 and
                // 200.
                double margin_space = (H_element - row_Height) / (SelectToolManager.GetInstance().selectedElments.Count - 1);
                double nextTop = 0;

                // Page mode puts gaps above, between and below the elements. For example, two
                // 100-high elements on a 600-high page get gaps of 400 / 3 ≈ 133.3 and tops 133.3
                // and 366.7.
                if (Arrange_flag || SelectToolManager.GetInstance().selectedElments.Count == 1)
                {

                    double H_element_no = H_element - row_Height;
                    double count = SelectToolManager.GetInstance().selectedElments.Count + 1;
                    if (H_element_no < 0)
                        count = SelectToolManager.GetInstance().selectedElments.Count - 1;
                    margin_space = H_element_no / (count);
                    nextTop = margin_space;
                    if (nextTop < 0)
                        nextTop = 0;
                }
                for (int i = 0; i < SelectToolManager.GetInstance().selectedElments.Count; i++)
                {
                    KeyValuePair<FrameworkElement, SelectContentControl> item = SelectToolManager.GetInstance().selectedElments.ElementAt(i);
                    FrameworkElement element = item.Key;
                    SelectContentControl select_item = item.Value;
                    if (element is ShapeBase || element is Path)
                    {
                        if (element is Path)
                        {
                            element = element.Parent as FrameworkElement;
                        }
                        if (i == 0 && !Arrange_flag && SelectToolManager.GetInstance().selectedElments.Count != 1)
                        {
                            nextTop = InkCanvas.GetTop(element);
                        }
                        InkCanvas.SetTop(element as ShapeBase, nextTop);
                        (element as ShapeBase).bound = new System.Windows.Rect((element as ShapeBase).bound.X, nextTop, (element as ShapeBase).Width, (element as ShapeBase).Height);
                        Canvas.SetTop(select_item, nextTop);
                    }
                    else
                    {
                        if (i == 0 && !Arrange_flag && SelectToolManager.GetInstance().selectedElments.Count != 1)
                        {
                            nextTop = InkCanvas.GetTop(element);
                        }
                        InkCanvas.SetTop(element, nextTop);
                        Canvas.SetTop(select_item, nextTop);
                    }
                    nextTop = nextTop + margin_space + element.Height;
                }
            }

        }

        private void ArrangementVerticalCenterMode()
        {
            // Finds the vertical extent of the selection frames, item.Value, read with
            // Canvas.GetTop. bottom ends up as the smallest top, with 0 read as unset, and top as
            // the largest bottom; page mode uses 0 and pageHeight.
            double top = 0, bottom = 0;
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
            {
                if (Arrange_flag || SelectToolManager.GetInstance().selectedElments.Count == 1)
                {
                    bottom = 0;
                    top = PageManager.GetInstance().curPageNode.pageHeight;
                    break;
                }
                FrameworkElement element = item.Value;
                if (element is Path)
                    element = element.Parent as FrameworkElement;
                double element_top = Canvas.GetTop(element);
                double element_height = element.Height;
                if (bottom > element_top || bottom == 0)
                {
                    bottom = element_top;
                }
                if (top < element_top + element_height)
                {
                    top = element_top + element_height;
                }
            }

            // Each element is centred on the midpoint of that extent. For example, frames spanning
            // 20 to 220 give middle_inline 100 and a centre of 120, so a 40-high element gets top
            // 100.
            double middle_inline = (top - bottom) / 2;
            double temp_offset = 0;
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
            {
                FrameworkElement element = item.Key;

                SelectContentControl select_item = item.Value;

                if (element is ShapeBase || element is Path)
                {
                    if (element is Path)
                    {
                        element = element.Parent as FrameworkElement;
                    }
                    temp_offset = bottom + middle_inline - element.Height / 2;
                    InkCanvas.SetTop(element as ShapeBase, temp_offset);
                    (element as ShapeBase).bound = new System.Windows.Rect((element as ShapeBase).bound.X, temp_offset, (element as ShapeBase).Width, (element as ShapeBase).Height);
                    Canvas.SetTop(select_item, temp_offset);
                }
                else
                {
                    temp_offset = bottom + middle_inline - element.Height / 2;
                    InkCanvas.SetTop(element, temp_offset);
                    Canvas.SetTop(select_item, temp_offset);
                }
            }
        }

        private void ArrangementCenterMode()
        {
            // Horizontal version: left becomes the smallest frame left and right the largest frame
            // right, or 0 and pageWidth in page mode.
            double left = 0, right = 0;
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
            {
                if (Arrange_flag || SelectToolManager.GetInstance().selectedElments.Count == 1)
                {
                    left = 0;
                    right = PageManager.GetInstance().curPageNode.pageWidth;
                    break;
                }
                FrameworkElement element = item.Value;
                if (element is Path)
                    element = element.Parent as FrameworkElement;
                double element_left = Canvas.GetLeft(element);
                double element_width = element.Width;
                if (left > element_left || left == 0)
                {
                    left = element_left;
                }
                if (right < element_left + element_width)
                {
                    right = element_left + element_width;
                }
            }

            // For example, an extent of 100 to 500 gives a centre of 300, so an 80-wide element
            // gets left 260 and its frame gets the same left.
            double middle_inline = (right - left) / 2;
            double temp_offset = 0;
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
            {
                FrameworkElement element = item.Key;

                SelectContentControl select_item = item.Value;

                if (element is ShapeBase || element is Path)
                {
                    if (element is Path)
                        element = element.Parent as FrameworkElement;
                    temp_offset = left + middle_inline - element.Width / 2;
                    InkCanvas.SetLeft(element as ShapeBase, temp_offset);
                    (element as ShapeBase).bound = new System.Windows.Rect(temp_offset, (element as ShapeBase).bound.Y, (element as ShapeBase).Width, (element as ShapeBase).Height);
                    Canvas.SetLeft(select_item, temp_offset);
                }
                else
                {
                    temp_offset = left + middle_inline - element.Width / 2;
                    InkCanvas.SetLeft(element, temp_offset);
                    Canvas.SetLeft(select_item, temp_offset);
                }
            }
        }
    }
}
