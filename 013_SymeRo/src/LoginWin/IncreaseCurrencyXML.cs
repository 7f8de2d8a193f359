/*
 * Turns a JSON array of Material records into an XML file saved at address. The root element is
 * named by Title, and each record becomes a child element named by paragraph that holds itemNo,
 * fullName and tag, always in that order.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Serialization;
using DrawView_CommonLib;
namespace SymeRo.LoginWin
{
    public class IncreaseCurrencyXML
    {
        /// <summary>
        /// 通用字典类型 
        /// </summary>
        public static void AddXMLFile(string Json, string Title, string paragraph, string address)
        {
            // One-based counter for itemNo, so the third record gets the text 编号：3.
            int y = 0;
            List<Material> documentls = JsonConvert.DeserializeObject<List<Material>>(Json);
            XmlDocument xmlDoc = new XmlDocument();
            XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            xmlDoc.AppendChild(dec);
            XmlElement EL_root = xmlDoc.CreateElement(Title);
            xmlDoc.AppendChild(EL_root);
            foreach (Material item in documentls)
            {
                y++;
                XmlElement EL_Book = xmlDoc.CreateElement(paragraph);
                XmlElement EL_BookId = xmlDoc.CreateElement("itemNo");
                EL_BookId.InnerText = "编号：" + y;
                EL_Book.AppendChild(EL_BookId);
                XmlElement EL_BookName = xmlDoc.CreateElement("fullName");
                EL_BookName.InnerText = item.Name;
                EL_Book.AppendChild(EL_BookName);
                XmlElement EL_BookWriter = xmlDoc.CreateElement("tag");
                EL_BookWriter.InnerText = item.id.ToString();
                EL_Book.AppendChild(EL_BookWriter);
                EL_root.AppendChild(EL_Book);
            }
            // Writes the whole document at once and replaces any file already at address; an empty
            // JSON array still yields a root with no children.
            xmlDoc.Save(address);
        }
    }
}
