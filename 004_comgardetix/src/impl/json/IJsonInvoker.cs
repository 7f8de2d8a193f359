using System;
using System.Runtime.InteropServices;
using System.Text;

using com.gardetix.json;
using com.gardetix.engine;

using com.gardetix.impl.engine;

namespace com.gardetix.impl.json
{
	/// <summary>
	/// Wraps the engine's native JSON interface (3002); each constant below is a slot index in that
	/// interface's function table, so the values must match the native order.
	/// </summary>
	public class IJsonInvoker
	{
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

		public unsafe JsonType GetType(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var eO1 = engine.NativeReference;
			var eO2 = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetTypeD>(eO1, eO2, IFACE, GET_TYPE);
			var returnedC = d(eO1, eO2);
			// -1 is the engine's failure sentinel; any other value is cast straight to JsonType.
			if (returnedC == -1) {
				Library.GetError(eO1);
			}
			return (JsonType)returnedC;
		}

		public unsafe Json CreateNull(Engine engine)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			var eO1 = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateNullD>(eO1, IFACE, CREATE_NULL);
			var returnedC = d(eO1);
			// A null native pointer means failure, and GetError is expected to throw, so the Json
			// is never built around null.
			if (returnedC == null) {
				Library.GetError(eO1);
			}
			return new Json(engine, returnedC);
		}

		public unsafe Json CreateString(Engine engine, string value)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			if (value == null) {
				throw new NullReferenceException("invalid string: null is not allowed");
			}
			var eO1 = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateStringD>(eO1, IFACE, CREATE_STRING);
			voString aO3;
			aO3 = default(voString);
			// Strings cross the boundary as UTF-8 bytes plus an explicit length, so no terminator
			// is needed and embedded NUL characters are kept.
			var array2 = Encoding.UTF8.GetBytes(value);

			// The array is pinned only for the call, so the engine must copy the bytes rather than
			// keep the pointer.
			fixed (byte* p2 = array2) {
				aO3.bytes = p2;
				aO3.byteCount = (UIntPtr)(ulong)array2.Length;
				// Charset is passed as null throughout, leaving the engine on its default
				// encoding, which matches the UTF-8 bytes.
				var returnedC = d(eO1, null, &aO3);
				if (returnedC == null) {
					Library.GetError(eO1);
				}
				return new Json(engine, returnedC);
			}
		}

		public unsafe Json CreateNumber(Engine engine, double value)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			var eO1 = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateNumberD>(eO1, IFACE, CREATE_NUMBER);
			var returnedC = d(eO1, value);
			if (returnedC == null) {
				Library.GetError(eO1);
			}
			return new Json(engine, returnedC);
		}

		public unsafe Json CreateBoolean(Engine engine, bool value)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			var eO1 = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateBooleanD>(eO1, IFACE, CREATE_BOOLEAN);
			var returnedC = d(eO1, value);
			if (returnedC == null) {
				Library.GetError(eO1);
			}
			return new Json(engine, returnedC);
		}

		public unsafe Json CreateObject(Engine engine)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			var eO1 = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateObjectD>(eO1, IFACE, CREATE_OBJECT);
			var returnedC = d(eO1);
			if (returnedC == null) {
				Library.GetError(eO1);
			}
			return new Json(engine, returnedC);
		}

		public unsafe Json CreateArray(Engine engine)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			var eO1 = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateArrayD>(eO1, IFACE, CREATE_ARRAY);
			var returnedC = d(eO1);
			if (returnedC == null) {
				Library.GetError(eO1);
			}
			return new Json(engine, returnedC);
		}

		public unsafe Json CreateInteger(Engine engine, long value)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			var eO1 = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateIntegerD>(eO1, IFACE, CREATE_INTEGER);
			var returnedC = d(eO1, value);
			if (returnedC == null) {
				Library.GetError(eO1);
			}
			return new Json(engine, returnedC);
		}

		public unsafe Json Parse(Engine engine, string input)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			if (input == null) {
				throw new NullReferenceException("invalid input: null is not allowed");
			}
			var eO1 = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<ParseD>(eO1, IFACE, PARSE);
			voString aO3;
			aO3 = default(voString);
			var array2 = Encoding.UTF8.GetBytes(input);

			fixed (byte* p2 = array2) {
				aO3.bytes = p2;
				aO3.byteCount = (UIntPtr)(ulong)array2.Length;
				var returnedC = d(eO1, null, &aO3);
				if (returnedC == null) {
					Library.GetError(eO1);
				}
				return new Json(engine, returnedC);
			}
		}

		/// <summary>
		/// Two-call protocol. The first call, with no buffer, only reports the byte count; the
		/// second fills a buffer of exactly that size.
		/// </summary>
		public unsafe string GetStringValue(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var eO1 = engine.NativeReference;
			var eO2 = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetStringValueD>(eO1, eO2, IFACE, GET_STRING_VALUE);
			voString aO3;
			aO3 = default(voString);
			// A zero count on the first call asks the engine for the required length.
			aO3.byteCount = (UIntPtr)0ul;
			var returnedC = d(eO1, eO2, null, &aO3);
			if (!returnedC) {
				Library.GetError(eO1);
			}
			// An empty value needs no second call; fixed over an empty array would give a null
			// pointer.
			if (aO3.byteCount == (UIntPtr)0ul) {
				return "";
			}
			// Byte count is narrowed through uint to int, so lengths above int.MaxValue would not
			// survive the cast.
			var array2 = new byte[(int)(uint)aO3.byteCount];

			fixed (byte* p2 = array2) {
				aO3.bytes = p2;
				returnedC = d(eO1, eO2, null, &aO3);
				if (!returnedC) {
					Library.GetError(eO1);
				}
				// The whole buffer is decoded; for example, a 5-byte count returned for "héllo"
				// covers all UTF-8 bytes, including the two for "é".
				return Encoding.UTF8.GetString(array2, 0, array2.Length);
			}
		}

		public unsafe double GetNumberValue(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var eO1 = engine.NativeReference;
			var eO2 = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetNumberValueD>(eO1, eO2, IFACE, GET_NUMBER_VALUE);
			// Out-parameters are zero-initialised so the returned value is defined even if
			// GetError does not throw.
			var dO3 = 0d;
			var returnedC = d(eO1, eO2, &dO3);
			if (!returnedC) {
				Library.GetError(eO1);
			}
			return dO3;
		}

		public unsafe bool GetBooleanValue(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var eO1 = engine.NativeReference;
			var eO2 = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetBooleanValueD>(eO1, eO2, IFACE, GET_BOOLEAN_VALUE);
			var boO3 = false;
			var returnedC = d(eO1, eO2, &boO3);
			if (!returnedC) {
				Library.GetError(eO1);
			}
			return boO3;
		}

		public unsafe JsonObjectIterator GetObjectEntries(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var eO1 = engine.NativeReference;
			var eO2 = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetObjectEntriesD>(eO1, eO2, IFACE, GET_OBJECT_ENTRIES);
			var returnedC = d(eO1, eO2);
			if (returnedC == null) {
				Library.GetError(eO1);
			}
			// The iterator is bound to the target's engine, matching the engine that produced it.
			return new JsonObjectIterator(target.Engine, returnedC);
		}

		public unsafe Json GetObjectEntryValue(EngineObject target, string key)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (key == null) {
				throw new NullReferenceException("invalid key: null is not allowed");
			}
			var engine = target.Engine;
			var eO1 = engine.NativeReference;
			var eO2 = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetObjectEntryValueD>(eO1, IFACE, GET_OBJECT_ENTRY_VALUE);
			voString aO4;
			aO4 = default(voString);
			var array2 = Encoding.UTF8.GetBytes(key);

			fixed (byte* p2 = array2) {
				aO4.bytes = p2;
				aO4.byteCount = (UIntPtr)(ulong)array2.Length;
				var returnedC = d(eO1, eO2, null, &aO4);
				// A missing key is not treated as an error: GetError is called with false, and
				// null is returned.
				if (returnedC == null) {
					Library.GetError(eO1, false);
					return null;
				}
				return new Json(target.Engine, returnedC);
			}
		}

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
			var eO1 = engine.NativeReference;
			var eO2 = target.NativeReference;
			var eO3 = value.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<PutObjectEntryD>(eO1, IFACE, PUT_OBJECT_ENTRY);
			voString aO5;
			aO5 = default(voString);
			var array2 = Encoding.UTF8.GetBytes(key);

			fixed (byte* p2 = array2) {
				aO5.bytes = p2;
				aO5.byteCount = (UIntPtr)(ulong)array2.Length;
				// Key bytes stay pinned for the whole native call; the value is passed by native
				// reference only.
				var returnedC = d(eO1, eO2, null, &aO5, eO3);
				if (!returnedC) {
					Library.GetError(eO1);
				}
			}
		}

		public unsafe void RemoveObjectEntry(EngineObject target, string key)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (key == null) {
				throw new NullReferenceException("invalid key: null is not allowed");
			}
			var engine = target.Engine;
			var eO1 = engine.NativeReference;
			var eO2 = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<RemoveObjectEntryD>(eO1, IFACE, REMOVE_OBJECT_ENTRY);
			voString aO4;
			aO4 = default(voString);
			var array2 = Encoding.UTF8.GetBytes(key);

			fixed (byte* p2 = array2) {
				aO4.bytes = p2;
				aO4.byteCount = (UIntPtr)(ulong)array2.Length;
				var returnedC = d(eO1, eO2, null, &aO4);
				if (!returnedC) {
					Library.GetError(eO1);
				}
			}
		}

		public unsafe int GetArrayLength(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var eO1 = engine.NativeReference;
			var eO2 = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetArrayLengthD>(eO1, eO2, IFACE, GET_ARRAY_LENGTH);
			var returnedC = d(eO1, eO2);
			// -1 signals failure, so a real length is always 0 or more.
			if (returnedC == -1) {
				Library.GetError(eO1);
			}
			return returnedC;
		}

		/// <summary>
		/// The index goes to the engine unchecked, and an out-of-range index surfaces as a null
		/// result and an engine error.
		/// </summary>
		public unsafe Json GetArrayValueAt(EngineObject target, int index)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var eO1 = engine.NativeReference;
			var eO2 = target.NativeReference;
			var i3 = index;
			var d = Library.GetDelegateForInterfaceFunction<GetArrayValueAtD>(eO1, eO2, IFACE, GET_ARRAY_VALUE_AT);
			var returnedC = d(eO1, eO2, i3);
			if (returnedC == null) {
				Library.GetError(eO1);
			}
			return new Json(target.Engine, returnedC);
		}

		/// <summary>
		/// Insert and remove take no managed bounds check; the engine decides which indexes are
		/// valid.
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
			var eO1 = engine.NativeReference;
			var eO2 = target.NativeReference;
			var i3 = index;
			var eO4 = value.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<InsertArrayValueAtD>(eO1, eO2, IFACE, INSERT_ARRAY_VALUE_AT);
			var returnedC = d(eO1, eO2, i3, eO4);
			if (!returnedC) {
				Library.GetError(eO1);
			}
		}

		public unsafe void RemoveArrayValueAt(EngineObject target, int index)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var eO1 = engine.NativeReference;
			var eO2 = target.NativeReference;
			var i3 = index;
			var d = Library.GetDelegateForInterfaceFunction<RemoveArrayValueAtD>(eO1, eO2, IFACE, REMOVE_ARRAY_VALUE_AT);
			var returnedC = d(eO1, eO2, i3);
			if (!returnedC) {
				Library.GetError(eO1);
			}
		}

		public unsafe Json CreateStringFromTimestamp(Engine engine, long timestamp)
		{
			if (engine == null) {
				throw new NullReferenceException("invalid engine: null is not allowed");
			}
			var eO1 = engine.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<CreateStringFromTimestampD>(eO1, IFACE, CREATE_STRING_FROM_TIMESTAMP);
			var returnedC = d(eO1, timestamp);
			if (returnedC == null) {
				Library.GetError(eO1);
			}
			return new Json(engine, returnedC);
		}

		/// <summary>
		/// Works only when the string value holds a format the engine can parse as a timestamp;
		/// otherwise the call returns false and an error is raised.
		/// </summary>
		public unsafe long GetStringValueAsTimestamp(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var eO1 = engine.NativeReference;
			var eO2 = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetStringValueAsTimestampD>(eO1, eO2, IFACE, GET_STRING_VALUE_AS_TIMESTAMP);
			var liO3 = 0L;
			var returnedC = d(eO1, eO2, &liO3);
			if (!returnedC) {
				Library.GetError(eO1);
			}
			return liO3;
		}

		public unsafe long GetIntegerValue(EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			var engine = target.Engine;
			var eO1 = engine.NativeReference;
			var eO2 = target.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<GetIntegerValueD>(eO1, eO2, IFACE, GET_INTEGER_VALUE);
			var liO3 = 0L;
			var returnedC = d(eO1, eO2, &liO3);
			if (!returnedC) {
				Library.GetError(eO1);
			}
			return liO3;
		}

		/// <summary>
		/// All native functions use cdecl. Each delegate signature must match its table slot
		/// exactly, or the stack or arguments will be corrupted.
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

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* CreateStringD(void* engine, void* charset, voString* value);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* CreateStringFromTimestampD(void* engine, long timestamp);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate int GetArrayLengthD(void* engine, void* target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* GetArrayValueAtD(void* engine, void* target, int index);

		/// <summary>
		/// Boolean results are one byte (U1); the default four-byte BOOL marshalling would misread
		/// them.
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
