namespace com.gardetix.impl.configurationmanager
{
	/// <summary>
	/// Error codes for Configuration Manager library.
	/// </summary>
	public enum VO_CONFIGURATIONMANAGER_ERR
	{
		/// <summary>
		/// The top byte is 3 and the next is 0x08, so VO_CONFIGURATION_NOT_FOUND is 0x03080001.
		/// </summary>
		VO_CONFIGURATION_BUNDLE_NOT_FOUND = (0x3) << 24 | 0x08 << 16 | 0x00,
		VO_CONFIGURATION_NOT_FOUND = (0x3) << 24 | 0x08 << 16 | 0x01,
		VO_RESOURCE_NOT_FOUND = (0x3) << 24 | 0x08 << 16 | 0x02,
		VO_INVALID_CONFIGURATION = (0x3) << 24 | 0x08 << 16 | 0x03
	}
}
