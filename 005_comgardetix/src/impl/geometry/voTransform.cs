using System.Runtime.InteropServices;
using com.gardetix.geometry;

namespace com.gardetix.impl.geometry
{
    /// <summary>
    /// Native layout of an affine transform, row by row: xx yx tx, then xy yy ty.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct voTransform
    {
        public float xx;
        public float yx;
        public float tx;
        public float xy;
        public float yy;
        public float ty;

        public void FromTransform(Transform transform)
        {
            xx = transform.xx;
            yx = transform.yx;
            tx = transform.tx;
            xy = transform.xy;
            yy = transform.yy;
            ty = transform.ty;
        }
    }
}
