using System.Collections.Generic;
using System.Xml;

namespace Chemistry.Class
{
    /// <summary>
    /// One entry of XMLFile1.xml: a tile of the periodic table and where it sits.
    /// </summary>
    public class Element
    {
        public string Id { get; set; }
        public string BackgroundColor { get; set; }
        public string Row { get; set; }
        public string Column { get; set; }
        public string Type { get; set; }
        public ElementContent Content { get; set; }

        /// <summary>
        /// Reads every Element of the file, in file order.
        /// </summary>
        public static List<Element> GetNodes(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            List<Element> list = new List<Element>();
            foreach (XmlElement node in doc.SelectNodes("/Elements/Element"))
            {
                XmlElement content = (XmlElement)node.SelectSingleNode("Content");
                list.Add(new Element
                {
                    Id = node.GetAttribute("Id"),
                    BackgroundColor = node.GetAttribute("BackgroundColor"),
                    Row = node.GetAttribute("Row"),
                    Column = node.GetAttribute("Column"),
                    Type = node.GetAttribute("Type"),
                    Content = new ElementContent
                    {
                        Number = content.GetAttribute("Number"),
                        Mess = content.GetAttribute("Mess"),
                        Sign = content.GetAttribute("Sign"),
                        Name = content.GetAttribute("Name"),
                        ChineseName = content.GetAttribute("ChineseName"),
                        PY = content.GetAttribute("PY"),
                        Melting = content.GetAttribute("Melting"),
                        Boiling = content.GetAttribute("Boiling"),
                        Density = content.GetAttribute("Density"),
                        Description = content.GetAttribute("Description"),
                        ChineseDescription = content.GetAttribute("ChineseDescription"),
                        Formula = content.GetAttribute("Formula")
                    }
                });
            }
            return list;
        }
    }

    /// <summary>
    /// The texts of a tile: atomic number, atomic mass, symbol, English and Chinese name; and those
    /// of its WinDetails page: pinyin, melting and boiling point and density (units in the text),
    /// English and Chinese description, a typical equation.
    /// </summary>
    public class ElementContent
    {
        public string Number { get; set; }
        public string Mess { get; set; }
        public string Sign { get; set; }
        public string Name { get; set; }
        public string ChineseName { get; set; }
        public string PY { get; set; }
        public string Melting { get; set; }
        public string Boiling { get; set; }
        public string Density { get; set; }
        public string Description { get; set; }
        public string ChineseDescription { get; set; }
        public string Formula { get; set; }
    }
}
