namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Names used by the handwriting board (UCWriteBoard) and the compasses: the configuration key
    /// of the handwriting language, its values, the engine resource files of each language
    /// (characters and words, relative to the program folder, laid out as TeachingPageNode loads
    /// them), and the compasses' resource keys and unit.
    /// </summary>
    public static class StringResources
    {
        public const string FlagLanguage = "Language";

        public const string FlagLatin = "en_US";
        public const string FlagFrench = "fr_FR";
        public const string FlagGerman = "de_DE";
        public const string FlagItalian = "it_IT";
        public const string FlagSimplifiedChinese = "zh_CN";
        public const string FlagSpanish = "es_ES";
        public const string FlagTraditionalChinese = "zh_TW";
        public const string FlagJapanese = "ja_JP";

        public const string ResLatinChars = @"Resource/handTxt/en_US/handTXT.res";
        public const string ResLatinWords = @"Resource/handTxt/en_US/lk.res";
        public const string ResFrenchChars = @"Resource/handTxt/fr_FR/handTXT.res";
        public const string ResFrenchWords = @"Resource/handTxt/fr_FR/lk.res";
        public const string ResGermanChars = @"Resource/handTxt/de_DE/handTXT.res";
        public const string ResGermanWords = @"Resource/handTxt/de_DE/lk.res";
        public const string ResItalianChars = @"Resource/handTxt/it_IT/handTXT.res";
        public const string ResItalianWords = @"Resource/handTxt/it_IT/lk.res";
        public const string ResSimplifiedChineseChars = @"Resource/handTxt/zh_CN/handTXT.res";
        public const string ResSimplifiedChineseWords = @"Resource/handTxt/zh_CN/lk.res";
        public const string ResSpanishChars = @"Resource/handTxt/es_ES/handTXT.res";
        public const string ResSpanishWords = @"Resource/handTxt/es_ES/lk.res";
        public const string ResTraditionalChineseChars = @"Resource/handTxt/zh_TW/handTXT.res";
        public const string ResTraditionalChineseWords = @"Resource/handTxt/zh_TW/lk.res";
        public const string ResJapaneseChars = @"Resource/handTxt/ja_JP/handTXT.res";
        public const string ResJapaneseWords = @"Resource/handTxt/ja_JP/lk.res";

        /// <summary>Image key of the compasses' close button.</summary>
        public const string XZC = "XZC";
        /// <summary>Image key of the compasses' pen holder.</summary>
        public const string HCZ = "HCZ";
        /// <summary>Unit shown beside the compasses' radius.</summary>
        public const string CM = "cm";
    }
}
