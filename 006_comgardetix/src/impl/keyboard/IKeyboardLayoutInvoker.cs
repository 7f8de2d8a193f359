/*
 * Adds a key to a keyboard layout held by the native engine. AddKey rejects a null target or
 * character and a NaN, infinite or non-positive key size, then checks target and character with
 * Library.CheckEngine. It then fetches the layout interface's add-key function, calls it with the
 * key rectangle and flags, and hands the engine reference to Library.GetError on a false result.
 * The class keeps no state between calls.
 */
namespace com.gardetix.impl.keyboard
{
    using System;
    using System.Runtime.InteropServices;
    
	using com.gardetix.engine;
	using com.gardetix.impl.engine;
	using com.gardetix.keyboard;


	public unsafe class IKeyboardLayoutInvoker
    {
        private const int IFACE = ((int) VO_KEYBOARD_I.VO_IKeyboardLayout);
        /// <summary>
        /// This is the only function of the layout interface used here.
        /// </summary>
        private const int ADD_KEY = 0;
        
        /// <summary>
        /// x and y may be any finite value, while width and height must be finite and strictly
        /// positive. A key 0.5 wide is accepted; a key 0 wide throws.
        /// </summary>
        public void AddKey(EngineObject target, EngineObject character, float x, float y, float width, float height, KeyFlags flags)
        {
            if(target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if(character == null)
            {
                throw new NullReferenceException("invalid character: null is not allowed");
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
            if(float.IsNaN(width))
            {
                throw new ArgumentException("invalid width: NaN is not allowed");
            }
            if(float.IsInfinity(width))
            {
                throw new ArgumentException("invalid width: infinitely large magnitude is not allowed");
            }
            // The NaN test must stay ahead of this one, because any comparison with NaN is false
            // and a NaN width would pass width <= 0f.
            if(width <= 0f)
            {
                throw new ArgumentException("invalid width: must be > 0");
            }
            if(float.IsNaN(height))
            {
                throw new ArgumentException("invalid height: NaN is not allowed");
            }
            if(float.IsInfinity(height))
            {
                throw new ArgumentException("invalid height: infinitely large magnitude is not allowed");
            }
            if(height <= 0f)
            {
                throw new ArgumentException("invalid height: must be > 0");
            }
            Library.CheckEngine(target, character);
            void* _engine = target.Engine.NativeReference;
            void* _target = target.NativeReference;
            void* _character = character.NativeReference;
            var _delegate = Library.GetDelegateForInterfaceFunction<AddKeyD>(
                        _engine, _target, IFACE, ADD_KEY);
            // flags go through as the KeyFlags bit pattern. For example, DISABLE_CASE_ALTERNATES |
            // DISABLE_RELATED_ALTERNATES gives 1 + 4 = 5.
            var ret = _delegate(_engine, _target, _character, x, y, width, height, flags);
            if(!ret)
            {
                Library.GetError(_engine);
            }
        }

        /// <summary>
        /// Parameter order must match the native function: engine, layout, character reference,
        /// then x, y, width, height and flags.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private delegate bool AddKeyD(void* engine, void* target, void* key, float x, float y, float width, float height, KeyFlags flags);
    }
}
