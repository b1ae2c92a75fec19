using System;
using System.IO;

namespace CADWPFAdapter
{
    /// <summary>
    /// Represents the type of log.
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// Information message.
        /// </summary>
        INFO = 0,

        /// <summary>
        /// Tracing message.
        /// </summary>
        TRACE = 1,

        /// <summary>
        /// Error message.
        /// </summary>
        ERROR = 2,

        /// <summary>
        /// Warning message.
        /// </summary>
        WARNING = 3,
    }

    /// <summary>
    /// Class providing the logging utility.
    /// </summary>
    public class Logger
    {
        #region [ Declarations ]

        /// <summary>
        /// Temp folder.
        /// </summary>
        internal const string TEMPFOLDER = "Temp";

        /// <summary>
        /// Path separator.
        /// </summary>
        internal const string SLASH = "\\";

        /// <summary>
        /// Log file prefix.
        /// </summary>
        internal const string LOGFILEPREFIX = "CADAdapter_";

        /// <summary>
        /// Log file extension.
        /// </summary>
        internal const string LOGEXTN = ".log";

        /// <summary>
        /// Path of log file.
        /// </summary>
        private static string LogFilePath;

        /// <summary>
        /// Stores log file is created or not.
        /// </summary>
        private static bool LogFileCreated;

        #endregion [ Declarations ]

        #region [ Constructors ]
        /// <summary>
        /// Static constructors.
        /// </summary>
        static Logger()
        {
            // Stays false unless the file is actually created, and WriteLog checks it, so logging
            // becomes a no-op when the system drive is not writable.
            LogFileCreated = false;
            // Any failure here (no rights, bad path, name clash) is swallowed, because an
            // exception escaping a static constructor would make every later use of Logger throw
            // TypeInitializationException.
            try
            {
                // Format of date string to be included in log file name.
                string DateString = string.Format("{0:MM-dd-yyyy-HH-mm-ss}", DateTime.Now);

                // Format the full path of the drive where OS is installed.
                string DriveName = new DirectoryInfo(Environment.SystemDirectory).Root.ToString();

                // Compute file name.
                string FileName = TEMPFOLDER + SLASH + LOGFILEPREFIX + DateString + LOGEXTN;

                // Check existence of "TEMP" folder on the OS installed drive.
                if (Directory.Exists(Path.Combine(DriveName, TEMPFOLDER)) == false)
                {
                    // Log file is to be created without the "TEMP" directory.
                    FileName = LOGFILEPREFIX + DateString + LOGEXTN;
                }

                // Compute the full path of the log file.
                LogFilePath = Path.Combine(DriveName, FileName);

                // Create log file.
                FileStream LogFile = new FileStream(LogFilePath, FileMode.CreateNew);
                // Set before Close so a created file counts as usable even if closing fails; the
                // catch would still reset it to false.
                LogFileCreated = true;

                // Close the file.
                LogFile.Close();
            }
            catch
            {
                // Silenty ignore the error.
                LogFileCreated = false;
            }
        }
        #endregion [ Constructors ]

        #region [ Public Members ]

        /// <summary>
        /// Function to build the log message with the specified properties and write it to the current log file.
        /// </summary>
        /// <param name="LogType">Type of log.</param>
        /// <param name="Message">Message to be logged.</param>
        public static void WriteLog(LogType LogType, string Message)
        {
            // Null messages are dropped instead of written as blank lines, and nothing is written
            // when creation failed. Each call opens and closes the file, so a message is on disk
            // once the call returns. Concurrent calls are not serialised, so writes from several
            // threads can collide.
            if ((LogFileCreated == true) && (Message != null))
            {
                // Format of date string to be included in log message.
                string DateString = string.Format("{0:MM-dd-yyyy-HH-mm-ss}", DateTime.Now);

                // Format of log message to be included in the log file.
                string LogMessage = string.Format("{0} | {1} | {2} \r\n", DateString, LogType.ToString(), Message);

                // Write the log message
                File.AppendAllText(LogFilePath, LogMessage);
            }
        }

        #endregion [ Public Members ]
    }//eo Logger class
}//eo namespace CADWPFAdapter
