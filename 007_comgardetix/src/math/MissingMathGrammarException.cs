/*
 * Declares a sealed exception whose constructors pass an optional message and inner cause to
 * System.Exception unchanged.
 */
namespace com.gardetix.math
{
    public sealed class MissingMathGrammarException : System.Exception
    {
        public MissingMathGrammarException() { }
        public MissingMathGrammarException(string message) : base(message) { }
        /// <summary>
        /// With a null message, the base default text is shown.
        /// </summary>
        public MissingMathGrammarException(System.Exception cause) : base(null, cause) { }
        public MissingMathGrammarException(string message, System.Exception cause) : base(message, cause) { }
    }
}
