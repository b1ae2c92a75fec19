using System;
using UserManagement.Util;

namespace UserManagement
{
    /// <summary>
	/// This class is an encapsulation of a Role.
	/// A Role defines a set of Privileges for the User(s) with that Role
	/// </summary>
	public class Role
	{
		/// <summary>
		/// This method returns the Role Id 
        /// </summary>
        /// <returns>Role Id</returns>
        /// <summary>
		/// This method sets the Role Id
		/// 
		/// @param id the Id to be set 
        /// </summary>
		public int Id
		{
			get
			{
				return m_iId;
			}
			
			set
			{
				// Ids must be positive; 0 stays reserved for a Role that has not been saved yet,
				// which is the value the constructors leave in place.
				if (value <= 0)
				{
					throw new UserManagementException("Role >> setId() >> UserManagementException - Invalid Value for the Id");
				}
				
				m_iId = value;
			}
		}

		/// <summary>
		/// This method returns the Role Name 
        /// </summary>
        /// <returns>Role Name</returns>
        /// <summary>
		/// This method sets the Role Name
		/// 
		/// @param strName the Name to be set 
        /// </summary>
		public string Name
		{
			get
			{
				return m_strName;
			}
			
			set
			{
				// Whitespace-only names are rejected, matching the constructor and the DAO check.
				if (value == null || value.Trim().Equals(""))
				{
					throw new UserManagementException("Role >> setName() >> UserManagementException - Invalid Value for the Name");
				}
				m_strName = value;
			}
		}

		/// <summary>
		/// This method returns the Organization Id 
		/// </summary>
		/// <returns>Organization Id</returns>
		/// <summary>
		/// This method sets the Organization Id
		/// 
		/// @param iOrganizationId the Organization Id to be set 
		/// </summary>
		public int OrganizationId
		{
			get
			{
				return m_iOrganizationId;
			}
			
			set
			{
				// Zero and negative organization ids are rejected, so only a Role that was never
				// assigned one can carry 0.
				if (value <= 0)
				{
					throw new UserManagementException("Role >> setOrganizationId() >> UserManagementException - Invalid Value for the Organization Id");
				}
				
				m_iOrganizationId = value;
			}
		}

        /// <summary>
        /// This method returns the Role Description 
        /// </summary>
        /// <returns>Role Description</returns>
        /// <summary>
        /// This method sets the Role Description
        ///
        ///  @param strDescription the Description to be set 
        ///
        /// </summary>
		public string Description
		{
			get
			{
				return m_strDescription;
			}
			
			// Description has no check; null is stored and passed to the database as is.
			set
			{
				m_strDescription = value;
			}
		}


		/// <summary>
		/// This is the default constructor
		/// </summary>
		public Role()
		{
			// The default constructor leaves every field at an unset value that the setters
			// themselves would reject: id and organization 0, name null. Such an object fails the
			// DAO checks until its Name and OrganizationId are set.
			m_iId = 0;
			m_strName = null;
			m_iOrganizationId = 0;
			m_strDescription = null;
		}

		/// <summary>
		/// This constructor sets all the attributes 
		/// 
		/// @param strName value for Role Name
		/// @param iOrganizationId value for Organization Id
		/// @param strDescription value for Role Description
		/// </summary>
		public Role(System.String strName, int iOrganizationId, System.String strDescription)
		{
			// The Id stays 0 until the database assigns one. Add returns that id rather than
			// setting it on this object.
			m_iId = 0;
			
			bool b = strName != null && !strName.Trim().Equals("");
			
			if (!b)
			{
				throw new UserManagementException("Role >> Role() >> UserManagementException - Invalid Value for the Name");
			}
			
			m_strName = strName;
			
			b = iOrganizationId > 0;
			
			if (!b)
			{
				throw new UserManagementException("Role >> Role() >> UserManagementException - Invalid Value for the Organization Id");
			}
			
			m_iOrganizationId = iOrganizationId;
			
			m_strDescription = strDescription;
		}
		
		private int m_iId;
		private System.String m_strName;
		private int m_iOrganizationId;
		private System.String m_strDescription;
	}
}
