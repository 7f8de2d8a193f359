using System;

namespace com.gardetix.math
{
	/// <summary>Possible flags associated to the %MATH_FEATURE_FLAGS feature describing the schemes handling math operations.
	/// <br><TABLE>
	/// <caption id="mergingflags_explanation">Math Operation Flags</caption>
	/// <tr><th>Flag</th><th>Description</th><th>Example</th></tr>
	/// <tr><td>ADDITION</td><td>Enable the addition in math</td><td>4+5/5=4.04</td></tr>
	/// <tr><td>SUBTRACTION</td><td>Enable the subtraction in math</td><td>4-5=-1</td></tr>
	/// <tr><td>MULTIPLICATION</td><td>Enable the multiplication in math</td><td>4\times 5 = 20</td></tr>
	/// <tr><td>DIVISION_ENGLISH</td><td>Enable the division with concatenated digits in english in math</td><td>10/20=0.5</td></tr>
	/// <tr><td>DIVISION_FRENCH</td><td>Enable the division with concatenated digits in french in math</td><td>10/25=0,4</td></tr>
	/// <tr><td>DIVISION_DUTCH</td><td>Enable the division with concatenated digits in dutch in math</td><td>1,0/2</td></tr>
	/// <tr><td>DIVISION_INDIAN</td><td>Enable the division with concatenated digits in indian in math</td><td>10,00/2</td></tr>
	/// <tr><td>DIVISION_GERMAN</td><td>Enable the division with concatenated digits in german in math</td><td>10,00/2</td></tr>
	/// </TABLE></br>
	/// For example, if you want to enable the addition and the subtraction in math only:
	/// \code{.py}
	/// grammar.SetMathFeatureFlags(\com.gardetix.math.MathOperationFlags.ADDITION | \com.gardetix.math.MathOperationFlags.SUBTRACTION)
	/// \endcode</summary>
	[Flags]
	public enum MathOperationFlags :int
	{
		/// <summary>Enable the addition in math.</summary>
		ADDITION = 0x1,
		/// <summary>Enable the subtraction in math.</summary>
		SUBTRACTION = 0x2,
		/// <summary>Enable the multiplication in math.</summary>
		MULTIPLICATION = 0x4,
		/// <summary>Enable the division with concatenated digits in english in math.</summary>
		DIVISION_ENGLISH = 0x8,
		/// <summary>Enable the division with concatenated digits in french in math.</summary>
		DIVISION_FRENCH = 0x10,
		/// <summary>Enable the division with concatenated digits in dutch in math.</summary>
		DIVISION_DUTCH = 0x20,
		/// <summary>Enable the division with concatenated digits in indian in math.</summary>
		DIVISION_INDIAN = 0x40,
		/// <summary>Enable the division with concatenated digits in german in math.</summary>
		DIVISION_GERMAN = 0x80
	}
}
