/*
 * Panel of image-styling controls that turns each user edit into a call of the ImageTypeAction
 * delegate. Each call carries an EnumMediaActionType and a payload: an ImageRadioButton's
 * quickStyle, the raw slider value for opacity, a QuickStyle for stroke colour, width or line
 * type, or null for a replace request. SetDefaultAttribuate works the other way, loading an
 * ImageNode's border and opacity into the controls. Two popups, the colour picker's and the
 * line-shape list, are managed by a mouse-down handler on grid that also sees presses already
 * marked handled.
 */
using SymeRo.CustomCommand;
using SymeRo.DrawViewMedia;
using DrawView_UIResource;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Cus_ImageStyle.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_ImageStyle : UserControl,IStandard
    {
        /// <summary>
        /// Receives every edit; all calls use ?.Invoke, so while it is null edits are dropped.
        /// </summary>
        public Action<EnumMediaActionType, object> ImageTypeAction;

        public Cus_ImageStyle()
        {
            InitializeComponent();
            this.rectLineShap.Fill = new ImageBrush((ImageSource)this.rectLineShap.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(115116)));
            cbBorderColors.SetControlStyle(48);
            // Button clicks bubble up to these containers, so one handler per container serves all
            // of its buttons.
            gridImageStyle.AddHandler(Button.ClickEvent, new RoutedEventHandler(ImageStyle));
            popup_line.AddHandler(Button.ClickEvent, new RoutedEventHandler(LineShap));

            cbBorderColors.BrushEvent += CbBorderColors_BrushEvent;
            // UIElementMouseDown compares a pressed Border's Tag with this same value to recognise
            // a press on the colour button.
            cbBorderColors.borderPath.Tag = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(115152);
            // The true argument makes UIElementMouseDown run even after grid_MouseDown or a child
            // has marked the press handled.
            grid.AddHandler(Border.MouseDownEvent, new RoutedEventHandler(UIElementMouseDown), true);
        }

        private void UIElementMouseDown(object sender, RoutedEventArgs e)
        {
            // A press that a popup's own button has taken is left to it, as it would lose its
            // click if the popup closed now.
            if (e.Handled && e.OriginalSource is Visual v && !grid.IsAncestorOf(v))
                return;
            // The open states are read before both popups close, so only a popup that was already
            // open can be reopened below.
            bool ret = cbBorderColors.popup.IsOpen;
            bool lineret = popup_line.IsOpen;

            cbBorderColors.popup.IsOpen = false;
            popup_line.IsOpen = false;
            UIElement ui = e.OriginalSource as UIElement;
            if (ui is Border)
            {
                Border border = ui as Border;
                // A press on the colour button's tagged border or on the line border keeps its
                // popup open; any other press leaves both closed.
                if ((border.Tag != null && border.Tag.ToString() == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(115152) )&& ret)
                {
                    cbBorderColors.popup.IsOpen = true;
                }
                else if (border.Name== btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(115184) && lineret)
                {
                    popup_line.IsOpen = true;
                }
            }
        }

        private void btnMore_Click(object sender, RoutedEventArgs e)
        {
            // Hidden, unlike Collapsed, keeps each arrow image's space, so swapping them does not
            // shift the layout.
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
        /// 快速样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageStyle(object sender, RoutedEventArgs e)
        {
            // Clicks from buttons that are not ImageRadioButton are ignored.
            ImageRadioButton image = e.Source as ImageRadioButton;

            if (image!=null)
                ImageTypeAction?.Invoke(EnumMediaActionType.QuickStyle, image.quickStyle);

        }

        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Sends the slider's raw value, which SetDefaultAttribuate fills with 100 minus
            // opacity times 100.
            ImageTypeAction?.Invoke(EnumMediaActionType.Opacity, slider.Value);
        }

        private void borderLine_MouseEnter(object sender, MouseEventArgs e)
        {
            borderLine.Background = new SolidColorBrush(Color.FromRgb(74, 144, 226));
        }

        private void borderLine_MouseLeave(object sender, MouseEventArgs e)
        {
            borderLine.Background = new SolidColorBrush(Color.FromRgb(37, 147, 251));
        }

        private void borderLine_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            borderLine.Background = new SolidColorBrush(Color.FromRgb(74, 144, 226));
            // Pressing the line border toggles the shape list rather than only opening it.
            popup_line.IsOpen = !popup_line.IsOpen;

        }

        private void cbLineWidth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbLineWidth.SelectedValue != null)
            {
                // The selected item's content is the width text, e.g. "3", which ChangeStroke
                // parses to 3.0.
                string width = ((ContentControl)cbLineWidth.SelectedValue).Content.ToString();
               
                 ChangeStroke(null, width,string.Empty);
            }
        }

        private void CbBorderColors_BrushEvent(Brush brush)
        {
            double strokeWidth = 0;
            // Reading the current width text keeps the width when only the colour changes;
            // unparsable text gives 0.
            double.TryParse(cbLineWidth.Text, out strokeWidth);
          var quickstyle=  new QuickStyle()
            {
                strokeBrush = brush,
                width = strokeWidth
            };
            ImageTypeAction?.Invoke(EnumMediaActionType.Stroke, quickstyle);
        }

        /// <summary>
        /// 线条形状
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LineShap(object sender, RoutedEventArgs e)
        {
            var image = e.Source as ImageRadioButton;
            // The chosen shape's image becomes the preview, the popup toggles, and a StrokeType
            // edit follows with width 0 since no width text is passed.
            rectLineShap.Fill = new ImageBrush(image.enabledSource);
            popup_line.IsOpen = !popup_line.IsOpen;
            ChangeStroke(null, string.Empty, image.Name);
        }

        private void ChangeStroke(Brush brush,string width,string btnName)
        {
            QuickStyle quickStyle = new QuickStyle();          
            if (brush != null)
                quickStyle.strokeBrush = brush;
            double strokeWidth = 0;
            // A failed parse, such as for the empty string passed from LineShap, leaves the width
            // at 0.
            double.TryParse(width, out strokeWidth);
            quickStyle.width = strokeWidth;
            if (!string.IsNullOrEmpty(btnName))
            {
                // The line type is looked up from the clicked button's Name and sent as
                // StrokeType; without a name the edit is a plain Stroke.
                quickStyle.solidType = ExcuteAttribuateCommand.GetInstance(null).GetBorderType(btnName);
                ImageTypeAction?.Invoke(EnumMediaActionType.StrokeType, quickStyle);
            }
            else
                ImageTypeAction?.Invoke(EnumMediaActionType.Stroke, quickStyle);
        }

        private void btnReplace_Click(object sender, RoutedEventArgs e)
        {
            ImageTypeAction?.Invoke(EnumMediaActionType.ReplaceImage,null);
            // Marking the click handled stops it bubbling further to ancestor click handlers.
            e.Handled = true;
        }

        private void ImageBorderEvent(Brush brush)
        {
            // Only the brush is set, so the width keeps QuickStyle's default.
            QuickStyle quickStyle = new QuickStyle()
            {
                strokeBrush = brush
            };
            ImageTypeAction?.Invoke(EnumMediaActionType.Stroke, quickStyle);
        }

        private void grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Handled presses stop bubbling past grid; UIElementMouseDown still runs because it
            // was registered for handled events too.
            e.Handled = true;
        }

        /// <summary>
        /// 设置默认属性
        /// </summary>
        /// <param name="para"></param>
        public void SetDefaultAttribuate<T>(T para)
        {
            ImageNode imageNode = para as ImageNode;
            cbBorderColors.recBg.Fill = imageNode.borderBrushColor.colorBrush;
            if(imageNode.borderBrushColor.strokeWidth!=0)
            cbLineWidth.SelectedIndex = (int)imageNode.borderBrushColor.strokeWidth - 1;
            DrawView_UIResource.EnumBorderType borderType = imageNode.borderBrushColor.strokeBorderType;
            // The border type's enum value indexes the shape buttons, so value 2 checks the third
            // button and shows its image in the preview.
            if (uniformgrid.Children[(int)borderType] != null)
            {
              var image=  uniformgrid.Children[(int)borderType] as ImageRadioButton;
                image.IsChecked = true;
                rectLineShap.Fill = new ImageBrush(image.enabledSource);
            }
            // Opacity 1 gives slider value 0 and opacity 0.4 gives 60, so the slider shows
            // transparency as a percentage.
            slider.Value=(100-(imageNode.Opacity*100));
        }
    }
}
