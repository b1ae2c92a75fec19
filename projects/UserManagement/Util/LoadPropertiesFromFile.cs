/*
 * Reads the user-management settings file and copies each value into public static string fields,
 * so other code can get table names, column names and connection settings from this class without
 * reading the file again. All work happens in the constructor, which first marks the file as read,
 * then reads a title entry and throws if it is blank, and only then reads the vendor, the
 * connection string and one table-name entry plus a set of column entries for each table group.
 * Because every field is static, all callers share one copy, and each new instance overwrites
 * whatever an earlier instance loaded.
 */
using System;
namespace UserManagement.Util
{
    /// <summary>
    /// There is no access modifier, so the class is internal to its assembly. Creating an instance
    /// only fills the shared static fields. Before any instance exists, those fields still hold
    /// their initializer values.
    /// </summary>
    class LoadPropertiesFromFile
    {
        //This variable is to check whether the property file is read or not.(To Resolve, that PropertyFile access only once)
        public static Boolean blnUM_Prop_File_Read = false;
        //property file name
        public static string strUM_Prop_File_Name = "usermanagement.ini";

        // Title of the Application
        public static string strUM_Main_Title = "";
        // Database Vendor
        public static string strUM_Database_Vendor = "";
        // Connection String
        public static string strUM_Connection_String = "";

        /// <summary>
        /// User table group: the table name comes from key USERTABLE under USER_TABLE_NAME, and
        /// each column comes from a USERTABLE- key under USER_TABLE. The field names and key names
        /// do not always match, so use the constructor's calls as the mapping.
        /// </summary>
        public static string strUM_User_Table_Name = "";
        public static string strUser_Table_Id = "";
        public static string strUser_Table_Emp_Id = "";
        public static string strUser_Table_Login_Name = "";
        public static string strUser_Table_First_Name = "";
        public static string strUser_Table_Middle_Name = "";
        public static string strUser_Table_Last_Name = "";
        public static string strUser_Table_Email_Id = "";
        /// <summary>
        /// Holds whatever text the file gives for key USERTABLE-PASSWORD. Like every field in this
        /// class, it is stored without checks or conversion.
        /// </summary>
        public static string strUser_Table_Password = "";
        public static string strUser_Table_Designation = "";
        public static string strUser_Table_SSN = "";
        public static string strUser_Table_Address1 = "";
        public static string strUser_Table_Address2 = "";
        public static string strUser_Table_City = "";
        public static string strUser_Table_Zip_Code = "";
        public static string strUser_Table_Phone_Number = "";
        /// <summary>
        /// Kept as text; nothing in this class parses it as a number.
        /// </summary>
        public static string strUser_Table_AutoLogOffTimer = "";

        /// <summary>
        /// Role table group: the table name comes from key ROLE under ROLE_TABLE_NAME, and the
        /// columns come from ROLE- keys under ROLE_TABLE.
        /// </summary>
        public static string strUM_Role_Table_Name = "";
        public static string strRole_Table_Role_Id = "";
        public static string strRole_Table_Role_Name = "";
        public static string strRole_Table_Organization_Id = "";
        public static string strRole_Table_Description = "";

        /// <summary>
        /// Department table group: the table name comes from key DEPARTMENT under
        /// DEPARTMENT_TABLE_NAME, and the columns come from DEPARTMENT- keys under
        /// DEPARTMENT_TABLE.
        /// </summary>
        public static string strUM_Department_Table_Name = "";
        public static string strDept_Table_Dept_Id = "";
        public static string strDept_Table_Dept_Name = "";
        public static string strDept_Table_Org_Id = "";
        public static string strDept_Table_Dept_Address = "";
        public static string strDept_Table_Desc = "";

        /// <summary>
        /// Privilege table group: the table name comes from key PRIVILEGE under
        /// PRIVILEGE_TABLE_NAME, and the columns come from PRIVILEGE- keys under PRIVILEGE_TABLE.
        /// </summary>
        public static string strUM_Privilege_Table_Name = "";
        public static string strPrivilege_Table_Privilege_Id = "";
        public static string strPrivilege_Table_Privilege_Name = "";
        public static string strPrivilege_Table_Desc = "";
        /// <summary>
        /// Filled from key PRIVILEGE-TOOLUIDETAILS, so the field name does not match the key.
        /// </summary>
        public static string strPrivilege_Table_UIDetails = "";

        /// <summary>
        /// Resource table group: the table name comes from key RESOURCE under RESOURCE_TABLE_NAME,
        /// and the columns come from RESOURCE- keys under RESOURCE_TABLE.
        /// </summary>
        public static string strUM_Resource_Table_Name = "";
        public static string strResource_Table_Resource_Id = "";
        public static string strResource_Table_Resource_Name = "";
        /// <summary>
        /// Kept as text, like every other value here; nothing in this class treats it as a number.
        /// </summary>
        public static string strResource_Table_Priority = "";
        public static string strResource_Table_Org_Id = "";
        public static string strResource_Table_Desc = "";

        /// <summary>
        /// Organization table group: the table name comes from key ORGANIZATION under
        /// ORGANIZATION_TABLE_NAME, and the columns come from ORGANIZATION- keys under
        /// ORGANIZATION_TABLE.
        /// </summary>
        public static string strUM_Organization_Table_Name = "";
        public static string strOrg_Table_Org_Id = "";
        public static string strOrg_Table_Org_Name = "";
        public static string strOrg_Table_Org_Address = "";
        public static string strOrg_Table_Org_Desc = "";

        /// <summary>
        /// Shift table group: the table name comes from key SHIFT under SHIFT_TABLE_NAME, and the
        /// columns come from SHIFT- keys under SHIFT_TABLE.
        /// </summary>
        public static string strUM_Shift_Table_Name = "";
        public static string strShift_Table_Id = "";
        public static string strShift_Table_Start_Time = "";
        public static string strShift_Table_End_Time = "";
        public static string strShift_Table_Periodicity = "";

        /// <summary>
        /// Sub-department link group: a table name plus two id columns. The table key
        /// SUBDEPARTMENT_DEPARTMENT is also the prefix of both column keys, and those sit under
        /// SUBDEPARTMENT_DEPARTMENT_TABLE.
        /// </summary>
        public static string strUM_Sub_Department_Table_Name = "";
        public static string strSub_Dept_Table_Sub_Dept_Id = "";
        public static string strSub_Dept_Table_Dept_Id = "";

        /// <summary>
        /// User-shift link group: a table name plus a user-id column and a shift-id column.
        /// </summary>
        public static string strUM_User_Shift_Table_Name = "";
        public static string strUser_Shift_Table_UserId = "";
        public static string strUser_Shift_Table_Shift_Id = "";

        /// <summary>
        /// User-role link group: a table name plus a user-id column and a role-id column.
        /// </summary>
        public static string strUM_User_Role_Table_Name = "";
        public static string strUser_Role_Table_UserId = "";
        public static string strUser_Role_Table_RoleId = "";

        /// <summary>
        /// User-department link group: a table name plus a user-id column and a department-id
        /// column.
        /// </summary>
        public static string strUM_User_Department_Table_Name = "";
        public static string strUser_Dept_Table_UserId = "";
        public static string strUser_Dept_Table_DeptId = "";

        /// <summary>
        /// Role-privilege link group: a table name plus a role-id column and a privilege-id column.
        /// </summary>
        public static string strUM_Role_Privilege_Table_Name = "";
        public static string strRole_Privilege_Table_RoleId = "";
        public static string strRole_Privilege_Table_PrivilegeId = "";

        /// <summary>
        /// Resource-privilege link group: a table name plus a resource-id column and a privilege-id
        /// column.
        /// </summary>
        public static string strUM_Resource_Privilege_Table_Name = "";
        public static string strResource_Privilege_Table_Resource_Id = "";
        public static string strResource_Privilege_Table_Privilege_Id = "";

        /// <summary>
        /// Shift log group: the table key SHIFTLOG has no underscore, while its group names
        /// SHIFT_LOG_TABLE_NAME and SHIFT_LOG_TABLE do. An edited file must match these exact
        /// spellings.
        /// </summary>
        public static string strUM_Shift_Log_Table_Name = "";
        public static string strShift_Log_Table_UserId = "";
        public static string strShift_Log_Table_ShiftId = "";
        public static string strShift_Log_Table_Date = "";
        public static string strShift_Log_Table_Desc = "";

        /// <summary>
        /// Runs every read in a fixed order and does not check blnUM_Prop_File_Read first, so each
        /// new instance reads the whole file again. The flag is set before any read, which means it
        /// is already true even when the title check below throws.
        /// </summary>
        public LoadPropertiesFromFile()
        {
            //The Property File is loaded when this funtion is accessed.
            blnUM_Prop_File_Read = true;

            //Reading the property File.
            strUM_Main_Title = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_MANAGEMENT", "USER_MANAGEMENT_PROPERTIES", "");
            // The title entry is the only value checked. It is trimmed first, so an entry of only
            // spaces, such as "   ", trims to an empty string and counts as missing.
            if (strUM_Main_Title.Trim().Equals(""))
            {
                // Nothing after this point runs when the exception is thrown. The vendor,
                // connection string and table fields keep their previous values: the initializers
                // on a first attempt, or the earlier load if a previous instance succeeded.
                throw new UserManagementException("LoadPropertiesFromFile >> " +
                                                  "UserManagement.ini Properties File is not loaded");
            }
            // Unlike the title, the vendor and connection string are not checked. An empty or
            // missing entry is stored as it is returned, and any problem surfaces later in
            // whatever code uses it.
            strUM_Database_Vendor = IniReader.GetPropertyValue(strUM_Prop_File_Name, "DATABASE_VENDOR", "DATABASE_VENDOR", "");
            strUM_Connection_String = IniReader.GetPropertyValue(strUM_Prop_File_Name, "CONNECTION_STRING", "CONNECTION_STRING", "");

            // Every call passes the file name from strUM_Prop_File_Name first. Within each table
            // group, the table-name call uses its own group label, and all of that table's column
            // calls share a second label.
            strUM_User_Table_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE_NAME", "USERTABLE", "");
            strUser_Table_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-ID", "");
            strUser_Table_Emp_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-EMPID", "");
            strUser_Table_Login_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-LOGINNAME", "");
            strUser_Table_First_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-FIRSTNAME", "");
            strUser_Table_Middle_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-MIDDLENAME", "");
            strUser_Table_Last_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-LASTNAME", "");
            strUser_Table_Email_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-EMAILID", "");
            strUser_Table_Password = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-PASSWORD", "");
            strUser_Table_Designation = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-DESIGNATION", "");
            strUser_Table_SSN = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-SSN", "");
            strUser_Table_Address1 = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-ADDRESS1", "");
            strUser_Table_Address2 = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-ADDRESS2", "");
            strUser_Table_City = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-CITY", "");
            strUser_Table_Zip_Code = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-ZIPCODE", "");
            strUser_Table_Phone_Number = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-PHONENO", "");
            strUser_Table_AutoLogOffTimer = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_TABLE", "USERTABLE-AUTOLOGOFFTIMER", "");

            // Role group reads: the table-name key ROLE has no suffix, and each column key adds a
            // hyphenated suffix to it.
            strUM_Role_Table_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "ROLE_TABLE_NAME", "ROLE", "");
            strRole_Table_Role_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "ROLE_TABLE", "ROLE-ID", "");
            strRole_Table_Role_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "ROLE_TABLE", "ROLE-NAME", "");
            strRole_Table_Organization_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "ROLE_TABLE", "ROLE-ORGANIZATIONID", "");
            strRole_Table_Description = IniReader.GetPropertyValue(strUM_Prop_File_Name, "ROLE_TABLE", "ROLE-DESCRIPTION", "");

            // Department group reads, following the same pattern: a table-name key, then
            // hyphen-suffixed column keys.
            strUM_Department_Table_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "DEPARTMENT_TABLE_NAME", "DEPARTMENT", "");
            strDept_Table_Dept_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "DEPARTMENT_TABLE", "DEPARTMENT-ID", "");
            strDept_Table_Dept_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "DEPARTMENT_TABLE", "DEPARTMENT-NAME", "");
            strDept_Table_Org_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "DEPARTMENT_TABLE", "DEPARTMENT-ORGANIZATIONID", "");
            strDept_Table_Dept_Address = IniReader.GetPropertyValue(strUM_Prop_File_Name, "DEPARTMENT_TABLE", "DEPARTMENT-ADDRESS", "");
            strDept_Table_Desc = IniReader.GetPropertyValue(strUM_Prop_File_Name, "DEPARTMENT_TABLE", "DEPARTMENT-DESCRIPTION", "");

            // Privilege group reads. The last of these maps key PRIVILEGE-TOOLUIDETAILS into
            // strPrivilege_Table_UIDetails.
            strUM_Privilege_Table_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "PRIVILEGE_TABLE_NAME", "PRIVILEGE", "");
            strPrivilege_Table_Privilege_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "PRIVILEGE_TABLE", "PRIVILEGE-ID", "");
            strPrivilege_Table_Privilege_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "PRIVILEGE_TABLE", "PRIVILEGE-NAME", "");
            strPrivilege_Table_Desc = IniReader.GetPropertyValue(strUM_Prop_File_Name, "PRIVILEGE_TABLE", "PRIVILEGE-DESCRIPTION", "");
            strPrivilege_Table_UIDetails = IniReader.GetPropertyValue(strUM_Prop_File_Name, "PRIVILEGE_TABLE", "PRIVILEGE-TOOLUIDETAILS", "");

            // Resource group reads: table name, then id, name, priority, organization id and
            // description columns.
            strUM_Resource_Table_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "RESOURCE_TABLE_NAME", "RESOURCE", "");
            strResource_Table_Resource_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "RESOURCE_TABLE", "RESOURCE-ID", "");
            strResource_Table_Resource_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "RESOURCE_TABLE", "RESOURCE-NAME", "");
            strResource_Table_Priority = IniReader.GetPropertyValue(strUM_Prop_File_Name, "RESOURCE_TABLE", "RESOURCE-PRIORITY", "");
            strResource_Table_Org_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "RESOURCE_TABLE", "RESOURCE-ORGANIZATIONID", "");
            strResource_Table_Desc = IniReader.GetPropertyValue(strUM_Prop_File_Name, "RESOURCE_TABLE", "RESOURCE-DESCRIPTION", "");

            // Organization group reads: table name, then id, name, address and description
            // columns.
            strUM_Organization_Table_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "ORGANIZATION_TABLE_NAME", "ORGANIZATION", "");
            strOrg_Table_Org_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "ORGANIZATION_TABLE", "ORGANIZATION-ID", "");
            strOrg_Table_Org_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "ORGANIZATION_TABLE", "ORGANIZATION-NAME", "");
            strOrg_Table_Org_Address = IniReader.GetPropertyValue(strUM_Prop_File_Name, "ORGANIZATION_TABLE", "ORGANIZATION-ADDRESS", "");
            strOrg_Table_Org_Desc = IniReader.GetPropertyValue(strUM_Prop_File_Name, "ORGANIZATION_TABLE", "ORGANIZATION-DESCRIPTION", "");

            // Shift group reads: table name, then id, start time, end time and periodicity
            // columns.
            strUM_Shift_Table_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "SHIFT_TABLE_NAME", "SHIFT", "");
            strShift_Table_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "SHIFT_TABLE", "SHIFT-ID", "");
            strShift_Table_Start_Time = IniReader.GetPropertyValue(strUM_Prop_File_Name, "SHIFT_TABLE", "SHIFT-STARTTIME", "");
            strShift_Table_End_Time = IniReader.GetPropertyValue(strUM_Prop_File_Name, "SHIFT_TABLE", "SHIFT-ENDTIME", "");
            strShift_Table_Periodicity = IniReader.GetPropertyValue(strUM_Prop_File_Name, "SHIFT_TABLE", "SHIFT-PERIODICITY", "");

            // Sub-department reads: the table key and the column-key prefix are both
            // SUBDEPARTMENT_DEPARTMENT.
            strUM_Sub_Department_Table_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "SUB_DEPARTMENT_TABLE_NAME", "SUBDEPARTMENT_DEPARTMENT", "");
            strSub_Dept_Table_Sub_Dept_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "SUBDEPARTMENT_DEPARTMENT_TABLE", "SUBDEPARTMENT_DEPARTMENT-SUBDEPARTMENTID", "");
            strSub_Dept_Table_Dept_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "SUBDEPARTMENT_DEPARTMENT_TABLE", "SUBDEPARTMENT_DEPARTMENT-DEPARTMENTID", "");

            // From here through the resource-privilege group, each group reads exactly three
            // entries: a table name and two id columns.
            strUM_User_Shift_Table_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_SHIFT_TABLE_NAME", "USER_SHIFT", "");
            strUser_Shift_Table_UserId = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_SHIFT_TABLE", "USER_SHIFT-USERID", "");
            strUser_Shift_Table_Shift_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_SHIFT_TABLE", "USER_SHIFT-SHIFTID", "");

            strUM_User_Role_Table_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_ROLE_TABLE_NAME", "USER_ROLE", "");
            strUser_Role_Table_UserId = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_ROLE_TABLE", "USER_ROLE-USERID", "");
            strUser_Role_Table_RoleId = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_ROLE_TABLE", "USER_ROLE-ROLEID", "");

            strUM_User_Department_Table_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_DEPARTMENT_TABLE_NAME", "USER_DEPARTMENT", "");
            strUser_Dept_Table_UserId = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_DEPARTMENT_TABLE", "USER_DEPARTMENT-USERID", "");
            strUser_Dept_Table_DeptId = IniReader.GetPropertyValue(strUM_Prop_File_Name, "USER_DEPARTMENT_TABLE", "USER_DEPARTMENT-DEPARTMENTID", "");

            strUM_Role_Privilege_Table_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "ROLE_PRIVILEGE_TABLE_NAME", "ROLE_PRIVILEGE", "");
            strRole_Privilege_Table_RoleId = IniReader.GetPropertyValue(strUM_Prop_File_Name, "ROLE_PRIVILEGE_TABLE", "ROLE_PRIVILEGE-ROLEID", "");
            strRole_Privilege_Table_PrivilegeId = IniReader.GetPropertyValue(strUM_Prop_File_Name, "ROLE_PRIVILEGE_TABLE", "ROLE_PRIVILEGE-PRIVILEGEID", "");

            strUM_Resource_Privilege_Table_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "RESOURCE_PRIVILEGE_TABLE_NAME", "RESOURCE_PRIVILEGE", "");
            strResource_Privilege_Table_Resource_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "RESOURCE_PRIVILEGE_TABLE", "RESOURCE_PRIVILEGE-RESOURCEID", "");
            strResource_Privilege_Table_Privilege_Id = IniReader.GetPropertyValue(strUM_Prop_File_Name, "RESOURCE_PRIVILEGE_TABLE", "RESOURCE_PRIVILEGE-PRIVILEGEID", "");

            // Last group read. If this line is reached, the title check above passed and every
            // static field has been reassigned by this instance.
            strUM_Shift_Log_Table_Name = IniReader.GetPropertyValue(strUM_Prop_File_Name, "SHIFT_LOG_TABLE_NAME", "SHIFTLOG", "");
            strShift_Log_Table_UserId = IniReader.GetPropertyValue(strUM_Prop_File_Name, "SHIFT_LOG_TABLE", "SHIFTLOG-USERID", "");
            strShift_Log_Table_ShiftId = IniReader.GetPropertyValue(strUM_Prop_File_Name, "SHIFT_LOG_TABLE", "SHIFTLOG-SHIFTID", "");
            strShift_Log_Table_Date = IniReader.GetPropertyValue(strUM_Prop_File_Name, "SHIFT_LOG_TABLE", "SHIFTLOG-DATE", "");
            strShift_Log_Table_Desc = IniReader.GetPropertyValue(strUM_Prop_File_Name, "SHIFT_LOG_TABLE", "SHIFTLOG-DESCRIPTION", "");

        } // End of Constructor
    } // End of Class
} // End of Namespace
