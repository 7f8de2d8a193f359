/*
 * Exposes the native history-manager interface to managed code. Every public method takes an
 * EngineObject, rejects null with NullReferenceException, and reads the native engine and target
 * pointers. It then fetches a Cdecl delegate for one function index of interface IFACE through
 * Library.GetDelegateForInterfaceFunction and calls it with those two pointers, plus a value for
 * the setters. Failure is detected from the return value and passed to Library.GetError with the
 * native engine pointer. The class holds only constants, and the delegate is looked up again on
 * every call.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.engine;

namespace com.gardetix.impl.engine
{
    /// <summary>
    /// Instances have no fields, so one instance can serve any number of targets and engines.
    /// </summary>
    public class IHistoryManagerInvoker
    {
        /// <summary>
        /// Interface identifier taken from VO_ENGINE_I; together with a function index below, it
        /// tells GetDelegateForInterfaceFunction which native function to return.
        /// </summary>
        private const int IFACE = (int)VO_ENGINE_I.VO_IHistoryManager;

        // functions
        private const int CAN_UNDO = 0;
        /// <summary>
        /// Like CAN_UNDO above, each of these indices selects one function of IFACE. The delegate
        /// type paired with an index in each method must match that function's signature, or the
        /// call passes the wrong arguments or reads the wrong return value.
        /// </summary>
        private const int UNDO = 1;
        private const int CAN_REDO = 2;
        private const int REDO = 3;
        private const int START_TRANSACTION = 4;
        private const int COMMIT = 5;
        private const int ROLLBACK = 6;
        private const int GET_UNDO_STACK_DEPTH = 7;
        private const int GET_MAXIMUM_UNDO_STACK_DEPTH = 8;
        private const int SET_MAXIMUM_UNDO_STACK_DEPTH = 9;
        private const int GET_AUTO_PURGE_FACTOR = 10;
        private const int SET_AUTO_PURGE_FACTOR = 11;
        private const int PREVENT_UNDO = 12;
        private const int COMMIT_AS_GHOST = 13;

        // delegates

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe private delegate int CanUndoD(
                void* engine,
                void* target
        );
        /// <summary>
        /// Delegates returning bool are marshalled as one byte (U1), so any nonzero byte reads as
        /// true. Every caller treats false as failure.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool UndoD(
                void* engine,
                void* target
        );
        /// <summary>
        /// Like CanUndoD, this returns a plain int rather than a bool, so that -1 can report an
        /// error separately from 0 (false).
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe private delegate int CanRedoD(
                void* engine,
                void* target
        );
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool RedoD(
                void* engine,
                void* target
        );
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool StartTransactionD(
                void* engine,
                void* target
        );
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool CommitD(
                void* engine,
                void* target
        );
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool RollbackD(
                void* engine,
                void* target
        );
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe private delegate int GetUndoStackDepthD(
                void* engine,
                void* target
        );
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe private delegate int GetMaximumUndoStackDepthD(
                void* engine,
                void* target
        );
        /// <summary>
        /// The setters take the new value as a third argument after the engine and target pointers.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool SetMaximumUndoStackDepthD(
                void* engine,
                void* target,
                int value
        );
        /// <summary>
        /// Returns the factor as a float; GetAutoPurgeFactor treats any negative value as an error.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe private delegate float GetAutoPurgeFactorD(
                void* engine,
                void* target
        );
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool SetAutoPurgeFactorD(
                void* engine,
                void* target,
                float value
        );
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool PreventUndoD(
                void* engine,
                void* target
        );
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool CommitAsGhostD(
                void* engine,
                void* target
        );

        /// <summary>
        /// A native result of 1 gives true and 0 gives false. A result of -1 is reported through
        /// Library.GetError before the comparison.
        /// </summary>
        unsafe public bool CanUndo(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                // The exception type is NullReferenceException, not ArgumentNullException, in
                // every method of this class.
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            // The engine pointer comes from target.Engine, so callers never pass an engine
            // separately.
            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<CanUndoD>(nativeEngine, reference, IFACE, CAN_UNDO);
            // Arguments are passed in the same order used for the lookup: engine first, then
            // target.
            var result = f(nativeEngine, reference);
            // Only exactly -1 counts as an error here; any other nonzero value, including other
            // negatives, returns true.
            if (result == -1)
            {
                Library.GetError(nativeEngine);
            }
            return result != 0;
        }

        /// <summary>
        /// Undo returns nothing; the native bool only decides whether Library.GetError is called.
        /// </summary>
        unsafe public void Undo(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<UndoD>(nativeEngine, reference, IFACE, UNDO);
            // The bool comes from the one-byte U1 return, so the native side reports failure with
            // a zero byte.
            var success = f(nativeEngine, reference);
            if (!success)
            {
                Library.GetError(nativeEngine);
            }
        }

        /// <summary>
        /// Mirrors CanUndo with the CAN_REDO index: 0 is false, -1 goes to Library.GetError, and
        /// anything else is true.
        /// </summary>
        unsafe public bool CanRedo(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<CanRedoD>(nativeEngine, reference, IFACE, CAN_REDO);
            var result = f(nativeEngine, reference);
            if (result == -1)
            {
                Library.GetError(nativeEngine);
            }
            return result != 0;
        }

        /// <summary>
        /// Mirrors Undo with the REDO index.
        /// </summary>
        unsafe public void Redo(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<RedoD>(nativeEngine, reference, IFACE, REDO);
            var success = f(nativeEngine, reference);
            if (!success)
            {
                Library.GetError(nativeEngine);
            }
        }

        /// <summary>
        /// Calls the START_TRANSACTION function on the target; a false result only triggers
        /// Library.GetError.
        /// </summary>
        unsafe public void StartTransaction(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            // The delegate type and index must be changed together if this call is retargeted.
            var f = Library.GetDelegateForInterfaceFunction<StartTransactionD>(nativeEngine, reference, IFACE, START_TRANSACTION);
            var success = f(nativeEngine, reference);
            if (!success)
            {
                Library.GetError(nativeEngine);
            }
        }

        /// <summary>
        /// Commit, Rollback and CommitAsGhost share this shape and differ only in function index
        /// and delegate type.
        /// </summary>
        unsafe public void Commit(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<CommitD>(nativeEngine, reference, IFACE, COMMIT);
            var success = f(nativeEngine, reference);
            if (!success)
            {
                Library.GetError(nativeEngine);
            }
        }

        unsafe public void Rollback(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<RollbackD>(nativeEngine, reference, IFACE, ROLLBACK);
            var success = f(nativeEngine, reference);
            if (!success)
            {
                Library.GetError(nativeEngine);
            }
        }

        /// <summary>
        /// Returns the raw native count. Any negative result, for example -1, is first handed to
        /// Library.GetError, and the same value is returned if that call returns.
        /// </summary>
        unsafe public int GetUndoStackDepth(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<GetUndoStackDepthD>(nativeEngine, reference, IFACE, GET_UNDO_STACK_DEPTH);
            var result = f(nativeEngine, reference);
            // Unlike CanUndo, the test is < 0, so -2 counts as an error just as -1 does.
            if (result < 0)
            {
                Library.GetError(nativeEngine);
            }

            return result;
        }

        /// <summary>
        /// Same error rule as GetUndoStackDepth: any result below zero is reported.
        /// </summary>
        unsafe public int GetMaximumUndoStackDepth(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<GetMaximumUndoStackDepthD>(nativeEngine, reference, IFACE, GET_MAXIMUM_UNDO_STACK_DEPTH);
            var result = f(nativeEngine, reference);
            if (result < 0)
            {
                Library.GetError(nativeEngine);
            }

            return result;
        }

        /// <summary>
        /// value is forwarded without any managed check, so zero or negative depths reach the
        /// native function unchanged.
        /// </summary>
        unsafe public void SetMaximumUndoStackDepth(com.gardetix.engine.EngineObject target, int value)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<SetMaximumUndoStackDepthD>(nativeEngine, reference, IFACE, SET_MAXIMUM_UNDO_STACK_DEPTH);
            // The result is an explicit bool matching the U1-marshalled return of
            // SetMaximumUndoStackDepthD; false leads to Library.GetError.
            bool success = f(nativeEngine, reference, value);
            if (!success)
            {
                Library.GetError(nativeEngine);
            }
        }

        /// <summary>
        /// A negative float such as -1.0f is reported through Library.GetError. NaN compares false
        /// with &lt; 0, so it is returned without that call.
        /// </summary>
        unsafe public float GetAutoPurgeFactor(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<GetAutoPurgeFactorD>(nativeEngine, reference, IFACE, GET_AUTO_PURGE_FACTOR);
            var result = f(nativeEngine, reference);
            if (result < 0)
            {
                Library.GetError(nativeEngine);
            }

            return result;
        }

        /// <summary>
        /// value is forwarded unchecked, including NaN or infinity, unlike the probability checks
        /// in IInputStringInvoker.AddAlternate.
        /// </summary>
        unsafe public void SetAutoPurgeFactor(com.gardetix.engine.EngineObject target, float value)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<SetAutoPurgeFactorD>(nativeEngine, reference, IFACE, SET_AUTO_PURGE_FACTOR);
            bool success = f(nativeEngine, reference, value);
            if (!success)
            {
                Library.GetError(nativeEngine);
            }
        }

        /// <summary>
        /// Takes no argument besides the target; success or failure comes only from the returned
        /// byte.
        /// </summary>
        unsafe public void PreventUndo(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<PreventUndoD>(nativeEngine, reference, IFACE, PREVENT_UNDO);
            var success = f(nativeEngine, reference);
            if (!success)
            {
                Library.GetError(nativeEngine);
            }
        }

        /// <summary>
        /// Same call pattern as Commit, but with the COMMIT_AS_GHOST index.
        /// </summary>
        unsafe public void CommitAsGhost(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var nativeEngine = engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<CommitAsGhostD>(nativeEngine, reference, IFACE, COMMIT_AS_GHOST);
            var success = f(nativeEngine, reference);
            if (!success)
            {
                Library.GetError(nativeEngine);
            }
        }
    }
}
