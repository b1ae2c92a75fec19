using System.Collections;

namespace UserManagement
{
	/// <summary>
	/// All the Role Related DB interactions will be done via the methods exposed through this interface.
	/// </summary>
	public interface IRoleManagerDao
	{
		/// <summary>
		/// Adds the specified Role object to the Table.
		/// </summary>
		/// <param name="Role">Roledata object.</param>
		/// <returns>Returns the next autogenerted Unique ID for the Role value. Returnvalue increments with the id in the table setting. Returns '-1' if Failure Occurs.</returns>
		int Add (Role objRole);

		/// <summary>
		/// Deletes the row from the table based on the RoleId.
		/// </summary>
		/// <param name="RoleId">RoleId of the Role.</param>
		/// <returns>'True' if the Deletion is sucessfull else 'False'.</returns>   
		bool Delete(int iRoleId);

		/// <summary>
		/// Updates the Role data in the table. 
		/// </summary>
		/// <param name="Role">Roledata object.</param>
		/// <returns>'True' if the updation is successfull else 'false'.</returns>
		bool Update(Role objRole);

		/// <summary> 
		/// Retrieves the Role Data for the RoleId.
		/// </summary>
		/// <param name="RoleId">RoleId of the Role.</param>
		/// <returns>Role object retrieved from the database. Returns 'null' if error.</returns>
		Role GetRole(int iRoleId);

		/// <summary>
		/// Retrieves all the Privileges for a Role identified by RoleId.
		/// </summary>
		/// <param name="iRoleId">RoleId of a Role.</param>
		/// <returns>An ArrayList of Privilege Objects. Returns 'null' if error.</returns>
		ArrayList GetPrivileges(int iRoleId);

		/// <summary>
		/// Retrieves all the Users belonging to a Role identified by iRoleId.
		/// </summary>
		/// <param name="iRoleId">RoleId of a Role.</param>
		/// <returns>An ArrayList of User Objects. Returns 'null' if error.</returns>
		ArrayList GetUsers(int iRoleId);

		/// <summary>
		/// Associate a Privilege to a Role.
		/// </summary>
		/// <param name="iRoleId">Role id.</param>
		/// <param name="iPrivilegeId">Privilege Id that should be associated.</param> 
		/// <returns>'True' if the Association is successfull, else 'False'.</returns>
		bool AssociatePrivilege(int iRoleId, int iPrivilegeId);

		/// <summary>
		/// Disassociate a Privilege from a Role.
		/// </summary>
		/// <param name="iRoleId">Role id.</param>
		/// <param name="iPrivilegeId">Id of the Privilege that should be disassociated.</param>
		/// <returns>'True' if the Disassociation is successfull, else 'False'.</returns>
		bool DissociatePrivilege(int iRoleId, int iPrivilegeId);
	} //interface
} //namespace
