using System;

namespace com.gardetix.math
{
	/// <summary>Possible flags associated to the %MATH_FEATURE_FLAGS feature describing the schemes handling cancellation in math.
	/// Allows to test the cancel operator.
	/// <br><TABLE>
	/// <caption id="mergingflags_explanation">Math Cancel Flags</caption>
	/// <tr><th>Flag</th><th>Description</th><th>Example</th></tr>
	/// <tr><td>CANCEL</td><td>Enable the cancel operator</td><td>\cancel{4} + \cancel{5}/\cancel{5} = 4</td></tr>
	/// <tr><td>BCANCEL</td><td>Enable the bcancel operator</td><td>\bcancel{4} + \bcancel{5}/\bcancel{5} = 4</td></tr>
	/// <tr><td>XCANCEL</td><td>Enable the xcancel operator</td><td>\xcancel{4} + \xcancel{5}/\xcancel{5} = 4</td></tr>
	/// </TABLE></br>
	/// For example, if you want to allow test the cancel operator only:
	/// \code{.py}
	/// grammar.SetMathFeatureFlags(\com.gardetix.math.MathCancelFlags.CANCEL)
	/// \endcode</summary>
	[Flags]
	public enum MathCancelFlags :int
	{
		/// <summary>Disable all interpretations with cancel operator.</summary>
		NONE = 0x0,
		/// <summary>Enable the cancel operator.</summary>
		CANCEL = 0x1,
		/// <summary>Enable the bcancel operator.</summary>
		BCANCEL = 0x2,
		/// <summary>Enable the xcancel operator.</summary>
		XCANCEL = 0x4
	}
}
