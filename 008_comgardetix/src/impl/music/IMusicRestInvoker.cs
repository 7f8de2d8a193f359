/*
 * Reads the properties of a native music rest. Each getter looks up one function slot of the rest
 * interface and calls it through a Cdecl delegate. Most getters pass a slot constant to one of
 * three helpers, chosen by result shape: GetInt treats -1 as failure, GetObjectAt treats a null
 * pointer as failure, and GetOptionalObject treats null as absence. GetDuration needs an extra
 * argument and GetTimeModification fills a struct by reference, so these two call their slots
 * directly. The collections (start slurs, stop slurs, decorations) are read as a Count getter
 * paired with an At getter.
 */
using System;
using System.Runtime.InteropServices;

using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.music;

namespace com.gardetix.impl.music
{
	/// <summary>
	/// Wraps the native rest interface. The function indices follow the order of MusicRest's
	/// members, as the note and chord interfaces follow MusicNote's and MusicChord's.
	/// </summary>
	public sealed class IMusicRestInvoker
	{
		private const int IFACE = (int)VO_MUSIC_I.VO_IMusicRest;
		/// <summary>
		/// Slot numbers passed with IFACE to GetDelegateForInterfaceFunction; each getter below
		/// uses exactly one of them.
		/// </summary>
		private const int GET_TYPE = 0;
		private const int GET_DURATION = 1;
		private const int GET_DOTS = 2;
		private const int GET_START_SLUR_COUNT = 3;
		private const int GET_START_SLUR_AT = 4;
		private const int GET_STOP_SLUR_COUNT = 5;
		private const int GET_STOP_SLUR_AT = 6;
		private const int GET_DECORATION_COUNT = 7;
		private const int GET_DECORATION_AT = 8;
		private const int GET_START_TUPLET = 9;
		private const int GET_STOP_TUPLET = 10;
		private const int GET_TIME_MODIFICATION = 11;

		public IMusicRestInvoker()
		{
		}

		/// <summary>
		/// This overload takes a parameter, so it sits beside object.GetType() rather than
		/// replacing it; the native int is cast straight onto MusicRestType.
		/// </summary>
		public MusicRestType GetType(EngineObject target)
		{
			return (MusicRestType)GetInt(target, GET_TYPE);
		}

		public int GetDuration(EngineObject target, int divisions)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			// Checked in managed code, so a zero or negative divisions never reaches the native
			// call.
			if (divisions <= 0) throw new ArgumentException("invalid divisions: must be > 0");
			unsafe
			{
				void* _pEngine = target.Engine.NativeReference;
				void* _pTarget = target.NativeReference;
				var deleg = Library.GetDelegateForInterfaceFunction<GetDurationD>(_pEngine, _pTarget, IFACE, GET_DURATION);
				int result = deleg(_pEngine, _pTarget, divisions);
				// Same -1 convention as GetInt; it needs its own delegate only because of the
				// divisions argument.
				if (result == -1) Library.GetError(_pEngine);
				return result;
			}
		}

		/// <summary>
		/// Null when the rest has no dots.
		/// </summary>
		public MusicDots GetDots(EngineObject target)
		{
			return (MusicDots)GetOptionalObject(target, GET_DOTS);
		}

		public int GetStartSlurCount(EngineObject target)
		{
			return GetInt(target, GET_START_SLUR_COUNT);
		}

		public MusicSlur GetStartSlurAt(EngineObject target, int index)
		{
			// The helper returns an EngineObject built by EngineObjectFactory; this cast throws
			// InvalidCastException if the factory yields some type other than MusicSlur.
			return (MusicSlur)GetObjectAt(target, GET_START_SLUR_AT, index);
		}

		public int GetStopSlurCount(EngineObject target)
		{
			return GetInt(target, GET_STOP_SLUR_COUNT);
		}

		public MusicSlur GetStopSlurAt(EngineObject target, int index)
		{
			return (MusicSlur)GetObjectAt(target, GET_STOP_SLUR_AT, index);
		}

		public int GetDecorationCount(EngineObject target)
		{
			return GetInt(target, GET_DECORATION_COUNT);
		}

		public MusicDecoration GetDecorationAt(EngineObject target, int index)
		{
			return (MusicDecoration)GetObjectAt(target, GET_DECORATION_AT, index);
		}

		/// <summary>
		/// Null when no tuplet starts (or stops) on this rest.
		/// </summary>
		public MusicTuplet GetStartTuplet(EngineObject target)
		{
			return (MusicTuplet)GetOptionalObject(target, GET_START_TUPLET);
		}

		public MusicTuplet GetStopTuplet(EngineObject target)
		{
			return (MusicTuplet)GetOptionalObject(target, GET_STOP_TUPLET);
		}

		/// <summary>
		/// As for notes: a native type of zero means no time modification (null), any other is
		/// shifted down by one onto MusicTimeModificationType.
		/// </summary>
		public MusicTimeModificationData? GetTimeModification(EngineObject target)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			unsafe
			{
				void* _pEngine = target.Engine.NativeReference;
				void* _pTarget = target.NativeReference;
				var deleg = Library.GetDelegateForInterfaceFunction<GetTimeModificationD>(_pEngine, _pTarget, IFACE, GET_TIME_MODIFICATION);
				// Starts zeroed, so if the native call leaves it untouched, type stays 0 and the
				// result is null.
				MusicTimeModificationData data = default(MusicTimeModificationData);
				if (!deleg(_pEngine, _pTarget, ref data)) Library.GetError(_pEngine, false);
				// Worked example: native type 0 returns null; native type 2 is decremented and
				// returned as 1.
				if (data.type == 0) return null;
				data.type--;
				return data;
			}
		}

		/// <summary>
		/// Int results: -1 is the failure sentinel.
		/// </summary>
		private static int GetInt(EngineObject target, int function)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			unsafe
			{
				void* _pEngine = target.Engine.NativeReference;
				void* _pTarget = target.NativeReference;
				var deleg = Library.GetDelegateForInterfaceFunction<GetIntD>(_pEngine, _pTarget, IFACE, function);
				int result = deleg(_pEngine, _pTarget);
				// A -1 result is reported to Library.GetError before being returned unchanged.
				if (result == -1) Library.GetError(_pEngine);
				return result;
			}
		}

		/// <summary>
		/// Indexed objects: a null reference is a failure.
		/// </summary>
		private static EngineObject GetObjectAt(EngineObject target, int function, int index)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			Engine engine = target.Engine;
			unsafe
			{
				void* _pEngine = engine.NativeReference;
				void* _pTarget = target.NativeReference;
				var deleg = Library.GetDelegateForInterfaceFunction<GetObjectAtD>(_pEngine, _pTarget, IFACE, function);
				void* result = deleg(_pEngine, _pTarget, index);
				if (result == null) Library.GetError(_pEngine);
				// The wrapper's concrete type is chosen by EngineObjectFactory; callers then cast
				// it to the expected class.
				return EngineObjectFactory.Create(engine, result);
			}
		}

		/// <summary>
		/// Optional objects: null is a valid answer, so only a pending engine error throws.
		/// </summary>
		private static EngineObject GetOptionalObject(EngineObject target, int function)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			Engine engine = target.Engine;
			unsafe
			{
				void* _pEngine = engine.NativeReference;
				void* _pTarget = target.NativeReference;
				var deleg = Library.GetDelegateForInterfaceFunction<GetObjectD>(_pEngine, _pTarget, IFACE, function);
				void* result = deleg(_pEngine, _pTarget);
				// Runs before the null test, so a failed call is reported rather than returned as
				// an absent object.
				Library.GetError(_pEngine, false);
				if (result == null) return null;
				return EngineObjectFactory.Create(engine, result);
			}
		}

		/// <summary>
		/// Each delegate fixes the argument list and the Cdecl convention used to call its slot.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetIntD(void* engine, void* target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetDurationD(void* engine, void* target, int divisions);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void* GetObjectD(void* engine, void* target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void* GetObjectAtD(void* engine, void* target, int index);

		/// <summary>
		/// U1 marshals the native one-byte boolean; without it, a bool return would be marshalled
		/// as a four-byte BOOL.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool GetTimeModificationD(void* engine, void* target, ref MusicTimeModificationData data);
	}
}
