/*
 * A start-up singleton that applies the language resources, reads the screen size, builds the main
 * window with one default page and shows it. Start calls SetCurLanguage first so the resources are
 * loaded before the window is created. SetCurLanguage is also public so the language can be
 * changed later.
 */
using System.Configuration;
using System.Windows;
using System.Windows.Controls;


namespace ViedoShow
{
    /// <summary>
    /// 白板显示初始化类
    /// </summary>
    public class ViedoShowStart
    {
        #region 单例模式
        private static ViedoShowStart instance = null;
        static object _lock = new object();
        private ViedoShowStart() { }
        /// <summary>
        /// Double-checked locking: the lock is taken only while no instance exists, and the second
        /// check stops two threads from each creating one.
        /// </summary>
        public static ViedoShowStart GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        instance = new ViedoShowStart();
                    }
                }
            }
            return instance;
        }
        #endregion
        public MainWindow curMainWindow { get; set; }
        /// <summary>
        /// 语言
        /// </summary>
        public string LanguageStr { get; set; }
        private void InitMainWindow()
        {
            curMainWindow = new MainWindow();
            InitDefalutPage();
        }

        /// <summary>
        /// 初始化默认页面
        /// </summary>
        private void InitDefalutPage()
        {
            // PageManager receives the content grid before the first page is created and placed in
            // its container.
            PageManager.GetInstance().gridPageEdit = curMainWindow.gridContent;

            curMainWindow.gridContent.Children.Clear();
            curMainWindow.gridContent.Children.Add(PageManager.GetInstance().wpPageContrast);

            PageManager.GetInstance().wpPageContrast.Children.Add(PageManager.GetInstance().AddPage());

        }


        /// <summary>
        /// 开始
        /// </summary>
        /// <param name="LanguageID"></param>
        public void Start(string LanguageID)
        {
            SetCurLanguage(LanguageID);
            CommonMethod.GetScreenSize();
            InitMainWindow();
            curMainWindow.Show();
        }

        /// <summary>
        /// 修改语言
        /// </summary>
        /// <param name="curLanguageId"></param>
        public void SetCurLanguage(string curLanguageId = "")
        {
            // An empty or null id falls back to the curLanguageID app setting, which SetWindow
            // writes.
            if (string.IsNullOrEmpty(curLanguageId))
                curLanguageId = ConfigurationManager.AppSettings["curLanguageID"];

            LanguageStr = "English";
            // Only "1000" selects Chinese; any other value, including a missing setting, gives
            // English.
            if (curLanguageId == "1000")
            {
                LanguageStr = "Chinese";
            }
            string uriName = "LanResource/" + LanguageStr + ".xaml";
            // The first merged dictionary must already exist. It is replaced, not added to, so
            // only one language dictionary is loaded at a time.
            Application.Current.Resources.MergedDictionaries[0] = new ResourceDictionary() { Source = new System.Uri(uriName, System.UriKind.Relative) };
           

        }
    }
}
