/*
 * Hosts one editable page: a stack of size-bound layers, with an InkCanvas cache layer that holds
 * the page's elements and strokes. In edit mode, mouse and touch input become MousePressedData and
 * go through EditModelDown, EditModelMove and EditModelUp to selection, shape drawing or text
 * insertion. In full-screen mode they become TouchPressedData and go to FullScreenManager's
 * teaching page node. The m_touchDown and m_mouseDown flags are shared by the handlers so that a
 * touch gesture makes the mouse handlers stand aside. The class also keeps the page and element
 * animation lists and the thumbnails, and handles drops of bitmaps, files and downloaded media.
 * Manipulation events drive selected-element drags, five-finger roaming, two-finger zooming and
 * swipe page turns.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Threading;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SymeRo;
using SymeRo.CustomCommand;
using SymeRo.CustomControl;
using SymeRo.DrawViewShape;
using SymeRo.DrawViewMedia;
using SymeRo.DrawViewTable;
using SymeRo.TextNode;
using SymeRo.TeachingModel;
using DrawView_CommonLib;
using DrawView_UIResource;
using SymeRo.LoginWin;
using Path = System.Windows.Shapes.Path;

namespace SymeRo.DrawViewPage
{
    /// <summary>
    /// 页面元素控件类
    /// </summary>
    public class PageNode : AnimationBase
    {
        #region 成员变量
        /// 触屏按下
        public bool m_touchDown = false;
        /// <summary>
        /// Set by OnMouseLeftButtonDown and cleared on every left button up. OnMouseMove and
        /// OnMouseLeftButtonUp forward input only while it is true. In full-screen GuestureEraser
        /// state, the down handler clears it again at once, so no moves or up follow from that
        /// press.
        /// </summary>
        public bool m_mouseDown = false;

        /// 是否开始绘制图形
        private bool IsStartDrawShape = false;

        /// 起始鼠标点位置
        private Point m_startPoint = new Point();

        /// 鼠标选择区域的矩形框
        private SelectionRectangle m_selectionRectangle;

        /// 全屏手势操作数据
        public Dictionary<int, Point> drawingDatas = new Dictionary<int, Point>();
        /// <summary>
        /// Touch id of the primary finger among those tracked in drawingDatas. In eraser and select
        /// states, only this finger's down and move reach the teaching node. OnTouchUp hands the
        /// role to another tracked finger when this one lifts.
        /// </summary>
        public int m_CurID = 0;

        /// 漫游点
        public Point m_RoamPoint = new Point(0, 0);

        public double m_ShortCutScale = 1;

        /// 是否漫游
        public bool m_isRoam = false;
        /// <summary>
        /// True while a two-finger zoom runs; while set, the five-finger roam branch is not
        /// entered. m_isRoam blocks the zoom the same way, so one manipulation drives at most one
        /// of the two gestures until OnManipulationCompleted clears both flags.
        /// </summary>
        public bool m_isScale = false;

        /// <summary>
        /// Manipulator count taken from the most recent ManipulationDelta. OnManipulationCompleted
        /// reads it to tell a one-finger swipe from multi-finger gestures.
        /// </summary>
        private int m_touchNum = 0;//全屏当前手指数量

        /// 更多菜单
        private MenuRight menuRight;

        private WinFlashPlay WinFlash;
        private bool winActivate;
        /// <summary>
        /// Read by the download insertion step of OnPreviewDrop; while it is true, the element
        /// built from a downloaded file is not inserted into the page.
        /// </summary>
        private bool IsFlash;

        /// 手势漫游起始点
        private Point startPoint = new Point(0, 0);

        [DllImport("user32.dll", EntryPoint = "GetCursorPos", CharSet = CharSet.Auto)]
        public static extern bool GetCursorPos(out CommonMethod.POINT pt);

        #endregion

        #region 构造函数

        /// <summary>
        /// Creates no layers, so cacheLayer and the canvases stay null until assigned through their
        /// properties. Members such as pageBackground and EditModelDown need those layers before
        /// they are used.
        /// </summary>
        public PageNode()
        {
        }

        /// <summary>
        /// 创建新页面
        /// </summary>
        public PageNode(int index, EnumPageTemplate pageTemplate, Brush background, EnumPageRatio ratio)
        {
            // The ratio setter computes the page size from CommonVariable's area and assigns Width
            // and Height, so the page has its size before the layers are created and bound.
            pageRation = ratio;
            // The index argument is zero-based and pageIndex is one-based. Index 0 gives page 1,
            // which InitPageThumb copies into the thumbnail and AddPageAnimation uses in the name
            // "Page1".
            pageIndex = index + 1;
            this.AllowDrop = true;
            // Touch manipulation is enabled only when CommonVariable.s_IsHighVersion is true.
            // Without it, the manipulation overrides below never fire, so drag, roam, zoom and
            // swipe gestures are unavailable.
            this.IsManipulationEnabled = CommonVariable.s_IsHighVersion;
            this.Focusable = true;
            // Passing true lets the operator canvas accept drops; the copy constructor passes
            // false.
            CreateLayers(true);
            // Runs after pageIndex is set because the left thumbnail takes its index from
            // pageIndex.
            InitPageThumb();
            // Runs after CreateLayers, so the layers already exist when the template content is
            // inserted into this page. It also records the template in pageTemplate.
            CreateTemplateContent(pageTemplate);
            // The background setter writes into bottomCanvas or fullBottomCanvas, so it must
            // follow CreateLayers or it would dereference a null canvas.
            pageBackground = background;
            // Losing focus collapses the operator canvas; EditModelDown calls Focus so that a
            // later loss of focus reaches this handler.
            this.LostFocus += PageNode_LostFocus;
        }

        /// <summary>
        /// 复制页面，type为1时同时复制元素和墨迹
        /// </summary>
        public PageNode(PageNode node, int pageindex, int type)
        {
            // Width and Height are copied here, but the pageRation assignment below recomputes
            // both from the ratio and the current area, so the final size follows the ratio.
            this.Width = node.Width;
            this.Height = node.Height;
            pageBgType = node.pageBgType;
            pageIndex = pageindex;
            // Passing false means the copy's operator canvas does not accept drops, whatever the
            // source page's setting was.
            CreateLayers(false);
            this.AllowDrop = node.AllowDrop;
            this.IsManipulationEnabled = node.IsManipulationEnabled;
            this.Focusable = node.Focusable;
            pageTemplate = node.pageTemplate;
            // Setting the ratio recomputes _pageWidth and _pageHeight, calls SetPageSize and
            // resets the ratio slider to 100. This must happen before InitPageThumb and the
            // background assignment, which only need the layers that already exist.
            pageRation = node.pageRation;
            CreateTemplateContent(pageTemplate);
            pageRation = node.pageRation;
            InitPageThumb();
            pageBackground = node.pageBackground;
            ThumbClickAction = node.ThumbClickAction;
            // Removes whatever the template insertion placed in the cache layer, so the copy
            // starts without elements. For any type other than 1, the copy keeps just its layers,
            // size, template, background and thumbnail.
            cacheLayer.Children.Clear();
            if (type != 1)
                return;
            cacheLayer.Strokes.Clear();
            // Copies the source page's elements into this cache layer; the last argument tells
            // CopyElementInkCanvas whether the source page is in edit mode.
            ExcuteCommonCommand.GetInstance().CopyElementInkCanvas(cacheLayer, node.cacheLayer, node.curPageMode == EnumPageMode.Edit);
            // StrokeCollection.Clone makes a deep copy, so later ink changes on either page do not
            // reach the other.
            cacheLayer.Strokes = node.cacheLayer.Strokes.Clone();
        }

        /// <summary>
        /// 创建页面的各个图层
        /// </summary>
        private void CreateLayers(bool operatorAllowDrop)
        {
            // Layers are added in this order: background, full-screen background, middle, cache,
            // tool, operator and animation. The full-screen background, operator and animation
            // layers start collapsed and are shown by other code when needed.
            _bottomCanvas = new Canvas();
            BindToPageSize(_bottomCanvas);
            this.Children.Add(_bottomCanvas);

            _fullBottomCanvas = new Canvas { Visibility = Visibility.Collapsed };
            BindToPageSize(_fullBottomCanvas);
            this.Children.Add(_fullBottomCanvas);

            _middleCanvas = new Canvas();
            this.Children.Add(_middleCanvas);
            BindToPageSize(_middleCanvas);

            // EditingMode None stops the InkCanvas from collecting ink or selecting by itself, so
            // all input goes through the page's own handlers. ClipToBounds false lets elements and
            // strokes draw outside the page area, which the roam and zoom gestures rely on when
            // they move content.
            cacheLayer = new InkCanvas
            {
                Background = new SolidColorBrush(Colors.Transparent),
                EditingMode = InkCanvasEditingMode.None,
                ClipToBounds = false
            };
            BindToPageSize(cacheLayer);
            this.Children.Add(cacheLayer);

            _toolCanvas = new Canvas();
            this.Children.Add(_toolCanvas);
            BindToPageSize(_toolCanvas);

            _operatorCanvas = new Canvas
            {
                Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("")),
                Visibility = Visibility.Collapsed,
                AllowDrop = operatorAllowDrop
            };
            BindToPageSize(_operatorCanvas);
            this.Children.Add(_operatorCanvas);

            _animationCanvas = new Canvas { Visibility = Visibility.Collapsed };
            BindToPageSize(_animationCanvas);
            this.Children.Add(_animationCanvas);
        }

        /// <summary>
        /// 将图层的宽高绑定到页面
        /// </summary>
        private void BindToPageSize(FrameworkElement layer)
        {
            layer.SetBinding(FrameworkElement.WidthProperty, new Binding("") { Source = this });
            layer.SetBinding(FrameworkElement.HeightProperty, new Binding("") { Source = this });
        }

        #endregion

        #region 页面父元素属性

        /// <summary>
        /// 页面编号
        /// </summary>
        public int pageIndex { get; set; }

        /// <summary>
        /// Also written directly through CalculatePageSize's out parameter in the pageRation
        /// setter, which skips this property's setter; SetPageSize then pushes the value through
        /// the setter.
        /// </summary>
        private double _pageWidth;
        /// <summary>
        /// 当前页面的宽度
        /// </summary>
        public double pageWidth
        {
            get { return _pageWidth; }
            // Assigning the width also sets the control's Width, so the page resizes as soon as
            // the property changes.
            set { _pageWidth = value;
                this.Width = _pageWidth;
            }
        }
        private double _pageHeight;
        /// <summary>
        /// 当前页面的高度
        /// </summary>
        public double pageHeight
        {
            get { return _pageHeight; }
            set
            {
                _pageHeight = value;
                this.Height = _pageHeight;
            }
        }

        private double _changeWidth = 448;
        /// <summary>
        /// 变换的宽度
        /// </summary>
        public double changeWidth
        {
            get { return _changeWidth; }
            set { _changeWidth = value; }
        }
        /// <summary>
        /// 左侧页面缩略图
        /// </summary>
        public ThumbRadioButton pageThumb { get; set; }
        /// <summary>
        /// 预览页面缩略图
        /// </summary>
        public ThumbRadioButton pagePreviewThumb { get; set; }

        /// <summary>
        /// 页面被打开的时间
        /// </summary>
        public DateTime createTime { get; set; }
        /// <summary>
        /// 页面比例
        /// </summary>
        private EnumPageRatio _pageRation = EnumPageRatio.Ration_169;
        public EnumPageRatio pageRation
        {
            get { return _pageRation; }
            set
            {
                _pageRation = value;
                // For Ratio_43 and Ration_169, CalculatePageSize fits a page of that ratio into
                // s_areaWidth by s_areaHeight and writes the result straight into the backing
                // fields. Any other ratio value keeps the previous size. SetPageSize then
                // reassigns the same values through the properties so Width and Height follow, and
                // the ratio slider is reset to 100.
                switch (value)
                {
                    case EnumPageRatio.Ratio_43:
                        ExcutePageManageCommand.GetInstance().CalculatePageSize(new PageSizeParameter { width = CommonVariable.s_areaWidth, height = CommonVariable.s_areaHeight, ratioWidth = 4, ratioHeight = 3 }, out _pageWidth, out _pageHeight);
                        break;
                    case EnumPageRatio.Ration_169:
                        ExcutePageManageCommand.GetInstance().CalculatePageSize(new PageSizeParameter { width = CommonVariable.s_areaWidth, height = CommonVariable.s_areaHeight, ratioWidth = 16, ratioHeight = 9 }, out _pageWidth, out _pageHeight);
                        break;
                }
                SetPageSize(_pageWidth, _pageHeight);
                ExcutePageManageCommand.GetInstance().SetRatioSlider(100);
            }
        }

        /// <summary>
        /// 页面为只读模式，不能编辑
        /// </summary>
        public bool isLock { get; set; } = false;

        /// <summary>
        /// 页面中间层
        /// 用来存放视频
        /// </summary>
        private Canvas _middleCanvas;
        public Canvas middleCanvas
        {
            get { return _middleCanvas; }
            set { _middleCanvas = value; }
        }

        /// <summary>
        /// 页面墨迹存储
        /// </summary>
        private StrokeCollection _stroke;
        public StrokeCollection InkStroke
        {
            get { return _stroke; }
            set
            {
                _stroke = value;

            }
        }

        /// <summary>
        /// 底层
        /// </summary>
        private Canvas _fullBottomCanvas;
        public Canvas fullBottomCanvas
        {
            get { return _fullBottomCanvas; }
            set { _fullBottomCanvas = value; }
        }

        private Canvas _bottomCanvas;
        /// <summary>
        /// 底层
        /// 页面背景上去
        /// </summary>
        public Canvas bottomCanvas
        {
            get { return _bottomCanvas; }
            set { _bottomCanvas = value; }
        }
        /// <summary>
        /// 互动工具
        /// 板书工具画布
        /// </summary>
        private Canvas _toolCanvas;
        public Canvas toolCanvas
        {
            get { return _toolCanvas; }
            set { _toolCanvas = value; }
        }

        private string _BgType;
        public string BgType
        {
            get { return _BgType; }
            set { _BgType = value; }
        }
        /// <summary>
        /// 辅助画布
        /// </summary>
        private Canvas _operatorCanvas;
        public Canvas operatorCanvas
        {
            get { return _operatorCanvas; }
            set { _operatorCanvas = value; }
        }

        /// <summary>
        /// 动画画布
        /// </summary>
        private Canvas _animationCanvas;
        public Canvas animationCanvas
        {
            get { return _animationCanvas; }
            set { _animationCanvas = value; }
        }

        /// <summary>
        /// 第一层画布
        /// 该层用来存放图片，视频，音频，文本和图形
        /// 多媒体对象交由本层管理
        /// </summary>
        public InkCanvas cacheLayer { get; set; }

        /// <summary>
        /// 当前页面的模板类型
        /// </summary>
        public EnumPageTemplate pageTemplate { get; set; }

        /// <summary>
        /// 当前页面的模板样式
        /// </summary>
        public EnumPageCommand pageCmd { get; set; }

        /// <summary>
        /// 背景类型
        /// </summary>
        public EnumPageBackgroundType pageBgType { get; set; }

        private Brush _pageBackground;
        /// <summary>
        /// 当前笔记本桌面的背景色
        /// </summary>
        public Brush pageBackground
        {
            get { return _pageBackground; }
            set { _pageBackground = value;
                // The target canvas is chosen by curPageMode at the time of assignment. If the
                // mode changes afterwards, the brush stays on the canvas it was put on until the
                // background is assigned again.
                if (curPageMode == EnumPageMode.FullScreen)
                    fullBottomCanvas.Background = _pageBackground;
                else
                    bottomCanvas.Background = _pageBackground;
            }
        }

        /// <summary>
        /// 当前页面显示的模式
        /// </summary>
        public EnumPageMode curPageMode { get; set; } = EnumPageMode.Edit;

        /// <summary>
        /// 当前页面整个动画
        /// </summary>
        public AnimationList curPageAnimation { get; set; }

        /// <summary>
        /// 当前页面中每个元素的动画集合
        /// </summary>
        public List<AnimationList> curElementsAnimation
        {
            get { return _curElementsAnimation; }
            set
            {
                // Only whole-list assignment refreshes the animation window. AddElementsAnimation
                // and DeleteElementsAnimation change the list in place, so they do not trigger
                // this refresh.
                _curElementsAnimation = value;
                //刷新页面动画窗体
                ExcuteAttribuateCommand.GetInstance().AninmationRefresh();
            }
        }

        public int animationNo = 1;

        /// <summary>
        /// Invoked with this page's left thumbnail when it is clicked. The copy constructor carries
        /// the source page's action over to the copy.
        /// </summary>
        public Action<ThumbRadioButton> ThumbClickAction;

        /// <summary>
        /// 当前默认模板
        /// 根据不同的模板载入不同的元素在页面中
        /// </summary>
        /// <param name="template"></param>
        private void CreateTemplateContent(EnumPageTemplate template)
        {
            // The template content is inserted before pageTemplate is updated. ChangeTemplate
            // compares against pageTemplate to skip a template that is already applied.
            TextManager.GetInstance().InsertTextTemplate(this, template);
            pageTemplate = template;
        }
        /// <summary>
        /// 获得页面的缩略图
        /// </summary>
        public void InitPageThumb()
        {
            //左侧页面缩略图
            pageThumb = new ThumbRadioButton();
            // The thumbnail index comes from pageIndex, so InitPageThumb must run after pageIndex
            // has been set. Both constructors keep that order.
            pageThumb.index = pageIndex;
            pageThumb.Click += PageThumb_Click;
            pageThumb.Template = this.FindResource("PageThumbControlTemplate") as System.Windows.Controls.ControlTemplate;
            pageThumb.Width = 172;
            pageThumb.Height = 90;
            pageThumb.Margin = new Thickness(0, 14, 0, 0);
            pageThumb.MouseRightButtonDown += PageThumb_RightClick;

        }

        /// <summary>
        /// 页面缩略图点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageThumb_Click(object sender, RoutedEventArgs e)
        {
            // Removes the main window's right-click menu before the click action runs, so a left
            // click on a thumbnail closes a menu opened by a right click.
            ExcutePageManageCommand.GetInstance().mainWindow.RemoveRightMenu(sender,e);
            ThumbClickAction?.Invoke(pageThumb);
        }
        /// <summary>
        /// 页面缩略图右键点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageThumb_RightClick(object sender, RoutedEventArgs e)
        {
            // A right-button press on the left thumbnail asks the main window to add its
            // right-click menu.
            ExcutePageManageCommand.GetInstance().mainWindow.AddRightMenu();
        }

        /// <summary>
        /// 编辑模式中，鼠标或触摸点按下动作
        /// 选择元素选择并存储已选中的元素
        /// 画图形，开启临时绘制状态
        /// 插入文本
        /// </summary>
        /// <param name="pressData"></param>
        public void EditModelDown(MousePressedData pressData)
        {
            // Clears leftovers from the previous press: a selection rectangle still on the cache
            // layer, visible text toolbars, anything on the tool canvas (including the right-click
            // MenuRight) and open popups.
            if (m_selectionRectangle != null) { cacheLayer.Children.Remove(m_selectionRectangle); }
            CollapsedTextSelectedTool();

            toolCanvas.Children.Clear();
            PageManager.GetInstance().CloseOpenedPopup();

            // The press point becomes the anchor corner that SelectElement(Point) uses to build
            // the selection box when the press is released.
            m_startPoint = pressData.point;
            // Taking focus here means a later loss of focus runs PageNode_LostFocus, which hides
            // the operator canvas.
            this.Focus();
            switch (pageCmd)
            {
                case EnumPageCommand.Select:
                    SelectElement(pressData);
                    break;
                case EnumPageCommand.ShapeElement:
                    // Marks that a shape drag began with a down in shape mode; EditModelMove only
                    // forwards shape moves while this is set, and EditModelUp clears it when the
                    // shape is finished.
                    IsStartDrawShape = true;
                    ShapeManager.GetInstance().DrawShapeCommand(pressData);
                    break;
                case EnumPageCommand.HTextElement:
                    TextManager.GetInstance().InsertText(EnumTextCmdType.HorizontalTextCommand, pressData);
                    break;
                case EnumPageCommand.VTextElement:
                    TextManager.GetInstance().InsertText(EnumTextCmdType.VerticalTextCommand, pressData);
                    break;
            }

            // Runs after every edit-mode press, whichever command was handled.
            ExcuteMenuCommand.GetInstance().mainMenu.Custom();
        }

        /// <summary>
        /// 编辑模式中，鼠标或触摸点移动动作
        /// 如果在元素选择状态则移动选择框，根据选择的范围中存储的元素列表为选中元素
        /// 如果在图形绘制状态则持续绘制图形或文本
        /// </summary>
        /// <param name="pressData"></param>
        public void EditModelMove(MousePressedData pressData)
        {
            // Horizontal text forwards moves to InsertText, while vertical text ignores moves and
            // only acts on the press. Shape moves are forwarded only after a shape down has set
            // IsStartDrawShape.
            switch (pageCmd)
            {
                case EnumPageCommand.Select:
                    SelectElement(pressData);
                    break;
                case EnumPageCommand.ShapeElement:
                    if (IsStartDrawShape)
                        ShapeManager.GetInstance().DrawShapeCommand(pressData);
                    break;
                case EnumPageCommand.HTextElement:
                    TextManager.GetInstance().InsertText(EnumTextCmdType.HorizontalTextCommand, pressData);
                    break;
                case EnumPageCommand.VTextElement:
                    break;
            }
        }

        /// <summary>
        /// 编辑模式中，鼠标或触摸点抬起动作
        /// 元素选择状态则移除选择框
        /// </summary>
        /// <param name="pressData"></param>
        public void EditModelUp(MousePressedData pressData)
        {
            // Stays false unless the shape branch runs. In that branch, DrawShapeCommand's out
            // value replaces it and tells whether a shape is still being drawn after this release.
            bool isDrawingShape = false;
            switch (pageCmd)
            {
                case EnumPageCommand.Select:
                    SelectElement(pressData);
                    break;
                case EnumPageCommand.ShapeElement:

                    isDrawingShape = true;//DrawNewShapeStart 开始绘制图形
                    ShapeManager.GetInstance().DrawShapeCommand(pressData, out isDrawingShape);//DrawNewShapeEnd 结束绘制图形，计算图形名称和ID
                    if (!isDrawingShape)
                    {
                        IsStartDrawShape = false;//如果结束绘制图形ID为空
                        pageCmd = EnumPageCommand.Select;
                    }
                    break;
                case EnumPageCommand.HTextElement:
                    TextManager.GetInstance().InsertText(EnumTextCmdType.HorizontalTextCommand, pressData);

                    break;
                case EnumPageCommand.VTextElement:
                    break;
            }

            // For every command except a shape that is still being drawn, the page drops back to
            // Select with the select cursor and a hidden operator canvas. Text insertion is
            // therefore one-shot: after an HTextElement release, pageCmd is Select.
            if (!isDrawingShape)//处于绘制状态，不取消状态
            {
                pageCmd = EnumPageCommand.Select;
                CursouManager.GetInstance().SetCursor(this, EnumPageCommand.Select);
                operatorCanvas.Visibility = System.Windows.Visibility.Collapsed;    //取消绘制状态，双指遮罩不可见
            }
        }
        /// <summary>
        /// 选择墨迹和元素
        /// </summary>
        /// <param name="point"></param>
        private void SelectElement(MousePressedData tPressData)
        {
            // Down replaces any old rectangle with one from the press point to a point one unit
            // further on each axis, so it starts with a non-zero size. A press at (100,50) gives
            // corners (100,50) and (101,51). Move stretches it to the current point, and Up
            // removes it and selects.
            switch (tPressData.state)
            {
                case EnumState.Down:
                    RemoveSelectionRectangle();//删除所有框架
                    Point lastPoint = new Point(tPressData.point.X + 1, tPressData.point.Y + 1);
                    m_selectionRectangle = new SelectionRectangle(tPressData.point, lastPoint);
                    cacheLayer.Children.Add(m_selectionRectangle);   //创建一个新的选择框架
                    break;
                case EnumState.Move:
                    if (m_selectionRectangle != null)
                        m_selectionRectangle.Move(tPressData.point.X, tPressData.point.Y);   //移动选择框架
                    break;
                case EnumState.Up:
                    if (m_selectionRectangle != null)
                        cacheLayer.Children.Remove(m_selectionRectangle);

                    // Selection runs on Up even when no rectangle was created, using m_startPoint
                    // from the last EditModelDown as the anchor.
                    SelectElement(tPressData.point);     //选择框架内的墨迹和元素
                    m_selectionRectangle = null;
                    break;
            }
        }

        /// <summary>
        /// 选择墨迹和元素
        /// </summary>
        /// <param name="point"></param>
        private void SelectElement(Point point)
        {
            // The selection rectangle has already been removed from the children, so it is never
            // selected itself. Returns at once when the cache layer is empty.
            UIElementCollection children = cacheLayer.Children;
            if (children.Count == 0) return;
            // The Rect constructor taking two points normalises the corners, so a drag in any
            // direction gives a positive width and height.
            Rect selectPath = new Rect(m_startPoint, point);
            // Both sides must be under 10 units for a point selection. Start (100,100) and release
            // (105,108) give 5 by 8, a point selection at (105,108); release (105,130) gives a
            // height of 30 and a box selection.
            if (selectPath.Width < 10 && selectPath.Height < 10)
                SelectToolManager.GetInstance().PointSelection(point, children, this);       //点选
            else
                SelectToolManager.GetInstance().BoxSelection(selectPath, children, this);    //框选
        }

        /// <summary>
        /// 删除选择框
        /// </summary>
        private void RemoveSelectionRectangle()
        {
            // Walks the cache layer's children by index and removes the SelectionRectangle
            // instances it meets.
            for (int i = 0; i < cacheLayer.Children.Count; i++)
            {
                var child = cacheLayer.Children[i];
                if (child is SelectionRectangle)
                    cacheLayer.Children.Remove(child);
            }
        }
        /// <summary>
        /// Builds the separate preview thumbnail at 225.5 by 152 with the given index. Unlike the
        /// left thumbnail, it gets no click or right-click handlers.
        /// </summary>
        public void InitPageThumb(int index)
        {
            pagePreviewThumb = new ThumbRadioButton();
            pagePreviewThumb.Template = this.FindResource("PagepreviewThumbControlTemplate") as System.Windows.Controls.ControlTemplate;
            pagePreviewThumb.Width = 225.5;
            pagePreviewThumb.Height = 152;
            pagePreviewThumb.index = index;
        }
        /// <summary>
        /// 设置页面大小
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetPageSize(double width, double height)
        {
            pageWidth = width;
            pageHeight = height;
        }
        public void UpdatePageSize()
        {
        }
        /// <summary>
        /// 获得页面缩略图并更新缩略图内容
        /// </summary>
        /// <param name="pageNode"></param>
        public void UpdatePageThumb(InkCanvas pageNode)
        {
            // Calls App.DoEvents, then renders the given InkCanvas with this page's background
            // through CanvasToImageSource into the left thumbnail's contentSource.
            App.DoEvents();
            ControlTemplate m_template = pageThumb.Template;
            
            pageThumb.contentSource = CommonMethod.CanvasToImageSource(pageNode, pageBackground);
        }
        /// <summary>
        /// Same as the InkCanvas overload, but renders a plain Canvas, for example a single layer,
        /// into the left thumbnail.
        /// </summary>
        public void UpdatePageThumb(Canvas pageNode)
        {
            App.DoEvents();
            ControlTemplate m_template = pageThumb.Template;
            pageThumb.contentSource = CommonMethod.CanvasToImageSource(pageNode, pageBackground);
        }
        /// <summary>
        /// Renders the given canvas with the page background into the preview thumbnail instead of
        /// the left one.
        /// </summary>
        public void UpdatePreviewPageThumb(Canvas pageNode)
        {
            App.DoEvents();
            ControlTemplate m_template = pagePreviewThumb.Template;
            pagePreviewThumb.contentSource = CommonMethod.CanvasToImageSource(pageNode, pageBackground);

        }
        /// <summary>
        /// Takes an already rendered image and puts it into the preview thumbnail without rendering
        /// anything itself.
        /// </summary>
        public void UpdatePreviewPageThumb(Canvas pageNode, ImageSource imagesource)

        {
            App.DoEvents();
            ControlTemplate m_template = pagePreviewThumb.Template;
            pagePreviewThumb.contentSource = imagesource;
     
        }
        /// <summary>
        /// 更新页面模板
        /// </summary>
        /// <param name="newTemplate"></param>
        public void ChangeTemplate(EnumPageTemplate newTemplate)
        {
            // Skips insertion when the requested template is already applied, so the same template
            // is not inserted twice.
            if (this.pageTemplate == newTemplate)
                return;
            CreateTemplateContent(newTemplate);
        }
        /// <summary>
        /// 获得当前画布背景
        /// </summary>
        public T GetPageNodeBackground<T>()
        {
            // Returns default(T) when pageBgType matches none of the cases. Convert.ChangeType
            // returns the value unchanged when it already has type T; otherwise the value must
            // implement IConvertible, so T has to match the branch: a string for the colour and
            // local-image cases, BitmapImage for the preset image.
            T tPageBackground = default(T);
            switch (pageBgType)
            {
                case EnumPageBackgroundType.PureColorBg:
                    // For a SolidColorBrush, ToString gives the colour as a hex string, so an
                    // opaque red brush yields "#FFFF0000".
                    object obj = pageBackground.ToString();
                    tPageBackground = (T)System.Convert.ChangeType(obj, typeof(T));
                    break;
                case EnumPageBackgroundType.PreImageBg:
                    // Assumes the background is an ImageBrush. When its ImageSource is not a
                    // BitmapImage, it is converted through a Bitmap back into a BitmapImage, so
                    // the branch always hands ChangeType a BitmapImage.
                    BitmapImage imageSource = ((pageBackground as ImageBrush).ImageSource as BitmapImage);
                    if (imageSource == null)
                    {
                        imageSource = CommonMethod.BitmapToBitmapImage(BitmapHelp.ImageSourceToBitmap(((pageBackground as ImageBrush).ImageSource)));
                    }
                    tPageBackground = (T)System.Convert.ChangeType(imageSource, typeof(T));

                    break;
                case EnumPageBackgroundType.LocalImageBg:
                    obj = ((pageBackground as ImageBrush).ImageSource).ToString().Replace("", "");
                    tPageBackground = (T)System.Convert.ChangeType(obj, typeof(T));
                    break;
            }

            return tPageBackground;
        }
        /// <summary>
        /// Hides the selection toolbar of each TextBoxNode in the cache layer that has one; other
        /// children are left as they are.
        /// </summary>
        public void CollapsedTextSelectedTool()
        {
            //隐藏文本的辅助工具条
            foreach (UIElement child in cacheLayer.Children)
            {
                if (child is TextBoxNode)
                {
                    if (((TextBoxNode)child).selectedTool != null)
                    { ((TextBoxNode)child).selectedTool.Visibility = System.Windows.Visibility.Collapsed; }
                }
            }
        }

        #region 动画相关方法

        /// <summary>
        /// 页面的整体动画
        /// </summary>
        /// <param name="effectMode"></param>
        /// <param name="time"></param>
        /// <param name="direction"></param>
        public void AddPageAnimation(EnumAnimationMode effectMode, double time, EnumDirection direction)
        {

            // A page holds a single page-level animation: each call builds a new _change entry
            // numbered with pageIndex and named "Page" plus that index (page 3 gives "Page3"), and
            // replaces the previous one.
            AnimationList tPageAnimation = new AnimationList();

            tPageAnimation.AnimationNo = pageIndex;

            tPageAnimation.AnimationName = "Page" + pageIndex.ToString();
            tPageAnimation.AnimationType = EnumAnimationType._change;
            tPageAnimation.AnimationMode = effectMode;
            tPageAnimation.AnimationTime = time;
            tPageAnimation.AnimationDirection = direction;

            curPageAnimation = tPageAnimation;
        }

        /// <summary>
        /// 删除页面动画
        /// </summary>
        public void DeletePageAnimation()
        {
            // Clears the page-level animation only; element animations in curElementsAnimation are
            // kept.
            curPageAnimation = null;
        }

        private List<AnimationList> _curElementsAnimation;
        /// <summary>
        /// 添加元素动画
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="effectMode"></param>
        /// <param name="time"></param>
        /// <param name="direction"></param>
        /// <param name="delay"></param>
        public void AddElementsAnimation(FrameworkElement key, EnumAnimationMode? effectMode, double? time = 1.0, EnumDirection? direction = EnumDirection.left, double? delay = 0.0, EnumPlayMode? playmode = EnumPlayMode.play_click)
        {
            // effectMode.Value is read before any check, so a null effectMode throws. The list is
            // keyed by element and derived type, so each element keeps at most one entry per type
            // through this method. An existing entry has its non-null fields overwritten and is
            // removed if the new mode is one of the *_none modes. Otherwise a new entry is added.
            if (curElementsAnimation == null)
                curElementsAnimation = new List<AnimationList>();
            AnimationList tEleAnimation = null;
            //判断动画的类型
            EnumAnimationType animationMode = GetAnimationTypeByMode(effectMode.Value);
            // The key is matched by reference against AnimationKey, together with the type derived
            // from the mode.
            List<AnimationList> tSourceAnimation = curElementsAnimation.Where(o => o.AnimationKey == key && o.AnimationType == animationMode).ToList();
            if (tSourceAnimation.Count > 0)
            {
                tEleAnimation = tSourceAnimation[0];
                //动画效果
                if (effectMode != null)
                    tEleAnimation.AnimationMode = effectMode.Value;
                //开始模式
                if (playmode != null)
                    tEleAnimation.AnimationPlayMode = playmode.Value;
                //动画时间
                if (time != null)
                    tEleAnimation.AnimationTime = time.Value;
                //动画延时
                if (delay != null)
                    tEleAnimation.AnimationDelay = delay.Value;
                //动画方向
                if (direction != null)
                    tEleAnimation.AnimationDirection = direction.Value;

                // A *_none mode removes the updated entry, and the numbers of the remaining
                // entries are left unchanged; AninmationSort renumbers them. Any other mode keeps
                // the updated entry and returns.
                if (effectMode == EnumAnimationMode.change_none || effectMode == EnumAnimationMode.in_none || effectMode == EnumAnimationMode.emphasis_none || effectMode == EnumAnimationMode.out_none)
                {
                    curElementsAnimation.Remove(tSourceAnimation[0]);
                }
                else
                {
                    return;
                }
            }
            else
            {
                tEleAnimation = new AnimationList();

                // A new entry is numbered after the existing ones. The new-entry branch reads
                // .Value on every optional argument, so passing null for any of them throws here.
                tEleAnimation.AnimationNo = curElementsAnimation.Count + 1;
                // The name joins a type prefix with the element's one-based position in the
                // current page's cache layer, as kept by PageManager. An image that is the third
                // child becomes "Picture3"; an element that is not a child gets IndexOf -1 and
                // ends with "0".
                tEleAnimation.AnimationName = GetAnimationNameByKey(key) + (PageManager.GetInstance().curPageNode.cacheLayer.Children.IndexOf(key) + 1).ToString();
                tEleAnimation.AnimationKey = key;
                tEleAnimation.AnimationType = animationMode;
                tEleAnimation.AnimationMode = effectMode.Value;
                tEleAnimation.AnimationPlayMode = playmode.Value;
                tEleAnimation.AnimationTime = time.Value;
                tEleAnimation.AnimationDelay = delay.Value;
                tEleAnimation.AnimationDirection = direction.Value;

                curElementsAnimation.Add(tEleAnimation);
            }
        }

        /// <summary>
        /// 删除元素的动画
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="effectMode"></param>
        public void DeleteElementsAnimation(FrameworkElement key, EnumAnimationMode? effectMode = null)
        {
            // With no mode, every entry for the key is removed. i steps back after each removal so
            // the entry that moves into that slot is still checked: [A-in, B-in, A-out] with key A
            // becomes [B-in]. With a mode, only the first entry that matches both key and mode is
            // removed.
            if (curElementsAnimation != null && curElementsAnimation.Count > 0)
            {
                for (int i = 0; i < curElementsAnimation.Count; i++)
                {
                    AnimationList eleAnimation = curElementsAnimation[i];
                    if (effectMode == null)
                    {
                        if (eleAnimation.AnimationKey == key)
                        {
                            curElementsAnimation.Remove(eleAnimation);
                            i--;
                        }
                    }
                    else
                    {

                        if (eleAnimation.AnimationKey == key && eleAnimation.AnimationMode == effectMode)
                        {
                            curElementsAnimation.Remove(eleAnimation);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获得动画类型
        /// </summary>
        /// <param name="effectMode"></param>
        /// <returns></returns>
        private EnumAnimationType GetAnimationTypeByMode(EnumAnimationMode effectMode)
        {
            // Modes that are not listed, including the *_none modes, fall back to _change. An
            // in_none request therefore looks up and removes the element's _change entry.
            EnumAnimationType animationMode = EnumAnimationType._change;
            switch (effectMode)
            {
                case EnumAnimationMode.change_cutout:
                case EnumAnimationMode.change_fadeout:
                case EnumAnimationMode.change_circular:
                case EnumAnimationMode.change_zoom:
                case EnumAnimationMode.change_erase:
                case EnumAnimationMode.change_advance:
                case EnumAnimationMode.change_line:
                    animationMode = EnumAnimationType._change;
                    break;
                case EnumAnimationMode.in_zoom:
                case EnumAnimationMode.in_fade:
                case EnumAnimationMode.in_erase:
                case EnumAnimationMode.in_fly:
                case EnumAnimationMode.in_shutters:
                case EnumAnimationMode.in_float:
                case EnumAnimationMode.in_rotate:
                    animationMode = EnumAnimationType._in;
                    break;
                case EnumAnimationMode.emphasis_custom:
                case EnumAnimationMode.emphasis_straightline:
                case EnumAnimationMode.emphasis_jitter:
                case EnumAnimationMode.emphasis_heartbeat:
                case EnumAnimationMode.emphasis_flash:
                case EnumAnimationMode.emphasis_bounce:
                case EnumAnimationMode.emphasis_spiralturn:
                    animationMode = EnumAnimationType._emphasis;
                    break;
                case EnumAnimationMode.out_zoom:
                case EnumAnimationMode.out_fade:
                case EnumAnimationMode.out_erase:
                case EnumAnimationMode.out_fly:
                case EnumAnimationMode.out_shutters:
                case EnumAnimationMode.out_float:
                case EnumAnimationMode.out_rotate:
                    animationMode = EnumAnimationType._out;
                    break;
            }
            return animationMode;
        }

        private string GetAnimationNameByKey(FrameworkElement key)
        {
            // Shapes and any type not listed get the "Path" prefix; the prefix only names the
            // entry built in AddElementsAnimation.
            string tAnimationName = "Path";
            if (key is Path || key is ShapeBase)
            {
                tAnimationName = "Path";
            }
            else if (key is TextBoxNode)
            {
                tAnimationName = "Text";
            }
            else if (key is ImageNode)
            {
                tAnimationName = "Picture";
            }
            else if (key is AudioNode)
            {
                tAnimationName = "Audio";
            }
            else if (key is VideoNode)
            {
                tAnimationName = "Video";
            }
            else if (key is TextTableNode)
            {
                tAnimationName = "Table";
            }
            return tAnimationName;
        }

        /// <summary>
        /// 重新排列动画序号
        /// </summary>
        public void AninmationSort()
        {
            // Entries that play with the previous one (play_now) share its number. The modes
            // [click, now, click, now, now] give 1, 1, 2, 2, 2, and a play_now entry at the start
            // gets 0. The list must not be null, since foreach over null throws.
            int n = 1;
            foreach (AnimationList ani in curElementsAnimation)
            {
                if (ani.AnimationPlayMode == EnumPlayMode.play_now)
                    n--;
                ani.AnimationNo = n;
                n++;
            }
        }
        #endregion

        /// <summary>
        /// 鼠标离开控件或窗体
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // Drops a selection rectangle that is still on the layer when the pointer leaves. The
            // field keeps its reference, so a later Up still selects from m_startPoint.
            if (m_selectionRectangle != null) { cacheLayer.Children.Remove(m_selectionRectangle); }
            base.OnMouseLeave(e);
        }
        /// <summary>
        /// 处理拖放元素的时候发生的事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewDrop(DragEventArgs e)
        {
            //当以预览的方向拖入了元素的情况下 触发的事件
            IDataObject iData = e.Data;
            // Bitmap data is checked first, so a drop that offers both a bitmap and files is taken
            // as an image. The last branch runs when the first offered format name contains
            // "Mhet".
            string[] formats = iData.GetFormats();
            FrameworkElement element = null;
            if (formats.Contains(DataFormats.Bitmap)) //判断是不是bitmap的格式 类似与 photoshop啊 ，或是其它的图片编辑器 ，截图工具等等拿过来的图片 就是这个格式的
            {
                DrawView.GetInstance().shaer++;//为编辑器做唯一性识别使用
                ImageSource data = (ImageSource)iData.GetData(DataFormats.Bitmap);//获取数据为imagesource
                ImageNode image = new ImageNode(data);//实力化一个image对象
                cacheLayer.Children.Add(image);
                Win32.POINT pt = new Win32.POINT();
                // GetCursorPos returns screen pixels. PointFromScreen needs the image to be
                // attached to a presentation source, which is why it is added to the cache layer
                // first. The offsets then centre it on the cursor. If the call fails, the image
                // keeps its default position.
                if (Win32.GetCursorPos(ref pt))//获取光标的位置 用 是为了让它更加直观的放在鼠标位置
                {
                    System.Windows.Point _position = new System.Windows.Point(pt.X, pt.Y);
                    _position = image.PointFromScreen(_position);//将屏幕坐标转为控件坐标
                    InkCanvas.SetLeft(image, _position.X - image.Width / 2);
                    InkCanvas.SetTop(image, _position.Y - image.Height / 2);
                }
            }
            else if (iData.GetDataPresent(DataFormats.FileDrop))//判断拖入的对象是否为磁盘上的文件
            {
                // Only the first dropped file is used; a path that does not exist is ignored
                // without a message.
                string path = ((Array)iData.GetData(DataFormats.FileDrop)).GetValue(0).ToString();//获取数据后将他转为array类型
                if (System.IO.File.Exists(path))  //判断是否存在该文件路径 存在的话就继续
                {
                    string extension = System.IO.Path.GetExtension(path);//得出扩展名
                    extension = extension.ToLower();//将得到的扩展名小写化 防止大写存在判断问题

                    if (MediaManager.GetInstance().IsImage(extension))//判断是否为指定格式 然后根据格式的不同对应的对象的不同
                    {
                        element = new ImageNode(path, false);
                        // An image that fails to load is not added, and the drop ends without a
                        // message.
                        if (!(element is ImageNode) || (element as ImageNode).IsImageRrror) { return; }

                    }
                    else if (MediaManager.GetInstance().IsAudio(extension))
                    {
                        element = new AudioNode(path);
                        AudioNode _audio = element as AudioNode;
                        // When Issucces is true, the s_TipKey message is shown and the audio is
                        // not added to the page.
                        if (_audio.Issucces)
                        {
                            string _tip = System.Windows.Application.Current.FindResource(CommonVariable.s_TipKey).ToString();
                            MessageBoxEx.ImportTimeShow(_tip);
                            return;
                        }
                    }
                    else if (MediaManager.GetInstance().IsVideo(extension))
                    {
                        element = new VideoNode(path);
                        VideoNode _node = element as VideoNode;
                        // The video is added collapsed. IsVideoSuccess later makes it visible, and
                        // IsVideoRrror removes it, so a file that fails never shows on the page.
                        _node.Visibility = Visibility.Collapsed;
                        _node.IsErrorAction += IsVideoRrror;
                        _node.IsSuccessAction += IsVideoSuccess;
                    }
                    else
                    {
                        // Unsupported extensions get a short message through the dispatcher and
                        // nothing is added.
                        Application.Current.Dispatcher.Invoke(
                             () =>
                             {
                                 MessageBoxEx.TimeShow(System.Windows.Application.Current.FindResource("Mhet_CurrenctFileIstNotSupported").ToString());
                             }
                        );
                        return;
                    }

                    cacheLayer.Children.Add(element);
                    // File drops are centred on the page rather than on the cursor: a 400-wide
                    // element on a 1280-wide page gets left 440.
                    double eleLeft = (Width - element.Width) / 2;
                    double eleTop = (Height - element.Height) / 2;
                    InkCanvas.SetLeft(element, eleLeft);
                    InkCanvas.SetTop(element, eleTop);
                }
            }
            else if (formats[0].Contains("Mhet"))
            {
                // Downloads are saved into the dyw folder under s_TempFilePath, which is created
                // when it is missing.
                if (!Directory.Exists(CommonVariable.s_TempFilePath + @"dyw\"))
                {
                    Directory.CreateDirectory(CommonVariable.s_TempFilePath + @"dyw\");
                }
                string path = null;
                bool isDownloadEnd = false;
                string[] str = null;
                string[] strhttp = null;
                // Two threads share the captured locals: DownloadMethod sets path and
                // isDownloadEnd, and getelement polls them and inserts the result.
                Thread thread = new Thread(DownloadMethod);
                thread.Start();
                void DownloadMethod()
                {
                    WinCurrencyLoading loading = null;
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        loading = new WinCurrencyLoading();
                        loading.Show();
                    }));
                    // The first space-separated token of the format name is the source address,
                    // and the last token is the file name. The extension is the text after the
                    // last dot of the address: if the address ends in ".png" and the last token is
                    // "abc", the file is saved as dyw\abc.png.
                    str = formats[0].Split(' ');
                    strhttp = str[0].Split('.');
                    try
                    {
                        path = DownloadFile.DownloadHttpFileResource(str[0], CommonVariable.s_TempFilePath + @"dyw\" + str[str.Length - 1] + @"." + strhttp[strhttp.Length - 1]);
                        // Both the show and the close go through BeginInvoke at the same priority,
                        // so the dispatcher runs the show before the close even though this thread
                        // does not wait for the window.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            loading.Close();
                        }));
                    }
                    catch (Exception)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            loading.Close();
                        }));
                    }
                    isDownloadEnd = true;
                }
                Thread thread1 = new Thread(getelement);
                thread1.Start();
                void getelement()
                {
                    bool IsGetFile = true;
                    // This loop spins without sleeping until the download sets path or ends without one. When path is
                    // set, the extension picks the node type, and the node is built on the UI
                    // thread because it is a WPF element.
                    while (IsGetFile)
                    {
                        if (path != null)
                        {
                            // The node type comes from the extension of the address, matched as
                            // written in lowercase. Any other extension leaves element null, so
                            // nothing is inserted.
                            switch (strhttp[strhttp.Length - 1])
                            {
                                case "jpg":
                                case "png":
                                case "bmp":
                                case "jpeg":
                                case "gif":
                                // Dispatcher.Invoke waits until the node has been built, so
                                // element is set before the null check below reads it.
                                case "webp": Application.Current.Dispatcher.Invoke(() => { element = new ImageNode(path, false); }); break;
                                case "3gp":
                                case "rmvb":
                                case "wmv":
                                case "mp4":
                                case "mpeg":
                                case "avi":
                                case "mpg":
                                    Application.Current.Dispatcher.Invoke(() => { element = new VideoNode(path); }); break;
                                case "mp3":
                                case "ogg":
                                case "wav":
                                case "wma":
                                case "m4a":
                                case "aac": Application.Current.Dispatcher.Invoke(() => { element = new AudioNode(path); }); break;
                            }
                            if (!IsFlash)
                            {
                                if (element == null)
                                    return;
                                Application.Current.Dispatcher.Invoke(
                                    () =>
                                    {
                                        // Inserts through PageManager, which places the media on
                                        // its current page rather than necessarily on this one.
                                        PageManager.GetInstance().InsertMedia(element);
                                    }
                                   );
                            }
                            IsGetFile = false;
                            break;
                        }
                        if (isDownloadEnd && path == null)
                            break;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// 根据视频播放器获取的状态判断，如果出错
        /// 将其移除
        /// </summary>
        /// <param name="node"></param>
        private void IsVideoRrror(VideoNode node)
        {
            // Shows the s_TipKey message and removes the failed video from the page currently
            // shown: PageManager's page in edit mode, with a thumbnail refresh, or
            // TeachingToolCommand's page in full screen. In any other mode, only the message is
            // shown.
            string tip = System.Windows.Application.Current.FindResource(CommonVariable.s_TipKey).ToString();
            MessageBoxEx.ImportTimeShow(tip);

            if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
            {
                PageManager.GetInstance().curPageNode.cacheLayer.Children.Remove(node);
                PageManager.GetInstance().UpdatePageThumb();
            }
            else if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.FullScreen)
            {
                TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Children.Remove(node);
            }
        }
        /// <summary>
        /// 视频播放成功时设置
        /// </summary>
        /// <param name="node"></param>
        private void IsVideoSuccess(VideoNode node)
        {
            // Matches videos by Name, so every VideoNode on the current page with the same name
            // becomes visible. In edit mode, the thumbnail is refreshed for each match. Any
            // exception is written to the system log instead of being raised.
            try
            {
                if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
                {
                    foreach (object obj in PageManager.GetInstance().curPageNode.cacheLayer.Children)
                    {
                        if (obj is VideoNode)
                        {
                            VideoNode _curNode = obj as VideoNode;
                            if (_curNode.Name == node.Name)
                            {
                                _curNode.Visibility = System.Windows.Visibility.Visible;
                                PageManager.GetInstance().UpdatePageThumb();
                            }
                        }
                    }
                }
                else if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.FullScreen)
                {
                    foreach (object obj in TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Children)
                    {
                        if (obj is VideoNode)
                        {
                            VideoNode _curNode = obj as VideoNode;
                            if (_curNode.Name == node.Name)
                            {
                                _curNode.Visibility = System.Windows.Visibility.Visible;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(EnumlogType.System, ex.Message);
            }
        }
        private void PageNode_LostFocus(object sender, RoutedEventArgs e)
        {
            // Hides the operator canvas whenever the page loses focus.
            operatorCanvas.Visibility = System.Windows.Visibility.Collapsed;
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            // The page menu opens only in edit mode and only when no elements are selected. Any
            // earlier menu is removed first, so at most one MenuRight from this handler sits on
            // the tool canvas. EditModelDown clears the tool canvas on the next press, which
            // removes it.
            if (curPageMode != EnumPageMode.Edit || (ExcuteAttribuateCommand.GetInstance().selectedElementList != null && ExcuteAttribuateCommand.GetInstance().selectedElementList.Count > 0))
                return;
            if (menuRight != null)
            {
                toolCanvas.Children.Remove(menuRight);
            }
            menuRight = new CustomControl.MenuRight("1");

            toolCanvas.Children.Add(menuRight);
            // The menu is placed at the mouse position measured against the cache layer, on the
            // tool canvas, which has the same size binding.
            Point p = Mouse.GetPosition(cacheLayer);
            Canvas.SetLeft(menuRight, p.X);
            Canvas.SetTop(menuRight, p.Y);
            App.DoEvents();
        }
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            //设备鼠标参照坐标为整个pagenode容器
            Point point = e.GetPosition(this);
            switch (curPageMode)
            {
                case EnumPageMode.Edit:

                    break;
                case EnumPageMode.FullScreen:
                    // In full screen, the preview down is forwarded only in the point, object and
                    // multi-gesture eraser states, as touch id 0 with a fixed 60 by 60 contact
                    // size. Edit mode does nothing here.
                    if (FullScreenManager.GetInstance().state != EnumTeachingType.PointEraser && FullScreenManager.GetInstance().state != EnumTeachingType.ObjectEraser && FullScreenManager.GetInstance().state != EnumTeachingType.MultiGuestureEraser)
                        break;
                    TouchPressedData pressD = new TouchPressedData();
                    pressD.touchID = 0;
                    pressD.point = point;
                    pressD.state = EnumState.Down;
                    pressD.timestamp = e.Timestamp;
                    pressD.size = new Size(60, 60);

                    FullScreenManager.GetInstance().teachingPageNode.TeachingModelDown(pressD);
                    break;
            }
            // The selection border is hidden on every left press, whatever the mode.
            FullScreenManager.GetInstance().HideBorder();
        }
        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            Point point = e.GetPosition(this);
            EnumPageMode b = curPageMode;
            if (b != EnumPageMode.FullScreen)
                return;
            else
            {
                // Preview moves are forwarded only in full screen, only in the same three eraser
                // states, and only while the left button is held.
                if (FullScreenManager.GetInstance().state != EnumTeachingType.PointEraser && FullScreenManager.GetInstance().state != EnumTeachingType.ObjectEraser && FullScreenManager.GetInstance().state != EnumTeachingType.MultiGuestureEraser)
                    return;
                TouchPressedData pressD = new TouchPressedData();
                pressD.touchID = 0;
                pressD.point = point;
                pressD.state = EnumState.Move;
                pressD.timestamp = e.Timestamp;
                pressD.size = new Size(60, 60);
                if (e.LeftButton == MouseButtonState.Pressed)
                    FullScreenManager.GetInstance().teachingPageNode.TeachingModelMove(pressD, false);
            }


        }
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            Point point = e.GetPosition(this);
            EnumPageMode p = curPageMode;
            if (p != EnumPageMode.FullScreen)
                return;
            else
            {
                // Mirrors the preview down and move: only full-screen eraser states send an Up
                // with touch id 0 and a 60 by 60 size.
                if (FullScreenManager.GetInstance().state != EnumTeachingType.PointEraser && FullScreenManager.GetInstance().state != EnumTeachingType.ObjectEraser && FullScreenManager.GetInstance().state != EnumTeachingType.MultiGuestureEraser)
                    return;
                TouchPressedData pressD = new TouchPressedData();
                pressD.touchID = 0;
                pressD.point = point;
                pressD.state = EnumState.Up;
                pressD.timestamp = e.Timestamp;
                pressD.size = new Size(60, 60);
                FullScreenManager.GetInstance().teachingPageNode.TeachingModelUp(pressD);
            }

        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {

            // While a touch is tracked, mouse input is marked handled and dropped, so the same
            // contact is not processed once as touch and again as mouse.
            if (m_touchDown)
            {
                e.Handled = true;
                return;
            }
            m_mouseDown = true;
            Point point = e.GetPosition(this);
            switch (curPageMode)
            {
                case EnumPageMode.Edit:
                    MousePressedData pressData = new MousePressedData();
                    pressData.state = EnumState.Down;
                    pressData.pageNode = this;
                    pressData.id = 0;
                    pressData.point = point;
                    EditModelDown(pressData);
                    break;
                case EnumPageMode.FullScreen:
                    // The gesture eraser is driven by touch only, so a mouse press in that state
                    // does nothing and clears m_mouseDown.
                    if (FullScreenManager.GetInstance().state == EnumTeachingType.GuestureEraser)
                    {
                        m_mouseDown = false;
                        return;
                    }
                    TouchPressedData pressD = new TouchPressedData();
                    pressD.touchID = 0;
                    pressD.point = point;
                    pressD.state = EnumState.Down;
                    pressD.timestamp = e.Timestamp;
                    pressD.size = new Size(60, 60);

                    FullScreenManager.GetInstance().teachingPageNode.TeachingModelDown(pressD);
                    break;
            }
            FullScreenManager.GetInstance().HideBorder();
            // Marking the press handled stops it from bubbling further after the page has used it.
            e.Handled = true;

        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_touchDown)
            {
                e.Handled = true;
                return;
            }
            // Any mouse movement over the page brings back the arrow cursor if the override had
            // hidden it.
            if (Mouse.OverrideCursor == System.Windows.Input.Cursors.None)
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;

            if (m_mouseDown)
            {
                Point point = e.GetPosition(this);
                switch (curPageMode)
                {
                    case EnumPageMode.Edit:
                        MousePressedData pressData = new MousePressedData();
                        pressData.state = EnumState.Move;
                        pressData.pageNode = this;
                        pressData.id = 0;
                        pressData.point = point;
                        EditModelMove(pressData);
                        break;
                    case EnumPageMode.FullScreen:
                        TouchPressedData pressD = new TouchPressedData();
                        pressD.touchID = 0;
                        pressD.point = point;
                        pressD.state = EnumState.Move;
                        pressD.timestamp = e.Timestamp;
                        pressD.size = new Size(60, 60);

                        FullScreenManager.GetInstance().teachingPageNode.TeachingModelMove(pressD, false);
                        break;
                }
            }
            e.Handled = true;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {

            if (m_touchDown)
            {
                e.Handled = true;
                return;
            }
            if (m_mouseDown)
            {
                Point point = e.GetPosition(this);
                switch (curPageMode)
                {
                    case EnumPageMode.Edit:
                        MousePressedData pressData = new MousePressedData();
                        pressData.state = EnumState.Up;
                        pressData.pageNode = this;
                        pressData.id = 0;
                        pressData.point = point;
                        EditModelUp(pressData);
                        break;
                    case EnumPageMode.FullScreen:
                        TouchPressedData pressD = new TouchPressedData();
                        pressD.touchID = 0;
                        pressD.point = point;
                        pressD.state = EnumState.Up;
                        pressD.timestamp = e.Timestamp;
                        pressD.size = new Size(60, 60);

                        FullScreenManager.GetInstance().teachingPageNode.TeachingModelUp(pressD);
                        break;
                }
            }
            // Cleared on every left button up, even when no down was seen on this page.
            m_mouseDown = false;
            e.Handled = true;
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
        }

        protected override void OnDrop(DragEventArgs e)
        {
        }

        protected override void OnTouchDown(TouchEventArgs e)
        {
            // Set on every touch down, including the SelectDrag state, so the mouse handlers stand
            // aside until OnTouchUp clears it.
            m_touchDown = true;
            Point point = e.GetTouchPoint(this).Position;
            switch (curPageMode)
            {
                case EnumPageMode.Edit:
                    MousePressedData pressData = new MousePressedData();
                    pressData.state = EnumState.Down;
                    pressData.pageNode = this;
                    pressData.id = e.TouchDevice.Id;
                    pressData.point = point;
                    EditModelDown(pressData);
                    break;
                case EnumPageMode.FullScreen:
                    // In SelectDrag state, touches are left to the manipulation overrides and are
                    // not tracked here.
                    if (FullScreenManager.GetInstance().state == EnumTeachingType.SelectDrag) break;

                    // When no finger is tracked, this finger becomes the primary one. Its latest
                    // position is stored under its touch id.
                    if (drawingDatas.Count == 0)
                    {
                        m_CurID = e.TouchDevice.Id;
                    }
                    drawingDatas[e.TouchDevice.Id] = e.GetTouchPoint(this).Position;

                    TouchPressedData pressD = new TouchPressedData();
                    pressD.touchID = e.TouchDevice.Id;
                    pressD.point = point;
                    pressD.state = EnumState.Down;
                    pressD.timestamp = e.Timestamp;
                    pressD.size = e.GetTouchPoint(this).Size;
                    // In eraser and select states, only the primary finger's down is forwarded. In
                    // other states, every finger's down goes through and the map is cleared, so
                    // each new touch becomes the primary: finger 5 goes down and the map is
                    // emptied, then finger 7 finds it empty and becomes m_CurID.
                    if (FullScreenManager.GetInstance().state == EnumTeachingType.GuestureEraser || FullScreenManager.GetInstance().state == EnumTeachingType.ObjectEraser || FullScreenManager.GetInstance().state == EnumTeachingType.PointEraser || FullScreenManager.GetInstance().state == EnumTeachingType.MultiGuestureEraser || FullScreenManager.GetInstance().state == EnumTeachingType.Select)
                    {
                        if (e.TouchDevice.Id == m_CurID)
                            FullScreenManager.GetInstance().teachingPageNode.TeachingModelDown(pressD);
                    }
                    else
                    {
                        FullScreenManager.GetInstance().teachingPageNode.TeachingModelDown(pressD);
                        drawingDatas.Clear();
                    }
                    break;
            }
        }

        protected override void OnTouchMove(TouchEventArgs e)
        {
            // Moves are ignored until a touch down has been seen on this page.
            if (m_touchDown == false) return;

            Point point = e.GetTouchPoint(this).Position;
            switch (curPageMode)
            {
                case EnumPageMode.Edit:
                    MousePressedData pressData = new MousePressedData();
                    pressData.state = EnumState.Move;
                    pressData.pageNode = this;
                    pressData.id = e.TouchDevice.Id;
                    pressData.point = point;
                    EditModelMove(pressData);
                    break;
                case EnumPageMode.FullScreen:
                    if (FullScreenManager.GetInstance().state == EnumTeachingType.SelectDrag) break;
                    // In the multi-gesture eraser, the tracked fingers' bounding box drives the
                    // eraser. With fingers spanning x 100 to 300 and y 200 to 260, the centre
                    // (200,230) is sent, and with five fingers the eraser size is min(200,60),
                    // which is 60. This data carries no touch id or timestamp.
                    if (FullScreenManager.GetInstance().state == EnumTeachingType.MultiGuestureEraser && drawingDatas.ContainsKey(e.TouchDevice.Id))
                    {
                        drawingDatas[e.TouchDevice.Id] = e.GetTouchPoint(this).Position;
                        Point MinPoint = drawingDatas[e.TouchDevice.Id];
                        Point MaxPoint = drawingDatas[e.TouchDevice.Id];
                        foreach (KeyValuePair<int, Point> it in drawingDatas)
                        {
                            MinPoint.X = Math.Min(MinPoint.X, it.Value.X);
                            MaxPoint.X = Math.Max(MaxPoint.X, it.Value.X);
                            MinPoint.Y = Math.Min(MinPoint.Y, it.Value.Y);
                            MaxPoint.Y = Math.Max(MaxPoint.Y, it.Value.Y);
                        }
                        TouchPressedData pressD_ = new TouchPressedData();
                        pressD_.point = new Point((MinPoint.X + MaxPoint.X) / 2, (MinPoint.Y + MaxPoint.Y) / 2);
                        pressD_.state = EnumState.Move;
                        pressD_.size = e.GetTouchPoint(this).Size;
                        TouchPressedData pressD = pressD_;
                        if (drawingDatas.Count == 5)//判断如果有五个手指
                        {
                            FullScreenManager.GetInstance().teachingPageNode.eraserSize = Math.Min(MaxPoint.X - MinPoint.X, MaxPoint.Y - MinPoint.Y);
                        }
                        FullScreenManager.GetInstance().teachingPageNode.TeachingModelMove(pressD, false);
                    }
                    else
                    {
                        TouchPressedData pressD = new TouchPressedData();
                        pressD.touchID = e.TouchDevice.Id;
                        pressD.point = point;
                        pressD.state = EnumState.Move;
                        pressD.timestamp = e.Timestamp;
                        pressD.size = e.GetTouchPoint(this).Size;
                        if (FullScreenManager.GetInstance().state == EnumTeachingType.GuestureEraser || FullScreenManager.GetInstance().state == EnumTeachingType.ObjectEraser || FullScreenManager.GetInstance().state == EnumTeachingType.PointEraser || FullScreenManager.GetInstance().state == EnumTeachingType.MultiGuestureEraser || FullScreenManager.GetInstance().state == EnumTeachingType.Select)
                        {
                            // With no tracked fingers, the eraser size comes from this contact's
                            // own size. Only the primary finger's moves are forwarded, and the
                            // position map is updated for every finger.
                            if (drawingDatas.Count == 0)
                            {
                                Size sizeT = e.GetTouchPoint(this).Size;
                                FullScreenManager.GetInstance().teachingPageNode.eraserSize = Math.Min(sizeT.Width, sizeT.Height);

                            }
                            if (e.TouchDevice.Id == m_CurID)
                                FullScreenManager.GetInstance().teachingPageNode.TeachingModelMove(pressD, false);
                            drawingDatas.Remove(e.TouchDevice.Id);
                            drawingDatas[e.TouchDevice.Id] = e.GetTouchPoint(this).Position;
                        }
                        else
                        {
                            // Other states forward every finger's moves and empty the map,
                            // matching what OnTouchDown does for those states.
                            FullScreenManager.GetInstance().teachingPageNode.TeachingModelMove(pressD, false);
                            drawingDatas.Clear();
                        }
                    }
                    break;
            }

        }
        protected override void OnTouchUp(TouchEventArgs e)
        {
            Point point = e.GetTouchPoint(this).Position;
            switch (curPageMode)
            {
                case EnumPageMode.Edit:
                    MousePressedData pressData = new MousePressedData();
                    pressData.state = EnumState.Up;
                    pressData.pageNode = this;
                    pressData.id = e.TouchDevice.Id;
                    pressData.point = point;
                    EditModelUp(pressData);
                    break;
                case EnumPageMode.FullScreen:
                    if (FullScreenManager.GetInstance().state == EnumTeachingType.SelectDrag) break;
                    if (FullScreenManager.GetInstance().state == EnumTeachingType.MultiGuestureEraser)
                    {
                        // The multi-gesture eraser ends only when the last tracked finger lifts;
                        // the count is checked before this finger is removed below.
                        if (drawingDatas.Count == 1)
                        {
                            TouchPressedData pressD = new TouchPressedData();
                            pressD.touchID = e.TouchDevice.Id;
                            pressD.point = point;
                            pressD.state = EnumState.Up;
                            pressD.timestamp = e.Timestamp;

                            FullScreenManager.GetInstance().teachingPageNode.TeachingModelUp(pressD);
                        }
                    }
                    else
                    {
                        TouchPressedData pressD = new TouchPressedData();
                        pressD.touchID = e.TouchDevice.Id;
                        pressD.point = point;
                        pressD.state = EnumState.Up;
                        pressD.timestamp = e.Timestamp;
                        if (FullScreenManager.GetInstance().state == EnumTeachingType.GuestureEraser || FullScreenManager.GetInstance().state == EnumTeachingType.ObjectEraser || FullScreenManager.GetInstance().state == EnumTeachingType.PointEraser || FullScreenManager.GetInstance().state == EnumTeachingType.MultiGuestureEraser || FullScreenManager.GetInstance().state == EnumTeachingType.Select)
                        {
                            // Counts stylus devices that still have a target. If the primary
                            // finger's device has lost its target, m_CurID moves to the lifting
                            // finger. With fewer than two contacts left, the Up is forwarded and
                            // the map is cleared. Otherwise only the primary finger's Up is
                            // forwarded, and in GuestureEraser only when one finger is still
                            // tracked.
                            var touchs = Tablet.TabletDevices;
                            foreach (TabletDevice td in touchs)
                            {
                                int num = 0;          //记录有几只手指，为0时取消启用板擦
                                foreach (StylusDevice sd in td.StylusDevices)
                                {
                                    if (sd.Target != null)
                                    {
                                        num++;
                                    }
                                    if (sd.Id == m_CurID)   //如果当前按下的为第一根手指，改为下一根手指
                                    {
                                        if (sd.Target == null)
                                        {
                                            m_CurID = e.TouchDevice.Id;
                                        }
                                    }
                                }
                                if (num < 2)
                                {
                                    FullScreenManager.GetInstance().teachingPageNode.TeachingModelUp(pressD);
                                    drawingDatas.Clear();
                                }
                                else
                                {
                                    if (e.TouchDevice.Id == m_CurID)
                                    {
                                        if (FullScreenManager.GetInstance().state == EnumTeachingType.GuestureEraser)
                                        {
                                            if (drawingDatas.Count == 1)
                                                FullScreenManager.GetInstance().teachingPageNode.TeachingModelUp(pressD);
                                        }
                                        else
                                            FullScreenManager.GetInstance().teachingPageNode.TeachingModelUp(pressD);
                                    }
                                }
                            }
                        }
                        else
                        {
                            FullScreenManager.GetInstance().teachingPageNode.TeachingModelUp(pressD);
                            drawingDatas.Clear();
                        }
                    }
                    // If the primary finger lifted and others remain, the first remaining key
                    // becomes the primary.
                    drawingDatas.Remove(e.TouchDevice.Id);
                    if (e.TouchDevice.Id == m_CurID && drawingDatas.Count != 0)
                    {
                        //手指实际已经抬起，且存在其他手指，将第一根手指替换为当前存在的手指
                        m_CurID = drawingDatas.Keys.First();
                    }
                    break;
            }
            // This is cleared on a touch up once no tracked finger remains. The mouse handlers ignore input while it is set,
            // which keeps the mouse events promoted from touch from being handled a second time.
            m_touchDown = curPageMode == EnumPageMode.FullScreen && drawingDatas.Count != 0;
        }

        #region 操作，实现钢笔单选功能
        private bool isManipulation
        {
            get
            {
                // Element dragging by manipulation applies only in full screen with the SelectDrag
                // state.
                return curPageMode == EnumPageMode.FullScreen && FullScreenManager.GetInstance().state == EnumTeachingType.SelectDrag;
            }
        }

        protected override void OnManipulationStarting(ManipulationStartingEventArgs e)
        {
            if (isManipulation)
            {
                // Coordinates are reported relative to this page, and translation, scaling and
                // rotation are all enabled.
                e.ManipulationContainer = this;
                e.Mode = ManipulationModes.All;
            }
        }

        protected override void OnManipulationDelta(ManipulationDeltaEventArgs e)
        {
            m_touchNum = e.Manipulators.Count();
            if (isManipulation)
            {
                FrameworkElement fe = e.Source as FrameworkElement;
                // Assumes the event source is a FrameworkElement whose RenderTransform is a
                // MatrixTransform; any other transform leaves the as-cast null and the Matrix read
                // throws.
                Matrix matrix = (fe.RenderTransform as MatrixTransform).Matrix;
                ManipulationDelta md = e.DeltaManipulation;
                //不选横平竖直
                ElementSelectorCommand.GetInstance().VisibilityHierarchy();
                // Translation is always passed on. Scale is passed only when either factor differs
                // from 1, and rotation only when it is non-zero.
                double tranX = md.Translation.X;
                double tranY = md.Translation.Y;
                FullScreenManager.GetInstance().teachingPageNode.TranslateSelectedElements(matrix, tranX, tranY);

                double scaleX = md.Scale.X;
                double scaleY = md.Scale.Y;
                if (scaleX != 1 || scaleY != 1)
                {
                    FullScreenManager.GetInstance().teachingPageNode.ScaleSelectedElements(matrix, scaleX, scaleY);
                }

                double rotation = md.Rotation;
                if (rotation != 0)
                {
                    FullScreenManager.GetInstance().teachingPageNode.Rotateform(matrix, rotation);
                }
            }
            if (curPageMode == EnumPageMode.FullScreen && FullScreenManager.GetInstance().state == EnumTeachingType.Select)
            {
                //手势漫游
                if (m_touchNum == 5 && m_isScale == false)
                {
                    FullScreenManager.GetInstance().teachingPageNode.RemoveSelect();

                    if (m_isRoam == false)
                    {
                        startPoint = e.Manipulators.First().GetPosition(this);
                        m_isRoam = true;
                    }
                    else
                    {
                        Point endPoint = e.Manipulators.First().GetPosition(this);
                        double value_x = endPoint.X - startPoint.X;
                        double value_y = endPoint.Y - startPoint.Y;
                        Matrix curpagematrix = new Matrix();
                        foreach (FrameworkElement child in FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children)
                        {
                            FullScreenManager.GetInstance().teachingPageNode.TranslateElements(child, value_x, value_y);
                        }

                        curpagematrix.Translate(value_x, value_y);
                        FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Strokes.Transform(curpagematrix, false);
                        startPoint = endPoint;
                        FullScreenManager.GetInstance().teachingPageNode.curPageNode.m_RoamPoint.X += value_x;
                        FullScreenManager.GetInstance().teachingPageNode.curPageNode.m_RoamPoint.Y += value_y;
                    }

                }
                else if (m_touchNum == 2 && m_isRoam == false)
                {
                    m_isScale = true;
                    FullScreenManager.GetInstance().teachingPageNode.RemoveSelect();
                    FrameworkElement fe = e.Source as FrameworkElement;
                    Matrix matrix = (fe.RenderTransform as MatrixTransform).Matrix;
                    ManipulationDelta md = e.DeltaManipulation;
                    double scaleX = md.Scale.X;
                    double scaleY = md.Scale.Y;
                    matrix.ScaleAt(scaleX, scaleY, pageWidth / 2, pageHeight / 2);
                    cacheLayer.Strokes.Transform(matrix, false);
                    foreach (FrameworkElement child in cacheLayer.Children)
                    {

                        ScaleElements(child, scaleX, scaleY, matrix);
                    }
                }

            }
        }

        protected override void OnManipulationInertiaStarting(ManipulationInertiaStartingEventArgs e)
        {
            if (isManipulation)
            {
            }
        }

        protected override void OnManipulationCompleted(ManipulationCompletedEventArgs e)
        {
            if (isManipulation)
            {
                // SelectDrag ends with the completed manipulation. Because the state is now
                // Select, the swipe check below also runs for a drag that ends here.
                FullScreenManager.GetInstance().state = EnumTeachingType.Select;
                if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.FullScreen)
                {
                    FullScreenManager.GetInstance().teachingPageNode.OnManipulationCompleted();
                }
                Vector tranV = e.TotalManipulation.Translation;
                Vector scaleV = e.TotalManipulation.Scale;
                double rotation = e.TotalManipulation.Rotation;
                // History is recorded when there is any translation, a scale other than 1, or a
                // positive rotation.
                if (tranV.X != 0 || tranV.Y != 0 || scaleV.X != 1 || scaleV.Y != 1 || rotation > 0)
                    FullScreenManager.GetInstance().teachingPageNode.AddFullHistory(tranV, scaleV, rotation);
                ElementSelectorCommand.GetInstance().recalculationHierarchy();
            }
            if (curPageMode == EnumPageMode.FullScreen && FullScreenManager.GetInstance().state == EnumTeachingType.Select && GetGestureState() == false)
            {
                // A current selection on the teaching node blocks page swipes. Entering this block
                // already required GetGestureState to be false, so returning here skips no flag
                // reset.
                if (FullScreenManager.GetInstance().teachingPageNode.selectedBorder != null)
                  if ((FullScreenManager.GetInstance().teachingPageNode.selectedBorder.selectedElements != null ||
                    FullScreenManager.GetInstance().teachingPageNode.selectedBorder.selectedStrokes != null) && (FullScreenManager.GetInstance().teachingPageNode.selectedBorder.selectedElements.Count > 0 || FullScreenManager.GetInstance().teachingPageNode.selectedBorder.selectedStrokes.Count > 0))
                    return;

                //翻页
                if (m_touchNum == 1)
                {
                    // One-finger swipes: right by at least 150 with a vertical drift under 55 goes
                    // to the next page, and left by more than 150 goes back. Down by at least 100
                    // with a horizontal drift under 55 opens the style tool, and up by more than
                    // 100 acts on the tools. Translation (180,20) turns the page; (180,60) does
                    // nothing.
                    if (e.TotalManipulation.Translation.X >= 150 && Math.Abs(e.TotalManipulation.Translation.Y) < 55)
                    {
                        PageToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.NextPageCommand);
                    }
                    else if (e.TotalManipulation.Translation.X < -150 && Math.Abs(e.TotalManipulation.Translation.Y) < 55)
                    {
                        PageToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.PreviousPageCommand);
                    }
                    else if (e.TotalManipulation.Translation.Y >= 100 && Math.Abs(e.TotalManipulation.Translation.X) < 55)
                    {
                        TeachingToolCommand.GetInstance().OperateStyleTool();
                    }
                    else if (e.TotalManipulation.Translation.Y < -100 && Math.Abs(e.TotalManipulation.Translation.X) < 55)
                    {
                        // An upward swipe runs the hover handler when the tool grid is hidden.
                        // When the grid is visible but the border is not, it opens the page index
                        // instead.
                        if (TeachingCommand.fullScreenWin.gridTool.Visibility != System.Windows.Visibility.Visible)
                            TeachingToolCommand.GetInstance().NewbtnHoverWhiteBoardUpBg_MouseLeftButtonDown(null, null);
                        else if (TeachingCommand.fullScreenWin.border.Visibility != System.Windows.Visibility.Visible)
                            PageToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.PageIndexCommand);
                    }
                }
            }
            // Each full-screen manipulation ends by clearing both gesture flags, so the next one
            // can choose between roam and zoom again.
            if (curPageMode == EnumPageMode.FullScreen)
            {
                if (m_isRoam)
                {
                    m_isRoam = false;
                }
                if (m_isScale)
                {
                    m_isScale = false;
                }
            }
        }

        public bool GetGestureState()
        {
            // True while a roam or a zoom is in progress; OnManipulationCompleted checks it so a
            // gesture does not also turn the page.
            return m_isRoam || m_isScale;
        }
        /// <summary>
        /// Scales each known element type through its own GestureTransform. A Path inside a
        /// ShapeBase scales its parent shape, and a bare Path has its matrix scaled around the page
        /// centre. Types not listed are left unchanged.
        /// </summary>
        public void ScaleElements(FrameworkElement element, double scaleX, double scaleY)
        {
            var frameworkElement = element as FrameworkElement;
            if (frameworkElement is VideoNode)
            {
                VideoNode videonode = frameworkElement as VideoNode;
                videonode.GestureTransform(scaleX, scaleY, false);
            }
            else if (frameworkElement is ImageNode)
            {
                ImageNode imagenode = frameworkElement as ImageNode;
                imagenode.GestureTransform(scaleX, scaleY, false);
            }

            else if (frameworkElement is FlashNode)
            {
                FlashNode flashnode = frameworkElement as FlashNode;
                flashnode.GestureTransform(scaleX, scaleY, false);
            }
            else if (frameworkElement is ShapeBase || frameworkElement is Path)
            {
                ShapeBase shapeBase = null;
                Path path = null;
                // The parent is checked first, so a Path that belongs to a shape scales the whole
                // shape instead of just its outline.
                if (frameworkElement.Parent is ShapeBase)
                {
                    shapeBase = frameworkElement.Parent as ShapeBase;
                }
                else if (frameworkElement is ShapeBase)
                {
                    shapeBase = frameworkElement as ShapeBase;
                }
                else
                {
                    path = frameworkElement as Path;
                    // The RenderTransform must be a MatrixTransform, or the cast throws. Matrix is
                    // a struct, so ScaleAt changes only the local copy, and a new MatrixTransform
                    // has to be assigned for the change to take effect.
                    MatrixTransform pathMatrixtransform = (MatrixTransform)path.RenderTransform;
                    Matrix pathMatrix = pathMatrixtransform.Matrix;
                    pathMatrix.ScaleAt(scaleX, scaleY, pageWidth / 2, pageHeight / 2);
                    path.RenderTransform = new MatrixTransform(pathMatrix);
                    return;
                }
                shapeBase.GestureTransform(scaleX, scaleY, false);
            }
            else if (frameworkElement is TextBoxNode)
            {
                TextBoxNode textBoxNode = frameworkElement as TextBoxNode;
                textBoxNode.GestureTransform(scaleX, scaleY, false);
            }
            else if (frameworkElement is TextTableNode)
            {
                TextTableNode textTableNode = frameworkElement as TextTableNode;
                textTableNode.GestureTransform(scaleX, scaleY, false);
            }
        }
        public void ScaleElements(FrameworkElement element, double scaleX, double scaleY, Matrix matrix)
        {
            // Centre point of the s_bound area, passed to the GestureTransform overloads of video,
            // image, shape and text nodes. Flash and table nodes use the overload without a point,
            // and a bare Path is still scaled around the page centre.
            Point point = new Point(CommonVariable.s_boundWidth / 2, CommonVariable.s_boundHeight / 2);
            var frameworkElement = element as FrameworkElement;
            if (frameworkElement is VideoNode)
            {
                VideoNode videonode = frameworkElement as VideoNode;
                videonode.GestureTransform(scaleX, scaleY, point, false);
            }
            else if (frameworkElement is ImageNode)
            {
                ImageNode imagenode = frameworkElement as ImageNode;
                imagenode.GestureTransform(scaleX, scaleY, point, false);
            }

            else if (frameworkElement is FlashNode)
            {
                FlashNode flashnode = frameworkElement as FlashNode;
                flashnode.GestureTransform(scaleX, scaleY, false);
            }
            else if (frameworkElement is ShapeBase || frameworkElement is Path)
            {
                ShapeBase shapeBase = null;
                Path path = null;
                if (frameworkElement.Parent is ShapeBase)
                {
                    shapeBase = frameworkElement.Parent as ShapeBase;
                }
                else if (frameworkElement is ShapeBase)
                {
                    shapeBase = frameworkElement as ShapeBase;
                }
                else
                {
                    path = frameworkElement as Path;
                    MatrixTransform pathMatrixtransform = (MatrixTransform)path.RenderTransform;
                    Matrix pathMatrix = pathMatrixtransform.Matrix;
                    pathMatrix.ScaleAt(scaleX, scaleY, pageWidth / 2, pageHeight / 2);
                    path.RenderTransform = new MatrixTransform(pathMatrix);
                    return;
                }
                shapeBase.GestureTransform(scaleX, scaleY, point, false);
            }
            else if (frameworkElement is TextBoxNode)
            {
                TextBoxNode textBoxNode = frameworkElement as TextBoxNode;
                textBoxNode.GestureTransform(scaleX, scaleY, point, false);
            }
            else if (frameworkElement is TextTableNode)
            {
                TextTableNode textTableNode = frameworkElement as TextTableNode;
                textTableNode.GestureTransform(scaleX, scaleY, false);
            }
        }
        #endregion

        /// <summary>
        /// 获取光标位置
        /// </summary>
        public static class Win32
        {
            /// <summary>
            /// Returns the cursor position in screen pixels; the bitmap drop branch uses it to
            /// centre the dropped image on the cursor.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "GetCursorPos")]
            public static extern bool GetCursorPos(ref POINT point);

            /// <summary>
            /// Two ints, X then Y, in that order, matching the layout of the native point structure
            /// the call fills.
            /// </summary>
            public struct POINT
            {
                public int X;
                public int Y;
            }
        }
    }
}
#endregion
