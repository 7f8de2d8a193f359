/*
 * Laid out sequentially so native code can fill it through the pointer passed by the scratch-out
 * invoker.
 */
using System.Runtime.InteropServices;

namespace com.gardetix.impl.music
{
    [StructLayout(LayoutKind.Sequential)]
    public struct voMusicInputRange
    {
        public int component;
        public float firstItem;
        public float lastItem;
    }
}
