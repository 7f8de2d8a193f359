namespace SymeRo.TextNode
{
	public enum EnumTextType
	{
		Title,
		Text
	}

	public enum EnumTextBorerLineType
	{
		Dotted,
		Solid
	}

	/// <summary>
	/// Numbering starts at 0, so SymbolTypeN has the value N − 1.
	/// </summary>
	public enum EnumTextSymbol
	{
		SymbolType1,
		SymbolType2,
		SymbolType3,
		SymbolType4,
		SymbolType5,
		SymbolType6,
		SymbolType7,
		SymbolType8,
		SymbolType9
	}
}
