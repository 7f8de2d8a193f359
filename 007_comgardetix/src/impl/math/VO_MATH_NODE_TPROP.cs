/*
 * Two math node property ids, numbered zero and one.
 */
#pragma warning disable 1591

namespace com.gardetix.impl.math
{
	public enum VO_MATH_NODE_TPROP
	{
		VO_USER_MATH_NODE_LIMIT = 0x0,
		VO_USER_MATH_NODE_COUNT = 0x1,
	}
}
