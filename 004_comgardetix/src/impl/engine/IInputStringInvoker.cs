/*
 * Wraps the native input-string interface. Clear forwards to the native CLEAR function, and the
 * two AddAlternate overloads pass an alternate and its probability to ADD_ALTERNATE. Both
 * overloads validate their arguments in managed code, wrap the bytes in a voString pinned with
 * fixed, and call the same native function. The string overload sends UTF-8 with a null charset,
 * while the byte overload sends the caller's bytes with the given charset's native pointer.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.engine;

namespace com.gardetix.impl.engine
{
    /// <summary>
    /// Sealed and field-free; each call resolves its delegate afresh.
    /// </summary>
    public sealed class IInputStringInvoker
    {
        private const int IFACE = (int)VO_ENGINE_I.VO_IInputString;

        // functions
        private const int CLEAR = 0;
        private const int ADD_ALTERNATE = 1;

        // delegates

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool ClearD(
                void* engine,
                void* target
        );
        /// <summary>
        /// charset may be null, as the string overload passes it; str points to a voString that
        /// carries a byte pointer and an explicit byte count.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool AddAlternateD(
                void* engine,
                void* target,
                void* charset,
                voString* str,
                float probability
        );

        /// <summary>
        /// Only the target is checked; a false native result goes to Library.GetError.
        /// </summary>
        unsafe public void Clear(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<ClearD>(engine, reference, IFACE, CLEAR);
            var success = f(engine, reference);
            if (!success)
            {
                Library.GetError(engine);
            }
        }

        unsafe public void AddAlternate(com.gardetix.engine.EngineObject target, string alternate, float probability)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if (alternate == null)
            {
                throw new NullReferenceException("invalid alternate: null is not allowed");
            }
            // An empty string is rejected before encoding, so byteCount is never zero in the
            // native call.
            if (alternate.Length == 0)
            {
                throw new ArgumentException("invalid alternate: empty string is not allowed");
            }
            // NaN needs its own check because every comparison with NaN is false, so it would pass
            // the range test below.
            if (float.IsNaN(probability))
            {
                throw new ArgumentException("invalid probability: NaN is not allowed");
            }
            if (float.IsInfinity(probability))
            {
                throw new ArgumentException("invalid probability: infinitely large magnitude is not allowed");
            }
            // The accepted range is 0.0 to 1.0 inclusive: 0.0 and 1.0 pass, while -0.1 and 1.01
            // throw ArgumentException.
            if (probability < 0.0 || probability > 1.0)
            {
                throw new ArgumentException("invalid probability: must lie in the -1.0f ... 1.0f range");
            }

            var engine = target.Engine.NativeReference;
            var reference = target.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<AddAlternateD>(engine, reference, IFACE, ADD_ALTERNATE);
            voString str = new voString();
            // The string is encoded as UTF-8, so "é" becomes two bytes and byteCount is a byte
            // count, not a character count.
            var bytes = System.Text.Encoding.UTF8.GetBytes(alternate);
            // Pinning stops the array from moving while the native function reads str.bytes. The
            // pointer is only valid inside this block, so the call must stay within it.
            fixed (byte* pBytes = bytes)
            {
                str.bytes = pBytes;
                str.byteCount = (UIntPtr)bytes.Length;
                // A null charset pointer is passed for this UTF-8 overload.
                var success = f(engine, reference, null, &str, probability);
                if (!success)
                {
                    Library.GetError(engine);
                }
            }
        }

        /// <summary>
        /// The caller supplies already-encoded bytes and the charset they are in; no re-encoding is
        /// done here.
        /// </summary>
        unsafe public void AddAlternate(com.gardetix.engine.EngineObject target, com.gardetix.engine.Charset charset, byte[] alternate, float probability)
        {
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
            if (probability < 0.0 || probability > 1.0)
            {
                throw new ArgumentException("invalid probability: must lie in the -1.0f ... 1.0f range");
            }

            // Called with target and charset after the argument checks, and before any native
            // pointer is read or the delegate is fetched.
            Library.CheckEngine(target, charset);

            var engine = target.Engine.NativeReference;
            var reference = target.NativeReference;
            var pCharset = charset.NativeReference;

            var f = Library.GetDelegateForInterfaceFunction<AddAlternateD>(engine, reference, IFACE, ADD_ALTERNATE);
            voString str = new voString();
            // Same pinning rule as the string overload: str.bytes points into alternate only
            // inside this block.
            fixed (byte* pAlternate = alternate)
            {
                str.bytes = pAlternate;
                str.byteCount = (UIntPtr)alternate.Length;
                var success = f(engine, reference, pCharset, &str, probability);
                if (!success)
                {
                    Library.GetError(engine);
                }
            }
        }
    }
}
