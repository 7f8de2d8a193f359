/*
 * Splits a string into an array of strings by passing it, with this engine object, to one static
 * invoker.
 */
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.text;

namespace com.gardetix.text
{
	/// <summary>Splits a text into its segments (words).</summary>
	public sealed class TextSegmenter : EngineObject
	{
		public string[] Split(string str)
		{
			return iTextSegmenterInvoker.Split(this, str);
		}

		/// <summary>See [System::Acquire].</summary>
		public new TextSegmenter Acquire()
		{ return (TextSegmenter)base.Acquire(); }

		internal unsafe TextSegmenter(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }

		/// <summary>
		/// Runs the text service initialization before the first instance is created or any static
		/// member is used.
		/// </summary>
		static TextSegmenter()
		{
			impl.text.ServiceInitializer.Initialize();
		}

		private static readonly ITextSegmenterInvoker iTextSegmenterInvoker = new ITextSegmenterInvoker();
	}
}
