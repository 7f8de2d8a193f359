/*
 * Defines a control that describes a selected line by its geometry and two end points, each held
 * in a dependency property for its template to bind. FromGeometry fills them: a LineGeometry gives
 * its exact start and end, any other non-empty geometry gives the top-left and bottom-right
 * corners of its bounds, and a null or empty geometry leaves all four coordinates at 0.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrawView_UIResource.SelectResource
{
    /// <summary>Selection of a line: the line (data) with a handle at each end, (X1,Y1) on the left and (X2,Y2) on the right.</summary>
    public class TranslateLineControl : Control
    {
        static TranslateLineControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TranslateLineControl), new FrameworkPropertyMetadata(typeof(TranslateLineControl)));
        }

        /// <summary>
        /// Registered without metadata, so data defaults to null and each coordinate to 0.
        /// </summary>
        public static readonly DependencyProperty dataProperty = DependencyProperty.Register("data", typeof(Geometry), typeof(TranslateLineControl));
        public static readonly DependencyProperty X1Property = DependencyProperty.Register("X1", typeof(double), typeof(TranslateLineControl));
        public static readonly DependencyProperty Y1Property = DependencyProperty.Register("Y1", typeof(double), typeof(TranslateLineControl));
        public static readonly DependencyProperty X2Property = DependencyProperty.Register("X2", typeof(double), typeof(TranslateLineControl));
        public static readonly DependencyProperty Y2Property = DependencyProperty.Register("Y2", typeof(double), typeof(TranslateLineControl));

        public Geometry data { get { return (Geometry)GetValue(dataProperty); } set { SetValue(dataProperty, value); } }
        public double X1 { get { return (double)GetValue(X1Property); } set { SetValue(X1Property, value); } }
        public double Y1 { get { return (double)GetValue(Y1Property); } set { SetValue(Y1Property, value); } }
        public double X2 { get { return (double)GetValue(X2Property); } set { SetValue(X2Property, value); } }
        public double Y2 { get { return (double)GetValue(Y2Property); } set { SetValue(Y2Property, value); } }

        /// <summary>Line control for a geometry: the ends of a LineGeometry, else the diagonal of its bounds.</summary>
        public static TranslateLineControl FromGeometry(Geometry geometry)
        {
            // data keeps the original geometry even when the ends come from its bounds.
            TranslateLineControl control = new TranslateLineControl { data = geometry };
            LineGeometry line = geometry as LineGeometry;
            if (line != null)
            {
                // Start and end keep the line's direction, so X1 may exceed X2 for a line drawn
                // right to left.
                control.X1 = line.StartPoint.X; control.Y1 = line.StartPoint.Y;
                control.X2 = line.EndPoint.X; control.Y2 = line.EndPoint.Y;
            }
            else if (geometry != null && !geometry.Bounds.IsEmpty)
            {
                // Bounds corners always give X1 <= X2 and Y1 <= Y2: a path through (0,50) and
                // (100,0) gets ends (0,0) and (100,50), the opposite diagonal to the path itself.
                control.X1 = geometry.Bounds.Left; control.Y1 = geometry.Bounds.Top;
                control.X2 = geometry.Bounds.Right; control.Y2 = geometry.Bounds.Bottom;
            }
            return control;
        }
    }
}
