/*
 * Tests strings against phone-number regular expressions. One overload checks a single fixed
 * shape. The other picks a pattern from a label string and checks the value against it. Both build
 * a new Regex on every call and keep no state.
 */
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

namespace SymeRo.LoginWin
{
public class RegexHelper
    {
       [MethodImplAttribute(MethodImplOptions.NoInlining)]
public static bool IsPhone(string value)            
        {
            // Matches exactly a leading 1 plus ten digits, so "13800000000" passes and the
            // ten-character "1380000000" fails; a null value makes IsMatch throw.
            return new Regex(@"^1\d{10}$").IsMatch(value);
        }

       [MethodImplAttribute(MethodImplOptions.NoInlining)]
public static bool IsPhone(string Number, string value)
        {
            bool returnValue = false;
            // Carrier labels require one listed three-digit prefix followed by eight digits.
            // Country labels check only the digit count: 11, 10, 8 or 10.
            switch (Number)
            {
                case "中国移动(中国)":
                    returnValue = new Regex(@"^(134|135|136|137|138|139|147|150|151|152|158|157|159|172|178|182|183|184|187|188)\d{8}$").IsMatch(value);
                    break;
                case "中国联通(中国)":
                    returnValue = new Regex(@"^(130|131|132|155|156|176|185|186|145)\d{8}$").IsMatch(value);
                    break;
                case "中国电信(中国)":
                    returnValue = new Regex(@"^(133|153|173|177|180|181|189)\d{8}$").IsMatch(value);
                    break;
                case "中国(CHN +86)":
                    returnValue = new Regex(@"^([\d]{11})$").IsMatch(value);
                    break;
                case "日本(JPN +81)":
                    returnValue = new Regex(@"^([\d]{10})$").IsMatch(value);
                    break;
                case "新加坡(SGP +65)":
                    returnValue = new Regex(@"^([\d]{8})$").IsMatch(value);
                    break;
                case "美国(USA +1)":
                    returnValue = new Regex(@"^([\d]{10})$").IsMatch(value);
                    break;
                // Any other label, including null, returns true without looking at the value.
                default:
                    returnValue = true;
                    break;
            }
            return returnValue;
        }
    }
}
