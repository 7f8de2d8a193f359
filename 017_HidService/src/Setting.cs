using System;

namespace HidService
{
    /// <summary>
    /// SymeRo's Setting as its SetWindow writes it to Setting.xml (XmlSerializer, root "Setting");
    /// HidService reads only the custom key's FileName.
    /// </summary>
    [Serializable]
    public class Setting
    {
        public String FileName = String.Empty;
    }
}
