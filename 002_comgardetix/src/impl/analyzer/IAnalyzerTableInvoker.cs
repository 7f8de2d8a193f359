/*
 * Exposes a native analyzer table to managed code: its data record, and three indexed collections
 * (ink ranges, lines and cells), each with a count call and an at-index call. Every method rejects
 * a null target, reads the native engine and object pointers, and looks up its slot in interface
 * IFACE through Library.GetDelegateForInterfaceFunction on each call, without caching. Failures
 * show up as false, -1 or a null pointer depending on the call, and each is passed to
 * Library.GetError with the engine pointer. Callers are expected to get a count first and then ask
 * for indices below it; the index itself is passed to native code unchecked.
 */
using com.gardetix.analyzer;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.analyzer
{

    public sealed class IAnalyzerTableInvoker
    {
        private const int IFACE = 0x83A;
        /// <summary>
        /// Slot numbers within IFACE, in the order of the methods below. Each one selects which
        /// native function the lookup returns.
        /// </summary>
        private const int GET_DATA = 0;
        private const int GET_INK_RANGE_COUNT = 1;
        private const int GET_INK_RANGE_AT = 2;
        private const int GET_LINE_COUNT = 3;
        private const int GET_LINE_AT = 4;
        private const int GET_CELL_COUNT = 5;
        private const int GET_CELL_AT = 6;
        public IAnalyzerTableInvoker()
        {
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool GetDataD(void* engine, void* target, ref AnalyzerTableData data);
        /// <summary>
        /// The zeroed struct is filled by the native call through ref. On false, GetError is
        /// called, and the struct is returned if that call returns.
        /// </summary>
        public unsafe AnalyzerTableData GetData(EngineObject target)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetDataD>(engine, self, IFACE, GET_DATA);
            AnalyzerTableData nativeData = new AnalyzerTableData();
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
        /// -1 marks failure; any other int is cast to uint. For example, 7 ink ranges give 7u, and
        /// -1 would give 4294967295 if GetError returns.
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
        /// The range is written straight into a stack local through a raw pointer rather than
        /// through ref marshalling. A false return goes to GetError.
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
            // No initializer is needed: in C#, taking the address with & counts as definite
            // assignment, and the native call fills the struct.
            voAnalyzerInkRange nativeRange;
            var result = method(engineRef, self, index, &nativeRange);
            if (!result)
            {
                com.gardetix.impl.engine.Library.GetError(engineRef);
            }
            return nativeRange;
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetLineCountD(void* engine, void* target);
        /// <summary>
        /// Same pattern as GetInkRangeCount: -1 means failure, and other values are cast to uint,
        /// so a count of 3 becomes 3u.
        /// </summary>
        public unsafe uint GetLineCount(EngineObject target)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetLineCountD>(engine, self, IFACE, GET_LINE_COUNT);
            var result = method(engine, self);
            if (result == -1)
            {
                com.gardetix.impl.engine.Library.GetError(engine);
            }
            return (uint)result;
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetLineAtD(void* engine, void* target, uint index);
        /// <summary>
        /// A null pointer signals failure. The managed Engine is kept so EngineObjectFactory.Create
        /// can wrap the pointer, and the cast throws InvalidCastException if the wrapper is not an
        /// AnalyzerLine.
        /// </summary>
        public unsafe AnalyzerLine GetLineAt(EngineObject target, uint index)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine;
            var engineRef = engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetLineAtD>(engineRef, self, IFACE, GET_LINE_AT);
            var result = method(engineRef, self, index);
            if (result == null)
            {
                com.gardetix.impl.engine.Library.GetError(engineRef);
            }
            return (AnalyzerLine)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, result);
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetCellCountD(void* engine, void* target);
        /// <summary>
        /// The cell count, with -1 as the failure sentinel before the cast to uint.
        /// </summary>
        public unsafe uint GetCellCount(EngineObject target)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetCellCountD>(engine, self, IFACE, GET_CELL_COUNT);
            var result = method(engine, self);
            if (result == -1)
            {
                com.gardetix.impl.engine.Library.GetError(engine);
            }
            return (uint)result;
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetCellAtD(void* engine, void* target, uint index);
        /// <summary>
        /// Same pattern as GetLineAt, except that the wrapper must be an AnalyzerCell.
        /// </summary>
        public unsafe AnalyzerCell GetCellAt(EngineObject target, uint index)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine;
            var engineRef = engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetCellAtD>(engineRef, self, IFACE, GET_CELL_AT);
            var result = method(engineRef, self, index);
            if (result == null)
            {
                com.gardetix.impl.engine.Library.GetError(engineRef);
            }
            return (AnalyzerCell)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, result);
        }
    }
}
