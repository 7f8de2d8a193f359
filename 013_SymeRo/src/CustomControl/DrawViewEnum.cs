/*
 * Lists table actions, popup kinds and text attribute actions as plain zero-based enums. Names
 * repeat across these types with different numbers: AlignLeft is 14 in EnumTableActionStyle and 15
 * in EnumTextAttribuateType, so map between them by name, not by cast.
 */
namespace SymeRo.CustomControl
{
	public enum EnumTableActionStyle
	{
		AddRowTop,
		AddRowBottom,
		AddColumnLeft,
		AddColumnRight,
		DeleteRow,
		DeleteColumn,
		CellColor,
		LineColor,
		NormalStyle,
		BorderCollapsed,
		UniformStyle,
		DeeplyColorStyle,
		GreenColorStyle,
		OrangeColorStyle,
		AlignLeft,
		AlignCenter,
		AlignRight,
		AlignJustify,
		TopAlign,
		MiddleAlign,
		BottomAlign
	}

	public enum EnumPopupType
	{
		Text,
		Shape,
		Table,
		Arrange,
		Media
	}

	public enum EnumTextAttribuateType
	{
		QuickStyle,
		FontSize,
		FontWeight,
		Fonts,
		Bold,
		Itail,
		Underline,
		FormatBrush,
		ClearFormat,
		Superscript,
		Subscript,
		Forground,
		FontBackground,
		ToggleNumberin,
		ToggleBullets,
		AlignLeft,
		AlignCenter,
		AlignRight,
		AlignJustify,
		DecreaseIndentation,
		IncreaseIndentation,
		TopAlign,
		MiddleAlign,
		BottomAlign,
		TextSymbol,
		LineSpacing,
		ShadowStyle,
		ShadowColor,
		Opacity,
		ShadowAngle
	}
}
