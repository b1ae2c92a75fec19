using System.Collections;

namespace UserManagement
{
	/// <summary>
	/// All the Resource Related DB interactions will be done via the methods exposed through this interface.
	/// </summary>
	public interface IResourceManagerDao
	{
		/// <summary>
		/// Adds the specified Resource object to the Table.
		/// </summary>
		/// <param name="Resource">Resourcedata object.</param>
		/// <returns>Returns the next autogenerted Unique ID for the Resource value. Returnvalue increments with the id in the table setting. Returns '-1' if Failure Occurs.</returns>
		int Add (Resource objResource);

		/// <summary>
		/// Deletes the row from the table based on the ResourceId.
		/// </summary>
		/// <param name="ResourceId">ResourceId of the Resource.</param>
		/// <returns>'True' if the Deletion is sucessfull else 'False'.</returns>   
		bool Delete(int iResourceId);

		/// <summary>
		/// Updates the Resource data in the table. 
		/// </summary>
		/// <param name="Resource">Resourcedata object.</param>
		/// <returns>'True' if the updation is successfull else 'false'.</returns>
		bool Update(Resource objResource);

		/// <summary> 
		/// Retrieves the Resource Data for the ResourceId.
		/// </summary>
		/// <param name="ResourceId">ResourceId of the Resource.</param>
		/// <returns>Resource object retrieved from the database. Returns 'null' if error.</returns>
		Resource GetResource(int iResourceId);

		/// <summary>
		/// Retrieves all the Privileges for a Resource identified by ResourceId.
		/// </summary>
		/// <param name="iResourceId">ResourceId of a Resource.</param>
		/// <returns>An ArrayList of Privilege Objects. Returns 'null' if error.</returns>
		ArrayList GetPrivileges(int iResourceId);

		/// <summary>
		/// Associate a Privilege to a Resource.
		/// </summary>
		/// <param name="iResourceId">Resourceid.</param>
		/// <param name="iPrivilegeId">Privilege Id that should be associated.</param>
		/// <returns>'True' if the Association is successfull, else 'False'.</returns>
		bool AssociatePrivilege(int iResourceId, int iPrivilegeId);

		/// <summary>
		/// Disassociate a Privilege from a Resource.
		/// </summary>
		/// <param name="iResourceId">Resourceid.</param>
		/// <param name="iPrivilegeId">Id of the Privilege that should be disassociated.</param>
		/// <returns>'True' if the Disassociation is successfull, else 'False'.</returns>
		bool DissociatePrivilege(int iResourceId, int iPrivilegeId);
	} //interface
} //namespace
