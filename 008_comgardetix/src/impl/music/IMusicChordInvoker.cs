/*
 * Wraps the native chord interface: each public method resolves one slot of the VO_IMusicChord
 * function table for the given target and calls it through a cdecl delegate. Results come back in
 * three shapes. Integers (counts, duration, beam type) use -1 to signal failure. Optional objects
 * return null for a null handle. Indexed objects send a null handle to GetError. Returned handles
 * are wrapped by EngineObjectFactory.Create with the target's own engine, so each wrapper is built
 * with the engine that produced it. The class holds only constants, and the delegate is looked up
 * again on every call.
 */
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.music
{
    public sealed class IMusicChordInvoker
    {
        /// <summary>
        /// Delegates returning void* hand back a raw native object handle, which callers wrap
        /// before returning rather than exposing the pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetAccidentalD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetArpeggiateD(void* engine, void* target);

        /// <summary>
        /// The index argument is forwarded as is; no caller in this class checks it against the
        /// matching count.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetBeamTypeAtD(void* engine, void* target, int index);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetBeamTypeCountD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetDecorationAtD(void* engine, void* target, int index);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetDecorationCountD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetDotsD(void* engine, void* target);

        /// <summary>
        /// divisions is the only argument here with a managed precondition; GetDuration rejects
        /// values below 1 before this delegate is fetched.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetDurationD(void* engine, void* target, int divisions);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetHeadD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetLedgerLineAtD(void* engine, void* target, int index);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetLedgerLineCountD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetLineD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetNoteAtD(void* engine, void* target, int index);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetNoteCountD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool GetPitchD(void* engine, void* target, ref global::com.gardetix.music.MusicPitchData data);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetStartBeamD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetStartSlurAtD(void* engine, void* target, int index);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetStartSlurCountD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetStartTieD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetStartTupletD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetStemD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetStopBeamD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetStopSlurAtD(void* engine, void* target, int index);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetStopSlurCountD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetStopTieD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetStopTupletD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetTypeD(void* engine, void* target);


		/// <summary>
		/// Every lookup in this class uses this one interface id; only the slot number below
		/// changes from method to method.
		/// </summary>
		private const int IFACE = (int)VO_MUSIC_I.VO_IMusicChord;

		/// <summary>
		/// Slots 0 to 18 are each used by exactly one method; swapping two values would call a
		/// different native function through a delegate whose shape may not fit it.
		/// </summary>
		private const int GET_DURATION = 0;
		private const int GET_STEM = 1;
		private const int GET_BEAM_TYPE_COUNT = 2;
		private const int GET_BEAM_TYPE_AT = 3;
		private const int GET_START_BEAM = 4;
		private const int GET_STOP_BEAM = 5;
		private const int GET_START_SLUR_COUNT = 6;
		private const int GET_START_SLUR_AT = 7;
		private const int GET_STOP_SLUR_COUNT = 8;
		private const int GET_STOP_SLUR_AT = 9;
		private const int GET_LEDGER_LINE_COUNT = 10;
		private const int GET_LEDGER_LINE_AT = 11;
		private const int GET_DECORATION_COUNT = 12;
		private const int GET_DECORATION_AT = 13;
		private const int GET_NOTE_COUNT = 14;
		private const int GET_NOTE_AT = 15;
		private const int GET_ARPEGGIATE = 16;
		private const int GET_START_TUPLET = 17;
		private const int GET_STOP_TUPLET = 18;

        public unsafe int GetDuration(global::com.gardetix.engine.EngineObject target, int divisions)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
			// The null check comes first, so a null target with divisions 0 raises
			// NullReferenceException, not ArgumentException; a divisions value such as 0 or -4 is
			// rejected before the engine is touched.
			if (divisions <= 0) {throw new System.ArgumentException("invalid divisions: must be > 0"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetDurationD>(engine_ref, target_ref, IFACE, GET_DURATION);
            var ret = dlg
              (engine_ref, target_ref, divisions);
            // On -1, GetError is called; if it returns, the caller still receives -1 as the
            // duration.
            if (ret == -1)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            return ret;
        }

        public unsafe global::com.gardetix.music.MusicStem GetStem(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetStemD>(engine_ref, target_ref, IFACE, GET_STEM);
            var ret = dlg
              (engine_ref, target_ref);
            // GetError runs with false on every call, after the native call and before the null
            // test, so it runs whether or not a handle came back.
            global::com.gardetix.impl.engine.Library.GetError(engine_ref, false);
            // A null handle is returned as null here instead of going through the failure path the
            // indexed getters use.
            if (ret == null) 
                return null;
            // The factory gets the engine object taken from the target, not the raw handle, and
            // its result is cast to MusicStem; a wrapper of any other class would make that cast
            // throw InvalidCastException.
            return (global::com.gardetix.music.MusicStem)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, ret);
        }

        /// <summary>
        /// Count getters share the -1 convention; a count of 0 is an ordinary result and triggers
        /// no error handling.
        /// </summary>
        public unsafe int GetBeamTypeCount(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetBeamTypeCountD>(engine_ref, target_ref, IFACE, GET_BEAM_TYPE_COUNT);
            var ret = dlg
              (engine_ref, target_ref);
            if (ret == -1)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            return ret;
        }

        public unsafe global::com.gardetix.music.MusicBeamType GetBeamTypeAt(global::com.gardetix.engine.EngineObject target, int index)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetBeamTypeAtD>(engine_ref, target_ref, IFACE, GET_BEAM_TYPE_AT);
            var ret = dlg
              (engine_ref, target_ref, index);
            // -1 goes to GetError; if that returns, -1 is cast to MusicBeamType like any other
            // value, with no range check.
            if (ret == -1)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            return (global::com.gardetix.music.MusicBeamType)ret;
        }

        /// <summary>
        /// GetStartBeam and GetStopBeam differ only in slot, 4 against 5, and both turn a null
        /// handle into a null result.
        /// </summary>
        public unsafe global::com.gardetix.music.MusicBeam GetStartBeam(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetStartBeamD>(engine_ref, target_ref, IFACE, GET_START_BEAM);
            var ret = dlg
              (engine_ref, target_ref);
            // As in GetStem, the error check with false runs before the null test.
            global::com.gardetix.impl.engine.Library.GetError(engine_ref, false);
            if (ret == null) 
                return null;
            // The returned handle is wrapped with the same engine as the target, then cast to
            // MusicBeam.
            return (global::com.gardetix.music.MusicBeam)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, ret);
        }

        public unsafe global::com.gardetix.music.MusicBeam GetStopBeam(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetStopBeamD>(engine_ref, target_ref, IFACE, GET_STOP_BEAM);
            var ret = dlg
              (engine_ref, target_ref);
            global::com.gardetix.impl.engine.Library.GetError(engine_ref, false);
            if (ret == null) 
                return null;
            return (global::com.gardetix.music.MusicBeam)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, ret);
        }

        /// <summary>
        /// Same shape as the other count getters, reading slot 6; 0 and positive results pass
        /// straight through.
        /// </summary>
        public unsafe int GetStartSlurCount(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetStartSlurCountD>(engine_ref, target_ref, IFACE, GET_START_SLUR_COUNT);
            var ret = dlg
              (engine_ref, target_ref);
            if (ret == -1)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            return ret;
        }

        /// <summary>
        /// The index is not compared with GetStartSlurCount here; the native side alone decides
        /// what an index means.
        /// </summary>
        public unsafe global::com.gardetix.music.MusicSlur GetStartSlurAt(global::com.gardetix.engine.EngineObject target, int index)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetStartSlurAtD>(engine_ref, target_ref, IFACE, GET_START_SLUR_AT);
            var ret = dlg
              (engine_ref, target_ref, index);
            // Unlike the optional getters, a null handle here is taken as failure and sent to
            // GetError with its default arguments.
            if (ret == null)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            // The handle is wrapped with the target's engine and cast to MusicSlur.
            return (global::com.gardetix.music.MusicSlur)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, ret);
        }

        /// <summary>
        /// Slot 8 mirrors GetStartSlurCount; -1 signals failure and goes to GetError.
        /// </summary>
        public unsafe int GetStopSlurCount(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetStopSlurCountD>(engine_ref, target_ref, IFACE, GET_STOP_SLUR_COUNT);
            var ret = dlg
              (engine_ref, target_ref);
            if (ret == -1)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            return ret;
        }

        /// <summary>
        /// Pairs with GetStopSlurCount the way GetStartSlurAt pairs with GetStartSlurCount,
        /// differing only in slot, 9 against 7.
        /// </summary>
        public unsafe global::com.gardetix.music.MusicSlur GetStopSlurAt(global::com.gardetix.engine.EngineObject target, int index)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetStopSlurAtD>(engine_ref, target_ref, IFACE, GET_STOP_SLUR_AT);
            var ret = dlg
              (engine_ref, target_ref, index);
            // A null handle is treated as failure, as in the other indexed getters.
            if (ret == null)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            return (global::com.gardetix.music.MusicSlur)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, ret);
        }

        /// <summary>
        /// Slot 10; like every count getter it returns the native int directly once the -1 check
        /// has run.
        /// </summary>
        public unsafe int GetLedgerLineCount(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetLedgerLineCountD>(engine_ref, target_ref, IFACE, GET_LEDGER_LINE_COUNT);
            var ret = dlg
              (engine_ref, target_ref);
            if (ret == -1)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            return ret;
        }

        /// <summary>
        /// Same indexed pattern as the slur getters, reading slot 11 and wrapping the handle as
        /// MusicLedgerLine.
        /// </summary>
        public unsafe global::com.gardetix.music.MusicLedgerLine GetLedgerLineAt(global::com.gardetix.engine.EngineObject target, int index)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetLedgerLineAtD>(engine_ref, target_ref, IFACE, GET_LEDGER_LINE_AT);
            var ret = dlg
              (engine_ref, target_ref, index);
            // Null here goes to GetError rather than yielding a null result.
            if (ret == null)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            return (global::com.gardetix.music.MusicLedgerLine)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, ret);
        }

        /// <summary>
        /// Slot 12; -1 goes to GetError, other values are returned as the count.
        /// </summary>
        public unsafe int GetDecorationCount(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetDecorationCountD>(engine_ref, target_ref, IFACE, GET_DECORATION_COUNT);
            var ret = dlg
              (engine_ref, target_ref);
            if (ret == -1)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            return ret;
        }

        /// <summary>
        /// Indexed getter on slot 13; the index reaches the native function unchecked.
        /// </summary>
        public unsafe global::com.gardetix.music.MusicDecoration GetDecorationAt(global::com.gardetix.engine.EngineObject target, int index)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetDecorationAtD>(engine_ref, target_ref, IFACE, GET_DECORATION_AT);
            var ret = dlg
              (engine_ref, target_ref, index);
            // A null handle is routed to GetError before the factory call.
            if (ret == null)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            return (global::com.gardetix.music.MusicDecoration)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, ret);
        }

        /// <summary>
        /// Slot 14; returns the native count, with -1 sent to GetError.
        /// </summary>
        public unsafe int GetNoteCount(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetNoteCountD>(engine_ref, target_ref, IFACE, GET_NOTE_COUNT);
            var ret = dlg
              (engine_ref, target_ref);
            if (ret == -1)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            return ret;
        }

        /// <summary>
        /// Indexed getter on slot 15; the target's engine is reused so the wrapper is built with
        /// the engine that returned the handle.
        /// </summary>
        public unsafe global::com.gardetix.music.MusicNote GetNoteAt(global::com.gardetix.engine.EngineObject target, int index)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetNoteAtD>(engine_ref, target_ref, IFACE, GET_NOTE_AT);
            var ret = dlg
              (engine_ref, target_ref, index);
            // A null handle is routed to GetError, as with every indexed getter here.
            if (ret == null)
                global::com.gardetix.impl.engine.Library.GetError(engine_ref);
            return (global::com.gardetix.music.MusicNote)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, ret);
        }

        /// <summary>
        /// Optional getter on slot 16: error check with false first, then null is returned as null.
        /// </summary>
        public unsafe global::com.gardetix.music.MusicArpeggiate GetArpeggiate(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetArpeggiateD>(engine_ref, target_ref, IFACE, GET_ARPEGGIATE);
            var ret = dlg
              (engine_ref, target_ref);
            global::com.gardetix.impl.engine.Library.GetError(engine_ref, false);
            if (ret == null) 
                return null;
            // The non-null handle is wrapped and cast to MusicArpeggiate.
            return (global::com.gardetix.music.MusicArpeggiate)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, ret);
        }

        /// <summary>
        /// GetStartTuplet and GetStopTuplet share this optional-object pattern, differing only in
        /// slot, 17 against 18.
        /// </summary>
        public unsafe global::com.gardetix.music.MusicTuplet GetStartTuplet(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetStartTupletD>(engine_ref, target_ref, IFACE, GET_START_TUPLET);
            var ret = dlg
              (engine_ref, target_ref);
            // The error check with false runs before the null test, matching the other optional
            // getters.
            global::com.gardetix.impl.engine.Library.GetError(engine_ref, false);
            if (ret == null) 
                return null;
            return (global::com.gardetix.music.MusicTuplet)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, ret);
        }

        /// <summary>
        /// Slot 18 is the last constant; like GetStartTuplet it returns null for a null handle.
        /// </summary>
        public unsafe global::com.gardetix.music.MusicTuplet GetStopTuplet(global::com.gardetix.engine.EngineObject target)
        {
			if (target == null) { throw new System.NullReferenceException("invalid target: null is not allowed"); }
            var engine = target.Engine;
            var engine_ref = engine.NativeReference;
            var target_ref = target.NativeReference;

            var dlg = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetStopTupletD>(engine_ref, target_ref, IFACE, GET_STOP_TUPLET);
            var ret = dlg
              (engine_ref, target_ref);
            // GetError runs with false whether or not a handle came back.
            global::com.gardetix.impl.engine.Library.GetError(engine_ref, false);
            if (ret == null) 
                return null;
            // The wrapper is built with the target's engine and cast to MusicTuplet.
            return (global::com.gardetix.music.MusicTuplet)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, ret);
        }
    }
}
