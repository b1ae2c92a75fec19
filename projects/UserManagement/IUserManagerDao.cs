using System;
using System.Collections;

namespace UserManagement
{
	/// <summary>
	/// All the User Related DB interactions will be done via the methods exposed through this interface.
	/// </summary>
	public interface IUserManagerDao
	{
		/// <summary>
		/// Adds the specified User object to the Table.
		/// </summary>
		/// <param name="User">Userdata object.</param>
		/// <returns>Returns the next autogenerted Unique ID for the User value. Returnvalue increments with the id in the table setting. Returns '-1' if Failure Occurs.</returns>
		int Add (User objUser);

		/// <summary>
		/// Deletes the row from the table based on the UserId.
		/// </summary>
		/// <param name="UserId">UserId of the User.</param>
		/// <returns>'True' if the Deletion is sucessfull else 'False'.</returns>   

		bool Delete(int iUserId);

		/// <summary>
		/// Updates the User data in the table. 
		/// </summary>
		/// <param name="User">Userdata object.</param>
		/// <returns>'True' if the updation is successfull else 'false'.</returns>
		bool Update(User objUser);

		/// <summary> 
		/// Retrieves the User Data for the UserId.
		/// </summary>
		/// <param name="UserId">UserId of the User.</param>
		/// <returns>User object retrieved from the database. Returns 'null' if error.</returns>
		User GetUser(int iUserId);

		/// <summary>
		/// Retrieves all the Departments for a User identified by UserId.
		/// </summary>
		/// <param name="iUserId">Userid.</param>
		/// <returns>An ArrayList of Department Objects. Returns 'null' if error.</returns>
		ArrayList GetDepartments(int iUserId);
		
		/// <summary>
		/// Retrieves all the Roles for a User identified by UserId.
		/// </summary>
		/// <param name="iUserId">UserId for a User.</param>
		/// <returns>An ArrayList of Role Objects. Returns 'null' if error.</returns>
		ArrayList GetRoles(int iUserId);

		/// <summary>
		/// Associate a Department to a User.
		/// </summary>
		/// <param name="iUserId">Userid.</param>
		/// <param name="iDepartmentId">Department Id that should be associated.</param>
		/// <returns>'True' if the Association is successfull, else 'False'.</returns>
		bool AssociateDepartment(int iUserId, int iDepartmentId);

		/// <summary>
		/// Disassociate a Department from a User.
		/// </summary>
		/// <param name="iUserId">Userid.</param>
		/// <param name="iDepartmentId">Id of the Department that should be disassociated.</param>
		/// <returns>'True' if the Disassociation is successfull, else 'False'.</returns>
		bool DissociateDepartment(int iUserId, int iDepartmentId);

		/// <summary>
		/// Associate a Role to a User.
		/// </summary>
		/// <param name="iUserId">Userid.</param>
		/// <param name="iRoleId">Role Id that should be associated.</param>
		/// <returns>'True' if the Association is successfull, else 'False'.</returns>
		bool AssociateRole(int iUserId, int iRoleId);

		/// <summary>
		/// Disassociate a Role from a User.
		/// </summary>
		/// <param name="iUserId">Userid.</param>
		/// <param name="iRoleId">Id of the Role that should be disassociated.</param>
		/// <returns>'True' if the Disassociation is successfull, else 'False'.</returns>
		bool DissociateRole(int iUserId, int iRoleId);

		/// <summary>
		/// Authenticate a User under the specified role.
		/// </summary>
		/// <param name="iUserId">Userid.</param>
		/// <param name="strPassword">Password.</param>
		/// <param name="iRoleId">Role Id.</param>
		/// <returns>'True' if User authenticated, else 'False'.</returns>
		bool Authenticate(int iUserId, String strPassword, int iRoleId);

		/// <summary>
		/// Authenticate a User under the specified role and department.
		/// </summary>
		/// <param name="iUserId">Userid.</param>
		/// <param name="strPassword">Password.</param>
		/// <param name="iRoleId">Role Id.</param>
		/// <param name="iDepartmentId">Department Id.</param>
		/// <returns>'True' if User authenticated, else 'False'.</returns>
		bool Authenticate(int iUserId, String strPassword, int iRoleId, int iDepartmentId);

		/// <summary>
		/// Authenticate a User under all available Roles.
		/// </summary>
		/// <param name="iUserId">Userid.</param>
		/// <param name="strPassword">Password.</param>
		/// <returns>'True' if User authenticated, else 'False'.</returns>
		bool Authenticate(int iUserId, String strPassword);

		/// <summary>
		/// Authorize the logged in User to use a specified resource.
		/// </summary>
		/// <param name="iUserId">Userid.</param>
		/// <param name="strPassword">Password.</param>
		/// <param name="iResourceId">Resource Id of a resource.</param>
		/// <returns>'True' if User is authorized, else 'False'.</returns>
		bool Authorize(int iUserId, String strPassword, int iResourceId);

		/// <summary>
		/// Authorize the logged in User with a specified Role to use a specified resource.
		/// </summary>
		/// <param name="iUserId">Userid.</param>
		/// <param name="iRoleId">Roleid.</param>
		/// <param name="strPassword">Password.</param>
		/// <param name="iResourceId">Resource Id of a resource.</param>
		/// <returns>'True' if User is authorized, else 'False'.</returns>
		bool Authorize(int iUserId, int iRoleId, String strPassword, int iResourceId);

		/// <summary>
		/// Change the authentication password for a User.
		/// </summary>
		/// <param name="userid">Id of a User.</param>
		/// <param name="strNewPassword">New Password.</param>
		/// <param name="strOldPassword">Old Password.</param>
		/// <returns>'True' if Updation is successfull, else 'False'.</returns>
		bool ChangePassword(int userid, string strNewPassword, string strOldPassword);
	}	//interface
} //namespace
