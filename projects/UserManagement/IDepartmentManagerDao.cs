using System;
using System.Collections;

namespace UserManagement
{
	/// <summary>
	/// All the Department Related DB interactions will be done via the methods exposed through this interface.
	/// </summary>
	public interface IDepartmentManagerDao
	{
		/// <summary>
		/// Adds the specified Department object to the Table.
		/// </summary>
		/// <param name="Department">
		/// Department Object. 
		/// </param>
		/// <returns>
		/// The next autogenerted Unique ID for the Department value.
		/// Returnvalue increments with the id in the table setting.
		/// Returns '-1' if Failure Occurs.
		/// </returns>
		int Add (Department objDepartment);

		/// <summary>
		/// Deletes the row from the table based on the DepartmentId.
		/// </summary>
		/// <param name="DepartmentId">
		/// DepartmentId of the Department.
		/// </param>
		/// <returns>
		/// 'True' if the Deletion is sucessfull else
		/// 'False'
		/// </returns>   
		bool Delete(int iDepartmentId);

		/// <summary>
		/// Updates the Department data in the table. 
		/// </summary>
		/// <param name="Department">
		/// Department Object.
		/// </param>
		/// <returns>
		/// 'True' if the updation is successfull
		/// else 'false'.
		/// </returns>
		bool Update(Department objDepartment);

		/// <summary> 
		/// Retrieves the Department Data for the DepartmentId.
		/// </summary>
		/// <param name="DepartmentId">
		/// DepartmentId of the Department.
		/// </param>
		/// <returns>
		/// Department object retrieved from the database.
		/// Returns 'null' if error.
		/// </returns>
		Department GetDepartment(int iDepartmentId);

		/// <summary>
		/// Retrieves all the SubDepartments contained in the 'iDepartmentId' Department.
		/// </summary>
		/// <param name="iDepartmentId">DepartmentId of a Department.</param>
		/// <returns>An arraylist of Departments contained in Department specified by 'iDepartmentId'. The Arraylist will be empty if no records are retrieved. 'null' returned if System Error.</returns>
		ArrayList GetSubDepartments(int iDepartmentId);

		/// <summary>
		/// Retrieves all the Users belonging to the 'iDepartmentId' Department.
		/// </summary>
		/// <param name="iDepartmentId">DepartmentId of a Department.</param>
		/// <returns>An arraylist of Users contained in Department specified by 'iDepartmentId'. The Arraylist will be empty if no records are retrieved. 'null' returned if System Error.</returns>
		ArrayList GetUsers(int iDepartmentId);

		/// <summary>
		/// Associate a SubDepartment to a Department.
		/// </summary>
		/// <param name="objSubDepartment">SubDepartment that should be associated.</param>
		/// <param name="objDepartment">Department that should be associated.</param>
		/// <returns>'True' if the Association is successfull, else 'False'.</returns>
		bool AssociateDepartment(Department objSubDepartment, Department objDepartment);

		/// <summary>
		/// Disassociate a SubDepartment from a Department.
		/// </summary>
		/// <param name="iSubDepartmentId">Id of the SubDepartment that should be disassociated.</param>
		/// <param name="iDepartmentId">Id of the Department that should be disassociated.</param>
		/// <returns>'True' if the Disassociation is successfull, else 'False'.</returns>
		bool DissociateDepartment(int iSubDepartmentId, int iDepartmentId);
	}
}
