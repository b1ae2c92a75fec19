namespace ToolFramework
{
    /// <summary>
    /// Names the user-management screens show, read from the configuration's user management
    /// section (hierarchy levels, view, entity-event and framework actions, user, role, privilege).
    /// </summary>
    public struct UserManagmentStrings
    {
        public string m_strLevel1Name;
        public string m_strLevel2Name;
        public string m_strLevel3Name;
        public string m_strViewActionName;
        public string m_strEntityEventName;
        public string m_strTFActionName;
        public string m_strUserName;
        public string m_strRoleName;
        public string m_strPrivilegeName;
    }
}
