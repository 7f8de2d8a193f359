using com.gardetix.engine;
using com.gardetix.impl.text;

namespace com.gardetix.text
{
	/// <summary>The result of a recognition: its candidates, best first.</summary>
	public sealed class RecognitionResult : EngineObject
	{
		/// <summary>Iterator over the candidates; dispose it after use.</summary>
		public CandidateIterator Candidates
		{
			get { return iRecognitionResultInvoker.GetCandidates(this); }
		}

		/// <summary>Score of the observation (the ink) the result describes.</summary>
		public float ObservationScore
		{
			get { return iRecognitionResultInvoker.GetObservationScore(this); }
		}

		/// <summary>See [System::Acquire].</summary>
		public new RecognitionResult Acquire()
		{ return (RecognitionResult)base.Acquire(); }

		internal unsafe RecognitionResult(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }

		private static readonly IRecognitionResultInvoker iRecognitionResultInvoker = new IRecognitionResultInvoker();
	}
}
