using System;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// How a recognized text line sits in its surroundings.
	/// </summary>
	/// @deprecated Deprecated as of 8.7.0.0.
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public enum AnalyzerJustificationType
	{
		LEFT = 0,
		CENTER,
		RIGHT
	}
}
