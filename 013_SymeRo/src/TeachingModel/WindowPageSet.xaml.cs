/*
 * Builds a window that previews background choices for the current teaching page: solid colours,
 * texture images, Chinese subject images and English subject images, each as a grid of ColorBlock
 * tiles. The constructor fills the four grids and then saves the page's current background type
 * and brush. Clicking a tile writes to TeachingToolCommand's current page node at once, so the
 * page changes live while the window is open. Cancel puts the saved values back, Confirm keeps
 * what was chosen, and a file dialog can load a local picture instead.
 */
using DrawView_UIResource;
using SymeRo.DrawViewPage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// WindowPageSet.xaml 的交互逻辑
    /// </summary>
    public partial class WindowPageSet : Window
    {
        /// <summary>
        /// Page background type saved when the window opens, so Cancel_Click can restore it.
        /// </summary>
        EnumPageBackgroundType curType;
        /// <summary>
        /// Page canvas brush saved when the window opens, restored by Cancel_Click.
        /// </summary>
        Brush curbackground;
        /// <summary>
        /// Tile whose choice was last applied. SetBGHandler uses it to re-check that tile when a
        /// click turns out to be the end of a scroll drag.
        /// </summary>
        ColorBlock curcolorblock;
        public WindowPageSet()
        {
            InitializeComponent();
            InitColors();
            InitGrain();
            InitSubject();
            InitSubjectEN();
            // The page values are read after the Init calls. Clicks can only change the page after
            // the window is shown, so this snapshot still holds the background as it was before
            // the window opened.
            curType = TeachingToolCommand.GetInstance().curPageNode.pageBgType;
            curbackground = TeachingToolCommand.GetInstance().curPageNode.fullBottomCanvas.Background;
        }

        private void InitColors()
        {
            // Twenty-four brushes. Tile i reads entry i through an indexer binding, so the tile
            // order is the list order.
            List<Brush> bgsource = new List<Brush>();
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF2d4762")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF000001")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3e2900")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF003e07")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF003e2c")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3e0e00")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3e3300")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF001d3e")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3e3e3e")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF00222a")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3e001c")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF00218f")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF2d928d")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF276600")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF5f7f00")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF8f6600")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF8f0081")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3700b2")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF00a0cd")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF00d5de")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF00dea4")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF09d200")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF8fd900")));
            bgsource.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFd3d108")));

            WrapPanel wpColor = new WrapPanel();
            wpColor.Orientation = Orientation.Horizontal;
            // Each tile takes 100 + 2×2 margin = 104 px, so 625 px fits six tiles per row (6 × 104
            // = 624) and the 24 colours make four rows.
            wpColor.Width = 625;
            for (int i = 0; i < bgsource.Count; i++)
            {
                ColorBlock c = new ColorBlock();
                c.Margin = new Thickness(2);
                c.Name = "rect" + i;
                c.HorizontalAlignment = HorizontalAlignment.Center;
                c.VerticalAlignment = VerticalAlignment.Center;
                c.Width = 100;
                c.Height = 82;
                c.Template = (ControlTemplate)(this.FindResource("colorBlockTemplate"));
                // Tile 0 gets the bordered template and a border brush, so it stays visible as an
                // outlined tile.
                if (i == 0)
                {
                    c.Template = (ControlTemplate)(this.FindResource("colorBlockBorderTemplate"));
                    c.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF000001"));
                }
                // The binding path "[i]" calls the list's indexer on Source, so this tile's
                // colorBlockFill becomes bgsource[i]. SetBGHandler treats a non-null
                // colorBlockFill as a solid-colour choice.
                c.SetBinding(ColorBlock.colorBlockFillProperty, new Binding("[" + i + "]") { Source = bgsource });
                wpColor.Children.Add(c);
            }
            // A single handler on the panel catches Button.ClickEvent bubbling up from any tile,
            // so the tiles need no handlers of their own. The tile clicked arrives as
            // e.OriginalSource.
            wpColor.AddHandler(Button.ClickEvent, new RoutedEventHandler(SetBGHandler));
            grcolor.Content = wpColor;
        }

        private void InitGrain()
        {
            // Eleven thumbnail images shown on the texture tiles, bound by position to
            // normalSource.
            List<ImageSource> bgsource = new List<ImageSource>();
            bgsource.Add((ImageSource)this.FindResource("grain1long"));
            bgsource.Add((ImageSource)this.FindResource("grain2long"));
            bgsource.Add((ImageSource)this.FindResource("grain3long"));
            bgsource.Add((ImageSource)this.FindResource("grain4long"));
            bgsource.Add((ImageSource)this.FindResource("grain5long"));
            bgsource.Add((ImageSource)this.FindResource("grain6long"));
            bgsource.Add((ImageSource)this.FindResource("grain7long"));
            bgsource.Add((ImageSource)this.FindResource("grain8long"));
            bgsource.Add((ImageSource)this.FindResource("grain9long"));
            bgsource.Add((ImageSource)this.FindResource("grain10long"));
            bgsource.Add((ImageSource)this.FindResource("grain11long"));

            // The full-size images, paired by position with the thumbnails. Entry 0 is null, so
            // the first tile has a thumbnail but no full image, and SetBGHandler clears the
            // background for it. From index 1 on, thumbnail "grain(i+1)long" pairs with full image
            // "grain(i)".
            List<ImageSource> bigsource = new List<ImageSource>();
            bigsource.Add(null);
            bigsource.Add((ImageSource)this.FindResource("grain1"));
            bigsource.Add((ImageSource)this.FindResource("grain2"));
            bigsource.Add((ImageSource)this.FindResource("grain3"));
            bigsource.Add((ImageSource)this.FindResource("grain4"));
            bigsource.Add((ImageSource)this.FindResource("grain5"));
            bigsource.Add((ImageSource)this.FindResource("grain6"));
            bigsource.Add((ImageSource)this.FindResource("grain7"));
            bigsource.Add((ImageSource)this.FindResource("grain8"));
            bigsource.Add((ImageSource)this.FindResource("grain9"));
            bigsource.Add((ImageSource)this.FindResource("grain10"));

            WrapPanel wpGrain = new WrapPanel();
            wpGrain.Orientation = Orientation.Horizontal;
            wpGrain.Width = 625;
            for (int i = 0; i < bgsource.Count; i++)
            {
                ColorBlock c = new ColorBlock();
                c.Margin = new Thickness(2);
                c.Name = "bg" + i;
                c.HorizontalAlignment = HorizontalAlignment.Center;
                c.VerticalAlignment = VerticalAlignment.Center;
                // Image tiles take 204 + 4 = 208 px each, so three fit in each 625 px row.
                c.Width = 204;
                c.Height = 114;
                c.Template = (ControlTemplate)(this.FindResource("ImageBlockTemplate"));
                // Texture tiles bind only the two image properties and leave colorBlockFill unset.
                // That sends their clicks into the image branch of SetBGHandler.
                c.SetBinding(ColorBlock.normalSourceProperty, new Binding("[" + i + "]") { Source = bgsource });
                c.SetBinding(ColorBlock.BigImageSourceProperty, new Binding("[" + i + "]") { Source = bigsource });
                wpGrain.Children.Add(c);
            }
            wpGrain.AddHandler(Button.ClickEvent, new RoutedEventHandler(SetBGHandler));
            grgrain.Content = wpGrain;
        }

        private void InitSubject()
        {
            // Nine subject thumbnails. Entry i must line up with entry i of bigsource below,
            // because both lists are bound by the same index.
            List<ImageSource> bgsource = new List<ImageSource>();
            bgsource.Add((ImageSource)this.FindResource("chinese_s"));
            bgsource.Add((ImageSource)this.FindResource("math_s"));
            bgsource.Add((ImageSource)this.FindResource("water_s"));
            bgsource.Add((ImageSource)this.FindResource("english_s"));
            bgsource.Add((ImageSource)this.FindResource("physics_s"));
            bgsource.Add((ImageSource)this.FindResource("chemistry_s"));
            bgsource.Add((ImageSource)this.FindResource("geography_s"));
            bgsource.Add((ImageSource)this.FindResource("history_s"));
            bgsource.Add((ImageSource)this.FindResource("politics_s"));

            // Full-size subject images, used as the page background when the matching thumbnail is
            // clicked.
            List<ImageSource> bigsource = new List<ImageSource>();
            bigsource.Add((ImageSource)this.FindResource("chinese"));
            bigsource.Add((ImageSource)this.FindResource("math"));
            bigsource.Add((ImageSource)this.FindResource("water"));
            bigsource.Add((ImageSource)this.FindResource("english"));
            bigsource.Add((ImageSource)this.FindResource("physics"));
            bigsource.Add((ImageSource)this.FindResource("chemistry"));
            bigsource.Add((ImageSource)this.FindResource("geography"));
            bigsource.Add((ImageSource)this.FindResource("history"));
            bigsource.Add((ImageSource)this.FindResource("politics"));

            WrapPanel wpGrain = new WrapPanel();
            wpGrain.Orientation = Orientation.Horizontal;
            wpGrain.Width = 625;
            // Builds tiles the same way as InitGrain. Every entry in bigsource here is non-null,
            // so every subject tile sets an image background.
            for (int i = 0; i < bgsource.Count; i++)
            {
                ColorBlock c = new ColorBlock();
                c.Margin = new Thickness(2);
                c.Name = "subject" + i;
                c.HorizontalAlignment = HorizontalAlignment.Center;
                c.VerticalAlignment = VerticalAlignment.Center;
                c.Width = 204;
                c.Height = 114;
                c.Template = (ControlTemplate)(this.FindResource("ImageBlockTemplate"));
                c.SetBinding(ColorBlock.normalSourceProperty, new Binding("[" + i + "]") { Source = bgsource });
                c.SetBinding(ColorBlock.BigImageSourceProperty, new Binding("[" + i + "]") { Source = bigsource });
                wpGrain.Children.Add(c);

            }
            // Subject tiles share SetBGHandler with the colour and texture grids.
            wpGrain.AddHandler(Button.ClickEvent, new RoutedEventHandler(SetBGHandler));
            grsubject.Content = wpGrain;
        }

        private void InitSubjectEN()
        {
            // Ten English-language subject thumbnails, matched by position to the full images in
            // bigsource.
            List<ImageSource> bgsource = new List<ImageSource>();
            bgsource.Add((ImageSource)this.FindResource("chinese_s_en"));
            bgsource.Add((ImageSource)this.FindResource("math_s_en"));
            bgsource.Add((ImageSource)this.FindResource("geometry_s_en"));
            bgsource.Add((ImageSource)this.FindResource("english_s_en"));
            bgsource.Add((ImageSource)this.FindResource("physics_s_en"));
            bgsource.Add((ImageSource)this.FindResource("chemistry_s_en"));
            bgsource.Add((ImageSource)this.FindResource("geography_s_en"));
            bgsource.Add((ImageSource)this.FindResource("history_s_en"));
            bgsource.Add((ImageSource)this.FindResource("politics_s_en"));
            bgsource.Add((ImageSource)this.FindResource("biology_s_en"));

            // Full-size images for the English subject tiles. The list has the same length and
            // order as the thumbnails above.
            List<ImageSource> bigsource = new List<ImageSource>();
            bigsource.Add((ImageSource)this.FindResource("chinese_en"));
            bigsource.Add((ImageSource)this.FindResource("math_en"));
            bigsource.Add((ImageSource)this.FindResource("geometry_en"));
            bigsource.Add((ImageSource)this.FindResource("english_en"));
            bigsource.Add((ImageSource)this.FindResource("physics_en"));
            bigsource.Add((ImageSource)this.FindResource("chemistry_en"));
            bigsource.Add((ImageSource)this.FindResource("geography_en"));
            bigsource.Add((ImageSource)this.FindResource("history_en"));
            bigsource.Add((ImageSource)this.FindResource("politics_en"));
            bigsource.Add((ImageSource)this.FindResource("biology_en"));


            WrapPanel wpGrain = new WrapPanel();
            wpGrain.Orientation = Orientation.Horizontal;
            wpGrain.Width = 625;
            for (int i = 0; i < bgsource.Count; i++)
            {
                ColorBlock c = new ColorBlock();
                c.Margin = new Thickness(2);
                // Names carry the "subjectEN" prefix, so they stay distinct from the "subject"
                // tiles built in InitSubject.
                c.Name = "subjectEN" + i;
                c.HorizontalAlignment = HorizontalAlignment.Center;
                c.VerticalAlignment = VerticalAlignment.Center;
                c.Width = 204;
                c.Height = 114;
                c.Template = (ControlTemplate)(this.FindResource("ImageBlockTemplate"));
                c.SetBinding(ColorBlock.normalSourceProperty, new Binding("[" + i + "]") { Source = bgsource });
                c.SetBinding(ColorBlock.BigImageSourceProperty, new Binding("[" + i + "]") { Source = bigsource });
                wpGrain.Children.Add(c);

            }
            wpGrain.AddHandler(Button.ClickEvent, new RoutedEventHandler(SetBGHandler));
            grsubjectEN.Content = wpGrain;
        }

        private void InitOther()
        {
            // Adds one image-template button to wpOther. Unlike the Init methods above, it
            // attaches no bindings or click handler.
            ImageButton btnAdd = new ImageButton();
            btnAdd.Margin = new Thickness(2);
            btnAdd.HorizontalAlignment = HorizontalAlignment.Center;
            btnAdd.VerticalAlignment = VerticalAlignment.Center;
            btnAdd.Width = 204;
            btnAdd.Height = 114;
            btnAdd.Template = (ControlTemplate)(this.FindResource("ImageBlockTemplate"));
            wpOther.Children.Add(btnAdd);
        }
        /// <summary>
        /// Applies the clicked tile to the current page node. The brush on fullBottomCanvas and
        /// both pageBgType and its string mirror BgType are updated together.
        /// </summary>
        private void SetBGHandler(object sender, RoutedEventArgs e)
        {
            ColorBlock c;
            // Only clicks that bubbled up to a tile panel are checked for a scroll gesture. Any
            // other sender goes straight to applying the tile.
            if (sender is WrapPanel)
            {
                try
                {
                    // m_IsMove on the parent TouchableScrollViewer marks a press that moved,
                    // meaning a drag to scroll. Such a click is undone instead of applied: the
                    // clicked tile is unchecked, the last applied tile is re-checked, and the page
                    // is left as it was.
                    if ((sender as WrapPanel).Parent is TouchableScrollViewer && ((sender as WrapPanel).Parent as TouchableScrollViewer).m_IsMove)
                    {
                        if (e.OriginalSource is ColorBlock)
                        {
                            c = e.OriginalSource as ColorBlock;
                            c.IsChecked = false;
                            if (curcolorblock != null)
                                curcolorblock.IsChecked = true;
                        }
                        // Returns even when OriginalSource is not a tile, so nothing below runs
                        // during a scroll gesture.
                        return;
                    }
                }
                catch
                {

                }
            }
            // Any exception from the scroll check above is swallowed, and handling then carries on
            // here as an ordinary click.
            if (e.OriginalSource is ColorBlock)
            {
                c = e.OriginalSource as ColorBlock;
                // colorBlockFill is checked first because only colour tiles bind it. Image tiles
                // leave it null and fall through to the normalSource branch.
                if (c.colorBlockFill != null)
                {
                    Brush b = c.colorBlockFill;
                    TeachingToolCommand.GetInstance().curPageNode.fullBottomCanvas.Background = b;
                    TeachingToolCommand.GetInstance().curPageNode.pageBgType = EnumPageBackgroundType.PureColorBg;
                    // BgType holds the enum name as text, so it is written together with
                    // pageBgType to keep the two consistent.
                    TeachingToolCommand.GetInstance().curPageNode.BgType = EnumPageBackgroundType.PureColorBg.ToString();
                }
                else if (c.normalSource != null)
                {
                    // The null entry at index 0 of the texture list lands here. The canvas gets
                    // "#00000000", which ColorConverter reads as alpha 00, so the canvas is fully
                    // transparent, and the page counts as a solid colour.
                    if (c.BigImageSource == null)
                    {
                        TeachingToolCommand.GetInstance().curPageNode.fullBottomCanvas.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#00000000"));

                        TeachingToolCommand.GetInstance().curPageNode.pageBgType = EnumPageBackgroundType.PureColorBg;
                        TeachingToolCommand.GetInstance().curPageNode.BgType = EnumPageBackgroundType.PureColorBg.ToString();
                        // This early return skips the lines that record curcolorblock and set
                        // e.Handled. After choosing the first texture tile, curcolorblock still
                        // points at the tile applied before it.
                        return;
                    }
                    else
                    {

                        TeachingToolCommand.GetInstance().curPageNode.pageBgType = EnumPageBackgroundType.PreImageBg;
                        TeachingToolCommand.GetInstance().curPageNode.BgType = EnumPageBackgroundType.PreImageBg.ToString();
                        // The 'as' cast gives null if the full image is not a BitmapImage. The
                        // result is passed to CommonMethod.BitmapImageToImageBrush, which turns it
                        // into the canvas brush.
                        BitmapImage b = c.BigImageSource as BitmapImage;
                        TeachingToolCommand.GetInstance().curPageNode.fullBottomCanvas.Background = DrawView_CommonLib.CommonMethod.BitmapImageToImageBrush(b);

                    }
                }

                // Records the tile so a later drag-cancelled click can restore its checked state.
                // Marking the event handled stops the click from bubbling further.
                curcolorblock = c;
                e.Handled = true;
            }
        }
        /// <summary>
        /// Restores the page to the type, type name and brush saved in the constructor, undoing
        /// every tile clicked while the window was open.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            TeachingToolCommand.GetInstance().curPageNode.pageBgType = curType;
            TeachingToolCommand.GetInstance().curPageNode.BgType = curType.ToString();
            TeachingToolCommand.GetInstance().curPageNode.fullBottomCanvas.Background = curbackground;
        }

        /// <summary>
        /// The page already shows the chosen background, so Confirm only closes the window and
        /// refreshes the preview thumbnail.
        /// </summary>
        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            this.Close();

            PageToolCommand.GetInstance().RefreshPeviewPageThumb();
            // For solid-colour pages the brush's text form is stored in
            // CommonVariable.Page_Bgm_Color. For a SolidColorBrush this is its ARGB hex, for
            // example "#FF2D4762". Image backgrounds leave the stored value unchanged.
            if (TeachingToolCommand.GetInstance().curPageNode.pageBgType == EnumPageBackgroundType.PureColorBg)
                DrawView_CommonLib.CommonVariable.Page_Bgm_Color = TeachingToolCommand.GetInstance().curPageNode.fullBottomCanvas.Background.ToString();
        }

        /// <summary>
        /// Lets the user pick a local picture and applies it straight to the current page as a
        /// LocalImageBg background.
        /// </summary>
        private void btnAddOther_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
            fileDialog.Filter = "壁纸(*.png,*.jpg,*.bmp)|*.png;*.jpg;*.bmp";
            fileDialog.FilterIndex = 1;
            if (fileDialog.ShowDialog() == true)
            {
                // The extension test takes the text from the last '.' to the end, lowercases it,
                // and searches the Filter string for it. For example, "photo.JPG" has its last '.'
                // at 5 and length 9, so Substring(5, 4) is ".JPG", which becomes ".jpg" and is
                // found. "notes.txt" gives ".txt", which is not found, and a name with no dot
                // fails the first test.
                if (fileDialog.SafeFileName.LastIndexOf(".") < 0 || !fileDialog.Filter.Contains(fileDialog.SafeFileName.Substring(fileDialog.SafeFileName.LastIndexOf("."), fileDialog.SafeFileName.Length - fileDialog.SafeFileName.LastIndexOf(".")).ToLower()))
                {
                    // The error text comes from the application resource "wallpaper_error_txt" and
                    // is shown through MessageBoxEx.TimeShow on the application dispatcher.
                    App.Current.Dispatcher.Invoke(new Action(delegate
                    {
                        MessageBoxEx.TimeShow(App.Current.FindResource("wallpaper_error_txt").ToString());
                    }));
                    return;
                }
                BitmapImage bi;
                try
                {
                    // Building the BitmapImage from an absolute file URI is where an unreadable or
                    // invalid file fails. Such failures are caught below and reported with the
                    // same message.
                    bi = new BitmapImage(new Uri(fileDialog.FileName, UriKind.Absolute));
                    if (bi == null)
                    {
                        MessageBoxEx.TimeShow(App.Current.FindResource("wallpaper_error_txt").ToString());
                        return;
                    }
                }
                catch
                {
                    MessageBoxEx.TimeShow(App.Current.FindResource("wallpaper_error_txt").ToString());
                    return;
                }
                // Reached only after the image loaded. It sets the brush, then the type and its
                // string name, the same order used by the tile handler.
                TeachingToolCommand.GetInstance().curPageNode.fullBottomCanvas.Background = DrawView_CommonLib.CommonMethod.BitmapImageToImageBrush(bi);
                TeachingToolCommand.GetInstance().curPageNode.pageBgType = EnumPageBackgroundType.LocalImageBg;
                TeachingToolCommand.GetInstance().curPageNode.BgType = EnumPageBackgroundType.LocalImageBg.ToString();
            }
        }

        /// <summary>
        /// Moves the borderless window while the left button is held over the grid. DragMove keeps
        /// tracking the mouse until the button is released.
        /// </summary>
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

    }


}
