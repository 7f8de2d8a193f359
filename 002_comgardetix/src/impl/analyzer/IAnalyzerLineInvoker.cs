/*
 * Reads an analyzer line's data record from the native engine. GetData resolves slot GET_DATA of
 * interface IFACE through Library.GetDelegateForInterfaceFunction and lets the native function
 * fill a struct in place.
 */
using com.gardetix.analyzer;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.analyzer
{

    public sealed class IAnalyzerLineInvoker
    {
        private const int IFACE = 0x838;
        private const int GET_DATA = 0;
        public IAnalyzerLineInvoker()
        {
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool GetDataD(void* engine, void* target, ref AnalyzerLineData data);
        /// <summary>
        /// nativeData starts as a zeroed struct and is filled by the ref argument. If the call
        /// returns false, the engine pointer goes to Library.GetError, and the struct is returned
        /// if that call returns.
        /// </summary>
        public unsafe AnalyzerLineData GetData(EngineObject target)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetDataD>(engine, self, IFACE, GET_DATA);
            AnalyzerLineData nativeData = new AnalyzerLineData();
            var result = method(engine, self, ref nativeData);
            if (!result)
            {
                com.gardetix.impl.engine.Library.GetError(engine);
            }
            return nativeData;
        }
    }
}
