/*
 * Reads a clef's symbol, staff line and octave from the native engine. Each getter resolves its
 * VO_IMusicClef function by slot, calls it with the engine and target handles, and passes the
 * engine to Library.GetError when the result equals that getter's failure value. The symbol uses
 * -1 as failure and is cast to MusicClefSymbol. Line and octave return plain integers and use
 * Int32.MaxValue as failure instead.
 */
using com.gardetix.music;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.music
{
    public sealed class IMusicClefInvoker
    {
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicClef;
        private const int GET_SYMBOL = 0;
        private const int GET_LINE = 1;
        private const int GET_OCTAVE = 2;

        public IMusicClefInvoker() { }

        public MusicClefSymbol GetSymbol(EngineObject target)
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
                int result = f(engine__, target__);
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                return (MusicClefSymbol)result;
            }
        }

        public Int32 GetLine(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetLineD f = Library.GetDelegateForInterfaceFunction<GetLineD>(engine__, target__, IFACE, GET_LINE);
                int result = f(engine__, target__);
                // Int32.MaxValue rather than -1 is the failure value here, so a negative line such
                // as -1 passes through as an ordinary result.
                if (result == Int32.MaxValue)
                {
                    Library.GetError(engine__);
                }
                return result;
            }
        }

        public Int32 GetOctave(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetOctaveD f = Library.GetDelegateForInterfaceFunction<GetOctaveD>(engine__, target__, IFACE, GET_OCTAVE);
                int result = f(engine__, target__);
                // Same failure value as GetLine: an octave of -1 or 0 is returned as-is, and only
                // Int32.MaxValue takes the error path.
                if (result == Int32.MaxValue)
                {
                    Library.GetError(engine__);
                }
                return result;
            }
        }

        /// <summary>
        /// The three functions share one signature shape but keep separate delegate types, one for
        /// each slot.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetSymbolD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetLineD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetOctaveD(void* engine, void* target);
    }
}
