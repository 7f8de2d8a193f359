using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.ink
{
    /// <summary>
    /// Native layout of an InkCursor: stroke index, curvilinear distance, and whether the cursor
    /// itself belongs to the interval it bounds (one byte, 0 or 1).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct voInkCursor
    {
        public int stroke;
        public float point;
        public byte included;
    }

    /// <summary>
    /// Native layout of an InkInterval.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct voInkInterval
    {
        public voInkCursor from;
        public voInkCursor to;
    }

    /// <summary>
    /// Native layout of an InkTagQuery: id -1 matches any tag, a null name or intervals applies no
    /// filter; mode is an InkSegmentMatchMode.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct voInkTagQuery
    {
        public long id;
        public void* charset;
        public voString name;
        public void* intervals;
        public int mode;
    }

    /// <summary>
    /// Native layout of an InkStrokeId: 10 opaque bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct voInkStrokeId
    {
        public fixed byte data[10];
    }

    /// <summary>
    /// One tag change reported to an InkUpdateListener (action TAG_ADDED/UPDATED/DELETED, flags
    /// CF_*).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct voInkUpdateTagInfo
    {
        public long tagId;
        public int action;
        public int flags;
    }

    /// <summary>
    /// Native layout of Glyph.Lines.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct voGlyphLines
    {
        public float baseline;
        public float x_height;
    }

    /// <summary>
    /// Opaque native stroke builder, only handled through pointers.
    /// </summary>
    public struct voInkStrokeBuilder
    {
    }

    /// <summary>
    /// Opaque native stroke format builder, only handled through pointers.
    /// </summary>
    public struct voInkStrokeFormatBuilder
    {
    }
}
