using System;
using System.Collections.Generic;
using System.Diagnostics;
using Honeywell.WirelessTool.DiagnosticView.Business;
//using Honeywell.WirelessTool.DiagnosticView.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using ToolFramework;
//using ToolFramework.Messages;
//using Honeywell.WirelessTool.WirelessComm.UIComponents;
//using Honeywell.WirelessTool.Utilities;
//using Honeywell.WirelessTool.WirelessInterfaces.ExportNetLogForSAP;
//using Honeywell.WirelessTool.ExportNetLogForSAP;
//using Honeywell.WirelessTool.ExportNetLogForSAP.Entities;
using System.Text;
//using ToolFramework.Utilities;
using System.Linq;
using System.Windows.Forms;

using PlanningEditor.DrawLib.Globals;
namespace Honeywell.WirelessTool.DiagnosticView
{
    #region Grouping Logic
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region Private Variables

#if REPEATED_DECLARATION // Parent is declared in DiagnosticPlugin.NestedTypes.cs
        private enum Parent
        {
            FIRST = 0,
            SECOND = 1
        }
#endif

        #endregion Private Variables

        #region Public Methods

        /// <summary>
        /// To add a network topology result obtained during the wireless network discovery process from slowLinkCommunication into a datatable.
        /// </summary>
        /// <param name="bytearrPayload">payload of the network topology obtained for each slotnumber from 50 to 1</param>
        /// <returns>true if successful addition of network topology result</returns>
        /// The version and checksum update added for paired device identification process.
        public bool AddNetworkTopologyResult(byte[] bytearrPayload, string nwTopologyCheksum = "", string updatingversion = "", string currSLCVersion = "")
        {
            // Fills the newest DataTable row by column index, so these indices must match the
            // table's column order. On any exception the row that was already added stays partly
            // filled and the method returns false. A null payload also returns false and adds no
            // row.
            try
            {
                if (bytearrPayload != null)
                {
                    dtNetworkTopology.Rows.Add();
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3] = bytearrPayload[NetworkTopologyResponsePayloadIndices.DEVICE_TYPE];
                    int iDeviceType = bytearrPayload[NetworkTopologyResponsePayloadIndices.DEVICE_TYPE];
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][0] = bytearrPayload[NetworkTopologyResponsePayloadIndices.SLOT_NUMBER];

                    if (dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3] != null && !dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3].ToString().Equals(string.Empty))
                    {
                        // Device types 1 and 70 are stored under slot 50, replacing the slot
                        // number from the payload.
                        if ((int.Parse(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3].ToString()) == 1) ||
                            (int.Parse(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3].ToString()) == 70))
                        {
                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][0] = 50;
                        }
                    }

                    byte[] arrbSerialNumberByte = new byte[4];
                    arrbSerialNumberByte[0] = bytearrPayload[NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE0];
                    arrbSerialNumberByte[1] = bytearrPayload[NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE1];
                    arrbSerialNumberByte[2] = bytearrPayload[NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE2];
                    arrbSerialNumberByte[3] = bytearrPayload[NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE3];

                    // BitConverter uses the machine's byte order. That is little-endian on the
                    // platforms .NET Framework runs on, so BYTE0 is the least significant byte.
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1] = Convert.ToString(BitConverter.ToUInt32(arrbSerialNumberByte, 0));

                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][2] = bytearrPayload[NetworkTopologyResponsePayloadIndices.SLC_ADDRESS];
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][35] = bytearrPayload[NetworkTopologyResponsePayloadIndices.SOFTWARE_REVISION];
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][36] = bytearrPayload[NetworkTopologyResponsePayloadIndices.TROUBLE_STATUS];
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][28] = bytearrPayload[NetworkTopologyResponsePayloadIndices.DEVICE_BATTERY_STATUS];

                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][5] = bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT1_SLOT];
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][6] = bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT1_RSSI];

                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][9] = bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT2_SLOT];
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][10] = bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT2_RSSI];

                    // The third parent is only stored and linked in a Dynamic mesh. Otherwise
                    // columns 13 and 14 stay empty.
                    if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.Dynamic)
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][13] = bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT3_SLOT];
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][14] = bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT3_RSSI];
                    }

                    //add children for the parents

                    UpdateChildren(bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT1_SLOT],
                                    bytearrPayload[NetworkTopologyResponsePayloadIndices.SLOT_NUMBER], bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT1_RSSI], true);
                    UpdateChildren(bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT2_SLOT],
                        bytearrPayload[NetworkTopologyResponsePayloadIndices.SLOT_NUMBER], bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT2_RSSI], true);

                    if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.Dynamic)
                    {
                        UpdateChildren(bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT3_SLOT],
                            bytearrPayload[NetworkTopologyResponsePayloadIndices.SLOT_NUMBER], bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT3_RSSI], true);
                    }
                    // Runs after all direct parent links for this device are recorded.
                    UpdateChildrenUsingPoolData();

                    // Shorter payloads leave the base, hardware and version columns (38..45)
                    // empty.
                    if (bytearrPayload.Length >= 15)
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][38] =
                            bytearrPayload[NetworkTopologyResponsePayloadIndices.AVBaseBattery];
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][39] =
                            bytearrPayload[NetworkTopologyResponsePayloadIndices.AVBaseConfig1];
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][40] =
                            bytearrPayload[NetworkTopologyResponsePayloadIndices.AVBaseConfig2];

                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][41] =
                            bytearrPayload[NetworkTopologyResponsePayloadIndices.HWRevision];

                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][42] = nwTopologyCheksum;
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][43] = updatingversion;
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][44] = getVersionInString(bytearrPayload[NetworkTopologyResponsePayloadIndices.SOFTWARE_REVISION]);

                        //For AP2/AP3 we take the version from the firstbyte of the AV_Base_Config_1 as we Only store it in the AP2/AP3 flash area
                        if ((int.Parse(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3].ToString()) == 101) || (int.Parse(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3].ToString()) == 3))
                        {
                            // For types 101 and 3 the installed version is decoded from column 39,
                            // which holds AVBaseConfig1. Every other type takes the caller's
                            // currSLCVersion.
                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][45] = getVersionInString(Convert.ToInt32(Convert.ToString(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][39])));
                        }
                        else
                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][45] = currSLCVersion;
                    }

                    return true;
                }

            }
            catch (Exception ex)
            {
            }
            return false;
        }
        /// <summary>
        /// Decodes a one-byte version in which the top 5 bits are the major part and the low 3 bits
        /// are the minor part. For example, 0x4B = 01001011 gives "9.3". Returns "" for values
        /// wider than 8 bits and "NA" when the conversion throws.
        /// </summary>
        public string getVersionInString(int iVersion, bool isUSBSoftwareVersion=false)
        {
            try
            {
                int iSoftVersionPart1 = 0;
                int iSoftVersionPart2 = 0;
                string sFinalVersion = UtilitySupport.DecimalToBase(iVersion, 2);
                // This compares a string with the int 0, which is never equal, so only the
                // empty-string test can return "0" here.
                if ((sFinalVersion.Equals(0)) || (sFinalVersion.Equals(string.Empty)))
                {
                    return "0";
                }
                string strbinpart = string.Empty;
                if (sFinalVersion.Length <= 8)
                {
                    // Left-pads to 8 bits so the 5/3 split always falls on the same bit positions.
                    int zerocount = 8 - sFinalVersion.Length;
                    for (int j = 0; j < zerocount; j++)
                    {
                        strbinpart += "0";
                    }
                    sFinalVersion = strbinpart + sFinalVersion;
                    strbinpart = sFinalVersion.Substring(0, 5);
                    iSoftVersionPart1 = UtilitySupport.BaseToDecimal(strbinpart, 2);
                    strbinpart = sFinalVersion.Substring(5);
                    iSoftVersionPart2 = UtilitySupport.BaseToDecimal(strbinpart, 2);

                    var version= iSoftVersionPart1.ToString() + "." + iSoftVersionPart2.ToString();

                    if (isUSBSoftwareVersion)
                    {
                        return WirelessPlugin.WirelessPlugin.GetLeadingZeroMinorVersion(version);
                    }

                    return version;
                }
                else
                    return "";
            }
            catch
            {
                return "NA";
            }

        }

        /// <summary>
        /// To get the coordinates for a device from the devices in the neighbouring slots.
        /// </summary>
        /// <param name="iSlotNumber">slot number</param>
        /// <returns>coordinates as "x,y"</returns>
        private string GetPropertyCoordinates(int iSlotNumber)
        {
            // Estimates a position from the devices in the slots just before and after. A missing
            // device or unparsable coordinates count as 0,0.
            int iPrev = iSlotNumber - 1;
            int iNext = iSlotNumber + 1;
            Entity entPreviousDevice = lstNetworkTopologyEntities.Find(delegate (Entity ent)
            {
                return ent.GetPropertyValue("SlotNumber") == iPrev.ToString();
            });

            Entity entNextDevice = lstNetworkTopologyEntities.Find(delegate (Entity ent)
            {
                return ent.GetPropertyValue("SlotNumber") == iNext.ToString();
            });

            int iXP;
            int iYP;
            if (entPreviousDevice == null)
            {
                iXP = iYP = 0;
            }
            else
            {
                string strXPYP = entPreviousDevice.GetPropertyValue("Coordinates");
                try
                {
                    iXP = Convert.ToInt32(strXPYP.Split(',')[0]);
                    iYP = Convert.ToInt32(strXPYP.Split(',')[1]);
                }
                catch
                {
                    iXP = iYP = 0;
                }
            }

            int iXN;
            int iYN;

            if (entNextDevice == null)
            {
                iXN = iYN = 0;
            }
            else
            {
                string strXNYN = entNextDevice.GetPropertyValue("Coordinates");
                try
                {
                    iXN = Convert.ToInt32(strXNYN.Split(',')[0]);
                    iYN = Convert.ToInt32(strXNYN.Split(',')[1]);
                }
                catch
                {
                    iXN = iYN = 0;
                }
            }

            // When only the next neighbour has a position, a random point is chosen near it.
            // If iXN is below 50, the lower bound drops to iXN.
            if ((iXP == 0) && (iYP == 0) && (iXN != 0) && (iYN != 0))
            {
                Random r = new Random();
                iXP = r.Next(Math.Min(50, iXN), iXN);
                iYP = r.Next(50, iYN + 50);
            }

            return iXP.ToString() + "," + iYP.ToString();
        }



        #endregion Public Methods

        #region IWirelessViewPlugin Members                

        public event EventHandler ViewClosed;

        public event ViewRequestEventHandler ViewRequest;

        public ViewType ViewType
        {
            get
            {
                return ViewType.DiagnosticView;

            }
        }
        public bool IsReadyToClose { get => true; }
        public bool IsDataModified { get => true; }

        #endregion

        #region IWirelessMgr Members

        public bool CanMainFrameBeClosed()
        {
            return true;
        }

        #endregion IWirelessMgr Members

        #region Test Methods

        //This method is useful conduct various sets of tests for LiveEvents Panel
        //Please do not delete
        private void TestLiveEvents(int iTestSet)
        {
            m_lstDeviceExtraProperties = new List<DeviceSpecificExtraProperties>();
            m_objLiveEventsManager = new LiveEventsManager(dtNetworkTopology, m_lstWirelessLiveEventsPackets, m_objCommMgr, nodeGlobal, objCommonProperties, m_lstDeviceExtraProperties, this);


            #region Event Subscription
            // Subscribe the event with a different  event handlers
            // to see how, the event handler blocks are executed
            m_objLiveEventsManager.LiveEventsReferenceDataUpdated -= new LiveEventsPacketEventHandler(m_objLiveEventsManager_LiveEventsReferenceDataUpdated);
            m_objLiveEventsManager.LiveEventsReferenceDataUpdated += new LiveEventsPacketEventHandler(m_objLiveEventsManager_LiveEventsReferenceDataUpdated);
            #endregion Event Subscription
            m_objLiveEventsManager.iTestSet = iTestSet;
            m_objLiveEventsManager.TestLiveEvents();
        }

        private void DNPTestStaticMethods()
        {
            m_objprjrootentity = m_objIProjectMgr.GetActiveProject();

            #region Test TakenOut
            EntityCollection lstDownloadedNodes = DiagnosticsGlobal.GetDownloadedNodesList(m_objprjrootentity, m_objIProjectMgr);
            #endregion Test TakenOut
        }

        #endregion Test Methods        

        /// <summary>
        /// This method is introduced to handle the cases where the devices need to be parented
        /// as (50,50,50,50,50,50,50---20 times) (49, 50),(50,50), (52,50),(54,50) ...
        /// Acheiveving this was tough with the refactored code which gives two vales for each device (parent1 and parent2)
        /// prior to logic update, this cases used to occur.
        /// This method serves as a service method to fill (50,50,50,50...(20 times))
        /// Then the NetworkMapHelper method will take care of filling (49, 50),(50,50), (52,50),(54,50)
        /// </summary>
        /// <param name="nSlotNumber">Slot number of the current device</param>
        /// <returns>Hardcoded parent based on the slot number</returns>
        private byte GetHardcodedParentForBytearray(byte nSlotNumber, Parent enumParent)
        {
            // Returns the parent used for the fixed layout. Slot 50 has no parent (0). The first
            // 20 first-parent requests return 50, across calls, because the counter is a field.
            // After that the first parent is the slot rounded down to a multiple of 4, for example
            // 37 gives 36. The second parent is the slot plus 2, and slot 49 is special-cased to
            // 42.
            int nParentAddress = 0;
            if (nSlotNumber == 50) //Gateway
            {
                nParentAddress = 0;
            }
            else if (nSlotNumber == 49 && enumParent == Parent.SECOND) //X200/1 (49,50)
            {
                nParentAddress = 42;
            }
            else if (enumParent == Parent.FIRST)
            {
                // The counter is never reset in this method, so the owner of the field has to
                // reset it before a new topology is built.
                if (nNumberOfDevicesHaving50AsSlotNumber < 20)
                {
                    nParentAddress = 50;
                    nNumberOfDevicesHaving50AsSlotNumber++;
                }
                else
                {
                    nParentAddress = (nSlotNumber / 4) * 4;
                }
            }
            else if (enumParent == Parent.SECOND)
            {
                nParentAddress = nSlotNumber + 2;
            }

            // A result above 255 (a second parent for slot 254 or 255) makes byte.Parse throw.
            return byte.Parse(nParentAddress.ToString());
        }

        #region IWirelessPlugin Members

        public PlanningEditorSettings InitializePlanningEditorDefaults(string sourceView, ToolFramework.Entity editorEntity)
        {
            PlanningEditorSettings es = new PlanningEditorSettings();
            es.PartitionSettings = new PartitionSettings();
            es.PartitionSettings.AllowClose = true;
            es.ImageSettings = new ImageSettings();
            es.ImageSettings.AllowScale = true;
            es.ConnectionSettings = new ConnectionSettings();
            // DeviceBoundary and OffsetBetweenLines are distances used when the editor draws
            // connection lines between devices.
            es.ConnectionSettings.DeviceBoundary = 20;
            es.ConnectionSettings.OffsetBetweenLines = 6;
            es.ConnectionSettings.AllowCaption = false;

            return es;
        }

        public void InitializePlanningEditorEvents(IPlanMonEditorX planMonEditor, string sourceView, ToolFramework.Entity editorEntity)
        {
            planMonEditor.Canvas.EntityDrawing.AutoConnectionFailedToFindPath += new Action<AutoConnectPathFailEventArgs>(this.GraphicalEntity_AutoConnectionFailedToFindPath);
        }

        public void GraphicalEntity_AutoConnectionFailedToFindPath(AutoConnectPathFailEventArgs e)
        {
        }

        #endregion

        //Read connections from Working Database
        public void ReadEntityRelationships()
        {
            List<string> lstConnectionGUIDs = new List<string>();
            if (entCurrentNetworkTopology == null || entCurrentNetworkTopology.EntityCollection == null)
                return;
            // Clear old relationships before decoding new relationships
            lstConnectionEntityRelationship = new List<ConnectionEntityRelationship>();
            foreach (Entity eChild in entCurrentNetworkTopology.EntityCollection)
            {
                // Ids are gathered first and removed in a separate loop, because removing from the
                // collection while it is being enumerated would invalidate the foreach.
                if (eChild.EntityTypeCode == nConnectionEntityTypeCode)
                    lstConnectionGUIDs.Add(eChild.GetPropertyValue("Id"));
            }

            for (int i = 0; i < lstConnectionGUIDs.Count; i++)
            {
                try
                {
                    entCurrentNetworkTopology.EntityCollection.Remove(lstConnectionGUIDs[i]);
                }
                catch
                {
                }
            }

            //Draw connection lines for all entities 
            DrawConnectionLinesForAllEntities();
        }

        //Added for Grouping Logic
        public void ReadNetworkTopologyEntity()
        {
            try
            {
                if (m_objRootEntity != null && m_objRootEntity.EntityCollection != null)
                {
                    entCurrentNetworkTopology = m_objRootEntity.EntityCollection.GetEntity(
                        "DiagnosticView").EntityCollection.GetEntity("NetworkTopology");

                    // The clear runs only once per newly created project. The flag is set before
                    // clearing, so if Clear throws the clear is not tried again.
                    if (ToolGlobals.bProjectCreatedAndNotOpened && !ToolGlobals.bProjectCreatedAndNotOpened_ActionTakenByClearingUnwantedEntities)
                    {
                        ToolGlobals.bProjectCreatedAndNotOpened_ActionTakenByClearingUnwantedEntities = true;
                        entCurrentNetworkTopology.EntityCollection.Clear();
                    }

                    // Group entities are appended to lstGrouping and the list is not cleared here,
                    // so calling this twice adds duplicates.
                    foreach (Entity eGrouping in m_objRootEntity.EntityCollection)
                    {
                        if (eGrouping.EntityType.Equals(strGroupEntityName))
                        {
                            GroupingInfo objGroupingInfo = new GroupingInfo();
                            objGroupingInfo.objGroupingEntity = eGrouping;
                            lstGrouping.Add(objGroupingInfo);
                        }
                    }

                    m_objIProjectMgr.LoadEntity(ref entCurrentNetworkTopology);
                }
            }
            catch { }
        }

        /// <summary>
        /// This method return a boolean value to check whether any topology is created or
        /// saved by the user before.
        /// </summary>
        /// <returns>True, if any entity available</returns>
        public bool IsAnyTopologySavedInTheProject()
        {
            try
            {
                if (m_objRootEntity != null)
                {
                    if (m_objRootEntity.EntityCollection != null)
                    {
                        if (m_objRootEntity.EntityCollection.Count > 0)
                        {
                            // A topology counts as saved only when it has a Gateway entity. A null
                            // entCurrentNetworkTopology throws and is caught, giving false.
                            if (entCurrentNetworkTopology.EntityCollection != null)
                            {
                                if (entCurrentNetworkTopology.EntityCollection.Count > 0)
                                {
                                    for (int i = 0; i < entCurrentNetworkTopology.EntityCollection.Count; i++)
                                    {
                                        try
                                        {
                                            if (entCurrentNetworkTopology.EntityCollection[i].GetPropertyValue("DeviceType") == "Gateway")
                                            {
                                                return true;
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Allows to get Int properties from Entity
        /// </summary>
        /// <param name="objEntity">object of Entity</param>
        /// <param name="strPropertyName">string of propertyname of Entity</param>
        /// <returns>int value corresponding to property granted to Entity</returns>
        private int GetIntPropertyOfAnEntity(Entity objEntity, string strPropertyName)
        {
            try
            {
                return int.Parse(objEntity.GetPropertyValue(strPropertyName));
            }
            catch
            {
            }
            // -1 means the property is missing or not an integer, so callers cannot tell it apart
            // from a stored value of -1.
            return -1;
        }

        /// <summary>
        /// Allows to get Int properties from Entity
        /// </summary>
        /// <param name="objEntity">object of Entity</param>
        /// <param name="strPropertyName">string of propertyname of Entity</param>
        /// <returns>byte value corresponding to property granted to Entity</returns>
        private int GetBytePropertyOfAnEntity(Entity objEntity, string strPropertyName)
        {
            try
            {
                // Values outside 0..255 fail and return -1.
                return byte.Parse(objEntity.GetPropertyValue(strPropertyName));
            }
            catch
            {
            }
            return -1;
        }
        #region Global Methods

        public static IntPtr GetCurrentInstanceWindowHandle()
        {
            IntPtr mainWindowHandle = IntPtr.Zero;
            Process currentProcess = Process.GetCurrentProcess();
            if (currentProcess != null)
            {
                mainWindowHandle = currentProcess.MainWindowHandle;
            }
            // Where the process reports no main window (Mono), the program's first open form owns the message.
            if (mainWindowHandle == IntPtr.Zero && System.Windows.Forms.Application.OpenForms.Count > 0)
                mainWindowHandle = System.Windows.Forms.Application.OpenForms[0].Handle;
            return mainWindowHandle;
        }

        /// <summary>
        /// The device type is the hex digit seven places from the right, which is bits 24..27 of
        /// the serial. For example, 0x5123456 gives 5. Returns 0 when there are fewer than seven
        /// hex digits or the input is not a number.
        /// </summary>
        public static byte GetDeviceTypeFromSerialNumber(string strSerialNumberInDecimalFormat)
        {
            try
            {
                string strHex = ConvertDecimalStringToHex(strSerialNumberInDecimalFormat);

                if (strHex != null)
                {
                    if (strHex.Length >= 7 && strHex[strHex.Length - 7] >= '0' && strHex[strHex.Length - 7] <= '9')
                        return byte.Parse(strHex[strHex.Length - 7].ToString());
                    else if (strHex.Length >= 7)
                    {
                        switch (strHex[strHex.Length - 7])
                        {
                            case 'A':
                            case 'a':
                                return 10;
                            case 'B':
                            case 'b':
                                return 11;
                            case 'C':
                            case 'c':
                                return 12;
                            case 'D':
                            case 'd':
                                return 13;
                            case 'E':
                            case 'e':
                                return 14;
                            case 'F':
                            case 'f':
                                return 15;
                        }
                    }
                }
            }
            catch
            {
            }
            return 0;
        }

        private static string ConvertDecimalStringToHex(string strDecimal)
        {
            try
            {
                // Parsing as Int64 lets a negative input produce a 16-digit two's-complement hex
                // string instead of failing.
                return Convert.ToString(Int64.Parse(strDecimal), 16);
            }

            catch
            {
            }
            return null;
        }

        #region Temporary Code

        /// <summary>
        /// Builds a relative path from backslash-separated absolute paths. The comparison starts at
        /// index 3, which assumes both paths begin with a drive root such as "C:\". If the first
        /// characters differ, the file path is returned as it is.
        /// </summary>
        private static string GetRelativePath(string strCurrentDirectory, string strFilePath)
        {
            string empty = string.Empty;

            if (String.IsNullOrEmpty(strCurrentDirectory) || String.IsNullOrEmpty(strFilePath))
                return empty;
            else if (strCurrentDirectory[0] != strFilePath[0])
                return strFilePath;
            else
            {
                // <------ Start of calculation for "../" ------>
                // `i` stores the number of characters of the current directory and file path that matches, before the directory name begins.
                // `numCharacters` stores the total number of characters in the file path.
                // `j` stores the number of "../" characters to return.
                int i = 3, numCharacters = strFilePath.Length;
                while (i < numCharacters && (i < strCurrentDirectory.Length && strCurrentDirectory[i] == strFilePath[i]))
                    ++i;
                // strFilePath[i] can go past the end of the string when the file path equals the
                // directory exactly.
                if (i == strCurrentDirectory.Length && (strFilePath[i] == '\\' || strFilePath[i - 1] == '\\'))
                {
                    if (strFilePath[i] == '\\')
                        ++i;
                    return strFilePath.Substring(i);
                }
                int origI = i, j = 1;
                while (i < strCurrentDirectory.Length - 1)
                {
                    ++i;
                    if (strCurrentDirectory[i] == '\\')
                    {
                        ++i;
                        if (i < strCurrentDirectory.Length)
                            ++j;
                    }
                }

                while (origI > 0 && strFilePath[origI - 1] != '\\')
                    origI--;

                // Appending `/....` `j` number of times and appending the remaining file path, to `empty`
                int l = 0;
                // Each pass appends one "..\" for a directory level that has to be climbed. The
                // variable l counts the characters added but is not read afterwards.
                for (int k = 0; k < j; k++)
                {
                    empty += ".";
                    l += 1;
                    empty += ".";
                    l += 1;
                    empty += "\\";
                    l += 1;
                }
                // <------ End of calculation for "../" ------>
                empty += strFilePath.Substring(origI);
            }

            return empty;
        }
        #endregion Temporary Code

        /// <summary>
        /// Falls back to the input unchanged when it does not parse as a UInt32 or the label
        /// calculation fails.
        /// </summary>
        public static string GetDisplaySerialNumber(string strSerialNumber)
        {
            try
            {
                UInt32 u32MACAddress = Convert.ToUInt32(strSerialNumber);
                UInt64 u64DeviceLabelNumber = 0;
                if (calculateDeviceLabel(u32MACAddress, ref u64DeviceLabelNumber) == 0)
                {
                    return u64DeviceLabelNumber.ToString();
                }
            }
            catch
            {
            }

            return strSerialNumber;
        }

        /// <summary>
        /// Builds the printed label number from a 32-bit serial. Bits 30 and 31 give a two-value
        /// prefix, bits 24..29 give a middle part, the low three bytes become the body, and the
        /// last digit of the middle part is appended as a final digit. Returns 0 on success, or -1
        /// when any step fails; the label argument is then left at 0 or holds a partial value.
        /// </summary>
        private static int calculateDeviceLabel(UInt32 u32MACAddress, ref UInt64 u64DeviceLabelNumber)
        {
            try
            {
                String[] sTempBuf = new String[4];
                int status = -1;
                u64DeviceLabelNumber = 0;

                UInt32 temp = 0;
                UInt32 temp2 = 0;
                UInt32 temp3 = 0;

                // Bit 30 lands in position 0 and bit 31 in position 1, so temp is in 0..3.
                temp = (UInt32)(((u32MACAddress & 0x40000000) >> 30) | ((u32MACAddress & 0x80000000) >> 30)); /* temp b30b31  */
                temp2 = (byte)((u32MACAddress & 0x3F000000) >> 24); /* temp 2 = b24b29  */

                // The expression ((temp2 / 10) * 10) + (temp2 % 10) is just temp2 (0..63). So temp
                // = prefix * 100 + temp2. For example, prefix 1 with temp2 = 37 gives 137.
                temp = temp * 100 + (UInt32)(((temp2 / 10) * 10) + (temp2 % 10));
                temp3 = (temp2 % 10);
                // Shifts the prefix and middle part above the eight decimal digits kept for the
                // low 24 bits. Those bits are at most 16777215, so the body always fits.
                u64DeviceLabelNumber = 100000000UL * temp;

                UInt32[] u8TempBuf = new UInt32[4];
                status = DecToHex(u32MACAddress, ref u8TempBuf, ref sTempBuf); /* u32_temp */
                if (status == -1)
                {
                    return status;
                }
                // Dropping byte 3 leaves only the low 24 bits for the body. Byte 3 has already
                // been used through temp and temp2.
                u8TempBuf[3] = 0;
                UInt32 retVal = 0;
                // This string slot has to be cleared as well, because uintArrayToUint32 rebuilds
                // the value from the hex strings and ignores the numeric array.
                sTempBuf[3] = "0";
                status = uintArrayToUint32(ref u8TempBuf, ref retVal, ref sTempBuf);
                if (status == -1)
                {
                    return status;
                }
                u64DeviceLabelNumber = u64DeviceLabelNumber + retVal;

                // Multiplying by 10 appends temp3 as the last digit. For example, 137 * 10^8 +
                // 1000 = 13700001000, and with temp3 = 7 the label becomes 137000010007.
                u64DeviceLabelNumber = (u64DeviceLabelNumber * 10) + temp3;
                return 0;
            }
            catch
            {
            }
            return -1;
        }

        /// <summary>
        /// Splits the serial into four hex byte strings with the least significant byte first, then
        /// stores their decimal values in the same order. Returns 0 on success or -1 on failure.
        /// </summary>
        private static int DecToHex(UInt32 u32MACAddress, ref UInt32[] u8TempBuf, ref String[] strHexArray)
        {
            try
            {
                UInt32 _u32MACAddress = 0;
                String strDeviceSerialNumber = u32MACAddress.ToString();
                try
                {
                    // The serial is already a UInt32, so this round trip through a string never
                    // overflows. The -1 path is never reached from here.
                    _u32MACAddress = Convert.ToUInt32(strDeviceSerialNumber);
                }
                catch (OverflowException)
                {
                    return -1;
                }
                // The x2 format sets a minimum width, not a maximum, so the value is padded to 8
                // characters below. For example, 0x1A2B gives "00001a2b", split as "2b", "1a",
                // "00", "00".
                strDeviceSerialNumber = String.Format("{0:x2}", _u32MACAddress);
                String[] sTempBuf = new String[4];

                if (strDeviceSerialNumber.Length < 8)
                {
                    strDeviceSerialNumber = strDeviceSerialNumber.PadLeft(8, '0');
                }

                sTempBuf[0] = strDeviceSerialNumber.Substring(6, 2);
                sTempBuf[1] = strDeviceSerialNumber.Substring(4, 2);
                sTempBuf[2] = strDeviceSerialNumber.Substring(2, 2);
                sTempBuf[3] = strDeviceSerialNumber.Substring(0, 2);
                for (int i = 0; i < 4; i++)
                {
                    // Drops one leading zero, so "0a" becomes "a" and "00" becomes "0".
                    // uintArrayToUint32 pads one-character entries back to two characters before
                    // joining them.
                    if (sTempBuf[i].Substring(0, 1) == "0")
                    {
                        sTempBuf[i] = sTempBuf[i].Remove(0, 1);
                    }
                }

                // The caller gets the trimmed hex strings, not the decimal ones. This copy must
                // happen before the conversion loop below overwrites sTempBuf.
                sTempBuf.CopyTo(strHexArray, 0);

                for (int i = 0; i < 4; i++)
                {
                    sTempBuf[i] = HexToDec(sTempBuf[i]);
                }

                u8TempBuf[0] = Convert.ToUInt32(sTempBuf[0]);
                u8TempBuf[1] = Convert.ToUInt32(sTempBuf[1]);
                u8TempBuf[2] = Convert.ToUInt32(sTempBuf[2]);
                u8TempBuf[3] = Convert.ToUInt32(sTempBuf[3]);

                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        private static String HexToDec(String strHex)
        {
            UInt32 retVal = 0;
            try
            {
                retVal = Convert.ToUInt32(strHex, 16);
            }
            catch (OverflowException)
            {
                // Only overflow is caught. Any other parse error, such as an empty string,
                // propagates to the caller's catch.
                return "";
            }
            return retVal.ToString();
        }

        /// <summary>
        /// Joins the hex strings from index 3 down to 0, so the most significant byte comes first,
        /// and parses the result as one hex value. The numeric array is not read.
        /// </summary>
        private static int uintArrayToUint32(ref UInt32[] uArray, ref UInt32 uRetVal, ref String[] strHexArray)
        {
            try
            {
                StringBuilder strBuilder = new StringBuilder();
                for (int i = 3; i > -1; i--)
                {
                    if (strHexArray[i].ToString().Length == 1)
                    {
                        strHexArray[i] = strHexArray[i].Insert(0, "0");
                    }
                    strBuilder.Append(strHexArray[i].ToString());
                }
                String hexValue = strBuilder.ToString();
                String retVal = HexToDec(hexValue);

                // This goes through Int32. With index 3 set to "0" the value is below 2^24 and
                // fits. A full 32-bit value above int.MaxValue would throw here and return -1.
                uRetVal = (UInt32)(Convert.ToInt32(retVal));

                return 0;
            }
            catch
            {
            }
            return -1;
        }

        #endregion Global Methods

        /// <summary>
        /// Cycles through the live-event test sets. The timer is stopped once set 7 runs, and after
        /// set 8 the counter wraps back to 1.
        /// </summary>
        private void t_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (iLiveEventsTestSet == 7)
            {
                t.Enabled = false;
                t.Stop();
            }
            TestLiveEvents(iLiveEventsTestSet);

            if (iLiveEventsTestSet < 8)
                ++iLiveEventsTestSet;
            else
                iLiveEventsTestSet = 1;
        }

        public static string TrimSerialNumber(string strSerialNumber)
        {
            // Only leading padding characters are removed, and a null input throws.
            return strSerialNumber.TrimStart(chSerialNumberAppendChar);
        }
    }
    #endregion Grouping Logic
}
