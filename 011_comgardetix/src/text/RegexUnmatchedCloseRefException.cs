/*
 * A sealed Exception subclass whose four constructors just pass message and inner exception
 * through to the base.
 */
using System;

namespace com.gardetix.text
{
	public sealed class RegexUnmatchedCloseRefException : Exception
	{
		public RegexUnmatchedCloseRefException() : base()
		{
		}

		public RegexUnmatchedCloseRefException(string message) : base(message)
		{
		}

		/// <summary>
		/// Exception substitutes its default message for the null passed here.
		/// </summary>
		public RegexUnmatchedCloseRefException(Exception cause) : base(null, cause)
		{
		}

		public RegexUnmatchedCloseRefException(string message, Exception cause) : base(message, cause)
		{
		}
	}

}
