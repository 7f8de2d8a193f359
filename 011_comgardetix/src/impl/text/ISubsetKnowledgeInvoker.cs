/*
 * Forwards the six subset-knowledge operations on an engine object to native code: disable or
 * enable all characters, a set of characters, or one character. Each public method checks its
 * arguments and reads the native engine and target pointers. It then asks
 * Library.GetDelegateForInterfaceFunction for the function at one of the offset constants within
 * interface IFACE and calls it. String overloads encode text as UTF-8 and pass a null charset.
 * Byte overloads pass the caller's bytes with a Charset, after Library.CheckEngine. Both hand the
 * bytes over through a pinned voString, and a false native return leads to a call to
 * Library.GetError with the engine pointer.
 */
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using System.Text;
using com.gardetix.impl.engine;
namespace com.gardetix.impl.text {
  /// <summary>
  /// Invoker class that calls native methods of ISubsetKnowledge interface.<br>See also <see cref="com.gardetix.text.ISubsetKnowledge"/>.</br>
  /// </summary>
  public sealed class ISubsetKnowledgeInvoker {
  	/// <summary>
  	/// Internal enumeration that specifies the associated native interface id.
  	/// </summary>
  	private const int IFACE = (int) VO_TEXT_I.VO_ISubsetKnowledge;
  	/// <summary>
  	/// Internal enumeration that specifies the offset of DisableAllCharacters function in the interface virtual table.
  	/// </summary>
  	private const int DISABLE_ALL_CHARACTERS = 0;
  	/// <summary>
  	/// Internal enumeration that specifies the offset of EnableAllCharacters function in the interface virtual table.
  	/// </summary>
  	private const int ENABLE_ALL_CHARACTERS = 1;
  	/// <summary>
  	/// Internal enumeration that specifies the offset of DisableCharacters function in the interface virtual table.
  	/// </summary>
  	private const int DISABLE_CHARACTERS = 2;
  	/// <summary>
  	/// Internal enumeration that specifies the offset of EnableCharacters function in the interface virtual table.
  	/// </summary>
  	private const int ENABLE_CHARACTERS = 3;
  	/// <summary>
  	/// Internal enumeration that specifies the offset of DisableCharacter function in the interface virtual table.
  	/// </summary>
  	private const int DISABLE_CHARACTER = 4;
  	/// <summary>
  	/// Internal enumeration that specifies the offset of EnableCharacter function in the interface virtual table.
  	/// </summary>
  	private const int ENABLE_CHARACTER = 5;
  	/// <summary>
  	/// <see cref="com.gardetix.text.ISubsetKnowledge.DisableAllCharacters"/>.
  	/// </summary>
  	public unsafe void DisableAllCharacters(com.gardetix.engine.EngineObject target) {
  		// A null target is rejected here, before target.Engine is read, so the caller gets a
  		// NullReferenceException with a message instead of a bare dereference failure.
  		if (target == null) {
  			throw new NullReferenceException("invalid target: null is not allowed");
  		}
  		// The engine pointer comes from the target's own Engine. The same pointer is passed both
  		// to the function lookup and to the native call itself.
  		void* engine = target.Engine.NativeReference;
  		void* __target = target.NativeReference;
  		// The native function is looked up again on every call, at slot DISABLE_ALL_CHARACTERS (0)
  		// of interface IFACE. The offset constants must follow the native table order, because
  		// changing one value routes the call to a different native function.
  		DisableAllCharactersD fun = Library.GetDelegateForInterfaceFunction<DisableAllCharactersD>(engine, __target, IFACE, DISABLE_ALL_CHARACTERS);
  		// The native function reports success as its return value. On false, Library.GetError is
  		// called with the engine pointer, and this method returns nothing in either case.
  		bool __ret = fun(engine, __target);
  		if (!__ret) {
  			Library.GetError(engine);
  		}
  	}
  	/// <summary>
  	/// The delegate uses the Cdecl convention, and its bool return is marshaled as a single byte
  	/// (U1). The parameter list must match the native function exactly, or the call reads the wrong
  	/// arguments.
  	/// </summary>
  	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  	[return: MarshalAs(UnmanagedType.U1)]
  	private unsafe delegate bool DisableAllCharactersD(void* engine, void* target);
  	/// <summary>
  	/// <see cref="com.gardetix.text.ISubsetKnowledge.EnableAllCharacters"/>.
  	/// </summary>
  	public unsafe void EnableAllCharacters(com.gardetix.engine.EngineObject target) {
  		// Same sequence as DisableAllCharacters, but the lookup uses slot ENABLE_ALL_CHARACTERS
  		// (1).
  		if (target == null) {
  			throw new NullReferenceException("invalid target: null is not allowed");
  		}
  		void* engine = target.Engine.NativeReference;
  		void* __target = target.NativeReference;
  		EnableAllCharactersD fun = Library.GetDelegateForInterfaceFunction<EnableAllCharactersD>(engine, __target, IFACE, ENABLE_ALL_CHARACTERS);
  		bool __ret = fun(engine, __target);
  		if (!__ret) {
  			Library.GetError(engine);
  		}
  	}
  	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  	[return: MarshalAs(UnmanagedType.U1)]
  	private unsafe delegate bool EnableAllCharactersD(void* engine, void* target);
  	/// <summary>
  	/// <see cref="com.gardetix.text.ISubsetKnowledge.DisableCharacters"/>.
  	/// </summary>
  	public unsafe void DisableCharacters(com.gardetix.engine.EngineObject target, string characters) {
  		// The checks run in a fixed order: null target, then null characters, then empty
  		// characters. So a null target is reported first even when characters is also invalid.
  		if (target == null) {
  			throw new NullReferenceException("invalid target: null is not allowed");
  		}
  		if (characters == null) {
  			throw new NullReferenceException("invalid characters: null is not allowed");
  		}
  		// Length counts UTF-16 code units, so any non-empty string passes, and an empty one gets
  		// an ArgumentException before any native pointer is read.
  		if (characters.Length == 0) {
  			throw new ArgumentException("invalid characters: empty string is not allowed");
  		}
  		void* engine = target.Engine.NativeReference;
  		void* __target = target.NativeReference;
  		DisableCharactersD fun = Library.GetDelegateForInterfaceFunction<DisableCharactersD>(engine, __target, IFACE, DISABLE_CHARACTERS);
  		voString str = new voString();
  		// The text is sent as UTF-8, so the byte count can exceed the string length; for example,
  		// "aé" has Length 2 but encodes to 3 bytes, giving a byteCount of 3.
  		byte[] __utf8__str = Encoding.UTF8.GetBytes(characters);
  		// Pinning keeps the garbage collector from moving the array while native code reads
  		// through str.bytes. The pointer must not be used after this block ends.
  		fixed (byte* pstr = __utf8__str) {
  			str.bytes = pstr;
  			str.byteCount = new UIntPtr((ulong) __utf8__str.Length);
  			// The charset argument is null here, unlike the byte[] overload, so only the UTF-8
  			// bytes and their count describe the text.
  			bool __ret = fun(engine, __target, null, &str);
  			if (!__ret) {
  				Library.GetError(engine);
  			}
  		}
  	}
  	/// <summary>
  	/// <see cref="com.gardetix.text.ISubsetKnowledge.DisableCharacters"/>.
  	/// </summary>
  	public unsafe void DisableCharacters(com.gardetix.engine.EngineObject target, com.gardetix.engine.Charset charset, byte[] characters) {
  		// Byte-array overload: it validates target, charset and characters in that order, and an
  		// empty array is rejected with ArgumentException.
  		if (target == null) {
  			throw new NullReferenceException("invalid target: null is not allowed");
  		}
  		if (charset == null) {
  			throw new NullReferenceException("invalid charset: null is not allowed");
  		}
  		if (characters == null) {
  			throw new NullReferenceException("invalid characters: null is not allowed");
  		}
  		if (characters.Length == 0) {
  			throw new ArgumentException("invalid characters: empty string is not allowed");
  		}
  		// Library.CheckEngine receives both the target and the charset before any native pointer
  		// is read from them.
  		Library.CheckEngine(target, charset);
  		void* engine = target.Engine.NativeReference;
  		void* __target = target.NativeReference;
  		void* __charset = charset.NativeReference;
  		DisableCharactersD fun = Library.GetDelegateForInterfaceFunction<DisableCharactersD>(engine, __target, IFACE, DISABLE_CHARACTERS);
  		voString str = new voString();
  		// The caller's bytes are passed as they are, with no re-encoding, and byteCount is the
  		// array length; a 4-byte array gives a byteCount of 4.
  		fixed (byte* pstr = characters) {
  			str.bytes = pstr;
  			str.byteCount = new UIntPtr((ulong) characters.Length);
  			bool __ret = fun(engine, __target, __charset, &str);
  			if (!__ret) {
  				Library.GetError(engine);
  			}
  		}
  	}
  	/// <summary>
  	/// One delegate type serves both DisableCharacters overloads: the charset pointer is null for
  	/// the string overload and the Charset's native reference for the byte overload.
  	/// </summary>
  	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  	[return: MarshalAs(UnmanagedType.U1)]
  	private unsafe delegate bool DisableCharactersD(void* engine, void* target, void* charset, voString* str);
  	/// <summary>
  	/// <see cref="com.gardetix.text.ISubsetKnowledge.EnableCharacters"/>.
  	/// </summary>
  	public unsafe void EnableCharacters(com.gardetix.engine.EngineObject target, string characters) {
  		// Mirrors the string DisableCharacters overload step for step, but uses slot
  		// ENABLE_CHARACTERS (3).
  		if (target == null) {
  			throw new NullReferenceException("invalid target: null is not allowed");
  		}
  		if (characters == null) {
  			throw new NullReferenceException("invalid characters: null is not allowed");
  		}
  		if (characters.Length == 0) {
  			throw new ArgumentException("invalid characters: empty string is not allowed");
  		}
  		void* engine = target.Engine.NativeReference;
  		void* __target = target.NativeReference;
  		EnableCharactersD fun = Library.GetDelegateForInterfaceFunction<EnableCharactersD>(engine, __target, IFACE, ENABLE_CHARACTERS);
  		voString str = new voString();
  		byte[] __utf8__str = Encoding.UTF8.GetBytes(characters);
  		fixed (byte* pstr = __utf8__str) {
  			str.bytes = pstr;
  			str.byteCount = new UIntPtr((ulong) __utf8__str.Length);
  			bool __ret = fun(engine, __target, null, &str);
  			if (!__ret) {
  				Library.GetError(engine);
  			}
  		}
  	}
  	/// <summary>
  	/// <see cref="com.gardetix.text.ISubsetKnowledge.EnableCharacters"/>.
  	/// </summary>
  	public unsafe void EnableCharacters(com.gardetix.engine.EngineObject target, com.gardetix.engine.Charset charset, byte[] characters) {
  		// Mirrors the byte DisableCharacters overload, including the CheckEngine call, but uses
  		// slot ENABLE_CHARACTERS (3).
  		if (target == null) {
  			throw new NullReferenceException("invalid target: null is not allowed");
  		}
  		if (charset == null) {
  			throw new NullReferenceException("invalid charset: null is not allowed");
  		}
  		if (characters == null) {
  			throw new NullReferenceException("invalid characters: null is not allowed");
  		}
  		if (characters.Length == 0) {
  			throw new ArgumentException("invalid characters: empty string is not allowed");
  		}
  		Library.CheckEngine(target, charset);
  		void* engine = target.Engine.NativeReference;
  		void* __target = target.NativeReference;
  		void* __charset = charset.NativeReference;
  		EnableCharactersD fun = Library.GetDelegateForInterfaceFunction<EnableCharactersD>(engine, __target, IFACE, ENABLE_CHARACTERS);
  		voString str = new voString();
  		fixed (byte* pstr = characters) {
  			str.bytes = pstr;
  			str.byteCount = new UIntPtr((ulong) characters.Length);
  			bool __ret = fun(engine, __target, __charset, &str);
  			if (!__ret) {
  				Library.GetError(engine);
  			}
  		}
  	}
  	/// <summary>
  	/// This has the same shape as DisableCharactersD, but it is a separate delegate type bound to
  	/// the EnableCharacters slot.
  	/// </summary>
  	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  	[return: MarshalAs(UnmanagedType.U1)]
  	private unsafe delegate bool EnableCharactersD(void* engine, void* target, void* charset, voString* str);
  	/// <summary>
  	/// <see cref="com.gardetix.text.ISubsetKnowledge.DisableCharacter"/>.
  	/// </summary>
  	public unsafe void DisableCharacter(com.gardetix.engine.EngineObject target, string character) {
  		// Uses slot DISABLE_CHARACTER (4). On the managed side only null and empty values are
  		// rejected, so a string with several characters is still encoded and passed on whole.
  		if (target == null) {
  			throw new NullReferenceException("invalid target: null is not allowed");
  		}
  		if (character == null) {
  			throw new NullReferenceException("invalid character: null is not allowed");
  		}
  		if (character.Length == 0) {
  			throw new ArgumentException("invalid character: empty string is not allowed");
  		}
  		void* engine = target.Engine.NativeReference;
  		void* __target = target.NativeReference;
  		DisableCharacterD fun = Library.GetDelegateForInterfaceFunction<DisableCharacterD>(engine, __target, IFACE, DISABLE_CHARACTER);
  		voString str = new voString();
  		byte[] __utf8__str = Encoding.UTF8.GetBytes(character);
  		fixed (byte* pstr = __utf8__str) {
  			str.bytes = pstr;
  			str.byteCount = new UIntPtr((ulong) __utf8__str.Length);
  			bool __ret = fun(engine, __target, null, &str);
  			if (!__ret) {
  				Library.GetError(engine);
  			}
  		}
  	}
  	/// <summary>
  	/// <see cref="com.gardetix.text.ISubsetKnowledge.DisableCharacter"/>.
  	/// </summary>
  	public unsafe void DisableCharacter(com.gardetix.engine.EngineObject target, com.gardetix.engine.Charset charset, byte[] character) {
  		// Byte overload for one character: the bytes are expected in the given charset's encoding,
  		// and they go through the same checks and CheckEngine call as the plural form.
  		if (target == null) {
  			throw new NullReferenceException("invalid target: null is not allowed");
  		}
  		if (charset == null) {
  			throw new NullReferenceException("invalid charset: null is not allowed");
  		}
  		if (character == null) {
  			throw new NullReferenceException("invalid character: null is not allowed");
  		}
  		if (character.Length == 0) {
  			throw new ArgumentException("invalid character: empty string is not allowed");
  		}
  		Library.CheckEngine(target, charset);
  		void* engine = target.Engine.NativeReference;
  		void* __target = target.NativeReference;
  		void* __charset = charset.NativeReference;
  		DisableCharacterD fun = Library.GetDelegateForInterfaceFunction<DisableCharacterD>(engine, __target, IFACE, DISABLE_CHARACTER);
  		voString str = new voString();
  		fixed (byte* pstr = character) {
  			str.bytes = pstr;
  			str.byteCount = new UIntPtr((ulong) character.Length);
  			bool __ret = fun(engine, __target, __charset, &str);
  			if (!__ret) {
  				Library.GetError(engine);
  			}
  		}
  	}
  	/// <summary>
  	/// The native signature matches the other character delegates: engine, target, an optional
  	/// charset, and a voString pointer.
  	/// </summary>
  	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  	[return: MarshalAs(UnmanagedType.U1)]
  	private unsafe delegate bool DisableCharacterD(void* engine, void* target, void* charset, voString* str);
  	/// <summary>
  	/// <see cref="com.gardetix.text.ISubsetKnowledge.EnableCharacter"/>.
  	/// </summary>
  	public unsafe void EnableCharacter(com.gardetix.engine.EngineObject target, string character) {
  		// Uses slot ENABLE_CHARACTER (5), with UTF-8 encoding and a null charset, just like
  		// DisableCharacter.
  		if (target == null) {
  			throw new NullReferenceException("invalid target: null is not allowed");
  		}
  		if (character == null) {
  			throw new NullReferenceException("invalid character: null is not allowed");
  		}
  		if (character.Length == 0) {
  			throw new ArgumentException("invalid character: empty string is not allowed");
  		}
  		void* engine = target.Engine.NativeReference;
  		void* __target = target.NativeReference;
  		EnableCharacterD fun = Library.GetDelegateForInterfaceFunction<EnableCharacterD>(engine, __target, IFACE, ENABLE_CHARACTER);
  		voString str = new voString();
  		byte[] __utf8__str = Encoding.UTF8.GetBytes(character);
  		fixed (byte* pstr = __utf8__str) {
  			str.bytes = pstr;
  			str.byteCount = new UIntPtr((ulong) __utf8__str.Length);
  			bool __ret = fun(engine, __target, null, &str);
  			if (!__ret) {
  				Library.GetError(engine);
  			}
  		}
  	}
  	/// <summary>
  	/// <see cref="com.gardetix.text.ISubsetKnowledge.EnableCharacter"/>.
  	/// </summary>
  	public unsafe void EnableCharacter(com.gardetix.engine.EngineObject target, com.gardetix.engine.Charset charset, byte[] character) {
  		// Byte overload at slot ENABLE_CHARACTER (5); it passes the charset's native reference
  		// along with the pinned bytes.
  		if (target == null) {
  			throw new NullReferenceException("invalid target: null is not allowed");
  		}
  		if (charset == null) {
  			throw new NullReferenceException("invalid charset: null is not allowed");
  		}
  		if (character == null) {
  			throw new NullReferenceException("invalid character: null is not allowed");
  		}
  		if (character.Length == 0) {
  			throw new ArgumentException("invalid character: empty string is not allowed");
  		}
  		Library.CheckEngine(target, charset);
  		void* engine = target.Engine.NativeReference;
  		void* __target = target.NativeReference;
  		void* __charset = charset.NativeReference;
  		EnableCharacterD fun = Library.GetDelegateForInterfaceFunction<EnableCharacterD>(engine, __target, IFACE, ENABLE_CHARACTER);
  		voString str = new voString();
  		fixed (byte* pstr = character) {
  			str.bytes = pstr;
  			str.byteCount = new UIntPtr((ulong) character.Length);
  			bool __ret = fun(engine, __target, __charset, &str);
  			if (!__ret) {
  				Library.GetError(engine);
  			}
  		}
  	}
  	/// <summary>
  	/// The last delegate of the table; each of the six slots 0 to 5 has its own delegate type.
  	/// </summary>
  	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  	[return: MarshalAs(UnmanagedType.U1)]
  	private unsafe delegate bool EnableCharacterD(void* engine, void* target, void* charset, voString* str);
  }
}
