// In this build only the members that DiagnosticView lacks are compiled from this file; the others repeat DiagnosticView members or cannot compile here (README), and stay out under #if DIAGNOSTICVIEW_EARLIER.
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;

using Honeywell.WirelessTool.WirelessInterfaces;
using Excel = Microsoft.Office.Interop.Excel;

using ToolFramework;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region "Private functions"

#if DIAGNOSTICVIEW_EARLIER
        /// <summary>
        /// Add rectangular strip to given image and returns new image file path
        /// </summary>
        /// <param name="strFilePath">File path of the image to which strip must be added</param>
        /// <returns>File path of the newly created image</returns>
        private string AddRectangularStrip (string strFilePath)
        {
            // The strip height nStrapHeight is added under the source image, so a 64x64 icon with
            // a 20-pixel strip becomes 64x84.
            Bitmap objBitmap = new Bitmap(strFilePath);
            int nWidth = objBitmap.Width;
            int nHeight = nStrapHeight + objBitmap.Height;

            // The new bitmap takes its default pixel format, so pixels keep their colour but not
            // the format of the source file.
            Bitmap objNewBitmap = new Bitmap(nWidth, nHeight);

            //Add bitmaps
            for(int i = 0; i < objBitmap.Width; i++)
            {
                for(int j = 0; j < objBitmap.Height; j++)
                {
                    // The image is copied pixel by pixel into the top of the larger canvas, so the
                    // source keeps its position at (0,0).
                    objNewBitmap.SetPixel(i, j, objBitmap.GetPixel(i, j));
                }
            }

            //Draw rectangular area below
            for(int i = 0; i < nWidth; i++)
            {
                // Only the rows below the source height are filled, so the strip runs from
                // objBitmap.Height up to nHeight - 1 over the full width.
                for(int j = objBitmap.Height; j < nHeight; j++)
                {
                    objNewBitmap.SetPixel(i, j, Color.White);
                }
            }

            // The counter is bumped before building the name, so each call writes a new file, e.g.
            // index 4 gives "GeneratedImage5.jpg".
            nImageFileIndex = nImageFileIndex + 1;
            string strNewFilePath = "GeneratedImage" + nImageFileIndex.ToString() + ".jpg";
            // The name ends in ".jpg", so System.Drawing picks JPEG from the extension and the
            // white strip goes through lossy compression. The save fails if strTempLocation does
            // not point to a writable folder.
            objNewBitmap.Save(DiagnosticsViewImagesLocation.strTempLocation + strNewFilePath);

            // The full path is returned so the caller can load the padded image straight away.
            return (DiagnosticsViewImagesLocation.strTempLocation + strNewFilePath);
        }

        /// <summary>
        /// Creates an image with text
        /// </summary>
        /// <param name="strFilePath">File path of the actual image</param>
        /// <param name="strText">Text to be drawn</param>
        /// <returns>File path of the newly created image</returns>
        private string WriteTextOnImage (string strFilePath, string strText)
        {
            // The strip is added first, so the text gets an empty white band to sit in instead of
            // drawing over the icon.
            strFilePath = AddRectangularStrip(strFilePath);

            Bitmap objBitmap = new Bitmap(strFilePath);

            // The Graphics object draws onto objBitmap in memory; the file read from strFilePath
            // is not changed by the drawing.
            Graphics objGraphics = System.Drawing.Graphics.FromImage(objBitmap);
            objGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The text starts at the top-left of the strip. Text wider than the image or taller
            // than nStrapHeight is clipped at the bitmap edge.
            objGraphics.DrawString(
                                strText,
                                new Font("Arial", 10, FontStyle.Bold), //10 point (font size) Sans Serif (Arial) font in Bold
                                SystemBrushes.WindowText,  //use the color of the text of a window as the drawing color
                                new Point(0, objBitmap.Height - nStrapHeight)
                                );

            // A second index is used, so one labelled image uses two numbers: the padded copy and
            // the final file.
            nImageFileIndex = nImageFileIndex + 1;
            string strNewFilePath = "GeneratedImage" + nImageFileIndex.ToString() + ".jpg";

            // An existing file with this name is replaced by the text just drawn.
            if (System.IO.File.Exists(DiagnosticsViewImagesLocation.strTempLocation + strNewFilePath))
            {
                System.IO.File.Delete(DiagnosticsViewImagesLocation.strTempLocation + strNewFilePath);
            }
            objBitmap.Save(DiagnosticsViewImagesLocation.strTempLocation + strNewFilePath);

            return (DiagnosticsViewImagesLocation.strTempLocation + strNewFilePath);
        }

        /// <summary>
        /// Returns image path with/without text on it
        /// </summary>
        /// <param name="nDeviceType">Device type</param>
        /// <param name="strText">Text to be drawn on the image</param>
        /// <returns>New image path</returns>
        private string GetImagePathWithText (byte nDeviceType, string strText)
        {
            //Get image path
            string strImagePath = GetImagePath (nDeviceType);

            //If not text to be drawn, directly return
            if (strText.Equals (string.Empty))
            {
                // An empty label returns the shared icon path unchanged, so no temp file is made.
                // A null strText throws here.
                return strImagePath;
            }

            // Every non-empty label writes two new files to the temp folder.
            return WriteTextOnImage (strImagePath, strText);
        }

        /// <summary>
        /// Stores the Windows temp path in a variable to keep control
        /// </summary>
        private void GetTempLocation ()
        {
            // This stays true when the folder already exists or the location was already set, so
            // the suffix is added in both cases.
            bool bFolderExists = true;
            //Get Windows TEMP folder path, to generate Images on run-time
            if (DiagnosticsViewImagesLocation.strTempLocation.Equals (string.Empty))
            {
                // The location is filled in only once while it is empty. GetTempPath returns a
                // path that ends with a separator, so the folder name can be added directly.
                DiagnosticsViewImagesLocation.strTempLocation = System.IO.Path.GetTempPath ();

                if (!Directory.Exists(DiagnosticsViewImagesLocation.strTempLocation + DiagnosticsViewImagesLocation.strTempFolderName))
                {
                    try
                    {
                        Directory.CreateDirectory(DiagnosticsViewImagesLocation.strTempLocation + DiagnosticsViewImagesLocation.strTempFolderName);
                    }
                    catch
                    {
                        // If the folder cannot be created, strTempLocation stays at the bare temp
                        // path and images are written there instead.
                        bFolderExists = false;
                    }
                }
            }

            // This also runs when strTempLocation was already set by an earlier call, so each call
            // adds the folder name again. The first call leaves "...\Temp\<folder>\".
            if (bFolderExists)
                DiagnosticsViewImagesLocation.strTempLocation = DiagnosticsViewImagesLocation.strTempLocation + DiagnosticsViewImagesLocation.strTempFolderName
                                                                + @"\";
        }

        /// <summary>
        /// Returns image path for the given device type
        /// </summary>
        /// <param name="nDeviceType">Device type</param>
        /// <returns>Image's path</returns>
        private string GetImagePath (byte nDeviceType)
        {
            // The path is relative, so it resolves against the process working directory, not the
            // plugin folder.
            string strIcoTypeFolder = "Images\\NAImages";
            //If image type is white along with yellow circle, then point to the folder with such set of images
            if (this.enumImageTypeOfCurrentDevice == ImageType.CLASS_GUIDELINES_NOT_MET)
                strIcoTypeFolder = strIcoTypeFolder + @"\ClassGuidelinesNotMet";

            // The image set depends on both the node type and the current image type. SB9, SOUNDER
            // and SPECIAL share the sounder icon, and any unlisted value falls back to
            // Unknown.GIF.
            if (nDeviceType == (byte) NodeType.LRT)                     //Normal LRT
                return strIcoTypeFolder + @"\LRT.GIF";
            else if (nDeviceType == (byte) NodeType.DETECTOR)           //Detector
                return strIcoTypeFolder + @"\Detector.GIF";
            else if (nDeviceType == (byte) NodeType.CALL_POINT)           //Call Point
                return strIcoTypeFolder + @"\MCP.GIF";
            else if (nDeviceType == (byte)NodeType.SB9)                   //SB9
                return strIcoTypeFolder + @"\Sounder.GIF";
            else if (nDeviceType == (byte) NodeType.SOUNDER)          //SB10
                return strIcoTypeFolder + @"\Sounder.GIF";
            else if (nDeviceType == (byte) NodeType.SPECIAL)             //Special
                return strIcoTypeFolder + @"\Sounder.GIF";
            else if (nDeviceType == (byte) NodeType.ORPHAN)             //Orphan
                return strIcoTypeFolder + @"\Orphan.GIF";
            else if (nDeviceType == (byte) NodeType.NEW)                //New
                return strIcoTypeFolder + @"\New.GIF";
            else if (nDeviceType == (byte) NodeType.LCD_UI)             //UI
                return strIcoTypeFolder + @"\LCD_UI.JPG";
            else if (nDeviceType == (byte) NodeType.REPEATER)           //Repeater
                return strIcoTypeFolder + @"\Repeater.bmp";
            else                                                        //Unknown
                return strIcoTypeFolder + @"\Unknown.GIF";
        }

        /// <summary>
        /// Gets image path for orphan found in network but NOT pre-commissioned
        /// </summary>
        /// <param name="nDeviceType">Device type</param>
        private string GetImagePathForNotPrecommissionedButRetrievedDevices (byte nDeviceType)
        {
            // This uses the same lookup as GetImagePath, so these devices differ only through
            // enumImageTypeOfCurrentDevice.
            return GetImagePath (nDeviceType);
        }

        /// <summary>
        /// This function will enable/disable the planning editor. Used specifically when entities are to be drawn on TreeView/MyDevice List
        /// </summary>
        /// <param name="enumEnableOrDisablePlanningEditor">State of the planning editor</param>
        private void EnableDisablePlanningEditor (EnableOrDisablePlanningEditor enumEnableOrDisablePlanningEditor)
        {
            // All failures are swallowed, so a failed freeze or unfreeze leaves the editor in
            // whatever state it was in.
            try
            {
                //Disable entities on planning editor
                if (m_objIMainFrame != null)
                {
                    if (objIDocumMgr == null)
                    {
                        // The document manager and the editor are cached after the first
                        // successful lookup, so later calls keep using the first active window.
                        objIDocumMgr = m_objIMainFrame.GetIDocumentMgr ();
                    }

                    if (objIDocumMgr != null)
                    {
                        if (objIPlanEditor == null)
                            objIPlanEditor = (IPlanMonEditor) objIDocumMgr.GetActiveWindow ();

                        if (objIPlanEditor != null)
                        {
                            // Any value other than DISABLE or ENABLE does nothing.
                            if (enumEnableOrDisablePlanningEditor == EnableOrDisablePlanningEditor.DISABLE)
                                objIPlanEditor.FreezeEditor ();
                            else if (enumEnableOrDisablePlanningEditor == EnableOrDisablePlanningEditor.ENABLE)
                                objIPlanEditor.UnFreezeEditor ();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Validates the gateway slot number. If gateway slot number does not exist, connections cannot be drawn
        /// </summary>
        /// <returns>Gateway slot number exists/not</returns>
        private bool VerifyGatewaySlotNumber ()
        {
            // A null or empty table counts as "no gateway".
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count > 0)
            {
                //Go through the datatable and see if gateway is included
                bool bFlag = false;
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    // The gateway is the row whose slot in column 0 equals NETWORK_CAPACITY. The
                    // scan goes on after a match, so a slot above capacity found later still
                    // returns false.
                    if (byte.Parse (dtNetworkTopology.Rows[i][0].ToString ()) == DiagnosticsGlobal.NETWORK_CAPACITY)
                    {
                        bFlag = true;
                    }
                    else if (byte.Parse (dtNetworkTopology.Rows[i][0].ToString ()) > DiagnosticsGlobal.NETWORK_CAPACITY)
                    {
                        //According to spec, this case should never happen
                        return false;
                    }
                }

                // This is true only if a gateway row exists and no slot number exceeds capacity.
                if (bFlag)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns device existence for the device
        /// </summary>
        /// <param name="nRowNumber">Row number in the global datatable</param>
        /// <returns>State of the Device's presence</returns>
        private DeviceExistence GetDeviceExistence (int nRowNumber)
        {
            // An invalid row index, such as -1 from GetRowIndexBySlotNumber, or a missing column
            // 31 ends up in the catch and gives NONE.
            try
            {
                // Column 31 holds the pre-commissioning status text that
                // ModifyDatatableWithPrecommissioningData writes.
                if (dtNetworkTopology.Rows[nRowNumber][31] != null && !dtNetworkTopology.Rows[nRowNumber][31].ToString().Equals(string.Empty))
                {
                    if (dtNetworkTopology.Rows[nRowNumber][31].ToString().Equals(DiagnosticsGlobal.strNotRetrievedHenceAdded))
                    {
                        return DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED;
                    }
                    if (dtNetworkTopology.Rows[nRowNumber][31].ToString().Equals(DiagnosticsGlobal.strNotPrecommissionedButFound))
                    {
                        return DeviceExistence.NOT_PRECOMMISSIONED_BUT_RETRIEVED;
                    }
                    if (dtNetworkTopology.Rows[nRowNumber][31].ToString().Equals(DiagnosticsGlobal.strFoundInBoth))
                    {
                        return DeviceExistence.PRECOMMISSIONED_AND_RETRIEVED;
                    }
                }
            }
            catch
            {
            }

            // Empty or unrecognised status text also gives NONE.
            return DeviceExistence.NONE;
        }

#endif
        /// <summary>
        /// Refreshes screen. Used specifically when screen is frozen due to commissioning state
        /// </summary>
        private void RefreshScreen ()
        {
            // Refresh errors are ignored, so drawing continues even if the view cannot repaint.
            try
            {
                if (m_objIPlanMonEditor != null)
                    m_objIPlanMonEditor.RefreshView ();
            }
            catch
            {
            }
        }

#if DIAGNOSTICVIEW_EARLIER
        /// <summary>
        /// Gets pre-commissioned devices info
        /// </summary>
        private void GetPrecommissionedDevicesData ()
        {
            // The active project is fetched once and cached. Later calls reuse it even if the
            // active project has changed.
            if (m_objprjrootentity == null)
                m_objprjrootentity = m_objIProjectMgr.GetActiveProject ();

            // The list is replaced before the out call, so an earlier list is never reused.
            lstDownloadedNodes = new List<DownloadedNodes> ();
            DiagnosticsGlobal.GetDownloadedNodesList (m_objprjrootentity, out lstDownloadedNodes, m_objIProjectMgr);
        }

        /// <summary>
        /// Adds new device's pre-commissioning data
        /// </summary>
        /// <param name="strNetworkID">Network ID</param>
        /// <param name="strSerialNumber">Device Serial Number</param>
        /// <returns>Save device's info</returns>
        private bool AddNewDeviceDetailsToPrecommDatabase (string strNetworkID, string strSerialNumber)
        {
            // Any failure, including a missing "DiagnosticView" entity, returns false and nothing
            // is saved.
            try
            {
                // The status is only reported back to the caller.
                // DrawEntitiesForNetworkTopologyCommand ignores it, and nothing here stops a
                // repeat add for the same device.
                DiagnosticsGlobal.AddDownloadedNodesList (strNetworkID, strSerialNumber, m_objIProjectMgr, m_objprjrootentity,
                                            m_objprjrootentity.EntityCollection.GetEntity("DiagnosticView").GetPropertyValue("ProjectId"));

                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Modifies datatable with pre-commissioning data
        /// </summary>
        private void ModifyDatatableWithPrecommissioningData ()
        {
            // Only records whose NetworkID matches the current network are used. NodesList holds
            // "serial:type" pairs separated by ';', e.g. "A1:3;B2:5".
            if (lstDownloadedNodes != null && lstDownloadedNodes.Count > 0)
            {
                foreach (DownloadedNodes objDownloadedNode in lstDownloadedNodes)
                {
                    if (objDownloadedNode.NetworkID.Equals (objCommonProperties.strNetworkID))
                    {
                        // Split always returns at least one element, even for an empty string, so
                        // this length check always passes.
                        string[] strDownloadedNodesSplit = objDownloadedNode.NodesList.Split(new char[] { ';' });
                        if (strDownloadedNodesSplit.Length > 0)
                        {
                            for (int i = 0; i < strDownloadedNodesSplit.Length; i++)
                            {
                                string[] strSerialNumberSplit = strDownloadedNodesSplit[i].Split(new char[] { ':' });
                                // Entries without exactly one ':' are skipped, so empty pieces
                                // from a trailing ';' do nothing.
                                if (strSerialNumberSplit != null && strSerialNumberSplit.Length == 2)
                                {
                                    SetDatatableWithPrecommData(strSerialNumberSplit[0], strSerialNumberSplit[1]);
                                }
                            }
                        }
                    }
                }
            }

            // Any row that was neither matched nor added above is treated as found in the network
            // but not pre-commissioned. This step must come after the matching.
            if(dtNetworkTopology != null && dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count > 0)
            {
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    // DataRow returns DBNull, not null, for an unset cell; DBNull.ToString() is
                    // empty, so the Equals check is what catches unset rows.
                    if (dtNetworkTopology.Rows[i] != null && (dtNetworkTopology.Rows[i][31] == null || dtNetworkTopology.Rows[i][31].ToString().Equals(string.Empty))
                        )
                    {
                        dtNetworkTopology.Rows[i][31] = DiagnosticsGlobal.strNotPrecommissionedButFound;;
                    }
                }
            }
        }

        /// <summary>
        /// Sets datatable with pre-commissioning data
        /// </summary>
        /// <param name="strSerialNumber">device's serial number</param>
        /// <param name="strDeviceType">device's node type</param>
        private void SetDatatableWithPrecommData (string strSerialNumber, string strDeviceType)
        {
            // If the table is empty, pre-commissioned devices are not added at all, because this
            // whole block is skipped.
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count > 0)
            {
                bool bFlag = false;
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i ++)
                {
                    // Rows are matched on serial number in column 1. Only the first match is
                    // marked, and the loop stops there.
                    if (dtNetworkTopology.Rows[i] != null && dtNetworkTopology.Rows[i][1] != null
                        && dtNetworkTopology.Rows[i][1].ToString().Equals (strSerialNumber))
                    {
                        dtNetworkTopology.Rows[i][31] = DiagnosticsGlobal.strFoundInBoth;
                        bFlag = true;
                        break;
                    }
                }

                if (!bFlag)
                {
                    // An unmatched serial gets a new row with status in column 31, serial in
                    // column 1 and type in column 3.
                    dtNetworkTopology.Rows.Add();
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][31] = DiagnosticsGlobal.strNotRetrievedHenceAdded;
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1] = strSerialNumber;
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3] = strDeviceType;

                    //The 'int' is to make it 32 bit to avoid conflict with operator '+' overloading
                    int nTempSlotNumber = 200 + nOrphanDevicesAlreadyFound;
                    // The counter is not reset here, so slot numbers keep rising over repeated
                    // refreshes. A slot above 255 later fails byte.Parse.
                    nOrphanDevicesAlreadyFound ++;
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][0] = nTempSlotNumber.ToString();
                }
            }
        }

        /// <summary>
        /// Backup the SLC addresses so that labels could be checked?
        /// </summary>
        public void BackupSLCAddresses ()
        {
            {
                // The prefix is added first so the stored labels match the form AdjustSLCAddresses
                // later writes back.
                CorrectSLCFields ();

                if (dtNetworkTopology != null)
                {
                    for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                    {
                        // The map is keyed by serial number in column 1. A new serial is stored
                        // even with an empty label, but an existing entry is only replaced by a
                        // non-empty one, so a known label is never wiped.
                        if (dtNetworkTopology.Rows[i][2] != null && dtNetworkTopology.Rows[i][2] != null)
                        {
                            if (!DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping.ContainsKey(dtNetworkTopology.Rows[i][1].ToString()))
                            {
                                DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping.Add(dtNetworkTopology.Rows[i][1].ToString(),
                                    dtNetworkTopology.Rows[i][2].ToString());
                            }
                            else if (!dtNetworkTopology.Rows[i][2].ToString().Equals(string.Empty))
                            {
                                DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping[dtNetworkTopology.Rows[i][1].ToString()] = dtNetworkTopology.Rows[i][2].ToString();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adjusts SLC addresses so that labels could be kept intact when GW gets overwritten
        /// </summary>
        private void AdjustSLCAddresses ()
        {
            //Check if labels are saved in memory. Then retrieve it
            if (DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping != null && DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping.Count > 0)
            {
                // Only empty labels are filled from the map; a label already in the row is kept.
                // dtNetworkTopology must not be null here, or this throws.
                for (int nRow = 0; nRow < dtNetworkTopology.Rows.Count; nRow ++)
                {
                    if (dtNetworkTopology.Rows[nRow][2] == null || dtNetworkTopology.Rows[nRow][2].ToString().Equals(string.Empty))
                    {
                        string strSLC = string.Empty;

                        // A failed lookup leaves strSLC empty and the row unchanged.
                        try
                        {
                            if (DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping.ContainsKey(dtNetworkTopology.Rows[nRow][1].ToString()))
                            {
                                strSLC = DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping[dtNetworkTopology.Rows[nRow][1].ToString()];
                            }
                        }
                        catch { }

                        // Whitespace-only stored labels are ignored.
                        if (strSLC != null && !strSLC.Trim().Equals(string.Empty))
                        {
                            dtNetworkTopology.Rows[nRow][2] = strSLC;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Corrects the SLC fields to be compatible with transient snapshot(*.AEF file) info. Labels will have no diff except that they won't be having 
        ///     prefix. So, this function ensures that the saved SLC address has required prepend and prepends where it does not have one
        /// </summary>
        private void CorrectSLCFields ()
        {
            // strSLCPrepend is added only where it is missing, so running this twice does not
            // double it.
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
            {
                string strSLC = string.Empty;
                foreach (DataRow drRow in dtNetworkTopology.Rows)
                {
                    // Empty labels stay empty and get no prefix.
                    if (drRow[2] != null && !drRow[2].ToString().Equals(string.Empty))
                    {
                        strSLC = drRow[2].ToString();

                        if (!strSLC.StartsWith(DiagnosticsGlobal.strSLCPrepend))
                        {
                            drRow[2] = DiagnosticsGlobal.strSLCPrepend + strSLC;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the devices of the network topology on the planning editor
        /// </summary>
        private void DrawEntitiesForNetworkTopologyCommand ()
        {
            // Any exception stops the drawing part-way, but the finally block still unfreezes the
            // editor.
            try
            {
                //First, include pre-commissioned devices also from database (pre-commissioning downloaded information)
                GetDeviceLabelsMapping ();

                GetPrecommissionedDevicesData ();

                AddUnheardOrphanDevicesToDatatable ();
                //Check if pre-commissioning info is available, if available then update datatable with the info
                ModifyDatatableWithPrecommissioningData ();
                // The screen is refreshed before freezing so the merged data shows before the
                // canvas is cleared.
                RefreshScreen ();

                //Freeze the planning editor
                EnableDisablePlanningEditor (EnableOrDisablePlanningEditor.DISABLE);

                //If network topology is being displayed, this flag will be FALSE
                //But when Management/Diag data window is selected while displaying Network Topology, this flag will be TRUE
                //In this particular case, previously drawn entities(devices on the canvas) will be removed and new drawn
                //But this flag is to omit the consecutive erasing of entities.
                bRetrievingNetworkToplogyCompleted = false;

                // Both lists are recreated, so connection lookups see only the entities from this
                // pass.
                lstBRISARIAEntities = new List<Entity>();
                lstNetworkTopologyEntities = new List<Entity>();

                ClearAllEntitiesOnPlanningEditor ();

                prjID = entCurrentNetworkTopology.GetPropertyValue ("ProjectId");
                parentID = entCurrentNetworkTopology.GetPropertyValue ("Id");

                //ToolTip holds slot number 

                Entity entTempEnt = null;

                bool bGatewayFound = false;

                // Network topology starts at 80 with 80-pixel steps. The other feature starts at
                // 200 with 200-pixel steps and starts rows at y=250.
                int nYCoordinate = (enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY) ? 80 : 200;  //Initializing start...
                int nXCoordinate = (enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY) ? 80 : 200;
                int nInitialYCoordinate = (enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY) ? 80 : 250;

                // Stored labels are restored before prefixing, so restored and table labels end up
                // in the same form.
                AdjustSLCAddresses ();
                CorrectSLCFields ();

                // j is the running X and k the running Y for devices other than the first gateway.
                for (int i = 0, j = 0, k = nInitialYCoordinate; i < dtNetworkTopology.Rows.Count; i++)
                {
                    // Rows without a slot number are skipped and get no entity.
                    if (dtNetworkTopology.Rows [i][0] != null && dtNetworkTopology.Rows[i][0].ToString() != string.Empty)
                    {
                        // This null check never fires for unset cells, since those hold DBNull;
                        // such labels stay empty and the Name falls back to the serial.
                        if (dtNetworkTopology.Rows[i][2] == null)
                            dtNetworkTopology.Rows[i][2] = DiagnosticsGlobal.strSLCPrepend + "0";

                        // The entity is created under the current network topology entity. The
                        // meaning of 10 and true comes from CreateEntity.
                        entTempEnt = m_objIProjectMgr.CreateEntity(prjID, parentID, 10, true);
                        
                        // byte.Parse throws on a slot above 255, which ends the whole drawing
                        // pass.
                        entTempEnt.SetPropertyValue("UniqueID", GetPropertyNameForADevice (byte.Parse (dtNetworkTopology.Rows[i][0].ToString ()), dtNetworkTopology.Rows[i][1].ToString ()));
                        if (dtNetworkTopology.Rows[i][0] != null && !dtNetworkTopology.Rows[i][0].ToString().Equals(string.Empty))
                        {
                            // ToolTip holds the slot number. Connection drawing finds entities by
                            // it, so it must be unique per row.
                            entTempEnt.SetPropertyValue("ToolTip", dtNetworkTopology.Rows[i][0].ToString());
                        }


                        //Following logic to ensure GW gets a prominent position and rest of the devices are built around it
                        if (dtNetworkTopology.Rows[i][3] == null || dtNetworkTopology.Rows[i][3].ToString().Equals(string.Empty))
                        {
                            //In this case, all other non-precommissioned devices will be treated NA and plotted accordingly
                            j = j + nXCoordinate;
                            // X wraps once it passes 600. With an 80-pixel step the devices go at
                            // 80, 160 … 560, then the next row at X=80, Y+80.
                            if (j > 600)
                            {
                                //Initialize X axis
                                j = nXCoordinate;

                                k = k + nYCoordinate;
                            }

                            entTempEnt.SetPropertyValue ("Coordinates", j.ToString () + "," + k.ToString ());

                            bGatewayFound = true;
                        }
                        //Device is Gateway
                        else if ((byte) dtNetworkTopology.Rows[i][3] == (byte) NodeType.LRT && (!bGatewayFound))
                        {
                            if (enumCurrentFeature == CurrentFeature.SNAPSHOTS)
                            {
                                //Subtract Center's position so that nodes will be located below the center
                                entTempEnt.SetPropertyValue ("Coordinates", "100," + nYCoordinate.ToString ());
                            }
                            else
                            {
                                // Only the first LRT gets a fixed position; later LRTs are laid
                                // out like other devices.
                                entTempEnt.SetPropertyValue ("Coordinates", "300,50");
                            }

                            bGatewayFound = true;
                        }
                        else
                        {
                            j = j + nXCoordinate;
                            if (j > 600)
                            {
                                //Initialize X axis
                                j = nXCoordinate;

                                k = k + nYCoordinate;
                            }

                            entTempEnt.SetPropertyValue ("Coordinates", j.ToString () + "," + k.ToString ());
                        }

                        if (dtNetworkTopology.Rows[i][3] == null || dtNetworkTopology.Rows[i][3].ToString().Equals(string.Empty))
                        {
                            // Empty types are replaced with UNKNOWN before the image lookup. The
                            // type of a device is then guessed from its serial number.
                            dtNetworkTopology.Rows[i][3] = (byte) NodeType.UNKNOWN;
                        }

                        if ((byte) dtNetworkTopology.Rows[i][3] == (byte) NodeType.UNKNOWN)
                        {
                            GetDeviceTypeFromSerialNumber (ref dtNetworkTopology, i);
                        }

                        //Set image based on node type
                        if ((byte) dtNetworkTopology.Rows[i][3] == (byte) NodeType.UNKNOWN)
                            entTempEnt.SetPropertyValue("EntityImage", GetImagePath ((byte) NodeType.UNKNOWN));	
                        else
                            entTempEnt.SetPropertyValue("EntityImage", GetImagePath ((byte) dtNetworkTopology.Rows[i][3]));	
                       
                        //Set serial number as Name if label is empty
                        entTempEnt.SetPropertyValue ("Name", (dtNetworkTopology.Rows[i][2] != null && !dtNetworkTopology.Rows[i][2].ToString().Equals(string.Empty) &&
                                !dtNetworkTopology.Rows[i][2].ToString().Equals("0")) ? dtNetworkTopology.Rows[i][2].ToString () : dtNetworkTopology.Rows[i][1].ToString ());


                        //Handle the condition for 'pre-commissioned/orphan' found devices
                        DeviceExistence enumDeviceExistence = GetDeviceExistence (i);
                        // PRECOMMISSIONED_AND_RETRIEVED picks the same image as the default above,
                        // so this branch does not change the icon.
                        if (enumDeviceExistence == DeviceExistence.PRECOMMISSIONED_AND_RETRIEVED)                   //Green colour
                        {
                            if (dtNetworkTopology.Rows[i][3] != null && !dtNetworkTopology.Rows[i][3].ToString().Equals(string.Empty) &&
                                (byte)dtNetworkTopology.Rows[i][3] == (byte)NodeType.UNKNOWN)
                            {
                                entTempEnt.SetPropertyValue("EntityImage", GetImagePath((byte) NodeType.UNKNOWN));
                            }
                            else
                            {
                                entTempEnt.SetPropertyValue("EntityImage", GetImagePath((byte)dtNetworkTopology.Rows[i][3]));
                            }
                        }
                        else if (enumDeviceExistence == DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED)         //Orphan Device(Red colour)
                        {
                            entTempEnt.SetPropertyValue ("EntityImage", GetImagePath ((byte) dtNetworkTopology.Rows[i][3]));
                            // A pre-commissioned device that was not heard uses the same shared
                            // counter as the rows added above, so it gets a further slot number
                            // stored in SlotNumber. Its ToolTip slot does not change.
                            int nTempSlotNumber = 200 + this.nOrphanDevicesAlreadyFound;
                            nOrphanDevicesAlreadyFound = nOrphanDevicesAlreadyFound + 1;

                            entTempEnt.SetPropertyValue ("SlotNumber", nTempSlotNumber.ToString ());
                        }
                        else if (enumDeviceExistence == DeviceExistence.NOT_PRECOMMISSIONED_BUT_RETRIEVED)          //White image with yellow circle (Device wasn't precommissioned, but has been found)
                        {
                            entTempEnt.SetPropertyValue ("EntityImage", GetImagePathForNotPrecommissionedButRetrievedDevices ((byte) dtNetworkTopology.Rows[i][3]));

                            //Add the newly found device details to database for later snapshot use
                            AddNewDeviceDetailsToPrecommDatabase (objCommonProperties.strNetworkID, dtNetworkTopology.Rows[i][1].ToString () + ":" + dtNetworkTopology.Rows[i][3].ToString ());
                        }

                        // The name is set again after the status branches, with the same rule: use
                        // the label unless it is empty or "0", otherwise the serial.
                        entTempEnt.SetPropertyValue ("Name", (dtNetworkTopology.Rows[i][2] != null && !dtNetworkTopology.Rows[i][2].ToString().Equals(string.Empty) &&
                            !dtNetworkTopology.Rows[i][2].ToString().Equals("0")) ? dtNetworkTopology.Rows[i][2].ToString() : dtNetworkTopology.Rows[i][1].ToString());

                        // The same entity goes into both lists.
                        lstNetworkTopologyEntities.Add (entTempEnt);
                        entTempEnt.SetPropertyValue ("IsOnVisibleRegion", "true");
                        entTempEnt.SetPropertyValue ("BodyTextColor", "Blue");

                        lstBRISARIAEntities.Add(entTempEnt);
                    }    
                }


                //Save non-saved information into individual entities
                SaveNonSavedInfoIntoEntities ();

                // The status message is shown before the lines are drawn.
                DisplayNetworkStatusMessage ();

                //Draw all the required relevant connection lines
                DrawConnectionLinesForAllEntities ();

                bRetrievingNetworkToplogyCompleted = true;

                // The subtree is reloaded after all entities and links exist, so the saved state
                // includes them.
                m_objIProjectMgr.LoadEntityUptoLeaf (ref entCurrentNetworkTopology);
            }
            catch
            {
            }
            finally
            {
                //Un-Freeze the planning editor
                EnableDisablePlanningEditor (EnableOrDisablePlanningEditor.ENABLE);
                
                // This runs even when drawing failed.
                AddPropertiesForm();
            }
        }

#endif
        /// <summary>
        /// Returns property name for an entity in the current canvas depending on whether node is network capacity device or not
        /// </summary>
        /// <param name="nSlotValue">Slot number of the device</param>
        /// <param name="strSerialNumber">Device's serial number</param>
        /// <returns>Property name used for the device object</returns>
        private string GetPropertyNameForADevice (byte nSlotValue, string strSerialNumber)
        {
            // Slots of 200 or more are temporary and can change between refreshes, so the serial
            // number is used as the ID instead.
            if (nSlotValue >= 200)
            {
                return strSerialNumber;
            }
            else
            {
                return nSlotValue.ToString ();
            }
        }

#if DIAGNOSTICVIEW_EARLIER
        /// <summary>
        /// Returns the row number in the datatable on the basis of slot number
        /// </summary>
        /// <param name="strSlotNumber">GW/Slot Number</param>
        /// <returns>Grid row number</returns>
        private int GetRowIndexBySlotNumber (string strSlotNumber)
        {
            // Matching compares text exactly, so "07" and "7" do not match.
            try
            {
                if (dtNetworkTopology != null && dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count > 0)
                {
                    for (int i = 0; i < dtNetworkTopology.Rows.Count; i ++)
                    {
                        if (dtNetworkTopology.Rows[i][0] != null && dtNetworkTopology.Rows[i][0].ToString().Equals(strSlotNumber))
                        {
                            return i;
                        }
                    }
                }
            }
            catch
            {
            }

            // -1 means no match. GetDeviceExistence turns it into NONE.
            return -1;
        }

        /// <summary>
	    /// Draw all the required relevant connection lines for all entities
	    /// </summary>
	    private void DrawConnectionLinesForAllEntities ()
        {
            // Columns 5, 8 and 11 hold linked slot numbers; columns 6, 9 and 12 hold the values
            // passed to DrawConnectionLine alongside them.
            for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
            {
                Entity tempEntity = null;
                if (dtNetworkTopology.Rows[i][0] != null && !dtNetworkTopology.Rows[i][0].ToString().Equals(string.Empty))
                {
                    tempEntity = lstNetworkTopologyEntities.Find (delegate (Entity entity)
					{
						// Matching uses the ToolTip slot string, so only devices drawn in this
						// pass can be linked.
						return ((entity.GetPropertyValue ("ToolTip") == dtNetworkTopology.Rows[i][0].ToString ()));
					}
					);
                }

                if (tempEntity != null)
                {
                    DeviceExistence enumCurrentDeviceExistence = GetDeviceExistence (i);

                    //First Node - MAIN Primary
                    if (dtNetworkTopology.Rows[i][5] != null && dtNetworkTopology.Rows[i][5].ToString () != string.Empty)
                    {
                        Entity firstsubEntity = lstNetworkTopologyEntities.Find (delegate (Entity entity)
                        {
                            return ((entity.GetPropertyValue ("ToolTip") == dtNetworkTopology.Rows[i][5].ToString ()));
                        }
                        );

                        if (firstsubEntity != null)
                        {
                            //Get the device's existence
                            int nExamineRowNumber = GetRowIndexBySlotNumber (dtNetworkTopology.Rows [i][5].ToString ());
                            DeviceExistence enumDeviceExistence = GetDeviceExistence (nExamineRowNumber);

                            // In topology view, links are drawn with their real values unless
                            // either end was not heard. In other views every link is drawn with a
                            // fixed value of 1.
                            if (this.enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY)
                            {
                                if (enumCurrentDeviceExistence == DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED ||
                                    enumDeviceExistence == DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED)
                                {
                                    //Do not draw if the device has not been detected
                                }
                                else
                                {
                                    // byte.Parse throws if the value column is empty, and this
                                    // method has no catch, so the caller's catch ends the drawing.
                                    DrawConnectionLine (tempEntity, firstsubEntity, byte.Parse (dtNetworkTopology.Rows[i][6].ToString ()), ConnectionLineType.SOLID, string.Empty);
                                }
                            }
                            else
                            {
                                DrawConnectionLine (tempEntity, firstsubEntity, 1, ConnectionLineType.SOLID, string.Empty);
                            }
                        }
                    }

                    //Second Node - SUB Primary
                    if (dtNetworkTopology.Rows[i][8] != null && dtNetworkTopology.Rows[i][8].ToString () != string.Empty)
                    {
                        Entity secondsubEntity = lstNetworkTopologyEntities.Find (delegate (Entity entity)
                        {
                            return ((entity.GetPropertyValue ("ToolTip") == dtNetworkTopology.Rows[i][8].ToString ()));
                        }
                        );

                        if (secondsubEntity != null)
                        {
                            //Get the device's existence
                            int nExamineRowNumber = GetRowIndexBySlotNumber (dtNetworkTopology.Rows [i][8].ToString ());
                            DeviceExistence enumDeviceExistence = GetDeviceExistence (nExamineRowNumber);

                            if (this.enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY)
                            {
                                if (enumCurrentDeviceExistence == DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED ||
                                    enumDeviceExistence == DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED)
                                {
                                    //Do not draw if the device has not been detected
                                }
                                else
                                {
                                    DrawConnectionLine (tempEntity, secondsubEntity, byte.Parse (dtNetworkTopology.Rows[i][9].ToString ()), ConnectionLineType.SOLID, string.Empty);
                                }
                            }
                            else
                            {
                                DrawConnectionLine (tempEntity, secondsubEntity, 1, ConnectionLineType.SOLID, string.Empty);
                            }
                        }
                    }

                    //Third Node - MAIN Backup
                    if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.BLEND)
                    {
                        if (dtNetworkTopology.Rows[i][11] != null && dtNetworkTopology.Rows[i][11].ToString () != string.Empty)
                        {
                            Entity thirdsubEntity = lstNetworkTopologyEntities.Find (delegate (Entity entity)
                            {
                                return ((entity.GetPropertyValue ("ToolTip") == dtNetworkTopology.Rows[i][11].ToString ()));
                            }
                            );

                            if (thirdsubEntity != null)
                            {
                                //Get the device's existence
                                int nExamineRowNumber = GetRowIndexBySlotNumber (dtNetworkTopology.Rows [i][11].ToString ());
                                DeviceExistence enumDeviceExistence = GetDeviceExistence (nExamineRowNumber);

                                if (this.enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY)
                                {
                                    if (enumCurrentDeviceExistence == DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED ||
                                        enumDeviceExistence == DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED)
                                    {
                                        //Do not draw if the device has not been detected
                                    }
                                    else
                                    {
                                        DrawConnectionLine (tempEntity, thirdsubEntity, byte.Parse (dtNetworkTopology.Rows[i][12].ToString ()), ConnectionLineType.SOLID, string.Empty);
                                    }
                                }
                                else
                                {
                                    DrawConnectionLine (tempEntity, thirdsubEntity, 1, ConnectionLineType.SOLID, string.Empty);
                                }
                            }
                        }
                    }
                }
            }
	    }

#endif
        #endregion "Private functions"
    }
}
