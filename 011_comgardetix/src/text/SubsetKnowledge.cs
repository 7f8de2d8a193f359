using System.Runtime.CompilerServices;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.text;

namespace com.gardetix.text
{
	/// <summary>Subset of characters within a [Charset].</summary>
	public sealed class SubsetKnowledge : Resource
	{
		/// <summary>Creates and allocates a [SubsetKnowledge] object.</summary>
		public static SubsetKnowledge Create(com.gardetix.engine.Engine engine)
		{
			if (engine == null)
				throw new System.NullReferenceException("invalid parent engine: null is not allowed");
			// Type id 318 picks the native subset object. Like every Resource, it shares the user
			// limit of type 307.
			unsafe { return new SubsetKnowledge(engine, Library.CreateObject(engine.NativeReference, (int)VO_TEXT_T.VO_SubsetKnowledge)); }
		}

		/// <summary>Disables the recognition of all characters of this subset.</summary>
		public void DisableAllCharacters()
		{
			iSubsetKnowledgeInvoker.DisableAllCharacters(this);
		}

		/// <summary>Enables the recognition of all characters of this subset.</summary>
		public void EnableAllCharacters()
		{
			iSubsetKnowledgeInvoker.EnableAllCharacters(this);
		}

		/// <summary>Disables the recognition of the given characters from this subset.</summary>
		public void DisableCharacters(string characters)
		{
			// The string overloads take text as it is; the overloads with a Charset take the
			// characters as raw bytes in that charset's encoding.
			iSubsetKnowledgeInvoker.DisableCharacters(this, characters);
		}

		/// <summary>Disables the recognition of the given characters from this subset.</summary>
		public void DisableCharacters(com.gardetix.engine.Charset charset, byte[] characters)
		{
			iSubsetKnowledgeInvoker.DisableCharacters(this, charset, characters);
		}

		/// <summary>Enables the recognition of the given characters from this subset.</summary>
		public void EnableCharacters(string characters)
		{
			iSubsetKnowledgeInvoker.EnableCharacters(this, characters);
		}

		/// <summary>Enables the recognition of the given characters from this subset.</summary>
		public void EnableCharacters(com.gardetix.engine.Charset charset, byte[] characters)
		{
			iSubsetKnowledgeInvoker.EnableCharacters(this, charset, characters);
		}

		/// <summary>Disables the recognition of the given character from this subset.</summary>
		public void DisableCharacter(string character)
		{
			iSubsetKnowledgeInvoker.DisableCharacter(this, character);
		}

		/// <summary>Disables the recognition of the given character from this subset.</summary>
		public void DisableCharacter(com.gardetix.engine.Charset charset, byte[] character)
		{
			iSubsetKnowledgeInvoker.DisableCharacter(this, charset, character);
		}

		/// <summary>Enables the recognition of the given character from this subset.</summary>
		public void EnableCharacter(string character)
		{
			iSubsetKnowledgeInvoker.EnableCharacter(this, character);
		}

		/// <summary>Enables the recognition of the given character from this subset.</summary>
		public void EnableCharacter(com.gardetix.engine.Charset charset, byte[] character)
		{
			iSubsetKnowledgeInvoker.EnableCharacter(this, charset, character);
		}

		/// <summary>See [System::Acquire].</summary>
		public new SubsetKnowledge Acquire()
		{ return (SubsetKnowledge)base.Acquire(); }

		internal unsafe SubsetKnowledge(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }

		private static readonly ISubsetKnowledgeInvoker iSubsetKnowledgeInvoker = new ISubsetKnowledgeInvoker();

	// Class members ends here.
	}

}
