/*
 * Turns network topology data into table updates and on-screen device visuals for the diagnostic
 * view. Parent-child links are written into the shared dtNetworkTopology rows. A link whose parent
 * row is missing can be kept in lstRelationsPool, and UpdateSerialNumbers copies each referenced
 * slot's serial number into the rows that point at it. Not-joined device entries in a topology
 * response byte array are counted and flattened into a comma-separated string through the index
 * fields of NetworkTopologyResponsePayloadIndices, whose per-device layout
 * GenerateNetworkTopologyResponsePayloadIndices assigns by mesh type. The other methods map device
 * types to image paths under the application's Images folder, give canvas entities a square or
 * circle backdrop (marshalling onto the scan form's thread where needed), and react to clicks on
 * or off a device.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView.Common;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.DiagnosticView;
//using DiagnosticView;
//using Simulation;
//using PlanningEditorInterfaces;
//using Model;


namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        /// <summary>
        /// Records a parent-child link in the topology table. It finds the first row whose column 0
        /// text equals the parent slot and puts the child slot and its RSSI into the first free
        /// pair of child columns: 19 to 22, paired with 23 to 26. Returns true when a matching
        /// parent row was found, even if that row had no free column. Returns false when no row
        /// matched, the table is null, or either slot is 127.
        /// </summary>
        private bool UpdateChildren(byte nParentSlot, byte nChildSlot, byte nRSSI, bool bNew)
        {
            // Either slot equal to 127 is rejected before any lookup, and nothing is pooled for it
            // even when bNew is set.
            if ((nParentSlot == 127) || (nChildSlot == 127))
            {
                return false;
            }

            bool retval = false; ;

            if (dtNetworkTopology != null)
            {
                // Slots are compared as text, so the byte 5 matches a cell whose ToString gives
                // "5"; each branch breaks, so only the first matching row is ever used.
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    if (dtNetworkTopology.Rows[i][0].ToString() == nParentSlot.ToString())
                    {
                        // A cell counts as free when its text is empty, and
                        // DBNull.Value.ToString() also returns an empty string, so DBNull cells
                        // are free too. Example: a parent row with columns 19 and 20 filled puts
                        // the child in 21 and its RSSI in 25.
                        if (dtNetworkTopology.Rows[i][19].ToString().Equals(string.Empty))
                        {
                            dtNetworkTopology.Rows[i][19] = nChildSlot;
                            dtNetworkTopology.Rows[i][23] = nRSSI;
                            retval = true;
                            break;
                        }
                        else if (dtNetworkTopology.Rows[i][20].ToString().Equals(string.Empty))
                        {
                            dtNetworkTopology.Rows[i][20] = nChildSlot;
                            dtNetworkTopology.Rows[i][24] = nRSSI;
                            retval = true;
                            break;
                        }
                        else if (dtNetworkTopology.Rows[i][21].ToString().Equals(string.Empty))
                        {
                            dtNetworkTopology.Rows[i][21] = nChildSlot;
                            dtNetworkTopology.Rows[i][25] = nRSSI;
                            retval = true;
                            break;
                        }
                        else if (dtNetworkTopology.Rows[i][22].ToString().Equals(string.Empty))
                        {
                            dtNetworkTopology.Rows[i][22] = nChildSlot;
                            dtNetworkTopology.Rows[i][26] = nRSSI;
                            retval = true;
                            break;
                        }
                        else
                        {
                            // All four child columns are taken, so the link is not stored, yet
                            // true is returned and the caller will not pool it. There is no check
                            // for a child already present, so the same child reported twice
                            // occupies two columns.
                            retval = true;
                            break;
                        }
                    }
                }
            }

            // A link whose parent row is not in the table is added to lstRelationsPool only when
            // bNew is set; otherwise it is not kept anywhere.
            if (bNew && !retval)
            {
                ParentChildRelationship temp;
                temp.nParentSlot = nParentSlot;
                temp.nChildSlot = nChildSlot;
                temp.nRSSI = nRSSI;

                lstRelationsPool.Add(temp);
            }
            return retval;
        }

        private bool ValidateAll()
        {
            return true;
        }

        /// <summary>
        /// Counts the leading not-joined entries in the response. Entries are checked in order 1 to
        /// 4, and counting stops at the first whose RSSI byte is 127, giving 0 to 4. Example: NJD1
        /// RSSI 40 and NJD2 RSSI 127 returns 1, whatever NJD3 and NJD4 hold. The array must reach
        /// NJD4_RSSI or indexing throws.
        /// </summary>
        private int GetNumberOfNotJoinedDevices(byte[] bytearr)
        {
            if (bytearr[NetworkTopologyResponsePayloadIndices.NJD1_RSSI] == 127)
            {
                return 0;
            }

            if (bytearr[NetworkTopologyResponsePayloadIndices.NJD2_RSSI] == 127)
            {
                return 1;
            }

            if (bytearr[NetworkTopologyResponsePayloadIndices.NJD3_RSSI] == 127)
            {
                return 2;
            }

            if (bytearr[NetworkTopologyResponsePayloadIndices.NJD4_RSSI] == 127)
            {
                return 3;
            }

            return 4;
        }

        /// <summary>
        /// Maps a not-joined entry position 0 to 3 to the index of the first of its four serial
        /// bytes; any other position gives -1.
        /// </summary>
        private int GetSerialNumberStartIndexOfNotJoinedDevice(int nNotJoinedDeviceIndex)
        {
            if (nNotJoinedDeviceIndex == 0)
            {
                return NetworkTopologyResponsePayloadIndices.NJD1_SERIAL_BYTE0;
            }

            if (nNotJoinedDeviceIndex == 1)
            {
                return NetworkTopologyResponsePayloadIndices.NJD2_SERIAL_BYTE0;
            }

            if (nNotJoinedDeviceIndex == 2)
            {
                return NetworkTopologyResponsePayloadIndices.NJD3_SERIAL_BYTE0;
            }

            if (nNotJoinedDeviceIndex == 3)
            {
                return NetworkTopologyResponsePayloadIndices.NJD4_SERIAL_BYTE0;
            }

            return -1;
        }

        /// <summary>
        /// Maps entry position 0 to 3 to that entry's RSSI byte index, and -1 outside that range.
        /// </summary>
        private int GetRSSIIndexOfNotJoinedDevice(int nNotJoinedDeviceIndex)
        {
            if (nNotJoinedDeviceIndex == 0)
            {
                return NetworkTopologyResponsePayloadIndices.NJD1_RSSI;
            }

            if (nNotJoinedDeviceIndex == 1)
            {
                return NetworkTopologyResponsePayloadIndices.NJD2_RSSI;
            }

            if (nNotJoinedDeviceIndex == 2)
            {
                return NetworkTopologyResponsePayloadIndices.NJD3_RSSI;
            }

            if (nNotJoinedDeviceIndex == 3)
            {
                return NetworkTopologyResponsePayloadIndices.NJD4_RSSI;
            }

            return -1;
        }

        /// <summary>
        /// Maps entry position 0 to 3 to that entry's device type byte index, and -1 outside that
        /// range.
        /// </summary>
        private int GetDeviceTypeIIndexOfNotJoinedDevice(int nNotJoinedDeviceIndex)
        {
            if (nNotJoinedDeviceIndex == 0)
            {
                return NetworkTopologyResponsePayloadIndices.NJD1_DEVICE_TYPE;
            }

            if (nNotJoinedDeviceIndex == 1)
            {
                return NetworkTopologyResponsePayloadIndices.NJD2_DEVICE_TYPE;
            }

            if (nNotJoinedDeviceIndex == 2)
            {
                return NetworkTopologyResponsePayloadIndices.NJD3_DEVICE_TYPE;
            }

            if (nNotJoinedDeviceIndex == 3)
            {
                return NetworkTopologyResponsePayloadIndices.NJD4_DEVICE_TYPE;
            }

            return -1;
        }

        /// <summary>
        /// Flattens the not-joined entries into "serial,type,rssi," groups, one per counted entry.
        /// Example: two entries give something like "S1,3,40,S2,5,60,". An array that is null, or
        /// not exactly NJD4_RSSI + 1 bytes long, yields an empty string.
        /// </summary>
        private string GetNotJoinedDevicesCommaSeparatedInfo(byte[] bytearr)
        {
            string notJoinedDevicesInfo = string.Empty;

            try
            {
                if ((bytearr != null) && (bytearr.Length == NetworkTopologyResponsePayloadIndices.NJD4_RSSI + 1))
                {
                    int numberOfNotJoinedDevices = GetNumberOfNotJoinedDevices(bytearr);

                    // The loop bound from GetNumberOfNotJoinedDevices is at most 4, so the index
                    // helpers below always get 0 to 3 and never return -1 here.
                    for (int i = 0; i < numberOfNotJoinedDevices; i++)
                    {
                        int nStartIndexOfSerialNumber = GetSerialNumberStartIndexOfNotJoinedDevice(i);

                        // The four serial bytes are copied in payload order before conversion. The
                        // display text comes from FormatDisplaySerialNumber applied to the
                        // converted integer's decimal string.
                        byte[] bytSerialbyte = new byte[4];

                        for (int j = 0; j < 4; j++)
                        {
                            bytSerialbyte[j] = bytearr[j + nStartIndexOfSerialNumber];
                        }

                        string strNotJoinedDeviceSerialNumber = FormatDisplaySerialNumber(CommonMethods.ConvertBytesArrayToInt____MOVED(bytSerialbyte).ToString());

                        byte notJoinedDeviceDeviceType = bytearr[GetDeviceTypeIIndexOfNotJoinedDevice(i)];

                        byte notJoinedDeviceRSSI = bytearr[GetRSSIIndexOfNotJoinedDevice(i)];

                        // Every group ends with a comma, including the last, so splitting the
                        // result on commas leaves an empty final field.
                        notJoinedDevicesInfo = notJoinedDevicesInfo + strNotJoinedDeviceSerialNumber + "," + notJoinedDeviceDeviceType.ToString() + "," + notJoinedDeviceRSSI.ToString() + ",";
                    }
                }
            }
            catch
            {
                // Any exception during parsing discards the entries already appended, so the
                // caller gets an empty string and never a partial list.
                notJoinedDevicesInfo = string.Empty;
            }
            return notJoinedDevicesInfo;
        }

        /// <summary>
        /// Returns column 1 of the first row whose column 0 text equals strSlotNumber, using
        /// ordinal string comparison. Returns an empty string when the table is null or no row
        /// matches, including when strSlotNumber is null.
        /// </summary>
        public string GetSerialNumberBySlotNumber(string strSlotNumber)
        {
            if (dtNetworkTopology != null)
            {
                if ((dtNetworkTopology.Rows != null))
                {
                    for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                    {
                        if (dtNetworkTopology.Rows[i][0] != null)
                        {
                            string strSlotStatus = dtNetworkTopology.Rows[i][0].ToString();

                            if (strSlotStatus.Equals(strSlotNumber))
                            {
                                return dtNetworkTopology.Rows[i][1].ToString();
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Fills the serial columns of each row from the slots it references. For every ordered
        /// pair of distinct rows i and j, when row i's slot in column 0 equals row j's column 5, 9,
        /// 13, 19, 20, 21 or 22, row i's column 1 is copied into row j's column 4, 8, 12, 15, 16,
        /// 17 or 18 respectively. The work grows with the square of the row count.
        /// </summary>
        public void UpdateSerialNumbers()
        {
            if (dtNetworkTopology != null)
            {
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    for (int j = 0; j < dtNetworkTopology.Rows.Count; j++)
                    {
                        // A row is never matched against itself, so a row naming its own slot does
                        // not receive its own serial.
                        if (i != j)
                        {
                            if (dtNetworkTopology.Rows[i][0].ToString().Equals(dtNetworkTopology.Rows[j][5].ToString()))
                            {
                                dtNetworkTopology.Rows[j][4] = dtNetworkTopology.Rows[i][1];
                            }

                            if (dtNetworkTopology.Rows[i][0].ToString().Equals(dtNetworkTopology.Rows[j][9].ToString()))
                            {
                                dtNetworkTopology.Rows[j][8] = dtNetworkTopology.Rows[i][1];
                            }

                            // The column 13 to column 12 pairing applies only on a ZIGBEE250 mesh;
                            // on other mesh types column 12 is left as it is.
                            if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.ZIGBEE250)
                            {
                                if (dtNetworkTopology.Rows[i][0].ToString().Equals(dtNetworkTopology.Rows[j][13].ToString()))
                                {
                                    dtNetworkTopology.Rows[j][12] = dtNetworkTopology.Rows[i][1];
                                }
                            }

                            if (dtNetworkTopology.Rows[i][0].ToString().Equals(dtNetworkTopology.Rows[j][19].ToString()))
                            {
                                dtNetworkTopology.Rows[j][15] = dtNetworkTopology.Rows[i][1];
                            }

                            if (dtNetworkTopology.Rows[i][0].ToString().Equals(dtNetworkTopology.Rows[j][20].ToString()))
                            {
                                dtNetworkTopology.Rows[j][16] = dtNetworkTopology.Rows[i][1];
                            }

                            if (dtNetworkTopology.Rows[i][0].ToString().Equals(dtNetworkTopology.Rows[j][21].ToString()))
                            {
                                dtNetworkTopology.Rows[j][17] = dtNetworkTopology.Rows[i][1];
                            }

                            if (dtNetworkTopology.Rows[i][0].ToString().Equals(dtNetworkTopology.Rows[j][22].ToString()))
                            {
                                dtNetworkTopology.Rows[j][18] = dtNetworkTopology.Rows[i][1];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns "Gray" when the RSSI equals nRSSIForDottedLines; every other value, through
        /// either remaining branch, returns "Green". The dotted-line test runs first, so it wins
        /// when a value would also pass the limit test.
        /// </summary>
        private string GetConnectionLineColorString(int nRSSI)
        {
            if (nRSSI == nRSSIForDottedLines)
            {
                return "Gray";
            }
            else if (nRSSI <= nRSSILimitForExcellentDevices)
            {
                return "Green";
            }
            else
            {
                return "Green";
            }
        }

        /// <summary>
        /// Assigns consecutive byte positions, starting at 0, to the per-device fields of a
        /// topology response. Without ZIGBEE250 the fields run from 0 to 21, with
        /// DEVICE_BATTERY_STATUS at 13 and AVBaseBattery at 14. With ZIGBEE250, PARENT3_SLOT and
        /// PARENT3_RSSI take 14 and 15 and every later field moves up by two, so AVBaseBattery is
        /// 16 and MUCurrSLCVersion is 23.
        /// </summary>
        public void GenerateNetworkTopologyResponsePayloadIndices(MeshNetworkType enumMeshNetworkType)
        {
            int nValue = -1;
            // Pre-incrementing from -1 makes the first field 0. The order of these assignments is
            // the layout itself, so inserting or moving a line shifts every field after it.
            NetworkTopologyResponsePayloadIndices.SLOT_NUMBER = (++nValue);
            NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE0 = (++nValue);
            NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE1 = (++nValue);
            NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE2 = (++nValue);
            NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE3 = (++nValue);
            NetworkTopologyResponsePayloadIndices.SLC_ADDRESS = (++nValue);
            NetworkTopologyResponsePayloadIndices.DEVICE_TYPE = (++nValue);
            NetworkTopologyResponsePayloadIndices.PARENT1_SLOT = (++nValue);
            NetworkTopologyResponsePayloadIndices.PARENT1_RSSI = (++nValue);
            NetworkTopologyResponsePayloadIndices.PARENT2_SLOT = (++nValue);
            NetworkTopologyResponsePayloadIndices.PARENT2_RSSI = (++nValue);
            NetworkTopologyResponsePayloadIndices.SOFTWARE_REVISION = (++nValue);
            NetworkTopologyResponsePayloadIndices.TROUBLE_STATUS = (++nValue);
            NetworkTopologyResponsePayloadIndices.DEVICE_BATTERY_STATUS = (++nValue);

            // On other mesh types the PARENT3 fields are not written here and keep whatever values
            // they already held.
            if (enumMeshNetworkType == MeshNetworkType.ZIGBEE250)
            {
                NetworkTopologyResponsePayloadIndices.PARENT3_SLOT = (++nValue);
                NetworkTopologyResponsePayloadIndices.PARENT3_RSSI = (++nValue);
            }

            NetworkTopologyResponsePayloadIndices.AVBaseBattery = (++nValue);
            NetworkTopologyResponsePayloadIndices.AVBaseConfig1 = (++nValue);
            NetworkTopologyResponsePayloadIndices.AVBaseConfig2 = (++nValue);
            NetworkTopologyResponsePayloadIndices.HWRevision = (++nValue);
            NetworkTopologyResponsePayloadIndices.MUSessionID = (++nValue);
            NetworkTopologyResponsePayloadIndices.MUUpdatingVersion = (++nValue);
            NetworkTopologyResponsePayloadIndices.MUCurrRFVersion = (++nValue);
            NetworkTopologyResponsePayloadIndices.MUCurrSLCVersion = (++nValue);
        }


        private bool VerifyGatewaySlotNumber()
        {
            return true;
        }

        /// <summary>
        /// Reads the marker text in column 34 of the given row and maps it to DeviceExistence by
        /// comparing it with the three marker strings in DiagnosticsGlobal. Null, empty or
        /// unmatched text gives NONE. Any exception, such as a row number outside the table or a
        /// null table, also gives NONE.
        /// </summary>
        private DeviceExistence GetDeviceExistence(int nRowNumber)
        {
            try
            {
                if (dtNetworkTopology.Rows[nRowNumber][34] != null)
                {
                    if (!dtNetworkTopology.Rows[nRowNumber][34].ToString().Equals(string.Empty))
                    {
                        if (dtNetworkTopology.Rows[nRowNumber][34].ToString().Equals(DiagnosticsGlobal.strNotRetrievedHenceAdded))
                        {
                            return DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED;
                        }
                        else if (dtNetworkTopology.Rows[nRowNumber][34].ToString().Equals(DiagnosticsGlobal.strNotPrecommissionedButFound))
                        {
                            return DeviceExistence.NOT_PRECOMMISSIONED_BUT_RETRIEVED;
                        }
                        else if (dtNetworkTopology.Rows[nRowNumber][34].ToString().Equals(DiagnosticsGlobal.strFoundInBoth))
                        {
                            return DeviceExistence.PRECOMMISSIONED_AND_RETRIEVED;
                        }
                    }
                }
            }
            catch
            {
            }
            return DeviceExistence.NONE;
        }

        /// <summary>
        /// Returns the plain image path from GetImagePath when strText is empty, and otherwise the
        /// result of WriteTextOnImage for that path and text. strText must not be null, since
        /// Equals is called on it.
        /// </summary>
        private string GetImagePathWithText(byte nDeviceType, string strText)
        {
            string strImagePath = GetImagePath(nDeviceType);

            if (strText.Equals(string.Empty))
            {
                return strImagePath;
            }

            return WriteTextOnImage(strImagePath, strText);
        }
        /// <summary>
        /// On first use, the image folder is set under the system temp path and created there. Note
        /// that bSetLocation is false on later calls, so the folder name and a backslash are
        /// appended only once.
        /// </summary>
        private void GetTempLocation()
        {
            // bSetLocation is captured before the location is assigned, so it is true only on the
            // call that finds the location empty.
            bool bSetLocation = DiagnosticsViewImagesLocation.strLocationOfFiles.Equals(string.Empty);

            if (DiagnosticsViewImagesLocation.strLocationOfFiles.Equals(string.Empty))
            {
                DiagnosticsViewImagesLocation.strLocationOfFiles = Path.GetTempPath();

                // The folder checked is Path.GetTempPath(), which ends in a separator, followed
                // directly by strFolderNameForFiles. A folder that already exists is reused and
                // still gets the suffix appended below.
                if (Directory.Exists(DiagnosticsViewImagesLocation.strLocationOfFiles + DiagnosticsViewImagesLocation.strFolderNameForFiles) == false)
                {
                    try
                    {
                        Directory.CreateDirectory(DiagnosticsViewImagesLocation.strLocationOfFiles + DiagnosticsViewImagesLocation.strFolderNameForFiles);
                    }
                    catch
                    {
                        // If the folder cannot be created, strLocationOfFiles keeps the bare temp
                        // path without the folder name. Because the location is no longer empty,
                        // later calls do not try again.
                        bSetLocation = false;
                    }
                }
            }
            if (bSetLocation)
            {
                DiagnosticsViewImagesLocation.strLocationOfFiles = DiagnosticsViewImagesLocation.strLocationOfFiles + DiagnosticsViewImagesLocation.strFolderNameForFiles + @"\";
            }
        }

        /// <summary>
        /// Builds a square of the given side at the origin, with a WhiteSmoke fill and a black 2
        /// unit outline. Disposing the DrawingContext at the end of the using block is what commits
        /// the rectangle into the DrawingGroup.
        /// </summary>
        private Drawing GetSquareDrawing(double side)
        {
            DrawingGroup result = new DrawingGroup();

            using (DrawingContext dc = result.Open())
            {
                dc.DrawRectangle(Brushes.WhiteSmoke, new System.Windows.Media.Pen(Brushes.Black, 2), new Rect(new System.Windows.Point(0, 0), new System.Windows.Size(side, side)));
            }
            return result;
        }

        /// <summary>
        /// Builds an ellipse with the same fill and outline. Its bounding rectangle starts at x 0
        /// and at y equal to width, so GetEllipseDrawing(50, 50) spans (0, 50) to (50, 100).
        /// </summary>
        private Drawing GetEllipseDrawing(double width, double height)
        {
            var result = new DrawingGroup();
            EllipseGeometry ellipseGeometry = new EllipseGeometry(new Rect(new System.Windows.Point(0, width), new System.Windows.Size(width, height)));


            using (DrawingContext dc = result.Open())
            {
                dc.DrawGeometry(Brushes.WhiteSmoke, new System.Windows.Media.Pen(Brushes.Black, 2), ellipseGeometry);
            }

            return result;
        }

        /// <summary>
        /// Sets an entity's image and its square or circle backdrop on the calling thread, with no
        /// marshalling; any error in the outer block is swallowed.
        /// </summary>
        private void GetImagePathForCirclesAndSquaresAndSetEntityAndDecorateCircleAndSquare(byte nDeviceType, bool bYellow, Entity ent)
        {
            try
            {
                // A device type of 255 is replaced by the entity's own "DeviceType" property when
                // that parses as a byte; otherwise 255 is kept and falls to the default shapes and
                // paths.
                if (nDeviceType == 255)
                {
                    try
                    {
                        nDeviceType = byte.Parse(ent.GetPropertyValue("DeviceType"));
                    }
                    catch { }
                }
                // An error while setting the image is ignored on its own, so the backdrop is still
                // drawn.
                try
                {
                    ent.SetPropertyValue("EntityImage", GetPath(nDeviceType, bYellow));
                }
                catch { }

                DrawingBrush drawingBrushCircle = new DrawingBrush();

                NodeType enumDeviceType = (NodeType)(nDeviceType);

                // Gateway, seaGateway, RDiag, Diag, Monitor, Pull, SYC, AVB and Relay get a 100
                // unit square. Every other value, including numbers that match no NodeType member,
                // gets a 50 by 50 circle.
                switch (enumDeviceType)
                {
                    case NodeType.Gateway:
                    case NodeType.seaGateway:
                    case NodeType.RDiag:
                    case NodeType.Diag:
                    case NodeType.Monitor:
                    case NodeType.Pull:
                    case NodeType.SYC:
                    case NodeType.AVB:
                    case NodeType.Relay:
                        {
                            drawingBrushCircle.Drawing = GetSquareDrawing(100);
                            break;
                        }
                    default:
                        {
                            drawingBrushCircle.Drawing = GetEllipseDrawing(50, 50);
                            break;
                        }
                }

                // Backdrop visibility is switched on before the brush is assigned, both through
                // the wireless plugin's canvas.
                WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetBackBrushDrawingVisibility(ent, true);

                WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetBackBrush(ent, drawingBrushCircle);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Public counterpart that takes no flag and always uses the NodeType overload of GetPath.
        /// That overload spells the SYC and AVB file names with a space ("Sync Module", "AV Base"),
        /// while the byte overload does not. The work is wrapped in an action so it can run on the
        /// scan form's thread.
        /// </summary>
        public void GetImagePathForCirclesAndSquaresAndSetEntityAndDecorateCircleAndSquare(byte nDeviceType, Entity ent)
        {
            NodeType enumDeviceType = (NodeType)(nDeviceType);

            Action action = new Action(() =>
                {
                    ent.SetPropertyValue("EntityImage", GetPath(enumDeviceType, true));

                    DrawingBrush drawingBrush = new DrawingBrush();

                    switch (enumDeviceType)
                    {
                        case NodeType.Gateway:
                        case NodeType.seaGateway:
                        case NodeType.RDiag:
                        case NodeType.Diag:
                        case NodeType.Monitor:
                        case NodeType.Pull:
                        case NodeType.SYC:
                        case NodeType.AVB:
                        case NodeType.Relay:
                            {
                                drawingBrush.Drawing = GetSquareDrawing(100);
                                break;
                            }
                        default:
                            {
                                drawingBrush.Drawing = GetEllipseDrawing(50, 50);
                                break;
                            }
                    }

                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetBackBrushDrawingVisibility(ent, true);

                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetBackBrush(ent, drawingBrush);
                }
            );

            // Control.Invoke runs the action synchronously on the thread owning objScanForm when
            // called from another thread; otherwise the action runs inline. Unlike the private
            // overload there is no catch, so failures reach the caller.
            if (WirelessPlugin.WirelessPlugin.objScanForm.InvokeRequired)
            {
                WirelessPlugin.WirelessPlugin.objScanForm.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Builds a canvas icon path from StartupPath, \Images\NAImages\, a base name, a size
        /// suffix and an extension. The suffix is "_" + strSmall, or "_" + strSmallest on the
        /// CREATE_MESH_NETWORK screen, and both gateway types drop it. Example: Photoheat on that
        /// screen gives ...\Photo_Heat_ followed by strSmallest and .png.
        /// </summary>
        private string GetPath(byte nDeviceType, bool bYellow)
        {
            bYellow = false;
            string strPath = System.Windows.Forms.Application.StartupPath;
            strPath = strPath + @"\Images\NAImages";

            String sImagePrefix = string.Empty;

            string strOnlyForMeshView = "_" + strSmall;

            if (WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK)
            {
                strOnlyForMeshView = "_" + strSmallest;
            }

            switch (((NodeType)(nDeviceType)))
            {
                case NodeType.Gateway:
                    {
                        strOnlyForMeshView = string.Empty;
                        return (strPath + @"\" + sImagePrefix + @"Gateway" + strOnlyForMeshView + ".png");
                    }
                case NodeType.seaGateway:
                    {
                        strOnlyForMeshView = string.Empty;
                        return (strPath + @"\" + sImagePrefix + @"Gateway" + strOnlyForMeshView + ".png");
                    }
                // Detector and HeatDetector both map to the Heat image.
                case NodeType.Detector:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Heat" + strOnlyForMeshView + ".png");
                    }
                case NodeType.MCP:
                    {
                        return (strPath + @"\" + sImagePrefix + @"MCP" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Sounder:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Sounder" + strOnlyForMeshView + ".png");
                    }
                case NodeType.SIRENTWO:
                    {
                        return (strPath + @"\" + sImagePrefix + @"SounderStrobe" + strOnlyForMeshView + ".png");
                    }
                // USBAdapter is the only case here that uses a .GIF extension.
                case NodeType.USBAdapter:
                    {
                        return (strPath + @"\" + sImagePrefix + @"USBAdapter" + strOnlyForMeshView + ".GIF");
                    }
                case NodeType.Diag:
                    {
                        return (strPath + @"\" + sImagePrefix + @"LCD_UI" + strOnlyForMeshView + ".png");
                    }
                case NodeType.RDiag:
                    {
                        return (strPath + @"\" + sImagePrefix + @"LCD_UI" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Acclimate:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Acclimate" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Photo:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Photo" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Photoheat:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Photo_Heat" + strOnlyForMeshView + ".png");
                    }
                case NodeType.HeatDetector:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Heat" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Monitor:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Monitor" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Pull:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Pull" + strOnlyForMeshView + ".png");
                    }
                case NodeType.SYC:
                    {
                        return (strPath + @"\" + sImagePrefix + @"SyncModule" + strOnlyForMeshView + ".png");
                    }
                case NodeType.AVB:
                    {
                        return (strPath + @"\" + sImagePrefix + @"AVBase" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Relay:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Relay" + strOnlyForMeshView + ".png");
                    }
                // Unmatched types get "reco" with neither a size suffix nor an extension.
                default:
                    {
                        return (strPath + @"\" + sImagePrefix + @"reco");
                    }
            }
        }


        /// <summary>
        /// Same mapping and suffix rules as the byte overload, except that the SYC and AVB file
        /// names contain a space.
        /// </summary>
        private string GetPath(NodeType deviceType, bool bYellow)
        {
            bYellow = false;
            string strPath = System.Windows.Forms.Application.StartupPath;
            strPath = strPath + @"\Images\NAImages";

            String sImagePrefix = string.Empty;

            string strOnlyForMeshView = "_" + strSmall;

            if (WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK)
            {
                strOnlyForMeshView = "_" + strSmallest;
            }

            switch (deviceType)
            {
                case NodeType.Gateway:
                    {
                        strOnlyForMeshView = string.Empty;
                        return (strPath + @"\" + sImagePrefix + @"Gateway" + strOnlyForMeshView + ".png");
                    }
                case NodeType.seaGateway:
                    {
                        strOnlyForMeshView = string.Empty;
                        return (strPath + @"\" + sImagePrefix + @"Gateway" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Detector:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Heat" + strOnlyForMeshView + ".png");
                    }
                case NodeType.MCP:
                    {
                        return (strPath + @"\" + sImagePrefix + @"MCP" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Sounder:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Sounder" + strOnlyForMeshView + ".png");
                    }
                case NodeType.SIRENTWO:
                    {
                        return (strPath + @"\" + sImagePrefix + @"SounderStrobe" + strOnlyForMeshView + ".png");
                    }
                case NodeType.USBAdapter:
                    {
                        return (strPath + @"\" + sImagePrefix + @"USBAdapter" + strOnlyForMeshView + ".GIF");
                    }
                case NodeType.Diag:
                    {
                        return (strPath + @"\" + sImagePrefix + @"LCD_UI" + strOnlyForMeshView + ".png");
                    }
                case NodeType.RDiag:
                    {
                        return (strPath + @"\" + sImagePrefix + @"LCD_UI" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Acclimate:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Acclimate" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Photo:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Photo" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Photoheat:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Photo_Heat" + strOnlyForMeshView + ".png");
                    }
                case NodeType.HeatDetector:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Heat" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Monitor:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Monitor" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Pull:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Pull" + strOnlyForMeshView + ".png");
                    }
                case NodeType.SYC:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Sync Module" + strOnlyForMeshView + ".png");
                    }
                case NodeType.AVB:
                    {
                        return (strPath + @"\" + sImagePrefix + @"AV Base" + strOnlyForMeshView + ".png");
                    }
                case NodeType.Relay:
                    {
                        return (strPath + @"\" + sImagePrefix + @"Relay" + strOnlyForMeshView + ".png");
                    }
                default:
                    {
                        return (strPath + @"\" + sImagePrefix + @"reco");
                    }
            }
        }

        /// <summary>
        /// Picks a status image for a device type under \Images\NAImages. It looks in the
        /// ClassGuidelinesNotMet subfolder when enumImageTypeOfCurrentDevice is
        /// CLASS_GUIDELINES_NOT_MET, so the result depends on that field at call time. Extensions
        /// vary by type (.GIF, .JPG, .bmp).
        /// </summary>
        private string GetImagePath(byte nDeviceType)
        {
            string strPath = System.Windows.Forms.Application.StartupPath;
            strPath = strPath + @"\Images\NAImages";

            if (enumImageTypeOfCurrentDevice == ImageType.CLASS_GUIDELINES_NOT_MET)
            {
                strPath = strPath + @"\ClassGuidelinesNotMet";
            }

            switch (((NodeType)(nDeviceType)))
            {
                case NodeType.Gateway:
                    {
                        return (strPath + "\\LRT.GIF");
                    }
                case NodeType.Detector:
                    {
                        return (strPath + "\\Detector.GIF");
                    }
                case NodeType.MCP:
                    {
                        return (strPath + "\\MCP.GIF");
                    }
                case NodeType.Sounder:
                    {
                        return (strPath + "\\Sounder.GIF");
                    }
                // SIRENTWO and USBAdapter both reuse Sounder.GIF.
                case NodeType.SIRENTWO:
                    {
                        return (strPath + "\\Sounder.GIF");
                    }
                case NodeType.USBAdapter:
                    {
                        return (strPath + "\\Sounder.GIF");
                    }
                case NodeType.BatteryPowered:
                    {
                        return (strPath + "\\Orphan.GIF");
                    }
                case NodeType.Other:
                    {
                        return (strPath + "\\New.GIF");
                    }
                case NodeType.Diag:
                    {
                        return (strPath + "\\LCD_UI.JPG");
                    }
                case NodeType.RDiag:
                    {
                        return (strPath + "\\LCD_UI.JPG");
                    }
                case NodeType.REP:
                    {
                        return (strPath + "\\Repeater.bmp");
                    }
                // seaGateway, which has no case here, and every other unlisted type fall through
                // to Unknown.GIF.
                default:
                    {
                        return (strPath + "\\Unknown.GIF");
                    }
            }
        }

        /// <summary>
        /// NodeType version with the same mapping and folder rule as the byte overload.
        /// </summary>
        public string GetImagePath(NodeType deviceType)
        {
            string strPath = System.Windows.Forms.Application.StartupPath;
            strPath = strPath + @"\Images\NAImages";

            if (enumImageTypeOfCurrentDevice == ImageType.CLASS_GUIDELINES_NOT_MET)
            {
                strPath = strPath + @"\ClassGuidelinesNotMet";
            }

            switch (deviceType)
            {
                case NodeType.Gateway:
                    {
                        return (strPath + "\\LRT.GIF");
                    }
                case NodeType.Detector:
                    {
                        return (strPath + "\\Detector.GIF");
                    }
                case NodeType.MCP:
                    {
                        return (strPath + "\\MCP.GIF");
                    }
                case NodeType.Sounder:
                    {
                        return (strPath + "\\Sounder.GIF");
                    }
                case NodeType.SIRENTWO:
                    {
                        return (strPath + "\\Sounder.GIF");
                    }
                case NodeType.USBAdapter:
                    {
                        return (strPath + "\\Sounder.GIF");
                    }
                case NodeType.BatteryPowered:
                    {
                        return (strPath + "\\Orphan.GIF");
                    }
                case NodeType.Other:
                    {
                        return (strPath + "\\New.GIF");
                    }
                case NodeType.Diag:
                    {
                        return (strPath + "\\LCD_UI.JPG");
                    }
                case NodeType.RDiag:
                    {
                        return (strPath + "\\LCD_UI.JPG");
                    }
                case NodeType.REP:
                    {
                        return (strPath + "\\Repeater.bmp");
                    }
                default:
                    {
                        return (strPath + "\\Unknown.GIF");
                    }
            }
        }


        /// <summary>
        /// Delegates to the byte overload, so these devices get the same image as any other device
        /// of their type, under the same folder rule.
        /// </summary>
        private string GetImagePathForNotPrecommissionedButRetrievedDevices(byte nDeviceType)
        {
            return (GetImagePath(nDeviceType));
        }


        /// <summary>
        /// Handles a click on the canvas. When the event carries no entity (a null list, an empty
        /// list or a null first entry), the selection is cleared, dotted lines are removed and then
        /// every connection line is grayed. Otherwise only the first entity is passed on. A null
        /// args matches neither branch and does nothing, and exceptions are swallowed.
        /// </summary>
        private void OnClickingADeviceOrOutside(EntityEventArgs args)
        {
            try
            {
                if ((args != null) && ((args.EntitiesOnEvent == null) || (args.EntitiesOnEvent.Count == 0) || (args.EntitiesOnEvent[0] == null)))
                {
                    m_objSelectedEntity = null;
                    RemoveAllDottedLines();
                    GrayOutAllConnectionLines();
                }
                else
                {
                    if ((args != null) && (args.EntitiesOnEvent != null) && (args.EntitiesOnEvent.Count > 0) && args.EntitiesOnEvent[0] != null)
                    {
                        HandleClickingWhenEntityIsNotNull(args.EntitiesOnEvent[0]);
                    }
                }

            }
            catch { }
        }
    }
}
