/*
 * Keeps the diagnostic network-topology view in step with incoming device data: AV base updates,
 * orphan removal, row merging and de-duplication, weak-link and class-A trouble tracking, and the
 * mesh-retrieval progress dialog. Most methods read or change the shared table dtNetworkTopology,
 * where column 1 holds the serial number used as a row key, and the matching Entity objects in
 * lstNetworkTopologyEntities and entCurrentNetworkTopology. Serial numbers are compared exactly in
 * some places and with leading zeros stripped in others, so "00123" and "123" match only in the
 * stripped comparisons. Nearly every method catches and discards its own exceptions, so a failure
 * part-way leaves the earlier changes in place and the caller is not told. The progress dialog is
 * shown modally, and the cancel callback sets flags that the retrieval code can read once the
 * dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip;
using Honeywell.WirelessTool.WirelessInterfaces;
using static Honeywell.WirelessTool.WirelessInterfaces.AVBaseAttributes;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer;
using ToolFramework;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region AV Base
        /// <summary>
        /// Saving the new AV Base Attributes from the AV Base Events Subscriber 
        /// </summary>
        /// <param name="SerialNum"></param>
        /// <param name="sAVconfig1"></param>
        /// <param name="sAVconfig2"></param>
        /// <param name="sAVBattery"></param>
        private void SaveNewValuesForAVBase(string SerialNum, string sAVconfig1, string sAVconfig2, string sAVBattery)
        {
            // Every exception in this method is swallowed, so a parse or lookup failure partway
            // through leaves the table cells written so far unchanged and skips the tooltip and
            // decoration steps.
            try
            {
                #region -- Convert the string into readable Configuration and battery info
                AVBaseConfig1 oAVBaseConfig1 = new AVBaseConfig1();
                AVBaseConfig2 oAVBaseConfig2 = new AVBaseConfig2();
                AVBaseBatteryInfo oAVBaseBatteryInfo = new AVBaseBatteryInfo();

                // The three raw strings are decoded into the three objects passed by ref; those
                // decoded objects are what the tooltip shows, while the table keeps the raw
                // strings.
                UtilitySupport.ParseAVBaseData(sAVconfig1, sAVconfig2, sAVBattery, ref oAVBaseConfig1, ref oAVBaseConfig2, ref oAVBaseBatteryInfo);
                UtilitySupport.SetAVBaseValues(oAVBaseConfig1, oAVBaseConfig2, oAVBaseBatteryInfo);

                #endregion -- Convert the string into readable Configuration and battery info

                #region -- set the AV base values for the respective entity
                // Finding the corresponding AV base entity from the List and updating the tool tip appropriately. 
                Entity oAVBase = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == SerialNum);

                // Stays null when no table row has this serial number, and is then passed as is to
                // SetToolTip if the entity exists.
                DeviceToolTip tooltip = null;
                // Remains 0 when no row matches, so DecorateEntity then receives row 0.
                int rowfoundindt = 0;
                // Every row is visited and column 1 is compared exactly, without trimming leading
                // zeros; if several rows match, the last one sets both the row index and the
                // tooltip.
                for (int dtrow = 0; dtrow < dtNetworkTopology.Rows.Count; dtrow++)
                {
                    if ((dtNetworkTopology.Rows[dtrow][1].ToString() == SerialNum))
                    {
                        rowfoundindt = dtrow;
                        // The raw AV strings are stored in the row so that later rebuilds of the
                        // table carry them forward.
                        dtNetworkTopology.Rows[dtrow][(int)DT_NwtColIndex.AVBaseConfig1] = sAVconfig1;
                        dtNetworkTopology.Rows[dtrow][(int)DT_NwtColIndex.AVBaseConfig2] = sAVconfig2;
                        dtNetworkTopology.Rows[dtrow][(int)DT_NwtColIndex.AVBaseBatteryInfo] = sAVBattery;

                        #region -- Parse SLC pass-thru byte value to decode the status of Routing Parent, Mobile, Main & FW Update status

                        string strBitValues;
                        try
                        {
                            // The node battery status cell is read as an integer and turned into a
                            // binary string, for example 16 gives "10000", which
                            // ConvertToEightBitsString then turns into the string indexed below.
                            int code = int.Parse(dtNetworkTopology.Rows[dtrow][(int)DT_NwtColIndex.NodeBatteryStatus].ToString());
                            strBitValues = ConvertToEightBitsString(System.Convert.ToString(code, 2));
                        }
                        catch (Exception ex)
                        {
                            WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs", "GetEventMessage",
                            ex, enmExceptionType.Error, "Exception while updating DeviceFound Tooltip. (byte convertion failed) " +
                            "Trace:" + ex.StackTrace);
                            // A cell that is not an integer gives all zeros, so all four flags
                            // below come out false instead of the tooltip update being abandoned.
                            strBitValues = "00000000";
                        }
                        // Flags are read by character position from the left: index 0 is scan
                        // mode, 1 network leader, 2 mains powered, 3 mobile; for "00010000" only
                        // isMobile is true.
                        bool isMobile = strBitValues[3].Equals('1') ? true : false;
                        bool isMainsPowered = strBitValues[2].Equals('1') ? true : false;
                        bool isNetworkLeader = strBitValues[1].Equals('1') ? true : false;
                        bool isNodeInScanMode = strBitValues[0].Equals('1') ? true : false;

                        // Receives oAVBase even when the entity lookup found nothing, together
                        // with the same battery status text used for the bits above.
                        BatteryStatus batteryStatus = GetBatteryStatus(oAVBase, dtNetworkTopology.Rows[dtrow][(int)DT_NwtColIndex.NodeBatteryStatus].ToString());
                        string strVersion = "";
                        // A blank firmware revision leaves the version text empty; a non-blank one
                        // must parse as an int or the outer catch ends the method.
                        if (!string.IsNullOrEmpty(dtNetworkTopology.Rows[dtrow][(int)DT_NwtColIndex.FWRevision].ToString()))
                        {
                            strVersion = UtilitySupport.getVersionInString(int.Parse(dtNetworkTopology.Rows[dtrow][(int)DT_NwtColIndex.FWRevision].ToString()), false);
                        }

                        // The tooltip takes the serial from the NwtSerialNumber column and a
                        // second text from column 2, marks the node as an AV base and carries the
                        // decoded AV objects.
                        tooltip = new DeviceToolTip(string.Empty, dtNetworkTopology.Rows[dtrow][(int)DT_NwtColIndex.NwtSerialNumber].ToString(), dtNetworkTopology.Rows[dtrow][2].ToString(), batteryStatus, NodeType.AVBase, isMobile, isMainsPowered, isNetworkLeader, isNodeInScanMode, strVersion, oAVBaseBatteryInfo, oAVBaseConfig1, oAVBaseConfig2, null);

                        #endregion
                    }
                }

                // Update the tooltip only when the entity is found. There are cases where AV Base tooltip is subscribed with empty serial number.
                if (oAVBase != null)
                {
                    // Each merged part is read back from the entity's current NetworkID value so
                    // that the five parts unrelated to the AV base can be passed on unchanged.
                    string strMaxHopCount = GetAMergedProperty(oAVBase.GetPropertyValue("NetworkID"), MergedProperties.MAX_HOP_COUNT);
                    string strBattery = GetAMergedProperty(oAVBase.GetPropertyValue("NetworkID"), MergedProperties.BATTERY_LIFE);
                    string strNW_ID = GetAMergedProperty(oAVBase.GetPropertyValue("NetworkID"), MergedProperties.NETWORK_ID);
                    string strHWRevision = GetAMergedProperty(oAVBase.GetPropertyValue("NetworkID"), MergedProperties.HW_REVISION);
                    string strMUSessionID = GetAMergedProperty(oAVBase.GetPropertyValue("NetworkID"), MergedProperties.MU_SESSION_ID);

                    // The NetworkID property is rebuilt from the five parts read back plus the
                    // three new AV strings in place of the old battery and config parts.
                    oAVBase.SetPropertyValue("NetworkID",
                                                    MergeProperties(strMaxHopCount, strBattery, strNW_ID,
                                                                     sAVBattery, sAVconfig1, sAVconfig2,
                                                                        strHWRevision, strMUSessionID));

                    // The tooltip is set only here, inside the null check on the entity.
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetToolTip(oAVBase, tooltip);
                }
                // Runs whether or not the entity was found, using the row index from the loop
                // above.
                DecorateEntity(oAVBase, true, true, true, rowfoundindt);
                // Lets the central view update which decorators are shown after the entity has
                // been redecorated.
                WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.Decorators_Central_ShowHide();
                #endregion
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Network Topology
        /// <summary>
        /// These selection and retrieval properties are static, so every instance of the plugin
        /// shares one value for each.
        /// </summary>
        public static string PrevoiusSelectedMeshID { set; get; }
        public static string RetrievedMeshID { set; get; }
        public static string SelectedMeshID { set; get; }

        /// <summary>
        /// Static like the mesh IDs above, holding the retrieved and the selected gateway node
        /// shared by all instances.
        /// </summary>
        public static Honeywell.WirelessTool.WirelessInterfaces.WirelessNode RetrievedGatewayNode { set; get; }
        public static Honeywell.WirelessTool.WirelessInterfaces.WirelessNode SelectedGatewayNode { set; get; }

        /// <summary>
        /// Upate the coordinates list with the coordinates of the orphan device. It will be useful when the new
        /// device is found and that use to be an orphan.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="orphanDeviceLocation"></param>
        private void UpdateCoordinatesList(string serialNumber, string orphanDeviceLocation)
        {
            // With no coordinate list the method does nothing.
            if (lstCoordinatesOfEntitiesWithSerialInfo != null)
            {
                CoordinatesOfEntitiesWithSerialInfo coordinatesOfEntitiesWithSerialInfo =
                                lstCoordinatesOfEntitiesWithSerialInfo.Find(item => item.strSerialNumber == serialNumber);
                // An entry whose serial number is blank ends the method without changing the list.
                if (string.IsNullOrWhiteSpace(coordinatesOfEntitiesWithSerialInfo.strSerialNumber))
                {
                    return;
                }
                // The old entry is removed and a new one built and appended, so the device's entry
                // ends up at the end of the list with the new position.
                lstCoordinatesOfEntitiesWithSerialInfo.Remove(coordinatesOfEntitiesWithSerialInfo);
                // The location is expected as "x,y", for example "12.5,40" gives nX 12.5 and nY
                // 40; a value without a comma or with non-numeric parts throws here and is not
                // caught in this method.
                string[] orphanDeviceLocationArr = orphanDeviceLocation.Split(',');
                coordinatesOfEntitiesWithSerialInfo = new CoordinatesOfEntitiesWithSerialInfo();
                coordinatesOfEntitiesWithSerialInfo.nX = decimal.Parse(orphanDeviceLocationArr[0]);
                coordinatesOfEntitiesWithSerialInfo.nY = decimal.Parse(orphanDeviceLocationArr[1]);
                coordinatesOfEntitiesWithSerialInfo.strSerialNumber = serialNumber;
                lstCoordinatesOfEntitiesWithSerialInfo.Add(coordinatesOfEntitiesWithSerialInfo);
            }
        }

        private void ifNewDeviceFoundWarnUser()
        {
        }

        /// <summary>
        /// Use this when a new weak-link dependency information arrives
        /// </summary>
        public void SetWeakLinkTracker(string strSerialNumber, bool bWeakLinkTroubleStatus)
        {
            // Exceptions are swallowed; a tracker entry with a null serial number throws in the
            // loop, and then the new status is not stored.
            try
            {
                int indexOfAnExistingEntry = -1;
                // Equals is an exact, case-sensitive comparison, so serials differing only in
                // leading zeros count as different devices.
                for (int index = 0; index < lstWeakLinksTracker.Count; index++)
                {
                    if (lstWeakLinksTracker[index].strSerialNumber.Equals(strSerialNumber))
                    {
                        indexOfAnExistingEntry = index;
                        break;
                    }
                }

                if (indexOfAnExistingEntry != -1)
                {
                    // Only the first match is removed before the new entry is appended, so as long
                    // as every update goes through this method there is at most one entry per
                    // serial number.
                    lstWeakLinksTracker.RemoveAt(indexOfAnExistingEntry);
                }

                // The tracker is filled field by field with no constructor, then appended to the
                // list.
                WeakLinksTracker weakLinksTracker;
                weakLinksTracker.bHasWeakLinkTrouble = bWeakLinkTroubleStatus;
                weakLinksTracker.strSerialNumber = strSerialNumber;
                lstWeakLinksTracker.Add(weakLinksTracker);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Use this when deciding of the device has a wea-link trouble condition or not
        /// </summary>
        public WeakLinkTrouble DoesDeviceHaveWeakLinkTrouble_BasedOnTracker(string strSerialNumber)
        {
            // Three results are possible: TRUE or FALSE from the first entry for this serial, or
            // UNAVAILABLE when no entry exists or the scan throws.
            try
            {
                foreach (WeakLinksTracker weakLinksTracker in this.lstWeakLinksTracker)
                {
                    if (weakLinksTracker.strSerialNumber.Equals(strSerialNumber))
                    {
                        return (weakLinksTracker.bHasWeakLinkTrouble == true) ? WeakLinkTrouble.TRUE : WeakLinkTrouble.FALSE;
                    }
                }
            }
            catch
            {
            }
            // Reached when no entry matches or an exception was caught, so a device with no
            // recorded weak-link data is never reported as FALSE.
            return WeakLinkTrouble.UNAVAILABLE;
        }

        /// <summary>
        /// Use this when a new class-a dependency information arrives
        /// </summary>
        public void SetClassATracker(string strSerialNumber, bool bClassATroubleStatus)
        {
            // Same replace-then-append pattern as SetWeakLinkTracker, keeping one class-A entry
            // per exact serial number; errors are swallowed and then no status is stored.
            try
            {
                int indexOfAnExistingEntry = -1;
                for (int index = 0; index < this.lstClassATracker.Count; index++)
                {
                    if (this.lstClassATracker[index].strSerialNumber.Equals(strSerialNumber))
                    {
                        indexOfAnExistingEntry = index;
                        break;
                    }
                }

                if (indexOfAnExistingEntry != -1)
                {
                    this.lstClassATracker.RemoveAt(indexOfAnExistingEntry);
                }

                ClassATracker classATracker;
                classATracker.bHasClassATrouble = bClassATroubleStatus;
                classATracker.strSerialNumber = strSerialNumber;
                this.lstClassATracker.Add(classATracker);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Use this when deciding if the device has a class-a trouble condition or not
        /// </summary>
        public ClassATroubleStatus DoesDeviceHaveClassATrouble_BasedOnTracker(string strSerialNumber)
        {
            // The first entry for the serial decides the result; no entry or an exception gives
            // INFORMATION_NOT_AVAILABLE instead of NO_CLASS_A_TROUBLE.
            try
            {
                foreach (ClassATracker classATracker in this.lstClassATracker)
                {
                    if (classATracker.strSerialNumber.Equals(strSerialNumber))
                    {
                        return (classATracker.bHasClassATrouble == true) ? ClassATroubleStatus.CLASS_A_TROUBLE : ClassATroubleStatus.NO_CLASS_A_TROUBLE;
                    }
                }
            }
            catch
            {
            }
            return ClassATroubleStatus.INFORMATION_NOT_AVAILABLE;
        }

        /// <summary>
        /// Returns true if the bits are different
        /// </summary>
        private bool AreBitsDifferentOrShouldBeConsideredAnyways(string strBits_Current, string strBits_Prev, int nIndexFromLeft)
        {
            // Compares one character at the same position in both bit strings; for "0101" and
            // "0111" at index 2 the result is true.
            try
            {
                if (strBits_Current[nIndexFromLeft] != strBits_Prev[nIndexFromLeft])
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
            }
            // Reached only when an exception was caught, for example a null string or an index
            // past the end of either string, and then the bits count as unchanged.
            return false;
        }

        /// <summary>
        /// Appends one line to a fixed text file, opening and closing the writer on each call; any
        /// write failure is ignored.
        /// </summary>
        public void LogDebugInfo(string str)
        {
            try
            {
                StreamWriter streamWriter = new StreamWriter("C:\\MarineIssue_1.txt", true);
                streamWriter.WriteLine(str);
                streamWriter.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes every table row and device or gateway entity for the serial number found in
        /// column 1 of lstDataRow[nIndexToUse], and passes back the removed entity's coordinates so
        /// the caller can reuse the position.
        /// </summary>
        private void DeleteOrphanDeviceDatarowAndEntity(List<DataRow> lstDataRow, int nIndexToUse, ref string orphanDeviceLocation)
        {
            try
            {
                // An index past the end of the list, or a null list, makes the method do nothing
                // and leaves orphanDeviceLocation as passed in.
                if (lstDataRow != null && lstDataRow.Count > nIndexToUse)
                {
                    string strSerialNumber = lstDataRow[nIndexToUse][1].ToString();
                    try
                    {
                        // Matches are collected first and removed afterwards, because removing
                        // rows while enumerating the row collection would throw.
                        List<DataRow> orphanDataRowsToDelete = new List<DataRow>();
                        foreach (DataRow dr in dtNetworkTopology.Rows)
                        {
                            // Leading zeros are stripped on both sides, so "00123" and "123" are
                            // treated as the same device.
                            if (dr[1].ToString().TrimStart(new char[] { '0' }) == strSerialNumber.TrimStart(new char[] { '0' }))
                            {
                                orphanDataRowsToDelete.Add(dr);
                            }
                        }

                        foreach (DataRow dr in orphanDataRowsToDelete)
                        {
                            dtNetworkTopology.Rows.Remove(dr);
                        }
                    }
                    catch { }

                    // Table rows are removed even if this entity part is skipped because the
                    // topology or its collection is null.
                    if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
                    {
                        List<Entity> orphanEntitiesToDelete = new List<Entity>();
                        foreach (Entity entity in entCurrentNetworkTopology.EntityCollection)
                        {
                            // Only device and gateway entities are candidates, so other entity
                            // types with the same serial are never removed.
                            if (entity.EntityTypeCode == DiagnosticsGlobal.nDeviceEntityTypeCode || entity.EntityTypeCode == DiagnosticsGlobal.nGatewayEntityTypeCode)
                            {
                                // The entity's serial is trimmed and stripped of leading zeros
                                // before being compared with the serial as read from the data row.
                                if (entity.GetPropertyValue("SerialNumber").Trim().TrimStart(new char[] { '0' }).Equals(strSerialNumber))
                                {
                                    orphanEntitiesToDelete.Add(entity);
                                }
                            }
                        }

                        foreach (Entity entity in orphanEntitiesToDelete)
                        {
                            // When several entities match, the coordinates of the last one removed
                            // are the ones passed back.
                            orphanDeviceLocation = entity.GetPropertyValue("Coordinates");
                            this.lstNetworkTopologyEntities.Remove(entity);
							// The entity is removed from the plugin's list and then from the scan
							// form through a method that handles the cross-thread call.
							WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(entity);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void OverwriteSLCIfSerialNumberMatches(List<DataRow> lstDataRow, int nIndexToUse)
        {
            try
            {
                // Every row whose column 1 matches after stripping leading zeros gets column 2
                // copied from the source row; other columns keep their current values.
                foreach (DataRow dr in dtNetworkTopology.Rows)
                {
                    if (dr[1].ToString().TrimStart(new char[] { '0' }) == lstDataRow[nIndexToUse][1].ToString().TrimStart(new char[] { '0' }))
                    {
                        try
                        {
                            // A failure on one row is caught here so the remaining matching rows
                            // are still updated.
                            dr[2] = lstDataRow[nIndexToUse][2];
                        }
                        catch { }
                    }
                }
            }
            catch
            {
            }
        }

        private void AddRowToDataTable(List<DataRow> lstDataRow, int nIndexToUse)
        {
            try
            {
                // The empty row is appended first and then filled column by column, so if a copy
                // throws, the partly filled row stays in the table.
                dtNetworkTopology.Rows.Add();
                // Every assignment targets the last row, the one just added; only the listed
                // columns are copied, the rest keep the table's defaults.
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][2] = lstDataRow[nIndexToUse][2];
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.NodeBatteryStatus] = lstDataRow[nIndexToUse][(int)DT_NwtColIndex.NodeBatteryStatus];
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.SlcPassThruBytes] = lstDataRow[nIndexToUse][(int)DT_NwtColIndex.SlcPassThruBytes];
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE103_ParentV4_1] = lstDataRow[nIndexToUse][(int)DT_NwtColIndex.ATTRIBUTE103_ParentV4_1];
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE104_ParentV4_2] = lstDataRow[nIndexToUse][(int)DT_NwtColIndex.ATTRIBUTE104_ParentV4_2];
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE291_PARENT1_V3] = lstDataRow[nIndexToUse][(int)DT_NwtColIndex.ATTRIBUTE291_PARENT1_V3];
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE292_PARENT2_V3] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.ATTRIBUTE292_PARENT2_V3]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE107_ChildParent1] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.ATTRIBUTE107_ChildParent1]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE108_ChildParent2] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.ATTRIBUTE108_ChildParent2]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE109_ChildParent3] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.ATTRIBUTE109_ChildParent3]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE110_ChildParent4] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.ATTRIBUTE110_ChildParent4]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE134_CkdPrntParent1] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.ATTRIBUTE134_CkdPrntParent1]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE135_CkdPrntParent2] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.ATTRIBUTE135_CkdPrntParent2]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE136_CkdPrntParent3] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.ATTRIBUTE136_CkdPrntParent3]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE137_CkdPrntParent4] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.ATTRIBUTE137_CkdPrntParent4]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtSerialNumber] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.NwtSerialNumber]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtMacAddress] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.NwtMacAddress]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtHwModelNum] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.NwtHwModelNum]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtHwRevNum] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.NwtHwRevNum]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtFwRevNum] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.NwtFwRevNum]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtNodeDlvry_Manufacturing_Code] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.NwtNodeDlvry_Manufacturing_Code]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtNodeDlvry_Location_ID] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.NwtNodeDlvry_Location_ID]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtNodeDlvry_Serial_No] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.NwtNodeDlvry_Serial_No]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.SLC_Station_ID] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.SLC_Station_ID]);
                // The DataRow indexer returns DBNull rather than null for a missing value, and
                // DBNull turns into an empty string, so both missing and empty RSSI values become
                // 0.
                if (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.RSSI] == null
                    || lstDataRow[nIndexToUse][(int)DT_NwtColIndex.RSSI].ToString().Equals(string.Empty))
                {
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.RSSI] = 0;
                }
                else
                {
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.RSSI] =
                        (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.RSSI]);
                }
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.AVBaseConfig1] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.AVBaseConfig1]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.AVBaseConfig2] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.AVBaseConfig2]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.AVBaseBatteryInfo] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.AVBaseBatteryInfo]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtConnectionType] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.NwtConnectionType]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtConnectedDeviceHpFN] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.NwtConnectedDeviceHpFN]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtConnectedDeviceTag] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.NwtConnectedDeviceTag]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtPlantID] = (lstDataRow[nIndexToUse][(int)DT_NwtColIndex.NwtPlantID]);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuild dtNetworkTopology with one row per serial number
        /// </summary>
        private void RefreshDataTable()
        {
            // This empty table is replaced by the one DefineTopologyTable creates through its out
            // parameter.
            DataTable dtNewTopology = new DataTable();
            DefineTopologyTable(out dtNewTopology);

            // Serials are collected in the order first seen, using exact comparison of column 1.
            List<string> lstSerialNumbers = new List<string>();
            if (dtNetworkTopology != null)
            {
                foreach (DataRow dr in dtNetworkTopology.Rows)
                {
                    string strSerialNumber = dr[1].ToString();
                    if (!lstSerialNumbers.Contains(strSerialNumber))
                    {
                        lstSerialNumbers.Add(strSerialNumber);
                    }
                }

                // For each serial only the first matching row is copied, then the break skips the
                // rest; rows A, B, A give a new table with the first A and then B.
                foreach (string strSerialNumber in lstSerialNumbers)
                {
                    foreach (DataRow dr in dtNetworkTopology.Rows)
                    {
                        if (dr[1].ToString() == strSerialNumber)
                        {
                            dtNewTopology.Rows.Add();
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.RSSI] = dr[(int)DT_NwtColIndex.RSSI];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.FWRevision] = dr[(int)DT_NwtColIndex.FWRevision];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.SlcPassThruBytes] = dr[(int)DT_NwtColIndex.SlcPassThruBytes];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.NodeBatteryStatus] = dr[(int)DT_NwtColIndex.NodeBatteryStatus];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE103_ParentV4_1] = dr[(int)DT_NwtColIndex.ATTRIBUTE103_ParentV4_1];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE104_ParentV4_2] = dr[(int)DT_NwtColIndex.ATTRIBUTE104_ParentV4_2];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE291_PARENT1_V3] = dr[(int)DT_NwtColIndex.ATTRIBUTE291_PARENT1_V3];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE292_PARENT2_V3] = dr[(int)DT_NwtColIndex.ATTRIBUTE292_PARENT2_V3];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE107_ChildParent1] = dr[(int)DT_NwtColIndex.ATTRIBUTE107_ChildParent1];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE108_ChildParent2] = dr[(int)DT_NwtColIndex.ATTRIBUTE108_ChildParent2];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE109_ChildParent3] = dr[(int)DT_NwtColIndex.ATTRIBUTE109_ChildParent3];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE110_ChildParent4] = dr[(int)DT_NwtColIndex.ATTRIBUTE110_ChildParent4];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE134_CkdPrntParent1] = dr[(int)DT_NwtColIndex.ATTRIBUTE134_CkdPrntParent1];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE135_CkdPrntParent2] = dr[(int)DT_NwtColIndex.ATTRIBUTE135_CkdPrntParent2];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE136_CkdPrntParent3] = dr[(int)DT_NwtColIndex.ATTRIBUTE136_CkdPrntParent3];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.ATTRIBUTE137_CkdPrntParent4] = dr[(int)DT_NwtColIndex.ATTRIBUTE137_CkdPrntParent4];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtSerialNumber] = dr[(int)DT_NwtColIndex.NwtSerialNumber];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtMacAddress] = dr[(int)DT_NwtColIndex.NwtMacAddress];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtHwModelNum] = dr[(int)DT_NwtColIndex.NwtHwModelNum];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtHwRevNum] = dr[(int)DT_NwtColIndex.NwtHwRevNum];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtFwRevNum] = dr[(int)DT_NwtColIndex.NwtFwRevNum];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtNodeDlvry_Manufacturing_Code] = dr[(int)DT_NwtColIndex.NwtNodeDlvry_Manufacturing_Code];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtNodeDlvry_Location_ID] = dr[(int)DT_NwtColIndex.NwtNodeDlvry_Location_ID];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.NwtNodeDlvry_Serial_No] = dr[(int)DT_NwtColIndex.NwtNodeDlvry_Serial_No];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.SLC_Station_ID] = dr[(int)DT_NwtColIndex.SLC_Station_ID];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.AVBaseBatteryInfo] = dr[(int)DT_NwtColIndex.AVBaseBatteryInfo];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.AVBaseConfig1] = dr[(int)DT_NwtColIndex.AVBaseConfig1];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][(int)DT_NwtColIndex.AVBaseConfig2] = dr[(int)DT_NwtColIndex.AVBaseConfig2];
                            dtNewTopology.Rows[dtNewTopology.Rows.Count - 1][2] = dr[2];
                            break;
                        }
                    }
                }
                // The old table is emptied before the field points to the new one, so any other
                // reference still holding the old table sees no rows.
                dtNetworkTopology.Rows.Clear();
            }
            // With a null table before the call, the field becomes the new, empty table.
            dtNetworkTopology = dtNewTopology;

            #region Collect the entities that are missing from dt

            // Gathers entities that have no row in the rebuilt table, plus those whose slot equals
            // MAX_NUMBER_OF_SLOT, which IsValidSlotNumber also treats as invalid.
            List<Entity> lstLastSeenEntitiesToBeDeleted = new List<Entity>();
            foreach (Entity entity in this.lstNetworkTopologyEntities)
            {
                // Leading zeros are removed so a slot of "0032" compares equal to the text of the
                // maximum slot value when that value is 32.
                string strSlotNumber = entity.GetPropertyValue("SlotNumber").Trim().TrimStart(new char[] { '0' });
                if (strSlotNumber == DiagnosticsGlobal.MAX_NUMBER_OF_SLOT.ToString())
                {
                    lstLastSeenEntitiesToBeDeleted.Add(entity); ;
                }
                else
                {
                    // An entity is added only when the last row is reached without a match; with
                    // an empty table the loop never runs and the entity is not added.
                    for (int dtIndex = 0; dtIndex < dtNetworkTopology.Rows.Count; dtIndex++)
                    {
                        // Both serials are trimmed and stripped of leading zeros before comparing.
                        if (entity.GetPropertyValue("SerialNumber").Trim().TrimStart(new char[] { '0' }) == dtNetworkTopology.Rows[dtIndex][1].ToString().TrimStart(new char[] { '0' }).Trim())
                        {
                            break;
                        }
                        if (dtIndex == dtNetworkTopology.Rows.Count - 1)
                        {
                            lstLastSeenEntitiesToBeDeleted.Add(entity);
                        }
                    }
                }
            }
            #endregion

            #region Get list of unclassified entities (list of entities not in current network topology)

            List<Entity> lstHouseKeepingEntities = new List<Entity>();
            List<Entity> lstUnclassifiedEntities = new List<Entity>();
            // Walks the topology's entity collection by index; only device and gateway entities
            // are considered.
            int iCnt = 0;
            while (iCnt < this.entCurrentNetworkTopology.EntityCollection.Count)
            {
                if (this.entCurrentNetworkTopology.EntityCollection[iCnt].EntityTypeCode == DiagnosticsGlobal.nDeviceEntityTypeCode || this.entCurrentNetworkTopology.EntityCollection[iCnt].EntityTypeCode == DiagnosticsGlobal.nGatewayEntityTypeCode)
                {
                    // The first entity with a given name goes into the housekeeping list; later
                    // entities with the same name are the duplicates checked below.
                    if (!lstHouseKeepingEntities.Exists(entity => entity.Name == entCurrentNetworkTopology.EntityCollection[iCnt].Name))
                    {
                        lstHouseKeepingEntities.Add(this.entCurrentNetworkTopology.EntityCollection[iCnt]);
                    }
                    else if (this.lstRemovedEntities != null)
                    {
                        // A duplicate name is listed as unclassified only if a removed-entities
                        // list exists and does not already hold an entity with that name.
                        if (!this.lstRemovedEntities.Exists(entity => entity.Name == entCurrentNetworkTopology.EntityCollection[iCnt].Name))
                        {
                            lstUnclassifiedEntities.Add(this.entCurrentNetworkTopology.EntityCollection[iCnt]);
                        }
                    }
                }
                iCnt++;
            }
            #endregion
        }

        /// <summary>
        /// List<byte> represents a list of events in which low and high bytes are at element 0 and 1 with Big Endian convention.
        /// Bytes are equivalent to 78 & 0B in the lstByt. 78 is low byte whereas 0B is high byte. 
        /// </summary>
        /// <param name="lstByt"></param>
        /// <returns></returns>
        private List<int> GetStateChangeDeviceSlots(List<byte> lstByt, int nNumberOfDevices, out List<int> lstInactiveSlots)
        {
            // Each entry in lstByt adds eight bits, and every bit maps to one slot: set bits go to
            // the returned list, clear bits to lstInactiveSlots.
            List<int> lstDeviceSlots = new List<int>();
            lstInactiveSlots = new List<int>();
            string strInputBits = string.Empty;
            foreach (byte b in lstByt)
            {
                if (b >= Math.Pow(2, 9))
                {
                    throw new Exception(PopupMessages____MOVED.EVENTS_DATA_ERROR);
                }
                // Bits are concatenated in list order with leading zeros, so 0x78 then 0x0B gives
                // "0111100000001011".
                strInputBits += Convert.ToString(b, 2).PadLeft(8, '0');
            }

            // The string is read from the right and the slot is Length - i, so the rightmost bit
            // is slot 1; for the example above the active slots are 1, 2, 4, 12, 13, 14 and 15,
            // and the other nine are inactive.
            for (int i = strInputBits.Length - 1; i >= 0; i--)
            {
                if (strInputBits[i] == '1')
                {
                    lstDeviceSlots.Add(strInputBits.Length - i);
                }
                else
                {
                    lstInactiveSlots.Add(strInputBits.Length - i);
                }
            }

            return lstDeviceSlots;
        }

        /// <summary>
        /// This will update the properties Parent1/2/3/4 with the new SerialNumber of the device for which identification has been done.
        /// </summary>
        /// <param name="strAddress">This is the SerialNumber entry in an entity corresponding to which the Parent1/2/3/4 properties will
        /// get update.</param>
        private void UpdateParentReferences(string strAddress, string strOldSerialNumber, string strNewSerialNumber)
        {
            // An empty address skips the update; the entity is looked up by exact serial number.
            if (strAddress != string.Empty)
            {
                Entity entity = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("SerialNumber") == strAddress);
                if (entity != null)
                {
                    // Only the first ChildAddress property equal to the old serial is replaced,
                    // checked in order 1 to 4; if none match, nothing changes.
                    if (entity.GetPropertyValue("ChildAddress1") == strOldSerialNumber)
                    {
                        entity.SetPropertyValue("ChildAddress1", strNewSerialNumber);

                        return;
                    }
                    else if (entity.GetPropertyValue("ChildAddress2") == strOldSerialNumber)
                    {
                        entity.SetPropertyValue("ChildAddress2", strNewSerialNumber);
                        return;
                    }
                    else if (entity.GetPropertyValue("ChildAddress3") == strOldSerialNumber)
                    {
                        entity.SetPropertyValue("ChildAddress3", strNewSerialNumber);
                        return;
                    }
                    else if (entity.GetPropertyValue("ChildAddress4") == strOldSerialNumber)
                    {
                        entity.SetPropertyValue("ChildAddress4", strNewSerialNumber);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// This will update the properties Child1/2/3/4 with the new SerialNumber of the device for which identification has been done.
        /// </summary>
        /// <param name="strAddress">This is the SerialNumber entry in an entity corresponding to which the Child1/2/3/4 properties will
        /// get update.</param>
        private void UpdateChildReferences(string strAddress, string strOldSerialNumber, string strNewSerialNumber)
        {
            // Same lookup as UpdateParentReferences, but it replaces the first matching
            // ParentAddress property.
            if (strAddress != string.Empty)
            {
                Entity entity = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("SerialNumber") == strAddress);
                if (entity != null)
                {
                    if (entity.GetPropertyValue("ParentAddress1") == strOldSerialNumber)
                    {
                        entity.SetPropertyValue("ParentAddress1", strNewSerialNumber);
                        return;
                    }
                    else if (entity.GetPropertyValue("ParentAddress2") == strOldSerialNumber)
                    {
                        entity.SetPropertyValue("ParentAddress2", strNewSerialNumber);
                        return;
                    }
                    else if (DiagnosticsGlobal.enumMeshNetworkType ==
                        MeshNetworkType.V3 &&
                        entity.GetPropertyValue("ParentAddress3") == strOldSerialNumber)
                    {
                        entity.SetPropertyValue("ParentAddress3", strNewSerialNumber);
                        return;
                    }
                }
            }
        }

        private bool IsAnOrphanDevice(string strSerialNumber)
        {
            // Devices without a slot number exists only for two reasons: Orphan Devices or Identity Mismatch
            // An Orphan Device has no link with the network but there exists an entity for it. Hence, a proper Serial Number can be found for the device
            // A device that exists in the network but doesn't have an open communications port is a Identity Mismatch....the serial number returned is 0000 in such case.

            if (strSerialNumber != null && !strSerialNumber.Equals(string.Empty))
            {
                // The first row whose NwtSerialNumber matches exactly decides the answer; a serial
                // not found in the table counts as not orphaned.
                for (int nIndex = 0; nIndex < dtNetworkTopology.Rows.Count; nIndex++)
                {
                    if (dtNetworkTopology.Rows[nIndex][(int)DT_NwtColIndex.NwtSerialNumber].ToString().Equals(strSerialNumber))
                    {
                        // DataRow cells are never null, so a missing slot shows up as DBNull,
                        // whose empty text is caught by the whitespace check below.
                        object objSlotNumber = dtNetworkTopology.Rows[nIndex][(int)DT_NwtColIndex.SLC_Station_ID];
                        if (objSlotNumber == null)
                        {
                            return true;
                        }
                        if (string.IsNullOrWhiteSpace(objSlotNumber.ToString()))
                        {
                            return true;
                        }
                        // A slot that is not an integer throws here, and nothing in this method
                        // catches it.
                        if (!IsValidSlotNumber(int.Parse(dtNetworkTopology.Rows[nIndex][(int)DT_NwtColIndex.SLC_Station_ID].ToString())))
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Valid slots lie strictly between 0 and MAX_NUMBER_OF_SLOT, so with a maximum of M the
        /// valid range is 1 to M-1.
        /// </summary>
        public bool IsValidSlotNumber(int slotNumber)
        {
            if (slotNumber <= 0)
            {
                return false;
            }
            else if (slotNumber >= DiagnosticsGlobal.MAX_NUMBER_OF_SLOT)
            {
                return false;
            }
            return true;
        }

        private void ShowRetrieveTopologyProgress()
        {
            try
            {
                // A new dialog is created on each call and stored in the field so
                // CloseRetrieveTopologyProgress can close it; OnRetriveTopologyCancel is wired as
                // its cancel action.
                retrieveTopologyProgressForm = new RetrieveForm(OnRetriveTopologyCancel);
                retrieveTopologyProgressForm.setString("Please wait while retrieving mesh...");
                retrieveTopologyProgressForm.SetCancelConfirmationString("Do you want to cancel mesh retrieving operation?");
                // ShowDialog blocks the calling thread until the dialog is closed, by cancel or by
                // CloseRetrieveTopologyProgress.
                retrieveTopologyProgressForm.ShowDialog();
            }
            catch
            { 
            }
        }

        private void CloseRetrieveTopologyProgress()
        {
            // Does nothing if the dialog was never created or is already hidden, so repeated calls
            // are harmless.
            if (retrieveTopologyProgressForm != null && retrieveTopologyProgressForm.Visible)
            {
                Action action = () => retrieveTopologyProgressForm.Close();
                // The close is run on the scan form's UI thread when called from another thread;
                // Invoke waits until the close has run.
                if (WirelessPlugin.WirelessPlugin.objScanForm.InvokeRequired)
                {
                    WirelessPlugin.WirelessPlugin.objScanForm.Invoke(action);
                }
                else
                {
                    action();
                }
            }
        }

        private void OnRetriveTopologyCancel()
        {
            // Both cancel flags are set before the dialog is closed, so code that continues after
            // ShowDialog returns already sees the cancelled state.
            WirelessPlugin.WirelessPlugin.m_objICommManager.UserCancelled = true;
            retrieveTopologyCancelled = true;
            CloseRetrieveTopologyProgress();
        }
        #endregion
    }
}
