using System;

namespace User_Management_Screens
{
    /// <summary>
    /// A struct, so assigning it copies the fields, but the two arrays stay shared between the
    /// copies. A default value leaves both arrays null.
    /// </summary>
    public struct CEntityInfo
    {
        public stNameIdInfo stEntityNameIdInfo;         //Name and Id
        public stPropertyInfo[] stArrProperties;        //contains all 
        //property's name, access permisions and TypeCode
        public stEventInfo[] stArrEvents;               //contains all 
        //event's name, access permisions and TypeCode
        public bool bRead;                              // true if FF Span 
        //User has Read 'Rt(All)' on this Entity
        public bool bWrite;                             // true if FF Span 
        //User has Write 'Wt(All)' on this Entity
        public bool bRaise;                             // true if FF Span 
        //User has Raise 'Ra(All)' on this Entity
        public bool bSubscribe;                         // true if FF Span 
        //User has Subscribe 'Su(All)' on this Entity
        public UInt16 iEntityTypeCode;                  //FF Type Code  
        /// <summary>
        /// These counts are stored apart from the array lengths, and nothing here keeps them equal.
        /// UInt16 caps each count at 65535.
        /// </summary>
        public UInt16 iPropsCount;                      //Property's count
        public UInt16 iEventsCount;                     //Event's count
    }
}
