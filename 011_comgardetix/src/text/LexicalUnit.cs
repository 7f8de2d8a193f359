/*
 * Builds a vocabulary from regular expressions. DefineRegex adds a named expression,
 * DefineMainRegex takes the main one, and ImportVocabulary makes another vocabulary available
 * under a name. Each of these takes a frequency. Every method has a string form and a
 * charset-plus-bytes form, and all forward to one static invoker.
 */
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.text;

namespace com.gardetix.text
{
	/// <summary>
	/// A vocabulary defined by regular expressions, which may name other vocabularies imported
	/// into it.
	/// </summary>
	public sealed class LexicalUnit : Vocabulary
	{
		public void DefineRegex(string name, string regex, float frequency)
		{
			iLexicalUnitInvoker.DefineRegex(this, name, regex, frequency);
		}

		/// <summary>
		/// Both name and regex are byte arrays read in the given charset.
		/// </summary>
		public void DefineRegex(Charset charset, byte[] name, byte[] regex, float frequency)
		{
			iLexicalUnitInvoker.DefineRegex(this, charset, name, regex, frequency);
		}

		public void DefineMainRegex(string regex, float frequency)
		{
			iLexicalUnitInvoker.DefineMainRegex(this, regex, frequency);
		}

		public void DefineMainRegex(Charset charset, byte[] regex, float frequency)
		{
			iLexicalUnitInvoker.DefineMainRegex(this, charset, regex, frequency);
		}

		/// <summary>Makes the vocabulary usable in the regular expressions under the given name.</summary>
		public void ImportVocabulary(string name, Vocabulary vocabulary, float frequency)
		{
			iLexicalUnitInvoker.ImportVocabulary(this, name, vocabulary, frequency);
		}

		/// <summary>
		/// Only the name is encoded in the charset; the vocabulary is passed as the object itself.
		/// </summary>
		public void ImportVocabulary(Charset charset, byte[] name, Vocabulary vocabulary, float frequency)
		{
			iLexicalUnitInvoker.ImportVocabulary(this, charset, name, vocabulary, frequency);
		}

		/// <summary>See [System::Acquire].</summary>
		public new LexicalUnit Acquire()
		{ return (LexicalUnit)base.Acquire(); }

		internal unsafe LexicalUnit(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }

		private static readonly ILexicalUnitInvoker iLexicalUnitInvoker = new ILexicalUnitInvoker();
	}
}
