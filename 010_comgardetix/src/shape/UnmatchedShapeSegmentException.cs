/*
 * Defines a sealed exception with an optional message and an optional inner cause, through the
 * four usual System.Exception constructor forms.
 */
namespace com.gardetix.shape
{
    public sealed class UnmatchedShapeSegmentException : System.Exception
    {

        public UnmatchedShapeSegmentException()
        {
        }

        public UnmatchedShapeSegmentException(string message) : base(message)
        {
        }

        /// <summary>
        /// Passes a null message, so Message falls back to the base default text while the cause is
        /// kept as InnerException.
        /// </summary>
        public UnmatchedShapeSegmentException(System.Exception cause) : base(null, cause)
        {
        }

        public UnmatchedShapeSegmentException(string message, System.Exception cause) : base(message, cause)
        {
        }
    }
}
