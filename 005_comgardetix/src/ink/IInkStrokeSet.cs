namespace com.gardetix.ink
{
    /// <summary>
    /// An ordered set of strokes: an Ink, a part of it (InkIntervals) or its raw strokes.
    /// </summary>
    public interface IInkStrokeSet
    {
        int StrokeCount { get; }

        InkStroke GetStrokeAt(int index);
    }
}
