// Stand-in for the product's hidden resource strings S_47 and S_51, whose values are not in the
// source. Like Text2.StringLookup it holds no strings: each returns its own name.
namespace DrawView_CommonLib.Properties
{
    public class Resources
    {
        public static string S_47
        {
            get { return nameof(S_47); }
        }

        public static string S_51
        {
            get { return nameof(S_51); }
        }
    }
}
