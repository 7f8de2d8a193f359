using com.gardetix.engine;
using com.gardetix.impl.text;

namespace com.gardetix.text
{
	/// <summary>
	/// The result of a recognizer in input method mode: a prefix label, filters, and the
	/// candidates under each filter.
	/// </summary>
	public sealed class InputMethodResult : EngineObject
	{
		public string PrefixLabel
		{
			get { return IInputMethodResultInvoker.GetPrefixLabel(this); }
		}

		public int FilterCount
		{
			get { return IInputMethodResultInvoker.GetFilterCount(this); }
		}

		public string GetFilterAt(int index)
		{
			return IInputMethodResultInvoker.GetFilterAt(this, index);
		}

		public int GetCandidateCount(int filter)
		{
			return IInputMethodResultInvoker.GetCandidateCount(this, filter);
		}

		/// <summary>count candidates under the filter, from offset.</summary>
		public InputMethodCandidate[] GetCandidates(int filter, int offset, int count)
		{
			return IInputMethodResultInvoker.GetCandidates(this, filter, offset, count);
		}

		/// <summary>See [System::Acquire].</summary>
		public new InputMethodResult Acquire()
		{ return (InputMethodResult)base.Acquire(); }

		internal unsafe InputMethodResult(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }
	}
}
