/*
 * Lets the user set a page's background color and shows a page node's layout, background and ratio
 * settings. The constructor fills a palette popup with one hover-enlarging swatch per color. A
 * chosen swatch's brush is passed out through ChangedColorAction. A grid-wide mouse-down listener
 * closes the popup on outside presses, while the color button toggles it. SetDefaultAttribuate
 * loads a page node's layout image, background preview and ratio selection into the panel, and it
 * can rewrite the node's background type.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DrawView_UIResource;
using SymeRo;
using SymeRo.DrawViewPage;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// 页面样式设置
    /// </summary>
    public partial class Cus_PageStyle : UserControl, IStandard
    {
        /// <summary>
        /// Receives the Background brush of the clicked swatch. If it is left null, a pick still
        /// closes the popup but reports nothing.
        /// </summary>
        public Action<Brush> ChangedColorAction;

        public Cus_PageStyle()
        {
            this.InitializeComponent();
            this.InitColors();

            // grid较大，页面上许多区域都会被pauseOpenPopCommand类别的popup覆盖到
            // 因此，采用路由机制，在Grid上统一监听一个MouseDown事件，
            this.grid.AddHandler(UIElement.MouseDownEvent, new RoutedEventHandler(this.UIElementMouseDown), true);
        }

        /// <summary>
        /// Runs for every mouse down that reaches the grid, even already handled ones. It always
        /// closes the popup first and reopens it only when the press began on the element named
        /// pauseOpenPopBorder and the popup had been open. A press there while the popup was closed
        /// leaves it closed.
        /// </summary>
        private void UIElementMouseDown(object sender, RoutedEventArgs e)
        {
            bool wasOpen = this.popupColors.IsOpen;
            this.popupColors.IsOpen = false;
            UIElement orginalSource = e.OriginalSource as UIElement;
            if (orginalSource is Border)
            {
                Border pauseOpenBorder = orginalSource as Border;
                // 若鼠标点击区域在pauseOpenPopBorder中，那么pauseOpenPop打开时，下面一行不关闭；否则，需关闭
                if ((pauseOpenBorder.Name == "pauseOpenPopBorder") & wasOpen)
                {
                    this.popupColors.IsOpen = true;
                }
                return;
            }
        }

        /// <summary>
        /// There are twenty-four entries. Each key also becomes a label Name, so keys must be
        /// unique and valid element names, or construction throws.
        /// </summary>
        private void InitColors()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("medianBlue", "#0288d1");
            dic.Add("goldenYellow", "#ffa000");
            dic.Add("kindaRed", "#d32f2f");
            dic.Add("red", "#F44336");
            dic.Add("pink", "#E91E63");
            dic.Add("deepPurple", "#673AB7");
            dic.Add("indigo", "#3F51B5");
            dic.Add("blue", "#2196F3");
            dic.Add("bluishCyan", "#03A9F4");
            dic.Add("turquoise", "#00BCD4");
            dic.Add("teal", "#009688");
            dic.Add("green", "#4CAF50");
            dic.Add("lightGreen", "#8BC34A");
            dic.Add("lime", "#CDDC39");
            dic.Add("yellow", "#FFEB3B");
            dic.Add("amber", "#FFC107");
            dic.Add("brightOrange", "#FF9800");
            dic.Add("deepOrange", "#FF5722");
            dic.Add("warmGray", "#795548");
            dic.Add("medianGray", "#9E9E9E");
            dic.Add("coldGray", "#607D8B");
            dic.Add("white", "#ffffff");
            dic.Add("charcoal", "#424242");
            dic.Add("black", "#000000");

            foreach (KeyValuePair<string, string> item in dic)
            {
                this.CreateColorRectangle(item.Key, item.Value);
            }

        }

        /// <summary>
        /// The swatch is 24x24 and filled with the parsed hex color. FindResource throws if
        /// ColorButtonTemplate cannot be resolved from this control's resources.
        /// </summary>
        private void CreateColorRectangle(string colorName, string color)
        {
            Label lbl = new Label();
            lbl.Width = 24;
            lbl.Height = 24;
            lbl.Name = colorName;
            lbl.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            lbl.Template = (ControlTemplate)this.FindResource("ColorButtonTemplate");
            lbl.MouseEnter += new MouseEventHandler(Lbl_MouseEnter);
            lbl.MouseDown += new MouseButtonEventHandler(Lbl_MouseDown);
            lbl.MouseLeave += new MouseEventHandler(Lbl_MouseLeave);
            this.uniformgridColors.Children.Add(lbl);
        }

        /// <summary>
        /// Restores the 24x24 creation size after the 28x28 hover enlargement.
        /// </summary>
        private void Lbl_MouseLeave(object sender, MouseEventArgs e)
        {
            Label lbl = e.OriginalSource as Label;
            lbl.Width = 24;
            lbl.Height = 24;
        }

        private void Lbl_MouseEnter(object sender, MouseEventArgs e)
        {
            Label lbl = e.OriginalSource as Label;
            lbl.Width = 28;
            lbl.Height = 28;
        }

        /// <summary>
        /// Uses Source rather than OriginalSource so a click on a part of the template still
        /// resolves to the label. The popup closes even when no label is found.
        /// </summary>
        private void Lbl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.popupColors.IsOpen = false;
            Label lbl = e.Source as Label;
            if (lbl != null)
            {
                this.ChangedColorAction?.Invoke(lbl.Background);
            }
        }

        /// <summary>
        /// Handled only stops this Click from bubbling further. The grid listener watches mouse
        /// down, not Click, and accepts handled events anyway.
        /// </summary>
        private void btnBackColor_Click(object sender, RoutedEventArgs e)
        {
            this.popupColors.IsOpen = !this.popupColors.IsOpen;
            e.Handled = true;
        }

        /// <summary>
        /// Expects a PageNode. Template value 0 or less loads resource PageLayout, and value 3
        /// loads PageLayout3. The ratio's integer value indexes the ratio radio buttons, so value 1
        /// checks the second child.
        /// </summary>
        public void SetDefaultAttribuate<T>(T para)
        {
            PageNode pageNode = para as PageNode;
            string name = "PageLayout";
            if ((int)pageNode.pageTemplate > 0) name = "PageLayout" + (int)pageNode.pageTemplate;
            this.imageLayout.Source = (BitmapImage)this.FindResource(name);

            switch (pageNode.pageBgType)
            {
                case EnumPageBackgroundType.PureColorBg:
                    this.borderBackground.Background = pageNode.pageBackground;
                    this.imageBgThumb.Source = null;
                    break;
                case EnumPageBackgroundType.PreImageBg:
                case EnumPageBackgroundType.LocalImageBg:
                    // A solid white brush on an image type counts as no image. The preview shows
                    // plain white and the node itself is switched to PureColorBg, so this call
                    // changes its argument. Any other brush is read as an ImageBrush.
                    if (pageNode.pageBackground is SolidColorBrush && ((SolidColorBrush)pageNode.pageBackground).Color == Colors.White)
                    {
                        this.borderBackground.Background = pageNode.pageBackground;
                        this.imageBgThumb.Source = null;
                        pageNode.pageBgType = EnumPageBackgroundType.PureColorBg;
                    }
                    else
                    {
                        this.imageBgThumb.Source = (pageNode.pageBackground as ImageBrush).ImageSource;
                    }

                    break;
            }

            (this.pageRation.Children[(int)pageNode.pageRation] as ImageRadioButton).IsChecked = true;
        }
    }
}
