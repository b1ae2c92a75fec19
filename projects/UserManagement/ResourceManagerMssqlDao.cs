/*
 * Stores and reads Resource records, and their links to privileges, through MySqlConnector. Table
 * and column names come from LoadPropertiesFromFile, and values are bound to positional ?
 * placeholders with DBAccess.SetValue. Each public method gets a connection from DBAccess,
 * validates it, builds its SQL in a StringBuilder and runs it. Any failure becomes a
 * UserManagementException whose message names the class and method and carries the inner message
 * after "Reason :". Each public method's finally block hands its command, and its reader where one
 * is used, to GlobalMethods.Cleanup. Add and Update check the Resource with
 * ValidateDBNonNullFields before any database work, only Delete wraps its statements in a
 * transaction, and every bool-returning method either returns true or throws.
 */
using System;
using MySqlConnector;
using System.Collections;
using System.Text;
using UserManagement.Util;

namespace UserManagement
{
    /// <summary>
    /// This class is the data access layer for the Resource Management
    /// </summary>
    public class ResourceManagerMssqlDao : IResourceManagerDao
    {
        /// <summary>
        /// Method to add a new Resource
        /// </summary>
        /// <param name="objResource">Instance of UserManagement.Resource containing data of the Resource to be added</param>
        /// <returns>Id of the newly added Resource, if add is successfull</returns>
        public int Add(Resource objResource)
        {
            // This runs before the try, so a blank Name or a zero OrganizationId throws the
            // validator's own message without the Add() wrapping below, and no connection is
            // requested at all.
            ValidateDBNonNullFields(objResource, "Add()");
            int iResourceId = 0;
            MySqlConnection objConn = null;
            MySqlCommand objCmd = null;
            MySqlDataReader objDR = null;
            // The builder only ever holds one statement here; the identity query further down is
            // assigned straight to CommandText instead of being built.
            StringBuilder strBldQuery = new StringBuilder();
            try
            {
                // Connection acquisition and validation sit inside the try, so a connection
                // failure is also reported through one of the catch blocks below.
                objConn = DBAccess.GetConnection();
                DBAccess.ValidateConnection(objConn);

                // The column list and the four ? placeholders must stay in the same order as the
                // SetValue indexes 1 to 4 below; moving a column without renumbering would store,
                // for example, Priority in the organization column.
                strBldQuery.Append("INSERT INTO ");
                strBldQuery.Append(LoadPropertiesFromFile.strUM_Resource_Table_Name);
                strBldQuery.Append(" ( ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Table_Resource_Name);
                strBldQuery.Append(" , ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Table_Priority);
                strBldQuery.Append(" , ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Table_Org_Id);
                strBldQuery.Append(" , ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Table_Desc);
                strBldQuery.Append(" ) VALUES ( ? , ? , ? , ? )");

                objCmd = DBAccess.PrepareStatement(objConn, strBldQuery.ToString());
                // The indexes are the 1-based positions of the ? markers in the statement text: 1
                // is Name, 2 Priority, 3 OrganizationId and 4 Description, which may be null.
                DBAccess.SetValue(objCmd, 1, objResource.Name);
                DBAccess.SetValue(objCmd, 2, objResource.Priority);
                DBAccess.SetValue(objCmd, 3, objResource.OrganizationId);
                DBAccess.SetValue(objCmd, 4, objResource.Description);
                // The affected-row count is ignored here; success is judged only by the identity
                // value read afterwards.
                objCmd.ExecuteNonQuery();

                // The same command object is reused on the same connection to read back the
                // identity value generated by the INSERT just executed; running it on another
                // connection would not see that value.
                objCmd.CommandText = "SELECT @@IDENTITY";
                String var = objCmd.ExecuteScalar().ToString();

                // An empty result throws, and the first catch re-wraps it, so for a resource named
                // "Printer" the caller sees "ResourceManagerMssqlDao >> Add() >>
                // UserManagementException in adding the Resource Printer\nReason : Failed to add
                // Resource Printer".
                if (!var.Equals("") && var != null)
                {
                    // Int32.Parse throws on text that is not a whole number or exceeds the Int32
                    // range; that exception is reported by the general catch below.
                    iResourceId = Int32.Parse(var);
                }
                else
                {
                    throw (new UserManagementException("Failed to add Resource " + objResource.Name));
                }
            }
            catch (UserManagementException excpUM)
            {
                // The catches are ordered from most to least specific, so each failure is labelled
                // by its kind (UserManagementException, SQLException or Exception) while all of
                // them reach the caller as UserManagementException.
                throw (new UserManagementException("ResourceManagerMssqlDao >> Add() >> UserManagementException in adding the Resource " + objResource.Name + "\nReason : " + excpUM.Message));
            }
            catch (MySqlException excpSQL)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> Add() >> SQLException in adding the Resource " + objResource.Name + "\nReason : " + excpSQL.Message));
            }
            catch (Exception excp)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> Add() >> Exception in adding the Resource " + objResource.Name + "\nReason : " + excp.Message));
            }
            finally
            {
                // An exception thrown from cleanup inside finally replaces any exception already
                // leaving the try, so in that case the caller sees only the cleanup message.
                try
                {
                    GlobalMethods.Cleanup(objCmd, objDR);
                }
                catch (Exception excp)
                {
                    throw (new UserManagementException("ResourceManagerMssqlDao >> Add() >> Exception in cleanup\nReason : " + excp.Message));
                }
            }
            // This is reached only after a successful parse, so the initial 0 is returned only if
            // the database itself reported 0.
            return iResourceId;
        }

        /// <summary>
        /// Method to delete an existing Resource
        /// </summary>
        /// <param name="iResourceId">Id of the Resource to be deleted</param>
        /// <returns>True, if delete is successfull</returns>
        public bool Delete(int iResourceId)
        {
            // bDeleted decides what the finally block does: true commits and false rolls back, and
            // false also covers every path that leaves by an exception.
            bool bDeleted = false;
            MySqlConnection objConn = null;
            MySqlCommand objCmd = null;
            MySqlTransaction objTrans;
            StringBuilder strBldQuery = new StringBuilder();
            try
            {
                objConn = DBAccess.GetConnection();
                DBAccess.ValidateConnection(objConn);
                // Both DELETE statements below are attached to this one transaction through
                // objCmd.Transaction, so a failure in the second statement also undoes the first.
                objTrans = objConn.BeginTransaction();

                // Association rows pointing at the resource are removed first, and the resource
                // row itself second, within the same transaction.
                strBldQuery.Append("DELETE FROM ");
                strBldQuery.Append(LoadPropertiesFromFile.strUM_Resource_Privilege_Table_Name);
                strBldQuery.Append(" WHERE ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Privilege_Table_Resource_Id);
                strBldQuery.Append(" = ? ");

                objCmd = DBAccess.PrepareStatement(objConn, strBldQuery.ToString());
                DBAccess.SetValue(objCmd, 1, iResourceId);
                objCmd.Transaction = objTrans;
                // The row count of this first delete is not checked, so a resource with no
                // privileges passes through.
                objCmd.ExecuteNonQuery();

                // This empties the builder so the second statement text is not appended after the
                // first one.
                strBldQuery.Remove(0, strBldQuery.Length);

                strBldQuery.Append("DELETE FROM ");
                strBldQuery.Append(LoadPropertiesFromFile.strUM_Resource_Table_Name);
                strBldQuery.Append(" WHERE ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Table_Resource_Id);
                strBldQuery.Append(" = ? ");

                // objCmd now refers to the second command, which carries the same transaction;
                // only this command reaches commit, rollback and cleanup in the finally block.
                objCmd = DBAccess.PrepareStatement(objConn, strBldQuery.ToString());
                DBAccess.SetValue(objCmd, 1, iResourceId);
                objCmd.Transaction = objTrans;
                // Zero rows means no resource had this id; the throw leaves bDeleted false, so the
                // association deletes above are rolled back as well.
                if (objCmd.ExecuteNonQuery() > 0)
                {
                    bDeleted = true;
                }
                else
                {
                    throw (new UserManagementException("Failed to delete Resource " + iResourceId));
                }
            }
            catch (UserManagementException excpUM)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> Delete() >> UserManagementException in deleting the Resource " + iResourceId + "\nReason : " + excpUM.Message));
            }
            catch (MySqlException excpSQL)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> Delete() >> SQLException in deleting the Resource " + iResourceId + "\nReason : " + excpSQL.Message));
            }
            catch (Exception excp)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> Delete() >> Exception in deleting the Resource " + iResourceId + "\nReason : " + excp.Message));
            }
            finally
            {
                try
                {
                    // Commit goes through the command's transaction only when the resource was
                    // deleted, otherwise it is rolled back. If committing or cleanup throws, the
                    // transaction is rolled back instead.
                    if (bDeleted)
                    {
                        DBAccess.Commit(objCmd);
                    }
                    else
                    {
                        DBAccess.RollBack(objCmd);
                    }
                    // Cleanup the resources
                    GlobalMethods.Cleanup(objCmd);
                }
                catch (Exception excp)
                {
                    // If commit or cleanup throws, a rollback is attempted before the error is
                    // wrapped and rethrown; a throw from RollBack itself would escape unwrapped.
                    DBAccess.RollBack(objCmd);
                    throw (new UserManagementException("ResourceManagerMssqlDao >> Delete() >> Exception in cleanup\nReason : " + excp.Message));
                }
            }
            // This is only reached with true; every failure leaves the method by an exception
            // instead.
            return bDeleted;
        }

        /// <summary>
        /// Method to Update an existing Resource
        /// </summary>
        /// <param name="objResource">Instance of UserManagement.Resource containing data of the Resource to be updated</param>
        /// <returns>True, if update is successfull</returns>
        public bool Update(Resource objResource)
        {
            // The validator checks only Name and OrganizationId; Priority and Id are bound as they
            // are.
            ValidateDBNonNullFields(objResource, "Update()");
            bool bUpdated = false;
            MySqlConnection objConn = null;
            MySqlCommand objCmd = null;
            StringBuilder strBldQuery = new StringBuilder();
            try
            {
                objConn = DBAccess.GetConnection();
                DBAccess.ValidateConnection(objConn);

                // The SET order is Name, Priority, OrganizationId and Description, followed by Id
                // in the WHERE clause, which gives the parameter indexes 1 to 5 below.
                strBldQuery.Append("UPDATE ");
                strBldQuery.Append(LoadPropertiesFromFile.strUM_Resource_Table_Name);
                strBldQuery.Append(" SET ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Table_Resource_Name);
                strBldQuery.Append(" = ? , ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Table_Priority);
                strBldQuery.Append(" = ? , ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Table_Org_Id);
                strBldQuery.Append(" = ? , ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Table_Desc);
                strBldQuery.Append(" = ? WHERE ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Table_Resource_Id);
                strBldQuery.Append(" = ? ");

                objCmd = DBAccess.PrepareStatement(objConn, strBldQuery.ToString());
                DBAccess.SetValue(objCmd, 1, objResource.Name);
                DBAccess.SetValue(objCmd, 2, objResource.Priority);
                DBAccess.SetValue(objCmd, 3, objResource.OrganizationId);
                DBAccess.SetValue(objCmd, 4, objResource.Description);
                // An Id of 0, which a Resource made with the default constructor keeps until its
                // Id is set, is bound here unchanged.
                DBAccess.SetValue(objCmd, 5, objResource.Id);

                // When no row matches Id, the method throws rather than returning false, so a
                // returned value is always true.
                if (objCmd.ExecuteNonQuery() > 0)
                {
                    bUpdated = true;
                }
                else
                {
                    throw (new UserManagementException("Failed to update Resource " + objResource.Id));
                }
            }
            catch (UserManagementException excpUM)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> Update() >> UserManagementException in updating the Resource " + objResource.Id + "\nReason : " + excpUM.Message));
            }
            catch (MySqlException excpSQL)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> Update() >> SQLException in updating the Resource " + objResource.Id + "\nReason : " + excpSQL.Message));
            }
            catch (Exception excp)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> Update() >> Exception in updating the Resource " + objResource.Id + "\nReason : " + excp.Message));
            }
            finally
            {
                try
                {
                    // Cleanup the resources
                    GlobalMethods.Cleanup(objCmd);
                }
                catch (Exception excp)
                {
                    throw (new UserManagementException("ResourceManagerMssqlDao >> Update() >> Exception in cleanup\nReason : " + excp.Message));
                }
            }
            return bUpdated;
        }

        /// <summary>
        /// Method to get details of an existing Resource 
        /// </summary>
        /// <param name="iResourceId">Id of the Resource</param>
        /// <returns>An instance of UserManagement.Resource that contains data of the Resource</returns>
        public Resource GetResource(int iResourceId)
        {
            Resource objRes = null;
            MySqlConnection objConn = null;
            MySqlCommand objCmd = null;
            MySqlDataReader objDR = null;
            StringBuilder strBldQuery = new StringBuilder();
            try
            {
                objConn = DBAccess.GetConnection();
                DBAccess.ValidateConnection(objConn);

                // Because this is SELECT *, every column below is located by name through
                // GetOrdinal, so the table's column order does not matter.
                strBldQuery.Append("SELECT * FROM ");
                strBldQuery.Append(LoadPropertiesFromFile.strUM_Resource_Table_Name);
                strBldQuery.Append(" WHERE ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Table_Resource_Id);
                strBldQuery.Append(" = ? ");

                objCmd = DBAccess.PrepareStatement(objConn, strBldQuery.ToString());
                DBAccess.SetValue(objCmd, 1, iResourceId);

                objDR = objCmd.ExecuteReader();

                // Only the first matching row is read; any further rows with the same id are
                // ignored.
                if (objDR.Read())
                {
                    // Retrieve the record from the Resource Table which matches the Id
                    objRes = new Resource();
                    // The values go through the Resource property setters, which throw
                    // UserManagementException for an Id, Priority or OrganizationId of 0 or less,
                    // or a blank Name; such a stored row reaches the caller as the first catch's
                    // message.
                    objRes.Id = objDR.GetInt32(objDR.GetOrdinal(LoadPropertiesFromFile.strResource_Table_Resource_Id));
                    objRes.Name = objDR.GetString(objDR.GetOrdinal(LoadPropertiesFromFile.strResource_Table_Resource_Name));
                    objRes.Priority = objDR.GetInt32(objDR.GetOrdinal(LoadPropertiesFromFile.strResource_Table_Priority));
                    objRes.OrganizationId = objDR.GetInt32(objDR.GetOrdinal(LoadPropertiesFromFile.strResource_Table_Org_Id));
                    // Description is the only column checked for NULL, which maps a NULL to a null
                    // property; the other reads have no such check.
                    objRes.Description = objDR.IsDBNull(objDR.GetOrdinal(LoadPropertiesFromFile.strResource_Table_Desc)) ? null : objDR.GetString(objDR.GetOrdinal(LoadPropertiesFromFile.strResource_Table_Desc));
                }
                else
                {
                    // A missing id throws, so a successful call never returns null.
                    throw (new UserManagementException("No matching Resource Id found"));
                }
            }
            catch (UserManagementException excpUM)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> GetResource() >> UserManagementException in retrieving the Resource " + iResourceId + "\nReason : " + excpUM.Message));
            }
            catch (MySqlException excpSQL)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> GetResource() >> SQLException in retrieving the Resource " + iResourceId + "\nReason : " + excpSQL.Message));
            }
            catch (Exception excp)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> GetResource() >> Exception in retrieving the Resource " + iResourceId + "\nReason : " + excp.Message));
            }
            finally
            {
                try
                {
                    // Cleanup the resources
                    GlobalMethods.Cleanup(objCmd, objDR);
                }
                catch (Exception excp)
                {
                    throw (new UserManagementException("ResourceManagerMssqlDao >> GetResource() >> Exception in cleanup\nReason : " + excp.Message));
                }
            }
            return objRes;
        }

        /// <summary>
        /// Method to retrieve all the Privileges associated with a Resource
        /// </summary>
        /// <param name="iResourceId">Id of the Resource</param>
        /// <returns>ArrayList of UserManagement.Privilege</returns>
        public ArrayList GetPrivileges(int iResourceId)
        {
            MySqlConnection objConn = null;
            MySqlCommand objCmd = null;
            MySqlDataReader objDR = null;
            StringBuilder strBldQuery = new StringBuilder();
            // objRslt is the list returned to the caller, while objPrivilegeIds holds the ids
            // gathered while the reader is open.
            ArrayList objRslt = new ArrayList();
            ArrayList objPrivilegeIds = new ArrayList();
            try
            {
                objConn = DBAccess.GetConnection();
                DBAccess.ValidateConnection(objConn);

                strBldQuery.Append("SELECT * FROM ");
                strBldQuery.Append(LoadPropertiesFromFile.strUM_Resource_Privilege_Table_Name);
                strBldQuery.Append(" WHERE ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Privilege_Table_Resource_Id);
                strBldQuery.Append(" = ? ");

                objCmd = DBAccess.PrepareStatement(objConn, strBldQuery.ToString());
                DBAccess.SetValue(objCmd, 1, iResourceId);

                objDR = objCmd.ExecuteReader();

                // This loop only collects ids; the Privilege objects are built later, after the
                // reader has been handed to cleanup.
                while (objDR.Read())
                {
                    // Convert.ToInt32 accepts whichever numeric type the provider returns for the
                    // privilege-id column.
                    objPrivilegeIds.Add(Convert.ToInt32(objDR[LoadPropertiesFromFile.strResource_Privilege_Table_Privilege_Id]));
                }
            }
            catch (UserManagementException excpUM)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> GetPrivileges() >> UserManagementException in retrieving the Privilege Id of the Resource " + iResourceId + "\nReason : " + excpUM.Message));
            }
            catch (MySqlException excpSQL)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> GetPrivileges() >> SQLException in retrieving the Privilege Id of the Resource " + iResourceId + "\nReason : " + excpSQL.Message));
            }
            catch (Exception excp)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> GetPrivileges() >> Exception in retrieving the Privilege Id of the Resource " + iResourceId + "\nReason : " + excp.Message));
            }
            finally
            {
                try
                {
                    GlobalMethods.Cleanup(objCmd, objDR);

                    // Because this runs in finally, it also runs after a failed query, over
                    // whatever ids were already collected. Each id triggers one GetPrivilege call
                    // on a new DAO instance, in read order, so duplicate ids give duplicate
                    // entries and no rows give an empty list.
                    for (int iCnt = 0; iCnt < objPrivilegeIds.Count; iCnt++)
                    {
                        PrivilegeManagerMssqlDao objPrivilegeManager = new PrivilegeManagerMssqlDao();
                        objRslt.Add(objPrivilegeManager.GetPrivilege(Convert.ToInt32(objPrivilegeIds[iCnt])));
                    }
                }
                catch (Exception excp)
                {
                    // A failure in any single GetPrivilege lookup is reported under the "Exception
                    // in cleanup" message, and the partly filled list is discarded.
                    throw (new UserManagementException("ResourceManagerMssqlDao >> GetPrivileges() >> Exception in cleanup\nReason : " + excp.Message));
                }
            }
            // Privileges are returned in the order their ids were read; none is skipped, since a
            // failed lookup throws.
            return objRslt;
        }

        /// <summary>
        /// Method to associate a Resource and a Privilege
        /// An existing association between the Resource and the Privilege is deleted
        /// before creating the new association
        /// </summary>
        /// <param name="iResourceId">Id of the Resource</param>
        /// <param name="iPrivilegeId">Id of the Privilege to be associated with the Resource</param>
        /// <returns>True, if association is successfull</returns>
        public bool AssociatePrivilege(int iResourceId, int iPrivilegeId)
        {
            bool bAssociated = false;
            MySqlConnection objConn = null;
            MySqlCommand objCmd = null;
            StringBuilder strBldQuery = new StringBuilder();
            try
            {
                objConn = DBAccess.GetConnection();
                DBAccess.ValidateConnection(objConn);

                // This single INSERT of the (resource, privilege) pair is the only statement the
                // method issues; how a repeated pair behaves depends on the table.
                strBldQuery.Append("INSERT INTO ");
                strBldQuery.Append(LoadPropertiesFromFile.strUM_Resource_Privilege_Table_Name);
                strBldQuery.Append(" ( ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Privilege_Table_Resource_Id);
                strBldQuery.Append(" , ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Privilege_Table_Privilege_Id);
                strBldQuery.Append(" ) VALUES ( ? , ? ) ");

                objCmd = DBAccess.PrepareStatement(objConn, strBldQuery.ToString());
                DBAccess.SetValue(objCmd, 1, iResourceId);
                DBAccess.SetValue(objCmd, 2, iPrivilegeId);

                // A positive row count sets the result, and zero throws, so the caller either gets
                // true or an exception.
                if (objCmd.ExecuteNonQuery() > 0)
                {
                    bAssociated = true;
                }
                else
                {
                    throw (new UserManagementException("Failed to create Resource-Privilege association"));
                }
            }
            catch (UserManagementException excpUM)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> AssociatePrivilege() >> UserManagementException in Resource-Privilege Association (" + iResourceId + "," + iPrivilegeId + ")\nReason : " + excpUM.Message));
            }
            catch (MySqlException excpSQL)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> AssociatePrivilege() >> SQLException in Resource-Privilege Association (" + iResourceId + "," + iPrivilegeId + ")\nReason : " + excpSQL.Message));
            }
            catch (Exception excp)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> AssociatePrivilege() >> Exception in Resource-Privilege Association (" + iResourceId + "," + iPrivilegeId + ")\nReason : " + excp.Message));
            }
            finally
            {
                try
                {
                    // Cleanup the resources
                    GlobalMethods.Cleanup(objCmd);
                }
                catch (Exception excp)
                {
                    throw (new UserManagementException("ResourceManagerMssqlDao >> AssociatePrivilege() >> Exception in cleanup\nReason : " + excp.Message));
                }

            }
            return bAssociated;
        }

        /// <summary>
        /// Method to dissociate a Resource and Privilege
        /// </summary>
        /// <param name="iResourceId">Id of the Resource</param>
        /// <param name="iPrivilegeId">Id of the Privilege to be dissociated from the Resource</param>
        /// <returns>True, if dissociation is successfull</returns>
        public bool DissociatePrivilege(int iResourceId, int iPrivilegeId)
        {
            bool bDissociated = false;
            MySqlConnection objConn = null;
            MySqlCommand objCmd = null;
            StringBuilder strBldQuery = new StringBuilder();
            try
            {
                objConn = DBAccess.GetConnection();
                DBAccess.ValidateConnection(objConn);

                // Both ids must match, so only the one pair is removed and the resource's other
                // associations remain.
                strBldQuery.Append("DELETE FROM ");
                strBldQuery.Append(LoadPropertiesFromFile.strUM_Resource_Privilege_Table_Name);
                strBldQuery.Append(" WHERE ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Privilege_Table_Resource_Id);
                strBldQuery.Append(" = ? AND ");
                strBldQuery.Append(LoadPropertiesFromFile.strResource_Privilege_Table_Privilege_Id);
                strBldQuery.Append(" = ? ");

                objCmd = DBAccess.PrepareStatement(objConn, strBldQuery.ToString());
                DBAccess.SetValue(objCmd, 1, iResourceId);
                DBAccess.SetValue(objCmd, 2, iPrivilegeId);

                // A pair that is not present deletes zero rows and throws, so dissociating the
                // same pair twice makes the second call fail.
                if (objCmd.ExecuteNonQuery() > 0)
                {
                    bDissociated = true;
                }
                else
                {
                    throw (new UserManagementException("Failed to delete Resource-Privilege association"));
                }
            }
            catch (UserManagementException excpUM)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> DissociatePrivilege() >> UserManagementException in Resource-Privilege Dissociation (" + iResourceId + "," + iPrivilegeId + ")\nReason : " + excpUM.Message));
            }
            catch (MySqlException excpSQL)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> DissociatePrivilege() >> SQLException in Resource-Privilege Dissociation (" + iResourceId + "," + iPrivilegeId + ")\nReason : " + excpSQL.Message));
            }
            catch (Exception excp)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >> DissociatePrivilege() >> Exception in Resource-Privilege Dissociation (" + iResourceId + "," + iPrivilegeId + ")\nReason : " + excp.Message));
            }
            finally
            {
                try
                {
                    // Cleanup the resources
                    GlobalMethods.Cleanup(objCmd);
                }
                catch (Exception excp)
                {
                    throw (new UserManagementException("ResourceManagerMssqlDao >> DissociatePrivilege() >> Exception in cleanup\nReason : " + excp.Message));
                }

            }
            return bDissociated;
        }

        /// <summary>
        /// Method to ensure that a Resource instance contains valid data before addition/updation
        /// </summary>
        /// <param name="objRes">Instance of UserManagement.Resource</param>
        /// <param name="strMethodName">Name of the method that calls this method</param>
        private void ValidateDBNonNullFields(Resource objRes, String strMethodName)
        {
            // This repeats the Name setter's rule because a Resource built with the default
            // constructor still has a null Name until the property is set.
            if (objRes.Name == null || objRes.Name.Trim().Equals(""))
            {
                throw (new UserManagementException("ResourceManagerMssqlDao >>" + strMethodName + "  >> UserManagementException - Invalid Value for Resource Name"));
            }
            // Only 0 needs rejecting here: both constructors and the OrganizationId setter leave
            // the value at 0 or set it above 0, so no negative value can reach this check.
            if (objRes.OrganizationId == 0)
            {
                throw (new UserManagementException("ResourceManagerMssqlDao>>" + strMethodName + "  >>UserManagementException - Invalid Value for OrganizationId"));
            }
        }
    }
}
