/*
 * Builds a sequence of network topology snapshots from retrieved history events, shows them in a
 * snapshot window, and fills the device properties panel for a single live device.
 * InitiateSnapshots drives the main flow. It creates the snapshots manager and has
 * GetSnapshotsData run the history retrieval dialog and turn each snapshot package into a
 * DataTable. It then appends a copy of the backed-up current topology and hands all the tables to
 * DisplayAndCaptureScreenshots, which draws each one on the canvas and captures it as a bitmap.
 * Those bitmaps stay in lstbmpsSnapshots, and SaveSnapshots later writes them out as JPEG files.
 * The shared dtNetworkTopology field is replaced as each snapshot table is built and is read by
 * GetMaxHopCount and GetDatatableForEvent. The remaining helpers decode raw event byte arrays (the
 * event type from the first byte, 5-byte serial numbers at fixed offsets) and map device-type
 * strings to numeric codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Drawing.Imaging;
using System.Linq;

using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer;

//using NotificationStateType = Honeywell.WirelessTool.WirelessPlugin.NotificationStateType;
//using NotificationInfoType = Honeywell.WirelessTool.WirelessPlugin.NotificationInfoType;
//using NetworkTopologyStatus = Honeywell.WirelessTool.WirelessPlugin.NetworkTopologyStatus;

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// This class file is the Plugin class for diagnostic plugin.
    /// It contains : Different functionalities furhter distributed in regions.
    /// </summary>
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {

        #region METHODS

        /// <summary>
        /// Properties for setting dsplyPropertiesValues.
        /// Retreive data from n/w topology table's each row that corresponds to Device nodes connected.
        /// </summary>
        private void UpdatePropertiesFormAndRelationshipsForLiveEvents(string strParam)
        {
            // Finds the first topology entity whose SlotNumber matches strParam, copies its fields
            // into dsplyPropertiesValues and pushes them to the detailed topology view. Any
            // exception is swallowed, which can leave dsplyPropertiesValues partly updated with
            // nothing pushed.
            try
            {
                foreach (Entity objEntity in lstNetworkTopologyEntities)
                {
                    // Leading zeros are stripped from both sides, so "007" matches "7". A slot of
                    // "0" trims to an empty string and so matches "00" or an empty strParam.
                    if (objEntity.GetPropertyValue("SlotNumber").TrimStart('0') == strParam.TrimStart('0'))
                    {
                        dsplyPropertiesValues.strSlotNumber = objEntity.GetPropertyValue("SlotNumber");
                        dsplyPropertiesValues.strSLCAddress = objEntity.GetPropertyValue("SLCAddress");
                        dsplyPropertiesValues.strMeshNetworkType = objEntity.GetPropertyValue("MeshNetworkType");
                        dsplyPropertiesValues.strDeviceCount = objEntity.GetPropertyValue("DeviceCount");

                        // Each of the four child links is copied only when its ChildSlot value is
                        // non-empty. Otherwise all three fields for that child are cleared, so
                        // values from a previously shown device are not left behind.
                        if (objEntity.GetPropertyValue("ChildSlot1") != string.Empty)
                        {
                            dsplyPropertiesValues.strChild1Address = objEntity.GetPropertyValue("ChildAddress1");
                            dsplyPropertiesValues.strChild1RSSI = objEntity.GetPropertyValue("ChildRSSI1");
                            dsplyPropertiesValues.strChild1Slot = objEntity.GetPropertyValue("ChildSlot1");
                        }
                        else
                        {
                            dsplyPropertiesValues.strChild1Address = string.Empty;
                            dsplyPropertiesValues.strChild1RSSI = string.Empty;
                            dsplyPropertiesValues.strChild1Slot = string.Empty;
                        }

                        if (objEntity.GetPropertyValue("ChildSlot2") != string.Empty)
                        {
                            dsplyPropertiesValues.strChild2Address = objEntity.GetPropertyValue("ChildAddress2");
                            dsplyPropertiesValues.strChild2RSSI = objEntity.GetPropertyValue("ChildRSSI2");
                            dsplyPropertiesValues.strChild2Slot = objEntity.GetPropertyValue("ChildSlot2");
                        }
                        else
                        {
                            dsplyPropertiesValues.strChild2Address = string.Empty;
                            dsplyPropertiesValues.strChild2RSSI = string.Empty;
                            dsplyPropertiesValues.strChild2Slot = string.Empty;
                        }

                        if (objEntity.GetPropertyValue("ChildSlot3") != string.Empty)
                        {
                            dsplyPropertiesValues.strChild3Address = objEntity.GetPropertyValue("ChildAddress3");
                            dsplyPropertiesValues.strChild3RSSI = objEntity.GetPropertyValue("ChildRSSI3");
                            dsplyPropertiesValues.strChild3Slot = objEntity.GetPropertyValue("ChildSlot3");
                        }
                        else
                        {
                            dsplyPropertiesValues.strChild3Address = string.Empty;
                            dsplyPropertiesValues.strChild3RSSI = string.Empty;
                            dsplyPropertiesValues.strChild3Slot = string.Empty;
                        }

                        if (objEntity.GetPropertyValue("ChildSlot4") != string.Empty)
                        {
                            dsplyPropertiesValues.strChild4Address = objEntity.GetPropertyValue("ChildAddress4");
                            dsplyPropertiesValues.strChild4RSSI = objEntity.GetPropertyValue("ChildRSSI4");
                            dsplyPropertiesValues.strChild4Slot = objEntity.GetPropertyValue("ChildSlot4");
                        }
                        else
                        {
                            dsplyPropertiesValues.strChild4Address = string.Empty;
                            dsplyPropertiesValues.strChild4RSSI = string.Empty;
                            dsplyPropertiesValues.strChild4Slot = string.Empty;
                        }

                        dsplyPropertiesValues.strDeviceType = objEntity.GetPropertyValue("DeviceType");
                        
                        // The hop count is not read from this entity; GetMaxHopCount derives it
                        // from the whole dtNetworkTopology table.
                        dsplyPropertiesValues.strMaxHopCount = GetMaxHopCount();


                        // A parent slot is shown only when it is non-empty and not the text "127".
                        // A slot of "127" is blanked the same way as an empty one.
                        if (objEntity.GetPropertyValue("ParentSlot1") != string.Empty)
                        {
                            if (objEntity.GetPropertyValue("ParentSlot1") != 127.ToString())
                            {
                                dsplyPropertiesValues.strParent1Address = objEntity.GetPropertyValue("ParentAddress1");
                                dsplyPropertiesValues.strParent1RSSI = objEntity.GetPropertyValue("ParentRSSI1");
                                dsplyPropertiesValues.strParent1Slot = objEntity.GetPropertyValue("ParentSlot1");
                            }
                            else
                            {
                                dsplyPropertiesValues.strParent1Address = string.Empty;
                                dsplyPropertiesValues.strParent1RSSI = string.Empty;
                                dsplyPropertiesValues.strParent1Slot = string.Empty;
                            }
                        }
                        else
                        {
                            dsplyPropertiesValues.strParent1Address = string.Empty;
                            dsplyPropertiesValues.strParent1RSSI = string.Empty;
                            dsplyPropertiesValues.strParent1Slot = string.Empty;
                        }

                        if (objEntity.GetPropertyValue("ParentSlot2") != string.Empty)
                        {
                            if (objEntity.GetPropertyValue("ParentSlot2") != 127.ToString())
                            {
                                dsplyPropertiesValues.strParent2Address = objEntity.GetPropertyValue("ParentAddress2");
                                dsplyPropertiesValues.strParent2RSSI = objEntity.GetPropertyValue("ParentRSSI2");
                                dsplyPropertiesValues.strParent2Slot = objEntity.GetPropertyValue("ParentSlot2");
                            }
                            else
                            {
                                dsplyPropertiesValues.strParent2Address = string.Empty;
                                dsplyPropertiesValues.strParent2RSSI = string.Empty;
                                dsplyPropertiesValues.strParent2Slot = string.Empty;
                            }
                        }
                        else
                        {
                            dsplyPropertiesValues.strParent2Address = string.Empty;
                            dsplyPropertiesValues.strParent2RSSI = string.Empty;
                            dsplyPropertiesValues.strParent2Slot = string.Empty;
                        }

                        // The third parent is handled only for S_SERIES mesh networks. For any
                        // other mesh type the Parent3 fields are not written here and keep
                        // whatever values they already held.
                        if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.S_SERIES)
                        {
                            if (objEntity.GetPropertyValue("ParentSlot3") != string.Empty)
                            {
                                if (objEntity.GetPropertyValue("ParentSlot3") != 127.ToString())
                                {
                                    dsplyPropertiesValues.strParent3Address = objEntity.GetPropertyValue("ParentAddress3");
                                    dsplyPropertiesValues.strParent3RSSI = objEntity.GetPropertyValue("ParentRSSI3");
                                    dsplyPropertiesValues.strParent3Slot = objEntity.GetPropertyValue("ParentSlot3");
                                }
                                else
                                {
                                    dsplyPropertiesValues.strParent3Address = string.Empty;
                                    dsplyPropertiesValues.strParent3RSSI = string.Empty;
                                    dsplyPropertiesValues.strParent3Slot = string.Empty;
                                }
                            }
                            else
                            {
                                dsplyPropertiesValues.strParent3Address = string.Empty;
                                dsplyPropertiesValues.strParent3RSSI = string.Empty;
                                dsplyPropertiesValues.strParent3Slot = string.Empty;
                            }
                        }

                        dsplyPropertiesValues.strNetworkID = objEntity.GetPropertyValue("NetworkID");
                        dsplyPropertiesValues.strSerialNumber = objEntity.GetPropertyValue("SerialNumber");
                        // The label is looked up by serial number through
                        // GetDeviceLabelForSerialNumber rather than read from the entity.
                        dsplyPropertiesValues.strDeviceLabel = GetDeviceLabelForSerialNumber(objEntity.GetPropertyValue("SerialNumber"));
                        dsplyPropertiesValues.strSLCAddress = objEntity.GetPropertyValue("SLCAddress");

                        // The gateway flag depends on the numeric DeviceType. Text that parses to
                        // 1 gives true, so "01" counts as well as "1"; any other number or
                        // non-numeric text leaves it false.
                        bool blIsGateway = false;
                        int nDeviceType = -1;
                        if (int.TryParse(objEntity.GetPropertyValue("DeviceType"), out nDeviceType)
                            && nDeviceType == 1)
                        {
                            blIsGateway = true;
                        }

                        // Every device shown here gets the precommissioned state, the same value
                        // GetDeviceState returns.
                        dsplyPropertiesValues.strDeviceState = ControlStrings.PRECOMMISSIONED_DEVICE_STATE;

                        // CopyCommonProperties runs before the push so the detailed view receives
                        // the merged values. The push is skipped when no detailed topology object
                        // exists, and the loop stops after the first matching entity either way.
                        CopyCommonProperties(ref dsplyPropertiesValues);
                        if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
                            WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.UpdateProperties(dsplyPropertiesValues, blIsGateway);
                        break;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Maps a device-type display string to its numeric node-type code by exact, case-sensitive
        /// comparison. The first matching branch wins, and null, empty or unrecognised text returns
        /// 0.
        /// </summary>
        private byte GetNodeTypeValueFromString(string strValue)
        {
            if (strValue != null && (!strValue.Equals(string.Empty)))
            {
                if (strValue.Equals(ControlStrings.DETECTOR))
                    return 2;
                if (strValue.Equals(ControlStrings.DORVEREX_DETECTOR))
                    return 7;
                else if (strValue.Equals(ControlStrings.GATEWAY))
                    return 70;
                else if (strValue.Equals(ControlStrings.OUTPUT))
                    return 102;
                else if (strValue.Equals(ControlStrings.SOUNDER))
                    return 103;
                else if (strValue.Equals(ControlStrings.Relay))
                    return 69;
                else if (strValue.Equals(ControlStrings.SOUNDER_STROBE))
                    return 4;
                else if (strValue.Equals(ControlStrings.STROBE))
                    return 6;
                else if (strValue.Equals(ControlStrings.USB_ADAPTER))
                    return 99;
                else if (strValue.Equals(ControlStrings.LCD_UI))
                    return 101;
                else if (strValue.Equals("LCD UI"))     //No need to double check, as some database is expecting LCD UI instead of LCD_UI. 261545.
                    return 101;
                else if (strValue.Equals(ControlStrings.REPEATER))
                    return 200;
                else if (strValue.Equals(ControlStrings.Acclimate))
                    return 76;
                else if (strValue.Equals(ControlStrings.Photo))
                    return 36;
                else if (strValue.Equals(ControlStrings.Photo_Heat))
                    return 66;
                else if (strValue.Equals(ControlStrings.Heat))
                    return 16;
                else if (strValue.Equals(ControlStrings.Monitor))
                    return 67;
                else if (strValue.Equals(ControlStrings.Pull))
                    return 123;
                else if (strValue.Equals(ControlStrings.SYNC_MODULE))
                    return 72;
                else if (strValue.Equals(ControlStrings.AV_BASE))
                    return 71;
            }
            // 0 is the fallback for every string not listed above.
            return 0x00;
        }

        /// <summary>
        /// Ignores strSlotNumber and always returns the precommissioned state.
        /// </summary>
        private string GetDeviceState(string strSlotNumber)
        {
            return ControlStrings.PRECOMMISSIONED_DEVICE_STATE;
        }

        /// <summary>
        /// To retrieve the max hop count.
        /// </summary>
        /// <returns></returns>
        private string GetMaxHopCount()
        {
            // Counts the rows of dtNetworkTopology whose NOT_IN_NETWORK_TOPOLOGY column equals
            // either strFoundInBoth or strNotPrecommissionedButFound. For example, three rows
            // holding found-in-both, not-precommissioned-but-found and some other value give "2".
            int maxHopCount = 0;
            try
            {
                // A null table, or one with no rows, yields "0".
                if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
                {
                    for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                    {
                        if (dtNetworkTopology.Rows[i][(int)NetworkTopologyColumnNumbers.NOT_IN_NETWORK_TOPOLOGY] != null)
                        {
                            if (dtNetworkTopology.Rows[i][(int)NetworkTopologyColumnNumbers.NOT_IN_NETWORK_TOPOLOGY].ToString().Equals(DiagnosticsGlobal.strFoundInBoth)
                                || dtNetworkTopology.Rows[i][(int)NetworkTopologyColumnNumbers.NOT_IN_NETWORK_TOPOLOGY].ToString().Equals(DiagnosticsGlobal.strNotPrecommissionedButFound))
                                maxHopCount++;
                        }
                    }
                }
            }
            catch { }
            // An exception part way through is swallowed, so the count reached up to that row is
            // returned.
            return maxHopCount.ToString();
        }
        /// <summary>
        /// To Display the Battery status.
        /// </summary>
        /// <param name="nValue"></param>
        /// <returns></returns>
        private string GetBatteryLifeString(byte nValue)
        {
            // 0xFF means no value and gives an empty string. Any other byte is shown as that
            // number followed by the months text, so 24 gives "24 " plus ControlStrings.MONTHS.
            if (nValue == 0xFF)
                return string.Empty;
            else return nValue.ToString() + " " + ControlStrings.MONTHS;
        }

        /// <summary>
        /// Method to format the strSerialNumber string, using DisplaySerialNumber
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string FormatDisplaySerialNumber(string str)
        {
            // Only forwards to FormatSerialNumber.
            return FormatSerialNumber(str);
        }

        /// <summary>
        /// 259878. To initiate the snapshot display.
        /// </summary>
        private void InitiateSnapshots()
        {
            // Runs the whole snapshot flow: it shows a downloading status, replaces any open
            // snapshot window, collects and captures the snapshot tables, then opens the window.
            // The finally block restores the READY status on every path, including the early
            // return.
            try
            {
                DisplayStatusMessage(ControlStrings.DOWNLOADING_SNAPSHOTS_DATA, enmMessgeType.Information);
                if (objfrmNetworkSnapshotMain != null &&
                    !objfrmNetworkSnapshotMain.IsDisposed)
                {
                    // The closing handler is detached first, so closing the old window from here
                    // does not run that window's own FormClosing logic. The window is then
                    // disposed before a new one is built.
                    objfrmNetworkSnapshotMain.FormClosing -= new FormClosingEventHandler(objfrmNetworkSnapshotMain.NetworkSnapshotMain_FormClosing);
                    objfrmNetworkSnapshotMain.Close();
                    objfrmNetworkSnapshotMain.Dispose();
                }

                // The manager must exist before GetSnapshotsData runs, because that method calls
                // its GetSnapshotsPackages.
                objNetworkSnapshotsManager = new NetworkSnapshotsManager();
                List<DataTable> lstdtSnapshots = GetSnapshotsData();

                // A null list means the dialog was not confirmed, fewer than two events came back,
                // or no packages were produced; each case shows the data error.
                if (lstdtSnapshots != null && lstdtSnapshots.Count > 0)
                {
                    objfrmNetworkSnapshotMain = new NetworkSnapshotMain();

                    // A copy of dtCurrentNetworkTopologyBackup is appended as the last table so
                    // DisplayAndCaptureScreenshots draws it with SnapshotSequence.LAST. Copying
                    // leaves the backup table itself untouched.
                    DataTable dtDuplicate = new DataTable();
                    dtDuplicate = dtCurrentNetworkTopologyBackup.Copy();
                    
                    lstdtSnapshots.Add(dtDuplicate );
                    objfrmNetworkSnapshotMain.SnapshotBitmaps = DisplayAndCaptureScreenshots(lstdtSnapshots);

                    // The bitmap and table for that appended current topology are removed again,
                    // leaving only the snapshots. For example, three snapshot tables plus the
                    // current one give four bitmaps, of which three are kept. A lone bitmap is not
                    // removed.
                    if (objfrmNetworkSnapshotMain.SnapshotBitmaps != null && objfrmNetworkSnapshotMain.SnapshotBitmaps.Count > 1)
                    {
                        objfrmNetworkSnapshotMain.SnapshotBitmaps.RemoveAt(objfrmNetworkSnapshotMain.SnapshotBitmaps.Count - 1);
                    }
                    if (lstdtSnapshots != null && lstdtSnapshots.Count > 1)
                    {
                        lstdtSnapshots.RemoveAt(lstdtSnapshots.Count - 1);
                    }
                    // A null bitmap list, which DisplayAndCaptureScreenshots returns when
                    // capturing fails, shows no window and no message.
                    if (objfrmNetworkSnapshotMain.SnapshotBitmaps != null)
                    {
                        // The window is attached as an MDI child and maximised before
                        // StartSnapshotDisplay. If that start fails, the error is shown and the
                        // form state stays unchanged.
                        m_objIMainFrame.SetMainFrameMDIChild(objfrmNetworkSnapshotMain);
                        objfrmNetworkSnapshotMain.WindowState = FormWindowState.Maximized;
                        if (!objfrmNetworkSnapshotMain.StartSnapshotDisplay())
                        {
                            DisplayMessageToUser____MOVED(PopupMessages____MOVED.SNAPSHOTS_DISPLAY_ERROR, DisplayMessageType____MOVED.ERROR);
                            return;
                        }
                        objfrmNetworkSnapshotMain.ShowInTaskbar = false;
                        objfrmNetworkSnapshotMain.Show();
                        // The form state becomes SNAPSHOT only after the window has been shown.
                        m_CurrentFormState = CurrentState.SNAPSHOT;
                    }
                }
                else
                {
                    DisplayMessageToUser____MOVED(PopupMessages____MOVED.SNAPSHOTS_DATA_ERROR, DisplayMessageType____MOVED.ERROR);
                }
            }
            catch
            {
                // Any exception in the flow is reported as the same data error as an empty result.
                DisplayMessageToUser____MOVED(PopupMessages____MOVED.SNAPSHOTS_DATA_ERROR, DisplayMessageType____MOVED.ERROR);
            }
            finally
            {
                DisplayStatusMessage(ControlStrings.READY, enmMessgeType.Information);
            }
        }

        /// <summary>
        /// 259878. To save all snapshots as jpegs.
        /// </summary>
        private void SaveSnapshots()
        {
            // Saves the bitmaps from the most recent capture. With none captured yet, the user is
            // told to retrieve snapshots first.
            if (lstbmpsSnapshots != null && lstbmpsSnapshots.Count > 0)
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.ShowNewFolderButton = true;
                // The dialog result is not checked. An empty SelectedPath skips saving without any
                // message.
                dlg.ShowDialog();

                if (dlg.SelectedPath != null && dlg.SelectedPath.Length > 0)
                {
                    bool blIsSaved = true;

                    // Files are named by list position (Snapshot0.Jpeg, Snapshot1.Jpeg and so on).
                    // Null entries are skipped but still use up their index.
                    for (int i = 0; i < lstbmpsSnapshots.Count; i++)
                    {
                        if (lstbmpsSnapshots[i] != null)
                        {
                            try
                            {
                                string strFilePath = System.IO.Path.Combine(dlg.SelectedPath, "Snapshot" + i.ToString() + ".Jpeg");
                                lstbmpsSnapshots[i].Save(strFilePath, ImageFormat.Jpeg);
                            }
                            catch
                            {
                                // One failed file does not stop the loop. The remaining bitmaps
                                // are still saved, and a single overall error is shown at the end.
                                blIsSaved = false;
                            }
                        }
                    }

                    if (blIsSaved)
                    {
                        DisplayMessageToUser____MOVED(PopupMessages____MOVED.SNAPSHOTS_SAVED, DisplayMessageType____MOVED.INFORMATION);
                    }
                    else
                    {
                        DisplayMessageToUser____MOVED(PopupMessages____MOVED.SNAPSHOTS_COULD_NOT_BE_SAVED, DisplayMessageType____MOVED.ERROR);
                    }
                }
            }
            else
            {
                DisplayMessageToUser____MOVED(PopupMessages____MOVED.SNAPSHOTS_RETRIEVE_FIRST_BEFORE_SAVING, DisplayMessageType____MOVED.ERROR);
            }
        }

        /// <summary>
        /// Renders each table on the canvas in turn and captures it, storing the bitmaps in the
        /// lstbmpsSnapshots field and returning that list. A null input or an exception returns
        /// null, and so does a capture that yields no image, which stops the loop at once.
        /// </summary>
        public List<Bitmap> DisplayAndCaptureScreenshots(List<DataTable> lstdtSnapshots)
        {
            lstbmpsSnapshots = new List<Bitmap>();
            try
            {
                if (null != lstdtSnapshots)
                {
                    for (int indexSnapshot = 0; indexSnapshot < lstdtSnapshots.Count; indexSnapshot++)
                    {
                        // Null tables are skipped, so bitmap positions can fall behind table
                        // positions; the capture index still follows the table position.
                        if (null != lstdtSnapshots[indexSnapshot])
                        {
                            // Every table but the last (the current topology) is drawn as a snapshot.
                            DisplaySnapshot(lstdtSnapshots[indexSnapshot], (indexSnapshot != (lstdtSnapshots.Count - 1) ? SnapshotSequence.OTHER : SnapshotSequence.LAST));

                            // The canvas is captured right after each DisplaySnapshot call and
                            // copied into a new Bitmap before the next table is drawn.
                            Image imgScreenshot = CaptureCanvasImage(indexSnapshot);
                            if (null != imgScreenshot)
                                lstbmpsSnapshots.Add(new Bitmap(imgScreenshot));
                            else
                                return null;
                        }
                    }
                }
                else
                    lstbmpsSnapshots = null;
            }
            catch (Exception)
            {
                lstbmpsSnapshots = null;
            }

            return lstbmpsSnapshots;
        }

        /// <summary>
        /// The canvas as the screenshot command saves it (a JPEG file), read back as an image; null
        /// when the canvas cannot be exported.
        /// </summary>
        private Image CaptureCanvasImage(int nIndex)
        {
            // The canvas is exported to a temporary JPEG named after the index, then read back.
            string strFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Snapshot" + nIndex.ToString() + ".Jpeg");
            if (!WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.ExportAsJpeg(new Uri(strFilePath)))
                return null;
            // The image is built from the file's bytes held in a MemoryStream, so it does not
            // depend on the temporary file staying open or unchanged.
            return Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(strFilePath)));
        }

        /// <summary>
        /// 259878. Added a functionality to retrieve all the network topology data from the toolbox.
        /// </summary>
        /// <returns></returns>
        private List<DataTable> GetSnapshotsData()
        {
            // Returns one table per snapshot package. It returns null when the retrieval dialog is
            // not confirmed, fewer than two events come back, or no packages are built.
            List<DataTable> lstdtSnapshots = null;
            // The form state is switched to HISTORY_EVENTS while the retrieval dialog runs and is
            // restored before returning on every path that does not throw.
            CurrentState enumCurrentFormState = m_CurrentFormState;
            m_CurrentFormState = CurrentState.HISTORY_EVENTS;
            RetrieveHistoryEvent frmRetrieveHistoryEvent = new RetrieveHistoryEvent(m_objCommMgr);
            // The dialog is told it is being reused for snapshots and is given the current node
            // before it is shown modally.
            frmRetrieveHistoryEvent.m_enumReuseRetrieveHistoryCode = ReuseRetrieveHistoryCode.SNAPSHOTS;
            //Set the current node.
            frmRetrieveHistoryEvent.nodeGlobal = nodeGlobal;
            if (frmRetrieveHistoryEvent.ShowDialog() == DialogResult.OK)
            {
                //Reset the packet object.
                m_objWirelessPacket = null;

                // The retrieved events are kept in m_objEventEntitiesList and grouped into
                // packages by the snapshots manager that InitiateSnapshots created.
                m_objEventEntitiesList = frmRetrieveHistoryEvent.m_objEventEntitiesList;
                if (m_objEventEntitiesList != null && m_objEventEntitiesList.Count > 1) //Atleast two events to display.
                {
                    List<SnapshotsPackage> lstSnapshotsPackages = objNetworkSnapshotsManager.GetSnapshotsPackages(m_objEventEntitiesList);

                    if (lstSnapshotsPackages != null && lstSnapshotsPackages.Count > 0)
                    {
                        // The backup below runs before the loop, because the loop replaces
                        // dtNetworkTopology for every package.
                        lstdtSnapshots = new List<DataTable>();

                        //Backup the current network topology package to be inserted at the end.
                        BackupCurrentNetworkTopology();
                        
                        //Iterate all packages into datatables.
                        for (int i = 0; i < lstSnapshotsPackages.Count; i++)
                        {
                            // The first package is passed dtNetworkTopology as its previous
                            // topology, and each later package the table built just before it.
                            // With three packages, the previous tables are dtNetworkTopology,
                            // table 0 and table 1.
                            lstdtSnapshots.Add(GetDatatableForSnapshotPackage (lstSnapshotsPackages[i],
                                                    (i == 0) ? dtNetworkTopology : lstdtSnapshots[i - 1]));
                        }
                    }
                }
            }

            m_CurrentFormState = enumCurrentFormState;
            return lstdtSnapshots;
        }

        /// <summary>
        /// The returned table is the one GetDatatableForTopologyPackets builds from the package's
        /// topology byte arrays. It is also left in the shared dtNetworkTopology field, which
        /// GetMaxHopCount and GetDatatableForEvent read.
        /// </summary>
        private DataTable GetDatatableForSnapshotPackage(SnapshotsPackage objSnapshotsPackage, DataTable dtPreviousTopology)
        {
            //First create a new datatable.
            dtNetworkTopology = new DataTable();

            //So, Previous table becomes immediate previous as it contains datatable but doesn't contain nodes.
            dtNetworkTopology = dtPreviousTopology.Copy();

            //Get the datatable for nodes if present.
            dtNetworkTopology = GetDatatableForTopologyPackets(objSnapshotsPackage.lstbytarrNetworkTopologies);

            return dtNetworkTopology;
        }

        /// <summary>
        /// Walks the package's events and swaps any event whose first byte is 7 with one two places
        /// later whose first byte is 255. For example, first bytes [7, 3, 255, 6] become [255, 3,
        /// 7, 6].
        /// </summary>
        private void ReorderSnapshotsPackage(ref SnapshotsPackage objSnapshotsPackage)
        {
            if (objSnapshotsPackage.lstbytarrEvents != null && objSnapshotsPackage.lstbytarrEvents.Count > 0)
            {
                for (int i = 0; i < objSnapshotsPackage.lstbytarrEvents.Count; i++)
                {
                    if (objSnapshotsPackage.lstbytarrEvents[i][0] == 7 &&
                        objSnapshotsPackage.lstbytarrEvents.Count > (i + 2) && objSnapshotsPackage.lstbytarrEvents[i + 2][0] == 255)
                    {
                        SwapEventsInsideSnapshotPackage(ref objSnapshotsPackage, i, i + 2);
                        // Together with the loop increment, this resumes three places on, after
                        // the swapped pair and the event between them.
                        i += 2; //Skip all two events.
                    }
                }
            }
        }

        /// <summary>
        /// Swaps two entries of the package's event list in place. Only nIndex2 is bounds-checked,
        /// so nIndex1 must be the smaller index.
        /// </summary>
        private void SwapEventsInsideSnapshotPackage(ref SnapshotsPackage objSnapshotsPackage, int nIndex1, int nIndex2)
        {
            if (objSnapshotsPackage.lstbytarrEvents != null && objSnapshotsPackage.lstbytarrEvents.Count > nIndex2)
            {
                byte[] bytearrTemp = objSnapshotsPackage.lstbytarrEvents[nIndex1];
                objSnapshotsPackage.lstbytarrEvents[nIndex1] = objSnapshotsPackage.lstbytarrEvents[nIndex2];
                objSnapshotsPackage.lstbytarrEvents[nIndex2] = bytearrTemp;
            }
        }

        /// <summary>
        /// Applies one raw event to the shared dtNetworkTopology field and returns that field. The
        /// guard checks dtImmediatePreviousTopology for rows and columns, but the edits go to
        /// dtNetworkTopology; if the guard fails, the field is returned unchanged.
        /// </summary>
        private DataTable GetDatatableForEvent(byte[] bytearrEvent, DataTable dtImmediatePreviousTopology)
        {
            if (bytearrEvent != null && bytearrEvent.Length > 0 &&
                dtImmediatePreviousTopology != null && dtImmediatePreviousTopology.Rows != null &&
                dtImmediatePreviousTopology.Rows.Count > 0 && dtImmediatePreviousTopology.Columns != null &&
                dtImmediatePreviousTopology.Columns.Count > 0)
            {
                // Event types without a case below, such as MODE_CHANGE, leave the table
                // untouched.
                SnapshotEventType enumSnapshotEventType = GetSnapshotEventType(bytearrEvent);
                byte[] bytearrSerialNumber;    //Will be reused for all events wherever it is needed.
                byte bytSlotNumber;
                switch (enumSnapshotEventType)
                {
                    case SnapshotEventType.DEVICE_FOUND:
                        // For a found device, the slot recorded for its serial number is looked
                        // up, and the device in that slot is removed unless the slot is 127.
                        bytearrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.DEVICE_FOUND, ParentLinkLossDevice.NA);
                        bytSlotNumber = GetSlotNumberFromSerialNumber(bytearrSerialNumber);
                        if (bytSlotNumber != 127)
                        {
                            //Remove the device from datatable as Slot number is already assigned to a different device.
                            RemoveDevice(bytSlotNumber, ref dtNetworkTopology);
                        }
                        break;
                    case SnapshotEventType.DEVICE_LOST:
                        bytearrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.DEVICE_LOST, ParentLinkLossDevice.NA);
                        // For a lost device, the slot is read directly from byte 6, right after
                        // the 5-byte serial at indexes 1 to 5. The device is added at that slot
                        // unless the slot is 127.
                        bytSlotNumber = bytearrEvent[6];
                        if (bytSlotNumber != 127)
                        {
                            AddDevice(bytearrSerialNumber, bytSlotNumber);
                        }
                        break;
                    case SnapshotEventType.PARENT_LINK_FAILED:
                        // Both link-failure events resolve a child slot and a parent slot from the
                        // event's two serials and connect them when neither slot is 127. Only the
                        // byte offsets differ, as set in GetSerialNumberBytes.
                        bytearrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.PARENT_LINK_FAILED, ParentLinkLossDevice.CHILD);
                        byte bytChildSlotNumber = GetSlotNumberFromSerialNumber(bytearrSerialNumber);
                        bytearrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.PARENT_LINK_FAILED, ParentLinkLossDevice.PARENT);
                        byte bytParentSlotNumber = GetSlotNumberFromSerialNumber(bytearrSerialNumber);
                        if (bytChildSlotNumber != 127 && bytParentSlotNumber != 127)
                        {
                            EstablishConnection(bytParentSlotNumber, bytChildSlotNumber);
                        }
                        break;
                    case SnapshotEventType.CHILD_LINK_FAILED:
                        bytearrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.CHILD_LINK_FAILED, ParentLinkLossDevice.CHILD);
                        bytChildSlotNumber = GetSlotNumberFromSerialNumber(bytearrSerialNumber);
                        bytearrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.CHILD_LINK_FAILED, ParentLinkLossDevice.PARENT);
                        bytParentSlotNumber = GetSlotNumberFromSerialNumber(bytearrSerialNumber);
                        if (bytChildSlotNumber != 127 && bytParentSlotNumber != 127)
                        {
                            EstablishConnection(bytParentSlotNumber, bytChildSlotNumber);
                        }
                        break;
                    case SnapshotEventType.SLOT_REALIGNMENT:
                        //Since slot realignment contains conflict information and isn't and event, it will be handled differently.
                        throw new Exception("This can't come here because slot realignment is handled specially..");
                    case SnapshotEventType.SLOT_REALLOCATION:
                        //Since slot reallocation contains conflict information and isn't and event, it will be handled differently.
                        throw new Exception("This can't come here because slot reallocation is handled specially..");
                    case SnapshotEventType.PARTIAL_LINK_RECOVERY:
                        // Partial link recovery breaks the parent-child connection instead, again
                        // only when neither slot is 127.
                        bytearrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.PARTIAL_LINK_RECOVERY, ParentLinkLossDevice.CHILD);
                        bytChildSlotNumber = GetSlotNumberFromSerialNumber(bytearrSerialNumber);
                        bytearrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.PARTIAL_LINK_RECOVERY, ParentLinkLossDevice.PARENT);
                        bytParentSlotNumber = GetSlotNumberFromSerialNumber(bytearrSerialNumber);

                        if (bytChildSlotNumber != 127 && bytParentSlotNumber != 127)
                        {
                            BreakConnection(bytParentSlotNumber, bytChildSlotNumber);
                        }
                        break;
                    case SnapshotEventType.NONE:
                        // An unrecognised first byte gives NONE, which throws.
                        throw new Exception("Invalid event type..");
                }
            }
            return dtNetworkTopology;
        }

        /// <summary>
        /// Copies one device's 5 serial-number bytes out of an event. The offset depends on the
        /// event type and on whether the child or the parent serial is wanted. A null array, or one
        /// too short for that offset, returns null.
        /// </summary>
        private byte[] GetSerialNumberBytes(byte[] bytearr, SnapshotEventType enumSnapshotEventType, ParentLinkLossDevice enumParentLinkLossDevice)
        {
            if (bytearr != null)
            {
                // Offsets: lost and found events use 1. Parent-link-failed has the child at 1 and
                // the parent at 6, while child-link-failed has the parent at 1 and the child at 6.
                // Partial recovery has the child at 1 and the parent at 7, and
                // ONLY_SERIAL_NUMBER_BYTES reads from 0.
                int nStartIndex = -1;
                if (enumSnapshotEventType == SnapshotEventType.DEVICE_LOST)
                {
                    nStartIndex = 1;
                }
                else if (enumSnapshotEventType == SnapshotEventType.DEVICE_FOUND)
                {
                    nStartIndex = 1;
                }
                else if (enumSnapshotEventType == SnapshotEventType.PARENT_LINK_FAILED)
                {
                    if (enumParentLinkLossDevice == ParentLinkLossDevice.CHILD)
                    {
                        nStartIndex = 1;
                    }
                    else if (enumParentLinkLossDevice == ParentLinkLossDevice.PARENT)
                    {
                        nStartIndex = 6;
                    }
                }
                else if (enumSnapshotEventType == SnapshotEventType.CHILD_LINK_FAILED)
                {
                    if (enumParentLinkLossDevice == ParentLinkLossDevice.CHILD)
                    {
                        nStartIndex = 6;
                    }
                    else if (enumParentLinkLossDevice == ParentLinkLossDevice.PARENT)
                    {
                        nStartIndex = 1;
                    }
                }
                else if (enumSnapshotEventType == SnapshotEventType.PARTIAL_LINK_RECOVERY)
                {
                    if (enumParentLinkLossDevice == ParentLinkLossDevice.CHILD)
                    {
                        nStartIndex = 1;
                    }
                    else if (enumParentLinkLossDevice == ParentLinkLossDevice.PARENT)
                    {
                        nStartIndex = 7;
                    }
                }
                else if (enumSnapshotEventType == SnapshotEventType.ONLY_SERIAL_NUMBER_BYTES)
                {
                    nStartIndex = 0;
                }

                // For example, a partial-recovery parent serial needs at least 12 bytes and is
                // taken from indexes 7 to 11, so an 11-byte event returns null.
                if (bytearr.Length >= (nStartIndex + 5))    //Serial number has 5 bytes.
                {
                    byte[] bytarr = new byte[5];
                    for (int i = 0; i < 5; i++)
                    {
                        bytarr[i] = bytearr[i + nStartIndex];
                    }
                    return bytarr;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps the first byte of an event to its type: 3 found, 255 lost, 5 mode change, 6 parent
        /// link failed, 7 child link failed, 13 slot realignment, 19 slot reallocation, 25 partial
        /// link recovery.
        /// </summary>
        private SnapshotEventType GetSnapshotEventType(byte[] bytearrEvent)
        {
            int nIndex = 0; //Event type starts at index 0.
            if (bytearrEvent != null && bytearrEvent.Length > nIndex)
            {
                if (bytearrEvent[nIndex] == 3)
                    return SnapshotEventType.DEVICE_FOUND;
                else if (bytearrEvent[nIndex] == 255)
                    return SnapshotEventType.DEVICE_LOST;
                else if (bytearrEvent[nIndex] == 5)
                    return SnapshotEventType.MODE_CHANGE;
                else if (bytearrEvent[nIndex] == 6)
                    return SnapshotEventType.PARENT_LINK_FAILED;
                else if (bytearrEvent[nIndex] == 7)
                    return SnapshotEventType.CHILD_LINK_FAILED;
                else if (bytearrEvent[nIndex] == 13)
                    return SnapshotEventType.SLOT_REALIGNMENT;
                else if (bytearrEvent[nIndex] == 19)
                    return SnapshotEventType.SLOT_REALLOCATION;
                else if (bytearrEvent[nIndex] == 25)
                    return SnapshotEventType.PARTIAL_LINK_RECOVERY;
            }
            // A null or empty array, or any unlisted first byte, gives NONE, which
            // GetDatatableForEvent rejects with an exception.
            return SnapshotEventType.NONE;
        }
        #endregion
    }
}
