/*
 * Calls the native input-character interface of an engine object to clear it and to add alternates
 * with probabilities. Both AddAlternate overloads check the text and the probability, then pass a
 * voString holding a pinned byte pointer and a byte count. The string overload encodes as UTF-8
 * and passes a null charset pointer. The byte overload passes the given charset's pointer and
 * first hands both objects to Library.CheckEngine. Each native failure goes to Library.GetError.
 */
namespace com.gardetix.impl.engine {
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    public sealed class IInputCharacterInvoker {
        private const int IFACE = (int)VO_ENGINE_I.VO_IInputCharacter;

        private const int CLEAR = 0;
        private const int ADD_ALTERNATE = 1;

        public IInputCharacterInvoker() {
        }

        public unsafe void Clear(com.gardetix.engine.EngineObject target) {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            void *e = target.Engine.NativeReference;
            void *t = target.NativeReference;
            ClearD offset = Library.GetDelegateForInterfaceFunction<ClearD>(e, t, IFACE, CLEAR);
            bool result = offset(e, t);
            if (!result)
            {
                Library.GetError(e);
            }
        }

        public unsafe void AddAlternate(com.gardetix.engine.EngineObject target, String alternate, float probability) {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if (alternate == null)
            {
                throw new NullReferenceException("invalid alternate: null is not allowed");
            }
            // Emptiness is checked on characters before encoding, so the encoded byte array is
            // never empty.
            if (alternate.Length == 0)
            {
                throw new ArgumentException("invalid alternate: empty string is not allowed");
            }
            // The NaN check is needed because every comparison with NaN is false, so the range
            // check below would let NaN through.
            if (float.IsNaN(probability))
            {
                throw new ArgumentException("invalid probability: NaN is not allowed");
            }
            if (float.IsInfinity(probability))
            {
                throw new ArgumentException("invalid probability: infinitely large magnitude is not allowed");
            }
            // Values from 0 to 1 inclusive pass: 0.75 is accepted, and -0.5 or 1.2 throws.
            if ((probability < 0.0f) || (probability > 1.0f))
            {
                throw new ArgumentException("invalid probability: must lie in the -1.0f ... 1.0f range");
            }
            void *e = target.Engine.NativeReference;
            void *t = target.NativeReference;
            AddAlternateD offset = Library.GetDelegateForInterfaceFunction<AddAlternateD>(e, t, IFACE, ADD_ALTERNATE);
            voString s = new voString();
            // Native code receives UTF-8 bytes, not .NET's UTF-16 chars.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(alternate);
            fixed (Byte *p = bytes) {
                s.bytes = p;
                // The count is the encoded byte length, not the character count; "é" is 1 char but
                // 2 bytes.
                s.byteCount = (UIntPtr)bytes.Length;
                // The charset argument is null here, while the byte-array overload passes the
                // given charset's pointer.
                bool result = offset(e, t, null, &s, probability);
                if (!result)
                {
                    Library.GetError(e);
                }
            }
        }

        public unsafe void AddAlternate(com.gardetix.engine.EngineObject target, com.gardetix.engine.Charset charset, byte[] alternate, float probability) {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if (charset == null)
            {
                throw new NullReferenceException("invalid charset: null is not allowed");
            }
            if (alternate == null)
            {
                throw new NullReferenceException("invalid alternate: null is not allowed");
            }
            if (alternate.Length == 0)
            {
                throw new ArgumentException("invalid alternate: empty string is not allowed");
            }
            if (float.IsNaN(probability))
            {
                throw new ArgumentException("invalid probability: NaN is not allowed");
            }
            if (float.IsInfinity(probability))
            {
                throw new ArgumentException("invalid probability: infinitely large magnitude is not allowed");
            }
            if ((probability < 0.0f) || (probability > 1.0f))
            {
                throw new ArgumentException("invalid probability: must lie in the -1.0f ... 1.0f range");
            }
            // Both objects are passed to Library.CheckEngine before their native pointers are
            // read.
            Library.CheckEngine(target, charset);
            void *e = target.Engine.NativeReference;
            void *t = target.NativeReference;
            void *c = charset.NativeReference;
            AddAlternateD offset = Library.GetDelegateForInterfaceFunction<AddAlternateD>(e, t, IFACE, ADD_ALTERNATE);
            voString s = new voString();
            // The caller's array is pinned and used directly, with no copy or re-encoding.
            fixed (Byte *p = alternate) {
                s.bytes = p;
                s.byteCount = (UIntPtr)alternate.Length;
                bool result = offset(e, t, c, &s, probability);
                if (!result)
                {
                    Library.GetError(e);
                }
            }
        }

        /// <summary>
        /// The probability goes to native code as a 32-bit float; the result is a one-byte bool
        /// under the C calling convention.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool AddAlternateD(void *engine, void *target, void *charset, voString *str, float probability);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool ClearD(void *engine, void *target);
    }
}
