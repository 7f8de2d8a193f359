/*
 * Defines a sealed exception type whose four constructors forward an optional message and inner
 * cause unchanged to the base exception.
 */
using System;

namespace com.gardetix.analyzer
{
    [Obsolete("Obsoleted as of 8.7.0.0.")]
    public sealed class MissingAnalyzerKnowledgeException : Exception
    {
        public MissingAnalyzerKnowledgeException()
        {
        }

        public MissingAnalyzerKnowledgeException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// A null message makes the base class report its default message, while the cause is kept
        /// as the inner exception.
        /// </summary>
        public MissingAnalyzerKnowledgeException(Exception cause)
            : base(null, cause)
        {
        }

        public MissingAnalyzerKnowledgeException(string message, Exception cause)
            : base(message, cause)
        {
        }
    }
}
