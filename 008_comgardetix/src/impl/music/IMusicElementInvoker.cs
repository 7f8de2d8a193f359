/*
 * Lists the input ranges of a native element. GetInputRangeCount returns how many there are, and
 * GetInputRangeAt copies one voMusicInputRange out by index. The count call reports failure as -1
 * and the indexed call as a false return; in both cases the engine handle goes to
 * Library.GetError.
 */
using com.gardetix.music;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.music
{
    public sealed class IMusicElementInvoker
    {
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicElement;
        private const int GET_INPUT_RANGE_COUNT = 0;
        private const int GET_INPUT_RANGE_AT = 1;

        public IMusicElementInvoker() { }

        public Int32 GetInputRangeCount(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetInputRangeCountD f = Library.GetDelegateForInterfaceFunction<GetInputRangeCountD>(engine__, target__, IFACE, GET_INPUT_RANGE_COUNT);
                int result = f(engine__, target__);
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                return result;
            }
        }

        public voMusicInputRange GetInputRangeAt(EngineObject target, Int32 index)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            Engine engine = target.Engine;
            unsafe
            {
                void* engine__ = engine.NativeReference;
                void* target__ = target.NativeReference;
                GetInputRangeAtD f = Library.GetDelegateForInterfaceFunction<GetInputRangeAtD>(engine__, target__, IFACE, GET_INPUT_RANGE_AT);
                // Uninitialized struct whose address is passed to the native function, which
                // writes the range into it; returning it by value gives the caller a copy, not a
                // reference into engine memory.
                voMusicInputRange range;
                bool result = f(engine__, target__, index, &range);
                if (!result)
                {
                    Library.GetError(engine__);
                }
                return range;
            }
        }

        /// <summary>
        /// U1 marshals the return as a one-byte boolean; without it, default bool return marshaling
        /// would read four bytes.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool GetInputRangeAtD(void* engine, void* target, Int32 index, voMusicInputRange* range);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetInputRangeCountD(void* engine, void* target);
    }
}
