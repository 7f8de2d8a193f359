namespace com.gardetix.impl.keyboard
{
	using com.gardetix.impl.engine;
	using com.gardetix.keyboard;


	/// <summary>
    /// IDs of the object types defined by the vo_keyboard_t.h file.
    /// </summary>

    public enum VO_KEYBOARD_T
    {
        /// <summary>
        /// \brief A keyboard input object (ID 9500).
        /// </summary>
        VO_KeyboardInput = 9500,

        /// <summary>
        /// \brief A keyboard layout object (ID 9501).
        /// </summary>
        VO_KeyboardLayout = 9501,

    }
}
