using System;

namespace com.gardetix.text
{
	/// <summary>
	/// Exception thrown when the text recognizer requests source that is missing.<para>
	/// This is the consequence of a recognizer misconfiguration.
	/// </para>
	/// </summary>
	public sealed class MissingSourceException : System.Exception
	{
		/// <summary>
		/// Instantiates a new MissingSourceException.
		/// </summary>
		public MissingSourceException(): base()
		{
			
		}
		
		/// <summary>
		/// Instantiates a new MissingSourceException with a message.
		/// </summary>
		public MissingSourceException(String message): base(message)
		{
			
		}
		/// <summary>
		/// Instantiates a new MissingSourceException with a cause.
		/// </summary>
		public MissingSourceException(System.Exception cause): base(null, cause)
		{
			
		}

		/// <summary>
		/// Instantiates a new MissingSourceException with a message and a cause.
		/// </summary>
		public MissingSourceException(String message, System.Exception cause): base(message, cause)
		{
			

		}

	}

}
