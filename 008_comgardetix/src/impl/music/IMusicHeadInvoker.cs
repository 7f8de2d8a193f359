/*
 * Reads the head type of a native music object by calling the VO_IMusicHead function in slot 0
 * with the engine and target handles, then casting the integer to MusicHeadType.
 */
using com.gardetix.music;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.music
{
    public sealed class IMusicHeadInvoker
    {
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicHead;
        private const int GET_TYPE = 0;

        public IMusicHeadInvoker() { }

        public MusicHeadType GetType(EngineObject target)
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
                // -1 is the failure value and passes the engine handle to Library.GetError; any
                // other integer is cast to MusicHeadType without a range check.
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                return (MusicHeadType)result;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetTypeD(void* engine, void* target);
    }
}
