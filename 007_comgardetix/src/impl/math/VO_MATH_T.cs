/*
 * Math object type ids, thirteen consecutive values; ServiceInitializer registers each one with
 * EngineObjectFactory against a managed wrapper class.
 */
#pragma warning disable 1591

namespace com.gardetix.impl.math
{
	public enum VO_MATH_T
	{
		VO_MathDocument = 0x1388,
		VO_MathAlphabetKnowledge = 0x1389,
		VO_MathGrammar = 0x138a,
		VO_MathRecognizer = 0x138b,
		VO_MathNode = 0x138c,
		VO_MathTerminalNode = 0x138d,
		VO_MathNonTerminalNode = 0x138e,
		VO_MathRuleNode = 0x138f,
		VO_MathScratchOut = 0x1390,
		VO_MathCellNode = 0x1391,
		VO_MathBorderNode = 0x1392,
		VO_MathTableNode = 0x1393,
		VO_MathCandidateCharacter = 0x1394,
	}
}
