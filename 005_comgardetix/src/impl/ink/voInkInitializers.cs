using System.Runtime.InteropServices;
using com.gardetix.impl.engine;
using com.gardetix.impl.geometry;

namespace com.gardetix.impl.ink
{
    // Initializers handed to Library.CreateObject with their size; the size tells the engine which
    // form it received. A unit is a string in charset (UTF-8 when null), absent when its bytes are
    // null.

    /// <summary>
    /// Ink (3104) with a given stroke format.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct voInkInitializer
    {
        public void* strokeFormat;
    }

    /// <summary>
    /// InkStrokeBuilder (3103) of a stroke format.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct voInkStrokeBuilderInitializer1
    {
        public void* strokeFormat;
    }

    /// <summary>
    /// InkSelection (3107) over an ink.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct voInkSelectionInitializer
    {
        public void* ink;
    }

    /// <summary>
    /// Glyph (3109) placed in an extent.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct voGlyphInitializer1
    {
        public void* character;
        public voExtent extent;
        public void* charset;
        public voString unit;
    }

    /// <summary>
    /// Glyph (3109) placed in a parallelogram.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct voGlyphInitializer2
    {
        public void* character;
        public voParallelogram parallelogram;
        public void* charset;
        public voString unit;
    }

    /// <summary>
    /// Glyph (3109) placed in a parallelogram, with its baseline and x-height.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct voGlyphInitializer3
    {
        public void* character;
        public voParallelogram parallelogram;
        public voGlyphLines lines;
        public void* charset;
        public voString unit;
    }

    /// <summary>
    /// ArcPrimitive (3110) from a center arc.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct voArcPrimitiveInitializer
    {
        public voCenterEllipticArc data;
        public int firstDecoration;
        public int lastDecoration;
        public void* charset;
        public voString unit;
    }

    /// <summary>
    /// ArcPrimitive (3110) from an endpoint arc.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct voArcPrimitiveInitializer2
    {
        public voEndpointEllipticArc data;
        public int firstDecoration;
        public int lastDecoration;
        public void* charset;
        public voString unit;
    }

    /// <summary>
    /// LinePrimitive (3111) from a line segment.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct voLinePrimitiveInitializer
    {
        public voLineSegment data;
        public int firstDecoration;
        public int lastDecoration;
        public void* charset;
        public voString unit;
    }
}
