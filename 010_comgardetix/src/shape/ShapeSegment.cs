/*
 * Wraps a native segment and reads everything through one static invoker. Ink ranges and
 * candidates are counted and then fetched by index. SelectedCandidateIndex and SelectCandidateAt
 * read and change the segment's chosen candidate through the same invoker.
 */
using com.gardetix.engine;
using com.gardetix.impl.shape;

namespace com.gardetix.shape
{
    /// <summary>
    /// A group of ink of a shape document with its recognition candidates, best first.
    /// </summary>
    public sealed class ShapeSegment : EngineObject
    {
        public uint InkRangeCount
        {
            get { return iShapeSegmentInvoker.GetInkRangeCount(this); }
        }

        public ShapeInkRange GetInkRangeAt(uint index)
        {
            // The invoker hands back a native range struct; its stroke, first point and last point
            // are copied into a new ShapeInkRange, so each call returns a fresh object.
            voShapeInkRange range = iShapeSegmentInvoker.GetInkRangeAt(this, index);
            return new ShapeInkRange(range.stroke, range.firstPoint, range.lastPoint);
        }

        public uint CandidateCount
        {
            get { return iShapeSegmentInvoker.GetCandidateCount(this); }
        }

        public ShapeCandidate GetCandidateAt(uint index)
        {
            return iShapeSegmentInvoker.GetCandidateAt(this, index);
        }

        public uint SelectedCandidateIndex
        {
            get { return iShapeSegmentInvoker.GetSelectedCandidateIndex(this); }
        }

        /// <summary>
        /// Takes the same kind of index as GetCandidateAt, counted against CandidateCount.
        /// </summary>
        public void SelectCandidateAt(uint index)
        {
            iShapeSegmentInvoker.SelectCandidateAt(this, index);
        }

        public new ShapeSegment Acquire()
        {
            return (ShapeSegment)base.Acquire();
        }

        internal unsafe ShapeSegment(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly IShapeSegmentInvoker iShapeSegmentInvoker = new IShapeSegmentInvoker();
    }
}
