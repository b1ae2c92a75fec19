/*
 * Hands out data access objects for users, roles, organizations, departments, resources and
 * privileges, choosing the implementation from the database vendor read through
 * LoadPropertiesFromFile. Every property reads the vendor again on each access and returns a new
 * instance, so nothing is cached and a changed setting applies on the next read. Only the exact,
 * case-sensitive value "MSSQL" is accepted. Any other value, and any exception while reading the
 * setting or building the object, surfaces as UserManagementException with the property's name in
 * the message. A caller therefore never receives null.
 */
using System;

namespace UserManagement.Util {
	class DaoFactory {
		/// <summary>
		/// This method is responsible for creating an instance of the data access layer depending upon the 
		/// type of the database which is set using the property file settings
		/// </summary>
		public static IUserManagerDao UserDao {
			// The user DAO. The same steps repeat in every property below, differing only in the
			// interface, the implementation class and the name used in the error message.
			get {
				// Setting the initial values of all local variables declared.
				String strDatabaseVendor = null;
				// Stays null only when an exception is thrown, in which case the return is never
				// reached.
				IUserManagerDao objMssqlDao = null;
				// A null vendor string makes Equals throw, and the general catch turns that into
				// UserManagementException. The vendor-mismatch exception thrown inside is caught
				// by the first catch and wrapped once more with the "DaoFactory >> getUserDao()"
				// prefix.
				try {
					// Getting the vendor name from the property file
					strDatabaseVendor = LoadPropertiesFromFile.strUM_Database_Vendor;
					// checking the database vendor name
					if (strDatabaseVendor.Equals("MSSQL")) // MS SQL Server
						objMssqlDao = new UserManagerMssqlDao(); // creating an instance of the Method objects depending upon the data base
					else
						// If the database vendor in the property file is wrong
						throw new UserManagementException("Invalid value for DATABASE_VENDOR in the configuration file");
				} catch (UserManagementException objException) {
					// If there is a problem in getting the DAO instance
					throw new UserManagementException("DaoFactory >> getUserDao() >> UserManagementException in getting the dao instance " + objException.Message);
				} catch (Exception objException) {
					// If there is a problem in getting the DAO instance
					throw new UserManagementException("DaoFactory >> getUserDao() >> Exception in getting the dao instance " + objException.Message);
				} // End of Try-Catch block
				// Reached only after a UserManagerMssqlDao was created, so the value is never null
				// here.
				return objMssqlDao;
			} // End of method
		} // End of property
		/// <summary>
		/// This method is responsible for creating an instance of the data access layer depending upon the 
		/// type of the database which is set using the property file settings
		/// </summary>
		public static IRoleManagerDao RoleDao {
			// The role DAO, selected and wrapped the same way as UserDao, with "getRoleDao()" in
			// its messages.
			get {
				// Setting the initial values of all local variables declared.
				String strDatabaseVendor = null;
				IRoleManagerDao objMssqlDao = null;
				// Any value other than exactly "MSSQL", for example "mssql" with different case,
				// throws and is reported as an invalid vendor.
				try {
					// Getting the vendor name from the property file
					strDatabaseVendor = LoadPropertiesFromFile.strUM_Database_Vendor;
					// checking the database vendor name
					if (strDatabaseVendor.Equals("MSSQL")) // MS SQL Server
						objMssqlDao = new RoleManagerMssqlDao(); // creating an instance of the Method objects depending upon the data base
					else
						// If the database vendor in the property file is wrong
						throw new UserManagementException("Invalid value for DATABASE_VENDOR in the configuration file");
				} catch (UserManagementException objException) {
					// If there is a problem in getting the DAO instance
					throw new UserManagementException("DaoFactory >> getRoleDao() >> UserManagementException in getting the dao instance " + objException.Message);
				} catch (Exception objException) {
					// If there is a problem in getting the DAO instance
					throw new UserManagementException("DaoFactory >> getRoleDao() >> Exception in getting the dao instance " + objException.Message);
				} // End of Try-Catch block
				// Always a new RoleManagerMssqlDao, so two reads of this property give two
				// separate instances.
				return objMssqlDao;
			} // End of method
		} // End of property
		/// <summary>
		/// This method is responsible for creating an instance of the data access layer depending upon the 
		/// type of the database which is set using the property file settings
		/// </summary>
		public static IOrganizationManagerDao OrganizationDao {
			// The organization DAO, built the same way; failures carry the "getOrganizationDao()"
			// prefix.
			get {
				// Setting the initial values of all local variables declared.
				String strDatabaseVendor = null;
				IOrganizationManagerDao objMssqlDao = null;
				// Reads the vendor afresh, so a value changed since the last access is honored
				// here.
				try {
					// Getting the vendor name from the property file
					strDatabaseVendor = LoadPropertiesFromFile.strUM_Database_Vendor;
					// checking the database vendor name
					if (strDatabaseVendor.Equals("MSSQL")) // MS SQL Server
						objMssqlDao = new OrganizationManagerMssqlDao(); // creating an instance of the Method objects depending upon the data base
					else
						// If the database vendor in the property file is wrong
						throw new UserManagementException("Invalid value for DATABASE_VENDOR in the configuration file");
				} catch (UserManagementException objException) {
					// If there is a problem in getting the DAO instance
					throw new UserManagementException("DaoFactory >> getOrganizationDao() >> UserManagementException in getting the dao instance " + objException.Message);
				} catch (Exception objException) {
					// If there is a problem in getting the DAO instance
					throw new UserManagementException("DaoFactory >> getOrganizationDao() >> Exception in getting the dao instance " + objException.Message);
				} // End of Try-Catch block
				// Always a new OrganizationManagerMssqlDao, never null.
				return objMssqlDao;
			} // End of method
		} // End of property
		/// <summary>
		/// This method is responsible for creating an instance of the data access layer depending upon the 
		/// type of the database which is set using the property file settings
		/// </summary>
		public static IDepartmentManagerDao DepartmentDao {
			// The department DAO, built the same way; failures carry the "getDepartmentDao()"
			// prefix.
			get {
				// Setting the initial values of all local variables declared.
				String strDatabaseVendor = null;
				IDepartmentManagerDao objMssqlDao = null;
				try {
					// Getting the vendor name from the property file
					strDatabaseVendor = LoadPropertiesFromFile.strUM_Database_Vendor;
					// checking the database vendor name
					if (strDatabaseVendor.Equals("MSSQL")) // MS SQL Server
						objMssqlDao = new DepartmentManagerMssqlDao(); // creating an instance of the Method objects depending upon the data base
					else
						// If the database vendor in the property file is wrong
						throw new UserManagementException("Invalid value for DATABASE_VENDOR in the configuration file");
				} catch (UserManagementException objException) {
					// If there is a problem in getting the DAO instance
					throw new UserManagementException("DaoFactory >> getDepartmentDao() >> UserManagementException in getting the dao instance " + objException.Message);
				} catch (Exception objException) {
					// If there is a problem in getting the DAO instance
					throw new UserManagementException("DaoFactory >> getDepartmentDao() >> Exception in getting the dao instance " + objException.Message);
				} // End of Try-Catch block
				// Always a new DepartmentManagerMssqlDao, never null.
				return objMssqlDao;
			} // End of method
		} // End of property
		/// <summary>
		/// This method is responsible for creating an instance of the data access layer depending upon the 
		/// type of the database which is set using the property file settings
		/// </summary>
		public static IResourceManagerDao ResourceDao {
			// The resource DAO, built the same way; failures carry the "getResourceDao()" prefix.
			get {
				// Setting the initial values of all local variables declared.
				String strDatabaseVendor = null;
				IResourceManagerDao objMssqlDao = null;
				try {
					// Getting the vendor name from the property file
					strDatabaseVendor = LoadPropertiesFromFile.strUM_Database_Vendor;
					// checking the database vendor name
					if (strDatabaseVendor.Equals("MSSQL")) // MS SQL Server
						objMssqlDao = new ResourceManagerMssqlDao(); // creating an instance of the Method objects depending upon the data base
					else
						// If the database vendor in the property file is wrong
						throw new UserManagementException("Invalid value for DATABASE_VENDOR in the configuration file");
				} catch (UserManagementException objException) {
					// If there is a problem in getting the DAO instance
					throw new UserManagementException("DaoFactory >> getResourceDao() >> UserManagementException in getting the dao instance " + objException.Message);
				} catch (Exception objException) {
					// If there is a problem in getting the DAO instance
					throw new UserManagementException("DaoFactory >> getResourceDao() >> Exception in getting the dao instance " + objException.Message);
				} // End of Try-Catch block
				// Always a new ResourceManagerMssqlDao, never null.
				return objMssqlDao;
			} // End of method
		} // End of property
		/// <summary>
		/// This method is responsible for creating an instance of the data access layer depending upon the 
		/// type of the database which is set using the property file settings
		/// </summary>
		public static IPrivilegeManagerDao PrivilegeDao {
			// The privilege DAO, built the same way; failures carry the "getPrivilegeDao()"
			// prefix.
			get {
				// Setting the initial values of all local variables declared.
				String strDatabaseVendor = null;
				IPrivilegeManagerDao objMssqlDao = null;
				try {
					// Getting the vendor name from the property file
					strDatabaseVendor = LoadPropertiesFromFile.strUM_Database_Vendor;
					// checking the database vendor name
					if (strDatabaseVendor.Equals("MSSQL")) // MS SQL Server
						objMssqlDao = new PrivilegeManagerMssqlDao(); // creating an instance of the Method objects depending upon the data base
					else
						// If the database vendor in the property file is wrong
						throw new UserManagementException("Invalid value for DATABASE_VENDOR in the configuration file");
				} catch (UserManagementException objException) {
					// If there is a problem in getting the DAO instance
					throw new UserManagementException("DaoFactory >> getPrivilegeDao() >> UserManagementException in getting the dao instance " + objException.Message);
				} catch (Exception objException) {
					// If there is a problem in getting the DAO instance
					throw new UserManagementException("DaoFactory >> getPrivilegeDao() >> Exception in getting the dao instance " + objException.Message);
				} // End of Try-Catch block
				// Always a new PrivilegeManagerMssqlDao, never null.
				return objMssqlDao;
			} // End of method
		} // End of property
	} // End of class
} // End of namespace
