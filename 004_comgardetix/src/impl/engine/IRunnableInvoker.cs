#define ENABLE_CHECK_STATE

using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using com.gardetix.engine;

namespace com.gardetix.impl.engine
{
    public sealed class IRunnableInvoker
    {

        ///// Constructors /////

        public IRunnableInvoker()
        {
            // no member
        }

        ///// Members /////

        private const int IFACE = (int)VO_ENGINE_I.VO_IRunnable;

        private const int RUN = 0;

        public void Run(EngineObject target, Progress progress)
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

                RunD fp = Library.GetDelegateForInterfaceFunction<RunD>(engine, targetRef, IFACE, RUN);

                bool ret = fp(engine, targetRef, progress, null);

                if (!ret)
                {
                    Library.GetError(engine);
                }
            }
        }

        [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
        [return: MarshalAs( UnmanagedType.U1)]
        private unsafe delegate bool RunD(void* engine, void* target, Progress progress, void* param);

    }
}
