namespace User_Management_Screens
{
    public struct CGroupInfo
    {
        public stNameIdInfo stGroupName;                // Group name and Id
        /// <summary>
        /// Copies of the struct share this array. A default value leaves it null.
        /// </summary>
        public stPrivilegeInfo[] arrPrivileges;         // Group Assigned Privileges
    }
}
