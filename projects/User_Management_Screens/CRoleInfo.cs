namespace User_Management_Screens
{
    public struct CRoleInfo
    {
        public stNameIdInfo stRoleName;             // Role name and id
        /// <summary>
        /// Same shape as CGroupInfo. Copies share this array, which is null by default.
        /// </summary>
        public stPrivilegeInfo[] arrPrivileges;     //Role Assigned Privileges
    }
}
