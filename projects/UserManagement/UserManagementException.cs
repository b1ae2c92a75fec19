using System;

namespace UserManagement
{
	/// <summary>
	/// The exception every User Management class throws; its message carries the method path and
	/// the reason.
	/// </summary>
	public class UserManagementException : Exception
	{
		public UserManagementException(string strMessage) : base(strMessage)
		{
		}
	}
}
