/*
 * Declares a sealed exception type whose four constructors hand an optional message and inner
 * cause straight to System.Exception.
 */
namespace com.gardetix.math
{
    public sealed class MissingMathAlphabetKnowledgeException : System.Exception
    {
        public MissingMathAlphabetKnowledgeException() { }
        public MissingMathAlphabetKnowledgeException(string message) : base(message) { }
        /// <summary>
        /// The null message makes System.Exception report its default text while keeping the cause.
        /// </summary>
        public MissingMathAlphabetKnowledgeException(System.Exception cause) : base(null, cause) { }
        public MissingMathAlphabetKnowledgeException(string message, System.Exception cause) : base(message, cause) { }
    }
}
