/*
 * Reads an analyzer cell's data record from the native engine. GetData looks up function slot
 * GET_DATA of interface IFACE for the target's native object through
 * Library.GetDelegateForInterfaceFunction, then calls it with the engine and object pointers, and
 * the callee fills a struct in place.
 */
using com.gardetix.analyzer;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.analyzer
{

    public sealed class IAnalyzerCellInvoker
    {
        private const int IFACE = 0x839;
        private const int GET_DATA = 0;
        public IAnalyzerCellInvoker()
        {
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool GetDataD(void* engine, void* target, ref AnalyzerCellData data);
        /// <summary>
        /// The struct starts zeroed and is passed by ref so the native call writes into it. A false
        /// return is passed to Library.GetError with the engine pointer, and nativeData is returned
        /// if that call returns.
        /// </summary>
        public unsafe AnalyzerCellData GetData(EngineObject target)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetDataD>(engine, self, IFACE, GET_DATA);
            AnalyzerCellData nativeData = new AnalyzerCellData();
            var result = method(engine, self, ref nativeData);
            if (!result)
            {
                com.gardetix.impl.engine.Library.GetError(engine);
            }
            return nativeData;
        }
    }
}
