using System.Windows;
using SymeRo.TeachingModel;
using Xunit;

namespace DrawView.Tests.Teaching
{
    /// <summary>
    /// The teaching pens smooth each stroke segment with MyBezier (DrawingData.GetPointsDistance),
    /// and the ruler and set square measure with Classes_2_point_distance.
    /// </summary>
    public class TeachingGeometryTests
    {
        [Fact]
        public void PenSegment_IsSampledAlongItsBezierFromStartToEnd()
        {
            // A jump of 20-40 is cut in eighths: nine points, from the last point to the new one.
            Point[] line = MyBezier.Draw_bezier_curves(new[] { new Point(0, 0), new Point(30, 0) }, 2, 0.125f);
            Assert.Equal(9, line.Length);
            Assert.Equal(new Point(0, 0), line[0]);
            Assert.Equal(new Point(15, 0), line[4]);
            Assert.Equal(new Point(30, 0), line[8]);

            // Three control points weigh 1-2-1 at the middle of the curve.
            Point[] curve = MyBezier.Draw_bezier_curves(new[] { new Point(0, 0), new Point(10, 20), new Point(20, 0) }, 3, 0.5f);
            Assert.Equal(new[] { new Point(0, 0), new Point(10, 10), new Point(20, 0) }, curve);
        }

        [Fact]
        public void CurveOfOnePoint_IsThatPoint()
        {
            Assert.Equal(new[] { new Point(5, 7) }, MyBezier.Draw_bezier_curves(new[] { new Point(5, 7) }, 1, 0.5f));
        }

        [Fact]
        public void RulerMeasure_IsTheStraightDistanceBetweenTwoPoints()
        {
            Assert.Equal(5, Classes_2_point_distance.Distance(new Point(1, 1), new Point(4, 5)), 6);
        }
    }
}
