using System;
using com.gardetix.impl.engine;

namespace com.gardetix.engine
{
    /// <summary>
    /// The native recognition engine. Every engine object is created by, and belongs to, one
    /// engine; disposing the engine destroys it on the native side.
    /// </summary>
    public sealed class Engine : IDisposable
    {
        /// <summary>
        /// Version of the native interface these bindings call, handed to voCreateEngine.
        /// </summary>
        private const UInt32 VERSION = 1;

        private unsafe void* nativeReference;

        /// <summary>
        /// Creates an engine with the given certificate; the native side checks the certificate
        /// and a refusal is thrown as the mapped exception (InvalidCertificateException).
        /// </summary>
        public static Engine Create(byte[] certificate)
        {
            if (certificate == null)
                throw new NullReferenceException("invalid certificate: null is not allowed");

            // Same bytes, seen as the sbyte array that the native certificate struct holds.
            sbyte[] bytes = new sbyte[certificate.Length];
            Buffer.BlockCopy(certificate, 0, bytes, 0, certificate.Length);
            unsafe
            {
                return new Engine(Library.CreateEngine(VERSION, bytes));
            }
        }

        private unsafe Engine(void* reference)
        {
            nativeReference = reference;
        }

        public unsafe void* NativeReference
        {
            get
            {
                if (nativeReference == null)
                    throw new InvalidOperationException("engine is disposed");
                return nativeReference;
            }
        }

        public unsafe bool Disposed
        {
            get { return nativeReference == null; }
        }

        /// <summary>
        /// Destroys the native engine; objects created by it must be disposed first.
        /// </summary>
        public unsafe void Dispose()
        {
            if (nativeReference == null)
                return;
            void* reference = nativeReference;
            nativeReference = null;
            Library.DestroyEngine(reference);
        }
    }
}
