/*
 * Reads one value from an INI-style text file by plain string search, returning the given default
 * whenever the file, section or key cannot be used. The whole file is read, narrowed to the named
 * section's text up to the next '[', then searched for a line that starts with the key followed by
 * '=' or ':', optionally after spaces or tabs. Any exception, such as a missing file, is swallowed
 * and yields the default.
 */
using System;
using System.IO;

namespace UserManagement.Util {
	class IniReader {
		/// <summary>
		/// Function to get the property value from the property file.
		/// </summary>
		/// <param name="strIniFileName">
		/// strIniFileName is the name of the property file.
		/// </param>
		/// <param name="strSection">
		/// strSection is the section name in the property file.
		/// </param>
		/// <param name="strKey">
		/// strKey is the key name whose value has to be obtained.
		/// </param>
		/// <param name="strDefaultValue">
		/// strDefaultValue is the default value if the value for the key was not obtained.
		/// </param>
		/// <returns>
		/// Returns the value for the key in the specified section of the specified file.
		/// </returns>
		public static String GetPropertyValue(String strIniFileName, String strSection, String strKey, String strDefaultValue) {
			// A null key skips all file access and returns the default.
			String strRetValue = strDefaultValue;
			if (strKey != null) {
				try {
					// Setting the initial values for all local variables declared.
					String strFile = null;
					// A name containing ':' is used as a full path. Otherwise the file is looked
					// for in the directory named by the windir variable, or in this assembly's
					// directory when windir is unset. strFile starts null, and concatenating null
					// adds nothing.
					if (strIniFileName.IndexOf(':') == -1) {
						// If the file name has no drive, looking for it in the Windows directory (where there is none, in the folder of this library)
						strFile = strFile + (System.Environment.GetEnvironmentVariable("windir") ?? Path.GetDirectoryName(typeof(IniReader).Assembly.Location));
						strFile = strFile + Path.DirectorySeparatorChar;
					} // End of if
					strFile = strFile + strIniFileName;
					// initializing the local variable for holding the string of the file
					String strFileData = null;
					StreamReader objSReader = new StreamReader(strFile);
					strFileData = objSReader.ReadToEnd();
					objSReader.Close();
					// Checking for the existence of the section in the file
					String strTempSection = "[" + strSection + "]";
					Int32 iStartPos = 0;
					// A missing section returns the default. With a null section the search is for
					// "[]", and if that is absent the whole file is searched.
					if ((iStartPos = strFileData.IndexOf(strTempSection)) != -1) {
						Int32 iEndPos = strFileData.IndexOf('[', iStartPos + 1);
						if (iEndPos == -1) {
							// If it is the last section then just extracting the data
							strFileData = strFileData.Substring(iStartPos + strTempSection.Length);
						} else {
							// If needs to extract the required data from the section
							strFileData = strFileData.Substring(iStartPos + strTempSection.Length, iEndPos - iStartPos - strTempSection.Length);
						} // End of if-else
					} else {
						if (strSection != null) {
							// If the section is not found then returning the default value
							return strRetValue;
						} // End of if
					} // End of if-else
						// Checking for the existence of the key in the file
					iStartPos = strFileData.IndexOf("\n" + strKey);
					// A match counts only when the key is followed by '=', ':', a space or a tab,
					// so key "Mode" skips a line "ModeX=1". Because of the leading "\n", a key on
					// the very first line of the searched text is not found.
					while (iStartPos != -1 && iStartPos + 1 + strKey.Length < strFileData.Length && "=: \t".IndexOf(strFileData[iStartPos + 1 + strKey.Length]) == -1) {
						iStartPos = strFileData.IndexOf("\n" + strKey, iStartPos + 1);
					}
					if (iStartPos != -1) {
						// Example: for "\nMode = fast\n" with the match at 0, the substring starts
						// right after "\nMode" and ends before the next newline, giving " = fast".
						Int32 iEndPos = strFileData.IndexOf('\n', iStartPos + 1);
						if (iEndPos == -1) {
							// If it is the last key then just extracting the data
							strFileData = strFileData.Substring(iStartPos + 1 + strKey.Length);
						} else {
							// If needs to extract the required data from the section
							strFileData = strFileData.Substring(iStartPos + 1 + strKey.Length, iEndPos - iStartPos - strKey.Length - 1);
						} // End of if-else
					} // End of if
						// Extracting the value for the key
					if (strFileData != null) {
						// When the key was not found, the section text itself is tested here and
						// normally fails the '=' or ':' check, leaving the default. An empty
						// remainder throws on index 0, and the catch returns the default as well.
						strFileData = strFileData.TrimStart(' ', '\t');
						if (strFileData[0] == '=' || strFileData[0] == ':') {
							// Extracting the value for the property key
							strRetValue = strFileData.Substring(1).Trim();
						} // End of inner-if
					} // End of if
				} catch (Exception) { } // End of Try-Catch block
			} // End of if
			return strRetValue;
		} // End of function
	} // End of class
} // End of namespace
