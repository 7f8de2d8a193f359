/*
 * Native error codes for the math service, registered with ExceptionFactory.
 */
#pragma warning disable 1591

namespace com.gardetix.impl.math
{
	public enum VO_MATH_ERR
	{
		VO_MISSING_MATH_ALPHABET_KNOWLEDGE = 0x03050000,
		VO_MISSING_MATH_GRAMMAR = 0x03050001
	}
}
