/*
 * Lists the engine library's numeric error codes. Apart from VO_NO_ERROR, each value packs a
 * category into the top byte, a group into the next byte and an index into the low 16 bits; shift
 * binds tighter than |, so no extra parentheses are needed.
 */
namespace com.gardetix.impl.engine
{
	/// <summary>
	/// Error codes for the engine library.
	/// </summary>
	public enum VO_ENGINE_ERR
	{
        VO_NO_ERROR = 0,

        VO_INVALID_ARGUMENT = (0x1) << 24 | 0x00 << 16 | 0x00,
		VO_INVALID_OPERATION = (0x2) << 24 | 0x00 << 16 | 0x00,
		VO_INVALID_STATE = (0x3) << 24 | 0x00 << 16 | 0x00,
		VO_RUNTIME_ERROR = (0x4) << 24 | 0x00 << 16 | 0x00,

		VO_NO_SUCH_REFERENCE = (0x1) << 24 | 0x01 << 16 | 0x00,
		VO_NO_SUCH_ENGINE = (0x1) << 24 | 0x01 << 16 | 0x01,
		VO_NO_SUCH_OBJECT = (0x1) << 24 | 0x01 << 16 | 0x02,

		/// <summary>
		/// Example: VO_INVALID_CERTIFICATE is 0x01000000 | 0x00020000 | 0x01, which gives
		/// 0x01020001, or 16908289.
		/// </summary>
		VO_INVALID_VERSION = (0x1) << 24 | 0x02 << 16 | 0x00,
		VO_INVALID_CERTIFICATE = (0x1) << 24 | 0x02 << 16 | 0x01,
		VO_INDEX_OUT_OF_BOUNDS = (0x1) << 24 | 0x02 << 16 | 0x02,
		VO_INVALID_OBJECT = (0x1) << 24 | 0x02 << 16 | 0x03,
		VO_INVALID_OPTION = (0x1) << 24 | 0x02 << 16 | 0x04,
		VO_INVALID_SIZE = (0x1) << 24 | 0x02 << 16 | 0x05,
		VO_NO_SUCH_ELEMENT = (0x1) << 24 | 0x02 << 16 | 0x06,
		VO_INVALID_USER_BUFFER = (0x1) << 24 | 0x03 << 16 | 0x00,
		VO_INVALID_CALLBACK = (0x1) << 24 | 0x03 << 16 | 0x01,
		VO_NO_SUCH_TYPE = (0x1) << 24 | 0x04 << 16 | 0x00,
		VO_TYPE_NOT_CONCRETE = (0x1) << 24 | 0x04 << 16 | 0x01,
		VO_NO_SUCH_CONSTRUCTOR = (0x1) << 24 | 0x04 << 16 | 0x02,
		VO_NO_SUCH_INTERFACE = (0x1) << 24 | 0x04 << 16 | 0x03,
		VO_NO_SUCH_PROPERTY = (0x1) << 24 | 0x04 << 16 | 0x04,
		VO_READ_ONLY_PROPERTY = (0x1) << 24 | 0x04 << 16 | 0x05,
		VO_UNSUPPORTED_SERIALIZATION = (0x1) << 24 | 0x04 << 16 | 0x06,
		/// <summary>
		/// Category 0x3 codes share their top byte with VO_INVALID_STATE, and
		/// VO_CONFIGURATIONMANAGER_ERR uses the same category with group 0x08.
		/// </summary>
		VO_LIMIT_EXCEEDED = (0x3) << 24 | 0x01 << 16 | 0x00,
		VO_NOT_COMPILED = (0x3) << 24 | 0x01 << 16 | 0x01,
		VO_MODIFICATION_ACCESS_DENIED = (0x03) << 24 | 0x01 << 16 | 0x02,
		VO_UNMATCHED_INPUT_UNIT = (0x03) << 24 | 0x01 << 16 | 0x03,
		VO_NOT_PERMITTED_FROM_THIS_THREAD = (0x03) << 24 | 0x01 << 16 | 0x04,

		/// <summary>
		/// These category 0x4 codes have group 0x00 and differ from VO_RUNTIME_ERROR only in their
		/// low index.
		/// </summary>
		VO_OUT_OF_MEMORY = (0x04) << 24 | 0x00 << 16 | 0x01,

		VO_IO_FAILURE = (0x04) << 24 | 0x00 << 16 | 0x02,
		VO_PREMATURE_END_OF_DATA = (0x04) << 24 | 0x00 << 16 | 0x03,
		VO_INTERNAL_ERROR = (0x04) << 24 | 0x00 << 16 | 0x04,
		VO_CANCELED = (0x04) << 24 | 0x00 << 16 | 0x05,
		VO_NO_SUCH_FILE = (0x04) << 24 | 0x00 << 16 | 0x06
	}
}
