namespace User_Management_Screens
{
    /// <summary>
    /// Copies share all three arrays. Roles and groups keep only a name and id.
    /// </summary>
    public struct CUserInfo
    {
        public stNameIdInfo m_stUserNameID;             // User Name and Id
        public stUserInfo m_stUserInfo;                 // User Information
        public stNameIdInfo[] m_stRoleID;               // Assigned Roles
        public stNameIdInfo[] m_stGroupID;              // Assigned Groups
        public stPrivilegeInfo[] m_Privileges;          // Assigned Privileges
        //(Privilege Name and ID)
    }
}
