/*
 * Forwards keyboard-input calls from managed objects to the native engine. Each public method
 * rejects bad arguments, reads the engine and target native references, and asks
 * Library.GetDelegateForInterfaceFunction for the native function chosen by the keyboard-input
 * interface id and a function index. It then calls that function and hands the engine reference to
 * Library.GetError when the call returns false. No state is kept between calls, and the delegate
 * is fetched again on every call. String data is either UTF-8 encoded from a .NET string or taken
 * as raw bytes, then pinned and described by a voString that lives only for the call.
 */
namespace com.gardetix.impl.keyboard
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    
	using com.gardetix.engine;
	using com.gardetix.impl.engine;
	using com.gardetix.keyboard;


	/// <summary>
	/// Has no fields, so KeyboardInput can share one static instance across all its objects.
	/// </summary>
	public unsafe class IKeyboardInputInvoker
    {
        /// <summary>
        /// The interface id and one of the indices below together pick the native function that
        /// GetDelegateForInterfaceFunction returns.
        /// </summary>
        private const int IFACE = ((int) VO_KEYBOARD_I.VO_IKeyboardInput);
        /// <summary>
        /// Each index must pair with the delegate type whose signature matches that native
        /// function. Changing an index without changing its delegate would call a native function
        /// with the wrong arguments.
        /// </summary>
        private const int CLEAR = 0;
        private const int POINTER_DOWN = 1;
        private const int POINTER_MOVE = 2;
        private const int POINTER_UP = 3;
        private const int ADD_STRING = 4;
        private const int ADD_CHARACTER = 5;
        private const int ADD_TRANSLITERATION_BREAK = 6;
        private const int ADD_ANY_KEY = 7;
        /// <summary>
        /// This second add-string entry takes an engine string object instead of a charset and a
        /// byte buffer.
        /// </summary>
        private const int ADD_STRING_2 = 8;
        
        /// <summary>
        /// A null target is rejected before its Engine property is read, which would otherwise
        /// throw an unlabelled exception.
        /// </summary>
        public void Clear(EngineObject target)
        {
            if(target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            // Both references come from the target, so the engine used is always the target's own.
            void* _engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _delegate = Library.GetDelegateForInterfaceFunction<ClearD>(
                        _engine, _target, IFACE, CLEAR);
            var ret = _delegate(_engine, _target);
            // A false result means the native call failed, and the engine reference then goes to
            // Library.GetError. The method returns nothing in either case.
            if(!ret)
            {
                Library.GetError(_engine);
            }
        }
        

        /// <summary>
        /// Unlike move and up, this call also carries the capitalization, passed as the enum value
        /// unchanged. The time stamp t is not checked, so any long reaches the engine.
        /// </summary>
        public void PointerDown(EngineObject target, float x, float y, long t, KeyboardInputCapitalization capitalization)
        {
            if(target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            // NaN and infinite coordinates throw ArgumentException. Finite values of any sign,
            // including negatives, pass through.
            if(float.IsNaN(x))
            {
                throw new ArgumentException("invalid x: NaN is not allowed");
            }
            if(float.IsInfinity(x))
            {
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            }
            if(float.IsNaN(y))
            {
                throw new ArgumentException("invalid y: NaN is not allowed");
            }
            if(float.IsInfinity(y))
            {
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            }
            void* _engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _delegate = Library.GetDelegateForInterfaceFunction<PointerDownD>(
                        _engine, _target, IFACE, POINTER_DOWN);
            var ret = _delegate(_engine, _target, x, y, t, capitalization);
            if(!ret)
            {
                Library.GetError(_engine);
            }
        }
        

        /// <summary>
        /// Makes the same checks as PointerDown but takes no capitalization. This method does not
        /// check that a PointerDown came first.
        /// </summary>
        public void PointerMove(EngineObject target, float x, float y, long t)
        {
            if(target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if(float.IsNaN(x))
            {
                throw new ArgumentException("invalid x: NaN is not allowed");
            }
            if(float.IsInfinity(x))
            {
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            }
            if(float.IsNaN(y))
            {
                throw new ArgumentException("invalid y: NaN is not allowed");
            }
            if(float.IsInfinity(y))
            {
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            }
            void* _engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _delegate = Library.GetDelegateForInterfaceFunction<PointerMoveD>(
                        _engine, _target, IFACE, POINTER_MOVE);
            var ret = _delegate(_engine, _target, x, y, t);
            if(!ret)
            {
                Library.GetError(_engine);
            }
        }
        

        /// <summary>
        /// Ends the sequence with the same coordinate checks and the same untested time stamp as
        /// PointerMove.
        /// </summary>
        public void PointerUp(EngineObject target, float x, float y, long t)
        {
            if(target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if(float.IsNaN(x))
            {
                throw new ArgumentException("invalid x: NaN is not allowed");
            }
            if(float.IsInfinity(x))
            {
                throw new ArgumentException("invalid x: infinitely large magnitude is not allowed");
            }
            if(float.IsNaN(y))
            {
                throw new ArgumentException("invalid y: NaN is not allowed");
            }
            if(float.IsInfinity(y))
            {
                throw new ArgumentException("invalid y: infinitely large magnitude is not allowed");
            }
            void* _engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _delegate = Library.GetDelegateForInterfaceFunction<PointerUpD>(
                        _engine, _target, IFACE, POINTER_UP);
            var ret = _delegate(_engine, _target, x, y, t);
            if(!ret)
            {
                Library.GetError(_engine);
            }
        }
        

        /// <summary>
        /// Null and empty strings are refused before encoding, so the byte count sent is never
        /// zero.
        /// </summary>
        public void AddString(EngineObject target, string text)
        {
            if(target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if(text == null)
            {
                throw new NullReferenceException("invalid text: null is not allowed");
            }
            if(text.Length == 0)
            {
                throw new ArgumentException("invalid text: empty string is not allowed");
            }
            void* _engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _delegate = Library.GetDelegateForInterfaceFunction<AddStringD>(
                        _engine, _target, IFACE, ADD_STRING);
            // The voString is built on the stack and only its address is passed, so it is valid
            // just for the native call.
            voString _text = new voString();
            // byteCount is the UTF-8 byte length, not the character count. For example, "é" is one
            // char but two bytes, so byteCount becomes 2.
            var textByte = Encoding.UTF8.GetBytes(text);
            // Pinning stops the garbage collector from moving the array while native code reads
            // textPtr. The native call must therefore stay inside this block.
            fixed(byte* textPtr = textByte)
            {
                _text.bytes = textPtr;
                _text.byteCount = (UIntPtr) textByte.Length;
                // A null charset is passed here, while the byte-array overload passes a charset
                // reference to the same function index.
                var ret = _delegate(_engine, _target, null, &_text);
                if(!ret)
                {
                    Library.GetError(_engine);
                }
            }
        }
        
        /// <summary>
        /// Takes bytes already in the given charset. No encoding happens; the array is pinned and
        /// passed as-is, and its length becomes byteCount.
        /// </summary>
        public void AddString(EngineObject target, Charset charset, byte[] text)
        {
            if(target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if(charset == null)
            {
                throw new NullReferenceException("invalid charset: null is not allowed");
            }
            if(text == null)
            {
                throw new NullReferenceException("invalid text: null is not allowed");
            }
            if(text.Length == 0)
            {
                throw new ArgumentException("invalid text: empty string is not allowed");
            }
            // Runs after the null checks and before any native reference is read.
            Library.CheckEngine(target, charset);
            void* _engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            // The charset is cast to EngineObject to reach its NativeReference.
            void* _charset = ((EngineObject) charset).NativeReference;
            var _delegate = Library.GetDelegateForInterfaceFunction<AddStringD>(
                        _engine, _target, IFACE, ADD_STRING);
            voString _text = new voString();
            fixed(byte *text_ptr = text)
            {
                _text.bytes = text_ptr;
                _text.byteCount = (UIntPtr) text.Length;
                var ret = _delegate(_engine, _target, _charset, &_text);
                if(!ret)
                {
                    Library.GetError(_engine);
                }
            }
        }
        

        /// <summary>
        /// Accepts any EngineObject; KeyboardInput.AddCharacter narrows this to InputCharacter.
        /// </summary>
        public void AddCharacter(EngineObject target, EngineObject character)
        {
            if(target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if(character == null)
            {
                throw new NullReferenceException("invalid character: null is not allowed");
            }
            Library.CheckEngine(target, character);
            void* _engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            void* _character = character.NativeReference;
            var _delegate = Library.GetDelegateForInterfaceFunction<AddCharacterD>(
                        _engine, _target, IFACE, ADD_CHARACTER);
            var ret = _delegate(_engine, _target, _character);
            if(!ret)
            {
                Library.GetError(_engine);
            }
        }
        

        /// <summary>
        /// Sends no data beyond the target. It needs only the null check and shares the failure
        /// path with the other methods.
        /// </summary>
        public void AddTransliterationBreak(EngineObject target)
        {
            if(target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            void* _engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _delegate = Library.GetDelegateForInterfaceFunction<AddTransliterationBreakD>(
                        _engine, _target, IFACE, ADD_TRANSLITERATION_BREAK);
            var ret = _delegate(_engine, _target);
            if(!ret)
            {
                Library.GetError(_engine);
            }
        }
        

        /// <summary>
        /// Like AddTransliterationBreak, takes only the target and uses its own function index.
        /// </summary>
        public void AddAnyKey(EngineObject target)
        {
            if(target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            void* _engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            var _delegate = Library.GetDelegateForInterfaceFunction<AddAnyKeyD>(
                        _engine, _target, IFACE, ADD_ANY_KEY);
            var ret = _delegate(_engine, _target);
            if(!ret)
            {
                Library.GetError(_engine);
            }
        }
        

        /// <summary>
        /// In this third AddString form the text is already an engine object, so only its reference
        /// is passed. It uses the ADD_STRING_2 index and the AddString2D delegate, not AddStringD.
        /// </summary>
        public void AddString(EngineObject target, EngineObject str)
        {
            if(target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if(str == null)
            {
                throw new NullReferenceException("invalid string: null is not allowed");
            }
            Library.CheckEngine(target, str);
            void* _engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            void* _str = str.NativeReference;
            var _delegate = Library.GetDelegateForInterfaceFunction<AddString2D>(
                        _engine, _target, IFACE, ADD_STRING_2);
            var ret = _delegate(_engine, _target, _str);
            if(!ret)
            {
                Library.GetError(_engine);
            }
        }

        /// <summary>
        /// All native signatures use the Cdecl convention and a one-byte bool return. Without the
        /// U1 marshalling attribute, the marshaller would read a four-byte Win32 BOOL.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private delegate bool ClearD(void* engine, void* target);
        
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private delegate bool PointerDownD(void* engine, void* target, float x, float y, long t, KeyboardInputCapitalization capitalization);
        
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private delegate bool PointerMoveD(void* engine, void* target, float x, float y, long t);
        
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private delegate bool PointerUpD(void* engine, void* target, float x, float y, long t);
        
        /// <summary>
        /// charset may be null. str points to a voString holding a byte pointer and a byte count.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private delegate bool AddStringD(void* engine, void* target, void* charset, voString* str);
        
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private delegate bool AddCharacterD(void* engine, void* target, void* character);
        
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private delegate bool AddTransliterationBreakD(void* engine, void* target);
        
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private delegate bool AddAnyKeyD(void* engine, void* target);
        
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private delegate bool AddString2D(void* engine, void* target, void* str);
    }
}
