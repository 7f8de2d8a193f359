using com.gardetix.engine;
using com.gardetix.impl.engine;

namespace com.gardetix.text
{
	/// <summary>
	/// Base of the text recognizers: reads its ink from a source input and works with the
	/// resources (alphabet and linguistic knowledge) attached to it.
	/// </summary>
	public abstract class HandwritingContext : EngineObject
	{
		/// <summary>The input the context reads (a FloatStructuredInput, for example).</summary>
		public IInput Source
		{
			get { return iInputConsumerInvoker.GetSource(this); }
			set { iInputConsumerInvoker.SetSource(this, value); }
		}

		/// <summary>
		/// Attaches a resource; the context keeps its own reference, so the caller may dispose it.
		/// </summary>
		public void Attach(Resource resource)
		{
			iAttachTargetInvoker.Attach(this, resource);
		}

		/// <summary>See [System::Acquire].</summary>
		public new HandwritingContext Acquire()
		{ return (HandwritingContext)base.Acquire(); }

		internal unsafe HandwritingContext(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }

		static HandwritingContext()
		{
			// Registers the text types before the first result or iterator is wrapped.
			impl.text.ServiceInitializer.Initialize();
		}

		private static readonly IInputConsumerInvoker iInputConsumerInvoker = new IInputConsumerInvoker();

		private static readonly IAttachTargetInvoker iAttachTargetInvoker = new IAttachTargetInvoker();
	}
}
