/*
 * Id and name pair that user, role, group and view records embed.
 */
using System;

namespace User_Management_Screens
{
    public struct stNameIdInfo
    {
        public UInt32 iEntityId;                        // Entity Id(HashCode)
        public String bstrEntityName;                   // Entity Name
    }
}
