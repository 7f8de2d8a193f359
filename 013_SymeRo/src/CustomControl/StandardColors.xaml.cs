/*
 * Builds a drop-down colour palette. At construction, 24 square swatch labels are generated from a
 * fixed key-to-hex table into a uniform grid, and a popup showing them opens or closes when the
 * header border is pressed. Picking a swatch, the no-colour button or the extended picker sets the
 * preview rectangle recBg and raises BrushEvent with a brush. The header handlers also pass this
 * control to RectBgAction. Hover handlers enlarge swatches and recolour the header, and
 * SetControlStyle can widen the control and recentre the preview.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// StandardColors.xaml 的交互逻辑
    /// </summary>
    /// <remarks>
    /// 标准颜色
    /// </remarks>
    public partial class StandardColors : UserControl
    {
        /// <summary>The 24 standard colours, by the names the style panels give their swatches.</summary>
        public enum CusColorEnum
        {
            Black, DarkBlue, Indigo, DarkRed, OrangeRed, Olive, Green, Teal, Blue, SlateGray, Gray, Red,
            Orange, YellowGreen, Aqua, LightBlue, Violet, Yellow, Lime, Turquoise, SkyBlue, LightGray, Tan, White
        }

        #region 字段
        public delegate void ColorChangeHandler(Brush brush);
        /// <summary>
        /// Subscribers get recBg.Fill for a swatch, a new transparent brush for no colour, and a
        /// new brush of the picker's colour for the extended picker.
        /// </summary>
        public event ColorChangeHandler BrushEvent;
        /// <summary>
        /// Both header-press handlers call this with the control itself as the argument, after the
        /// popup state has been flipped.
        /// </summary>
        public Action<object> RectBgAction;//点击按钮时触发该动作
        #endregion

        #region 构造函数
        public StandardColors()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because creating swatches needs uniformgrid and the
            // LblColorTemplate resource from the XAML.
            this.InitColors();
        }
        #endregion
        #region 方法

        private void InitColors()
        {
            // Keys become the labels' Name values, and Add throws if a key is repeated.
            Dictionary<string, string> colorDic = new Dictionary<string, string>();   //基本颜色
            colorDic.Add("1_1", "#FF000000");
            colorDic.Add("1_2", "#FF1a1a1a");
            colorDic.Add("1_3", "#a6a6a6");
            colorDic.Add("1_4", "#FFffffff");
            colorDic.Add("1_5", "#FF9bbb59");
            colorDic.Add("1_6", "#FF387034");
            colorDic.Add("1_7", "#FF00b050");
            colorDic.Add("1_8", "#FF008000");
            colorDic.Add("1_9", "#FF92d050");
            colorDic.Add("1_10", "#FF007333");
            colorDic.Add("1_11", "#FF00b050");
            colorDic.Add("1_12", "#FF008276");
            colorDic.Add("1_13", "#FF40e0d0");
            colorDic.Add("1_14", "#FF1c74d2");
            colorDic.Add("1_15", "#FF7CEEE6");
            colorDic.Add("1_16", "#FF70d0f0");
            colorDic.Add("1_17", "#FF00b0f0");
            colorDic.Add("1_18", "#FF4BACC6");
            colorDic.Add("1_19", "#FFb9cde5");
            colorDic.Add("1_20", "#FFDDD9C3");
            colorDic.Add("1_21", "#FF95B3D7");
            colorDic.Add("1_22", "#FFa6d2fd");
            colorDic.Add("1_23", "#FFc6d9f1");
            colorDic.Add("1_24", "#FF8db3e2");
            
            //创建颜色Lbl
            foreach (var item in colorDic)
            {
                CreateColorRectangle(item.Key, item.Value);
            }
        }

        //创建颜色Lbl
        private void CreateColorRectangle(string colorName, string color)
        {
            Label lbl = new Label();
            lbl.Width = 24;
            lbl.Height = 24;
            lbl.Name = colorName;
            // ConvertFromString takes both eight-digit #AARRGGBB and six-digit #RRGGBB strings,
            // and the six-digit form gets full opacity; an unparseable string throws and aborts
            // construction.
            lbl.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            
            //给Lbl应用根据子项模板
            lbl.Template = (ControlTemplate)FindResource("LblColorTemplate");
            //添加事件
            lbl.MouseEnter += new MouseEventHandler(Lbl_MouseEnter);
            // Selection fires on button press rather than on a completed click.
            lbl.MouseDown += new MouseButtonEventHandler(Lbl_MouseDown);
            lbl.MouseLeave += new MouseEventHandler(Lbl_MouseLeave);
            //添加Lbl到面板
            uniformgrid.Children.Add(lbl);
        }

        //Lbl的 MouseLeave 属性
        private void Lbl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the 24×24 size given at creation, undoing the MouseEnter enlargement.
            Label lbl = e.OriginalSource as Label;
            lbl.Width = 24;
            lbl.Height = 24;
        }
        //Lbl的 MouseEnter 属性
        private void Lbl_MouseEnter(object sender, MouseEventArgs e)
        {
            // The hovered swatch grows from 24 to 28 in each dimension.
            Label lbl = e.OriginalSource as Label;
            lbl.Width = 28;
            lbl.Height = 28;

        }
        //Lbl的 MouseDown 属性
        private void Lbl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The popup closes before the source is checked, so a press whose source is not a
            // Label still dismisses it.
            popup.IsOpen = false;
            Label lbl = e.Source as Label;
            if (lbl != null)
            {
                // recBg takes the swatch's Background, and that same Fill object is what
                // BrushEvent then receives.
                recBg.Fill = lbl.Background;
                if (BrushEvent != null)
                {
                    this.BrushEvent(recBg.Fill);
                }
            }
        }

        /// <summary>
        /// 无颜色
        /// </summary>
        private void color_none_Click(object sender, RoutedEventArgs e)
        {
            popup.IsOpen = false;
            recBg.Fill = new SolidColorBrush(Colors.Transparent);
            if (BrushEvent != null)
            {
                this.BrushEvent(new SolidColorBrush(Colors.Transparent));
            }
        }

        /// <summary>
        /// 更多颜色
        /// </summary>
        private void ColorPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color> e)
        {
            // Unlike a swatch or the no-colour button, a pick from the extended picker leaves the
            // popup open.
            DrawView_UIResource.ColorPicker colorPicker = sender as DrawView_UIResource.ColorPicker;
            recBg.Fill = new SolidColorBrush(colorPicker.SelectedColor);
            if (BrushEvent != null)
            {
                this.BrushEvent(new SolidColorBrush(colorPicker.SelectedColor));
            }
        }

        public void borderPath_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //改变按钮颜色
            borderPath.Background = new SolidColorBrush(Color.FromRgb(74, 144, 226));
            // Toggles rather than opens, so a second press on the header closes the popup.
            popup.IsOpen = !popup.IsOpen;
            if (this.RectBgAction != null)
            {
                this.RectBgAction(this);
            }

        }

        /// <summary>
        /// Same as the handler above, except the header background is left unchanged.
        /// </summary>
        public void borderPath_MouseLeftButtonDown2(object sender, MouseButtonEventArgs e)
        {
            popup.IsOpen = !popup.IsOpen;
            if (this.RectBgAction != null)
            {
                this.RectBgAction(this);
            }

        }

        //鼠标经过
        public void borderPath_MouseEnter(object sender, MouseEventArgs e)
        {
            //改变按钮颜色
            borderPath.Background = new SolidColorBrush(Color.FromRgb(74, 144, 226));
        }
        //鼠标离开
        public void borderPath_MouseLeave(object sender, MouseEventArgs e)
        {
            //改变按钮颜色
            borderPath.Background = new SolidColorBrush(Color.FromRgb(37, 147, 251));
        }
        /// <summary>
        /// Only widths above 42 are applied; 42 or less, including zero or negative, returns with
        /// width and margin untouched.
        /// </summary>
        public void SetControlStyle(double borderWidth)
        {
            //如果小于标准宽度则使用默认宽度
            if (borderWidth > 42)
            {
                this.border.Width = borderWidth;//控件总宽度
                // For borderWidth 60: (60 − 2 − 14 − 18) / 2 = 13, so recBg gets a margin of 13 on
                // the left and right.
                double sideMargin = (borderWidth - 2 - 14 - 18) / 2;
                this.recBg.Margin = new Thickness(sideMargin, 0, sideMargin, 0);
            }
        }
        #endregion

    }
}
