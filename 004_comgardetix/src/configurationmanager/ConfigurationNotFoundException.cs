using System;

namespace com.gardetix.configurationmanager
{
	/// <summary>
	/// Exception indicating that the requested configuration does not exist.
	/// </summary>
	public sealed class ConfigurationNotFoundException : Exception
	{
		public ConfigurationNotFoundException ()
		{
		}
		public ConfigurationNotFoundException (string message) : base (message)
		{
		}
		/// <summary>
		/// A null message makes Exception supply its default text; the cause becomes
		/// InnerException.
		/// </summary>
		public ConfigurationNotFoundException (Exception cause) : base (null, cause)
		{
		}
		public ConfigurationNotFoundException (string message, Exception cause) : base (message, cause)
		{
		}
	}
}
