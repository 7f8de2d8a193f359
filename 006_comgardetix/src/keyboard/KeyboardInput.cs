namespace com.gardetix.keyboard
{
    using System;
    using com.gardetix;
    using com.gardetix.engine;
    using com.gardetix.impl.engine;
    using com.gardetix.impl.keyboard;

    
    /// <summary>
    /// Managed handle for a native keyboard input object that collects pointer gestures, strings
    /// and characters for recognition.
    /// </summary>
    public class KeyboardInput : com.gardetix.engine.Input
    {
        /// <summary>
        /// Stateless and shared by every input, so it is built once in the static constructor.
        /// </summary>
        private static readonly IKeyboardInputInvoker iKeyboardInputInvoker;
        /// <summary>
        /// Create a KeyboardInput object within a given engine instance.
        /// </summary>
        /// <param name="engine">Engine instance included in the resulting
        /// KeyboardInput.</param>
        /// <returns>A KeyboardInput instance.</returns>
        public unsafe static KeyboardInput Create(Engine engine)
        {
            // Checked before engine.NativeReference is read, so a null engine gives this message
            // instead of a bare dereference failure.
            if(engine == null)
            {
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            }
            // Must use the keyboard input type id; the invoker calls interface functions that only
            // that native type exposes.
            return new KeyboardInput(engine, (void*) Library.CreateObject(engine.NativeReference, ((int) VO_KEYBOARD_T.VO_KeyboardInput)));
        }
        /// <summary>
        /// Clears an input.
        /// </summary>
        public void Clear()
        {
            iKeyboardInputInvoker.Clear(this);
        }
        /// <summary>
        /// Begins a down-move-up sequence on a keyboard input.
        /// </summary>
        /// <param name="x">X coordinate of the start position of the pointer
        /// (in output coordinates).</param>
        /// <param name="y">Y coordinate of the start position of the pointer
        /// (in output coordinates).</param>
        /// <param name="t">Time stamp of the start position of the pointer
        /// (in milliseconds).</param>
        /// <param name="capitalization">Users desired capitalization when
        /// using this method.</param>
        public void PointerDown(float x, float y, long t, KeyboardInputCapitalization capitalization)
        {
            // Starts a gesture; PointerMove and PointerUp carry no capitalization, so the value
            // chosen here covers the whole down-move-up sequence.
            iKeyboardInputInvoker.PointerDown(this, x, y, t, capitalization);
        }
        /// <summary>
        /// Updates the latest position of a keyboard input sequence.
        /// </summary>
        /// <param name="x">X coordinate of the pointer (in output coordinates).
        /// </param>
        /// <param name="y">Y coordinate of the pointer (in output coordinates).
        /// </param>
        /// <param name="t">Time stamp of the pointer (in milliseconds).</param>
        public void PointerMove(float x, float y, long t)
        {
            iKeyboardInputInvoker.PointerMove(this, x, y, t);
        }
        /// <summary>
        /// Ends a down-move-up sequence on a keyboard input.
        /// </summary>
        /// <param name="x">X coordinate of the final position of the pointer
        /// (in output coordinates).</param>
        /// <param name="y">Y coordinate of the final position of the pointer
        /// (in output coordinates).</param>
        /// <param name="t">Time stamp of the final position of the pointer
        /// (in milliseconds).</param>
        public void PointerUp(float x, float y, long t)
        {
            iKeyboardInputInvoker.PointerUp(this, x, y, t);
        }
        /// <summary>
        /// Add an input string to a keyboard input.
        /// </summary>
        /// <param name="text">Text string to be added.</param>
        public void AddString(string text)
        {
            // Text is sent as UTF-8 with no charset; null or empty text is rejected by the
            // invoker.
            iKeyboardInputInvoker.AddString(this, text);
        }
        /// <summary>
        /// Add an input string to a keyboard input.
        /// </summary>
        /// <param name="charset">Specific internally defined, and implicitly
        /// named, charset. See the "Character Set Vocabulary" section of this
        /// document for supported charsets.</param>
        /// <param name="text">Text string to be added.</param>
        public void AddString(Charset charset, byte[] text)
        {
            // Bytes are sent as given and read in the named charset; the charset must belong to
            // the same engine as this input.
            iKeyboardInputInvoker.AddString(this, charset, text);
        }
        /// <summary>
        /// Append a character to a keyboard input string. If desired, add an
        /// InputKeyboardKeyCode instance to an InputString instance.
        /// </summary>
        /// <param name="character">The character to be added to an input.</param>
        public void AddCharacter(InputCharacter character)
        {
            iKeyboardInputInvoker.AddCharacter(this, character);
        }
        /// <summary>
        /// Add a transliteration break to a keyboard input.
        /// </summary>
        public void AddTransliterationBreak()
        {
            iKeyboardInputInvoker.AddTransliterationBreak(this);
        }
        /// <summary>
        /// Add any key to a keyboard input.
        /// </summary>
        public void AddAnyKey()
        {
            iKeyboardInputInvoker.AddAnyKey(this);
        }
        /// <summary>
        /// Appends a sub-string to a keyboard input.
        /// </summary>
        /// <param name="str">A sub-string that can contain pen-down or pen-up
        /// markers.</param>
        public void AddString(InputString str)
        {
            // Shares a name with the text overloads but calls a different native function that
            // takes an engine object instead of bytes.
            iKeyboardInputInvoker.AddString(this, str);
        }
        /// <summary>
        /// Hides the base Acquire only to return the derived type.
        /// </summary>
        new public KeyboardInput Acquire()
        {
            return (KeyboardInput) base.Acquire();
        }
        internal unsafe KeyboardInput(Engine engine, void* reference) : 
                base(engine, reference)
        {
        }
        /// <summary>
        /// Stored natively as a single byte; any nonzero value reads back as true.
        /// </summary>
        public unsafe bool EnsureRawCandidate
        {
            get
            {
                byte value;
                // The size argument 1 must match the one-byte local, since the native side writes
                // through that pointer.
                Library.GetProperty(this.Engine.NativeReference, this.NativeReference, ((int) VO_KEYBOARDINPUT_PROP.VO_ENSURE_RAW_CANDIDATE), &value, 1u);
                return (value != 0);
            }
            set
            {
                // Always writes exactly 0 or 1.
                byte val = ((byte) (value ? 1 : 0));
                Library.SetProperty(this.Engine.NativeReference, this.NativeReference, ((int) VO_KEYBOARDINPUT_PROP.VO_ENSURE_RAW_CANDIDATE), &val, 1u);
            }
        }
        
        public unsafe void ResetEnsureRawCandidate()
        {
            // Passes a null value pointer with size 1 instead of a byte, unlike the setter.
            Library.SetProperty(this.Engine.NativeReference, this.NativeReference, ((int) VO_KEYBOARDINPUT_PROP.VO_ENSURE_RAW_CANDIDATE), null, 1u);
        }
        static KeyboardInput()
        {
            // Built before ServiceInitializer runs, so invoker calls never see a null field.
            iKeyboardInputInvoker = new IKeyboardInputInvoker();
            impl.keyboard.ServiceInitializer.Initialize();
        }
    }
}
