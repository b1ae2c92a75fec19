using System;
using UserManagement.Util;

namespace UserManagement
{
	/// <summary>
	/// This class represents a Resource
	/// </summary>
	public class Resource
	{
		/// <summary>
		/// A value of 0 or null in these fields means "not set". The setters never store such
		/// values, so they only occur through the default constructor.
		/// </summary>
		private int m_iId ;
		private String m_strName ;
		private int m_iPriority ;
		private int m_iOrganizationId ;
		private String m_strDescription ;
		
		/// <summary>
		/// Default Constructor
		/// </summary>
		public Resource()
		{
			// The default constructor skips every check, so a fresh instance fails the DAO's name
			// and organization validation until both are set.
			m_iId = 0 ;
			m_strName = null ;
			m_iPriority = 0 ; 
			m_iOrganizationId = 0 ;
			m_strDescription = null;
		}

		/// <summary>
		/// Constructor with parameters
		/// </summary>
        /// <param name="strName">Name of the Resource</param>
		/// <param name="iPriority">Priority of the Resource</param>
		/// <param name="iOrganizationId">Id of the Organization</param>
		/// <param name="strDescription">Description of the Resource</param>
		public Resource(String strName, int iPriority, int iOrganizationId, String strDescription)
		{
			// Id stays 0 until a stored row supplies it. Add does not write the new identity back
			// here.
			m_iId = 0 ;
			// Each argument is checked in turn, and the first invalid one throws before the later
			// ones are examined.
			if(strName == null || strName.Trim() .Equals(""))
			{
				throw (new UserManagementException("Resource >> Resource() >> UserManagementException - Invalid value for the Name")) ;
			}
			else
			{
				m_strName = strName ;
			}
			if(iPriority <= 0)
			{
				throw (new UserManagementException("Resource >> Resource() >> UserManagementException - Invalid value for the Priority")) ;
			}
			else
			{
				m_iPriority = iPriority ;
			}
			if(iOrganizationId <= 0)
			{
				throw (new UserManagementException("Resource >> Resource() >> UserManagementException - Invalid value for the Organization Id")) ;
			}
			else
			{
				m_iOrganizationId = iOrganizationId ;
			}
			// Description may be null or empty; no check applies to it.
			m_strDescription = strDescription ;
		}

		/// <summary>
		/// Get/Set the Resource Id
		/// </summary>
		public int Id 
		{
			get
			{
				return m_iId ;
			}
			set
			{
				// Ids must be positive, so 0 can be used to mean "not yet stored".
				if(value <= 0)
				{
					throw (new UserManagementException("Resource >> setId() >> UserManagementException - Invalid Value for the Id")) ;
				}
				else
				{
					m_iId = value ;
				}
			}
		}

		/// <summary>
		/// Get/Set the Resource Name
		/// </summary>
		public String Name 
		{
			get
			{
				return m_strName ;
			}
			set
			{
				if (value == null || value.Trim().Equals(""))
				{
					throw (new UserManagementException("Resource >> setName() >> UserManagementException - Invalid Value for the Name")) ;
				}
				else
				{
					m_strName = value ;
				}
			}
		}

		/// <summary>
		/// Get/Set the Priority
		/// </summary>
		public int Priority 
		{
			get
			{
				return m_iPriority ;
			}
			set
			{
				// Priority must be 1 or more when set. Only the default constructor leaves it at
				// 0.
				if(value <= 0)
				{
					throw (new UserManagementException("Resource >> setPriority() >> UserManagementException - Invalid Value for the Priority")) ;
				}
				else
				{
					m_iPriority = value ;
				}
			}
		}

		/// <summary>
		/// Get/Set the Organization Id
		/// </summary>
		public int OrganizationId 
		{
			get
			{
				return m_iOrganizationId ;
			}
			set
			{
				if(value <= 0)
				{
					throw (new UserManagementException("Resource >> setOrganizationId() >> UserManagementException - Invalid Value for the Organization Id")) ;
				}
				else
				{
					m_iOrganizationId = value ;
				}
			}
		}

		/// <summary>
		/// Get/Set the Description of the Resource
		/// </summary>
		public String Description 
		{
			get
			{
				return m_strDescription ;
			}
			set
			{
				// Description is stored as given, including null.
				m_strDescription = value ;
			}
		}
	}
}
