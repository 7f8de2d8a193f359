namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Engine resource files of the search box's handwriting input (NewWriteBoard), relative to the
    /// program folder: for each language a writing resource and a linguistic resource, laid out
    /// as TeachingPageNode loads them. The simplified Chinese pair is the default; the Cut pair
    /// serves the "Cut" setting.
    /// </summary>
    public static class CommonDefinitionValue
    {
        public const string GermanWritingPath = @"Resource/handTxt/de_DE/handTXT.res";
        public const string GermanLinguisticPath = @"Resource/handTxt/de_DE/lk.res";
        public const string BritishEnglishWritingPath = @"Resource/handTxt/en_GB/handTXT.res";
        public const string BritishEnglishLinguisticPath = @"Resource/handTxt/en_GB/lk.res";
        public const string AmericanEnglishWritingPath = @"Resource/handTxt/en_US/handTXT.res";
        public const string AmericanEnglishLinguisticPath = @"Resource/handTxt/en_US/lk.res";
        public const string SpanishWritingPath = @"Resource/handTxt/es_ES/handTXT.res";
        public const string SpanishLinguisticPath = @"Resource/handTxt/es_ES/lk.res";
        public const string FrenchWritingPath = @"Resource/handTxt/fr_FR/handTXT.res";
        public const string FrenchLinguisticPath = @"Resource/handTxt/fr_FR/lk.res";
        public const string KoreanWritingPath = @"Resource/handTxt/ko_KR/handTXT.res";
        public const string KoreanLinguisticPath = @"Resource/handTxt/ko_KR/lk.res";
        public const string CzechWritingPath = @"Resource/handTxt/cs_CZ/handTXT.res";
        public const string CzechLinguisticPath = @"Resource/handTxt/cs_CZ/lk.res";
        public const string SimplifiedChineseWritingPath = @"Resource/handTxt/zh_CN/handTXT.res";
        public const string SimplifiedChineseLinguisticPath = @"Resource/handTxt/zh_CN/lk.res";
        public const string CutWritingPath = @"Resource/handTxt/Cut/handTXT.res";
        public const string CutLinguisticPath = @"Resource/handTxt/Cut/lk.res";
    }
}
