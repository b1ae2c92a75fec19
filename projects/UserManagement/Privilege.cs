using System;

namespace UserManagement
{
	/// <summary>
	/// This class is an encapsulation of a Privilege: a name, a description and the packed
	/// tool UI details (the entity, property, event, view and tool-function rights).
	/// </summary>
	public class Privilege
	{
		public int Id
		{
			get { return m_iId; }
			set
			{
				if (value <= 0)
				{
					throw new UserManagementException("Privilege >> setId() >> UserManagementException - Invalid Value for the Id");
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
					throw new UserManagementException("Privilege >> setName() >> UserManagementException - Invalid Value for the Name");
				}
				m_strName = value;
			}
		}

		public string Description
		{
			get { return m_strDescription; }
			set { m_strDescription = value; }
		}

		public byte[] UIDetails
		{
			get { return m_bytUIDetails; }
			set { m_bytUIDetails = value; }
		}

		public Privilege()
		{
		}

		public Privilege(string strName, string strDescription, byte[] bytUIDetails)
		{
			Name = strName;
			m_strDescription = strDescription;
			m_bytUIDetails = bytUIDetails;
		}

		private int m_iId;
		private string m_strName;
		private string m_strDescription;
		private byte[] m_bytUIDetails;
	}
}
