/*
 * Declares the float-coordinate form of structured input, adding to IStructuredInput the methods
 * that set coordinate resolution, a guide box and guide lines, and the methods that add strokes,
 * characters and strings. Every stroke form comes in two overloads, one without and one with a
 * trailing Int32 stroke order.
 */
namespace com.gardetix.engine
{
    using System;

    public interface IFloatStructuredInput :IStructuredInput
    {
        void SetCoordinateResolution(float resolution);

        void SetGuideBox(float x, float y, float width, float height);

        void SetGuideLines(float baseline);

        void SetGuideLines(float baseline, float toMidline);

        void SetGuideLines(float baseline, float toMidline, float toAscender, float toDescender);

        /// <summary>
        /// The multiple-line overloads take a UInt32 line count, a first baseline and a gap, then
        /// the same optional midline, ascender and descender offsets as SetGuideLines.
        /// </summary>
        void SetMultipleGuideLines(UInt32 count, float firstBaseline, float gap);

        void SetMultipleGuideLines(UInt32 count, float firstBaseline, float gap, float toMidline);

        void SetMultipleGuideLines(UInt32 count, float firstBaseline, float gap, float toMidline, float toAscender, float toDescender);

        void AddStroke(IFloatStroke stroke);

        /// <summary>
        /// Here points come through three delegates instead of a stroke object or arrays.
        /// </summary>
        void AddStroke(GetPointCount getPointCount, GetFloatX getFloatX, GetFloatY getFloatY);

        void AddStroke(float[] x, float[] y);

        void AddStroke(float[] x, uint xOffset, float[] y, uint yOffset, uint count);

        void AddStroke(float[] x, uint xOffset, uint xStride, float[] y, uint yOffset, uint yStride, uint count);

        void AddStroke(IFloatStroke stroke, Int32 strokeOrder);

        void AddStroke(GetPointCount getPointCount, GetFloatX getFloatX, GetFloatY getFloatY, Int32 strokeOrder);

        void AddStroke(float[] x, float[] y, Int32 strokeOrder);

        void AddStroke(float[] x, uint xOffset, float[] y, uint yOffset, uint count, Int32 strokeOrder);

        void AddStroke(float[] x, uint xOffset, uint xStride, float[] y, uint yOffset, uint yStride, uint count, Int32 strokeOrder);

        void AddCharacter(InputCharacter character);

        void AddCharacter(InputCharacter character, float x, float y, float width, float height);

        void AddString(InputString str);
    }
}
