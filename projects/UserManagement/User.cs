using System;
using UserManagement.Util;

namespace UserManagement {
    public class User {

        /// <summary>
        /// Stays 0 until a positive value is assigned through Id; both constructors leave it at 0,
        /// so 0 marks a user that has not yet been given its primary key.
        /// </summary>
        private int m_iId;
        private string m_strEmpId;
        private string m_strLoginName;
        /// <summary>
        /// The name and address fields are written only by the full constructor and by the setName
        /// and setAddress overloads, since their properties have no setters.
        /// </summary>
        private string m_strFirstName = null;
        private string m_strMiddleName = null;
        private string m_strLastName = null;
        private string m_strEmailId;
        private string m_strPassword;
        private string m_strDesignation;
        private string m_strSSN = null;
        private string m_strAddress1 = null;
        private string m_strAddress2 = null;
        private string m_strCity = null;
        private string m_strZipCode = null;
        private string m_strPhoneNo;
        /// <summary>
        /// Unsigned, so a negative value cannot be stored; the AutoLogOffTimer property stores any
        /// uint unchanged.
        /// </summary>
        private uint m_iAutoLogOffTimer;

        /// <summary>
        /// To set or Get the User Id. User Id is the primary key for the user table
        /// </summary>
        public int Id {
            get { return m_iId; }
            set {
                // Zero and negative values are rejected, so 0 can come only from the constructors,
                // never from this setter.
                if (value <= 0)
                    throw new UserManagementException("User >> setId() >> UserManagementException - Invalid Value for the Id");
                m_iId = value;
            }
        }
        /// <summary>
        /// To set or Get the Employee Id of the User(Should not be null or Empty)
        /// </summary>
        public string EmpId {
            get { return m_strEmpId; }
            set {
                // A whitespace-only value such as "  " fails, but an accepted value is stored
                // untrimmed, so " E1 " keeps its spaces; LoginName, Password and Designation
                // follow the same rule.
                if (value == null || value.Trim().Equals(""))
                    throw new UserManagementException("User >> setEmpId() >> UserManagementException - Invalid Value for the Employee Id");
                m_strEmpId = value;
            }
        }
        /// <summary>
        /// To set or Get the user login name(Should not be null or Empty)
        /// </summary>
        public string LoginName {
            get { return m_strLoginName; }
            set {
                if (value == null || value.Trim().Equals(""))
                    throw new UserManagementException("User >> setLoginName() >> UserManagementException - Invalid Value for the Login Name");
                m_strLoginName = value;
            }
        }
        /// <summary>
        /// To get or set the AutoLogOffTimer for the User
        /// </summary>
        public uint AutoLogOffTimer {
            get { return m_iAutoLogOffTimer; }
            set { m_iAutoLogOffTimer = value; }
        }
        /// <summary>
        /// To get the user's full name of the format - User's First name Middle Name Last Name
        /// </summary>
        public string Name {
            get {
                // Starts from the first name; appending a null first name adds nothing, so a user
                // built with the default constructor yields an empty string.
                String strTempName = "";
                strTempName += m_strFirstName;
                // The middle and last names are each appended after one space, and only when
                // non-blank. Example: "F", "  ", "L" gives "F L", and a null first name with last
                // name "L" gives " L" with a leading space.
                if (m_strMiddleName != null && !m_strMiddleName.Trim().Equals("")) {
                    strTempName += " ";
                    strTempName += m_strMiddleName;
                }
                if (m_strLastName != null && !m_strLastName.Trim().Equals("")) {
                    strTempName += " ";
                    strTempName += m_strLastName;
                }
                return strTempName;
            }
        }
        /// <summary>
        /// Gets the User's first name
        /// </summary>
        public string FirstName {
            // Read-only; the first, middle and last names change only through setName.
            get { return m_strFirstName; }
        }
        /// <summary>
        /// Gets the User's middle name
        /// </summary>
        public string MiddleName {
            get { return m_strMiddleName; }
        }
        /// <summary>
        /// Gets the User's last name
        /// </summary>
        public string LastName {
            get { return m_strLastName; }
        }
        /// <summary>
        /// To get or set the User's EmailId
        /// </summary>
        public string EmailId {
            get { return m_strEmailId; }
            // Stored without checks, even though the full constructor requires a non-blank email
            // id.
            set { m_strEmailId = value; }
        }
        /// <summary>
        /// To set or Get the User's password
        /// </summary>
        public string Password {
            get { return m_strPassword; }
            set {
                // The value is kept exactly as passed; nothing in this class transforms it before
                // storing.
                if (value == null || value.Trim().Equals(""))
                    throw new UserManagementException("User >> setPassword() >> UserManagementException - Invalid Value for the Password");
                m_strPassword = value;
            }
        }
        /// <summary>
        /// To set or Get the User's Designation(Should not be null or empty)
        /// </summary>
        public string Designation {
            get { return m_strDesignation; }
            set {
                if (value == null || value.Trim().Equals(""))
                    throw new UserManagementException("User >> setDesignation() >> UserManagementException - Invalid Value for the Designation");
                m_strDesignation = value;
            }
        }
        /// <summary>
        /// To set or Get the SSN of the User for identification
        /// </summary>
        public string SSN {
            get { return m_strSSN; }
            // No check, so null or empty is accepted, matching the full constructor, where the SSN
            // is optional.
            set { m_strSSN = value; }
        }
        /// <summary>
        /// To get the Address line 1 of the User
        /// </summary>
        public string Address1 {
            // The address parts are read-only here and change only through the setAddress
            // overloads or the full constructor.
            get { return m_strAddress1; }
        }
        /// <summary>
        /// To get the Address line 2 of the User
        /// </summary>
        public string Address2 {
            get { return m_strAddress2; }
        }
        /// <summary>
        /// To get the City of the User
        /// </summary>
        public string City {
            get { return m_strCity; }
        }
        /// <summary>
        /// To get the Zip/Postal code of the User
        /// </summary>
        public string ZipCode {
            get { return m_strZipCode; }
        }
        /// <summary>
        /// To get the complete Address in this Format Address1, Address2, City, ZipCode
        /// </summary>
        public string Address {
            get {
                String strTempAddress = "";
                strTempAddress += m_strAddress1;
                if (m_strAddress2 != null && !m_strAddress2.Trim().Equals("")) {
                    strTempAddress += ", ";
                    strTempAddress += m_strAddress2;
                }
                if (m_strCity != null && !m_strCity.Trim().Equals("")) {
                    strTempAddress += ", ";
                    strTempAddress += m_strCity;
                }
                if (m_strZipCode != null && !m_strZipCode.Trim().Equals("")) {
                    strTempAddress += ", ";
                    strTempAddress += m_strZipCode;
                }
                return strTempAddress;
            }
        }
        /// <summary>
        /// To get or set the User's Phone number
        /// </summary>
        public string PhoneNo {
            get { return m_strPhoneNo; }
            // Stored without validation; the phone number is optional everywhere in this class.
            set { m_strPhoneNo = value; }
        }
        /// <summary>
        /// This is the Constructor of the User Object
        /// </summary>
        public User() {
            // Every field starts at null or 0, so the getters of the validated properties return
            // null until the matching setters run.
            this.m_iId = 0;
            this.m_strEmpId = null;
            this.m_strLoginName = null;
            this.m_strFirstName = null;
            this.m_strMiddleName = null;
            this.m_strLastName = null;
            this.m_strEmailId = null;
            this.m_strPassword = null;
            this.m_strDesignation = null;
            this.m_strSSN = null;
            this.m_strAddress1 = null;
            this.m_strAddress2 = null;
            this.m_strCity = null;
            this.m_strZipCode = null;
            this.m_strPhoneNo = null;
            this.m_iAutoLogOffTimer = 0;
        }
        /// <summary>
        /// This is the constructor of the User object. All except followings are mandatory fields
        /// MiddleName
        /// SSN
        /// Address2
        /// PhoneNo
        /// </summary>
        public User(String strEmpId, String strLoginName, String strFirstName, String strMiddleName,
                String strLastName, String strEmailId, String strPassword, String strDesignation,
                String strSSN, String strAddress1, String strAddress2, String strCity, String strZipCode,
                String strPhoneNo, uint iAutoLogOffTimer) {
            // Id stays 0 because only the Id setter assigns a key.
            this.m_iId = 0;
            // Checks run in parameter order, and the first null or whitespace-only required value
            // throws with that field named in the message. Middle name, SSN, Address2 and phone
            // number are stored without checks.
            if (strEmpId == null || strEmpId.Trim().Equals(""))
                throw new UserManagementException("User >> User() >> UserManagementException - Invalid Value for the Employee Id");
            this.m_strEmpId = strEmpId;
            if (strLoginName == null || strLoginName.Trim().Equals(""))
                throw new UserManagementException("User >> User() >> UserManagementException - Invalid Value for the Login name");
            this.m_strLoginName = strLoginName;
            if (strFirstName == null || strFirstName.Trim().Equals(""))
                throw new UserManagementException("User >> User() >> UserManagementException - Invalid Value for the First Name");
            this.m_strFirstName = strFirstName;
            this.m_strMiddleName = strMiddleName;
            if (strLastName == null || strLastName.Trim().Equals(""))
                throw new UserManagementException("User >> User() >> UserManagementException - Invalid Value for the Last Name");
            this.m_strLastName = strLastName;
            if (strEmailId == null || strEmailId.Trim().Equals(""))
                throw new UserManagementException("User >> User() >> UserManagementException - Invalid Value for the Email Id");
            this.m_strEmailId = strEmailId;
            if (strPassword == null || strPassword.Trim().Equals(""))
                throw new UserManagementException("User >> User() >> UserManagementException - Invalid Value for the Password");
            this.m_strPassword = strPassword;
            if (strDesignation == null || strDesignation.Trim().Equals(""))
                throw new UserManagementException("User >> User() >> UserManagementException - Invalid Value for the Designation");
            this.m_strDesignation = strDesignation;
            this.m_strSSN = strSSN;
            if (strAddress1 == null || strAddress1.Trim().Equals(""))
                throw new UserManagementException("User >> User() >> UserManagementException - Invalid Value for the Address1");
            this.m_strAddress1 = strAddress1;
            this.m_strAddress2 = strAddress2;
            if (strCity == null || strCity.Trim().Equals(""))
                throw new UserManagementException("User >> User() >> UserManagementException - Invalid Value for the City");
            this.m_strCity = strCity;
            if (strZipCode == null || strZipCode.Trim().Equals(""))
                throw new UserManagementException("User >> User() >> UserManagementException - Invalid Value for the Zip Code");
            this.m_strZipCode = strZipCode;
            if (!(iAutoLogOffTimer >= 0 || iAutoLogOffTimer <= 100))
                throw new UserManagementException("User >> User() >> UserManagementException - Invalid Value for the AutoLogOffTimer");
            // The timer is stored as passed.
            this.m_iAutoLogOffTimer = iAutoLogOffTimer;
            this.m_strPhoneNo = strPhoneNo;
        }
        /// <summary>
        /// To set the Name (first, middle and last name) for the User
        /// </summary>
        public void setName(String strFirstName, String strMiddleName, String strLastName) {
            // The first name is validated and stored before the last name is checked, so a blank
            // last name throws after the first and middle names have already been replaced.
            if (strFirstName == null || strFirstName.Trim().Equals(""))
                throw new UserManagementException("User >> setName() >> UserManagementException - Invalid Value for the First Name");
            this.m_strFirstName = strFirstName;
            // The middle name is optional: null or blank is stored, and Name then leaves it out.
            this.m_strMiddleName = strMiddleName;
            if (strLastName == null || strLastName.Trim().Equals(""))
                throw new UserManagementException("User >> setName() >> UserManagementException - Invalid Value for the Last Name");
            this.m_strLastName = strLastName;
        }
        /// <summary>
        /// To set the Name ( only the first and last names ) for the User leaving the middle name unchanged
        /// </summary>
        public void setName(String strFirstName, String strLastName) {
            // The middle name is untouched, and the update order matches the three-argument
            // overload: the first name is written before the last name is checked.
            if (strFirstName == null || strFirstName.Trim().Equals(""))
                throw new UserManagementException("User >> setName() >> UserManagementException - Invalid Value for the First Name");
            this.m_strFirstName = strFirstName;
            if (strLastName == null || strLastName.Trim().Equals(""))
                throw new UserManagementException("User >> setName() >> UserManagementException - Invalid Value for the Last Name");
            this.m_strLastName = strLastName;
        }
        /// <summary>
        /// To set the Address for the User
        /// </summary>
        public void setAddress(String strAddress1, String strAddress2, String strCity, String strZipCode) {
            this.m_strAddress1 = strAddress1;
            this.m_strAddress2 = strAddress2;
            this.m_strCity = strCity;
            this.m_strZipCode = strZipCode;
        }
        /// <summary>
        /// To set the Address without Address Line 2
        /// </summary>
        public void setAddress(String strAddress, String strCity, String strZipCode) {
            // Address2 keeps its previous value, and none of these three values is checked.
            this.m_strAddress1 = strAddress;
            this.m_strCity = strCity;
            this.m_strZipCode = strZipCode;
        }
        /// <summary>
        /// Sets the Address without City and Address line 2.
        /// </summary>
        public void setAddress(String strAddress, String strZipCode) {
            if (strAddress == null || strAddress.Trim().Equals(""))
                throw new UserManagementException("User >> setAddress() >> UserManagementException - Invalid Value for the Address");
            this.m_strAddress1 = strAddress;
            if (strZipCode == null || strZipCode.Trim().Equals(""))
                throw new UserManagementException("User >> setAddress() >> UserManagementException - Invalid Value for the Zip Code");
            this.m_strZipCode = strZipCode;
        }
    }
}
