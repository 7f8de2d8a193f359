namespace SymeRo
{
    /// <summary>
    /// Values shared by the editor's commands.
    /// </summary>
    public static class DrawViewHelper
    {
        /// <summary>
        /// The text an empty TextBoxNode's document holds (its closing paragraph break); a box whose
        /// text is only this is treated as empty.
        /// </summary>
        public const string DefaultText = "\r\n";
    }
}
