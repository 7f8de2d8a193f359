/*
 * Passes float-valued structured input to the native engine. Each method checks its managed
 * arguments, then resolves one slot of the interface through
 * Library.GetDelegateForInterfaceFunction with the target's engine and native reference. It calls
 * that slot and, when the call returns false, passes the failure to Library.GetError. The class
 * holds no instance state, so the managed side enforces no order of calls. AddStroke is the only
 * method that pins managed memory. AddCharacter and AddInputString also pass a second object's
 * native reference, after Library.CheckEngine has seen both objects.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.engine;

namespace com.gardetix.impl.engine
{
    /// <summary>
    /// Calls the native float structured input interface (id 160). Its table begins with the
    /// structured input functions (slots 0 to 3), which the base invokers call; the slots below
    /// follow in the order IFloatStructuredInput declares them.
    /// </summary>
    public class IFloatStructuredInputInvoker : IStructuredInputInvoker
    {
        /// <summary>
        /// Every lookup in this class uses this one interface id together with one of the slot
        /// indices below.
        /// </summary>
        private const int IFACE = (int)VO_ENGINE_I.VO_IFloatStructuredInput;

        /// <summary>
        /// A wrong slot number makes the delegate call a different native function through a
        /// signature that does not match it, so these indices must stay in step with the native
        /// table.
        /// </summary>
        private const int SET_COORDINATE_RESOLUTION = 4;
        private const int SET_GUIDE_BOX = 5;
        private const int SET_GUIDE_LINES = 6;
        private const int SET_MULTIPLE_GUIDE_LINES = 7;
        private const int ADD_STROKE = 8;
        private const int ADD_CHARACTER = 9;
        private const int ADD_INPUT_STRING = 10;

        public unsafe void SetCoordinateResolution(EngineObject target, float resolution)
        {
            // Checked before target.Engine is read, so a null target fails with this message
            // rather than at the property access.
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            void* engine = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            // The function is looked up again on every call; the delegate type fixes the Cdecl
            // convention and the argument list used.
            SetCoordinateResolutionD fp = Library.GetDelegateForInterfaceFunction<SetCoordinateResolutionD>(engine, targetRef, IFACE, SET_COORDINATE_RESOLUTION);
            // A false return marks a failed native call; the engine's error is then fetched
            // through Library.GetError.
            if (!fp(engine, targetRef, resolution))
                Library.GetError(engine);
        }

        public unsafe void SetGuideBox(EngineObject target, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            void* engine = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            SetGuideBoxD fp = Library.GetDelegateForInterfaceFunction<SetGuideBoxD>(engine, targetRef, IFACE, SET_GUIDE_BOX);
            if (!fp(engine, targetRef, x, y, width, height))
                Library.GetError(engine);
        }

        /// <summary>
        /// A NaN distance is one the caller left out.
        /// </summary>
        public unsafe void SetGuideLines(EngineObject target, float baseline, float toMidline, float toAscender, float toDescender)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            void* engine = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            SetGuideLinesD fp = Library.GetDelegateForInterfaceFunction<SetGuideLinesD>(engine, targetRef, IFACE, SET_GUIDE_LINES);
            // NaN values are passed through unchanged; the managed side does no filtering.
            if (!fp(engine, targetRef, baseline, toMidline, toAscender, toDescender))
                Library.GetError(engine);
        }

        public unsafe void SetMultipleGuideLines(EngineObject target, uint count, float firstBaseline, float gap, float toMidline, float toAscender, float toDescender)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            void* engine = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            SetMultipleGuideLinesD fp = Library.GetDelegateForInterfaceFunction<SetMultipleGuideLinesD>(engine, targetRef, IFACE, SET_MULTIPLE_GUIDE_LINES);
            // count, firstBaseline and gap are passed unchecked; a count of 0 still reaches the
            // native function.
            if (!fp(engine, targetRef, count, firstBaseline, gap, toMidline, toAscender, toDescender))
                Library.GetError(engine);
        }

        /// <summary>
        /// Strides are in elements and are handed to the engine in bytes; both arrays stay pinned
        /// for the call only.
        /// </summary>
        public unsafe void AddStroke(EngineObject target, float[] x, uint xOffset, uint xStride, float[] y, uint yOffset, uint yStride, uint count, int strokeOrder)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (x == null)
                throw new NullReferenceException("invalid x coordinate array: null is not allowed");
            if (y == null)
                throw new NullReferenceException("invalid y coordinate array: null is not allowed");
            // The last point read is offset + (count - 1) * stride, computed in ulong so large
            // values cannot wrap. With x.Length 10, xOffset 1, xStride 3 and count 4, the index is
            // 10 and the call throws; count 3 gives 7 and passes. A count of 0 skips the check. A
            // stride of 0 passes it and makes every point read the same element.
            if (count > 0 && ((ulong)xOffset + (ulong)(count - 1) * xStride >= (ulong)x.Length || (ulong)yOffset + (ulong)(count - 1) * yStride >= (ulong)y.Length))
                throw new IndexOutOfRangeException("invalid offset, stride or count: points lie outside the coordinate arrays");
            void* engine = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddStrokeD fp = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engine, targetRef, IFACE, ADD_STROKE);
            // Pinning keeps both arrays in place while the native function reads through the
            // pointers.
            fixed (float* xPtr = x, yPtr = y)
            {
                // xPtr + xOffset advances by elements while the stride is converted to bytes. For
                // example, xOffset 2 and xStride 3 start at x[2] and step 12 bytes, reading x[2],
                // x[5], x[8] and so on.
                bool ret = fp(engine, targetRef, xPtr + xOffset, (UIntPtr)(xStride * sizeof(float)), yPtr + yOffset, (UIntPtr)(yStride * sizeof(float)), count, strokeOrder);
                if (!ret)
                    Library.GetError(engine);
            }
        }

        /// <summary>
        /// A NaN box is a character placed by the engine.
        /// </summary>
        public unsafe void AddCharacter(EngineObject target, EngineObject character, float x, float y, float width, float height)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (character == null)
                throw new NullReferenceException("invalid character: null is not allowed");
            // Both objects go to Library.CheckEngine before the character's native reference is
            // passed to the target's engine.
            Library.CheckEngine(target, character);
            void* engine = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddCharacterD fp = Library.GetDelegateForInterfaceFunction<AddCharacterD>(engine, targetRef, IFACE, ADD_CHARACTER);
            if (!fp(engine, targetRef, character.NativeReference, x, y, width, height))
                Library.GetError(engine);
        }

        public unsafe void AddInputString(EngineObject target, EngineObject str)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (str == null)
                throw new NullReferenceException("invalid string: null is not allowed");
            Library.CheckEngine(target, str);
            void* engine = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            AddInputStringD fp = Library.GetDelegateForInterfaceFunction<AddInputStringD>(engine, targetRef, IFACE, ADD_INPUT_STRING);
            if (!fp(engine, targetRef, str.NativeReference))
                Library.GetError(engine);
        }

        /// <summary>
        /// U1 makes the runtime read each result as a one-byte boolean instead of the default
        /// four-byte BOOL.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool SetCoordinateResolutionD(void* engine, void* target, float resolution);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool SetGuideBoxD(void* engine, void* target, float x, float y, float width, float height);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool SetGuideLinesD(void* engine, void* target, float baseline, float toMidline, float toAscender, float toDescender);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool SetMultipleGuideLinesD(void* engine, void* target, uint count, float firstBaseline, float gap, float toMidline, float toAscender, float toDescender);

        /// <summary>
        /// The strides are pointer-sized byte counts, matching the element-to-byte conversion done
        /// in AddStroke.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddStrokeD(void* engine, void* target, float* x, UIntPtr xByteStride, float* y, UIntPtr yByteStride, uint pointCount, int strokeOrder);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddCharacterD(void* engine, void* target, void* character, float x, float y, float width, float height);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddInputStringD(void* engine, void* target, void* str);
    }
}
