/*
 * Reads a border node's data from native code into a MathBorderData value. It fetches the GET_DATA
 * function of the border-node interface and calls it with the engine and target handles.
 */
using System;
using System.Runtime.InteropServices;

using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.math;

namespace com.gardetix.impl.math
{
	public sealed class IMathBorderNodeInvoker
	{
		private const int IFACE = (int)VO_MATH_I.VO_IMathBorderNode;
		private const int GET_DATA = 0;

		public IMathBorderNodeInvoker() { }

		/** 
		 * IMathBorderNodeInvoker::GetData
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		private unsafe delegate bool GetDataD(void* engine, void* target, ref MathBorderData data);

		/**
		 * @return IMathBorderData.
		 */
		public unsafe MathBorderData GetData(EngineObject target)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetDataD iMathBorderNodeGetDataD =
					Library.GetDelegateForInterfaceFunction<GetDataD>(cEngine, cTarget, IFACE, GET_DATA);

			// The value is created with new so that it is definitely assigned, as passing it by
			// ref requires; the native call fills it in place and the filled copy is returned.
			MathBorderData data = new MathBorderData();
			bool success = iMathBorderNodeGetDataD(cEngine, cTarget, ref data);
			if (!success)
			{
				Library.GetError(cEngine);
			}

			return data;
		}
	}
}
