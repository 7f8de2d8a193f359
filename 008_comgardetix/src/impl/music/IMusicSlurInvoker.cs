/*
 * Reads a slur's placement by calling the VO_IMusicSlur function in slot 0 with the engine and
 * target handles, treating -1 as failure and casting any other result to MusicPlacement.
 */
using com.gardetix.music;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.music
{
    public sealed class IMusicSlurInvoker
    {
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicSlur;
        private const int GET_PLACEMENT = 0;

        public IMusicSlurInvoker() { }

        public MusicPlacement GetPlacement(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetPlacementD f = Library.GetDelegateForInterfaceFunction<GetPlacementD>(engine__, target__, IFACE, GET_PLACEMENT);
                int result = f(engine__, target__);
                // -1 passes the engine handle to Library.GetError; MusicPlacement is the same enum
                // the decoration invoker returns, read there from a different slot.
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                return (MusicPlacement)result;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetPlacementD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetTypeD(void* engine, void* target);
    }
}
