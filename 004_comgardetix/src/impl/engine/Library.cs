/*
 * Binds managed code to the native GardeTixEngine library through P/Invoke, covering engines, type
 * queries, objects, properties and native interface function tables. Each public wrapper calls one
 * native entry point and checks its failure value: a null pointer, false, or -1. On failure it
 * calls GetError, which reads the last error code and throws the exception ExceptionFactory builds
 * for that code. Stream loading and storing route managed callbacks through ReadWriteStub, so an
 * exception from the stream becomes the cause of the thrown error. The static constructor runs
 * ServiceInitializer before any member is used.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using com.gardetix.engine;

namespace com.gardetix.impl.engine
{
    /// <summary>
    /// Interface to native libGardeTixEngine.
    /// </summary>
    public sealed class Library
    {
        #region Types definition

        /// <summary>
        /// Same shape as Stream.Read; LoadObject binds one to the stream and hands it to native
        /// code, which passes it back to voReadFunc on each callback.
        /// </summary>
        private delegate int StreamRead(byte[] buffer, int offset, int count);

        /// <summary>
        /// Same shape as Stream.Write; StoreObject binds one to the stream, and native code passes
        /// it back to voWriteFunc.
        /// </summary>
        private delegate void StreamWrite(byte[] buffer, int offset, int count);

        /// <summary>
        /// Pull callback: fill buffer with at most bufferLength bytes and return the count, or
        /// return INVALID_SIZE_T on failure, as ReadWriteStub.readFunc does.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate UIntPtr voReadFunc(IntPtr buffer, UIntPtr bufferLength, StreamRead streamRead);

        /// <summary>
        /// Push callback: native code offers bufferLength bytes at buffer to be written;
        /// ReadWriteStub.writeFunc returns that full length, or INVALID_SIZE_T on failure.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate UIntPtr voWriteFunc(IntPtr buffer, UIntPtr bufferLength, StreamWrite streamWrite);

        /// <summary>
        /// Mirrors the native certificate argument as a byte pointer plus a byte count;
        /// CreateEngine fills it from a pinned array.
        /// </summary>
        private struct voCertificate
        {
            internal unsafe sbyte* bytes;
            internal UInt32 length;
        }

        #endregion

        #region Engine

        /// <summary>
        /// Both are a pointer-sized -1 with all bits set; INVALID_SIZE_T is what the read and write
        /// callbacks return to signal failure.
        /// </summary>
        public static readonly unsafe void* INVALID_REFERENCE = (void*)new IntPtr(-1);
        public static readonly unsafe void* INVALID_SIZE_T = (void*)new IntPtr(-1);

        /// <summary>
        /// Returns a pointer to a native null-terminated string, which TypeToServiceName copies
        /// into a managed string.
        /// </summary>
        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        internal static unsafe extern byte*
        voTypeToServiceName(void* engine, Int32 type);

        /// <summary>
        /// options may be null, as the two-argument CreateEngine passes; a null result means
        /// failure, and the cause is read with voGetError(null).
        /// </summary>
        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern void*
        voCreateEngine(UInt32 version, voCertificate* certificate, void* options);

        /// <summary>
        /// Every bool-returning import marshals its return as U1, a one-byte boolean, instead of
        /// the default four-byte Win32 BOOL.
        /// </summary>
        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static unsafe extern bool
        voDestroyEngine(void* engine);

        /// <summary>
        /// Returns the last failure code, where 0 means no error, as the two-argument GetError
        /// assumes; engine is null after engine creation or destruction fails.
        /// </summary>
        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern Int32
        voGetError(void* engine);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern void*
        voGetInterface(void* engine, Int32 iface);

        /// <summary>
        /// Returns 1 for yes, 0 for no and -1 on error; voIsCompatible and voIsSame use the same
        /// convention, which the wrappers below decode.
        /// </summary>
        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern Int32
        voImplements(void* engine, Int32 type, Int32 iface);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern Int32
        voIsCompatible(void* engine, Int32 type1, Int32 type2);

        /// <summary>
        /// Copies the property value into the caller's buffer of size bytes; voSetTypeProperty
        /// reads the value from such a buffer instead.
        /// </summary>
        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static unsafe extern bool
        voGetTypeProperty(void* engine, Int32 type, Int32 property, void* address, UIntPtr size);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static unsafe extern bool
        voSetTypeProperty(void* engine, Int32 type, Int32 property, void* address, UIntPtr size);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern void*
        voCreateObject(void* engine, Int32 type);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern void*
        voCreateObjectEx(void* engine, Int32 type, void* address, UIntPtr size);

        /// <summary>
        /// Native code pulls the serialized object through readFunc and gets streamRead back as the
        /// last argument of each call.
        /// </summary>
        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern void*
        voLoadObject(void* engine, voReadFunc readFunc, StreamRead streamRead);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static unsafe extern bool
        voStoreObject(void* engine, void* obj, voWriteFunc writeFunc, StreamWrite streamWrite);

        /// <summary>
        /// Strings go in as voString, a byte pointer plus an explicit byteCount, so no terminator
        /// is added; every caller passes null for charset.
        /// </summary>
        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern void*
        voLoadObjectFromFile(void* engine, void* charset, voString* fileName, voString* mediaType);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static unsafe extern bool
        voStoreObjectToFile(void* engine, void* obj, void* charset, voString* fileName, voString* mediaType);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern void*
        voAcquireObject(void* engine, void* obj);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static unsafe extern bool
        voReleaseObject(void* engine, void* obj);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern Int32
        voIsSame(void* engine, void* obj1, void* obj2);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern Int32
        voGetType(void* engine, void* obj);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static unsafe extern bool
        voGetProperty(void* engine, void* obj, Int32 property, void* address, UIntPtr size);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static unsafe extern bool
        voSetProperty(void* engine, void* obj, Int32 property, void* address, UIntPtr size);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static unsafe extern bool
        voIsAuthorized(void* engine, Int32 arg1, Int32 arg2);

        [DllImport("GardeTixEngine", CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern void*
        voCloneObject(void* engine, void* obj);

        /// <summary>
        /// The certificate array is pinned only inside the fixed block, so cert.bytes is valid for
        /// the voCreateEngine call alone; a null certificate throws NullReferenceException at
        /// Length before any native call.
        /// </summary>
        public static unsafe void* CreateEngine(UInt32 version, sbyte[] certificate)
        {
            voCertificate cert = new voCertificate();
            fixed (sbyte *p_cert = certificate)
            {
                cert.bytes = p_cert;
                cert.length = (UInt32)certificate.Length;
                
                void* engine = voCreateEngine(version, &cert, null);
                // No engine exists yet, so the error is read with a null engine; GetError always
                // throws, so a null engine is never returned.
                if (engine == null)
                    GetError(null);
                
                return engine;
            }
        }

        /// <summary>
        /// Same as the overload above, except that options is forwarded to voCreateEngine
        /// unchanged.
        /// </summary>
        public static unsafe void* CreateEngine(UInt32 version, sbyte[] certificate, void* options)
        {
            voCertificate cert = new voCertificate();
            fixed (sbyte *p_cert = certificate)
            {
                cert.bytes = p_cert;
                cert.length = (UInt32)certificate.Length;
                
                void* engine = voCreateEngine(version, &cert, options);
                if (engine == null)
                    GetError(null);
                
                return engine;
            }
        }

        public static unsafe void DestroyEngine(void* engine)
        {
            // As after a failed creation, the error is read with a null engine rather than the one
            // being destroyed.
            if (!voDestroyEngine(engine))
                GetError(null);
        }

        /// <summary>
        /// Throw an exception for the last engine error.
        /// </summary>
        public static unsafe void GetError(void* engine)
        {
            // Never returns normally, so wrappers can reach their return statement after calling
            // it on failure without ever handing back the null or failed result.
            Int32 errorCode = voGetError(engine);
            throw ExceptionFactory.Create(errorCode);
        }

        /// <summary>
        /// Check if an error occurred and throw an exception if so.
        /// </summary>
        public static unsafe void GetError(void* engine, bool alwaysThrow)
        {
            Int32 errorCode = voGetError(engine);
            // Code 0 means no error: with alwaysThrow false this returns quietly, and with
            // alwaysThrow true even code 0 becomes an exception.
            if (alwaysThrow || errorCode != 0)
                throw ExceptionFactory.Create(errorCode);
        }

        /// <summary>
        /// Throw an exception for the last engine error.
        /// </summary>
        public static unsafe void GetError(void* engine, String message)
        {
            // The file overloads pass the file name in message so the thrown error says which file
            // failed.
            Int32 errorCode = voGetError(engine);
            throw ExceptionFactory.Create(errorCode, message);
        }

        /// <summary>
        /// Throw an exception for the last engine error.
        /// </summary>
        public static unsafe void GetError(void* engine, Exception cause)
        {
            Int32 errorCode = voGetError(engine);
            throw ExceptionFactory.Create(errorCode, cause);
        }

        /// <summary>
        /// Throw an exception for the last engine error.
        /// </summary>
        public static unsafe void GetError(void* engine, String message, Exception cause)
        {
            // Used by the stream overloads, with the message and exception that ReadWriteStub
            // caught from the stream.
            Int32 errorCode = voGetError(engine);
            throw ExceptionFactory.Create(errorCode, message, cause);
        }

        public static unsafe void* GetInterface(void* engine, Int32 iface)
        {
            // Returns the native function table for iface; GetDelegateForInterfaceFunction reads
            // function pointers from it by index.
            void* functionTable = voGetInterface(engine, iface);
            if (functionTable == null)
                GetError(engine);
            return functionTable;
        }

        public static unsafe Boolean Implements(void* engine, Int32 type, Int32 iface)
        {
            // Decodes the tri-state result: 1 gives true, 0 gives false and -1 throws; any other
            // value also gives false.
            Int32 result = voImplements(engine, type, iface);
            if (-1 == result)
                GetError(engine);
            return result == 1;
        }

        public static unsafe Boolean IsCompatible(void* engine, Int32 type1, Int32 type2)
        {
            Int32 result = voIsCompatible(engine, type1, type2);
            if (-1 == result)
                GetError(engine);
            return result == 1;
        }

        public static unsafe void GetTypeProperty(void* engine, Int32 type, Int32 property, void* address, UInt32 size)
        {
            // size widens from UInt32 to UIntPtr, and address must hold size bytes for the copied
            // value.
            if (!voGetTypeProperty(engine, type, property, address, new UIntPtr(size)))
                GetError(engine);
        }

        public static unsafe void SetTypeProperty(void* engine, Int32 type, Int32 property, void* address, UInt32 size)
        {
            if (!voSetTypeProperty(engine, type, property, address, new UIntPtr(size)))
                GetError(engine);
        }

        #endregion

        #region Object

        public static unsafe void* CreateObject(void* engine, Int32 type)
        {
            void* obj = voCreateObject(engine, type);
            if (obj == null)
                GetError(engine);
            return obj;
        }

        public static unsafe void* CreateObject(void* engine, Int32 type, void* initializer, UInt32 size)
        {
            // The initializer and its size are handed to voCreateObjectEx unchanged.
            void* obj = voCreateObjectEx(engine, type, initializer, new UIntPtr(size));
            if (obj == null)
                GetError(engine);
            return obj;
        }

        /// <summary>
        /// Adapts a managed stream to the native callbacks. An exception is not let out through the
        /// native frames: each callback catches it, keeps it in innerException and returns
        /// INVALID_SIZE_T. LoadObject and StoreObject then throw it as the cause. A later failure
        /// overwrites an earlier one.
        /// </summary>
        private sealed class ReadWriteStub
        {
            private Exception innerException;

            internal Exception InnerException
            {
                get { return innerException; }
            }

            internal unsafe UIntPtr readFunc(IntPtr buffer, UIntPtr bufferLength, StreamRead streamRead)
            {
                try
                {
                    // A length that does not fit in int ends in an exception, from ToUInt32 or the
                    // array allocation, which is caught below and reported as failure.
                    int len = (int)bufferLength.ToUInt32();
                    byte[] byteBuffer = new byte[len];
                    // The stream may return fewer bytes than asked, so only those read are copied
                    // back; 0 at end of stream is returned as 0.
                    int read = streamRead.Invoke(byteBuffer, 0, len);
                    Marshal.Copy(byteBuffer, 0, buffer, read);
                    return new UIntPtr((uint)read);
                }
                catch (Exception e)
                {
                    innerException = e;
                    // INVALID_SIZE_T converted to UIntPtr has all bits set, the failure value
                    // native code sees.
                    return new UIntPtr(INVALID_SIZE_T);
                }
            }

            internal unsafe UIntPtr writeFunc(IntPtr buffer, UIntPtr bufferLength, StreamWrite streamWrite)
            {
                try
                {
                    int len = (int)bufferLength.ToUInt32();
                    byte[] byteBuffer = new byte[len];
                    // Native bytes are copied into a managed array because Stream.Write takes a
                    // byte array; the whole length is then reported as written.
                    Marshal.Copy(buffer, byteBuffer, 0, len);
                    streamWrite.Invoke(byteBuffer, 0, len);
                    return new UIntPtr((uint)len);
                }
                catch (Exception e)
                {
                    innerException = e;
                    return new UIntPtr(INVALID_SIZE_T);
                }
            }
        }

        public static unsafe void* LoadObject(void* engine, Stream stream)
        {
            // Each call gets its own stub, so any captured exception belongs to this load only.
            StreamRead streamRead = new StreamRead(stream.Read);
            ReadWriteStub stub = new ReadWriteStub();
            voReadFunc readFunc = new voReadFunc(stub.readFunc);
            void* obj = null;
            obj = voLoadObject(engine, readFunc, streamRead);
            // On failure, an exception caught from the stream is thrown as the cause, with its
            // message; because GetError always throws, the plain error below runs only when the
            // stream did not fail.
            if (obj == null)
            {
                if (stub.InnerException != null)
                {
                    GetError(engine, stub.InnerException.Message, stub.InnerException);
                }
                GetError(engine);
            }
            return obj;
        }

        public static unsafe void StoreObject(void* engine, void* obj, Stream stream)
        {
            StreamWrite streamWrite = new StreamWrite(stream.Write);
            ReadWriteStub stub = new ReadWriteStub();
            voWriteFunc writeFunc = new voWriteFunc(stub.writeFunc);
            Boolean result = false;
            result = voStoreObject(engine, obj, writeFunc, streamWrite);
            // Same failure handling as LoadObject: a stream exception becomes the cause, otherwise
            // the engine's own error is thrown.
            if (!result)
            {
                if (stub.InnerException != null)
                {
                    GetError(engine, stub.InnerException.Message, stub.InnerException);
                }
                GetError(engine);
            }
        }
        
        public static unsafe void* LoadObject(void* engine, String fileName)
        {
            void* obj = null;
            voString file = new voString();
            // The name is UTF-8 encoded without a terminator, and its byte count goes in
            // byteCount, so "a.txt" gives 5 bytes; a null fileName makes GetBytes throw
            // ArgumentNullException.
            byte[] fileBytes = Encoding.UTF8.GetBytes(fileName);
            fixed (byte* p_file = fileBytes)
            {
                file.bytes = p_file;
                file.byteCount = new UIntPtr((uint)fileBytes.Length);
                // The call sits inside the fixed block because file.bytes points into the pinned
                // array; charset and mediaType are null.
                obj = voLoadObjectFromFile(engine, null, &file, null);
            }
            if (obj == null){
                GetError(engine, "failed to load object from \"" + fileName + "\"");
            }
            return obj;
        }
        
        public static unsafe void* LoadObject(void* engine, String fileName, String mediaType)
        {
            void* obj = null;
            voString file = new voString();
            byte[] fileBytes = Encoding.UTF8.GetBytes(fileName);
            fixed (byte* p_file = fileBytes)
            {
                file.bytes = p_file;
                file.byteCount = new UIntPtr((uint)fileBytes.Length);
                // A null mediaType makes this overload behave like the one without a media type.
                if (mediaType == null){
                    obj = voLoadObjectFromFile(engine, null, &file, null);
                }else {
                    voString media = new voString();
                    byte[] mediaBytes = Encoding.UTF8.GetBytes(mediaType);
                    // The nested fixed block keeps both arrays pinned for the duration of the
                    // native call.
                    fixed (byte* p_media = mediaBytes)
                    {
                        media.bytes = p_media;
                        media.byteCount = new UIntPtr((uint)mediaBytes.Length);
                        obj = voLoadObjectFromFile(engine, null, &file, &media);
                    }
                }
            }
            if (obj == null){
                GetError(engine, "failed to load object from \"" + fileName + "\"");
            }
            return obj;
        }
        
        /// <summary>
        /// Mirror of LoadObject with a file name: UTF-8 name without terminator, null charset and
        /// mediaType, and the file name in the error message.
        /// </summary>
        public static unsafe void StoreObject(void* engine, void* obj, String fileName)
        {
            Boolean result = false;
            voString file = new voString();
            byte[] fileBytes = Encoding.UTF8.GetBytes(fileName);
            fixed (byte* p_file = fileBytes)
            {
                file.bytes = p_file;
                file.byteCount = new UIntPtr((uint)fileBytes.Length);
                result = voStoreObjectToFile(engine, obj, null, &file, null);
            }
            if (!result)
            {
                GetError(engine, "failed to store object to \"" + fileName + "\"");
            }
        }
        
        public static unsafe void StoreObject(void* engine, void* obj, String fileName, String mediaType)
        {
            Boolean result = false;
            voString file = new voString();
            byte[] fileBytes = Encoding.UTF8.GetBytes(fileName);
            fixed (byte* p_file = fileBytes)
            {
                file.bytes = p_file;
                file.byteCount = new UIntPtr((uint)fileBytes.Length);
                // A null mediaType passes no media type, as in the overload above.
                if (mediaType == null)
                {
                    result = voStoreObjectToFile(engine, obj, null, &file, null);
                }
                else
                {
                    voString media = new voString();
                    byte[] mediaBytes = Encoding.UTF8.GetBytes(mediaType);
                    fixed (byte* p_media = mediaBytes)
                    {
                        media.bytes = p_media;
                        media.byteCount = new UIntPtr((uint)mediaBytes.Length);
                        result = voStoreObjectToFile(engine, obj, null, &file, &media);
                    }
                }
            }
            if (!result)
            {
                GetError(engine, "failed to store object to \"" + fileName + "\"");
            }
        }

        public static unsafe void* AcquireObject(void* engine, void* obj)
        {
            // A null reference means failure and is turned into an exception.
            void* result = voAcquireObject(engine, obj);
            if (result == null)
                GetError(engine);
            return result;
        }

        public static unsafe void ReleaseObject(void* engine, void* obj)
        {
            if (!voReleaseObject(engine, obj))
                GetError(engine);
        }

        public static unsafe Boolean IsSame(void* engine, void* obj1, void* obj2)
        {
            // Same tri-state as Implements: 1 is true, 0 is false and -1 throws.
            Int32 result = voIsSame(engine, obj1, obj2);
            if (-1 == result)
                GetError(engine);
            return result == 1;
        }

        public static unsafe Int32 GetType(void* engine, void* obj)
        {
            // -1 is the error signal, so a type code of -1 is never returned; every other value
            // passes through.
            Int32 result = voGetType(engine, obj);
            if (-1 == result)
                GetError(engine);
            return result;
        }

        /// <summary>
        /// The property value is copied into address; SetProperty below reads the new value from
        /// such a buffer.
        /// </summary>
        public static unsafe void GetProperty(void* engine, void* obj, Int32 property, void* address, UInt32 size)
        {
            if (!voGetProperty(engine, obj, property, address, new UIntPtr(size)))
                GetError(engine);
        }

        public static unsafe void SetProperty(void* engine, void* obj, Int32 property, void* address, UInt32 size)
        {
            if (!voSetProperty(engine, obj, property, address, new UIntPtr(size)))
                GetError(engine);
        }

        #endregion

        #region Engine checker

        /// <summary>
        /// Calls are compiled away unless ENABLE_CHECK_STATE is defined where they are made;
        /// obj.Engine is compared with engine using Engine's != operator.
        /// </summary>
        [Conditional("ENABLE_CHECK_STATE")]
        public static void CheckEngine(Engine engine, IEngineObject obj)
        {
            if (engine != obj.Engine)
                throw new InvalidObjectException("invalid object: parent engine mismatch");
        }

        /// <summary>
        /// Same check between two objects, also compiled away without ENABLE_CHECK_STATE.
        /// </summary>
        [Conditional("ENABLE_CHECK_STATE")]
        public static void CheckEngine(IEngineObject obj1, IEngineObject obj2)
        {
            if (obj1.Engine != obj2.Engine)
                throw new InvalidObjectException("invalid object: parent engine mismatch");
        }

        #endregion

        #region Internals

        private static unsafe void CheckImplements(void* engine, void* target, Int32 iface)
        {
        }

        /// <summary>
        /// Unlike the other wrappers, this returns a false result as is, without reading
        /// voGetError.
        /// </summary>
        public static unsafe Boolean IsAuthorized(void* engine, Int32 arg1, Int32 arg2)
        {
            return voIsAuthorized(engine, arg1, arg2);
        }

        #endregion

        #region Internals
        
        /// <summary>
        /// Fetches the iface function table and reads its index-th pointer. The cast to int** makes
        /// the arithmetic step by one pointer size, so index 2 reads the third entry, not byte 2.
        /// TDelegate must be a non-generic delegate type matching the native signature.
        /// GetInterface throws if no table is returned.
        /// </summary>
        public static unsafe TDelegate GetDelegateForInterfaceFunction<TDelegate>(void* engine, void* target, Int32 iface, Int32 index) where TDelegate : class
        {
            CheckImplements(engine, target, iface);
            IntPtr delPtr = new System.IntPtr(*((int**)GetInterface(engine, iface) + index));
            System.Delegate d = System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(delPtr, typeof(TDelegate));
            return Convert.ChangeType(d, typeof(TDelegate)) as TDelegate;
        }
        
        /// <summary>
        /// Same lookup without a target, so CheckImplements is not called.
        /// </summary>
        public static unsafe TDelegate GetDelegateForInterfaceFunction<TDelegate>(void* engine, Int32 iface, Int32 index) where TDelegate : class
        {
            IntPtr delPtr = new System.IntPtr(*((int**)GetInterface(engine, iface) + index));
            System.Delegate d = System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(delPtr, typeof(TDelegate));
            return Convert.ChangeType(d, typeof(TDelegate)) as TDelegate;
        }

        #endregion

        #region Initializer

        /// <summary>
        /// Private, because Library is used only through static members.
        /// </summary>
        private Library()
        {
        }
        
        /// <summary>
        /// Runs before the first use of any static member, so the ServiceInitializer registrations
        /// are in place before any native call or GetError.
        /// </summary>
        static unsafe Library()
        {
            ServiceInitializer.Initialize();
        }

        #endregion

        #region Native strings helpers

        public static unsafe String TypeToServiceName(void* engine, Int32 type)
        {
            // The native string is read as null-terminated ANSI; a null pointer yields null, which
            // is returned without an error check.
            byte *result = voTypeToServiceName(engine, type);
            string serviceTypeName = Marshal.PtrToStringAnsi((IntPtr)result);
            if (serviceTypeName != null)
            {
                // Lowercased with the invariant culture, so "ABC" becomes "abc" under any locale.
                return serviceTypeName.ToLowerInvariant();
            }
            return null;
        }

        #endregion

        #region Extension methods
        
        public static unsafe void* CloneObject(void* engine, void* obj)
        {
            // A null clone means failure and throws.
            void* result = voCloneObject(engine, obj);
            if (result == null)
                GetError(engine);
            return result;
        }

        #endregion
        
        #region Native UTF8 string helpers
        
         /// <summary>
         /// Appends one zero byte so native code can find the end; "hé" encodes to 3 bytes and
         /// comes back as 4. Null stays null.
         /// </summary>
         public static byte[] StringToNativeUTF8(string str)
        {
            if (null == str)
            {
                return null;
            }
            byte[] utf = Encoding.UTF8.GetBytes(str);
            Array.Resize(ref utf, utf.Length + 1);
            utf[utf.Length - 1] = 0x0;
            return utf;
        }

        public static unsafe String NativeUTF8ToString(byte* ptr)
        {
            if (ptr == null)
                return null;

            // Scans to the first zero byte, so the data must be terminated; the count excludes the
            // terminator.
            int length = 0;
            while (ptr[length] != 0) length++;

            return NativeUTF8ToString(ptr, length);
        }

        public static unsafe String NativeUTF8ToString(byte* ptr, int length)
        {
            // Null stays null, and a zero length gives an empty string without copying; otherwise
            // length bytes are copied out and decoded, with invalid sequences replaced.
            if (ptr == null)
                return null;
            else if (length == 0)
                return "";

            byte[] buffer = new byte[length];
            Marshal.Copy((IntPtr)ptr, buffer, 0, length);

            return Encoding.UTF8.GetString(buffer, 0, length);
        }

        #endregion
    }
}
