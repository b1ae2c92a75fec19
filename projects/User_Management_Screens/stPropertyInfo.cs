using System;

namespace User_Management_Screens
{
    public struct stPropertyInfo
    {
        public string strPropertyName;                  // Property name
        /// <summary>
        /// ReadWrite is 3, equal to Read | Write (1 | 2).
        /// </summary>
        public PropertyAccessPerm objEnumPropPerm;      // Property 
        //access permissions
        public UInt16 iPropTypeCode;                    // FF type code
    }
}
