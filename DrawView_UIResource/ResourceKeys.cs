using System.Windows;

namespace DrawView_UIResource
{
    /// <summary>Reads a text resource (language dictionary) by key; the key itself when none is defined.</summary>
    public static class KeyResources
    {
        public static string GetKeyValue(string key)
        {
            object value = Application.Current == null ? null : Application.Current.TryFindResource(key);
            return value == null ? key : value.ToString();
        }
    }

    /// <summary>Keys of the language texts of the USB-key screens.</summary>
    public static class StaticString
    {
        public const string SelectDisk = "SelectDisk";
        public const string ChooseUDistributs = "ChooseUDistributs";
        public const string ConnectioFailed = "ConnectioFailed";
    }

    /// <summary>Keys of tip texts; the names are the resource keys.</summary>
    public enum EnumTipResourceKey
    {
        NotSupported,
    }

    /// <summary>Keys of resource texts; the names are the resource keys.</summary>
    public enum ResourceConstPara
    {
        ImageError,
    }
}
