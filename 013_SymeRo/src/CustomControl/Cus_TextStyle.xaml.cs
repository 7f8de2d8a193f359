/*
 * Drives a text-styling panel by turning clicks, combo-box picks and slider moves into calls of
 * TextAttribuateAction, each with an EnumTextAttribuateType and a payload. These inputs come from
 * the panel's own controls and from the embedded textQuickStyle control, and the actual text
 * changes are left to whoever subscribes. SetDefaultAttribuate works the other way: it reads a
 * TextBoxNode's selection, line height and drop shadow and loads them into the same controls.
 * Those assignments can raise the change handlers, so showing values can also report them back.
 * Several popups share one grid-level mouse handler that closes them all on any press except the
 * one whose trigger was pressed. The constructor must build the XAML tree before color swatches
 * and handlers are attached.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using DrawView_UIResource;
using SymeRo;
using SymeRo.TextNode;
using Microsoft.Web.WebView2.Wpf;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Cus_TextStyle.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_TextStyle : UserControl, IStandard
    {
        /// <summary>
        /// 快捷样式点击回调
        /// </summary>
        public Action<object> RectBgAction;
        /// <summary>
        /// 文本属性操作回调
        /// </summary>
        public Action<EnumTextAttribuateType,object> TextAttribuateAction;
        /// <summary>
        /// Raised only from Lbl_MouseDown when a shine swatch is picked, carrying that swatch's
        /// background brush; shadow swatches report through TextAttribuateAction instead.
        /// </summary>
        public event ColorChangeHandler BrushEvent;
        public delegate void ColorChangeHandler(Brush brush);
        /// <summary>
        /// InitializeComponent must run first, because InitColors and AttachEvents reach named
        /// elements such as uniformgridShadow and textQuickStyle that it creates.
        /// </summary>
        public Cus_TextStyle()
        {
            InitializeComponent();
            InitColors();
            AttachEvents();
            slider.ValueChanged += Slider_ValueChanged;
            sliderShadowAngle.ValueChanged += SliderShadowValueChanged;
            sliderShadowBlur.ValueChanged += SliderShadowValueChanged;
            sliderShadowOffset.ValueChanged += SliderShadowValueChanged;
            sliderShadowTransparency.ValueChanged += SliderShadowValueChanged;
            // Registering ButtonBase.ClickEvent on the popup catches clicks raised by any button
            // inside its content as they bubble up, so one handler serves every shape choice in
            // that popup.
            popup_Shadow.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ShadowShape));
            popup_Inverted.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(InvertedShape));
            popup_Shine.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ShineShape));
            // The final true makes this handler run even for presses an inner handler has already
            // marked handled, such as the border toggles below, so the close-all step sees every
            // press on the grid.
            grid.AddHandler(UIElement.MouseDownEvent, new RoutedEventHandler(UIElementMouseDown), true);
        }
        /// <summary>
        /// 点击界面布局，popup关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UIElementMouseDown(object sender, RoutedEventArgs e)
        {
            // A press that a popup's own button or slider has taken is left to it, as it would
            // lose its click if the popup closed now.
            if (e.Handled && e.OriginalSource is Visual v && !grid.IsAncestorOf(v))
                return;
            #region 调色版模拟Triger
            // Open states are read as they stand when the press reaches the grid, after any toggle
            // on the trigger itself, and are kept so that one popup can be reopened after the
            // blanket close below.
            bool textFonrColorPopIsOpen = textQuickStyle.cbFontColor.popup.IsOpen;
            bool textFonrBackColorPopIsOpen = textQuickStyle.cbFontBackColor.popup.IsOpen;
            bool textFonrSymbolPopIsOpen = textQuickStyle.popup_Symbol.IsOpen;
            bool shadowColorPopupIsOpen = popup_Shadow.IsOpen;
            bool invertedColorPopupIsOpen = popup_Inverted.IsOpen;
            bool shineColorPopupIsOpen = popup_Shine.IsOpen;
            bool shadowStylePopupIsOpen = popupShadow.IsOpen;
            bool shineStylePopupIsOpen = popupShine.IsOpen;
            // Every popup is closed first, and the checks below reopen at most one. For example, a
            // press on borderShadow while popup_Shadow is open closes the others and leaves
            // popup_Shadow open, while a press elsewhere on the grid leaves all eight closed.
            textQuickStyle.cbFontColor.popup.IsOpen = false;
            textQuickStyle.cbFontBackColor.popup.IsOpen = false;
            textQuickStyle.popup_Symbol.IsOpen = false;
            popup_Shadow.IsOpen = false;
            popup_Inverted.IsOpen = false;
            popup_Shine.IsOpen = false;
            popupShadow.IsOpen = false;
            popupShine.IsOpen = false;
            #endregion
            // Only the exact element under the pointer is tested. A press on a child inside a
            // trigger border therefore matches no name or Tag and counts as a press elsewhere.
            UIElement source = e.OriginalSource as UIElement;
            //调色版触发
            if (source is Border)
            {
                Border border = source as Border;
                // Palette triggers inside textQuickStyle are told apart by their Tag text, while
                // the local triggers are told apart by element Name.
                if (border.Tag != null && border.Tag.ToString() == "fontcolor" && textFonrColorPopIsOpen)
                {
                    textQuickStyle.cbFontColor.popup.IsOpen = true;
                }
                else if (border.Tag != null && border.Tag.ToString() == "fontbackcolor" && textFonrBackColorPopIsOpen)
                {
                    textQuickStyle.cbFontBackColor.popup.IsOpen = true;
                }
                else if (border.Name == "gridSymbol" && textFonrSymbolPopIsOpen)
                {
                    textQuickStyle.popup_Symbol.IsOpen = true;
                }
                else if(border.Name == "borderShadow" &&shadowColorPopupIsOpen)
                {
                    popup_Shadow.IsOpen = true;
                }
                else if (border.Name == "borderInverted" && invertedColorPopupIsOpen)
                {
                    popup_Inverted.IsOpen = true;
                }
                else if (border.Name == "borderShine" && shineColorPopupIsOpen)
                {
                    popup_Shine.IsOpen = true;
                }
            }
            else if (source is Rectangle)
            {
                Rectangle rectangle = source as Rectangle;
                // The style swatch rectangles follow the same rule: each reopens its own popup
                // only if that popup was open when the press arrived.
                if (rectangle.Name == "rectShadowBack" &&shadowStylePopupIsOpen)
                {
                    popupShadow.IsOpen = true;
                }
                else if (rectangle.Name == "rectShineBack" && shineStylePopupIsOpen)
                {
                    popupShine.IsOpen = true;
                }
            }
        }
        /// <summary>
        /// The Shine, Inverted and Shadow shape pickers share one pattern. The clicked
        /// ImageRadioButton's enabledSource image becomes the preview fill and the popup closes.
        /// The settings grid is then shown with the same button swap that the matching toggle uses
        /// when it expands.
        /// </summary>
        void ShineShape(object sender, RoutedEventArgs e)
        {
            ImageRadioButton imageRadioButton = e.Source as ImageRadioButton;
            rectShine.Fill = new ImageBrush(imageRadioButton.enabledSource);
            popup_Shine.IsOpen = false;
            btnShineToggle.Visibility = Visibility.Collapsed;
            btnShineToggle1.Visibility = Visibility.Visible;
            gridShine.Visibility = Visibility.Visible;
        }
        void InvertedShape(object sender, RoutedEventArgs e)
        {
            ImageRadioButton imageRadioButton = e.Source as ImageRadioButton;
            rectInverted.Fill = new ImageBrush(imageRadioButton.enabledSource);
            popup_Inverted.IsOpen = false;
            btnInvertedToggle.Visibility = Visibility.Collapsed;
            btnInvertedToggle1.Visibility = Visibility.Visible;
            gridInverted.Visibility = Visibility.Visible;
        }
        void ShadowShape(object sender, RoutedEventArgs e)
        {
            ImageRadioButton imageRadioButton = e.Source as ImageRadioButton;
            rectShadow.Fill = new ImageBrush(imageRadioButton.enabledSource);
            popup_Shadow.IsOpen = false;
            btnShadowToggle.Visibility = Visibility.Collapsed;
            btnShadowToggle1.Visibility = Visibility.Visible;
            gridShadow.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Two buttons stand for one toggle: btnShadowToggle shows while gridShadow is collapsed,
        /// and btnShadowToggle1 shows while it is visible. Each branch flips all three together,
        /// and the grid's own visibility is the only state read.
        /// </summary>
        private void btnShadowToggle_Click(object sender, RoutedEventArgs e)
        {
            if (gridShadow.Visibility == Visibility.Collapsed)
            {
                gridShadow.Visibility = Visibility.Visible;
                btnShadowToggle.Visibility = Visibility.Collapsed;
                btnShadowToggle1.Visibility = Visibility.Visible;
            }
            else
            {
                gridShadow.Visibility = Visibility.Collapsed;
                btnShadowToggle.Visibility = Visibility.Visible;
                btnShadowToggle1.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Same expand and collapse swap as btnShadowToggle_Click, applied to gridInverted and its
        /// two buttons.
        /// </summary>
        private void btnInvertedToggle_Click(object sender, RoutedEventArgs e)
        {
            if (gridInverted.Visibility == Visibility.Collapsed)
            {
                gridInverted.Visibility = Visibility.Visible;
                btnInvertedToggle.Visibility = Visibility.Collapsed;
                btnInvertedToggle1.Visibility = Visibility.Visible;
            }
            else
            {
                gridInverted.Visibility = Visibility.Collapsed;
                btnInvertedToggle.Visibility = Visibility.Visible;
                btnInvertedToggle1.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Same expand and collapse swap as btnShadowToggle_Click, applied to gridShine and its two
        /// buttons.
        /// </summary>
        private void btnShineToggle_Click(object sender, RoutedEventArgs e)
        {
            if (gridShine.Visibility == Visibility.Collapsed)
            {
                gridShine.Visibility = Visibility.Visible;
                btnShineToggle.Visibility = Visibility.Collapsed;
                btnShineToggle1.Visibility = Visibility.Visible;
            }
            else
            {
                gridShine.Visibility = Visibility.Collapsed;
                btnShineToggle.Visibility = Visibility.Visible;
                btnShineToggle1.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 事件绑定
        /// </summary>
        private void AttachEvents()
        {
            #region 快捷样式
            //快捷样式
            textQuickStyle.border.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(TextQuickStyleHandler));
            //字体
            textQuickStyle.cbFonts.SelectionChanged += CbFonts_SelectionChanged;
            //字重
            textQuickStyle.cbFontWeight.SelectionChanged += CbFontWeight_SelectionChanged;
            //字号
            textQuickStyle.cbFontSize.SelectionChanged += CbFontSize_SelectionChanged;
            //手动定义字号
            textQuickStyle.borderManuFontSize.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ManuFontsizeHandler));
            //通用属性
            textQuickStyle.borderCommAttribuate.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(CommonAttribuateHandler));
            //特殊属性
            textQuickStyle.splSpecialAttribuate.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(CommonAttribuateHandler));
            //字体颜色
            textQuickStyle.cbFontColor.BrushEvent += ChangeFontColor;
            //字体背景颜色
            textQuickStyle.cbFontBackColor.BrushEvent += ChangeFontBackColor;
            //特殊符号
            textQuickStyle.gridSymbol.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(TextSymbolHandler));
            //减少号
            textQuickStyle.btnMinus.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(TextcbFontSizePlus));
            //加号
            textQuickStyle.btnPlus.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(TextcbFontSizePlus));
            //文本格式刷
            textQuickStyle.btnBrush.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(TextFormatBrush));
            //清除格式
            textQuickStyle.btnClear.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ClearTextFormat));
            #endregion 快捷样式

            #region 对齐属性
            //水平对齐方式
            splAlignHori.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(TextHorizontalAlignment));
            //垂直对齐方式
            splAlignVeri.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(TextVerticalAlignment));
            //文本缩进
            splIndentation.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(TextIndentation));
            //文本间距
            cbSpacing.SelectionChanged += CbSpacing_SelectionChanged;
            #endregion 对齐属性

            #region 修饰属性
            // Clicks on any shadow quick-style button inside splShadow go to SetTextStyle, which
            // loads that button's shadow values into the controls and reports them.
            splShadow.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(SetTextStyle));
            #endregion
        }
        /// <summary>
        /// Builds 24 named colors and creates one shadow swatch and one shine swatch for each. Both
        /// are made in the same loop pass, so uniformgridShadow and uniformgridShine each receive
        /// 24 labels in the same order.
        /// </summary>
        void InitColors()
        {
            Dictionary<string, Color> colors = new Dictionary<string, Color>();
            colors.Add("Black", Colors.Black);
            colors.Add("DarkBlue", Colors.DarkBlue);
            colors.Add("Indigo", Colors.Indigo);
            colors.Add("DarkRed", Colors.DarkRed);
            colors.Add("OrangeRed", Colors.OrangeRed);
            colors.Add("Olive", Colors.Olive);
            colors.Add("Green", Colors.Green);
            colors.Add("Teal", Colors.Teal);
            colors.Add("Blue", Colors.Blue);
            colors.Add("SlateGray", Colors.SlateGray);
            colors.Add("Gray", Colors.Gray);
            colors.Add("Red", Colors.Red);
            colors.Add("Orange", Colors.Orange);
            colors.Add("YellowGreen", Colors.YellowGreen);
            colors.Add("Aqua", Colors.Aqua);
            colors.Add("LightBlue", Colors.LightBlue);
            colors.Add("Violet", Colors.Violet);
            colors.Add("Yellow", Colors.Yellow);
            colors.Add("Lime", Colors.Lime);
            colors.Add("Turquoise", Colors.Turquoise);
            colors.Add("SkyBlue", Colors.SkyBlue);
            colors.Add("LightGray", Colors.LightGray);
            colors.Add("Tan", Colors.Tan);
            colors.Add("White", Colors.White);

            foreach (KeyValuePair<string, Color> pair in colors)
            {
                CreateShadowColors(pair.Key, pair.Value);
                CreateShineColors(pair.Key, pair.Value);
            }
        }
        /// <summary>
        /// 创建阴影颜色
        /// </summary>
        /// <param name="colorName"></param>
        /// <param name="color"></param>
        void CreateShadowColors(string colorName, Color color)
        {
            Label lbl = new Label();
            lbl.Tag = "ShadowColor";
            lbl.Width = 40;
            lbl.Height = 40;
            lbl.Name = colorName;
            lbl.Background = new SolidColorBrush(color);
            lbl.BorderBrush = new SolidColorBrush(Colors.Gray);
            lbl.BorderThickness = new Thickness(1);
            // The tooltip is a resource reference keyed by "colorKey_" plus the color name, so it
            // follows whatever resource with that key is loaded. Shine swatches below use the
            // plain color name instead.
            lbl.SetResourceReference(Label.ToolTipProperty, "colorKey_" + colorName);
            lbl.Margin = new Thickness(2);
            // Both swatch kinds share Lbl_MouseDown, which tells them apart by the Tag set above.
            lbl.MouseDown += Lbl_MouseDown;
            uniformgridShadow.Children.Add(lbl);
        }
        /// <summary>
        /// 创建发光颜色
        /// </summary>
        /// <param name="colorName"></param>
        /// <param name="color"></param>
        void CreateShineColors(string colorName, Color color)
        {
            Label lbl = new Label();
            lbl.Tag = "ShineColor";
            lbl.Width = 40;
            lbl.Height = 40;
            lbl.Name = colorName;
            lbl.Background = new SolidColorBrush(color);
            lbl.BorderBrush = new SolidColorBrush(Colors.Gray);
            lbl.BorderThickness = new Thickness(1);
            lbl.ToolTip = colorName;
            lbl.Margin = new Thickness(2);
            lbl.MouseDown += Lbl_MouseDown;
            uniformgridShine.Children.Add(lbl);
        }
        /// <summary>
        /// The Tag decides the route. A shadow color is stored on rectShadowBack and sent as
        /// ShadowColor through TextAttribuateAction. A shine color is stored on rectShineBack and
        /// sent through BrushEvent. In both cases the fill and the payload are the same brush
        /// instance the swatch holds as its background.
        /// </summary>
        void Lbl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // popupShadow is closed on every swatch press, whichever grid the swatch sits in.
            popupShadow.IsOpen = false;
            var lbl = e.Source as Label;
            if (lbl != null)
            {
                if (lbl.Tag.ToString() == "ShadowColor")
                {
                    rectShadowBack.Fill = lbl.Background;
                    TextAttribuateAction?.Invoke(EnumTextAttribuateType.ShadowColor, rectShadowBack.Fill);
                }
                else if (lbl.Tag.ToString() == "ShineColor")
                {
                    rectShineBack.Fill = lbl.Background;
                    BrushEvent?.Invoke(rectShineBack.Fill);
                }
            }
        }
        /// <summary>
        /// Toggles popup_Shadow and keeps the hover color. Marking the press handled does not stop
        /// UIElementMouseDown, which runs for handled events too. For a press on the border itself,
        /// that handler then keeps popup_Shadow open if this toggle opened it.
        /// </summary>
        private void borderShadow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            popup_Shadow.IsOpen = !popup_Shadow.IsOpen;
            borderShadow.Background = new SolidColorBrush(Color.FromRgb(74, 144, 226));            
            e.Handled = true;
        }
        /// <summary>
        /// Same toggle as borderShadow_MouseLeftButtonDown, applied to popup_Inverted.
        /// </summary>
        private void borderInverted_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            popup_Inverted.IsOpen = !popup_Inverted.IsOpen;
            borderInverted.Background = new SolidColorBrush(Color.FromRgb(74, 144, 226));
            e.Handled = true;
        }
        /// <summary>
        /// Same toggle as borderShadow_MouseLeftButtonDown, applied to popup_Shine.
        /// </summary>
        private void borderShine_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            popup_Shine.IsOpen = !popup_Shine.IsOpen;
            borderShine.Background = new SolidColorBrush(Color.FromRgb(74, 144, 226));
            e.Handled = true;
        }
        /// <summary>
        /// Hover feedback: entering sets the RGB 74,144,226 fill and leaving sets 37,147,251. The
        /// press handlers above reuse the entering color, so a pressed trigger looks hovered until
        /// the pointer leaves.
        /// </summary>
        private void borderShadow_MouseEnter(object sender, MouseEventArgs e)
        {
            borderShadow.Background = new SolidColorBrush(Color.FromRgb(74, 144, 226));
        }
        private void borderShadow_MouseLeave(object sender, MouseEventArgs e)
        {
            borderShadow.Background = new SolidColorBrush(Color.FromRgb(37, 147, 251));
        }
        private void borderInverted_MouseEnter(object sender, MouseEventArgs e)
        {
            borderInverted.Background = new SolidColorBrush(Color.FromRgb(74, 144, 226));
        }
        private void borderInverted_MouseLeave(object sender, MouseEventArgs e)
        {
            borderInverted.Background = new SolidColorBrush(Color.FromRgb(37, 147, 251));
        }
        private void borderShine_MouseEnter(object sender, MouseEventArgs e)
        {
            borderShine.Background = new SolidColorBrush(Color.FromRgb(74, 144, 226));
        }
        private void borderShine_MouseLeave(object sender, MouseEventArgs e)
        {
            borderShine.Background = new SolidColorBrush(Color.FromRgb(37, 147, 251));
        }
        /// <summary>
        /// The press is not marked handled. UIElementMouseDown then keeps popupShadow open only if
        /// this toggle opened it and the press landed on rectShadowBack itself.
        /// </summary>
        private void rectShadowBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            popupShadow.IsOpen = !popupShadow.IsOpen;
        }
        private void rectShineBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            popupShine.IsOpen = !popupShine.IsOpen;
        }

        #region 属性相关
        #region 快捷样式

        /// <summary>
        /// Clicks from any ImageRadioButton in textQuickStyle.border arrive here. The button itself
        /// is the payload, so the receiver reads the style from it.
        /// </summary>
        void TextQuickStyleHandler(object sender, RoutedEventArgs e)
        {
            ImageRadioButton clickBtn = e.Source as ImageRadioButton;
            TextAttribuateAction?.Invoke(EnumTextAttribuateType.QuickStyle, clickBtn);
            e.Handled = true;
        }

        void CbFonts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The font name is the Content of the selected value, so the list must hold
            // ComboBoxItem objects. The font is reported before textQuickStyle.SetFontWeight runs.
            TextAttribuateAction?.Invoke(EnumTextAttribuateType.Fonts, (textQuickStyle.cbFonts.SelectedValue as ComboBoxItem).Content);
            textQuickStyle.SetFontWeight();
            e.Handled = true;
        }

        void CbFontWeight_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The weight is sent as the selected item's string form, and nothing is sent when the
            // selection clears.
            if(textQuickStyle.cbFontWeight.SelectedItem!= null)
            TextAttribuateAction?.Invoke(EnumTextAttribuateType.FontWeight, textQuickStyle.cbFontWeight.SelectedItem.ToString());
            e.Handled = true;
        }

        void CbFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This sends the selected item object itself, while the plus and minus buttons send
            // the size as text, so FontSize receivers get either form.
            if (textQuickStyle.cbFontSize.SelectedItem != null)
            TextAttribuateAction?.Invoke(EnumTextAttribuateType.FontSize, textQuickStyle.cbFontSize.SelectedItem);
            e.Handled = true;
        }

        void ManuFontsizeHandler(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Shared by the common and special attribute panels. The clicked element's Name, minus its
        /// first three characters, must match an EnumTextAttribuateType member: a button named btnX
        /// maps to member X. Names shorter than three characters make Substring throw.
        /// </summary>
        void CommonAttribuateHandler(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = e.OriginalSource as FrameworkElement;
            string type = fe.Name.Substring(3);
            EnumTextAttribuateType attType;
            // If parsing fails, attType holds the enum's default value, and that value is what
            // gets sent.
            Enum.TryParse(type, out attType);
            TextAttribuateAction?.Invoke(attType, null);
            e.Handled = true;
        }

        /// <summary>
        /// The font color and background color pickers raise their BrushEvent with the chosen
        /// brush, which is passed on unchanged as FontBackground here or as Forground below.
        /// </summary>
        void ChangeFontBackColor(Brush brush)
        {
            TextAttribuateAction?.Invoke(EnumTextAttribuateType.FontBackground, brush);
        }

        /// <summary>
        /// The symbol is identified by the clicked button's Name, which is sent as the payload; the
        /// symbol popup then closes.
        /// </summary>
        void TextSymbolHandler(object sender, RoutedEventArgs e)
        {
            ImageRadioButton clickBtn = e.OriginalSource as ImageRadioButton;
            TextAttribuateAction?.Invoke(EnumTextAttribuateType.TextSymbol, clickBtn.Name);
            textQuickStyle.popup_Symbol.IsOpen = false;
            e.Handled = true;
        }

        void ChangeFontColor(Brush brush)
        {
            TextAttribuateAction?.Invoke(EnumTextAttribuateType.Forground, brush);
        } 
        #endregion
        /// <summary>
        /// 段落垂直方式方式  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TextVerticalAlignment(object sender, RoutedEventArgs e)
        {
            // Vertical, horizontal and indentation clicks all resolve the attribute from the
            // clicked button's name through GetType and send no payload.
            EnumTextAttribuateType attType = GetType(e);
            TextAttribuateAction?.Invoke(attType, null);
            e.Handled = true;
        }
        /// <summary>
        /// 段落水平方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TextHorizontalAlignment(object sender, RoutedEventArgs e)
        {
            EnumTextAttribuateType attType = GetType(e);
            TextAttribuateAction?.Invoke(attType, null);
            e.Handled = true;
        }
        /// <summary>
        ///  缩进
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TextIndentation(object sender, RoutedEventArgs e)
        {
            EnumTextAttribuateType attType = GetType(e);
            TextAttribuateAction?.Invoke(attType, null);
            e.Handled = true;
        }
        /// <summary>
        /// 获取类型
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private EnumTextAttribuateType GetType(RoutedEventArgs e)
        {
            // This overloads object.GetType by taking an argument, and reads e.Source. The same
            // three-character prefix rule as CommonAttribuateHandler applies, and a failed parse
            // gives the enum's default value.
            FrameworkElement fe = e.Source as FrameworkElement;
            if (fe != null)
            {
                string type = fe.Name.Substring(3);
                EnumTextAttribuateType attType;
                Enum.TryParse(type, out attType);
                return attType;
            }
            // AlignLeft is returned only when Source is not a FrameworkElement.
            return EnumTextAttribuateType.AlignLeft;
        }
        /// <summary>
        /// 文本属性修改,文本属性显示
        /// </summary>
        /// <param name="para"></param>
        public void SetDefaultAttribuate<T>(T para)
        {
            // The generic parameter is not constrained; the code reads para as a TextBoxNode and
            // uses its richTextBox and fontSize.
            TextBoxNode textBoxNode = para as TextBoxNode;
            TextSelection selection = textBoxNode.richTextBox.Selection;
            Run run = selection.Start.Parent as Run;
            // Run attributes are shown only when the selection starts and ends in one Run. A
            // selection spanning several runs, or a caret outside a Run, shows only the node-level
            // size.
            if ((run != null) && (selection.Start.Parent == selection.End.Parent))
            {
                string fonts = run.FontFamily.ToString();
                double fontSize = run.FontSize;
                string fontWeight = run.FontWeight.ToString();
                Brush foreground = run.Foreground;
                Brush highLight = run.Background;

                //字体
                ComboBoxItem fontItem = new ComboBoxItem();
                fontItem.FontFamily = new FontFamily(fonts);
                fontItem.Content = fonts;
                // FontFamily.ToString gives the family source name. When the family also has a
                // zh-cn name, fonts takes that localized name, and that is what the loop below
                // compares with each item's Content. fontItem.Content keeps the name read from the
                // run.
                if (fontItem.FontFamily.FamilyNames.ContainsKey(System.Windows.Markup.XmlLanguage.GetLanguage("zh-cn")))
                    fontItem.FontFamily.FamilyNames.TryGetValue(System.Windows.Markup.XmlLanguage.GetLanguage("zh-cn"), out fonts);
                // The first item whose Content text equals the name replaces fontItem. With no
                // match, the newly built item is the one assigned.
                foreach (ComboBoxItem item in textQuickStyle.cbFonts.Items)
                {
                    if (item.Content.ToString() == fonts)
                    {
                        fontItem = item;
                        break;
                    }
                }
                // These assignments can change the combo selections and so raise the
                // SelectionChanged handlers above. Those handlers send the shown font, weight and
                // size back through TextAttribuateAction.
                textQuickStyle.cbFonts.SelectedItem = fontItem;
                textQuickStyle.cbFontWeight.Text = fontWeight;
                textQuickStyle.cbFontSize.Text = fontSize.ToString();
                textQuickStyle.cbFontColor.recBg.Fill = foreground;
                textQuickStyle.cbFontBackColor.recBg.Fill = highLight;
            }
            else
            {
                double changeFontSize = textBoxNode.fontSize;
                // The size is cast to int, which drops any fraction. The plus and minus buttons
                // parse the text as a number.
                textQuickStyle.cbFontSize.Text = ((int)changeFontSize).ToString();
            }

            #region 行间距                       
            // The ratio is computed in floating point. For example, a LineHeight of 36 with a
            // font size of 24 gives 1.5. An unset LineHeight gives NaN.
            cbSpacing.DataContext = textBoxNode.richTextBox.Document.LineHeight / textBoxNode.fontSize; 
            #endregion

            #region 阴影
            // A black shadow with no blur or offset, used when richTextBox.Effect is null.
            DropShadowEffect effect = new DropShadowEffect()
            {
                //模糊度
                BlurRadius = 0,
                Direction = 90,
                //阴影偏移
                ShadowDepth = 0,
                Color = Colors.Black,
                //透明度
                Opacity = 100
            };
            if (textBoxNode.richTextBox.Effect != null)
            {
                effect = textBoxNode.richTextBox.Effect as DropShadowEffect;
            }
            rectShadowBack.Fill = new SolidColorBrush(effect.Color);
            // The angle slider holds 90 minus Direction: Direction 90 shows 0, Direction 0 shows
            // 90, and Direction 135 shows -45.
            sliderShadowAngle.Value = -effect.Direction + 90;
            sliderShadowBlur.Value = effect.BlurRadius;
            sliderShadowOffset.Value = effect.ShadowDepth;
            // Transparency is shown as the percentage that is not opaque, so an Opacity of 0.3
            // shows 70. Each slider that changes here raises SliderShadowValueChanged and so
            // reports that slider.
            sliderShadowTransparency.Value = 100 - effect.Opacity * 100;
            #endregion
        }
        /// <summary>
        /// 文本属性采用加号减号的时候会改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TextcbFontSizePlus(object sender, RoutedEventArgs e)
        {
            ImageButton btn = e.OriginalSource as ImageButton;
            // Plus and minus share this handler and tell themselves apart by Name.
            if ("btnPlus" == btn.Name)
            {
                // double.Parse throws if the size text is not a number, for example an empty
                // string.
                textQuickStyle.cbFontSize.Text = (double.Parse(textQuickStyle.cbFontSize.Text) + 1).ToString();
            }
            if ("btnMinus" == btn.Name)
            {
                // Minus lowers the size only while it is above 2: 3 becomes 2, 2 stays 2, and 2.5
                // becomes 1.5.
                if (2 < double.Parse(textQuickStyle.cbFontSize.Text))
                    textQuickStyle.cbFontSize.Text = (double.Parse(textQuickStyle.cbFontSize.Text) - 1).ToString();
            }
            // The size is sent as the combo text, a string, even when neither button name matched.
            TextAttribuateAction?.Invoke(EnumTextAttribuateType.FontSize, textQuickStyle.cbFontSize.Text);
            e.Handled = true;
        }
        void TextFormatBrush(object sender, RoutedEventArgs e)
        {
            TextAttribuateAction?.Invoke(EnumTextAttribuateType.FormatBrush, null);
            e.Handled = true;
        }
        void ClearTextFormat(object sender, RoutedEventArgs e)
        {
            TextAttribuateAction?.Invoke(EnumTextAttribuateType.ClearFormat, null);
            e.Handled = true;
        }
        /// <summary>
        /// 文本间距
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CbSpacing_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The payload is the selected item's Content, so the list must hold ComboBoxItem
            // objects.
            ComboBoxItem cmb = cbSpacing.SelectedItem as ComboBoxItem;
            TextAttribuateAction?.Invoke(EnumTextAttribuateType.LineSpacing, cmb.Content);
            e.Handled = true;
        }
        /// <summary>
        /// 阴影属性提取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SetTextStyle(object sender, RoutedEventArgs e)
        {
            // Loads the quick style's shadow color, angle, blur, offset and opacity into the
            // controls, then sends the whole quickStyle as ShadowStyle. The angle goes into
            // cbShadowAngle's text, not into sliderShadowAngle.
            ImageRadioButton btn = e.Source as ImageRadioButton;
            rectShadowBack.Fill = new SolidColorBrush(btn.quickStyle.shaowColor);
            cbShadowAngle.Text = btn.quickStyle.shaowDirection.ToString();
            // Each slider that changes value raises SliderShadowValueChanged first, so ShadowAngle
            // reports arrive before the ShadowStyle one.
            sliderShadowBlur.Value = btn.quickStyle.shaowBlurRadius;
            sliderShadowOffset.Value = btn.quickStyle.shaowShadowDepth;
            sliderShadowTransparency.Value = btn.quickStyle.shaowOpacity;
            TextAttribuateAction?.Invoke(EnumTextAttribuateType.ShadowStyle, btn.quickStyle);
        }
        /// <summary>
        /// 滑块改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The payload is the slider's new value as a double; SetOpacity's reset to 0 also
            // comes through here.
            TextAttribuateAction?.Invoke(EnumTextAttribuateType.Opacity, slider.Value);
        }
        /// <summary>
        /// 阴影滑块改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SliderShadowValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // This local slider hides the field of the same name, so here it is the shadow slider
            // that moved, not the opacity slider.
            Slider slider = e.OriginalSource as Slider;
            // All four shadow sliders report under ShadowAngle with the Slider itself as payload.
            // The receiver must tell angle, blur, offset and transparency apart by the slider
            // instance.
            TextAttribuateAction?.Invoke(EnumTextAttribuateType.ShadowAngle, slider);
        }
        public void SetOpacity()
        {
            // Setting Value raises Slider_ValueChanged only when it differs from the current
            // value, which then sends Opacity with 0.
            slider.Value = 0;
        }        
        #endregion       
    }
}
