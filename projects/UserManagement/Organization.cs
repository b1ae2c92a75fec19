using System;
using UserManagement.Util;

namespace UserManagement
{
	/// <summary>
	/// Implements an Organization.
	/// </summary>
	public class Organization
	{
    #region Variables
		private int m_iId;
		private string m_strName;
		private string m_strAddress;
		private string m_strDescription;
    #endregion //Variables
    #region Properties
		/// <summary>
		/// Gets or sets the Id of the specified Organization.
		/// </summary>
		public int Id 
		{
			get
			{
				return m_iId;
			}
			set
			{
				// Zero and negative values are rejected, so an Id of 0 always means an
				// organization that has not yet been assigned an Id by the database.
				if(value <= 0)
				{
					throw new UserManagementException("Organization >> setId() >> UserManagementException - Invalid Value for the Id");
				}
				m_iId = value;
			}
		}//end of property

		/// <summary>
		/// Gets or sets the Name of the specified Organization.
		/// </summary>
		public string Name 
		{
			get
			{
				return m_strName;
			}
			set
			{
				// A null, empty or whitespace-only Name is rejected, so a name read from the
				// database must contain at least one visible character.
				if(value == null || value.Trim().Equals(""))
				{
					throw new UserManagementException("Organization >> setName() >> UserManagementException - Invalid Value for the Name");
				}
				m_strName = value;
			}
		}//end of property
		/// <summary>
		/// Gets or sets the Address of the specified Organization.
		/// </summary>
		public string Address 
		{
			get
			{
				return m_strAddress;
			}
			set
			{
				// Address follows the same rule as Name: null and whitespace-only values throw.
				if(value == null || value.Trim().Equals(""))
				{
					throw new UserManagementException("Organization >> setAddress() >> UserManagementException - Invalid Value for the Address");
				}
				m_strAddress = value;
			}
		}//end of property

		/// <summary>
		/// Gets or sets the Description of the specified Organization.
		/// </summary>
		public string Description 
		{
			get
			{
				return m_strDescription;
			}
			set
			{
				// Description has no validation, so null and empty values are both accepted.
				m_strDescription = value;
			}
		}//end of property
    #endregion //Properties

    #region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public Organization()
		{
			// Fields are set directly, not through the properties, so this instance starts with a
			// 0 Id and null Name and Address that the setters would not accept.
			m_iId = 0;
			m_strName = null;
			m_strAddress = null;
			m_strDescription = null;
		}//end of constructor
			
			
		/// <summary>
		/// Constructor
		/// </summary>
		public Organization(string strName,string strAddress,string strDescription)
		{
			m_iId = 0;
			// The fields are written directly here, so the Name and Address checks are repeated in
			// the constructor instead of relying on the setters. The Id remains 0 until it is set
			// from the database.
			bool blnResult = strName != null && !strName.Trim().Equals("");
			if (!blnResult)
			{
				throw new UserManagementException("Organization >> Organization() >> UserManagementException - Invalid Value for the Name");
			}
			m_strName = strName;
			blnResult = strAddress != null && !strAddress.Trim().Equals("");
			if (!blnResult)
			{
				throw new UserManagementException("Organization >> Organization() >> UserManagementException - Invalid Value for the Address");
			}			
			m_strAddress = strAddress;
			m_strDescription = strDescription;
		}//end of constructor

    #endregion //Constructors
	}//end of class Organization
}//end of namespace
