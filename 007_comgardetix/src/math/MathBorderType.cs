namespace com.gardetix.math
{
	/// <summary>Enumeration of math border types for table recognition.</summary>
	public enum MathBorderType :int
	{
		/// <summary>Horizontal border type for table recognition.</summary>
		HORIZONTAL,
		/// <summary>Vertical border type for table recognition.</summary>
		VERTICAL
	}
}
