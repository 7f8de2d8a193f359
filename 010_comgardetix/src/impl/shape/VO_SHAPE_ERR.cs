/*
 * Error codes for the shape engine: two consecutive integer values.
 */
using com.gardetix.engine;

namespace com.gardetix.impl.shape
{
	using voString = com.gardetix.impl.engine.voString;
	public enum VO_SHAPE_ERR
	{
		VO_MISSING_SHAPE_KNOWLEDGE = 50593792,
		VO_UNMATCHED_SHAPE_SEGMENT = 50593793,
	}
}
