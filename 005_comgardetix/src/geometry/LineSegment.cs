namespace com.gardetix.geometry
{
    /// <summary>
    /// A straight line from p1 to p2.
    /// </summary>
    public class LineSegment
    {
        public Point p1;
        public Point p2;

        public LineSegment()
        {
            p1 = new Point();
            p2 = new Point();
        }

        public LineSegment(Point p1, Point p2)
        {
            this.p1 = p1;
            this.p2 = p2;
        }
    }
}
