/*
 * Builds one of three pickers of background choices inside the XAML-named grid, chosen by the type
 * passed to the constructor. Each picker creates ColorBlock items and binds each one to the entry
 * at the same index of a locally built list of brushes or resource images. It checks the first
 * item and flags it as default only when pageIndex is 0. When pageIndex is above 0, the image and
 * course pickers swap in a second set of resources, and the course picker also adds a row of
 * captions under the blocks. Everything is built once in the constructor, and nothing in this
 * class rebuilds the picker later.
 */
using DrawView_UIResource;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// FillSet.xaml 的交互逻辑
    /// </summary>
    public partial class FillSet : UserControl
    {
        /// <summary>
        /// 背景分类加载
        /// </summary>
        /// <param name="type">1颜色设置、2图片设置、3课程设置</param>
        /// <param name="pageIndex">0全局设置画布、1单独设置画布</param>
        public FillSet(int type,int pageIndex)
        {
            // InitializeComponent has to run before the Init methods, because they add to the grid
            // field and look up templates and images through FindResource, and both of these come
            // from the XAML.
            InitializeComponent();
            // A type other than 1, 2 or 3 builds nothing, leaving only the XAML content.
            if(type == 1)
            {
                InitColors(pageIndex);
            }
            else if (type == 2)
            {
                InitImages(pageIndex);
            }
            else if(type == 3)
            {
                InitCourses(pageIndex);
            }
        }

        /// <summary>
        /// 初始化背景颜色
        /// </summary>
        private void InitColors(int pageIndex)
        {
            // Twelve brushes are made, and at six columns below they fill exactly two rows.
            List<Brush> colors = new List<Brush>();
            colors.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")));
            colors.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#8B8000")));
            colors.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#9ACD32")));
            colors.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#8FBC8F")));
            colors.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#DAA520")));
            colors.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#DEB887")));
            colors.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7FFF00")));
            colors.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#32CD32")));
            colors.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#228B22")));
            colors.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#808000")));
            colors.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF8C00")));
            colors.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFA500")));
            // With six columns and twelve children the UniformGrid has two rows, so each cell is
            // 288/6 = 48 wide and 108/2 = 54 high; the 48 by 48 block fills the width and is
            // centered vertically.
            UniformGrid uniformGrid = new UniformGrid();
            uniformGrid.Width = 288;
            uniformGrid.Height = 108;
            uniformGrid.Columns = 6;
            for (int i = 0; i < colors.Count; i++)
            {
                // FindResource throws if colorBlockChecked cannot be found in the resources
                // reachable from this control, so a missing template stops construction here.
                ColorBlock colorBlock = new ColorBlock()
                {
                    Name = "imgBackColor" + i,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Width = 48,
                    Height = 48,
                    Template = (ControlTemplate)FindResource("colorBlockChecked"),
                    normalRectWidth = 40,
                    normalRectHeight = 40,
                    normalBorderWidth = 41,
                    normalBorderHeight = 41,
                    pressedRectWidth = 44,
                    pressedRectHeight = 44,
                    pressedBorderWidth = 45,
                    pressedBorderHeight = 45,
                };
                // The binding path "[i]" uses the list's indexer, so with i = 3 the block shows
                // colors[3]; the list is the binding source and is not changed after this loop.
                colorBlock.SetBinding(ColorBlock.colorBlockFillProperty, new Binding("[" + i + "]") { Source = colors});
                // Only the first block starts checked, and isDefault is set on it only for
                // pageIndex 0, so a negative pageIndex checks it without marking it default.
                if(i == 0)
                {
                    colorBlock.IsChecked = true;
                    if (pageIndex == 0)
                        colorBlock.isDefault = true;
                }
                uniformGrid.Children.Add(colorBlock);
            }
            // grid is the XAML-named element, and the picker is appended after whatever children
            // it already holds.
            grid.Children.Add(uniformGrid);
        }

        /// <summary>
        /// 初始化背景图片
        /// </summary>
        private void InitImages(int pageIndex)
        {
            // normalSources and pressedSources are paired by position: the block at index i shows
            // normalSources[i] and binds pressedSources[i] as its big image.
            List<ImageSource> normalSources = new List<ImageSource>();
            normalSources.Add((ImageSource)FindResource("imgCaiLiao1"));
            normalSources.Add((ImageSource)FindResource("imgCaiLiao2"));
            normalSources.Add((ImageSource)FindResource("imgCaiLiao3"));
            normalSources.Add((ImageSource)FindResource("imgCaiLiao4"));
            normalSources.Add((ImageSource)FindResource("imgCaiLiao5"));
            normalSources.Add((ImageSource)FindResource("imgCaiLiao6"));
            normalSources.Add((ImageSource)FindResource("imgCaiLiao7"));
            normalSources.Add((ImageSource)FindResource("imgCaiLiao8"));
            List<ImageSource> pressedSources = new List<ImageSource>();
            pressedSources.Add((ImageSource)FindResource("imgZhuJieMian1"));
            pressedSources.Add((ImageSource)FindResource("imgZhuJieMian2"));
            pressedSources.Add((ImageSource)FindResource("imgZhuJieMian3"));
            pressedSources.Add((ImageSource)FindResource("imgZhuJieMian4"));
            pressedSources.Add((ImageSource)FindResource("imgZhuJieMian5"));
            pressedSources.Add((ImageSource)FindResource("imgZhuJieMian6"));
            pressedSources.Add((ImageSource)FindResource("imgZhuJieMian7"));
            pressedSources.Add((ImageSource)FindResource("imgZhuJieMian8"));

            // Any pageIndex above 0 discards the first eight entries of both lists and loads the
            // boardCard set in their place; the first set is still looked up before being cleared,
            // so a missing key there still throws.
            if (pageIndex > 0)
            {
                normalSources.Clear();
                normalSources.Add((ImageSource)FindResource("boardCardImgCL1"));
                normalSources.Add((ImageSource)FindResource("boardCardImgCL2"));
                normalSources.Add((ImageSource)FindResource("boardCardImgCL3"));
                normalSources.Add((ImageSource)FindResource("boardCardImgCL4"));
                normalSources.Add((ImageSource)FindResource("boardCardImgCL5"));
                normalSources.Add((ImageSource)FindResource("boardCardImgCL6"));
                normalSources.Add((ImageSource)FindResource("boardCardImgCL7"));
                normalSources.Add((ImageSource)FindResource("boardCardImgCL8"));
                pressedSources.Clear();
                pressedSources.Add((ImageSource)FindResource("boardCardImgZT1"));
                pressedSources.Add((ImageSource)FindResource("boardCardImgZT2"));
                pressedSources.Add((ImageSource)FindResource("boardCardImgZT3"));
                pressedSources.Add((ImageSource)FindResource("boardCardImgZT4"));
                pressedSources.Add((ImageSource)FindResource("boardCardImgZT5"));
                pressedSources.Add((ImageSource)FindResource("boardCardImgZT6"));
                pressedSources.Add((ImageSource)FindResource("boardCardImgZT7"));
                pressedSources.Add((ImageSource)FindResource("boardCardImgZT8"));
            }
            // Four columns over eight items give two rows, and each cell is 288/4 = 72 wide and 54
            // high, holding a 68 by 48 block.
            UniformGrid uniformGrid = new UniformGrid();
            uniformGrid.Width = 288;
            uniformGrid.Height = 108;
            uniformGrid.Columns = 4;
            // The loop count comes from normalSources, so both lists must keep the same length for
            // every block to get its second image.
            for (int i = 0; i < normalSources.Count; i++)
            {
                ColorBlock colorBlock = new ColorBlock()
                {
                    Name = "imgBackImg" + i,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Width = 68,
                    Height = 48,
                    Template = (ControlTemplate)FindResource("colorBlockChecked"),
                    normalRectWidth = 60,
                    normalRectHeight = 40,
                    pressedRectWidth = 64,
                    pressedRectHeight = 44,
                };
                colorBlock.SetBinding(ColorBlock.normalSourceProperty, new Binding("[" + i + "]") { Source = normalSources });
                // BigImageSource takes the entry of pressedSources at the same index as the normal
                // image bound above.
                colorBlock.SetBinding(ColorBlock.BigImageSourceProperty, new Binding("[" + i + "]") { Source = pressedSources });
                if(i == 0)
                {
                    colorBlock.IsChecked = true;
                    if (pageIndex == 0)
                        colorBlock.isDefault = true;
                }
                uniformGrid.Children.Add(colorBlock);
            }
            grid.Children.Add(uniformGrid);
        }

        /// <summary>
        /// 初始化教材分类
        /// </summary>
        private void InitCourses(int pageIndex)
        {
            // The course lists hold four entries in the global case and three when pageIndex is
            // above 0, so the number of items follows pageIndex.
            List<ImageSource> normalSources = new List<ImageSource>();
            normalSources.Add((ImageSource)FindResource("imgJiaoCai1"));
            normalSources.Add((ImageSource)FindResource("imgJiaoCai2"));
            normalSources.Add((ImageSource)FindResource("imgJiaoCai3"));
            normalSources.Add((ImageSource)FindResource("imgJiaoCai4"));
            List<ImageSource> pressedSources = new List<ImageSource>();
            pressedSources.Add((ImageSource)FindResource("imgZhuJieMian9"));
            pressedSources.Add((ImageSource)FindResource("imgZhuJieMian10"));
            pressedSources.Add((ImageSource)FindResource("imgZhuJieMian11"));
            pressedSources.Add((ImageSource)FindResource("imgZhuJieMian16"));
            // The font size is read by turning the resource into a string and parsing it, so
            // double.Parse throws if that text is not a number in the current culture.
            double textSizeSmall = double.Parse(FindResource("_16SegoeFontSizeF").ToString());
            // These labels are never shown; each one holds a resource reference whose resolved
            // Content is later copied as text into a new label.
            List<Label> listLabel = new List<Label>();
            Label book14 = new Label();
            book14.SetResourceReference(Label.ContentProperty, "Book14");
            listLabel.Add(book14);
            Label book15 = new Label();
            book15.SetResourceReference(Label.ContentProperty, "Book15");
            listLabel.Add(book15);
            Label book16 = new Label();
            book16.SetResourceReference(Label.ContentProperty, "Book16");
            listLabel.Add(book16);
            Label book17 = new Label();
            book17.SetResourceReference(Label.ContentProperty, "Book17");
            listLabel.Add(book17);

            // For pageIndex above 0 the caption list drops Book15, so that three captions match
            // the three images.
            if (pageIndex > 0)
            {
                normalSources.Clear();
                normalSources.Add((ImageSource)FindResource("boardCardImgJC1"));
                normalSources.Add((ImageSource)FindResource("boardCardImgJC2"));
                normalSources.Add((ImageSource)FindResource("boardCardImgJC3"));
                pressedSources.Clear();
                pressedSources.Add((ImageSource)FindResource("boardCardImgJCZT1"));
                pressedSources.Add((ImageSource)FindResource("boardCardImgJCZT2"));
                pressedSources.Add((ImageSource)FindResource("boardCardImgJCZT3"));
                listLabel.Clear();
                book14 = new Label();
                book14.SetResourceReference(Label.ContentProperty, "Book14");
                listLabel.Add(book14);
                book16 = new Label();
                book16.SetResourceReference(Label.ContentProperty, "Book16");
                listLabel.Add(book16);
                book17 = new Label();
                book17.SetResourceReference(Label.ContentProperty, "Book17");
                listLabel.Add(book17);
            }

            // This local grid hides the XAML-named grid field; the last line uses this.grid to
            // reach the field.
            Grid grid;
            grid = new Grid();
            grid.Width = 288;
            grid.Height = 110;
            // Rows of 60 and 30 hold the blocks and the captions, and the remaining 20 of the 110
            // height stays empty.
            RowDefinition row1 = new RowDefinition();
            row1.Height = new GridLength(60);
            RowDefinition row2 = new RowDefinition();
            row2.Height = new GridLength(30);
            grid.RowDefinitions.Add(row1);
            grid.RowDefinitions.Add(row2);
            // Four equal star columns of 72 each are always made, so with three items the fourth
            // column stays empty and the items keep to the left three.
            for (int k = 0; k < 4; k++)
            {
                ColumnDefinition col = new ColumnDefinition();
                grid.ColumnDefinitions.Add(col);
            }

            for (int i = 0; i < normalSources.Count; i++)
            {
                // Top alignment keeps each 60 by 60 block against the top of its 60-high row,
                // directly over its caption.
                ColorBlock colorBlock = new ColorBlock()
                {
                    Name = "imgBackCourse" + i,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Top,
                    Width = 60,
                    Height = 60,
                    Template = (ControlTemplate)FindResource("colorBlockChecked"),
                    normalRectWidth = 54,
                    normalRectHeight = 54,
                    pressedRectWidth = 58,
                    pressedRectHeight = 58,
                };
                colorBlock.SetBinding(ColorBlock.normalSourceProperty, new Binding("[" + i + "]") { Source = normalSources });
                colorBlock.SetBinding(ColorBlock.BigImageSourceProperty, new Binding("[" + i + "]") { Source = pressedSources });
                if(i == 0)
                {
                    colorBlock.IsChecked = true;
                    if (pageIndex == 0)
                        colorBlock.isDefault = true;
                }
                grid.Children.Add(colorBlock);
                // Row 0 and column i place the block above the caption with the same index.
                Grid.SetRow(colorBlock, 0);
                Grid.SetColumn(colorBlock, i);
            }

            // Index i of listLabel lines up with index i of the images, so the caption in column i
            // belongs to the block above it.
            for (int i = 0; i < listLabel.Count; i++)
            {
                Label label = new Label();
                label.FontSize = textSizeSmall;
                label.Height = 30;
                label.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                label.Padding = new Thickness(0);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Top;
                // The TextBlock inside the label carries the wrapping and the centered alignment,
                // which plain string content would not get.
                TextBlock textBlock = new TextBlock();
                textBlock.TextAlignment = TextAlignment.Center;
                textBlock.TextWrapping = TextWrapping.Wrap;
                textBlock.FontSize = textSizeSmall;
                textBlock.SetResourceReference(TextBlock.FontFamilyProperty, "fontFamilySEG");
                // The text is copied once as a string, so it won't follow later changes to the
                // Book resources, and if the reference left Content null, ToString throws.
                textBlock.Text = listLabel[i].Content.ToString();
                label.Content = textBlock;
                grid.Children.Add(label);
                Grid.SetRow(label, 1);
                Grid.SetColumn(label, i);
            }
            // Only the finished local grid is added to the XAML grid, after any children it
            // already has.
            this.grid.Children.Add(grid);
        }
    }
}
