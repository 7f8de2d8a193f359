namespace com.gardetix.math
{
	/// <summary>Provides access to methods to get informations about a math alphabet.</summary>
	public interface IMathAlphabet : global::com.gardetix.engine.IEngineObject, global::System.IDisposable
	{
		/// <summary>
		/// Get the number of characters in the math alphabet.
		/// </summary>
		uint CharacterCount { get; }

		/// <summary>Get the character name at specified index in the math alphabet.</summary>
		/// <param name="index">the index in the list</param>
		/// <returns>the character</returns>
		string GetCharacterAt(uint index);

		/// <summary>Get the character name at specified index in the specified character set in the math alphabet.</summary>
		/// <param name="index">the index in the list</param>
		/// <param name="charset">the charset to use</param>
		/// <returns>the character in the specified charset</returns>
		byte[] GetCharacterAt(uint index, global::com.gardetix.engine.Charset charset);
	}
}
