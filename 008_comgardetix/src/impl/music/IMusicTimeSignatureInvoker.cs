/*
 * Reads a time signature through the native time signature interface. GetType returns its kind as
 * an enum cast from an int, with -1 as the failure marker. GetTop and GetBottom fetch the two
 * parts as annotation objects. Every call resolves a function by IFACE and a slot number through
 * Library.GetDelegateForInterfaceFunction and passes the engine and target pointers; the class
 * keeps no state.
 */
using System;
using System.Runtime.InteropServices;

using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.music;

namespace com.gardetix.impl.music
{
	/// <exclude/>
	public sealed class IMusicTimeSignatureInvoker
	{
		/// <summary>
		/// Slots 0 to 2 must line up with the delegate types they are fetched with: GetTypeD,
		/// GetTopD and GetBottomD.
		/// </summary>
		private const int IFACE = (int)VO_MUSIC_I.VO_IMusicTimeSignature;
		private const int GET_TYPE = 0;
		private const int GET_TOP = 1;
		private const int GET_BOTTOM = 2;

		public IMusicTimeSignatureInvoker()
		{
		}

		public MusicTimeSignatureType GetType(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			
			unsafe
			{
				void * _pEngine = target.Engine.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetTypeD>(_pEngine, _pTarget, IFACE, GET_TYPE);

				int nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == -1) Library.GetError(_pEngine);

				var returnValue_ = (MusicTimeSignatureType) nativeCallReturnValue_;
				return returnValue_;
			}			
		}

		/// <summary>
		/// Either part may be absent. Library.GetError is called with false on every call, then a
		/// null pointer returns null rather than an annotation, so callers must handle null.
		/// </summary>
		public MusicAnnotation GetTop(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetTopD>(_pEngine, _pTarget, IFACE, GET_TOP);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				Library.GetError(_pEngine, false);

				if (nativeCallReturnValue_ == null) return null;
				// Create receives the managed engine wrapper kept above, and its result is cast to
				// MusicAnnotation.
				var returnValue_ = (MusicAnnotation) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		/// <summary>
		/// Same optional pattern as GetTop, using slot 2 and the GetBottomD delegate.
		/// </summary>
		public MusicAnnotation GetBottom(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			var _engineWrapper = target.Engine;
			
			unsafe
			{
				void * _pEngine = _engineWrapper.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetBottomD>(_pEngine, _pTarget, IFACE, GET_BOTTOM);

				void * nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				Library.GetError(_pEngine, false);

				if (nativeCallReturnValue_ == null) return null;
				var returnValue_ = (MusicAnnotation) EngineObjectFactory.Create(_engineWrapper, nativeCallReturnValue_);
				return returnValue_;
			}			
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetTypeD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetTopD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void * GetBottomD(void * engine, void * target);

	}
}
