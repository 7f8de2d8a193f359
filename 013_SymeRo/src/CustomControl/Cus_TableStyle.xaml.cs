/*
 * A WPF user control that acts as a table-styling toolbar, turning every user choice into one call
 * of the tableStyleAction callback with an EnumTableActionStyle and an optional payload. It builds
 * two palettes of colour swatches in code, and catches clicks from preset-style radio buttons, row
 * and column buttons and alignment buttons through routed handlers on their containers, telling
 * the buttons apart by element name. The two preview rectangles, rectCellBack and
 * rectLineBorderBack, are the only state it keeps. A host assigns the callback and calls
 * SetDefaultAttribuate with a TextTableNode to bind the delete buttons' enabled state and show the
 * node's current colours.
 */
using DrawView_UIResource;
using SymeRo.DrawViewTable;
using SymeRo;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Interaction logic for Cus_TableStyle.xaml
    /// </summary>
    public partial class Cus_TableStyle : UserControl
    {
        /// <summary>
        /// Single callback set by the host. Every call goes through ?. or a null check, so with no
        /// subscriber a click only updates the local previews. The payload depends on the action: a
        /// Brush for CellColor, the clicked Label for LineColor, a TableStyle for preset styles,
        /// and null for row, column and alignment actions.
        /// </summary>
        public Action<EnumTableActionStyle, object> tableStyleAction;

        public Cus_TableStyle()
        {
            // Must run first, because the named XAML elements used below are null until the
            // component is loaded.
            InitializeComponent();
            InitColors();
            // Registering on the container catches Click events bubbling up from every child radio
            // button, so one handler serves all the presets and reads the clicked button's name.
            gridTable.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(GridTableClick));
            // UIElementMouseDown has an empty body, so this registration has no effect on its own.
            grid.AddHandler(MouseDownEvent, new RoutedEventHandler(UIElementMouseDown));
            // All six row and column buttons share one handler, which dispatches on the clicked
            // button's Name.
            btnTopRow.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(AddAndDeleteTableLine));
            btnBottomRow.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(AddAndDeleteTableLine));
            btnLeftColumn.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(AddAndDeleteTableLine));
            btnRightColumn.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(AddAndDeleteTableLine));
            btnDeleteRow.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(AddAndDeleteTableLine));
            DeleteColumn.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(AddAndDeleteTableLine));
            // Clicks from the buttons inside each alignment panel bubble to the panel, and the
            // handler derives the action from the clicked element's name.
            splAlignHori.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(TextHorizontalAlignment));
            splAlignVeri.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(TextVerticalAlignment));
        }

        /// <summary>
        /// 初始化颜色框
        /// </summary>
        private void InitColors()
        {
            // Keys must be unique, since Dictionary.Add throws on a duplicate. Each key is both
            // the tooltip resource suffix and, with any ideographic comma removed, the swatch's
            // element name.
            Dictionary<string, Color> colorsList = new Dictionary<string, Color>();
            colorsList.Add("黑色", Colors.Black);
            colorsList.Add("深蓝", Colors.DarkBlue);
            colorsList.Add("靛蓝", Colors.Indigo);
            colorsList.Add("深红", Colors.DarkRed);
            colorsList.Add("橙、红", Colors.OrangeRed);
            colorsList.Add("橄榄色", Colors.Olive);
            colorsList.Add("绿色", Colors.Green);
            colorsList.Add("蓝绿", Colors.Teal);
            colorsList.Add("蓝色", Colors.Blue);
            colorsList.Add("灰蓝", Colors.SlateGray);
            colorsList.Add("泥灰", Colors.Gray);
            colorsList.Add("红色", Colors.Red);
            colorsList.Add("橙色", Colors.Orange);
            colorsList.Add("浅绿", Colors.YellowGreen);
            colorsList.Add("水绿", Colors.Aqua);
            colorsList.Add("淡蓝", Colors.LightBlue);
            colorsList.Add("淡紫", Colors.Violet);
            colorsList.Add("黄色", Colors.Yellow);
            colorsList.Add("酸橙", Colors.Lime);
            colorsList.Add("绿松石", Colors.Turquoise);
            colorsList.Add("天蓝", Colors.SkyBlue);
            colorsList.Add("浅灰", Colors.LightGray);
            colorsList.Add("黄褐", Colors.Tan);
            colorsList.Add("白色", Colors.White);

            // Each colour yields two swatches, one per palette, so both palettes show the same 24
            // colours in the same order.
            foreach (KeyValuePair<string, Color> item in colorsList)
            {
                CreateCellColors(item.Key, item.Value);
                CreateLineBorderColors(item.Key, item.Value);
            }
        }

        /// <summary>
        ///  创建单元格的颜色框
        /// </summary>
        /// <param name="colorName"></param>
        /// <param name="color"></param>
        private void CreateCellColors(string colorName, Color color)
        {
            Label lbl = new Label();
            // The Tag string is what Lbl_MouseDown checks to decide whether a swatch sets the cell
            // background or the line colour.
            lbl.Tag = "Cell";
            lbl.Width = 40;
            lbl.Height = 40;
            // The colour key, without any ideographic comma, becomes the Label name, so it must
            // also be a valid element name.
            lbl.Name = colorName.Replace("、", "");
            lbl.Background = new SolidColorBrush(color);
            lbl.BorderBrush = new SolidColorBrush(Colors.Gray);
            lbl.BorderThickness = new Thickness(1);
            // A dynamic resource reference, so the tooltip text comes from the resource
            // "main_color_" plus the key and follows resource changes; the line palette uses the
            // raw key instead.
            lbl.SetResourceReference(ToolTipProperty, "main_color_" + colorName);
            lbl.Margin = new Thickness(2);
            lbl.MouseDown += Lbl_MouseDown;
            this.uniformgridCell.Children.Add(lbl);
        }

        /// <summary>
        /// 创建线条样式的颜色框
        /// </summary>
        /// <param name="colorName"></param>
        /// <param name="color"></param>
        private void CreateLineBorderColors(string colorName, Color color)
        {
            Label lbl = new Label();
            // Marks this swatch for the line-colour branch of Lbl_MouseDown.
            lbl.Tag = "LineBorder";
            lbl.Width = 40;
            lbl.Height = 40;
            lbl.Name = colorName.Replace("、", "");
            lbl.Background = new SolidColorBrush(color);
            lbl.BorderBrush = new SolidColorBrush(Colors.Gray);
            lbl.BorderThickness = new Thickness(1);
            // A plain string, not a resource lookup, so this tooltip shows the dictionary key
            // itself.
            lbl.ToolTip = colorName;
            lbl.Margin = new Thickness(2);
            lbl.MouseDown += Lbl_MouseDown;
            this.uniformgridLineBorder.Children.Add(lbl);
        }

        /// <summary>
        /// 设置颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Lbl_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Source is the swatch Label; its Tag is compared as a string against the two values
            // set when the swatches were built.
            Label lbl = e.Source as Label;
            if (lbl != null && lbl.Tag.ToString() == "Cell")
            {
                // The preview takes the swatch's own brush object, and that same brush is then
                // passed as the payload.
                rectCellBack.Fill = lbl.Background;
                popupCell.IsOpen = false;
                this.tableStyleAction?.Invoke(EnumTableActionStyle.CellColor, rectCellBack.Fill);
            }
            else if (lbl != null && lbl.Tag.ToString() == "LineBorder")
            {
                rectLineBorderBack.Fill = lbl.Background;
                popupLineBorder.IsOpen = false;
                // Unlike the cell branch, the payload is the Label itself, so the receiver must
                // read the colour from its Background.
                this.tableStyleAction?.Invoke(EnumTableActionStyle.LineColor, lbl);
            }
        }

        private void UIElementMouseDown(object sender, RoutedEventArgs e)
        {
        }

        private void btnMore_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the extra style panel and swaps the two icons. Hidden rather than Collapsed
            // keeps each icon's layout space reserved while it is not shown.
            if (borderCollapsedStyle.Visibility == Visibility.Collapsed)
            {
                borderCollapsedStyle.Visibility = Visibility.Visible;
                borderImage1.Visibility = Visibility.Hidden;
                borderImage2.Visibility = Visibility.Visible;
            }
            else
            {
                borderCollapsedStyle.Visibility = Visibility.Collapsed;
                borderImage1.Visibility = Visibility.Visible;
                borderImage2.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 显示单元格背景预设的颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rectCellBack_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Each click flips the popup between open and closed. Marking the event handled stops
            // it bubbling to ancestors.
            popupCell.IsOpen = !popupCell.IsOpen;
            e.Handled = true;
        }

        /// <summary>
        /// 显示表格线条样式预设的颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rectLineBorderBack_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            popupLineBorder.IsOpen = !popupLineBorder.IsOpen;
            // Handled keeps the click from reaching ancestor handlers.
            e.Handled = true;
        }

        /// <summary>
        /// 表格增加或删除行、列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddAndDeleteTableLine(object sender, RoutedEventArgs e)
        {
            // The button is found from OriginalSource and matched by its literal XAML name; a name
            // not in the switch sends nothing.
            ImageButton clickButton = e.OriginalSource as ImageButton;
            switch (clickButton.Name)
            {
                case "btnTopRow":
                    this.tableStyleAction?.Invoke(EnumTableActionStyle.AddRowTop, null);
                    break;
                case "btnBottomRow":
                    this.tableStyleAction?.Invoke(EnumTableActionStyle.AddRowBottom, null);
                    break;
                case "btnLeftColumn":
                    this.tableStyleAction?.Invoke(EnumTableActionStyle.AddColumnLeft, null);
                    break;
                case "btnRightColumn":
                    this.tableStyleAction?.Invoke(EnumTableActionStyle.AddColumnRight, null);
                    break;
                case "btnDeleteRow":
                    this.tableStyleAction?.Invoke(EnumTableActionStyle.DeleteRow, null);
                    break;
                case "DeleteColumn":
                    this.tableStyleAction?.Invoke(EnumTableActionStyle.DeleteColumn, null);
                    break;
            }
        }

        /// <summary>
        /// 控制只有点击按钮才关闭菜单框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grid_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Stopping the mouse-down here keeps it from bubbling to ancestors, so a click inside
            // the menu area does not reach them.
            e.Handled = true;
        }

        /// <summary>
        /// 设置表格样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridTableClick(object sender, RoutedEventArgs e)
        {
            // The clicked radio button is identified by its XAML name, as in
            // AddAndDeleteTableLine.
            ImageRadioButton rdoTableLine = e.OriginalSource as ImageRadioButton;
            switch (rdoTableLine.Name)
            {
                case "btnTable1":
                    // Each case copies the callback into a local and returns before building any
                    // brushes when no one is subscribed.
                    Action<EnumTableActionStyle, object> action1 = this.tableStyleAction;
                    if (action1 == null)
                    {
                        return;
                    }
                    // ColorConverter parses "#AARRGGBB" as alpha then colour, and a six-digit
                    // "#RRGGBB" as fully opaque.
                    TableStyle style = new TableStyle()
                    {
                        headColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFD6DCE4")),
                        lineColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF9EB6CE")),
                        backColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFEFF4F9")),
                    };
                    action1(EnumTableActionStyle.NormalStyle, style);
                    break;
                case "btnTable2":
                    Action<EnumTableActionStyle, object> action2 = this.tableStyleAction;
                    if (action2 == null)
                    {
                        return;
                    }
                    TableStyle style1 = new TableStyle()
                    {
                        headColor = Brushes.Transparent,
                        lineColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFEFE")),
                        backColor = Brushes.Transparent,
                    };
                    action2(EnumTableActionStyle.BorderCollapsed, style1);
                    break;
                case "btnTable3":
                    Action<EnumTableActionStyle, object> action3 = this.tableStyleAction;
                    if (action3 == null)
                    {
                        return;
                    }
                    TableStyle style2 = new TableStyle()
                    {
                        headColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFEFE")),
                        lineColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7F703F")),
                        backColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#EFE1A1")),
                    };
                    action3(EnumTableActionStyle.UniformStyle, style2);
                    break;
                case "btnTable4":
                    Action<EnumTableActionStyle, object> action4 = this.tableStyleAction;
                    if (action4 == null)
                    {
                        return;
                    }
                    TableStyle style3 = new TableStyle()
                    {
                        headColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#BD9E16")),
                        lineColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#DFC21A")),
                        backColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFEFF4F9")),
                    };
                    // This preset reuses the body colour from the first preset with its own header
                    // and line colours.
                    action4(EnumTableActionStyle.DeeplyColorStyle, style3);
                    break;
                case "btnTable5":
                    Action<EnumTableActionStyle, object> action5 = this.tableStyleAction;
                    if (action5 == null)
                    {
                        return;
                    }
                    TableStyle style4 = new TableStyle()
                    {
                        headColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF317236")),
                        lineColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF49A055")),
                        backColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFEFF4F9")),
                    };
                    action5(EnumTableActionStyle.GreenColorStyle, style4);
                    break;
                case "btnTable6":
                    Action<EnumTableActionStyle, object> action6 = this.tableStyleAction;
                    if (action6 == null)
                    {
                        return;
                    }
                    // The only preset that sets backColor2; the others leave that field at its
                    // default.
                    TableStyle style5 = new TableStyle()
                    {
                        headColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#BD5915")),
                        lineColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D67524")),
                        backColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FAE3CF")),
                        backColor2 = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F5CBA9"))
                    };
                    action6(EnumTableActionStyle.OrangeColorStyle, style5);
                    break;
            }
        }

        /// <summary>
        /// 单元格垂直对齐
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextVerticalAlignment(object sender, RoutedEventArgs e)
        {
            // The action comes from the clicked element's name, so the vertical and horizontal
            // handlers work identically and differ only in which panel they are registered on.
            EnumTableActionStyle type = GetType(e);
            this.tableStyleAction?.Invoke(type, null);
            // Marked handled after invoking, so the click goes no further up the tree.
            e.Handled = true;
        }

        /// <summary>
        /// 单元格水平对齐
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextHorizontalAlignment(object sender, RoutedEventArgs e)
        {
            EnumTableActionStyle type = GetType(e);
            this.tableStyleAction?.Invoke(type, null);
            // Same handling as the vertical case, including stopping further bubbling.
            e.Handled = true;
        }

        /// <summary>
        /// 获取单元格对齐样式
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private EnumTableActionStyle GetType(RoutedEventArgs e)
        {
            // Source is the alignment element raising the click as seen from the panel whose
            // handler is running.
            FrameworkElement element = e.Source as FrameworkElement;
            if (element != null)
            {
                // Drops the first three characters. For example, a name "btnAlignLeft" gives
                // "AlignLeft", which is then parsed as a member name. Names shorter than three
                // characters make Substring throw.
                string name = element.Name.Substring(3);
                EnumTableActionStyle typeEnum;
                // The result of TryParse is ignored. If the remaining text is not a member name
                // (the match is case-sensitive), typeEnum stays at the enum's zero value and that
                // value is returned.
                Enum.TryParse(name, out typeEnum);
                return typeEnum;
            }
            // Used only when the source is not a FrameworkElement.
            return EnumTableActionStyle.AlignLeft;
        }

        /// <summary>
        /// 初始化表格
        /// </summary>
        /// <param name="para"></param>
        public void SetDefaultAttribuate<T>(T para)
        {
            // The generic parameter is cast with as, and the lines below read from data as a
            // TextTableNode.
            TextTableNode data = para as TextTableNode;
            //设置删除行按钮和删除列按钮能否使用
            System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
            // Binding to the node keeps the delete-row button's enabled state in step with
            // DisableRowButton whenever the node reports that property changing; TableConverter
            // maps the value to IsEnabled.
            binding.Source = data;
            binding.Path = new PropertyPath("DisableRowButton");
            binding.Converter = new TableConverter();
            System.Windows.Data.BindingOperations.SetBinding(this.btnDeleteRow, UIElement.IsEnabledProperty, binding);

            System.Windows.Data.Binding binding2 = new System.Windows.Data.Binding();
            // Same binding as above, for the delete-column button and DisableColumnButton.
            binding2.Source = data;
            binding2.Path = new PropertyPath("DisableColumnButton");
            binding2.Converter = new TableConverter();
            System.Windows.Data.BindingOperations.SetBinding(this.DeleteColumn, UIElement.IsEnabledProperty, binding2);

            //设置背景框的颜色
            this.rectCellBack.Fill = new SolidColorBrush(data.tableBackGround);
            this.rectLineBorderBack.Fill = new SolidColorBrush(data.tableBorderBrush);
        }
    }
}
