/*
 * Calls the native charset interface of an engine object to read and set its default character and
 * to convert bytes between charsets. Each method gets the native function as a delegate by
 * interface id and slot index, then passes a failure sentinel to Library.GetError. Convert calls
 * the native function twice: first to learn the output size, then to fill a managed buffer of that
 * size.
 */
namespace com.gardetix.impl.engine {
    using System;
    using System.Runtime.InteropServices;

    public sealed class ICharsetInvoker {
        private const int IFACE = (int)VO_ENGINE_I.VO_ICharset;

        private const int GET_DEFAULT_CHARACTER = 0;
        private const int SET_DEFAULT_CHARACTER = 1;
        private const int CONVERT = 2;

        public ICharsetInvoker() {
        }

        public unsafe int GetDefaultCharacter(com.gardetix.engine.EngineObject target) {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            void *e = target.Engine.NativeReference;
            void *t = target.NativeReference;
            GetDefaultCharacterD offset = Library.GetDelegateForInterfaceFunction<GetDefaultCharacterD>(e, t, IFACE, GET_DEFAULT_CHARACTER);
            // The result is a code point; -1 is the error sentinel.
            int result = offset(e, t);
            if (result == -1)
            {
                Library.GetError(e);
            }
            return result;
        }

        public unsafe void SetDefaultCharacter(com.gardetix.engine.EngineObject target, int codePoint) {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            void *e = target.Engine.NativeReference;
            void *t = target.NativeReference;
            SetDefaultCharacterD offset = Library.GetDelegateForInterfaceFunction<SetDefaultCharacterD>(e, t, IFACE, SET_DEFAULT_CHARACTER);
            // The codePoint is passed through unchecked; only the native side judges it.
            bool result = offset(e, t, codePoint);
            if (!result)
            {
                Library.GetError(e);
            }
        }

        public unsafe byte[] Convert(com.gardetix.engine.EngineObject target, com.gardetix.engine.Charset charset, byte[] str) {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if (charset == null)
            {
                throw new NullReferenceException("invalid charset: null is not allowed");
            }
            if (str == null)
            {
                throw new NullReferenceException("invalid string: null is not allowed");
            }
            // Library.CheckEngine is given both objects before their native pointers are read.
            Library.CheckEngine(target, charset);
            void *e = target.Engine.NativeReference;
            void *t = target.NativeReference;
            void *c = charset.NativeReference;
            ConvertD offset = Library.GetDelegateForInterfaceFunction<ConvertD>(e, t, IFACE, CONVERT);
            // Pinning keeps the input array from being moved by the garbage collector while native
            // code reads it.
            fixed (Byte *s = str) {
                voString inString = new voString();
                inString.bytes = s;
                inString.byteCount = (UIntPtr)str.Length;
                voString outString = new voString();
                // The supplied charset is the input charset and target is the output charset, so
                // str is converted from charset into target's encoding. On this first call
                // outString has no buffer, and the call reports the needed byte count.
                bool result = offset(e, c, &inString, t, &outString);
                if (!result)
                {
                    Library.GetError(e);
                }
                // For example, a reported size of 5 gives a 5-byte array. For a size of 0, fixed
                // yields a null pointer for the empty array.
                byte[] bytes = new byte[(uint)outString.byteCount];
                fixed (Byte *o = bytes) {
                    outString.bytes = o;
                    // On the second call the same input meets a buffer of the reported size, which
                    // native code fills.
                    result = offset(e, c, &inString, t, &outString);
                    if (!result)
                    {
                        Library.GetError(e);
                    }
                    return bytes;
                }
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool ConvertD(void *engine, void *inCharset, voString *inString, void *outCharset, voString *outString);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetDefaultCharacterD(void *engine, void *target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool SetDefaultCharacterD(void *engine, void *target, int defaultCharacter);
    }
}
