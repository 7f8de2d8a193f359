using System.Runtime.InteropServices;

namespace com.gardetix.impl.geometry
{
    /// <summary>
    /// Native layout of a circle: center, then radius.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct voCircle
    {
        public float cx;
        public float cy;
        public float r;
    }
}
