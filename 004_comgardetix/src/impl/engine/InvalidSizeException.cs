/*
 * Sealed exception type with no fields of its own; its four constructors pass the message and
 * inner cause through to System.Exception unchanged.
 */
using System;

namespace com.gardetix.impl.engine
{
    public sealed class InvalidSizeException : Exception
    {

        ///// Constructors /////

        public InvalidSizeException()
        {
            // no member
        }

        public InvalidSizeException(String message)
            : base( message )
        {
            // no member
        }

        /// <summary>
        /// Only the cause is given here, so the base class gets a null message and substitutes its
        /// default message text.
        /// </summary>
        public InvalidSizeException(Exception cause)
            : base( null, cause )
        {
            // no member 
        }

        public InvalidSizeException(String message, Exception cause)
            : base( message, cause )
        {
            // no member 
        }
    }
}
