using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Configuration;

namespace DrawView_CommonLib
{
    /// <summary>
    /// Load Config
    /// </summary>
    public class DrawViewConfig
    {
        /// <summary>
        /// cur Language
        /// </summary>
        private LanguageData _curLanguage = null;
        /// <summary>
        /// all Languages
        /// </summary>
        private List<LanguageData> _allLanguages = null;
        /// <summary>
        /// private version
        /// </summary>
        private string _version = null;

        /// <summary>
        /// gets the current language.
        /// </summary>
        public LanguageData curLanguage {
            get
            {
                return _curLanguage;
            }
            set
            {
                _curLanguage = value;
            }
        }
        /// <summary>
        /// Gets all languages.
        /// </summary>
        public List<LanguageData> allLanguages
        {
            get
            {
                return _allLanguages;
            }
            set
            {
                _allLanguages = value;
            }
        }
        /// <summary>
        /// The current version
        /// </summary>
        public string curVersion
        { get
            {
                return _version;
            }
          set
            {
                _version = value;
            }
        }
        /// <summary>
        /// 获取配置文件
        /// </summary>
        /// <param name="strPath"></param>
        public DrawViewConfig(string strPath)
        {
            try
            {
                // Set before any file access so allLanguages is an empty list, not null, when the
                // file is missing or loading fails.
                allLanguages = new List<LanguageData>();
                if (File.Exists(strPath))
                {
                    //获取Config.xml 文件                     
                    XmlDocument document = new XmlDocument();
                    // A null resolver stops the document from fetching external DTDs or entities
                    // during Load.
                    document.XmlResolver = null;
                    document.Load(strPath);
                    //获取节点
                    foreach (XmlNode node in document.GetElementsByTagName("language"))
                    {
                        // GetAttribute returns an empty string for a missing attribute, so id,
                        // content and href are never null.
                        string id = ((XmlElement)node).GetAttribute("id");
                        string content = ((XmlElement)node).GetAttribute("content");
                        string href = ((XmlElement)node).GetAttribute("href");
                        string size = ((XmlElement)node).GetAttribute("size");
                        // A missing or non-numeric size makes double.Parse throw; the catch below
                        // then drops this entry and every later one, and the languages already
                        // added stay in the list. Parsing uses the current culture, so "12.5"
                        // reads differently where the comma is the decimal mark.
                        allLanguages.Add(new LanguageData(id, content, href, double.Parse(size)));
                    }
                }
            }
            catch(Exception )
            {
            }
        }

        #region 根据Config.xml设置当前语言环境

        /// <summary>
        /// Sets the current language.
        /// </summary>
        public void SetCurLanguage()
        {
            // An empty or blank setting falls back to "zh-CN", the same default as
            // CommonVariable.s_languageId.
            string curLanguageId = CommonMethod.GetConfigValue("LanguageId");
            if(string.IsNullOrWhiteSpace(curLanguageId))
            {
                curLanguageId = "zh-CN";
            }
            // curLanguage is null when no loaded entry has this id, including when the XML file
            // was missing; callers must check for null.
            curLanguage = allLanguages.FirstOrDefault(o => o.languageId == curLanguageId);
            // Null when the "version" key is absent from appSettings.
            curVersion = ConfigurationManager.AppSettings["version"];
        }

        #endregion

        #region 保存config里面的值

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void SaveConfig(string key, string value)
        {
            // Opens the executable's own config file, so the process needs write access to its
            // folder for Save to succeed.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Only updates an existing key: if key is not in appSettings, Settings[key] is null
            // and this throws a NullReferenceException.
            config.AppSettings.Settings[key].Value = value;
            // Writes to disk only; the ConfigurationManager.AppSettings values already loaded do
            // not change until the section is refreshed or the app restarts.
            config.Save();
        }
        #endregion
    }
    /// <summary>
    /// Language data
    /// </summary>
    public class LanguageData
    {
        /// <summary>
        /// language id
        /// </summary>
        private string _languageId = null;
        /// <summary>
        /// header response
        /// </summary>
        private string _header = null;
        /// <summary>
        /// header href
        /// </summary>
        private string _href = null;
        /// <summary>
        /// font size
        /// </summary>
        private double _size = 0;

        /// <summary>
        /// Gets or sets the language identifier.
        /// </summary>
        public string languageId
        {
            get
            {
                return _languageId;
            }
            set
            {
                _languageId = value;
            }
        }
        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        public string header
        {
            get
            {
                return _header;
            }
            set
            {
                _header = value;
            }
        }
        /// <summary>
        /// Gets or sets the header href.
        /// </summary>
        public string headerHref
        {
            get
            {
                return _href;
            }
            set
            {
                _href = value;
            }
        }
        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        public double fontSize
        {
            get
            {
                return _size;
            }
            set
            {
                _size = value;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageData"/> class.
        /// </summary>
        /// <param name="strId">The string identifier.</param>
        /// <param name="strContent">Content of the string.</param>
        /// <param name="strHref">The string href.</param>
        /// <param name="size">The size.</param>
        public LanguageData(string strId, string strContent, string strHref, double size)
        {
            languageId = strId;
            header = strContent;
            headerHref = strHref;
            fontSize = size;
        }
    }
}
