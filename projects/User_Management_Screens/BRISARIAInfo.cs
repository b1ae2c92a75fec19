using System;

namespace User_Management_Screens
{
    public struct BRISARIAInfo
    {
        public stNameIdInfo stTFNameIdInfo;             // Tag Function name
        public UInt16 iTFTypeCode;                      // FF TypeCode
        /// <summary>
        /// A byte, not a bool, so values other than zero and one fit.
        /// </summary>
        public byte bInvoke;                            // FF Span Privilege consts.
    }
}
