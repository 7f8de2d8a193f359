/*
 * Provides one static call that hands a native function table to the target through function
 * REGISTER_INTERFACE of the user-object interface. It uses the same null check and
 * Library.GetError failure path as the other invokers.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.engine;

namespace com.gardetix.impl.engine
{
    public class IUserObjectInvoker
    {
        private const int IFACE = (int)VO_ENGINE_I.VO_IUserObject;

        // functions
        private const int REGISTER_INTERFACE = 2;

        // delegates

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool RegisterInterfaceD(
                void* engine,
                void* target,
                int interfaceId,
                IntPtr interfaceFunctions
        );

        /// <summary>
        /// Static, so no instance is needed. interfaceFunctions is passed as an IntPtr without any
        /// check, so a zero pointer reaches the native side unchanged.
        /// </summary>
        unsafe public static void RegisterInterface(com.gardetix.engine.EngineObject target, int interfaceId, IntPtr interfaceFunctions)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<RegisterInterfaceD>(nativeEngine, reference, IFACE, REGISTER_INTERFACE);
            var success = f(nativeEngine, reference, interfaceId, interfaceFunctions);
            if (!success)
            {
                Library.GetError(nativeEngine);
            }
        }
    }
}
