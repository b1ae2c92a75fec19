using System;

namespace User_Management_Screens
{
    public struct stEventInfo
    {
        public string strEventName;                     // Event name
        /// <summary>
        /// RaiseSubscribe is 3, equal to Raise | Subscribe (1 | 2).
        /// </summary>
        public EventAccessPerm objEnumEventPerm;        // Event access Permission 
        //enumerator
        public UInt16 iEventTypeCode;                   // event Type code 
    }
}
