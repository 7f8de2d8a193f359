using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DrawView_UIResource.SelectResource
{
    /// <summary>
    /// Selection frame put over a selected element: a dashed outline, a MoveThumb over the element
    /// (or only along the outline, when the element must stay editable, as text does) and eight
    /// ScaleThumbs whose alignment tells which side is dragged. A frame built from a Path holds a
    /// TranslateLineControl instead, with a handle at each end of the line. The thumbs report to
    /// the static actions of MoveThumb and ScaleThumb; their DataContext is this frame.
    /// </summary>
    public class SelectContentControl : ContentControl
    {
        private static ResourceDictionary shared;

        /// <summary>The templates of Themes/SelectResource.xaml, shared by every frame.</summary>
        public static ResourceDictionary SharedResources
        {
            get
            {
                if (shared == null)
                    shared = new ResourceDictionary { Source = new Uri("pack://application:,,,/DrawView_UIResource;component/Themes/SelectResource.xaml", UriKind.Absolute) };
                return shared;
            }
        }

        static SelectContentControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SelectContentControl), new FrameworkPropertyMetadata(typeof(SelectContentControl)));
        }

        public static readonly DependencyProperty indexProperty = DependencyProperty.Register("index", typeof(int), typeof(SelectContentControl));
        public static readonly DependencyProperty buttonRegionProperty = DependencyProperty.Register("buttonRegion", typeof(bool), typeof(SelectContentControl), new PropertyMetadata(true));

        /// <summary>Position of the selected element in the selection.</summary>
        public int index { get { return (int)GetValue(indexProperty); } set { SetValue(indexProperty, value); } }

        /// <summary>True: the whole area moves the element; false: only the outline does.</summary>
        public bool buttonRegion { get { return (bool)GetValue(buttonRegionProperty); } set { SetValue(buttonRegionProperty, value); } }

        /// <summary>Image of the element shown while a copy is dragged; hidden otherwise.</summary>
        public Image selectedElementCopy { get; private set; }

        public SelectContentControl()
        {
            Resources.MergedDictionaries.Add(SharedResources);
            DataContext = this;
            selectedElementCopy = new Image { Stretch = Stretch.Fill, Opacity = 0.5, Visibility = Visibility.Hidden, IsHitTestVisible = false };
        }

        /// <summary>Frame drawn with the template of the given key (for example "textNode" or "SelectedBorderPath").</summary>
        public SelectContentControl(string templateKey) : this()
        {
            ControlTemplate template = TryFindResource(templateKey) as ControlTemplate;
            if (template != null)
                Template = template;
        }

        /// <summary>Frame of a line or arrow: handles at the two ends of the path's line.</summary>
        public SelectContentControl(Path path) : this()
        {
            Template = (ControlTemplate)FindResource("LineSelect");
            Content = TranslateLineControl.FromGeometry(path.Data);
        }

        /// <summary>Fits the frame to the element's rectangle on the tool canvas.</summary>
        public void ScaleTransform(Rect rect)
        {
            if (rect.IsEmpty) return;
            Width = rect.Width;
            Height = rect.Height;
            Canvas.SetLeft(this, rect.X);
            Canvas.SetTop(this, rect.Y);
        }

        /// <summary>
        /// Puts the frame on the tool canvas over the element's bound. A frame that already lives
        /// elsewhere (inside a text box or table) stays there. buttonregion false leaves the inside
        /// free, so the element stays editable.
        /// </summary>
        public void AttachParent(Rect bound, Panel parent, UIElement element, bool buttonregion)
        {
            buttonRegion = buttonregion;
            if (Parent == null && parent != null)
                parent.Children.Add(this);
            if (Parent == parent)
                ScaleTransform(bound);
        }
    }
}
