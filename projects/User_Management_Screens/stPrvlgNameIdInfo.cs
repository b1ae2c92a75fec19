/*
 * Holds a privilege's id, name and description as one value.
 */
using System;

namespace User_Management_Screens
{
    public struct stPrvlgNameIdInfo
    {
        public UInt32 iPrvlgId;
        public string strPrvlgName;
        public string strPrvlgDescription;
    }
}
