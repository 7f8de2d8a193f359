// Stand-in for the obfuscator's string lookup (btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA) and
// its start-up (cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.Nd3DbXezCcH5Q), which the obfuscator put
// into the shipped program and which are not part of this source. The strings they hide are not
// decoded here: the lookup returns the id it is given, as text, and the start-up does nothing.
namespace btFy13pd5uf4WC4h18
{
    public static class kgbOBx7BanbFa22Hp9
    {
        public static string ol99ukmDA(int id)
        {
            return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

namespace cJxwT5Abi5ieaPFhYb
{
    public static class VGBw0HDkD6ecRxNgrT
    {
        public static void Nd3DbXezCcH5Q()
        {
        }
    }
}
