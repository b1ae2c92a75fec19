using System;

namespace ToolFramework
{
    /// <summary>
    /// Holds the different versions and identification information of a BRISARIA module.
    /// 
    /// This is embedded within the DLL to easily determine the BRISARIA interface version
    /// supported by a tool at the time it was compiled.
    /// 
    /// </summary>
    public class BRISARIAVersionInfo : IComparable
    {
        /// <summary>
        /// BRISARIA release version
        /// </summary>
        private Version m_verBRISARIAReleaseVersion;

        /// <summary>
        /// BRISARIA assembly version
        /// </summary>
        private Version m_verBRISARIAAssemblyVersion;

        /// <summary>
        /// Tool assembly version
        /// </summary>
        private Version m_verToolAssemblyVersion;

        /// <summary>
        /// Tool build build version (revision number)
        /// </summary>
        private String m_strToolProjectBuildNumber;
        
        /// <summary>
        /// Description of a BRISARIA module (in the form of a GUID string)
        /// </summary>
        private String m_strId;

        /// <summary>
        /// BRISARIA module culture information
        /// </summary>
        private string m_strToolCultureInfo;

        public BRISARIAVersionInfo()
        {
        }

        public BRISARIAVersionInfo(Version verBRISARIAReleaseVersion,Version verBRISARIAAssemblyVersion,Version verToolAssemblyVersion,string strToolProjectBuildNumber,string strId,string strCultureInfo)
        {
            m_verBRISARIAReleaseVersion = verBRISARIAReleaseVersion;
            m_verBRISARIAAssemblyVersion = verBRISARIAAssemblyVersion;
            m_verToolAssemblyVersion = verToolAssemblyVersion;                
            m_strToolProjectBuildNumber = strToolProjectBuildNumber;
            m_strId = strId;
            m_strToolCultureInfo = strCultureInfo;            
        }

        /// <summary>
        /// BRISARIA release version
        /// </summary>
        public Version BRISARIAReleaseVersion
        {
            get { return m_verBRISARIAReleaseVersion; }
            set { m_verBRISARIAReleaseVersion = value; }
        }

        /// <summary>
        /// BRISARIA assembly version
        /// </summary>
        public Version BRISARIAAssemblyVersion
        {
            get { return m_verBRISARIAAssemblyVersion; }
            set { m_verBRISARIAAssemblyVersion = value; }
        }
        
        /// <summary>
        /// Tool assembly version
        /// </summary>
        public Version ToolAssemblyVersion
        {
            get { return m_verToolAssemblyVersion; }
            set { m_verToolAssemblyVersion = value; }
        }

        /// <summary>
        /// Tool build project build number
        /// </summary>
        public String ToolProjectBuildNumber
        {
            get { return m_strToolProjectBuildNumber; }
            set { m_strToolProjectBuildNumber = value; }
        }

        /// <summary>
        /// Description of a BRISARIA module (in the form of a GUID string)
        /// </summary>
        public String Id
        {
            get { return m_strId; }
            set { m_strId = value; }
        }

        /// <summary>
        /// BRISARIA module culture information
        /// </summary>
        public string ToolCultureInfo
        {
            get { return m_strToolCultureInfo; }
            set { m_strToolCultureInfo = value; }
        }

        /// <summary>
        /// A smaller result means a newer version: a higher release, or the same release with a
        /// higher build number, sorts first.
        /// </summary>
        public int CompareTo(object obj)
        {
            BRISARIAVersionInfo objBRISARIAVersionInfo = obj as BRISARIAVersionInfo;

            if (objBRISARIAVersionInfo == null)
            {
                // Null or any non-BRISARIAVersionInfo argument throws, so this cannot sort mixed lists.
                throw new ArgumentException("Invalid Argument");
            }
            else
            {
                // Version equality compares values, so two separate Version objects with equal
                // parts count as the same release.
                if (BRISARIAReleaseVersion == objBRISARIAVersionInfo.BRISARIAReleaseVersion)
                {
                    if (ToolProjectBuildNumber == objBRISARIAVersionInfo.ToolProjectBuildNumber)
                    {
                        return 0;
                    }

                    // Build numbers must parse as integers; a null or non-numeric value throws
                    // here unless both strings are identical. For example "120" against "95"
                    // returns -1.
                    if (int.Parse(ToolProjectBuildNumber) < int.Parse(objBRISARIAVersionInfo.ToolProjectBuildNumber))
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }

                // A release earlier than the other gives 1; for example 2.1 against 2.3 returns 1.
                if (BRISARIAReleaseVersion < objBRISARIAVersionInfo.BRISARIAReleaseVersion)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }
    }
}
