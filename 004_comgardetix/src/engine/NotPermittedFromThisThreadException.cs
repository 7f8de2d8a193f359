/*
 * Exception type with the usual four constructors for message and cause; the cause-only form
 * passes a null message, so Exception supplies its default text.
 */
using System;


namespace com.gardetix.engine
{
    public sealed class NotPermittedFromThisThreadException : Exception
    {
        public NotPermittedFromThisThreadException()
        {
        }

        public NotPermittedFromThisThreadException(string message)
            : base(message)
        {
        }

        public NotPermittedFromThisThreadException(Exception cause)
            : base(null, cause)
        {
        }

        public NotPermittedFromThisThreadException(string message, Exception cause)
            : base(message, cause)
        {
        }
    }
}
