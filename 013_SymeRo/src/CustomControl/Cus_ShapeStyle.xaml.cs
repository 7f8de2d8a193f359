/*
 * Code-behind for a shape-style panel that turns input on its color pickers, sliders, popups and
 * image buttons into calls to shapeTypeAction. Each call pairs an EnumActionShapeType with a
 * payload whose type depends on that kind. The constructor builds the shadow and shine color
 * swatches, then wires slider changes, bubbled button clicks from the popups and quick-style
 * areas, and the two StandardColors pickers to handlers that update preview rectangles and raise
 * those actions. SetDefaultAttribuate works in the other direction, copying a ShapeBase's fill,
 * stroke, line type, drop shadow, reflection and opacity into the controls. A handler on grid that
 * also receives handled presses closes every popup on each press and reopens only one whose own
 * anchor was clicked while it was open.
 */
using DrawView_UIResource;
using SymeRo.CustomCommand;
using SymeRo.DrawViewShape;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Cus_ShapeStyle.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_ShapeStyle : UserControl, IStandard
    {
        public delegate void ColorChangeHandler(System.Windows.Media.Brush brush);
        public event ColorChangeHandler BrushEvent;
        /// <summary>
        /// This is the only outward channel the handlers here use. The payload is a double for
        /// Opacity and Reflection, an Orientation for Mirror, a Brush for Fill, a string code for
        /// Effect, and a QuickStyle for Stroke, StrokeType and the four style kinds. Every call
        /// uses ?.Invoke, so until a subscriber assigns it, user input only changes the panel
        /// itself.
        /// </summary>
        public Action<EnumActionShapeType, Object> shapeTypeAction;
        public Cus_ShapeStyle()
        {
            InitializeComponent();
            // InitColors must run after InitializeComponent, because it adds swatches to
            // uniformgridShadow and uniformgridShine, which the markup creates.
            InitColors();
            //线条透明度
            this.slider.ValueChanged += Slider_ValueChanged; ;
            // The reflection slider sends its raw value on every change; the slider above does the
            // same for opacity through Slider_ValueChanged.
            this.sliderInvertedTransparency.ValueChanged += SliderInvertedTransparency_ValueChanged; ;
            //阴影绑定事件
            this.gridShadow.AddHandler(RangeBase.ValueChangedEvent, new RoutedPropertyChangedEventHandler<double>(SliderShadow_ValueChanged));
            //快速样式绑定事件
            this.gridShapeStyle.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.ShapeStyle));
            // One ShapeStyle handler serves four containers. It tells shadow, reflection, shine
            // and quick styles apart by the clicked button's name, not by which container raised
            // the event. In the same way, the shadow sliders are handled once on gridShadow rather
            // than one by one.
            this.splShadow.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.ShapeStyle));
            this.splInverted.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.ShapeStyle));
            this.splShine.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.ShapeStyle));
            //线条绑定事件
            this.popup_line.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.LineShap));

            //绑定填充颜色、绑定边框颜色、绑定线条类型事件
            cbFillColors.BrushEvent += new StandardColors.ColorChangeHandler(ShapeFillEvent);
            // A color chosen in the fill picker goes out as a Fill action; a color chosen in the
            // border picker goes out as a Stroke action wrapped in a QuickStyle.
            cbBorderColors.BrushEvent += new StandardColors.ColorChangeHandler(ShapeBorderEvent);
            //绑定阴影、反射、光盘的弹出event
            popup_Shadow.AddHandler(Button.ClickEvent, new RoutedEventHandler(ShadowShape));

            // Choosing an image in one of these popups fills its preview rectangle and expands the
            // matching settings panel.
            popup_Inverted.AddHandler(Button.ClickEvent, new RoutedEventHandler(InvertedShape));
            popup_Shine.AddHandler(Button.ClickEvent, new RoutedEventHandler(ShineShape));
            //通过标记帮忙识别样式Border的边框。注意：改变这两个属性名将无法使用。
            cbFillColors.borderPath.Tag = "ShapeAttribuateBgBorder";
            // These tags must equal the strings UIElementMouseDown compares against; otherwise,
            // clicking a picker's own border while its popup is open would close the popup instead
            // of keeping it.
            cbBorderColors.borderPath.Tag = "ShapeAttribuateStrokeBorder";
            // Passing true registers for handled presses too, so the dismiss logic still runs
            // after a child handler, such as the border click handlers or grid_MouseDown, has set
            // Handled.
            this.grid.AddHandler(UIElement.MouseDownEvent, new RoutedEventHandler(UIElementMouseDown), true);
        }

        /// <summary>
        /// This is the light-dismiss logic. It snapshots which of the eight popups are open, closes
        /// them all, then reopens at most one: the popup whose anchor (a tagged picker border, a
        /// named Border or a named Rectangle) is the press's original source and which was open
        /// before. For example, with popup_Shadow open, a press on borderShadow keeps it open,
        /// while a press anywhere else in grid closes it. A popup that was closed stays closed
        /// here; opening is left to the anchors' own handlers.
        /// </summary>
        private void UIElementMouseDown(object sender, RoutedEventArgs e)
        {
            // A press that a popup's own button or slider has taken is left to it, as it would
            // lose its click if the popup closed now.
            if (e.Handled && e.OriginalSource is Visual v && !this.grid.IsAncestorOf(v))
                return;
            // The snapshot must be taken before the closing block below, because the reopen checks
            // need the earlier states.
            bool isPopFill = this.cbFillColors.popup.IsOpen;
            bool isPopBorder = this.cbBorderColors.popup.IsOpen;
            bool isPopLine = this.popup_line.IsOpen;
            bool isPopShadow = this.popup_Shadow.IsOpen;
            bool isPopInverted = this.popup_Inverted.IsOpen;
            bool isPopShine = this.popup_Shine.IsOpen;
            bool isPopSetShadow = this.popupShadow.IsOpen;
            bool isPopSetShine = this.popupShine.IsOpen;
            //关闭子窗口
            this.cbFillColors.popup.IsOpen = false;
            this.cbBorderColors.popup.IsOpen = false;
            this.popup_line.IsOpen = false;
            this.popup_Shadow.IsOpen = false;
            this.popup_Inverted.IsOpen = false;
            this.popup_Shine.IsOpen = false;
            this.popupShadow.IsOpen = false;
            this.popupShine.IsOpen = false;
            // OriginalSource is the innermost element hit. A press on a child drawn inside an
            // anchor, rather than on the anchor itself, therefore matches none of the branches and
            // leaves every popup closed.
            UIElement uIElement = e.OriginalSource as UIElement;
            //面板边框判断
            if (uIElement is Border)
            {
                Border border = uIElement as Border;
                // The two color pickers are recognised by Tag because their borders live inside
                // the StandardColors controls; the other anchors are matched by Name.
                if (border.Tag != null && border.Tag.ToString() == "ShapeAttribuateBgBorder" && isPopFill)
                {
                    this.cbFillColors.popup.IsOpen = true;
                }
                else if (border.Tag != null && border.Tag.ToString() == "ShapeAttribuateStrokeBorder" && isPopBorder)
                {
                    this.cbBorderColors.popup.IsOpen = true;
                }
                else if (border.Name == "borderLine" && isPopLine)
                {
                    this.popup_line.IsOpen = true;
                }
                else if (border.Name == "borderShadow" && isPopShadow)
                {
                    this.popup_Shadow.IsOpen = true;
                }
                else if (border.Name == "borderInverted" && isPopInverted)
                {
                    this.popup_Inverted.IsOpen = true;
                }
                else if (border.Name == "borderShine" && isPopShine)
                {
                    this.popup_Shine.IsOpen = true;
                }
            }
            //设置阴影和光蛆Rectangle判断
            else if (uIElement is Rectangle)
            {
                Rectangle rectangle = uIElement as Rectangle;
                // The two swatch palettes are anchored on their color preview rectangles rather
                // than on a Border.
                if (rectangle.Name == "rectShadowBack" && isPopSetShadow)
                {
                    this.popupShadow.IsOpen = true;
                }
                else if (rectangle.Name == "rectShineBack" && isPopSetShine)
                {
                    this.popupShine.IsOpen = true;
                }
            }
        }

        /// <summary>
        /// Sends the slider value as it is, without conversion. SetDefaultAttribuate fills this
        /// slider with 100 minus the reflection rectangle's opacity times 100, so a value of 70
        /// stands for opacity 0.3.
        /// </summary>
        private void SliderInvertedTransparency_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            shapeTypeAction?.Invoke(EnumActionShapeType.Reflection, this.sliderInvertedTransparency.Value);
        }

        /// <summary>
        /// Receives each slider ValueChanged that bubbles up through gridShadow and turns it into a
        /// text code: a fixed prefix per slider name, followed by the value. For example,
        /// sliderShadowBlur moved to 5 sends Effect with "S.b.5". Sliders with other names return
        /// without raising anything. Value.ToString uses the current culture, so a fractional value
        /// such as 2.5 may be written with a comma.
        /// </summary>
        private void SliderShadow_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = (Slider)e.Source;
            string code = string.Empty;
            switch (slider.Name)
            {
                case "sliderShadowAngle":
                    code = "S.d." + slider.Value.ToString();
                    break;
                case "sliderShadowBlur":
                    code = "S.b." + slider.Value.ToString();
                    break;
                case "sliderShadowOffset":
                    code = "S.e." + slider.Value.ToString();
                    break;
                case "sliderShadowTransparency":
                    code = "S.o." + slider.Value.ToString();
                    break;
                default:
                    return;
            }
            //触发阴影
            shapeTypeAction?.Invoke(EnumActionShapeType.Effect, code);
        }


        #region 光盘效果
        /// <summary>
        /// Handles a Click bubbling from a button in popup_Shine. The source is taken to be an
        /// ImageRadioButton, and its enabledSource becomes the preview image in rectShine. The
        /// handler then closes the popup and puts the shine panel and its two toggle buttons into
        /// the expanded state that btnShineToggle_Click expects: btnShineToggle hidden and
        /// btnShineToggle1 shown.
        /// </summary>
        private void ShineShape(object sender, RoutedEventArgs e)
        {
            ImageRadioButton imageRadioButton = e.Source as ImageRadioButton;
            this.rectShine.Fill = new ImageBrush(imageRadioButton.enabledSource);
            this.popup_Shine.IsOpen = false;
            this.btnShineToggle.Visibility = Visibility.Hidden;
            this.btnShineToggle1.Visibility = Visibility.Visible;
            this.gridShine.Visibility = Visibility.Visible;
        }
        #endregion

        #region 反射效果
        /// <summary>
        /// Same steps as ShineShape, applied to the reflection popup, preview rectangle and panel.
        /// </summary>
        private void InvertedShape(object sender, RoutedEventArgs e)
        {
            ImageRadioButton imageRadioButton = e.Source as ImageRadioButton;
            this.rectInverted.Fill = new ImageBrush(imageRadioButton.enabledSource);
            this.popup_Inverted.IsOpen = false;
            this.btnInvertedToggle.Visibility = Visibility.Hidden;
            this.btnInvertedToggle1.Visibility = Visibility.Visible;
            this.gridInverted.Visibility = Visibility.Visible;
        }
        #endregion

        #region  阴影
        /// <summary>
        /// 阴影效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShadowShape(object sender, RoutedEventArgs e)
        {
            // Same steps as ShineShape, applied to the shadow popup, preview rectangle and panel;
            // the panel it shows is gridShadow, which holds the shadow sliders.
            ImageRadioButton imageRadioButton = e.Source as ImageRadioButton;
            this.rectShadow.Fill = new ImageBrush(imageRadioButton.enabledSource);
            this.popup_Shadow.IsOpen = false;
            this.btnShadowToggle.Visibility = Visibility.Hidden;
            this.btnShadowToggle1.Visibility = Visibility.Visible;
            this.gridShadow.Visibility = Visibility.Visible;
        }
        #endregion

        #region 初始化颜色
        private void InitColors()
        {
            // Keys come from the StandardColors.CusColorEnum names, which also become each Label's
            // Name, so they must be valid element names. Add throws on a duplicate key, so each
            // name can appear only once.
            Dictionary<string, Color> colors = new Dictionary<string, System.Windows.Media.Color>();
            colors.Add(StandardColors.CusColorEnum.Black.ToString(), System.Windows.Media.Colors.Black);
            colors.Add(StandardColors.CusColorEnum.DarkBlue.ToString(), System.Windows.Media.Colors.DarkBlue);
            colors.Add(StandardColors.CusColorEnum.Indigo.ToString(), System.Windows.Media.Colors.Indigo);
            colors.Add(StandardColors.CusColorEnum.DarkRed.ToString(), System.Windows.Media.Colors.DarkRed);
            colors.Add(StandardColors.CusColorEnum.OrangeRed.ToString(), System.Windows.Media.Colors.OrangeRed);
            colors.Add(StandardColors.CusColorEnum.Olive.ToString(), System.Windows.Media.Colors.Olive);
            colors.Add(StandardColors.CusColorEnum.Green.ToString(), System.Windows.Media.Colors.Green);
            colors.Add(StandardColors.CusColorEnum.Teal.ToString(), System.Windows.Media.Colors.Teal);
            colors.Add(StandardColors.CusColorEnum.Blue.ToString(), System.Windows.Media.Colors.Blue);
            colors.Add(StandardColors.CusColorEnum.SlateGray.ToString(), System.Windows.Media.Colors.SlateGray);
            colors.Add(StandardColors.CusColorEnum.Gray.ToString(), System.Windows.Media.Colors.Gray);
            colors.Add(StandardColors.CusColorEnum.Red.ToString(), System.Windows.Media.Colors.Red);
            colors.Add(StandardColors.CusColorEnum.Orange.ToString(), System.Windows.Media.Colors.Orange);
            colors.Add(StandardColors.CusColorEnum.YellowGreen.ToString(), System.Windows.Media.Colors.YellowGreen);
            colors.Add(StandardColors.CusColorEnum.Aqua.ToString(), System.Windows.Media.Colors.Aqua);
            colors.Add(StandardColors.CusColorEnum.LightBlue.ToString(), System.Windows.Media.Colors.LightBlue);
            colors.Add(StandardColors.CusColorEnum.Violet.ToString(), System.Windows.Media.Colors.Violet);
            colors.Add(StandardColors.CusColorEnum.Yellow.ToString(), System.Windows.Media.Colors.Yellow);
            colors.Add(StandardColors.CusColorEnum.Lime.ToString(), System.Windows.Media.Colors.Lime);
            colors.Add(StandardColors.CusColorEnum.Turquoise.ToString(), System.Windows.Media.Colors.Turquoise);
            colors.Add(StandardColors.CusColorEnum.SkyBlue.ToString(), System.Windows.Media.Colors.SkyBlue);
            colors.Add(StandardColors.CusColorEnum.LightGray.ToString(), System.Windows.Media.Colors.LightGray);
            colors.Add(StandardColors.CusColorEnum.Tan.ToString(), System.Windows.Media.Colors.Tan);
            colors.Add(StandardColors.CusColorEnum.White.ToString(), System.Windows.Media.Colors.White);
            //初始化阴影颜色
            foreach (var kv in colors)
            {
                // Every color gets one swatch in the shadow palette and one in the shine palette,
                // so both palettes offer the same 24 colors.
                this.CreateShadowColors(kv.Key, kv.Value);
                this.CreateShineColors(kv.Key, kv.Value);
            }
        }
        #endregion

        #region 创建阴影颜色
        /// <summary>
        /// Creates one clickable 40 by 40 shadow swatch. The Tag marks it for Lbl_MouseDown, and
        /// the tooltip is bound to a resource whose key is lbl_ followed by the color name.
        /// </summary>
        private void CreateShadowColors(string colorName, System.Windows.Media.Color color)
        {
            Label lbl = new Label();
            lbl.Tag = "ShadowColor";
            lbl.Width = 40;
            lbl.Height = 40;
            lbl.Name = colorName;
            lbl.Background = new SolidColorBrush(color);
            lbl.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Gray);
            lbl.BorderThickness = new System.Windows.Thickness(1);
            lbl.SetResourceReference(System.Windows.FrameworkElement.ToolTipProperty, "lbl_" + colorName);
            lbl.Margin = new System.Windows.Thickness(2);
            lbl.MouseDown += Lbl_MouseDown;
            this.uniformgridShadow.Children.Add(lbl);

        }
        #endregion

        #region 创建高光颜色
        /// <summary>
        /// Builds the same swatch as CreateShadowColors, but tagged for the shine palette, and its
        /// tooltip is the plain color name rather than a resource reference.
        /// </summary>
        private void CreateShineColors(string colorName, System.Windows.Media.Color color)
        {
            Label lbl = new Label();
            lbl.Tag = "ShineColor";
            lbl.Width = 40;
            lbl.Height = 40;
            lbl.Name = colorName;
            lbl.Background = new SolidColorBrush(color);
            lbl.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Gray);
            lbl.BorderThickness = new System.Windows.Thickness(1);
            lbl.ToolTip = colorName;
            lbl.Margin = new System.Windows.Thickness(2);
            lbl.MouseDown += Lbl_MouseDown;
            this.uniformgridShine.Children.Add(lbl);
        }
        #endregion

        #region 颜色标选
        /// <summary>
        /// Shared by both palettes and dispatched by Tag. A shadow swatch copies its brush into
        /// rectShadowBack, closes the palette and sends an Effect code. A shine swatch only updates
        /// rectShineBack and closes its palette, raising no action.
        /// </summary>
        private void Lbl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Label lblColor = e.Source as Label;
            if (lblColor != null)
            {
                if (lblColor.Tag.ToString() == "ShadowColor")
                {
                    this.rectShadowBack.Fill = lblColor.Background;
                    this.popupShadow.IsOpen = false;
                    // SolidColorBrush.ToString gives the color in hex form, for example
                    // "#FF000000" for Black, so the code becomes "S.c.#FF000000".
                    string code = "S.c." + this.rectShadowBack.Fill;
                    shapeTypeAction?.Invoke(EnumActionShapeType.Effect, code);
                }
                else if (lblColor.Tag.ToString() == "ShineColor")
                {
                    this.rectShineBack.Fill = lblColor.Background;
                    this.popupShine.IsOpen = false;

                }
            }
        }
        #endregion

        #region 图形
        /// <summary>
        /// 图形的更多形状按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShapMore_Click(object sender, RoutedEventArgs e)
        {
            // Shows or hides the extra shapes area and swaps the two arrow images, so exactly one
            // of borderShapImage1 and borderShapImage2 is visible at a time.
            if (this.borderShapCollapsedStyle.Visibility == Visibility.Collapsed)
            {
                this.borderShapCollapsedStyle.Visibility = Visibility.Visible;
                this.borderShapImage1.Visibility = Visibility.Hidden;
                this.borderShapImage2.Visibility = Visibility.Visible;
            }
            else
            {
                this.borderShapCollapsedStyle.Visibility = Visibility.Collapsed;
                this.borderShapImage1.Visibility = Visibility.Visible;
                this.borderShapImage2.Visibility = Visibility.Hidden;
            }
            // Marking the click handled stops it from bubbling further, so container-level Click
            // handlers such as ShapeStyle do not see it.
            e.Handled = true;
        }


        #endregion



        #region 线条

        //线条Item点击
        private void borderSymbol_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the line anchor opens its popup if closed and closes it if open.
            this.popup_line.IsOpen = !this.popup_line.IsOpen;
            e.Handled = true;
        }
        #endregion

        #region 阴影

        //阴影Item点击
        private void borderShadow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Toggles the shadow image popup and keeps borderShadow in the highlight color that
            // the hover handlers also use.
            this.popup_Shadow.IsOpen = !this.popup_Shadow.IsOpen;
            this.borderShadow.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x4A, 0x90, 0xE2));
            e.Handled = true;
        }
        #endregion

        #region 反射效果
        //反射效果Item点击
        private void borderInverted_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.popup_Inverted.IsOpen = !this.popup_Inverted.IsOpen;
            this.borderInverted.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x4A, 0x90, 0xE2));
            e.Handled = true;
        }
        #endregion

        #region 光盘效果
        //聚光灯Item点击
        private void borderShine_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.popup_Shine.IsOpen = !this.popup_Shine.IsOpen;
            this.borderShine.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x4A, 0x90, 0xE2));
            e.Handled = true;
        }
        #endregion

        #region 光效果
        //阴影Item鼠标进入
        private void borderShadow_MouseEnter(object sender, MouseEventArgs e)
        {
            // Each hover pair swaps its anchor between the highlight color and its base color; all
            // four anchors use the same two colors.
            this.borderShadow.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x4A, 0x90, 0xE2));
            e.Handled = true;
        }
        //阴影Item鼠标离开
        private void borderShadow_MouseLeave(object sender, MouseEventArgs e)
        {
            this.borderShadow.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x25, 0x93, 0xFB));
        }
        //反射Item鼠标进入
        private void borderInverted_MouseEnter(object sender, MouseEventArgs e)
        {
            this.borderInverted.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x4A, 0x90, 0xE2));
            e.Handled = true;
        }
        //反射Item鼠标离开
        private void borderInverted_MouseLeave(object sender, MouseEventArgs e)
        {
            this.borderInverted.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x25, 0x93, 0xFB));
            e.Handled = true;
        }
        //聚光灯Item鼠标进入
        private void borderShine_MouseEnter(object sender, MouseEventArgs e)
        {
            this.borderShine.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x4A, 0x90, 0xE2));
        }
        //聚光灯Item鼠标离开
        private void borderShine_MouseLeave(object sender, MouseEventArgs e)
        {
            this.borderShine.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x25, 0x93, 0xFB));
            e.Handled = true;
        }


        //阴影绚颜料板触发
        private void rectShadowBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Toggles the shadow color palette. UIElementMouseDown recognises rectShadowBack by
            // name, so a press here while the palette is open is not treated as an outside click.
            this.popupShadow.IsOpen = !this.popupShadow.IsOpen;
            e.Handled = true;
        }
        //阴影绚颜料板触发
        private void rectShineBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Toggles the shine color palette, which UIElementMouseDown recognises through
            // rectShineBack in the same way.
            this.popupShine.IsOpen = !this.popupShine.IsOpen;
            e.Handled = true;
        }
        #endregion

        #region 线条 阴影 光效果校色
        //线条透明度
        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Sends the slider value as it is. SetDefaultAttribuate sets it to 100 minus the path
            // opacity times 100, so 25 here stands for opacity 0.75.
            shapeTypeAction?.Invoke(EnumActionShapeType.Opacity, this.slider.Value);
        }
        //对象翻转
        private void btnHorizontal_Click(object sender, RoutedEventArgs e)
        {
            // Both flip buttons send the same Mirror kind and differ only in the Orientation
            // payload.
            shapeTypeAction?.Invoke(EnumActionShapeType.Mirror, Orientation.Horizontal);
        }
        private void btnVertical_Click(object sender, RoutedEventArgs e)
        {
            shapeTypeAction?.Invoke(EnumActionShapeType.Mirror, Orientation.Vertical);
        }
        #endregion


        #region 快速样式事件

        //快速样式
        private void ShapeStyle(object sender, RoutedEventArgs e)
        {
            // All six image and picker popups close first, whatever the source; the two swatch
            // palettes are not among them.
            this.ColsePopup();
            ImageRadioButton imageRadioButton = e.Source as ImageRadioButton;
            if (imageRadioButton != null)
            {
                // The branch is chosen by a substring of the button name, checked in this order. A
                // name containing none of the four markers raises nothing.
                if (imageRadioButton.Name.Contains("imgStyle"))
                {
                    //绑定值
                    this.rectShadowBack.Fill = new SolidColorBrush(imageRadioButton.quickStyle.shaowColor);
                    // Assigning a slider value raises its ValueChanged handlers when the value
                    // actually changes. Any listeners on these sliders therefore run before the
                    // ShadowStyle action goes out.
                    this.cbShadowAngle.Text = imageRadioButton.quickStyle.shaowDirection.ToString();
                    this.sliderShadowBlur.Value = imageRadioButton.quickStyle.shaowBlurRadius;
                    this.sliderShadowOffset.Value = imageRadioButton.quickStyle.shaowShadowDepth;
                    this.sliderShadowTransparency.Value = imageRadioButton.quickStyle.shaowOpacity;


                    shapeTypeAction?.Invoke(EnumActionShapeType.ShadowStyle, imageRadioButton.quickStyle);
                }
                else if (imageRadioButton.Name.Contains("imgInverted"))
                {
                    shapeTypeAction?.Invoke(EnumActionShapeType.InvertedStyle, imageRadioButton.quickStyle);
                }
                else if (imageRadioButton.Name.Contains("imgShine"))
                {
                    // The shine quick style reuses the shadow-named members of QuickStyle: the
                    // color for the swatch, the blur radius for the size and the opacity for the
                    // transparency.
                    this.rectShineBack.Fill = new SolidColorBrush(imageRadioButton.quickStyle.shaowColor);
                    this.sliderShineSize.Value = imageRadioButton.quickStyle.shaowBlurRadius;
                    this.sliderShineTransparency.Value = imageRadioButton.quickStyle.shaowOpacity;
                    shapeTypeAction?.Invoke(EnumActionShapeType.ShineStyle, imageRadioButton.quickStyle);
                }
                else if (imageRadioButton.Name.Contains("imgQuickStyle"))
                    shapeTypeAction?.Invoke(EnumActionShapeType.QuickStyle, imageRadioButton.quickStyle);
            }
        }
        #endregion

        #region 边框线
        //线条类型
        private void LineShap(object sender, RoutedEventArgs e)
        {
            // Handles a Click bubbling from a line-type button in popup_line. The button's image
            // becomes the preview in rectSymbol, and its Name selects the border type.
            ImageRadioButton imageRadioButton = e.Source as ImageRadioButton;
            this.rectSymbol.Fill = new ImageBrush(imageRadioButton.enabledSource);
            // The popup is open when one of its buttons is clicked, so this toggle closes it.
            this.popup_line.IsOpen = !this.popup_line.IsOpen; ;
            this.LineTypeChanged(imageRadioButton.Name);
        }

        private void LineTypeChanged(string btnName)
        {
            // Builds a stroke style from the border picker's current fill, with the width fixed at
            // 1.0. A non-empty name is mapped to a border type and sent as StrokeType; an empty or
            // null name sends a plain Stroke with solidType left unset.
            QuickStyle style = new QuickStyle();
            style.strokeBrush = this.cbBorderColors.recBg.Fill;
            style.width = 1.0;
            //获取线条类型
            if (!string.IsNullOrEmpty(btnName))
            {
                style.solidType = ExcuteAttribuateCommand.GetInstance(null).GetBorderType(btnName);
                shapeTypeAction?.Invoke(EnumActionShapeType.StrokeType, style);
            }
            else
                shapeTypeAction?.Invoke(EnumActionShapeType.Stroke, style);
        }
        #endregion

        #region 填充颜色

        private void ShapeFillEvent(System.Windows.Media.Brush brush)
        {
            shapeTypeAction?.Invoke(EnumActionShapeType.Fill, brush);
        }
        #endregion

        #region 边框颜色设置
        private void ShapeBorderEvent(System.Windows.Media.Brush brush)
        {
            // Only strokeBrush is set; the other QuickStyle members keep whatever the constructor
            // gives them, unlike in LineTypeChanged, which sets the width to 1.0.
            QuickStyle quickStyle = new QuickStyle
            {
                strokeBrush = brush
            };
            shapeTypeAction?.Invoke(EnumActionShapeType.Stroke, quickStyle);
        }
        #endregion

        #region 关闭Popup的方法
        /// <summary>
        /// Closes the six image and picker popups; popupShadow and popupShine, the two swatch
        /// palettes, are left as they are.
        /// </summary>
        public void ColsePopup()
        {
            this.cbBorderColors.popup.IsOpen = false;
            this.cbFillColors.popup.IsOpen = false;
            this.popup_line.IsOpen = false;
            this.popup_Shadow.IsOpen = false;
            this.popup_Inverted.IsOpen = false;
            this.popup_Shine.IsOpen = false;
        }
        #endregion

        #region 设置默认属性
        /// <summary>
        /// T 当前图形形状
        /// </summary>
        /// <typeparam name="T">对象</typeparam> 
        public void SetDefaultAttribuate<T>(T para)
        {
            // Loads a shape's current style into the controls; para is expected to be a ShapeBase.
            // Each slider whose value changes raises its ValueChanged handler, so loading also
            // sends actions back through shapeTypeAction.
            ShapeBase shapeBase = para as ShapeBase;
            this.cbFillColors.recBg.Fill = shapeBase.path.Fill;
            this.cbBorderColors.recBg.Fill = shapeBase.path.Stroke;

            //绑定线条类型
            EnumBorderType enumBorderType = shapeBase.strokeType;

            // The line-type buttons in uniformgrid are indexed by the numeric value of
            // EnumBorderType, so their order in the markup must match the enum order.
            if (this.uniformgrid.Children[(int)enumBorderType] != null)
            {
                ImageRadioButton ItemImage = this.uniformgrid.Children[(int)enumBorderType] as ImageRadioButton;
                ItemImage.IsChecked = true;
                this.rectSymbol.Fill = new ImageBrush(ItemImage.enabledSource);
            }


            //阴影设置默认值
            DropShadowEffect dropShadowEffect = new DropShadowEffect
            {
                BlurRadius = 0,
                Direction = 90,
                ShadowDepth = 0,
                Color = System.Windows.Media.Colors.Black,
                Opacity = 100,
            };
            // Without an effect on the path, the defaults above are shown: black, no blur, no
            // depth and direction 90.
            if (shapeBase.path.Effect != null)
            {
                dropShadowEffect = shapeBase.path.Effect as DropShadowEffect;
            }

            //绑定阴影
            this.rectShadowBack.Fill = new SolidColorBrush(dropShadowEffect.Color);
            // The slider and DropShadowEffect.Direction run in opposite directions with a 90
            // degree offset: Direction 90 gives 0, Direction 0 gives 90, and Direction 180 gives
            // -90.
            this.sliderShadowAngle.Value = -dropShadowEffect.Direction + 90;
            this.sliderShadowBlur.Value = dropShadowEffect.BlurRadius;
            this.sliderShadowOffset.Value = dropShadowEffect.ShadowDepth;
            // The slider shows transparency as a percentage, so Opacity 0.4 gives 60.
            this.sliderShadowTransparency.Value = 100 - dropShadowEffect.Opacity * 100;


            //反射
            if (shapeBase.Children[0].GetType().Name != "Path")
            {
                // A shape whose first child is not a Path is taken to hold a reflection Rectangle
                // there, and its opacity is shown the same way, with 0.3 giving 70. Otherwise, the
                // reflection slider is reset to 0.
                Rectangle rectangle = shapeBase.Children[0] as Rectangle;

                this.sliderInvertedTransparency.Value = 100 - rectangle.Opacity * 100;
            }
            else {
                this.sliderInvertedTransparency.Value = 0;
            }


            //透明度展示
            this.slider.Value = 100 - shapeBase.path.Opacity * 100;

        }
        #endregion

        #region 边框线Item
        //边框线Item鼠标进入
        private void borderLine_MouseEnter(object sender, MouseEventArgs e)
        {
            // The line anchor uses the same highlight and base colors as the other anchors.
            this.borderLine.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x4A, 0x90, 0xE2));
        }
        //边框线Item点击
        private void borderLine_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Unlike the other anchor click handlers, this one does not mark the press handled.
            this.borderLine.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x4A, 0x90, 0xE2));
            this.popup_line.IsOpen = !this.popup_line.IsOpen;
        }
        //边框线Item鼠标离开
        private void borderLine_MouseLeave(object sender, MouseEventArgs e)
        {
            this.borderLine.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x25, 0x93, 0xFB));
        }
        #endregion

        #region 展开收起设置面板
        //阴影设置展开收起
        private void btnShadowToggle_Click(object sender, RoutedEventArgs e)
        {
            // btnShadowToggle is shown only while the panel is collapsed, and btnShadowToggle1
            // only while it is expanded; ShadowShape keeps the same pairing when it expands the
            // panel.
            if (this.gridShadow.Visibility == Visibility.Collapsed)
            {
                this.gridShadow.Visibility = Visibility.Visible;
                this.btnShadowToggle.Visibility = Visibility.Hidden;
                this.btnShadowToggle1.Visibility = Visibility.Visible;
            }
            else
            {
                this.gridShadow.Visibility = Visibility.Collapsed;
                this.btnShadowToggle.Visibility = Visibility.Visible;
                this.btnShadowToggle1.Visibility = Visibility.Hidden;
            }
        }
        //反射设置展开收起
        private void btnInvertedToggle_Click(object sender, RoutedEventArgs e)
        {
            // Same collapse and expand pairing as for the shadow panel, applied to gridInverted
            // and its two buttons.
            if (this.gridInverted.Visibility == Visibility.Collapsed)
            {
                this.gridInverted.Visibility = Visibility.Visible;
                this.btnInvertedToggle.Visibility = Visibility.Hidden;
                this.btnInvertedToggle1.Visibility = Visibility.Visible;
            }
            else
            {
                this.gridInverted.Visibility = Visibility.Collapsed;
                this.btnInvertedToggle.Visibility = Visibility.Visible;
                this.btnInvertedToggle1.Visibility = Visibility.Hidden;
            }
        }
        //光效果设置展开收起
        private void btnShineToggle_Click(object sender, RoutedEventArgs e)
        {
            // Same pairing again for gridShine, which ShineShape also expands.
            if (this.gridShine.Visibility == Visibility.Collapsed)
            {
                this.gridShine.Visibility = Visibility.Visible;
                this.btnShineToggle.Visibility = Visibility.Hidden;
                this.btnShineToggle1.Visibility = Visibility.Visible;
            }
            else
            {
                this.gridShine.Visibility = Visibility.Collapsed;
                this.btnShineToggle.Visibility = Visibility.Visible;
                this.btnShineToggle1.Visibility = Visibility.Hidden;
            }
        }
        #endregion

        private void grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marks the press handled so it goes no further up the tree. The dismiss handler on
            // grid is registered to receive handled presses, so setting this does not stop it.
            e.Handled = true;
        }

    }
}
