/*
 * Binds the native library SunVoteSDK_x64.dll and exposes each export through an override of a
 * SunVoteDll member whose name adds an A suffix. Callers can then work with the base type while
 * this subclass supplies the 64-bit entry points. Every override passes its arguments straight
 * through and returns the native result unchanged.
 */
using System.Runtime.InteropServices;

namespace SymeRo.DrawVote
{
	internal class SunVoteDll64 : SunVoteDll
	{
		/// <summary>
		/// Cdecl must match how the native exports are built; string parameters use the default
		/// DllImport marshalling, which is ANSI on .NET Framework.
		/// </summary>
		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int Connect(int iMode, string sParam);

		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int Disconnect(int baseId);

		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int WriteHDParam(int BaseID, int iMode, string sSetting);

		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int ReadHDParam(int BaseID, int iMode);

		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int VoteStart(int iMode, string sSetting);

		/// <summary>
		/// VoteStart2 and VoteStop2 differ from VoteStart and VoteStop only by an extra base id
		/// argument.
		/// </summary>
		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int VoteStart2(int iBaseID, int iMode, string sSetting);

		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int VoteStop();

		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int VoteStop2(int iBaseID);

		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int SetLogOn(int isEnable);

		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int License(int Mode, string sInfo);

		/// <summary>
		/// Native code keeps only a function pointer to each delegate passed here, so the caller
		/// must keep the delegate referenced for as long as callbacks can arrive, or the garbage
		/// collector may reclaim it.
		/// </summary>
		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void SetConnectEventCallBack(ConnectEventCallbackDelegate ConnectEventCallback);

		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void SetHDParamEventCallBack(HDParamEventCallbackDelegate HDParamEventCallback);

		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void SetVoteEventCallBack(VoteEventCallbackDelegate VoteEventCallback);

		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void SetKeyEventCallBack(KeyEventCallbackDelegate KeyEventCallback);

		[DllImport("SunVoteSDK_x64.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void SetLogEventCallBack(LogEventCallbackDelegate LogEventCallback);

		/// <summary>
		/// The native library is loaded on the first call, and it only loads into a 64-bit process;
		/// a mismatched process raises BadImageFormatException there.
		/// </summary>
		public override int ConnectA(int iMode, string sParam)
		{
			return Connect(iMode, sParam);
		}

		public override int DisconnectA(int baseId)
		{
			return Disconnect(baseId);
		}

		public override int WriteHDParamA(int BaseID, int iMode, string sSetting)
		{
			return WriteHDParam(BaseID, iMode, sSetting);
		}

		public override int ReadHDParamA(int BaseID, int iMode)
		{
			return ReadHDParam(BaseID, iMode);
		}

		public override int VoteStartA(int iMode, string sSetting)
		{
			return VoteStart(iMode, sSetting);
		}

		public override int VoteStart2A(int iBaseID, int iMode, string sSetting)
		{
			return VoteStart2(iBaseID, iMode, sSetting);
		}

		public override int VoteStopA()
		{
			return VoteStop();
		}

		public override int VoteStop2A(int iBaseID)
		{
			return VoteStop2(iBaseID);
		}

		public override int SetLogOnA(int isEnable)
		{
			return SetLogOn(isEnable);
		}

		public override int LicenseA(int Mode, string sInfo)
		{
			return License(Mode, sInfo);
		}

		/// <summary>
		/// The setters wrap void native calls, so they give no status to check.
		/// </summary>
		public override void SetConnectEventCallBackA(ConnectEventCallbackDelegate ConnectEventCallback)
		{
			SetConnectEventCallBack(ConnectEventCallback);
		}

		public override void SetHDParamEventCallBackA(HDParamEventCallbackDelegate HDParamEventCallback)
		{
			SetHDParamEventCallBack(HDParamEventCallback);
		}

		public override void SetVoteEventCallBackA(VoteEventCallbackDelegate VoteEventCallback)
		{
			SetVoteEventCallBack(VoteEventCallback);
		}

		public override void SetKeyEventCallBackA(KeyEventCallbackDelegate KeyEventCallback)
		{
			SetKeyEventCallBack(KeyEventCallback);
		}

		public override void SetLogEventCallBackA(LogEventCallbackDelegate LogEventCallback)
		{
			SetLogEventCallBack(LogEventCallback);
		}
	}
}
