/*
 * Property ids for the math recognizer; only one is defined.
 */
#pragma warning disable 1591

namespace com.gardetix.impl.math
{
	public enum VO_MATH_RECOGNIZER_PROP
	{
		VO_MATH_RECOGNIZER_SCRATCH_OUT_DETECTION_SENSITIVITY = 0x138B0000,
	}
}
