using System.Runtime.InteropServices;

namespace com.gardetix.impl.geometry
{
    /// <summary>
    /// Native layout of a point.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct voPoint
    {
        public float x;
        public float y;
    }
}
