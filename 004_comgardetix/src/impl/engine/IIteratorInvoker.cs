#define ENABLE_CHECK_STATE

using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using com.gardetix.engine;

namespace com.gardetix.impl.engine
{
    public class IIteratorInvoker
    {

        ///// Constructors /////
    
        public IIteratorInvoker()
        {
            // no member
        }

        ///// Members /////

        private const int IFACE = (int)VO_ENGINE_I.VO_IIterator;

        private const int IS_AT_END = 0;

        public bool IsAtEnd(EngineObject target)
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

                IsAtEndD fp = Library.GetDelegateForInterfaceFunction<IsAtEndD>(engine, targetRef, IFACE, IS_AT_END);

                int ret = fp(engine, targetRef);

                if (ret == -1)
                {
                    Library.GetError(engine);
                }

                return ret==1;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int IsAtEndD( void* engine, void* target );

        ///////////////////////////////////////////

        private const int NEXT = 1;

        public void Next(EngineObject target)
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

                NextD fp = Library.GetDelegateForInterfaceFunction<NextD>(engine, targetRef, IFACE, NEXT);

                bool ret = fp(engine, targetRef);

                if (!ret)
                {
                    Library.GetError(engine);
                }
            }
        }

        [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
        [return: MarshalAs( UnmanagedType.U1)]
        private unsafe delegate bool NextD(void* engine, void* target);

    }
}
