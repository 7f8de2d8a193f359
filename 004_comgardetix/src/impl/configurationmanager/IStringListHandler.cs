namespace com.gardetix.impl.configurationmanager
{
    /// <summary>
    /// Receives the strings of a native list, one call per item, in the order they are delivered.
    /// </summary>
    public interface IStringListHandler
    {
        void OnCompletion(string item);
    }
}
