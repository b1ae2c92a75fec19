using System;
using System.IO;

namespace ToolFramework
{
    /// <summary>
    /// The migration log: a text file named by the prefix and the time it was started
    /// ("Migration_yyyy-MM-dd-HH-mm-ss.log"), in the given folder or, when that is empty, the
    /// program's folder. Each line holds the time, the type and the message.
    /// </summary>
    public class Logger
    {
        private readonly string m_strLogFilePath;

        public Logger(string strPrefix, string strPath)
        {
            string strFolder = string.IsNullOrEmpty(strPath) ? AppDomain.CurrentDomain.BaseDirectory : strPath;
            m_strLogFilePath = Path.Combine(strFolder, string.Format("{0}{1:yyyy-MM-dd-HH-mm-ss-fff}.log", strPrefix, DateTime.Now));
        }

        public string LogFilePath
        {
            get { return m_strLogFilePath; }
        }

        public void WriteLog(enmLogType eLogType, string strMessage)
        {
            File.AppendAllText(m_strLogFilePath, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}{3}", DateTime.Now, eLogType, strMessage, Environment.NewLine));
        }
    }
}
