using com.gardetix.engine;

namespace com.gardetix.text
{
	/// <summary>A linguistic knowledge made of grammar rules, loaded from a resource file.</summary>
	public sealed class Grammar : LinguisticKnowledge
	{
		/// <summary>See [System::Acquire].</summary>
		public new Grammar Acquire()
		{ return (Grammar)base.Acquire(); }

		internal unsafe Grammar(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }
	}
}
