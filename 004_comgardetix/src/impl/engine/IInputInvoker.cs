#define ENABLE_CHECK_STATE

using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using com.gardetix.engine;

namespace com.gardetix.impl.engine
{
    public class IInputInvoker
    {

        ///// Constructors /////

        public IInputInvoker()
        {
            // no member
        }

        ///// Members /////

        private const int IFACE = (int)VO_ENGINE_I.VO_IInput;

        private const int CLEAR = 0;

        public void Clear(EngineObject target, bool keepMemory)
        {
#if ENABLE_CHECK_STATE
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
#endif

            unsafe
            {
                void* engine = target.Engine.NativeReference;
                void* targetRef = target.NativeReference;

                ClearD fp = Library.GetDelegateForInterfaceFunction<ClearD>(engine, targetRef, IFACE, CLEAR);

                bool ret = fp(engine, targetRef, keepMemory);

                if (!ret)
                {
                    Library.GetError(engine);
                }
            }
        }

        [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
        [return: MarshalAs( UnmanagedType.U1)]
        private unsafe delegate bool ClearD(void* engine, void* target, [MarshalAs(UnmanagedType.U1)] bool keepMemory);

    }
}
