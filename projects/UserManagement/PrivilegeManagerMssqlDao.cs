/*
 * Builds parameterized SQL against the Privilege table and its Role and Resource link tables, with
 * names from LoadPropertiesFromFile, and runs it through GlobalMethods. Add and Update store Name,
 * Description and the UIDetails byte array as one row. Delete clears both link tables before the
 * Privilege row, and GetPrivilege reads the row back, throwing when the Id is absent.
 */
using System;
using System.Collections;
using P = UserManagement.Util.LoadPropertiesFromFile;

namespace UserManagement
{
	/// <summary>
	/// This class is the SQL specific implementation of IPrivilegeManagerDao: the Privilege rows
	/// with their packed tool UI details.
	/// </summary>
	public class PrivilegeManagerMssqlDao : IPrivilegeManagerDao
	{
		/// <summary>
		/// The table and column names come from the ini file, which DBAccess loads when first used:
		/// the shared connection is opened before any statement is built.
		/// </summary>
		public PrivilegeManagerMssqlDao()
		{
			UserManagement.Util.DBAccess.GetConnection();
		}

		public int Add(Privilege objPrivilege)
		{
			ValidateDBNonNullFields(objPrivilege, "Add()");
			// Only Name is checked; Description and UIDetails go in as given, null included, and
			// the Id value is not listed.
			return GlobalMethods.ExecuteInsert("PrivilegeManagerMssqlDao >> Add() >> adding the Privilege " + objPrivilege.Name,
				"INSERT INTO " + P.strUM_Privilege_Table_Name + " ( " + P.strPrivilege_Table_Privilege_Name + " , " + P.strPrivilege_Table_Desc + " , " + P.strPrivilege_Table_UIDetails + " ) VALUES ( ? , ? , ? )",
				objPrivilege.Name, objPrivilege.Description, objPrivilege.UIDetails);
		}

		/// <summary>
		/// Deletes the Privilege and its links to Roles and Resources.
		/// </summary>
		public bool Delete(int iPrivilegeId)
		{
			string strMethod = "PrivilegeManagerMssqlDao >> Delete() >> deleting the Privilege " + iPrivilegeId;
			// Links are removed first so no Role or Resource is left naming the deleted id; these
			// two deletes may affect zero rows.
			GlobalMethods.ExecuteNonQuery(strMethod, "DELETE FROM " + P.strUM_Role_Privilege_Table_Name + " WHERE " + P.strRole_Privilege_Table_PrivilegeId + " = ? ", iPrivilegeId);
			GlobalMethods.ExecuteNonQuery(strMethod, "DELETE FROM " + P.strUM_Resource_Privilege_Table_Name + " WHERE " + P.strResource_Privilege_Table_Privilege_Id + " = ? ", iPrivilegeId);
			// A zero count here means no Privilege had this Id, which throws after the link
			// deletes have already run.
			if (GlobalMethods.ExecuteNonQuery(strMethod, "DELETE FROM " + P.strUM_Privilege_Table_Name + " WHERE " + P.strPrivilege_Table_Privilege_Id + " = ? ", iPrivilegeId) <= 0)
			{
				throw new UserManagementException(strMethod + "\nReason : Failed to delete Privilege " + iPrivilegeId);
			}
			return true;
		}

		public bool Update(Privilege objPrivilege)
		{
			ValidateDBNonNullFields(objPrivilege, "Update()");
			string strMethod = "PrivilegeManagerMssqlDao >> Update() >> updating the Privilege " + objPrivilege.Id;
			// The WHERE matches on the object's Id, so an unknown or unset Id updates zero rows
			// and throws.
			if (GlobalMethods.ExecuteNonQuery(strMethod,
				"UPDATE " + P.strUM_Privilege_Table_Name + " SET " + P.strPrivilege_Table_Privilege_Name + " = ? , " + P.strPrivilege_Table_Desc + " = ? , " + P.strPrivilege_Table_UIDetails + " = ? WHERE " + P.strPrivilege_Table_Privilege_Id + " = ? ",
				objPrivilege.Name, objPrivilege.Description, objPrivilege.UIDetails, objPrivilege.Id) <= 0)
			{
				throw new UserManagementException(strMethod + "\nReason : Failed to update Privilege " + objPrivilege.Id);
			}
			return true;
		}

		public Privilege GetPrivilege(int iPrivilegeId)
		{
			string strMethod = "PrivilegeManagerMssqlDao >> GetPrivilege() >> retrieving the Privilege " + iPrivilegeId;
			Hashtable objRow = GlobalMethods.ReadRow(strMethod, "SELECT * FROM " + P.strUM_Privilege_Table_Name + " WHERE " + P.strPrivilege_Table_Privilege_Id + " = ? ", iPrivilegeId);
			if (objRow == null)
			{
				throw new UserManagementException(strMethod + "\nReason : No Privilege with the Id " + iPrivilegeId);
			}
			Privilege objPrivilege = new Privilege();
			objPrivilege.Id = Convert.ToInt32(objRow[P.strPrivilege_Table_Privilege_Id]);
			objPrivilege.Name = (string)objRow[P.strPrivilege_Table_Privilege_Name];
			objPrivilege.Description = (string)objRow[P.strPrivilege_Table_Desc];
			// The column is cast directly to a byte array, so ReadRow must return it as one.
			objPrivilege.UIDetails = (byte[])objRow[P.strPrivilege_Table_UIDetails];
			return objPrivilege;
		}

		/// <summary>
		/// A null Privilege is reported the same way as a blank Name.
		/// </summary>
		private void ValidateDBNonNullFields(Privilege objPrivilege, string strMethod)
		{
			if (objPrivilege == null || objPrivilege.Name == null || objPrivilege.Name.Trim().Equals(""))
			{
				throw new UserManagementException("PrivilegeManagerMssqlDao >> " + strMethod + " >> UserManagementException - Invalid Value for the Name");
			}
		}
	}
}
