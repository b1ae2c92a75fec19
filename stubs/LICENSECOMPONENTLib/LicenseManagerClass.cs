// Stand-in for the COM licence component LICENSECOMPONENTLib.LicenseManagerClass, which is Windows-only and
// not to be had. It initialises, reports that no licence is active, writes the host ID (machine information)
// file, and refuses every certificate: nothing is ever installed, so no feature is ever licensed and a
// termination finds nothing to terminate.
using System;
using System.IO;

namespace LICENSECOMPONENTLib
{
    public class LicenseManagerClass
    {
        // Status codes as the component's callers read them.
        private const int OK = 1;
        private const int INVALID = 0;
        private const int PATH_WRONG = -1;
        private const int NOT_INITIALIZED = -99;
        private const int ALREADY_TERMINATED = -4;
        private const string NO_ACTIVE_LICENSES = "NO_ACTIVE_LICENSES";

        private string m_strApplication;

        public int Initialize(string strVendor, string strApplication, string strVersion, string strPath, int iReserved1, int iMode, int iReserved2)
        {
            m_strApplication = strVendor + "|" + strApplication + "|" + strVersion;
            return OK;
        }

        public string GetLicenseTokenString()
        {
            return NO_ACTIVE_LICENSES;
        }

        public string GetLicenseTokenStringEx(int iMode)
        {
            return NO_ACTIVE_LICENSES;
        }

        /// <summary>
        /// Writes the machine information file a licence would be issued for; 1 when written.
        /// </summary>
        public int GetHostId(string strMachineInfoPath)
        {
            try
            {
                uint uiHash = 2166136261;
                foreach (char c in Environment.MachineName + "|" + Environment.UserDomainName)
                {
                    uiHash = (uiHash ^ c) * 16777619;
                }
                File.WriteAllText(strMachineInfoPath, "<MachineInfo><HostId>" + uiHash.ToString("X8") + "</HostId><Application>" + m_strApplication + "</Application></MachineInfo>");
                return OK;
            }
            catch (Exception)
            {
                return INVALID;
            }
        }

        /// <summary>
        /// No certificate is valid here: refused (missing file: wrong path; otherwise invalid certificate).
        /// </summary>
        public int InstallCertificate(string strLicensePath, string strDeployPath)
        {
            if (m_strApplication == null)
            {
                return NOT_INITIALIZED;
            }
            return File.Exists(strLicensePath) ? INVALID : PATH_WRONG;
        }

        /// <summary>
        /// Nothing is installed, so there is nothing to terminate: refused.
        /// </summary>
        public int TerminateCertificate(string strLicensePath, string strTerminationPath)
        {
            if (m_strApplication == null)
            {
                return NOT_INITIALIZED;
            }
            return File.Exists(strLicensePath) ? ALREADY_TERMINATED : PATH_WRONG;
        }
    }
}
