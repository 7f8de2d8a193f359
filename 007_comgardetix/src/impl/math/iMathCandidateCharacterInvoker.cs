/*
 * Wraps the native candidate-character interface: its label and the ink ranges it covers. A label
 * is read with two calls on one voString. The first call runs with byteCount cleared, to learn the
 * length. The second passes a pinned managed buffer of that length to be filled. A zero length
 * returns an empty result at once. Ink ranges are read as a count and then by index. Each call
 * resolves its function slot through Library.GetDelegateForInterfaceFunction.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using com.gardetix.engine;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.math
{
	public sealed class IMathCandidateCharacterInvoker
	{
		private const int IFACE = (int)VO_MATH_I.VO_IMathCandidateCharacter;
		/// <summary>
		/// Function slots within the candidate-character interface, in the order the native
		/// functions are looked up.
		/// </summary>
		private const int GET_LABEL = 0;
		private const int GET_INK_RANGE_COUNT = 1;
		private const int GET_INK_RANGE_AT = 2;

		public IMathCandidateCharacterInvoker() { }

		/** 
		 * IMathCandidateCharacterInvoker::GetLabel
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		private unsafe delegate bool GetLabelD(
				void* engine,
				void* target,
				void* charset,
				voString* label);

		/**
		 * @return the label of target
		 */
		public unsafe string GetLabel(EngineObject target)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetLabelD iMathCandidateCharacterGetLabelD =
					Library.GetDelegateForInterfaceFunction<GetLabelD>(cEngine, cTarget, IFACE, GET_LABEL);

			voString label = new voString();
			// Cleared explicitly, so a zero still present after the first call can be read as an
			// empty label.
			label.byteCount = UIntPtr.Zero;

			bool success = iMathCandidateCharacterGetLabelD(cEngine, cTarget, null, &label);
			if (!success)
			{
				Library.GetError(cEngine);
			}
			// An empty label returns early, so no zero-length buffer is pinned or handed back to
			// native code for a second call.
			if (label.byteCount == UIntPtr.Zero)
			{
				return ("");
			}


			// For a byteCount of 6, this makes a 6-byte array that the second call fills and that
			// is decoded as UTF-8 in full.
			byte[] label_buffer = new byte[(int) (uint) label.byteCount];
			// The array must stay pinned while native code writes through label.bytes, so the
			// second call and the decoding happen inside this block.
			fixed (byte * label_buffer_ptr = label_buffer)
			{
				label.bytes = label_buffer_ptr;
				success = iMathCandidateCharacterGetLabelD(cEngine, cTarget, null, &label);
				if (!success)
				{
					Library.GetError(cEngine);
				}

				return Encoding.UTF8.GetString(label_buffer, 0, label_buffer.Length);

			}
		}

		/**
		 * @return the label of target, encoded with charset
		 */
		public unsafe byte[] GetLabel(EngineObject target, Charset charset)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (charset == null)
			{
				throw new NullReferenceException("invalid charset: null is not allowed");
			}

			Library.CheckEngine(target, charset);

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;
			void* cCharset = charset.NativeReference;

			GetLabelD iMathCandidateCharacterGetLabelD =
					Library.GetDelegateForInterfaceFunction<GetLabelD>(cEngine, cTarget, IFACE, GET_LABEL);

			voString label = new voString();
			label.byteCount = UIntPtr.Zero;

			// The charset handle is passed to native code in both calls, and the bytes come back
			// without any decoding on the managed side.
			bool success = iMathCandidateCharacterGetLabelD(cEngine, cTarget, cCharset, &label);
			if (!success)
			{
				Library.GetError(cEngine);
			}
			if (label.byteCount == UIntPtr.Zero)
			{
				// Mirrors the string overload's empty case with an empty array instead of an empty
				// string.
				return (new byte[0]);
			}

			byte[] label_buffer = new byte[(int) (uint) label.byteCount];
			fixed (byte * label_buffer_ptr = label_buffer)
			{
				label.bytes = label_buffer_ptr;
				success = iMathCandidateCharacterGetLabelD(cEngine, cTarget, cCharset, &label);
				if (!success)
				{
					Library.GetError(cEngine);
				}

				return label_buffer;
			}
		}

		/** 
		 * IMathCandidateCharacterInvoker::GetInkRangeCount
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetInkRangeCountD(void* engine, void* target);

		/**
		 * @return the number of ink segments in target. If an error happens, throws a
		 *         EngineException exception and returns 0.
		 */
		public unsafe uint GetInkRangeCount(EngineObject target)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetInkRangeCountD iMathCandidateCharacterGetInkRangeCountD =
					Library.GetDelegateForInterfaceFunction<GetInkRangeCountD>(cEngine, cTarget, IFACE, GET_INK_RANGE_COUNT);

			// -1 is the native error value, and other values are cast to uint unchanged.
			int count = iMathCandidateCharacterGetInkRangeCountD(cEngine, cTarget);
			if (count == -1)
			{
				Library.GetError(cEngine);
			}

			return (uint) count;
		}

		/** 
		 * IMathCandidateCharacterInvoker::GetInkRangeAt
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

			GetInkRangeAtD iMathCandidateCharacterGetInkRangeAtD =
					Library.GetDelegateForInterfaceFunction<GetInkRangeAtD>(cEngine, cTarget, IFACE, GET_INK_RANGE_AT);

			// This is left uninitialised because the native call writes it through the pointer,
			// and it is returned as written.
			voMathInputRange range;
			bool success = iMathCandidateCharacterGetInkRangeAtD(cEngine, cTarget, index, &range);
			if (!success)
			{
				Library.GetError(cEngine);
			}

			return range;
		}
	}
}
