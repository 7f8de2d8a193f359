namespace com.gardetix.keyboard
{
    using System;
	using com.gardetix.engine;

	/// <summary>
	/// Flags to be returned after a ::VO_IKeyboardInput_Candidate_055 call.
	/// a ::VO_TEXT_CANDIDATE property
	/// </summary>

	[Flags]
	public enum KeyboardCandidateFlags
	{
		/// <summary>
		/// \brief Default value with no flags.
		/// </summary>
		NONE = 0,
		/// <summary>
		/// \brief indicates visibility of the candidate, if set, the corresponding candidate will be 
		/// displayed in the keyboard.
		/// </summary>
		RAW = 1024,
		/// <summary>
		/// \brief indicates that the recognition results for the candidates was fuzzy
		/// </summary>
		FUZZY = 2048,
		/// <summary>
		/// \brief indicates that the candidate is not aligned with the dictionary and should be smoothed using opacity animation
		/// </summary>
		SMOOTH = 4096,

	}
}
