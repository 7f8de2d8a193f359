/*
 * Sealed exception type whose constructors only forward an optional message and inner cause to
 * System.Exception, adding no state or behavior of its own.
 */
using System;

namespace com.gardetix.impl.engine
{
    public sealed class InvalidCallbackException : Exception
    {

        ///// Constructors /////

        public InvalidCallbackException()
        {
            // no member
        }

        public InvalidCallbackException(String message)
            : base( message )
        {
            // no member
        }

        /// <summary>
        /// Passing null as the message makes Exception fall back to its default text, while cause
        /// is kept as InnerException.
        /// </summary>
        public InvalidCallbackException(Exception cause)
            : base( null, cause )
        {
            // no member 
        }

        public InvalidCallbackException(String message, Exception cause)
            : base( message, cause )
        {
            // no member 
        }
    }
}
