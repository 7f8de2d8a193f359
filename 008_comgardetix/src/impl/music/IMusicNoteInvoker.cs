/*
 * Wraps the native note interface for managed callers. Each public method takes an EngineObject
 * and looks up one function of that interface through Library.GetDelegateForInterfaceFunction,
 * using IFACE and a slot number. It then calls that function with the engine's and the target's
 * native pointers. Results come back in one of three forms: an int cast to an enum or returned as
 * a count or value, a struct filled through a ref parameter, or a raw pointer turned into a
 * managed wrapper by EngineObjectFactory.Create. Each method recognises failure by its own
 * sentinel (-1, int.MaxValue, a null pointer or a false status) and hands it to Library.GetError,
 * and the class keeps no state of its own.
 */
using System;
using System.Runtime.InteropServices;

using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.music;

namespace com.gardetix.impl.music
{
	/// <exclude/>
	public sealed class IMusicNoteInvoker
	{
		/// <summary>
		/// Interface id shared by every call in this class. Together with one of the slot numbers
		/// below, it selects the native function. Each GET_ value must therefore stay in step with
		/// the delegate type it is fetched with, such as GET_PITCH with GetPitchD; otherwise a
		/// method would call a different function through a mismatched signature.
		/// </summary>
		private const int IFACE = (int)VO_MUSIC_I.VO_IMusicNote;
		private const int GET_TYPE = 0;
		private const int GET_PITCH = 1;
		private const int GET_DURATION = 2;
		private const int GET_LINE = 3;
		private const int GET_HEAD = 4;
		private const int GET_STEM = 5;
		private const int GET_ACCIDENTAL = 6;
		private const int GET_DOTS = 7;
		/// <summary>
		/// Collections are exposed as a count slot followed by an indexed slot: 8/9, 14/15, 16/17,
		/// 18/19 and 20/21.
		/// </summary>
		private const int GET_BEAM_TYPE_COUNT = 8;
		private const int GET_BEAM_TYPE_AT = 9;
		private const int GET_START_BEAM = 10;
		private const int GET_STOP_BEAM = 11;
		private const int GET_START_TIE = 12;
		private const int GET_STOP_TIE = 13;
		private const int GET_START_SLUR_COUNT = 14;
		private const int GET_START_SLUR_AT = 15;
		private const int GET_STOP_SLUR_COUNT = 16;
		private const int GET_STOP_SLUR_AT = 17;
		private const int GET_LEDGER_LINE_COUNT = 18;
		private const int GET_LEDGER_LINE_AT = 19;
		private const int GET_DECORATION_COUNT = 20;
		private const int GET_DECORATION_AT = 21;
		private const int GET_START_TUPLET = 22;
		private const int GET_STOP_TUPLET = 23;
		private const int GET_TIME_MODIFICATION = 24;

		/// <summary>
		/// No fields are set; the target is passed to every method instead, so one instance can
		/// serve any number of notes and engines.
		/// </summary>
		public IMusicNoteInvoker()
		{
		}

		/// <summary>
		/// The native int is cast straight to MusicNoteType, with -1 reserved as the failure
		/// marker, so the enum's numbering has to match the native one.
		/// </summary>
		public MusicNoteType GetType(EngineObject target)
		{
			// The null check comes before any pointer is read, because target.Engine would
			// otherwise dereference null. Callers that catch by type must catch
			// NullReferenceException here, not ArgumentNullException.
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			
			unsafe
			{
				// The engine pointer is used three times: for the delegate lookup, for the call
				// itself, and as the argument to Library.GetError on failure.
				void * _pEngine = target.Engine.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetTypeD>(_pEngine, _pTarget, IFACE, GET_TYPE);

				int nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == -1) Library.GetError(_pEngine);

				// The cast is unchecked, so any int other than -1 becomes a MusicNoteType, whether
				// or not it names a defined member.
				var returnValue_ = (MusicNoteType) nativeCallReturnValue_;
				return returnValue_;
			}			
		}

		/// <summary>
		/// The pitch comes back in a struct that the native function fills through a ref parameter.
		/// The bool return is only a success flag, not part of the data.
		/// </summary>
		public MusicPitchData GetPitch(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			
			unsafe
			{
				void * _pEngine = target.Engine.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetPitchD>(_pEngine, _pTarget, IFACE, GET_PITCH);

				// Starting from the default struct means a fully initialised value exists before
				// the call. On a false status, Library.GetError is called before that struct is
				// returned.
				MusicPitchData returnValue_ = default(MusicPitchData);
				bool nativeCallStatus_ = deleg(_pEngine, _pTarget, ref returnValue_);
				// throw exception only if the actual function call failed.  
				if (!nativeCallStatus_) Library.GetError(_pEngine);

				return returnValue_;
			}			
		}

		/// <summary>
		/// divisions is forwarded unchanged to the native function and its int result is returned
		/// as it is, with -1 treated as failure.
		/// </summary>
		public int GetDuration(EngineObject target, int divisions)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			// Zero or negative divisions are refused before any native call. For example,
			// GetDuration(note, 0) throws ArgumentException and the delegate is never fetched.
			if (divisions <= 0) throw new System.ArgumentException("invalid divisions: must be > 0");
			
			unsafe
			{
				void * _pEngine = target.Engine.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetDurationD>(_pEngine, _pTarget, IFACE, GET_DURATION);

				int nativeCallReturnValue_ = deleg(_pEngine, _pTarget, divisions);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == -1) Library.GetError(_pEngine);

				var returnValue_ = nativeCallReturnValue_;
				return returnValue_;
			}			
		}

		/// <summary>
		/// Unlike the other int getters, this one marks failure with int.MaxValue. -1 and other
		/// negative results are therefore ordinary values: a native result of -2 comes back as -2
		/// with no error handling.
		/// </summary>
		public int GetLine(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			
			unsafe
			{
				void * _pEngine = target.Engine.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetLineD>(_pEngine, _pTarget, IFACE, GET_LINE);

				int nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == int.MaxValue) Library.GetError(_pEngine);

				var returnValue_ = nativeCallReturnValue_;
				return returnValue_;
			}			
		}

		/// <summary>
		/// The head is treated as required, so a null pointer is routed to Library.GetError. The
		/// stem, accidental, dots, start/stop beam, tie and tuplet getters instead return null for
		/// a missing part.
		/// </summary>
		public MusicHead GetHead(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			// The managed engine wrapper is kept in a local because EngineObjectFactory.Create
			// needs it, not just its native pointer, to build the result.
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetHeadD>(_pEngine, _pTarget, IFACE, GET_HEAD);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == null) Library.GetError(_pEngine);

				// The factory result is cast to MusicHead. If the object created is of an
				// unrelated type, the cast throws InvalidCastException.
				var returnValue_ = (MusicHead) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		/// <summary>
		/// Optional part: a null pointer means the note has no stem, and null is returned.
		/// </summary>
		public MusicStem GetStem(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetStemD>(_pEngine, _pTarget, IFACE, GET_STEM);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				Library.GetError(_pEngine, false);

				// Library.GetError is called with false on every call, before this check, not only
				// when the pointer is null. Null itself is then taken as absence rather than
				// failure.
				if (nativeCallReturnValue_ == null) return null;
				var returnValue_ = (MusicStem) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		/// <summary>
		/// Same optional pattern as GetStem: null when the note carries no accidental.
		/// </summary>
		public MusicAccidental GetAccidental(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetAccidentalD>(_pEngine, _pTarget, IFACE, GET_ACCIDENTAL);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				Library.GetError(_pEngine, false);

				if (nativeCallReturnValue_ == null) return null;
				var returnValue_ = (MusicAccidental) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		/// <summary>
		/// Same optional pattern as GetStem: null when the note has no dots object.
		/// </summary>
		public MusicDots GetDots(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetDotsD>(_pEngine, _pTarget, IFACE, GET_DOTS);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				Library.GetError(_pEngine, false);

				if (nativeCallReturnValue_ == null) return null;
				var returnValue_ = (MusicDots) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		/// <summary>
		/// 0 is an ordinary count here; only -1 marks failure.
		/// </summary>
		public int GetBeamTypeCount(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			
			unsafe
			{
				void * _pEngine = target.Engine.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetBeamTypeCountD>(_pEngine, _pTarget, IFACE, GET_BEAM_TYPE_COUNT);

				int nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == -1) Library.GetError(_pEngine);

				var returnValue_ = nativeCallReturnValue_;
				return returnValue_;
			}			
		}

		/// <summary>
		/// Nothing here checks index against GetBeamTypeCount. The native int is cast to
		/// MusicBeamType, with -1 treated as failure.
		/// </summary>
		public MusicBeamType GetBeamTypeAt(EngineObject target, int index)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetBeamTypeAtD>(_pEngine, _pTarget, IFACE, GET_BEAM_TYPE_AT);

				int nativeCallReturnValue_ = deleg(_pEngine, _pTarget, index);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == -1) Library.GetError(_pEngine);

				var returnValue_ = (MusicBeamType) nativeCallReturnValue_;
				return returnValue_;
			}			
		}

		/// <summary>
		/// Beam starting at this note, or null if there is none. GetStopBeam below is identical
		/// apart from its slot and the end of the beam it reports.
		/// </summary>
		public MusicBeam GetStartBeam(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetStartBeamD>(_pEngine, _pTarget, IFACE, GET_START_BEAM);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				Library.GetError(_pEngine, false);

				if (nativeCallReturnValue_ == null) return null;
				var returnValue_ = (MusicBeam) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		public MusicBeam GetStopBeam(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetStopBeamD>(_pEngine, _pTarget, IFACE, GET_STOP_BEAM);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				Library.GetError(_pEngine, false);

				if (nativeCallReturnValue_ == null) return null;
				var returnValue_ = (MusicBeam) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		/// <summary>
		/// Start and stop ties follow the optional pattern, each through its own slot, so a note
		/// without a tie yields null rather than an error.
		/// </summary>
		public MusicTie GetStartTie(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetStartTieD>(_pEngine, _pTarget, IFACE, GET_START_TIE);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				Library.GetError(_pEngine, false);

				if (nativeCallReturnValue_ == null) return null;
				var returnValue_ = (MusicTie) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		public MusicTie GetStopTie(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetStopTieD>(_pEngine, _pTarget, IFACE, GET_STOP_TIE);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				Library.GetError(_pEngine, false);

				if (nativeCallReturnValue_ == null) return null;
				var returnValue_ = (MusicTie) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		/// <summary>
		/// Count of slurs starting at this note; 0 is a normal result and -1 marks failure.
		/// </summary>
		public int GetStartSlurCount(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			
			unsafe
			{
				void * _pEngine = target.Engine.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetStartSlurCountD>(_pEngine, _pTarget, IFACE, GET_START_SLUR_COUNT);

				int nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == -1) Library.GetError(_pEngine);

				var returnValue_ = nativeCallReturnValue_;
				return returnValue_;
			}			
		}

		/// <summary>
		/// Unlike the start/stop beam and tie getters, an indexed slur is required. A null pointer
		/// goes to Library.GetError before the pointer is handed to EngineObjectFactory.Create.
		/// </summary>
		public MusicSlur GetStartSlurAt(EngineObject target, int index)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetStartSlurAtD>(_pEngine, _pTarget, IFACE, GET_START_SLUR_AT);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget, index);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == null) Library.GetError(_pEngine);

				var returnValue_ = (MusicSlur) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		/// <summary>
		/// Mirrors GetStartSlurCount for slurs ending at this note, using slot 16.
		/// </summary>
		public int GetStopSlurCount(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			
			unsafe
			{
				void * _pEngine = target.Engine.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetStopSlurCountD>(_pEngine, _pTarget, IFACE, GET_STOP_SLUR_COUNT);

				int nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == -1) Library.GetError(_pEngine);

				var returnValue_ = nativeCallReturnValue_;
				return returnValue_;
			}			
		}

		/// <summary>
		/// index is passed to the native function unchecked; a null result is treated as failure,
		/// as in GetStartSlurAt.
		/// </summary>
		public MusicSlur GetStopSlurAt(EngineObject target, int index)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetStopSlurAtD>(_pEngine, _pTarget, IFACE, GET_STOP_SLUR_AT);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget, index);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == null) Library.GetError(_pEngine);

				var returnValue_ = (MusicSlur) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		/// <summary>
		/// Ledger line count, with -1 as the failure marker.
		/// </summary>
		public int GetLedgerLineCount(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			
			unsafe
			{
				void * _pEngine = target.Engine.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetLedgerLineCountD>(_pEngine, _pTarget, IFACE, GET_LEDGER_LINE_COUNT);

				int nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == -1) Library.GetError(_pEngine);

				var returnValue_ = nativeCallReturnValue_;
				return returnValue_;
			}			
		}

		/// <summary>
		/// Indexed ledger lines are required objects: a null pointer is routed to Library.GetError
		/// rather than returned as null.
		/// </summary>
		public MusicLedgerLine GetLedgerLineAt(EngineObject target, int index)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetLedgerLineAtD>(_pEngine, _pTarget, IFACE, GET_LEDGER_LINE_AT);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget, index);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == null) Library.GetError(_pEngine);

				var returnValue_ = (MusicLedgerLine) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		/// <summary>
		/// Decoration count; 0 means none and -1 marks failure.
		/// </summary>
		public int GetDecorationCount(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			
			unsafe
			{
				void * _pEngine = target.Engine.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetDecorationCountD>(_pEngine, _pTarget, IFACE, GET_DECORATION_COUNT);

				int nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == -1) Library.GetError(_pEngine);

				var returnValue_ = nativeCallReturnValue_;
				return returnValue_;
			}			
		}

		/// <summary>
		/// Same required, indexed pattern as GetLedgerLineAt, using slot 21.
		/// </summary>
		public MusicDecoration GetDecorationAt(EngineObject target, int index)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetDecorationAtD>(_pEngine, _pTarget, IFACE, GET_DECORATION_AT);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget, index);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == null) Library.GetError(_pEngine);

				var returnValue_ = (MusicDecoration) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		/// <summary>
		/// Tuplets are optional: start and stop each return null when the note does not begin or
		/// end one.
		/// </summary>
		public MusicTuplet GetStartTuplet(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetStartTupletD>(_pEngine, _pTarget, IFACE, GET_START_TUPLET);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				Library.GetError(_pEngine, false);

				if (nativeCallReturnValue_ == null) return null;
				var returnValue_ = (MusicTuplet) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		public MusicTuplet GetStopTuplet(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetStopTupletD>(_pEngine, _pTarget, IFACE, GET_STOP_TUPLET);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				Library.GetError(_pEngine, false);

				if (nativeCallReturnValue_ == null) return null;
				var returnValue_ = (MusicTuplet) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		/// <summary>
		/// Returns a nullable struct filled through ref. Its type field carries a one-based offset:
		/// 0 means there is no time modification and yields null, and any other value is shifted
		/// down by one into the managed numbering.
		/// </summary>
		public Nullable<MusicTimeModificationData> GetTimeModification(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetTimeModificationD>(_pEngine, _pTarget, IFACE, GET_TIME_MODIFICATION);

				MusicTimeModificationData returnValue_ = default(MusicTimeModificationData);
				bool nativeCallStatus_ = deleg(_pEngine, _pTarget, ref returnValue_);
				// throw exception only if the actual function call failed.  
				if (!nativeCallStatus_) Library.GetError(_pEngine, false);

				// This check runs even after a false status, since Library.GetError is called with
				// false here. For example, native type 0 returns null, type 1 returns a struct
				// whose type is 0, and type 3 one whose type is 2.
				if (returnValue_.type == 0) return null;
				// Decrementing only after the zero check keeps type from going negative.
				returnValue_.type--;
				return returnValue_; 
			}			
		}

		/// <summary>
		/// Each delegate mirrors one native function: Cdecl convention, engine and target pointers
		/// first, then any index, divisions or ref struct argument. The signature must match the
		/// native one exactly, or the call reads wrong arguments or results.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetTypeD(void * engine, void * target);

		/// <summary>
		/// The ref parameter lets the native code fill the caller's MusicPitchData, so the struct's
		/// layout has to match the native one.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool GetPitchD(void * engine, void * target, ref MusicPitchData data);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetDurationD(void * engine, void * target, int divisions);

		/// <summary>
		/// A plain int like GetTypeD. The int.MaxValue failure convention lives in GetLine, not in
		/// the signature.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetLineD(void * engine, void * target);

		/// <summary>
		/// Pointer-returning delegates give back raw native objects, which the calling method wraps
		/// with EngineObjectFactory.Create or maps to null.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetHeadD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetStemD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetAccidentalD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetDotsD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetBeamTypeCountD(void * engine, void * target);

		/// <summary>
		/// Index-taking delegates pass the caller's int through unchanged, with no range check on
		/// the managed side.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetBeamTypeAtD(void * engine, void * target, int index);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetStartBeamD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetStopBeamD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetStartTieD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetStopTieD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetStartSlurCountD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetStartSlurAtD(void * engine, void * target, int index);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetStopSlurCountD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetStopSlurAtD(void * engine, void * target, int index);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetLedgerLineCountD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetLedgerLineAtD(void * engine, void * target, int index);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetDecorationCountD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetDecorationAtD(void * engine, void * target, int index);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetStartTupletD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetStopTupletD(void * engine, void * target);

		/// <summary>
		/// Like GetPitchD, this boolean return is marshalled as the native one-byte boolean (U1).
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool GetTimeModificationD(void * engine, void * target, ref MusicTimeModificationData data);

	}
}
