using com.gardetix.engine;
using com.gardetix.impl.text;

namespace com.gardetix.text
{
	/// <summary>
	/// The resource that teaches a recognizer the shapes of an alphabet's symbols; its concrete
	/// kind depends on the writing style it was made for.
	/// </summary>
	public abstract class AlphabetKnowledge : Resource, IAlphabet
	{
		public uint SymbolCount
		{
			get { return iAlphabetInvoker.GetSymbolCount(this); }
		}

		public string GetSymbolAt(uint index)
		{
			return iAlphabetInvoker.GetSymbolAt(this, index);
		}

		public byte[] GetSymbolAt(uint index, Charset charset)
		{
			return iAlphabetInvoker.GetSymbolAt(this, index, charset);
		}

		/// <summary>See [System::Acquire].</summary>
		public new AlphabetKnowledge Acquire()
		{ return (AlphabetKnowledge)base.Acquire(); }

		internal unsafe AlphabetKnowledge(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }

		private static readonly IAlphabetInvoker iAlphabetInvoker = new IAlphabetInvoker();
	}

	/// <summary>Alphabet knowledge for cursive (joined) writing.</summary>
	public sealed class CursiveAlphabetKnowledge : AlphabetKnowledge
	{
		/// <summary>See [System::Acquire].</summary>
		public new CursiveAlphabetKnowledge Acquire()
		{ return (CursiveAlphabetKnowledge)base.Acquire(); }

		internal unsafe CursiveAlphabetKnowledge(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }
	}

	/// <summary>Alphabet knowledge for hand-printed (separate) characters.</summary>
	public sealed class HandPrintedAlphabetKnowledge : AlphabetKnowledge
	{
		/// <summary>See [System::Acquire].</summary>
		public new HandPrintedAlphabetKnowledge Acquire()
		{ return (HandPrintedAlphabetKnowledge)base.Acquire(); }

		internal unsafe HandPrintedAlphabetKnowledge(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }
	}

	/// <summary>Alphabet knowledge for characters written one at a time.</summary>
	public sealed class IsolatedAlphabetKnowledge : AlphabetKnowledge
	{
		/// <summary>See [System::Acquire].</summary>
		public new IsolatedAlphabetKnowledge Acquire()
		{ return (IsolatedAlphabetKnowledge)base.Acquire(); }

		internal unsafe IsolatedAlphabetKnowledge(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }
	}
}
