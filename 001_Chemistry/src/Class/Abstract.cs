/*
 * Loads legend entries from an XML file into Abstract objects, one per /Abstracts/Abstract element
 * in document order. Every attribute is kept as raw text, so callers must parse Row, Column and
 * the colour themselves.
 */
using System.Collections.Generic;
using System.Xml;

namespace Chemistry.Class
{
    /// <summary>
    /// One legend entry of Abstract.xml: its text, colour and row.
    /// </summary>
    public class Abstract
    {
        public string String { get; set; }
        public string color { get; set; }
        public string Row { get; set; }
        public string Column { get; set; }

        public static List<Abstract> GetTags(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            List<Abstract> list = new List<Abstract>();
            // A missing attribute reads as an empty string, not null, and a file with no matching
            // elements gives an empty list.
            foreach (XmlElement node in doc.SelectNodes("/Abstracts/Abstract"))
            {
                list.Add(new Abstract
                {
                    String = node.GetAttribute("String"),
                    color = node.GetAttribute("color"),
                    Row = node.GetAttribute("Row"),
                    Column = node.GetAttribute("Column")
                });
            }
            return list;
        }
    }
}
