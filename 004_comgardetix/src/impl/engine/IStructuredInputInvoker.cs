#define ENABLE_CHECK_STATE

using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using System.Text;
using com.gardetix.engine;

namespace com.gardetix.impl.engine
{
    public class IStructuredInputInvoker : IInputInvoker
    {
    
        /////
    
        private const int IFACE = (int)VO_ENGINE_I.VO_IStructuredInput;
    
        /////

        private const int START_INPUT_UNIT = 1;

        public void StartInputUnit(EngineObject target, InputUnit unit)
        {
#if ENABLE_CHECK_STATE
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
#endif

            unsafe
            {
                void* engine = target.Engine.NativeReference;
                void* targetRef = target.NativeReference;

                StartInputUnitD fp = Library.GetDelegateForInterfaceFunction<StartInputUnitD>(engine, targetRef, IFACE, START_INPUT_UNIT);

                bool ret = fp(engine, targetRef, (int)unit);

                if (!ret)
                {
                    Library.GetError(engine);
                }
            }
        }

        [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
        [return: MarshalAs( UnmanagedType.U1)]
        private unsafe delegate bool StartInputUnitD(void* engine, void* target, int type);

        /////

        private const int END_INPUT_UNIT = 2;

        public void EndInputUnit(EngineObject target, InputUnit unit)
        {
#if ENABLE_CHECK_STATE
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
#endif

            unsafe
            {
                void* engine = target.Engine.NativeReference;
                void* targetRef = target.NativeReference;

                EndInputUnitD fp = Library.GetDelegateForInterfaceFunction<EndInputUnitD>(engine, targetRef, IFACE, END_INPUT_UNIT);

                bool ret = fp(engine, targetRef, (int)unit);

                if (!ret)
                {
                    Library.GetError(engine);
                }
            }
        }

        [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
        [return: MarshalAs( UnmanagedType.U1)]
        private unsafe delegate bool EndInputUnitD(void* engine, void* target, int type);

        /////

        private const int ADD_STRING = 3;

        public void AddString(EngineObject target, String text)
        {
#if ENABLE_CHECK_STATE
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if (text == null)
            {
                throw new NullReferenceException("invalid text: null is not allowed");
            }
            if (text.Length == 0)
            {
                throw new ArgumentException("invalid text: empty string is not allowed");
            }
#endif

            unsafe
            {
                void* engine = target.Engine.NativeReference;
                void* targetRef = target.NativeReference;

                AddStringD fp = Library.GetDelegateForInterfaceFunction<AddStringD>(engine, targetRef, IFACE, ADD_STRING);

                voString nativeString = new voString();

                // managed strings are UTF-16 encoded
                byte[] utf8Bytes = Encoding.UTF8.GetBytes(text);

                fixed(byte* bytes = utf8Bytes)
                {
                    nativeString.bytes = bytes;
                    nativeString.byteCount = (UIntPtr)utf8Bytes.Length;
                    
                    bool ret = fp(engine, targetRef, null, &nativeString);

                    if (!ret)
                    {
                        Library.GetError(engine);
                    }
                }
            }
        }

        public void AddString(EngineObject target, Charset charset, byte[] text)
        {
#if ENABLE_CHECK_STATE
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if (charset == null)
            {
                throw new NullReferenceException("invalid charset: null is not allowed");
            }
            if (text == null)
            {
                throw new NullReferenceException("invalid text: null is not allowed");
            }
            if (text.Length == 0)
            {
                throw new ArgumentException("invalid text: empty string is not allowed");
            }

            Library.CheckEngine(target, charset);
#endif

            unsafe
            {
                void* engine = target.Engine.NativeReference;
                void* targetRef = target.NativeReference;
                void* charsetRef = charset.NativeReference;

                AddStringD fp = Library.GetDelegateForInterfaceFunction<AddStringD>(engine, targetRef, IFACE, ADD_STRING);

                voString nativeString = new voString();
                
                fixed(byte* array = text)
                {
                    nativeString.bytes = array;
                    nativeString.byteCount = (UIntPtr)text.Length;
                    
                    bool ret = fp(engine, targetRef, charsetRef, &nativeString);

                    if (!ret)
                    {
                        Library.GetError(engine);
                    }
                }
            }
        }

        [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
        [return: MarshalAs( UnmanagedType.U1)]
        private unsafe delegate bool AddStringD(void* engine, void* target, void* charset, voString* str);
        
        /////
    }
}
