namespace com.gardetix.json
{
    /// <summary>
    /// Kind of a Json value, as the native GetType returns it.
    /// </summary>
    public enum JsonType
    {
        NULL,
        STRING,
        NUMBER,
        BOOLEAN,
        OBJECT,
        ARRAY
    }
}
