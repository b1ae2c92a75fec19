/*
 * Holds one Department row. Id, Name and OrganizationId reject invalid values in their setters,
 * while Address and Description accept anything, null included.
 */
using System;

namespace UserManagement
{
	/// <summary>
	/// This class is an encapsulation of a Department of an Organization. A sub-department is
	/// itself a Department, linked to its parent through the sub-department table.
	/// </summary>
	public class Department
	{
		public int Id
		{
			get { return m_iId; }
			set
			{
				// Zero is rejected, so Id can only be set to a stored row's key; a new Department
				// keeps the default 0 until GetDepartment assigns one.
				if (value <= 0)
				{
					throw new UserManagementException("Department >> setId() >> UserManagementException - Invalid Value for the Id");
				}
				m_iId = value;
			}
		}

		public string Name
		{
			get { return m_strName; }
			set
			{
				if (value == null || value.Trim().Equals(""))
				{
					throw new UserManagementException("Department >> setName() >> UserManagementException - Invalid Value for the Name");
				}
				m_strName = value;
			}
		}

		public int OrganizationId
		{
			get { return m_iOrganizationId; }
			set
			{
				if (value <= 0)
				{
					throw new UserManagementException("Department >> setOrganizationId() >> UserManagementException - Invalid Value for the Organization Id");
				}
				m_iOrganizationId = value;
			}
		}

		public string Address
		{
			get { return m_strAddress; }
			set { m_strAddress = value; }
		}

		public string Description
		{
			get { return m_strDescription; }
			set { m_strDescription = value; }
		}

		/// <summary>
		/// Leaves Name null and OrganizationId 0 without running the setter checks, which is why
		/// the DAO validates again before writing.
		/// </summary>
		public Department()
		{
		}

		public Department(string strName, int iOrganizationId, string strAddress, string strDescription)
		{
			// Going through the properties applies their checks, so a blank name or a non-positive
			// organization throws here; Address and Description are stored directly.
			Name = strName;
			OrganizationId = iOrganizationId;
			m_strAddress = strAddress;
			m_strDescription = strDescription;
		}

		private int m_iId;
		private string m_strName;
		private int m_iOrganizationId;
		private string m_strAddress;
		private string m_strDescription;
	}
}
