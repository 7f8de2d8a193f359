/*
 * A sealed exception with no state of its own; each constructor hands its message and cause
 * unchanged to Exception.
 */
using System;

namespace com.gardetix.text
{
    public sealed class RegexInvalidCharacterException : Exception
    {
        public RegexInvalidCharacterException() : base()
        {
        }

        public RegexInvalidCharacterException(string message) : base(message)
        {
        }

        /// <summary>
        /// Passing null as the message makes Exception report its default message text.
        /// </summary>
        public RegexInvalidCharacterException(Exception cause) : base(null, cause)
        {
        }

        public RegexInvalidCharacterException(string message, Exception cause) : base(message, cause)
        {
        }
    }

}
