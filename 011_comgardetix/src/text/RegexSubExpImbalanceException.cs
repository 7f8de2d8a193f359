/*
 * A sealed Exception subclass with no added members beyond four constructors that mirror those of
 * Exception.
 */
using System;

namespace com.gardetix.text
{
	public sealed class RegexSubExpImbalanceException : Exception
	{
		public RegexSubExpImbalanceException() : base()
		{
		}

		public RegexSubExpImbalanceException(string message) : base(message)
		{
		}

		/// <summary>
		/// With a null message, Exception falls back to its default text.
		/// </summary>
		public RegexSubExpImbalanceException(Exception cause) : base(null, cause)
		{
		}

		public RegexSubExpImbalanceException(string message, Exception cause) : base(message, cause)
		{
		}
	}

}
