namespace com.gardetix.geometry
{
    /// <summary>
    /// An arc of the ellipse centered on center, with its radii, the orientation of its major axis,
    /// and the angle it starts at and sweeps over (radians).
    /// </summary>
    public class CenterEllipticArc
    {
        public Point center;
        public float minRadius;
        public float maxRadius;
        public float orientation;
        public float startAngle;
        public float sweepAngle;

        public CenterEllipticArc()
        {
            center = new Point();
        }

        public CenterEllipticArc(Point center, float minRadius, float maxRadius, float orientation, float startAngle, float sweepAngle)
        {
            this.center = center;
            this.minRadius = minRadius;
            this.maxRadius = maxRadius;
            this.orientation = orientation;
            this.startAngle = startAngle;
            this.sweepAngle = sweepAngle;
        }
    }
}
