/*
 * Exercises the static helpers of DrawView_CommonLib: the config value store and the language
 * picked from a setting.cfg, the log4net file log, the JSON parameter string, logging of a failed
 * HTTP call, activation with no register file, and the MAC id. The static constructor runs
 * MonoWpfTypes.Register once, before any instance is made. Each test's constructor then points
 * CommonVariable.S_TempFilePath at one temp folder shared by the whole run. The tests share that
 * folder, the log file and several static fields. Tests that change a shared static either restore
 * it or set it before they read it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using DrawView_CommonLib;
using log4net;
using log4net.Appender;
using Xunit;
using S = Text2.StringLookup;

namespace DrawView.Tests.CommonLib
{
    public class CommonLibTests
    {
        /// <summary>
        /// The Guid keeps separate runs from sharing a folder. The trailing "/" is needed because
        /// paths are built by plain concatenation, as in temp + "setting.cfg".
        /// </summary>
        private static readonly string temp = Path.Combine(Path.GetTempPath(), "DrawViewCommonLibTests" + Guid.NewGuid().ToString("N")) + "/";

        static CommonLibTests()
        {
            MonoWpfTypes.Register();
        }

        public CommonLibTests()
        {
            // xUnit makes a new instance for each test, so this runs before every test.
            // CreateDirectory does nothing if the folder exists, and the empty file is simply
            // rewritten.
            SetTempFolder();
        }

        // Kept apart so the test methods themselves are compiled after the WPF names are given.
        private static void SetTempFolder()
        {
            CommonVariable.S_TempFilePath = temp;
            Directory.CreateDirectory(temp);
            // GetConfigValue opens the configuration of this file, which the install puts there.
            File.WriteAllBytes(temp + "xxxUninstaller.exe", new byte[0]);
        }

        private static string ShippedSettingCfg()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the base directory until an ancestor holds the shipped file. If none
            // does, dir becomes null at the root and the loop throws NullReferenceException.
            while (!File.Exists(Path.Combine(dir.FullName, "013_SymeRo", "configFile", "setting.cfg")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "013_SymeRo", "configFile", "setting.cfg");
        }

        [Fact]
        public void Settings_ValueWrittenIsReadBack_MissingKeyIsEmpty_LanguageFollowsIt()
        {
            // The shipped setting.cfg gives the start a language while nothing is set.
            DrawViewConfig shipped = new DrawViewConfig(ShippedSettingCfg());
            shipped.SetCurLanguage();
            Assert.Equal("zh-CN", shipped.curLanguage.languageId);
            Assert.Contains("ResourceDictionary1StringZH_CN.xaml", shipped.curLanguage.headerHref);

            // SetWindow saves the chosen language under "LanguageId".
            Assert.True(CommonMethod.SetConfigValue("LanguageId", "en-US"));
            Assert.Equal("en-US", CommonMethod.GetConfigValue("LanguageId"));
            // A missing key gives an empty string, not null.
            Assert.Equal("", CommonMethod.GetConfigValue("NoSuchKey"));

            string cfg = temp + "setting.cfg";
            File.WriteAllText(cfg, "<setting><language id=\"zh-CN\" content=\"zh\" href=\"zh.xaml\" size=\"14\" />"
                + "<language id=\"en-US\" content=\"en\" href=\"en.xaml\" size=\"12\" /></setting>");
            DrawViewConfig config = new DrawViewConfig(cfg);
            // The LanguageId saved above is en-US, so the second entry is expected to be current:
            // href en.xaml and size 12.
            config.SetCurLanguage();
            Assert.Equal(2, config.allLanguages.Count);
            Assert.Equal("en.xaml", config.curLanguage.headerHref);
            Assert.Equal(12, config.curLanguage.fontSize);
        }

        [Fact]
        public void WriteLog_WritesTheEntryToTheConfiguredLogFile()
        {
            string text = "entry " + Guid.NewGuid().ToString("N");
            // The one-argument overload is expected at INFO level. The ErrorLog overload is
            // expected at ERROR, with "Error" right after the logger name and the text in the same
            // log.
            DrawViewLog.WriteLog(text);
            DrawViewLog.WriteLog(EnumlogType.ErrorLog, text + " as error");

            string log = ReadLog();
            // The expected text has the level padded to five characters, so INFO is followed by
            // two spaces.
            Assert.Contains("INFO  logerror - " + text, log);
            Assert.Contains("ERROR logerror - Error", log);
            Assert.Contains(text + " as error", log);
        }

        private static string ReadLog()
        {
            // Single throws unless the repository has exactly one FileAppender.
            // FileShare.ReadWrite lets the read open the file while the appender still holds it
            // open for writing.
            FileAppender appender = LogManager.GetRepository(typeof(DrawViewLog).Assembly).GetAppenders().OfType<FileAppender>().Single();
            using (FileStream stream = new FileStream(appender.File, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void InvokeWebGetPost_FailedSignInLogsTheCallButNotThePassword()
        {
            string password = "pw" + Guid.NewGuid().ToString("N");
            string address = CommonHttpWebRequest.m_serviceAddress;
            // Nothing listens on port 1 of localhost, so the call fails quickly. The finally block
            // puts the shared static address back for the other tests.
            CommonHttpWebRequest.m_serviceAddress = "http://localhost:1/";
            try
            {
                JsonData result = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Login, EnumApiType.PartnerCenter, "Signin", "tom", "password", password);
                Assert.False(result.IsSucceed);
            }
            finally
            {
                CommonHttpWebRequest.m_serviceAddress = address;
            }
            string log = ReadLog();
            // The call is logged as the method, lookup string 1326, then the API type; the
            // password must not appear anywhere in the log.
            Assert.Contains(EnumApiMethod.Login + S.GetString(1326) + EnumApiType.PartnerCenter, log);
            Assert.DoesNotContain(password, log);
        }

        [Fact]
        public void ReturnStrByParams_QuotesPlainValuesAndKeepsNestedOnes()
        {
            // The expected strings are built from the same StringLookup entries the method uses,
            // so this checks how the pieces are arranged, not the lookup's text.
            string q = S.GetString(1946);
            string plain = CommonHttpWebRequest.ReturnStrByParams(new[] { "name", "Tom", "age", "9" });
            Assert.Equal(S.GetString(1964) + q + "name" + q + S.GetString(1952) + q + "Tom" + q + S.GetString(1958)
                + q + "age" + q + S.GetString(1952) + q + "9" + q + S.GetString(1106), plain);

            // A value that contains entry 1916 counts as nested and goes in without q around it.
            string nested = "a" + S.GetString(1916) + "b";
            string wrapped = CommonHttpWebRequest.ReturnStrByParams(new[] { "data", nested });
            Assert.Equal(S.GetString(1964) + q + "data" + q + S.GetString(1952) + nested + S.GetString(1106), wrapped);

            // A typed value with a quote or backslash stays one JSON string.
            string typed = CommonHttpWebRequest.ReturnStrByParams(new[] { "password", "a\"b\\c" });
            // A quote and a backslash in a value each gain a backslash in front.
            Assert.Equal(S.GetString(1964) + q + "password" + q + S.GetString(1952) + q + "a\\\"b\\\\c" + q + S.GetString(1106), typed);

            // An empty array gives an empty string, while null gives null.
            Assert.Equal("", CommonHttpWebRequest.ReturnStrByParams(new string[0]));
            Assert.Null(CommonHttpWebRequest.ReturnStrByParams(null));
        }

        [Fact]
        public void Activation_RefusedWithoutRegisterFile()
        {
            // Presetting true shows that IsActivate also clears the flag when it fails, not only
            // that it returns false.
            CommonVariable.s_IsActivate = true;
            Assert.False(CommonMethod.IsActivate());
            Assert.False(CommonVariable.s_IsActivate);
            Assert.False(CommonMethod.IsCanEngine());

            // With no register file, the info comes back with empty strings and IsUsed false.
            Register info = CommonMethod.GetRegisterInfo();
            Assert.Equal("", info.Name);
            Assert.Equal("", info.Keys);
            Assert.False(info.IsUsed);
        }

        [Fact]
        public void GetMacID_FillsMacIdFromTheFirstAdapter()
        {
            // Clearing the field first stops the assert from passing on a value left by an earlier
            // call.
            CommonVariable.s_MacID = null;
            CommonMethod.GetMacID();
            NetworkInterface first = NetworkInterface.GetAllNetworkInterfaces().First();
            // The expected id comes from the first adapter in enumeration order, as dash-separated
            // uppercase hex pairs: bytes 0x0A and 0x1B give "0A-1B". First throws if the machine
            // has no adapters.
            Assert.Equal(BitConverter.ToString(first.GetPhysicalAddress().GetAddressBytes()), CommonVariable.s_MacID);
        }
    }
}
