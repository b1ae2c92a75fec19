namespace UserManagement
{
	/// <summary>
	/// All the Privilege Related DB interactions will be done this interface.
	/// </summary>
	public interface IPrivilegeManagerDao
	{
		/// <summary>
		/// Adds the specified Privilege object to the Table.
		/// </summary>
		/// <param name="PrivilegeData">Privilegedata object.</param>
		/// <returns>Returns the next autogenerted Unique ID for the Privilege value. Returnvalue increments with the id in the table setting. Returns '-1' if Failure Occurs.</returns>
		int Add (Privilege objPrivilege);

		/// <summary>
		/// Deletes the row from the table based on the PrivilegeId.
		/// </summary>
		/// <param name="PrivilegeId">PrivilegeId of the Privilege.</param>
		/// <returns>'True' if the Deletion is sucessfull else 'False'.</returns>   
		bool Delete(int iPrivilegeId);

		/// <summary>
		/// Updates the Privilege data in the table. 
		/// </summary>
		/// <param name="PrivilegeData">Privilegedata object.</param>
		/// <returns>'True' if the updation is successfull else 'false'.</returns>
		bool Update(Privilege objPrivilege);

		/// <summary> 
		/// Retrieves the Privilege Data for the PrivilegeId.
		/// </summary>
		/// <param name="PrivilegeId">PrivilegeId of the Privilege.</param>
		/// <returns>Privilege object retrieved from the database. Returns 'null' if error.</returns>
		Privilege GetPrivilege(int iPrivilegeId);
	}//interface
}//namespace
