/*
 * Reads group and period labels from an XML file into Tag objects, one per /Tags/Tag element in
 * document order, and keeps each attribute as text.
 */
using System.Collections.Generic;
using System.Xml;

namespace Chemistry.Class
{
    /// <summary>
    /// One label of Tag.xml (group or period number) and the table cell it goes in.
    /// </summary>
    public class Tag
    {
        public string Value { get; set; }
        public string Potision { get; set; }
        public string Row { get; set; }
        public string Column { get; set; }

        public static List<Tag> GetTags(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            List<Tag> list = new List<Tag>();
            // Potision is read under that exact attribute name, and any attribute an element lacks
            // comes back as an empty string.
            foreach (XmlElement node in doc.SelectNodes("/Tags/Tag"))
            {
                list.Add(new Tag
                {
                    Value = node.GetAttribute("Value"),
                    Potision = node.GetAttribute("Potision"),
                    Row = node.GetAttribute("Row"),
                    Column = node.GetAttribute("Column")
                });
            }
            return list;
        }
    }
}
