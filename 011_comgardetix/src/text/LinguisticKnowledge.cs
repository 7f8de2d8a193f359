using com.gardetix.engine;

namespace com.gardetix.text
{
	/// <summary>
	/// A resource that tells the recognizer which character sequences to expect (lexicons,
	/// lexical units, grammars).
	/// </summary>
	public abstract class LinguisticKnowledge : Resource
	{
		/// <summary>See [System::Acquire].</summary>
		public new LinguisticKnowledge Acquire()
		{ return (LinguisticKnowledge)base.Acquire(); }

		internal unsafe LinguisticKnowledge(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }
	}
}
