/*
 * Reads a tuplet bracket's type by resolving the VO_IMusicTupletBracket function in slot 0,
 * calling it with the engine and target handles, and casting the integer to
 * MusicTupletBracketType.
 */
using com.gardetix.music;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.music
{
    public sealed class IMusicTupletBracketInvoker
    {
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicTupletBracket;
        private const int GET_TYPE = 0;

        public IMusicTupletBracketInvoker() { }

        public MusicTupletBracketType GetType(EngineObject target)
        {
            // Checked before target.Engine is read, so a null target fails with this message
            // instead of an unlabeled dereference.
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
                // -1 is the failure value and sends the engine handle to Library.GetError.
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                return (MusicTupletBracketType)result;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetTypeD(void* engine, void* target);
    }
}
