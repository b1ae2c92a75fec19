/*
 * Keeps a single MySqlConnection in a static field shared by every caller, opened lazily and
 * closed on request, plus small helpers for commands on it. GetConnection calls OpenConnection
 * only while no connection is held. All callers then share that instance until CloseConnection
 * closes it and clears the field, and the next GetConnection opens a fresh one. The connection
 * string comes from LoadPropertiesFromFile, with a built-in fallback when it is empty. Commands
 * come from PrepareStatement and get values through SetValue in index order. They are committed or
 * rolled back through a transaction the caller attaches.
 */
using System;
using MySqlConnector;

namespace UserManagement.Util {
	/// <summary>
	///	Class DBAccess <br>
	/// This class is responsible for opening the database connection and holding it for reuse
	/// till it is closed.
	/// </summary>
	class DBAccess {
		/// <summary>
		/// static variable to hold the properties loader instance
		/// </summary>
		public static LoadPropertiesFromFile objLoadPropertiesFromFile = new LoadPropertiesFromFile();
		/// <summary>
		/// Null whenever no connection is open; it is set only after Open succeeds and is cleared
		/// by CloseConnection.
		/// </summary>
		private static MySqlConnection Connection = null;
		/// <summary>
		/// This method opens the database connection
		/// </summary>
		/// <remarks>
		/// It takes the database connection string from the configuration settings. If no connection
		/// string is set, a default connection string for the local server is used.
		/// </remarks>
		public static void OpenConnection() {
			// Setting the initial values of all local variables declared.
			MySqlConnection objConnection = null;
			// Every failure is rethrown as UserManagementException with the cause's message after
			// "Reason:". The shared field is assigned only after Open returns, so a failure leaves
			// it as it was.
			try {
				// Getting the database connection string from the configuration settings
                String strConnectionString = LoadPropertiesFromFile.strUM_Connection_String;
                // Only an empty string triggers the fallback; any other value is passed to
                // MySqlConnection as it is.
                if ( strConnectionString == "" )
                {
                    strConnectionString = "Provider=SQLOLEDB;" +
                                          "Data Source=localhost;" +
                                          "Initial Catalog=UserManagement;" +
                                          "Integrated Security=SSPI;" +
                                          "User Id=sa;" +
                                          "Password=";
                }
                    // Creating a new MySqlConnection object using the connection string obtained earlier
				objConnection = new MySqlConnection(strConnectionString);
				// Opening the SQL connection
				objConnection.Open();
			} catch (UserManagementException objException) {
				// If there is no properties file or the connection string is wrong
				throw new UserManagementException("DBAccess >> OpenConnection() >> UserManagementException in getting the DB Connection\nReason:" + objException.Message);
			} // End of Try-Catch block
			catch (MySqlConnector.MySqlException objException) {
				// If there is a problem in getting the DB connection
				throw new UserManagementException("DBAccess >> OpenConnection() >> SQLException in getting the DB Connection\nReason:" + objException.Message);
			} catch (Exception objException) {
				// If there is a problem in getting the DB connection
				throw new UserManagementException("DBAccess >> OpenConnection() >> Exception in getting the DB Connection\nReason:" + objException.Message);
			} // End of Try-Catch block
			// Assigning the connection created to the class level variable
			Connection = objConnection;
		} // End of method
		/// <summary>
		/// This method is responsible for getting the shared connection object, opening it first if needed.
		/// </summary>
		/// <returns>
		/// Returns the MySqlConnection object.
		/// </returns>
		public static MySqlConnection GetConnection() {
			// check to see if the connection is already present
			if (Connection == null) {
				// Reached only while no connection is held. Any exception from OpenConnection is
				// wrapped again, so messages read "DBAccess >> GetConnection() >> ...
				// Reason:DBAccess >> OpenConnection() >> ...".
				try {
					// Calling the OpenConnection method to create the connection
					OpenConnection();
				} catch (UserManagementException objException) {
					// If there is an error in getting the connection
					throw new UserManagementException("DBAccess >> GetConnection() >> UserManagementException in getting the DB Connection\nReason:" + objException.Message);
				} // End of Try-Catch block
				catch (MySqlConnector.MySqlException objException) {
					// If there is an error in getting the connection
					throw new UserManagementException("DBAccess >> GetConnection() >> SQLException in getting the DB Connection\nReason:" + objException.Message);
				} catch (Exception objException) {
					// If there is an error in getting the connection
					throw new UserManagementException("DBAccess >> GetConnection() >> Exception in getting the DB Connection\nReason:" + objException.Message);
				} // End of Try-Catch block
			} // End of if
				// Returning the connection available
			return Connection;
		} // End of method
		/// <summary>
		/// This method validates the connection object
		/// </summary>
		/// <param name="objConnection">
		/// objConnection is the MySqlConnection object
		/// </param>
		public static void ValidateConnection(MySqlConnection objConnection) {
			// Throw an exception if there is no connection object
			if (objConnection == null)
				throw new UserManagementException("DBAccess >> ValidateConnection() >> No DataBase Connection Available");
		} // End of method
		/// <summary>
		/// This method is responsible for closing the shared connection object
		/// </summary>
		public static void CloseConnection() {
			// A failure here is rethrown as a plain Exception carrying only the message, not as
			// UserManagementException, so callers must catch Exception.
			try {
				// Checks to see if the connection available
				if (Connection != null) {
					Connection.Close();
					// Cleared only after Close succeeds, so the next GetConnection opens a new
					// connection. If Close throws, the old reference stays in place.
					Connection = null;
				} // End of inner-if
			} catch (Exception objException) {
				// If there are any exceptions in closing the connection
				throw new Exception(objException.Message);
			} // End of Try-Catch block
		} // End of method
		/// <summary>
		/// This method is responsible for preparing a statement before executing it.
		/// </summary>
		/// <param name="strSql">
		/// strSql is the sql statement to be prepared
		/// </param>
		public static MySqlCommand PrepareStatement(MySqlConnection objConnection, string strSql) {
			// The command is tied to the given connection but gets no transaction, so Commit and
			// RollBack work only after the caller sets its Transaction.
			MySqlCommand objCommand = objConnection.CreateCommand(); // Creates an MySqlCommand object 
			objCommand.CommandText = strSql; // Sets the command text property with the sql statement
			return objCommand; // Returns the prepares statement
		} // End of method
		/// <summary>
		/// This method is a setter method for the MySqlCommand object
		/// </summary>
		/// <param name="objCommand">
		/// objCommand is the MySqlCommand object created earlier
		/// </param>
		/// <param name="iParameterIndex">
		/// iParameterIndex is the index value of the MySqlCommand object
		/// </param>
		/// <param name="objParameter">
		/// objParameter is the value of the parameter</param>
		public static void SetValue(MySqlCommand objCommand, int iParameterIndex, object objParameter) {
			// Indexes are 1-based and each call adds at most one parameter, so values must be set
			// in order 1, 2, 3 or for indexes already present. Example: with no parameters, index
			// 1 adds one and sets Parameters[0]; a later call with index 1 overwrites that value
			// instead of adding another.
			if (objCommand.Parameters.Count < iParameterIndex) {
				objCommand.Parameters.Add(objCommand.CreateParameter()); // Sets the value to the prepared statement object
			}
			objCommand.Parameters[iParameterIndex - 1].Value = objParameter;
		} // End of method
		/// <summary>
		/// This method is responsible for commiting the database operations
		/// </summary>
		/// <param name="objCommand">
		/// objCommand is the MySqlCommand object created earlier
		/// </param>
		public static void Commit(MySqlCommand objCommand) {
			// A null command is ignored; otherwise the caller must already have set the command's
			// Transaction.
			if (objCommand != null)
				objCommand.Transaction.Commit(); // Commits the transaction of the command
		} // End of method
		/// <summary>
		/// This method is responsible for roll backing all the database operations performed by the user
		/// </summary>
		/// <param name="objCommand">
		/// objCommand is the MySqlCommand object created earlier
		/// </param>
		public static void RollBack(MySqlCommand objCommand) {
			// Follows the same rule as Commit: a null command is ignored, and the command must
			// carry a transaction.
			if (objCommand != null)
				objCommand.Transaction.Rollback(); // Rolls back the transaction of the command
		} // End of method
	} // End of class
} // End of namespace
