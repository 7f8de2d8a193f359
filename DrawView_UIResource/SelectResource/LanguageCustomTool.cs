using System.Windows;

namespace DrawView_UIResource.SelectResource
{
    /// <summary>Reads a text resource by key: the application's dictionaries first, then this library's selection resources.</summary>
    public static class LanguageCustomTool
    {
        public static string getResByKey(string key)
        {
            object value = Application.Current == null ? null : Application.Current.TryFindResource(key);
            if (value == null && SelectContentControl.SharedResources.Contains(key))
                value = SelectContentControl.SharedResources[key];
            return value == null ? null : value.ToString();
        }
    }

    /// <summary>Names the text box compares its parent's type name with, and the resource key of the default font.</summary>
    public static class StyleConfig
    {
        public const string inkCanvas = "InkCanvas";
        public const string canvasName = "Canvas";
        /// <summary>Key of the language text that names the default font family.</summary>
        public const string DefaultFontFamilyResourceKey = "P_LANG_DEFAULTAPPPAGE_DEFAULTFONTFAMILY";
    }
}
