/*
 * Saves an object of any type that XmlSerializer can handle to an XML file and reads it back.
 * Neither method throws. A failed save leaves nothing behind, and a failed load (missing file, bad
 * XML or wrong type) returns default(T), which is null for reference types, so callers must check
 * the result.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace SymeRo.LoginWin
{
    public class XmlHelper
    {

        public static void ObjectSerializeToXml<T>(string filePath, T obj)
        {
            string tempPath = filePath + ".tmp";
            try
            {
                // The XML is written to a temporary file that then creates or replaces the file;
                // any failure, including a missing folder or an unserializable type, is silently ignored.
                using (StreamWriter sw = new StreamWriter(tempPath))
                {
                    XmlSerializer xmlSer = new XmlSerializer(typeof(T));
                    xmlSer.Serialize(sw, obj);
                }
                // File.Replace needs an existing destination file, so a first save uses Move
                // instead. The null argument means no backup copy is kept.
                if (File.Exists(filePath))
                    File.Replace(tempPath, filePath, null);
                else
                    File.Move(tempPath, filePath);
            }
            catch (Exception)
            {
                try
                {
                    // Removes a half-written temporary file. File.Delete does not throw when the
                    // file does not exist.
                    File.Delete(tempPath);
                }
                catch (Exception)
                {
                }
            }
        }

        public static T XmlDeserializeToObject<T>(string filePath)
        {
            try
            {
                using (StreamReader sr = new StreamReader(filePath))
                {
                    XmlSerializer xmlSer = new XmlSerializer(typeof(T));
                    T obj = (T)xmlSer.Deserialize(sr);
                    return obj;
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
