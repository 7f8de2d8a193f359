/*
 * A sealed exception type holding nothing of its own; every constructor delegates to the matching
 * Exception constructor.
 */
using System;

namespace com.gardetix.text
{
	public sealed class RegexUnescapedOperatorException : Exception
	{
		public RegexUnescapedOperatorException() : base()
		{
		}

		public RegexUnescapedOperatorException(string message) : base(message)
		{
		}

		/// <summary>
		/// A null message here yields Exception's default message text.
		/// </summary>
		public RegexUnescapedOperatorException(Exception cause) : base(null, cause)
		{
		}

		public RegexUnescapedOperatorException(string message, Exception cause) : base(message, cause)
		{
		}
	}

}
