namespace com.gardetix.keyboard
{
    using System;
    using com.gardetix;
    using com.gardetix.engine;
    using com.gardetix.impl.engine;
    using com.gardetix.impl.keyboard;

    
    /// <summary>
    /// Managed handle for a native keyboard layout object; key geometry is pushed to the engine one
    /// key at a time and nothing is cached on the managed side.
    /// </summary>
    public class KeyboardLayout : EngineObject
    {
        /// <summary>
        /// Stateless and shared by every layout, so it is built once in the static constructor.
        /// </summary>
        private static readonly IKeyboardLayoutInvoker iKeyboardLayoutInvoker;
        
        /// <summary>
        /// Create a KeyboardLayout object within a given engine instance.
        /// </summary>
        /// <param name="engine">Engine instance included in the resulting
        /// KeyboardLayout.</param>
        /// <returns>A KeyboardLayout instance.</returns>
        public unsafe static KeyboardLayout Create(Engine engine)
        {
            // Checked before engine.NativeReference is read, so a null engine gives this message
            // instead of a bare dereference failure.
            if(engine == null)
            {
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            }
            // The native object type id comes from VO_KEYBOARD_T; it must be the layout id, or
            // later AddKey calls target an object without the layout interface.
            return new KeyboardLayout(engine, (void*) Library.CreateObject(engine.NativeReference, ((int) VO_KEYBOARD_T.VO_KeyboardLayout)));
        }
        /// <summary>
        /// Add a KeyboardKeyShapeAndOffsets to a KeyboardLayout input.
        /// </summary>
        /// <param name="character">Character corresponding to the added key.
        /// </param>
        /// <param name="x">X position of the key.</param>
        /// <param name="y">Y position of the key.</param>
        /// <param name="width">Width of the key.</param>
        /// <param name="height">Height of the key.</param>
        public void AddKey(InputCharacter character, float x, float y, float width, float height)
        {
            // Forwards with KeyFlags.NONE, so this overload never disables any alternates.
            iKeyboardLayoutInvoker.AddKey(this, character, x, y, width, height, KeyFlags.NONE);
        }
        /// <summary>
        /// Add a KeyboardKeyShapeAndOffsets to a KeyboardLayout input.
        /// </summary>
        /// <param name="character">Character corresponding to the added key.
        /// </param>
        /// <param name="x">X position of the key.</param>
        /// <param name="y">Y position of the key.</param>
        /// <param name="width">Width of the key.</param>
        /// <param name="height">Height of the key.</param>
        /// <param name="flags">Flags qualifying the key.</param>
        public void AddKey(InputCharacter character, float x, float y, float width, float height, KeyFlags flags)
        {
            // Validation of coordinates, sizes and engine ownership happens in the invoker, not
            // here.
            iKeyboardLayoutInvoker.AddKey(this, character, x, y, width, height, flags);
        }
        internal unsafe KeyboardLayout(Engine engine, void* reference) : 
                base(engine, reference)
        {
        }
        /// <summary>
        /// Hides the base Acquire only to return the derived type; the cast holds because
        /// base.Acquire returns this same object.
        /// </summary>
        new public KeyboardLayout Acquire()
        {
            return (KeyboardLayout) base.Acquire();
        }
        /// <summary>
        /// Builds the invoker first, then runs the namespace initializer, so both are ready before
        /// any static method such as Create runs.
        /// </summary>
        static KeyboardLayout()
        {
            iKeyboardLayoutInvoker = new IKeyboardLayoutInvoker();
            impl.keyboard.ServiceInitializer.Initialize();
        }
    }
}
