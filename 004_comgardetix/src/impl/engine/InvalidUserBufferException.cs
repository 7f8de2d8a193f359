/*
 * Sealed exception type whose constructors simply relay an optional message and an optional inner
 * cause to System.Exception, adding no extra data.
 */
using System;

namespace com.gardetix.impl.engine
{
    public sealed class InvalidUserBufferException : Exception
    {

        ///// Constructors /////

        public InvalidUserBufferException()
        {
            // no member
        }

        public InvalidUserBufferException(String message)
            : base( message )
        {
            // no member
        }

        /// <summary>
        /// Base receives a null message, so Exception's default text is shown; cause is preserved
        /// as InnerException for callers to inspect.
        /// </summary>
        public InvalidUserBufferException(Exception cause)
            : base( null, cause )
        {
            // no member 
        }

        public InvalidUserBufferException(String message, Exception cause)
            : base( message, cause )
        {
            // no member 
        }
    }
}
