/*
 * Manages drawing shapes on the current page's cache layer as a single shared instance. InitShape
 * must be called first: it stores the toolbar grid, listens for every button click inside it and
 * builds the shape buttons from an XML list. A click sets the current shape command and refreshes
 * a most-recent-first row of up to six buttons. Mouse-down, move and up data passed to
 * DrawShapeCommand then create, size and either commit or discard one shape. The ChangeShape*
 * methods restyle an existing shape's Path. They also update the default stroke and fill that the
 * next new shape starts with.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using SymeRo;
using SymeRo.CustomCommand;
using SymeRo.DrawViewPage;
using SymeRo.RecoderAction;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Xml;
using Path = System.Windows.Shapes.Path;

namespace SymeRo.DrawViewShape
{
    /// <summary>
    /// Shared by all callers through GetInstance. The grid, the current command and the shape being
    /// drawn live between calls.
    /// </summary>
    public class ShapeManager
    {
        /// <summary>
        /// Created lazily by GetInstance, which checks this field both outside and inside the lock.
        /// That way the constructor runs once even if two threads race.
        /// </summary>
        private static ShapeManager instance = null;
        private static object _lock = new object();
        // 图形的容器
        private Grid m_grid = null;
        // 当前使用的图形命令
        public EnumShapeCmdType m_curShapeCmd;
        // 当前选中的图形
        private ShapeBase m_shape = null;
        /// <summary>
        /// Copies of the buttons shown in the "wrapRecently" panel, most recent first, each with a
        /// name ending in "Large". It is seeded from the XML file and capped at six entries by
        /// ShapeButtonHandler.
        /// </summary>
        private List<ImageButton> m_listButton;

        /// <summary>
        /// Default stroke thickness handed to each new shape in DrawShapeCommand. ChangeShapeStroke
        /// overwrites it with any non-zero width, so the next shape reuses the last chosen width.
        /// </summary>
        private double _strokeWidth;
        public double strokeWidth
        {
            get { return _strokeWidth; }
            set { _strokeWidth = value; }
        }
        /// <summary>
        /// Default stroke brush for new shapes, replaced by ChangeShapeStroke whenever it is given
        /// a non-null brush.
        /// </summary>
        private Brush _strokeColor;
        public Brush strokeColor
        {
            get { return _strokeColor; }
            set { _strokeColor = value; }
        }
        /// <summary>
        /// Default fill brush for new shapes, replaced by ChangeShapeFill unless the target is an
        /// arrow.
        /// </summary>
        private Brush _fillColor;
        public Brush fillColor
        {
            get { return _fillColor; }
            set { _fillColor = value; }
        }

        /// <summary>
        /// Private so that instances come only from GetInstance. It sets a stroke width of 1 and
        /// two fixed hex colours as the starting defaults.
        /// </summary>
        private ShapeManager()
        {
            m_grid = null;
            m_shape = null;

            m_listButton = new List<ImageButton>();

            _strokeWidth = 1;
            _strokeColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f6a84e"));
            _fillColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ececec"));
        }

        public static ShapeManager GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        instance = new ShapeManager();
                    }
                }
            }
            return instance;
        }

        // 图形_选择命令
        private void ShapeButtonHandler(object sender, RoutedEventArgs e)
        {
            /* 点击图形菜单时,如果其他菜单正处于打开状态,则自动关闭该菜单 */
            PageManager.GetInstance().CloseOpenedPopup();

            // The handler is attached to the whole grid, so e.OriginalSource is whichever button
            // inside it was clicked. Non-button sources skip straight to marking the event
            // handled.
            ButtonBase btn = e.OriginalSource as ButtonBase;
            if (btn != null)
            {
                string strShapeCmd;
                if (btn is ImageButton)
                {
                    ImageButton shape = btn as ImageButton;

                    // Only ImageButtons update the recent row, and only when a panel named
                    // "wrapRecently" exists in the grid.
                    WrapPanel panel = m_grid.FindName("wrapRecently") as WrapPanel;
                    if (panel != null)
                    {
                        // 查找图形的Name
                        string shapName = shape.Name;
                        // Recent-row entries are always stored under a name ending in "Large". A
                        // toolbar button and its recent copy therefore map to the same entry, and
                        // a click on a recent button finds itself.
                        if (!shapName.Contains("Large"))
                        {
                            shapName = shapName + "Large";
                        }
                        // 如果m_listButton存在当前命令图形的缓存，则先删除
                        ImageButton temp = m_listButton.Find(m => m.Name == shapName);
                        if (temp != null)
                        {
                            // Removing any earlier entry with the same name keeps each shape in
                            // the list once. It is then re-inserted at the front. Example:
                            // [A,B,C,D,E,F] and a click on D gives [D,A,B,C,E,F].
                            m_listButton.Remove(temp);
                        }

                        // 插入命令对象的名称、位置，以实现显示常用命令按钮图标
                        m_listButton.Insert(0, new ImageButton()
                        {
                            Name = shapName,
                            Tag = shape.Tag,
                            Width = shape.Width,
                            Height = shape.Width,
                            Margin = shape.Margin,
                            Template = shape.Template,

                            normalSource = shape.normalSource,
                            overSource = shape.overSource,
                            pressedSource = shape.pressedSource,

                            strResource = shape.strResource
                        });

                        // 限制展示前6个常用的按钮图标
                        if (m_listButton.Count > 6)
                        {
                            // With the cap of six, adding a seventh entry drops the oldest, at
                            // index 6. Example: [A,B,C,D,E,F] and a click on G gives
                            // [G,A,B,C,D,E].
                            m_listButton.RemoveAt(6);
                        }

                        // The panel is cleared and refilled so that its order always matches
                        // m_listButton.
                        panel.Children.Clear();
                        foreach (ImageButton item in m_listButton)
                        {
                            panel.Children.Add(item);
                        }
                    }
                }

                // 获取命令类型
                strShapeCmd = (string)m_grid.FindResource(btn.Tag);
                // The button's Tag is a resource key whose string value must equal an
                // EnumShapeCmdType member name. CreateShap sets the Tag to the shape name from the
                // XML file.
                try
                {
                    // 改变m_curShapeCmd
                    m_curShapeCmd = (EnumShapeCmdType)Enum.Parse(typeof(EnumShapeCmdType), strShapeCmd);
                }
                catch (Exception)
                {
                    // If parsing fails, m_curShapeCmd keeps its previous command and only a
                    // localized error message is shown.
                    string Error_Box = Application.Current.FindResource("Error_Box").ToString();
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MessageBoxEx.TimeShow(Error_Box);
                    });
                }
            }
            // Marking the click handled stops it bubbling past the grid, including for buttons
            // that are not shape buttons.
            e.Handled = true;
        }

        // 从Xml文件读取图形，并按分组放入对应的面板
        private void LoadShapeFromXml()
        {
            // The file shipped in data\ beside the program is copied to the temp folder once.
            string xmlPath = CommonVariable.s_TempFilePath + "ShapeName.xml";
            // Copies the shipped file to the temp folder only when no temp copy exists yet. An
            // existing temp copy is kept and read instead.
            if (!File.Exists(xmlPath) && File.Exists(AppDomain.CurrentDomain.BaseDirectory + "data\\ShapeName.xml"))
                File.Copy(AppDomain.CurrentDomain.BaseDirectory + "data\\ShapeName.xml", xmlPath);

            if (File.Exists(xmlPath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(xmlPath);

                // Groups are matched by position. The i-th child element of the root "Shape" node
                // fills the i-th panel name below, so the order of groups in the file must follow
                // this array.
                XmlNode xmlnode = doc.SelectSingleNode("Shape");
                XmlNodeList nodeList = xmlnode.ChildNodes;
                // 每个分组对应的面板名称
                string[] panelNames = new string[] { "wrapRecently", "wrapLine", "wrapBaseShap", "wrapModel" };
                for (int i = 0; i < panelNames.Length; i++)
                {
                    foreach (XmlNode node in nodeList[i])
                    {
                        // Each element in a group becomes one button. Groups whose panel is not
                        // found in the grid are silently skipped.
                        WrapPanel panel = m_grid.FindName(panelNames[i]) as WrapPanel;
                        if (panel != null)
                        {
                            CreateShap(node, panel);
                        }
                    }
                }
            }
        }

        // 根据Xml节点创建图形按钮
        private void CreateShap(XmlNode node, WrapPanel panel)
        {
            // The Name attribute drives everything. It is the button name and Tag, the prefix of
            // the three image resource keys ("Normal", "Pressed", "Over"), and the suffix of the
            // text resource key.
            string shapeName = (node as XmlElement).GetAttribute("Name");
            ImageButton btn = new ImageButton()
            {
                Name = shapeName,
                Tag = shapeName,
                Width = 30,
                Height = 30,

                Template = (ControlTemplate)m_grid.FindResource("imageBtnTemplate"),

                normalSource = (ImageSource)m_grid.FindResource(shapeName + "Normal"),
                pressedSource = (ImageSource)m_grid.FindResource(shapeName + "Pressed"),
                overSource = (ImageSource)m_grid.FindResource(shapeName + "Over"),

                strResource = "Resource_Name_Shape_" + shapeName,
            };

            // Buttons placed in the recent panel at load time also seed m_listButton in file
            // order. ShapeButtonHandler later reorders and rebuilds that panel from the list.
            panel.Children.Add(btn);
            if (panel.Name == "wrapRecently")
            {
                m_listButton.Add(new ImageButton()
                {
                    Name = btn.Name,
                    Tag = btn.Tag,
                    Width = btn.Width,
                    Height = btn.Width,
                    Margin = btn.Margin,
                    Template = btn.Template,

                    normalSource = btn.normalSource,
                    pressedSource = btn.pressedSource,

                    strResource = btn.strResource
                });
            }
        }

        // 初始化Shape类型
        public void InitShape(Grid grid)
        {
            // The grid must be stored before the handler is attached and the XML is loaded. Both
            // of them look up names and resources through it.
            m_grid = grid;
            // 注册监听，点击图形栏的按钮
            m_grid.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ShapeButtonHandler));
            // 从Xml文件读取图形
            LoadShapeFromXml();
        }

        // 根据Shap类型画图形
        public void DrawShapeCommand(MousePressedData pressData)
        {
            // 获取当前笔记的本页缓冲画布
            var g = PageManager.GetInstance().curPageNode.cacheLayer;

            // Each new shape takes the current default stroke width, stroke brush and fill brush.
            // Changes made through ChangeShapeStroke or ChangeShapeFill therefore carry over to
            // the next shape.
            ShapeParameter parameter = new ShapeParameter
            {
                container = g,
                startPoint = pressData.point,

                strokeWidth = _strokeWidth,
                strokeColor = _strokeColor,
                fillColor = _fillColor
            };


            // 如果画图形的状态为Down，创建新图形对象
            if (pressData.state == EnumState.Down)
            {
                // The shape type is fixed at mouse-down from the last command chosen in the
                // toolbar. The arrow is the only shape given extra construction arguments.
                switch (m_curShapeCmd)
                {
                    case EnumShapeCmdType.ArrowCommand:
                        m_shape = new ArrowNode(parameter, 0.4, 10);    // 箭头时
                        break;
                    case EnumShapeCmdType.ConeCommand:
                        m_shape = new ConeNode(parameter); // 锥体时         
                        break;
                    case EnumShapeCmdType.CubeCommand:
                        m_shape = new CubeNode(parameter); //正方体               
                        break;
                    case EnumShapeCmdType.CuboidCommand:
                        m_shape = new CuboidNode(parameter); //长方体               
                        break;
                    case EnumShapeCmdType.CylinderCommand:
                        m_shape = new CylinderNode(parameter);         //圆柱
                        break;
                    case EnumShapeCmdType.DiamondCommand:
                        m_shape = new DiamondNode(parameter);           //菱形
                        break;
                    case EnumShapeCmdType.EllipseCommand:
                        m_shape = new EllipseNode(parameter);           // 椭圆
                        break;
                    case EnumShapeCmdType.LineCommand:
                        m_shape = new LineNode(parameter);             // 直线
                        break;
                    case EnumShapeCmdType.ParallelogramCommand:
                        m_shape = new ParallelogramNode(parameter);    //平行四边形
                        break;
                    case EnumShapeCmdType.RectangleCommand:
                        m_shape = new RectangleNode(parameter);         // 矩形
                        break;
                    case EnumShapeCmdType.TrapezoidCommand:
                        m_shape = new TrapezoidNode(parameter);         // 梯形
                        break;
                    case EnumShapeCmdType.TriangleCommand:
                        m_shape = new TriangleNode(parameter);          // 三角形
                        break;
                }

                // The new shape goes onto the page cache layer at once. Later Move events only
                // reshape it through DrawShape.
                g.Children.Add(m_shape);

            }
            else if (pressData.state == EnumState.Move)// 如果画图形的状态为Move，根据相对坐标，画出图形
            {
                // Move events reshape the shape made at mouse-down, using the current pointer
                // position as the opposite corner from the start point.
                if (m_shape != null)
                {
                    m_shape.DrawShape(pressData.point);
                }
            }
            else if (pressData.state == EnumState.Up)// 如果画图形的状态为Up，
            {
                // A shape whose path never received geometry is taken off the layer. This happens
                // when no Move ran between down and up, and such a shape is neither recorded nor
                // thumbnailed.
                if (m_shape != null && m_shape.path.Data == null)
                {
                    g.Children.Remove(m_shape);
                }
                else
                {
                    if (m_shape != null)
                    {
                        // 最后一次调用绘图；处理图形为正时最小运动量问题
                        SetShapesMinPoint(pressData.point);
                        // 记录图形添加操作数据
                        ExcuteMenuCommand rd = ExcuteMenuCommand.GetInstance();
                        // The finished shape is recorded as an Add action through
                        // ExcuteMenuCommand. After that the page thumbnail is refreshed.
                        rd.RecorderCollection(new List<FrameworkElement> { m_shape }, EnumElementActionType.Add);
                        // 更新页面缩略图
                        PageManager.GetInstance().UpdatePageThumb();
                    }
                }
            }
        }

        // 根据Shap类型画图形
        public void DrawShapeCommand(MousePressedData pressData, out bool MultipleShape)
        {
            // This overload handles only the Up state; Down and Move do nothing here.
            // MultipleShape stays true only when a shape is actually committed.
            MultipleShape = true;
            // 获取当前笔记的本页缓冲画布
            var g = PageManager.GetInstance().curPageNode.cacheLayer;

            // 如果画图形的状态为Up
            if (pressData.state == EnumState.Up)
            {
                if (m_shape != null && m_shape.path.Data == null)
                {
                    // 标志去掉图形时采用的触摸
                    MultipleShape = false;
                    // 移除图形
                    g.Children.Remove(m_shape);
                }
                else
                {
                    if (m_shape != null)
                    {
                        // Releases within 5 pixels of the start point on both axes count as a tap,
                        // so the shape is discarded. Example: a start at (100,100) and a release
                        // at (104,97) removes the shape and sets MultipleShape to false.
                        if (Math.Abs(pressData.point.X - m_shape.startPoint.X) <= 5 && Math.Abs(pressData.point.Y - m_shape.startPoint.Y) <= 5)
                        {
                            MultipleShape = false;
                            // 移除图形
                            g.Children.Remove(m_shape);

                            return;
                        }
                        // 最后一次调用绘图；处理图形为正时最小运动量问题
                        SetShapesMinPoint(pressData.point);

                        // 记录图形添加操作数据
                        ExcuteMenuCommand rd = ExcuteMenuCommand.GetInstance();
                        rd.RecorderCollection(new List<FrameworkElement> { m_shape }, EnumElementActionType.Add);
                        // 更新页面缩略图
                        PageManager.GetInstance().UpdatePageThumb();
                    }
                    else
                        MultipleShape = false;
                }
            }
        }
        /// <summary>
        /// 处理图形为正时最小运动量问题(根据中垂线替换坐标)
        /// </summary>
        private void SetShapesMinPoint(Point movePoint)
        {
            // movePoint is a copy of the caller's Point, so moving it here changes only the final
            // redraw. Any coordinate within 30 pixels of the start, in either direction, is pushed
            // out to exactly 30. Example: start (100,100) and release (110,95) give X 130 and Y
            // 70, so the shape is redrawn to (130,70).
            bool isChange = false;
            // 针对于CTRL水平方向
            if (movePoint.X >= m_shape.startPoint.X && movePoint.X <= m_shape.startPoint.X + 30)
            {
                movePoint.X = m_shape.startPoint.X + 30;
                isChange = true;
            }
            else if (movePoint.X < m_shape.startPoint.X && movePoint.X + 30 >= m_shape.startPoint.X)
            {
                movePoint.X = m_shape.startPoint.X - 30;
                isChange = true;
            }
            // 针对于CTRL垂直方向
            if (movePoint.Y >= m_shape.startPoint.Y && movePoint.Y <= m_shape.startPoint.Y + 30)
            {
                movePoint.Y = m_shape.startPoint.Y + 30;
                isChange = true;
            }
            else if (movePoint.Y < m_shape.startPoint.Y && movePoint.Y + 30 >= m_shape.startPoint.Y)
            {
                movePoint.Y = m_shape.startPoint.Y - 30;
                isChange = true;
            }
            // The shape is redrawn only when a coordinate was pushed out. Releases farther than 30
            // pixels on both axes keep the geometry from the last Move.
            if (isChange)
            {
                m_shape.DrawShape(movePoint);
            }
        }
        /// <summary>
        /// Dispatches one style change to a shape's Path. The type of obj depends on cmd: a
        /// QuickStyle for the style and stroke cases, an Orientation for Mirror, a double for
        /// Opacity, a Brush for Fill, and a "Key,Value" string or number for Effect and Reflection.
        /// </summary>
        public void ChangeShapeStyle(EnumActionShapeType cmd, object obj, Path path)
        {
            switch (cmd)
            {
                case EnumActionShapeType.QuickStyle:
                    QuickStyle arg = obj as QuickStyle;

                    Brush fillBrush1 = arg.fillBrush1;
                    Brush fillBrush2 = arg.fillBrush2;
                    // Brush has no == overload, so this compares references. Only the very same
                    // brush object gives a plain fill; two separate but equal brushes still
                    // produce a gradient.
                    if (fillBrush2 == fillBrush1)
                        ChangeShapeFill(fillBrush1, path);
                    else
                        ChangeShapeFill(fillBrush1, fillBrush2, path);
                    // The quick style also sets width and dash type. It then replaces any shadow
                    // with a new one built from the style's shadow settings.
                    ChangeShapeStroke(arg.strokeBrush, arg.width, arg.solidType, path);
                    ChangeShapeDropShadowEffectStyle(arg, path);

                    break;
                case EnumActionShapeType.ShadowStyle:
                    ChangeShapeDropShadowEffectStyle(obj, path);
                    break;
                case EnumActionShapeType.InvertedStyle:
                    ChangeShapeReflectionStyle(obj, path);
                    break;
                case EnumActionShapeType.ShineStyle:
                    ChangeShapeBlurEffect(obj, path);
                    break;
                case EnumActionShapeType.Mirror:
                    Orientation mirror = (Orientation)obj;
                    ChangeShapeMirror(mirror, path);
                    break;
                case EnumActionShapeType.Opacity:
                    double opacity = (double)obj;
                    ChangeShapeOpacity(opacity, path);
                    break;
                case EnumActionShapeType.Fill:
                    Brush fillColor = (Brush)obj;
                    ChangeShapeFill(fillColor, path);
                    break;
                case EnumActionShapeType.Stroke:
                    QuickStyle arg1 = obj as QuickStyle;
                    ChangeShapeStroke(arg1.strokeBrush, arg1.width, path);
                    break;
                case EnumActionShapeType.StrokeType:
                    QuickStyle strokeType = obj as QuickStyle;
                    // A null brush and zero width make ChangeShapeStroke leave colour and
                    // thickness alone, so only the dash pattern changes.
                    ChangeShapeStroke(null, 0, strokeType.solidType, path);
                    break;
                case EnumActionShapeType.Effect:
                    ChangeShapeDropShadowEffect(obj, path);
                    break;
                case EnumActionShapeType.Reflection:
                    ChangeShapeReflection(obj, path);
                    break;
            }
        }

        // 改变处理方案
        public void ChangeShapeFill(Brush brush, Path path)
        {
            // Arrows are left unfilled by this method, and their fill follows the stroke colour
            // instead. For other shapes the brush also becomes the default fill for the next new
            // shape.
            if (!(path.Parent is ArrowNode))
            {
                _fillColor = brush;
                path.Fill = brush;
            }
        }
        public void ChangeShapeFill(Brush brush1, Brush brush2, Path path)
        {
            // The gradient runs from top to bottom: brush1's colour at the top edge and brush2's
            // at the bottom. Both brushes are read as SolidColorBrush to get their colours.
            LinearGradientBrush brush = new LinearGradientBrush();
            brush.StartPoint = new Point(0.5, 0);
            brush.EndPoint = new Point(0.5, 1);
            brush.GradientStops.Add(new GradientStop((brush1 as SolidColorBrush).Color, 0));
            brush.GradientStops.Add(new GradientStop((brush2 as SolidColorBrush).Color, 1));
            path.Fill = brush;
        }

        public void ChangeShapeStroke(Brush brush, double width, EnumBorderType type, Path path)
        {
            // The dash pattern is applied to the Path and also stored on the parent ShapeBase as
            // strokeType.
            path.StrokeDashArray = GetStrokeDashArray(type);
            (path.Parent as ShapeBase).strokeType = type;
            ChangeShapeStroke(brush, width, path);
        }
        public void ChangeShapeStroke(Brush brush, double width, Path path)
        {
            // A null brush keeps the current stroke colour. A non-null one also becomes the
            // default stroke for later shapes.
            if (brush != null)
            {
                _strokeColor = brush;

                path.Stroke = brush;
                (path.Parent as ShapeBase).strokeColor = brush;
                (path.Parent as ShapeBase).fillColor = brush;
                // Arrows and lines are filled with the stroke colour so that their heads match the
                // line.
                if (path.Parent is ArrowNode)
                {
                    path.Fill = brush;
                    (path.Parent as ShapeBase).strokeColor = brush;
                    (path.Parent as ShapeBase).fillColor = brush;
                }
                // A line's end decoration is re-applied with its current style so that it picks up
                // the new colour.
                if (path.Parent is LineNode)
                {
                    path.Fill = brush;
                    (path.Parent as ShapeBase).strokeColor = brush;
                    (path.Parent as ShapeBase).fillColor = brush;
                    (path.Parent as LineNode).SetEndTopStyle((path.Parent as LineNode).endTopStyle);
                }
            }
            // A width of 0 means "keep the current thickness". Any other value also becomes the
            // default width for new shapes.
            if (width != 0)
            {
                _strokeWidth = width;
                path.StrokeThickness = width;
            }
        }
        /// <summary>
        /// WPF multiplies these dash and gap lengths by the stroke thickness. Example: the
        /// Middle_Dot pattern {3,2} at thickness 2 draws 6-unit dashes with 4-unit gaps.
        /// </summary>
        public DoubleCollection GetStrokeDashArray(EnumBorderType type)
        {
            DoubleCollection obj = null;
            switch (type)
            {
                case EnumBorderType.All_Round_Dot: //实点
                    obj = new DoubleCollection
                    {
                        1,
                        1
                    };
                    break;
                case EnumBorderType.All_Dot_Dash:
                    obj = new DoubleCollection
                    {
                        1,
                        1,
                        1,
                        1,
                        1,
                        1,
                        0,
                        1
                    };
                    break;
                case EnumBorderType.Large_Dot: //密排虚
                    obj = new DoubleCollection
                    {
                        2,
                        1,
                        1,
                        2
                    };
                    break;
                case EnumBorderType.Middle_Dot: //稀排虚
                    obj = new DoubleCollection
                    {
                        3,
                        2
                    };
                    break;
                case EnumBorderType.Dot_Dash:
                    obj = new DoubleCollection
                    {
                        4,
                        2,
                        2,
                        2,
                        2,
                        6
                    };
                    break;
                case EnumBorderType.Noun: //noun
                default:
                    // The int argument is only a capacity, so the collection is empty. An empty
                    // dash array draws a solid line.
                    obj = new DoubleCollection(1);
                    break;
            }
            return obj;
        }

        public void ChangeShapeDropShadowEffectStyle(object obj, Path path)
        {
            QuickStyle effectType = obj as QuickStyle;

            DropShadowEffect effect = new DropShadowEffect();
            // Shadow opacity arrives as a percentage and is inverted into 0..1. Example: 30 gives
            // |30-100|/100 = 0.7, and 0 gives fully opaque.
            effect.Opacity = Math.Abs(effectType.shaowOpacity - 100) / 100.00;
            effect.BlurRadius = effectType.shaowBlurRadius;
            effect.Color = effectType.shaowColor;
            // Converts the angle given here into WPF's Direction. Example: 45 gives -(45-90) = 45,
            // and 0 gives 90.
            effect.Direction = -(effectType.shaowDirection - 90);
            effect.ShadowDepth = effectType.shaowShadowDepth;

            path.Effect = effect;
        }

        public void ChangeShapeDropShadowEffect(object obj, Path path)
        {
            // obj is read as "Key,Value", for example "Angle,45" or "Opacity,20". The key picks
            // which single shadow property changes.
            string[] str = obj.ToString().Split(new char[] { ',' });

            DropShadowEffect effect = new DropShadowEffect
            {
                BlurRadius = 0,
                Direction = 90,
                ShadowDepth = 0
            };
            // If the path already has an effect, that effect is changed in place, so earlier Size,
            // Color and other settings are kept. Otherwise a new shadow starts with no blur and no
            // depth.
            if (path.Effect != null)
            {
                effect = path.Effect as DropShadowEffect;
            }
            switch (str[0])
            {
                case "Size":
                    effect.BlurRadius = double.Parse(str[1]);
                    break;
                case "Color":
                    effect.Color = (Color)ColorConverter.ConvertFromString(str[1].ToString());
                    break;
                case "Angle":
                    effect.Direction = -(double.Parse(str[1]) - 90); ;
                    break;
                case "Length":
                    effect.ShadowDepth = double.Parse(str[1]);
                    break;
                case "Opacity":
                    // Uses the same inverted percentage as the quick style. Example: "Opacity,20"
                    // gives 0.8.
                    effect.Opacity = Math.Abs(double.Parse(str[1]) - 100) / 100.00;
                    break;
                // Unknown keys leave the shadow unchanged but still reassign it to the path.
                default:
                    break;
            }
            path.Effect = effect;
        }

        public void ChangeShapeReflectionStyle(object obj, Path path)
        {
            QuickStyle reflectionType = obj as QuickStyle;
            // The reflection height is turned into a gradient offset of 1 - 1/height. Example: a
            // height of 4 gives 0.75, so the first three quarters of the mask are transparent.
            ChangeShapeReflectionStyle(reflectionType.invertedDistance, 1 - 1 / reflectionType.invertedHeight, path);
        }
        public void ChangeShapeReflectionStyle(double invertedDistance, double offset, Path path)
        {
            // A ShapeBase keeps at most one reflection, always as its first child. An existing one
            // is removed before the new one is inserted.
            if ((path.Parent as ShapeBase).Children[0].GetType().Name == "Rectangle")
                (path.Parent as ShapeBase).Children.RemoveAt(0);
            Rectangle InvertedImage = new Rectangle();
            InvertedImage.Name = "InvertedImage";
            //设置倒影的宽高
            InvertedImage.Width = path.ActualWidth != 0 ? path.ActualWidth : (path.Parent as ShapeBase).Width;
            InvertedImage.Height = path.ActualHeight != 0 ? path.ActualHeight : (path.Parent as ShapeBase).Height;
            InvertedImage.Margin = new Thickness(0, invertedDistance, 0, 0);
            VisualBrush visualBrush = new VisualBrush();
            // The VisualBrush paints a live image of the path, so later changes to the shape show
            // in its reflection.
            visualBrush.Visual = path;
            InvertedImage.Fill = visualBrush;
            LinearGradientBrush gradientBrush = new LinearGradientBrush();
            gradientBrush.StartPoint = new Point(0.5, 0);
            gradientBrush.EndPoint = new Point(0.5, 1);
            gradientBrush.GradientStops.Add(new GradientStop(Colors.Transparent, offset));
            gradientBrush.GradientStops.Add(new GradientStop(Colors.White, 1));
            // The mask is transparent up to offset and becomes opaque at the far end. Once
            // flipped, the reflection fades out away from the shape.
            InvertedImage.OpacityMask = gradientBrush;
            ScaleTransform scaleTransform = new ScaleTransform()
            {
                ScaleY = -1
            };
            // Flipping vertically about the bottom edge, at origin (0.5,1), draws the mirrored
            // image just below the rectangle's layout box. The top margin adds the requested gap.
            InvertedImage.RenderTransform = scaleTransform;
            InvertedImage.RenderTransformOrigin = new Point(0.5, 1);
            (path.Parent as ShapeBase).Children.Insert(0, InvertedImage);

        }
        public void ChangeShapeReflection(object obj, Path path)
        {
            // Reflection opacity arrives as a percentage and is inverted like the others. Example:
            // 25 gives 0.75.
            double opacity = double.Parse(obj.ToString());
            //图形存在倒影时
            if ((path.Parent as ShapeBase).Children[0].GetType().Name == "Rectangle")
            {
                Rectangle Reflection = ((path.Parent as ShapeBase).Children[0] as Rectangle);
                Reflection.Opacity = Math.Abs(opacity - 100) / 100.00;

            }
        }
        /// <summary>
        /// Unlike ChangeShapeReflection, the opacity here is applied as given, with no percentage
        /// conversion.
        /// </summary>
        public void ChangeShapeReflectionOpacity(double opacity, ShapeBase shapeBase)
        {
            //图形存在倒影时
            if (shapeBase.Children[0].GetType().Name == "Rectangle")
            {
                Rectangle Reflection = shapeBase.Children[0] as Rectangle;
                Reflection.Opacity = opacity;
            }
        }
        public void ChangeShapeBlurEffect(object obj, Path path)
        {
            QuickStyle effectType = obj as QuickStyle;
            // A shadow with zero depth and direction sits evenly around the shape, giving a glow
            // instead of an offset shadow.
            DropShadowEffect effect = new DropShadowEffect();
            effect.Opacity = Math.Abs(effectType.shaowOpacity - 100) / 100.00;
            effect.BlurRadius = effectType.shaowBlurRadius;
            effect.Color = effectType.shaowColor;
            effect.Direction = 0;
            effect.ShadowDepth = 0;

            path.Effect = effect;
        }
        /// <summary>
        /// Converts a transparency percentage into path opacity. Example: 25 gives 0.75 and 100
        /// gives 0.
        /// </summary>
        public void ChangeShapeOpacity(double opacity, Path path)
        {
            opacity = Math.Abs(opacity - 100) / 100.0;
            path.Opacity = opacity;
        }
        public void ChangeShapeMirror(Orientation orientation, Path path)
        {
            // The original shape stays in place. A copy is flipped and added beside it on the
            // current page's cache layer.
            ShapeBase oldShapeBase = path.Parent as ShapeBase;
            // 深度copy一份出来
            ShapeBase shapeBase = new ShapeBase(oldShapeBase);

            double left = 0;
            double top = 0;
            switch (orientation)
            {
                // 水平镜像
                case Orientation.Horizontal:
                    // A horizontal mirror places the copy 10 units to the right of the original's
                    // right edge, at the same top.
                    left = Canvas.GetLeft(oldShapeBase) + oldShapeBase.Width + 10;
                    top = Canvas.GetTop(oldShapeBase);
                    // The copy's RenderTransform must be a TransformGroup whose second child is a
                    // ScaleTransform. Negating its ScaleX, with the origin at the centre, flips
                    // the copy in place.
                    var hor = (shapeBase.RenderTransform as TransformGroup).Children[1] as ScaleTransform;
                    hor.ScaleX = -hor.ScaleX;

                    shapeBase.RenderTransformOrigin = new Point(0.5, 0.5);

                    shapeBase.bound = new Rect(left, top, oldShapeBase.bound.Width, oldShapeBase.bound.Height);
                    shapeBase.Width = oldShapeBase.bound.Width;
                    shapeBase.Height = oldShapeBase.bound.Height;

                    Canvas.SetLeft(shapeBase, left);
                    Canvas.SetTop(shapeBase, top);

                    break;
                // 垂直镜像
                case Orientation.Vertical:
                    var ver = (shapeBase.RenderTransform as TransformGroup).Children[1] as ScaleTransform;
                    ver.ScaleY = -ver.ScaleY;

                    shapeBase.RenderTransformOrigin = new Point(0.5, 0.5);

                    left = Canvas.GetLeft(oldShapeBase);
                    // A vertical mirror places the copy 10 units below the original's bottom edge,
                    // at the same left.
                    top = Canvas.GetTop(oldShapeBase) + oldShapeBase.Height + 10;

                    shapeBase.bound = new Rect(left, top, oldShapeBase.bound.Width, oldShapeBase.bound.Height);
                    shapeBase.Width = oldShapeBase.bound.Width;
                    shapeBase.Height = oldShapeBase.bound.Height;

                    Canvas.SetLeft(shapeBase, left);
                    Canvas.SetTop(shapeBase, top);

                    break;
            }

            // 插入镜像后的图形
            PageManager.GetInstance().curPageNode.cacheLayer.Children.Add(shapeBase);
        }
    }
    /// <summary>
    /// Carries one pointer event into DrawShapeCommand. ShapeManager reads only state (Down, Move
    /// or Up) and point.
    /// </summary>
    public class MousePressedData
    {
        public EnumState state;
        public Point point;
        public Shape shap;
        public PageNode pageNode;
        public int id;
    }
}
