namespace com.gardetix.geometry
{
    /// <summary>
    /// An affine transform: (x, y) becomes (xx*x + yx*y + tx, xy*x + yy*y + ty). A new transform
    /// is the identity.
    /// </summary>
    public class Transform
    {
        public float xx = 1;
        public float yx;
        public float tx;
        public float xy;
        public float yy = 1;
        public float ty;

        public Transform()
        {
        }

        public Transform(float xx, float yx, float tx, float xy, float yy, float ty)
        {
            this.xx = xx;
            this.yx = yx;
            this.tx = tx;
            this.xy = xy;
            this.yy = yy;
            this.ty = ty;
        }
    }
}
