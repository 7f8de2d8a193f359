/*
 * Interface ids for the math service, twelve consecutive values; the invokers pass them when
 * looking up native function tables.
 */
#pragma warning disable 1591

namespace com.gardetix.impl.math
{
	public enum VO_MATH_I
	{
		VO_IMathDocument = 0x13ec,
		VO_IMathAlphabet = 0x13ed,
		VO_IMathGrammar = 0x13ee,
		VO_IMathRecognizer = 0x13ef,
		VO_IMathTerminalNode = 0x13f0,
		VO_IMathNonTerminalNode = 0x13f1,
		VO_IMathRuleNode = 0x13f2,
		VO_IMathScratchOut = 0x13f3,
		VO_IMathCellNode = 0x13f4,
		VO_IMathBorderNode = 0x13f5,
		VO_IMathTableNode = 0x13f6,
		VO_IMathCandidateCharacter = 0x13f7,
	}
}
