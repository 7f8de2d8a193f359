using System;
namespace com.gardetix.text {
  /// <summary>
  /// Flags that describe a recognition candidate.
  /// </summary>
  [Flags]
  public enum CandidateFlags {
  	/// <summary>
  	/// NONE is the zero value for a candidate that has no flag set.
  	/// </summary>
  	NONE = 0,
  	OMITTED = 1 << 0,
  	SUPERFLUOUS = 1 << 1,
  	SUBSTITUTED = 1 << 2,
  	UNKNOWN = 1 << 3,
  	OUT_OF_LEXICON = 1 << 6,
  	/// <summary>
  	/// The bit is still defined so that older values keep decoding.
  	/// </summary>
  	[Obsolete("Obsoleted as of 8.2.0.0.")]
  	PARTIAL = 1 << 7,
  }
}
