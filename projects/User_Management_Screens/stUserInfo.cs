using System;

namespace User_Management_Screens
{
    public struct stUserInfo
    {
        public UInt32 iEntityId; //User Id (HashCode)
        public String bstrLoginName; //Name of User
        public String bstrFirstName; //First Name
        public String bstrMiddleName; //Middle Name
        public String bstrLastName; //Last Name
        public String bstrPassword; //Password
        public String bstrEmailId; //User's EmailId
        public String bstrAddress1; 
        public String bstrAddress2;
        public String bstrCity;
        public String bstrZipCode;
        public String bstrPhoneNo;
        public String bstrMobileNo;
        public Boolean blnIsLocked; //whether the User is Locked or not
        public Boolean blnIsChangePassword; //whether the password change is Required or Not
        /// <summary>
        /// Held as text, not DateTime, so this struct fixes no date format.
        /// </summary>
        public String bstrLoginDate;
        /// <summary>
        /// Unsigned, so it starts at 0 and cannot go negative.
        /// </summary>
        public UInt32 iInvalidLoginCount;
        public UInt32 iAutoLogOffTimer;
    }
}
