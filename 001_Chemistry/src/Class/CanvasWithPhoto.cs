using System;
using System.Windows;
using System.Windows.Controls;

namespace Chemistry.Class
{
    /// <summary>
    /// A canvas of pictures that shows one at a time. Index is 1-based; 0 means none chosen yet.
    /// </summary>
    public class CanvasWithPhoto : Canvas
    {
        private int _index;
        /// <summary>Raised with the old and new Index.</summary>
        public event RoutedPropertyChangedEventHandler<int> IndexChanged;
        /// <summary>Raised with the 0-based position of the picture now shown.</summary>
        public event Action<int> PhoneIndex;

        public int Index
        {
            get { return _index; }
            set
            {
                int old = _index;
                _index = value;
                for (int i = 0; i < Children.Count; i++)
                    Children[i].Visibility = i == value - 1 ? Visibility.Visible : Visibility.Collapsed;
                if (IndexChanged != null)
                    IndexChanged(this, new RoutedPropertyChangedEventArgs<int>(old, value));
                if (PhoneIndex != null)
                    PhoneIndex(value - 1);
            }
        }
    }
}
