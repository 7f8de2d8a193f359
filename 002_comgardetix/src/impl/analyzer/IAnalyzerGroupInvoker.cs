/*
 * Wraps three native queries on an analyzer group: its type, its element count and the element at
 * an index. Each method rejects a null target, takes the native engine and object pointers, and
 * resolves its function slot in interface IFACE through Library.GetDelegateForInterfaceFunction on
 * every call. When the native call returns its failure sentinel, the method passes the engine
 * pointer to Library.GetError. The invoker holds no fields, so one instance can serve any target
 * in any order.
 */
using com.gardetix.analyzer;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.analyzer
{

    public sealed class IAnalyzerGroupInvoker
    {
        private const int IFACE = 0x83C;
        /// <summary>
        /// Slot indices within IFACE, one per method below. Changing one makes the method call a
        /// different native function.
        /// </summary>
        private const int GET_TYPE = 0;
        private const int GET_ELEMENT_COUNT = 1;
        private const int GET_ELEMENT_AT = 2;
        public IAnalyzerGroupInvoker()
        {
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetTypeD(void* engine, void* target);
        /// <summary>
        /// -1 is the failure sentinel. Any other int is returned unchanged, and so is -1 if
        /// GetError returns.
        /// </summary>
        public unsafe int GetType(EngineObject target)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetTypeD>(engine, self, IFACE, GET_TYPE);
            var result = method(engine, self);
            if (result == -1)
            {
                com.gardetix.impl.engine.Library.GetError(engine);
            }
            return result;
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetElementCountD(void* engine, void* target);
        /// <summary>
        /// The native count comes back as an int, with -1 meaning failure, and is cast to uint. For
        /// example, 4 becomes 4u, while -1 would become 4294967295 if GetError returns.
        /// </summary>
        public unsafe uint GetElementCount(EngineObject target)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetElementCountD>(engine, self, IFACE, GET_ELEMENT_COUNT);
            var result = method(engine, self);
            if (result == -1)
            {
                com.gardetix.impl.engine.Library.GetError(engine);
            }
            return (uint)result;
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetElementAtD(void* engine, void* target, uint index);
        /// <summary>
        /// The index is passed to native code unchecked, and a null pointer signals failure. The
        /// managed Engine is kept, not just its pointer, because EngineObjectFactory.Create needs
        /// it to wrap the returned pointer. The cast throws InvalidCastException if the wrapper is
        /// not an AnalyzerElement.
        /// </summary>
        public unsafe AnalyzerElement GetElementAt(EngineObject target, uint index)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine;
            var engineRef = engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetElementAtD>(engineRef, self, IFACE, GET_ELEMENT_AT);
            var result = method(engineRef, self, index);
            if (result == null)
            {
                com.gardetix.impl.engine.Library.GetError(engineRef);
            }
            return (AnalyzerElement)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, result);
        }
    }
}
