/*
 * A sealed exception with no state of its own, built from any mix of message and inner cause.
 */
namespace com.gardetix.text {
	public sealed class CharStrokeLimitExceededException : System.Exception {
		public CharStrokeLimitExceededException() {
		}
		
		public CharStrokeLimitExceededException(string message) 
			:base(message) {
		}
		
		/// <summary>
		/// The null message makes System.Exception fall back to its default text while keeping the
		/// cause.
		/// </summary>
		public CharStrokeLimitExceededException(System.Exception cause) 
			:base((null), cause) {
		}
		
		public CharStrokeLimitExceededException(string message, System.Exception cause) 
			:base(message, cause) {
		}
	}
}
