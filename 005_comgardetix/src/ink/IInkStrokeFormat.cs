namespace com.gardetix.ink
{
    /// <summary>
    /// The channels (x, y, pressure, time, ...) each sample of a stroke holds, and their sampling.
    /// </summary>
    public interface IInkStrokeFormat
    {
        int ChannelCount { get; }

        string GetChannelNameAt(int index);

        string GetChannelUnitAt(int index);

        float GetChannelQuantizationAt(int index);

        float GetChannelMinAt(int index);

        float GetChannelMaxAt(int index);

        float GetSampleRate();

        bool IsSampleRateUniform();

        int LookupChannel(string name);
    }
}
