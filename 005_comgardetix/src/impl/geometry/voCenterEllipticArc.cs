/*
 * Carries a CenterEllipticArc across the native boundary. CopyFrom flattens the managed arc,
 * including its center Point, into this sequential struct, and CopyTo writes the struct back into
 * an existing managed arc.
 */
using System.Runtime.InteropServices;
using com.gardetix.geometry;

namespace com.gardetix.impl.geometry
{
    /// <summary>
    /// Native layout of an elliptic arc given by its center.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct voCenterEllipticArc
    {
        public voPoint center;
        public float minRadius;
        public float maxRadius;
        public float orientation;
        public float startAngle;
        public float sweepAngle;

        /// <summary>
        /// data and data.center must be non-null; the fields are read one by one.
        /// </summary>
        public void CopyFrom(CenterEllipticArc data)
        {
            center.x = data.center.x;
            center.y = data.center.y;
            minRadius = data.minRadius;
            maxRadius = data.maxRadius;
            orientation = data.orientation;
            startAngle = data.startAngle;
            sweepAngle = data.sweepAngle;
        }

        public void CopyTo(CenterEllipticArc data)
        {
            // A new Point replaces data.center, so a Point the caller shares elsewhere is left
            // unchanged.
            data.center = new Point(center.x, center.y);
            data.minRadius = minRadius;
            data.maxRadius = maxRadius;
            data.orientation = orientation;
            data.startAngle = startAngle;
            data.sweepAngle = sweepAngle;
        }
    }
}
