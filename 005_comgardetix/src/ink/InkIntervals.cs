using System;

using com.gardetix.engine;
using com.gardetix.geometry;
using com.gardetix.impl.ink;

namespace com.gardetix.ink
{
	/// <summary>
    /// 
    /// <para>
    /// An InkSegment object represents an interval and provides access to sub regions in an Ink.
    /// Sub region are interpretations and can be of several types: InkStroke, InkTag and
    /// InkSegment.
    /// </para>
    /// 
    /// @since   : API 7.1
    /// @status  : final
    /// @category: ink
    ///
    /// </summary>
	public class InkIntervals : EngineObject, IInkStrokeSet, IEngineObject, IDisposable
	{
        /// <summary>
        ///
        /// <para>
        /// Make a segment of the interval manipulated.
        /// </para>
        ///
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public InkSegment ToSegment()
        {
            // The returned segment must be disposed by the caller.
            return iInkIntervalsInvoker.ToSegment(this);
        }

        /// <summary>
        /// 
        /// <para>
        /// The number of interval in this interval list.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public int IntervalCount
        {
	        get
	        {
		        return iInkIntervalsInvoker.GetIntervalCount(this);
            }
        }

        /// <summary>
        /// 
        /// <para>
        /// Get the interval begining at position index in a set of intervals.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public InkInterval GetIntervalAt(int index)
        {
            // The index is expected below IntervalCount; the native side checks it.
            return iInkIntervalsInvoker.GetIntervalAt(this, index);
        }

        /// <summary>
        /// 
        /// <para>
        /// Find the interval that hold a given Inkcursor, and return this interval index in the set.
        ///
        /// When two intervals both holds the give cursor because of different bounding it will return the
        /// index of the first one, that's to say the interval containing the smallest InkCursor.
        /// E.g. for cursor C and interval set ]C[ and [C], the function returns the index of ]C[</para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public int Lookup(InkCursor cursor)
        {
            // This value is left unset when the lookup fails, so it is read only when found is
            // true.
            int index;
            unsafe {
                bool found = iInkIntervalsInvoker.Lookup(this, cursor, &index);
                // -1 means the cursor lies in no interval.
                return found ? index : -1;
            }
        }

        /// <summary>
        /// 
        /// <para>
        /// Computes whether two intervals intersects, if the intervals are touching without overlapping, it
        /// will fail.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public unsafe bool Intersects(InkIntervals other)
        {
            // The out byte here is discarded and only the call's return value is used, unlike
            // Equals.
            byte intersects;
            return iInkIntervalsInvoker.Intersects(this, other, &intersects);
        }

		public override bool Equals(Object obj)
        {
			InkIntervals that = obj as InkIntervals;
			if (that == null)
            {
                return false;
            }
            unsafe {
                byte result;
                // Equality requires a successful call whose result byte equals 1. GetHashCode is
                // not overridden to match.
                return iInkIntervalsInvoker.Intersects(this, that, &result) && result == 1;
            }
        }

        /// <summary>
        /// 
        /// <para>
        /// The number of stroke in this set of intervals.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
		public int StrokeCount
        {
	        get {
		        // Counts strokes through the shared stroke-set invoker.
		        return iInkStrokeSetInvoker.GetStrokeCount(this);
            }
        }
        
        /// <summary>
        /// 
        /// <para>
        /// Get the stroke begining at position index in a set of intervals.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
		public InkStroke GetStrokeAt(int index)
        {
            // The index must be below StrokeCount.
            return iInkStrokeSetInvoker.GetStrokeAt(this, index);
        }

        // ----- METHODS

        /// <summary>
        ///
        /// <para>
        /// Increments the reference count of this native object.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: system
        /// 
        /// </summary>
		public new InkIntervals Acquire()
        {
            // Returns the typed reference.
            return (InkIntervals) base.Acquire();
        }

        /// <summary>
        /// Wraps an existing native reference.
        /// </summary>
        internal unsafe InkIntervals(Engine engine, void *reference) : base(engine, reference)
        {
        }

        // ----- IMPLEMENTATION

        private static readonly IInkStrokeSetInvoker iInkStrokeSetInvoker = new IInkStrokeSetInvoker();
		/// <summary>
		/// A stateless shared invoker for interval operations.
		/// </summary>
		private static readonly IInkIntervalsInvoker iInkIntervalsInvoker = new IInkIntervalsInvoker();
    }
}
