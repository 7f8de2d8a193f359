/*
 * Reads two indexed lists of input ranges from a native scratch-out object: the plain ranges and
 * the erased ranges. Each public method resolves one slot, 0 to 3, of the target's
 * IMusicScratchOut interface through Library.GetDelegateForInterfaceFunction. It calls that slot
 * with the engine and target handles and passes failures to Library.GetError. Both count slots
 * share one delegate type, and both item slots share another.
 */
using System;
using com.gardetix.impl.engine;
using com.gardetix.engine;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.music
{

    public sealed class IMusicScratchOutInvoker
    {

        /// <summary>
        /// Count functions return an int in which -1 marks failure.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe private delegate int GetInputRangeCountD(void *engine, void *target);
        /// <summary>
        /// Item functions write into a caller-supplied voMusicInputRange through the pointer and
        /// return false, marshalled as one byte, on failure.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool GetInputRangeAtD(void *engine, void *target, uint index, voMusicInputRange *range);
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicScratchOut;
        /// <summary>
        /// Slot positions within the interface: the plain pair takes 0 and 1, and the erased pair
        /// takes 2 and 3.
        /// </summary>
        private const int GET_INPUT_RANGE_COUNT = 0;
        private const int GET_INPUT_RANGE_AT = 1;
        private const int GET_ERASED_INPUT_RANGE_COUNT = 2;
        private const int GET_ERASED_INPUT_RANGE_AT = 3;

        public unsafe uint GetInputRangeCount(EngineObject target)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            void* engineHandle = target.Engine.NativeReference;
            void* targetHandle = target.NativeReference;
            var lpfn = Library.GetDelegateForInterfaceFunction<GetInputRangeCountD>(engineHandle, targetHandle, IFACE, GET_INPUT_RANGE_COUNT);
            int result = lpfn(engineHandle, targetHandle);
            // Only -1 counts as failure; any other value is cast straight to uint, so a native
            // count of 5 returns 5u.
            if (result == -1)
            {
                Library.GetError(engineHandle);
            }
            return (uint)result;
        }

        public unsafe voMusicInputRange GetInputRangeAt(EngineObject target, uint index)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            Engine engine = target.Engine;
            void* engineHandle = engine.NativeReference;
            void* targetHandle = target.NativeReference;
            var lpfn = Library.GetDelegateForInterfaceFunction<GetInputRangeAtD>(engineHandle, targetHandle, IFACE, GET_INPUT_RANGE_AT);
            // The struct lives on the stack and its address is handed to native code, so its field
            // layout must match what the native side writes; it is then returned by value.
            voMusicInputRange range;
            var failure = !lpfn(engineHandle, targetHandle, index, &range);
            if (failure)
            {
                Library.GetError(engineHandle);
            }
            return range;
        }

        public unsafe uint GetErasedInputRangeCount(EngineObject target)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            void* engineHandle = target.Engine.NativeReference;
            void* targetHandle = target.NativeReference;
            // The erased count has the same native signature as the plain count, so
            // GetInputRangeCountD is reused with slot 2.
            var lpfn = Library.GetDelegateForInterfaceFunction<GetInputRangeCountD>(engineHandle, targetHandle, IFACE, GET_ERASED_INPUT_RANGE_COUNT);
            int result = lpfn(engineHandle, targetHandle);
            if (result == -1)
            {
                Library.GetError(engineHandle);
            }
            return (uint)result;
        }

        public unsafe voMusicInputRange GetErasedInputRangeAt(EngineObject target, uint index)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            Engine engine = target.Engine;
            void* engineHandle = engine.NativeReference;
            void* targetHandle = target.NativeReference;
            var lpfn = Library.GetDelegateForInterfaceFunction<GetInputRangeAtD>(engineHandle, targetHandle, IFACE, GET_ERASED_INPUT_RANGE_AT);
            voMusicInputRange range;
            var failure = !lpfn(engineHandle, targetHandle, index, &range);
            if (failure)
            {
                Library.GetError(engineHandle);
            }
            return range;
        }

    }

}
