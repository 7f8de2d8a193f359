/*
 * Reads the current word from a native word iterator, either as a .NET string or as raw bytes in a
 * chosen charset. Each Get resolves slot GET of interface IFACE and calls it twice. The first
 * call, with an empty voString, only learns the byte count. The second call fills a pinned array
 * of exactly that size. The string overload passes a null charset and decodes the result as UTF-8.
 */
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using System.Text;
using com.gardetix.impl.engine;
namespace com.gardetix.impl.text {
  /// <summary>
  /// Invoker class that calls native methods of WordIterator interface.<br>See also <see cref="com.gardetix.text.IWordIterator"/>.</br>
  /// </summary>
  public sealed class IWordIteratorInvoker : IIteratorInvoker {
  	/// <summary>
  	/// Internal enumeration that specifies the associated native interface id.
  	/// </summary>
  	private const int IFACE = (int) VO_TEXT_I.VO_IWordIterator;
  	/// <summary>
  	/// Internal enumeration that specifies the offset of Get function in the interface virtual table.
  	/// </summary>
  	private const int GET = 3;
  	/// <summary>
  	/// <see cref="com.gardetix.text.IWordIterator.Get"/>.
  	/// </summary>
  	public unsafe string Get(com.gardetix.engine.EngineObject target) {
  		if (target == null) {
  			throw new NullReferenceException("invalid target: null is not allowed");
  		}
  		void* engine = target.Engine.NativeReference;
  		void* __target = target.NativeReference;
  		// Slot GET is 3 within this interface's function table.
  		GetD fun = Library.GetDelegateForInterfaceFunction<GetD>(engine, __target, IFACE, GET);
  		// new voString() zeroes every field, so the first call sees a null bytes pointer and a
  		// zero count, and is expected to report the needed byteCount.
  		voString str = new voString();
  		bool __ret = fun(engine, __target, null, &str);
  		if (!__ret) {
  			Library.GetError(engine);
  		}
  		// The buffer is sized from the reported count; for example, a byteCount of 5 allocates 5
  		// bytes. If the count is zero, the array is empty, and fixed then yields a null pointer.
  		byte[] __utf8__str = new byte[(int)(uint) str.byteCount];
  		fixed (byte* __pstr = __utf8__str) {
  			str.bytes = __pstr;
  			// The second call writes into the pinned buffer. It reuses str, whose byteCount still
  			// holds the size from the first call.
  			__ret = fun(engine, __target, null, &str);
  			if (!__ret) {
  				Library.GetError(engine);
  			}
  			// The whole buffer is decoded as UTF-8, matching the null charset passed to both
  			// calls.
  			return Encoding.UTF8.GetString(__utf8__str, 0, __utf8__str.Length);
  		}
  	}
  	/// <summary>
  	/// <see cref="com.gardetix.text.IWordIterator.Get"/>.
  	/// </summary>
  	public unsafe byte[] Get(com.gardetix.engine.EngineObject target, com.gardetix.engine.Charset charset) {
  		if (target == null) {
  			throw new NullReferenceException("invalid target: null is not allowed");
  		}
  		if (charset == null) {
  			throw new NullReferenceException("invalid charset: null is not allowed");
  		}
  		Library.CheckEngine(target, charset);
  		void* engine = target.Engine.NativeReference;
  		void* __target = target.NativeReference;
  		void* __charset = charset.NativeReference;
  		GetD fun = Library.GetDelegateForInterfaceFunction<GetD>(engine, __target, IFACE, GET);
  		voString str = new voString();
  		bool __ret = fun(engine, __target, __charset, &str);
  		if (!__ret) {
  			Library.GetError(engine);
  		}
  		// Here the bytes are returned without decoding, since they are in the encoding of the
  		// given charset.
  		byte[] __str = new byte[(int)(uint)str.byteCount];
  		fixed (byte* pstr = __str) {
  			str.bytes = pstr;
  			__ret = fun(engine, __target, __charset, &str);
  			if (!__ret) {
  				Library.GetError(engine);
  			}
  			return __str;
  		}
  	}
  	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  	[return: MarshalAs(UnmanagedType.U1)]
  	private unsafe delegate bool GetD(void* engine, void* target, void* charset, voString* str);
  }
}
