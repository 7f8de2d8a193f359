/*
 * Creates a float-coordinate structured input on the native side and feeds it guides, strokes,
 * characters and strings. Every public call ends in the shared static invoker, which takes the
 * wrapper itself as its first argument. The many AddStroke overloads funnel into the
 * eight-argument form, filling in offset 0, stride 1 and NO_ORDER where the caller gave none, and
 * the guide overloads pass NaN for the distances left out. Strokes given as an IFloatStroke or as
 * delegates are first copied into one interleaved array. Create needs a live engine, because its
 * NativeReference throws once the engine is disposed.
 */
using System;
using com.gardetix.impl.engine;

namespace com.gardetix.engine
{
    /// <summary>
    /// A structured input with decimal coordinates (type 108): the strokes a recognizer reads.
    /// </summary>
    public class FloatStructuredInput : StructuredInput, IFloatStructuredInput
    {
        /// <summary>
        /// Asks the engine for a native object of the float structured input type and wraps the
        /// reference it returns; a null engine throws before any native call.
        /// </summary>
        public static FloatStructuredInput Create(Engine engine)
        {
            if (engine == null)
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            unsafe
            {
                return new FloatStructuredInput(engine, Library.CreateObject(engine.NativeReference, (int)VO_ENGINE_T.VO_FloatStructuredInput));
            }
        }

        public void SetCoordinateResolution(float resolution)
        {
            iFloatStructuredInputInvoker.SetCoordinateResolution(this, resolution);
        }

        public void SetGuideBox(float x, float y, float width, float height)
        {
            iFloatStructuredInputInvoker.SetGuideBox(this, x, y, width, height);
        }

        /// <summary>
        /// Only the baseline is given, so the midline, ascender and descender distances go to the
        /// invoker as NaN.
        /// </summary>
        public void SetGuideLines(float baseline)
        {
            iFloatStructuredInputInvoker.SetGuideLines(this, baseline, float.NaN, float.NaN, float.NaN);
        }

        public void SetGuideLines(float baseline, float toMidline)
        {
            iFloatStructuredInputInvoker.SetGuideLines(this, baseline, toMidline, float.NaN, float.NaN);
        }

        public void SetGuideLines(float baseline, float toMidline, float toAscender, float toDescender)
        {
            iFloatStructuredInputInvoker.SetGuideLines(this, baseline, toMidline, toAscender, toDescender);
        }

        /// <summary>
        /// The arguments pass through unchanged, and the three distances this overload leaves out
        /// are sent as NaN.
        /// </summary>
        public void SetMultipleGuideLines(UInt32 count, float firstBaseline, float gap)
        {
            iFloatStructuredInputInvoker.SetMultipleGuideLines(this, count, firstBaseline, gap, float.NaN, float.NaN, float.NaN);
        }

        public void SetMultipleGuideLines(UInt32 count, float firstBaseline, float gap, float toMidline)
        {
            iFloatStructuredInputInvoker.SetMultipleGuideLines(this, count, firstBaseline, gap, toMidline, float.NaN, float.NaN);
        }

        public void SetMultipleGuideLines(UInt32 count, float firstBaseline, float gap, float toMidline, float toAscender, float toDescender)
        {
            iFloatStructuredInputInvoker.SetMultipleGuideLines(this, count, firstBaseline, gap, toMidline, toAscender, toDescender);
        }

        public void AddStroke(IFloatStroke stroke)
        {
            AddStroke(stroke, NO_ORDER);
        }

        public void AddStroke(GetPointCount getPointCount, GetFloatX getFloatX, GetFloatY getFloatY)
        {
            AddStroke(getPointCount, getFloatX, getFloatY, NO_ORDER);
        }

        public void AddStroke(float[] x, float[] y)
        {
            AddStroke(x, y, NO_ORDER);
        }

        /// <summary>
        /// Offset form with both strides 1, so point i is (x[xOffset + i], y[yOffset + i]).
        /// </summary>
        public void AddStroke(float[] x, uint xOffset, float[] y, uint yOffset, uint count)
        {
            AddStroke(x, xOffset, 1, y, yOffset, 1, count, NO_ORDER);
        }

        public void AddStroke(float[] x, uint xOffset, uint xStride, float[] y, uint yOffset, uint yStride, uint count)
        {
            AddStroke(x, xOffset, xStride, y, yOffset, yStride, count, NO_ORDER);
        }

        /// <summary>
        /// Points are copied x0,y0,x1,y1,... into one array and sent as a single stroke.
        /// </summary>
        public void AddStroke(IFloatStroke stroke, Int32 strokeOrder)
        {
            if (stroke == null)
                throw new NullReferenceException("invalid stroke: null is not allowed");
            uint count = (uint)stroke.PointCount;
            // Two floats per point, and the whole stroke is read before anything reaches the
            // engine.
            float[] xy = new float[2 * count];
            for (int i = 0; i < count; i++)
            {
                xy[2 * i] = stroke.GetX(i);
                xy[2 * i + 1] = stroke.GetY(i);
            }
            // The same array is passed as both x and y: x is read from offset 0 and y from offset
            // 1, each with stride 2. For points (1,2) and (3,4), xy is [1,2,3,4], so x reads xy[0]
            // and xy[2], and y reads xy[1] and xy[3].
            AddStroke(xy, 0, 2, xy, 1, 2, count, strokeOrder);
        }

        public void AddStroke(GetPointCount getPointCount, GetFloatX getFloatX, GetFloatY getFloatY, Int32 strokeOrder)
        {
            if (getPointCount == null || getFloatX == null || getFloatY == null)
                throw new NullReferenceException("invalid delegate: null is not allowed");
            // getPointCount is called once, then getFloatX and getFloatY are called for each index
            // from 0 to count - 1, x before y.
            uint count = getPointCount();
            float[] xy = new float[2 * count];
            for (uint i = 0; i < count; i++)
            {
                xy[2 * i] = getFloatX(i);
                xy[2 * i + 1] = getFloatY(i);
            }
            AddStroke(xy, 0, 2, xy, 1, 2, count, strokeOrder);
        }

        public void AddStroke(float[] x, float[] y, Int32 strokeOrder)
        {
            if (x == null || y == null)
                throw new NullReferenceException("invalid coordinate array: null is not allowed");
            // Unequal lengths are refused here because the count below is taken from x alone.
            if (x.Length != y.Length)
                throw new ArgumentException("invalid x and y coordinate arrays: must have the same length");
            AddStroke(x, 0, 1, y, 0, 1, (uint)x.Length, strokeOrder);
        }

        public void AddStroke(float[] x, uint xOffset, float[] y, uint yOffset, uint count, Int32 strokeOrder)
        {
            AddStroke(x, xOffset, 1, y, yOffset, 1, count, strokeOrder);
        }

        /// <summary>
        /// Point i is (x[xOffset + i * xStride], y[yOffset + i * yStride]).
        /// </summary>
        public void AddStroke(float[] x, uint xOffset, uint xStride, float[] y, uint yOffset, uint yStride, uint count, Int32 strokeOrder)
        {
            // This class checks no bounds here; the arrays, offsets, strides and count go to the
            // invoker unchanged.
            iFloatStructuredInputInvoker.AddStroke(this, x, xOffset, xStride, y, yOffset, yStride, count, strokeOrder);
        }

        public void AddCharacter(InputCharacter character)
        {
            // Without a box, the position and size go to the invoker as NaN.
            iFloatStructuredInputInvoker.AddCharacter(this, character, float.NaN, float.NaN, float.NaN, float.NaN);
        }

        public void AddCharacter(InputCharacter character, float x, float y, float width, float height)
        {
            iFloatStructuredInputInvoker.AddCharacter(this, character, x, y, width, height);
        }

        public void AddString(InputString str)
        {
            iFloatStructuredInputInvoker.AddInputString(this, str);
        }

        /// <summary>
        /// base.Acquire builds the new wrapper from the runtime type's non-public (Engine, void*)
        /// constructor when one exists, which is why this cast holds.
        /// </summary>
        public new FloatStructuredInput Acquire()
        {
            return (FloatStructuredInput)base.Acquire();
        }

        /// <summary>
        /// Takes ownership of a reference already created or acquired; this is the constructor that
        /// Acquire looks up by reflection.
        /// </summary>
        protected internal unsafe FloatStructuredInput(Engine engine, void* reference) : base(engine, reference)
        {
        }

        /// <summary>
        /// Stroke order given to the engine when the caller names none: after the strokes so far.
        /// </summary>
        private const Int32 NO_ORDER = -1;

        /// <summary>
        /// Static, so every instance shares one invoker; each call hands it the wrapper to act on.
        /// </summary>
        private static readonly IFloatStructuredInputInvoker iFloatStructuredInputInvoker = new IFloatStructuredInputInvoker();
    }
}
