/*
 * Static helpers for the pre-commissioning view. They hold tool-wide state (region configuration,
 * menu manager, serial-number display width) and convert values between three forms: the string
 * stored in the project database, the text shown in the UI, and the byte sent in a profile packet.
 * Each lookup table is a static dictionary that is filled on first use and then kept, so the
 * region configuration must be assigned before the fire panel brand table is first built, and
 * later changes to it are not picked up. Fire brand and panel type can share one byte as
 * brand*10+type. Other helpers store downloaded node serial numbers in the project tree, make a
 * random 16-character hex string, and show message boxes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using System.Security.Cryptography;


namespace Honeywell.WirelessTool.PreCommView
{
    internal static class ToolGlobals
    {
        /// <summary>
        /// Source of the fire panel brands and their panel types; read by the brand dictionary
        /// builder and both panel type lookups, which dereference it without a null check.
        /// </summary>
        public static RegionConfiguration objRegionConfiguration = null;
        public static string ToolName = string.Empty;
        public static IToolInfrastructure m_objIToolInfrastructure = null;
   		public static IMenuMgr m_objIMenuMgr = null;

        public static InstallationMode enumInstallationModeSelected = InstallationMode.NONE;
        public static NavigatedFromWhichConfigButtonClick enumNavigatedFromWhichConfigButtonClick = NavigatedFromWhichConfigButtonClick.NONE;

        public static bool bUserConfiguredFrequencies = false; // True if user has gone to pick the custom frequencies

		public static string DELIMITER = ";";
        /// <summary>
        /// Width that FormatSerialNumber pads serial numbers to; zero or the default -1 turns off
        /// padding and truncation.
        /// </summary>
        public static int nSerialNumberDisplayDigits = -1;
        public static int nStatSerialNumberDisplayDigits;

		#region "Helper Functions"

        /// <summary>
        /// Converts the serial number to its display form through PreCommPlugin, then left-pads it
        /// with zeros when a width is set. For example, width 8 and display form "1234" give
        /// "00001234". Any exception is swallowed and the string is returned as far as it was
        /// converted.
        /// </summary>
        public static String FormatSerialNumber(String str)
        {
            try
            {
                str = PreCommPlugin.GetDisplaySerialNumber(str);
                if (nSerialNumberDisplayDigits > 0) //need to do special formatting padding with 0 and truncating to nSerialNumberDisplayDigits
                {
                    if (str.Length < nSerialNumberDisplayDigits)
                    {
                        // Prepends one zero per missing digit until the length reaches the width.
                        for (int count = str.Length; count < nSerialNumberDisplayDigits; count++)
                        {
                            str = "0" + str;
                        }
                        return str;
                    }
                    else
                    {
                        return str.Substring(0, nStatSerialNumberDisplayDigits);
                    }
                }
            }
            catch
            {
            }
            return str;
        }

        /// <summary>
        /// Sets Enabled on every drop-down entry under the "Tools" menu. Nothing happens until
        /// m_objIMenuMgr has been assigned. The Tools menu itself is not null-checked, so the
        /// method relies on it existing.
        /// </summary>
        public static void EnalbleOrDisableToolbarItems(Boolean bEnable)
        {
            if (m_objIMenuMgr != null)
            {
                CustomMenuItem menuTools = m_objIMenuMgr.FindMenuItemByName("Tools");
                if (menuTools.DropDownItems != null)
                {
                    for (int i = 0; i < menuTools.DropDownItems.Count; i++)
                    {
                        menuTools.DropDownItems[i].Enabled = bEnable;
                    }
                }
            }
        }


		/// <summary>
		/// Returns the child collection of the project's "DownloadedNodesList" entity. Any
		/// exception during the lookup, such as reaching through a missing entity, is caught and
		/// gives null, so callers must check for null.
		/// </summary>
		public static EntityCollection GetDownloadedNodesList(Entity m_objPrjRootEntity)
        {
 			Entity objDownloadedNodesList;
			EntityCollection objEntityCollection;
		try
		{
			objDownloadedNodesList = m_objPrjRootEntity.EntityCollection.GetEntity("DownloadedNodesList");
			objEntityCollection = objDownloadedNodesList.EntityCollection;
        }
 		catch
        {
            objEntityCollection = null;
        }
		return objEntityCollection;
 		}


		/// <summary>
		/// Joins the array into one string with ";" after each element, then removes the last
		/// character to drop the trailing separator. For example {"A1","B2"} builds "A1;B2;" and
		/// returns "A1;B2". The method relies on at least one element being present.
		/// </summary>
		public static String GetSemicolonDelimitedString(String[] strarr)
        {
			String strreturn = String.Empty;
			for (int i = 0; i < strarr.Length; i++)
			{
				strreturn = strreturn + strarr[i] + ";";
			}
			strreturn = strreturn.Substring(0, strreturn.Length- 1);
			return strreturn;
		}


		/// <summary>
		/// Records which node serial numbers were downloaded for a network. It finds or creates the
		/// DownloadedNodesList container under the project root, then creates a child entity and
		/// sets NetworkID and the ";"-joined NodesList on it. Next it attaches the child to the
		/// container and the container to the root, then saves the whole project. It returns true
		/// only after the save; an exception anywhere inside the try returns false.
		/// </summary>
		public static Boolean AddDownloadedNodesList(String strNetworkID, String[] strarrNodesSerialNumbers, IProjectMgr m_objIProjectMgr, Entity m_objPrjRootEntity, String projectID)
			{
			// Runs outside the try, so an exception while joining reaches the caller instead of
			// returning false.
			String strNodesSerialNumbers = ToolGlobals.GetSemicolonDelimitedString(strarrNodesSerialNumbers);

			try
			{
				Entity entDownList = m_objPrjRootEntity.EntityCollection.GetEntity("DownloadedNodesList");
				// No container exists on first use, so one is created under the root entity's Id.
				if (entDownList == null)
				{
					entDownList = m_objIProjectMgr.CreateEntity(projectID, m_objPrjRootEntity.GetPropertyValue("Id"), PreComEntityTypeCode.DownloadedNodesList, true);
				}
				if (entDownList != null)
				{
					// The child entity is created here.
					Entity entDownloadedNodesList = m_objIProjectMgr.CreateEntity(projectID, entDownList.GetPropertyValue("Id"), PreComEntityTypeCode.DownloadedNodes, true);
					// Loads the new child down to its leaves before its NetworkID and NodesList
					// properties are set.
					m_objIProjectMgr.LoadEntityUptoLeaf(ref entDownloadedNodesList); //create dummy child entity

					entDownloadedNodesList.SetPropertyValue("NetworkID", strNetworkID);
					entDownloadedNodesList.SetPropertyValue("NodesList", strNodesSerialNumbers);

					// Add the entity info to the database
					m_objIProjectMgr.AddToParent(entDownloadedNodesList, entDownList);
					// The container is attached to the root here as well, which covers a container
					// created above in this call.
					m_objIProjectMgr.AddToParent(entDownList, m_objPrjRootEntity);
					m_objIProjectMgr.SaveAllProject();

					return true;
				}
			}
			catch
			{
			}
			return false;
		}


        /// <summary>
        /// Maps a stored month code ("0" to "12") to its display name. An unknown code, null input
        /// (caught) or code "0" all give an empty string.
        /// </summary>
        public static String GetDayLightSavingsMonthsDisplayStringFromDatabaseOrCommString(String strDatabase)
        {
            try
            {
                // Fills the shared month table on first use.
                if (dctDayLightSavingsMonths == null || dctDayLightSavingsMonths.Count == 0)
                {
                    GetDayLightSavingsMonthsDictionary();
                }
                string strDisplay = String.Empty;
                if (dctDayLightSavingsMonths.TryGetValue(strDatabase, out strDisplay))
                {
                    return strDisplay;
                }
                else
                    return String.Empty;
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Reverse month lookup: scans every key and returns the first one whose value equals the
        /// display text. Empty display values are skipped, so "" is found by ContainsValue through
        /// code "0" but still falls through to the final empty return instead of returning "0".
        /// </summary>
        public static String GetDayLightSavingsMonthsDatabaseOrCommStringFromDisplayString(String strDisplay)
        {
            try
            {
                if (dctDayLightSavingsMonths == null || dctDayLightSavingsMonths.Count == 0)
                {
                    GetDayLightSavingsMonthsDictionary();
                }
                if(dctDayLightSavingsMonths.ContainsValue(strDisplay))
                {
                    String[] arrKeys = new String[dctDayLightSavingsMonths.Count];
                    dctDayLightSavingsMonths.Keys.CopyTo(arrKeys, 0);
                    String strValue = null;
                    for (int i = 0; i < arrKeys.Length; i++)
                    {
                        strValue = String.Empty;
                        if (dctDayLightSavingsMonths.TryGetValue(arrKeys[i], out strValue))
                        {
                            if (strValue != null && !strValue.Equals(String.Empty) && strValue.Equals(strDisplay))
                            {
                                return arrKeys[i];
                            }
                        }
                    }
                }
                else
                    return String.Empty;
            }
            catch
            {
                return String.Empty;
            }

            return String.Empty;
        }


        /// <summary>
        /// Fills the month table only when it is empty and returns the shared instance. Key "0"
        /// with an empty value stands for "no month"; keys "1" to "12" map to month names.
        /// </summary>
        public static Dictionary<String, String> GetDayLightSavingsMonthsDictionary()
        {
            if (dctDayLightSavingsMonths == null)
            {
                dctDayLightSavingsMonths = new Dictionary<String, String>();
            }
            if (dctDayLightSavingsMonths.Count == 0)
            {
                dctDayLightSavingsMonths.Add("0", String.Empty);
                dctDayLightSavingsMonths.Add("1", "January");
                dctDayLightSavingsMonths.Add("2", "Febraury");
                dctDayLightSavingsMonths.Add("3", "March");
                dctDayLightSavingsMonths.Add("4", "April");
                dctDayLightSavingsMonths.Add("5", "May");
                dctDayLightSavingsMonths.Add("6", "June");
                dctDayLightSavingsMonths.Add("7", "July");
                dctDayLightSavingsMonths.Add("8", "August");
                dctDayLightSavingsMonths.Add("9", "September");
                dctDayLightSavingsMonths.Add("10", "October");
                dctDayLightSavingsMonths.Add("11", "November");
                dctDayLightSavingsMonths.Add("12", "December");
            }
            return dctDayLightSavingsMonths;
        }

        /// <summary>
        /// Maps a stored week code ("0" to "5") to its display text. Unknown codes give an empty
        /// string.
        /// </summary>
        public static String GetDayLightSavingsWeeksDisplayStringFromDatabaseOrCommString(String strDatabase)
        {
            try
            {
                if (dctDayLightSavingsWeeks == null || dctDayLightSavingsWeeks.Count == 0)
                {
                    GetDayLightSavingsWeeksDictionary();
                }
                string strDisplay = String.Empty;
                if (dctDayLightSavingsWeeks.TryGetValue(strDatabase, out strDisplay))
                {
                    return strDisplay;
                }
                else
                    return String.Empty;
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Reverse week lookup with the same scan as the month version. For example "Last Week"
        /// returns "5", and an empty display string returns empty.
        /// </summary>
        public static String GetDayLightSavingsWeeksDatabaseOrCommStringFromDisplayString(String strDisplay)
        {
            try
            {
                if (dctDayLightSavingsWeeks == null || dctDayLightSavingsWeeks.Count == 0)
                {
                    GetDayLightSavingsWeeksDictionary();
                }
                if (dctDayLightSavingsWeeks.ContainsValue(strDisplay))
                {
                    String[] arrKeys = new String[dctDayLightSavingsWeeks.Count];
                    dctDayLightSavingsWeeks.Keys.CopyTo(arrKeys, 0);
                    String strValue = null;
                    for (int i = 0; i < arrKeys.Length; i++)
                    {
                        strValue = String.Empty;
                        if (dctDayLightSavingsWeeks.TryGetValue(arrKeys[i], out strValue))
                        {
                            if (strValue != null && !strValue.Equals(String.Empty) && strValue.Equals(strDisplay))
                            {
                                return arrKeys[i];
                            }
                        }
                    }
                }
                else
                    return String.Empty;
            }
            catch
            {
                return String.Empty;
            }

            return String.Empty;
        }

        /// <summary>
        /// Fills the week table once when empty. Code "5" means the last week of the month and "0"
        /// has an empty display value.
        /// </summary>
        public static Dictionary<String, String> GetDayLightSavingsWeeksDictionary()
        {
            if (dctDayLightSavingsWeeks == null)
            {
                dctDayLightSavingsWeeks = new Dictionary<String, String>();
            }
            if (dctDayLightSavingsWeeks.Count == 0)
            {
                dctDayLightSavingsWeeks.Add("0", String.Empty);
                dctDayLightSavingsWeeks.Add("1", "Week 1");
                dctDayLightSavingsWeeks.Add("2", "Week 2");
                dctDayLightSavingsWeeks.Add("3", "Week 3");
                dctDayLightSavingsWeeks.Add("4", "Week 4");
                dctDayLightSavingsWeeks.Add("5", "Last Week");
            }
            return dctDayLightSavingsWeeks;
        }


        /// <summary>
        /// Turns a received brand byte into the stored brand key by using the byte as a position in
        /// the dictionary's key list. The table is rebuilt only when it is null or has no more
        /// entries than the byte. There is no catch here, so a byte beyond the number of keys
        /// throws to the caller.
        /// </summary>
        public static String GetFirePanelBrandDatabaseStringFromCommByte(int nFirePanelBrand)
        {
            if (dctFirePanelBrands == null || dctFirePanelBrands.Count <= nFirePanelBrand)
            {
                GetFirePanelBrandsDictionary();
            }
            String[] arrKeys = new String[dctFirePanelBrands.Count];
            dctFirePanelBrands.Keys.CopyTo(arrKeys, 0);
            return arrKeys[nFirePanelBrand];
        }

        /// <summary>
        /// Looks up the display name for a stored brand key, building the table from the region
        /// configuration if needed. Unknown keys or any exception give an empty string.
        /// </summary>
        public static String GetFirePanelBrandDisplayStringFromDatabaseString(String strDatabase)
        {
            try
            {
                if (dctFirePanelBrands == null || dctFirePanelBrands.Count == 0)
                {
                    GetFirePanelBrandsDictionary();
                }
                string strDisplay = String.Empty;
                if (dctFirePanelBrands.TryGetValue(strDatabase, out strDisplay))
                {
                    return strDisplay;
                }
            }
            catch
            {
            }
            return String.Empty;
        }

        /// <summary>
        /// Finds the brand whose numeric key, as text, equals the stored brand string. It then
        /// returns the display value of the first panel type under that brand whose key text
        /// matches. No match, or a missing region configuration (caught), gives an empty string.
        /// </summary>
        public static String GetPanelTypeDisplayStringFromDatabaseString(String strDatabasePanelType, String strDatabaseFirePanelBrand)
        {
            try
            {
                foreach (FirePanelBrandConfig oFirePanelBrand in objRegionConfiguration.lstFirePanelBrandConfig)
                {
                    // Get the fire panel brand config and lookup for panel types
                    if (oFirePanelBrand.kdvdvFirePanelBrand.nKey.ToString().Equals(strDatabaseFirePanelBrand))
                    {
                        foreach (KeyDatabaseValueDisplayValue oPanelType in oFirePanelBrand.lstPanelTypes)
                        {
                            if (oPanelType.nKey.ToString().Equals(strDatabasePanelType))
                            {
                                return oPanelType.strDisplayValue;
                            }
                        }
                    }
                }
            }
            catch
            {
                return String.Empty;
            }
            return String.Empty;
        }

        /// <summary>
        /// Reverse of the previous lookup. It matches the brand and panel type by display text and
        /// returns the panel type's numeric key as a string, or empty when nothing matches.
        /// </summary>
        public static String GetPanelTypeDatabaseStringFromDisplayString(String strDisplayPanelType, String strDisplayFirePanelBrand)
        {
            try
            {
                foreach (FirePanelBrandConfig oFirePanelBrand in objRegionConfiguration.lstFirePanelBrandConfig)
                {
                    // Get the fire panel brand config and lookup for panel types
                    if (oFirePanelBrand.kdvdvFirePanelBrand.strDisplayValue.Equals(strDisplayFirePanelBrand))
                    {
                        foreach (KeyDatabaseValueDisplayValue oPanelType in oFirePanelBrand.lstPanelTypes)
                        {
                            if (oPanelType.strDisplayValue.Equals(strDisplayPanelType))
                            {
                                return oPanelType.nKey.ToString();
                            }
                        }
                    }
                }
            }
            catch
            {
                return String.Empty;
            }
            return String.Empty;
        }

        /// <summary>
        /// Marker byte returned when a stored panel type cannot be turned into a send byte.
        /// </summary>
        public static byte InvalidPanelTypeSendByteValue = 0xff;
        /// <summary>
        /// The stored panel type is its own send byte, so only parsing is needed and the brand
        /// argument is not read. For example "3" gives 3. Null, empty, non-numeric or out-of-range
        /// text such as "300" gives 0xff.
        /// </summary>
        internal static byte GetPanelTypeSendByteNumberFromDatabaseString(String strDatabasePanelType, String strDatabaseFirePanelBrand)
        {
            byte nPanelTypeSendByteNumber = InvalidPanelTypeSendByteValue;
            if (strDatabasePanelType != null && strDatabasePanelType != String.Empty &&
                byte.TryParse(strDatabasePanelType, out nPanelTypeSendByteNumber))
            {
                // TryParse leaves 0 in the variable on failure, which is why the failure branch
                // returns the marker explicitly.
                return nPanelTypeSendByteNumber;
            }
            else
                return InvalidPanelTypeSendByteValue;
        }

        /// <summary>
        /// Inverse of the parse above: the received byte's decimal text is the stored panel type.
        /// </summary>
        internal static String GetPanelTypeDatabaseStringFromCommByte(byte nDatabaseValue)
        {
            return nDatabaseValue.ToString();
        }


        /// <summary>
        /// Reverse brand lookup. It returns the first key whose display value equals the text;
        /// empty display values are never matched.
        /// </summary>
        public static String GetFirePanelBrandDatabaseStringFromDisplayString(String strDisplay)
        {
            try
            {
                if (dctFirePanelBrands == null || dctFirePanelBrands.Count == 0)
                {
                    GetFirePanelBrandsDictionary();
                }
                if (dctFirePanelBrands.ContainsValue(strDisplay))
                {
                    String[] arrKeys = new String[dctFirePanelBrands.Count];
                    dctFirePanelBrands.Keys.CopyTo(arrKeys, 0);
                    String strValue = null;
                    for (int i = 0; i < arrKeys.Length; i++)
                    {
                        strValue = String.Empty;
                        if (dctFirePanelBrands.TryGetValue(arrKeys[i], out strValue))
                        {
                            if (strValue != null && !strValue.Equals(String.Empty) && strValue.Equals(strDisplay))
                            {
                                return arrKeys[i];
                            }
                        }
                    }
                }
                else
                    return String.Empty;
            }
            catch
            {
                return String.Empty;
            }

            return String.Empty;
        }

        public static byte InvalidFirePanelBrandSendByteValue = 0xff;
        /// <summary>
        /// Returns a brand key's position in the key list as its send byte, so the order in which
        /// brands were added to the table sets the byte values. A key not in the table returns 0;
        /// an exception returns 0xff.
        /// </summary>
        public static byte GetFirePanelBrandSendByteNumberFromDatabaseString(String strDatabaseString)
        {
            try
            {
                if (dctFirePanelBrands == null || dctFirePanelBrands.Count == 0)
                {
                    GetFirePanelBrandsDictionary();
                }
                if (dctFirePanelBrands.ContainsKey(strDatabaseString))
                {
                    String[] arrKeys = new String[dctFirePanelBrands.Count];
                    dctFirePanelBrands.Keys.CopyTo(arrKeys, 0);
                    // The counter is a byte, so positions stay correct only up to 255 keys.
                    for (byte j = 0; j < arrKeys.Length; j++)
                    {
                        if (arrKeys[j].Equals(strDatabaseString))
                        {
                            return j;
                        }
                    }
                }
                else
                    return 0;
            }
            catch
            {
                return InvalidFirePanelBrandSendByteValue;
            }
            return InvalidFirePanelBrandSendByteValue;
        }

        /// <summary>
        /// Builds the brand table once from the region configuration, mapping each brand's numeric
        /// key text to its display name. The configuration must be set before the first call. Two
        /// brands with the same key would make Add throw.
        /// </summary>
        public static Dictionary<String, String> GetFirePanelBrandsDictionary()
        {
            if (dctFirePanelBrands == null)
            {
                dctFirePanelBrands = new Dictionary<String, String>();
            }
            if (dctFirePanelBrands.Count == 0)
            {

                foreach (FirePanelBrandConfig objFirePanelBrand in objRegionConfiguration.lstFirePanelBrandConfig)
                {
                    dctFirePanelBrands.Add(objFirePanelBrand.kdvdvFirePanelBrand.nKey.ToString(),
                        objFirePanelBrand.kdvdvFirePanelBrand.strDisplayValue);
                }
            }
            return dctFirePanelBrands;
        }


            /// <summary>
            /// Selects which half of a merged brand/panel byte
            /// GetFireBrandOrPanelValueFromMergedValue extracts.
            /// </summary>
            public enum FireBrandOrFirePanelType
            {
                FIRE_BRAND,
                FIRE_PANEL_TYPE
            }
            /// <summary>
            /// Splits a merged value: the tens and above are the brand, the last decimal digit is
            /// the panel type. For example 32 gives brand 3 and panel type 2.
            /// </summary>
            public static int GetFireBrandOrPanelValueFromMergedValue(byte nValue, FireBrandOrFirePanelType enumGetBrandOrPanelType)
            {
                if (enumGetBrandOrPanelType == FireBrandOrFirePanelType.FIRE_BRAND)
                {
                    return nValue / 10;
                }
                else if (enumGetBrandOrPanelType == FireBrandOrFirePanelType.FIRE_PANEL_TYPE)
                {
                    return nValue % 10;
                }
                else
                    return 0;
            }

            /// <summary>
            /// Packs brand and panel type as brand*10+type, so the split above recovers them only
            /// when the panel type is 0 to 9. For example brand 3 and type 2 give 32.
            /// </summary>
            public static int GetMergedValueFromFireBrandAndPanelValues(byte nBrand, byte nPanelType)
            {
                return (nBrand * 10) + nPanelType;
            }


            /// <summary>
            /// Turns a received mesh network type byte into its stored key by position: 0 is
            /// "None", 1 is "A", 2 is "B". The rebuild check and the missing catch behave as in the
            /// brand version.
            /// </summary>
            public static String GetMeshNetworkTypeDatabaseStringFromCommByte(int nMeshNetworkType)
            {
                if (dctMeshNetworkTypes == null || dctMeshNetworkTypes.Count <= nMeshNetworkType)
                {
                    GetMeshNetworkTypesDictionary();
                }
                String[] arrKeys = new String[dctMeshNetworkTypes.Count];
                dctMeshNetworkTypes.Keys.CopyTo(arrKeys, 0);
                return arrKeys[nMeshNetworkType];
            }

        /// <summary>
        /// Maps a stored mesh type key to its display text, for example "A" to "Class A". Unknown
        /// keys give an empty string.
        /// </summary>
        public static String GetMeshNetworkTypeDisplayStringFromDatabaseString(String strDatabase)
        {
            try
            {
                if (dctMeshNetworkTypes == null || dctMeshNetworkTypes.Count == 0)
                {
                    GetMeshNetworkTypesDictionary();
                }
                string strDisplay = String.Empty;
                if (dctMeshNetworkTypes.TryGetValue(strDatabase, out strDisplay))
                {
                    return strDisplay;
                }
                else
                    return String.Empty;
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Reverse mesh type lookup, for example "Class B" returns "B". Unmatched text gives an
        /// empty string.
        /// </summary>
        public static String GetMeshNetworkTypeDatabaseStringFromDisplayString(String strDisplay)
        {
            try
            {
                if (dctMeshNetworkTypes == null || dctMeshNetworkTypes.Count == 0)
                {
                    GetMeshNetworkTypesDictionary();
                }
                if (dctMeshNetworkTypes.ContainsValue(strDisplay))
                {
                    String[] arrKeys = new String[dctMeshNetworkTypes.Count];
                    dctMeshNetworkTypes.Keys.CopyTo(arrKeys, 0);
                    String strValue = null;
                    for (int i = 0; i < arrKeys.Length; i++)
                    {
                        strValue = String.Empty;
                        if (dctMeshNetworkTypes.TryGetValue(arrKeys[i], out strValue))
                        {
                            if (strValue != null && !strValue.Equals(String.Empty) && strValue.Equals(strDisplay))
                            {
                                return arrKeys[i];
                            }
                        }
                    }
                }
                else
                    return String.Empty;
            }
            catch
            {
                return String.Empty;
            }

            return String.Empty;
        }

        /// <summary>
        /// Marker byte returned for an unknown mesh network type.
        /// </summary>
        public static byte InvalidMeshNetworkTypeSendByteValue = 0xff;
        /// <summary>
        /// Returns the key's position as its send byte ("None" 0, "A" 1, "B" 2). An unknown key or
        /// an exception gives 0xff.
        /// </summary>
        public static byte GetMeshNetworkTypeSendByteNumberFromDatabaseString(String strDatabaseString)
        {
            try
            {
                if (dctMeshNetworkTypes == null || dctMeshNetworkTypes.Count == 0)
                {
                    GetMeshNetworkTypesDictionary();
                }
                if (dctMeshNetworkTypes.ContainsKey(strDatabaseString))
                {
                    String[] arrKeys = new String[dctMeshNetworkTypes.Count];
                    dctMeshNetworkTypes.Keys.CopyTo(arrKeys, 0);
                    for (byte j = 0; j < arrKeys.Length; j++)
                    {
                        if (arrKeys[j].Equals(strDatabaseString))
                        {
                            return j;
                        }
                    }
                }
                else
                    return InvalidMeshNetworkTypeSendByteValue;
            }
            catch
            {
                return InvalidMeshNetworkTypeSendByteValue;
            }

            return InvalidMeshNetworkTypeSendByteValue;
        }

        /// <summary>
        /// Fills the mesh type table once with three entries. Their insertion order is what the
        /// position-based byte conversions above read.
        /// </summary>
        public static Dictionary<String, String> GetMeshNetworkTypesDictionary()
        {
            if (dctMeshNetworkTypes == null)
            {
                dctMeshNetworkTypes = new Dictionary<String, String>();
            }
            if (dctMeshNetworkTypes.Count == 0)
            {
                dctMeshNetworkTypes.Add("None", "None");
                dctMeshNetworkTypes.Add("A", "Class A");
                dctMeshNetworkTypes.Add("B", "Class B");
            }
            return dctMeshNetworkTypes;
        }

        /// <summary>
        /// Generates HexCode String i.e 16 Character String
        /// </summary>
        /// <returns>Hexadecimal string</returns>
        public static String GenerateHex()
        {
            // Concatenates two uppercase hex digits per byte, so 8 bytes give 16 characters.
            String strretHex = String.Empty;
            String strHex;
            byte[] arrRandomBytes = new byte[8];
            using (RNGCryptoServiceProvider objRandom = new RNGCryptoServiceProvider())
            {
                // Fills the buffer from the cryptographic random number generator, which is
                // disposed right after use.
                objRandom.GetBytes(arrRandomBytes);
            }
            for (int i = 0; i < 8; i++)
            {
                strHex = arrRandomBytes[i].ToString("X");
                // ToString("X") drops the leading zero, so a byte such as 0x0A gives "A" and is
                // padded to "0A" to keep every byte two characters wide.
                strretHex += (strHex.Length < 2) ? "0" + strHex : strHex;
            }
            return strretHex;
        }

        /// <summary>
        /// Displays to message to User
        /// </summary>
        /// <param name="strMessageToBeDisplayed">Message to be displayed</param>
        /// <param name="displayMessageType">Type of the Message (ERROR/WARNING/INFORMATION/CONFIRMATION)</param>
        /// <returns>Dialog Result containing the user option</returns>
        public static DialogResult DisplayMessageToUser(string strMessageToBeDisplayed, DisplayMessageType displayMessageType)
        {
            // Stays None if the type matches no branch, so the caller sees None and no box is
            // shown.
            DialogResult result = DialogResult.None;
            if (displayMessageType == DisplayMessageType.WARNING)
            {
                result = MessageBox.Show
                    (strMessageToBeDisplayed,
                    PopupMessages.PROJECT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (displayMessageType == DisplayMessageType.ERROR)
            {
                result = MessageBox.Show
                    (strMessageToBeDisplayed,
                    PopupMessages.PROJECT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            else if (displayMessageType == DisplayMessageType.CONFIRMATION)
            {
                // The only branch with two buttons: the caller gets Yes or No, while the other
                // branches return OK.
                result = MessageBox.Show
                    (strMessageToBeDisplayed,
                    PopupMessages.PROJECT_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else if (displayMessageType == DisplayMessageType.INFORMATION)
            {
                result = MessageBox.Show
                    (strMessageToBeDisplayed,
                    PopupMessages.PROJECT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return result;
        }

		#endregion

		#region "Enums"

        /// <summary>
        /// Byte positions of the fields in the profile packet sent to a device. START and END pairs
        /// bound multi-byte fields; for example the security key runs from 0 to 7 and the gateway
        /// panel from 14 to 18. The channel count is at 32 and channels follow from 33, so the
        /// packet length depends on that count.
        /// </summary>
        public enum ProfileSendingPacketStructure
        {
            SECURITY_KEY_START = 0,
            SECURITY_KEY_END = 7,
            NETWORK_ID_START = 8,
            NETWORK_ID_END = 9,
            COUNTRY_CODE_START = 10,
            COUNTRY_CODE_END = 11,
            MESH_NETWORK_TYPE = 12,
            PANEL_BRAND = 13,
            GATEWAY_PANEL_START = 14,
            GATEWAY_PANEL_END = 18,
            DATETIME_SETTINGS_START = 19,
            DATETIME_SETTINGS_END = 25,
            DAYLIGHT_SAVINGS_START = 26,
            DAYLIGHT_SAVINGS_END = 30,
            PANEL_TYPE = 31,
            FREQUENCY_CHANNELS_COUNT = 32,
            FREQUENCY_CHANNELS_START = 33
        };

        public enum DisplayMessageType
        {
            ERROR = 0,
            WARNING = 1,
            CONFIRMATION = 2,
            INFORMATION = 3

        }

        #endregion
        // For Day light savings months - Display string and database string map
        public static Dictionary<String, String> dctDayLightSavingsMonths = new Dictionary<String, String>();

        // For Day light savings week Numbers - Display string and database string map
        public static Dictionary<String, String> dctDayLightSavingsWeeks = new Dictionary<String, String>();

        // For fire panel brand names - Display string and database string map
        public static Dictionary<String, String> dctFirePanelBrands = new Dictionary<String, String>();

        // For Access point mesh network type names - display string and database string map
        public static Dictionary<String, String> dctMeshNetworkTypes = new Dictionary<String, String>();


        public static byte InvalidDayLightSavingsMonthsSendByteValue = 0xff;
        public static byte InvalidDayLightSavingsWeeksSendByteValue = 0xff;
    }
}
