/*
 * Gives indexed access to the parts of a native score. GetPartCount returns the number of parts
 * and uses -1 as failure. GetPartAt returns one part as a MusicPart wrapper and uses a null
 * pointer as failure. Each call resolves its VO_IMusicScore function by slot number and passes the
 * engine and target handles.
 */
using com.gardetix.music;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.music
{
    public sealed class IMusicScoreInvoker
    {
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicScore;
        /// <summary>
        /// Slots 0 and 1 must follow the order of functions in the native VO_IMusicScore interface.
        /// </summary>
        private const int GET_PART_COUNT = 0;
        private const int GET_PART_AT = 1;

        public IMusicScoreInvoker() { }

        public Int32 GetPartCount(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetPartCountD f = Library.GetDelegateForInterfaceFunction<GetPartCountD>(engine__, target__, IFACE, GET_PART_COUNT);
                int result = f(engine__, target__);
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                return result;
            }
        }

        public MusicPart GetPartAt(EngineObject target, Int32 index)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            // Captured once because the same Engine supplies the native handle and is passed to
            // the factory.
            Engine engine = target.Engine;
            unsafe
            {
                void* engine__ = engine.NativeReference;
                void* target__ = target.NativeReference;
                GetPartAtD f = Library.GetDelegateForInterfaceFunction<GetPartAtD>(engine__, target__, IFACE, GET_PART_AT);
                void* result = f(engine__, target__, index);
                if (result == null)
                {
                    Library.GetError(engine__);
                }
                // The cast expects the factory to produce a MusicPart for this pointer; a non-null
                // object of another type throws InvalidCastException.
                return (MusicPart)EngineObjectFactory.Create(engine, result);
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetPartCountD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetPartAtD(void* engine, void* target, Int32 index);
    }
}
