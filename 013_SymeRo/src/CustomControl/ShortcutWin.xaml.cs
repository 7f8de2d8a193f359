/*
 * A topmost floating shortcut toolbar built in code: Init fills wrapInitial with 22 image buttons
 * and wrapDefault with one reset button. The reset button is a drag source that carries an
 * ImageInfo holding its image, and each toolbar button is a drop target that swaps itself for a
 * new button at the same position. The drop target reads the button's Num as its index in
 * wrapInitial. The window can collapse to a short strip and expand back to the height and Top
 * saved in the constructor. Pressing the left mouse button anywhere drags the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// ShortcutWin.xaml 的交互逻辑
    /// </summary>
    public partial class ShortcutWin : Window
    {
        private double top;

        double left;

        double Winheight;

        double ScreenWidth;

        double ScreenHeight;

        public ShortcutWin()
        {
            InitializeComponent();
            ScreenWidth = SystemParameters.PrimaryScreenWidth;
            ScreenHeight = SystemParameters.PrimaryScreenHeight;

            // Centers the window vertically on the primary screen using the Height declared in
            // XAML, and puts its left edge 300 pixels from the screen edge.
            this.Top = ScreenHeight / 2 - this.Height / 2;
            this.Left = 300;

            this.BtnTransparent.Visibility = Visibility.Collapsed;
            this.BtnReplace.Visibility = Visibility.Collapsed;
            this.Topmost = true;

            // Saves the starting height and position so BtnUp_Click can restore them; Top is
            // restored to this starting value, not to where the window was dragged.
            Winheight = this.Height;

            top = this.Top;
            left = this.Left;
            Init();
        }
        public void Init()
        {
            // Runs for i = 1 to 22, matching resource keys suffixed 1 to 22; Num is zero-based, so
            // it equals each button's index in wrapInitial.
            for (int i = 1; i < 23; i++)
            {
                DrawView_UIResource.ImageButton btn = new DrawView_UIResource.ImageButton();
                btn.Template = (ControlTemplate)this.FindResource("Round_Btn");
                btn.normalSource = (BitmapImage)this.FindResource("whiteboard_widget_setting_shortcuts_toolbar_" + i.ToString()); ;
                btn.Width = 40;
                btn.Height = 40;
                btn.Num = i - 1;
                btn.AllowDrop = true;
                btn.PreviewDrop += new DragEventHandler(Btn_PreviewDrop);

                btn.Margin = new Thickness(8, 8, 0, 0);
                wrapInitial.Children.Add(btn);
            }
            DrawView_UIResource.ImageButton btnToreset = new DrawView_UIResource.ImageButton();
            btnToreset.Template = (ControlTemplate)this.FindResource("Round_Btn");
            btnToreset.normalSource = (BitmapImage)this.FindResource("whiteboard_widget_setting_shortcuts_toolbar_reset");
            btnToreset.Width = 40;
            // This button gets no Num and no AllowDrop, so it only starts drags and never accepts
            // drops.
            btnToreset.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(BtnToreset_PreviewMouseLeftButtonDown);
            btnToreset.Height = 40;
            btnToreset.Margin = new Thickness(2);
            wrapDefault.Children.Add(btnToreset);
        }

        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            this.BtnTransparent.Visibility = Visibility.Visible;
            this.BtnReplace.Visibility = Visibility.Visible;

            // Unlike BtnMore_Click, this also reveals the transparent and replace buttons before
            // toggling the popup.
            popupMore.IsOpen = !popupMore.IsOpen;
        }
        private void BtnMore_Click(object sender, RoutedEventArgs e)
        {
            popupMore.IsOpen = !popupMore.IsOpen;
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left && e.ButtonState == MouseButtonState.Pressed)
                this.DragMove();
            // Marks every mouse-down as handled, including ones that do not start a drag, so none
            // of them travels further up the element tree.
            e.Handled = true;
        }

        private void BtnDown_Click(object sender, RoutedEventArgs e)
        {
            // Collapses to a fixed 93-pixel strip and moves it to a Top of 800, or higher if needed
            // to keep the strip on the primary screen.
            this.Height = 93;
            BorderName.Visibility = Visibility.Collapsed;
            BtnDown.Visibility = Visibility.Collapsed;
            BtnUp.Visibility = Visibility.Visible;
            BtnDefault.Visibility = Visibility.Collapsed;
            BtnTransparent.Visibility = Visibility.Collapsed;
            BtnReplace.Visibility = Visibility.Collapsed;
            Top = Math.Min(800, ScreenHeight - this.Height);
        }

        private void BtnUp_Click(object sender, RoutedEventArgs e)
        {
            // Restores the constructor's Top and Height and undoes BtnDown_Click's visibility
            // changes, except for the transparent and replace buttons, which stay hidden.
            Top = top;

            this.Height = Winheight;
            BorderName.Visibility = Visibility.Visible;
            BtnDefault.Visibility = Visibility.Visible;
            BtnUp.Visibility = Visibility.Collapsed;
            BtnDown.Visibility = Visibility.Visible;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void BtnCloseDefault_Click(object sender, RoutedEventArgs e)
        {
            this.BtnTransparent.Visibility = Visibility.Collapsed;
            this.BtnReplace.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// DoDragDrop blocks until the drop finishes; StringType is left empty and only
        /// ImageAddress is read by Btn_PreviewDrop.
        /// </summary>
        private void BtnToreset_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DrawView_UIResource.ImageButton btn = sender as DrawView_UIResource.ImageButton;
            if (btn != null)
            {
                ImageInfo imageInfo = new ImageInfo();
                imageInfo.ImageAddress = btn.normalSource;
                imageInfo.StringType = "";
                DataObject data = new DataObject(imageInfo);
                DragDrop.DoDragDrop(btn, data, DragDropEffects.Copy);
            }
        }
        private void Btn_PreviewDrop(object sender, DragEventArgs e)
        {
            DrawView_UIResource.ImageButton btn = sender as DrawView_UIResource.ImageButton;
            IDataObject data = new DataObject();
            data = e.Data;
            ImageInfo info = data.GetData(typeof(ImageInfo)) as ImageInfo;
            // Drops that carry no ImageInfo, such as files or text, leave the button unchanged.
            if (info == null)
            {
                return;
            }
            int Num = btn.Num;
            // Removes the target and inserts its replacement at the same index, which keeps the
            // other buttons' Num values equal to their positions.
            this.wrapInitial.Children.RemoveAt(Num);
            DrawView_UIResource.ImageButton btnNew = new DrawView_UIResource.ImageButton();
            btnNew.Template = (ControlTemplate)this.FindResource("Round_Btn");
            if (info.ImageAddress != null)
            {
                // Takes the eighth '/'-separated segment of the image URI and drops its last four
                // characters, so a segment "abc.png" gives the resource key "issWidgetImages_abc".
                // If ImageAddress is null, the new button has no image.
                string[] segments = info.ImageAddress.ToString().Split('/');
                string segment = segments[7].ToString();
                string resourceSuffix = segment.Remove(segment.Length - 4);
                btnNew.normalSource = (BitmapImage)this.FindResource("issWidgetImages_" + resourceSuffix);
            }
            btnNew.Width = 40;
            btnNew.Height = 40;
            btnNew.Num = btn.Num;
            btnNew.AllowDrop = true;
            // The replacement gets the same drop handler and Num, so the same slot can be replaced
            // again.
            btnNew.PreviewDrop += new DragEventHandler(Btn_PreviewDrop);
            btnNew.Margin = new Thickness(8, 8, 0, 0);
            this.wrapInitial.Children.Insert(Num, btnNew);
        }

    }
}
