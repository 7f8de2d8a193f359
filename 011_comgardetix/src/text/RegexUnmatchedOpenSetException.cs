/*
 * A sealed exception type with no extra fields; message and inner exception pass straight to
 * Exception.
 */
using System;

namespace com.gardetix.text
{
	public sealed class RegexUnmatchedOpenSetException : Exception
	{
		public RegexUnmatchedOpenSetException() : base()
		{
		}

		public RegexUnmatchedOpenSetException(string message) : base(message)
		{
		}

		/// <summary>
		/// A null message makes Exception report its default message instead.
		/// </summary>
		public RegexUnmatchedOpenSetException(Exception cause) : base(null, cause)
		{
		}

		public RegexUnmatchedOpenSetException(string message, Exception cause) : base(message, cause)
		{
		}
	}

}
