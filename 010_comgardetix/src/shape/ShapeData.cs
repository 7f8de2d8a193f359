using System.Runtime.InteropServices;

namespace com.gardetix.shape
{
    /// <summary>
    /// A 2D point of a shape primitive. The data structs below are read and written by the engine
    /// through a pointer (IShapeLineInvoker and the other primitive invokers), so their fields stay
    /// blittable and in this order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ShapePointData
    {
        public float x;
        public float y;
    }

    /// <summary>
    /// A line segment from p1 to p2.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ShapeLineData
    {
        public ShapePointData p1;
        public ShapePointData p2;
    }

    /// <summary>
    /// An arc of the ellipse centered on center, with its radii, the orientation of its major axis,
    /// and the angle it starts at and sweeps over (radians; a negative sweep runs clockwise).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ShapeEllipticArcData
    {
        public ShapePointData center;
        public float minRadius;
        public float maxRadius;
        public float orientation;
        public float startAngle;
        public float sweepAngle;
    }

    /// <summary>
    /// A line with a decoration (an arrow head, or none) at each end.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ShapeDecoratedLineData
    {
        public ShapeLineData line;
        public DecorationType p1Decoration;
        public DecorationType p2Decoration;
    }

    /// <summary>
    /// An elliptic arc with a decoration at its first and last point.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ShapeDecoratedEllipticArcData
    {
        public ShapeEllipticArcData arc;
        public DecorationType firstDecoration;
        public DecorationType lastDecoration;
    }
}
