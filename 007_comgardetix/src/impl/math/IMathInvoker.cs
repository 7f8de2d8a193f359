/*
 * Connects managed callers to a native math-document interface. Each public method checks its
 * managed arguments, reads the engine and target native pointers from the EngineObject, and looks
 * up one function of interface VO_IMathDocument by slot index through
 * Library.GetDelegateForInterfaceFunction. It then calls that function and reads the result by
 * convention: a false bool, an int of -1 or a null pointer marks failure and leads to
 * Library.GetError with the engine. All five AddStroke overloads feed one native function that
 * takes separate x and y pointers with byte strides, and returned native handles are wrapped
 * through EngineObjectFactory.
 */
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.math;
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.math {
    public class IMathInvoker {
        /// <summary>
        /// Interface identifier passed with every lookup, so each delegate below is resolved within
        /// the same native interface.
        /// </summary>
        private const int IFACE = (int)VO_MATH_I.VO_IMathDocument;
        /// <summary>
        /// Slot indices within that interface; each must pair with the delegate type whose
        /// signature the native function at that slot has, since a mismatched pairing would call
        /// the function with the wrong arguments.
        /// </summary>
        private const int CLEAR = 0;
        private const int ADD_STROKE = 1;
        private const int ADD_CHARACTER = 2;
        private const int DELETE_COMPONENT_AT = 3;
        private const int UNDELETE_COMPONENT_AT = 4;
        private const int HAS_PARSE_TREE = 5;
        private const int GET_PARSE_TREE = 6;
        private const int GET_SCRATCH_OUT_COUNT = 7;
        private const int GET_SCRATCH_OUT_AT = 8;

        /// <summary>
        /// Holds no state; every method resolves its native function afresh on each call.
        /// </summary>
        public IMathInvoker() { }

        /// <summary>
        /// The native clear reports success as a bool; a false result is the only case that reaches
        /// Library.GetError.
        /// </summary>
        public unsafe void Clear(EngineObject target) {
            if (target == null) {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            void* engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _d_Clear = Library.GetDelegateForInterfaceFunction<ClearD>(engine, _target, IFACE, CLEAR);
            bool _r_Clear = _d_Clear(engine, _target);
            if (!_r_Clear) {
                Library.GetError(engine);
            }
        }
        /// <summary>
        /// Pulls points from caller-supplied delegates: the count is asked for once, then each
        /// index from 0 to count-1 is passed to both coordinate delegates.
        /// </summary>
        public unsafe void AddStroke(EngineObject target, GetPointCount getPointCount, GetFloatX getFloatX, GetFloatY getFloatY) {
            if (target == null) {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            if (getPointCount == null) {
                throw new System.NullReferenceException("invalid getPointCount delegate: null is not allowed");
            }
            if (getFloatX == null) {
                throw new System.NullReferenceException("invalid getIntX delegate: null is not allowed");
            }
            if (getFloatY == null) {
                throw new System.NullReferenceException("invalid getIntY delegate: null is not allowed");
            }
            void* engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _d_AddStroke = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engine, _target, IFACE, ADD_STROKE);
            // The count is read once, so points added by the source after this line are not
            // collected.
            uint n = getPointCount();
            // Coordinates are interleaved in one buffer, x at even positions and y at odd ones;
            // for n = 3 the buffer is [x0, y0, x1, y1, x2, y2].
            float[] xy = new float[2 * n];
            int i = 0;
            for (uint index = 0; index < n; index++) {
                xy[i++] = getFloatX(index);
                xy[i++] = getFloatY(index);
            }
            // Pinning keeps the buffer from moving while native code reads it; the pin ends with
            // the block, after the call returns.
            fixed (float* pf = xy) {
                // Both pointers walk the same buffer with a byte stride of 8 (two floats): x
                // starts at pf and y at pf + 1, so the native side reads pf[0], pf[2], … for x and
                // pf[1], pf[3], … for y.
                bool _r_AddStroke = _d_AddStroke(engine, _target, pf, new UIntPtr(2 * sizeof(float)), pf + 1, new UIntPtr(2 * sizeof(float)), n);
                if (!_r_AddStroke) {
                    Library.GetError(engine);
                }
            }
        }
        /// <summary>
        /// Same interleaving as the delegate overload, with points read from an IFloatStroke;
        /// PointCount is an int cast to uint, and each uint index is cast back to int for GetX and
        /// GetY.
        /// </summary>
        public unsafe void AddStroke(EngineObject target, IFloatStroke stroke) {
            if (target == null) {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            if (stroke == null) {
                throw new System.NullReferenceException("invalid stroke: null is not allowed");
            }
            void* engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _d_AddStroke = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engine, _target, IFACE, ADD_STROKE);
            uint n = (uint) stroke.PointCount;
            float[] xy = new float[2 * n];
            int i = 0;
            for (uint index = 0; index < n; index++) {
                xy[i++] = stroke.GetX((int)index);
                xy[i++] = stroke.GetY((int)index);
            }
            fixed (float* pf = xy) {
                bool _r_AddStroke = _d_AddStroke(engine, _target, pf, new UIntPtr(2 * sizeof(float)), pf + 1, new UIntPtr(2 * sizeof(float)), n);
                if (!_r_AddStroke) {
                    Library.GetError(engine);
                }
            }
        }
        /// <summary>
        /// Passes the two arrays directly without copying, each with a stride of one float (4
        /// bytes), so point i is x[i], y[i].
        /// </summary>
        public unsafe void AddStroke(EngineObject target, float[] x, float[] y) {
            if (target == null) {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            if (x == null) {
                throw new System.NullReferenceException("invalid x coordinate array: null is not allowed");
            }
            if (y == null) {
                throw new System.NullReferenceException("invalid y coordinate array: null is not allowed");
            }
            // Equal lengths are required because a single count, taken from x, governs how far
            // both pointers are read.
            if (x.Length != y.Length) {
                throw new System.ArgumentException("invalid x and y coordinate arrays: must have the same length");
            }
            void* engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _d_AddStroke = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engine, _target, IFACE, ADD_STROKE);
            uint count = (uint) x.Length;
            fixed (float* _x = x, _y = y) {
                bool _r_AddStroke = _d_AddStroke(engine, _target, _x, new UIntPtr(sizeof(float)), _y, new UIntPtr(sizeof(float)), count);
                if (!_r_AddStroke) {
                    Library.GetError(engine);
                }
            }
        }
        /// <summary>
        /// Sends a contiguous run of count points starting at xOffset in x and yOffset in y,
        /// pinning from those elements rather than from the array starts.
        /// </summary>
        public unsafe void AddStroke(EngineObject target, float[] x, uint xOffset, float[] y, uint yOffset, uint count) {
            if (target == null) {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            if (x == null) {
                throw new System.NullReferenceException("invalid x coordinate array: null is not allowed");
            }
            if (y == null) {
                throw new System.NullReferenceException("invalid y coordinate array: null is not allowed");
            }
            if (count <= 0) {
                throw new System.ArgumentException("invalid count: must be >= 0");
            }
            if (x.Length < count) {
                throw new System.ArgumentException("invalid x: not enough elements");
            }
            if (y.Length < count) {
                throw new System.ArgumentException("invalid y: not enough elements");
            }
            // Offsets must index an existing element because the fixed statement takes the address
            // of x[xOffset] and y[yOffset].
            if (xOffset >= x.Length) {
                throw new System.ArgumentException("invalid xOffset: out of range");
            }
            if (yOffset >= y.Length) {
                throw new System.ArgumentException("invalid yOffset: out of range");
            }
            // The run must end inside each array: with x of length 10 and xOffset 3, a count of 7
            // reaches index 9 and passes, while 8 would need index 10 and is rejected.
            if (xOffset + count > x.Length || yOffset + count > y.Length) {
                throw new System.ArgumentException("invalid count: out of range");
            }
            void* engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _d_AddStroke = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engine, _target, IFACE, ADD_STROKE);
            fixed (float* _x = &x[xOffset], _y = &y[yOffset]) {
                bool _r_AddStroke = _d_AddStroke(engine, _target, _x, new UIntPtr(sizeof(float)), _y, new UIntPtr(sizeof(float)), count);
                if (!_r_AddStroke) {
                    Library.GetError(engine);
                }
            }
        }
        /// <summary>
        /// Most general form: point i is read from x[xOffset + i * xStride] and y[yOffset + i *
        /// yStride], letting callers pass interleaved or otherwise spaced data without copying.
        /// </summary>
        public unsafe void AddStroke(EngineObject target, float[] x, uint xOffset, uint xStride, float[] y, uint yOffset, uint yStride, uint count) {
            if (target == null) {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            if (x == null) {
                throw new System.NullReferenceException("invalid x coordinate array: null is not allowed");
            }
            if (y == null) {
                throw new System.NullReferenceException("invalid y coordinate array: null is not allowed");
            }
            if (count <= 0) {
                throw new System.ArgumentException("invalid count: must be >= 0");
            }
            if (x.Length < count) {
                throw new System.ArgumentException("invalid x: not enough elements");
            }
            if (y.Length < count) {
                throw new System.ArgumentException("invalid y: not enough elements");
            }
            if (xOffset >= x.Length) {
                throw new System.ArgumentException("invalid xOffset: out of range");
            }
            if (xStride < 1) {
                throw new System.ArgumentException("invalid xStride: out of range");
            }
            // The last element read sits at xOffset + (count - 1) * xStride and must be below
            // x.Length; with length 10, offset 1 and stride 3, count 3 ends at index 7 and passes,
            // while count 4 would reach index 10 and is rejected.
            if (xOffset + (count - 1) * xStride >= x.Length) {
                throw new System.ArgumentException("invalid xOffset, xStride and count combination: out of range");
            }
            if (yOffset >= y.Length) {
                throw new System.ArgumentException("invalid yOffset: out of range");
            }
            if (yStride < 1) {
                throw new System.ArgumentException("invalid yStride: out of range");
            }
            if (yOffset + (count - 1) * yStride >= y.Length) {
                throw new System.ArgumentException("invalid yOffset, yStride and count combination: out of range");
            }
            void* engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _d_AddStroke = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engine, _target, IFACE, ADD_STROKE);
            fixed (float* _x = &x[xOffset], _y = &y[yOffset]) {
                // Strides are given in elements by the caller but the native function takes bytes,
                // so each is multiplied by sizeof(float); a stride of 3 becomes 12 bytes.
                bool _r_AddStroke = _d_AddStroke(engine, _target, _x, new UIntPtr(xStride * sizeof(float)), _y, new UIntPtr(yStride * sizeof(float)), count);
                if (!_r_AddStroke) {
                    Library.GetError(engine);
                }
            }
        }
        /// <summary>
        /// Adds an existing character object to the document at a box given by x, y, width and
        /// height; all four must be finite, and width and height must be strictly positive.
        /// </summary>
        public unsafe void AddCharacter(EngineObject target, EngineObject character, float x, float y, float width, float height) {
            if (target == null) {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            if (character == null) {
                throw new System.NullReferenceException("invalid character: null is not allowed");
            }
            if (float.IsNaN(x)) {
                throw new System.ArgumentException("invalid x: NaN is not allowed");
            }
            if (float.IsInfinity(x)) {
                throw new System.ArgumentException("invalid x: infinitely large magnitude is not allowed");
            }
            if (float.IsNaN(y)) {
                throw new System.ArgumentException("invalid y: NaN is not allowed");
            }
            if (float.IsInfinity(y)) {
                throw new System.ArgumentException("invalid y: infinitely large magnitude is not allowed");
            }
            if (float.IsNaN(width)) {
                throw new System.ArgumentException("invalid width: NaN is not allowed");
            }
            if (float.IsInfinity(width)) {
                throw new System.ArgumentException("invalid width: infinitely large magnitude is not allowed");
            }
            if (width <= 0) {
                throw new System.ArgumentException("invalid width: must be > 0");
            }
            if (float.IsNaN(height)) {
                throw new System.ArgumentException("invalid height: NaN is not allowed");
            }
            if (float.IsInfinity(height)) {
                throw new System.ArgumentException("invalid height: infinitely large magnitude is not allowed");
            }
            if (height <= 0) {
                throw new System.ArgumentException("invalid height: must be > 0");
            }
            // Library.CheckEngine receives both objects before any native pointer is read, so this
            // check comes before the native call that takes both references.
            Library.CheckEngine(target, character);
            void* engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            void* _character = character.NativeReference;
            var _d_AddCharacter = Library.GetDelegateForInterfaceFunction<AddCharacterD>(engine, _target, IFACE, ADD_CHARACTER);
            bool _r_AddCharacter = _d_AddCharacter(engine, _target, _character, x, y, width, height);
            if (!_r_AddCharacter) {
                Library.GetError(engine);
            }
        }
        /// <summary>
        /// The index goes to the native function unchecked; this method does no managed range
        /// check, so what happens at an out-of-range index depends on the native side.
        /// </summary>
        public unsafe void DeleteComponentAt(EngineObject target, uint index) {
            if (target == null) {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            void* engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _d_DeleteComponentAt = Library.GetDelegateForInterfaceFunction<DeleteComponentAtD>(engine, _target, IFACE, DELETE_COMPONENT_AT);
            bool _r_DeleteComponentAt = _d_DeleteComponentAt(engine, _target, index);
            if (!_r_DeleteComponentAt) {
                Library.GetError(engine);
            }
        }
        /// <summary>
        /// Counterpart of DeleteComponentAt with the same unchecked index and bool result; the
        /// delegate type for this slot is UnDeleteComponentAtD.
        /// </summary>
        public unsafe void UndeleteComponentAt(EngineObject target, uint index) {
            if (target == null) {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            void* engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _d_UndeleteComponentAt = Library.GetDelegateForInterfaceFunction<UnDeleteComponentAtD>(engine, _target, IFACE, UNDELETE_COMPONENT_AT);
            bool _r_UndeleteComponentAt = _d_UndeleteComponentAt(engine, _target, index);
            if (!_r_UndeleteComponentAt) {
                Library.GetError(engine);
            }
        }
        /// <summary>
        /// The native function answers with an int rather than a bool: -1 marks failure, 1 means a
        /// parse tree exists, and any other value is read as false.
        /// </summary>
        public unsafe bool HasParseTree(EngineObject target) {
            if (target == null) {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            Engine _engine = target.Engine;
            void* engine = _engine.NativeReference;
            void* _target = target.NativeReference;
            var _d_HasParseTree = Library.GetDelegateForInterfaceFunction<HasParseTreeD>(engine, _target, IFACE, HAS_PARSE_TREE);
            int _r_HasParseTree = _d_HasParseTree(engine, _target);
            if (_r_HasParseTree == -1) {
                Library.GetError(engine);
            }
            return _r_HasParseTree == 1;
        }
        /// <summary>
        /// Wraps the returned native handle as a MathNode through EngineObjectFactory.Create with
        /// the same engine; a null handle marks failure.
        /// </summary>
        public unsafe MathNode GetParseTree(EngineObject target) {
            if (target == null) {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            Engine _engine = target.Engine;
            void* engine = _engine.NativeReference;
            void* _target = target.NativeReference;
            var _d_GetParseTree = Library.GetDelegateForInterfaceFunction<GetParseTreeD>(engine, _target, IFACE, GET_PARSE_TREE);
            void* _r_GetParseTree = _d_GetParseTree(engine, _target);
            if (_r_GetParseTree == null) {
                Library.GetError(engine);
            }
            // The cast throws InvalidCastException if the factory returns an object that is not a
            // MathNode.
            return (MathNode) EngineObjectFactory.Create(_engine, _r_GetParseTree);
        }
        /// <summary>
        /// A native value of -1 marks failure; other values are cast to uint and returned as the
        /// count, which callers can use as the exclusive upper bound for GetScratchOutAt.
        /// </summary>
        public unsafe uint GetScratchOutCount(EngineObject target) {
            if (target == null) {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            void* engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _d_GetScratchOutCount = Library.GetDelegateForInterfaceFunction<GetScratchOutCountD>(engine, _target, IFACE, GET_SCRATCH_OUT_COUNT);
            int _r_GetScratchOutCount = _d_GetScratchOutCount(engine, _target);
            if (_r_GetScratchOutCount == -1) {
                Library.GetError(engine);
            }
            return (uint)_r_GetScratchOutCount;
        }
        /// <summary>
        /// Fetches one scratch-out by index and wraps it as a MathScratchOut; as with
        /// DeleteComponentAt, the index gets no managed range check.
        /// </summary>
        public unsafe MathScratchOut GetScratchOutAt(EngineObject target, uint index) {
            if (target == null) {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            Engine _engine = target.Engine;
            void* engine = _engine.NativeReference;
            void* _target = target.NativeReference;
            var _d_GetScratchOutAt = Library.GetDelegateForInterfaceFunction<GetScratchOutAtD>(engine, _target, IFACE, GET_SCRATCH_OUT_AT);
            void* _r_GetScratchOutAt = _d_GetScratchOutAt(engine, _target, index);
            if (_r_GetScratchOutAt == null) {
                Library.GetError(engine);
            }
            return (MathScratchOut)EngineObjectFactory.Create(_engine, _r_GetScratchOutAt);
        }

        /// <summary>
        /// All delegates use the cdecl convention; those returning bool marshal it as a single byte
        /// (U1) so the managed side reads one byte of the native return.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe private delegate bool AddCharacterD(void* engine, void* target, void* character, float x, float y, float width, float height);

        /// <summary>
        /// Coordinates come as two independent pointers, each with its own byte stride passed as a
        /// pointer-sized unsigned value, plus the number of points to read.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe private delegate bool AddStrokeD(void* engine, void* target, float* x, UIntPtr xByteStride, float* y, UIntPtr yByteStride, uint pointCount);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe private delegate bool ClearD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe private delegate bool DeleteComponentAtD(void* engine, void* target, uint index);

        /// <summary>
        /// Returns a raw native handle; null is the failure signal checked by GetParseTree.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe private delegate void* GetParseTreeD(void* engine, void* target);

        /// <summary>
        /// Returns a raw native handle for the scratch-out at index; null marks failure.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe private delegate void* GetScratchOutAtD(void* engine, void* target, uint index);

        /// <summary>
        /// Returns the count as a signed int so that -1 can mark failure.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe private delegate int GetScratchOutCountD(void* engine, void* target);

        /// <summary>
        /// Tri-state int result read by HasParseTree: -1 for failure, 1 for true.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe private delegate int HasParseTreeD(void* engine, void* target);

        /// <summary>
        /// Same shape as DeleteComponentAtD, resolved at the undelete slot.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe private delegate bool UnDeleteComponentAtD(void* engine, void* target, uint index);
    }
}
