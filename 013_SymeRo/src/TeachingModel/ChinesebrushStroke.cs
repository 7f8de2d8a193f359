/*
 * Renders an ink stroke as a trail of stamped brush tips whose size follows the spacing of the
 * stylus points. The constructor builds one 90-pixel tip image, a square in the stroke's color
 * masked by an image loaded from the application folder, and freezes it. DrawCore then stamps that
 * tip about once per unit of distance between consecutive points. It eases the tip's diameter
 * toward a target that shrinks as the points get farther apart.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace SymeRo.TeachingModel
{
    /// <summary>
    /// 水墨效果
    /// </summary>
    public class ChinesebrushStroke : Stroke
    {
        /// <summary>
        /// Tip image shared by every stamp; it stays null in design mode, where the constructor
        /// returns early.
        /// </summary>
        ImageSource imageSource;
        private double width { set; get; }

        public ChinesebrushStroke(StylusPointCollection stylusPointCollection, double width) : base(stylusPointCollection)
        {
            if (DesignerProperties.GetIsInDesignMode(Application.Current.MainWindow)) return;
            DrawingVisual drawingVisual = new DrawingVisual();
            int height = 90;
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                dc.PushOpacityMask(new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + DrawView6_CommonLib.LRResource.ChinesebrushAA, UriKind.Absolute))));
                dc.DrawRectangle(new SolidColorBrush(this.DrawingAttributes.Color), null, new Rect(0, 0, height, height));
                dc.Close();
            }

            RenderTargetBitmap bmp = new RenderTargetBitmap(height, height, 96, 96, PixelFormats.Pbgra32);
            bmp.Render(drawingVisual);
            imageSource = BitmapFrame.Create(bmp);
            imageSource.Freeze();
            this.width = width;
        }

        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            if (StylusPoints?.Count < 1) return;
            // Negative infinity makes the first segment length infinite, which the loop treats as:
            // stamp once at the point without resizing, then stop.
            Point nechvalPoint = new Point(Double.NegativeInfinity, double.NegativeInfinity);
            double imageWidth = width * 2.5;
            this.DrawingAttributes.Width = imageWidth;
            this.DrawingAttributes.Height = width * 2.5;
            double diameter = 0;
            double diameter2 = 0;
            for (int i = 0; i < StylusPoints.Count; i++)
            {
                Point point = (Point)StylusPoints[i];
                var v = nechvalPoint - point;
                // Unit step from the last stamp toward this point; a repeated point gives NaN
                // here, but its inner loop then runs zero times and draws nothing.
                var distanceX = (point.X - nechvalPoint.X) / v.Length;
                var distanceY = (point.Y - nechvalPoint.Y) / v.Length;
                var distanceZ = 3d;
                // Target diameter: with imageWidth 10 and a 9-unit gap it is 10 - 6 = 4; gaps of 6
                // or less, or results of 3 or below, give 3.
                if (imageWidth - ((v.Length * 2) / 3) > 3 && v.Length > 6)
                    distanceZ = imageWidth - ((v.Length * 2) / 3);
                if (i == 0) diameter = width * 2.5;
                diameter2 = diameter;
                // Runs ceil(length) times, one unit per stamp, so the last stamp can pass the
                // point by under a unit and the next segment is measured from there.
                for (int j = 0; j < v.Length; j++)
                {
                    var A = point.X;
                    var B = point.Y;
                    if (!(Double.IsInfinity(nechvalPoint.X) || double.IsInfinity(nechvalPoint.Y)))
                    {
                        A = nechvalPoint.X + distanceX;
                        B = nechvalPoint.Y + distanceY;
                    }
                    drawingContext.DrawImage(imageSource, new Rect(A - diameter / 2, B - diameter / 2, diameter, diameter));
                    // Only finite gaps longer than 6 change the diameter; shorter gaps keep the
                    // size reached so far.
                    if (!(Double.IsInfinity(v.Length) || v.Length <= 6))
                    {
                        if (diameter == distanceZ)
                        {
                            if (i < v.Length / 2)
                            {
                                if (diameter > 2) diameter -= 0.7;
                            }
                            else {
                                diameter += 0.7;
                            }
                        } else
                        {
                            // Spreads the change from the segment's starting size over its length,
                            // capped at a fifth of imageWidth per step: going from 10 toward 4
                            // over 9 units adds about -0.67 per stamp.
                            var differ = (distanceZ - diameter2) / v.Length;
                            if (differ > imageWidth / 5) differ = imageWidth / 5;
                            if (differ < -imageWidth / 5) differ = -imageWidth / 5;
                            diameter = diameter + differ;
                        }
                    }
                    nechvalPoint = new Point(A, B);
                    if (Double.IsInfinity(v.Length))
                    {
                        break;
                    }
                }
            }
        }
    }
}
