namespace SymeRo.DrawViewMedia
{
    /// <summary>Resource keys of the media file window's texts (in the language dictionaries).</summary>
    public static class Catalogue
    {
        public const string MediaFileWindow_btnInsert = "MediaFileWindow_btnInsert";
    }
}
