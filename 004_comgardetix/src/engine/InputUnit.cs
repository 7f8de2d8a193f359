namespace com.gardetix.engine
{
    /// <summary>
    /// Units a structured input groups its strokes and strings into, from the smallest; units
    /// nest and each StartInputUnit is closed by an EndInputUnit of the same unit.
    /// </summary>
    public enum InputUnit
    {
        CHARACTER,
        WORD,
        TEXT_LINE,
        TEXT
    }
}
