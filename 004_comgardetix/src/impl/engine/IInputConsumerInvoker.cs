#define ENABLE_CHECK_STATE

using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using com.gardetix.engine;

namespace com.gardetix.impl.engine
{
    public sealed class IInputConsumerInvoker
    {

        ///// Constructors /////

        public IInputConsumerInvoker()
        {
            // no member
        }

        ///// Members /////

        private const int IFACE = (int)VO_ENGINE_I.VO_IInputConsumer;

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

        ///////////////////////////////////////////

        private const int SET_SOURCE = 1;

        public void SetSource(EngineObject target, IInput source)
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
                void* sourceRef = null;

                if (source != null)
                {
                    Library.CheckEngine(target, source);
                    sourceRef = source.NativeReference;
                }
                
                SetSourceD fp = Library.GetDelegateForInterfaceFunction<SetSourceD>(engine, targetRef, IFACE, SET_SOURCE);

                bool ret = fp(engine, targetRef, sourceRef);

                if (!ret)
                {
                    Library.GetError(engine);
                }
            }
        }

        [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
        [return: MarshalAs( UnmanagedType.U1)]
        private unsafe delegate bool SetSourceD(void* engine, void* target, void* source);

        ///////////////////////////////////////////

        private const int GET_SOURCE = 2;

        public IInput GetSource(EngineObject target)
        {
#if ENABLE_CHECK_STATE
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
#endif

            unsafe {
                Engine engine = target.Engine;
                void* engineRef = engine.NativeReference;
                void* targetRef = target.NativeReference;
                
                GetSourceD fp = Library.GetDelegateForInterfaceFunction<GetSourceD>(engineRef, targetRef, IFACE, GET_SOURCE);

                void* retRef = fp(engineRef, targetRef);

                if (retRef == Library.INVALID_REFERENCE)
                {
                    Library.GetError(engineRef);
                }

                if (retRef == (void*)0)
                {
                    return null;
                }

                return (IInput)EngineObjectFactory.Create(engine, retRef);
            }
        }

        [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
        unsafe private delegate void* GetSourceD(void* engine, void* target);
    }
}
