/*
 * Writes timestamped, level-filtered log lines to HMLog.txt in a fixed directory through one
 * shared trace listener, and rotates that file when it grows past a size limit. GetInstance
 * creates the single instance, the first LogMsg call opens the file through InitLogManager, and
 * each line then goes through WriteLine, which checks the stream position before writing. On
 * rotation the active file is renamed with a counter and a timestamp. Once the slot index has
 * wrapped, each later rotation deletes the HMLog file with the oldest last-write time. Open
 * streams live in two parallel arrays indexed by m_nCurrent.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace LogManager
{
    /// <summary>
    /// LogMsg compares these values with &lt;=, so their order (ERROR lowest, then WARNING, then
    /// DEBUG) decides what gets filtered.
    /// </summary>
    public enum eILOG_LEVEL
        {
            ERROR,
            WARNING,
            DEBUG
        };

    public class CLogManager :  TextWriterTraceListener
    {
        eILOG_LEVEL m_enLogLevel;
        /// <summary>
        /// The limit is compared with the stream position before a line is written, so a file can
        /// pass it by up to one line: at 2990 bytes a 50-byte line is still written, and the next
        /// call rotates.
        /// </summary>
        int m_nMaxFileLength;
        /// <summary>
        /// Slot index into m_fsLog and m_swLog, cycling from 0 to m_nNumOfBackUps - 1.
        /// </summary>
        int m_nCurrent;
        int m_nNumOfBackUps;
        FileStream[]        m_fsLog;
        StreamWriter[]      m_swLog;
        string              m_szFilePathName;
        bool                m_bFileLoggingInProgress;
        /// <summary>
        /// Incremented for each backup name and never reset, so backup names differ even when two
        /// timestamps match.
        /// </summary>
        int                 m_nUsedFileCount ;
        /// <summary>
        /// Set on the first wrap of m_nCurrent and never cleared, so from then on every rotation
        /// deletes one file.
        /// </summary>
        bool                m_bIsToBeRemoved;
        bool                m_bIsLoggingEnabled;
        static          CLogManager m_objLog;

        /// <summary>
        /// Closes whatever file and writer streams are still held in the slots.
        /// </summary>
        ~CLogManager()
        {
            int nCount = 0;
            for( nCount = 0 ; nCount < m_fsLog.Length ; nCount ++)
            {
                if( null != m_fsLog[nCount] )
                {
                    m_fsLog[nCount].Close();
                    m_fsLog[nCount] = null;
                }
            }
            for( nCount = 0 ; nCount < m_swLog.Length ; nCount ++)
            {
                if( null != m_swLog[nCount] )
                {
                    m_swLog[nCount].Close();
                    m_swLog[nCount] = null;
                }
            }
        }
        /// <summary>
        /// Defaults are two slots, a 3000-byte limit, the root of drive C and the DEBUG threshold.
        /// </summary>
        private CLogManager() 
        {
            m_nNumOfBackUps = 2;
            m_nMaxFileLength = 3000;
            m_szFilePathName = "C:\\";
            m_enLogLevel = eILOG_LEVEL.DEBUG;
            m_bIsLoggingEnabled = true;
            m_fsLog = new FileStream[m_nNumOfBackUps];
            m_swLog = new StreamWriter[m_nNumOfBackUps];
            m_nCurrent = 0;
            m_nUsedFileCount = 0;
            m_bIsToBeRemoved = false;
            m_bFileLoggingInProgress = false;
        }
        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static CLogManager GetInstance() 
        {
            if( null == m_objLog )
            {
                m_objLog = new CLogManager();
            }
            return m_objLog;
        }

        /// <summary>
        /// The counter is raised first, so the first backup is named HMLog1_; characters such as
        /// ':' in a time like 10:05:07 become '_', giving 10_05_07.
        /// </summary>
        protected string FormFileName()
        {
            m_nUsedFileCount++;
            string szToRet;
            szToRet = System.DateTime.Now.ToString();

            szToRet = szToRet.Replace(':','_');
            szToRet = szToRet.Replace('/','_');
            szToRet = szToRet.Replace(' ','_');
            szToRet = szToRet + ".txt";
            szToRet = m_szFilePathName + "\\HMLog" + m_nUsedFileCount.ToString() + "_" +szToRet ;
            return szToRet;
        }
        /// <summary>
        /// Opens HMLog.txt at its end so existing content is kept, and lets other processes read it
        /// while it is open.
        /// </summary>
        protected bool InitLogManager()
        {
            Directory.CreateDirectory(m_szFilePathName) ;
            string szFullPath;
            szFullPath = m_szFilePathName + "\\HMLog.txt" ;

            m_fsLog[m_nCurrent] = new FileStream(szFullPath, FileMode.OpenOrCreate, 
                FileAccess.ReadWrite, FileShare.Read);
            m_fsLog[m_nCurrent].Seek(0, SeekOrigin.End);

            m_swLog[m_nCurrent] = new StreamWriter(m_fsLog[m_nCurrent]);

            // Setting the base listener's Writer makes the inherited members write to the same
            // stream.
            Writer     = m_swLog[m_nCurrent];

            m_bFileLoggingInProgress = true;
            return true;
        }
        public bool LogMsg(string szMsg,eILOG_LEVEL enLogLevel)
        {
            bool bRetVal = false;
            // The file is opened on the first message rather than at construction.
            if( ! m_bFileLoggingInProgress )
            {
                InitLogManager();
            }
            // DEBUG messages always pass. Any other level passes when it is as severe as
            // m_enLogLevel or more (ERROR before WARNING before DEBUG).
            if( eILOG_LEVEL.DEBUG == enLogLevel )
            {
                bRetVal = true;
            }
            else if( enLogLevel <= m_enLogLevel )
            {
                bRetVal = true;
            }
            if( bRetVal == true )
                WriteLine( DateTime.Now.ToString() + "  " + szMsg );

            return bRetVal;
        }
        public override void WriteLine(string message)
        {
            try{
                // Flushing after every line keeps Position equal to the bytes already written,
                // which this size check relies on.
                if( m_fsLog[m_nCurrent].Position > m_nMaxFileLength )
                {
                    m_swLog[m_nCurrent].Close();
                    m_fsLog[m_nCurrent].Close();

                    m_swLog[m_nCurrent] = null;
                    m_fsLog[m_nCurrent] = null;

                    // The active file is renamed before the index moves, so HMLog.txt is free to
                    // be created again below.
                    System.IO.File.Move(m_szFilePathName+"\\HMLog.txt",FormFileName());
                    m_nCurrent ++;
                    string[] files = Directory.GetFiles(m_szFilePathName,"*HMLog*");
                    // With two slots, the first rotation moves m_nCurrent to 1; the second makes
                    // it 2, which wraps to 0 and turns on removal.
                    if(m_nCurrent > (m_nNumOfBackUps - 1))
                    {
                        m_nCurrent = 0;
                        m_bIsToBeRemoved = true;
                    }
                    int nCnt = 0;
                    if( m_bIsToBeRemoved )
                    {
                        string[] FileList = System.IO.Directory.GetFiles(m_szFilePathName,"*HMLog*");
                        Console.WriteLine("\nNumber of files :  " + FileList.Length.ToString());
                        if( FileList.Length > 0 )
                        {
                            // Linear scan for the earliest last-write time; on a tie the earlier
                            // entry in the list is kept.
                            DateTime OldFileTime = System.IO.File.GetLastWriteTime(FileList[0]);
                            string OldFileName =  FileList[0];
                            Console.WriteLine("\nOldest 1 File Name :  " + OldFileName );
                            for( nCnt = 1 ; nCnt < FileList.Length ; nCnt++ )
                            {
                                DateTime NewFileTime = System.IO.File.GetLastWriteTime(FileList[nCnt]);
                                if( DateTime.Compare(NewFileTime,OldFileTime) < 0 )
                                {
                                    Console.WriteLine("\nChanging the old file name");
                                    OldFileTime = NewFileTime;
                                    OldFileName = FileList[nCnt];
                                }
                            }
                            Console.WriteLine("\nOldest 2 File Name :  " + OldFileName );
                            if(null != OldFileName)
                            {
                                System.IO.File.Delete(OldFileName);
                            }
                        }
                    }
                    string file;
                    file = m_szFilePathName+"\\HMLog.txt" ;
                    // Creates a new, empty HMLog.txt in the current slot and points Writer at it.
                    m_fsLog[m_nCurrent] = new FileStream(file, FileMode.OpenOrCreate,FileAccess.ReadWrite, FileShare.Read);
                    m_swLog[m_nCurrent] = new StreamWriter(m_fsLog[m_nCurrent]);

                    Writer = m_swLog[m_nCurrent];
                }
                this.Writer.WriteLine(message);
                this.Writer.Flush();
            }
            catch ( Exception )
            {
                // On any failure the current slot is closed and set to null, and the message is
                // not written.
                if( null != m_fsLog[m_nCurrent] )
                {
                    m_fsLog[m_nCurrent].Close();
                    m_swLog[m_nCurrent].Close();
                    m_swLog[m_nCurrent] = null;
                    m_fsLog[m_nCurrent] = null;
                }
            }
        }
    }
}
