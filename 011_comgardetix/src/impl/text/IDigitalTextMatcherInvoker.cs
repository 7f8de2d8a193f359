using System;
using com.gardetix.engine;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.text
{
    public sealed class IDigitalTextMatcherInvoker
    {
        /// <summary>
        /// Interface and function indices select the native entry point through
        /// Library.GetDelegateForInterfaceFunction.
        /// </summary>
        private const int IFACE = (int)VO_TEXT_I.VO_IDigitalTextMatcher;
        private const int MATCHES = 0;

        public IDigitalTextMatcherInvoker()
        {
        }

        [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private unsafe delegate int MatchesD(void* engine, void* target, void* charset, voString* str);

        /// <summary>
        /// <para>Checks whether the digital text matcher can generate a string matching the input string.</para>
        /// </summary>
        /// <param name="target">The digital text matcher. Must not be <c>null</c>.</param>
        /// <param name="str">A string to match. Must not be <c>null</c> or empty.</param>
        /// <returns>The result:
        /// <list type="bullet">
        /// <item><term><c>true</c></term><description>The digital text matcher can match the input string.</description></item>
        /// <item><term><c>false</c></term><description>The digital text matcher cannot match the input string.</description></item>
        /// </list></returns>
        /// <exception cref="NullReferenceException">The target is <c>null</c>.</exception>
        /// <exception cref="ArgumentException">The input string is empty.</exception>
        /// <exception cref="NullReferenceException">The input string is null.</exception>
        public unsafe bool Matches(EngineObject target, string str)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            // A null or empty input is rejected before any native call, so the engine is never
            // handed a zero-length string.
            if (str == null)
                throw new NullReferenceException("invalid string: null is not allowed");
            if (str.Length == 0)
                throw new ArgumentException("invalid string: empty string is not allowed");

            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            MatchesD func = Library.GetDelegateForInterfaceFunction<MatchesD>(engineRef, targetRef, IFACE, MATCHES);

            voString s = new voString();
            // The UTF-8 byte length, not str.Length, is what goes into byteCount. For example, "é"
            // is 1 char but 2 bytes.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
            // The pinned buffer is held only for the duration of the native call.
            fixed(byte* pstr = bytes)
            {
                s.bytes = pstr;
                s.byteCount = (UIntPtr)bytes.Length;
                
                // A null charset tells the native side the bytes are UTF-8, the same convention
                // the label getters use.
                int res = func(engineRef, targetRef, (void*) 0, &s);
                // The native result has three states: -1 is an error, 1 is a match, and anything
                // else is read as no match.
                if (res == -1)
                    Library.GetError(engineRef);
                return res == 1;
            }
        }

        /// <summary>
        /// <para>Checks whether the digital text matcher can generate a string matching the input string.</para>
        /// </summary>
        /// <param name="target">The digital text matcher. Must not be <c>null</c>.</param>
        /// <param name="charset">The charset of the input string. Must not be <c>null</c>.</param>
        /// <param name="str">A string to match. Must not be <c>null</c> or empty.</param>
        /// <returns>The result:
        /// <list type="bullet">
        /// <item><term><c>true</c></term><description>The digital text matcher can match the input string.</description></item>
        /// <item><term><c>false</c></term><description>The digital text matcher cannot match the input string.</description></item>
        /// </list></returns>
        /// <exception cref="NullReferenceException">The target is <c>null</c>.</exception>
        /// <exception cref="ArgumentException">The input string is empty.</exception>
        /// <exception cref="NullReferenceException">The charset is null.</exception>
        /// <exception cref="NullReferenceException">The input string is null.</exception>
        public unsafe bool Matches(EngineObject target, Charset charset, byte[] str)
        {
            // Byte variant: the caller supplies bytes already encoded in the given charset, and
            // they are passed through without conversion.
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (charset == null)
                throw new NullReferenceException("invalid charset: null is not allowed");
            if (str == null)
                throw new NullReferenceException("invalid string: null is not allowed");
            if (str.Length == 0)
                throw new ArgumentException("invalid string: empty string is not allowed");

            // The charset must belong to the target's engine before its reference is passed
            // alongside the target's.
            Library.CheckEngine(target, charset);
            
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            void* charsetRef = charset.NativeReference;
            MatchesD func = Library.GetDelegateForInterfaceFunction<MatchesD>(engineRef, targetRef, IFACE, MATCHES);

            voString s = new voString();
            fixed(byte* pstr = str)
            {
                s.bytes = pstr;
                s.byteCount = (UIntPtr)str.Length;
                
                int res = func(engineRef, targetRef, charsetRef, &s);
                if (res == -1)
                    Library.GetError(engineRef);
                // Uses the same three-state result as the string overload.
                return res == 1;
            }
        }
    }
}
