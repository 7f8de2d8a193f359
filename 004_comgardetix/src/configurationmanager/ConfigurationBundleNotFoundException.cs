using System;

namespace com.gardetix.configurationmanager
{
	/// <summary>
	/// Exception indicating that the requested configuration bundle does not exist.
	/// </summary>
	public sealed class ConfigurationBundleNotFoundException : Exception
	{
		public ConfigurationBundleNotFoundException ()
		{
		}
		public ConfigurationBundleNotFoundException (string message) : base (message)
		{
		}
		/// <summary>
		/// A null message makes Exception supply its default text, and the cause becomes
		/// InnerException.
		/// </summary>
		public ConfigurationBundleNotFoundException (Exception cause) : base (null, cause)
		{
		}
		public ConfigurationBundleNotFoundException (string message, Exception cause) : base (message, cause)
		{
		}
	}
}
