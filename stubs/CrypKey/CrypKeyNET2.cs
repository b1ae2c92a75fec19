// Stand-in for the CrypKey licence library (class CrypKeyNET2), which is Windows-only and not to be had.
// It keeps a session (InitCrypKey .. EndCrypKey) and computes this machine's site code, but holds no
// licence and accepts no site key: authorization, site keys, kill and transfers are always refused.
using System;

namespace CrypKey
{
    public class CrypKeyNET2
    {
        public enum CKExplainEnum
        {
            Exp_InitCrypKey,
            Exp_GetSiteCode,
            Exp_GetAuthorization,
            Exp_SaveSiteKey,
            Exp_KillLicense,
            Exp_RegisterTransfer,
            Exp_TransferIn,
            Exp_TransferOut
        }

        public enum CKWhichEnum
        {
            LicenseType,
            LicenseCount,
            LicenseRun
        }

        // Result codes: 0 is success, as the library's callers expect.
        private const int OK = 0;
        private const int NOT_INITIALIZED = -1;
        private const int FILE_NOT_FOUND = -2;
        private const int NO_LICENCE = -3;
        private const int INVALID_SITE_KEY = -4;
        private const int BAD_DIRECTORY = -5;

        private string m_strFile;

        public int InitCrypKey(string strFile, string strMasterKey, string strUserKey, int iAllowFloppy, int iNetworkMaxCheckTime)
        {
            m_strFile = null;
            if (string.IsNullOrEmpty(strMasterKey) || string.IsNullOrEmpty(strUserKey) || !System.IO.File.Exists(strFile.Replace('\\', System.IO.Path.DirectorySeparatorChar)))
            {
                return FILE_NOT_FOUND;
            }
            m_strFile = strFile;
            return OK;
        }

        public void EndCrypKey()
        {
            m_strFile = null;
        }

        /// <summary>
        /// The site code of this machine and protected file (what a licence admin would need to issue a key).
        /// </summary>
        public int GetSiteCode(ref string strSiteCode)
        {
            if (m_strFile == null)
            {
                return NOT_INITIALIZED;
            }
            strSiteCode = GetSiteCode2();
            return OK;
        }

        public string GetSiteCode2()
        {
            if (m_strFile == null)
            {
                return null;
            }
            uint uiHash = 2166136261;
            foreach (char c in Environment.MachineName + "|" + m_strFile)
            {
                uiHash = (uiHash ^ c) * 16777619;
            }
            return uiHash.ToString("X8");
        }

        /// <summary>
        /// No licence is held: always refused, level 0.
        /// </summary>
        public int GetAuthorization(ref int iLevel, int iUseUp)
        {
            iLevel = 0;
            return m_strFile == null ? NOT_INITIALIZED : NO_LICENCE;
        }

        public int Get1RestInfo(CKWhichEnum enWhich)
        {
            return 0;
        }

        /// <summary>
        /// No site key is ever valid here.
        /// </summary>
        public int SaveSiteKey(string strSiteKey)
        {
            return m_strFile == null ? NOT_INITIALIZED : INVALID_SITE_KEY;
        }

        public int KillLicense(ref string strKillCode)
        {
            strKillCode = null;
            return m_strFile == null ? NOT_INITIALIZED : NO_LICENCE;
        }

        public int RegisterTransfer(string strDirPath)
        {
            return Transfer(strDirPath);
        }

        public int TransferIn(string strDirPath)
        {
            return Transfer(strDirPath);
        }

        public int TransferOut(string strDirPath)
        {
            return Transfer(strDirPath);
        }

        private int Transfer(string strDirPath)
        {
            if (m_strFile == null)
            {
                return NOT_INITIALIZED;
            }
            if (string.IsNullOrEmpty(strDirPath) || !System.IO.Directory.Exists(strDirPath))
            {
                return BAD_DIRECTORY;
            }
            return NO_LICENCE;
        }

        public string ExplainErr(CKExplainEnum enFunction, int iError)
        {
            string strText;
            switch (iError)
            {
                case OK: strText = "No error"; break;
                case NOT_INITIALIZED: strText = "The licence library is not initialised"; break;
                case FILE_NOT_FOUND: strText = "The protected file or the keys are not valid"; break;
                case NO_LICENCE: strText = "No licence is installed on this site"; break;
                case INVALID_SITE_KEY: strText = "The site key is not valid for this site"; break;
                case BAD_DIRECTORY: strText = "The transfer directory does not exist"; break;
                default: strText = "Unknown error"; break;
            }
            return enFunction.ToString().Substring(4) + ": " + strText + " (" + iError + ")";
        }
    }
}
