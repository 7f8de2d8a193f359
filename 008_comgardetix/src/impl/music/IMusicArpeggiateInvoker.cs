using System;
using System.Runtime.InteropServices;

using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.music;

namespace com.gardetix.impl.music
{
	/// <summary>
	/// Wraps the native arpeggiate interface, which has a single type getter.
	/// </summary>
	public sealed class IMusicArpeggiateInvoker
	{
		private const int IFACE = (int)VO_MUSIC_I.VO_IMusicArpeggiate;
		private const int GET_TYPE = 0;

		public IMusicArpeggiateInvoker()
		{
		}

		public MusicArpeggiateType GetType(EngineObject target)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			unsafe
			{
				void* _pEngine = target.Engine.NativeReference;
				void* _pTarget = target.NativeReference;
				var deleg = Library.GetDelegateForInterfaceFunction<GetTypeD>(_pEngine, _pTarget, IFACE, GET_TYPE);
				int result = deleg(_pEngine, _pTarget);
				// -1 signals failure; any other value is the native enum value.
				if (result == -1) Library.GetError(_pEngine);
				return (MusicArpeggiateType)result;
			}
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetTypeD(void* engine, void* target);
	}
}
