using System;

namespace com.gardetix.math
{
	/// <summary>Possible flags associated to the %MATH_FEATURE_FLAGS feature describing the decimal separator in math.
	/// <br><TABLE>
	/// <caption id="mergingflags_explanation">Math Decimal Separator Flags</caption>
	/// <tr><th>Flag</th><th>Description</th></tr>
	/// <tr><td>NONE</td><td>Disable the schemes handling decimals in math</td></tr>
	/// <tr><td>DOT</td><td>Enable the '.' as the decimal separator in math</td></tr>
	/// <tr><td>COMMA</td><td>Enable the ',' as the decimal separator in math</td></tr>
	/// </TABLE></br>
	/// For example, if you want to enable the '.' as the decimal separator in math:
	/// \code{.py}
	/// grammar.SetMathFeatureFlags(\com.gardetix.math.MathDecimalSeparatorFlags.DOT)
	/// \endcode</summary>
	[Flags]
	public enum MathDecimalSeparatorFlags :int
	{
		/// <summary>Disable the schemes handling decimals in math.</summary>
		NONE = 0x0,
		/// <summary>Enable the '.' as the decimal separator in math.</summary>
		DOT = 0x1,
		/// <summary>Enable the ',' as the decimal separator in math.</summary>
		COMMA = 0x2
	}
}
