/*
 * Declares the ink-specific ways to choose parts of its one Ink, on top of the geometric
 * selections of ISelection. Parts are chosen by interval, tag, stroke or hit circle, and each is
 * merged with the current selection by a SelectionModifier.
 */
using com.gardetix.geometry;

namespace com.gardetix.ink
{
    /// <summary>
    /// A selection of parts of one Ink: by interval, tag, stroke or hit test.
    /// </summary>
    public interface IInkSelection : ISelection
    {
        Ink Ink { get; }

        void Parse(string s, SelectionModifier modifier);

        void SelectInterval(InkInterval interval, SelectionModifier modifier);

        void SelectTag(long tagId, SelectionModifier modifier);

        void SelectStroke(InkStroke stroke, SelectionModifier modifier);

        void SelectIntervals(InkIntervals intervals, SelectionModifier modifier);

        void AdjustToStrokeBoundaries(float lengthRatio);

        void AdjustToTagBoundaries(string name, float overlapRatio);

        void HitStroke(Circle circle, SelectionModifier modifier);

        /// <summary>
        /// Unlike HitStroke, this returns a long, the same type SelectTag takes as a tag id.
        /// </summary>
        long HitTag(string name, Circle circle, SelectionModifier modifier);
    }
}
