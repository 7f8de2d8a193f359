/*
 * Exposes a native alphabet object's character count and its characters to managed code. Each
 * method looks up a cdecl function pointer on the target's interface and calls it with the engine
 * and target handles. A character is read in two passes on one voString. The first call reports
 * the byte count needed. A managed buffer of that size is then pinned and passed to a second call,
 * which fills it. One overload decodes the bytes as UTF-8, and the other, given a Charset, returns
 * the raw bytes.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using com.gardetix.engine;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.math
{
	public sealed class IMathAlphabetInvoker
	{
		/// <summary>
		/// Interface id passed to every delegate lookup below; GET_CHARACTER_COUNT and
		/// GET_CHARACTER_AT are the function slots within it.
		/// </summary>
		private const int IFACE = (int)VO_MATH_I.VO_IMathAlphabet;
		private const int GET_CHARACTER_COUNT = 0;
		private const int GET_CHARACTER_AT = 1;

		public IMathAlphabetInvoker() { }

		/** 
		 * IMathAlphabetInvoker::GetCharacterCount
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetCharacterCountD(void* engine, void* target);

		/**
		 * @return the number of characters in target. If an error happens, throws a
		 *         EngineException exception and returns 0.
		 */
		public unsafe uint GetCharacterCount(EngineObject target)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetCharacterCountD iMathAlphabetGetCharacterCountD =
					Library.GetDelegateForInterfaceFunction<GetCharacterCountD>(cEngine, cTarget, IFACE, GET_CHARACTER_COUNT);

			// The native count uses -1 as its error value, and any other value is cast straight to
			// uint, so 5 comes back as 5u.
			int count = iMathAlphabetGetCharacterCountD(cEngine, cTarget);
			if (count == -1)
			{
				Library.GetError(cEngine);
			}

			return (uint) count;
		}

		/** 
		 * IMathAlphabetInvoker::GetCharacterAt
		 */
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		private unsafe delegate bool GetCharacterAtD(
				void* engine,
				void* target,
				uint index,
				void* charset,
				voString* str);

		/**
		 * @return the character at index in target
		 */
		public unsafe string GetCharacterAt(EngineObject target, uint index)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;

			GetCharacterAtD iMathAlphabetGetCharacterAtD =
					Library.GetDelegateForInterfaceFunction<GetCharacterAtD>(cEngine, cTarget, IFACE, GET_CHARACTER_AT);

			// The struct starts zeroed, so this first call only reports the size, which is read
			// from byteCount afterwards.
			voString MathCharacter = new voString();

			bool success = iMathAlphabetGetCharacterAtD(cEngine, cTarget, index, null, &MathCharacter);
			if (!success)
			{
				Library.GetError(cEngine);
			}

			// The array is sized from the byteCount of the first call: UIntPtr is narrowed to
			// uint, then to int, so a count of 4 gives a 4-byte array.
			byte[] MathCharacter_buffer = new byte[(int) (uint) MathCharacter.byteCount];

			// Pinning stops the array from moving while native code writes through bytes; the
			// pointer is valid only inside this block, so the second call and the decoding both
			// stay here.
			fixed (byte * MathCharacter_buffer_ptr = MathCharacter_buffer)
			{

				MathCharacter.bytes = MathCharacter_buffer_ptr;
				success = iMathAlphabetGetCharacterAtD(cEngine, cTarget, index, null, &MathCharacter);
				if (!success)
				{
					Library.GetError(cEngine);
				}
				// The whole buffer is decoded, so its length sets the length of the returned
				// string.
				return Encoding.UTF8.GetString(MathCharacter_buffer, 0, MathCharacter_buffer.Length);

			}
		}

		/**
		 * @return the character at index in target
		 */
		public unsafe byte[] GetCharacterAt(EngineObject target, uint index, Charset charset)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (charset == null)
			{
				throw new NullReferenceException("invalid charset: null is not allowed");
			}

			// Both objects go to Library.CheckEngine before any native handle is read from them.
			Library.CheckEngine(target, charset);

			void* cEngine = target.Engine.NativeReference;
			void* cTarget = target.NativeReference;
			void* cCharset = charset.NativeReference;

			GetCharacterAtD iMathAlphabetGetCharacterAtD =
					Library.GetDelegateForInterfaceFunction<GetCharacterAtD>(cEngine, cTarget, IFACE, GET_CHARACTER_AT);

			voString MathCharacter = new voString();
			bool success = iMathAlphabetGetCharacterAtD(cEngine, cTarget, index, cCharset, &MathCharacter);
			if (!success)
			{
				Library.GetError(cEngine);
			}

			// Same size-then-fill sequence as the string overload, but the charset handle is
			// passed to both calls and the filled bytes are returned without decoding.
			byte[] MathCharacter_buffer = new byte[(int) (uint) MathCharacter.byteCount];
			fixed (byte * MathCharacter_buffer_ptr = MathCharacter_buffer)
			{
				MathCharacter.bytes = MathCharacter_buffer_ptr;
				success = iMathAlphabetGetCharacterAtD(cEngine, cTarget, index, cCharset, &MathCharacter);
				if (!success)
				{
					Library.GetError(cEngine);
				}
				return MathCharacter_buffer;
			}
		}
	}
}
