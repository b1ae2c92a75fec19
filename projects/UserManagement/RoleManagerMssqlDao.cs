/*
 * Stores and reads Roles and their links to Privileges and Users, building SQL text from table and
 * column names held in LoadPropertiesFromFile and binding values to positional ? placeholders
 * through DBAccess. Each public method gets a connection, validates it, runs its statements, and
 * rewraps every failure as a UserManagementException that begins with the class and method name.
 * Finally blocks release the command and any reader through GlobalMethods.Cleanup. Add and Update
 * first pass the Role through ValidateDBNonNullFields. Delete is the only method that uses a
 * transaction, and GetPrivileges and GetUsers first gather ids, then resolve each one through
 * another DAO.
 */
using System;
using System.Collections;
using System.Text;

using MySqlConnector;
using UserManagement.Util;

namespace UserManagement
{
    /// <summary>
	/// This class is the SQL SERVER RDBMS specific implementation of IRoleManagerDao interface. 
	/// 
	/// It provides methods to manage the Roles and Role-Privileges in the underlying RDBMS.
	/// </summary>
	public class RoleManagerMssqlDao : IRoleManagerDao
	{
		
		/// <summary>
		/// This method adds a new Role to the underlying RDBMS.
		/// 
		/// @param objRole the new Role to be added
		/// </summary>
		/// <returns>Id of the new Role</returns>
		public int Add(Role objRole)
		{
			// Validation runs before the try block, so an invalid Role raises the validator's own
			// message and is not wrapped with the Add() reason text.
			ValidateDBNonNullFields(objRole, "Add()");
			// Stays 0 only if the method throws; on a normal return it holds the parsed new key.
			int iRoleId = 0;
			
			MySqlConnector.MySqlConnection conn = null;
			MySqlConnector.MySqlCommand command = null;
			// The reader is never opened here; it stays null and is passed to Cleanup only to
			// share that overload with the read methods.
			MySqlConnector.MySqlDataReader rs = null;
			StringBuilder sbQuery = new StringBuilder();

			try
			{
				conn = DBAccess.GetConnection();
				DBAccess.ValidateConnection(conn);
				
				// For example, this builds "INSERT INTO <role table> ( <name col> , <org col> ,
				// <desc col> ) VALUES ( ? , ? , ? )", with placeholder 1 taking Name, 2 taking
				// OrganizationId and 3 taking Description, in that order.
				sbQuery.Append("INSERT INTO ");
				sbQuery.Append(LoadPropertiesFromFile.strUM_Role_Table_Name);
				sbQuery.Append(" ( ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Table_Role_Name);
				sbQuery.Append(" , ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Table_Organization_Id);
				sbQuery.Append(" , ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Table_Description);
				sbQuery.Append(" ) VALUES ( ? , ? , ? )");
				command = DBAccess.PrepareStatement(conn, sbQuery.ToString());
				DBAccess.SetValue(command, 1, objRole.Name);
				DBAccess.SetValue(command, 2, objRole.OrganizationId);
				// Description is never validated, so it may be null or empty here.
				DBAccess.SetValue(command, 3, objRole.Description);
				command.ExecuteNonQuery();
				
				// The same command and connection are reused for the identity query right after
				// the insert, so the key is read in the same session that inserted the row.
				command.CommandText = "SELECT @@IDENTITY";
				// When the scalar comes back as DBNull, ToString yields an empty string, which
				// leads to the "Failed to add Role" branch below.
				string strRoleId = command.ExecuteScalar().ToString();
				if (!strRoleId.Equals("") && strRoleId != null)
				{
					// int.Parse throws on text that is not a whole number in int range; that lands
					// in the general Exception catch.
					iRoleId = int.Parse(strRoleId);
				}
				else
				{
					throw new UserManagementException("Failed to add Role " + objRole.Name);
				}
			}
			catch (UserManagementException e)
			{
				// An inner UserManagementException is wrapped again, so its message nests: "... in
				// adding the Role X\nReason : Failed to add Role X".
				throw new UserManagementException("RoleManagerMssqlDao >> Add() >> UserManagementException in adding the Role " + objRole.Name + "\nReason : " + e.Message);
			}
			catch (MySqlConnector.MySqlException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> Add() >> SQLException in adding the Role " + objRole.Name + "\nReason : " + e.Message);
			}
			catch (Exception e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> Add() >> Exception in adding the Role " + objRole.Name + "\nReason : " + e.Message);
			}
			finally
			{
				try
				{
					GlobalMethods.Cleanup(command, rs);
				}
				catch (Exception e)
				{
					throw new UserManagementException("RoleManagerMssqlDao >> Add() >> Exception in cleanup\nReason : " + e.Message);
				}
			}
			
			// Add either returns the new key or throws; it never returns 0 on a normal exit.
			return iRoleId;
		}
		
		/// <summary>
		/// This method deletes an existing Role from the underlying RDBMS.
		/// 
		/// @param iRoleId the Role Id of the Role to be deleted
		/// </summary>
		public bool Delete(int iRoleId)
		{
			// Set to true only after the final delete removes at least one row; the finally block
			// reads this flag to choose commit or rollback.
			bool bRetVal = false;
			
			MySqlConnector.MySqlConnection conn = null;
			MySqlConnector.MySqlCommand command = null;
			StringBuilder sbQuery = new StringBuilder();
			MySqlConnector.MySqlTransaction tr = null;

			try
			{
				conn = DBAccess.GetConnection();
				DBAccess.ValidateConnection(conn);

				// All three deletes below join this one transaction through command.Transaction,
				// so they commit or roll back together.
				tr = conn.BeginTransaction();

				/*Delete this Role's association with any Privileges*/
				sbQuery.Append("DELETE FROM ");
				// Link rows in the Role-Privilege table are removed first. The role row itself is
				// deleted last, inside the same transaction.
				sbQuery.Append(LoadPropertiesFromFile.strUM_Role_Privilege_Table_Name);
				sbQuery.Append(" WHERE ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Privilege_Table_RoleId);
				sbQuery.Append(" = ? ");
				command = DBAccess.PrepareStatement(conn, sbQuery.ToString());
				// The same iRoleId is bound as placeholder 1 in each of the three statements.
				DBAccess.SetValue(command, 1, iRoleId);
				command.Transaction = tr;
				// Deleting zero link rows here is not an error; a Role with no Privileges still
				// goes on to the next step.
				command.ExecuteNonQuery();
				
				/*Delete this Role's association with any Users*/
				sbQuery.Remove(0, sbQuery.Length);
				sbQuery.Append("DELETE FROM ");
				sbQuery.Append(LoadPropertiesFromFile.strUM_User_Role_Table_Name);
				sbQuery.Append(" WHERE ");
				sbQuery.Append(LoadPropertiesFromFile.strUser_Role_Table_RoleId);
				sbQuery.Append(" = ? ");
				// Each step prepares a fresh command from the rebuilt query text; only the last
				// one is left in the variable for commit, rollback and cleanup.
				command = DBAccess.PrepareStatement(conn, sbQuery.ToString());
				DBAccess.SetValue(command, 1, iRoleId);
				command.Transaction = tr;
				command.ExecuteNonQuery();
				
				/*Delete this Role*/
				sbQuery.Remove(0, sbQuery.Length);
				sbQuery.Append("DELETE FROM ");
				sbQuery.Append(LoadPropertiesFromFile.strUM_Role_Table_Name);
				sbQuery.Append(" WHERE ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Table_Role_Id);
				sbQuery.Append(" = ? ");
				command = DBAccess.PrepareStatement(conn, sbQuery.ToString());
				DBAccess.SetValue(command, 1, iRoleId);
				command.Transaction = tr;

				// Trace: if role 7 has two privilege links, one user link and no role row, the
				// first two deletes succeed, this one affects 0 rows and the method throws.
				// bRetVal stays false, so the finally block rolls back and both link deletions are
				// undone.
				if (command.ExecuteNonQuery() > 0)
				{
					bRetVal = true;
				}
				else
				{
					throw new UserManagementException("Failed to delete Role " + iRoleId);
				}
			}
			catch (UserManagementException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> Delete() >> UserManagementException in deleting the Role " + iRoleId + "\nReason : " + e.Message);
			}
			catch (MySqlConnector.MySqlException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> Delete() >> SQLException in deleting the Role " + iRoleId + "\nReason : " + e.Message);
			}
			catch (Exception e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> Delete() >> Exception in deleting the Role " + iRoleId + "\nReason : " + e.Message);
			}
			finally
			{
				try
				{
					// The commit runs in finally only when all deletes succeeded; otherwise the
					// transaction is rolled back. A rollback also happens if the commit or cleanup
					// itself throws.
					if (bRetVal)
					{
						// Commit and rollback are reached through the last command, which carries
						// the transaction set above.
						DBAccess.Commit(command);
					}
					else
					{
						DBAccess.RollBack(command);
					}
					GlobalMethods.Cleanup(command);
				}
				catch (Exception e)
				{
					DBAccess.RollBack(command);
					throw new UserManagementException("RoleManagerMssqlDao >> Delete() >> Exception in cleanup\nReason : " + e.Message);
				}
			}
			
			// On a normal exit this is always true; every failure path throws instead of returning
			// false.
			return bRetVal;
		}
		
		/// <summary>
		/// This method updates an existing Role in the underlying RDBMS
		/// 
		/// @param objRole the Role to be updated
		/// </summary>
		public bool Update(Role objRole)
		{
			// Only Name and OrganizationId are checked; Id is not, so a Role whose Id was never
			// set keeps its default of 0 and is bound as-is.
			ValidateDBNonNullFields(objRole, "Update()");
			bool bRetVal = false;
			
			MySqlConnector.MySqlConnection conn = null;
			MySqlConnector.MySqlCommand command = null;
			StringBuilder sbQuery = new StringBuilder();

			try
			{
				conn = DBAccess.GetConnection();
				DBAccess.ValidateConnection(conn);
				
				sbQuery.Append("UPDATE ");
				sbQuery.Append(LoadPropertiesFromFile.strUM_Role_Table_Name);
				sbQuery.Append(" SET ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Table_Role_Name);
				sbQuery.Append(" = ? , ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Table_Organization_Id);
				sbQuery.Append(" = ? , ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Table_Description);
				// This builds "UPDATE <role table> SET <name col> = ? , <org col> = ? , <desc col>
				// = ? WHERE <id col> = ?"; the four SetValue calls below must follow that order,
				// with Id last as placeholder 4.
				sbQuery.Append(" = ? WHERE ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Table_Role_Id);
				sbQuery.Append(" = ? ");
				command = DBAccess.PrepareStatement(conn, sbQuery.ToString());
				DBAccess.SetValue(command, 1, objRole.Name);
				DBAccess.SetValue(command, 2, objRole.OrganizationId);
				DBAccess.SetValue(command, 3, objRole.Description);
				DBAccess.SetValue(command, 4, objRole.Id);
				// If no row has the given Id, zero rows are affected and the method throws, so a
				// normal return always yields true.
				if (command.ExecuteNonQuery() > 0)
				{
					bRetVal = true;
				}
				else
				{
					throw new UserManagementException("Failed to update Role " + objRole.Id);
				}
			}
			catch (UserManagementException e)
			{
				// objRole.Id is read again in these messages, so the message shows the same Id
				// that was bound to the WHERE clause.
				throw new UserManagementException("RoleManagerMssqlDao >> Update() >> UserManagementException in updating the Role " + objRole.Id + "\nReason : " + e.Message);
			}
			catch (MySqlConnector.MySqlException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> Update() >> SQLException in updating the Role " + objRole.Id + "\nReason : " + e.Message);
			}
			catch (Exception e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> Update() >> Exception in updating the Role " + objRole.Id + "\nReason : " + e.Message);
			}
			finally
			{
				try
				{
					GlobalMethods.Cleanup(command);
				}
				catch (Exception e)
				{
					throw new UserManagementException("RoleManagerMssqlDao >> Update() >> Exception in cleanup\nReason : " + e.Message);
				}
			}
			
			return bRetVal;
		}
		
		/// <summary>
		/// This method returns an object if the Role Id matches
		/// </summary>
		/// <param name="iRoleId"></param>
		public Role GetRole(int iRoleId)
		{
			Role objRole = null;
			
			MySqlConnector.MySqlConnection conn = null;
			MySqlConnector.MySqlCommand command = null;
			MySqlConnector.MySqlDataReader rs = null;
			StringBuilder sbQuery = new StringBuilder();
			
			try
			{
				conn = DBAccess.GetConnection();
				DBAccess.ValidateConnection(conn);
				
				// SELECT * fetches all columns; the fields are then read by column name from
				// LoadPropertiesFromFile, so column order does not matter.
				sbQuery.Append("SELECT * FROM ");
				sbQuery.Append(LoadPropertiesFromFile.strUM_Role_Table_Name);
				sbQuery.Append(" WHERE ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Table_Role_Id);
				sbQuery.Append(" = ? ");
				command = DBAccess.PrepareStatement(conn, sbQuery.ToString());
				DBAccess.SetValue(command, 1, iRoleId);

				rs = command.ExecuteReader();
				
				// Only the first matching row is read; an empty result throws instead of returning
				// null.
				if (rs.Read())
				{
					// The Role is filled through its validating setters. A stored Id or
					// OrganizationId of 0 or less, or a blank Name, makes a setter throw, and the
					// whole call fails.
					objRole = new Role();
					objRole.Id = Convert.ToInt32(rs[LoadPropertiesFromFile.strRole_Table_Role_Id]);
					// Convert.ToString turns a database NULL into an empty string, so a NULL name
					// column fails the Name setter.
					objRole.Name = Convert.ToString(rs[LoadPropertiesFromFile.strRole_Table_Role_Name]);
					objRole.OrganizationId = Convert.ToInt32(rs[LoadPropertiesFromFile.strRole_Table_Organization_Id]);
					// A NULL description comes back as an empty string, not null.
					objRole.Description = Convert.ToString(rs[LoadPropertiesFromFile.strRole_Table_Description]);
				}
				else
				{
					throw new UserManagementException("No matching Role Id found");
				}
			}
			catch (UserManagementException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> GetRole() >> UserManagementException in retrieving the Role " + iRoleId + "\nReason : " + e.Message);
			}
			catch (MySqlConnector.MySqlException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> GetRole() >> SQLException in retrieving the Role " + iRoleId + "\nReason : " + e.Message);
			}
			catch (Exception e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> GetRole() >> Exception in retrieving the Role " + iRoleId + "\nReason : " + e.Message);
			}
			finally
			{
				try
				{
					GlobalMethods.Cleanup(command, rs);
				}
				catch (Exception e)
				{
					throw new UserManagementException("RoleManagerMssqlDao >> GetRole() >> Exception in cleanup\nReason : " + e.Message);
				}
			}
			
			// Because a missing row throws, this is never null on a normal return.
			return objRole;
		}
		
		/// <summary>
		/// This method returns an ArrayList of Privileges assigned to the 
		/// Role
		/// 
		/// @param iRoleId the ID of the Role to be checked
		/// </summary>
		public ArrayList GetPrivileges(int iRoleId)
		{
			MySqlConnector.MySqlConnection conn = null;
			MySqlConnector.MySqlCommand command = null;
			MySqlConnector.MySqlDataReader rs = null;
			StringBuilder sbQuery = new StringBuilder();
			// Ids are gathered first and turned into Privilege objects only later, in the finally
			// block.
			ArrayList alPrivilegeIds = new ArrayList();
			ArrayList alPrivileges = new ArrayList();
			
			try
			{
				conn = DBAccess.GetConnection();
				DBAccess.ValidateConnection(conn);
				
				sbQuery.Append("SELECT * FROM ");
				sbQuery.Append(LoadPropertiesFromFile.strUM_Role_Privilege_Table_Name);
				sbQuery.Append(" WHERE ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Privilege_Table_RoleId);
				sbQuery.Append(" = ? ");
				command = DBAccess.PrepareStatement(conn, sbQuery.ToString());
				DBAccess.SetValue(command, 1, iRoleId);

				rs = command.ExecuteReader();

				// Every matching link row adds one id; a Role with no links leaves the list empty
				// and the method returns an empty ArrayList.
				while (rs.Read())
				{
					// A NULL privilege id fails Convert.ToInt32 with an InvalidCastException,
					// which is reported through the general Exception catch.
					int iPrivilegeId = Convert.ToInt32(rs[LoadPropertiesFromFile.strRole_Privilege_Table_PrivilegeId]);
					alPrivilegeIds.Add(iPrivilegeId);
				}
			}
			catch (UserManagementException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> GetPrivileges() >> UserManagementException in retrieving the Privilege of the Role " + iRoleId + "\nReason : " + e.Message);
			}
			catch (MySqlConnector.MySqlException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> GetPrivileges() >> SQLException in retrieving the Privilege of the Role " + iRoleId + "\nReason : " + e.Message);
			}
			catch (Exception e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> GetPrivileges() >> Exception in retrieving the Privilege of the Role " + iRoleId + "\nReason : " + e.Message);
			}
			finally
			{
				try
				{
					// The reader and command are released before the lookups, so each GetPrivilege
					// call below runs after this result set is closed.
					GlobalMethods.Cleanup(command, rs);
					// This loop runs in finally, so it also runs after a failure in the try block.
					// It then works over whatever ids were read before that failure, before the
					// wrapped exception continues.
					for (int x=0 ; x < alPrivilegeIds.Count ; x++)
					{
						// A new DAO is created for each id; each GetPrivilege call does its own
						// query.
						PrivilegeManagerMssqlDao dao = new PrivilegeManagerMssqlDao();
						alPrivileges.Add(dao.GetPrivilege(Convert.ToInt32(alPrivilegeIds[x])));
					}
				}
				catch (Exception e)
				{
					// Any failure from a GetPrivilege lookup is also reported here under the
					// "Exception in cleanup" message.
					throw new UserManagementException("RoleManagerMssqlDao >> GetPrivileges() >> Exception in cleanup\nReason : " + e.Message);
				}
			}
			
			// The list holds the objects in the order the link rows were read; duplicate link rows
			// would give duplicate entries.
			return alPrivileges;
		}


		/// <summary>
		/// This method returns an ArrayList of Users assigned to the 
		/// Role
		/// 
		/// @param iRoleId the ID of the Role to be checked
		/// </summary>
		public ArrayList GetUsers(int iRoleId)
		{
			// The same two-phase pattern as GetPrivileges applies: user ids are collected here,
			// and User objects are resolved after cleanup.
			ArrayList alUserIds = new ArrayList();
			ArrayList alUsers = new ArrayList();
			
			MySqlConnector.MySqlConnection conn = null;
			MySqlConnector.MySqlCommand command = null;
			MySqlConnector.MySqlDataReader rs = null;
			StringBuilder sbQuery = new StringBuilder();

			
			try
			{
				conn = DBAccess.GetConnection();
				DBAccess.ValidateConnection(conn);
				
				sbQuery.Append("SELECT * FROM ");
				sbQuery.Append(LoadPropertiesFromFile.strUM_User_Role_Table_Name);
				sbQuery.Append(" WHERE ");
				sbQuery.Append(LoadPropertiesFromFile.strUser_Role_Table_RoleId);
				sbQuery.Append(" = ? ");
				command = DBAccess.PrepareStatement(conn, sbQuery.ToString());
				DBAccess.SetValue(command, 1, iRoleId);

				rs = command.ExecuteReader();

				while (rs.Read())
				{
					// The user id is taken from the User-Role link table's user column, not from
					// the user table itself.
					int iUserId = Convert.ToInt32(rs[LoadPropertiesFromFile.strUser_Role_Table_UserId]);
					alUserIds.Add(iUserId);
				}
			}
			catch (UserManagementException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> GetUsers() >> UserManagementException in retrieving the Users with the Role " + iRoleId + "\nReason : " + e.Message);
			}
			catch (MySqlConnector.MySqlException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> GetUsers() >> SQLException in retrieving the Users with the Role " + iRoleId + "\nReason : " + e.Message);
			}
			catch (Exception e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> GetUsers() >> Exception in retrieving the Users with the Role " + iRoleId + "\nReason : " + e.Message);
			}
			
			finally
			{
				try
				{
					GlobalMethods.Cleanup(command, rs);
					// Runs in finally, after the reader is released; a failing GetUser call
					// surfaces as the "Exception in cleanup" error.
					for (int i=0; i< alUserIds.Count; i++)
					{
						UserManagerMssqlDao dao = new UserManagerMssqlDao();
						// Each GetUser call gets its own DAO instance and its own query.
						alUsers.Add(dao.GetUser(Convert.ToInt32(alUserIds[i])));
					}
				}
				catch (Exception e)
				{
					throw new UserManagementException("RoleManagerMssqlDao >> GetUsers() >> Exception in cleanup\nReason : " + e.Message);
				}
			}

			// This is empty when no User-Role rows reference the Role.
			return alUsers;
		}


		/// <summary>
		/// This method associates a Role with a Privilege
		/// @param iRoleId the Id of the Role to be associated with Privilege
		/// @param iPrivilegeId the Id of the Privilege to be associated with Role
		/// </summary>
		public bool AssociatePrivilege(int iRoleId, int iPrivilegeId)
		{
			bool bRetVal = false;
			
			MySqlConnector.MySqlConnection conn = null;
			MySqlConnector.MySqlCommand command = null;
			StringBuilder sbQuery = new StringBuilder();

			try
			{
				conn = DBAccess.GetConnection();
				DBAccess.ValidateConnection(conn);
				
				sbQuery.Append("INSERT INTO ");
				sbQuery.Append(LoadPropertiesFromFile.strUM_Role_Privilege_Table_Name);
				sbQuery.Append(" ( ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Privilege_Table_RoleId);
				sbQuery.Append(" , ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Privilege_Table_PrivilegeId);
				// The link insert becomes "INSERT INTO <role-privilege table> ( <role col> ,
				// <privilege col> ) VALUES ( ? , ? )", with the role id as placeholder 1 and the
				// privilege id as 2.
				sbQuery.Append(" ) VALUES ( ? , ? ) ");
				command = DBAccess.PrepareStatement(conn, sbQuery.ToString());
				DBAccess.SetValue(command, 1, iRoleId);
				DBAccess.SetValue(command, 2, iPrivilegeId);

				// Neither id is checked against the Role or Privilege tables here; whether a bad
				// or duplicate pair is rejected depends on the database.
				if (command.ExecuteNonQuery() > 0)
				{
					bRetVal = true;
				}
				else
				{
					throw new UserManagementException("Failed to create a Role-Privilege association");
				}
			}
			catch (UserManagementException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> AssociatePrivilege() >> UserManagementException in Role-Privilege Association (" + iRoleId + "," + iPrivilegeId + ")\nReason : " + e.Message);
			}
			catch (MySqlConnector.MySqlException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> AssociatePrivilege() >> SQLException in Role-Privilege Association (" + iRoleId + "," + iPrivilegeId + ")\nReason : " + e.Message);
			}
			catch (Exception e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> AssociatePrivilege() >> Exception in Role-Privilege Association (" + iRoleId + "," + iPrivilegeId + ")\nReason : " + e.Message);
			}
			finally
			{
				try
				{
					GlobalMethods.Cleanup(command);
				}
				catch (Exception e)
				{
					throw new UserManagementException("RoleManagerMssqlDao >> AssociatePrivilege() >> Exception in cleanup\nReason : " + e.Message);
				}
			}
			
			// True on a normal exit; an insert that affects no rows throws instead.
			return bRetVal;
		}
		
		/// <summary>
		/// This method deletes the Role-Privilege association
		/// @param iRoleId the Id of the Role
		/// @param iPrivilegeId the Id of the Privilege to be dissociated with Role
		/// </summary>
		public bool DissociatePrivilege(int iRoleId, int iPrivilegeId)
		{
			bool bRetVal = false;
			
			MySqlConnector.MySqlConnection conn = null;
			MySqlConnector.MySqlCommand command = null;
			StringBuilder sbQuery = new StringBuilder();

			try
			{
				conn = DBAccess.GetConnection();
				DBAccess.ValidateConnection(conn);
				
				sbQuery.Append("DELETE FROM ");
				sbQuery.Append(LoadPropertiesFromFile.strUM_Role_Privilege_Table_Name);
				sbQuery.Append(" WHERE ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Privilege_Table_RoleId);
				// Both columns must match, so only the one pair is removed. Other privileges of
				// the Role and other Roles holding this privilege are left in place.
				sbQuery.Append(" = ? AND ");
				sbQuery.Append(LoadPropertiesFromFile.strRole_Privilege_Table_PrivilegeId);
				sbQuery.Append(" = ? ");
				command = DBAccess.PrepareStatement(conn, sbQuery.ToString());
				DBAccess.SetValue(command, 1, iRoleId);
				DBAccess.SetValue(command, 2, iPrivilegeId);
				// Dissociating a pair that does not exist affects 0 rows and throws "Failed to
				// delete a Role-Privilege association", not a quiet false.
				if (command.ExecuteNonQuery() > 0)
				{
					bRetVal = true;
				}
				else
				{
					throw new UserManagementException("Failed to delete a Role-Privilege association");
				}
			}
			catch (UserManagementException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> DissociatePrivilege() >> UserManagementException in Role-Privilege Dissociation (" + iRoleId + "," + iPrivilegeId + ")\nReason : " + e.Message);
			}
			catch (MySqlConnector.MySqlException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> DissociatePrivilege() >> SQLException in Role-Privilege Dissociation (" + iRoleId + "," + iPrivilegeId + ")\nReason : " + e.Message);
			}
			catch (Exception e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> DissociatePrivilege() >> Exception in Role-Privilege Dissociation (" + iRoleId + "," + iPrivilegeId + ")\nReason : " + e.Message);
			}
			finally
			{
				try
				{
					GlobalMethods.Cleanup(command);
				}
				catch (Exception e)
				{
					throw new UserManagementException("RoleManagerMssqlDao >> DissociatePrivilege() >> Exception in cleanup\nReason : " + e.Message);
				}
			}
			
			return bRetVal;
		}

		/// <summary>
		/// This method validates the fields of the 
		/// object before inserting the values into the DB
		/// 
		/// @param objRole new Role object to be validated 
		/// @param strMethodName method which made call to validate
		/// </summary>
		private void ValidateDBNonNullFields(Role objRole, System.String strMethodName)
		{
			// A Name that is null, empty or only whitespace is rejected; for example, "   " trims
			// to "" and fails.
			bool bValid = objRole.Name != null && !objRole.Name.Trim().Equals("");
            
			if (!bValid)
			{
				throw new UserManagementException("RoleManagerMssqlDao >>" + strMethodName + "  >> UserManagementException - Invalid Value for Role Name");
			}
			// Only an OrganizationId of exactly 0 is rejected here. The Role setter already
			// refuses values of 0 or less, but the default constructor leaves it at 0, which this
			// check catches.
			bValid = objRole.OrganizationId != 0;
			
			if (!bValid)
			{
				throw new UserManagementException("RoleManagerMssqlDao>>" + strMethodName + "  >>UserManagementException - Invalid Value for OrganizationId");
			}
		}

		/// <summary>
		/// returns the ID of the Role with a given name
		/// </summary>
		/// <param name="RoleName"> name of the role</param>
		/// <returns></returns>
		public int GetRoleId(string RoleName)
		{
			int iRoleId = 0;
			
			MySqlConnector.MySqlConnection conn = null;
			MySqlConnector.MySqlCommand command = null;
			MySqlConnector.MySqlDataReader rs = null;
			StringBuilder sbQuery = new StringBuilder();

			
			try
			{
				conn = DBAccess.GetConnection();

				DBAccess.ValidateConnection(conn);
				
				sbQuery.Append("SELECT * FROM ");
				sbQuery.Append(LoadPropertiesFromFile.strUM_Role_Table_Name);
				sbQuery.Append(" WHERE ");
				// The lookup matches on name alone, with no organization filter.
				sbQuery.Append(LoadPropertiesFromFile.strRole_Table_Role_Name);
				sbQuery.Append(" = ? ");
				
				command = DBAccess.PrepareStatement(conn, sbQuery.ToString());
				DBAccess.SetValue(command, 1, RoleName);

				rs = command.ExecuteReader();
				
				// If several rows share the name, only the first row the reader returns is used;
				// no ORDER BY is given, so which one that is rests with the database.
				if (rs.Read())
				{
					iRoleId = Convert.ToInt32(rs[LoadPropertiesFromFile.strRole_Table_Role_Id]);
				}
				else
				{
					// An unknown name throws, so a normal return never yields the initial 0.
					throw new UserManagementException("No role with the given name found");
				}
			}
			catch (UserManagementException e)
			{
				// These messages use the GetRole() label even though they come from GetRoleId, so
				// logs from the two methods carry the same prefix.
				throw new UserManagementException("RoleManagerMssqlDao >> GetRole() >> UserManagementException in retrieving the Role " + RoleName + "\nReason : " + e.Message);
			}
			catch (MySqlConnector.MySqlException e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> GetRole() >> SQLException in retrieving the Role " + RoleName + "\nReason : " + e.Message);
			}
			catch (Exception e)
			{
				throw new UserManagementException("RoleManagerMssqlDao >> GetRole() >> Exception in retrieving the Role " + RoleName + "\nReason : " + e.Message);
			}
			finally
			{
				try
				{
					GlobalMethods.Cleanup(command, rs);
				}
				catch (Exception e)
				{
					throw new UserManagementException("RoleManagerMssqlDao >> GetRole() >> Exception in cleanup\nReason : " + e.Message);
				}
			}
			
			// On a normal exit this is the Id read from the first matching row.
			return iRoleId;
		}
	}
}
