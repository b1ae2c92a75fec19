/*
 * Wraps the CrypKey library in a lazily created single instance that starts the licence engine,
 * reads the current authorization and exposes its type, counts, level, site code and display text
 * as properties. InitialiseManager must run first, because it opens the licence for the executable
 * in the startup folder. GetAuthorization then fills the licence state, and ValidateLicence,
 * KillLicence, TransferIn and TransferOut each refresh that state through it after a successful
 * library call. The public methods catch exceptions and turn failures and success notices into
 * text in one shared queue, which the Messages property formats and empties on read.
 * UnInitialiseManager ends the library session and drops the library object.
 */
using System;
using CrypKey;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;

namespace Honeywell.DORVEREX.Licence
{
    // Denotes to the type of the Licence.

    public enum LicenceLevel
    {
        /// <summary>
        /// GetAuthorization casts the library's level number straight into this enum, so a number
        /// other than 0 or 1 is stored unchanged.
        /// </summary>
        Default = 0,
        Administrator = 1             
    }

    /// <summary>
    /// GetAuthorization casts the library's licence type number to this enum, so the numbering of
    /// the first three members must line up with the library's.
    /// </summary>
    public enum LicenceType
    {
        UnLimited = 0,                	//No Limitation for the period or no of Uses
        DaysLimited,                  	// Licence Restriction in No of Days
        RunLimited,                     // Licence Restriction in No of Running
        NoLicence,                      // Value for default case if licence is not applicable
        UnKnown = 99                	//To denote no licene file(or daemon not running) and cx29klib calls failed
    }

    public class LicenceManager
    {
        // The private instance of the class variable, that holds the singleton object till the application exits
        #region Private_Variables
        private bool m_isAuthorized = false;
        /// <summary>
        /// Library handle; UnInitialiseManager sets it to null and nothing recreates it, so later
        /// library calls on this instance raise exceptions that the callers catch and queue.
        /// </summary>
        private CrypKeyNET2 m_objCrypKey;
        private string m_strSiteCode;

        /// <summary>
        /// Shared queue of error and success text from every operation; it is emptied only by
        /// reading Messages or by a failed UnInitialiseManager.
        /// </summary>
        private List<string> m_listErrorMsgs;
        private string m_strLicenceText;
        private LicenceType m_LicenceType;
        /// <summary>
        /// Allowed and used counts: days for DaysLimited, runs for RunLimited, and -1 for
        /// UnLimited.
        /// </summary>
        private int m_iAllowed;
        private int m_iUsed;
        private LicenceLevel m_Licencelevel;
        /// <summary>
        /// Name passed to InitialiseManager; CleanupFiles derives the base name of the transfer
        /// files from it.
        /// </summary>
        private string m_strExeName = null;
        private LicenceFeatures m_objFeatures;
        private static LicenceManager m_objInstance;
        /// <summary>
        /// True only after InitialiseManager succeeds, and false again after UnInitialiseManager.
        /// </summary>
        private bool m_isInitialized = false;
        #endregion Private_Variables

        #region Constructor_Destructor
        /// <summary>
        /// LicenceManager Constructor
        /// </summary>
        private LicenceManager()
        {
            m_objCrypKey = new CrypKeyNET2();
            m_listErrorMsgs = new List<string>();
            // The type stays UnKnown until GetAuthorization classifies it.
            m_LicenceType = LicenceType.UnKnown;
            m_Licencelevel = LicenceLevel.Default;
            m_objFeatures = new LicenceFeatures();
        }

        /// <summary>
        /// LicenceManager Destructor
        /// </summary>
        ~LicenceManager()
        {
            // Ends the library session if UnInitialiseManager was never called; the error is
            // queued rather than thrown, because an unhandled exception in a finalizer ends the
            // process.
            try
            {
                //To call EndCrypKey() in case the CrypKeyNET2 class was not disposed earlier
                if (m_objCrypKey != null)
                    m_objCrypKey.EndCrypKey();
            }
            catch (Exception e)
            {
                m_listErrorMsgs.Add(LicenceStrings.LICENCE_UNINITIALIZE + e.Message);
            }

        }
        #endregion Constructor_Destructor
        #region Properties

        /// <summary>
        /// This property gets the valid instance of this class 
        /// </summary>
        public static LicenceManager Instance
        {
            get
            {
                // Created on first access and kept for the life of the process.
                if (m_objInstance == null)
                    m_objInstance = new LicenceManager();
                return m_objInstance;
            }
        }

        /// <summary>
        /// This returns the flag indicating whether licence check is required or not
        /// </summary>
        public LicenceLevel Level
        {
            get
            {
                return m_Licencelevel;
            }
        }

        /// <summary>
        /// This returns the friendly string pertaining to Licence's type and status.
        /// Using this method a contextual message string can be constructed at the 
        /// caller end with any service record detail.
        /// </summary>
        public string Text
        {
            get
            {
                return m_strLicenceText;
            }
        }

        /// <summary>
        /// This gets the type value of the current licence
        /// </summary>
        public LicenceType LicenceType
        {
            get
            {
                return m_LicenceType;
            }
        }

        /// <summary>
        /// This gets the value of the current licence pertaining to the number allowed for the implemented Licence type
        /// </summary>
        public int Allowed
        {
            get
            {
                return m_iAllowed;
            }
        }

        /// <summary>
        /// This gets the value of the current licence pertaining to the number already utilized.
        /// </summary>
        public int Used
        {
            get
            {
                return m_iUsed;
            }
        }

        /// <summary>
        /// Flag indicating whether a valid authorization granted or not.
        /// </summary>
        public bool IsSiteAuthorized
        {
            get
            {
                return m_isAuthorized;
            }
        }

        /// <summary>
        /// Gets the site code pertaining to this machine and current licence registered
        /// </summary>
        public string SiteCode
        {
            get
            {
                return m_strSiteCode;
            }
        }

        public bool IsInitialized
        {
            get
            {
                return m_isInitialized;
            }

        }

        public string Messages
        {
            get
            {
                // Each queued message ends with "\n", and a numbered prefix is added only when
                // there are two or more; for example ["A","B"] gives "1. A\n2. B\n", ["A"] gives
                // "A\n", and an empty queue gives an empty string.
                string strRtnVal = string.Empty;
                if (m_listErrorMsgs.Count > 0)
                {
                    string[] lstMsgs = m_listErrorMsgs.ToArray();
                    for (int i = 0; i < m_listErrorMsgs.Count; i++)
                    {
                        strRtnVal = strRtnVal + (m_listErrorMsgs.Count >= 2 ? (i + 1) + ". " : "")
                            + lstMsgs[i] + "\n";
                    }
                    // Reading clears the queue, so each message is returned only once.
                    m_listErrorMsgs.Clear();
                }
                return strRtnVal;
            }
        }

        public LicenceFeatures Features
        {
            get
            {
                return m_objFeatures;
            }
        }

        #endregion Properties

        public bool UnInitialiseManager()
        {
            bool blnRtnVal = false;
            try
            {
                //To call EndCrypKey() in case the CrypKeyNET2 class was not disposed earlier
                if (m_objCrypKey != null)
                    m_objCrypKey.EndCrypKey();
                // After this, the instance cannot call the library again, because no method
                // creates a new handle.
                m_objCrypKey = null;
                m_isInitialized = false;
                m_isAuthorized = false;
                m_strSiteCode = null;
                // Only the text is reset; LicenceType, Level, Allowed and Used keep their last
                // values.
                m_strLicenceText = LicenceStrings.NOTAUTHORIZED;
                blnRtnVal = true;
            }
            catch (Exception e)
            {
                // The queue is cleared so that this error replaces any earlier messages.
                m_listErrorMsgs.Clear();
                m_listErrorMsgs.Add(LicenceStrings.LICENCE_UNINITIALIZE + e.Message);
            }
            return blnRtnVal;
        }
        /// <summary>
        /// This method Initialises the Licence Manager and validates the current Licence by calling 
        /// methods in the CrypKey(CrupKey32) library. It then populates the properties that the above 
        /// group of Properties use to give out current licence values.
        /// </summary>
        /// <returns>True on Success, else false</returns>
        public bool InitialiseManager(string executablename, string masterkey, string userkey)
        {
            bool blnRtnVal = false;
            try
            {
                m_strExeName = executablename;
                int liRetVal = 0;
                // The licence is tied to the executable in the startup folder; for example
                // "C:\App" and "tool.exe" give "C:\App\tool.exe".
                string strExePath = Application.StartupPath;
                string strFullPath = strExePath + "\\" + m_strExeName;
                liRetVal = m_objCrypKey.InitCrypKey(strFullPath, masterkey, userkey, 0, 300);

                if (liRetVal == Constants.INT_OK)
                {
                    // The site code is read only after initialisation succeeds; failing to read it
                    // is queued but does not make initialisation fail.
                    int iResult = m_objCrypKey.GetSiteCode(ref m_strSiteCode);
                    if (iResult != Constants.INT_OK)
                    {
                        string strExpRslt = m_objCrypKey.ExplainErr(CrypKeyNET2.CKExplainEnum.Exp_GetSiteCode, iResult);
                        m_listErrorMsgs.Add(strExpRslt);
                    }
                    blnRtnVal = true;
                }
                else
                {
                    m_listErrorMsgs.Add(m_objCrypKey.ExplainErr(CrypKeyNET2.CKExplainEnum.Exp_InitCrypKey, liRetVal));
                }
            }
            catch (Exception e)
            {
                blnRtnVal = false;
                m_listErrorMsgs.Add(e.Message);
            }
            // IsInitialized mirrors the outcome, including false when an exception was caught.
            m_isInitialized = blnRtnVal;
            return blnRtnVal;
        }

        public void GetAuthorization()
        {
            try
            {
                int iLevel = 0;
                // The level is stored from the library's output before the result code is checked,
                // so it is updated even when authorization fails.
                int iRtnVal = m_objCrypKey.GetAuthorization(ref iLevel, 1);
                m_Licencelevel = (LicenceLevel)iLevel;
                if (iRtnVal == Constants.INT_OK)
                {
                    #region StringFormationCode
                    // Only the three limited or unlimited cases mark the site authorized, and each
                    // one sets its own text and counts.
                    LicenceType Ltype = (LicenceType)m_objCrypKey.Get1RestInfo(CrypKeyNET2.CKWhichEnum.LicenseType);
                    switch (Ltype)
                    {
                        case LicenceType.UnLimited:
                            m_strLicenceText = LicenceStrings.UNLIMITED_AUTHORIZATION;
                            m_LicenceType = Ltype;	//To take care of this value when count is zero, indicating a dir transfer
                            m_iAllowed = -1;		//Unnecessary, but to do clean programming
                            m_iUsed = -1;		//Unnecessary, but to do clean programming
                            m_isAuthorized = true;
                            break;
                        case LicenceType.DaysLimited:
                            // Reads the day limit and the days used; for example 5 of 30 gives
                            // text built as prefix + 5 + days-out-of text + 30 + days text.
                            m_iAllowed = m_objCrypKey.Get1RestInfo(CrypKeyNET2.CKWhichEnum.LicenseCount);
                            m_iUsed = m_objCrypKey.Get1RestInfo(CrypKeyNET2.CKWhichEnum.LicenseRun);
                            m_strLicenceText = LicenceStrings.CURRENT_LICENCE_USED + m_iUsed + LicenceStrings.DAYS_OUT_OF + m_iAllowed + LicenceStrings.DAYS;
                            m_LicenceType = Ltype;
                            m_isAuthorized = true;
                            break;
                        case LicenceType.RunLimited:
                            // The same two library fields hold the run limit and the runs used for
                            // a run-limited licence.
                            m_iAllowed = m_objCrypKey.Get1RestInfo(CrypKeyNET2.CKWhichEnum.LicenseCount);
                            m_iUsed = m_objCrypKey.Get1RestInfo(CrypKeyNET2.CKWhichEnum.LicenseRun);
                            m_strLicenceText = LicenceStrings.CURRENT_LICENCE_USED + m_iUsed + LicenceStrings.TIMES_OUT_OF + m_iAllowed + LicenceStrings.ALLOWED;
                            m_LicenceType = Ltype;
                            m_isAuthorized = true;
                            break;
                        // An unrecognised type clears authorization but keeps the text, Allowed
                        // and Used from the previous call.
                        default:
                            m_LicenceType = LicenceType.UnKnown;
                            m_isAuthorized = false;
                            break;
                    }

                    // The constructor always creates the features object, so the else branch is
                    // normally taken and the object is reused with the new level.
                    if (m_objFeatures == null)
                    {
                        m_objFeatures = new LicenceFeatures(m_Licencelevel);
                    }
                    else
                    {
                        m_objFeatures.SetLicenceLevel(m_Licencelevel);
                    }

                    #endregion StringFormationCode
                }
                else
                {
                    // A failed authorization call gives NoLicence, which is kept apart from
                    // UnKnown, the value for an unrecognised type or a licence that has not been
                    // checked yet.
                    m_isAuthorized = false;
                    m_LicenceType = LicenceType.NoLicence;
                    m_strLicenceText = LicenceStrings.NOTAUTHORIZED;
                    m_listErrorMsgs.Add(m_objCrypKey.ExplainErr(CrypKeyNET2.CKExplainEnum.Exp_GetAuthorization, iRtnVal));
                }
            }
            catch (Exception e)
            {
                // The exception path clears authorization but leaves LicenceType, Allowed and Used
                // unchanged.
                m_isAuthorized = false;
                m_strLicenceText = LicenceStrings.NOTAUTHORIZED;
                m_listErrorMsgs.Add(e.Message);
            }
        }

        public bool ValidateLicence(string strSiteKey)
        {
            bool blRetval = false;
            try
            {
                // A null or empty key is rejected before any library call, and only a message is
                // queued.
                if ((strSiteKey != string.Empty) && (strSiteKey != null))
                {
                    int iRetval = m_objCrypKey.SaveSiteKey(strSiteKey);
                    if (iRetval == Constants.INT_OK)
                    {
                        // After the key is saved, the site code is re-read and the authorization
                        // state is refreshed. The method returns true whatever GetAuthorization
                        // finds, so callers should check IsSiteAuthorized.
                        m_strSiteCode = m_objCrypKey.GetSiteCode2();
                        m_listErrorMsgs.Add(LicenceStrings.LICENCE_INSTALL);
                        GetAuthorization();
                        blRetval = true;
                    }
                    else
                    {
                        string strExpErr = m_objCrypKey.ExplainErr(CrypKeyNET2.CKExplainEnum.Exp_SaveSiteKey, iRetval);
                        m_listErrorMsgs.Add(strExpErr);
                    }
                }
                else
                {
                    m_listErrorMsgs.Add(LicenceStrings.INVALID_SITEKEY);
                }
            }
            catch (Exception e)
            {
                m_listErrorMsgs.Add(e.Message);
            }
            return blRetval;
        }

        public bool KillLicence(ref string strKillCode)
        {
            bool blRetval = false;
            try
            {
                // The library fills strKillCode through the ref argument, and the caller receives
                // it. The literal 0 matches Constants.INT_OK.
                int iRetval = m_objCrypKey.KillLicense(ref strKillCode);
                if (iRetval == 0)
                {
                    m_listErrorMsgs.Add(LicenceStrings.KILL_SUCCESS);
                    // Re-reads the site code and refreshes the authorization state, so the
                    // properties reflect the licence after it has been killed.
                    m_strSiteCode = m_objCrypKey.GetSiteCode2();
                    GetAuthorization();
                    blRetval = true;
                }
                else
                {
                    string strExpErr = m_objCrypKey.ExplainErr(CrypKeyNET2.CKExplainEnum.Exp_KillLicense, iRetval);
                    m_listErrorMsgs.Add(strExpErr);
                }
            }
            catch (Exception e)
            {
                m_listErrorMsgs.Add(e.Message);
            }
            return blRetval;
        }

        public bool RegisterForTransfer(string strDirPath)
        {
            bool blRetval = false;
            try
            {
                String appdir = Application.StartupPath;
                // Old transfer files are deleted first. CleanupFiles queues its own errors instead
                // of throwing, so registration still goes ahead when a delete fails.
                CleanupFiles(strDirPath, appdir);
                int iRetval = m_objCrypKey.RegisterTransfer(strDirPath);
                if (iRetval == 0)
                {
                    // Registering does not refresh the authorization state, unlike the other
                    // transfer operations.
                    m_listErrorMsgs.Add(LicenceStrings.REGISTER_SUCCESS);
                    m_listErrorMsgs.Add(LicenceStrings.DIRECTORY + strDirPath);
                    blRetval = true;
                }
                else
                {
                    string strExpErr = m_objCrypKey.ExplainErr(CrypKeyNET2.CKExplainEnum.Exp_RegisterTransfer, iRetval);
                    m_listErrorMsgs.Add(strExpErr);
                }
            }
            catch (Exception e)
            {
                m_listErrorMsgs.Add(e.Message);
            }
            return blRetval;
        }

        public bool TransferIn(string strDirPath)
        {
            bool blRetval = false;
            try
            {
                int iRetval = m_objCrypKey.TransferIn(strDirPath);
                if (iRetval == 0)
                {
                    // A licence moved in from the directory changes the site code and
                    // authorization, so both are read again.
                    m_strSiteCode = m_objCrypKey.GetSiteCode2();
                    m_listErrorMsgs.Add(LicenceStrings.TRANSFERIN_SUCCESS);
                    m_listErrorMsgs.Add(LicenceStrings.DIRECTORY + strDirPath);
                    GetAuthorization();
                    blRetval = true;
                }
                else
                {
                    string strExpErr = m_objCrypKey.ExplainErr(CrypKeyNET2.CKExplainEnum.Exp_TransferIn, iRetval);
                    m_listErrorMsgs.Add(strExpErr);
                }
            }
            catch (Exception e)
            {
                m_listErrorMsgs.Add(e.Message);
            }
            return blRetval;
        }

        public bool TransferOut(string strDirPath, ref string strKillCode)
        {
            bool blRetval = false;
            try
            {
                int iRetval = m_objCrypKey.TransferOut(strDirPath);
                if (iRetval == 0)
                {
                    // Authorization is re-read after the transfer out, and the local licence is
                    // killed only if it still reports as authorized; the kill code goes back
                    // through strKillCode.
                    GetAuthorization();
                    // A failed kill does not change the return value. Its messages are queued
                    // before the transfer-out notices.
                    if (m_isAuthorized) KillLicence(ref strKillCode);
                    m_listErrorMsgs.Add(LicenceStrings.TRANSFEROUT_SUCCESS);
                    m_listErrorMsgs.Add(LicenceStrings.DIRECTORY + strDirPath);
                    blRetval = true;
                }
                else
                {
                    string strExpErr = m_objCrypKey.ExplainErr(CrypKeyNET2.CKExplainEnum.Exp_TransferOut, iRetval);
                    m_listErrorMsgs.Add(strExpErr);
                }
            }
            catch (Exception e)
            {
                m_listErrorMsgs.Add(e.Message);
            }
            return blRetval;
        }

        private void CleanupFiles(string xferdir, string appdir)
        {
            try
            {
                char[] splitchar = { '.' };
                // Drops only the last extension: "my.app.exe" splits into ["my","app","exe"] and
                // rebuilds as "my.app". A name without a dot gives one part and nothing is
                // deleted. Because empty parts are removed, "a..exe" becomes "a".
                string[] exedir = m_strExeName.Split(splitchar,
                                                    StringSplitOptions.RemoveEmptyEntries);
                // If InitialiseManager has not set the name, Split throws on null and the error is
                // queued.
                if (exedir.Length > 1)
                {
                    string exname = exedir[0];
                    for (int i = 1; i < (exedir.Length - 1); i++)
                    {
                        exname = exname + splitchar[0] + exedir[i];
                    }

                    // The transfer files are deleted from the transfer directory and the .reg file
                    // from the application folder. File.Delete does not fail for a missing file,
                    // but any other failure stops the remaining deletes.
                    File.Delete(xferdir + @"\" + exname + "._eg");
                    File.Delete(xferdir + @"\" + exname + "._ey");
                    File.Delete(xferdir + @"\" + exname + "._st");
                    File.Delete(appdir + @"\" + exname + ".reg");
                }
            }
            catch (Exception e)
            {
                m_listErrorMsgs.Add(e.Message);
            }
        }

    }
}
