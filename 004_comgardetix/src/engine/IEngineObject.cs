namespace com.gardetix.engine
{
    /// <summary>
    /// An object owned by an engine: the engine it belongs to and its native reference.
    /// </summary>
    public interface IEngineObject
    {
        Engine Engine { get; }

        unsafe void* NativeReference { get; }

        bool Disposed { get; }
    }
}
