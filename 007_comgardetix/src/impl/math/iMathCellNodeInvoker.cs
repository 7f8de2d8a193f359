/*
 * Reads a cell node's data from native code into a MathCellData value. It fetches the GET_DATA
 * function of the cell-node interface and calls it with the engine and target handles.
 */
using System;
using System.Runtime.InteropServices;

using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.math;

namespace com.gardetix.impl.math
{
	public sealed class IMathCellNodeInvoker
	{
		private const int IFACE = (int)VO_MATH_I.VO_IMathCellNode;
		private const int GET_DATA = 0;

		public IMathCellNodeInvoker() { }

		/** 
		 * IMathCellNodeInvoker::GetData
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		private unsafe delegate bool GetDataD(void* engine, void* target, ref MathCellData data);

		/**
		 * @return IMathCellData.
		 */
		public unsafe MathCellData GetData(EngineObject target)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetDataD iMathCellNodeGetDataD =
					Library.GetDelegateForInterfaceFunction<GetDataD>(cEngine, cTarget, IFACE, GET_DATA);

			// The value is created with new so it is definitely assigned for the ref argument; the
			// native function fills it in place and that copy is returned.
			MathCellData data = new MathCellData();
			bool success = iMathCellNodeGetDataD(cEngine, cTarget, ref data);
			if (!success)
			{
				Library.GetError(cEngine);
			}

			return data;
		}
	}
}
