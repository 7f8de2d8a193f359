namespace com.gardetix.keyboard
{
	using com.gardetix.engine;

	/// <summary>
	/// Capitalization behavior of a ::VO_IKeyboardInput_PointerDown_055 call.
	/// </summary>

	public enum KeyboardInputCapitalization
	{
		/// <summary>
		/// \brief Automatically deduces the capitalization from the initial keystroke position.
		/// </summary>
		AUTO = 0,
		/// <summary>
		/// \brief Enforces titlecase candidates.
		/// </summary>
		TITLECASE = 1,
		/// <summary>
		/// \brief Enforces uppercase candidates.
		/// </summary>
		UPPERCASE = 2,
	}
}
