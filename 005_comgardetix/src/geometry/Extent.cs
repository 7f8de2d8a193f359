namespace com.gardetix.geometry
{
    /// <summary>
    /// The bounds of an area: its smallest and largest coordinates on each axis.
    /// </summary>
    public class Extent
    {
        public float xmin;
        public float ymin;
        public float xmax;
        public float ymax;

        public Extent()
        {
        }

        public Extent(float xmin, float ymin, float xmax, float ymax)
        {
            this.xmin = xmin;
            this.ymin = ymin;
            this.xmax = xmax;
            this.ymax = ymax;
        }
    }
}
