namespace com.gardetix.impl.engine {
    using System;
    using System.Runtime.InteropServices;

    public sealed class ICompilableInvoker {
        private const int IFACE = (int)VO_ENGINE_I.VO_ICompilable;

        private const int IS_COMPILED = 0;
        private const int COMPILE = 1;
        private const int DECOMPILE = 2;

        public ICompilableInvoker() {
        }

        public unsafe bool IsCompiled(com.gardetix.engine.EngineObject target) {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            void * e = target.Engine.NativeReference;
            void * t = target.NativeReference;
            IsCompiledD offset = Library.GetDelegateForInterfaceFunction<IsCompiledD>(e, t, IFACE, IS_COMPILED);
            // The native result is an int: -1 means error and 1 means compiled.
            int result = offset(e, t);
            if (result == -1)
            {
                Library.GetError(e);
            }
            // Any value other than 1 reads as false, including -1 once GetError returns.
            return (result == 1) ? true : false;
        }

        public unsafe void Compile(com.gardetix.engine.EngineObject target, com.gardetix.engine.Progress progress) {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            void * e = target.Engine.NativeReference;
            void * t = target.NativeReference;
            
            CompileD offset = Library.GetDelegateForInterfaceFunction<CompileD>(e, t, IFACE, COMPILE);
            // progress is not null-checked here and goes to native code as given; the last
            // argument is always null.
            bool result = offset(e, t, progress, null);
            if (!result)
            {
                Library.GetError(e);
            }
        }

        public unsafe void Decompile(com.gardetix.engine.EngineObject target, com.gardetix.engine.Progress progress) {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            void * e = target.Engine.NativeReference;
            void * t = target.NativeReference;
            DecompileD offset = Library.GetDelegateForInterfaceFunction<DecompileD>(e, t, IFACE, DECOMPILE);
            bool result = offset(e, t, progress, null);
            if (!result)
            {
                Library.GetError(e);
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool CompileD(void *engine, void *target, com.gardetix.engine.Progress progress, void *param);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool DecompileD(void *engine, void *target, com.gardetix.engine.Progress progress, void *param);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int IsCompiledD(void *engine, void *target);
    }
}
