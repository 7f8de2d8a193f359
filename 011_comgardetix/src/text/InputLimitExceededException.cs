namespace com.gardetix.text
{
	/// <summary>
	/// Exception thrown when the text recognizer prevents operation to proceed
	/// while in order to prevent too long delay in response time
	/// </summary>
	public sealed class InputLimitExceededException : System.Exception
	{
		/// <summary>
		/// Instantiates a new InputLimitExceededException.
		/// </summary>
		public InputLimitExceededException(): base()
		{
			
		}
		
		/// <summary>
		/// Instantiates a new InputLimitExceededException with a message.
		/// </summary>
		public InputLimitExceededException(string message): base(message)
		{
			
		}
		
		/// <summary>
		/// Instantiates a new InputLimitExceededException with a cause.
		/// </summary>
		public InputLimitExceededException(System.Exception cause): base(null, cause)
		{
			
		}

		/// <summary>
		/// Instantiates a new InputLimitExceededException with a message and a cause.
		/// </summary>
		public InputLimitExceededException(string message, System.Exception cause): base(message, cause)
		{
			

		}

	}

}
