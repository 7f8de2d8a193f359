namespace SymeRo
{
    /// <summary>
    /// The handwriting engine's licence certificate, handed to com.gardetix Engine.Create. The
    /// licence is not part of this source: this class holds no certificate, and the engine
    /// refuses the empty one it gives.
    /// </summary>
    public static class Certificate
    {
        public static readonly byte[] Bytes = new byte[0];
    }
}
