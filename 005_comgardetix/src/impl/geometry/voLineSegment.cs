/*
 * Copies a LineSegment's two end points into this native layout and back.
 */
using System.Runtime.InteropServices;
using com.gardetix.geometry;

namespace com.gardetix.impl.geometry
{
    /// <summary>
    /// Native layout of a line segment.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct voLineSegment
    {
        public voPoint p1;
        public voPoint p2;

        public void CopyFrom(LineSegment data)
        {
            p1.x = data.p1.x;
            p1.y = data.p1.y;
            p2.x = data.p2.x;
            p2.y = data.p2.y;
        }

        public void CopyTo(LineSegment data)
        {
            // data gets new Points, leaving any Point objects it held before unchanged.
            data.p1 = new Point(p1.x, p1.y);
            data.p2 = new Point(p2.x, p2.y);
        }
    }
}
