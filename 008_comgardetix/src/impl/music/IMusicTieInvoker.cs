/*
 * Exposes the native tie interface's placement query. GetPlacement looks up slot 0 of IFACE
 * through Library.GetDelegateForInterfaceFunction, calls it with the engine and tie pointers, and
 * casts the int result to MusicPlacement.
 */
using System;
using System.Runtime.InteropServices;

using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.music;

namespace com.gardetix.impl.music
{
	/// <exclude/>
	public sealed class IMusicTieInvoker
	{
		private const int IFACE = (int)VO_MUSIC_I.VO_IMusicTie;
		private const int GET_PLACEMENT = 0;

		public IMusicTieInvoker()
		{
		}

		public MusicPlacement GetPlacement(EngineObject target)
		{
			if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
			
			unsafe
			{
				void * _pEngine = target.Engine.NativeReference;
				void * _pTarget = target.NativeReference;

				var deleg = Library.GetDelegateForInterfaceFunction<GetPlacementD>(_pEngine, _pTarget, IFACE, GET_PLACEMENT);

				int nativeCallReturnValue_ = deleg(_pEngine, _pTarget);
				// throw exception only if the actual function call failed.  
				if (nativeCallReturnValue_ == -1) Library.GetError(_pEngine);

				var returnValue_ = (MusicPlacement) nativeCallReturnValue_;
				return returnValue_;
			}			
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetPlacementD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetLeftCountD(void * engine, void * target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetRightCountD(void * engine, void * target);

	}
}
