/*
 * A sealed exception with no state beyond what Exception keeps; its constructors forward message
 * and cause.
 */
using System;

namespace com.gardetix.text
{
	public sealed class RegexUnmatchedCloseSetException : Exception
	{
		public RegexUnmatchedCloseSetException() : base()
		{
		}

		public RegexUnmatchedCloseSetException(string message) : base(message)
		{
		}

		/// <summary>
		/// The inner exception is stored; the message falls back to the default.
		/// </summary>
		public RegexUnmatchedCloseSetException(Exception cause) : base(null, cause)
		{
		}

		public RegexUnmatchedCloseSetException(string message, Exception cause) : base(message, cause)
		{
		}
	}

}
