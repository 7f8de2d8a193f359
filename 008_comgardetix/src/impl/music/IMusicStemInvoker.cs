/*
 * Reads the stem type of a native music object through the VO_IMusicStem function in slot 0,
 * casting the returned integer to MusicStemType.
 */
using com.gardetix.music;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.music
{
    public sealed class IMusicStemInvoker
    {
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicStem;
        private const int GET_TYPE = 0;

        public IMusicStemInvoker() { }

        public MusicStemType GetType(EngineObject target)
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
                // -1 is the failure value passed to Library.GetError; other values are cast
                // without a range check, so undefined codes still become an enum value.
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                return (MusicStemType)result;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetTypeD(void* engine, void* target);
    }
}
