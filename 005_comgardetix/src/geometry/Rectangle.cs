namespace com.gardetix.geometry
{
    /// <summary>
    /// An axis-aligned rectangle given by its top-left corner (x, y) and its size.
    /// </summary>
    public class Rectangle
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rectangle()
        {
        }

        public Rectangle(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
