/*
 * Calls the native attach-target interface of an engine object to attach, detach, count and fetch
 * attached objects. Each method checks its arguments, gets the native function as a delegate from
 * Library.GetDelegateForInterfaceFunction using the interface id and the function's slot index,
 * and calls it with the engine pointer first. A failure sentinel (false, -1 or null) sends control
 * to Library.GetError. Objects returned by native code are wrapped through EngineObjectFactory.
 */
namespace com.gardetix.impl.engine {
    using System;
    using System.Runtime.InteropServices;

    public sealed class IAttachTargetInvoker {
        private const int IFACE = (int)VO_ENGINE_I.VO_IAttachTarget;

        /// <summary>
        /// Slot indexes of the native interface's functions; each must match the native function
        /// order.
        /// </summary>
        private const int ATTACH = 0;
        private const int DETACH = 1;
        private const int GET_ATTACHED_COUNT = 2;
        private const int GET_ATTACHED_AT = 3;

        public IAttachTargetInvoker() {
        }

        public unsafe void Attach(com.gardetix.engine.EngineObject target, com.gardetix.engine.EngineObject obj) {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if (obj == null)
            {
                throw new NullReferenceException("invalid object: null is not allowed");
            }
            com.gardetix.engine.Engine engine = target.Engine;
            // Both objects must come from the same Engine instance, compared by reference, before
            // their native pointers are combined.
            if (engine != obj.Engine)
            {
                throw new com.gardetix.engine.InvalidObjectException("invalid object: parent engine mismatch");
            }
            void *e = engine.NativeReference;
            void *t = target.NativeReference;
            void *o = obj.NativeReference;
            // The delegate is looked up on each call, not cached.
            AttachD offset = Library.GetDelegateForInterfaceFunction<AttachD>(e, t, IFACE, ATTACH);
            bool result = offset(e, t, o);
            if (!result)
            {
                Library.GetError(e);
            }
        }

        public unsafe void Detach(com.gardetix.engine.EngineObject target, com.gardetix.engine.EngineObject obj) {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if (obj == null)
            {
                throw new NullReferenceException("invalid object: null is not allowed");
            }
            com.gardetix.engine.Engine engine = target.Engine;
            if (engine != obj.Engine)
            {
                throw new com.gardetix.engine.InvalidObjectException("invalid object: parent engine mismatch");
            }
            void *e = engine.NativeReference;
            void *t = target.NativeReference;
            void *o = obj.NativeReference;
            // Uses the same checks and call pattern as Attach, with the detach slot.
            DetachD offset = Library.GetDelegateForInterfaceFunction<DetachD>(e, t, IFACE, DETACH);
            bool result = offset(e, t, o);
            if (!result)
            {
                Library.GetError(e);
            }
        }

        public unsafe uint GetAttachedCount(com.gardetix.engine.EngineObject target) {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            void *e = target.Engine.NativeReference;
            void *t = target.NativeReference;
            GetAttachedCountD offset = Library.GetDelegateForInterfaceFunction<GetAttachedCountD>(e, t, IFACE, GET_ATTACHED_COUNT);
            int result = offset(e, t);
            // -1 is the native error sentinel for the count.
            if (result == -1)
            {
                Library.GetError(e);
            }
            // A non-negative count converts unchanged, so 3 becomes 3u.
            return (uint)result;
        }

        public unsafe com.gardetix.engine.EngineObject GetAttachedAt(com.gardetix.engine.EngineObject target, uint index) {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            com.gardetix.engine.Engine engine = target.Engine;
            void *e = engine.NativeReference;
            void *t = target.NativeReference;
            GetAttachedAtD offset = Library.GetDelegateForInterfaceFunction<GetAttachedAtD>(e, t, IFACE, GET_ATTACHED_AT);
            // A null pointer marks failure.
            void *result = offset(e, t, index);
            if (result == null)
            {
                Library.GetError(e);
            }
            // The factory reads the native type code of the result and picks the registered
            // wrapper class, or Unknown.
            return EngineObjectFactory.Create(engine, result);
        }

        /// <summary>
        /// Native functions use the C calling convention and return bool as a single byte.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AttachD(void *engine, void *target, void *obj);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool DetachD(void *engine, void *target, void *obj);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetAttachedCountD(void *engine, void *target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void *GetAttachedAtD(void *engine, void *target, uint index);
    }
}
