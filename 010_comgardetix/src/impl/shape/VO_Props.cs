/*
 * Integer ids for the settings of shape-engine components, one enum per component: recognizer,
 * beautifier, document, segment and history manager. A last enum holds the decoration type values.
 */
using com.gardetix.engine;

namespace com.gardetix.impl.shape
{
	using voString = com.gardetix.impl.engine.voString;
	public enum VO_SHAPE_RECOGNIZER_PROP
	{
		/// <summary>
		/// Inside each enum the members run in consecutive integers from that enum's first value.
		/// </summary>
		VO_SHAPE_RECOGNIZER_REJECT_DETECTION_SENSITIVITY = 262275072,
		VO_SHAPE_RECOGNIZER_SCRATCH_OUT_DETECTION_SENSITIVITY = 262275073,
	}
	public enum VO_SHAPE_BEAUTIFIER_PROP
	{
		VO_SHAPE_BEAUTIFIER_ALIGNMENT_STRENGTH = 262340608,
		VO_SHAPE_BEAUTIFIER_CONGRUENCE_STRENGTH = 262340609,
		VO_SHAPE_BEAUTIFIER_CONNECTION_STRENGTH = 262340610,
	}
	public enum VO_SHAPE_DOCUMENT_PROP
	{
		VO_SHAPE_DOCUMENT_DISABLE_AUTO_COMMIT_RESULT = 262406144,
		VO_SHAPE_DOCUMENT_DISABLE_AUTO_SEGMENT_CREATION = 262406145,
	}
	public enum VO_SHAPE_SEGMENT_PROP
	{
		VO_SHAPE_SEGMENT_FREEZE_RECOGNITION = 262799360,
		VO_SHAPE_SEGMENT_FREEZE_BEAUTIFICATION = 262799361,
	}
	public enum VO_SHAPE_HISTORY_MANAGER_PROP
	{
		VO_SHAPE_HISTORY_MANAGER_UNDO_STACK_DEPTH = 264044544,
	}
	public enum VO_SHAPE_DECORATION_TYPE
	{
		VO_SHAPE_DECORATION_NONE = 0,
		VO_SHAPE_DECORATION_ARROW_HEAD = 1,
	}
}
