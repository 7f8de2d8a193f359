/*
 * Returns how many dots a native object carries by calling the VO_IMusicDots function in slot 0
 * with the engine and target handles.
 */
using com.gardetix.music;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.music
{
    public sealed class IMusicDotsInvoker
    {
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicDots;
        private const int GET_COUNT = 0;

        public IMusicDotsInvoker() { }

        public Int32 GetCount(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetCountD f = Library.GetDelegateForInterfaceFunction<GetCountD>(engine__, target__, IFACE, GET_COUNT);
                int result = f(engine__, target__);
                // -1 is the failure value and goes to Library.GetError; 0 and positive counts are
                // returned unchanged as a plain Int32, with no enum cast.
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                return result;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetCountD(void* engine, void* target);
    }
}
