namespace com.gardetix.geometry
{
    /// <summary>
    /// A circle given by its center (cx, cy) and its radius r.
    /// </summary>
    public class Circle
    {
        public float cx;
        public float cy;
        public float r;

        public Circle()
        {
        }

        public Circle(float cx, float cy, float r)
        {
            this.cx = cx;
            this.cy = cy;
            this.r = r;
        }
    }
}
