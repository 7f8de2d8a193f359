namespace com.gardetix.engine
{
    /// <summary>
    /// A stroke: a run of points in the order they were drawn.
    /// </summary>
    public interface IStroke
    {
        int PointCount { get; }
    }

    /// <summary>
    /// A stroke with decimal coordinates, read point by point.
    /// </summary>
    public interface IFloatStroke : IStroke
    {
        float GetX(int index);

        float GetY(int index);
    }
}
