using System.Runtime.InteropServices;

namespace com.gardetix.impl.geometry
{
    /// <summary>
    /// Native layout of a rectangle: top-left corner, then size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct voRectangle
    {
        public float x;
        public float y;
        public float width;
        public float height;
    }
}
