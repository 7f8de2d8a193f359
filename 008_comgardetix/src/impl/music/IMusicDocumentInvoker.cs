/*
 * Wraps one native music-document interface for managed callers. Each public method checks its
 * arguments in managed code, then looks up a native function from the pair of interface id IFACE
 * and a per-method slot index. It calls that function with the native pointers of the engine and
 * the target, and turns a failure result into an exception through Library.GetError. The class
 * keeps no instance state, so every call names its target EngineObject and reads the engine from
 * it. The Add methods place one score element each, mostly inside a bounding box. GetScore,
 * GetScratchOutCount and GetScratchOutAt read results back, wrapping any returned native pointers
 * in managed objects through EngineObjectFactory.
 */
using System;
using System.Runtime.InteropServices;

using com.gardetix.impl.engine;
using com.gardetix.music;
using com.gardetix.engine;

namespace com.gardetix.impl.music
{
    /// <exclude/>
    public class IMusicDocumentInvoker
    {
        /// <summary>
        /// Interface id passed to every delegate lookup. Combined with one of the slot constants
        /// below, it selects the native function, so each constant must hold the number the native
        /// table uses for that operation.
        /// </summary>
        private const int IFACE                  = (int)VO_MUSIC_I.VO_IMusicDocument;
        /// <summary>
        /// Slot indices, one per native operation. Lookup is by number only, so renumbering an
        /// existing slot would route a call to a different native function. Arpeggiate and tuplet
        /// bracket sit after the scratch-out getters at 21 and 22.
        /// </summary>
        private const int CLEAR                  = 0;
        private const int ADD_STAFF              = 1;
        private const int ADD_STROKE             = 2;
        private const int ADD_DECORATION         = 3;
        private const int ADD_BAR                = 4;
        private const int ADD_CLEF               = 5;
        private const int ADD_ACCIDENTAL         = 6;
        private const int ADD_TIME_SIGNATURE     = 7;
        private const int ADD_HEAD               = 8;
        private const int ADD_STEM               = 9;
        private const int ADD_BEAM               = 10;
        private const int ADD_DOTS               = 11;
        private const int ADD_TIE_OR_SLUR        = 12;
        private const int ADD_LEDGER_LINE        = 13;
        private const int ADD_REST               = 14;
        private const int ADD_CHARACTER          = 15;
        private const int DELETE_COMPONENT_AT    = 16;
        private const int UNDELETE_COMPONENT_AT  = 17;
        private const int GET_SCORE              = 18;
        private const int GET_SCRATCH_OUT_COUNT  = 19;
        private const int GET_SCRATCH_OUT_AT     = 20;
        /// <summary>
        /// Nothing in this class ties a delegate type to its slot number, so each slot constant and
        /// the delegate type used with it in the matching method must be kept paired by hand.
        /// </summary>
        private const int ADD_ARPEGGIATE         = 21;
        private const int ADD_TUPLET_BRACKET     = 22;
        
        /// <summary>
        /// No fields are set, so one instance can serve any number of targets and engines; each
        /// call reads both native pointers from its target argument.
        /// </summary>
        public IMusicDocumentInvoker()
        {
        }
        
        /// <summary>
        /// Asks the native side to clear the target document. Nothing needs validating beyond a
        /// non-null target, and the native call's boolean is the only success signal.
        /// </summary>
        public unsafe void
        Clear(EngineObject target)
        {
            // Null targets are rejected with NullReferenceException before any native pointer is
            // read, as in every method here. Without this check, the read of target.Engine a few
            // lines down would fail with a less specific error.
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            
            // The engine pointer comes from the target's own engine, so the lookup, the call and
            // the error query all address the same native engine.
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            // The delegate is resolved again on every call; nothing is cached in this class.
            ClearD func = Library.GetDelegateForInterfaceFunction<ClearD>(engineRef, targetRef, IFACE, CLEAR); // throws if last call failed
            // ClearD marshals its return as a one-byte boolean; false means the operation failed.
            bool result = func(engineRef, targetRef);
            if (!result)
            {
                // Per the trailing note, control does not come back from here, so the method exits
                // by exception and a native failure never passes silently. Every void method below
                // ends with the same pattern.
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Adds a staff from a line count, a top coordinate and a gap. Unlike most Add methods
        /// here, it takes no bounding box.
        /// </summary>
        public unsafe void
        AddStaff(EngineObject target, int count, float top, float gap)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            // Only exactly 5 passes; 4, 6, zero and negative values all throw ArgumentException
            // before any native work.
            if (count != 5)
                throw new ArgumentException("invalid count: must be == 5");
            // gap is tested for NaN first because NaN compares false with everything, so the later
            // gap <= 0 test alone would let it through.
            if (float.IsNaN(gap))
                throw new ArgumentException("invalid gap: NaN is not allowed");
            // Positive infinity would pass the > 0 test, so it needs its own check.
            if (float.IsInfinity(gap))
                throw new ArgumentException("invalid gap: infinitely large magnitude is not allowed");
            // Zero or negative spacing is refused. top has no checks at all and is passed on as
            // given.
            if (gap <= 0.0f)
                throw new ArgumentException("invalid gap: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddStaffD func = Library.GetDelegateForInterfaceFunction<AddStaffD>(engineRef, targetRef, IFACE, ADD_STAFF); // throws if last call failed
            // count reaches native code unchanged, so it is always 5 at this point.
            bool result = func(engineRef, targetRef, count, top, gap);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Builds a stroke by pulling points through three callbacks. getPointCount is called once,
        /// then getFloatX and getFloatY once per index in ascending order, x before y for each
        /// point.
        /// </summary>
        public unsafe void
        AddStroke(EngineObject target, GetPointCount getPointCount, GetFloatX getFloatX, GetFloatY getFloatY)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            // All three callbacks are checked up front, so none of them is invoked unless every
            // one is present.
            if (getPointCount == null)
                throw new NullReferenceException("invalid getPointCount delegate: null is not allowed");
            if (getFloatX == null)
                throw new NullReferenceException("invalid getIntX delegate: null is not allowed");
            if (getFloatY == null)
                throw new NullReferenceException("invalid getIntY delegate: null is not allowed");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            // The native function is resolved before any callback runs. A failure left over from
            // an earlier call therefore throws without calling user code.
            AddStrokeD func = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engineRef, targetRef, IFACE, ADD_STROKE); // throws if last call failed
            // The count is read only once; the loop trusts it and never asks again, so the
            // callbacks must answer for every index below it.
            uint pointCount = getPointCount();
            // Coordinates are interleaved as x0, y0, x1, y1 and so on, hence twice the count: 3
            // points give 6 floats. A count of 0 gives an empty array, and no check here rejects
            // it.
            float[] xy = new float[2 * pointCount];
            // offset advances by two per point, which keeps each x at an even index and its y at
            // the following odd one.
            int offset = 0;
            for (uint pointIndex = 0; pointIndex < pointCount; ++pointIndex)
            {
                xy[offset++] = getFloatX(pointIndex);
                xy[offset++] = getFloatY(pointIndex);
            }
            // fixed pins the managed array so the garbage collector cannot move it while native
            // code reads through the pointers. The pointers are valid only inside this block.
            fixed (float* pXY = xy)
            {
                // A byte stride of 8 is two floats, which skips over the other coordinate. pXY + 1
                // points at y0, so both streams walk the same interleaved buffer.
                bool result = func(engineRef, targetRef, pXY, (UIntPtr)8, pXY + 1, (UIntPtr)8, pointCount);
                // The result check stays inside the fixed block, so the array remains pinned until
                // the native call has fully returned.
                if (!result)
                {
                    Library.GetError(engineRef); // throws an exception
                }
            }
        }
        
        /// <summary>
        /// Uses the same interleaving as the callback overload, but reads the count and the
        /// coordinates from an IFloatStroke. The uint loop index is cast back to int for GetX and
        /// GetY.
        /// </summary>
        public unsafe void
        AddStroke(EngineObject target, IFloatStroke stroke)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (stroke == null)
                throw new NullReferenceException("invalid stroke: null is not allowed");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddStrokeD func = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engineRef, targetRef, IFACE, ADD_STROKE); // throws if last call failed
            // The count is read once before the loop, as in the callback overload, and fixes both
            // the buffer size and the number of GetX and GetY calls.
            uint pointCount = (uint)(stroke.PointCount);
            float[] xy = new float[2 * pointCount];
            int offset = 0;
            for (uint pointIndex = 0; pointIndex < pointCount; ++pointIndex)
            {
                // x then y for each point, so after point 1 the buffer holds x0, y0, x1, y1 at
                // indices 0 to 3.
                xy[offset++] = stroke.GetX((int)pointIndex);
                xy[offset++] = stroke.GetY((int)pointIndex);
            }
            fixed (float* pXY = xy)
            {
                // Same 8-byte strides as the callback overload: both pointers walk the one
                // interleaved buffer, with y starting one float after x.
                bool result = func(engineRef, targetRef, pXY, (UIntPtr)8, pXY + 1, (UIntPtr)8, pointCount);
                if (!result)
                {
                    Library.GetError(engineRef); // throws an exception
                }
            }
        }
        
        /// <summary>
        /// Passes two separate coordinate arrays in place, without building a buffer. Each pointer
        /// steps 4 bytes, one float, per point.
        /// </summary>
        public unsafe void
        AddStroke(EngineObject target, float[] x, float[] y)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (x == null)
                throw new NullReferenceException("invalid x coordinate array: null is not allowed");
            if (y == null)
                throw new NullReferenceException("invalid y coordinate array: null is not allowed");
            // Equal lengths guarantee that count points can be read from both arrays. Two empty
            // arrays pass this check and give a count of 0.
            if (x.Length != y.Length)
                throw new ArgumentException("invalid x and y coordinate arrays: must have the same length");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddStrokeD func = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engineRef, targetRef, IFACE, ADD_STROKE); // throws if last call failed
            // An array length is never negative, so the cast to uint keeps its value.
            uint count = (uint)(x.Length);
            // Both arrays are pinned in one fixed statement and stay pinned until the native call
            // has returned.
            fixed (float* pX = x, pY = y)
            {
                // A stride of 4 is the size of a float, so consecutive points are adjacent
                // elements in each array.
                bool result = func(engineRef, targetRef, pX, (UIntPtr)4, pY, (UIntPtr)4, count);
                if (!result)
                {
                    Library.GetError(engineRef); // throws an exception
                }
            }
        }
        
        /// <summary>
        /// Sends count points starting at xOffset in x and at yOffset in y, still with a 4-byte
        /// stride. Each run must therefore be contiguous inside its array.
        /// </summary>
        public unsafe void
        AddStroke(EngineObject target, float[] x, uint xOffset, float[] y, uint yOffset, uint count)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (x == null)
                throw new NullReferenceException("invalid x coordinate array: null is not allowed");
            if (y == null)
                throw new NullReferenceException("invalid y coordinate array: null is not allowed");
            // count is unsigned, so this test rejects exactly zero; at least one point must be
            // sent.
            if (count <= 0)
                throw new ArgumentException("invalid count: must be >= 0");
            // If count exceeded the length, the combined range check below would also fail. These
            // tests reject an oversized count earlier, with their own message.
            if (x.Length < count)
                throw new ArgumentException("invalid x: not enough elements");
            if (y.Length < count)
                throw new ArgumentException("invalid x: not enough elements");
            // An offset equal to the length is refused, which also keeps the &x[xOffset] below in
            // bounds.
            if (xOffset >= x.Length)
                throw new ArgumentException("invalid xOffset: out of range");
            if (yOffset >= y.Length)
                throw new ArgumentException("invalid yOffset: out of range");
            // The whole run must fit. With x.Length 10 and xOffset 7, a count of 3 ends at index 9
            // and passes, while 4 would need index 10 and throws. The sums cannot wrap, because
            // each offset and the count are already at most the array length.
            if (xOffset + count > x.Length || yOffset + count > y.Length)
                throw new ArgumentException("invalid count: out of range");

            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddStrokeD func = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engineRef, targetRef, IFACE, ADD_STROKE); // throws if last call failed
            // Taking the address of the element at the offset pins the whole array and starts the
            // pointer at that element, so native code sees a plain run of count floats.
            fixed (float* pX = &x[xOffset], pY = &y[yOffset])
            {
                bool result = func(engineRef, targetRef, pX, (UIntPtr)4, pY, (UIntPtr)4, count);
                if (!result)
                {
                    Library.GetError(engineRef); // throws an exception
                }
            }
        }

        /// <summary>
        /// Most general form: point i is read from x[xOffset + i * xStride] and y[yOffset + i *
        /// yStride]. This lets interleaved or record-like layouts be passed without copying.
        /// </summary>
        public unsafe void
        AddStroke(EngineObject target, float[] x, uint xOffset, uint xStride, float[] y, uint yOffset, uint yStride, uint count)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (x == null)
                throw new NullReferenceException("invalid x coordinate array: null is not allowed");
            if (y == null)
                throw new NullReferenceException("invalid y coordinate array: null is not allowed");
            // As in the offset overload, a count of zero is refused.
            if (count <= 0)
                throw new ArgumentException("invalid count: must be >= 0");
            // These tests compare count with the length only. With a stride above 1, the
            // last-index tests below are what bound the elements actually read.
            if (x.Length < count)
                throw new ArgumentException("invalid x: not enough elements");
            if (y.Length < count)
                throw new ArgumentException("invalid x: not enough elements");
            if (xOffset >= x.Length)
                throw new ArgumentException("invalid xOffset: out of range");
            // A stride of 0 is refused here.
            if (xStride < 1)
                throw new ArgumentException("invalid xStride: out of range");
            // Checks the last element read. With x.Length 10, xOffset 1, xStride 3 and count 3,
            // indices 1, 4 and 7 are read, and 7 < 10 passes; count 4 would reach index 10 and
            // throw. count - 1 cannot wrap because count is at least 1 here.
            if (xOffset + (count - 1) * xStride >= x.Length)
                throw new ArgumentException("invalid xOffset, xStride and count combination: out of range");
            if (yOffset >= y.Length)
                throw new ArgumentException("invalid yOffset: out of range");
            if (yStride < 1)
                throw new ArgumentException("invalid yStride: out of range");
            // Same last-index rule for y with its own offset and stride, so x and y may use
            // different layouts.
            if (yOffset + (count - 1) * yStride >= y.Length)
                throw new ArgumentException("invalid yOffset, yStride and count combination: out of range");

            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddStrokeD func = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engineRef, targetRef, IFACE, ADD_STROKE); // throws if last call failed
            // The pointers start at the first element to be read, and the strides then carry them
            // through the rest of each pinned array.
            fixed (float* pX = &x[xOffset], pY = &y[yOffset])
            {
                // Strides are given in elements, but AddStrokeD takes bytes. Shifting left by 2
                // multiplies by 4, the size of a float, so xStride 3 becomes 12 bytes.
                bool result = func(engineRef, targetRef, pX, (UIntPtr)(xStride << 2), pY, (UIntPtr)(yStride << 2), count);
                if (!result)
                {
                    Library.GetError(engineRef); // throws an exception
                }
            }
        }

        /// <summary>
        /// Places a decoration symbol with a placement inside a box. x and y only have to be
        /// finite, while width and height must also be positive; every box-taking Add method below
        /// repeats these rules.
        /// </summary>
        public unsafe void
        AddDecoration(EngineObject target, MusicDecorationSymbol symbol, MusicPlacement placement, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            // NaN is caught before infinity and before the sign tests, since NaN fails every
            // comparison and would otherwise slip past width <= 0.
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            // Zero width is refused along with negative width, so a degenerate box never reaches
            // native code.
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddDecorationD func = Library.GetDelegateForInterfaceFunction<AddDecorationD>(engineRef, targetRef, IFACE, ADD_DECORATION); // throws if last call failed
            // Enum arguments are passed straight through; their values are not checked here
            // against defined members.
            bool result = func(engineRef, targetRef, symbol, placement, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Adds a bar line with a style and a repeat direction inside a box. The checks match
        /// AddDecoration, and both enum arguments reach native code unchecked.
        /// </summary>
        public unsafe void
        AddBar(EngineObject target, MusicBarStyle style, MusicBarRepeatDirection repeatDirection, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddBarD func = Library.GetDelegateForInterfaceFunction<AddBarD>(engineRef, targetRef, IFACE, ADD_BAR); // throws if last call failed
            bool result = func(engineRef, targetRef, style, repeatDirection, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Adds a clef. Besides the box, it takes an octave and a yAnchor: yAnchor must be finite
        /// but may be zero or negative, and octave has no range check, so any int reaches native
        /// code.
        /// </summary>
        public unsafe void
        AddClef(EngineObject target, MusicClefSymbol symbol, int octave, float yAnchor, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (float.IsNaN(yAnchor))
                throw new ArgumentException("invalid yAnchor: NaN is not allowed");
            if (float.IsInfinity(yAnchor))
                throw new ArgumentException("invalid yAnchor: infinitely large magnitude is not allowed");
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddClefD func = Library.GetDelegateForInterfaceFunction<AddClefD>(engineRef, targetRef, IFACE, ADD_CLEF); // throws if last call failed
            // Marshalling is positional, so the argument order must match AddClefD exactly:
            // symbol, octave and yAnchor, then the box.
            bool result = func(engineRef, targetRef, symbol, octave, yAnchor, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Adds an accidental of the given type inside a box, using the shared finite-position,
        /// positive-size rules.
        /// </summary>
        public unsafe void
        AddAccidental(EngineObject target, MusicAccidentalType type, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddAccidentalD func = Library.GetDelegateForInterfaceFunction<AddAccidentalD>(engineRef, targetRef, IFACE, ADD_ACCIDENTAL); // throws if last call failed
            bool result = func(engineRef, targetRef, type, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Adds a time signature symbol inside a box, with the same checks as AddAccidental.
        /// </summary>
        public unsafe void
        AddTimeSignature(EngineObject target, MusicTimeSignatureType type, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddTimeSignatureD func = Library.GetDelegateForInterfaceFunction<AddTimeSignatureD>(engineRef, targetRef, IFACE, ADD_TIME_SIGNATURE); // throws if last call failed
            bool result = func(engineRef, targetRef, type, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Adds a note head of the given type inside a box, validated like the other single-symbol
        /// Add methods.
        /// </summary>
        public unsafe void
        AddHead(EngineObject target, MusicHeadType type, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddHeadD func = Library.GetDelegateForInterfaceFunction<AddHeadD>(engineRef, targetRef, IFACE, ADD_HEAD); // throws if last call failed
            bool result = func(engineRef, targetRef, type, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Adds a stem of the given type. Its box must still have a positive width and height, so a
        /// zero-width stem is refused.
        /// </summary>
        public unsafe void
        AddStem(EngineObject target, MusicStemType type, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddStemD func = Library.GetDelegateForInterfaceFunction<AddStemD>(engineRef, targetRef, IFACE, ADD_STEM); // throws if last call failed
            bool result = func(engineRef, targetRef, type, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Adds a beam. leftCount and rightCount each run from 1 to 4, gap must be finite and
        /// positive, and then the usual box rules apply. The count and gap checks come first, so a
        /// bad count is reported even when the box is also bad.
        /// </summary>
        public unsafe void
        AddBeam(EngineObject target, MusicPlacement placement, int leftCount, int rightCount, MusicBeamSlope slope, float gap, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            // Zero and negative values fail the first comparison and 5 or more fail the second, so
            // only 1, 2, 3 and 4 pass.
            if (leftCount <= 0 || leftCount > 4)
                throw new ArgumentException("invalid leftCount: must lie in the 1 .. 4 range");
            if (rightCount <= 0 || rightCount > 4)
                throw new ArgumentException("invalid rightCount: must lie in the 1 .. 4 range");
            if (float.IsNaN(gap))
                throw new ArgumentException("invalid gap: NaN is not allowed");
            if (float.IsInfinity(gap))
                throw new ArgumentException("invalid gap: infinitely large magnitude is not allowed");
            // gap follows the same order of NaN, infinity and sign tests as the gap in AddStaff.
            if (gap <= 0.0f)
                throw new ArgumentException("invalid gap: must be > 0");
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddBeamD func = Library.GetDelegateForInterfaceFunction<AddBeamD>(engineRef, targetRef, IFACE, ADD_BEAM); // throws if last call failed
            // Eleven arguments are passed in AddBeamD's order. Swapping leftCount and rightCount
            // would still compile but would swap their meaning.
            bool result = func(engineRef, targetRef, placement, leftCount, rightCount, slope, gap, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Adds one or two dots; a count of 0 or 3 is refused before the box checks.
        /// </summary>
        public unsafe void
        AddDots(EngineObject target, int count, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (count <= 0 || count > 2)
                throw new ArgumentException("invalid count: must lie in the 1 .. 2 range");
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddDotsD func = Library.GetDelegateForInterfaceFunction<AddDotsD>(engineRef, targetRef, IFACE, ADD_DOTS); // throws if last call failed
            bool result = func(engineRef, targetRef, count, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Adds a tie or slur from a placement and a box. There is no type argument, so the box
        /// checks are the only value checks.
        /// </summary>
        public unsafe void
        AddTieOrSlur(EngineObject target, MusicPlacement placement, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddTieOrSlurD func = Library.GetDelegateForInterfaceFunction<AddTieOrSlurD>(engineRef, targetRef, IFACE, ADD_TIE_OR_SLUR); // throws if last call failed
            bool result = func(engineRef, targetRef, placement, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Adds a ledger line described only by its box. With no type or count argument, the shared
        /// finite and positive checks are the whole validation.
        /// </summary>
        public unsafe void
        AddLedgerLine(EngineObject target, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddLedgerLineD func = Library.GetDelegateForInterfaceFunction<AddLedgerLineD>(engineRef, targetRef, IFACE, ADD_LEDGER_LINE); // throws if last call failed
            bool result = func(engineRef, targetRef, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Adds a rest of the given type inside a box, validated like the other symbol Add methods.
        /// </summary>
        public unsafe void
        AddRest(EngineObject target, MusicRestType type, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddRestD func = Library.GetDelegateForInterfaceFunction<AddRestD>(engineRef, targetRef, IFACE, ADD_REST); // throws if last call failed
            bool result = func(engineRef, targetRef, type, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Adds an existing engine object as a character inside a box. Unlike the other Add methods
        /// it takes a second EngineObject, which must be non-null and belong to the same engine as
        /// the target.
        /// </summary>
        public unsafe void
        AddCharacter(EngineObject target, EngineObject character, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (character == null)
                throw new NullReferenceException("invalid character: null is not allowed");
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            // Runs after every numeric check and before any native pointer is read, so a character
            // from another engine is refused before native code is given its pointer.
            Library.CheckEngine(target, character); // throws if engines are different
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            // Only the character's native pointer is passed, alongside the target's.
            void* characterRef = character.NativeReference;
            AddCharacterD func = Library.GetDelegateForInterfaceFunction<AddCharacterD>(engineRef, targetRef, IFACE, ADD_CHARACTER); // throws if last call failed
            bool result = func(engineRef, targetRef, characterRef, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Marks the component at index as deleted. The index is not checked here, not even for a
        /// negative value; any range rule lies beyond this method, and a false result goes to
        /// GetError.
        /// </summary>
        public unsafe void
        DeleteComponentAt(EngineObject target, int index)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            DeleteComponentAtD func = Library.GetDelegateForInterfaceFunction<DeleteComponentAtD>(engineRef, targetRef, IFACE, DELETE_COMPONENT_AT); // throws if last call failed
            bool result = func(engineRef, targetRef, index);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Counterpart of DeleteComponentAt, with the same unchecked int index and the same
        /// false-result handling.
        /// </summary>
        public unsafe void
        UndeleteComponentAt(EngineObject target, int index)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            UnDeleteComponentAtD func = Library.GetDelegateForInterfaceFunction<UnDeleteComponentAtD>(engineRef, targetRef, IFACE, UNDELETE_COMPONENT_AT); // throws if last call failed
            bool result = func(engineRef, targetRef, index);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Returns the document's score as a managed MusicScore, or null when the native call
        /// returns a null pointer.
        /// </summary>
        public unsafe MusicScore
        GetScore(EngineObject target)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            
            // The Engine object itself is kept, not just its pointer, because EngineObjectFactory
            // needs it to wrap the result.
            Engine engine = target.Engine;
            void* engineRef = engine.NativeReference;
            void* targetRef = target.NativeReference;
            GetScoreD func = Library.GetDelegateForInterfaceFunction<GetScoreD>(engineRef, targetRef, IFACE, GET_SCORE); // throws if last call failed
            void* resultRef = func(engineRef, targetRef);
            // Here the error query runs on every call, with false as its second argument, instead
            // of only after a failure flag. The null test below is a separate step.
            Library.GetError(engineRef, false);
            // A null pointer becomes a null return, so callers must check for null here instead of
            // relying on an exception.
            if (resultRef == null)
                return null;
            
            // The factory builds the managed wrapper for the native pointer. The cast throws
            // InvalidCastException if the object it returns is not a MusicScore.
            return (MusicScore)EngineObjectFactory.Create(engine, resultRef);
        }
        
        /// <summary>
        /// Returns how many scratch-outs the native side reports. The native function uses -1 as
        /// its failure value.
        /// </summary>
        public unsafe uint
        GetScratchOutCount(EngineObject target)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            GetScratchOutCountD func = Library.GetDelegateForInterfaceFunction<GetScratchOutCountD>(engineRef, targetRef, IFACE, GET_SCRATCH_OUT_COUNT); // throws if last call failed
            int result = func(engineRef, targetRef);
            // Only -1 is treated as failure; any other value is taken as the count.
            if (result == -1) // no scratch out, an error ocurred
            {
                Library.GetError(engineRef); // throws an exception
            }
            
            // Reached for results other than -1, since GetError throws on failure. A non-negative
            // count keeps its value through the cast, so 3 stays 3.
            return (uint)result;
        }
        
        /// <summary>
        /// Returns the scratch-out at index as a managed MusicScratchOut. index is not compared
        /// with GetScratchOutCount here; a null native result is the failure signal.
        /// </summary>
        public unsafe MusicScratchOut
        GetScratchOutAt(EngineObject target, uint index)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            
            Engine engine = target.Engine;
            void* engineRef = engine.NativeReference;
            void* targetRef = target.NativeReference;
            GetScratchOutAtD func = Library.GetDelegateForInterfaceFunction<GetScratchOutAtD>(engineRef, targetRef, IFACE, GET_SCRATCH_OUT_AT); // throws if last call failed
            void* resultRef = func(engineRef, targetRef, index);
            // Unlike in GetScore, null here means failure and goes to GetError, which per its note
            // throws, so no null result is handed to the factory.
            if (resultRef == null) // no scratch out at index, an error ocurred
            {
                Library.GetError(engineRef); // throws an exception
            }
            
            // Same wrapping as GetScore: the factory wraps the pointer, and the cast throws if the
            // result is not a MusicScratchOut.
            return (MusicScratchOut)EngineObjectFactory.Create(engine, resultRef);
        }
        
        /// <summary>
        /// Adds an arpeggiate mark of the given type inside a box, with the shared box checks. It
        /// is looked up at slot 21, which follows the scratch-out getters.
        /// </summary>
        public unsafe void
        AddArpeggiate(EngineObject target, MusicArpeggiateType type, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddArpeggiateD func = Library.GetDelegateForInterfaceFunction<AddArpeggiateD>(engineRef, targetRef, IFACE, ADD_ARPEGGIATE); // throws if last call failed
            bool result = func(engineRef, targetRef, type, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Adds a tuplet bracket of the given type inside a box, validated like AddArpeggiate and
        /// looked up at slot 22.
        /// </summary>
        public unsafe void
        AddTupletBracket(EngineObject target, MusicTupletBracketType type, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (float.IsNaN(x))
                throw new ArgumentException("invalid x: NaN is not allowed");
            if (float.IsInfinity(x))
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            if (float.IsNaN(y))
                throw new ArgumentException("invalid y: NaN is not allowed");
            if (float.IsInfinity(y))
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            if (float.IsNaN(width))
                throw new ArgumentException("invalid width: NaN is not allowed");
            if (float.IsInfinity(width))
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            if (width <= 0.0f)
                throw new ArgumentException("invalid width: must be > 0");
            if (float.IsNaN(height))
                throw new ArgumentException("invalid height: NaN is not allowed");
            if (float.IsInfinity(height))
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            if (height <= 0.0f)
                throw new ArgumentException("invalid height: must be > 0");
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddTupletBracketD func = Library.GetDelegateForInterfaceFunction<AddTupletBracketD>(engineRef, targetRef, IFACE, ADD_TUPLET_BRACKET); // throws if last call failed
            bool result = func(engineRef, targetRef, type, x, y, width, height);
            if (!result)
            {
                Library.GetError(engineRef); // throws an exception
            }
        }
        
        /// <summary>
        /// Native signatures, one per slot. All use the Cdecl calling convention, and each bool
        /// return is marshalled as a single byte (U1). Without U1, the default bool marshalling
        /// would read a four-byte value instead.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddAccidentalD(void* engine, void* target, MusicAccidentalType type, float x, float y, float width, float height);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddArpeggiateD(void* engine, void* target, MusicArpeggiateType type, float x, float y, float width, float height);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddBarD(void* engine, void* target, MusicBarStyle style, MusicBarRepeatDirection repeatDirection, float x, float y, float width, float height);
        /// <summary>
        /// The parameter order here fixes the order in which AddBeam must pass its arguments.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddBeamD(void* engine, void* target, MusicPlacement placement, int leftCount, int rightCount, MusicBeamSlope slope, float gap, float x, float y, float width, float height);
        /// <summary>
        /// The third pointer is the character's native reference, which CheckEngine has already
        /// tied to the target's engine.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddCharacterD(void* engine, void* target, void* character, float x, float y, float width, float height);
        /// <summary>
        /// octave is a plain int and yAnchor a float; both come ahead of the box.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddClefD(void* engine, void* target, MusicClefSymbol symbol, int octave, float yAnchor, float x, float y, float width, float height);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddDecorationD(void* engine, void* target, MusicDecorationSymbol symbol, MusicPlacement placement, float x, float y, float width, float height);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddDotsD(void* engine, void* target, int count, float x, float y, float width, float height);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddHeadD(void* engine, void* target, MusicHeadType type, float x, float y, float width, float height);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddLedgerLineD(void* engine, void* target, float x, float y, float width, float height);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddRestD(void* engine, void* target, MusicRestType type, float x, float y, float width, float height);
        /// <summary>
        /// Has no box: count, top and gap are all the native function receives.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddStaffD(void* engine, void* target, int count, float top, float gap);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddStemD(void* engine, void* target, MusicStemType type, float x, float y, float width, float height);
        /// <summary>
        /// Takes separate x and y pointers, each with its own byte stride as a pointer-sized
        /// UIntPtr. This one signature lets the interleaved, parallel, offset and strided AddStroke
        /// overloads share a single native function.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddStrokeD(void* engine, void* target, float* x, UIntPtr xByteStride, float* y, UIntPtr yByteStride, uint pointCount);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddTieOrSlurD(void* engine, void* target, MusicPlacement placement, float x, float y, float width, float height);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddTimeSignatureD(void* engine, void* target, MusicTimeSignatureType type, float x, float y, float width, float height);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddTupletBracketD(void* engine, void* target, MusicTupletBracketType type, float x, float y, float width, float height);
        /// <summary>
        /// Only the engine and target pointers, the two parameters every delegate here starts with.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool ClearD(void* engine, void* target);
        /// <summary>
        /// index is a signed int and is passed exactly as the caller gave it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool DeleteComponentAtD(void* engine, void* target, int index);
        /// <summary>
        /// Returns a raw object pointer rather than a flag, so no bool marshalling applies;
        /// GetScore handles a null result.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetScoreD(void* engine, void* target);
        /// <summary>
        /// Takes the index as uint, matching GetScratchOutAt, whereas the delete and undelete
        /// delegates take a signed int.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetScratchOutAtD(void* engine, void* target, uint index);
        /// <summary>
        /// Returns a plain int so that -1 can signal failure; GetScratchOutCount converts other
        /// results to uint.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetScratchOutCountD(void* engine, void* target);
        /// <summary>
        /// Same shape as DeleteComponentAtD: a signed index and a one-byte success flag.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool UnDeleteComponentAtD(void* engine, void* target, int index);
    }
}
