// Stand-in for the string hider's lookup (MagicStringDecryptGui.DecryptString), which is not part
// of this source. The strings it hides are not decoded here: it returns the id it is given, as text.
namespace SymeRo
{
    public static class MagicStringDecryptGui
    {
        public static string DecryptString(int id)
        {
            return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
