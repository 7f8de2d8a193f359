using com.gardetix.engine;
using com.gardetix.impl.text;

namespace com.gardetix.text
{
	/// <summary>
	/// Walks the candidates of a result or of a segment; each property reads the candidate the
	/// iterator stands on.
	/// </summary>
	public sealed class CandidateIterator : Iterator
	{
		/// <summary>The candidate's text.</summary>
		public string GetLabel()
		{
			return iCandidateIteratorInvoker.GetLabel(this);
		}

		/// <summary>The candidate's text encoded in the given charset.</summary>
		public byte[] GetLabel(Charset charset)
		{
			return iCandidateIteratorInvoker.GetLabel(this, charset);
		}

		public float NormalizedRecognitionScore
		{
			get { return iCandidateIteratorInvoker.GetNormalizedRecognitionScore(this); }
		}

		/// <summary>The segments (characters, words) the candidate is made of.</summary>
		public SegmentIterator Segments
		{
			get { return iCandidateIteratorInvoker.GetSegments(this); }
		}

		public float ObservationScore
		{
			get { return iCandidateIteratorInvoker.GetObservationScore(this); }
		}

		public CandidateFlags Flags
		{
			get { return iCandidateIteratorInvoker.GetFlags(this); }
		}

		public float SpellingDistortionRatio
		{
			get { return iCandidateIteratorInvoker.GetSpellingDistortionRatio(this); }
		}

		/// <summary>The linguistic knowledge the candidate comes from.</summary>
		public LinguisticKnowledge SourceLinguisticKnowledge
		{
			get { return iCandidateIteratorInvoker.GetSourceLinguisticKnowledge(this); }
		}

		public string SourceLinguisticKnowledgeName
		{
			get { return iCandidateIteratorInvoker.GetSourceLinguisticKnowledgeName(this); }
		}

		public int SelectedTransliterationCandidateIndex
		{
			get { return iCandidateIteratorInvoker.GetSelectedTransliterationCandidateIndex(this); }
		}

		public CandidateIterator TransliterationCandidates
		{
			get { return iCandidateIteratorInvoker.GetTransliterationCandidates(this); }
		}

		public string GetSelectedTransliterationCandidateLabel()
		{
			return iCandidateIteratorInvoker.GetSelectedTransliterationCandidateLabel(this);
		}

		public byte[] GetSelectedTransliterationCandidateLabel(Charset charset)
		{
			return iCandidateIteratorInvoker.GetSelectedTransliterationCandidateLabel(this, charset);
		}

		/// <summary>See [System::Acquire].</summary>
		public new CandidateIterator Acquire()
		{ return (CandidateIterator)base.Acquire(); }

		internal unsafe CandidateIterator(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }

		private static readonly ICandidateIteratorInvoker iCandidateIteratorInvoker = new ICandidateIteratorInvoker();
	}
}
