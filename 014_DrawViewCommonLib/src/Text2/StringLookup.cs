// Stand-in for the product's hidden string table (Text2.StringLookup). The table and its decoder
// are not in the source: this holds no strings and decodes nothing; it returns the id it is given,
// as text.
namespace Text2
{
    public static class StringLookup
    {
        public static string GetString(int id)
        {
            return id.ToString();
        }
    }
}
