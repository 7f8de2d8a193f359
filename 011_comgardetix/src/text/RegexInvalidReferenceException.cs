/*
 * A sealed exception carrying no extra data; its constructors only forward message and inner
 * exception to Exception.
 */
using System;

namespace com.gardetix.text
{
	public sealed class RegexInvalidReferenceException : Exception
	{
		public RegexInvalidReferenceException() : base()
		{
		}

		public RegexInvalidReferenceException(string message) : base(message)
		{
		}

		/// <summary>
		/// The null message leaves Exception to supply its default text.
		/// </summary>
		public RegexInvalidReferenceException(Exception cause) : base(null, cause)
		{
		}

		public RegexInvalidReferenceException(string message, Exception cause) : base(message, cause)
		{
		}
	}

}
