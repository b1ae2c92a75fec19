/*
 * Turns each report into one timestamped text line and writes it to a log file and, over UDP, to a
 * log server. The log file is moved into numbered backups once it reaches a size limit. Fatal
 * reports also open a blocking error box. Connect must come first, because Initialize reads the
 * exception settings and log path through the config manager, and no file is written before
 * Initialize succeeds. Every HandleInfo overload ends in the six-argument one. I/O, access and
 * socket failures while logging are dropped rather than passed to the caller.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// Records what the framework reports: each message goes as one line (time, kind, file,
    /// method, message, help) to the log file of the configuration's exception settings, which is
    /// rolled over into numbered backups when it reaches the configured size, and to the log
    /// server the settings name (UDP). A Fatal report also tells the user, since the tool cannot
    /// go on.
    /// </summary>
    public class ExceptionMgr : IExceptionMgr
    {
        /// <summary>
        /// Set by Connect. Without it Initialize does nothing and returns false, and Fatal boxes
        /// take their caption from the file name instead of the tool name.
        /// </summary>
        private IConfigMgr m_objIConfigMgr;
        private ExceptionInfo m_srtExceptionInfo;
        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;
        /// <summary>
        /// Absolute log path, null until Initialize succeeds. WriteLog and
        /// IsLogUsedByAnotherInstance treat null as having no log.
        /// </summary>
        private string m_strLogFilePath;
        /// <summary>
        /// Keeps one thread's size check, rollover and append from interleaving with another
        /// thread's.
        /// </summary>
        private readonly object m_objLock = new object();

        public void Connect(IConfigMgr objIConfigManager)
        {
            m_objIConfigMgr = objIConfigManager;
        }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            // A pair with either part null is ignored, and the earlier culture and resources stay
            // in place.
            if (objCultureInfo != null && objRM != null)
            {
                m_objCultureInfo = objCultureInfo;
                m_objRM = objRM;
            }
        }

        /// <summary>Takes the exception settings; the log file path is relative to the program's folder.</summary>
        public bool Initialize()
        {
            bool bRet = false;
            if (m_objIConfigMgr != null)
            {
                m_srtExceptionInfo = m_objIConfigMgr.GetExceptionInfo();
                string strPath = m_srtExceptionInfo.strLogFilePath;
                if (string.IsNullOrEmpty(strPath))
                {
                    strPath = "DefaultLog.txt";
                }
                // A relative setting is placed under AppDomain's base directory whatever the
                // current directory is, so "Logs\Tool.txt" ends up in a Logs folder there. A
                // rooted path is kept as given.
                m_strLogFilePath = Path.IsPathRooted(strPath) ? strPath : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strPath);
                bRet = true;
            }
            return bRet;
        }

        public bool Uninitialize()
        {
            return true;
        }

        public void EventHandler(object sender, EntityEventArgs args)
        {
        }

        public void HandleInfo(string strFileName, string strMethodName, string strMessage, enmExceptionType eExceptionType)
        {
            HandleInfo(strFileName, strMethodName, strMessage, eExceptionType, null, null);
        }

        public void HandleInfo(string strFileName, string strMethodName, string strMessage, enmExceptionType eExceptionType, string strHelp)
        {
            HandleInfo(strFileName, strMethodName, strMessage, eExceptionType, strHelp, null);
        }

        public void HandleInfo(string strFileName, string strMethodName, Exception ex, enmExceptionType eExceptionType)
        {
            HandleInfo(strFileName, strMethodName, ex, eExceptionType, null);
        }

        public void HandleInfo(string strFileName, string strMethodName, Exception ex, enmExceptionType eExceptionType, string strHelp)
        {
            // A null exception gives a null message, which string.Format writes as nothing.
            // Otherwise ToString adds the exception type and stack trace to the text.
            HandleInfo(strFileName, strMethodName, ex == null ? null : ex.ToString(), eExceptionType, strHelp, null);
        }

        public void HandleInfo(string strFileName, string strMethodName, string strMessage, enmExceptionType eExceptionType, string strHelp, string type)
        {
            // The invariant culture keeps the timestamp format fixed. For kind Error, type "IO"
            // and help "Retry", the part after the time reads "Error/IO File.Method: text
            // (Retry)". Without a type or help those parts are left out.
            string strLine = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} {1}{2} {3}.{4}: {5}{6}",
                DateTime.Now, eExceptionType, type == null ? "" : "/" + type, strFileName, strMethodName, strMessage,
                string.IsNullOrEmpty(strHelp) ? "" : " (" + strHelp + ")");
            // The file and server are written before the box below, so a Fatal report is recorded
            // even while the box waits for the user.
            WriteLog(strLine);
            SendToLogServer(strLine);
            if (eExceptionType == enmExceptionType.Fatal)
            {
                MessageBox.Show(strMessage + (string.IsNullOrEmpty(strHelp) ? "" : Environment.NewLine + strHelp),
                    m_objIConfigMgr != null ? m_objIConfigMgr.GetToolName() : strFileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public string GetLogFilePath()
        {
            return m_strLogFilePath;
        }

        /// <summary>True when another program holds the log file open.</summary>
        public bool IsLogUsedByAnotherInstance()
        {
            if (m_strLogFilePath == null || !File.Exists(m_strLogFilePath))
            {
                return false;
            }
            try
            {
                // Opening with FileShare.None fails while any other handle is open. Any
                // IOException here is taken to mean the file is in use, and a successful handle is
                // closed at once.
                using (new FileStream(m_strLogFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        private void WriteLog(string strLine)
        {
            // Nothing is written before Initialize or when the settings switch the file log off.
            if (m_strLogFilePath == null || !m_srtExceptionInfo.bAllowLogFile)
            {
                return;
            }
            lock (m_objLock)
            {
                try
                {
                    // The size check comes before the append, so the file can pass the limit by
                    // one line until the next report rolls it.
                    RollOver();
                    File.AppendAllText(m_strLogFilePath, strLine + Environment.NewLine);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        /// <summary>Moves a full log to name.1 (older backups move up, the last one is dropped).</summary>
        private void RollOver()
        {
            FileInfo objLog = new FileInfo(m_strLogFilePath);
            // A limit of zero or less turns rollover off. With a 1000-byte limit, a file of
            // exactly 1000 bytes is rolled.
            if (!objLog.Exists || m_srtExceptionInfo.intSizeOfBackups <= 0 || objLog.Length < m_srtExceptionInfo.intSizeOfBackups)
            {
                return;
            }
            // Even a backup count of zero or less keeps one backup.
            int nBackups = Math.Max(m_srtExceptionInfo.intNoOfBackups, 1);
            string strOldest = m_strLogFilePath + "." + nBackups;
            if (File.Exists(strOldest))
            {
                File.Delete(strOldest);
            }
            // Working from the highest number down frees each target before a file moves onto it,
            // since File.Move fails when the target exists. With three backups: .3 is deleted, .2
            // moves to .3, .1 to .2, then the log to .1.
            for (int i = nBackups - 1; i >= 1; i--)
            {
                if (File.Exists(m_strLogFilePath + "." + i))
                {
                    File.Move(m_strLogFilePath + "." + i, m_strLogFilePath + "." + (i + 1));
                }
            }
            File.Move(m_strLogFilePath, m_strLogFilePath + ".1");
        }

        private void SendToLogServer(string strLine)
        {
            // The server is used only when both an address and a positive port are set.
            if (string.IsNullOrEmpty(m_srtExceptionInfo.strIPAddress) || m_srtExceptionInfo.intPort <= 0)
            {
                return;
            }
            try
            {
                // A new client sends one datagram per line without waiting for a reply. An
                // unresolvable host or a send error raises SocketException, which is dropped.
                using (UdpClient objClient = new UdpClient())
                {
                    byte[] arrData = Encoding.UTF8.GetBytes(strLine);
                    objClient.Send(arrData, arrData.Length, m_srtExceptionInfo.strIPAddress, m_srtExceptionInfo.intPort);
                }
            }
            catch (SocketException)
            {
            }
        }
    }
}
