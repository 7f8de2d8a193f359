namespace com.gardetix.text
{
	/// <summary>
	/// Exception thrown when the text recognizer requests knowledge assets that are missing
	/// <para>
	/// This is the consequence of a recognizer misconfiguration.
	/// </para>
	/// </summary>
	public sealed class MissingAlphabetKnowledgeException : System.Exception
	{
		
		/// <summary>
		/// Instantiates a new MissingAlphabetKnowledgeException.
		/// </summary>
		public MissingAlphabetKnowledgeException(): base()
		{
			
		}
		
		/// <summary>
		/// Instantiates a new MissingAlphabetKnowledgeException with a message.
		/// </summary>
		public MissingAlphabetKnowledgeException(string message): base(message)
		{
			
		}
		/// <summary>
		/// Instantiates a new MissingAlphabetKnowledgeException with a cause.
		/// </summary>
		public MissingAlphabetKnowledgeException(System.Exception cause): base(null, cause)
		{
			
		}

		/// <summary>
		/// Instantiates a new MissingAlphabetKnowledgeException with a message and a cause.
		/// </summary>
		public MissingAlphabetKnowledgeException(string message, System.Exception cause): base(message, cause)
		{
			
		}

	
	}

}
