/*
 * A sealed exception that adds no fields; message and cause go straight to the Exception base.
 */
using System;

namespace com.gardetix.text
{
	public sealed class RegexTrailingEscapeException : Exception
	{
		public RegexTrailingEscapeException() : base()
		{
		}

		public RegexTrailingEscapeException(string message) : base(message)
		{
		}

		/// <summary>
		/// Only the cause is kept; Exception supplies the default message.
		/// </summary>
		public RegexTrailingEscapeException(Exception cause) : base(null, cause)
		{
		}

		public RegexTrailingEscapeException(string message, Exception cause) : base(message, cause)
		{
		}
	}

}
