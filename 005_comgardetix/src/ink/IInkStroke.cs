using com.gardetix.geometry;

namespace com.gardetix.ink
{
    /// <summary>
    /// A stroke read sample by sample, whether finished (InkStroke) or being built
    /// (InkStrokeBuilder).
    /// </summary>
    public interface IInkStroke
    {
        InkStrokeFormat Format { get; }

        long Timestamp { get; }

        bool FirstPointIncluded { get; }

        bool LastPointIncluded { get; }

        bool FirstPointPenDown { get; }

        bool LastPointPenUp { get; }

        int SampleCount { get; }

        Point[] GetPoints();

        float[] GetValuesAsFloat(int channelIndex);

        int[] GetValuesAsInt(int channelIndex);

        long[] GetValuesAsLong(int channelIndex);
    }
}
