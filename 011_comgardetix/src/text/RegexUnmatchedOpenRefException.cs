/*
 * A sealed exception adding no members of its own; each constructor forwards arguments to
 * Exception unchanged.
 */
using System;

namespace com.gardetix.text
{
	public sealed class RegexUnmatchedOpenRefException : Exception
	{
		public RegexUnmatchedOpenRefException() : base()
		{
		}

		public RegexUnmatchedOpenRefException(string message) : base(message)
		{
		}

		/// <summary>
		/// Passing null leaves Exception to produce its default message.
		/// </summary>
		public RegexUnmatchedOpenRefException(Exception cause) : base(null, cause)
		{
		}

		public RegexUnmatchedOpenRefException(string message, Exception cause) : base(message, cause)
		{
		}
	}

}
