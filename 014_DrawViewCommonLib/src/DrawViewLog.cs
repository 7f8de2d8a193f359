using System;
using System.IO;
using log4net;
using log4net.Config;

namespace DrawView_CommonLib
{
    /// <summary>
    /// Write Log File
    /// </summary>
    public class DrawViewLog
    {
        /// <summary>
        /// DrawViewLog
        /// </summary>
        private static  ILog log = null;
        /// <summary>
        /// write log
        /// </summary>
        public static void WriteLog()
        {
            // Writes one fixed test entry at each level; it takes no input.
            log.Error("Error",new Exception("Failed Load App!"));
            log.Fatal("Fatal", new Exception("System is Dead!"));
            log.Info("This is Info!");
            log.Debug("This is Debug");
            log.Warn("This is Warn!!");
        }
        /// <summary>
        /// write log
        /// </summary>
        public static void WriteLog(string logContent)
        {
            log.Info(logContent);
        }
        /// <summary>
        /// write log
        /// </summary>
        public static void WriteLog(object type, string logContent)
        {
            // Throws if type is null; the type text and the content are joined with no separator.
            log.Info(type.ToString()+logContent);
        }
        /// <summary>
        /// write log
        /// </summary>
        public static void WriteLog(EnumlogType logType,string logContent)
        {
            // The content is wrapped in an Exception so it is written with the exception output as
            // well as the fixed message. Any value without a case, including a debug level if the
            // enum has one, is dropped without a log entry.
            switch (logType)
            {
                case EnumlogType.error:
                    log.Error("Error", new Exception(logContent));
                    break;
                case EnumlogType.fatal:
                    log.Fatal("Fatal", new Exception(logContent));
                    break;
                case EnumlogType.info:
                    log.Info("This is Info!",new Exception(logContent));
                    break;
                case EnumlogType.warn:
                    log.Warn("This is Warn!!", new Exception(logContent));
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Runs before the first WriteLog call, so log is never null inside these methods. It loads
        /// log4net.config from the program's folder, which sends the "logerror" logger to its file.
        /// </summary>
        static DrawViewLog()
        {
            XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.config")));
            log = LogManager.GetLogger("logerror");
        }
    }
}
