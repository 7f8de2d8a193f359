/*
 * Reads a table node's data from native code into a MathTableData value. It fetches the GET_DATA
 * function of the table-node interface and calls it with the engine and target handles.
 */
using System;
using System.Runtime.InteropServices;

using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.math;

namespace com.gardetix.impl.math
{
	public sealed class IMathTableNodeInvoker
	{
		private const int IFACE = (int)VO_MATH_I.VO_IMathTableNode;
		private const int GET_DATA = 0;

		public IMathTableNodeInvoker() { }

		/** 
		 * IMathTableNodeInvoker::GetData
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		private unsafe delegate bool GetDataD(void* engine, void* target, ref MathTableData data);

		/**
		 * @return IMathTableData.
		 */
		public unsafe MathTableData GetData(EngineObject target)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetDataD iMathTableNodeGetDataD =
					Library.GetDelegateForInterfaceFunction<GetDataD>(cEngine, cTarget, IFACE, GET_DATA);

			// The value is created with new so it is definitely assigned before being passed by
			// ref; the native function fills it in place and that copy is returned.
			MathTableData data = new MathTableData();
			bool success = iMathTableNodeGetDataD(cEngine, cTarget, ref data);
			if (!success)
			{
				Library.GetError(cEngine);
			}

			return data;
		}
	}
}
