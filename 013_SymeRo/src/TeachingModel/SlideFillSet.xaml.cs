/*
 * A paged colour-fill picker that keeps one FillSet page per page index and shows only the current
 * page inside gridFill. Both constructors build the page list, pick the starting page and set up
 * the left and right arrow paths; type 1 hides the arrows. The arrow handlers move m_curPageIndex
 * within 0 to m_pageCount - 1, swap the displayed page with a fade-in and recolour the arrows. A
 * Button.Click handler on gridFill records the image source of the last ColorBlock clicked on any
 * page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DrawView_UIResource;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// SlideFillSet.xaml 的逻辑交互
    /// </summary>
    public partial class SlideFillSet : UserControl,INotifyPropertyChanged
    {
        /// <summary>
        /// Holds one FillSet per page, indexed by page number; filled by InitDataList before any
        /// page is shown.
        /// </summary>
        private  List<FillSet> m_listFillSet = null;
        int m_curPageIndex;
        /// <summary>
        /// Upper bound for forward paging: the right arrow refuses to move once index + 1 would
        /// exceed this.
        /// </summary>
        int m_pageCount;
        private Brush _fillColor;
        public event PropertyChangedEventHandler PropertyChanged;
        ImageSource normal;
        /// <summary>
        /// Fixed setup: type 1 with a single page, so both arrows are collapsed and page 0 is the
        /// only page. Unlike the other constructor, no Button.Click handler is attached here.
        /// </summary>
        public SlideFillSet()
        {
            m_listFillSet = new List<FillSet>();
            m_curPageIndex = 0;
            m_pageCount = 2;
            _fillColor = new SolidColorBrush (Colors.Red);
            InitializeComponent();
            int type = 1;
            int pageCount = 1;
            int pageIndex = 0;
            if (type == 1)
            {
                pathLeft.Visibility = Visibility.Collapsed;
                pathRight.Visibility = Visibility.Collapsed;
            }
            else
            {
                pathLeft.Visibility = Visibility.Visible;
                pathRight.Visibility = Visibility.Visible;
            }
            if (pageCount <= 1)
            {
                // With a single page there is nowhere to go forward, so the right arrow starts in
                // the #B3B3B3 fill used for an arrow at its limit.
                pathRight.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#B3B3B3"));
            }
            InitDataList(type, pageCount);
            m_pageCount = pageCount;
            m_curPageIndex = pageIndex;
            gridFill.Children.Add(m_listFillSet[pageIndex]);
        }
        /// <summary>
        /// pageIndex must lie in 0 to pageCount - 1, and pageCount must be at least 1; otherwise
        /// the m_listFillSet lookup below throws.
        /// </summary>
        public SlideFillSet(int type, int pageCount = 2, int pageIndex = 0)
        {
            m_listFillSet = new List<FillSet>();
            m_curPageIndex = 0;
            m_pageCount = 2;
            _fillColor = new SolidColorBrush( Colors.Red);
            InitializeComponent();
            if (type == 1)
            {
                pathLeft.Visibility = Visibility.Collapsed;
                pathRight.Visibility = Visibility.Collapsed;
            }
            else
            {
                pathLeft.Visibility = Visibility.Visible;
                pathRight.Visibility = Visibility.Visible;
            }
            if (pageCount <= 1)
            {
                pathRight.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#B3B3B3"));
            }
            InitDataList(type, pageCount);
            m_pageCount = pageCount;
            m_curPageIndex = pageIndex;
            gridFill.Children.Add(m_listFillSet[pageIndex]);
            // Click is a bubbling routed event, so clicks from any button inside the current
            // FillSet reach ButtonClick.
            gridFill.AddHandler(Button.ClickEvent, new RoutedEventHandler(ButtonClick));

        }
        /// <summary>
        /// Defaults to red; raising PropertyChanged with "fillColor" lets bindings on this property
        /// refresh.
        /// </summary>
        public Brush fillColor
        {
            get
            {
                return _fillColor;
            }
            set
            {
                _fillColor = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("fillColor"));
                }
            }
        }
        /// <summary>
        /// Page i is built as new FillSet(type, i), so the list index equals the page number passed
        /// in; e.g. pageCount 2 yields pages 0 and 1.
        /// </summary>
        private void InitDataList(int type,int pageCount)
        {
            for (int i = 0; i < pageCount; i++)
            {
                m_listFillSet.Add(new FillSet(type, i));
            }    
        }
        /// <summary>
        /// Only clicks originating on a ColorBlock are kept; other buttons leave the stored source
        /// unchanged.
        /// </summary>
        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            var b = e.OriginalSource as ColorBlock;
            if (b != null)
            {
                normal = b.normalSource;
            }
        }
        /// <summary>
        /// Steps back one page. E.g. from index 1: index becomes 0, the left arrow gets the limit
        /// fill and the right arrow the active #808080 fill, then page 0 is shown. From index 0 it
        /// drops to -1, is reset to 0 and returns without changing the page.
        /// </summary>
        private void pathLeft_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_curPageIndex--;
            if (m_curPageIndex <= 0)
            {
                if (m_curPageIndex < 0)
                {
                    m_curPageIndex = 0;
                    return ;
                }
                 pathLeft.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#B3B3B3"));
                 pathRight.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#808080"));
            }
            // The new page is then added as the only child and faded in from 0 to 1 over one
            // second.
            var doubleAnimation = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(1)));
            gridFill.Children[0].BeginAnimation(OpacityProperty, doubleAnimation);
            gridFill.Children.Clear();
            gridFill.Children.Add(m_listFillSet[m_curPageIndex]);
            doubleAnimation = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(1)));
            gridFill.Children[0].BeginAnimation(OpacityProperty, doubleAnimation);
            
        }
        /// <summary>
        /// Steps forward one page. E.g. with m_pageCount 2 from index 0: index becomes 1, 1 + 1
        /// &gt; 2 is false, so the left arrow becomes active, the right gets the limit fill and
        /// page 1 is shown. From index 1 it becomes 2, 3 &gt; 2 holds, and the index is stepped
        /// back to 1 with no page change.
        /// </summary>
        private void pathRight_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_curPageIndex++;
            if (m_curPageIndex>=1)
            {
                if (m_curPageIndex + 1 > m_pageCount)
                {
                    m_curPageIndex--;
                    return;
                }
                pathLeft.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#808080"));
                pathRight.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#B3B3B3"));
            }
            var doubleAnimation = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(1)));
            gridFill.Children[0].BeginAnimation(OpacityProperty,doubleAnimation);
            gridFill.Children.Clear();
            gridFill.Children.Add(m_listFillSet[m_curPageIndex]);
            doubleAnimation = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(1)));
            gridFill.Children[0].BeginAnimation(OpacityProperty, doubleAnimation);

        }

    }
}
