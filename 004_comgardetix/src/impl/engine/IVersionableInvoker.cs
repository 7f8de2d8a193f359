/*
 * Calls the native versionable interface for a target. GetHistoryManager returns a managed
 * HistoryManager wrapping the native pointer, and Lock and Unlock call the matching native
 * functions. Each method null-checks the target, resolves its delegate from the target's engine
 * and native reference, and reports failure through Library.GetError.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.engine;

namespace com.gardetix.impl.engine
{
    public class IVersionableInvoker
    {
        /// <summary>
        /// Function indices 0 to 2 of this interface follow, with GET_HISTORY_MANAGER first.
        /// </summary>
        private const int IFACE = (int)VO_ENGINE_I.VO_IVersionable;
        // functions
        private const int GET_HISTORY_MANAGER = 0;
        private const int LOCK = 1;
        private const int UNLOCK = 2;

        // delegates

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe private delegate void* GetHistoryManagerD(
                void* engine,
                void* target
        );
        /// <summary>
        /// LockD and UnlockD carry U1 return marshaling, so the bool is read as a single byte.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool LockD(
                void* engine,
                void* target
        );
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool UnlockD(
                void* engine,
                void* target
        );

        /// <summary>
        /// A null native pointer marks failure; any other pointer is wrapped.
        /// </summary>
        unsafe public HistoryManager GetHistoryManager(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var pEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<GetHistoryManagerD>(pEngine, reference, IFACE, GET_HISTORY_MANAGER);
            var history = f(pEngine, reference);
            // The pointer is compared as an unsigned 64-bit integer against zero, a null test that
            // works for both 32-bit and 64-bit pointers.
            if ((ulong)history == 0U)
            {
                Library.GetError(pEngine);
            }

            // The object is built by EngineObjectFactory.Create from the managed engine, not the
            // native one. The explicit cast throws InvalidCastException if the factory returns
            // another EngineObject type.
            return (HistoryManager)EngineObjectFactory.Create(engine, 112, history);
        }

        /// <summary>
        /// Lock and Unlock have the same shape and differ only in index and delegate; nothing here
        /// enforces that calls are paired.
        /// </summary>
        unsafe public void Lock(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<LockD>(nativeEngine, reference, IFACE, LOCK);
            var success = f(nativeEngine, reference);
            if (!success)
            {
                Library.GetError(nativeEngine);
            }
        }

        unsafe public void Unlock(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<UnlockD>(nativeEngine, reference, IFACE, UNLOCK);
            var success = f(nativeEngine, reference);
            if (!success)
            {
                Library.GetError(nativeEngine);
            }
        }
    }
}
