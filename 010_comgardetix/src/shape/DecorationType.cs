/*
 * Public decoration kinds whose values are cast from VO_SHAPE_DECORATION_TYPE, so both enums keep
 * equal values (0 and 1).
 */
using com.gardetix.engine;

namespace com.gardetix.shape
{
	public enum DecorationType
	{
		NONE = (int)com.gardetix.impl.shape.VO_SHAPE_DECORATION_TYPE.VO_SHAPE_DECORATION_NONE,
		ARROW_HEAD = (int)com.gardetix.impl.shape.VO_SHAPE_DECORATION_TYPE.VO_SHAPE_DECORATION_ARROW_HEAD,
	}
}
