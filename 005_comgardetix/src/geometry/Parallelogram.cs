namespace com.gardetix.geometry
{
    /// <summary>
    /// A parallelogram given by one corner (x, y) and the two side vectors that leave it,
    /// (ux, uy) and (vx, vy); a glyph placed in it may be slanted or rotated.
    /// </summary>
    public class Parallelogram
    {
        public float x;
        public float y;
        public float ux;
        public float uy;
        public float vx;
        public float vy;

        public Parallelogram()
        {
        }

        public Parallelogram(float x, float y, float ux, float uy, float vx, float vy)
        {
            this.x = x;
            this.y = y;
            this.ux = ux;
            this.uy = uy;
            this.vx = vx;
            this.vy = vy;
        }
    }
}
