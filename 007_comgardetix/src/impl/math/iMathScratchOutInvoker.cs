/*
 * Reads a scratch-out from the native engine as two lists of ink ranges: the ink of the
 * scratch-out itself, and the ink it erased. Each list has a count function and an indexed
 * accessor in the scratch-out interface, looked up by slot through
 * Library.GetDelegateForInterfaceFunction. The erased-ink methods reuse the delegate types of the
 * plain ink methods, because the native signatures match and only the slot differs.
 */
using System;
using System.Runtime.InteropServices;

using com.gardetix.engine;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.math
{
	public sealed class IMathScratchOutInvoker
	{
		private const int IFACE = (int)VO_MATH_I.VO_IMathScratchOut;
		/// <summary>
		/// Slots 0 and 1 serve the scratch-out's own ink, and slots 2 and 3 serve the erased ink.
		/// </summary>
		private const int GET_INK_RANGE_COUNT = 0;
		private const int GET_INK_RANGE_AT = 1;
		private const int GET_ERASED_INK_RANGE_COUNT = 2;
		private const int GET_ERASED_INK_RANGE_AT = 3;

		public IMathScratchOutInvoker() { }

		/** 
		 * IMathScratchOutInvoker::GetInkRangeCount
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetInkRangeCountD(void* engine, void* target);

		/**
		 * @return the number of ink segments in target.
		 */
		public unsafe uint GetInkRangeCount(EngineObject target)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetInkRangeCountD iMathLineGetInkRangeCountD =
					Library.GetDelegateForInterfaceFunction<GetInkRangeCountD>(cEngine, cTarget, IFACE, GET_INK_RANGE_COUNT);

			// -1 is the native error value, and other counts are cast to uint unchanged.
			int count = iMathLineGetInkRangeCountD(cEngine, cTarget);
			if (count == -1)
			{
				Library.GetError(cEngine);
			}

			return (uint) count;
		}

		/** 
		 * IMathScratchOutInvoker::GetInkRangeAt
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		private unsafe delegate bool GetInkRangeAtD(
				void* engine,
				void* target,
				uint index,
				voMathInputRange* range);

		/**
		 * @return the MathInputRange of the ink segment at index in target
		 */
		public unsafe voMathInputRange GetInkRangeAt(EngineObject target, uint index)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			Engine engine = target.Engine;
			void* cEngine = engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetInkRangeAtD iMathLineGetInkRangeAtD =
					Library.GetDelegateForInterfaceFunction<GetInkRangeAtD>(cEngine, cTarget, IFACE, GET_INK_RANGE_AT);

			// The native call writes this through the pointer, and the value is returned by copy.
			voMathInputRange range;
			bool success = iMathLineGetInkRangeAtD(cEngine, cTarget, index, &range);
			if (!success)
			{
				Library.GetError(cEngine);
			}

			return range;
		}

		/**
		 * @return the number of erased ink segments in target.
		 */
		public unsafe uint GetErasedInkRangeCount(EngineObject target)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;

			// Same delegate type as GetInkRangeCount but bound to slot 2, so the native signature
			// must be the same (engine, target) returning int.
			GetInkRangeCountD iMathLineGetErasedInkRangeCountD =
					Library.GetDelegateForInterfaceFunction<GetInkRangeCountD>(cEngine, cTarget, IFACE, GET_ERASED_INK_RANGE_COUNT);

			// As with the plain count, -1 marks an error, and other values are cast to uint.
			int count = iMathLineGetErasedInkRangeCountD(cEngine, cTarget);
			if (count == -1)
			{
				Library.GetError(cEngine);
			}

			return (uint) count;
		}

		/**
		 * @return the MathInputRange of the erased ink segment at index in target
		 */
		public unsafe voMathInputRange GetErasedInkRangeAt(EngineObject target, uint index)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			Engine engine = target.Engine;
			void* cEngine = engine.NativeReference;
			void* cTarget = target.NativeReference;

			// Reuses the GetInkRangeAtD signature with slot 3, so the erased range is written
			// through the same pointer shape.
			GetInkRangeAtD iMathLineGetErasedInkRangeAtD =
					Library.GetDelegateForInterfaceFunction<GetInkRangeAtD>(cEngine, cTarget, IFACE, GET_ERASED_INK_RANGE_AT);

			voMathInputRange range;
			bool success = iMathLineGetErasedInkRangeAtD(cEngine, cTarget, index, &range);
			if (!success)
			{
				Library.GetError(cEngine);
			}

			return range;
		}
	}
}
