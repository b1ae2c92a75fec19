using System;

namespace User_Management_Screens
{
    /// <summary>
    /// Structure to contain Privileges Information
    /// </summary>
    public struct stPrivilegeInfo
    {
        /// <summary>
        /// Same id and name fields as stNameIdInfo, but a separate type.
        /// </summary>
        public UInt32 iEntityId;
        public string bstrEntityName;
        public Boolean blnIsDefaultPrivilege;
    }
}
