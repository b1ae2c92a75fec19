/*
 * Builds parameterized SQL against the Department table and its sub-department and User-department
 * link tables, with names from LoadPropertiesFromFile, and runs it through GlobalMethods. Writes
 * validate the Department first, and deletes clear link rows before the main row. Reads turn a row
 * into a Department through its validating setters. Linked ids are resolved one at a time through
 * GetDepartment or UserManagerMssqlDao.GetUser, so one missing row throws for the whole list.
 */
using System;
using System.Collections;
using P = UserManagement.Util.LoadPropertiesFromFile;

namespace UserManagement
{
	/// <summary>
	/// This class is the SQL specific implementation of IDepartmentManagerDao: Departments, their
	/// sub-departments and their Users.
	/// </summary>
	public class DepartmentManagerMssqlDao : IDepartmentManagerDao
	{
		/// <summary>
		/// The table and column names come from the ini file, which DBAccess loads when first used:
		/// the shared connection is opened before any statement is built.
		/// </summary>
		public DepartmentManagerMssqlDao()
		{
			UserManagement.Util.DBAccess.GetConnection();
		}

		public int Add(Department objDepartment)
		{
			// The Id column is not listed, so the Department's Id value plays no part in the
			// insert.
			ValidateDBNonNullFields(objDepartment, "Add()");
			return GlobalMethods.ExecuteInsert("DepartmentManagerMssqlDao >> Add() >> adding the Department " + objDepartment.Name,
				"INSERT INTO " + P.strUM_Department_Table_Name + " ( " + P.strDept_Table_Dept_Name + " , " + P.strDept_Table_Org_Id + " , " + P.strDept_Table_Dept_Address + " , " + P.strDept_Table_Desc + " ) VALUES ( ? , ? , ? , ? )",
				objDepartment.Name, objDepartment.OrganizationId, objDepartment.Address, objDepartment.Description);
		}

		/// <summary>
		/// Deletes the Department with its sub-department links and its User links.
		/// </summary>
		public bool Delete(int iDepartmentId)
		{
			string strMethod = "DepartmentManagerMssqlDao >> Delete() >> deleting the Department " + iDepartmentId;
			// A Department can be either end of a sub-department link, so rows naming it as parent
			// or as child are both removed.
			GlobalMethods.ExecuteNonQuery(strMethod, "DELETE FROM " + P.strUM_Sub_Department_Table_Name + " WHERE " + P.strSub_Dept_Table_Dept_Id + " = ? OR " + P.strSub_Dept_Table_Sub_Dept_Id + " = ? ", iDepartmentId, iDepartmentId);
			GlobalMethods.ExecuteNonQuery(strMethod, "DELETE FROM " + P.strUM_User_Department_Table_Name + " WHERE " + P.strUser_Dept_Table_DeptId + " = ? ", iDepartmentId);
			// Only this delete is checked: zero link rows is normal, but zero Department rows
			// means the Id does not exist, and that throws.
			if (GlobalMethods.ExecuteNonQuery(strMethod, "DELETE FROM " + P.strUM_Department_Table_Name + " WHERE " + P.strDept_Table_Dept_Id + " = ? ", iDepartmentId) <= 0)
			{
				throw new UserManagementException(strMethod + "\nReason : Failed to delete Department " + iDepartmentId);
			}
			return true;
		}

		public bool Update(Department objDepartment)
		{
			ValidateDBNonNullFields(objDepartment, "Update()");
			string strMethod = "DepartmentManagerMssqlDao >> Update() >> updating the Department " + objDepartment.Id;
			// The Id comes from the object, so a Department built with the parameterless
			// constructor and never given an Id matches no row, updates nothing and throws below.
			if (GlobalMethods.ExecuteNonQuery(strMethod,
				"UPDATE " + P.strUM_Department_Table_Name + " SET " + P.strDept_Table_Dept_Name + " = ? , " + P.strDept_Table_Org_Id + " = ? , " + P.strDept_Table_Dept_Address + " = ? , " + P.strDept_Table_Desc + " = ? WHERE " + P.strDept_Table_Dept_Id + " = ? ",
				objDepartment.Name, objDepartment.OrganizationId, objDepartment.Address, objDepartment.Description, objDepartment.Id) <= 0)
			{
				throw new UserManagementException(strMethod + "\nReason : Failed to update Department " + objDepartment.Id);
			}
			return true;
		}

		public Department GetDepartment(int iDepartmentId)
		{
			string strMethod = "DepartmentManagerMssqlDao >> GetDepartment() >> retrieving the Department " + iDepartmentId;
			Hashtable objRow = GlobalMethods.ReadRow(strMethod, "SELECT * FROM " + P.strUM_Department_Table_Name + " WHERE " + P.strDept_Table_Dept_Id + " = ? ", iDepartmentId);
			if (objRow == null)
			{
				throw new UserManagementException(strMethod + "\nReason : No Department with the Id " + iDepartmentId);
			}
			Department objDepartment = new Department();
			// Each value passes through the Department setters, so a stored row with a blank name
			// or a non-positive id throws here instead of returning a partial object.
			objDepartment.Id = Convert.ToInt32(objRow[P.strDept_Table_Dept_Id]);
			objDepartment.Name = (string)objRow[P.strDept_Table_Dept_Name];
			objDepartment.OrganizationId = Convert.ToInt32(objRow[P.strDept_Table_Org_Id]);
			objDepartment.Address = (string)objRow[P.strDept_Table_Dept_Address];
			objDepartment.Description = (string)objRow[P.strDept_Table_Desc];
			return objDepartment;
		}

		public ArrayList GetSubDepartments(int iDepartmentId)
		{
			// ReadIds takes the sub-department column from every row whose parent is this
			// Department. Each id then costs one more query, and a child id with no Department row
			// throws from GetDepartment.
			ArrayList arrIds = GlobalMethods.ReadIds("DepartmentManagerMssqlDao >> GetSubDepartments()",
				"SELECT * FROM " + P.strUM_Sub_Department_Table_Name + " WHERE " + P.strSub_Dept_Table_Dept_Id + " = ? ", P.strSub_Dept_Table_Sub_Dept_Id, iDepartmentId);
			ArrayList arrDepartments = new ArrayList();
			foreach (int iId in arrIds)
			{
				arrDepartments.Add(GetDepartment(iId));
			}
			return arrDepartments;
		}

		public ArrayList GetUsers(int iDepartmentId)
		{
			ArrayList arrIds = GlobalMethods.ReadIds("DepartmentManagerMssqlDao >> GetUsers()",
				"SELECT * FROM " + P.strUM_User_Department_Table_Name + " WHERE " + P.strUser_Dept_Table_DeptId + " = ? ", P.strUser_Dept_Table_UserId, iDepartmentId);
			ArrayList arrUsers = new ArrayList();
			// Users are loaded through the User DAO, whose constructor opens the same shared
			// connection.
			UserManagerMssqlDao objDao = new UserManagerMssqlDao();
			foreach (int iId in arrIds)
			{
				arrUsers.Add(objDao.GetUser(iId));
			}
			return arrUsers;
		}

		public bool AssociateDepartment(Department objSubDepartment, Department objDepartment)
		{
			// Values follow the column order, sub-department first and then its parent; the result
			// is true when a row was inserted.
			return GlobalMethods.ExecuteNonQuery("DepartmentManagerMssqlDao >> AssociateDepartment()",
				"INSERT INTO " + P.strUM_Sub_Department_Table_Name + " ( " + P.strSub_Dept_Table_Sub_Dept_Id + " , " + P.strSub_Dept_Table_Dept_Id + " ) VALUES ( ? , ? )",
				objSubDepartment.Id, objDepartment.Id) > 0;
		}

		public bool DissociateDepartment(int iSubDepartmentId, int iDepartmentId)
		{
			// Both ids must match, so only that one parent-child link is removed and both
			// Departments remain.
			return GlobalMethods.ExecuteNonQuery("DepartmentManagerMssqlDao >> DissociateDepartment()",
				"DELETE FROM " + P.strUM_Sub_Department_Table_Name + " WHERE " + P.strSub_Dept_Table_Sub_Dept_Id + " = ? AND " + P.strSub_Dept_Table_Dept_Id + " = ? ",
				iSubDepartmentId, iDepartmentId) > 0;
		}

		/// <summary>
		/// Repeats the Name and OrganizationId checks from the setters, which the parameterless
		/// constructor skips; a null Department is reported as an invalid Name.
		/// </summary>
		private void ValidateDBNonNullFields(Department objDepartment, string strMethod)
		{
			if (objDepartment == null || objDepartment.Name == null || objDepartment.Name.Trim().Equals(""))
			{
				throw new UserManagementException("DepartmentManagerMssqlDao >> " + strMethod + " >> UserManagementException - Invalid Value for the Name");
			}
			if (objDepartment.OrganizationId <= 0)
			{
				throw new UserManagementException("DepartmentManagerMssqlDao >> " + strMethod + " >> UserManagementException - Invalid Value for the Organization Id");
			}
		}
	}
}
