/*
 * Sealed exception type that carries nothing beyond what System.Exception stores: each constructor
 * hands its message and cause straight to the base class.
 */
using System;

namespace com.gardetix.impl.engine
{
    public sealed class InvalidOptionException : Exception
    {

        ///// Constructors /////

        public InvalidOptionException()
        {
            // no member
        }

        public InvalidOptionException(String message)
            : base( message )
        {
            // no member
        }

        /// <summary>
        /// With a null message the base class reports its default text; the wrapped cause stays
        /// reachable through InnerException.
        /// </summary>
        public InvalidOptionException(Exception cause)
            : base( null, cause )
        {
            // no member 
        }

        public InvalidOptionException(String message, Exception cause)
            : base( message, cause )
        {
            // no member 
        }
    }
}
