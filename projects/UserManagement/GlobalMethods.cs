using System;
using System.Collections;
using MySqlConnector;
using UserManagement.Util;

namespace UserManagement
{
	/// <summary>
	/// Methods shared by the DAOs and the screens: releasing commands and readers, the lists of
	/// all Users, Roles and Privileges, and the statement helpers of the User, Department and
	/// Privilege DAOs (values always go in as "?" parameters).
	/// </summary>
	public class GlobalMethods
	{
		/// <summary>
		/// Closes the reader (if any) and disposes the command (if any). The shared connection stays open.
		/// </summary>
		public static void Cleanup(MySqlCommand objCommand, MySqlDataReader objReader)
		{
			if (objReader != null && !objReader.IsClosed)
			{
				objReader.Close();
			}
			Cleanup(objCommand);
		}

		public static void Cleanup(MySqlCommand objCommand)
		{
			if (objCommand != null)
			{
				objCommand.Dispose();
			}
		}

		/// <summary>
		/// All Users of the User table, as User objects.
		/// </summary>
		public static ArrayList GetAllUsers()
		{
			UserManagerMssqlDao objDao = new UserManagerMssqlDao();
			ArrayList arrIds = ReadIds("GetAllUsers()", "SELECT * FROM " + LoadPropertiesFromFile.strUM_User_Table_Name, LoadPropertiesFromFile.strUser_Table_Id);
			ArrayList arrUsers = new ArrayList();
			foreach (int iId in arrIds)
			{
				arrUsers.Add(objDao.GetUser(iId));
			}
			return arrUsers;
		}

		/// <summary>
		/// All Roles of the Role table, as Role objects.
		/// </summary>
		public static ArrayList GetAllRoles()
		{
			RoleManagerMssqlDao objDao = new RoleManagerMssqlDao();
			ArrayList arrIds = ReadIds("GetAllRoles()", "SELECT * FROM " + LoadPropertiesFromFile.strUM_Role_Table_Name, LoadPropertiesFromFile.strRole_Table_Role_Id);
			ArrayList arrRoles = new ArrayList();
			foreach (int iId in arrIds)
			{
				arrRoles.Add(objDao.GetRole(iId));
			}
			return arrRoles;
		}

		/// <summary>
		/// All Privileges of the Privilege table, as Privilege objects.
		/// </summary>
		public static ArrayList GetAllPrivileges()
		{
			PrivilegeManagerMssqlDao objDao = new PrivilegeManagerMssqlDao();
			ArrayList arrIds = ReadIds("GetAllPrivileges()", "SELECT * FROM " + LoadPropertiesFromFile.strUM_Privilege_Table_Name, LoadPropertiesFromFile.strPrivilege_Table_Privilege_Id);
			ArrayList arrPrivileges = new ArrayList();
			foreach (int iId in arrIds)
			{
				arrPrivileges.Add(objDao.GetPrivilege(iId));
			}
			return arrPrivileges;
		}

		/// <summary>
		/// Runs an INSERT, UPDATE or DELETE with its values as "?" parameters; returns the rows affected.
		/// </summary>
		internal static int ExecuteNonQuery(string strMethod, string strSql, params object[] arrValues)
		{
			MySqlCommand objCommand = null;
			try
			{
				objCommand = Prepare(strSql, arrValues);
				return objCommand.ExecuteNonQuery();
			}
			catch (UserManagementException e)
			{
				throw new UserManagementException(strMethod + " >> UserManagementException\nReason : " + e.Message);
			}
			catch (MySqlException e)
			{
				throw new UserManagementException(strMethod + " >> SQLException\nReason : " + e.Message);
			}
			finally
			{
				Cleanup(objCommand);
			}
		}

		/// <summary>
		/// Runs an INSERT and returns the id it generated (SELECT @@IDENTITY on the same connection).
		/// </summary>
		internal static int ExecuteInsert(string strMethod, string strSql, params object[] arrValues)
		{
			MySqlCommand objCommand = null;
			try
			{
				objCommand = Prepare(strSql, arrValues);
				objCommand.ExecuteNonQuery();
				objCommand.Parameters.Clear();
				objCommand.CommandText = "SELECT @@IDENTITY";
				string strId = objCommand.ExecuteScalar().ToString();
				if (strId.Equals(""))
				{
					throw new UserManagementException("Failed to add the row");
				}
				return int.Parse(strId);
			}
			catch (UserManagementException e)
			{
				throw new UserManagementException(strMethod + " >> UserManagementException\nReason : " + e.Message);
			}
			catch (MySqlException e)
			{
				throw new UserManagementException(strMethod + " >> SQLException\nReason : " + e.Message);
			}
			finally
			{
				Cleanup(objCommand);
			}
		}

		/// <summary>
		/// Runs a SELECT and returns the values of one integer column, read before any other statement runs.
		/// </summary>
		internal static ArrayList ReadIds(string strMethod, string strSql, string strColumn, params object[] arrValues)
		{
			ArrayList arrIds = new ArrayList();
			MySqlCommand objCommand = null;
			MySqlDataReader objReader = null;
			try
			{
				objCommand = Prepare(strSql, arrValues);
				objReader = objCommand.ExecuteReader();
				while (objReader.Read())
				{
					arrIds.Add(Convert.ToInt32(objReader[strColumn]));
				}
			}
			catch (UserManagementException e)
			{
				throw new UserManagementException(strMethod + " >> UserManagementException\nReason : " + e.Message);
			}
			catch (MySqlException e)
			{
				throw new UserManagementException(strMethod + " >> SQLException\nReason : " + e.Message);
			}
			finally
			{
				Cleanup(objCommand, objReader);
			}
			return arrIds;
		}

		/// <summary>
		/// Runs a SELECT and returns its first row as column name/value pairs (DBNull as null), or null.
		/// </summary>
		internal static Hashtable ReadRow(string strMethod, string strSql, params object[] arrValues)
		{
			Hashtable objRow = null;
			MySqlCommand objCommand = null;
			MySqlDataReader objReader = null;
			try
			{
				objCommand = Prepare(strSql, arrValues);
				objReader = objCommand.ExecuteReader();
				if (objReader.Read())
				{
					objRow = new Hashtable(StringComparer.OrdinalIgnoreCase);
					for (int i = 0; i < objReader.FieldCount; i++)
					{
						objRow[objReader.GetName(i)] = objReader.IsDBNull(i) ? null : objReader.GetValue(i);
					}
				}
			}
			catch (UserManagementException e)
			{
				throw new UserManagementException(strMethod + " >> UserManagementException\nReason : " + e.Message);
			}
			catch (MySqlException e)
			{
				throw new UserManagementException(strMethod + " >> SQLException\nReason : " + e.Message);
			}
			finally
			{
				Cleanup(objCommand, objReader);
			}
			return objRow;
		}

		private static MySqlCommand Prepare(string strSql, object[] arrValues)
		{
			MySqlConnection objConnection = DBAccess.GetConnection();
			DBAccess.ValidateConnection(objConnection);
			MySqlCommand objCommand = DBAccess.PrepareStatement(objConnection, strSql);
			for (int i = 0; i < arrValues.Length; i++)
			{
				DBAccess.SetValue(objCommand, i + 1, arrValues[i]);
			}
			return objCommand;
		}
	}
}
