namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Engine resource files of the search box's handwriting input (NewWriteBoard), relative to the
    /// program folder: for each language a writing resource (odd number) and a linguistic
    /// resource (even number), laid out as TeachingPageNode loads them. 15/16 is the default
    /// (simplified Chinese); the Cut pair serves the "Cut" setting.
    /// </summary>
    public static class CommonDefinitionValue
    {
        public const string _LanguagePath1 = @"Resource/handTxt/de_DE/handTXT.res";
        public const string _LanguagePath2 = @"Resource/handTxt/de_DE/lk.res";
        public const string _LanguagePath3 = @"Resource/handTxt/en_GB/handTXT.res";
        public const string _LanguagePath4 = @"Resource/handTxt/en_GB/lk.res";
        public const string _LanguagePath5 = @"Resource/handTxt/en_US/handTXT.res";
        public const string _LanguagePath6 = @"Resource/handTxt/en_US/lk.res";
        public const string _LanguagePath7 = @"Resource/handTxt/es_ES/handTXT.res";
        public const string _LanguagePath8 = @"Resource/handTxt/es_ES/lk.res";
        public const string _LanguagePath9 = @"Resource/handTxt/fr_FR/handTXT.res";
        public const string _LanguagePath10 = @"Resource/handTxt/fr_FR/lk.res";
        public const string _LanguagePath11 = @"Resource/handTxt/ko_KR/handTXT.res";
        public const string _LanguagePath12 = @"Resource/handTxt/ko_KR/lk.res";
        public const string _LanguagePath13 = @"Resource/handTxt/cs_CZ/handTXT.res";
        public const string _LanguagePath14 = @"Resource/handTxt/cs_CZ/lk.res";
        public const string _LanguagePath15 = @"Resource/handTxt/zh_CN/handTXT.res";
        public const string _LanguagePath16 = @"Resource/handTxt/zh_CN/lk.res";
        public const string Cut_LanguagePath13 = @"Resource/handTxt/Cut/handTXT.res";
        public const string Cut_LanguagePath14 = @"Resource/handTxt/Cut/lk.res";
    }
}
