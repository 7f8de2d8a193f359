/*
 * Reads a rule node from the native engine: its name and its ordered children. The name methods
 * follow the size-then-fill voString pattern. The first call, with byteCount cleared, gets the
 * length. The second fills a pinned managed buffer, which is either decoded as UTF-8 or returned
 * raw when a Charset is given. Children are read by count and then by index. Unlike the other
 * accessors here, GetChildAt calls Library.GetError with false after every native fetch and turns
 * a null handle into a null result instead of wrapping it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.math;

namespace com.gardetix.impl.math
{
	public sealed class IMathRuleNodeInvoker
	{
		private const int IFACE = (int)VO_MATH_I.VO_IMathRuleNode;
		/// <summary>
		/// Slots 0 to 2 of the rule-node interface, each passed to
		/// Library.GetDelegateForInterfaceFunction.
		/// </summary>
		private const int GET_NAME = 0;
		private const int GET_CHILD_COUNT = 1;
		private const int GET_CHILD_AT = 2;

		public IMathRuleNodeInvoker() { }

		/** 
		 * IMathRuleNodeInvoker::GetName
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
			// Reset so that a zero byteCount after the first call can be taken as an empty name.
			name.byteCount = UIntPtr.Zero;

			bool success = iMathRecognitionResultGetNameD(cEngine, cTarget, null, &name);
			if (!success)
			{
				Library.GetError(cEngine);
			}
			// An empty name skips the second call and the buffer allocation.
			if (name.byteCount == UIntPtr.Zero)
			{
				return ("");
			}

			// For a byteCount of 3, this makes a 3-byte array; the second call fills it through
			// the pinned pointer and all 3 bytes are decoded.
			byte[] name_buffer = new byte[(int) (uint) name.byteCount];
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

			// The charset handle goes to both calls, and the filled buffer is returned without
			// decoding.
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
		 * IMathRuleNodeInvoker::GetChildCount
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetChildCountD(void* engine, void* target);

		/**
		 * @return the number of children
		 */
		public unsafe uint GetChildCount(EngineObject target)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetChildCountD iMathRuleNodeGetChildCountD =
					Library.GetDelegateForInterfaceFunction<GetChildCountD>(cEngine, cTarget, IFACE, GET_CHILD_COUNT);

			// -1 marks a native error, and any other value is cast to uint.
			int count = iMathRuleNodeGetChildCountD(cEngine, cTarget);
			if (count == -1)
			{
				Library.GetError(cEngine);
			}

			return (uint) count;
		}

		/**
		 * IMathRuleNodeInvoker::GetChildAt
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void* GetChildAtD(
				void* engine,
				void* target,
				uint index);

		/**
		 * @return the child at index in target
		 */
		public unsafe MathNode GetChildAt(EngineObject target, uint index)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			Engine engine = target.Engine;
			void* cEngine = engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetChildAtD iMathRuleNodeGetChildAtD =
					Library.GetDelegateForInterfaceFunction<GetChildAtD>(cEngine, cTarget, IFACE, GET_CHILD_AT);

			// Library.GetError runs with false right after the native call, whatever handle came
			// back. A null handle then becomes a null return, so callers of GetChildAt must handle
			// null.
			void* candidate_handle = iMathRuleNodeGetChildAtD(cEngine, cTarget, index);
			Library.GetError(cEngine, false);

			if (candidate_handle == null)
			{
				return null;
			}

			// A non-null handle is wrapped with the target's engine and cast to MathNode, which
			// throws InvalidCastException if the created object is of another type.
			return (MathNode) EngineObjectFactory.Create(engine, candidate_handle);
		}
	}
}
