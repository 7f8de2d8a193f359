// Stand-in for XamlAnimatedGif's attached behaviour (XamlAnimatedGif.AnimationBehavior), which no
// registry here serves and which plays an animated GIF in an Image. The animation player is not
// rebuilt: the Image shows the file's first frame, still.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace XamlAnimatedGif
{
    public static class AnimationBehavior
    {
        public static readonly DependencyProperty SourceUriProperty =
            DependencyProperty.RegisterAttached("SourceUri", typeof(Uri), typeof(AnimationBehavior),
                new PropertyMetadata(null, OnSourceUriChanged));

        public static void SetSourceUri(Image image, Uri value)
        {
            image.SetValue(SourceUriProperty, value);
        }

        private static void OnSourceUriChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Image image = d as Image;
            if (image == null)
                return;
            Uri uri = e.NewValue as Uri;
            if (uri == null)
            {
                image.Source = null;
                return;
            }
            BitmapImage frame = new BitmapImage();
            frame.BeginInit();
            frame.CacheOption = BitmapCacheOption.OnLoad;
            frame.UriSource = uri;
            frame.EndInit();
            image.Source = frame;
        }
    }
}
