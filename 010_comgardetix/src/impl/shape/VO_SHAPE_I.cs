/*
 * Native interface ids, consecutive from 4100 to 4113. The invokers cast a member to int as IFACE
 * to pick the interface passed to GetDelegateForInterfaceFunction.
 */
using com.gardetix.engine;

namespace com.gardetix.impl.shape
{
	using voString = com.gardetix.impl.engine.voString;
	public enum VO_SHAPE_I
	{
		VO_IShapeModel = 4100,
		VO_IShapeKnowledge = 4101,
		VO_IShapeRecognizer = 4102,
		VO_IShapeDocument = 4103,
		VO_IShapeLine = 4104,
		VO_IShapeDecoratedLine = 4105,
		VO_IShapeEllipticArc = 4106,
		VO_IShapeDecoratedEllipticArc = 4107,
		VO_IShapeSegment = 4108,
		VO_IShapeRecognized = 4109,
		VO_IShapeScratchOut = 4110,
		VO_IShapeDocumentProcessor = 4111,
		VO_IShapeHistoryManager = 4112,
		VO_IShapePrimitive = 4113,
	}
}
