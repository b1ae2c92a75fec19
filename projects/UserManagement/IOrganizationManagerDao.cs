using System.Collections;

namespace UserManagement
{
	/// <summary>
	/// All the Organization Related DB interactions will be done this interface.
	/// </summary>
	public interface IOrganizationManagerDao
	{
		//get All Organizations
		ArrayList AllOrganizations { get;}

		/// <summary>
		/// Adds the specified Organization object to the Table.
		/// </summary>
		/// <param name="OrganizationData">
		/// Organizationdata object. 
		/// </param>
		/// <returns>
		/// The next autogenerted Unique ID for the Organization value.
		/// Returnvalue increments with the id in the table setting.
		/// Returns '-1' if Failure Occurs.
		/// </returns>
		int Add (Organization objOrganization);

		/// <summary>
		/// Deletes the row from the table based on the OrganizationId.
		/// </summary>
		/// <param name="OrganizationId">
		/// OrganizationId of the Organization.
		/// </param>
		/// <returns>
		/// 'True' if the Deletion is sucessfull else
		/// 'False'
		/// </returns>   
		bool Delete(int iOrganizationId);

		/// <summary>
		/// Updates the Organization data in the table. 
		/// </summary>
		/// <param name="OrganizationData">
		/// Organizationdata object.
		/// </param>
		/// <returns>
		/// 'True' if the updation is successfull
		/// else 'false'.
		/// </returns>
		bool Update(Organization objOrganization);

		/// <summary> 
		/// Retrieves the Organization Data for the OrganizationId.
		/// </summary>
		/// <param name="OrganizationId">
		/// OrganizationId of the Organization.
		/// </param>
		/// <returns>
		/// Organization object retrieved from the database.
		/// Returns 'null' if error.
		/// </returns>
		Organization GetOrganization(int iOrganizationId);

		/// <summary>
		/// Retrieves all the Departments for an Organization identified by OrganizationId.
		/// </summary>
		/// <param name="iOrganizationId">
		/// OrganizationId of An Organization.
		/// </param>
		/// <returns>
		/// An ArrayList of Department Objects.
		/// 'empty' if no Department exists for the Organization.
		/// Returns 'null' if error.
		/// </returns>
		ArrayList GetDepartments(int iOrganizationId);

		/// <summary>
		/// Retrieves all the Roles for an Organization identified by OrganizationId.
		/// </summary>
		/// <param name="iOrganizationId">
		/// OrganizationId of An Organization.
		/// </param>
		/// <returns>
		/// An ArrayList of Role Objects.
		/// 'empty' if no Role exists for the Organization.
		/// Returns 'null' if error.
		/// </returns>
		ArrayList GetRoles(int iOrganizationId);

		/// <summary>
		/// Retrieves all the Resources for an Organization identified by OrganizationId.
		/// </summary>
		/// <param name="iOrganizationId">
		/// OrganizationId of An Organization.
		/// </param>
		/// <returns>
		/// An ArrayList of Resource Objects.
		/// 'empty' if no Resource exists for the Organization.
		/// Returns 'null' if error.
		/// </returns>
		ArrayList GetResources(int iOrganizationId);

	}//interface
}//namespace
