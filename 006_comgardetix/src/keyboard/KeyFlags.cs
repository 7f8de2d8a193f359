namespace com.gardetix.keyboard
{
    using System;
	using com.gardetix.engine;

	/// <summary>
	/// Flags to qualify a ::VO_KeyboardLayoutKey.
	/// </summary>

	[Flags]
	public enum KeyFlags
	{
		/// <summary>
		/// \brief Default value with no flags.
		/// </summary>
		NONE = 0,
		/// <summary>
		/// \brief Disable case alternates.
		/// </summary>
		DISABLE_CASE_ALTERNATES = 1,
		/// <summary>
		/// \brief Disable accentuation alternates.
		/// </summary>
		DISABLE_ACCENTUATION_ALTERNATES = 1*2,
		/// <summary>
		/// \brief Disable related alternates.
		/// </summary>
		DISABLE_RELATED_ALTERNATES = 1*2*2,
	}
}
