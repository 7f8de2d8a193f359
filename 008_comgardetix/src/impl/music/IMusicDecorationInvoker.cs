/*
 * Reads a decoration's symbol and placement from the native engine. Both getters resolve a
 * VO_IMusicDecoration function by slot and call it with the engine and target handles. They treat
 * -1 as failure by passing the engine handle to Library.GetError, then cast the integer to the
 * matching enum.
 */
using com.gardetix.music;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.music
{
    public sealed class IMusicDecorationInvoker
    {
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicDecoration;
        private const int GET_SYMBOL = 0;
        private const int GET_PLACEMENT = 1;

        public IMusicDecorationInvoker() { }

        public MusicDecorationSymbol GetSymbol(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetSymbolD f = Library.GetDelegateForInterfaceFunction<GetSymbolD>(engine__, target__, IFACE, GET_SYMBOL);
                // The cast has no range check, so a native value with no named
                // MusicDecorationSymbol member still becomes an enum value.
                int result = f(engine__, target__);
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                return (MusicDecorationSymbol)result;
            }
        }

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
                // Placement sits in slot 1 here, while the slur interface reads it from slot 0;
                // both results are cast to MusicPlacement.
                int result = f(engine__, target__);
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                return (MusicPlacement)result;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetSymbolD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetPlacementD(void* engine, void* target);
    }
}
