// Stand-in for SharpVectors' WPF SVG viewer (SharpVectors.Converters.SvgViewbox), which no registry
// here serves. It hands the drawing to the Svg package: the file that Source names is rendered to
// a bitmap at its own size and shown in the Viewbox, which stretches it as Stretch says.
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Svg;

namespace SharpVectors.Converters
{
    public class SvgViewbox : Viewbox
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(Uri), typeof(SvgViewbox),
                new FrameworkPropertyMetadata(null, OnSourceChanged));

        /// <summary>The SVG file to show.</summary>
        public Uri Source
        {
            get { return (Uri)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SvgViewbox box = (SvgViewbox)d;
            Uri uri = e.NewValue as Uri;
            box.Child = uri == null ? null : new System.Windows.Controls.Image { Source = Render(uri) };
        }

        private static BitmapSource Render(Uri uri)
        {
            string path = uri.IsAbsoluteUri ? uri.LocalPath : uri.OriginalString;
            SvgDocument document = SvgDocument.Open(path);
            using (Bitmap bitmap = document.Draw())
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}
