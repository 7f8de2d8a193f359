namespace com.gardetix.geometry
{
    /// <summary>
    /// A point of the ink plane.
    /// </summary>
    public class Point
    {
        public float x;
        public float y;

        public Point()
        {
        }

        public Point(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
