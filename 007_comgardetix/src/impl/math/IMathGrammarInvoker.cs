/*
 * Forwards grammar-building calls for a math engine object to native functions, with one public
 * method per native function. Each method checks its managed arguments and reads the native
 * references of target's engine and of target. It then asks
 * impl.engine.Library.GetDelegateForInterfaceFunction for a delegate at interface IFACE and the
 * method's own function index, invokes it, and on a failing result calls
 * impl.engine.Library.GetError with the engine reference. The create methods wrap names and
 * strings in voString records over pinned byte arrays and return the native symbol int, which is
 * negative on failure. The rule methods and SetStartSymbol pass symbol ints through unchanged and
 * get back a bool. No state is kept between calls.
 */
using System;

namespace com.gardetix.impl.math
{


	/// <summary>
	/// Holds only constants and delegate types, with no instance fields. Every call resolves its
	/// delegate afresh, so one instance can serve any number of targets and engines.
	/// </summary>
	public unsafe sealed class IMathGrammarInvoker
	{
		/// <summary>
		/// The lookups below pass these constants. They must equal the native interface and
		/// function indices, or a call reaches the wrong native function with the wrong arguments.
		/// </summary>
		private const int IFACE = (int)VO_MATH_I.VO_IMathGrammar;
		/// <summary>
		/// The function indices run from 0 to 23 with no gaps, and each constant is used by exactly
		/// one public method.
		/// </summary>
		private const int CREATE_TERMINAL_SYMBOL = 0;
		private const int CREATE_NON_TERMINAL_SYMBOL = 1;
		private const int ADD_IDENTITY_RULE = 2;
		private const int ADD_HORIZONTAL_PAIR_RULE = 3;
		private const int ADD_FENCE_RULE = 4;
		private const int ADD_FRACTION_RULE = 5;
		private const int ADD_SQRT_RULE = 6;
		private const int ADD_SUBSCRIPT_RULE = 7;
		private const int ADD_SUPERSCRIPT_RULE = 8;
		private const int ADD_SUBSUPERSCRIPT_RULE = 9;
		private const int ADD_UNDERSCRIPT_RULE = 10;
		private const int ADD_OVERSCRIPT_RULE = 11;
		private const int ADD_UNDEROVERSCRIPT_RULE = 12;
		private const int SET_START_SYMBOL = 13;
		private const int ADD_PRESUPERSCRIPT_RULE = 14;
		private const int ADD_VERTICAL_PAIR_RULE = 15;
		private const int ADD_LEFT_FENCE_RULE = 16;
		private const int ADD_PRESUBSCRIPT_RULE = 17;
		private const int ADD_COLUMNAR_OPERATION_RULE = 18;
		private const int ADD_VERTICAL_LIST_RULE = 19;
		private const int ADD_TABLE_RULE = 20;
		private const int ADD_PARTIAL_FRACTION_NUMERATOR_RULE = 21;
		private const int ADD_PARTIAL_FRACTION_DENOMINATOR_RULE = 22;
		private const int ADD_SLANTED_FRACTION_RULE = 23;

		/// <summary>
		/// The delegate's parameter list and Cdecl convention must match the native function
		/// exactly, because the marshaller builds the call from them alone. The int result is the
		/// new symbol, and a negative value means failure. The charset pointer may be null, which
		/// the string overloads send.
		/// </summary>
		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private unsafe delegate int CreateTerminalSymbolD(void* engine, void* target, void* charset, impl.engine.voString* name, impl.engine.voString* str);

		/// <summary>
		/// This has the same shape as the terminal delegate but takes one voString, so it has four
		/// parameters instead of five.
		/// </summary>
		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private unsafe delegate int CreateNonTerminalSymbolD(void* engine, void* target, void* charset, impl.engine.voString* name);

		/// <summary>
		/// The return is marshalled as a one-byte boolean. Without U1, the default bool marshalling
		/// reads four bytes, and stray upper bytes could turn a native false into true. The same
		/// attribute is repeated on every rule delegate below.
		/// </summary>
		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddIdentityRuleD(void* engine, void* target, int targetSymbol, int sourceSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddHorizontalPairRuleD(void* engine, void* target, int targetSymbol, int leftSymbol, int rightSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddFenceRuleD(void* engine, void* target, int targetSymbol, int sourceSymbol, int leftSymbol, int rightSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddFractionRuleD(void* engine, void* target, int targetSymbol, int numeratorSymbol, int denominatorSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddSqrtRuleD(void* engine, void* target, int targetSymbol, int sourceSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddSubscriptRuleD(void* engine, void* target, int targetSymbol, int sourceSymbol, int indexSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddSuperscriptRuleD(void* engine, void* target, int targetSymbol, int sourceSymbol, int exponentSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddSubsuperscriptRuleD(void* engine, void* target, int targetSymbol, int sourceSymbol, int indexSymbol, int exponentSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddUnderscriptRuleD(void* engine, void* target, int targetSymbol, int sourceSymbol, int bottomSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddOverscriptRuleD(void* engine, void* target, int targetSymbol, int sourceSymbol, int topSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddUnderoverscriptRuleD(void* engine, void* target, int targetSymbol, int sourceSymbol, int bottomSymbol, int topSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool SetStartSymbolD(void* engine, void* target, int startSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddPresuperscriptRuleD(void* engine, void* target, int targetSymbol, int sourceSymbol, int exponentSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddVerticalPairRuleD(void* engine, void* target, int targetSymbol, int topSymbol, int bottomSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddLeftFenceRuleD(void* engine, void* target, int targetSymbol, int sourceSymbol, int leftSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddPresubscriptRuleD(void* engine, void* target, int targetSymbol, int sourceSymbol, int indexSymbol);

		/// <summary>
		/// The three trailing ints are flag words that are passed through as they stand. They come
		/// after the two symbol ints, so swapping them with a symbol still compiles.
		/// </summary>
		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddColumnarOperationRuleD(void* engine, void* target, int targetSymbol, int digitSymbol, int carrySymbol, int decimalSeparatorFlags, int cancelFlags, int operationFlags);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddVerticalListRuleD(void* engine, void* target, int targetSymbol, int sourceSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddTableRuleD(void* engine, void* target, int targetSymbol, int sourceSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddPartialFractionNumeratorRuleD(void* engine, void* target, int targetSymbol, int numeratorSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddPartialFractionDenominatorRuleD(void* engine, void* target, int targetSymbol, int denominatorSymbol);

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool AddSlantedFractionRuleD(void* engine, void* target, int targetSymbol, int numeratorSymbol, int denominatorSymbol);

		/// <summary>
		/// Nothing needs to be set up before the methods are called, because every native lookup
		/// happens per call.
		/// </summary>
		public IMathGrammarInvoker()
		{
		}

		/// <summary>
		/// Encodes name and str as UTF-8 and creates a terminal symbol with a null charset. It
		/// returns the native symbol int, which is negative when the native call failed.
		/// </summary>
		public int CreateTerminalSymbol(com.gardetix.engine.EngineObject target, string name, string str)
		{
			// Each null check throws NullReferenceException rather than ArgumentNullException,
			// before any native reference is read.
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (name == null)
			{
				throw new NullReferenceException("invalid name: null is not allowed");
			}
			// An empty name is rejected here, so the encoded array always has at least one byte. A
			// fixed statement over an empty array would otherwise give a null pointer.
			if (name.Length == 0)
			{
				throw new ArgumentException("invalid name: empty string is not allowed");
			}
			if (str == null)
			{
				throw new NullReferenceException("invalid str: null is not allowed");
			}
			if (str.Length == 0)
			{
				throw new ArgumentException("invalid str: empty string is not allowed");
			}
			// Both references are read before the lookup, because the lookup and the native call
			// each take the engine and target pointers together.
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			// The delegate is looked up on every call rather than cached. Its type argument must
			// be the delegate declared for the same index, or the arguments are laid out wrongly.
			CreateTerminalSymbolD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<CreateTerminalSymbolD>(engineReference, targetReference, IFACE, CREATE_TERMINAL_SYMBOL);
			impl.engine.voString nameString = default(impl.engine.voString);
			impl.engine.voString strString = default(impl.engine.voString);
			// Byte counts differ from string lengths. For example, "π" has Length 1 but encodes to
			// 2 bytes, and "x²" has Length 2 but encodes to 3 bytes.
			byte[] nameBytes = System.Text.Encoding.UTF8.GetBytes(name);
			byte[] strBytes = System.Text.Encoding.UTF8.GetBytes(str);
			// The nested fixed blocks pin both arrays so the garbage collector cannot move them
			// during the native call. The pointers stored in the voString records are valid only
			// inside these blocks, which is why the invoke and the result check stay inside.
			fixed (byte* namePtr = nameBytes)
			{
				fixed (byte* strPtr = strBytes)
				{
					nameString.bytes = namePtr;
					// byteCount comes from the encoded array, not from the string. An array length
					// is never negative, so widening it through ulong to UIntPtr keeps the exact
					// value.
					nameString.byteCount = (System.UIntPtr)(ulong)nameBytes.Length;
					strString.bytes = strPtr;
					strString.byteCount = (System.UIntPtr)(ulong)strBytes.Length;
					// The voString records are stack locals, and their addresses are passed. A
					// null charset is passed because the bytes were encoded as UTF-8 here.
					int symbol = delegateForInterfaceFunction.Invoke(engineReference, targetReference, null, &nameString, &strString);
					// A negative symbol is the failure signal, and it is handed to GetError with
					// the engine reference. If GetError returns, the negative value is still
					// returned as it stands.
					if (symbol < 0)
					{
						impl.engine.Library.GetError(engineReference);
					}
					return symbol;
				}
			}
		}

		/// <summary>
		/// The caller supplies already-encoded bytes along with their charset. No encoding or
		/// copying happens, and the caller's arrays are pinned and read directly.
		/// </summary>
		public int CreateTerminalSymbol(com.gardetix.engine.EngineObject target, com.gardetix.engine.Charset charset, byte[] name, byte[] str)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			// The charset is required here, unlike in the string overload, because its native
			// reference replaces the null sent there.
			if (charset == null)
			{
				throw new NullReferenceException("invalid charset: null is not allowed");
			}
			if (name == null)
			{
				throw new NullReferenceException("invalid name: null is not allowed");
			}
			if (name.Length == 0)
			{
				throw new ArgumentException("invalid name: empty string is not allowed");
			}
			if (str == null)
			{
				throw new NullReferenceException("invalid str: null is not allowed");
			}
			if (str.Length == 0)
			{
				throw new ArgumentException("invalid str: empty string is not allowed");
			}
			// target and charset go to CheckEngine together, before any native reference is read
			// or any native function is looked up.
			impl.engine.Library.CheckEngine(target, (com.gardetix.engine.IEngineObject)charset);
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			void* charsetReference = charset.NativeReference;
			CreateTerminalSymbolD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<CreateTerminalSymbolD>(engineReference, targetReference, IFACE, CREATE_TERMINAL_SYMBOL);
			impl.engine.voString nameString = default(impl.engine.voString);
			impl.engine.voString strString = default(impl.engine.voString);
			// The caller's own array is pinned, so byteCount equals the array length. For example,
			// a 5-byte array gives byteCount 5, whatever the charset.
			fixed (byte* namePtr = name)
			{
				fixed (byte* strPtr = str)
				{
					nameString.bytes = namePtr;
					nameString.byteCount = (System.UIntPtr)(ulong)name.Length;
					strString.bytes = strPtr;
					strString.byteCount = (System.UIntPtr)(ulong)str.Length;
					// The charset reference sits in the third argument position, where the string
					// overload passes null.
					int symbol = delegateForInterfaceFunction.Invoke(engineReference, targetReference, charsetReference, &nameString, &strString);
					// The failure rule is the same as in the string overload: a negative symbol is
					// reported through GetError and then returned unchanged.
					if (symbol < 0)
					{
						impl.engine.Library.GetError(engineReference);
					}
					return symbol;
				}
			}
		}

		/// <summary>
		/// Creates a non-terminal symbol from a UTF-8 encoded name with a null charset. It returns
		/// the native symbol int, which is negative on failure.
		/// </summary>
		public int CreateNonTerminalSymbol(com.gardetix.engine.EngineObject target, string name)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (name == null)
			{
				throw new NullReferenceException("invalid name: null is not allowed");
			}
			// Rejecting the empty name keeps the fixed pointer below from being null and
			// guarantees a nonzero byteCount.
			if (name.Length == 0)
			{
				throw new ArgumentException("invalid name: empty string is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			CreateNonTerminalSymbolD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<CreateNonTerminalSymbolD>(engineReference, targetReference, IFACE, CREATE_NON_TERMINAL_SYMBOL);
			impl.engine.voString nameString = default(impl.engine.voString);
			// The encoded byte count can exceed name.Length for characters outside ASCII. For
			// example, "é" becomes 2 bytes.
			byte[] nameBytes = System.Text.Encoding.UTF8.GetBytes(name);
			// The name array is pinned only for the duration of the native call. The voString must
			// not be used after this block ends.
			fixed (byte* namePtr = nameBytes)
			{
				nameString.bytes = namePtr;
				nameString.byteCount = (System.UIntPtr)(ulong)nameBytes.Length;
				// The delegate takes four arguments. The charset slot is null because the name was
				// encoded as UTF-8 above.
				int symbol = delegateForInterfaceFunction.Invoke(engineReference, targetReference, null, &nameString);
				if (symbol < 0)
				{
					impl.engine.Library.GetError(engineReference);
				}
				return symbol;
			}
		}

		/// <summary>
		/// Takes pre-encoded name bytes with their charset and passes them as they are to the same
		/// native function as the string overload.
		/// </summary>
		public int CreateNonTerminalSymbol(com.gardetix.engine.EngineObject target, com.gardetix.engine.Charset charset, byte[] name)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (charset == null)
			{
				throw new NullReferenceException("invalid charset: null is not allowed");
			}
			if (name == null)
			{
				throw new NullReferenceException("invalid name: null is not allowed");
			}
			if (name.Length == 0)
			{
				throw new ArgumentException("invalid name: empty string is not allowed");
			}
			// CheckEngine sees target and charset before the native references are read, as in the
			// byte overload of CreateTerminalSymbol.
			impl.engine.Library.CheckEngine(target, (com.gardetix.engine.IEngineObject)charset);
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			void* charsetReference = charset.NativeReference;
			CreateNonTerminalSymbolD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<CreateNonTerminalSymbolD>(engineReference, targetReference, IFACE, CREATE_NON_TERMINAL_SYMBOL);
			impl.engine.voString nameString = default(impl.engine.voString);
			fixed (byte* namePtr = name)
			{
				nameString.bytes = namePtr;
				nameString.byteCount = (System.UIntPtr)(ulong)name.Length;
				// The charset reference replaces the null used by the string overload. A negative
				// result is reported and then returned.
				int symbol = delegateForInterfaceFunction.Invoke(engineReference, targetReference, charsetReference, &nameString);
				if (symbol < 0)
				{
					impl.engine.Library.GetError(engineReference);
				}
				return symbol;
			}
		}

		/// <summary>
		/// Adds an identity rule from sourceSymbol to targetSymbol. This method sets the pattern
		/// that every rule method below follows: only target is null-checked, and the symbol ints
		/// are passed unchanged with no range check here.
		/// </summary>
		public void AddIdentityRule(com.gardetix.engine.EngineObject target, int targetSymbol, int sourceSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddIdentityRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddIdentityRuleD>(engineReference, targetReference, IFACE, ADD_IDENTITY_RULE);
			// The native function reports success as a bool. The method has no return value, so
			// GetError is the only place a failure surfaces.
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, sourceSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// Passes leftSymbol and then rightSymbol in the delegate's order. All three arguments are
		/// ints, so swapping two of them would compile without complaint.
		/// </summary>
		public void AddHorizontalPairRule(com.gardetix.engine.EngineObject target, int targetSymbol, int leftSymbol, int rightSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddHorizontalPairRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddHorizontalPairRuleD>(engineReference, targetReference, IFACE, ADD_HORIZONTAL_PAIR_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, leftSymbol, rightSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// Four symbol ints go in the order target, source, left, right. That order has to match
		/// AddFenceRuleD exactly, because nothing in the types catches a transposition.
		/// </summary>
		public void AddFenceRule(com.gardetix.engine.EngineObject target, int targetSymbol, int sourceSymbol, int leftSymbol, int rightSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddFenceRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddFenceRuleD>(engineReference, targetReference, IFACE, ADD_FENCE_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, sourceSymbol, leftSymbol, rightSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// Passes the numerator before the denominator. AddSlantedFractionRule has the same
		/// argument shape but calls a different native function.
		/// </summary>
		public void AddFractionRule(com.gardetix.engine.EngineObject target, int targetSymbol, int numeratorSymbol, int denominatorSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddFractionRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddFractionRuleD>(engineReference, targetReference, IFACE, ADD_FRACTION_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, numeratorSymbol, denominatorSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// Calls function index 6 with one source symbol. The argument shape is the same as
		/// AddIdentityRule, but the native function is different.
		/// </summary>
		public void AddSqrtRule(com.gardetix.engine.EngineObject target, int targetSymbol, int sourceSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddSqrtRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddSqrtRuleD>(engineReference, targetReference, IFACE, ADD_SQRT_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, sourceSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// indexSymbol is the third symbol argument. It is used the same way in
		/// AddPresubscriptRule, which calls index 17 instead of 7.
		/// </summary>
		public void AddSubscriptRule(com.gardetix.engine.EngineObject target, int targetSymbol, int sourceSymbol, int indexSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddSubscriptRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddSubscriptRuleD>(engineReference, targetReference, IFACE, ADD_SUBSCRIPT_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, sourceSymbol, indexSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// exponentSymbol is the third symbol argument. The same arguments are passed by
		/// AddPresuperscriptRule, which calls index 14 instead of 8.
		/// </summary>
		public void AddSuperscriptRule(com.gardetix.engine.EngineObject target, int targetSymbol, int sourceSymbol, int exponentSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddSuperscriptRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddSuperscriptRuleD>(engineReference, targetReference, IFACE, ADD_SUPERSCRIPT_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, sourceSymbol, exponentSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// indexSymbol comes before exponentSymbol. This is the same order as in AddSubscriptRule
		/// followed by AddSuperscriptRule.
		/// </summary>
		public void AddSubsuperscriptRule(com.gardetix.engine.EngineObject target, int targetSymbol, int sourceSymbol, int indexSymbol, int exponentSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddSubsuperscriptRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddSubsuperscriptRuleD>(engineReference, targetReference, IFACE, ADD_SUBSUPERSCRIPT_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, sourceSymbol, indexSymbol, exponentSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// bottomSymbol is the third symbol argument, passed to function index 10.
		/// </summary>
		public void AddUnderscriptRule(com.gardetix.engine.EngineObject target, int targetSymbol, int sourceSymbol, int bottomSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddUnderscriptRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddUnderscriptRuleD>(engineReference, targetReference, IFACE, ADD_UNDERSCRIPT_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, sourceSymbol, bottomSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// topSymbol is the third symbol argument, passed to function index 11.
		/// </summary>
		public void AddOverscriptRule(com.gardetix.engine.EngineObject target, int targetSymbol, int sourceSymbol, int topSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddOverscriptRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddOverscriptRuleD>(engineReference, targetReference, IFACE, ADD_OVERSCRIPT_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, sourceSymbol, topSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// bottomSymbol comes before topSymbol here. AddVerticalPairRule uses the opposite order,
		/// top before bottom.
		/// </summary>
		public void AddUnderoverscriptRule(com.gardetix.engine.EngineObject target, int targetSymbol, int sourceSymbol, int bottomSymbol, int topSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddUnderoverscriptRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddUnderoverscriptRuleD>(engineReference, targetReference, IFACE, ADD_UNDEROVERSCRIPT_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, sourceSymbol, bottomSymbol, topSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// Takes a single symbol with no rule arguments. Its index, 13, sits between the script
		/// rules, so the indices do not follow the kind of operation.
		/// </summary>
		public void SetStartSymbol(com.gardetix.engine.EngineObject target, int startSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			SetStartSymbolD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<SetStartSymbolD>(engineReference, targetReference, IFACE, SET_START_SYMBOL);
			// The start symbol is passed unchanged, and a false result goes to GetError like every
			// other rule method.
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, startSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// The argument shape matches AddSuperscriptRule, but the call goes to function index 14.
		/// </summary>
		public void AddPresuperscriptRule(com.gardetix.engine.EngineObject target, int targetSymbol, int sourceSymbol, int exponentSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddPresuperscriptRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddPresuperscriptRuleD>(engineReference, targetReference, IFACE, ADD_PRESUPERSCRIPT_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, sourceSymbol, exponentSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// topSymbol comes before bottomSymbol, which is the reverse of the order in
		/// AddUnderoverscriptRule. Callers passing named variables should keep that in mind.
		/// </summary>
		public void AddVerticalPairRule(com.gardetix.engine.EngineObject target, int targetSymbol, int topSymbol, int bottomSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddVerticalPairRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddVerticalPairRuleD>(engineReference, targetReference, IFACE, ADD_VERTICAL_PAIR_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, topSymbol, bottomSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// Takes only a left symbol, unlike AddFenceRule, which takes both left and right, and
		/// calls function index 16.
		/// </summary>
		public void AddLeftFenceRule(com.gardetix.engine.EngineObject target, int targetSymbol, int sourceSymbol, int leftSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddLeftFenceRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddLeftFenceRuleD>(engineReference, targetReference, IFACE, ADD_LEFT_FENCE_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, sourceSymbol, leftSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// The argument shape matches AddSubscriptRule, but the call goes to function index 17.
		/// </summary>
		public void AddPresubscriptRule(com.gardetix.engine.EngineObject target, int targetSymbol, int sourceSymbol, int indexSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddPresubscriptRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddPresubscriptRuleD>(engineReference, targetReference, IFACE, ADD_PRESUBSCRIPT_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, sourceSymbol, indexSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// The three flag ints follow the digit and carry symbols and are forwarded without being
		/// checked or combined here.
		/// </summary>
		public void AddColumnarOperationRule(com.gardetix.engine.EngineObject target, int targetSymbol, int digitSymbol, int carrySymbol, int decimalSeparatorFlags, int cancelFlags, int operationFlags)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddColumnarOperationRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddColumnarOperationRuleD>(engineReference, targetReference, IFACE, ADD_COLUMNAR_OPERATION_RULE);
			// Seven arguments reach the native function: the two references, three symbol ints,
			// and three flag ints, in the declared order.
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, digitSymbol, carrySymbol, decimalSeparatorFlags, cancelFlags, operationFlags);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// Calls function index 19 with one source symbol and the usual identity-rule argument
		/// shape.
		/// </summary>
		public void AddVerticalListRule(com.gardetix.engine.EngineObject target, int targetSymbol, int sourceSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddVerticalListRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddVerticalListRuleD>(engineReference, targetReference, IFACE, ADD_VERTICAL_LIST_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, sourceSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// Calls function index 20 with the same two symbol ints as AddVerticalListRule, but the
		/// native function is different.
		/// </summary>
		public void AddTableRule(com.gardetix.engine.EngineObject target, int targetSymbol, int sourceSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddTableRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddTableRuleD>(engineReference, targetReference, IFACE, ADD_TABLE_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, sourceSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// Calls function index 21, the constant ADD_PARTIAL_FRACTION_NUMERATOR_RULE, with only a
		/// numerator symbol besides the target symbol.
		/// </summary>
		public void AddPartialNumeratorFractionRule(com.gardetix.engine.EngineObject target, int targetSymbol, int numeratorSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddPartialFractionNumeratorRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddPartialFractionNumeratorRuleD>(engineReference, targetReference, IFACE, ADD_PARTIAL_FRACTION_NUMERATOR_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, numeratorSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// Calls function index 22, the constant ADD_PARTIAL_FRACTION_DENOMINATOR_RULE, with only a
		/// denominator symbol besides the target symbol.
		/// </summary>
		public void AddPartialDenominatorFractionRule(com.gardetix.engine.EngineObject target, int targetSymbol, int denominatorSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddPartialFractionDenominatorRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddPartialFractionDenominatorRuleD>(engineReference, targetReference, IFACE, ADD_PARTIAL_FRACTION_DENOMINATOR_RULE);
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, denominatorSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

		/// <summary>
		/// Has the same argument order as AddFractionRule, numerator before denominator, but calls
		/// function index 23.
		/// </summary>
		public void AddSlantedFractionRule(com.gardetix.engine.EngineObject target, int targetSymbol, int numeratorSymbol, int denominatorSymbol)
		{
			if (target == null)
			{
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			void* engineReference = target.Engine.NativeReference;
			void* targetReference = target.NativeReference;
			AddSlantedFractionRuleD delegateForInterfaceFunction = impl.engine.Library.GetDelegateForInterfaceFunction<AddSlantedFractionRuleD>(engineReference, targetReference, IFACE, ADD_SLANTED_FRACTION_RULE);
			// As in every rule method, a false result is passed to GetError with the engine
			// reference, and nothing is returned to the caller.
			bool succeeded = delegateForInterfaceFunction.Invoke(engineReference, targetReference, targetSymbol, numeratorSymbol, denominatorSymbol);
			if (!succeeded)
			{
				impl.engine.Library.GetError(engineReference);
			}
		}

	}

}
