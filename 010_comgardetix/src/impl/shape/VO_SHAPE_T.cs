/*
 * Native type ids for shape objects. They run consecutively from 4000 to 4015, then jump to 4029
 * for VO_ShapeHistoryManager, so the values do not form one unbroken run.
 */
using com.gardetix.engine;

namespace com.gardetix.impl.shape
{
	using voString = com.gardetix.impl.engine.voString;
	public enum VO_SHAPE_T
	{
		VO_ShapeModel = 4000,
		VO_ShapeKnowledge = 4001,
		VO_ShapeRecognizer = 4002,
		VO_ShapeBeautifier = 4003,
		VO_ShapeDocument = 4004,
		VO_ShapePrimitive = 4005,
		VO_ShapeLine = 4006,
		VO_ShapeDecoratedLine = 4007,
		VO_ShapeEllipticArc = 4008,
		VO_ShapeDecoratedEllipticArc = 4009,
		VO_ShapeSegment = 4010,
		VO_ShapeCandidate = 4011,
		VO_ShapeRecognized = 4012,
		VO_ShapeScratchOut = 4013,
		VO_ShapeErased = 4014,
		VO_ShapeRejected = 4015,
		VO_ShapeHistoryManager = 4029,
	}
}
