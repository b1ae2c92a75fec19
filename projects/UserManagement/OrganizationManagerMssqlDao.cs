using System;
using System.Text;

using UserManagement.Util;

namespace UserManagement
{
	/// <summary>
	/// Implements methods for database operations for admin module.
	/// </summary>
	public class OrganizationManagerMssqlDao:IOrganizationManagerDao
	{
    #region Methods

		/// <summary>
		/// Retrieves all organizations.
		/// </summary>
		/// <value>Returns all organization objects.</value>
		public System.Collections.ArrayList AllOrganizations 
		{
			get
			{
				//Organization object to hold organization informations.
				Organization objOrg = null;
				//Connection object for database connection
				MySqlConnector.MySqlConnection dbConnection = null;
				//SqlCommand object for executing SQL statements.
				MySqlConnector.MySqlCommand cmdStatement = null;
				//SqlDataReader object for storing values retrieved from the database.
				MySqlConnector.MySqlDataReader myDataReader = null;
				//Stores all Organizations
				System.Collections.ArrayList arrOrganizations = new System.Collections.ArrayList();
				//Holds SQL statement.
				System.Text.StringBuilder query = new System.Text.StringBuilder();
			
				try
				{
					dbConnection = DBAccess.GetConnection();
					DBAccess.ValidateConnection(dbConnection);

					//Prepare SQL statement
					query.Append("SELECT * FROM ");
					// There is no WHERE clause, so every organization row is returned. An empty
					// table yields an empty list, not null.
					query.Append(LoadPropertiesFromFile.strUM_Organization_Table_Name);

					//Prepare a statement to execute the query.
					cmdStatement = DBAccess.PrepareStatement(dbConnection,query.ToString());
					//Executing the query,retrieving and storing the result in myDataReader.
					myDataReader = cmdStatement.ExecuteReader();
			
					//Retrieve all the organizations.
					while(myDataReader.Read())
					{
						//Create new organization
						objOrg = new Organization();
						//Set Values to Organization object
						objOrg.Id = myDataReader.GetInt32(myDataReader.GetOrdinal(LoadPropertiesFromFile.strOrg_Table_Org_Id));
						// GetString throws on database NULL values. One row with a NULL name or
						// address makes the whole listing fail, not just that row.
						objOrg.Name = myDataReader.GetString(myDataReader.GetOrdinal(LoadPropertiesFromFile.strOrg_Table_Org_Name));
						objOrg.Address = myDataReader.GetString(myDataReader.GetOrdinal(LoadPropertiesFromFile.strOrg_Table_Org_Address));
						objOrg.Description = myDataReader.IsDBNull(myDataReader.GetOrdinal(LoadPropertiesFromFile.strOrg_Table_Org_Desc)) ? null : myDataReader.GetString(myDataReader.GetOrdinal(LoadPropertiesFromFile.strOrg_Table_Org_Desc));
						//Add Organization object in arrOrganizations
						arrOrganizations.Add(objOrg);
					}//end of while
				}//end of try statement
				catch(UserManagementException userManagementException)
				{
					throw new UserManagementException("OrganizationManagerMssqlDao >> getAllOrganizations() >> UserManagementException in retrieving all the Organizations \nReason : "+userManagementException.Message);
				}//end of catch UserManagementException
				catch(MySqlConnector.MySqlException sqlException)
				{
					throw new UserManagementException("OrganizationManagerMssqlDao >> getAllOrganizations() >> SQLException in retrieving all the Organizations \nReason : "+sqlException.Message);
				}//end of catch SQLExcception
				catch(System.Exception exception)
				{
					throw new UserManagementException("OrganizationManagerMssqlDao >> getAllOrganizations() >> Exception in retrieving all the Organizations \nReason : "+exception.Message);
				}//end of catch Exception
				finally
				{
					try
					{
						// Only the command and reader are passed to Cleanup. The same call is made
						// whether the try block succeeded or threw.
						GlobalMethods.Cleanup(cmdStatement,myDataReader);
					}
					catch(System.Exception exception)
					{
						// Because this exception is raised in the finally block, a cleanup failure
						// replaces any exception already thrown by the try.
						throw new UserManagementException("OrganizationManagerMssqlDao >> getAllOrganizations() >> Exception in cleanup\nReason : "+exception.Message);
					}//end of catch Exception
				}//end of finnaly statement
				return arrOrganizations;
			}//end of get accessor
		}//end of property

		
		/// <summary>
		/// Adds an Organization
		/// </summary>
		/// <param name="objOrganization">Organization object containing values to be added in the database.</param>
		/// <returns>Newly added Organization Id</returns>
		public int Add(Organization objOrganization)
		{
			//Validate DB nonnull fields
			ValidateDBNonNullFields(objOrganization,"Add()");

			int iOrganizationId = 0;
			//Connection object for database connection
			MySqlConnector.MySqlConnection dbConnection = null;
			//SqlCommand object to execute a SQL query.
			MySqlConnector.MySqlCommand cmdStatement = null;
			//SqlDataReader object to temporarily store values.
			MySqlConnector.MySqlDataReader myDataReader = null;
			//Holds SQL statement.
			System.Text.StringBuilder query = new System.Text.StringBuilder();
			string strNewCode;

			try
			{
				dbConnection = DBAccess.GetConnection();
				DBAccess.ValidateConnection(dbConnection);

				//Preparing SQL statement.
				query.Append("INSERT INTO ");
				query.Append(LoadPropertiesFromFile.strUM_Organization_Table_Name);
				query.Append(" ( ");
				query.Append(LoadPropertiesFromFile.strOrg_Table_Org_Name);
				query.Append(" , ");
				query.Append(LoadPropertiesFromFile.strOrg_Table_Org_Address);
				query.Append(" , ");
				query.Append(LoadPropertiesFromFile.strOrg_Table_Org_Desc);
				// OLE DB placeholders are positional. The three SetValue calls below must follow
				// the column order written here: Name, Address, Description.
				query.Append(" ) VALUES ( ? , ? , ? );");

				//Executing SQL statement.
				cmdStatement = DBAccess.PrepareStatement(dbConnection,query.ToString());
				DBAccess.SetValue(cmdStatement, 1, objOrganization.Name);
				DBAccess.SetValue(cmdStatement, 2, objOrganization.Address);
				DBAccess.SetValue(cmdStatement, 3, objOrganization.Description);

				cmdStatement.ExecuteNonQuery();
				// This must run on the same command and connection right after the INSERT, because
				// @@IDENTITY reports the last identity value generated in the current session. A
				// null scalar result would throw at ToString() and be reported by the generic
				// catch below.
				cmdStatement.CommandText ="SELECT @@IDENTITY";
				strNewCode = cmdStatement.ExecuteScalar().ToString();
				if(!strNewCode.Equals("") && strNewCode != null)
				{
					// The identity comes back as a decimal-typed scalar. Its string form, for
					// example "42", is parsed into the int Organization Id returned to the caller.
					iOrganizationId = int.Parse(strNewCode);
				}
				else
				{
					throw new UserManagementException("Failed to add the Organization "+objOrganization.Name);
				}
			}//end of try
			catch(UserManagementException userManagementException)
			{
				// Each catch block rethrows as a UserManagementException whose message carries the
				// class and method and the inner message. Only the inner Message text is kept, not
				// the inner exception object.
				throw new UserManagementException("OrganizationManagerMssqlDao >> Add() >> UserManagementException in adding the Organization "+objOrganization.Name+ "\nReason : "+userManagementException.Message);
			}//end of catch UserManagementException
			catch(MySqlConnector.MySqlException sqlException)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> Add() >> SQLException in adding the Organization "+objOrganization.Name+ "\nReason : "+sqlException.Message);
			}//end of catch SQLExcception
			catch(System.Exception exception)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> Add() >> Exception in adding the Organization "+objOrganization.Name+ "\nReason : "+exception.Message);
			}//end of catch Exception
			finally
			{
				try
				{
					GlobalMethods.Cleanup(cmdStatement,myDataReader);
				}
				catch(System.Exception exception)
				{
					throw new UserManagementException("OrganizationManagerMssqlDao >> Add() >> Exception in cleanup\nReason : "+exception.Message);
				}//end of catch Exception
			}//end of finally
			return iOrganizationId;
		}//end of method Add

		
		/// <summary>
		/// Deletes an Organization
		/// </summary>
		/// <param name="iOrganizationId">Id of the Organization to be deleted.</param>
		/// <returns>True on success.</returns>
		public bool Delete(int iOrganizationId)
		{
			// This stays false unless the final DELETE removes at least one row. Any other outcome
			// ends in an exception, so a caller never actually receives false.
			bool blnResult = false;
			//Connection object for database connection
			MySqlConnector.MySqlConnection dbConnection = null;
			//SqlCommand object to execute SQL query.
			MySqlConnector.MySqlCommand cmdStatement = null;
			//SqlDataReader object to temporarily hold values.
			MySqlConnector.MySqlDataReader myDataReader = null;
			//Holds SQL statement.
			StringBuilder query = new StringBuilder();
			//Related departments
			DepartmentManagerMssqlDao objDepartmentManager;
			//Related Roles
			RoleManagerMssqlDao objRoleManager;
			//Related Resources
			ResourceManagerMssqlDao objResourceManager;
			//Transaction object for enabling transaction operations.
			MySqlConnector.MySqlTransaction objTran = null;
			//Ids of the related rows, deleted once the reader that listed them is closed.
			System.Collections.ArrayList arrIds = new System.Collections.ArrayList();

			//return value after executing the delete statement.
			int iResult;

			try
			{
				dbConnection = DBAccess.GetConnection();
				DBAccess.ValidateConnection(dbConnection);

				// The transaction covers the organization row only: each department, role and resource below is deleted by its own DAO, in its own transaction, once the reader that listed it is closed.

			#region Departments
				//Delete all the Departments in the Organization.
				//Prepare SQL statement.
				query.Append("SELECT * FROM ");
				query.Append(LoadPropertiesFromFile.strUM_Department_Table_Name);
				query.Append(" WHERE ");
				query.Append(LoadPropertiesFromFile.strDept_Table_Org_Id);
				query.Append(" = ? ");

				//Execute SQL statement.
				cmdStatement = DBAccess.PrepareStatement(dbConnection,query.ToString());
				DBAccess.SetValue(cmdStatement, 1, iOrganizationId);
				//Set transaction for SqlCommand object.
				cmdStatement.Transaction = objTran;
				// Department ids are read and each one is passed to its own
				// DepartmentManagerMssqlDao.Delete after the reader is closed.
				myDataReader = cmdStatement.ExecuteReader();
				while(myDataReader.Read())
				{
					objDepartmentManager = new DepartmentManagerMssqlDao();
					arrIds.Add(myDataReader.GetInt32(myDataReader.GetOrdinal(LoadPropertiesFromFile.strDept_Table_Dept_Id)));
				}
				// The reader must be closed before the next command runs on this connection,
				// because only one open reader per connection is allowed here.
				myDataReader.Close();
				foreach(int iId in arrIds)
				{
					new DepartmentManagerMssqlDao().Delete(iId);
				}
				arrIds.Clear();
			#endregion //Departments

			#region Roles
				//Delete all Roles in the Organization.
				//Prepare SQL statement.
				query.Remove(0,query.Length);
				query.Append("SELECT * FROM ");
				query.Append(LoadPropertiesFromFile.strUM_Role_Table_Name);
				query.Append(" WHERE ");
				query.Append(LoadPropertiesFromFile.strRole_Table_Organization_Id);
				query.Append(" = ? ");

				//Execute SQL statement.
				cmdStatement = DBAccess.PrepareStatement(dbConnection,query.ToString());
				DBAccess.SetValue(cmdStatement, 1, iOrganizationId);
				//Set transaction for SqlCommand object.
				cmdStatement.Transaction = objTran;
				// This produces an empty result when the organization has no roles, and then
				// nothing is deleted in this step.
				myDataReader = cmdStatement.ExecuteReader();
				while(myDataReader.Read())
				{
					objRoleManager = new RoleManagerMssqlDao();
					arrIds.Add(myDataReader.GetInt32(myDataReader.GetOrdinal(LoadPropertiesFromFile.strRole_Table_Role_Id)));
				}
				myDataReader.Close();
				foreach(int iId in arrIds)
				{
					new RoleManagerMssqlDao().Delete(iId);
				}
				arrIds.Clear();
			#endregion //Roles

			#region Resources
				//Delete the Resources in the Organization.
				//Prepare SQL statement.
				query.Remove(0,query.Length);
				query.Append("SELECT * FROM ");
				query.Append(LoadPropertiesFromFile.strUM_Resource_Table_Name);
				query.Append(" WHERE ");
				query.Append(LoadPropertiesFromFile.strResource_Table_Org_Id);
				query.Append(" = ? ");

				//Execute SQL statement.
				cmdStatement = DBAccess.PrepareStatement(dbConnection,query.ToString());
				DBAccess.SetValue(cmdStatement, 1, iOrganizationId);
				//Set transaction for SqlCommand object.
				cmdStatement.Transaction = objTran;
				myDataReader = cmdStatement.ExecuteReader();
				while(myDataReader.Read())
				{
					objResourceManager = new ResourceManagerMssqlDao();
					arrIds.Add(myDataReader.GetInt32(myDataReader.GetOrdinal(LoadPropertiesFromFile.strResource_Table_Resource_Id)));
				}
				myDataReader.Close();
				foreach(int iId in arrIds)
				{
					new ResourceManagerMssqlDao().Delete(iId);
				}
				arrIds.Clear();
			#endregion //Resources

				//Delete the actual Organization
				//Creating a new transaction.
				objTran = dbConnection.BeginTransaction();
				//Preparing SQL statement.
				query.Remove(0,query.Length);
				query.Append("DELETE FROM ");
				query.Append(LoadPropertiesFromFile.strUM_Organization_Table_Name);
				query.Append(" WHERE ");
				query.Append(LoadPropertiesFromFile.strOrg_Table_Org_Id);
				query.Append(" = ? ");
				//Execute SQL statement.
				cmdStatement = DBAccess.PrepareStatement(dbConnection,query.ToString());
				DBAccess.SetValue(cmdStatement, 1, iOrganizationId);
				//Set transaction for SqlCommand object.
				cmdStatement.Transaction = objTran;
				// ExecuteNonQuery returns the number of rows removed. A result of 0 means no
				// organization has this id, and that case is turned into an exception below.
				iResult = cmdStatement.ExecuteNonQuery();

				//Execution will abort if the record is not deleted.
				if(iResult>0)
				{
					blnResult = true;
				}
				else
				{
					throw new UserManagementException("Failed to delete the Organization "+ iOrganizationId);
				}
			}//end of try
			catch(UserManagementException userManagementException)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> Delete() >> UserManagementException in deleting the Organization "+ iOrganizationId + "\nReason : "+userManagementException.Message);
			}//end of catch UserManagementException
			catch(MySqlConnector.MySqlException sqlException)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> Delete() >> SQLException in deleting the Organization "+ iOrganizationId + "\nReason : "+sqlException.Message);
			}//end of catch SQLExcception
			catch(System.Exception exception)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> Delete() >> Exception in deleting the Organization "+ iOrganizationId + "\nReason : "+exception.Message);
			}//end of catch Exception
			finally
			{
				// Commit runs in the finally block after either outcome of the try. Rollback is
				// reached only when Commit or Cleanup itself throws.
				try
				{
					//Commiting Transaction
					DBAccess.Commit(cmdStatement);
					GlobalMethods.Cleanup(cmdStatement,myDataReader);
				}
				catch(System.Exception exception)
				{
					//Rollback transaction if any error occurs.
					DBAccess.RollBack(cmdStatement);
					// This exception is raised from inside the finally block. If it fires, it
					// takes the place of any exception already propagating from the try.
					throw new UserManagementException("OrganizationManagerMssqlDao >> Delete() >> Exception in cleanup\nReason : "+exception.Message);
				}//end of catch Exception
			}//end of finally
			return blnResult;
		}//end of method Delete

		
		/// <summary>
		/// Updates an Organization
		/// </summary>
		/// <param name="objOrganization">Organization object holding values to be updated in the database.</param>
		/// <returns>True on success.</returns>
		public bool Update(Organization objOrganization)
		{
			// The same non-null rule as Add applies here: Name and Address must contain
			// non-whitespace text. Description is not checked.
			ValidateDBNonNullFields(objOrganization,"Update()");
			bool blnResult = false;
			//Connection object for database connection
			MySqlConnector.MySqlConnection dbConnection = null;
			//SqlCommand object to execute SQL query.
			MySqlConnector.MySqlCommand cmdStatement = null;

			//holds SQL statement
			StringBuilder query = new StringBuilder();
			try
			{
				dbConnection = DBAccess.GetConnection();
				DBAccess.ValidateConnection(dbConnection);

				//preparing SQL statement.
				query.Append("UPDATE ");
				query.Append(LoadPropertiesFromFile.strUM_Organization_Table_Name);
				query.Append(" SET ");
				query.Append(LoadPropertiesFromFile.strOrg_Table_Org_Name);
				query.Append(" = ? ,");
				query.Append(LoadPropertiesFromFile.strOrg_Table_Org_Address);
				query.Append(" = ? , ");
				query.Append(LoadPropertiesFromFile.strOrg_Table_Org_Desc);
				query.Append(" = ? WHERE ");
				query.Append(LoadPropertiesFromFile.strOrg_Table_Org_Id);
				query.Append(" = ? ");

				//Execute SQL statement.
				cmdStatement = DBAccess.PrepareStatement(dbConnection,query.ToString());
				DBAccess.SetValue(cmdStatement, 1, objOrganization.Name);
				DBAccess.SetValue(cmdStatement, 2, objOrganization.Address);
				DBAccess.SetValue(cmdStatement, 3, objOrganization.Description);
				// The Id binds to the fourth placeholder, the one in the WHERE clause. Keep it
				// last so it matches the positional order of the SET columns.
				DBAccess.SetValue(cmdStatement, 4, objOrganization.Id);
				
				// If no row has this Id, zero rows are affected and the update is reported as a
				// failure, not silently ignored.
				if(cmdStatement.ExecuteNonQuery() > 0)
				{
					blnResult=true;
				}
				else
				{
					throw new UserManagementException("Failed to update the Organization "+ objOrganization.Id);
				}
			}//end of try
			catch(UserManagementException userManagementException)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> Update() >> UserManagementException in updating the Organization "+ objOrganization.Id + "\nReason : "+userManagementException.Message);
			}//end of catch UserManagementException
			catch(MySqlConnector.MySqlException sqlException)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> Update() >> SQLException in updating the Organization "+ objOrganization.Id + "\nReason : "+sqlException.Message);
			}//end of catch SQLExcception
			catch(System.Exception exception)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> Update() >> Exception in updating the Organization "+ objOrganization.Id+ "\nReason : "+exception.Message);
			}//end of catch Exception
			finally
			{
				try
				{
					GlobalMethods.Cleanup(cmdStatement);
				}
				catch(System.Exception exception)
				{
					throw new UserManagementException("OrganizationManagerMssqlDao >> Update() >> Exception in cleanup\nReason : "+exception.Message);
				}//end of catch Exception
			}//end of finally
			return blnResult;
		}//end of method Update


		/// <summary>
		/// Retrieves details of the specified Organization.
		/// </summary>
		/// <param name="iOrganizationId">Id of the Organization to be retrieved.</param>
		/// <returns>Organization</returns>
		public Organization GetOrganization(int iOrganizationId)
		{
			//Organization object to hold organization details.
			Organization objOrganization = null ;
			//Connection object for database connection
			MySqlConnector.MySqlConnection dbConnection = null;
			//SqlCommand object for executing SQL statements.
			MySqlConnector.MySqlCommand cmdStatement = null;
			//SqlDataReader object for temporarily storing values.
			MySqlConnector.MySqlDataReader myDataReader = null;
			//holds SQL statement
			StringBuilder query = new StringBuilder();
		
			try
			{
				dbConnection = DBAccess.GetConnection();
				DBAccess.ValidateConnection(dbConnection);

				//Prepare SQL statement
				query.Append("SELECT * FROM ");
				query.Append(LoadPropertiesFromFile.strUM_Organization_Table_Name);
				query.Append(" WHERE ");
				query.Append(LoadPropertiesFromFile.strOrg_Table_Org_Id);
				query.Append("= ? ");
				//Execute SQL statement.
				cmdStatement = DBAccess.PrepareStatement(dbConnection,query.ToString());
				DBAccess.SetValue(cmdStatement, 1, iOrganizationId);

				myDataReader = cmdStatement.ExecuteReader();

				// Only the first matching row is read. The method either returns a filled
				// Organization or throws, so it never returns null to the caller.
				if(myDataReader.Read())
				{
					objOrganization = new Organization();
					// The Id and Name setters validate their input. A stored Id of 0 or less, or a
					// blank Name, throws here and is reported through the generic catch.
					objOrganization.Id = myDataReader.GetInt32(myDataReader.GetOrdinal(LoadPropertiesFromFile.strOrg_Table_Org_Id));
					objOrganization.Name = myDataReader.GetString(myDataReader.GetOrdinal(LoadPropertiesFromFile.strOrg_Table_Org_Name));
					objOrganization.Address = myDataReader.GetString(myDataReader.GetOrdinal(LoadPropertiesFromFile.strOrg_Table_Org_Address));
					// A database NULL description is loaded as a null Description, which the
					// Organization type allows.
					objOrganization.Description = myDataReader.IsDBNull(myDataReader.GetOrdinal(LoadPropertiesFromFile.strOrg_Table_Org_Desc)) ? null : myDataReader.GetString(myDataReader.GetOrdinal(LoadPropertiesFromFile.strOrg_Table_Org_Desc));
				}//end of if
				else
				{
					// A missing id is reported as a UserManagementException, which the first catch
					// block then wraps with the method context.
					throw new UserManagementException("No matching Organization Id found");
				}//end of else
			}//end of try statement
			catch(UserManagementException userManagementException)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> GetOrganization() >> UserManagementException in retrieving the Organization "+ iOrganizationId + "\nReason : "+userManagementException.Message);
			}//end of catch UserManagementException
			catch(MySqlConnector.MySqlException sqlException)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> GetOrganization() >> SQLException in retrieving the Organization "+ iOrganizationId + "\nReason : "+sqlException.Message);
			}//end of catch SQLExcception
			catch(System.Exception exception)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> GetOrganization() >> Exception in retrieving the Organization "+ iOrganizationId + "\nReason : "+exception.Message);
			}//end of catch Exception
			finally
			{
				try
				{
					GlobalMethods.Cleanup(cmdStatement,myDataReader);
				}
				catch(System.Exception exception)
				{
					throw new UserManagementException("OrganizationManagerMssqlDao >> GetOrganization() >> Exception in cleanup\nReason : "+exception.Message);
				}//end of catch Exception
			}//end of finnaly statement
			return objOrganization;
		}//end of method GetOrganization


		/// <summary>
		/// Retrieves all the Departments in the specified Organization.
		/// </summary>
		/// <param name="iOrganizationId">Id of the Organization.</param>
		/// <returns>All Departments in the Organization.</returns>
		public System.Collections.ArrayList GetDepartments(int iOrganizationId) 
		{
			//Stores department ids.
			System.Collections.ArrayList  arrDeptIds = new System.Collections.ArrayList();
			System.Collections.ArrayList  arrRetult = new System.Collections.ArrayList();
			//Connection object for database connection
			MySqlConnector.MySqlConnection dbConnection = null;
			//SqlCommand object for executing SQL statements.
			MySqlConnector.MySqlCommand cmdStatement = null;
			//SqlDataReader object for temporarily storing values.
			MySqlConnector.MySqlDataReader myDataReader = null;
			//holds SQL statement
			StringBuilder query = new StringBuilder();
			//DepartmentManagerMssqlDao object to retrieve department details.
			DepartmentManagerMssqlDao objDepartmentManager;

		
			try
			{
				dbConnection = DBAccess.GetConnection();
				DBAccess.ValidateConnection(dbConnection);

				//Prepare SQL statement
				query.Append("SELECT * FROM ");
				query.Append(LoadPropertiesFromFile.strUM_Department_Table_Name);
				query.Append(" WHERE ");
				query.Append(LoadPropertiesFromFile.strDept_Table_Org_Id);
				query.Append(" = ? ");

				//Execute SQL statement.
				cmdStatement = DBAccess.PrepareStatement(dbConnection,query.ToString());
				DBAccess.SetValue(cmdStatement, 1, iOrganizationId);

				myDataReader = cmdStatement.ExecuteReader();
				while(myDataReader.Read())
				{
					// Only the ids are collected while the reader is open. The full department
					// objects are fetched after the reader is cleaned up, so just one reader is
					// open at a time.
					arrDeptIds.Add(Convert.ToInt32(myDataReader[LoadPropertiesFromFile.strDept_Table_Dept_Id]));
				}
			}//end of try
			catch(UserManagementException userManagementException)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> GetDepartments() >> UserManagementException in retrieving the Departments in the Organization "+ iOrganizationId + "\nReason : "+userManagementException.Message);
			}//end of catch UserManagementException
			catch(MySqlConnector.MySqlException sqlException)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> GetDepartments() >> SQLException in retrieving the Departments in the Organization "+ iOrganizationId + "\nReason : "+sqlException.Message);
			}//end of catch SQLExcception
			catch(System.Exception exception)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> GetDepartments() >> Exception in retrieving the Departments in the Organization "+ iOrganizationId + "\nReason : "+exception.Message);
			}//end of catch Exception
			finally
			{
				try
				{
					GlobalMethods.Cleanup(cmdStatement,myDataReader);
					// This loop runs in the finally block, so it runs even after an earlier
					// failure, using whatever ids were collected before it.
					for(int i=0;i<arrDeptIds.Count;i++)
					{
						objDepartmentManager = new DepartmentManagerMssqlDao();
						// Each id triggers a separate GetDepartment call, so N departments cost N
						// + 1 queries in total. For example, 5 departments means 6 queries.
						arrRetult.Add(objDepartmentManager.GetDepartment(Convert.ToInt32(arrDeptIds[i])));
					}//end of for
				}
				catch(System.Exception exception)
				{
					// Failures in the per-department lookup are reported here with the "cleanup"
					// label, not as a retrieval error.
					throw new UserManagementException("OrganizationManagerMssqlDao >> GetDepartments() >> Exception in cleanup\nReason : "+exception.Message);
				}//end of catch Exception
			}//end of finnaly statement
			return arrRetult;
		}//end of method GetDepartments

		
		/// <summary>
		/// Retrieves all the Roles in the specified Organization.
		/// </summary>
		/// <param name="iOrganizationId">Id of the Organization.</param>
		/// <returns>All Roles in the Organization.</returns>
		public System.Collections.ArrayList GetRoles(int iOrganizationId) 
		{
			//Stores Role ids.
			System.Collections.ArrayList  arrRoleIds = new System.Collections.ArrayList();
			System.Collections.ArrayList  arrRetult = new System.Collections.ArrayList();
			//Connection object for database connection
			MySqlConnector.MySqlConnection dbConnection = null;
			//SqlCommand object for executing SQL statements.
			MySqlConnector.MySqlCommand cmdStatement = null;
			//SqlDataReader object for temporarily storing values.
			MySqlConnector.MySqlDataReader myDataReader = null;
			//holds SQL statement
			StringBuilder query = new StringBuilder();
			//RoleManagerMssqlDao object to retrieve Role details.
			RoleManagerMssqlDao objRoleManager;

		
			try
			{
				dbConnection = DBAccess.GetConnection();
				DBAccess.ValidateConnection(dbConnection);

				//Prepare SQL statement
				query.Append("SELECT * FROM ");
				query.Append(LoadPropertiesFromFile.strUM_Role_Table_Name);
				query.Append(" WHERE ");
				query.Append(LoadPropertiesFromFile.strRole_Table_Organization_Id);
				query.Append(" = ? ");

				//Execute SQL statement.
				cmdStatement = DBAccess.PrepareStatement(dbConnection,query.ToString());
				DBAccess.SetValue(cmdStatement, 1, iOrganizationId);

				myDataReader = cmdStatement.ExecuteReader();
				while(myDataReader.Read())
				{
					// Unlike GetDepartments and GetResources, the id is read with GetInt32, which
					// requires the column to be a 32-bit integer. The other two methods use
					// Convert.ToInt32.
					arrRoleIds.Add(myDataReader.GetInt32(myDataReader.GetOrdinal(LoadPropertiesFromFile.strRole_Table_Role_Id)));
				}
			}//end of try
			catch(UserManagementException userManagementException)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> GetRoles() >> UserManagementException in retrieving the Roles in the Organization "+ iOrganizationId + "\nReason : "+userManagementException.Message);
			}//end of catch UserManagementException
			catch(MySqlConnector.MySqlException sqlException)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> GetRoles() >> SQLException in retrieving the Roles in the Organization "+ iOrganizationId + "\nReason : "+sqlException.Message);
			}//end of catch SQLExcception
			catch(System.Exception exception)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> GetRoles() >> Exception in retrieving the Roles in the Organization "+ iOrganizationId + "\nReason : "+exception.Message);
			}//end of catch Exception
			finally
			{
				try
				{
					GlobalMethods.Cleanup(cmdStatement,myDataReader);
					// Role details are loaded one query per id after the reader is released.
					// Errors from GetRole surface as a cleanup exception.
					for(int i=0;i<arrRoleIds.Count;i++)
					{
						objRoleManager = new RoleManagerMssqlDao();
						arrRetult.Add(objRoleManager.GetRole(Convert.ToInt32(arrRoleIds[i])));
					}//end of for
				}
				catch(System.Exception exception)
				{
					throw new UserManagementException("OrganizationManagerMssqlDao >> GetRoles() >> Exception in cleanup\nReason : "+exception.Message);
				}//end of catch Exception
			}//end of finnaly statement
			return arrRetult;
		}//end of method GetRoles
		
		
		/// <summary>
		/// Retrieves all the Resources in the specified Organization.
		/// </summary>
		/// <param name="iOrganizationId">Id of the Organization.</param>
		/// <returns>All Resources in the Organization.</returns>
		public System.Collections.ArrayList GetResources(int iOrganizationId) 
		{
			//Stores Resource ids.
			System.Collections.ArrayList  arrResourceIds = new System.Collections.ArrayList();
			System.Collections.ArrayList  arrRetult = new System.Collections.ArrayList();
			//Connection object for database connection
			MySqlConnector.MySqlConnection dbConnection = null;
			//SqlCommand object for executing SQL statements.
			MySqlConnector.MySqlCommand cmdStatement = null;
			//SqlDataReader object for temporarily storing values.
			MySqlConnector.MySqlDataReader myDataReader = null;
			//holds SQL statement
			StringBuilder query = new StringBuilder();
			//ResourceManagerMssqlDao object to retrieve Resource details.
			ResourceManagerMssqlDao objResourceManager;

			try
			{
				dbConnection = DBAccess.GetConnection();
				DBAccess.ValidateConnection(dbConnection);

				//Prepare SQL statement
				query.Append("SELECT * FROM ");
				query.Append(LoadPropertiesFromFile.strUM_Resource_Table_Name);
				query.Append(" WHERE ");
				query.Append(LoadPropertiesFromFile.strResource_Table_Org_Id);
				query.Append(" = ? ");

				//Execute SQL statement.
				cmdStatement = DBAccess.PrepareStatement(dbConnection,query.ToString());
				DBAccess.SetValue(cmdStatement, 1, iOrganizationId);

				myDataReader = cmdStatement.ExecuteReader();
				while(myDataReader.Read())
				{
					// Convert.ToInt32 accepts any numeric column type for the id. A database NULL
					// would throw here instead.
					arrResourceIds.Add(Convert.ToInt32(myDataReader[LoadPropertiesFromFile.strResource_Table_Resource_Id]));
				}
			}//end of try
			catch(UserManagementException userManagementException)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> GetResources() >> UserManagementException in retrieving the Resources in the Organization "+ iOrganizationId + "\nReason : "+userManagementException.Message);
			}//end of catch UserManagementException
			catch(MySqlConnector.MySqlException sqlException)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> GetResources() >> SQLException in retrieving the Resources in the Organization "+ iOrganizationId + "\nReason : "+sqlException.Message);
			}//end of catch SQLExcception
			catch(System.Exception exception)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >> GetResources() >> Exception in retrieving the Resources in the Organization "+ iOrganizationId + "\nReason : "+exception.Message);
			}//end of catch Exception
			finally
			{
				try
				{
					GlobalMethods.Cleanup(cmdStatement,myDataReader);
					// The resource details are fetched after the id reader is closed. One
					// GetResource query is issued per collected id.
					for(int i=0;i<arrResourceIds.Count;i++)
					{
						objResourceManager = new ResourceManagerMssqlDao();
						arrRetult.Add(objResourceManager.GetResource(Convert.ToInt32(arrResourceIds[i])));
					}//end of for
				}
				catch(System.Exception exception)
				{
					throw new UserManagementException("OrganizationManagerMssqlDao >> GetResources() >> Exception in cleanup\nReason : "+exception.Message);
				}//end of catch Exception
			}//end of finnaly statement
			return arrRetult;
		}//end of method GetResources
		
		
		/// <summary>
		/// Private method to validate the values not allowed to have null values.
		/// </summary>
		/// <param name="objOrg">Object holding the values.</param>
		/// <param name="strMethodName">Method name to appear in the exception message.</param>
		private void ValidateDBNonNullFields(Organization objOrg,string strMethodName)
		{	
			//Check for Name
			bool blnResult = objOrg.Name != null && !objOrg.Name.Trim().Equals("");
			// Trim() means whitespace-only input such as "   " is rejected the same way as null or
			// empty input.
			if (!blnResult)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >>"+ strMethodName +"  >> UserManagementException - Invalid Value for Organization Name");
			}
			//Check for Address
			blnResult = objOrg.Address != null && !objOrg.Address.Trim().Equals("");
			// Address is required to the same standard as Name. Description is optional and may be
			// null.
			if (!blnResult)
			{
				throw new UserManagementException("OrganizationManagerMssqlDao >>"+ strMethodName +"  >> UserManagementException - Invalid Value for Organization Address");
			}
		}//end of method ValidateDBNonNullFields
    #endregion //Methods
	}//end of class
}//end of namespace
