/*
 * Shows pages of twelve fixed colour swatches and passes the colour of a clicked swatch to the
 * PageManager singleton as the new drawing colour. Each call to InitColors builds one page as a
 * six-column grid and appends it to m_listFillSet, and the constructors build every page before
 * showing one of them in gridFill. One routed Click handler on gridFill serves all swatches. The
 * left and right arrow handlers move m_curPageIndex one step, recolour the arrows and swap the
 * shown page with a fade-in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using DrawView_UIResource;

namespace ViedoShow
{
    /// <summary>
    /// SlideFillSet.xaml 的交互逻辑
    /// </summary>
    public partial class SlideFillSet : UserControl,INotifyPropertyChanged
    {
        
        /// <summary>
        /// A call with no arguments picks this overload, because C# prefers it over one whose
        /// parameters are all optional; it builds one page and shows page 0.
        /// </summary>
        public SlideFillSet()
        {
            InitializeComponent();


            InitColors(1);

            m_pageCount = 1;
            m_curPageIndex = 1;
            gridFill.Children.Add(m_listFillSet[0]);
           gridFill.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ButtonClick));
        }
        /// <summary>
        /// pageIndex is a zero-based index into the built pages, so it must be below
        /// Math.Max(pageCount, 1) or the indexer throws.
        /// </summary>
        public SlideFillSet(int pageCount = 1, int pageIndex = 0)
        {
            InitializeComponent();

            // With a single page there is nothing to the right, so the right arrow starts grey.
            if (pageCount <= 1)
            {
                pathRight.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#999999"));           
            }
            // At least one page is always built, so a pageCount of 0 or less still leaves index 0
            // valid.
            for (int i = 0; i < Math.Max(pageCount, 1); i++)
            {
                InitColors(1);
            }
            m_pageCount = pageCount;
            m_curPageIndex = pageIndex;
            gridFill.Children.Add(m_listFillSet[pageIndex]);
            // Click is a bubbling routed event, so this one handler receives clicks from every
            // swatch on whichever page is shown.
            gridFill.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ButtonClick));
        }

            /// <summary>
            /// One grid per page, in page order; m_curPageIndex indexes into it.
            /// </summary>
            List<UniformGrid> m_listFillSet = new List<UniformGrid>();



        /// <summary>
        /// Starts as a red brush and then holds the fill of the last clicked swatch.
        /// </summary>
        public Brush fillColor
        {
            get { return _fillColor; }
            set { _fillColor = value; }
        }

        /// <summary>
        /// Zero-based index of the page in gridFill; the constructors overwrite both defaults.
        /// </summary>
        int m_curPageIndex = 0;     
        int m_pageCount = 2;

        Brush _fillColor = new SolidColorBrush(Colors.Red);

        /// <summary>
        /// Every page gets the same twelve colours, and the argument only decides whether the first
        /// swatch is marked as default.
        /// </summary>
        void InitColors(int pageIndex)
        {
            List<Brush> colorSet = new List<Brush>();
            colorSet.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ED482F")));
            colorSet.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#232323")));
            colorSet.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F39231")));
            colorSet.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F9C436")));
            colorSet.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#223BB2")));
            colorSet.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3477D6")));
            colorSet.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#416606")));
            colorSet.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#84CB54")));
            colorSet.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#EB5ED0")));
            colorSet.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#5F9FB5")));
            colorSet.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#8A7E6F")));     
            colorSet.Add(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#EDF0F4")));


            UniformGrid UniformGridColorBlock = new UniformGrid();
               


            // Six 48-wide columns fill the 288 width, and twelve swatches give two 48-high rows,
            // which fill the 108 height.
            UniformGridColorBlock.Width = 288;
            UniformGridColorBlock.Height = 108;                
            UniformGridColorBlock.Columns = 6;

           
            for (int j = 0; j < colorSet.Count; j++)
            {
                

                // Each swatch is 48 square, with a 40 rectangle that grows to 44 when pressed.
                var ColorBlockColor = new ColorBlock()
                {
                    Name = "colorBlockColor"+j,

                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Width = 48,
                    Height = 48,
                    Template = (ControlTemplate)this.FindResource("ColorBlock"),
                    normalRectWidth = 40,
                    normalRectHeight = 40,
                    normalBorderWidth = 41,
                    normalBorderHeight = 41,
                    pressedRectWidth = 44,
                    pressedRectHeight = 44,
                    pressedBorderWidth = 45,
                    pressedBorderHeight = 45
                };
                
             
                System.Diagnostics.Debug.Assert(colorSet.Count > j);
                // The binding path "[j]" reads the list indexer, so swatch 3 shows colorSet[3].
                ColorBlockColor.SetBinding(ColorBlock.colorBlockFillProperty, new Binding("[" + j + "]") { Source = colorSet });
                // The first swatch on each page starts checked; it is also marked as default only
                // when the argument is 0.
                if (j == 0)
                {

                    ColorBlockColor.IsChecked = true;
                    if (pageIndex == 0)
                    {
                        ColorBlockColor.isDefault = true;
                    }
                   
 
                }
    

                    UniformGridColorBlock.Children.Add(ColorBlockColor);
                }

            // Pages are appended, so the order of calls sets the page numbers.
            m_listFillSet.Add(UniformGridColorBlock);
        }
        /// <summary>
        /// Swatches reach this handler through the routed event, so the clicked swatch is
        /// OriginalSource; clicks from other buttons are ignored by the null check.
        /// </summary>
        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            {
                    ColorBlock colorBlockColor = e.OriginalSource as ColorBlock;
                    if (colorBlockColor != null)
                {
                    fillColor = colorBlockColor.colorBlockFill;
                    PageManager.GetInstance().ChangedDrawingColor(fillColor);
                }
                



            }
            // The click is marked handled even when it did not come from a swatch, so it bubbles
            // no further.
            e.Handled = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void pathLeft_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_curPageIndex--;
            // From page 1 the index becomes 0, which greys the left arrow; from page 0 it becomes
            // -1 and is reset to 0 with no page change.
            if (m_curPageIndex <= 0)
            {
                if (m_curPageIndex < 0)
                {
                    m_curPageIndex = 0;
                    return;
                }
                pathLeft.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#999999"));
                pathRight.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
            }
            // The fade-out starts on the outgoing grid just before it is taken out of gridFill.
            System.Windows.Media.Animation.DoubleAnimation fadeOut = new System.Windows.Media.Animation.DoubleAnimation(1,0, new Duration(TimeSpan.FromSeconds(1)));
            gridFill.Children[0].BeginAnimation(UIElement.OpacityProperty, fadeOut);

            // gridFill always holds exactly one child, the current page.
            gridFill.Children.Clear();
            gridFill.Children.Add(m_listFillSet[m_curPageIndex]);
            System.Windows.Media.Animation.DoubleAnimation fadeIn = new System.Windows.Media.Animation.DoubleAnimation(0,1, new Duration(TimeSpan.FromSeconds(1)));
            gridFill.Children[0].BeginAnimation(UIElement.OpacityProperty, fadeIn);

        }

        /// <summary>
        /// The index is increased first and undone if it passes the last page; with three pages,
        /// index 2 becomes 3, 3 + 1 &gt; 3 holds, and it goes back to 2.
        /// </summary>
        private void pathRight_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            m_curPageIndex++;
            if (m_curPageIndex >= 1)
            {
                if (m_curPageIndex + 1 > m_pageCount)
                {
                    m_curPageIndex--;
                    return;
                }
                // Every step that is kept makes the left arrow black and the right arrow grey.
                pathLeft.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
                pathRight.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#999999"));
            }
            // Swaps pages the same way as the left arrow, with a one-second fade-in of the new
            // page.
            System.Windows.Media.Animation.DoubleAnimation fadeOut = new System.Windows.Media.Animation.DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(1)));
            gridFill.Children[0].BeginAnimation(UIElement.OpacityProperty, fadeOut);

            gridFill.Children.Clear();
            gridFill.Children.Add(m_listFillSet[m_curPageIndex]);
            System.Windows.Media.Animation.DoubleAnimation fadeIn = new System.Windows.Media.Animation.DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(1)));
            gridFill.Children[0].BeginAnimation(UIElement.OpacityProperty, fadeIn);
        }
    }
}
