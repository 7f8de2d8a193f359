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
	/// SymbolType0, the default, is no list symbol; SymbolTypeN has the value N.
	/// </summary>
	public enum EnumTextSymbol
	{
		SymbolType0,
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
