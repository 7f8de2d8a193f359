using com.gardetix.engine;

namespace com.gardetix.text
{
	/// <summary>A resource file that bundles several resources.</summary>
	public sealed class Archive : Resource
	{
		/// <summary>See [System::Acquire].</summary>
		public new Archive Acquire()
		{ return (Archive)base.Acquire(); }

		internal unsafe Archive(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }
	}
}
