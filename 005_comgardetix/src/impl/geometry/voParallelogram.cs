/*
 * Converts between Parallelogram and its native layout field by field. The corner x, y comes
 * first, then the side vectors u and v, so the field order must match the native struct.
 */
using System.Runtime.InteropServices;
using com.gardetix.geometry;

namespace com.gardetix.impl.geometry
{
    /// <summary>
    /// Native layout of a parallelogram: corner, then its two side vectors.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct voParallelogram
    {
        public float x;
        public float y;
        public float ux;
        public float uy;
        public float vx;
        public float vy;

        /// <summary>
        /// Returns a new Parallelogram each time; changes to it do not reach this struct.
        /// </summary>
        public Parallelogram ToParallelogram()
        {
            return new Parallelogram(x, y, ux, uy, vx, vy);
        }

        public void FromParallelogram(Parallelogram parallelogram)
        {
            x = parallelogram.x;
            y = parallelogram.y;
            ux = parallelogram.ux;
            uy = parallelogram.uy;
            vx = parallelogram.vx;
            vy = parallelogram.vy;
        }
    }
}
