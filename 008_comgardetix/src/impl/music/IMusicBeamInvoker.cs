/*
 * Answers three integer queries on a native beam object by looking up functions in the engine's
 * beam interface table and calling them through cdecl delegates. Each public method rejects a null
 * target, then takes the native engine handle from the target's own Engine. It resolves the
 * function by interface id and slot, calls it with both handles, and sends the -1 sentinel to
 * Library.GetError. The class holds only constants, so calls share no state and can come in any
 * order.
 */
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.music
{
    public sealed class IMusicBeamInvoker
    {
        /// <summary>
        /// These delegate shapes must match the native signatures: cdecl, two raw handles in and an
        /// int out; the marshaller cannot detect a mismatch.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetLeftCountD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetPlacementD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetRightCountD(void* engine, void* target);


		private const int IFACE = (int)VO_MUSIC_I.VO_IMusicBeam;

		/// <summary>
		/// Each slot number picks the entry inside the IFACE table, so it must stay paired with the
		/// delegate type its method uses.
		/// </summary>
		private const int GET_PLACEMENT = 0;
		private const int GET_LEFT_COUNT = 1;
		private const int GET_RIGHT_COUNT = 2;

        public unsafe global::com.gardetix.music.MusicPlacement GetPlacement(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetPlacementD>(engine_ref, target_ref, IFACE, GET_PLACEMENT);
            var ret = dlg
              (engine_ref, target_ref);
            // -1 is the failure sentinel; if GetError returns, the caller still receives -1.
            if (ret == -1)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            // The raw int is cast to MusicPlacement with no range check, so any native value
            // reaches the caller unchanged.
            return (global::com.gardetix.music.MusicPlacement)ret;
        }

        public unsafe int GetLeftCount(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetLeftCountD>(engine_ref, target_ref, IFACE, GET_LEFT_COUNT);
            var ret = dlg
              (engine_ref, target_ref);
            if (ret == -1)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            return ret;
        }

        public unsafe int GetRightCount(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetRightCountD>(engine_ref, target_ref, IFACE, GET_RIGHT_COUNT);
            var ret = dlg
              (engine_ref, target_ref);
            if (ret == -1)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            return ret;
        }
    }
}
