namespace User_Management_Screens
{
	/// <summary>
	/// enumerators that contains the type of privilege
	/// </summary>
	public enum PrivilegeTypeElements
	{
		Entity = 0,
		View,
		TF,
		Prop,
		Event
	};

	/// <summary>
	/// enumerators that contains the type of Entities
	/// </summary>
	public enum HCM_ENTITY_TYPE
	{
		HCM_USER = 1,
		HCM_GROUP,
		HCM_ROLE,
		HCM_PRIVILEGE
	};

	/// <summary>
	/// Numbering starts at 1, so a direct cast to or from PrivilegeTypeElements is off by one.
	/// </summary>
	public enum PrivilegeRecordType : byte
	{
		Entity = 1,
		View,
		TF
	};

	/// <summary>
	/// ReadWrite is 3, equal to Read | Write.
	/// </summary>
	public enum PropertyAccessPerm : byte
	{
		NoPerm,
		Read,
		Write,
		ReadWrite,
		// The names the host's UserMgr uses for the same rights
		None = NoPerm, View = Read, CanViewAndModify = Write, CanDelete = ReadWrite
	};

	public enum EventAccessPerm : byte
	{
		NoAction,
		Raise,
		Subscribe,
		RaiseSubscribe,
		// The names the host's UserMgr uses: None and CanView cannot raise the event, CanDelete can do all
		None = NoAction, CanView = Subscribe, CanDelete = RaiseSubscribe
	};

	/// <summary>
	/// enumerators that contains the user management privilege ids
	/// </summary>
	public enum UserPrivileges
	{
		GENRIC_USER_PRIVILIGE = 13,
		GENRIC_ROLE_PRIVILIGE = 22,
		DELETE_USER = 14,
		CHANGE_USER_PRIVIL = 15,
		LOCK_USER = 16,
		UNLOCK_USER = 17,
		CREATE_GROUP = 18,
		DELETE_GROUP = 19,
		ADD_PRIVILEGE = 20,
		DELETE_PRIVILEGE = 21,
		/// <summary>
		/// Shares the value 22 with GENRIC_ROLE_PRIVILIGE, so the number 22 alone cannot tell them
		/// apart.
		/// </summary>
		CREATE_ROLE = 22,
		DELETE_ROLE = 23
	};
}
