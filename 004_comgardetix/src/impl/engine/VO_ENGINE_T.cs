/*
 * Gives numeric identifiers to engine object types; none of these values equals any VO_ENGINE_I
 * interface identifier.
 */
namespace com.gardetix.impl.engine
{
	/// <summary>
	/// Engine object types.
	/// </summary>
	public enum VO_ENGINE_T
	{
		VO_Engine = 0,
		VO_EngineObject = 4,
		VO_Iterator = 8,
		VO_Charset = 101,
		VO_Input = 102,
		VO_StructuredInput = 107,
		VO_FloatStructuredInput = 108,
		VO_InputCharacter = 111,
		VO_HistoryManager = 112,
		VO_UserObject = 113,
		VO_InputString = 114
	}
}
