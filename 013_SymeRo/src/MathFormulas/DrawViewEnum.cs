/*
 * Names the fonts, decorations, positions, brackets and large operators used for math formulas, as
 * zero-based enums. BracketSignType places each left sign at an even value and its right sign one
 * higher, for example LeftCurly 2 and RightCurly 3, so value ^ 1 gives the partner sign.
 * IntegralType repeats the integral members of SignCompositeSymbol at different numbers: Integral
 * is 0 in IntegralType but 5 in SignCompositeSymbol, so convert between them by name.
 */
namespace SymeRo.MathFormulas
{
	public enum FontType
	{
		SystemDefault,
		STIXGeneral,
		STIXIntegralsD,
		STIXIntegralsSm,
		STIXNonUnicode,
		STIXSizeThreeSym,
		STIXSizeTwoSym,
		STIXVariants,
		STIXSizeFourSym,
		STIXIntegralsUpSm,
		STIXSizeOneSym,
		STIXIntegralsUpD,
		STIXIntegralsUp,
		STIXSizeFiveSym,
		Segoe,
		Arial
	}

	public enum DecorationType
	{
		Tilde,
		Hat,
		Parenthesis,
		Tortoise,
		RightArrow,
		LeftArrow,
		DoubleArrow,
		RightHarpoonUpBarb,
		LeftHarpoonUpBarb,
		RightHarpoonDownBarb,
		LeftHarpoonDownBarb,
		Bar,
		DoubleBar,
		StrikeThrough,
		Cross,
		RightCross,
		LeftCross
	}

	public enum Position
	{
		None,
		Middle,
		Top,
		Bottom,
		Left,
		Right,
		Sub,
		Super,
		SubSuper,
		BottomTop
	}

	public enum HorizontalBracketSignType
	{
		TopCurly,
		BottomCurly,
		ToSquare,
		BottomSquare
	}

	public enum BracketSignType
	{
		LeftRound,
		RightRound,
		LeftCurly,
		RightCurly,
		LeftSquare,
		RightSquare,
		LeftAngle,
		RightAngle,
		LeftBar,
		RightBar,
		LeftSquareBar,
		RightSquareBar,
		LeftDoubleBar,
		RightDoubleBar,
		LeftCeiling,
		RightCeiling,
		LeftFloor,
		RightFloor
	}

	public enum SignCompositeSymbol
	{
		Sum,
		Product,
		CoProduct,
		Intersection,
		Union,
		Integral,
		DoubleIntegral,
		TripleIntegral,
		ContourIntegral,
		SurfaceIntegral,
		VolumeIntegral,
		ClockContourIntegral,
		AntiClockContourIntegral
	}

	public enum IntegralType
	{
		Integral,
		DoubleIntegral,
		TripleIntegral,
		ContourIntegral,
		SurfaceIntegral,
		VolumeIntegral,
		ClockContourIntegral,
		AntiClockContourIntegral
	}
}
