/*
 * Reads the current key and value from a native JSON object iterator. GetKey calls the native
 * function twice: first to learn the key's byte length, then to fill a managed buffer of that
 * size, which it decodes as UTF-8. GetValue wraps the returned native pointer in a Json object
 * bound to the target's engine.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.json;
using System.Text;

namespace com.gardetix.impl.json
{
    public class IJsonObjectIteratorInvoker
    {
        private const int IFACE = 3003;

        // functions
        private const int GET_KEY = 3;
        private const int GET_VALUE = 4;

        // delegates
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool GetKeyD(
                void* engine,
                void* target,
                void* charset,
                impl.engine.voString* value
        );

        unsafe public string GetKey(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine.NativeReference;
            var reference = target.NativeReference;

            var f = impl.engine.Library.GetDelegateForInterfaceFunction<GetKeyD>(engine, reference, IFACE, GET_KEY);
            var value = new impl.engine.voString();
            // The first call passes byteCount 0 and a zeroed bytes pointer, and the length
            // reported back in byteCount sizes the buffer. For a key "id" that length would be 2,
            // so a 2-byte array is allocated.
            value.byteCount = (UIntPtr)0x0;
            var success = f(engine, reference, null, &value);
            if (!success)
            {
                impl.engine.Library.GetError(engine);
            }

            // A zero length returns an empty string without a second native call.
            if (value.byteCount == (UIntPtr)0x0)
            {
                return "";
            }

            // The UIntPtr length is converted through uint to int to size the array.
            var bytes = new byte[(int)(uint)value.byteCount];
            fixed (byte* pBytes = bytes)
            {
                value.bytes = pBytes;

                // The second call reuses the same voString, now with bytes pointing into the
                // pinned array, so the native side writes the key there. The charset stays null in
                // both calls.
                success = f(engine, reference, null, &value);
                if (!success)
                {
                    impl.engine.Library.GetError(engine);
                }

                return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe private delegate void* GetValueD(
                void* engine,
                void* target
        );

        unsafe public com.gardetix.json.Json GetValue(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine;
            var pEngine = engine.NativeReference;
            var reference = target.NativeReference;

            // Like GetKey, this lookup passes the target reference so the function is resolved
            // for the target object.
            var f = impl.engine.Library.GetDelegateForInterfaceFunction<GetValueD>(pEngine, reference, IFACE, GET_VALUE);
            var value = f(pEngine, reference);
            if ((ulong)value == 0U)
            {
                impl.engine.Library.GetError(pEngine);
            }

            // The Json is constructed from target.Engine and the native value pointer.
            return new com.gardetix.json.Json(target.Engine, value);
        }
    };
}
