namespace com.gardetix.geometry
{
    /// <summary>
    /// An elliptic arc given by its end points: from p1 to p2 on an ellipse of radii rx and ry whose
    /// x axis is turned by phi (radians); of the four arcs that fit, largeArc picks the longer and
    /// sweep the one drawn in the positive angle direction.
    /// </summary>
    public class EndpointEllipticArc
    {
        public Point p1;
        public Point p2;
        public float rx;
        public float ry;
        public float phi;
        public bool largeArc;
        public bool sweep;

        public EndpointEllipticArc()
        {
            p1 = new Point();
            p2 = new Point();
        }

        public EndpointEllipticArc(Point p1, Point p2, float rx, float ry, float phi, bool largeArc, bool sweep)
        {
            this.p1 = p1;
            this.p2 = p2;
            this.rx = rx;
            this.ry = ry;
            this.phi = phi;
            this.largeArc = largeArc;
            this.sweep = sweep;
        }
    }
}
