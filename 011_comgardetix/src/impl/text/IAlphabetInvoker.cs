/*
 * Reads the symbols of a native alphabet object through the function slots of its native
 * interface. Each public method gets a native function from
 * Library.GetDelegateForInterfaceFunction, using the engine and target native references. It then
 * calls that function and passes any failure to Library.GetError. GetSymbolAt calls native code
 * twice: first to learn the byte length, then to fill a managed buffer of that size. It returns
 * either text decoded as UTF-8 or raw bytes in a given charset.
 */
using com.gardetix.engine;
using com.gardetix.impl.engine;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace com.gardetix.impl.text {
	public sealed class IAlphabetInvoker {
		/// <summary>
		/// Interface id that selects the native function table; the slot constants below index into
		/// it.
		/// </summary>
		private const System.Int32 IFACE             = (int)VO_TEXT_I.VO_IAlphabet; // 0x00000190

		private const System.Int32 GET_SYMBOL_COUNT  = 0;
		private const System.Int32 GET_SYMBOL_AT     = 1;

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate System.Int32 GetSymbolCountD(void* engine, void* target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate System.Boolean GetSymbolAtD(void* engine, void* target, System.UInt32 index, void* charset, voString* str);

		public IAlphabetInvoker() {
		}

		public unsafe System.UInt32 GetSymbolCount(EngineObject target) {
			if (target == null)
				throw new System.NullReferenceException("invalid target: null is not allowed");

			var engine = target.Engine.NativeReference;
			var ntarget = target.NativeReference;

			var del = Library.GetDelegateForInterfaceFunction<GetSymbolCountD>(engine, ntarget, IFACE, GET_SYMBOL_COUNT);

			var count = del.Invoke(engine, ntarget);
			// A count of -1 marks a native failure; any other value is cast to UInt32 on return.
			if (count == -1)
				Library.GetError(engine);

			return (System.UInt32)count;
		}

		public unsafe System.String GetSymbolAt(EngineObject target, System.UInt32 index) {
			if (target == null)
				throw new System.NullReferenceException("invalid target: null is not allowed");

			var engine = target.Engine.NativeReference;
			var ntarget = target.NativeReference;

			var del = Library.GetDelegateForInterfaceFunction<GetSymbolAtD>(engine, ntarget, IFACE, GET_SYMBOL_AT);

			// The first call leaves bytes unset and only learns byteCount, which sizes the array
			// below.
			voString str_;
			var result = del.Invoke(engine, ntarget, index, null, &str_);
			if (!result)
				Library.GetError(engine);

			var bytes = new System.Byte[(System.UInt32)str_.byteCount];
			// Pinning keeps the array in place while native code writes into it during the second
			// call.
			fixed (System.Byte* bytes_ = bytes) {
				str_.bytes = bytes_;
				result = del.Invoke(engine, ntarget, index, null, &str_);
				if (!result)
					Library.GetError(engine);

				// No charset was passed to native code, so the bytes are decoded as UTF-8.
				return UTF8Encoding.UTF8.GetString(bytes, 0, bytes.Length);
			}
		}

		public unsafe System.Byte[] GetSymbolAt(EngineObject target, System.UInt32 index, Charset charset) {
			if (target == null)
				throw new System.NullReferenceException("invalid target: null is not allowed");

			if (charset == null)
				throw new System.NullReferenceException("invalid charset: null is not allowed");

			// Library.CheckEngine is called on both objects before their native references are
			// used together in one call.
			Library.CheckEngine(target, charset);

			var engine = target.Engine.NativeReference;
			var ntarget = target.NativeReference;
			var ncharset = charset.NativeReference;

			var del = Library.GetDelegateForInterfaceFunction<GetSymbolAtD>(engine, ntarget, IFACE, GET_SYMBOL_AT);

			voString str_;
			var result = del.Invoke(engine, ntarget, index, ncharset, &str_);
			if (!result)
				Library.GetError(engine);

			var bytes = new System.Byte[(System.UInt32)str_.byteCount];
			fixed (System.Byte* bytes_ = bytes) {
				str_.bytes = bytes_;
				result = del.Invoke(engine, ntarget, index, ncharset, &str_);
				if (!result)
					Library.GetError(engine);

				// The bytes are returned as written, in the encoding of the given charset, without
				// decoding.
				return bytes;
			}
		}
	}
} // namespace com.gardetix.impl.text
