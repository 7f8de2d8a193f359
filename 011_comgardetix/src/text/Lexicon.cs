using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.text;

namespace com.gardetix.text
{
	/// <summary>A vocabulary that is a list of words.</summary>
	public sealed class Lexicon : Vocabulary
	{
		public void AddWord(string word)
		{
			iLexiconInvoker.AddWord(this, word);
		}

		public void AddWord(Charset charset, byte[] word)
		{
			iLexiconInvoker.AddWord(this, charset, word);
		}

		/// <summary>Returns whether the word was in the lexicon.</summary>
		public bool RemoveWord(string word)
		{
			return iLexiconInvoker.RemoveWord(this, word);
		}

		public bool RemoveWord(Charset charset, byte[] word)
		{
			return iLexiconInvoker.RemoveWord(this, charset, word);
		}

		/// <summary>Iterator over the words; dispose it after use.</summary>
		public WordIterator Words
		{
			get { return iLexiconInvoker.GetWords(this); }
		}

		/// <summary>See [System::Acquire].</summary>
		public new Lexicon Acquire()
		{ return (Lexicon)base.Acquire(); }

		internal unsafe Lexicon(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }

		private static readonly ILexiconInvoker iLexiconInvoker = new ILexiconInvoker();
	}
}
