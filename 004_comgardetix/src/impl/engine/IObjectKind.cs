namespace com.gardetix.impl.engine
{
    /// <summary>
    /// Native type ids that wrappers create objects with; each one is its VO_ENGINE_T value.
    /// </summary>
    public static class IObjectKind
    {
        public const int INPUTSTRING = (int)VO_ENGINE_T.VO_InputString;
    }
}
