/*
 * Reads a native analyzer underline: its data record and its ink ranges by count and index. Each
 * method rejects a null target, takes the native engine and object pointers, and looks up its slot
 * in interface IFACE through Library.GetDelegateForInterfaceFunction on each call. A false or -1
 * result is passed to Library.GetError with the engine pointer. The class keeps no state between
 * calls.
 */
using com.gardetix.analyzer;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.analyzer
{

    public sealed class IAnalyzerUnderlineInvoker
    {
        private const int IFACE = 0x836;
        private const int GET_DATA = 0;
        /// <summary>
        /// Slot numbers within IFACE; each one selects a native function for the matching method
        /// below.
        /// </summary>
        private const int GET_INK_RANGE_COUNT = 1;
        private const int GET_INK_RANGE_AT = 2;
        public IAnalyzerUnderlineInvoker()
        {
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool GetDataD(void* engine, void* target, ref AnalyzerUnderlineData data);
        /// <summary>
        /// The zeroed struct is filled by the native call through ref. On false, GetError runs, and
        /// the struct is returned if that call returns.
        /// </summary>
        public unsafe AnalyzerUnderlineData GetData(EngineObject target)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetDataD>(engine, self, IFACE, GET_DATA);
            AnalyzerUnderlineData nativeData = new AnalyzerUnderlineData();
            var result = method(engine, self, ref nativeData);
            if (!result)
            {
                com.gardetix.impl.engine.Library.GetError(engine);
            }
            return nativeData;
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetInkRangeCountD(void* engine, void* target);
        /// <summary>
        /// -1 is the failure sentinel, and the int is cast to uint. For example, 5 gives 5u, while
        /// -1 would turn into 4294967295 if GetError returns.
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
        /// The range is written through a pointer to a stack local, which the &amp; operator makes
        /// definitely assigned. The index is passed unchecked and should be below GetInkRangeCount,
        /// and a false return goes to GetError.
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
