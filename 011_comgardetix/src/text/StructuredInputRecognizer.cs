/*
 * Creates a Recognizer backed by a native structured-input object; all of its settings and result
 * calls come from the Recognizer base.
 */
using System.Runtime.CompilerServices;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.text;

namespace com.gardetix.text
{
	public sealed class StructuredInputRecognizer : Recognizer
	{
		/// <summary>Factory method.</summary>
		public static StructuredInputRecognizer Create(com.gardetix.engine.Engine engine)
		{
			if (engine == null)
				throw new System.NullReferenceException("invalid parent engine: null is not allowed");
			// A null engine is rejected before any native call. Otherwise the library creates the
			// object and its reference is wrapped.
			unsafe { return new StructuredInputRecognizer(engine, Library.CreateObject(engine.NativeReference, (int)VO_TEXT_T.VO_StructuredInputRecognizer)); }
		}

		/// <summary>See [System::Acquire].</summary>
		public new StructuredInputRecognizer Acquire()
		{ return (StructuredInputRecognizer)base.Acquire(); }

		internal unsafe StructuredInputRecognizer(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }

	// Class members ends here.
	}

}
