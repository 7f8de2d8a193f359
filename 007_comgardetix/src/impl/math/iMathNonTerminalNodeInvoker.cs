/*
 * Reads a non-terminal node from the native engine: its name, the ink ranges it spans, and its
 * list of alternative candidates along with the index of the selected one. Each method resolves
 * one function slot of the non-terminal interface through Library.GetDelegateForInterfaceFunction
 * and calls it with the engine and target handles. Names use a size-then-fill pair of calls on a
 * voString. Counts and the selected index use -1 as the error value. Candidates come back as
 * native handles, which EngineObjectFactory wraps as MathNode objects tied to the target's engine.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.math;

namespace com.gardetix.impl.math
{
	public sealed class IMathNonTerminalNodeInvoker
	{
		/// <summary>
		/// Slots 0 to 5 within this interface, one for each native function wrapped below; each is
		/// used only as the slot argument of a delegate lookup.
		/// </summary>
		private const int IFACE = (int)VO_MATH_I.VO_IMathNonTerminalNode;
		private const int GET_NAME = 0;
		private const int GET_INK_RANGE_COUNT = 1;
		private const int GET_INK_RANGE_AT = 2;
		private const int GET_CANDIDATE_COUNT = 3;
		private const int GET_CANDIDATE_AT = 4;
		private const int GET_SELECTED_CANDIDATE_INDEX = 5;

		public IMathNonTerminalNodeInvoker() { }

		/** 
		 * IMathNonTerminalNodeInvoker::GetName
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		private unsafe delegate bool GetNameD(
				void* engine,
				void* target,
				void* charset,
				voString* name);

		/**
		 * @return the name of target
		 */
		public unsafe string GetName(EngineObject target)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetNameD iMathRecognitionResultGetNameD =
					Library.GetDelegateForInterfaceFunction<GetNameD>(cEngine, cTarget, IFACE, GET_NAME);

			voString name = new voString();
			// Cleared so that a zero after the first call means the name is empty.
			name.byteCount = UIntPtr.Zero;

			bool success = iMathRecognitionResultGetNameD(cEngine, cTarget, null, &name);
			if (!success)
			{
				Library.GetError(cEngine);
			}
			// An empty name returns at once, and the second native call is skipped.
			if (name.byteCount == UIntPtr.Zero)
			{
				return ("");
			}

			// A byteCount of 5 from the first call gives a 5-byte buffer, which the second call
			// fills and which is decoded as UTF-8 in full.
			byte[] name_buffer = new byte[(int) (uint) name.byteCount];
			// Pinned only for the duration of the second call and the decoding, since native code
			// writes through name.bytes.
			fixed (byte * name_buffer_ptr = name_buffer)
			{
				name.bytes = name_buffer_ptr;
				success = iMathRecognitionResultGetNameD(cEngine, cTarget, null, &name);
				if (!success)
				{
					Library.GetError(cEngine);
				}
				return Encoding.UTF8.GetString(name_buffer, 0, name_buffer.Length);
			}
		}

		/**
		 * @return the name of target, encoded with charset
		 */
		public unsafe byte[] GetName(EngineObject target, Charset charset)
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

			GetNameD iMathRecognitionResultGetNameD =
					Library.GetDelegateForInterfaceFunction<GetNameD>(cEngine, cTarget, IFACE, GET_NAME);

			voString name = new voString();
			name.byteCount = UIntPtr.Zero;

			// Same two-call sequence as the string overload, with the charset handle in place of
			// null in both calls; the raw bytes are returned.
			bool success = iMathRecognitionResultGetNameD(cEngine, cTarget, cCharset, &name);
			if (!success)
			{
				Library.GetError(cEngine);
			}
			if (name.byteCount == UIntPtr.Zero)
			{
				return (new byte[0]);
			}

			byte[] name_buffer = new byte[(int) (uint) name.byteCount];
			fixed (byte * name_buffer_ptr = name_buffer)
			{
				name.bytes = name_buffer_ptr;
				success = iMathRecognitionResultGetNameD(cEngine, cTarget, cCharset, &name);
				if (!success)
				{
					Library.GetError(cEngine);
				}
				return name_buffer;
			}
		}

		/**
		 * IMathNonTerminalNodeInvoker::GetInkRangeCount
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetInkRangeCountD(void* engine, void* target);

		/**
		 * @return the ink range count associated to the result
		 */
		public unsafe uint GetInkRangeCount(EngineObject target)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetInkRangeCountD iMathMatrixResultGetInkRangeCountD =
					Library.GetDelegateForInterfaceFunction<GetInkRangeCountD>(cEngine, cTarget, IFACE, GET_INK_RANGE_COUNT);

			// -1 signals failure from native code, and any other count is cast to uint as is.
			int count = iMathMatrixResultGetInkRangeCountD(cEngine, cTarget);
			if (count == -1)
			{
				Library.GetError(cEngine);
			}

			return (uint) count;
		}

		/**
		 * IMathNonTerminalNodeInvoker::GetInkRangeAt
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		private unsafe delegate bool GetInkRangeAtD(
				void* engine,
				void* target,
				uint index,
				voMathInputRange* range);

		/**
		 * @return the ink range at the specified index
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

			GetInkRangeAtD iMathMatrixResultGetInkRangeAtD =
					Library.GetDelegateForInterfaceFunction<GetInkRangeAtD>(cEngine, cTarget, IFACE, GET_INK_RANGE_AT);

			// Filled by native code through the pointer and returned by value.
			voMathInputRange range;
			bool success = iMathMatrixResultGetInkRangeAtD(cEngine, cTarget, index, &range);
			if (!success)
			{
				Library.GetError(cEngine);
			}

			return range;
		}

		/***
		 * IMathNonTerminalNodeInvoker::GetCandidateCount
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetCandidateCountD(void* engine, void* target);

		/**
		 * @return the number of candidates
		 */
		public unsafe uint GetCandidateCount(EngineObject target)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetCandidateCountD iMathNonTerminalNodeGetCandidateCountD =
					Library.GetDelegateForInterfaceFunction<GetCandidateCountD>(cEngine, cTarget, IFACE, GET_CANDIDATE_COUNT);

			// -1 is the error value, and otherwise the count is returned as uint.
			int count = iMathNonTerminalNodeGetCandidateCountD(cEngine, cTarget);
			if (count == -1)
			{
				Library.GetError(cEngine);
			}

			return (uint) count;
		}

		/**
		 * IMathNonTerminalNodeInvoker::GetCandidateAt
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void* GetCandidateAtD(
				void* engine,
				void* target,
				uint index);

		/**
		 * @return the candidate at index
		 */
		public unsafe MathNode GetCandidateAt(EngineObject target, uint index)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			Engine engine = target.Engine;
			void* cEngine = engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetCandidateAtD iMathNonTerminalNodeGetCandidateAtD =
					Library.GetDelegateForInterfaceFunction<GetCandidateAtD>(cEngine, cTarget, IFACE, GET_CANDIDATE_AT);

			// Here a null handle is the failure signal, so it is checked before any wrapping.
			void* candidate_handle = iMathNonTerminalNodeGetCandidateAtD(cEngine, cTarget, index);
			if (candidate_handle == null)
			{
				Library.GetError(cEngine);
			}

			// The wrapper is created with the target's engine. The cast throws
			// InvalidCastException if the factory returns an object that is not a MathNode.
			return (MathNode) EngineObjectFactory.Create(engine, candidate_handle);
		}

		/***
		 * IMathNonTerminalNodeInvoker::GetSelectedCandidateIndex
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetSelectedCandidateIndexD(void* engine, void* target);

		/**
		 * @return the index of the selected candidate
		 */
		public unsafe uint GetSelectedCandidateIndex(EngineObject target)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetSelectedCandidateIndexD iMathNonTerminalNodeGetSelectedCandidateIndexD =
					Library.GetDelegateForInterfaceFunction<GetSelectedCandidateIndexD>(cEngine, cTarget, IFACE, GET_SELECTED_CANDIDATE_INDEX);

			// -1 is the error value; otherwise the index is cast to uint, so 2 comes back as 2u.
			int candidateIndex = iMathNonTerminalNodeGetSelectedCandidateIndexD(cEngine, cTarget);
			if (candidateIndex == -1)
			{
				Library.GetError(cEngine);
			}

			return (uint) candidateIndex;
		}
	}
}
