/*
 * Builds parameterized SQL against the User table and its Role, Department and Shift link tables,
 * with names from LoadPropertiesFromFile, and runs it through GlobalMethods. Add and Update share
 * the column list from Columns and the value list from Values, which must stay in the same order.
 * The authentication checks are chained with short-circuit &&, so each level runs only when the
 * one before it passed. Authorize then intersects the privilege ids of the User's Roles with those
 * of the Resource. Related Departments and Roles are loaded through their own DAOs, one query per
 * id.
 */
using System;
using System.Collections;
using P = UserManagement.Util.LoadPropertiesFromFile;

namespace UserManagement
{
	/// <summary>
	/// This class is the SQL specific implementation of IUserManagerDao: Users, their Roles and
	/// Departments, authentication, authorization and password change.
	/// </summary>
	public class UserManagerMssqlDao : IUserManagerDao
	{
		/// <summary>
		/// The table and column names come from the ini file, which DBAccess loads when first used:
		/// the shared connection is opened before any statement is built.
		/// </summary>
		public UserManagerMssqlDao()
		{
			UserManagement.Util.DBAccess.GetConnection();
		}

		public int Add(User objUser)
		{
			// Login name and password must both be non-blank before anything is written.
			ValidateDBNonNullFields(objUser, "Add()");
			// Values with a null id yields exactly fifteen values for the fifteen placeholders, in
			// Columns order.
			return GlobalMethods.ExecuteInsert("UserManagerMssqlDao >> Add() >> adding the User " + objUser.LoginName,
				"INSERT INTO " + P.strUM_User_Table_Name + " ( " + Columns() + " ) VALUES ( ? , ? , ? , ? , ? , ? , ? , ? , ? , ? , ? , ? , ? , ? , ? )",
				Values(objUser, null));
		}

		/// <summary>
		/// Deletes the User with its Role, Department and Shift links.
		/// </summary>
		public bool Delete(int iUserId)
		{
			string strMethod = "UserManagerMssqlDao >> Delete() >> deleting the User " + iUserId;
			// Link rows in the Role, Department and Shift tables go first; each may match none, so
			// only the final User delete is checked.
			GlobalMethods.ExecuteNonQuery(strMethod, "DELETE FROM " + P.strUM_User_Role_Table_Name + " WHERE " + P.strUser_Role_Table_UserId + " = ? ", iUserId);
			GlobalMethods.ExecuteNonQuery(strMethod, "DELETE FROM " + P.strUM_User_Department_Table_Name + " WHERE " + P.strUser_Dept_Table_UserId + " = ? ", iUserId);
			GlobalMethods.ExecuteNonQuery(strMethod, "DELETE FROM " + P.strUM_User_Shift_Table_Name + " WHERE " + P.strUser_Shift_Table_UserId + " = ? ", iUserId);
			if (GlobalMethods.ExecuteNonQuery(strMethod, "DELETE FROM " + P.strUM_User_Table_Name + " WHERE " + P.strUser_Table_Id + " = ? ", iUserId) <= 0)
			{
				throw new UserManagementException(strMethod + "\nReason : Failed to delete User " + iUserId);
			}
			return true;
		}

		public bool Update(User objUser)
		{
			ValidateDBNonNullFields(objUser, "Update()");
			string strMethod = "UserManagerMssqlDao >> Update() >> updating the User " + objUser.Id;
			// Replacing each " , " with " = ? , " and appending " = ?" turns "A , B" into "A = ? ,
			// B = ?", so column names must not contain " , ". Values then appends the Id as the
			// sixteenth parameter, for the WHERE.
			if (GlobalMethods.ExecuteNonQuery(strMethod,
				"UPDATE " + P.strUM_User_Table_Name + " SET " + Columns().Replace(" , ", " = ? , ") + " = ? WHERE " + P.strUser_Table_Id + " = ? ",
				Values(objUser, objUser.Id)) <= 0)
			{
				throw new UserManagementException(strMethod + "\nReason : Failed to update User " + objUser.Id);
			}
			return true;
		}

		public User GetUser(int iUserId)
		{
			string strMethod = "UserManagerMssqlDao >> GetUser() >> retrieving the User " + iUserId;
			Hashtable objRow = GlobalMethods.ReadRow(strMethod, "SELECT * FROM " + P.strUM_User_Table_Name + " WHERE " + P.strUser_Table_Id + " = ? ", iUserId);
			if (objRow == null)
			{
				throw new UserManagementException(strMethod + "\nReason : No User with the Id " + iUserId);
			}
			User objUser = new User();
			objUser.Id = Convert.ToInt32(objRow[P.strUser_Table_Id]);
			objUser.EmpId = (string)objRow[P.strUser_Table_Emp_Id];
			objUser.LoginName = (string)objRow[P.strUser_Table_Login_Name];
			string strFirstName = (string)objRow[P.strUser_Table_First_Name];
			string strLastName = (string)objRow[P.strUser_Table_Last_Name];
			// setName is called only when both first and last names are non-blank; otherwise it is
			// skipped, and the middle name from the row is dropped too.
			if (strFirstName != null && !strFirstName.Trim().Equals("") && strLastName != null && !strLastName.Trim().Equals(""))
			{
				objUser.setName(strFirstName, (string)objRow[P.strUser_Table_Middle_Name], strLastName);
			}
			objUser.EmailId = (string)objRow[P.strUser_Table_Email_Id];
			objUser.Password = (string)objRow[P.strUser_Table_Password];
			objUser.Designation = (string)objRow[P.strUser_Table_Designation];
			objUser.SSN = (string)objRow[P.strUser_Table_SSN];
			objUser.setAddress((string)objRow[P.strUser_Table_Address1], (string)objRow[P.strUser_Table_Address2], (string)objRow[P.strUser_Table_City], (string)objRow[P.strUser_Table_Zip_Code]);
			objUser.PhoneNo = (string)objRow[P.strUser_Table_Phone_Number];
			// A null column becomes 0; Convert.ToUInt32 throws OverflowException for a negative
			// stored value.
			objUser.AutoLogOffTimer = Convert.ToUInt32(objRow[P.strUser_Table_AutoLogOffTimer] ?? 0);
			return objUser;
		}

		public ArrayList GetDepartments(int iUserId)
		{
			// Department ids come from this User's link rows; each is loaded with a separate
			// query, and an id with no Department row throws.
			ArrayList arrIds = GlobalMethods.ReadIds("UserManagerMssqlDao >> GetDepartments()",
				"SELECT * FROM " + P.strUM_User_Department_Table_Name + " WHERE " + P.strUser_Dept_Table_UserId + " = ? ", P.strUser_Dept_Table_DeptId, iUserId);
			ArrayList arrDepartments = new ArrayList();
			DepartmentManagerMssqlDao objDao = new DepartmentManagerMssqlDao();
			foreach (int iId in arrIds)
			{
				arrDepartments.Add(objDao.GetDepartment(iId));
			}
			return arrDepartments;
		}

		public ArrayList GetRoles(int iUserId)
		{
			// Roles follow the same pattern, through RoleManagerMssqlDao.GetRole.
			ArrayList arrIds = GlobalMethods.ReadIds("UserManagerMssqlDao >> GetRoles()",
				"SELECT * FROM " + P.strUM_User_Role_Table_Name + " WHERE " + P.strUser_Role_Table_UserId + " = ? ", P.strUser_Role_Table_RoleId, iUserId);
			ArrayList arrRoles = new ArrayList();
			RoleManagerMssqlDao objDao = new RoleManagerMssqlDao();
			foreach (int iId in arrIds)
			{
				arrRoles.Add(objDao.GetRole(iId));
			}
			return arrRoles;
		}

		public bool AssociateDepartment(int iUserId, int iDepartmentId)
		{
			// True when a link row was inserted; the User and Department rows themselves are not
			// looked up here.
			return GlobalMethods.ExecuteNonQuery("UserManagerMssqlDao >> AssociateDepartment()",
				"INSERT INTO " + P.strUM_User_Department_Table_Name + " ( " + P.strUser_Dept_Table_UserId + " , " + P.strUser_Dept_Table_DeptId + " ) VALUES ( ? , ? )", iUserId, iDepartmentId) > 0;
		}

		public bool DissociateDepartment(int iUserId, int iDepartmentId)
		{
			// Removes only the link matching both ids, and returns false when none existed.
			return GlobalMethods.ExecuteNonQuery("UserManagerMssqlDao >> DissociateDepartment()",
				"DELETE FROM " + P.strUM_User_Department_Table_Name + " WHERE " + P.strUser_Dept_Table_UserId + " = ? AND " + P.strUser_Dept_Table_DeptId + " = ? ", iUserId, iDepartmentId) > 0;
		}

		public bool AssociateRole(int iUserId, int iRoleId)
		{
			return GlobalMethods.ExecuteNonQuery("UserManagerMssqlDao >> AssociateRole()",
				"INSERT INTO " + P.strUM_User_Role_Table_Name + " ( " + P.strUser_Role_Table_UserId + " , " + P.strUser_Role_Table_RoleId + " ) VALUES ( ? , ? )", iUserId, iRoleId) > 0;
		}

		public bool DissociateRole(int iUserId, int iRoleId)
		{
			return GlobalMethods.ExecuteNonQuery("UserManagerMssqlDao >> DissociateRole()",
				"DELETE FROM " + P.strUM_User_Role_Table_Name + " WHERE " + P.strUser_Role_Table_UserId + " = ? AND " + P.strUser_Role_Table_RoleId + " = ? ", iUserId, iRoleId) > 0;
		}

		/// <summary>
		/// True when the User exists with this password.
		/// </summary>
		public bool Authenticate(int iUserId, String strPassword)
		{
			// Id and password must match the same row; any non-null row counts as success.
			return GlobalMethods.ReadRow("UserManagerMssqlDao >> Authenticate()",
				"SELECT * FROM " + P.strUM_User_Table_Name + " WHERE " + P.strUser_Table_Id + " = ? AND " + P.strUser_Table_Password + " = ? ", iUserId, strPassword) != null;
		}

		/// <summary>
		/// True when the password is right and the User has the Role.
		/// </summary>
		public bool Authenticate(int iUserId, String strPassword, int iRoleId)
		{
			// Short-circuit && skips the role query when the password check fails.
			return Authenticate(iUserId, strPassword) && GlobalMethods.ReadRow("UserManagerMssqlDao >> Authenticate()",
				"SELECT * FROM " + P.strUM_User_Role_Table_Name + " WHERE " + P.strUser_Role_Table_UserId + " = ? AND " + P.strUser_Role_Table_RoleId + " = ? ", iUserId, iRoleId) != null;
		}

		/// <summary>
		/// True when the password is right and the User has the Role and belongs to the Department.
		/// </summary>
		public bool Authenticate(int iUserId, String strPassword, int iRoleId, int iDepartmentId)
		{
			// Builds on the role check, so three queries run when all pass: password, role link,
			// then department link.
			return Authenticate(iUserId, strPassword, iRoleId) && GlobalMethods.ReadRow("UserManagerMssqlDao >> Authenticate()",
				"SELECT * FROM " + P.strUM_User_Department_Table_Name + " WHERE " + P.strUser_Dept_Table_UserId + " = ? AND " + P.strUser_Dept_Table_DeptId + " = ? ", iUserId, iDepartmentId) != null;
		}

		/// <summary>
		/// True when the password is right and one of the User's Roles holds a Privilege linked to the Resource.
		/// </summary>
		public bool Authorize(int iUserId, String strPassword, int iResourceId)
		{
			if (!Authenticate(iUserId, strPassword))
			{
				return false;
			}
			// GetRoles loads every Role in full. The loop stops at the first Role that reaches the
			// Resource, and a User with no Roles is refused.
			foreach (Role objRole in GetRoles(iUserId))
			{
				if (RoleHasResource(objRole.Id, iResourceId))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True when the password is right, the User has the Role and the Role holds a Privilege linked to the Resource.
		/// </summary>
		public bool Authorize(int iUserId, int iRoleId, String strPassword, int iResourceId)
		{
			// The given Role must be one of the User's; any other Roles the User holds are not
			// considered.
			return Authenticate(iUserId, strPassword, iRoleId) && RoleHasResource(iRoleId, iResourceId);
		}

		/// <summary>
		/// Sets the new password when the old one matches; false otherwise.
		/// </summary>
		public bool ChangePassword(int userid, string strNewPassword, string strOldPassword)
		{
			// Only the new password is checked for blank; the old one goes straight into the
			// WHERE.
			if (strNewPassword == null || strNewPassword.Trim().Equals(""))
			{
				throw new UserManagementException("UserManagerMssqlDao >> ChangePassword() >> UserManagementException - Invalid Value for the Password");
			}
			// Matching the old password inside the WHERE makes the check and the write a single
			// statement: a wrong old password or an unknown User updates zero rows and yields
			// false.
			return GlobalMethods.ExecuteNonQuery("UserManagerMssqlDao >> ChangePassword() >> changing the password of the User " + userid,
				"UPDATE " + P.strUM_User_Table_Name + " SET " + P.strUser_Table_Password + " = ? WHERE " + P.strUser_Table_Id + " = ? AND " + P.strUser_Table_Password + " = ? ",
				strNewPassword, userid, strOldPassword) > 0;
		}

		/// <summary>
		/// Both id lists are read in full, then each Role privilege is looked up in the Resource
		/// list. For example, Role privileges 3 and 7 against Resource privileges 7 and 9 return
		/// true at 7, while an empty list on either side returns false.
		/// </summary>
		private bool RoleHasResource(int iRoleId, int iResourceId)
		{
			ArrayList arrRolePrivileges = GlobalMethods.ReadIds("UserManagerMssqlDao >> Authorize()",
				"SELECT * FROM " + P.strUM_Role_Privilege_Table_Name + " WHERE " + P.strRole_Privilege_Table_RoleId + " = ? ", P.strRole_Privilege_Table_PrivilegeId, iRoleId);
			ArrayList arrResourcePrivileges = GlobalMethods.ReadIds("UserManagerMssqlDao >> Authorize()",
				"SELECT * FROM " + P.strUM_Resource_Privilege_Table_Name + " WHERE " + P.strResource_Privilege_Table_Resource_Id + " = ? ", P.strResource_Privilege_Table_Privilege_Id, iResourceId);
			foreach (int iPrivilegeId in arrRolePrivileges)
			{
				if (arrResourcePrivileges.Contains(iPrivilegeId))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Fifteen columns joined by " , "; Add and Update both depend on this order and on this
		/// separator.
		/// </summary>
		private static string Columns()
		{
			return P.strUser_Table_Emp_Id + " , " + P.strUser_Table_Login_Name + " , " + P.strUser_Table_First_Name + " , " + P.strUser_Table_Middle_Name + " , " +
				P.strUser_Table_Last_Name + " , " + P.strUser_Table_Email_Id + " , " + P.strUser_Table_Password + " , " + P.strUser_Table_Designation + " , " +
				P.strUser_Table_SSN + " , " + P.strUser_Table_Address1 + " , " + P.strUser_Table_Address2 + " , " + P.strUser_Table_City + " , " +
				P.strUser_Table_Zip_Code + " , " + P.strUser_Table_Phone_Number + " , " + P.strUser_Table_AutoLogOffTimer;
		}

		private static object[] Values(User objUser, object objId)
		{
			// The same fifteen values in Columns order, with AutoLogOffTimer passed as stored on
			// the User.
			ArrayList arrValues = new ArrayList(new object[] { objUser.EmpId, objUser.LoginName, objUser.FirstName, objUser.MiddleName,
				objUser.LastName, objUser.EmailId, objUser.Password, objUser.Designation, objUser.SSN, objUser.Address1, objUser.Address2,
				objUser.City, objUser.ZipCode, objUser.PhoneNo, objUser.AutoLogOffTimer });
			// Update passes the Id so it lands after the SET values and matches the WHERE
			// placeholder; Add passes null for no extra value.
			if (objId != null)
			{
				arrValues.Add(objId);
			}
			return arrValues.ToArray();
		}

		/// <summary>
		/// A null User is reported as an invalid Login Name; only login name and password are
		/// required.
		/// </summary>
		private void ValidateDBNonNullFields(User objUser, string strMethod)
		{
			if (objUser == null || objUser.LoginName == null || objUser.LoginName.Trim().Equals(""))
			{
				throw new UserManagementException("UserManagerMssqlDao >> " + strMethod + " >> UserManagementException - Invalid Value for the Login Name");
			}
			if (objUser.Password == null || objUser.Password.Trim().Equals(""))
			{
				throw new UserManagementException("UserManagerMssqlDao >> " + strMethod + " >> UserManagementException - Invalid Value for the Password");
			}
		}
	}
}
