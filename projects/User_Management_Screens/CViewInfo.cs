using System;

namespace User_Management_Screens
{
    public struct CViewInfo
    {
        public stNameIdInfo stViewNameIdInfo;          // View name and Id
        public UInt16 iViewTypeCode;                   // FF TypeCode
        /// <summary>
        /// A byte rather than a bool, like BRISARIAInfo.bInvoke.
        /// </summary>
        public byte bVisible;                          // FF Span Privilege const. (Show ...)
    }
}
