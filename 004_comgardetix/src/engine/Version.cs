namespace com.gardetix.engine
{
    /// <summary>
    /// A version number in the packed form the engine stores.
    /// </summary>
    public sealed class Version
    {
        private readonly uint value;

        public Version(uint value)
        {
            this.value = value;
        }

        public uint Value
        {
            get { return value; }
        }
    }
}
