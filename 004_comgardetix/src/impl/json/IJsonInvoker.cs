/*
 * Exposes the native engine's JSON functions to managed code. Each public method checks its
 * arguments, gets a native function pointer from Library.GetDelegateForInterfaceFunction using the
 * interface number and a slot number, and calls it with raw NativeReference pointers. Any pointer
 * that comes back is wrapped in a Json or JsonObjectIterator bound to the same engine. Strings
 * cross as UTF-8 bytes described by a voString with an explicit byte count. Failure comes back as
 * a sentinel, which is a null pointer, false or -1, and is then handed to Library.GetError with
 * the engine reference.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using com.gardetix.json;
using com.gardetix.engine;

using com.gardetix.impl.engine;

namespace com.gardetix.impl.json
{
	public class IJsonInvoker
	{
		/// <summary>
		/// IFACE together with one of the slot numbers below names a single native function for
		/// Library.GetDelegateForInterfaceFunction.
		/// </summary>
		private const int IFACE = 3002;
		private const int GET_TYPE = 0;
		private const int CREATE_NULL = 1;
		private const int CREATE_STRING = 2;
		private const int CREATE_NUMBER = 3;
		private const int CREATE_BOOLEAN = 4;
		private const int CREATE_OBJECT = 5;
		private const int CREATE_ARRAY = 6;
		private const int PARSE = 7;
		private const int GET_STRING_VALUE = 8;
		private const int GET_NUMBER_VALUE = 9;
		private const int GET_BOOLEAN_VALUE = 10;
		private const int GET_OBJECT_ENTRIES = 11;
		private const int GET_OBJECT_ENTRY_VALUE = 12;
		private const int PUT_OBJECT_ENTRY = 13;
		private const int REMOVE_OBJECT_ENTRY = 14;
		private const int GET_ARRAY_LENGTH = 15;
		private const int GET_ARRAY_VALUE_AT = 16;
		private const int INSERT_ARRAY_VALUE_AT = 17;
		private const int REMOVE_ARRAY_VALUE_AT = 18;
		private const int CREATE_STRING_FROM_TIMESTAMP = 19;
		private const int GET_STRING_VALUE_AS_TIMESTAMP = 20;
		private const int CREATE_INTEGER = 21;
		private const int GET_INTEGER_VALUE = 22;

		/// <summary>
		/// The native side returns the kind as an int, and -1 is the failure sentinel. Any other
		/// value is cast straight to JsonType without a range check, so a native code of 2 becomes
		/// (JsonType)2, and the enum's values have to match the native codes.
		/// </summary>
		public unsafe JsonType GetType(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			// Functions that act on an existing value are looked up with the target reference as
			// well as the engine. The Create and Parse methods use the overload that takes only
			// the engine.
			var d = Library.GetDelegateForInterfaceFunction<GetTypeD>(engineRef, targetRef, IFACE, GET_TYPE);
			var result = d(engineRef, targetRef);
			if (result == -1) {
				Library.GetError(engineRef);
			}
			return (JsonType)result;
		}

		/// <summary>
		/// Each Create method builds a new native value on the engine with no target and wraps the
		/// returned pointer in a Json. A null pointer is the failure signal.
		/// </summary>
		public unsafe Json CreateNull(Engine engine)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			var engineRef = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateNullD>(engineRef, IFACE, CREATE_NULL);
			var result = d(engineRef);
			if (result == null) {
				Library.GetError(engineRef);
			}
			return new Json(engine, result);
		}

		/// <summary>
		/// The text is sent as UTF-8 with its length passed explicitly, so no terminating zero is
		/// appended. For example, "é" becomes two bytes and byteCount is 2.
		/// </summary>
		public unsafe Json CreateString(Engine engine, string value)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			if (value == null) {
				throw new NullReferenceException("invalid string: null is not allowed");
			}
			var engineRef = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateStringD>(engineRef, IFACE, CREATE_STRING);
			voString nativeString;
			// Both fields start empty, and bytes is set only once the array is pinned.
			nativeString = default(voString);
			var utf8Bytes = Encoding.UTF8.GetBytes(value);

			// Pinning stops the garbage collector from moving the array while native code reads
			// through the pointer. That pointer is valid only inside this block, so the call and
			// the Json construction both happen here. For an empty string the array has length
			// zero, fixed yields a null pointer and byteCount is 0.
			fixed (byte* pUtf8Bytes = utf8Bytes) {
				nativeString.bytes = pUtf8Bytes;
				nativeString.byteCount = (UIntPtr)(ulong)utf8Bytes.Length;
				// The null second argument is the charset parameter; every string call in this
				// class passes null there.
				var result = d(engineRef, null, &nativeString);
				if (result == null) {
					Library.GetError(engineRef);
				}
				return new Json(engine, result);
			}
		}

		public unsafe Json CreateNumber(Engine engine, double value)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			var engineRef = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateNumberD>(engineRef, IFACE, CREATE_NUMBER);
			var result = d(engineRef, value);
			if (result == null) {
				Library.GetError(engineRef);
			}
			return new Json(engine, result);
		}

		public unsafe Json CreateBoolean(Engine engine, bool value)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			var engineRef = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateBooleanD>(engineRef, IFACE, CREATE_BOOLEAN);
			var result = d(engineRef, value);
			if (result == null) {
				Library.GetError(engineRef);
			}
			return new Json(engine, result);
		}

		public unsafe Json CreateObject(Engine engine)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			var engineRef = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateObjectD>(engineRef, IFACE, CREATE_OBJECT);
			var result = d(engineRef);
			if (result == null) {
				Library.GetError(engineRef);
			}
			return new Json(engine, result);
		}

		public unsafe Json CreateArray(Engine engine)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			var engineRef = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateArrayD>(engineRef, IFACE, CREATE_ARRAY);
			var result = d(engineRef);
			if (result == null) {
				Library.GetError(engineRef);
			}
			return new Json(engine, result);
		}

		/// <summary>
		/// This is kept apart from CreateNumber so a 64-bit integer reaches the native side as a
		/// long. A double cannot hold every long exactly; for example, 2^53 + 1 does not survive
		/// the conversion.
		/// </summary>
		public unsafe Json CreateInteger(Engine engine, long value)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			var engineRef = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateIntegerD>(engineRef, IFACE, CREATE_INTEGER);
			var result = d(engineRef, value);
			if (result == null) {
				Library.GetError(engineRef);
			}
			return new Json(engine, result);
		}

		/// <summary>
		/// Parse uses the same UTF-8 encoding and pinning steps as CreateString but calls the parse
		/// slot. A null result is the failure signal.
		/// </summary>
		public unsafe Json Parse(Engine engine, string input)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			if (input == null) {
				throw new NullReferenceException("invalid input: null is not allowed");
			}
			var engineRef = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<ParseD>(engineRef, IFACE, PARSE);
			voString nativeString;
			nativeString = default(voString);
			var utf8Bytes = Encoding.UTF8.GetBytes(input);

			fixed (byte* pUtf8Bytes = utf8Bytes) {
				nativeString.bytes = pUtf8Bytes;
				nativeString.byteCount = (UIntPtr)(ulong)utf8Bytes.Length;
				var result = d(engineRef, null, &nativeString);
				if (result == null) {
					Library.GetError(engineRef);
				}
				return new Json(engine, result);
			}
		}

		/// <summary>
		/// This uses two native calls. The first passes no buffer and byteCount 0, and the code
		/// relies on the native side writing the needed byte length into nativeString. The second
		/// call passes an array of exactly that size to be filled. For example, a stored "héllo"
		/// reports 6 bytes, gets a 6-byte array and is decoded back with UTF-8.
		/// </summary>
		public unsafe string GetStringValue(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetStringValueD>(engineRef, targetRef, IFACE, GET_STRING_VALUE);
			voString nativeString;
			nativeString = default(voString);
			// Zero byteCount and null bytes together form the size query.
			nativeString.byteCount = (UIntPtr)0ul;
			var result = d(engineRef, targetRef, null, &nativeString);
			if (!result) {
				Library.GetError(engineRef);
			}
			// A reported length of zero returns the empty string at once, which skips the second
			// call and the pinning.
			if (nativeString.byteCount == (UIntPtr)0ul) {
				return "";
			}
			var utf8Bytes = new byte[(int)(uint)nativeString.byteCount];

			fixed (byte* pUtf8Bytes = utf8Bytes) {
				nativeString.bytes = pUtf8Bytes;
				result = d(engineRef, targetRef, null, &nativeString);
				if (!result) {
					Library.GetError(engineRef);
				}
				return Encoding.UTF8.GetString(utf8Bytes, 0, utf8Bytes.Length);
			}
		}

		/// <summary>
		/// The number, boolean, timestamp and integer getters share one shape. The native function
		/// returns success as a one-byte bool and writes the value through a pointer to a local.
		/// Locals live on the stack, so their address is taken without fixed. If the native side
		/// does not write, the local's starting value (0, false or 0L) is what comes back.
		/// </summary>
		public unsafe double GetNumberValue(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetNumberValueD>(engineRef, targetRef, IFACE, GET_NUMBER_VALUE);
			var numberValue = 0d;
			var result = d(engineRef, targetRef, &numberValue);
			if (!result) {
				Library.GetError(engineRef);
			}
			return numberValue;
		}

		/// <summary>
		/// The pointer addresses a one-byte C# bool, so the native side writes a single byte.
		/// </summary>
		public unsafe bool GetBooleanValue(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetBooleanValueD>(engineRef, targetRef, IFACE, GET_BOOLEAN_VALUE);
			var booleanValue = false;
			var result = d(engineRef, targetRef, &booleanValue);
			if (!result) {
				Library.GetError(engineRef);
			}
			return booleanValue;
		}

		/// <summary>
		/// This returns an iterator over the object's entries rather than a collection. The
		/// iterator wraps the native pointer and is bound to the target's engine.
		/// </summary>
		public unsafe JsonObjectIterator GetObjectEntries(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetObjectEntriesD>(engineRef, targetRef, IFACE, GET_OBJECT_ENTRIES);
			var result = d(engineRef, targetRef);
			if (result == null) {
				Library.GetError(engineRef);
			}
			return new JsonObjectIterator(target.Engine, result);
		}

		/// <summary>
		/// This is the only method here where a null native result does not go down the usual path.
		/// It calls GetError with an extra false argument and then returns null instead of wrapping
		/// the pointer, so callers have to handle a null Json.
		/// </summary>
		public unsafe Json GetObjectEntryValue(EngineObject target, string key)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (key == null) {
				throw new NullReferenceException("invalid key: null is not allowed");
			}
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetObjectEntryValueD>(engineRef, IFACE, GET_OBJECT_ENTRY_VALUE);
			voString nativeString;
			nativeString = default(voString);
			var utf8Bytes = Encoding.UTF8.GetBytes(key);

			fixed (byte* pUtf8Bytes = utf8Bytes) {
				nativeString.bytes = pUtf8Bytes;
				nativeString.byteCount = (UIntPtr)(ulong)utf8Bytes.Length;
				var result = d(engineRef, targetRef, null, &nativeString);
				if (result == null) {
					Library.GetError(engineRef, false);
					return null;
				}
				return new Json(target.Engine, result);
			}
		}

		/// <summary>
		/// The key is sent as UTF-8, and value's native reference is passed alongside it. Here
		/// value is any EngineObject, while Json.PutObjectEntry accepts only a Json.
		/// </summary>
		public unsafe void PutObjectEntry(EngineObject target, string key, EngineObject value)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (key == null) {
				throw new NullReferenceException("invalid key: null is not allowed");
			}
			if (value == null) {
				throw new NullReferenceException("invalid value: null is not allowed");
			}
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			var valueRef = value.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<PutObjectEntryD>(engineRef, IFACE, PUT_OBJECT_ENTRY);
			voString nativeString;
			nativeString = default(voString);
			var utf8Bytes = Encoding.UTF8.GetBytes(key);

			fixed (byte* pUtf8Bytes = utf8Bytes) {
				nativeString.bytes = pUtf8Bytes;
				nativeString.byteCount = (UIntPtr)(ulong)utf8Bytes.Length;
				var result = d(engineRef, targetRef, null, &nativeString, valueRef);
				if (!result) {
					Library.GetError(engineRef);
				}
			}
		}

		/// <summary>
		/// The key is encoded as in PutObjectEntry, and only the success flag comes back.
		/// </summary>
		public unsafe void RemoveObjectEntry(EngineObject target, string key)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (key == null) {
				throw new NullReferenceException("invalid key: null is not allowed");
			}
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<RemoveObjectEntryD>(engineRef, IFACE, REMOVE_OBJECT_ENTRY);
			voString nativeString;
			nativeString = default(voString);
			var utf8Bytes = Encoding.UTF8.GetBytes(key);

			fixed (byte* pUtf8Bytes = utf8Bytes) {
				nativeString.bytes = pUtf8Bytes;
				nativeString.byteCount = (UIntPtr)(ulong)utf8Bytes.Length;
				var result = d(engineRef, targetRef, null, &nativeString);
				if (!result) {
					Library.GetError(engineRef);
				}
			}
		}

		/// <summary>
		/// The count comes straight from the native int, with -1 reserved for failure.
		/// </summary>
		public unsafe int GetArrayLength(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetArrayLengthD>(engineRef, targetRef, IFACE, GET_ARRAY_LENGTH);
			var result = d(engineRef, targetRef);
			if (result == -1) {
				Library.GetError(engineRef);
			}
			return result;
		}

		/// <summary>
		/// The index is not range-checked on the managed side. Handling of an out-of-range index is
		/// left to the native function, which signals failure by returning null.
		/// </summary>
		public unsafe Json GetArrayValueAt(EngineObject target, int index)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetArrayValueAtD>(engineRef, targetRef, IFACE, GET_ARRAY_VALUE_AT);
			var result = d(engineRef, targetRef, index);
			if (result == null) {
				Library.GetError(engineRef);
			}
			return new Json(target.Engine, result);
		}

		/// <summary>
		/// The index and value's native reference go to the native function together, and the
		/// success flag decides whether GetError is called.
		/// </summary>
		public unsafe void InsertArrayValueAt(EngineObject target, int index, Json value)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (value == null) {
				throw new NullReferenceException("invalid value: null is not allowed");
			}
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			var valueRef = value.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<InsertArrayValueAtD>(engineRef, targetRef, IFACE, INSERT_ARRAY_VALUE_AT);
			var result = d(engineRef, targetRef, index, valueRef);
			if (!result) {
				Library.GetError(engineRef);
			}
		}

		/// <summary>
		/// As with the insert, the index reaches the native function without a managed range check.
		/// </summary>
		public unsafe void RemoveArrayValueAt(EngineObject target, int index)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<RemoveArrayValueAtD>(engineRef, targetRef, IFACE, REMOVE_ARRAY_VALUE_AT);
			var result = d(engineRef, targetRef, index);
			if (!result) {
				Library.GetError(engineRef);
			}
		}

		/// <summary>
		/// The native side builds a string value from a 64-bit timestamp and chooses the conversion
		/// itself. GetStringValueAsTimestamp reads such a value back as a long.
		/// </summary>
		public unsafe Json CreateStringFromTimestamp(Engine engine, long timestamp)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			var engineRef = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateStringFromTimestampD>(engineRef, IFACE, CREATE_STRING_FROM_TIMESTAMP);
			var result = d(engineRef, timestamp);
			if (result == null) {
				Library.GetError(engineRef);
			}
			return new Json(engine, result);
		}

		public unsafe long GetStringValueAsTimestamp(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetStringValueAsTimestampD>(engineRef, targetRef, IFACE, GET_STRING_VALUE_AS_TIMESTAMP);
			var timestamp = 0L;
			var result = d(engineRef, targetRef, &timestamp);
			if (!result) {
				Library.GetError(engineRef);
			}
			return timestamp;
		}

		/// <summary>
		/// This is the counterpart of CreateInteger. It reads the value as a 64-bit integer, so
		/// large whole numbers avoid the precision loss of GetNumberValue.
		/// </summary>
		public unsafe long GetIntegerValue(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetIntegerValueD>(engineRef, targetRef, IFACE, GET_INTEGER_VALUE);
			var integerValue = 0L;
			var result = d(engineRef, targetRef, &integerValue);
			if (!result) {
				Library.GetError(engineRef);
			}
			return integerValue;
		}

		/// <summary>
		/// Each delegate below mirrors one native function with the Cdecl calling convention.
		/// Object handles travel as void* and are never dereferenced in this class.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* CreateArrayD(void* engine);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* CreateBooleanD(void* engine, bool value);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* CreateIntegerD(void* engine, long value);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* CreateNullD(void* engine);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* CreateNumberD(void* engine, double value);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* CreateObjectD(void* engine);

		/// <summary>
		/// Callers always pass null as charset, and value points at a pinned UTF-8 buffer.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* CreateStringD(void* engine, void* charset, voString* value);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* CreateStringFromTimestampD(void* engine, long timestamp);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate int GetArrayLengthD(void* engine, void* target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* GetArrayValueAtD(void* engine, void* target, int index);

		/// <summary>
		/// MarshalAs U1 makes the bool return a single byte; without it the marshaller would read
		/// the default four-byte BOOL.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool GetBooleanValueD(void* engine, void* target, bool* value);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool GetIntegerValueD(void* engine, void* target, long* value);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool GetNumberValueD(void* engine, void* target, double* value);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* GetObjectEntriesD(void* engine, void* target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* GetObjectEntryValueD(void* engine, void* target, void* charset, voString* key);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool GetStringValueAsTimestampD(void* engine, void* target, long* timestamp);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool GetStringValueD(void* engine, void* target, void* charset, voString* value);

		/// <summary>
		/// This returns a raw int that GetType casts to JsonType, with -1 meaning failure.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate int GetTypeD(void* engine, void* target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool InsertArrayValueAtD(void* engine, void* array, int index, void* value);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* ParseD(void* engine, void* charset, voString* input);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool PutObjectEntryD(void* engine, void* obj, void* charset, voString* key, void* value);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool RemoveArrayValueAtD(void* engine, void* array, int index);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool RemoveObjectEntryD(void* engine, void* obj, void* charset, voString* key);
	}
}
