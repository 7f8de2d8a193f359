/*
 * Reads the accidental type of a native engine object: it resolves the VO_IMusicAccidental
 * function in slot 0 for the target, calls it with the engine and target handles, and casts the
 * returned integer to MusicAccidentalType.
 */
using com.gardetix.music;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.music
{
    public sealed class IMusicAccidentalInvoker
    {
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicAccidental;
        private const int GET_TYPE = 0;

        public IMusicAccidentalInvoker() { }

        public MusicAccidentalType GetType(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetTypeD f = Library.GetDelegateForInterfaceFunction<GetTypeD>(engine__, target__, IFACE, GET_TYPE);
                int result = f(engine__, target__);
                // -1 is the native failure value and passes the engine handle to Library.GetError;
                // any other integer is cast to the enum without a range check.
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                return (MusicAccidentalType)result;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetTypeD(void* engine, void* target);
    }
}
