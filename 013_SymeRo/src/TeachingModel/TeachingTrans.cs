namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Prefix of the teaching tools' image resource keys ("images/teachingTools/...",
    /// "images/teachProtractor/...").
    /// </summary>
    public static class TeachingTrans
    {
        public const string ImgFullPath = "images/";
    }
}
