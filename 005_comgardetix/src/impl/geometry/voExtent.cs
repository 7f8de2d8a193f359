/*
 * Converts between the managed Extent and this native layout: ToExtent builds a new Extent from
 * the four fields, and FromExtent copies one in.
 */
using System.Runtime.InteropServices;
using com.gardetix.geometry;

namespace com.gardetix.impl.geometry
{
    /// <summary>
    /// Native layout of an extent.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct voExtent
    {
        public float xmin;
        public float ymin;
        public float xmax;
        public float ymax;

        public Extent ToExtent()
        {
            return new Extent(xmin, ymin, xmax, ymax);
        }

        /// <summary>
        /// extent must be non-null; nothing checks that each min lies below its max.
        /// </summary>
        public void FromExtent(Extent extent)
        {
            xmin = extent.xmin;
            ymin = extent.ymin;
            xmax = extent.xmax;
            ymax = extent.ymax;
        }
    }
}
