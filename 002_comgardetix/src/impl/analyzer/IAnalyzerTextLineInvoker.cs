/*
 * Exposes a native analyzer text line: its data record, its recognition result, and two indexed
 * collections (underlines and ink ranges). Each method rejects a null target, reads the native
 * engine and object pointers, and resolves its own slot in interface IFACE through
 * Library.GetDelegateForInterfaceFunction on each call. Pointer-returning calls are wrapped
 * through EngineObjectFactory.Create with the managed Engine. Count calls return -1 on failure,
 * and most failures go to Library.GetError with the engine pointer. GetResult is the exception: it
 * treats a null pointer as no result and returns null without calling GetError.
 */
using com.gardetix.analyzer;
using com.gardetix.engine;
using com.gardetix.text;
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.analyzer
{

    public sealed class IAnalyzerTextLineInvoker
    {
        private const int IFACE = 0x837;
        /// <summary>
        /// Slot indices inside IFACE for the six methods below. Changing one routes a method to
        /// another native function.
        /// </summary>
        private const int GET_DATA = 0;
        private const int GET_RESULT = 1;
        private const int GET_UNDERLINE_COUNT = 2;
        private const int GET_UNDERLINE_AT = 3;
        private const int GET_INK_RANGE_COUNT = 4;
        private const int GET_INK_RANGE_AT = 5;
        public IAnalyzerTextLineInvoker()
        {
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool GetDataD(void* engine, void* target, ref AnalyzerTextLineData data);
        /// <summary>
        /// A zeroed struct is passed by ref and filled by native code. A false return goes to
        /// GetError, and nativeData is returned if that call returns.
        /// </summary>
        public unsafe AnalyzerTextLineData GetData(EngineObject target)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetDataD>(engine, self, IFACE, GET_DATA);
            AnalyzerTextLineData nativeData = new AnalyzerTextLineData();
            var result = method(engine, self, ref nativeData);
            if (!result)
            {
                com.gardetix.impl.engine.Library.GetError(engine);
            }
            return nativeData;
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetResultD(void* engine, void* target);
        /// <summary>
        /// Unlike the other pointer getters here, a null pointer is not reported as an error. The
        /// method returns null instead, so callers must check for it before using the result.
        /// </summary>
        public unsafe RecognitionResult GetResult(EngineObject target)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine;
            var engineRef = engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetResultD>(engineRef, self, IFACE, GET_RESULT);
            var result = method(engineRef, self);
            if (result == null)
            {
                return null;
            }
            // The cast throws InvalidCastException if the factory builds a wrapper that is not a
            // RecognitionResult.
            return (RecognitionResult)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, result);
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetUnderlineCountD(void* engine, void* target);
        /// <summary>
        /// -1 signals failure; other counts are cast to uint. For example, 2 underlines give 2u,
        /// and -1 would become 4294967295 if GetError returns.
        /// </summary>
        public unsafe uint GetUnderlineCount(EngineObject target)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetUnderlineCountD>(engine, self, IFACE, GET_UNDERLINE_COUNT);
            var result = method(engine, self);
            if (result == -1)
            {
                com.gardetix.impl.engine.Library.GetError(engine);
            }
            return (uint)result;
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetUnderlineAtD(void* engine, void* target, uint index);
        /// <summary>
        /// The index goes to native code unchecked, and a null pointer means failure. The returned
        /// pointer is wrapped with the managed Engine, and the cast requires an AnalyzerUnderline.
        /// </summary>
        public unsafe AnalyzerUnderline GetUnderlineAt(EngineObject target, uint index)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine;
            var engineRef = engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetUnderlineAtD>(engineRef, self, IFACE, GET_UNDERLINE_AT);
            var result = method(engineRef, self, index);
            if (result == null)
            {
                com.gardetix.impl.engine.Library.GetError(engineRef);
            }
            return (AnalyzerUnderline)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, result);
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetInkRangeCountD(void* engine, void* target);
        /// <summary>
        /// Same sentinel handling as GetUnderlineCount, but for slot GET_INK_RANGE_COUNT.
        /// </summary>
        public unsafe uint GetInkRangeCount(EngineObject target)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetInkRangeCountD>(engine, self, IFACE, GET_INK_RANGE_COUNT);
            var result = method(engine, self);
            if (result == -1)
            {
                com.gardetix.impl.engine.Library.GetError(engine);
            }
            return (uint)result;
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool GetInkRangeAtD(void* engine, void* target, uint index, voAnalyzerInkRange* range);
        /// <summary>
        /// The native call writes the range through a pointer to the stack local. Taking its
        /// address satisfies C# definite assignment, so no initializer is needed, and a false
        /// return goes to GetError.
        /// </summary>
        public unsafe voAnalyzerInkRange GetInkRangeAt(EngineObject target, uint index)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine;
            var engineRef = engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetInkRangeAtD>(engineRef, self, IFACE, GET_INK_RANGE_AT);
            voAnalyzerInkRange nativeRange;
            var result = method(engineRef, self, index, &nativeRange);
            if (!result)
            {
                com.gardetix.impl.engine.Library.GetError(engineRef);
            }
            return nativeRange;
        }
    }
}
