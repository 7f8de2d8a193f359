namespace com.gardetix.engine
{
    /// <summary>
    /// A source of input (strokes, characters, strings) that a recognizer reads.
    /// </summary>
    public interface IInput : IEngineObject
    {
        void Clear(bool freeFunctions);
    }

    /// <summary>
    /// An input whose content is grouped into units (characters, words, lines).
    /// </summary>
    public interface IStructuredInput : IInput
    {
        void StartInputUnit(InputUnit unit);

        void EndInputUnit(InputUnit unit);

        void AddString(string text);

        void AddString(Charset charset, byte[] text);
    }
}
