/*
 * Exposes a bar's native properties to managed code: its style, its repeat direction and an
 * indexed list of decorations. Each method resolves a VO_IMusicBar function by slot number, calls
 * it with the engine and target handles, and checks the result against a failure value before
 * converting it. Decorations are read by pairing GetDecorationCount with GetDecorationAt, which
 * wraps each returned pointer in a managed object through EngineObjectFactory.
 */
using com.gardetix.music;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.music
{
    public sealed class IMusicBarInvoker
    {
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicBar;
        /// <summary>
        /// Slot numbers passed to Library.GetDelegateForInterfaceFunction; each must match the
        /// function's position in the native interface, or the call binds to the wrong entry.
        /// </summary>
        private const int GET_STYLE = 0;
        private const int GET_REPEAT_DIRECTION = 1;
        private const int GET_DECORATION_COUNT = 2;
        private const int GET_DECORATION_AT = 3;

        public IMusicBarInvoker() { }

        public MusicBarStyle GetStyle(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetStyleD f = Library.GetDelegateForInterfaceFunction<GetStyleD>(engine__, target__, IFACE, GET_STYLE);
                int result = f(engine__, target__);
                // A native -1 always goes to Library.GetError, so it cannot stand for a valid
                // style; the same holds for direction and count below.
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                return (MusicBarStyle)result;
            }
        }

        public MusicBarRepeatDirection GetRepeatDirection(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetRepeatDirectionD f = Library.GetDelegateForInterfaceFunction<GetRepeatDirectionD>(engine__, target__, IFACE, GET_REPEAT_DIRECTION);
                int result = f(engine__, target__);
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                return (MusicBarRepeatDirection)result;
            }
        }

        public Int32 GetDecorationCount(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetDecorationCountD f = Library.GetDelegateForInterfaceFunction<GetDecorationCountD>(engine__, target__, IFACE, GET_DECORATION_COUNT);
                int result = f(engine__, target__);
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                // A count of 0 is an ordinary result; only -1 takes the error path.
                return result;
            }
        }

        public MusicDecoration GetDecorationAt(EngineObject target, Int32 index)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            // Kept in a local because it is needed twice: for its native handle and for wrapping
            // the returned pointer.
            Engine engine = target.Engine;
            unsafe
            {
                void* engine__ = engine.NativeReference;
                void* target__ = target.NativeReference;
                GetDecorationAtD f = Library.GetDelegateForInterfaceFunction<GetDecorationAtD>(engine__, target__, IFACE, GET_DECORATION_AT);
                // index is passed through without a managed range check; a null return is the
                // failure value.
                void* result = f(engine__, target__, index);
                if (result == null)
                {
                    Library.GetError(engine__);
                }
                // The factory builds a managed object from the engine and the raw pointer; if that
                // object is not a MusicDecoration, the cast throws InvalidCastException.
                return (MusicDecoration)EngineObjectFactory.Create(engine, result);
            }
        }

        /// <summary>
        /// Cdecl matches the native calling convention; each delegate signature has to mirror its
        /// native function for marshaling to read arguments and results correctly.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetStyleD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetRepeatDirectionD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetDecorationCountD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetDecorationAtD(void* engine, void* target, Int32 index);
    }
}
