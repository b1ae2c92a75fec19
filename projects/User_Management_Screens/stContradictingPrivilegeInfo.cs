using System;

namespace User_Management_Screens
{
    public struct stContradictingPrivilegeInfo
    {
        public UInt32 iPrivilegeId; //Privilege that contradicts child privilege
        public String bstrPrivilegeName; //Name of Privilege that contradicts child privilege
        /// <summary>
        /// A plain UInt32, so mapping it to PrivilegeTypeElements needs a cast, and any number is
        /// accepted.
        /// </summary>
        public UInt32 iEntityType; //Privilege Type(Entity,view,TF,Prop,Event)
        public UInt32 iEntityId; //Id of Entityto which Contradicting Privilege is assigned
        public String bstrEntityName; //Name of Entity to which Contradicting Privilege is assigned
        public Boolean blnPermission; //Whether Privilege that contradicts child privilege is Denied or Not
    }
}
