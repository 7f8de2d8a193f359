/*
 * Carries an EndpointEllipticArc across the native boundary, copying both end points, the radii
 * and the angle field by field in each direction.
 */
using System.Runtime.InteropServices;
using com.gardetix.geometry;

namespace com.gardetix.impl.geometry
{
    /// <summary>
    /// Native layout of an elliptic arc given by its end points; the two flags are one byte each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct voEndpointEllipticArc
    {
        public voPoint p1;
        public voPoint p2;
        public float rx;
        public float ry;
        public float phi;
        public byte largeArc;
        public byte sweep;

        public void CopyFrom(EndpointEllipticArc data)
        {
            p1.x = data.p1.x;
            p1.y = data.p1.y;
            p2.x = data.p2.x;
            p2.y = data.p2.y;
            rx = data.rx;
            ry = data.ry;
            phi = data.phi;
            // Each bool becomes exactly 1 or 0 in its one-byte field.
            largeArc = (byte)(data.largeArc ? 1 : 0);
            sweep = (byte)(data.sweep ? 1 : 0);
        }

        public void CopyTo(EndpointEllipticArc data)
        {
            // New Points replace p1 and p2 rather than updating the caller's existing Point
            // objects.
            data.p1 = new Point(p1.x, p1.y);
            data.p2 = new Point(p2.x, p2.y);
            data.rx = rx;
            data.ry = ry;
            data.phi = phi;
            // Any nonzero byte reads back as true, not only 1.
            data.largeArc = largeArc != 0;
            data.sweep = sweep != 0;
        }
    }
}
