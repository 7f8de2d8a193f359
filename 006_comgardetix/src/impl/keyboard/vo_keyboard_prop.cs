namespace com.gardetix.impl.keyboard
{
    using System;
	
	using com.gardetix.impl.engine;
	using com.gardetix.keyboard;


	/// <summary>
    /// IDs of the properties defined by the ::VO_KeyboardInput type.
    /// </summary>

    public enum VO_KEYBOARDINPUT_PROP
    {
        /// <summary>
        /// \brief Property that forces raw candidates to appear when the recognition of soft keyboard input would only output matches from the dictionary
        /// See also \ref ensure_raw_candidate_feature.
        /// </summary>
        VO_ENSURE_RAW_CANDIDATE = ((int) VO_KEYBOARD_T.VO_KeyboardInput)*65536+0*256+0,

        /// <summary>
        /// \brief Property that forces all candidates recognized to match exactly unless "Smooth" flag is set.
        /// </summary>
        VO_DISABLE_KEYBOARD_FUZZINESS = ((int) VO_KEYBOARD_T.VO_KeyboardInput)*65536+0*256+1,

    }


    /// <summary>
    /// Candidate capabilities to be set in VO_KEYBOARD_CANDIDATE_PROP_CANDIDATE_CAPABILITIES Document Property
    /// </summary>

    [Flags]
    public enum VO_KEYBOARD_CANDIDATE_FLAG
    {
        /// <summary>
        /// \brief Candidate correspond to raw stroke recognition
        /// </summary>
        RAW = 1024,

        /// <summary>
        /// \brief Candidate is from fuzzy recognition
        /// </summary>
        FUZZY = 2048,

        /// <summary>
        /// \brief Candidate requires Smooth reflow
        /// </summary>
        SMOOTH = 4096,

    }
}
