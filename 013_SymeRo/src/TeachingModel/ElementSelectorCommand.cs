/*
 * Drives the select tool's floating menus. A single shared instance keeps the current selection of
 * page elements and ink strokes, copied from a TeachingSelectedBorder. It shows a main option bar
 * under that border, plus five secondary popups (layer order, outline, line endpoint, fill color,
 * transparency) that are created once and wired to this class's click handlers. Callers first hand
 * over the border through Border, then call IsSelectOptions(true, kind), which picks the visible
 * buttons, adds the bar to the current page's toolCanvas and positions it. A bar click refreshes
 * the selection and either acts at once (clone, delete, export, search, lamp swap) or opens one
 * popup. Popup clicks then edit the page's cacheLayer: child and stroke order, colors, line style
 * and opacity.
 */
#region usings

using SymeRo.DrawViewFormulas;
using SymeRo.DrawViewMedia;
using SymeRo.DrawViewPage;
using SymeRo.DrawViewShape;
using SymeRo.DrawViewTable;
using SymeRo.TextNode;
using DrawView_UIResource;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using static SymeRo.TeachingModel.MenuToolEnum;

#endregion

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// "选择"工具功能类
    /// </summary>
    public class ElementSelectorCommand
    {
        /// <summary>
        /// Lazily created by GetInstance and then reused for the whole program; _lock guards only
        /// its first creation.
        /// </summary>
        private static ElementSelectorCommand instance = null;
        private static readonly object _lock = new object();

        /// <summary>
        /// Fixed widths used to center each menu under the selection border as borderLeft +
        /// borderWidth/2 - width/2. They are assigned constant values in OptionVisibility and the
        /// Is... methods, not measured. Example: border left 100, width 200, bar width 338 gives
        /// 100 + 100 - 169 = 31.
        /// </summary>
        double SelectOptionsActualWidth;// 选择选项宽度  动态计算
        double SelectOptionsSecondaryActualWidth;//二级选择选项宽度
        /// <summary>
        /// Set to 144 in IspopHierarchy before it centers the layer popup.
        /// </summary>
        double SelectHierarchyActual;//选择层级宽度
        double SelectOptionsColorActualWidth;//选择选项颜色宽度
        double SelectOptionsTransparencyActualWidth;//选择透明度宽度

        //用于存储当前所选择的元素 
        //用于存储当前所选择的笔画 
        private List<FrameworkElement> selectedElements;
        /// <summary>
        /// Both fields start null. They are reloaded from the border only at the start of
        /// SelectedOptionsButton_Click. The color, outline, endpoint, layer and transparency
        /// handlers read whatever that last call stored, so they act on the selection as of the
        /// last main-bar click.
        /// </summary>
        private StrokeCollection selectedStrokes;

        //用于存储当前所选择的元素、笔画的容器矩形区域
        private TeachingSelectedBorder selectedBorder;
        /// <summary>
        /// The border is shared with other tools. It supplies m_selectedBorder, whose Canvas
        /// position and size anchor every menu, and selectedElements, used to detect a single line
        /// or arrow.
        /// </summary>
        public TeachingSelectedBorder SelectedBorder
        {
            get { return selectedBorder; }
            set { selectedBorder = value; }

        }
        /// <summary>
        /// True while the search window in win is open. Win_Closed resets it, so the next search
        /// press builds a new window instead of reusing the closed one.
        /// </summary>
        public  bool Activate = false;//是否已经打开网页专用
        /// <summary>
        /// The main option bar. It is created once and then added to or removed from the current
        /// page's toolCanvas.
        /// </summary>
        public SelectOptions selectOptions;//二级菜单
        PopHierarchy popHierarchy;//二级菜单选项层级
        /// <summary>
        /// Names of the main-bar buttons to show for the current selection kind. OptionVisibility
        /// clears and refills it on every call.
        /// </summary>
        private List<string> startBtnName = new List<string>();//基础菜单相应显示按钮集合
        private int startBtnNameIndex = 0;//选择工具菜单遍历筛选
        private SelectOptionsSecondary selectOptionsSecondary;//图元位置调整
        private EndpointSecondary endpointSecondary;//图元端点调整
        private SelectOptionsColor selectOptionsColor;//选项颜色
        private TransparencyOptions transparencyOptions;//透明度
        /// <summary>
        /// Search window. It is null until the first search press and is replaced by a new window
        /// on the first press after it closes.
        /// </summary>
        public  WinPageTransition win;
        #region 构造   

        /// <summary>
        /// Query text for the search action. It is not assigned in this class, and it is
        /// percent-encoded before going into the URL.
        /// </summary>
        public string SelectText;//查找文字

        /// <summary>
        /// Remembers which lamp image the lamp action placed last. Delete resets it to false, so
        /// the next lamp press after a delete places the lit image.
        /// </summary>
        private bool isDeng;

        /// <summary>
        /// 构造函数
        /// </summary>
        private ElementSelectorCommand()
        {
            // The private constructor makes GetInstance the only way to get an instance. The
            // selection stays null until the first main-bar click reads it from the border.
            selectedElements = null;
            selectedStrokes = null;

            #region 基础持久二级菜单            

            // Each popup is built once here and kept for the lifetime of the singleton. Its
            // ButtonEventHandler is hooked to the matching handler, which receives the pressed
            // button's key as sender and either parses it as an integer or uses it as a string.
            selectOptions = new SelectOptions();
            selectOptions.ButtonEventHandler += new Action<object>(SelectedOptionsButton_Click);

            popHierarchy = new PopHierarchy();
            popHierarchy.ButtonEventHandler += new EventHandler(SelectedHierarchyButton_Click);

            selectOptionsSecondary = new SelectOptionsSecondary();
            selectOptionsSecondary.ButtonEventHandler += new EventHandler(SelectOptionsSecondaryButton_Click);

            endpointSecondary = new EndpointSecondary();
            endpointSecondary.ButtonEventHandler += new EventHandler(SelectEndTopButton_Click);

            selectOptionsColor = new SelectOptionsColor();
            selectOptionsColor.ButtonEventHandler += new Action<object>(SelectOptionsColorButton_Click);

            transparencyOptions = new TransparencyOptions();
            transparencyOptions.ButtonEventHandler += new Action<object>(TransparencyOptionsButton_Click);//透明度

            #endregion
        }
        #endregion

        #region 单体模式 

        /// <summary>
        /// Double-checked locking. The outer test skips the lock once the instance exists. The
        /// inner test, taken under the lock, stops two threads that both saw null from constructing
        /// two instances.
        /// </summary>
        public static ElementSelectorCommand GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null) // double check  
                        instance = new ElementSelectorCommand();
                }
            }
            return instance;
        }
        #endregion

        #region 点击事件

        /// <summary>
        /// 基础菜单点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedOptionsButton_Click(object sender)
        {
            try
            {
                // The selection is refreshed first because every branch below, and every later
                // popup handler, reads these two fields.
                SelectedBorder.ReturnSelectList(out this.selectedElements, out this.selectedStrokes);
                // sender's text must parse as an integer key. A non-numeric key throws a
                // FormatException, which the outer catch discards, so the press does nothing.
                int key = int.Parse(sender.ToString());
                // l and t hold the top-left of the image replaced by key 14. They stay 0 when
                // nothing is selected, so the new lamp image lands at the canvas origin.
                double l, t;
                switch (key)
                {
                    case 0://二级位置与标注
                        // Opening a popup takes two steps. SelectDispose makes only that popup
                        // visible, then the matching Is... method adds it to toolCanvas if needed
                        // and moves it under the selection.
                        SelectDispose(0);
                        IsSelectOptionsSecondary(true);
                        break;

                    case 1://二级颜色
                        SelectDispose(1);
                        IsSelectOptionsColor(true);
                        break;

                    case 2://克隆                     
                        // Clones go onto the page that PageToolCommand reports as current.
                        Copy(PageToolCommand.GetInstance().curPageNode);
                        break;

                    case 3://层级
                        SelectDispose(3);
                        IspopHierarchy(true);
                        break;

                    case 4://删除
                        // DeleteSelectElements also hides the menus and clears the border.
                        // Resetting isDeng afterwards makes the next lamp press start with the lit
                        // image.
                        DeleteSelectElements();//多选删除
                        isDeng = false;
                        break;

                    case 5://裁切
                        break;

                    case 6://导出 
                        // Opens one save dialog for each selected image.
                        this.ImageExport();//图片导出
                        break;

                    case 7://二级端点
                        SelectDispose(7);
                        IsSecondary(true);
                        break;

                    case 8://化学符号
                        break;

                    case 9://几何符号
                        break;

                    case 10://查字
                        // Only one search window exists at a time. While it is open, a further
                        // press just brings it to the front and does not navigate it to new text.
                        if (Activate == false)
                        {
                            string url = string.Empty;
                            this.win = new WinPageTransition();
                            // Language id "2" selects one search URL and any other id selects the
                            // other. Uri.EscapeDataString percent-encodes the query text so spaces
                            // and symbols survive inside the query string.
                            if (DrawView_CommonLib.CommonVariable.s_languageId == "2")
                                url = string.Format("https://www.baidu.com/s?ie=utf-8&wd=" + System.Uri.EscapeDataString(this.SelectText));
                            else
                                url = string.Format("https://www.google.com/search?q=" + System.Uri.EscapeDataString(this.SelectText));
                            this.win.wb.Navigate(url);
                            Activate = true;//已经打开
                            // The Closed handler is attached before Show, so closing the window
                            // always clears Activate.
                            win.Closed += Win_Closed;
                            this.win.Show();
                        }
                        else
                        {
                            this.win.Activate();
                        }
                        break;

                    case 11://弹出U盘
                        MenuToolCommand.GetInstance().EjectResources(true);
                        break;

                    case 12://透明度
                        SelectDispose(12);
                        IsTransparencyOptions(true);
                        break;
                    case 13://编辑公式
                        // Only the first FormulasNode in the selection is opened for editing; the
                        // break stops the loop after it.
                        if (selectedElements != null && selectedElements.Count > 0)
                        {
                            foreach (var item in selectedElements)
                            {
                                if (item is FormulasNode)
                                {
                                    (item as FormulasNode).EditFormulas();
                                    break;
                                }
                            }
                        }
                        break;

                    // Key 14 swaps the first selected element for a lamp image. It reads that
                    // element's bound top-left into l and t, removes it from the current page's
                    // cacheLayer, and the break limits this to one element.
                    case 14:
                        l = 0;
                        t = 0;
                        if (selectedElements != null && selectedElements.Count > 0)
                        {
                            foreach (var item in selectedElements)
                            {
                                ImageNode imageNode = (item as ImageNode);
                                l = imageNode.bound.Left;
                                t = imageNode.bound.Top;
                                PageToolCommand.GetInstance().curPageNode.cacheLayer.Children.Remove(imageNode);
                                break;
                            }
                        }

                        // The border is cleared before the replacement is added, so the removed
                        // image is no longer drawn as selected.
                        this.SelectedBorder.Clear();

                        // isDeng flips on each press: the first puts the lit lamp at the saved
                        // position, the next puts back the unlit one that AlcoholLampCommand inserts.
                        if (!isDeng)
                        {
                            // The lit-lamp image is looked up by key among the full-screen
                            // window's resources. FindResource throws if the key is missing. Its
                            // ImageSource becomes a new ImageNode placed at (l, t) through the
                            // InkCanvas attached Left/Top properties.
                            ImageBrush brush = new ImageBrush((ImageSource)FullScreenManager.GetInstance().m_fullSreenWin.FindResource("images/teachingTools/btnLightOn.png"));
                            //输出信息 
                            FrameworkElement imageNodeDeng = new ImageNode(brush.ImageSource);
                            ImageNode image = imageNodeDeng as ImageNode;
                            InkCanvas.SetLeft(imageNodeDeng, l);
                            InkCanvas.SetTop(imageNodeDeng, t);
                            // The node's Name records which of the two lamp images this is.
                            image.Name = "btnLightOn";
                            //添加到集合里
                            PageToolCommand.GetInstance().curPageNode.cacheLayer.Children.Add(imageNodeDeng);
                            isDeng = true;
                        }
                        else
                        {
                            // Same steps as the lit branch, using the unlit-lamp resource key and
                            // name.
                            ImageBrush brush = new ImageBrush((ImageSource)FullScreenManager.GetInstance().m_fullSreenWin.FindResource("酒精灯"));
                            //输出信息 
                            FrameworkElement imageNodeDeng = new ImageNode(brush.ImageSource);
                            ImageNode image = imageNodeDeng as ImageNode;
                            InkCanvas.SetLeft(imageNodeDeng, l);
                            InkCanvas.SetTop(imageNodeDeng, t);
                            image.Name = "酒精灯";
                            //添加到集合里
                            PageToolCommand.GetInstance().curPageNode.cacheLayer.Children.Add(imageNodeDeng);
                            isDeng = false;
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e1)
            {
            }
        }

        /// <summary>
        /// Runs when the search window closes.
        /// </summary>
        private void Win_Closed(object sender, EventArgs e)
        {
            Activate = false;//已经关闭
        }

        /// <summary>
        /// 选择类型释放资源
        /// </summary>
        /// <param name="select"></param>
        private void SelectDispose(int select)
        {
            // Switches which secondary popup is visible: each handled key makes one popup Visible
            // and collapses the others. The keys match the main-bar keys. Keys with no popup, such
            // as clone or delete, change nothing.
            switch (select)
            {
                case 0:
                    selectOptionsSecondary.Visibility = Visibility.Visible;
                    endpointSecondary.Visibility = Visibility.Collapsed;
                    popHierarchy.Visibility = Visibility.Collapsed;
                    selectOptionsColor.Visibility = Visibility.Collapsed;
                    transparencyOptions.Visibility = Visibility.Collapsed;
                    break;
                case 1:
                    selectOptionsColor.Visibility = Visibility.Visible;
                    popHierarchy.Visibility = Visibility.Collapsed;
                    endpointSecondary.Visibility = Visibility.Collapsed;
                    selectOptionsSecondary.Visibility = Visibility.Collapsed;
                    transparencyOptions.Visibility = Visibility.Collapsed;
                    break;
                case 2://克隆   着色器无界面
                    break;
                case 3:
                    selectOptionsSecondary.Visibility = Visibility.Collapsed;
                    endpointSecondary.Visibility = Visibility.Collapsed;
                    popHierarchy.Visibility = Visibility.Visible;
                    selectOptionsColor.Visibility = Visibility.Collapsed;
                    transparencyOptions.Visibility = Visibility.Collapsed;
                    break;
                case 4://删除  着色器无界面
                    break;
                case 5://裁切
                    break;
                case 6://导出 
                    // Key 6 exports here as well. The main-bar handler calls ImageExport directly
                    // for key 6 and does not route it through this method, so one press exports
                    // once.
                    this.ImageExport();//图片导出
                    break;
                case 7://二级位置
                    // Key 7 shows the endpoint popup and collapses the outline and layer popups.
                    // It leaves the color and transparency popups as they were.
                    selectOptionsSecondary.Visibility = Visibility.Collapsed;
                    popHierarchy.Visibility = Visibility.Collapsed;
                    endpointSecondary.Visibility = Visibility.Visible;
                    break;
                case 8://化学符号
                    break;
                case 9://几何符号
                    break;
                case 12://选中元素透明度
                    selectOptionsSecondary.Visibility = Visibility.Collapsed;
                    endpointSecondary.Visibility = Visibility.Collapsed;
                    popHierarchy.Visibility = Visibility.Collapsed;
                    selectOptionsColor.Visibility = Visibility.Collapsed;
                    transparencyOptions.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 层级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedHierarchyButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Keys 0 to 3 map to one layer move applied to the cached selection. Any other key
                // moves nothing.
                int key = int.Parse(sender.ToString());
                switch (key)
                {
                    case 0://上移一层
                        Hierarchy_MoveUp();
                        break;
                    case 1://下移一层
                        Hierarchy_MoveDown();
                        break;
                    case 2://置于顶层
                        Hierarchy_BringFront();
                        break;
                    case 3://置于底层
                        Hierarchy_AtBottom();
                        break;
                }
                // The layer popup stays visible after each move, so the user can make several
                // moves in a row.
                popHierarchy.Visibility = Visibility.Visible;
            }
            catch (Exception e1)
            {
            }
        }

        /// <summary>
        /// 颜色
        /// </summary>
        /// <param name="sender"></param>
        private void SelectOptionsColorButton_Click(object sender)
        {
            try
            {
                // sender's text must be a color string that ColorConverter accepts, such as a
                // #RRGGBB value or a named color. A string it cannot convert throws, and the whole
                // change is skipped.
                Color color = new Color();//用于存储当前颜色
                color = (Color)ColorConverter.ConvertFromString(sender.ToString());
                if (selectedElements != null && selectedElements.Count > 0)
                {
                    foreach (FrameworkElement element in selectedElements)
                    {
                        FrameworkElement frameworkElement = element as FrameworkElement;
                        // Only ShapeBase or Path elements get the new fill, applied through
                        // ShapeManager. Images, text and other element types keep their look.
                        if (frameworkElement is ShapeBase || frameworkElement is System.Windows.Shapes.Path)
                        {
                            Brush fillbrush = new SolidColorBrush(color);
                            ShapeManager.GetInstance().ChangeShapeFill(fillbrush, frameworkElement as System.Windows.Shapes.Path);
                        }
                    }
                }
                // Selected ink strokes take the same color through their DrawingAttributes, which
                // redraws each stroke in the new color.
                if (selectedStrokes != null && selectedStrokes.Count > 0)
                {
                    foreach (Stroke stroke in selectedStrokes)
                    {
                        //笔画颜色
                        stroke.DrawingAttributes.Color = color;
                    }
                }
            }
            catch (Exception e1)
            {
            }
        }

        /// <summary>
        /// 透明度
        /// </summary>
        /// <param name="sender"></param>
        private void TransparencyOptionsButton_Click(object sender)
        {
            try
            {
                SetTransparency(Convert.ToDouble(sender));
            }
            catch (Exception e1)
            {
            }
        }

        /// <summary>
        /// 线条二级菜单 端点和粗细调整
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectEndTopButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The key is an endpoint style name. A non-string sender gives null, which matches
                // no case below.
                String key = sender as String;
                LineNode lineNode = null;
                // Resolves the line to edit. A selected Path inside a LineNode resolves to that
                // LineNode; otherwise the element itself is cast to LineNode. With several
                // qualifying elements the last one wins, and only that line is changed.
                if (selectedElements != null && selectedElements.Count > 0)
                {
                    foreach (FrameworkElement element in selectedElements)
                    {
                        var frameworkElement = element;
                        if (frameworkElement is ShapeBase || frameworkElement is System.Windows.Shapes.Path)
                        {                            
                            if (frameworkElement.Parent is LineNode)
                                lineNode = (LineNode)frameworkElement.Parent;
                            else
                                lineNode = (LineNode)frameworkElement;
                        }
                    }
                }
                switch (key)
                {
                    case "NoEndTop":
                        lineNode.SetEndTopNone();
                        break;
                    case "EllipseRed":
                        lineNode.SetEndTopEllipse(true);
                        break;
                    case "EllipseNoRed":
                        lineNode.SetEndTopEllipse(false);
                        break;
                    case "RectangleLong":
                        // The rectangle endpoint takes 10 for the long style and 5 for the short
                        // one.
                        lineNode.SetEndTopRectangle(10);
                        break;
                    case "RectangleShort":
                        lineNode.SetEndTopRectangle(5);
                        break;
                    case "EndpointArrow"://箭头
                        // The arrow endpoint reuses the line's current stroke color, so the arrow
                        // matches the line.
                        lineNode.SetEndTopArrow(lineNode.strokeColor);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e1)
            {
            }
        }

        /// <summary>
        /// 选择二级菜单  线条 图元粗细、颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectOptionsSecondaryButton_Click(object sender, EventArgs e)
        {
            try
            {
                // color starts as default(Color), with every channel 0. Keys that only pick a line
                // type leave it that way, and the check below reads that value as "keep the
                // shape's current stroke color". Color keys leave type empty, so only the color
                // changes.
                Color color = new Color();//用于存储当前颜色
                string type = "";
                string key = sender as String;
                switch (key)
                {
                    case "BorderBlackLine"://黑色轮廓线
                        color = (Color)ColorConverter.ConvertFromString("#000000");
                        break;
                    case "BorderBlueLine"://蓝色轮廓线
                        color = (Color)ColorConverter.ConvertFromString("#597EF7");
                        break;
                    case "BorderOrangeLine"://橙色轮廓线
                        color = (Color)ColorConverter.ConvertFromString("#F59A23");
                        break;
                    case "BorderRedLine"://大红色轮廓线
                        color = (Color)ColorConverter.ConvertFromString("#F5222D");
                        break;
                    case "BorderEndLine"://直线
                        type = "Solid";
                        break;
                    case "BorderDottedLine"://虚线
                        type = "Dotted";
                        break;
                    case "BorderDashLine"://短划线
                        type = "Dash";
                        break;
                    case "Border-TwoDotDashLine"://双点划线
                        type = "TwoDotDash";
                        break;
                    case "Border-FineHorizontalBlackLine"://中黑横线
                        color = (Color)ColorConverter.ConvertFromString("#262626");
                        break;
                    case "Border-ThickHorizontalBlackLine"://粗黑横线
                        color = (Color)ColorConverter.ConvertFromString("#000000");
                        break;
                    default:
                        break;
                }
                if (selectedElements != null && selectedElements.Count > 0)
                {
                    foreach (FrameworkElement element in selectedElements)
                    {
                        var frameworkElement = element;
                        if (frameworkElement is ShapeBase || frameworkElement is System.Windows.Shapes.Path)
                        {
                            ShapeBase shapeBase = null;
                            if (frameworkElement.Parent is ShapeBase)
                                shapeBase = (ShapeBase)frameworkElement.Parent;
                            else
                                shapeBase = (ShapeBase)frameworkElement;
                            // A color still at all zeros means no color key was pressed, so the
                            // shape's own stroke color is reused. This reads strokeColor as a
                            // SolidColorBrush. Example: "BorderDashLine" sets type to "Dash" and
                            // leaves color at zero, so the shape keeps its color and only its line
                            // style changes.
                            if (color == Color.FromArgb(0, 0, 0, 0))
                            {
                                color = ((SolidColorBrush)shapeBase.strokeColor).Color;
                            }
                            else
                            {
                                //color赋值给shapeBase
                                shapeBase.strokeColor = new SolidColorBrush(color);
                            }
                            Brush strokebrush = new SolidColorBrush(color);
                            // Only "Solid" maps to EnumBorderType.Solid; "Dotted", "Dash" and
                            // "TwoDotDash" all map to EnumBorderType.Dot. Every call passes 0 as
                            // the width argument.
                            if (!string.IsNullOrEmpty(type))
                            {
                                //若类型不为空则为粗细
                                if (type == "Solid")
                                {
                                    ShapeManager.GetInstance().ChangeShapeStroke(strokebrush, 0, EnumBorderType.Solid, frameworkElement as System.Windows.Shapes.Path);
                                }
                                else
                                {
                                    ShapeManager.GetInstance().ChangeShapeStroke(strokebrush, 0, EnumBorderType.Dot, frameworkElement as System.Windows.Shapes.Path);
                                }
                            }
                            else
                            {
                                // Color-only keys use the overload without a border type, so the
                                // current line style is kept.
                                ShapeManager.GetInstance().ChangeShapeStroke(strokebrush, 0, frameworkElement as System.Windows.Shapes.Path);
                            }
                        }
                    }
                }
            }
            catch (Exception e1)
            {
            }
        }

        /// <summary>
        /// 线条调整
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EndpointSecondaryButton_Click(object sender, EventArgs e)
        {
            try
            {
                int key = int.Parse(sender.ToString());
                switch (key)
                {
                    case 0://延长
                        break;
                    case 1://缩短
                        break;
                    case 2://起始点对齐
                        break;
                    case 3://结束点对齐
                        break;

                    case 4://垂直线
                        break;
                    case 5://水平线
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e1)
            {
            }
        }
        #endregion

        #region 各类型菜单显示

        /// <summary>
        /// 控制层级菜单显示
        /// </summary>
        /// <param name="value"></param>
        private void IspopHierarchy(bool value)
        {
            // The popup is added only when absent, so it stays a single child of toolCanvas, and
            // repeated calls with true just move it.
            if (value)
            {
                if (!PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Contains(popHierarchy))
                {
                    PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Add(popHierarchy);
                }
                // A width of 144 centers the popup by subtracting 72 from the middle of the
                // border.
                SelectHierarchyActual = 144;
                if (SelectedBorder != null)
                {
                    var _left = Canvas.GetLeft(SelectedBorder.m_selectedBorder);
                    var _top = Canvas.GetTop(SelectedBorder.m_selectedBorder);
                    // When the selection is one element whose parent is an ArrowNode or LineNode,
                    // the anchor becomes the smaller X and smaller Y of the two endpoints instead
                    // of the border's Canvas position. Example: start (50,200) and end (300,80)
                    // give the anchor (50,80).
                    if (SelectedBorder.selectedElements != null && SelectedBorder.selectedElements.Count == 1 &&
                        SelectedBorder.selectedElements[0].Parent is ArrowNode)
                    {
                        _left = Math.Min(((ArrowNode)SelectedBorder.selectedElements[0].Parent).startPoint.X,
                            ((ArrowNode)SelectedBorder.selectedElements[0].Parent).endPoint.X);
                        _top = Math.Min(((ArrowNode)SelectedBorder.selectedElements[0].Parent).startPoint.Y,
                            ((ArrowNode)SelectedBorder.selectedElements[0].Parent).endPoint.Y);
                    }

                    if (SelectedBorder.selectedElements != null && SelectedBorder.selectedElements.Count == 1 &&
                        SelectedBorder.selectedElements[0].Parent is LineNode)
                    {
                        _left = Math.Min(((LineNode)SelectedBorder.selectedElements[0].Parent).startPoint.X,
                            ((LineNode)SelectedBorder.selectedElements[0].Parent).endPoint.X);
                        _top = Math.Min(((LineNode)SelectedBorder.selectedElements[0].Parent).startPoint.Y,
                            ((LineNode)SelectedBorder.selectedElements[0].Parent).endPoint.Y);
                    }
                    // Example: anchor left 50 and border width 250 give 50 + 125 - 72 = 103. Top
                    // is the anchor top plus the border height plus 70.
                    Canvas.SetLeft(popHierarchy,
                        _left + SelectedBorder.m_selectedBorder.Width / 2 - SelectHierarchyActual / 2);
                    Canvas.SetTop(popHierarchy, _top + SelectedBorder.m_selectedBorder.Height + 70);//指南针大小
                }
            }
            else
            {
                // With false the popup is detached from the current page's toolCanvas; removing a
                // child that is not there changes nothing.
                PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Remove(popHierarchy);
            }
        }

        /// <summary>
        /// 控制图元端点二级菜单显示
        /// 图元位置与标注二级菜单
        /// </summary>
        /// <param name="value"></param>
        private void IsSecondary(bool value)
        {
            // The endpoint popup has no stored width of its own. It is centered using the main
            // bar's ActualWidth, which is 0 until that bar has been laid out.
            if (value)
            {
                if (!PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Contains(endpointSecondary))
                {
                    PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Add(endpointSecondary);
                }
                if (SelectedBorder != null)
                {
                    var _left = Canvas.GetLeft(SelectedBorder.m_selectedBorder);
                    var _top = Canvas.GetTop(SelectedBorder.m_selectedBorder);
                    if (SelectedBorder.selectedElements != null && SelectedBorder.selectedElements.Count == 1 &&
                        SelectedBorder.selectedElements[0].Parent is ArrowNode)
                    {
                        _left = Math.Min(((ArrowNode)SelectedBorder.selectedElements[0].Parent).startPoint.X,
                            ((ArrowNode)SelectedBorder.selectedElements[0].Parent).endPoint.X);
                        _top = Math.Min(((ArrowNode)SelectedBorder.selectedElements[0].Parent).startPoint.Y,
                            ((ArrowNode)SelectedBorder.selectedElements[0].Parent).endPoint.Y);
                    }

                    if (SelectedBorder.selectedElements != null && SelectedBorder.selectedElements.Count == 1 &&
                        SelectedBorder.selectedElements[0].Parent is LineNode)
                    {
                        _left = Math.Min(
                            ((LineNode)SelectedBorder.selectedElements[0].Parent).startPoint.X,
                            ((LineNode)SelectedBorder.selectedElements[0].Parent).endPoint.X);
                        _top = Math.Min(
                            ((LineNode)SelectedBorder.selectedElements[0].Parent).startPoint.Y,
                            ((LineNode)SelectedBorder.selectedElements[0].Parent).endPoint.Y);
                    }
                    // Example: anchor left 40, border width 200 and main bar ActualWidth 338 give
                    // 40 + 100 - 169 = -29.
                    Canvas.SetLeft(endpointSecondary, _left + SelectedBorder.m_selectedBorder.Width / 2 - selectOptions.ActualWidth / 2);
                    Canvas.SetTop(endpointSecondary, _top + SelectedBorder.m_selectedBorder.Height + 70);//指南针大小
                }
            }
            else
            {
                PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Remove(endpointSecondary);
            }
        }

        /// <summary>
        /// 控制图元位置与标注二级菜单显示
        /// </summary>
        /// <param name="value"></param>
        private void IsSelectOptionsSecondary(bool value)
        {
            // Unlike the layer and endpoint methods, this method and the color and transparency
            // ones reposition the popup even after removing it with false.
            SelectOptionsSecondaryActualWidth = 286;
            if (value)
            {
                if (!PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Contains(selectOptionsSecondary))
                {
                    PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Add(selectOptionsSecondary);
                }
            }
            else
            {
                PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Remove(selectOptionsSecondary);
            }
            if (SelectedBorder != null)
            {
                var _left = Canvas.GetLeft(SelectedBorder.m_selectedBorder);
                var _top = Canvas.GetTop(SelectedBorder.m_selectedBorder);
                if (SelectedBorder.selectedElements != null && SelectedBorder.selectedElements.Count == 1 && SelectedBorder.selectedElements[0].Parent is ArrowNode)
                {
                    _left = Math.Min(((ArrowNode)SelectedBorder.selectedElements[0].Parent).startPoint.X, ((ArrowNode)SelectedBorder.selectedElements[0].Parent).endPoint.X);
                    _top = Math.Min(((ArrowNode)SelectedBorder.selectedElements[0].Parent).startPoint.Y, ((ArrowNode)SelectedBorder.selectedElements[0].Parent).endPoint.Y);
                }

                if (SelectedBorder.selectedElements != null && SelectedBorder.selectedElements.Count == 1 && SelectedBorder.selectedElements[0].Parent is LineNode)
                {
                    _left = Math.Min(
                        ((LineNode)SelectedBorder.selectedElements[0].Parent).startPoint.X,
                        ((LineNode)SelectedBorder.selectedElements[0].Parent).endPoint.X);
                    _top = Math.Min(
                        ((LineNode)SelectedBorder.selectedElements[0].Parent).startPoint.Y,
                        ((LineNode)SelectedBorder.selectedElements[0].Parent).endPoint.Y);
                }
                // 286 is the width used here. Example: anchor left 100 and border width 300 give
                // 100 + 150 - 143 = 107.
                Canvas.SetLeft(selectOptionsSecondary, _left + SelectedBorder.m_selectedBorder.Width / 2 - SelectOptionsSecondaryActualWidth / 2);
                Canvas.SetTop(selectOptionsSecondary, _top + SelectedBorder.m_selectedBorder.Height + 70);//指南针大小
            }
        }

        /// <summary>
        /// 控制图元颜色二级菜单显示
        /// </summary>
        /// <param name="value"></param>
        private void IsSelectOptionsColor(bool value)
        {
            // Only a single ArrowNode moves the anchor here. A single LineNode keeps the border's
            // Canvas position, unlike the outline, layer and endpoint popups.
            SelectOptionsColorActualWidth = 208;
            if (value)
            {
                if (!PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Contains(selectOptionsColor))
                {
                    PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Add(selectOptionsColor);
                }
            }
            else
            {
                PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Remove(selectOptionsColor);
            }
            if (SelectedBorder != null)
            {
                var _left = Canvas.GetLeft(SelectedBorder.m_selectedBorder);
                var _top = Canvas.GetTop(SelectedBorder.m_selectedBorder);
                if (SelectedBorder.selectedElements != null && SelectedBorder.selectedElements.Count == 1 && SelectedBorder.selectedElements[0].Parent is ArrowNode)
                {
                    _left = Math.Min(((ArrowNode)SelectedBorder.selectedElements[0].Parent).startPoint.X, ((ArrowNode)SelectedBorder.selectedElements[0].Parent).endPoint.X);
                    _top = Math.Min(((ArrowNode)SelectedBorder.selectedElements[0].Parent).startPoint.Y, ((ArrowNode)SelectedBorder.selectedElements[0].Parent).endPoint.Y);
                }
                Canvas.SetLeft(selectOptionsColor, _left + SelectedBorder.m_selectedBorder.Width / 2 - SelectOptionsColorActualWidth / 2);
                Canvas.SetTop(selectOptionsColor, _top + SelectedBorder.m_selectedBorder.Height + 70);//指南针大小
            }
        }

        /// <summary>
        /// 控制透明度二级菜单显示
        /// </summary>
        /// <param name="value"></param>
        private void IsTransparencyOptions(bool value)
        {
            // The transparency popup is always anchored at the border's Canvas position, with no
            // line or arrow adjustment, and centered using width 304.
            SelectOptionsTransparencyActualWidth = 304;
            if (value)
            {
                if (!PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Contains(transparencyOptions))
                {
                    PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Add(transparencyOptions);
                }
            }
            else
            {
                PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Remove(transparencyOptions);
            }
            if (SelectedBorder != null)
            {
                var _left = Canvas.GetLeft(SelectedBorder.m_selectedBorder);
                var _top = Canvas.GetTop(SelectedBorder.m_selectedBorder);
                Canvas.SetLeft(transparencyOptions, _left + SelectedBorder.m_selectedBorder.Width / 2 - SelectOptionsTransparencyActualWidth / 2);
                Canvas.SetTop(transparencyOptions, _top + SelectedBorder.m_selectedBorder.Height + 70);//指南针大小
            }
        }
        #endregion

        private void OptionVisibility(SelectOptionsEnum select)
        { 
            // Rebuilds the main bar for one selection kind. It clears the name list and collapses
            // every button, then adds that kind's button names and sets its fixed bar width.
            // Finally the loop below shows the buttons whose names were added. Kinds with no case,
            // such as All, leave the list empty, so every button stays collapsed and the width
            // keeps its previous value.
            startBtnName.Clear();

            //隐藏优化
            selectOptions.BtnColor.Visibility = Visibility.Collapsed;
            selectOptions.BtnBorder.Visibility = Visibility.Collapsed;
            selectOptions.BtnEndpoint.Visibility = Visibility.Collapsed;
            selectOptions.BtnCloning.Visibility = Visibility.Collapsed;
            selectOptions.BtnHierarchy.Visibility = Visibility.Collapsed;
            selectOptions.BtnDelete.Visibility = Visibility.Collapsed;
            selectOptions.Border.Visibility = Visibility.Visible;
            selectOptions.BtnPage.Visibility = Visibility.Collapsed;
            selectOptions.BtnImage.Visibility = Visibility.Collapsed;
            selectOptions.BtnTailor.Visibility = Visibility.Collapsed;
            selectOptions.BtnExport.Visibility = Visibility.Collapsed;
            selectOptions.BtnGeometricColor.Visibility = Visibility.Collapsed;
            selectOptions.BtnRotate.Visibility = Visibility.Collapsed;
            selectOptions.BtnTransparency.Visibility = Visibility.Collapsed;
            selectOptions.BtnEdit.Visibility = Visibility.Collapsed;
            selectOptions.BtnChemistry.Visibility = Visibility.Collapsed;

            switch (select)
            {
                case SelectOptionsEnum.Text:
                    startBtnName.Add(selectOptions.BtnCloning.Name);
                    startBtnName.Add(selectOptions.BtnHierarchy.Name);
                    startBtnName.Add(selectOptions.BtnDelete.Name);
                    startBtnName.Add(selectOptions.BtnImage.Name);
                    startBtnName.Add(selectOptions.BtnPage.Name);
                    // Text hides Border with Hidden, which keeps its layout space. The other kinds
                    // that drop it use Collapsed, which frees the space.
                    selectOptions.Border.Visibility = Visibility.Hidden;
                    SelectOptionsActualWidth = 226;
                    break;
                case SelectOptionsEnum.Strokes:
                    startBtnName.Add(selectOptions.BtnColor.Name);
                    startBtnName.Add(selectOptions.BtnCloning.Name);
                    startBtnName.Add(selectOptions.BtnHierarchy.Name);
                    startBtnName.Add(selectOptions.Border.Name);
                    startBtnName.Add(selectOptions.BtnDelete.Name);
                    SelectOptionsActualWidth = 226;
                    break;
                case SelectOptionsEnum.Form:
                    startBtnName.Add(selectOptions.BtnTransparency.Name);
                    startBtnName.Add(selectOptions.BtnBorder.Name);
                    startBtnName.Add(selectOptions.BtnColor.Name);
                    startBtnName.Add(selectOptions.BtnCloning.Name);
                    startBtnName.Add(selectOptions.BtnHierarchy.Name);
                    startBtnName.Add(selectOptions.Border.Name);
                    startBtnName.Add(selectOptions.BtnDelete.Name);
                    SelectOptionsActualWidth = 338;
                    break;
                case SelectOptionsEnum.Line:
                    startBtnName.Add(selectOptions.BtnTransparency.Name);
                    startBtnName.Add(selectOptions.BtnBorder.Name);
                    startBtnName.Add(selectOptions.BtnEndpoint.Name);
                    startBtnName.Add(selectOptions.BtnCloning.Name);
                    startBtnName.Add(selectOptions.BtnHierarchy.Name);
                    startBtnName.Add(selectOptions.Border.Name);
                    startBtnName.Add(selectOptions.BtnDelete.Name);
                    SelectOptionsActualWidth = 338;
                    break;
                case SelectOptionsEnum.Image:
                    startBtnName.Add(selectOptions.BtnTransparency.Name);
                    startBtnName.Add(selectOptions.BtnExport.Name);
                    startBtnName.Add(selectOptions.Border.Name);
                    startBtnName.Add(selectOptions.BtnCloning.Name);
                    startBtnName.Add(selectOptions.BtnHierarchy.Name);
                    startBtnName.Add(selectOptions.BtnDelete.Name);
                    SelectOptionsActualWidth = 338;
                    break;
                case SelectOptionsEnum.Chemistry:
                    selectOptions.Border.Visibility = Visibility.Collapsed;
                    SelectOptionsActualWidth = 168;
                    startBtnName.Add(selectOptions.BtnChemistry.Name);
                    startBtnName.Add(selectOptions.BtnTransparency.Name);
                    startBtnName.Add(selectOptions.BtnDelete.Name);
                    break;
                case SelectOptionsEnum.Geometry:
                    startBtnName.Add(selectOptions.BtnTransparency.Name);
                    startBtnName.Add(selectOptions.BtnGeometricColor.Name);
                    startBtnName.Add(selectOptions.BtnRotate.Name);
                    startBtnName.Add(selectOptions.Border.Name);
                    startBtnName.Add(selectOptions.BtnCloning.Name);
                    startBtnName.Add(selectOptions.BtnHierarchy.Name);
                    startBtnName.Add(selectOptions.BtnDelete.Name);
                    SelectOptionsActualWidth = 338;
                    break;
                case SelectOptionsEnum.Video:
                    startBtnName.Add(selectOptions.BtnTransparency.Name);
                    startBtnName.Add(selectOptions.BtnHierarchy.Name);
                    startBtnName.Add(selectOptions.BtnCloning.Name);
                    startBtnName.Add(selectOptions.BtnDelete.Name);
                    selectOptions.Border.Visibility = Visibility.Collapsed;
                    SelectOptionsActualWidth = 226;
                    break;
                case SelectOptionsEnum.VoiceFrequency:
                    startBtnName.Add(selectOptions.BtnTransparency.Name);
                    startBtnName.Add(selectOptions.BtnHierarchy.Name);
                    startBtnName.Add(selectOptions.BtnCloning.Name);
                    startBtnName.Add(selectOptions.BtnDelete.Name);
                    selectOptions.Border.Visibility = Visibility.Collapsed;
                    SelectOptionsActualWidth = 226;
                    break;
                case SelectOptionsEnum.MultiSelect:
                    startBtnName.Add(selectOptions.BtnHierarchy.Name);
                    startBtnName.Add(selectOptions.BtnCloning.Name);
                    startBtnName.Add(selectOptions.BtnDelete.Name);
                    selectOptions.Border.Visibility = Visibility.Collapsed;
                    SelectOptionsActualWidth = 168;
                    break;
                case SelectOptionsEnum.Formulas:
                    startBtnName.Add(selectOptions.BtnEdit.Name);
                    startBtnName.Add(selectOptions.BtnDelete.Name);
                    selectOptions.Border.Visibility = Visibility.Collapsed;
                    SelectOptionsActualWidth = 112;
                    break;
                default:
                    break;
            }
            // Each ImageRadioButton in the bar's grid is unchecked and shown when its Name is in
            // startBtnName; children of other types are skipped. The order names were added in
            // does not matter, because the grid's own child order decides the layout. With an
            // empty list no button is unchecked.
            foreach (var item in selectOptions.grid.Children)
            {
                startBtnNameIndex++;
                if (item is ImageRadioButton)
                {
                    var bt = item as ImageRadioButton;
                    for (var key = 0; key < startBtnName.Count; key++)
                    {
                        bt.IsChecked = false;
                        if (startBtnName.Contains(bt.Name))
                        {
                            bt.Visibility = Visibility.Visible;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clones each selected element with its own type's clone method and adds the copy to
        /// tPageNode's cacheLayer. Shapes are tested first, so a Path is swapped for its parent
        /// ShapeBase and the whole shape node is cloned. Selected strokes are cloned as one
        /// collection.
        /// </summary>
        private void Copy(PageNode tPageNode)
        {
            if (selectedElements != null && selectedElements.Count > 0)
            {
                FrameworkElement container = null;
                foreach (var element in selectedElements)
                {
                    var el = element;
                    if (el is ShapeBase || el is System.Windows.Shapes.Path)
                    {
                        var shapeBaseParameter = el as ShapeBase;
                        if(el is System.Windows.Shapes.Path)
                        {
                            // el is reassigned as well, so later type tests see the parent shape
                            // node rather than the inner Path.
                            el = shapeBaseParameter = el.Parent as ShapeBase;
                        }
                        container = shapeBaseParameter.CloneElement(shapeBaseParameter);
                    }
                    else if (el is ImageNode)
                    {
                        var imageNodeParameter = el as ImageNode;
                        container = imageNodeParameter.ImageClone( imageNodeParameter);
                    }
                    else if (el is AudioNode)
                    {
                        var audioNodeParameter = el as AudioNode;
                        container = audioNodeParameter.Clone(audioNodeParameter);
                    }
                    else if (el is VideoNode)
                    {
                        var videoNodeParameter = el as VideoNode;
                        container = videoNodeParameter.Clone(videoNodeParameter);
                    }
                    else if (el is FlashNode)
                    {
                        var flashNodeParameter = el as FlashNode;
                        container = flashNodeParameter.Clone(flashNodeParameter);
                    }
                    else if (el is TextBoxNode)
                    {
                        var textBoxNodeParameter = el as TextBoxNode;
                        container = textBoxNodeParameter.CloneText(textBoxNodeParameter, false);
                    }
                    else if (el is TextTableNode)
                    {
                        var textTableNodeParameter = el as TextTableNode;
                        container = textTableNodeParameter.CloneText(textTableNodeParameter);
                    }
                    else if(el is OfficefileNode)
                    {
                        var officeFileNode = el as OfficefileNode;
                        container = officeFileNode.Clone(officeFileNode);
                    }
                    //添加到集合里
                    tPageNode.cacheLayer.Children.Add(container);
                    ((System.Windows.Controls.Primitives.ToggleButton)selectOptions.BtnCloning).IsChecked = false;
                }
            }
            if (selectedStrokes != null && selectedStrokes.Count > 0)
            {
                var container = selectedStrokes;
                //克隆
                var newStrokes = container.Clone();
                //添加到集合里
                tPageNode.cacheLayer.Strokes.Add(newStrokes);
            }
        }

        /// <summary>
        /// 隐藏层级菜单
        /// </summary>
        public void VisibilityHierarchy()
        {
            // Collapses every popup and then the main bar, without detaching any of them from
            // toolCanvas.
            VisibilitySecondHierarchy();
            selectOptions.Visibility = Visibility.Collapsed;
            selectOptions.last = false;
        }

        /// <summary>
        /// 隐藏二级层级菜单
        /// </summary>
        public void VisibilitySecondHierarchy()
        {
            // Only Visibility changes here; each popup stays a child of toolCanvas, so opening it
            // again just shows and moves it.
            selectOptionsColor.Visibility = Visibility.Collapsed;
            selectOptionsSecondary.Visibility = Visibility.Collapsed;
            endpointSecondary.Visibility = Visibility.Collapsed;
            popHierarchy.Visibility = Visibility.Collapsed;
            transparencyOptions.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 清除二级层级菜单
        /// </summary>
        public void RemoveHierarchy()
        {
            // Detaches all five popups from the current page's toolCanvas. The outline, color and
            // transparency variants still reposition after removal while a border is set.
            IspopHierarchy(false);
            IsSelectOptionsColor(false);
            IsSelectOptionsSecondary(false);
            IsSecondary(false);
            IsTransparencyOptions(false);
        }

        /// <summary>
        /// 显示层级菜单
        /// </summary>
        public void VisibilityVisibleHierarchy()
        {
            // Detaches every popup and the main bar, then marks the bar Visible. The bar appears
            // on the page again only after a later IsSelectOptions(true, ...) adds it back.
            RemoveHierarchy();
            IsSelectOptions(false, SelectOptionsEnum.All);
            selectOptions.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 指南针跟随画布移动
        /// </summary>
        public void recalculationHierarchy()
        {
            // Moves the main bar to follow the border, for example after the selection moves, and
            // collapses four popups; the transparency popup is left as it is. SelectedBorder and
            // its selectedElements must be non-null here, because there is no null check.
            selectOptionsSecondary.Visibility = Visibility.Collapsed;
            endpointSecondary.Visibility = Visibility.Collapsed;
            popHierarchy.Visibility = Visibility.Collapsed;
            selectOptionsColor.Visibility = Visibility.Collapsed;

            //获取边框代理的宽度高度值（如果为线条时为获取线条的起始点）
            var _left = Canvas.GetLeft(SelectedBorder.m_selectedBorder);
            var _top = Canvas.GetTop(SelectedBorder.m_selectedBorder);
            if (SelectedBorder.selectedElements.Count == 1 && SelectedBorder.selectedElements[0].Parent is LineNode)
            {
                // For one line, the anchor comes from the LineGeometry endpoints in the LineNode's
                // own coordinates. TranslatePoint then maps it into the LineNode's parent, so it
                // is in the same space as the border's Canvas position. Example: geometry
                // (10,40)-(90,5) gives local (10,5); a LineNode offset by (200,300) yields
                // (210,305).
                LineGeometry lineGeometry = ((LineNode)SelectedBorder.selectedElements[0].Parent).path.Data as LineGeometry;
                _left = Math.Min(lineGeometry.StartPoint.X, lineGeometry.EndPoint.X);
                _top = Math.Min(lineGeometry.StartPoint.Y, lineGeometry.EndPoint.Y);
                Point p = ((LineNode)SelectedBorder.selectedElements[0].Parent).TranslatePoint(new Point(_left, _top), ((LineNode)SelectedBorder.selectedElements[0].Parent).Parent as UIElement);
                _left = p.X;
                _top = p.Y;
            }
            // For one arrow, its startPoint and endPoint are used as they are, with no
            // translation.
            if (SelectedBorder.selectedElements.Count == 1 && SelectedBorder.selectedElements[0].Parent is ArrowNode)
            {
                _left = Math.Min(((ArrowNode)SelectedBorder.selectedElements[0].Parent).startPoint.X, ((ArrowNode)SelectedBorder.selectedElements[0].Parent).endPoint.X);
                _top = Math.Min(((ArrowNode)SelectedBorder.selectedElements[0].Parent).startPoint.Y, ((ArrowNode)SelectedBorder.selectedElements[0].Parent).endPoint.Y);
            }
            Canvas.SetLeft(selectOptions, _left + SelectedBorder.m_selectedBorder.Width / 2 - SelectOptionsActualWidth / 2);
            // The main bar sits 10 below the border's bottom edge; the popups use 70.
            Canvas.SetTop(selectOptions, _top + SelectedBorder.m_selectedBorder.Height + 10);//指南针大小
            selectOptions.Visibility = Visibility.Visible;
        }
     
        /// <summary>
        /// 各类工具共享一个该菜单  根据类型不同 中间按钮也要随之更换  ElementSelectorCommand  ToolPen  TextPen PageTool
        /// </summary>
        /// <param name="Border"></param>
        public void Border(TeachingSelectedBorder Border)
        {
            // Stores the border the menus read from. The Is... methods skip positioning while it
            // is null; recalculationHierarchy and the main-bar click both need it set.
            SelectedBorder = Border;
        }

        /// <summary>
        /// 选择选项(对象、材质、端点、克隆、层级、图层、删除)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="option"></param>
        public void IsSelectOptions(bool value, SelectOptionsEnum SelectOptionsenum)
        {
            // With true, it hides all menus, then rebuilds the buttons for the kind, which sets
            // SelectOptionsActualWidth before the centering below reads it. It then adds the bar
            // to toolCanvas if absent, shows it, and anchors it like recalculationHierarchy. With
            // false it detaches the bar. Unlike the click handlers, errors here are logged and
            // passed on.
            try
            {
                if (value)
                {
                    VisibilityHierarchy();
                    OptionVisibility(SelectOptionsenum);
                    if (!PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Contains(selectOptions))
                    {
                        PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Add(selectOptions);
                    }
                    selectOptions.Visibility = Visibility.Visible;
                    if (SelectedBorder != null)
                    {
                        var _left = Canvas.GetLeft(SelectedBorder.m_selectedBorder);
                        var _top = Canvas.GetTop(SelectedBorder.m_selectedBorder);
                        if (SelectedBorder.selectedElements != null)
                        {
                            if (SelectedBorder.selectedElements.Count == 1 && SelectedBorder.selectedElements[0].Parent is LineNode)
                            {
                                LineGeometry lineGeometry = ((LineNode)SelectedBorder.selectedElements[0].Parent).path.Data as LineGeometry;
                                _left = Math.Min(lineGeometry.StartPoint.X, lineGeometry.EndPoint.X);
                                _top = Math.Min(lineGeometry.StartPoint.Y, lineGeometry.EndPoint.Y);
                                Point p = ((LineNode)SelectedBorder.selectedElements[0].Parent).TranslatePoint(new Point(_left, _top), ((LineNode)SelectedBorder.selectedElements[0].Parent).Parent as UIElement);
                                _left = p.X;
                                _top = p.Y;
                            }
                            if (SelectedBorder.selectedElements.Count == 1 && SelectedBorder.selectedElements[0].Parent is ArrowNode)
                            {
                                _left = Math.Min(((ArrowNode)SelectedBorder.selectedElements[0].Parent).startPoint.X, ((ArrowNode)SelectedBorder.selectedElements[0].Parent).endPoint.X);
                                _top = Math.Min(((ArrowNode)SelectedBorder.selectedElements[0].Parent).startPoint.Y, ((ArrowNode)SelectedBorder.selectedElements[0].Parent).endPoint.Y);
                            }
                        }
                        Canvas.SetLeft(selectOptions, _left + SelectedBorder.m_selectedBorder.Width / 2 - SelectOptionsActualWidth / 2);
                        Canvas.SetTop(selectOptions, _top + SelectedBorder.m_selectedBorder.Height + 10);//指南针大小
                    }
                }
                else
                {
                    PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Remove(selectOptions);
                }
            }
            catch (Exception e1)
            {
                // A bare throw rethrows the original exception with its stack trace after the log
                // line is written.
                DrawView_CommonLib.DrawViewLog.WriteLog("显示基础菜单失败...");
                throw;
            }
        }

        /// <summary>
        /// 多选删除
        /// </summary>
        private void DeleteSelectElements()
        {
            // Each element goes through DeleteElement, which may remove a containing node instead
            // of the element itself. The strokes are then removed from TeachingToolCommand's
            // current page. Afterwards the menus are hidden, the border cleared, and the
            // full-screen state set back to Select.
            if (selectedElements != null && selectedElements.Count > 0)
            {
                foreach (var element in selectedElements)
                {
                    this.DeleteElement(element);
                }
            }

            if (selectedStrokes != null && selectedStrokes.Count > 0)
            {
                // Removing a whole StrokeCollection needs every one of those strokes to be in
                // cacheLayer.Strokes; if any is missing, Remove throws.
                TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Strokes.Remove(selectedStrokes);
            }
            VisibilityHierarchy();
            this.SelectedBorder.Clear();
            FullScreenManager.GetInstance().state = EnumTeachingType.Select;
        }

        /// <summary>
        /// 元素删除
        /// </summary>
        /// <param name="item">选中对象</param>
        private void DeleteElement(FrameworkElement item)
        {
            // The temp folder is s_TempFilePath + "image_temp\" when OpenTime is empty, otherwise
            // s_TempFilePath + OpenTime + "\image_temp\". Image and audio copies are looked up
            // under material, video under media, matched by the source file's name only.
            string m_tempFiles = null;
            if (string.IsNullOrEmpty(DrawView.GetInstance().OpenTime))
            {
                m_tempFiles = DrawView_CommonLib.CommonVariable.s_TempFilePath + "image_temp\\";
            }
            else
            {
                m_tempFiles = DrawView_CommonLib.CommonVariable.s_TempFilePath + DrawView.GetInstance().OpenTime + "\\image_temp\\";
            }

            if (item is ImageNode)
            {
                ImageNode image = (item as ImageNode);
                string Name = System.IO.Path.GetFileName(image.sourcePath);
                // The temp copy of the image is deleted on a separate thread that waits while
                // image.IsOkCopy is true, so the deletion runs only after the node's copy is
                // finished; the file deletion itself is marshalled back to the UI dispatcher.
                System.Threading.Thread thread = new System.Threading.Thread(delegate ()
                {
                    // The loop re-reads IsOkCopy until it is false, then deletes once and ends the
                    // thread.
                    bool waiting = true;
                    while (waiting)
                    {
                        if (!image.IsOkCopy)
                        {
                            // Dispatcher.Invoke blocks this worker thread until the UI thread has
                            // run the File.Exists/File.Delete pair, so waiting is cleared only after
                            // the delete attempt completes.
                            Application.Current.Dispatcher.Invoke(new Action(delegate
                            {
                                if (System.IO.File.Exists(m_tempFiles + @"\material\" + Name))
                                {
                                    System.IO.File.Delete(m_tempFiles + @"\material\" + Name);
                                }
                            }));
                            waiting = false;
                        }
                    }
                });
                thread.Start();
            }

            if (item is VideoNode)
            {
                VideoNode video = (item as VideoNode);
                // Video follows the same wait-then-delete pattern, using filePath and the media
                // folder.
                string Name = System.IO.Path.GetFileName(video.filePath);
                System.Threading.Thread thread = new System.Threading.Thread(delegate ()
                {
                    bool waiting = true;
                    while (waiting)
                    {
                        if (!video.IsOkCopy)
                        {
                            Application.Current.Dispatcher.Invoke(new Action(delegate
                            {
                                if (System.IO.File.Exists(m_tempFiles + @"\media\" + Name))
                                {
                                    System.IO.File.Delete(m_tempFiles + @"\media\" + Name);
                                }
                            }));
                            waiting = false;
                        }
                    }
                });
                thread.Start();
            }
            else if (item is AudioNode)
            {
                AudioNode audio = (item as AudioNode);
                // Audio follows the same pattern, using filePath and the material folder.
                string Name = System.IO.Path.GetFileName(audio.filePath);
                System.Threading.Thread thread = new System.Threading.Thread(delegate ()
                {
                    bool waiting = true;
                    while (waiting)
                    {
                        if (!audio.IsOkCopy)
                        {
                            Application.Current.Dispatcher.Invoke(new Action(delegate
                            {
                                if (System.IO.File.Exists(m_tempFiles + @"\material\" + Name))
                                {
                                    System.IO.File.Delete(m_tempFiles + @"\material\" + Name);
                                }
                            }));
                            waiting = false;
                        }
                    }
                });
                thread.Start();
            }
            else if (item is FlashNode)
            {
                FlashNode website = (item as FlashNode);
                var myName = Path.GetFileName(website.CloudAddress);
            }
            // Only an element whose direct parent is the page's InkCanvas is removed from the
            // page's cache layer; anything nested inside another node is not removed itself, and
            // the method recurses on its parent until it reaches an InkCanvas-parented container,
            // so deleting a child removes the whole container.
            if (item.Parent.GetType().Name == "InkCanvas")//删除自身，本身不需要呈选中状态，直接移除
            {
                TeachingToolCommand.GetInstance().curPageNode.cacheLayer.Children.Remove(item);
            }
            else//在选中父元素的 同时也选中子元素   用虚线来体现   纯白  线型 虚线
            {
                // When the parent is itself an ImageNode, VideoNode or AudioNode, the recursive
                // call also schedules that parent's temp file for deletion.
                DeleteElement(item.Parent as FrameworkElement);
            }
        }

        /// <summary>
        /// 下移一层
        /// </summary>
        private void Hierarchy_MoveDown()
        {
            // Moves each selected element one slot back in cacheLayer.Children; lower indexes draw
            // under higher ones. Example: children [A,B,C] with B at 1 become [B,A,C]. An element
            // already at index 0 hits the return, which also skips any remaining elements and
            // every stroke.
            PageNode tPageNode = TeachingToolCommand.GetInstance().curPageNode;
            if (selectedElements != null && selectedElements.Count > 0)
            {
                foreach (var element in selectedElements)
                {
                    FrameworkElement frameworkElement = element;
                    // A selected Path is replaced by its parent so the whole shape node is
                    // reordered.
                    if (frameworkElement is System.Windows.Shapes.Path)
                        frameworkElement = frameworkElement.Parent as FrameworkElement;               
                    int index = 0;
                    // Only elements in the page's InkCanvas are reordered; the type name is compared
                    // as a string, so subclasses of InkCanvas do not match.
                    if (frameworkElement.Parent.GetType().Name == "InkCanvas")
                    {
                        // Only elements whose parent's type name is exactly "InkCanvas" are
                        // reordered.
                        index = tPageNode.cacheLayer.Children.IndexOf(frameworkElement);
                        if (index == 0)
                            return;
                        tPageNode.cacheLayer.Children.Remove(frameworkElement);
                        tPageNode.cacheLayer.Children.Insert(index - 1, frameworkElement);
                    }
                }
            }

            if (selectedStrokes != null && selectedStrokes.Count > 0)
            {
                StrokeCollection strokes = selectedStrokes;
                for (int i = 0; i < strokes.Count; i++)
                {
                    int index = 0;
                    // Strokes move one slot back within cacheLayer.Strokes. A stroke already
                    // first, or the only stroke, is skipped with continue, so the others still
                    // move. Example: [s0,s1,s2] with s2 selected becomes [s0,s2,s1].
                    index = tPageNode.cacheLayer.Strokes.IndexOf(strokes[i]);
                    if (index == 0 || tPageNode.cacheLayer.Strokes.Count == 1)
                    {
                        continue;
                    }
                    tPageNode.cacheLayer.Strokes.Remove(strokes[i]);
                    tPageNode.cacheLayer.Strokes.Insert(index - 1, strokes[i]);
                }
            }
        }

        /// <summary>
        /// 上移一层
        /// </summary>
        private void Hierarchy_MoveUp()
        {
            // Mirror of the move-down case: each element moves one slot forward. Example: [A,B,C]
            // with B at 1 becomes [A,C,B]. An element already last hits the return, which also
            // skips the remaining elements and every stroke.
            PageNode tPageNode = TeachingToolCommand.GetInstance().curPageNode;
            if (selectedElements != null && selectedElements.Count > 0)
            {
                foreach (var element in selectedElements)
                {
                    FrameworkElement frameworkElement = element;
                    if (frameworkElement is System.Windows.Shapes.Path)
                        frameworkElement = frameworkElement.Parent as FrameworkElement;
                    int index = 0;
                    if (frameworkElement.Parent.GetType().Name == "InkCanvas")
                    {
                        index = tPageNode.cacheLayer.Children.IndexOf(frameworkElement);
                        if (index == tPageNode.cacheLayer.Children.Count - 1)
                            return;
                        tPageNode.cacheLayer.Children.Remove(frameworkElement);
                        tPageNode.cacheLayer.Children.Insert(index + 1, frameworkElement);
                    }
                }
            }
            if (selectedStrokes != null && selectedStrokes.Count > 0)
            {
                StrokeCollection strokes = selectedStrokes;
                for (int i = 0; i < strokes.Count; i++)
                {
                    int index = 0;
                    index = tPageNode.cacheLayer.Strokes.IndexOf(strokes[i]);
                    // A stroke already last is skipped; the other selected strokes still move up
                    // one slot.
                    if (index == tPageNode.cacheLayer.Strokes.Count - 1)
                    {
                        continue;
                    }
                    tPageNode.cacheLayer.Strokes.Remove(strokes[i]);
                    tPageNode.cacheLayer.Strokes.Insert(index + 1, strokes[i]);
                }
            }
        }

        /// <summary>
        /// 置于顶层
        /// </summary>
        public void Hierarchy_BringFront()
        {
            // Removing and then re-adding appends the element to the end of Children, so it draws
            // above all its siblings. With several selected, the last one processed ends on top.
            PageNode tPageNode = TeachingToolCommand.GetInstance().curPageNode;
            if (selectedElements != null && selectedElements.Count > 0)
            {
                foreach (var element in selectedElements)
                {
                    FrameworkElement frameworkElement = element;
                    if (frameworkElement is System.Windows.Shapes.Path)
                        frameworkElement = frameworkElement.Parent as FrameworkElement;
                    if (frameworkElement.Parent.GetType().Name == "InkCanvas")
                    {
                        tPageNode.cacheLayer.Children.Remove(frameworkElement);
                        tPageNode.cacheLayer.Children.Add(frameworkElement);
                    }
                }
            }
            if (selectedStrokes != null && selectedStrokes.Count > 0)
            {
                StrokeCollection strokes = selectedStrokes;
                StrokeCollection list = new StrokeCollection();
                // Removing the selected strokes and re-adding them places them at the end of
                // Strokes, above every other stroke, in the order of selectedStrokes.
                tPageNode.cacheLayer.Strokes.Remove(strokes);
                tPageNode.cacheLayer.Strokes.Add(strokes);
            }
        }
        
        /// <summary>
        /// 置于底层
        /// </summary>
        public void Hierarchy_AtBottom()
        {
            // Each element is inserted at index 0 in turn, so the last one processed ends at the
            // very bottom. Example: [A,B,C] with A and C selected becomes [A,B,C] after A and
            // [C,A,B] after C.
            PageNode tPageNode = TeachingToolCommand.GetInstance().curPageNode;
            if (selectedElements != null && selectedElements.Count > 0)
            {
                foreach (var element in selectedElements)
                {
                    FrameworkElement frameworkElement = element;
                    if (frameworkElement is System.Windows.Shapes.Path)
                        frameworkElement = frameworkElement.Parent as FrameworkElement;
                    if (frameworkElement.Parent.GetType().Name == "InkCanvas")
                    {
                        tPageNode.cacheLayer.Children.Remove(frameworkElement);
                        tPageNode.cacheLayer.Children.Insert(0, frameworkElement);
                    }
                }
            }
            if (selectedStrokes != null && selectedStrokes.Count > 0)
            {
                StrokeCollection strokes = selectedStrokes;
                StrokeCollection list = new StrokeCollection();
                // Selected strokes not already first are collected and removed, then reinserted at
                // indexes 0, 1, 2 and so on in selection order. Example: [s0,s1,s2] with s0 and s2
                // selected: s0 is skipped, s2 is removed to give [s0,s1], then inserted at 0 to
                // give [s2,s0,s1].
                for (int i = 0; i < strokes.Count; i++)
                {
                    int index = 0;
                    index = tPageNode.cacheLayer.Strokes.IndexOf(strokes[i]);
                    if (index == 0 || tPageNode.cacheLayer.Strokes.Count == 1)
                    {
                        continue;
                    }
                    else
                    {
                        list.Add(strokes[i]);
                        tPageNode.cacheLayer.Strokes.Remove(strokes[i]);
                    }
                }
                for (int i = 0; i < list.Count; i++)
                {
                    tPageNode.cacheLayer.Strokes.Insert(i, list[i]);
                }
            }
        }

        /// <summary>
        /// 图片导出
        /// </summary>
        public void ImageExport()
        {
            // selectedElements must be non-null here, because there is no null check. Each
            // ImageNode gets its own save dialog, and other element types are ignored.
            foreach (var element in selectedElements)
            {
                if (element is ImageNode)
                {
                    ImageNode frameworkElement = element as ImageNode;
                    String finame = string.Empty;
                    // The extension is the text after the last '.', so "a.png" gives "png". A path
                    // with no '.' has LastIndexOf -1, and the whole path is taken.
                    if (frameworkElement.sourcePath != null && frameworkElement.sourcePath.Length > 0)
                        finame = frameworkElement.sourcePath.Substring(frameworkElement.sourcePath.LastIndexOf('.') + 1, frameworkElement.sourcePath.Length - frameworkElement.sourcePath.LastIndexOf('.') - 1);//获取文件后缀名
                    Microsoft.Win32.SaveFileDialog savefileDialog = new Microsoft.Win32.SaveFileDialog();
                    savefileDialog.Filter = "图片文件(*.jpg,*.png...)|*.jpg;*.png;*.jpeg;*.svg;*.gif;*.webp";
                    if (!string.IsNullOrEmpty(finame))
                    {
                        // With a known extension the filter is narrowed to that single type;
                        // without one, the broad image filter above stays.
                        savefileDialog.Filter = finame + "格式文件(*." + finame + ")|*." + finame;//保存文件类型
                    }
                    // The suggested file name is today's date as yyyyMMdd; the user still chooses
                    // the folder and can change the name.
                    savefileDialog.FileName = DateTime.Now.ToString("yyyyMMdd");//设置保存的文件名
                    bool? result = savefileDialog.ShowDialog();
                    if (result == true)
                    {
                        // svg, gif and webp, compared in lowercase against the MediaFileType
                        // names, are copied byte for byte from sourcePath, replacing any existing
                        // file. Other formats are written out from the node's bitmapImage.
                        if (finame.ToLower() == MediaFileType.svg.ToString() || finame.ToLower() == MediaFileType.gif.ToString() || finame.ToLower() == MediaFileType.webp.ToString())
                        {
                            System.IO.File.Copy(frameworkElement.sourcePath, savefileDialog.FileName, true);
                        }
                        else
                            DrawView_CommonLib.CommonMethod.SaveWriteableBitmapExists(frameworkElement.bitmapImage, savefileDialog.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// 设置透明度
        /// </summary>
        /// <param name="percent"></param>
        private void SetTransparency(double percent)
        {
            // The percentage is turned into an opacity with its absolute value divided by 100, so
            // 40 and -40 both give 0.4. Only elements change; selected strokes keep their look.
            double opacity = Math.Abs(percent) / 100;
            if (selectedElements != null && selectedElements.Count > 0)
            {
                foreach (var element in selectedElements)
                {
                    // Opacity is set on each selected element itself, so a selected Path inside a
                    // shape node gets its own opacity rather than its parent's.
                    element.Opacity = opacity;
                }
            }
        }
    }
}
