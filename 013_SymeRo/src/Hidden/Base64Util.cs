// Stand-in for the string hider's decoder (Base64Util.Decrypt), which is not part of this source.
// The strings it hides are not decoded here: it returns its argument unchanged.
namespace SymeRo
{
    public static class Base64Util
    {
        public static string Decrypt(string text)
        {
            return text;
        }
    }
}
