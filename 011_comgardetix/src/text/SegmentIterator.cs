/*
 * Presents one segment of a recognition result: the input it covers, its observation score and its
 * candidates. Each value is fetched through a shared static invoker on every property read.
 * InputRange converts the native range elements into managed locator objects.
 */
using System.Runtime.CompilerServices;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.text;

namespace com.gardetix.text
{
	public sealed class SegmentIterator : Iterator
	{

		/// <summary>Input range covered by this segment.</summary>
		public InputRange InputRange
		{
			get
			{
				// The native array is fetched again on each access; nothing is cached.
				voInputRangeElement[] property = iSegmentIteratorInvoker.GetInputRange(this);
				InputRangeElement[] return_ = new InputRangeElement[property.Length];
				// Builds one InputRangeElement per native element, so an empty native array yields
				// an empty InputRange.
				for (int i = 0; i < return_.Length; i++)
				{
					// Each locator copies the unit, component and item indexes in that order.
					InputItemLocator first_ = new InputItemLocator(property[i].first.unitIndex, property[i].first.componentIndex, property[i].first.itemIndex);
					InputItemLocator last_ = new InputItemLocator(property[i].last.unitIndex, property[i].last.componentIndex, property[i].last.itemIndex);
					return_[i] = new InputRangeElement(first_, last_);
				}
				return new InputRange(return_);
			}
		}

		/// <summary>Index of the selected candidate in [SegmentIterator.Candidates].</summary>
		public int SelectedCandidateIndex
		{
			get
			{
				// This is an index into the Candidates iterator, and it is queried on each read.
				return iSegmentIteratorInvoker.GetSelectedCandidateIndex(this);
			}
		}

		/// <summary>Score of the observation described by this segment.</summary>
		public float ObservationScore
		{
			get
			{
				return iSegmentIteratorInvoker.GetObservationScore(this);
			}
		}

		/// <summary>Candidates of this segment.</summary>
		public CandidateIterator Candidates
		{
			get
			{
				return iSegmentIteratorInvoker.GetCandidates(this);
			}
		}

		/// <summary>See [System::Acquire].</summary>
		public new SegmentIterator Acquire()
		{ return (SegmentIterator)base.Acquire(); }

		internal unsafe SegmentIterator(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }

		private static readonly ISegmentIteratorInvoker iSegmentIteratorInvoker = new ISegmentIteratorInvoker();

	// Class members ends here.
	}

}
