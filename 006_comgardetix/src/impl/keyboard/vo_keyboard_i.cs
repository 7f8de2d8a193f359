namespace com.gardetix.impl.keyboard
{
	using com.gardetix.impl.engine;
	using com.gardetix.keyboard;


	/// <summary>
    /// IDs of the objects defined by the vo_keyboard_i.h file.
    /// </summary>

    public enum VO_KEYBOARD_I
    {
        /// <summary>
        /// \brief Is the interface implemented by the object of type ::VO_KeyboardInput (ID 9500).
        /// </summary>
        VO_IKeyboardInput = 9550,

        /// <summary>
        /// \brief Is the interface implemented by the object of type ::VO_KeyboardLayout (ID 9501).
        /// </summary>
        VO_IKeyboardLayout = 9551,

    }
}
