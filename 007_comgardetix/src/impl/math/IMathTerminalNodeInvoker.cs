/*
 * Reads results from a terminal node engine object: its name, its ink ranges, its candidates'
 * labels and scores, the selected candidate, and each candidate's characters. Every method first
 * throws on a null target. It then binds one native function from the VO_IMathTerminalNode table
 * by slot index, calls it with the engine and target handles, and passes failure signals to
 * Library.GetError. String getters use two calls on a voString: the first learns the byte count,
 * and the second fills a pinned managed buffer. Overloads taking a Charset return raw bytes, while
 * the others decode UTF-8.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Runtime.CompilerServices;

//Need to disable some warning in this file
#pragma warning disable 1591

namespace com.gardetix.impl.math
{
	public sealed class IMathTerminalNodeInvoker
	{
		//Enum which represent the IFaces
		private enum IFACES
		{
			/// <summary>
			/// Every method passes this as the interface id to GetDelegateForInterfaceFunction, so
			/// all lookups read the same native table.
			/// </summary>
			IFACE = (int)VO_MATH_I.VO_IMathTerminalNode
		}

		//Enum which represent the functions pointer offset
		private enum GET_NAME_OFFSET
		{
			/// <summary>
			/// Despite the enum's name, these are the slot indexes of all nine functions, not only
			/// GetName. Each method passes one of them, so changing a value binds a different
			/// native function to that method.
			/// </summary>
			GET_NAME = 0,
			GET_INK_RANGE_COUNT = 1,
			GET_INK_RANGE_AT = 2,
			GET_CANDIDATE_COUNT = 3,
			GET_CANDIDATE_LABEL_AT = 4,
			GET_CANDIDATE_NORMALIZED_RECOGNITION_SCORE_AT = 5,
			GET_SELECTED_CANDIDATE_INDEX = 6,
			GET_CANDIDATE_CHARACTER_COUNT = 7,
			GET_CANDIDATE_CHARACTER_AT = 8
		}

		//Function pointer delegate declaration
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe delegate bool GetNameD(void* engine, void* target, void* charset, com.gardetix.impl.engine.voString * name);
		/// <summary>
		/// Count and index functions return a plain int, and their callers treat -1 as failure.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe delegate int GetInkRangeCountD(void* engine, void* target);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe delegate bool GetInkRangeAtD(void* engine, void* target, uint index, com.gardetix.impl.math.voMathInputRange * range);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe delegate int GetCandidateCountD(void* engine, void* target);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe delegate bool GetCandidateLabelAtD(void* engine, void* target, uint index, void* charset, com.gardetix.impl.engine.voString * name);
		/// <summary>
		/// The score comes back as a float, and its caller treats any negative value as failure.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe delegate float GetCandidateNormalizedRecognitionScoreAtD(void* engine, void* target, uint index);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe delegate int GetSelectedCandidateIndexD(void* engine, void* target);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe delegate int GetCandidateCharacterCountD(void* engine, void* target, uint candidateIndex);
		/// <summary>
		/// Returns a native object handle; a null handle is the failure case.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe delegate void* GetCandidateCharacterAtD(void* engine, void* target, uint candidateIndex, uint characterIndex);

		//Constructor
		public IMathTerminalNodeInvoker()
		{
		}

		//Function definition
		public unsafe string GetName(global::com.gardetix.engine.EngineObject target)
		{
			// Only target is involved here, so there is no CheckEngine call, unlike the Charset
			// overload.
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			var _engine = target.Engine.NativeReference;
			var _target = target.NativeReference;
			var _f_GetName = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetNameD>(_engine, _target, (int)IFACES.IFACE, (int)GET_NAME_OFFSET.GET_NAME);
			var _name = new com.gardetix.impl.engine.voString();
			// The first call runs with byteCount zero and no buffer set. The byteCount it leaves
			// behind sizes the buffer for the second call.
			_name.byteCount = (UIntPtr) 0;
			// A null charset handle is passed in both calls, and the bytes are decoded as UTF-8
			// afterwards.
			bool _res = _f_GetName(_engine, _target, null, &_name);
			if (_res == false) {
				global::com.gardetix.impl.engine.Library.GetError(_engine);
			}
			// A zero size returns an empty string at once: no array is allocated and the second
			// call is skipped.
			if (_name.byteCount == UIntPtr.Zero) {
				return string.Empty;
			}
			// Example: if the first call leaves byteCount at 5, a 5-byte array is allocated, and
			// all 5 bytes are decoded after the second call writes them.
			byte[] _tmp_name = new byte[(uint)_name.byteCount];
			// Pinning stops the garbage collector from moving the array while native code writes
			// through _name.bytes. That pointer is valid only inside this block, so the second
			// call must stay here.
			fixed (byte * tmpPtr_name = _tmp_name) {
				_name.bytes = tmpPtr_name;
				_res = _f_GetName(_engine, _target, null, &_name);
				if (_res == false) {
					global::com.gardetix.impl.engine.Library.GetError(_engine);
				}
				return Encoding.UTF8.GetString(_tmp_name, 0, _tmp_name.Length);
			}
		}

		/// <summary>
		/// Uses the same two-call protocol with the caller's charset handle and returns the bytes
		/// undecoded. Both target and charset go through CheckEngine first.
		/// </summary>
		public unsafe byte[] GetName(global::com.gardetix.engine.EngineObject target, global::com.gardetix.engine.Charset charset)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			if (charset == null) throw new NullReferenceException("invalid charset: null is not allowed");
			global::com.gardetix.impl.engine.Library.CheckEngine(target, charset);
			var _engine = target.Engine.NativeReference;
			var _target = target.NativeReference;
			var _charset = charset.NativeReference;
			var _f_GetName = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetNameD>(_engine, _target, (int)IFACES.IFACE, (int)GET_NAME_OFFSET.GET_NAME);
			var _name = new com.gardetix.impl.engine.voString();
			_name.byteCount = (UIntPtr) 0;
			bool _res = _f_GetName(_engine, _target, _charset, &_name);
			if (_res == false) {
				global::com.gardetix.impl.engine.Library.GetError(_engine);
			}
			if (_name.byteCount == UIntPtr.Zero) {
				// A zero size yields an empty array, not null.
				return new byte[0];
			}
			byte[] _tmp_name = new byte[(uint)_name.byteCount];
			fixed (byte * tmpPtr_name = _tmp_name) {
				_name.bytes = tmpPtr_name;
				_res = _f_GetName(_engine, _target, _charset, &_name);
				if (_res == false) {
					global::com.gardetix.impl.engine.Library.GetError(_engine);
				}
				return _tmp_name;
			}
		}

		public unsafe uint GetInkRangeCount(global::com.gardetix.engine.EngineObject target)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			var _engine = target.Engine.NativeReference;
			var _target = target.NativeReference;
			var _f_GetInkRangeCount = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetInkRangeCountD>(_engine, _target, (int)IFACES.IFACE, (int)GET_NAME_OFFSET.GET_INK_RANGE_COUNT);
			int _res = _f_GetInkRangeCount(_engine, _target);
			// -1 is the failure signal; any other result, such as 3, is returned as 3u.
			if (_res == -1) {
				global::com.gardetix.impl.engine.Library.GetError(_engine);
			}
			return (uint)_res;
		}

		public unsafe global::com.gardetix.impl.math.voMathInputRange GetInkRangeAt(global::com.gardetix.engine.EngineObject target, uint index)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			var _engine_ = target.Engine;
			var _engine = _engine_.NativeReference;
			var _target = target.NativeReference;
			var _f_GetInkRangeAt = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetInkRangeAtD>(_engine, _target, (int)IFACES.IFACE, (int)GET_NAME_OFFSET.GET_INK_RANGE_AT);
			// The struct lives on the stack and its address is passed, so the native function
			// fills component, firstItem and lastItem in place. The struct is then returned by
			// value.
			var _range = new com.gardetix.impl.math.voMathInputRange();
			bool _res = _f_GetInkRangeAt(_engine, _target, index, &_range);
			if (_res == false) {
				global::com.gardetix.impl.engine.Library.GetError(_engine);
			}
			return _range;
		}

		public unsafe uint GetCandidateCount(global::com.gardetix.engine.EngineObject target)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			var _engine = target.Engine.NativeReference;
			var _target = target.NativeReference;
			var _f_GetCandidateCount = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetCandidateCountD>(_engine, _target, (int)IFACES.IFACE, (int)GET_NAME_OFFSET.GET_CANDIDATE_COUNT);
			int _res = _f_GetCandidateCount(_engine, _target);
			// Uses the same -1 failure convention as GetInkRangeCount.
			if (_res == -1) {
				global::com.gardetix.impl.engine.Library.GetError(_engine);
			}
			return (uint)_res;
		}

		/// <summary>
		/// Mirrors the string GetName protocol. The same index goes to both calls, so the size
		/// query and the copy read the same label.
		/// </summary>
		public unsafe string GetCandidateLabelAt(global::com.gardetix.engine.EngineObject target, uint index)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			var _engine = target.Engine.NativeReference;
			var _target = target.NativeReference;
			var _f_GetCandidateLabelAt = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetCandidateLabelAtD>(_engine, _target, (int)IFACES.IFACE, (int)GET_NAME_OFFSET.GET_CANDIDATE_LABEL_AT);
			var _name = new com.gardetix.impl.engine.voString();
			_name.byteCount = (UIntPtr) 0;
			bool _res = _f_GetCandidateLabelAt(_engine, _target, index, null, &_name);
			if (_res == false) {
				global::com.gardetix.impl.engine.Library.GetError(_engine);
			}
			if (_name.byteCount == UIntPtr.Zero) {
				return string.Empty;
			}
			byte[] _tmp_name = new byte[(uint)_name.byteCount];
			fixed (byte * tmpPtr_name = _tmp_name) {
				_name.bytes = tmpPtr_name;
				_res = _f_GetCandidateLabelAt(_engine, _target, index, null, &_name);
				if (_res == false) {
					global::com.gardetix.impl.engine.Library.GetError(_engine);
				}
				return Encoding.UTF8.GetString(_tmp_name, 0, _tmp_name.Length);
			}
		}

		/// <summary>
		/// Works like the byte[] GetName overload, with the candidate index added to both native
		/// calls.
		/// </summary>
		public unsafe byte[] GetCandidateLabelAt(global::com.gardetix.engine.EngineObject target, uint index, global::com.gardetix.engine.Charset charset)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			if (charset == null) throw new NullReferenceException("invalid charset: null is not allowed");
			global::com.gardetix.impl.engine.Library.CheckEngine(target, charset);
			var _engine = target.Engine.NativeReference;
			var _target = target.NativeReference;
			var _charset = charset.NativeReference;
			var _f_GetCandidateLabelAt = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetCandidateLabelAtD>(_engine, _target, (int)IFACES.IFACE, (int)GET_NAME_OFFSET.GET_CANDIDATE_LABEL_AT);
			var _name = new com.gardetix.impl.engine.voString();
			_name.byteCount = (UIntPtr) 0;
			bool _res = _f_GetCandidateLabelAt(_engine, _target, index, _charset, &_name);
			if (_res == false) {
				global::com.gardetix.impl.engine.Library.GetError(_engine);
			}
			if (_name.byteCount == UIntPtr.Zero) {
				return new byte[0];
			}
			byte[] _tmp_name = new byte[(uint)_name.byteCount];
			fixed (byte * tmpPtr_name = _tmp_name) {
				_name.bytes = tmpPtr_name;
				_res = _f_GetCandidateLabelAt(_engine, _target, index, _charset, &_name);
				if (_res == false) {
					global::com.gardetix.impl.engine.Library.GetError(_engine);
				}
				return _tmp_name;
			}
		}

		public unsafe float GetCandidateNormalizedRecognitionScoreAt(global::com.gardetix.engine.EngineObject target, uint index)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			var _engine = target.Engine.NativeReference;
			var _target = target.NativeReference;
			var _f_GetCandidateNormalizedRecognitionScoreAt = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetCandidateNormalizedRecognitionScoreAtD>(_engine, _target, (int)IFACES.IFACE, (int)GET_NAME_OFFSET.GET_CANDIDATE_NORMALIZED_RECOGNITION_SCORE_AT);
			float _res = _f_GetCandidateNormalizedRecognitionScoreAt(_engine, _target, index);
			// Only negative scores count as failure; zero and positive values are returned
			// unchanged, with no clamping or rescaling here.
			if (_res < 0) {
				global::com.gardetix.impl.engine.Library.GetError(_engine);
			}
			return _res;
		}

		public unsafe uint GetSelectedCandidateIndex(global::com.gardetix.engine.EngineObject target)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			var _engine = target.Engine.NativeReference;
			var _target = target.NativeReference;
			var _f_GetSelectedCandidateIndex = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetSelectedCandidateIndexD>(_engine, _target, (int)IFACES.IFACE, (int)GET_NAME_OFFSET.GET_SELECTED_CANDIDATE_INDEX);
			int _res = _f_GetSelectedCandidateIndex(_engine, _target);
			// -1 is failure; otherwise the native index is cast to uint, so 2 comes back as 2u.
			if (_res == -1) {
				global::com.gardetix.impl.engine.Library.GetError(_engine);
			}
			return (uint)_res;
		}

		public unsafe uint GetCandidateCharacterCount(global::com.gardetix.engine.EngineObject target, uint candidateIndex)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			var _engine = target.Engine.NativeReference;
			var _target = target.NativeReference;
			var _f_GetCandidateCharacterCount = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetCandidateCharacterCountD>(_engine, _target, (int)IFACES.IFACE, (int)GET_NAME_OFFSET.GET_CANDIDATE_CHARACTER_COUNT);
			// No range check is made here; candidateIndex goes to the native function unchanged.
			int _res = _f_GetCandidateCharacterCount(_engine, _target, candidateIndex);
			if (_res == -1) {
				global::com.gardetix.impl.engine.Library.GetError(_engine);
			}
			return (uint)_res;
		}

		public unsafe global::com.gardetix.math.MathCandidateCharacter GetCandidateCharacterAt(global::com.gardetix.engine.EngineObject target, uint candidateIndex, uint characterIndex)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			// The managed engine is kept alongside its handle because EngineObjectFactory.Create
			// takes the managed engine.
			var _engine_ = target.Engine;
			var _engine = _engine_.NativeReference;
			var _target = target.NativeReference;
			var _f_GetCandidateCharacterAt = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetCandidateCharacterAtD>(_engine, _target, (int)IFACES.IFACE, (int)GET_NAME_OFFSET.GET_CANDIDATE_CHARACTER_AT);
			void* _res = _f_GetCandidateCharacterAt(_engine, _target, candidateIndex, characterIndex);
			// A null pointer is this function's failure signal.
			if ((UIntPtr)_res == UIntPtr.Zero) {
				global::com.gardetix.impl.engine.Library.GetError(_engine);
			}
			// The raw handle is wrapped by EngineObjectFactory.Create and then cast. The cast
			// throws InvalidCastException if the created object is not a MathCandidateCharacter.
			return (com.gardetix.math.MathCandidateCharacter)com.gardetix.impl.engine.EngineObjectFactory.Create(_engine_, _res);
		}

	}
}
