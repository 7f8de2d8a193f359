/*
 * Splits a string into segments using a native text segmenter. The string is sent as UTF-8, and
 * native code is called twice: once to learn the segment count, then to fill cumulative byte end
 * offsets. Those offsets slice the original bytes back into strings.
 */
using com.gardetix.engine;
using com.gardetix.impl.engine;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace com.gardetix.impl.text {
	public class ITextSegmenterInvoker {
		private const System.Int32 IFACE             = (int)VO_TEXT_I.VO_ITextSegmenter; // 0x00000186

		private const System.Int32 SPLIT             = 0;

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate System.Int32 SplitD(void* engine, void* target, void* charset, voString* str, System.UInt32* ends, System.Int32 capacity);

		public unsafe System.String[] Split(EngineObject target, System.String str) {
			if (target == null)
				throw new System.NullReferenceException("invalid target: null is not allowed");

			if (str == null)
				throw new System.NullReferenceException("invalid string: null is not allowed");

			if (str.Length == 0)
				throw new System.ArgumentException("invalid string: empty string is not allowed");

			var engine = target.Engine.NativeReference;
			var ntarget = target.NativeReference;

			var del = Library.GetDelegateForInterfaceFunction<SplitD>(engine, ntarget, IFACE, SPLIT);

			voString str_;
			var bytes = UTF8Encoding.UTF8.GetBytes(str);
			fixed (System.Byte* bytes_ = bytes) {
				str_.bytes = bytes_;
				str_.byteCount = (System.UIntPtr)(System.UInt64)bytes.Length;

				// Null ends and a zero capacity make this call a count query; -1 marks failure.
				var count = del.Invoke(engine, ntarget, null, &str_, null, 0);
				if (count == -1)
					Library.GetError(engine);

				var ends = new System.UInt32[count];
				fixed (System.UInt32* ends_ = ends) {
					// count takes the value returned by the fill call, and that value sets the
					// size of the result.
					count = del.Invoke(engine, ntarget, null, &str_, ends_, count);
					if (count == -1)
						Library.GetError(engine);
				}

				var strs = new string[count];
				int at = 0;
				for (int k = 0; k < count; ++k) {
					int end = (int)ends[k];
					// Each segment runs from the previous end to its own end; for example, ends
					// {2, 5} give bytes 0..2 and 2..5.
					strs[k] = UTF8Encoding.UTF8.GetString(bytes, at, end - at);
					at = end;
				}

				return strs;
			}
		}
	}
} // namespace com.gardetix.impl.text
