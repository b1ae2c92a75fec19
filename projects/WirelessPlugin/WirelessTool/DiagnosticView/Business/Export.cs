/*
 * Writes diagnostic data to Excel workbooks through Office interop: a history event list, a
 * multi-sheet network statistics report, a neighbour RSSI grid and site survey sheets. Each public
 * export adds a workbook to the Application started by the constructor and takes sheets by the
 * shared index iSheet_count through getWorkSheet. It then fills the data rows, writes the black
 * title block, names the sheet and calls SaveAndClose, which saves the file and ends Excel. An
 * instance therefore serves a single export. The site survey export reads the scan flags and
 * recommendation strings, which must be set before the call, and shares the channel lists below
 * among its helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics;
using Microsoft.Office.Interop.Excel;
using System.Diagnostics;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
//using Honeywell.PCTools.Diagnostics.ALTAS;
using ControlStrings = Honeywell.WirelessTool.DiagnosticView.Presentation.ControlStrings;



namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    public partial class Export
    {
        /// <summary>
        /// Excel process list taken before the constructor created its Application. It is filled
        /// once and never refreshed, so ReleaseObjects compares against the processes that existed
        /// when this instance was built, not when the file is saved.
        /// </summary>
        System.Diagnostics.Process[] pInitialProcess;
        /// <summary>
        /// Excel process list taken right after the Application was created. The entry that is in
        /// this list but not in pInitialProcess is the one ReleaseObjects kills at the end of the
        /// export.
        /// </summary>
        System.Diagnostics.Process[] pAfterExcelProcess;

        #region Declarations
        const string strDevice = "Device ";
        const string strAllDevices = "All Devices";
        /// <summary>
        /// Read by exportToExcelSiteSurveyData. When the caller sets it to true before the call,
        /// that export appends a Background Noise sheet after the Link Quality sheet and, if
        /// present, the Channel Availability sheet.
        /// </summary>
        public bool isBackgroundScanDataPresent = false;
        /// <summary>
        /// Read by exportToExcelSiteSurveyData. When true, that export adds Channel Availability as
        /// sheet 2 and also records which devices were RF-scanned. The Background Noise sheet later
        /// reads that record to build its per-device tables.
        /// </summary>
        public bool isChannelsScanDataPresent = false;
        /// <summary>
        /// Display text for gateway nodes. GetDeviceType returns it for GATEWAY, and
        /// GetDeviceIndexToAppend returns it for GATEWAY and LTE_SLCINTERFACE, so gateway rows in
        /// the neighbour grid show this word followed directly by the SLC address.
        /// </summary>
        const string strGatewayDisplay = "Gateway";
        /// <summary>
        /// GetDeviceType shows LCD_UI nodes under this name in the details column of the history
        /// export.
        /// </summary>
        const string strLCD_UI = "Display Driver";
        const string strDetector = "Detector";
        const string strMonitorModule = "Monitor Module";
        const string strPhotoDetecor = "Photo Detector";
        const string strPhotoHeatDetecor = "Photo Heat Detector";
        /// <summary>
        /// The \xAE escape puts the registered-trademark sign into the name that GetDeviceType
        /// shows for ACCLIMATE_DETECTOR nodes.
        /// </summary>
        const string strAcclimateDetector = "Acclimate\xAE Detector";
        const string strRelayModule = "Relay Module";
        const string strHeatDetector = "Heat Detector";
        const string strPullStation = "Pull Station";
        const string strSyncModule = "Sync Module";
        const string strAVBase = "AV Base";
        /// <summary>
        /// Excel palette index applied as Interior.ColorIndex to every column-header row in all
        /// four exports, so changing this one value recolours all of those header rows together.
        /// </summary>
        private int nColorIndex = 45;
        private int missingBatterieColorIndex = 60;

        const int IGOODPERCENTAGE = 70;
        const int I_MESH2MESH_NUMOF_OVERLAP_NET = 4;
        const int I_MESH2MESH_NO_OVERLAP_NET = 0;
        const int I_MESH2MESH_SYNC_ENABLE = 3;
        const int I_MESH2MESH_SYNC_DISABLE = 4;

        /// <summary>
        /// Created in the constructor. If creation failed it stays null, and CreateAndOpenWorkBook
        /// then throws inside its try and returns -1, so every export of this instance fails before
        /// writing a cell.
        /// </summary>
        Application excel = null;
        /// <summary>
        /// Set by CreateAndOpenWorkBook and cleared by ReleaseObjects. SaveAndClose saves this
        /// workbook, so every sheet that an export writes must come from it through getWorkSheet.
        /// </summary>
        Workbook workbook;
        /// <summary>
        /// Sheet collection of the current workbook. getWorkSheet reads its Count and appends to
        /// it, so it must be set by CreateAndOpenWorkBook before any sheet is requested.
        /// </summary>
        Sheets excelSheets;

        /// <summary>
        /// The trailing spaces are part of the header text. Because the history export autofits its
        /// columns, these padded headers set a minimum width for columns A to E.
        /// </summary>
        const string strSerialNumber = "Event Number    ";
        const string strEventName = "Event Name        ";
        const string strDeviceSerial = "Device Serial Number      ";
        const string strTimeStamp = "Event Time        ";
        const string strDeviceDetails = "Event Details            ";

        /// <summary>
        /// Row labels of the Network Sync Info sheet. The first group describes entry 0 of
        /// lstMGWSTATS; the network ID, local fault and global fault labels are reused with a
        /// neighbour index for the later entries.
        /// </summary>
        const string strMultipleGWTime = "Multiple gateway Collection Time";
        const string strNetworkID = "Network ID";
        const string strSyncStatus = "Synchronization Status";
        const string strCircularHopFault = "Circular Hop Fault";
        const string strLinearHop_255 = "Linear Hop Fault > 255";
        const string strNeighbors_3 = "Max Neighbours detected Fault > 3";
        /// <summary>
        /// Padded with a space on both sides, so that label + this + index reads, for example,
        /// "Network ID Neighbors 2" or "Local Fault Neighbors 2".
        /// </summary>
        const string strNeigbors = " Neighbors ";
        const string strParentMismatch = "Parent Mismatch";
        const string strPatternClash = "Pattern Clash";
        const string strSeedClash = "Seed Clash";
        const string strTimeDifference_3seconds = "Clock Drift Fault > 3 seconds";
        const string strLocalFault = "Local Fault";
        const string strGlobalFault = "Global Fault";
        /// <summary>
        /// Field key of an event's serial number. exportToExcel writes its value in column D and
        /// leaves this key out of the details text in column E, so the serial is not shown twice.
        /// </summary>
        const string DEVICE_SERIAL_NUMBER = "Device Serial Number";

        //Network statistics header variable
        const int iDATA_MESH = 11;
        /// <summary>
        /// Headers of the Mesh Attributes sheet. They are written on row iDATA_MESH - 1, which is
        /// row 10, directly above the attribute rows that begin at row 11.
        /// </summary>
        const string strMeshAttribute = "Mesh Attribute";
        const string strMeshAttributeValue = "Mesh Attribute Value";
        const string strDeviceAttribute = "Device Attribute";
        const string strDeviceAttributeValue = "Device Attribute Value";
        const string strMeshToMeshAttribute = "Mesh to Mesh Attribute";
        const string strMeshToMeshAttributeValue = "Mesh to Mesh Attribute Value";
        /// <summary>
        /// The padding spaces count toward the text width when AutoFit sizes the Devices Battery
        /// columns, so these two columns stay at least as wide as the padded headers.
        /// </summary>
        const string strDeviceBatteryAttributeStatus = "   Device Battery Status   ";
        const string strDeviceBatteryAttributeValue = "    Value    ";
        /// <summary>
        /// Column headers of the Devices Summary sheet, columns A to E. Both signal strength
        /// headers have the same text; only their position, C for parent 1 and E for parent 2,
        /// tells them apart.
        /// </summary>
        const string strDeviceSummaryDevice = "Device";
        const string strDeviceSummaryParent1 = "Parent1";
        const string strDeviceSummarySignalStrength1 = "Signal Strength";
        const string strDeviceSummaryParent2 = "Parent2";
        const string strDeviceSummarySignalStrength2 = "Signal Strength";

        /// <summary>
        /// Event field keys compared by exportToExcel. The slot number is dropped from the details
        /// of "Trouble Messages" events, and a field named by the SLC address key may be replaced
        /// from lstIndexToSerialNumSLCMapping.
        /// </summary>
        string strSlotNumber = "Slot Number";
        string strTroubleMessage = "Trouble Messages";
        string strSLCAddress = "SLC Address";

        /// <summary>
        /// Field keys of the two parent serial numbers, taken from ControlStrings. exportToExcel
        /// shows the value "255" under either key as NA instead of the number.
        /// </summary>
        string Parrent1SerialNumber = ControlStrings.PARENT_SERIAL_NUMBER_1;
        string Parrent2SerialNumber = ControlStrings.PARENT_SERIAL_NUMBER_2;

        /// <summary>
        /// 1-based sheet number handed out by getWorkSheet. Each export sets it to 1 for its first
        /// sheet and increments it before asking for each further sheet, so the sheets appear in
        /// the workbook in the order they are written.
        /// </summary>
        int iSheet_count = 1;
        /// <summary>
        /// Heading written in cell A12 of the Link Quality sheet, in large bold text. The caller
        /// fills it before the site survey export; left at its initial value the cell is written
        /// with empty text.
        /// </summary>
        public string strRecommendationTitle = "";
        /// <summary>
        /// Explanation text written in cell A13, directly below the recommendation heading on the
        /// Link Quality sheet.
        /// </summary>
        public string strRecommendationExplain = "";
        private int I_MULTIPLE_GATEWAY_BYTES = 1536;

        // 51(0x33)	Link Fail
        const string strLinkFail = "Link Fail";
        // 52(0x34)	Tamper Fail
        const string strTamperFail = "Tamper Fail";
        // 53(0x35)	Jamming Fail
        const string strJammingFail = "Jamming Fail";
        // 54(0x36)	Battery Fail
        const string strBatteryFail = "Battery Fail";
        // 55(0x37)	Profile Reset Fail
        const string strProfileResetFail = "Profile Reset Fail";
        // 56(0x38)	Mesh Restructuring Fail
        const string strMeshRestructuringFail = "Mesh Restructuring Fail";
        // 57(0x39)	Collapse Fail
        const string strCollapseFail = "Collapse Fail";
        // 58(0x3A)	Silence Fail
        const string strSilenceFail = "Silence Fail";
        // 59(0x3B)	Parents Fail
        const string strParentsFail = "Parents Fail";
        // 60(0x3C)	Security Fail
        const string strSecurityFail = "Security Fail";
        // 61(0x3D)	Profile Fail
        const string strProfileFail = "Profile Fail";
        // 62(0x3E)	Health Counter Fail
        const string strHealthCounterFail = "Health Counter Fail";
        // 63(0x3F)	Phase Failure
        const string strPhaseFailure = "Phase Failure";
        // 64(0x40)	Sanitary Check Failure
        const string strSanitaryCheckFailure = "Sanitary Check Failure";
        // 0(0x01)	No Interrupt Pending
        const string strNoInterruptPending = "No Interrupt Pending";
        // 2 (0x02)	Brow Reset (Brownout Reset - BOR)
        const string strBrownoutReset = "Brownout Reset";
        // 4 (0x04)	Reset or Non Maskable Interrupt (Brownout Reset)
        const string strResetorNonMaskableInterruptBOR = "Reset or Non Maskable Interrupt (Brownout Reset)";
        // 6 (0x06)	Power Management Module Software Brownout Reset (Brownout Reset)
        const string strPowerManagementModuleSoftwareBrownoutResetBOR = "Power Management Module Software Brownout Reset";
        // 8 (0x08)	Wake up from Low Power Mode (Brownout Reset)
        const string strWakeupfromLowPowerModeBOR = "Wakeup from Low Power Mode (Brownout Reset)";
        // 10 (0x0A)	Security Violation (Brownout Reset)
        const string strSecurityViolationBOR = "Security Violation (Brownout Reset)";
        // 12 (0x0C)	Low-side Supply Voltage Supervisor
        const string strLowsideSupplyVoltageSupervisorPOR = "Low-side Supply Voltage Supervisor (Power on Reset)";
        // 14 (0x0E)	High-side Supply Voltage Supervisor
        const string strHighsideSupplyVoltageSupervisorPOR = "High-side Supply Voltage Supervisor (Power on Reset)";
        // 16 (0x10)	Supply Voltage Monitor Low-side OVP
        const string strSupplyVoltageMonitorLowsideOVPPOR = "Supply Voltage Monitor Low-side OVP";
        // 18 (0x12)	Supply Voltage Monitor High-side OVP
        const string strSupplyVoltageMonitorHighsideOVPPOR = "Supply Voltage Monitor High-side OVP";
        // 20 (0x14)	Power Management Module Software Power on Reset
        const string strPowerManagementModuleSoftwarePowerOnResetPOR = "Power Management Module Software Power on Reset";
        // 22 (0x16)	Watchdog Timeout (Power on Reset)
        const string strWatchdogTimeoutPOR = "Watchdog Timeout";
        // 24 (0x18)	Watchdog Timeout Password Violation (Power on Reset)
        const string strWatchdogTimeoutPasswordViolationPOR = "Watchdog Timeout Password Violation";
        // 26 (0x1A)	Flash Password Violation (Power on Reset)
        const string strFlashPasswordViolationPOR = "Flash Password Violation";
        // 28 (0x1C)	Phase-Locked Loop Unlock (Power on Reset)
        const string strPhaseLockedLoopUnlockPOR = "Phase-Locked Loop Unlock";
        // 30 (0x1E)	PERF Peripheral or Configuration Area (Power on Reset)
        const string strPERFPeripheralOrConfigurationAreaPOR = "PERF Peripheral or Configuration Area";
        // 32 (0x20)	Power Management Module Password Violation (Power on Reset)
        const string strPowerManagementModulePasswordViolationPOR = "Power Management Module Password Violation";
        // 34(0x22)	34
        const string str34 = "34";
        #endregion
        #region Export To Excel
        /// <summary>
        /// Starts one Excel Application for this instance. Any exception during start-up is
        /// swallowed here, so a failed start only becomes visible later, when CreateAndOpenWorkBook
        /// returns -1 and the export gives up.
        /// </summary>
        public Export()
        {
            try
            {
                // The process lists are captured around the Application construction so
                // ReleaseObjects can tell which Excel process this instance started.
                pInitialProcess = Process.GetProcessesByName("Excel");
                excel = new Application();
                pAfterExcelProcess = Process.GetProcessesByName("Excel");
                if( excel != null)
                {
                    // Turning off alerts lets SaveAs overwrite an existing file without a modal
                    // prompt, which would block the automation.
                    excel.DisplayAlerts = false;
                }
            }
            catch( Exception )
            {
            }
        }
        /// <summary>
        /// On failure, all Excel references are dropped and -1 is returned, so callers stop before
        /// touching a worksheet.
        /// </summary>
        int CreateAndOpenWorkBook( string strExcelPath )
        {
            try
            {
                // Workbooks.Add with Type.Missing creates a workbook from Excel's default
                // template, so the number of sheets it starts with depends on Excel's settings;
                // getWorkSheet adds any further sheets that an export asks for.
                workbook = excel.Workbooks.Add( Type.Missing );
                excelSheets = workbook.Worksheets;
            }
            catch
            {
                // All three fields are cleared, excel included, so a second call to
                // CreateAndOpenWorkBook on this instance also fails with -1. Retrying requires a
                // new Export.
                if( excelSheets != null )
                {
                    excelSheets = null;
                }
                if( workbook != null )
                {
                    workbook = null;
                }
                if( excel != null )
                {
                    excel = null;
                }
                return -1;
            }

            return 0;
        }

        // Sheet iSheet_count of the workbook (Excel collections are 1-based); a sheet is added
        // after the last one while the workbook has fewer.
        private int getWorkSheet( ref Worksheet worksheet )
        {
            try
            {
                while( excelSheets.Count < iSheet_count )
                {
                    // Passing the last sheet as the After argument appends the new sheet at the
                    // end of the workbook. For example, a workbook with 1 sheet and iSheet_count =
                    // 3 gets two sheets appended, and sheet 3 is then returned.
                    excelSheets.Add( Type.Missing, excelSheets[excelSheets.Count], Type.Missing, Type.Missing );
                }
                // The Sheets indexer returns object, so the result is cast to Worksheet; a cast
                // failure lands in the catch below like any other error.
                worksheet = (Worksheet)excelSheets[iSheet_count];
            }
            catch( Exception )
            {
                // On failure the ref argument keeps the value it had on entry, and the method
                // returns -1.
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Returns 0 after a successful save or -10 when SaveAs throws. The exports return this
        /// value unchanged to their callers, so -10 tells a failed save apart from the -1 of a
        /// failed build.
        /// </summary>
        int SaveAndClose( string strExcelPath )
        {
            // The XlFileFormat.xlXMLSpreadsheet argument makes Excel write its XML spreadsheet
            // format whatever extension strExcelPath has. XlSaveAsAccessMode.xlNoChange leaves the
            // workbook's access mode as it is.
            try
            {
                ( workbook as _Workbook ).SaveAs( strExcelPath, XlFileFormat.xlXMLSpreadsheet, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing );
            }
            catch
            {
                return -10;
            }
            finally
            {
                // Runs whether or not the save succeeded, so each export ends the Excel session it
                // opened. Because of this, a new Export instance is needed for every export.
                ReleaseObjects();
            }
            return 0;
        }

        /// <summary>
        /// Ends the Excel session of this instance. The interop fields are only set to null; the
        /// Excel process itself is stopped with Process.Kill further down rather than through
        /// Application.Quit.
        /// </summary>
        void ReleaseObjects()
        {
            if( excelSheets != null )
            {
                excelSheets = null;
            }
            if( workbook != null )
            {
                workbook = null;
            }
            if( excel != null )
            {
                excel = null;
            }
            // Finds the first Excel process that is in the snapshot taken after this instance was
            // created but not in the snapshot taken before it. That process is the one killed.
            // When only one Excel process existed afterwards, index 0 is used.
            Process.GetProcessesByName( "Excel" );
            int iindex = 0;
            if( pAfterExcelProcess.Length > 1 )
            {
                // Trace: initial ids {100}, later ids {100, 200}. At iindex 0 the inner loop finds
                // 100 and breaks with j = 0. At iindex 1 it finds nothing, j reaches 1, the
                // initial length, and the outer loop stops with iindex = 1, so process 200 is
                // chosen. If every later process was already running before, the loop ends with
                // iindex equal to the array length and nothing is killed.
                for( iindex = 0 ; iindex < pAfterExcelProcess.Length ; iindex++ )
                {
                    int j = 0;
                    for( j = 0 ; j < pInitialProcess.Length ; j++ )
                    {
                        if( pInitialProcess[j].Id == pAfterExcelProcess[iindex].Id )
                        {
                            break;
                        }
                    }
                    // If the inner loop ran to the end without a match, this process was started
                    // by this instance, so the search stops and iindex keeps pointing at it.
                    if( j == pInitialProcess.Length )
                    {
                        break;
                    }
                }
            }
            // Only an Excel process this export started is killed; there is none when no Excel runs.
            if( iindex < pAfterExcelProcess.Length ) pAfterExcelProcess[iindex].Kill();
        }

        /// <summary>
        /// Writes the event list to a single "History Events" sheet: a header on row 9, event rows
        /// from row 10, then the title block from row 1. Returns 0 on success, -1 when the workbook
        /// or sheet cannot be made or anything throws, and -10 when saving fails.
        /// </summary>
        public int exportToExcel( string strFileName, List<EventEntities> m_lstEventEntities )
        {
            #region Declaration
            const string strHistoryDataReport = "History Data Report";
            const string strSiteName = "Site Name";
            const string strLocation = "Location/Description";
            const string strDate = "Date";
            // Field key whose value is a numeric NodeType. The export shows it through
            // GetDeviceType as a readable name instead of the stored number.
            string strDeviceType = "Device Type";
            // Holds the translated device type text for the field being appended; it is reused for
            // each such field of each event.
            string strStatus = string.Empty;
            #endregion
            try
            {
                // CreateAndOpenWorkBook must run first, because getWorkSheet reads the excelSheets
                // collection it sets.
                int iresult = CreateAndOpenWorkBook( strFileName );
                if( iresult != 0 )
                {
                    return -1;
                }
                Worksheet worksheet = null;
                // Resets the shared sheet index so that this export writes into sheet 1, whatever
                // an earlier export on this instance left behind.
                iSheet_count = 1;
                iresult = getWorkSheet( ref worksheet );

                if( worksheet == null )
                {
                    return -1;
                }

                if( iresult != 0 )
                {
                    return -1;
                }
                #region export the data
                // count is the next data row (10). startCount remembers where the data began, for
                // the shading loop. iseriesCount is the number shown in column A for the next
                // written row, starting at 1.
                int count = 10;
                int startCount = 10;
                int iseriesCount = 1;
                // Header row 9 (count - 1) over columns A to E. Rows 1 to 8 are left free for the
                // title block, which is written at the end.
                worksheet.Cells[count - 1, 1] = strSerialNumber;
                worksheet.Cells[count - 1, 2] = strEventName;
                worksheet.Cells[count - 1, 3] = strTimeStamp;
                worksheet.Cells[count - 1, 4] = strDeviceSerial;
                worksheet.Cells[count - 1, 5] = strDeviceDetails;

                ( worksheet.Range[String.Concat("A", (count - 1).ToString()), String.Concat("E", (count - 1).ToString())] ).Interior.ColorIndex = nColorIndex;
                ( worksheet.Range[String.Concat("A", (count - 1).ToString()), String.Concat("E", (count - 1).ToString())] ).Font.Bold = true;
                ( worksheet.Range[String.Concat("A", (count - 1).ToString()), String.Concat("E", (count - 1).ToString())] ).Font.Size = 12;

                (worksheet.Range["C2", "C2"]).EntireColumn.NumberFormat = "MM/DD/YYYY HH:MM AM/PM";

                // Starts at 0 and is raised before each non-ACK event is written or skipped. The
                // first written event is therefore looked up under key 1 in
                // lstIndexToSerialNumSLCMapping, unless leading events without fields were skipped
                // first.
                int iEventNumber = 0;

                foreach( EventEntities evntEntity in m_lstEventEntities )
                {
                    // ACK events are never written. A leading event with no fields is skipped but
                    // still advances iEventNumber, so the numbers stay aligned with
                    // lstIndexToSerialNumSLCMapping.
                    if( evntEntity.EventName != "ACK" )
                    {
                        // Only events before the first written row can be skipped this way. Once
                        // iseriesCount has advanced, events without fields are still written.
                        if( iseriesCount == 1 && evntEntity.Fields.Count == 0 )
                        {
                            iEventNumber++;
                            continue;
                        }

                        iEventNumber++;
                        // Column A shows iseriesCount, which counts written rows only. For
                        // example, if the first event has no fields and is skipped, the next event
                        // shows 1 in column A while iEventNumber is already 2.
                        worksheet.Cells[count, 1] = iseriesCount.ToString();
                        worksheet.Cells[count, 2] = evntEntity.EventName;
                        // The time stamp is written as the text of DateTime.ToString in the
                        // current culture; column C carries the date number format set above.
                        worksheet.Cells[count, 3] = evntEntity.TimeStamp.ToString();
                        // Without a serial field, the row falls back to the serial of the node
                        // selected on the communicator, and to "Unknown" when no topology or no
                        // selected node is set.
                        if( evntEntity.Fields.ContainsKey( DEVICE_SERIAL_NUMBER ) == false )
                        {
                            if( WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null
                                )
                            {
                                worksheet.Cells[count, 4] = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo.ToString();
                            }
                            else
                            {
                                worksheet.Cells[count, 4] = "Unknown";
                            }
                        }
                        else
                        {
                            try
                            {
                                // A stored serial of "0" is shown as Unknown; every other value
                                // goes through the comma check below and is written as text.
                                if( evntEntity.Fields[DEVICE_SERIAL_NUMBER].ToString() == "0" )
                                {
                                    worksheet.Cells[count, 4] = "Unknown";
                                }
                                else
                                {
                                    // A serial field can hold several comma-separated values. Only
                                    // the first one is shown.
                                    worksheet.Cells[count, 4] = evntEntity.Fields[DEVICE_SERIAL_NUMBER].Contains( "," ) ? evntEntity.Fields[DEVICE_SERIAL_NUMBER].Split( ',' )[0] : evntEntity.Fields[DEVICE_SERIAL_NUMBER];
                                }
                            }
                            catch
                            {
                                // Any exception while reading the serial, for example ToString on
                                // a null value, writes Unknown for this row instead of failing the
                                // whole export.
                                worksheet.Cells[count, 4] = "Unknown";
                            }
                        }
                        // Collects one "key: value" line per field for column E. The checks below
                        // decide, key by key, whether a field is dropped, translated or written as
                        // stored.
                        StringBuilder strValueString = new StringBuilder();
                        foreach( string strKeys in evntEntity.Fields.Keys )
                        {
                            // For event id 6, only the two SLC address fields are listed in the
                            // details.
                            if( evntEntity.EventId.Equals( "6" ) && strKeys != "Parent SLC Address" && strKeys != "Device SLC Address" )
                            {
                                // For events with id 6, every other key, including the serial and
                                // the device type, is dropped here before any later check runs.
                                continue;
                            }
                            // The serial is already shown in column D, so it is not repeated in
                            // the details text.
                            if( strKeys == DEVICE_SERIAL_NUMBER )
                            {
                                continue;
                            }
                            // The slot number is left out only for "Trouble Messages" events;
                            // other events keep their slot number field.
                            if( evntEntity.EventName == strTroubleMessage && strKeys == strSlotNumber )
                            {
                                continue;
                            }
                            // Convert.ToInt32 parses the stored text. A value that is not a number
                            // throws, and the outer catch turns that into -1 for the whole export.
                            // A number outside the enum is still cast, and GetDeviceType then
                            // shows it as Unknown.
                            if( strKeys == strDeviceType )
                            {
                                strStatus = GetDeviceType( (NodeType)Convert.ToInt32( evntEntity.Fields[strKeys] ) );
                                strValueString.Append( strKeys + ": " + strStatus + Environment.NewLine );
                                continue;
                            }
                            else
                            {
                                // Only "Device join" events translate the two parent device type
                                // fields. GetDeviceType returns "Unknown" for types it does not
                                // list, for example DETECTOR, and that result is shown here as NA.
                                if( evntEntity.EventName.Equals( "Device join" ) )
                                {
                                    if( strKeys == "Parent 1 Device Type" ||
                                        strKeys == "Parent 2 Device Type" )
                                    {
                                        strStatus = GetDeviceType( (NodeType)Convert.ToInt32( evntEntity.Fields[strKeys] ) );
                                        if( String.Equals( strStatus, "Unknown", StringComparison.OrdinalIgnoreCase ) )
                                        {
                                            strStatus = "NA";
                                        }
                                        strValueString.Append( strKeys + ": " + strStatus + "\n" );
                                        continue;
                                    }
                                }
                                if( String.Equals( evntEntity.EventName, "Device join", StringComparison.OrdinalIgnoreCase ) )
                                {
                                    // Convert.ToInt16 needs the stored value to fit a 16-bit
                                    // signed integer. For example "40000" throws, and the outer
                                    // catch ends the whole export with -1.
                                    if( String.Equals( strKeys, "Version No", StringComparison.OrdinalIgnoreCase ) )
                                    {
                                        string strVersionData = Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL.UtilitySupport.getVersionInString( Convert.ToInt16( evntEntity.Fields[strKeys] ), false );
                                        strValueString.Append( strKeys + ": " + strVersionData + "\n" );
                                        continue;
                                    }
                                }
                                if( String.Equals( evntEntity.EventName, "Device join", StringComparison.OrdinalIgnoreCase ) )
                                {
                                    if( String.Equals( strKeys, "Parent 2 SLC Address", StringComparison.OrdinalIgnoreCase ) ||
                                        String.Equals( strKeys, "Parent 1 SLC Address", StringComparison.OrdinalIgnoreCase ) )
                                    {
                                        string strData = evntEntity.Fields[strKeys];
                                        // For "Device join" events, a parent SLC address of "255"
                                        // is shown as NA; any other value is written as stored.
                                        if( String.Equals( "255", strData, StringComparison.OrdinalIgnoreCase ) )
                                        {
                                            strData = "NA";
                                        }
                                        strValueString.Append( strKeys + ": " + strData + "\n" );
                                        continue;
                                    }
                                }

                                // Fields not handled above go through this generic path. It only
                                // replaces sentinel values and may swap the SLC address for the
                                // mapped one.
                                string strEntityValue = evntEntity.Fields[strKeys];
                                // A null value skips every translation. It is appended as "key: "
                                // with nothing after it, because concatenating a null string adds
                                // no text.
                                if( strEntityValue != null )
                                {
                                    // In RSSI and slot fields, "127" is shown as NA.
                                    if( strKeys.Contains( "RSSI" ) || strKeys.Contains( "Slot" ) )
                                    {
                                        if( strEntityValue.Equals( "127" ) )
                                        {
                                            strEntityValue = "NA";
                                        }
                                        else
                                        {
                                            strEntityValue = evntEntity.Fields[strKeys];
                                        }
                                    }
                                    if( strKeys == Parrent1SerialNumber || strKeys == Parrent2SerialNumber )
                                    {
                                        // A parent serial field holding exactly "255" is shown as
                                        // NA.
                                        if( strEntityValue.Length == 3 && strEntityValue.Equals( "255" ) )
                                        {
                                            strEntityValue = "NA";
                                        }
                                        else
                                        {
                                            strEntityValue = evntEntity.Fields[strKeys];
                                        }
                                    }
                                    // For events other than ids 4, 80 and 6, the SLC address is
                                    // replaced by the mapped value for this event number whenever
                                    // the two differ.
                                    if( strKeys == strSLCAddress && WirelessPlugin.WirelessPlugin.lstIndexToSerialNumSLCMapping.ContainsKey( iEventNumber ) )
                                    {
                                        if( !evntEntity.EventId.Equals( "4" ) &&
                                        !evntEntity.EventId.Equals( "80" ) &&
                                        !evntEntity.EventId.Equals( "6" ) )
                                        {
                                            if( evntEntity.Fields[strKeys] != WirelessPlugin.WirelessPlugin.lstIndexToSerialNumSLCMapping[iEventNumber].Value )
                                            {
                                                strEntityValue = WirelessPlugin.WirelessPlugin.lstIndexToSerialNumSLCMapping[iEventNumber].Value;
                                            }
                                        }
                                    }
                                }
                                strValueString.Append( strKeys + ": " + strEntityValue + Environment.NewLine );
                            }
                        }
                        // The whole details text, one line per kept field, goes into a single cell
                        // in column E of the event's row.
                        worksheet.Cells[count, 5] = strValueString.ToString();
                        // Both counters advance only for written rows, so skipped and ACK events
                        // leave no gaps between rows in the sheet.
                        count++;
                        iseriesCount++;
                    }
                }
                #endregion

                #region background color for particular line
                // Shades every other data row. Since startCount is 10, rows 11, 13, 15 and so on
                // get the fill.
                for( int i = startCount ; i <= m_lstEventEntities.Count + startCount ; i++ )
                {
                    // The upper bound uses the size of the input list, including ACK and skipped
                    // events, so the fill can reach below the last written row. With 5 input
                    // events and 3 written rows (10 to 12), rows 11, 13 and 15 are still filled.
                    if( i > 2 && ( i - 1 ) % 2 == 0 )
                    {
                        ( worksheet.Range[String.Concat("A", i.ToString()), String.Concat("E", i.ToString())] ).Interior.Color = 13882323;
                    }
                }
                #endregion
                #region Alignment of cells
                // The border spans from the header row at 10 to the event count + 11, whether or
                // not events were skipped.
                int row_headerAlignment = m_lstEventEntities.Count + 1;
                // For 5 input events this gives 16, so the bordered block is A10:E16.
                row_headerAlignment += 10;
                ( worksheet.Range["A1", String.Concat("A", count.ToString())] ).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                ( worksheet.Range["A1", String.Concat("A", count.ToString())] ).VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;
                ( worksheet.Range["B1", String.Concat("B", count.ToString())] ).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                ( worksheet.Range["B1", String.Concat("B", count.ToString())] ).VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;
                ( worksheet.Range["C1", String.Concat("C", count.ToString())] ).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                ( worksheet.Range["C1", String.Concat("C", count.ToString())] ).VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;
                ( worksheet.Range["D1", String.Concat("D", count.ToString())] ).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                ( worksheet.Range["D1", String.Concat("D", count.ToString())] ).VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;
                ( worksheet.Range["E1", String.Concat("E", count.ToString())] ).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                ( worksheet.Range["E1", String.Concat("E", count.ToString())] ).VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;
                ( worksheet.Range["A10", String.Concat("E", row_headerAlignment.ToString())] ).BorderAround( Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous, Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, 1 );
                ( worksheet.Range["A10", String.Concat("E", row_headerAlignment.ToString())] ).Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                ( worksheet.Range["A10", String.Concat("E", row_headerAlignment.ToString())] ).Borders.Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium;
                worksheet.Columns.AutoFit();
                worksheet.Rows.AutoFit();
                #endregion

                // The title block starts at row 1 and grows downward; rowCol ends on the date row,
                // which sets how far the black fill reaches.
                int rowCol = 1;
                // The sheet header is written after AutoFit so that its large font does not widen
                // columns sized for the data.
                worksheet.Cells[rowCol++, 1] = strHistoryDataReport;
                // The site name is the current file name with every ".mdb" removed, for example
                // "Plant.mdb" gives "Plant".
                worksheet.Cells[rowCol++, 1] = strSiteName + " : " + ToolGlobals.strFileName.Replace( ".mdb", "" );
                // Width in characters of each location row in the title block.
                int maxLength = 55;
                if( ToolGlobals.strLocation != null )
                {
                    // A non-empty location of 55 characters or fewer is written on a single row.
                    if( ToolGlobals.strLocation != "" )
                    {
                        if( ToolGlobals.strLocation.Length <= maxLength )
                        {
                            worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                        }
                        // The location is split into 55-character rows. For example, 120
                        // characters give 2 full rows plus a 10-character row. Only the first row
                        // carries the "Location/Description" label.
                        if( ToolGlobals.strLocation.Length > maxLength )
                        {
                            int iindexCount = ToolGlobals.strLocation.Length / maxLength;
                            int iSubStringCount = 0;
                            for( int index = 0 ; index < iindexCount ; index++ )
                            {
                                iSubStringCount = maxLength * index;
                                if( index == 0 )
                                {
                                    worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation.Substring( iSubStringCount, maxLength );
                                }
                                else
                                {
                                    worksheet.Cells[rowCol++, 1] = ToolGlobals.strLocation.Substring( iSubStringCount, maxLength );
                                }
                            }
                            if( ( iindexCount * maxLength ) < ToolGlobals.strLocation.Length )
                            {
                                worksheet.Cells[rowCol++, 1] = ToolGlobals.strLocation.Substring( iindexCount * maxLength );
                            }
                        }
                    }
                    else
                    {
                        // An empty location still writes the label followed by " : " and nothing
                        // more, so the date stays on the row after it.
                        worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                    }
                }
                else
                {
                    // A null location concatenates as empty text, so this row reads the same as
                    // for an empty location.
                    worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                }
                // The date is the last title row. The black fill and the white 18-point font that
                // follow cover rows 1 to rowCol in columns A to E. With a short location that is
                // rows 1 to 4: title, site, location and date.
                worksheet.Cells[rowCol, 1] = strDate + " : " + DateTime.Now.Date.ToShortDateString();
                ( worksheet.Range["A1", String.Concat("A", rowCol.ToString())] ).Interior.Color = System.Drawing.Color.Black;
                ( worksheet.Range["B1", String.Concat("B", rowCol.ToString())] ).Interior.Color = System.Drawing.Color.Black;
                ( worksheet.Range["C1", String.Concat("C", rowCol.ToString())] ).Interior.Color = System.Drawing.Color.Black;
                ( worksheet.Range["D1", String.Concat("D", rowCol.ToString())] ).Interior.Color = System.Drawing.Color.Black;
                ( worksheet.Range["E1", String.Concat("E", rowCol.ToString())] ).Interior.Color = System.Drawing.Color.Black;

                ( worksheet.Range["A1", String.Concat("A", rowCol.ToString())] ).Font.Size = 18;
                ( worksheet.Range["B1", String.Concat("B", rowCol.ToString())] ).Font.Size = 18;
                ( worksheet.Range["C1", String.Concat("C", rowCol.ToString())] ).Font.Size = 18;
                ( worksheet.Range["D1", String.Concat("D", rowCol.ToString())] ).Font.Size = 18;
                ( worksheet.Range["E1", String.Concat("E", rowCol.ToString())] ).Font.Size = 18;

                ( worksheet.Range["A1", String.Concat("A", rowCol.ToString())] ).Font.Color = System.Drawing.Color.White;
                ( worksheet.Range["B1", String.Concat("B", rowCol.ToString())] ).Font.Color = System.Drawing.Color.White;
                ( worksheet.Range["C1", String.Concat("C", rowCol.ToString())] ).Font.Color = System.Drawing.Color.White;
                ( worksheet.Range["D1", String.Concat("D", rowCol.ToString())] ).Font.Color = System.Drawing.Color.White;
                ( worksheet.Range["E1", String.Concat("E", rowCol.ToString())] ).Font.Color = System.Drawing.Color.White;

                ( worksheet.Range["A1", "E5"] ).Font.Bold = true;
                #region Save content in a new Excel file.
                worksheet.Name = "History Events";
                // The result of SaveAndClose, 0 or -10, becomes the result of the export.
                iresult = SaveAndClose( strFileName );
                #endregion
                return iresult;
            }
            catch( Exception )
            {
                // Any exception while building the sheet ends here with -1, before SaveAndClose is
                // reached.
                return -1;
            }
        }
        /// <summary>
        /// Writes a workbook whose sheets are, in order, Mesh Attributes, Network Sync Info,
        /// Devices Summary, Devices Battery and then one sheet per device. Most values come from
        /// nStatData, while several helpers read the global
        /// WirelessPlugin.objNetworkTopologyDetailed.nStatData at the same index. The two device
        /// lists must therefore line up.
        /// </summary>
        public int exportToExcelNetworkStats( string strFileName, NetworkStatisticsData nStatData )
        {

            #region Declaration

            const string strNetworkStatisticsReport = "Network Statistics Report";
            const string strNetworkstatisticscollectiontime =  "Network statistics collection time" ;

            const string DEVICES_SUMMARY_REPORT = "Devices Summary Report";


            const string strDevicesBatteryReport = "Devices Battery Report";
            #endregion
            try
            {
                Version gatewaySWVersion = null;
                // The gateway software version is taken first from the node selected on the
                // communicator, then from the statistics data. "NA" and empty strings are treated
                // as unknown, and the version then stays null.
                if( WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null &&
                    !String.IsNullOrEmpty( WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion )
                    && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion != "NA" )
                {
                    // new Version needs at least a major and a minor part. A single number such as
                    // "2" throws, and the outer catch returns -1 before any workbook has been
                    // created.
                    gatewaySWVersion = new Version( WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion );
                }
                else if( WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData != null
                   && !String.IsNullOrEmpty( WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sofwareVersion )
                    && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sofwareVersion != "NA" )
                {
                    gatewaySWVersion = new Version( WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sofwareVersion );
                }

                int iresult = CreateAndOpenWorkBook( strFileName );
                if( iresult != 0 )
                {
                    return -1;
                }
                Worksheet worksheet = null;
                iSheet_count = 1;
                iresult = getWorkSheet( ref worksheet );

                if( worksheet == null )
                {
                    return -1;
                }

                if( iresult != 0 )
                {
                    return -1;
                }

                #region export the data
                // Mesh attribute rows start at row 11. The column header sits on row 10 and the
                // collection time on row 9.
                int count = iDATA_MESH;
                // All cells are formatted as text so that counters and versions are shown as
                // stored rather than reinterpreted as numbers or dates.
                worksheet.Cells.NumberFormat = "@";
                // Both the column header row and the collection-time row above it get the header
                // colour and bold text; the time row uses 15-point text instead of 12.
                worksheet.Cells[count - 1, 1] = strMeshAttribute;
                worksheet.Cells[count - 1, 2] = strMeshAttributeValue;

                (worksheet.Range["A" + (count - 1).ToString(), "B" + (count - 1).ToString()]).Interior.ColorIndex = nColorIndex;

                (worksheet.Range["A" + (count - 1).ToString(), "B" + (count - 1).ToString()]).Font.Bold = true;

                (worksheet.Range["A" + (count - 1).ToString(), "B" + (count - 1).ToString()]).Font.Size = 12;

                (worksheet.Range["A" + (count - 2).ToString(), "B"+ (count - 2).ToString()]).Interior.ColorIndex = nColorIndex;

                (worksheet.Range["A" + (count - 2).ToString(), "B"+ (count - 2).ToString()]).Font.Bold = true;

                (worksheet.Range["A" + (count - 2).ToString(), "B"+ (count - 2).ToString()]).Font.Size = 15;

                worksheet.Cells[count - 2, 1] = strNetworkstatisticscollectiontime;
                // A collection time later than now is treated as invalid and shown as Unknown. The
                // leading apostrophe keeps Excel from converting the value to a date.
                if( nStatData.statsDateTime > System.DateTime.Now )
                {
                    worksheet.Cells[count - 2, 2] = "'Unknown";
                }
                else
                {
                    worksheet.Cells[count - 2, 2] = "'" + nStatData.statsDateTime.ToString();
                }



                // Column and row numbers used across the sheets. On the mesh sheet col1 is the
                // value column (B) and col2 the label column (A). On the sync sheet, row and
                // startrow are used as column numbers 2 and 1. The rest fix the column layout of
                // the summary, battery and device sheets.
                int col1 = 2;
                int col2 = 1;
                int row = 2;
                int startrow = 1;
                int attributeCol = 1;
                int attributeValueCol = 2;
                int batteryStatusCol = 1;
                int batteryValueCol = 2;
                int batteryDescriptionCol = 3;
                int deviceCol = 1;
                int parent1Col = 2;
                int signalStrength1Col = 3;
                int parent2Col = 4;
                int signalStrength2Col = 5;

                // Each pair writes the value first and then the label with count++, so both land
                // on the same row before the row index moves down.
                worksheet.Cells[count, col1] = nStatData.rescueModeEntryCount;
                worksheet.Cells[count++, col2] = ControlStrings.RESCUE_MODE_ENTRY_CNT;

                worksheet.Cells[count, col1] = nStatData.eRMEntryCount;
                worksheet.Cells[count++, col2] = "Extended Rescue Mode Entry";

                worksheet.Cells[count, col1] = nStatData.partialLinkRecoveryCount;
                worksheet.Cells[count++, col2] = ControlStrings.PARTIAL_LINK_RECOVERY_CNT;

                worksheet.Cells[count, col1] = nStatData.meshOptimizationCount;
                worksheet.Cells[count++, col2] = ControlStrings.MESH_RESTRUCTURING_COUNT;

                worksheet.Cells[count, col1] = nStatData.partialLinkRecoveryFailCount;
                worksheet.Cells[count++, col2] = ControlStrings.PARTIAL_LINK_RECOVERY_FAIL_CNT;

                worksheet.Cells[count, col1] = nStatData.slotAllocationFailCount;
                worksheet.Cells[count++, col2] = "Slot allocation on device failure";

                worksheet.Cells[count, col1] = nStatData.meshOptimizationFailCount;
                worksheet.Cells[count++, col2] = ControlStrings.MESH_OPT_FAIL_CNT;

                // A watchdog reset count of "255" is shown as NA; any other value is written as
                // stored.
                if( nStatData.watchDogResetCount.Equals( "255" ) )
                {
                    worksheet.Cells[count, col1] = "NA";
                }
                else
                {
                    worksheet.Cells[count, col1] = nStatData.watchDogResetCount;
                }

                worksheet.Cells[count++, col2] = ControlStrings.WATCH_DOG_RESET_CNT;

                worksheet.Cells[count, col1] = nStatData.commissioningModeCount;
                worksheet.Cells[count++, col2] = ControlStrings.COMMISSIONING_MODE_COUNT;

                worksheet.Cells[count, col1] = nStatData.walkieTalkieEntryCount;
                worksheet.Cells[count++, col2] = ControlStrings.WALKIE_TALKIE_ENTRY_CNT;

                worksheet.Cells[count, col1] = nStatData.walkieTalkieDetectionCount;
                worksheet.Cells[count++, col2] = ControlStrings.WALKIE_TALKIE_DET_CNT;

                worksheet.Cells[count, col1] = nStatData.panelCommands;
                worksheet.Cells[count++, col2] = "Panel Commands to Device";

                worksheet.Cells[count, col1] = nStatData.dMATransferFailCount;
                worksheet.Cells[count++, col2] = "Direct Memory Access Transfer Retry";

                worksheet.Cells[count, col1] = nStatData.jammingCount;
                worksheet.Cells[count++, col2] = "Jamming Detection Count";
                worksheet.Cells[count, col1] = nStatData.retryCount;
                worksheet.Cells[count++, col2] = "End to End Retry Count";
                worksheet.Cells[count, col1] = nStatData.dataPacketsRecieved;
                worksheet.Cells[count++, col2] = "Device Messages to Gateway";

                // A false RSSI count of "65535" is shown as NA; any other value is written as
                // stored.
                if( nStatData.falseRSSIDetected.Equals( "65535" ) )
                {
                    worksheet.Cells[count, col1] = "NA";
                }
                else
                {
                    worksheet.Cells[count, col1] = nStatData.falseRSSIDetected;
                }
                worksheet.Cells[count++,col2] = "False RSSI Detection";

                worksheet.Cells[count, col1] = nStatData.slotTimeExceeded;
                worksheet.Cells[count++, col2] = ControlStrings.SLOT_TIME_EXCEED;

                //Power Fail Recovery Count	=	Table Location D40 to 48 = sum of 10 bytes
                // Power Fail Detection Count =Table	Location D32 to 40 = sum of 8 bytes

                if( WirelessPlugin.WirelessPlugin.GetActiveRegionCode() == 2 )
                {
                    // With active region code 2, the two power-fail rows are written whatever the
                    // gateway version, and the version rows in the branch below are left out.
                    worksheet.Cells[count, col1] = nStatData.powerFailRecoveryCount;
                    worksheet.Cells[count++, col2] = "Power Fail Recovery Count";

                    worksheet.Cells[count, col1] = nStatData.powerFailDetectionCount;
                    worksheet.Cells[count++, col2] = "Power Fail Detection Count";


                }
                else if( gatewaySWVersion != null && gatewaySWVersion.CompareTo( new Version( "3.0" ) ) >= 0 )
                {
                    // From gateway software version 3.0 on, the power-fail and version rows are
                    // added. Version compares part by part: "2.9" is left out, "3.0" and "3.1.2"
                    // are included, and a null version is left out.
                    worksheet.Cells[count, col1] = nStatData.powerFailRecoveryCount;
                    worksheet.Cells[count++, col2] = "Power Fail Recovery Count";

                    worksheet.Cells[count, col1] = nStatData.powerFailDetectionCount;
                    worksheet.Cells[count++, col2] = "Power Fail Detection Count";
                    //RF Version Version	=	Table Location D8 = D10(D) and D9(d)
                    worksheet.Cells[count, col1] = "\t" + nStatData.sofwareVersion;
                    worksheet.Cells[count++, col2] = "RF Version Version";

                    //SLC Version	=	Table Location D24 =D26(D) and D27(d)
                    worksheet.Cells[count, col1] = "\t" + nStatData.SLCVersion;
                    worksheet.Cells[count++, col2] = "SLC Version";


                    //Hardware Version	=	Table Location D18
                    worksheet.Cells[count, col1] = "\t" + nStatData.HWVersion;
                    worksheet.Cells[count++, col2] = "Hardware Version";
                }
                // A present noise floor of "255" is shown as NA. Any other value must parse as a
                // double; a value that does not throws, and the whole export returns -1.
                if( nStatData.presentNoiseFloor.Equals( "255" ) )
                {
                    worksheet.Cells[count, col1] = "NA";
                }
                else
                {
                    // Raw noise-floor values are stored as positive half-dB steps. For example,
                    // "150" becomes -(150 / 2) = -75 dbm.
                    double presentNoiseFloorData = -1 * ( double.Parse( nStatData.presentNoiseFloor ) / 2 );
                    worksheet.Cells[count, col1] = presentNoiseFloorData.ToString() + " dbm";
                }

                worksheet.Cells[count++, col2] = ControlStrings.PRESENT_NOISE_FLOOR;

                if( nStatData.minNoiseFloor.Equals( "255" ) )
                {
                    worksheet.Cells[count, col1] = "NA";
                }
                else
                {
                    double minNoiseFloorData = -1 * ( double.Parse( nStatData.minNoiseFloor ) / 2 );
                    worksheet.Cells[count, col1] = minNoiseFloorData.ToString() + " dbm";
                }

                worksheet.Cells[count++, col2] = ControlStrings.MIN_NOISE_FLOOR;

                if( nStatData.maxNoiseFloor.Equals( "255" ) )
                {
                    worksheet.Cells[count, col1] = nStatData.maxNoiseFloor;
                }
                else
                {
                    double maxNoiseFloorData = -1 * ( double.Parse( nStatData.maxNoiseFloor ) / 2 );
                    worksheet.Cells[count, col1] = maxNoiseFloorData.ToString() + " dbm";
                }

                worksheet.Cells[count++, col2] = ControlStrings.MX_NOISE_FLOOR;

                // Same halving and sign change as the noise floor rows: for example "160" is shown
                // as -80 dbm, and "255" as NA.
                if( nStatData.pHY_THRESOLD.Equals( "255" ) )
                {
                    worksheet.Cells[count, col1] = "NA";
                }
                else
                {
                    double pHY_THRESOLDData = -1 * ( double.Parse( nStatData.pHY_THRESOLD ) / 2 );
                    worksheet.Cells[count, col1] = pHY_THRESOLDData.ToString() + " dbm";
                }

                worksheet.Cells[count++, col2] = "RSSI Threshold";

                // One row is written per gateway child, numbered from 1.
                for( int khl = 0 ; khl < nStatData.lstGatewayChilds.Count ; khl++ )
                {
                    // One row per entry of lstGatewayChilds. For example, three children give rows
                    // labelled with the suffixes 1, 2 and 3, in list order.
                    worksheet.Cells[count, col1] = nStatData.lstGatewayChilds[khl];

                    worksheet.Cells[count++, col2] = ControlStrings.GATEWAY_CHILD + " " + (khl + 1).ToString();
                }

                // The last row of the mesh attribute list; count is one past it after this line.
                worksheet.Cells[count, col1] = nStatData.nextAvailableSlot;
                worksheet.Cells[count++, col2] = ControlStrings.NEXT_AVAIL_SLOT;
                // count is moved back onto the last written row so the formatting range ends
                // there.
                col1 = 4;
                count--;

                // The name is set before FormatHeaderInExcel runs, because that method reads it to
                // decide whether columns C to E are formatted as well.
                worksheet.Name = "Mesh Attributes";
                FormatHeaderInExcel( strNetworkStatisticsReport, worksheet, count );

                // Each later sheet starts its data at row 10, under a header on row 9.
                count = 10;
                // Moves to the next sheet number; getWorkSheet appends a sheet when the workbook
                // has fewer, and its return code is not checked here.
                iSheet_count++;
                getWorkSheet( ref worksheet );
                // startrow (1) and row (2) act as column numbers here: labels go in column A and
                // values in column B.
                worksheet.Cells[count - 1, startrow] = strMeshToMeshAttribute;
                worksheet.Cells[count - 1, row] = strMeshToMeshAttributeValue;

                (worksheet.Range["A" + (count - 1).ToString(), "B" + (count - 1).ToString()]).Interior.ColorIndex = nColorIndex;

                (worksheet.Range["A" + (count - 1).ToString(), "B" + (count - 1).ToString()]).Font.Bold = true;

                (worksheet.Range["A" + (count - 1).ToString(), "B" + (count - 1).ToString()]).Font.Size = 12;

 
                // Row order on this sheet: gateway 1 sync data first, then three rows (network ID,
                // local fault, global fault) for each further entry, labelled as neighbour 1, 2
                // and so on.
                if( nStatData.lstMGWSTATS != null && nStatData.lstMGWSTATS.Count > 0 )
                {
                    // col1 is 4 at this point, so col1 - 2 writes values into column B. The
                    // leading apostrophe keeps the time as text.
                    worksheet.Cells[count, col1 - 2] = "'" + nStatData.lstMGWSTATS[0].MGWstatsDateTime.ToString();

                    worksheet.Cells[count++, startrow] = strMultipleGWTime;
                    worksheet.Cells[count, col1 - 2] = nStatData.lstMGWSTATS[0].masterNetworkID;

                    worksheet.Cells[count++, startrow] = strNetworkID + " Gateway 1";
                    worksheet.Cells[count, col1 - 2] = nStatData.lstMGWSTATS[0].synchronizationStatus;

                    worksheet.Cells[count++, startrow] = strSyncStatus;
                    worksheet.Cells[count, col1 - 2] = nStatData.lstMGWSTATS[0].circularHopFault.ToString();

                    worksheet.Cells[count++, startrow] = strCircularHopFault;
                    worksheet.Cells[count, col1 - 2] = nStatData.lstMGWSTATS[0].linear_Hop_GREATER_255.ToString();

                    worksheet.Cells[count++, startrow] = strLinearHop_255;
                    worksheet.Cells[count, col1 - 2] = nStatData.lstMGWSTATS[0].neighbor_3.ToString();

                    worksheet.Cells[count++, startrow] = strNeighbors_3;
                    worksheet.Cells[count, col1 - 2] = nStatData.lstMGWSTATS[0].parentMismatch.ToString();

                    worksheet.Cells[count++, startrow] = strParentMismatch;
                    worksheet.Cells[count, col1 - 2] = nStatData.lstMGWSTATS[0].patternClash.ToString();

                    worksheet.Cells[count++, startrow] = strPatternClash;
                    worksheet.Cells[count, col1 - 2] = nStatData.lstMGWSTATS[0].seedClash.ToString();

                    worksheet.Cells[count++, startrow] = strSeedClash;
                    worksheet.Cells[count, col1 - 2] = nStatData.lstMGWSTATS[0].timeDiff_More_3s.ToString();

                    worksheet.Cells[count++, startrow] = strTimeDifference_3seconds;
                }

                if( nStatData.lstMGWSTATS.Count > 1 )
                {
                    // Entries from index 1 on are labelled by their index. For example,
                    // lstMGWSTATS[1] gives "Network ID Neighbors 1", "Local Fault Neighbors 1" and
                    // "Global Fault Neighbors 1".
                    for( int mgw_index = 1 ; mgw_index < nStatData.lstMGWSTATS.Count ; mgw_index++ )
                    {
                        worksheet.Cells[count, col1 - 2] = nStatData.lstMGWSTATS[mgw_index].masterNetworkID.ToString();

                        worksheet.Cells[count++, startrow] = strNetworkID + strNeigbors + mgw_index.ToString();
                        worksheet.Cells[count, col1 - 2] = nStatData.lstMGWSTATS[mgw_index].localFault.ToString();

                        worksheet.Cells[count++, startrow] = strLocalFault + strNeigbors + mgw_index.ToString();
                        worksheet.Cells[count, col1 - 2] = nStatData.lstMGWSTATS[mgw_index].globalFault.ToString();

                        worksheet.Cells[count++, startrow] = strGlobalFault + strNeigbors + mgw_index.ToString();
                    }
                }

                // Here count is one past the last written row, so the range that
                // FormatHeaderInExcel formats, A1:B{count}, includes the empty row below the list.
                worksheet.Name = "Network Sync Info";
                FormatHeaderInExcel( strNetworkStatisticsReport, worksheet, count );

                count = 10;

                // Index into lstDeviceStatistics kept in step with the foreach. It starts at -1
                // and is raised first in each pass, so the first device uses index 0.
                int localCount = -1;
                iSheet_count++;
                getWorkSheet( ref worksheet );
                // Five headers across A to E. The colour and font are applied in three ranges:
                // A–B, C–D and E.
                worksheet.Cells[count - 1, deviceCol] = strDeviceSummaryDevice;
                worksheet.Cells[count - 1, parent1Col] = strDeviceSummaryParent1;
                worksheet.Cells[count - 1, signalStrength1Col] = strDeviceSummarySignalStrength1;
                worksheet.Cells[count - 1, parent2Col] = strDeviceSummaryParent2;
                worksheet.Cells[count - 1, signalStrength2Col] = strDeviceSummarySignalStrength2;

                (worksheet.Range["A" + (count - 1).ToString(), "B" + (count - 1).ToString()]).Interior.ColorIndex = nColorIndex;

                (worksheet.Range["A" + (count - 1).ToString(), "B" + (count - 1).ToString()]).Font.Bold = true;

                (worksheet.Range["A" + (count - 1).ToString(), "B" + (count - 1).ToString()]).Font.Size = 12;

                (worksheet.Range["C" + (count - 1).ToString(), "D" + (count - 1).ToString()]).Interior.ColorIndex = nColorIndex;

                (worksheet.Range["C" + (count - 1).ToString(), "D" + (count - 1).ToString()]).Font.Bold = true;

                (worksheet.Range["C" + (count - 1).ToString(), "D" + (count - 1).ToString()]).Font.Size = 12;

                (worksheet.Range["E" + (count - 1).ToString()]).Interior.ColorIndex = nColorIndex;

                (worksheet.Range["E" + (count - 1).ToString()]).Font.Bold = true;

                (worksheet.Range["E" + (count - 1).ToString()]).Font.Size = 12;


                if( nStatData.lstDeviceStatistics != null && nStatData.lstDeviceStatistics.Count > 0 )
                {
                    foreach( DeviceStatistics dStat in nStatData.lstDeviceStatistics )
                    {
                        // Raised before the try, so the index stays in step with the foreach even
                        // when a device row throws.
                        localCount++;
                        string tag = string.Empty;
                        // The tag prefix is "D" for detector types, "M" for module types, and
                        // empty for any other type.
                        switch( nStatData.lstDeviceStatistics[localCount].deviceType )
                        {
                            case NodeType.DETECTOR:
                            case NodeType.HEAT_DETECTOR:
                            case NodeType.PHOTO_DETECTOR:
                            case NodeType.PHOTO_HEAT_DETECTOR:
                            case NodeType.ACCLIMATE_DETECTOR:
                                tag = "D";
                                break;
                            case NodeType.MONITOR_MODULE:
                            case NodeType.RELAY_MODULE:
                            case NodeType.PULLSTATION:
                            case NodeType.ISOLATE_BY_RELAY:
                            case NodeType.ISOLATE_BY_NEIGHBORS:
                            case NodeType.PAGING_MODULE:
                            case NodeType.BURGLARALARM:
                            case NodeType.SYNC_MODULE:
                            case NodeType.AVBase:
                            case NodeType.LTE_SLCINTERFACE:
                            case NodeType.GATEWAY:
                            case NodeType.LCD_UI:
                                tag = "M";
                                break;
                            default:
                                tag = string.Empty;
                                break;
                        }
                        try
                        {
                            // The device cell joins the tag and the SLC address. For example, a
                            // HEAT_DETECTOR at address 12 shows "D12", and a RELAY_MODULE at
                            // address 3 shows "M3".
                            worksheet.Cells[count, deviceCol] = tag + nStatData.lstDeviceStatistics[localCount].deviceSLCAddress;

                            // Slot and RSSI values of "127", "255" or "65535" are shown as NA
                            // throughout these sheets.
                            if( nStatData.lstDeviceStatistics[localCount].parent1SlotNumber.Equals( "127" ) ||
                                nStatData.lstDeviceStatistics[localCount].parent1SlotNumber.Equals( "255" ) ||
                                nStatData.lstDeviceStatistics[localCount].parent1SlotNumber.Equals( "65535" ) )
                            {
                                worksheet.Cells[count, parent1Col] = "NA";
                            }
                            else
                            {
                                NodeType nodeType;
                                // The parent cell joins the type prefix and the SLC address found
                                // by slot number. Slot "50" resolves to "M" plus the gateway SLC
                                // address. A slot not found in the device list gives "" plus "NA",
                                // which is "NA".
                                worksheet.Cells[count, parent1Col] = GetSLCPrefixOfNodeBySlotNumber( nStatData.lstDeviceStatistics[localCount].parent1SlotNumber, out nodeType ) + GetSLCBySlot( nStatData.lstDeviceStatistics[localCount].parent1SlotNumber );
                            }
                            if( nStatData.lstDeviceStatistics[localCount].currentRSSIReceivedFromP1.Equals( "127" ) ||
                                nStatData.lstDeviceStatistics[localCount].currentRSSIReceivedFromP1.Equals( "255" ) ||
                                nStatData.lstDeviceStatistics[localCount].currentRSSIReceivedFromP1.Equals( "65535" ) )
                            {
                                worksheet.Cells[count, signalStrength1Col] = "NA";
                            }
                            else
                            {
                                // On this sheet the stored RSSI is shown with a minus sign and a
                                // unit, so "85" becomes "-85 dbm". It is not halved like the noise
                                // floor values.
                                worksheet.Cells[count, signalStrength1Col] = "-" + nStatData.lstDeviceStatistics[localCount].currentRSSIReceivedFromP1 + " dbm";
                            }


                            if( nStatData.lstDeviceStatistics[localCount].parent2SlotNumber.Equals( "127" ) ||
                                nStatData.lstDeviceStatistics[localCount].parent2SlotNumber.Equals( "255" ) ||
                                nStatData.lstDeviceStatistics[localCount].parent2SlotNumber.Equals( "65535" ) )
                            {
                                worksheet.Cells[count, parent2Col] = "NA";

                            }
                            else
                            {
                                NodeType nodeType;
                                worksheet.Cells[count, parent2Col] = GetSLCPrefixOfNodeBySlotNumber( nStatData.lstDeviceStatistics[localCount].parent2SlotNumber, out nodeType ) + GetSLCBySlot( nStatData.lstDeviceStatistics[localCount].parent2SlotNumber );
                            }

                            if( nStatData.lstDeviceStatistics[localCount].currentRSSIReceivedFromP2.Equals( "127" ) ||
                                 nStatData.lstDeviceStatistics[localCount].currentRSSIReceivedFromP2.Equals( "255" ) ||
                                 nStatData.lstDeviceStatistics[localCount].currentRSSIReceivedFromP2.Equals( "65535" ) )
                            {
                                worksheet.Cells[count, signalStrength2Col] = "NA";
                            }
                            else
                            {
                                worksheet.Cells[count, signalStrength2Col] = "-" + nStatData.lstDeviceStatistics[localCount].currentRSSIReceivedFromP2 + " dbm";
                            }
                            // count only advances when the whole row is written. A row that throws
                            // is overwritten by the next device.
                            count++;

                        }
                        catch( Exception )
                        {

                        }
                    }

                }

                worksheet.Name = "Devices Summary";
                // The name "Devices Summary" makes FormatHeaderInExcel format all five columns
                // instead of only A and B.
                FormatHeaderInExcel( DEVICES_SUMMARY_REPORT, worksheet, count );


                count = 10;

                // The battery sheet restarts the device index and the row counter, and takes the
                // next sheet number.
                localCount = -1;
                iSheet_count++;
                getWorkSheet( ref worksheet );
                worksheet.Cells[count - 1, batteryStatusCol] = strDeviceBatteryAttributeStatus;
                worksheet.Cells[count - 1, batteryValueCol] = strDeviceBatteryAttributeValue;

                (worksheet.Range["A" + (count - 1).ToString(), "B" + (count - 1).ToString()]).Interior.ColorIndex = nColorIndex;
                (worksheet.Range["A" + (count - 1).ToString(), "B" + (count - 1).ToString()]).Font.Bold = true;
                (worksheet.Range["A" + (count - 1).ToString(), "B" + (count - 1).ToString()]).Font.Size = 12;
                if( nStatData.lstDeviceStatistics != null && nStatData.lstDeviceStatistics.Count > 0 )
                {
                    foreach( DeviceStatistics dStat in nStatData.lstDeviceStatistics )
                    {
                        localCount++;
                        string tag = string.Empty;
                        switch( nStatData.lstDeviceStatistics[localCount].deviceType )
                        {
                            case NodeType.DETECTOR:
                            case NodeType.HEAT_DETECTOR:
                            case NodeType.PHOTO_DETECTOR:
                            case NodeType.PHOTO_HEAT_DETECTOR:
                            case NodeType.ACCLIMATE_DETECTOR:
                                tag = "D";
                                break;
                            case NodeType.MONITOR_MODULE:
                            case NodeType.RELAY_MODULE:
                            case NodeType.PULLSTATION:
                            case NodeType.ISOLATE_BY_RELAY:
                            case NodeType.ISOLATE_BY_NEIGHBORS:
                            case NodeType.PAGING_MODULE:
                            case NodeType.BURGLARALARM:
                            case NodeType.SYNC_MODULE:
                            case NodeType.AVBase:
                            case NodeType.LTE_SLCINTERFACE:
                            case NodeType.GATEWAY:
                            case NodeType.LCD_UI:
                                tag = "M";
                                break;
                            default:
                                tag = string.Empty;
                                break;
                        }
                        try
                        {
                            string validVCC = string.Empty;
                            // Zero-based indexes of battery slots whose level reads "0".
                            // AddBatteryMissingInfo turns them into the description text written
                            // in column C.
                            List<int> lstBatteryMissing = new List<int>();

                            // Battery VCC arrives in millivolts and is shown in volts with two
                            // decimals. For example, "3215" gives 3.22. A result of "0" is
                            // reported as NA.
                            validVCC = Math.Round( ( double.Parse( nStatData.lstDeviceStatistics[localCount].overallBatteryVCC ) / 1000 ), 2 ).ToString();

                            // Devices of these two types are not checked for missing batteries, so
                            // their missing list stays empty.
                            if( nStatData.lstDeviceStatistics[localCount].deviceType != NodeType.LCD_UI && nStatData.lstDeviceStatistics[localCount].deviceType != NodeType.ISOLATE_BY_RELAY )
                            {
                                // Every entry of batteryLevelIndication is checked, however many
                                // there are, and each "0" adds its index.
                                for( int batteryLevelIndex = 0 ; batteryLevelIndex < nStatData.lstDeviceStatistics[localCount].batteryLevelIndication.Length ; batteryLevelIndex++ )
                                {
                                    // A battery level of "0" marks that slot as missing. The
                                    // zero-based index is stored, so it is shown as B1..B4.
                                    if( nStatData.lstDeviceStatistics[localCount].batteryLevelIndication[batteryLevelIndex].Equals( "0" ) )
                                    {
                                        lstBatteryMissing.Add( batteryLevelIndex );
                                    }
                                } 
                            }

                            // The property name reads the device from the global
                            // WirelessPlugin.objNetworkTopologyDetailed.nStatData at localCount,
                            // so that list must line up with the parameter's list. Any exception
                            // while building this object drops the device's battery row.
                            Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData.DevicesBatteryStatus objDevicesBatteryStatus = new Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData.DevicesBatteryStatus()
                                {
                                    DevicesBatteryStatus_PropertyName = "Device - " +
                                     GetTypePrefix( WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[localCount].deviceType ) +
                                     WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[localCount].deviceSLCAddress,
                                    DevicesBatteryStatus_PropertyValue = validVCC.Equals( "0" ) ? "NA" : validVCC + " V",
                                    DevicesBatteryStatus_MissingBatteriesNumbers = lstBatteryMissing,
                                    DevicesBatteryStatus_PropertyValidationError = Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatsValidationError.NONE,
                                    DevicesBatteryStatus_PropertyTooltip = ""
                                };


                            if( ( WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[localCount].deviceType == NodeType.LCD_UI ) || ( WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[localCount].deviceType == NodeType.ISOLATE_BY_RELAY ) )
                            {
                                // For these two types the object's value becomes NA; the sheet
                                // cell is set to NA separately further down.
                                objDevicesBatteryStatus.DevicesBatteryStatus_PropertyValue = "NA";
                            }

                            // Fills the description, tooltip and icon from the missing list; of
                            // these, only the description is written to the sheet.
                            AddBatteryMissingInfo( objDevicesBatteryStatus );

                            worksheet.Cells[count, batteryStatusCol] = objDevicesBatteryStatus.DevicesBatteryStatus_PropertyName;

                            // The cell is written from validVCC directly. For example "3" gives
                            // 0.003, which rounds to 0 and is shown as NA.
                            worksheet.Cells[count, batteryValueCol] = validVCC.Equals( "0" ) ? "NA" : validVCC + " V";

                            // Column C holds the description only when batteries are missing, for
                            // example "2 Batteries missing"; that column is set to red bold text
                            // on every row.
                            worksheet.Cells[count, batteryDescriptionCol] = objDevicesBatteryStatus.DevicesBatteryStatus_Description;
                            (worksheet.Range["C" + count.ToString(), "C" + count.ToString()] ).Font.Color = System.Drawing.Color.Red;
                            (worksheet.Range["C" + count.ToString(), "C" + count.ToString()] ).Font.Bold = true;

                            if( ( nStatData.lstDeviceStatistics[localCount].deviceType == NodeType.LCD_UI ) || ( nStatData.lstDeviceStatistics[localCount].deviceType == NodeType.ISOLATE_BY_RELAY ) )
                            {
                                // Overwrites the value just written, so these two types show NA
                                // whatever their VCC.
                                worksheet.Cells[count, batteryValueCol] = "NA";
                            }

                            // As on the summary sheet, a device whose row throws leaves count
                            // unchanged, and the next device is written on that row.
                            count++;
                        }
                        catch( Exception )
                        {

                        }
                    }

                }

                worksheet.Name = "Devices Battery";
                // For this sheet FormatHeaderInExcel borders only columns A and B, so the
                // description column C lies outside the bordered block.
                FormatHeaderInExcel( strDevicesBatteryReport, worksheet, count );


                int totDevices = -1;

                count = 10;
                // Each device gets its own sheet. totDevices indexes lstDeviceStatistics in step
                // with the foreach.
                foreach( DeviceStatistics dStat in nStatData.lstDeviceStatistics )
                {
                    // One sheet per device follows the four fixed sheets; with three devices they
                    // are sheets 5, 6 and 7. This loop has no try per device, so an exception
                    // while filling any device sheet ends the whole export with -1.
                    iSheet_count++;
                    getWorkSheet( ref worksheet );
                    totDevices++;
                    count = 10;
                    // Each device sheet has its attribute header on row 9 and its attribute rows
                    // from row 10.
                    worksheet.Cells[count - 1, attributeCol] = strDeviceAttribute;
                    worksheet.Cells[count - 1, attributeValueCol] = strDeviceAttributeValue;

                    (worksheet.Range["A" + (count - 1).ToString(), "B" +(count - 1).ToString()]).Interior.ColorIndex = nColorIndex;

                    (worksheet.Range["A" + (count - 1).ToString(), "B" + (count - 1).ToString()]).Font.Bold = true;

                    (worksheet.Range["A" + (count - 1).ToString(), "B" + (count - 1).ToString()]).Font.Size = 12;


                    //Serial Num
                    if( nStatData.lstDeviceStatistics[totDevices].DeviceSerialNumber != null )
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].DeviceSerialNumber;

                    (worksheet.Range["A" + count.ToString(), "B"+count.ToString()]).Interior.Color = System.Drawing.Color.Green;
                    // Each attribute row writes its value only when it is not null, but always
                    // writes the label and advances count. A null value therefore leaves an empty
                    // value cell, and later rows keep their positions. The serial row is filled
                    // green.
                    worksheet.Cells[count++, attributeCol] = ControlStrings.DEVICE_SERIAL_NUMBER;

                    //Slot number
                    if( nStatData.lstDeviceStatistics[totDevices].deviceSlotNumber != null )
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].deviceSlotNumber;
                    worksheet.Cells[count++, attributeCol] = ControlStrings.SLOT_NUMBER;


                    // Device SLC Address
                    if( nStatData.lstDeviceStatistics[totDevices].deviceSLCAddress != null )
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].deviceSLCAddress;
                    worksheet.Cells[count++, attributeCol] = "Device SLC Address";

                    //Device type
                    NodeType nodeType = nStatData.lstDeviceStatistics[totDevices].deviceType;
                    
                    // The type name comes from the scan form's fillGUINodeTypeName, not from
                    // GetDeviceType. WirelessPlugin.objScanForm must be set; otherwise the call
                    // throws and the export returns -1.
                    worksheet.Cells[count, attributeValueCol] = WirelessPlugin.WirelessPlugin.objScanForm.fillGUINodeTypeName( nStatData.lstDeviceStatistics[totDevices].deviceType );
                    worksheet.Cells[count++, attributeCol] = "Device Type";

                   //Parent 1 Slot number
                    if( nStatData.lstDeviceStatistics[totDevices].parent1SlotNumber != null )
                    {
                        // Slot numbers "127", "255" and "65535" are shown as NA; other values are
                        // written as stored.
                        if( nStatData.lstDeviceStatistics[totDevices].parent1SlotNumber.Equals( "127" ) ||
                                 nStatData.lstDeviceStatistics[totDevices].parent1SlotNumber.Equals( "255" ) ||
                                 nStatData.lstDeviceStatistics[totDevices].parent1SlotNumber.Equals( "65535" ) )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";
                        }
                        else
                        {
                            worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].parent1SlotNumber;
                        }
                    }

                    worksheet.Cells[count++, attributeCol] = ControlStrings.PARENT + " 1 " + ControlStrings.SLOT_NO;

                    //Parent 2 Slot number
                    if( nStatData.lstDeviceStatistics[totDevices].parent2SlotNumber != null )
                    {
                        if( nStatData.lstDeviceStatistics[totDevices].parent2SlotNumber.Equals( "127" ) ||
                                  nStatData.lstDeviceStatistics[totDevices].parent2SlotNumber.Equals( "255" ) ||
                                  nStatData.lstDeviceStatistics[totDevices].parent2SlotNumber.Equals( "65535" ) )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";
                        }
                        else
                        {
                            worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].parent2SlotNumber;
                        }
                    }


                    worksheet.Cells[count++, attributeCol] = ControlStrings.PARENT + " 2 " + ControlStrings.SLOT_NO;

                    //Min RSSI Received from Parent1
                    if( nStatData.lstDeviceStatistics[totDevices].minRSSIReceivedFromP1 != null )
                    {
                        if( nStatData.lstDeviceStatistics[totDevices].minRSSIReceivedFromP1.Equals( "127" ) ||
                                 nStatData.lstDeviceStatistics[totDevices].minRSSIReceivedFromP1.Equals( "255" ) ||
                                 nStatData.lstDeviceStatistics[totDevices].minRSSIReceivedFromP1.Equals( "65535" ) )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";
                        }
                        else
                        {
                            // On device sheets the RSSI values are written as stored, without the
                            // minus sign and dbm unit used on the Devices Summary sheet.
                            worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].minRSSIReceivedFromP1;
                        }
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.MIN_RSSI_FRM_P + " " + ControlStrings.PARENT + " 1";


                    //Min RSSI Received from parent2
                    if( nStatData.lstDeviceStatistics[totDevices].minRSSIReceivedFromP2 != null )
                    {
                        if( nStatData.lstDeviceStatistics[totDevices].minRSSIReceivedFromP2.Equals( "127" ) ||
                                   nStatData.lstDeviceStatistics[totDevices].minRSSIReceivedFromP2.Equals( "255" ) ||
                                   nStatData.lstDeviceStatistics[totDevices].minRSSIReceivedFromP2.Equals( "65535" ) )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";
                        }
                        else
                        {
                            worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].minRSSIReceivedFromP2;
                        }
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.MIN_RSSI_FRM_P + " " + ControlStrings.PARENT + " 2";

                    //Current RSSI Received from Parent1
                    if( nStatData.lstDeviceStatistics[totDevices].currentRSSIReceivedFromP1 != null )
                    {
                        if( nStatData.lstDeviceStatistics[totDevices].currentRSSIReceivedFromP1.Equals( "127" ) ||
                                    nStatData.lstDeviceStatistics[totDevices].currentRSSIReceivedFromP1.Equals( "255" ) ||
                                    nStatData.lstDeviceStatistics[totDevices].currentRSSIReceivedFromP1.Equals( "65535" ) )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";
                        }
                        else
                        {
                            worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].currentRSSIReceivedFromP1;
                        }
                    }

                    worksheet.Cells[count++, attributeCol] = ControlStrings.CURRENT_RSSI_FRM + " " + ControlStrings.PARENT + " 1";

                    //Current RSSI Received from Parent2
                    if( nStatData.lstDeviceStatistics[totDevices].currentRSSIReceivedFromP2 != null )
                    {
                        if( nStatData.lstDeviceStatistics[totDevices].currentRSSIReceivedFromP2.Equals( "127" ) ||
                                  nStatData.lstDeviceStatistics[totDevices].currentRSSIReceivedFromP2.Equals( "255" ) ||
                                  nStatData.lstDeviceStatistics[totDevices].currentRSSIReceivedFromP2.Equals( "65535" ) )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";
                        }
                        else
                        {
                            worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].currentRSSIReceivedFromP2;
                        }
                    }


                    worksheet.Cells[count++, attributeCol] = ControlStrings.CURRENT_RSSI_FRM + " " + ControlStrings.PARENT + " 2";
                    //WD Reset
                    if( nStatData.lstDeviceStatistics[totDevices].watchDogReset != null )
                    {
                        // From here on the counters are copied as stored, without any sentinel
                        // check.
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].watchDogReset;
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.WATCH_DOG_RESET;
                    //Device Rejoin Count
                    if( nStatData.lstDeviceStatistics[totDevices].deviceRejoinEvent != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].deviceRejoinEvent;
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.DEVICE_REJOIN_COUNT;

                    // Partial Link Recovery Count	=	Table Location D43
                    if( nStatData.lstDeviceStatistics[totDevices].partialLinkRecoveryCount != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].partialLinkRecoveryCount;
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.PARTIAL_LINK_RECOVERY_CNT;
                    //WT Det Count	=	Table Location D45
                    if( nStatData.lstDeviceStatistics[totDevices].walkieTalkieDetectionCount != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].walkieTalkieDetectionCount;
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.WALKIE_TALKIE_DET_CNT;
                    //Tamper/Trouble Count	=	Table Location D46
                    if( nStatData.lstDeviceStatistics[totDevices].tamperTroubleCount != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].tamperTroubleCount;
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.TAMPER_TRBLE_CNT;

                    //GW Messages	=	Table Location D47
                    if( nStatData.lstDeviceStatistics[totDevices].dataPacketsGenerated != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].dataPacketsGenerated;
                    }
                    worksheet.Cells[count++, attributeCol] = "Originated Data Packets";



                    //Device Messaages to GW
                    if( nStatData.lstDeviceStatistics[totDevices].dataPacketsRouted != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].dataPacketsRouted;
                    }
                    worksheet.Cells[count++, attributeCol] = "Routed Data Packets";

                    //non time sync packets	=	Table Location D51
                    if( nStatData.lstDeviceStatistics[totDevices].noHealthTrafficCount != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].noHealthTrafficCount;
                    }
                    worksheet.Cells[count++, attributeCol] = "Non Time Sync Packets";
                    //False RSSI Detection
                    if( nStatData.lstDeviceStatistics[totDevices].falseRSSIDetected != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].falseRSSIDetected;
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.FALSE_RSSI_DET;
                    //Slot Time Exceed
                    if( nStatData.lstDeviceStatistics[totDevices].slotTimeExceeded != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].slotTimeExceeded;
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.SLOT_TIME_EXCEED;
                    // Temperature, RF version and hardware version rows appear only from gateway
                    // version 3.0. The coulomb counter row appears only for AV bases.
                    if( gatewaySWVersion != null && gatewaySWVersion.CompareTo( new Version( "3.0" ) ) >= 0 )
                    {
                        nodeType = nStatData.lstDeviceStatistics[totDevices].deviceType;
                        // Compares the enum name as text, which matches the NodeType.AVBase
                        // member. Renaming that member would make this check and the later AV
                        // checks false.
                        if( nodeType.ToString() == "AVBase" )
                        {
                            if( nStatData.lstDeviceStatistics[totDevices].coulomnCounter != null )
                            {
                                worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].coulomnCounter;
                            }
                            worksheet.Cells[count++, attributeCol] = "Coulomb Counter";

                        }

                        if( nStatData.lstDeviceStatistics[totDevices].minTemperature != null )
                        {
                            worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].minTemperature;
                        }
                        worksheet.Cells[count++, attributeCol] = "Minimum Temperature";

                        if( nStatData.lstDeviceStatistics[totDevices].curTemperature != null )
                        {
                            worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].curTemperature;
                        }
                        worksheet.Cells[count++, attributeCol] = "Current Temperature";

                        if( nStatData.lstDeviceStatistics[totDevices].maxTemperature != null )
                        {
                            worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].maxTemperature;
                        }
                        worksheet.Cells[count++, attributeCol] = "Maximum Temperature";
                        //RF Version	=	Table Location D18(Major) and D19(minor)
                        if( nStatData.lstDeviceStatistics[totDevices].rfAppVerNum != null )
                        {
                            // Joins the major and build numbers with a dot, for example "2" and
                            // "15" give "2.15". Only rfAppVerNum is checked for null, so a null
                            // build number gives "2.".
                            worksheet.Cells[count, attributeValueCol] = "\t" + nStatData.lstDeviceStatistics[totDevices].rfAppVerNum + "." + nStatData.lstDeviceStatistics[totDevices].rfAppBuildNum;
                        }
                        worksheet.Cells[count++, attributeCol] = "RF Version";
                        //Hardware Version	=	Table Location D34
                        if( nStatData.lstDeviceStatistics[totDevices].hardwareVer != null )
                        {
                            worksheet.Cells[count, attributeValueCol] = "\t" + nStatData.lstDeviceStatistics[totDevices].hardwareVer;
                        }

                        nodeType = nStatData.lstDeviceStatistics[totDevices].deviceType;
                        if( nodeType.ToString() == "AVBase" )
                        {
                            worksheet.Cells[count++, attributeCol] = "Hardware Version";
                        }
                        else
                        {
                            worksheet.Cells[count++, attributeCol] = "Hardware Version";
                        }
                    }

                    //Time ref lag(P1)
                    if( nStatData.lstDeviceStatistics[totDevices].timeSyncCorrectionFromP1 != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].timeSyncCorrectionFromP1;
                    }
                    worksheet.Cells[count++, attributeCol] = "Latest Time Sync Correction -  " + ControlStrings.PARENT + " 1";
                    //Time ref  drift(P2)
                    if( nStatData.lstDeviceStatistics[totDevices].timeSyncCorrectionFromP2 != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].timeSyncCorrectionFromP2;
                    }
                    worksheet.Cells[count++, attributeCol] = "Latest Time Sync Correction - " + ControlStrings.PARENT + " 2";
                    //SyncPacketError Count1 -Parent 1	=	Table Location D52(down by 5 indent)
                    if( nStatData.lstDeviceStatistics[totDevices].worstCaseTimeSyncCorrectionFromP1 != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].worstCaseTimeSyncCorrectionFromP1;
                    }
                    worksheet.Cells[count++, attributeCol] = "Maximum Time Sync Correction - " + ControlStrings.PARENT + " 1";

                    //SyncPacketError Count2 -Parent 2	=Table Location D52(down by 5 indent)
                    if( nStatData.lstDeviceStatistics[totDevices].worstCaseTimeSyncCorrectionFromP2 != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].worstCaseTimeSyncCorrectionFromP2;
                    }
                    worksheet.Cells[count++, attributeCol] = "Maximum Time Sync Correction - " + ControlStrings.PARENT + " 2";
                    // complete health packet retries	=	Table Location D53(down by 5 indent)
                    if( nStatData.lstDeviceStatistics[totDevices].completeHealthPacketRetry != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].completeHealthPacketRetry;
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.COMPLETE_HEALTH_PACKET_RETRY + " Count";
                    //single health packet retry count -p1	=	Table Location D55(down by 5 indent)
                    if( nStatData.lstDeviceStatistics[totDevices].healthPacketRetryWithRespectToP1 != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].healthPacketRetryWithRespectToP1;
                    }
                    worksheet.Cells[count++, attributeCol] = "Health Packet Retry - " + ControlStrings.PARENT + " 1 Count";

                    //single health packet retry count -p2	=	Table Location D56(down by 5 indent)
                    if( nStatData.lstDeviceStatistics[totDevices].healthPacketRetryWithRespectToP2 != null )
                    {
                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].healthPacketRetryWithRespectToP2;
                    }
                    worksheet.Cells[count++, attributeCol] = "Health Packet Retry - " + ControlStrings.PARENT + " 2 Count";
                    //Last Fail State	=	Table Location D67(down by 5 indent)
                    if( nStatData.lstDeviceStatistics[totDevices].lastfailedState != null )
                    {
                        // GetLastFailedStateString turns the stored code into a label; a code it
                        // does not know is shown as the stored number.
                        worksheet.Cells[count, attributeValueCol] = GetLastFailedStateString( nStatData.lstDeviceStatistics[totDevices].lastfailedState );
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.LAST_FAIL_STATE;
                    //Present Noise Floor	 =	Table Location D70(down by 5 indent)
                    if( nStatData.lstDeviceStatistics[totDevices].presentNoiseFloor != null )
                    {
                        if( nStatData.lstDeviceStatistics[totDevices].presentNoiseFloor.Equals( "127" ) ||
                                nStatData.lstDeviceStatistics[totDevices].presentNoiseFloor.Equals( "255" ) ||
                                nStatData.lstDeviceStatistics[totDevices].presentNoiseFloor.Equals( "65535" ) )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";
                        }
                        else
                        {
                            // Same scaling as the gateway noise floor: the stored value is halved
                            // and negated. For example, "181" becomes -90.5 dbm.
                            double presentNoiseFloorPerent = -1 * ( double.Parse( nStatData.lstDeviceStatistics[totDevices].presentNoiseFloor ) / 2 );
                            worksheet.Cells[count, attributeValueCol] = presentNoiseFloorPerent.ToString() + " dbm";
                        }
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.PRESENT_NOISE_FLOOR;
                    //min Noise Floor	=	Table Location D71(down by 5 indent)

                    if( nStatData.lstDeviceStatistics[totDevices].minNoiseFloor != null )
                    {
                        if( nStatData.lstDeviceStatistics[totDevices].minNoiseFloor.Equals( "127" ) ||
                                nStatData.lstDeviceStatistics[totDevices].minNoiseFloor.Equals( "255" ) ||
                                nStatData.lstDeviceStatistics[totDevices].minNoiseFloor.Equals( "65535" ) )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";
                        }
                        else
                        {
                            double minNoiseFloorData = -1 * ( double.Parse( nStatData.lstDeviceStatistics[totDevices].minNoiseFloor ) / 2 );
                            worksheet.Cells[count, attributeValueCol] = minNoiseFloorData.ToString() + " dbm";
                        }
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.MIN_NOISE_FLOOR;

                    //max Noise Floor 	=	Table Location D72(down by 5 indent)

                    if( nStatData.lstDeviceStatistics[totDevices].maxNoiseFloor != null )
                    {
                        if( nStatData.lstDeviceStatistics[totDevices].maxNoiseFloor.Equals( "127" ) ||
                              nStatData.lstDeviceStatistics[totDevices].maxNoiseFloor.Equals( "255" ) ||
                              nStatData.lstDeviceStatistics[totDevices].maxNoiseFloor.Equals( "65535" ) )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";
                        }
                        else
                        {
                            double maxNoiseFloorData = -1 * ( double.Parse( nStatData.lstDeviceStatistics[totDevices].maxNoiseFloor ) / 2 );
                            worksheet.Cells[count, attributeValueCol] = maxNoiseFloorData.ToString() + " dbm";
                        }
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.MX_NOISE_FLOOR;
                    //Phy_Thresold	=	Table Location D73(down by 5 indent
                    if( nStatData.lstDeviceStatistics[totDevices].pHY_THRESOLD != null )
                    {
                        if( nStatData.lstDeviceStatistics[totDevices].pHY_THRESOLD.Equals( "127" ) ||
                                 nStatData.lstDeviceStatistics[totDevices].pHY_THRESOLD.Equals( "255" ) ||
                                 nStatData.lstDeviceStatistics[totDevices].pHY_THRESOLD.Equals( "65535" ) )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";

                        }
                        else
                        {
                            // Same scaling as the noise floor rows, for example "150" gives -75
                            // dbm.
                            double pHY_THRESOLDData = -1 * ( double.Parse( nStatData.lstDeviceStatistics[totDevices].pHY_THRESOLD ) / 2 );
                            worksheet.Cells[count, attributeValueCol] = pHY_THRESOLDData.ToString() + " dbm";
                        }
                    }
                    worksheet.Cells[count++, attributeCol] = "RSSI Threshold";
                    //Child1 slot	=	Table Location D75-D6
                    if( nStatData.lstDeviceStatistics[totDevices].child1SlotNumber != null )
                    {
                        if( nStatData.lstDeviceStatistics[totDevices].child1SlotNumber.Equals( "127" ) ||
                                  nStatData.lstDeviceStatistics[totDevices].child1SlotNumber.Equals( "255" ) ||
                                  nStatData.lstDeviceStatistics[totDevices].child1SlotNumber.Equals( "65535" ) )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";
                        }
                        else
                        {
                            // Child slot numbers are written as stored unless they are one of the
                            // three sentinel values.
                            worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].child1SlotNumber;
                        }
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.CHILD + " 1 " + ControlStrings.SLOT_NO;
                    //Child2 slot	=	Table Location D77-D6
                    if( nStatData.lstDeviceStatistics[totDevices].child2SlotNumber != null )
                    {
                        if( nStatData.lstDeviceStatistics[totDevices].child2SlotNumber.Equals( "127" ) ||
                                nStatData.lstDeviceStatistics[totDevices].child2SlotNumber.Equals( "255" ) ||
                                nStatData.lstDeviceStatistics[totDevices].child2SlotNumber.Equals( "65535" ) )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";
                        }
                        else
                        {
                            worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].child2SlotNumber;
                        }
                    }

                    worksheet.Cells[count++, attributeCol] = ControlStrings.CHILD + " 2 " + ControlStrings.SLOT_NO;
                    //Child3 slot	=	Table Location D79-D6
                    if( nStatData.lstDeviceStatistics[totDevices].child3SlotNumber != null )
                    {
                        if( nStatData.lstDeviceStatistics[totDevices].child3SlotNumber.Equals( "127" ) ||
                                nStatData.lstDeviceStatistics[totDevices].child3SlotNumber.Equals( "255" ) ||
                                nStatData.lstDeviceStatistics[totDevices].child3SlotNumber.Equals( "65535" ) )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";
                        }
                        else
                        {
                            worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].child3SlotNumber;
                        }
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.CHILD + " 3 " + ControlStrings.SLOT_NO;
                    //Child4 slot	=	Table Location D81-D6
                    if( nStatData.lstDeviceStatistics[totDevices].child4SlotNumber != null )
                    {
                        if( nStatData.lstDeviceStatistics[totDevices].child4SlotNumber.Equals( "127" ) ||
                                nStatData.lstDeviceStatistics[totDevices].child4SlotNumber.Equals( "255" ) ||
                                nStatData.lstDeviceStatistics[totDevices].child4SlotNumber.Equals( "65535" ) )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";
                        }
                        else
                        {
                            worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].child4SlotNumber;
                        }
                    }
                    worksheet.Cells[count++, attributeCol] = ControlStrings.CHILD + " 4 " + ControlStrings.SLOT_NO;

                    //Radio battery status values 	=	Table Location D83 to D90
                    for( int i = 0 ; i < 4 ; i++ )
                    {
                        // These two device types show NA for every battery row.
                        if( nStatData.lstDeviceStatistics[totDevices].deviceType == NodeType.ISOLATE_BY_RELAY || nStatData.lstDeviceStatistics[totDevices].deviceType == NodeType.LCD_UI )
                        {
                            worksheet.Cells[count, attributeValueCol] = "NA";
                        }
                        else if( nStatData.lstDeviceStatistics[totDevices].batteryLevelIndication[i] != null )
                        {
                            // The loop reads four entries, so for other device types
                            // batteryLevelIndication must hold at least four. Fewer throws, and
                            // the export returns -1.
                            worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].batteryLevelIndication[i];
                        }

                        worksheet.Cells[count++, attributeCol] = "RADIO " + ControlStrings.BATTERY_LVL_INDIC_BATTERY + " " + (i + 1).ToString();
                    }

                    if( ( nStatData.lstDeviceStatistics[totDevices].deviceType == NodeType.ISOLATE_BY_RELAY ) || ( nStatData.lstDeviceStatistics[totDevices].deviceType == NodeType.LCD_UI ) )
                    {
                        worksheet.Cells[count, attributeValueCol] = "NA";
                    }
                    else if( nStatData.lstDeviceStatistics[totDevices].overallBatteryVCC != null )
                    {
                        // Written in volts without a unit: "3215" gives 3.22 here, while the
                        // Devices Battery sheet shows "3.22 V".
                        worksheet.Cells[count, attributeValueCol] = Math.Round( ( double.Parse( nStatData.lstDeviceStatistics[totDevices].overallBatteryVCC ) / 1000 ), 2 ).ToString();
                    }

                    worksheet.Cells[count++, attributeCol] = "Loaded RADIO Battery Status";

                        // The four extra AV battery rows are numbered 5 to 8, continuing after the
                        // four radio batteries.
                        if( gatewaySWVersion != null && gatewaySWVersion.CompareTo( new Version( "3.0" ) ) >= 0 )
                        {
                            nodeType = nStatData.lstDeviceStatistics[totDevices].deviceType;
                            // AV base devices get eleven more rows: four AV battery levels, then
                            // seven settings read from UtilitySupport.
                            if( nodeType.ToString() == "AVBase" )
                            {
                                for( int i = 0 ; i < 4 ; i++ )
                                {
                                    if( nStatData.lstDeviceStatistics[totDevices].deviceType == NodeType.ISOLATE_BY_RELAY || nStatData.lstDeviceStatistics[totDevices].deviceType == NodeType.LCD_UI )
                                    {
                                        worksheet.Cells[count, attributeValueCol] = "NA";

                                    }
                                    else if( nStatData.lstDeviceStatistics[totDevices].batteryLevelIndicationAV[i] != null )
                                    {
                                        // The entries of batteryLevelIndicationAV are read in the
                                        // same way as the radio batteries, so that array also
                                        // needs at least four entries.
                                        worksheet.Cells[count, attributeValueCol] = nStatData.lstDeviceStatistics[totDevices].batteryLevelIndicationAV[i];
                                    }

                                    worksheet.Cells[count++, attributeCol] = "AV Battery " + (i + 5).ToString();
                                }
                                // SetAVBaseValues fills the static UtilitySupport fields that the
                                // following rows read.
                                UtilitySupport.SetAVBaseValues( WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[totDevices].AVBaseConfig1,
             WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[totDevices].AVBaseConfig2,
             WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[totDevices].AVBatteryInfo );

                                // Each setting row writes its label even when the value is null,
                                // so the labels keep a fixed order on every AV base sheet.
                                if( UtilitySupport.strAVBaseCandela != null )
                                { worksheet.Cells[count, attributeValueCol] = UtilitySupport.strAVBaseCandela; }
                                worksheet.Cells[count++, attributeCol] = "AV Base Candela";

                                if( UtilitySupport.strAVBaseVersion != null )
                                { worksheet.Cells[count, attributeValueCol] = "\t" + UtilitySupport.strAVBaseVersion; }
                                worksheet.Cells[count++, attributeCol] = "AV Base Version";

                                if( UtilitySupport.strAVBaseAudibleType != null )
                                { worksheet.Cells[count, attributeValueCol] = UtilitySupport.strAVBaseAudibleType; }
                                worksheet.Cells[count++, attributeCol] = "AV Base AudibleType";

                                if( UtilitySupport.strAVBaseModulation != null )
                                { worksheet.Cells[count, attributeValueCol] = UtilitySupport.strAVBaseModulation; }
                                worksheet.Cells[count++, attributeCol] = "AV Base Modulation";

                                if( UtilitySupport.strAVBaseVolume != null )
                                { worksheet.Cells[count, attributeValueCol] = UtilitySupport.strAVBaseVolume; }
                                worksheet.Cells[count++, attributeCol] = "AV Base Volume";

                                if( UtilitySupport.strAVBaseWireType != null )
                                { worksheet.Cells[count, attributeValueCol] = UtilitySupport.strAVBaseWireType; }
                                worksheet.Cells[count++, attributeCol] = "AV Base WireType";

                                if( UtilitySupport.strAVBaseMounting != null )
                                { worksheet.Cells[count, attributeValueCol] = UtilitySupport.strAVBaseMounting; }
                                // This row does not advance count, so for AV bases count ends on
                                // the Mounting row and the formatted range stops there. For other
                                // devices count is one past the last row.
                                worksheet.Cells[count, attributeCol] = "AV Base Mounting";
                             }
                        }

                    // Worksheet tabnames

                    string tabname = getWorkSheetName( nStatData, totDevices );
                    // Excel rejects duplicate sheet names, so a clash gets a leading underscore.
                    // Only one such rename is tried.
                    foreach( Worksheet testworksheet in workbook.Sheets )
                    {
                        if( testworksheet.Name.Equals( tabname ) )
                        {
                            tabname = "_" + tabname;
                            break;
                        }
                    }

                    // Device sheet names start with "Slot" or " (", so they never equal "Devices
                    // Summary", and FormatHeaderInExcel formats only columns A and B on them.
                    worksheet.Name = tabname;


                    FormatHeaderInExcel( strNetworkStatisticsReport, worksheet, count );
                }
                #endregion
                #region Save content in a new Excel file.
                // All sheets are saved in one call, after the last device sheet.
                iresult = SaveAndClose( strFileName );
                #endregion
                return iresult;
            }
            catch( Exception )
            {
                return -1;
            }
        }
        /// <summary>
        /// This event returns Device Last Fail State by converting string value 
        /// 0-255 HEX value,which are fail states
        /// </summary>
        /// <param name="strNumber"></param>
        /// <returns></returns>
        private string GetLastFailedStateString( string strNumber )
        {
            // Matches the exact decimal text, so "02" or "0x02" fall through to the default and
            // are returned unchanged. For example "53" gives "Jamming Fail" and "99" gives "99".
            switch( strNumber )
            {

                case "0":
                    return strNoInterruptPending;
                case "2":
                    return strBrownoutReset;
                case "4":
                    return strResetorNonMaskableInterruptBOR;
                case "6":
                    return strPowerManagementModuleSoftwareBrownoutResetBOR;
                case "8":
                    return strWakeupfromLowPowerModeBOR;
                case "10":
                    return strSecurityViolationBOR;
                case "12":
                    return strLowsideSupplyVoltageSupervisorPOR;
                case "14":
                    return strHighsideSupplyVoltageSupervisorPOR;
                case "16":
                    return strSupplyVoltageMonitorLowsideOVPPOR;
                case "18":
                    return strSupplyVoltageMonitorHighsideOVPPOR;
                case "20":
                    return strPowerManagementModuleSoftwarePowerOnResetPOR;
                case "22":
                    return strWatchdogTimeoutPOR;
                case "24":
                    return strWatchdogTimeoutPasswordViolationPOR;
                case "26":
                    return strFlashPasswordViolationPOR;
                case "28":
                    return strPhaseLockedLoopUnlockPOR;
                case "30":
                    return strPERFPeripheralOrConfigurationAreaPOR;
                case "32":
                    return strPowerManagementModulePasswordViolationPOR;
                case "34":
                    return str34;
                case "51":
                    return strLinkFail;
                case "52":
                    return strTamperFail;
                case "53":
                    return strJammingFail;
                case "54":
                    return strBatteryFail;
                case "55":
                    return strProfileResetFail;
                case "56":
                    return strMeshRestructuringFail;
                case "57":
                    return strCollapseFail;
                case "58":
                    return strSilenceFail;
                case "59":
                    return strParentsFail;
                case "60":
                    return strSecurityFail;
                case "61":
                    return strProfileFail;
                case "62":
                    return strHealthCounterFail;
                case "63":
                    return strPhaseFailure;
                case "64":
                    return strSanitaryCheckFailure;

                default:
                    return strNumber;
            }
        }

        /// <summary>
        /// This method Adds the missing battery info onto the function call parameter.
        /// </summary>
        /// <param name="objDevicesBatteryStatus"></param>
        private void AddBatteryMissingInfo( Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData.DevicesBatteryStatus objDevicesBatteryStatus )
        {
            // An empty missing list clears the description, tooltip and icon, so the Excel
            // description column stays blank for that device.
            if( objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers.Count > 0 )
            {
                if( objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers.Count == 1 )
                {
                    // One missing battery gives the singular text; for example three give "3
                    // Batteries missing".
                    objDevicesBatteryStatus.DevicesBatteryStatus_Description = "1 Battery missing";
                }
                else
                {
                    objDevicesBatteryStatus.DevicesBatteryStatus_Description = string.Format( "{0} Batteries missing", objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers.Count );
                }

                // The image path is resolved relative to the WPF resource assembly, so it depends
                // on the Images folder being deployed next to it.
                Uri imagePath = new Uri( System.IO.Path.Combine( System.IO.Path.GetDirectoryName( System.Windows.Application.ResourceAssembly.Location ), "Images/GentImages/temper_fault.png" ), UriKind.Absolute );
                // Any exception from building this path or loading the image propagates to the
                // per-device catch in exportToExcelNetworkStats, so that device's battery row is
                // not written.
                objDevicesBatteryStatus.DevicesBatteryStatus_IconIndicator = new System.Windows.Media.Imaging.BitmapImage( imagePath );

                string strSlotDisplay = "";
                string strBatteryDisplay = "";

                for( int strIndex = 0 ; strIndex < objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers.Count ; strIndex++ )
                {
                    // Before the last item, the trailing comma is replaced by '&'. For example,
                    // missing indexes {0, 2, 3} give "B1,B3&B4" and "1,3&4".
                    if( strIndex != 0 && strIndex == objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers.Count - 1 )
                    {
                        strSlotDisplay = strSlotDisplay.TrimEnd( new char[] { ',' } );
                        strSlotDisplay += "&";

                        strBatteryDisplay = strBatteryDisplay.TrimEnd( new char[] { ',' } );
                        strBatteryDisplay += "&";
                    }

                    strSlotDisplay += "B" + ( objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers[strIndex] + 1 ).ToString() + ",";
                    strBatteryDisplay += ( objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers[strIndex] + 1 ).ToString() + ",";
                }

                // Removes the comma left after the last item. For a single missing index {1} the
                // results are "B2" and "2".
                strSlotDisplay = strSlotDisplay.TrimEnd( new char[] { ',' } );
                strBatteryDisplay = strBatteryDisplay.TrimEnd( new char[] { ',' } );

                if( objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers.Count == 1 )
                {
                    // For example, with index {1} the tooltip reads "Battery (B2) is missing in
                    // slot number 2".
                    objDevicesBatteryStatus.DevicesBatteryStatus_PropertyTooltip = string.Format( "Battery ({0}) is missing in slot number {1}", strSlotDisplay, strBatteryDisplay );
                }
                else
                {
                    objDevicesBatteryStatus.DevicesBatteryStatus_PropertyTooltip = string.Format( "Battery ({0}) are missing in slot number {1}", strSlotDisplay, strBatteryDisplay );
                }
            }
            else
            {
                objDevicesBatteryStatus.DevicesBatteryStatus_Description = null;
                objDevicesBatteryStatus.DevicesBatteryStatus_PropertyTooltip = null;
                objDevicesBatteryStatus.DevicesBatteryStatus_IconIndicator = null;
            }
        }

        /// <summary>
        /// Finds the device whose slot number equals strSlotNumber in the global statistics list
        /// and returns its "M" or "D" prefix from GetTypePrefix. deviceType receives the matching
        /// type.
        /// </summary>
        private string GetSLCPrefixOfNodeBySlotNumber( string strSlotNumber, out NodeType deviceType )
        {
            try
            {
                // Slot "50" is resolved to the gateway without searching the device list.
                if( strSlotNumber.Equals( "50" ) )
                {
                    deviceType = NodeType.GATEWAY;
                    return "M";
                }
                for( int i = 0 ; i < WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics.Count ; i++ )
                {
                    // The match is on exact text, so "05" does not find slot "5". A device with a
                    // null slot number throws, the catch swallows it, and the method returns the
                    // empty prefix.
                    if( WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[i].deviceSlotNumber.Equals( strSlotNumber ) )
                    {
                        deviceType = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[i].deviceType;
                        return GetTypePrefix( deviceType );

                    }
                }
            }
            catch( Exception )
            {

            }
            // No matching slot gives an empty prefix, and deviceType is set to UNINITIALIZED.
            deviceType = NodeType.UNINITIALIZED;
            return string.Empty;
        }


        /// <summary>
        /// Returns "M" for the module types listed and "D" for every other value. The unlisted
        /// types include ISOLATE_BY_NEIGHBORS, PAGING_MODULE and BURGLARALARM, which the tag
        /// switches in exportToExcelNetworkStats mark "M".
        /// </summary>
        private string GetTypePrefix( NodeType enumNodeType )
        {
            try
            {
                switch( enumNodeType )
                {
                    case NodeType.GATEWAY:
                    case NodeType.SYNC_MODULE:
                    case NodeType.MONITOR_MODULE:
                    case NodeType.LCD_UI:
                    case NodeType.LTE_SLCINTERFACE:
                    case NodeType.RELAY_MODULE:
                    case NodeType.ISOLATE_BY_RELAY:
                    case NodeType.AVBase:
                    case NodeType.PULLSTATION:
                        return "M";
                    default:
                        return "D";
                }
            }
            catch( Exception )
            {
              
            }
            return "D";
        }
        /// <summary>
        /// Returns the SLC address of the device in the given slot, searched in the global
        /// statistics list; slot "50" is answered from the gateway data. When no device matches or
        /// anything throws, the result is "NA".
        /// </summary>
        private string GetSLCBySlot( string strSlotNumber )
        {
            try
            {
                if( strSlotNumber.Equals( "50" ) )
                {
                    if( WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.slcAddress != null &&
                        !WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.slcAddress.Equals( string.Empty ) )
                    {
                        return WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.slcAddress;
                    }
                    // Falls back to the communicator node's SLC address when the statistics data
                    // has none.
                    return WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.iSLCAddress.ToString();
                }
                for( int i = 0 ; i < WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics.Count ; i++ )
                {
                    if( WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[i].deviceSlotNumber.Equals( strSlotNumber ) )
                    {
                        // For example, if the device in slot "7" has SLC address "23", the result
                        // is "23".
                        return WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[i].deviceSLCAddress;

                    }
                }
            }
            catch( Exception )
            {

            }
            return "NA";
        }
        /// <summary>
        /// Finishes a network statistics sheet. It aligns and borders rows 1 to iCount, autofits,
        /// writes the title block and colours rows 1 to 8. The caller must name the sheet first,
        /// because "Devices Summary" also gets columns C to E. Any exception is swallowed and
        /// leaves the sheet partly formatted.
        /// </summary>
        private static void FormatHeaderInExcel( string strNetworkStatisticsReport, Worksheet worksheet, int iCount )
        {

            try
            {
                #region Declaration
                const string strSiteName = "Site Name";
                const string strLocation = "Location/Description";
                const string strDate = "Date";
                #endregion
                #region appy header
                // The summary sheet has five columns, so its alignment, borders and black header
                // also cover C–E. The later A–B/A–D formatting runs for every sheet.
                if( worksheet.Name == "Devices Summary" )
                {
                     (worksheet.Range["A" + 1, "A" + iCount.ToString()] ). HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                     (worksheet.Range["A" + 1, "A" + iCount.ToString()] ). VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;

                     (worksheet.Range["B" + 1, "B" + iCount.ToString()] ). HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                     (worksheet.Range["B" + 1, "B" + iCount.ToString()] ). VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;

                     (worksheet.Range["C" + 1, "C" + iCount.ToString()] ). HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                     (worksheet.Range["C" + 1, "C" + iCount.ToString()] ). VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;

                     (worksheet.Range["D" + 1, "D" + iCount.ToString()] ). HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                     (worksheet.Range["D" + 1, "D" + iCount.ToString()] ). VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;

                     (worksheet.Range["E" + 1, "E" + iCount.ToString()] ). HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                     (worksheet.Range["E" + 1, "E" + iCount.ToString()] ). VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;

                     (worksheet.Range["A1", "E" + iCount.ToString()] ).BorderAround( Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous, Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, 1 );
                     (worksheet.Range["A1", "E" + iCount.ToString()] ).Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                     (worksheet.Range["A1", "E" + iCount.ToString()] ).Borders.Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium;

                     (worksheet.Range["A1", "E" + iCount.ToString()] ).BorderAround( Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous, Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, 1 );
                     (worksheet.Range["A1", "E" + iCount.ToString()] ).Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                     (worksheet.Range["A1", "E" + iCount.ToString()] ).Borders.Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium;

                    worksheet.Columns.AutoFit();
                    worksheet.Rows.AutoFit();
                }
                 (worksheet.Range["A1", "A" + iCount.ToString()] ). HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                 (worksheet.Range["A1", "A" + iCount.ToString()] ). VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;

                 (worksheet.Range["B1", "B" + iCount.ToString()] ). HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                 (worksheet.Range["B1", "B" + iCount.ToString()] ). VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;

                 (worksheet.Range["A1", "B" + iCount.ToString()] ).BorderAround( Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous, Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, 1 );
                 (worksheet.Range["A1", "B" + iCount.ToString()] ).Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                 (worksheet.Range["A1", "B" + iCount.ToString()] ).Borders.Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium;

                 (worksheet.Range["A1", "B" + iCount.ToString()] ).BorderAround( Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous, Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, 1 );
                 (worksheet.Range["A1", "B" + iCount.ToString()] ).Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                 (worksheet.Range["A1", "B" + iCount.ToString()] ).Borders.Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium;

                worksheet.Columns.AutoFit();
                worksheet.Rows.AutoFit();

                // The title block is written after AutoFit, from row 1 down, in the same layout as
                // in exportToExcel: title, site, location rows, date.
                int row = 1;
                worksheet.Cells[row++, 1] = strNetworkStatisticsReport;
                worksheet.Cells[row++, 1] = strSiteName + " : " + ToolGlobals.strFileName.Replace( ".mdb", "" );
                int maxLength = 55;
                if( ToolGlobals.strLocation != null )
                {
                    if( ToolGlobals.strLocation != "" )
                    {
                        if( ToolGlobals.strLocation.Length <= maxLength )
                        {
                            worksheet.Cells[row++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                        }
                        // The literal 55 equals maxLength, so a location longer than one row
                        // always takes this splitting branch.
                        if( ToolGlobals.strLocation.Length > 55 )
                        {
                            int iindexCount = ToolGlobals.strLocation.Length / maxLength;
                            int iSubStringCount = 0;
                            for( int index = 0 ; index < iindexCount ; index++ )
                            {
                                iSubStringCount = maxLength * index;
                                if( index == 0 )
                                {
                                    worksheet.Cells[row++, 1] = strLocation + " : " + ToolGlobals.strLocation.Substring( iSubStringCount, maxLength );
                                }
                                else
                                {
                                    worksheet.Cells[row++, 1] = ToolGlobals.strLocation.Substring( iSubStringCount, maxLength );
                                }
                            }
                            if( ( iindexCount * maxLength ) < ToolGlobals.strLocation.Length )
                            {
                                worksheet.Cells[row++, 1] = ToolGlobals.strLocation.Substring( iindexCount * maxLength );
                            }
                        }
                    }
                    else
                    {
                        worksheet.Cells[row++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                    }
                }
                else
                {
                    worksheet.Cells[row++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                }
                worksheet.Cells[row, 1] = strDate + " : " + DateTime.Now.Date.ToShortDateString();
                // The header block is coloured down to row 8 regardless of how many location rows
                // were written.
                int count = 8;

                // The summary sheet gets the black block with white text across A to E. Every
                // sheet then gets the black block in A and B, and white 18-point text in A to D.
                if( worksheet.Name == "Devices Summary" )
                {
                    (worksheet.Range["A1", "A" + count.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                    (worksheet.Range["B1", "B" + count.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                    (worksheet.Range["C1", "C" + count.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                    (worksheet.Range["D1", "D" + count.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                    (worksheet.Range["E1", "E" + count.ToString()] ).Interior.Color = System.Drawing.Color.Black;

                    (worksheet.Range["A1", "A" + count.ToString()] ).Font.Size = 18;
                    (worksheet.Range["B1", "B" + count.ToString()] ).Font.Size = 18;
                    (worksheet.Range["C1", "C" + count.ToString()] ).Font.Size = 18;
                    (worksheet.Range["D1", "D" + count.ToString()] ).Font.Size = 18;
                    (worksheet.Range["E1", "E" + count.ToString()] ).Font.Size = 18;


                    (worksheet.Range["A1", "A" + count.ToString()] ).Font.Color = System.Drawing.Color.White;
                    (worksheet.Range["B1", "B" + count.ToString()] ).Font.Color = System.Drawing.Color.White;
                    (worksheet.Range["C1", "C" + count.ToString()] ).Font.Color = System.Drawing.Color.White;
                    (worksheet.Range["D1", "D" + count.ToString()] ).Font.Color = System.Drawing.Color.White;
                    (worksheet.Range["E1", "E" + count.ToString()] ).Font.Color = System.Drawing.Color.White;

                    (worksheet.Range["A1", "E5"] ).Font.Bold = true;


                }

                (worksheet.Range["A1", "A" + count.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                (worksheet.Range["B1", "B" + count.ToString()] ).Interior.Color = System.Drawing.Color.Black;

                (worksheet.Range["A1", "A" + count.ToString()] ).Font.Size = 18;
                (worksheet.Range["B1", "B" + count.ToString()] ).Font.Size = 18;
                (worksheet.Range["C1", "C" + count.ToString()] ).Font.Size = 18;
                (worksheet.Range["D1", "D" + count.ToString()] ).Font.Size = 18;

                (worksheet.Range["A1", "A" + count.ToString()] ).Font.Color = System.Drawing.Color.White;
                (worksheet.Range["B1", "B" + count.ToString()] ).Font.Color = System.Drawing.Color.White;
                (worksheet.Range["C1", "C" + count.ToString()] ).Font.Color = System.Drawing.Color.White;
                (worksheet.Range["D1", "D" + count.ToString()] ).Font.Color = System.Drawing.Color.White;

                (worksheet.Range["A1", "D5"] ).Font.Bold = true;
                #endregion
            }
            catch( Exception )
            {
            }
        }
        /// <summary>
        /// Builds the tab name for device iDeviceCount from its slot number, its type tag and its
        /// SLC address.
        /// </summary>
        private string getWorkSheetName( NetworkStatisticsData nStatData, int iDeviceCount )
        {
            string tabname = string.Empty;
            try
            {

                // The tab name is "Slot n (Tag SLC)", for example "Slot 5 (D12)". The slot part is
                // omitted when the slot number is a sentinel value.
                if( nStatData.lstDeviceStatistics[iDeviceCount].deviceSlotNumber != null && !nStatData.lstDeviceStatistics[iDeviceCount].deviceSlotNumber.Equals( "127" ) && !nStatData.lstDeviceStatistics[iDeviceCount].deviceSlotNumber.Equals( "255" ) && !nStatData.lstDeviceStatistics[iDeviceCount].deviceSlotNumber.Equals( "65535" ) )
                {
                    tabname = "Slot " + nStatData.lstDeviceStatistics[iDeviceCount].deviceSlotNumber;
                }


                string tag = string.Empty;
                switch( nStatData.lstDeviceStatistics[iDeviceCount].deviceType )
                {
                    case NodeType.DETECTOR:
                    case NodeType.HEAT_DETECTOR:
                    case NodeType.PHOTO_DETECTOR:
                    case NodeType.PHOTO_HEAT_DETECTOR:
                    case NodeType.ACCLIMATE_DETECTOR:
                        tag = "D";
                        break;
                    case NodeType.MONITOR_MODULE:
                    case NodeType.RELAY_MODULE:
                    case NodeType.PULLSTATION:
                    case NodeType.ISOLATE_BY_RELAY:
                    case NodeType.ISOLATE_BY_NEIGHBORS:
                    case NodeType.PAGING_MODULE:
                    case NodeType.BURGLARALARM:
                    case NodeType.SYNC_MODULE:
                    case NodeType.AVBase:
                    case NodeType.LTE_SLCINTERFACE:
                    case NodeType.GATEWAY:
                    case NodeType.LCD_UI:
                        tag = "M";
                        break;
                    default:
                        tag = string.Empty;
                        break;
                }

                // With a sentinel slot number the name has no slot part and starts with " (", for
                // example " (M3)". An unlisted type gives an empty tag, for example "Slot 5 (12)".
                tabname += " (" + tag + nStatData.lstDeviceStatistics[iDeviceCount].deviceSLCAddress.ToString() + ")";

                return tabname;
            }
            catch( Exception )
            {
                // On failure, the device index is appended to whatever was built so far, to keep
                // names distinct.
                return tabname + iDeviceCount.ToString();
            }
        }
        /// <summary>
        /// Return rssi for neighbours
        /// </summary>
        /// <param name="dRSSI"></param>
        /// <returns></returns>
        private string rSSIdisplayText( DeviceStatisticsRSSI dRSSI )
        {
            try
            {
                // Returns an empty string whatever dRSSI holds.
                return string.Empty;
            }
            catch( Exception )
            {
                return "";
            }
        }
        /// <summary>
        /// Writes the "Neighbor Data" sheet. Rows from 13 list each valid slot's SLC address and
        /// slot number, row 11 holds device labels above the slot columns from C, and row 12 holds
        /// slot numbers. The grid below is filled with RSSI values. Returns 0, -1 on any failure,
        /// or -10 if saving fails.
        /// </summary>
        public int exportToExcelNeighboursData( string strFileName, NetworkStatisticsData nStatData )
        {
            #region Declaration

            const string strRSSIHEADER = "Neighbor Data Report";
            const string strRSSIDESC = "Neighbor Data collection time";
            const string strSiteName = "Site Name";
            const string strLocation = "Location/Description";
            const string strDate = "Date";

            string strStatus = string.Empty;

            #endregion
            try
            {
                int iresult = CreateAndOpenWorkBook( strFileName );
                if( iresult != 0 )
                {
                    return -1;
                }
                Worksheet worksheet = null;
                iSheet_count = 1;
                iresult = getWorkSheet( ref worksheet );

                if( worksheet == null )
                {
                    return -1;
                }

                if( iresult != 0 )
                {
                    return -1;
                }
                #region export the data
                // Layout: the collection time is at row 10, column headers at rows 11–12, and the
                // device rows start at 13.
                int count = 13;
                // Counts valid slots from the end of lstDeviceStatisticsRSSI: with three valid
                // slots, the first takes the last entry, the second the one before it, and the
                // third the one before that.
                int slcSerialCount = 1;
                // Column headers: "SLC Address" on row 11 in A and "Slot Number" on row 12 in B.
                // Row 10 holds the collection time.
                worksheet.Cells[count - 2, 1] = "SLC Address";
                worksheet.Cells[count - 1, 2] = "Slot Number";


                (worksheet.Range["A" + (count - 2).ToString(), "B" + (count - 1).ToString()]  ).Interior.ColorIndex = nColorIndex;
                (worksheet.Range["A" + (count - 2).ToString(), "B" + (count - 1).ToString()]  ).Font.Bold = true;

                (worksheet.Range["A" + (count - 2).ToString(), "B" + (count - 1).ToString()]  ).Font.Size = 12;

                (worksheet.Range["A" + (count - 3).ToString(), "B" + (count - 3).ToString()]  ).Interior.ColorIndex = nColorIndex;
                (worksheet.Range["A" + (count - 3).ToString(), "B" + (count - 3).ToString()]  ).Font.Bold = true;

                (worksheet.Range["A" + (count - 3).ToString(), "B" + (count - 3).ToString()]  ).Font.Size = 12;

                worksheet.Cells[count - 3, 1] = strRSSIDESC;
                // As on the statistics sheets, a collection time later than now is shown as
                // Unknown.
                if( nStatData.statsDateTimeRSSI > System.DateTime.Now )
                {
                    worksheet.Cells[(count - 3), 2] = "'Unknown";
                }
                else
                {
                    worksheet.Cells[count - 3, 2] = "'" + nStatData.statsDateTimeRSSI.ToString();
                }


                // Serial numbers of the devices in valid slots, in slot order. They decide which
                // RSSI entries fill the grid and in which row order.
                List<string> lstSNumbers = new List<string>();
                int row = 1;
                int col1 = 2;

                int iSLOTNumberIndex = 0;

                for( int iPosition = 0 ; iPosition < nStatData.SLCForNeighbors.Count ; iPosition++ )
                {
                    // An empty or "255" SLC address means no device in that slot.
                    if( nStatData.SLCForNeighbors[iSLOTNumberIndex] != "" &&
                        nStatData.SLCForNeighbors[iSLOTNumberIndex] != "255" )
                    {
                        // Each valid slot gets a row. For SLCForNeighbors {"12", "255", "7"}, rows
                        // 13 and 14 read 12 with slot 1 and 7 with slot 3.
                        worksheet.Cells[count, row] = nStatData.SLCForNeighbors[iSLOTNumberIndex].ToString();
                        // Serial numbers are taken from the end of lstDeviceStatisticsRSSI, one
                        // for each slot with a valid SLC address, so that list is assumed to be in
                        // reverse slot order.
                        uint dSerNumber = Convert.ToUInt32( nStatData.lstDeviceStatisticsRSSI[nStatData.lstDeviceStatisticsRSSI.Count - slcSerialCount].DeviceSerialNumber );
                        // The serial is parsed to uint and stored back as text, which drops any
                        // leading zeros. A non-numeric serial throws, and the export returns -1.
                        lstSNumbers.Add( dSerNumber.ToString() );

                        worksheet.Cells[count++, col1] = (iSLOTNumberIndex + 1).ToString();
                        slcSerialCount++;
                    }
                    iSLOTNumberIndex++;
                }

                #region Filling columns
                // Zero-based indexes of slots with no device. They are used below to skip those
                // slots' RSSI entries in the grid.
                List<int> lstSlotNumber = new List<int>();
                // Row 12 holds slot numbers across the grid columns, row 13 is the first device
                // row, and column 3 (C) is the first slot column.
                const int iFirstSlot = 12;
                const int iSecondSn = 13;
                const int iSecondrow = 3;
                const int iThirdSn = 13;
                count = iDATA_MESH;
                const int iInitialSlotNumH = iFirstSlot;
                col1 = 3;

                iSLOTNumberIndex = 0;

                for( int iPosition = 0 ; iPosition < nStatData.SLCForNeighbors.Count ; iPosition++ )
                {
                    if( nStatData.SLCForNeighbors[iSLOTNumberIndex] != "" && nStatData.SLCForNeighbors[iSLOTNumberIndex] != "255" )
                    {
                        // With valid slots 1 and 3, C11 holds the SLC address of slot 1 with 1 in
                        // C12, and D11 holds the address of slot 3 with 3 in D12.
                        worksheet.Cells[count, col1] = nStatData.SLCForNeighbors[iSLOTNumberIndex].ToString();
                        worksheet.Cells[iInitialSlotNumH, col1++] = ( iSLOTNumberIndex + 1 ).ToString();
                    }
                    else
                    {
                        // Slots without a device are recorded so that their RSSI columns can be
                        // skipped below.
                        lstSlotNumber.Add( iSLOTNumberIndex );
                    }
                    iSLOTNumberIndex += 1;
                }


                // count is the grid row for the current serial, row is the column whose row-11
                // header gets this device's label, and iDeviceRow is the row whose column A label
                // is rewritten.
                count = iSecondSn;

                row = iSecondrow;
                int iDeviceRow = iThirdSn;
                string strNetRSSITxt = string.Empty;
                iSLOTNumberIndex = 0;
                foreach( string strSig in lstSNumbers )
                {
                    // Searches the RSSI list for the entry with this serial; the break below means
                    // only the first match is used.
                    for( int iRssiListCount = 0 ; iRssiListCount < nStatData.lstDeviceStatisticsRSSI.Count ; iRssiListCount++ )
                    {
                        col1 = 1;
                        // Compared as exact text, so the entry's serial must match the normalised
                        // form stored in lstSNumbers.
                        if( nStatData.lstDeviceStatisticsRSSI[iRssiListCount].DeviceSerialNumber == strSig.ToString() )
                        {
                            // Neighbour RSSI values are written from right to left, starting at
                            // the last slot column. This matches the reversed iteration over
                            // rSSIFromNeighbors.
                            col1 = 2 + lstSNumbers.Count;
                            for( int iRSSiCount = nStatData.lstDeviceStatisticsRSSI[iRssiListCount].rSSIFromNeighbors.Length - 1 ; iRSSiCount > -1 ; iRSSiCount-- )
                            {

                                // With N valid slots col1 starts at N + 2. The last array entry
                                // goes to the rightmost slot column and the one before it to the
                                // next column left, and writing stops once col1 reaches 2 (column
                                // B).
                                if( col1 > 2 )
                                {
                                    // The device label, for example "D12" or "Gateway5", replaces
                                    // the plain SLC address in column A of this device's row and
                                    // in row 11 of column row.
                                    strStatus = GetDeviceIndexToAppend( nStatData.lstDeviceStatisticsRSSI[iRssiListCount].deviceType );
                                    worksheet.Cells[iDeviceRow, 1] = strStatus + nStatData.lstDeviceStatisticsRSSI[iRssiListCount].deviceSLCAddress.ToString();
                                    worksheet.Cells[iSecondSn - 2, row] = strStatus + nStatData.lstDeviceStatisticsRSSI[iRssiListCount].deviceSLCAddress.ToString();



                                    // An empty or "127" reading leaves the cell blank, but col1
                                    // still moves left, so later values keep their columns.
                                    if( nStatData.lstDeviceStatisticsRSSI[iRssiListCount].rSSIFromNeighbors[iRSSiCount] != string.Empty &&
                                        nStatData.lstDeviceStatisticsRSSI[iRssiListCount].rSSIFromNeighbors[iRSSiCount] != "127" )
                                    {
                                        // When the RSSI index belongs to an empty slot, the
                                        // preceding entry is used instead, consuming one extra
                                        // index.
                                        if( !lstSlotNumber.Contains( iRSSiCount ) )
                                        {
                                            worksheet.Cells[count, col1] = nStatData.lstDeviceStatisticsRSSI[iRssiListCount].rSSIFromNeighbors[iRSSiCount].ToString();
                                        }

                                        else
                                        {
                                            iRSSiCount--;
                                            if( nStatData.lstDeviceStatisticsRSSI[iRssiListCount].rSSIFromNeighbors[iRSSiCount] != string.Empty &&
                                                nStatData.lstDeviceStatisticsRSSI[iRssiListCount].rSSIFromNeighbors[iRSSiCount] != "127" )
                                            {
                                                worksheet.Cells[count, col1] = nStatData.lstDeviceStatisticsRSSI[iRssiListCount].rSSIFromNeighbors[iRSSiCount].ToString();

                                            }

                                        }
                                    }
                                    col1--;
                                }

                            }
                            // The next matched device uses the next column for its header label
                            // and the next row for its column A label.
                            row++;
                            iDeviceRow++;

                            break;
                        }


                    }
                    // count moves on for every serial, matched or not, while row and iDeviceRow
                    // move only on a match.
                    count++;
                }

                row--;
                count--;

                // row and count are moved back onto the last used column and row. For two matched
                // devices row ends at 4, giving column "D", and count at 14, so the border spans
                // A11:D14.
                strNetRSSITxt = GetExcelColumnName( row );

                (worksheet.Range["A" + 1, "A" + col1.ToString()] ). HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                (worksheet.Range["A" + 1, "A" + col1.ToString()] ). VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;

                (worksheet.Range["B" + 1, "B" + col1.ToString()] ). HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                (worksheet.Range["B" + 1, "B" + col1.ToString()] ). VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;

                (worksheet.Range["A11", strNetRSSITxt + count.ToString()] ).BorderAround( Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous, Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, 1 );
                (worksheet.Range["A11", strNetRSSITxt + count.ToString()] ).Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                (worksheet.Range["A11", strNetRSSITxt + count.ToString()] ).Borders.Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium;


                worksheet.Columns.AutoFit();
                worksheet.Rows.AutoFit();

                int rowCol = 1;
                worksheet.Cells[rowCol++, 1] = strRSSIHEADER;
                worksheet.Cells[rowCol++, 1] = strSiteName + " : " + ToolGlobals.strFileName.Replace( ".mdb", "" );
                int maxLength = 55;
                if( ToolGlobals.strLocation != null )
                {
                    if( ToolGlobals.strLocation != "" )
                    {
                        if( ToolGlobals.strLocation.Length <= maxLength )
                        {
                            worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                        }
                        if( ToolGlobals.strLocation.Length > maxLength )
                        {
                            int iindexCount = ToolGlobals.strLocation.Length / maxLength;
                            int iSubStringCount = 0;
                            for( int index = 0 ; index < iindexCount ; index++ )
                            {
                                iSubStringCount = maxLength * index;
                                if( index == 0 )
                                {
                                    worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation.Substring( iSubStringCount, maxLength );
                                }
                                else
                                {
                                    worksheet.Cells[rowCol++, 1] = ToolGlobals.strLocation.Substring( iSubStringCount, maxLength );
                                }
                            }
                            if( ( iindexCount * maxLength ) < ToolGlobals.strLocation.Length )
                            {
                                worksheet.Cells[rowCol++, 1] = ToolGlobals.strLocation.Substring( iindexCount * maxLength );
                            }
                        }
                    }
                    else
                    {
                        worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                    }
                }
                else
                {
                    worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                }
                worksheet.Cells[rowCol, 1] = strDate + " : " + DateTime.Now.Date.ToShortDateString();

                (worksheet.Range["A1", "A" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                (worksheet.Range["B1", "B" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                (worksheet.Range["C1", "C" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                (worksheet.Range["D1", "D" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;

                (worksheet.Range["A1", "A" + rowCol.ToString()] ).Font.Size = 18;
                (worksheet.Range["B1", "B" + rowCol.ToString()] ).Font.Size = 18;
                (worksheet.Range["C1", "C" + rowCol.ToString()] ).Font.Size = 18;
                (worksheet.Range["D1", "D" + rowCol.ToString()] ).Font.Size = 18;

                (worksheet.Range["A1", "A" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;
                (worksheet.Range["B1", "B" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;
                (worksheet.Range["C1", "C" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;
                (worksheet.Range["D1", "D" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;

                (worksheet.Range["A1", "D5"] ).Font.Bold = true;

                #endregion

                worksheet.Name = "Neighbor Data";
                #endregion



                #region Save content in a new Excel file.
                iresult = SaveAndClose( strFileName );
                #endregion
                return iresult;
            }
            catch( Exception )
            {
                return -1;
            }
        }
        /// <summary>
        /// This method Gets the excel sheet's column name by casting the column number as parameter.
        /// </summary>
        /// <param name="columnNumber"></param>
        /// <returns></returns>
        private string GetExcelColumnName( int columnNumber )
        {
            int dividend = columnNumber;
            string columnName = string.Empty;
            int modulo;

            // Builds the Excel column letters from a 1-based column number using bijective base
            // 26, so there is no zero digit. For example, 28 gives (27 % 26) = 1 → "B" and then 1
            // → "A", so the result is "AB". Zero or a negative number returns an empty string.
            while( dividend > 0 )
            {
                // Subtracting 1 before the modulo maps 1..26 onto 'A'..'Z'. Without it, 26 would
                // produce '@' instead of "Z".
                modulo = ( dividend - 1 ) % 26;
                columnName = Convert.ToChar( 65 + modulo ).ToString() + columnName;
                // For 26, modulo is 25, giving "Z", and (26 - 25) / 26 = 0 ends the loop. For 52
                // the same first step leaves 1, which adds "A" in front to give "AZ".
                dividend = (int)( ( dividend - modulo ) / 26 );
            }

            return columnName;
        }
        /// <summary>
        /// Send device tag string based on node type either in Format "DSLCADDRESS", if it is 
        /// Detector else in this format "MSLCaddress" 
        /// </summary>
        /// <param name="nodeType"></param>
        /// <returns></returns>
        private string GetDeviceIndexToAppend( NodeType nodeType )
        {
            // Unlike the tag switches in exportToExcelNetworkStats, this gives GATEWAY and
            // LTE_SLCINTERFACE the word "Gateway", and unlisted types get no prefix.
            try
            {
                string toReturn = string.Empty;

                switch( nodeType )
                {
                    case NodeType.DETECTOR:
                    case NodeType.HEAT_DETECTOR:
                    case NodeType.PHOTO_DETECTOR:
                    case NodeType.PHOTO_HEAT_DETECTOR:
                    case NodeType.ACCLIMATE_DETECTOR:
                        toReturn = "D";
                        break;
                    case NodeType.MONITOR_MODULE:
                    case NodeType.RELAY_MODULE:
                    case NodeType.PULLSTATION:
                    case NodeType.ISOLATE_BY_RELAY:
                    case NodeType.ISOLATE_BY_NEIGHBORS:
                    case NodeType.PAGING_MODULE:
                    case NodeType.BURGLARALARM:
                    case NodeType.SYNC_MODULE:
                    case NodeType.AVBase:
                    case NodeType.LCD_UI:
                        toReturn = "M";
                        break;
                    case NodeType.GATEWAY:
                    case NodeType.LTE_SLCINTERFACE:
                        toReturn = strGatewayDisplay;
                        break;
                    default:
                        toReturn = string.Empty;
                        break;
                }
                return toReturn;
            }
            catch( Exception )
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns the label prefix used on survey sheets. The trailing space separates it from the
        /// SLC address.
        /// </summary>
        private string giveNodeType( NodeType nType )
        {
            try
            {
                if( nType == NodeType.DETECTOR ||
                     nType == NodeType.HEAT_DETECTOR ||
                     nType == NodeType.PHOTO_DETECTOR ||
                     nType == NodeType.PHOTO_HEAT_DETECTOR ||
                     nType == NodeType.ACCLIMATE_DETECTOR )
                {
                    return "Detector ";
                }

                // PAGING_MODULE and BURGLARALARM are not listed here, so they get "Unknown ".
                switch( nType )
                {
                    case NodeType.GATEWAY:
                    case NodeType.LCD_UI:
                    case NodeType.MONITOR_MODULE:
                    case NodeType.RELAY_MODULE:
                    case NodeType.SYNC_MODULE:
                    case NodeType.PULLSTATION:
                    case NodeType.ISOLATE_BY_RELAY:
                    case NodeType.ISOLATE_BY_NEIGHBORS:
                    case NodeType.AVBase:
                    case NodeType.LTE_SLCINTERFACE:
                        return "Module ";

                    default:
                        return "Unknown ";
                }
            }
            catch
            {
                return "Unknown ";
            }
        }



        #region SiteSurveyExport
        /// <summary>
        /// Writes the site survey workbook. Link Quality is sheet 1, Channel Availability is added
        /// when isChannelsScanDataPresent is set, and Background Noise when
        /// isBackgroundScanDataPresent is set. bDisplayMessage adds a note on the channel sheet.
        /// Returns 0, -1 on failure, or -10 if saving fails.
        /// </summary>
        public int exportToExcelSiteSurveyData( string strFileName, List<Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager> lstSurevyDataComplete, bool bDisplayMessage )
        {
            try
            {
                #region Declaration

                const string strChannel = "Channel ";
                const int channelCol = 1;
                const int frequencyCol = 2;
                const string strChannelNumber = " Number";
                // Header of the noise value column; the noise values are written as stored.
                const string strFrequency = "RF Energy (-dBm)";

                List<int> siteData = new List<int>();
                const string strSiteTestdata = "Site Survey Data Report";
                const string strSiteName = "Site Name";
                const string strLocation = "Location/Description";
                const string strDate = "Date";
                // Headers of the link table, columns A to E. Whatever their names suggest,
                // serialCol to RSSIValCol below hold SLC address 1, SLC address 2, location 1,
                // location 2 and the RSSI value.
                const string strParentSLCAddr1 = "SLC Address Device 1";
                const string strParentSLCAddr2 = "SLC Address Device 2";
                const string strParentLocation1 = "Location Description Device 1";
                const string strParentLocation2 = "Location Description Device 2";

                const string strRSSIDesc = "RSSI Value";

                const int serialCol = 1;
                const int siteAddrCol = 2;
                const int LocationCol = 3;
                const int RSSIEnergyCol = 4;
                const int RSSIValCol = 5;

                string strTitle = string.Empty;
              
                #endregion


                int iresult = CreateAndOpenWorkBook( strFileName );
                if( iresult != 0 )
                {
                    return -1;
                }
                Worksheet worksheet = null;
                iSheet_count = 1;
                iresult = getWorkSheet( ref worksheet );

                if( worksheet == null )
                {
                    return -1;
                }

                if( iresult != 0 )
                {
                    return -1;
                }

                // Row layout of Link Quality: the recommendation title is in A12 and its text in
                // A13, "Link Test Results" is in A15, the counts are on row 18, the table header
                // is on row 20 and the link rows start at 21.
                int count = 13;

                //First Worksheet
                worksheet.Cells[count - 1, 1] = strRecommendationTitle;

                (worksheet.Range["A" + (count - 1).ToString()] ).Interior.ColorIndex = nColorIndex;
                (worksheet.Range["A" + (count - 1).ToString()] ).Font.Bold = true;
                (worksheet.Range["A" + (count - 1).ToString()] ).Font.Size = 18;

                worksheet.Cells[count++, 1] = strRecommendationExplain;

                // count is 14 after the explanation row, so this makes it 16, and the results
                // title lands on row 15.
                count += 2;

                worksheet.Cells[count - 1, 1] = "Link Test Results";
                (worksheet.Range["A" + (count - 1).ToString()] ).Interior.ColorIndex = nColorIndex;
                (worksheet.Range["A" + (count - 1).ToString()] ).Font.Bold = true;
                (worksheet.Range["A" + (count - 1).ToString()] ).Font.Size = 18;

                int goodcount = 0;
                int iGoodSig = 0;
                int poorSig = 0;
                int iActualCount = 0;
                
                int sigStrength = -1;

            
                // Labels sit in columns A, C and E of row 18; their counts go into B, D and F.
                worksheet.Cells[count + 2, 1] = "Excellent Links";
                goodcount = 0;
                worksheet.Cells[count + 2, 3] = "Good Links";
                worksheet.Cells[count + 2, 5] = "Poor Links";
           
                foreach( Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager objSS in lstSurevyDataComplete )
                {
                    // Site survey thresholds: a lower RSSI is a stronger link, so 55 or below is
                    // excellent (counted in poorSig), 56–80 good, and above 80 poor (counted in
                    // iGoodSig). Values 0 and 255 carry no reading and are excluded.
                    if( objSS.rSSIValue.Length != 0 )
                    {
                        // A value that is not a number throws, and the export returns -1.
                        sigStrength = Convert.ToInt32( objSS.rSSIValue );
                        switch( sigStrength )
                        {
                            case 0:
                            case 255:
                                // In C#, continue inside a switch continues the enclosing foreach,
                                // so readings of 0 and 255 are left out of all three counts.
                                continue;
                        }
                        iActualCount++;
                        if( sigStrength > 80 )
                        {
                            iGoodSig++;
                        }
                        else if( sigStrength <= 80 && sigStrength > 55 )
                        {
                            goodcount++;
                        }
                        else if( sigStrength <= 55 )
                        {
                            poorSig++;
                        }
                    }
                }
                // For example, readings of 40, 60 and 90 make row 18 read Excellent 1, Good 1 and
                // Poor 1.
                worksheet.Cells[count + 2, 2] = poorSig.ToString();
                worksheet.Cells[count + 2, 4] = goodcount.ToString();
                worksheet.Cells[count + 2, 6] = iGoodSig.ToString();

                (worksheet.Range["A" + (count + 2).ToString(), "F" + (count + 2).ToString()] ).Interior.ColorIndex = nColorIndex;
               
                (worksheet.Range["A" + (count + 2).ToString(), "F" + (count + 2).ToString()] ).Font.Bold = true;
                (worksheet.Range["A" + (count + 2).ToString(), "F" + (count + 2).ToString()] ).Font.Size = 18;


               
                (worksheet.Range["A" + (count + 2).ToString(), "F" + (count + 2).ToString()] ).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;

           


                worksheet.Cells[count + 4, serialCol] = strParentSLCAddr1;
                worksheet.Cells[count + 4, siteAddrCol] = strParentSLCAddr2;
                worksheet.Cells[count + 4, LocationCol] = strParentLocation1;
                worksheet.Cells[count + 4, RSSIEnergyCol] = strParentLocation2;
                worksheet.Cells[count + 4, RSSIValCol] = strRSSIDesc;


                (worksheet.Range["A" + (count + 4).ToString(), "E" + (count + 4).ToString()] ).Interior.ColorIndex = nColorIndex;
                (worksheet.Range["A" + (count + 4).ToString(), "E" + (count + 4).ToString()] ).Font.Bold = true;
                (worksheet.Range["A" + (count + 4).ToString(), "E" + (count + 4).ToString()] ).Font.Size = 14;
                // count is now 21, the first link row; startcount keeps it for the border.
                count += 5;
                int startcount = count;
                 foreach( Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager objSS in lstSurevyDataComplete )
                {
                    // Links with an empty RSSI value get no row. Readings of 0 and 255, which the
                    // counts skip, still get a row showing NA.
                    if( objSS.rSSIValue.Length != 0 )
                    {
                        worksheet.Cells[count, serialCol] = objSS.sLCAddress;
                        worksheet.Cells[count, siteAddrCol] = objSS.linkPairAddr;
                        worksheet.Cells[count, LocationCol] = "'" + objSS.currentNode.strSiteSurveyLocation;
                        // Column D shows the location of the paired device, found by serial number
                        // in the same list, or empty text when no device matches.
                        worksheet.Cells[count, RSSIEnergyCol] = "'" + getLocationDiscription( objSS.serialNumberLinkPair, lstSurevyDataComplete );

                        string strRFVal = string.Empty;

                        strRFVal = objSS.rSSIValue;
                        // RSSI values of 0 and 255 are shown as NA in the link table.
                        if(strRFVal == "0" || strRFVal== "255") {
                            worksheet.Cells[count, RSSIValCol] = "NA";
                        }
                        else
                        {
                            worksheet.Cells[count, RSSIValCol] = objSS.rSSIValue;
                        }             

                        count++;
                    }

                }


                (worksheet.Range["A1", "A" + count.ToString()] ).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                (worksheet.Range["A1", "A" + count.ToString()] ).VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;

                (worksheet.Range["B1", "B" + count.ToString()] ).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                (worksheet.Range["B1", "B" + count.ToString()] ).VerticalAlignment = Microsoft.Office.Interop.Excel.Constants.xlTop;

                (worksheet.Range["A" + startcount.ToString(), "E" + count.ToString()] ).BorderAround( Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous, Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, 1 );
                (worksheet.Range["A" + startcount.ToString(), "E" + count.ToString()] ).Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                (worksheet.Range["A" + startcount.ToString(), "E" + count.ToString()] ).Borders.Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium;

                worksheet.Columns.AutoFit();
                worksheet.Rows.AutoFit();

                #region Worksheet name and header
                int rowCol = 1;
                rowCol = 1;

                worksheet.Cells[rowCol++, 1] = strSiteTestdata;
                worksheet.Cells[rowCol++, 1] = strSiteName + " : " + ToolGlobals.strFileName.Replace( ".mdb", "" );
                int maxLength = 55;
                // Chunk width for location rows. The loop bound iindexCount is computed from
                // maxLength before the loop, so changing maxLength inside it does not change the
                // number of rows. maxLength is set back to 55 before each later title block.
                int iRemainderLength = 55;
                if( ToolGlobals.strLocation != null )
                {
                    if( ToolGlobals.strLocation != "" )
                    {
                        if( ToolGlobals.strLocation.Length <= maxLength )
                        {
                            worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                        }
                        if( ToolGlobals.strLocation.Length > maxLength )
                        {
                            int iindexCount = ToolGlobals.strLocation.Length / maxLength;
                            int iSubStringCount = 0;
                            for( int index = 0 ; index < iindexCount ; index++ )
                            {
                                iSubStringCount = iRemainderLength * index;
                                maxLength = iRemainderLength * ( index + 1 );
                                if( index == 0 )
                                {
                                    worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation.Substring( iSubStringCount, iRemainderLength );
                                }
                                else
                                {
                                    worksheet.Cells[rowCol++, 1] = ToolGlobals.strLocation.Substring( iSubStringCount, iRemainderLength );
                                }
                            }
                            if( ( iindexCount * iRemainderLength ) < ToolGlobals.strLocation.Length )
                            {
                                worksheet.Cells[rowCol++, 1] = ToolGlobals.strLocation.Substring( iindexCount * iRemainderLength );
                            }
                        }
                    }
                    else
                    {
                        worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                    }
                }
                else
                {
                    worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                }
                worksheet.Cells[rowCol, 1] = strDate + " : " + DateTime.Now.Date.ToShortDateString();

                (worksheet.Range["A1", "A" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                (worksheet.Range["B1", "B" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                (worksheet.Range["C1", "C" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                (worksheet.Range["D1", "D" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;

                (worksheet.Range["A1", "A" + rowCol.ToString()] ).Font.Size = 18;
                (worksheet.Range["B1", "B" + rowCol.ToString()] ).Font.Size = 18;
                (worksheet.Range["C1", "C" + rowCol.ToString()] ).Font.Size = 18;
                (worksheet.Range["D1", "D" + rowCol.ToString()] ).Font.Size = 18;

                (worksheet.Range["A1", "A" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;
                (worksheet.Range["B1", "B" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;
                (worksheet.Range["C1", "C" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;
                (worksheet.Range["D1", "D" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;

                (worksheet.Range["A1", "D5"] ).Font.Bold = true;

                #endregion
                worksheet.Name = "Link Quality";

                //second worksheet starts here
                if( isChannelsScanDataPresent == true )
                {
                    const int frqCol = 3;



                    // The channel sheet is sheet 2.
                    iSheet_count++;

                    getWorkSheet( ref worksheet );


                    count = 13;


                    worksheet.Cells[count - 1, 1] = "RF Test results - Channel Availability";
                    (worksheet.Range["A" + (count - 1).ToString()] ).Interior.ColorIndex = nColorIndex;
                    (worksheet.Range["A" + (count - 1).ToString()] ).Font.Bold = true;
                    (worksheet.Range["A" + (count - 1).ToString()] ).Font.Size = 18;

                    // The counts row is row 15: the available count goes into B15 and the occupied
                    // count into D15, both written later through startCo.
                    count += 2;
                    worksheet.Cells[count, 1] = "Channels Available";
                    int startCo = count;
                    worksheet.Cells[count, 3] = "Channels Occupied";

                    (worksheet.Range["A" + (count).ToString(), "D" + (count).ToString()] ).Interior.ColorIndex = nColorIndex;
                    (worksheet.Range["A" + (count).ToString(), "D" + (count).ToString()] ).Font.Bold = true;
                    (worksheet.Range["A" + (count).ToString(), "D" + (count).ToString()] ).Font.Size = 18;

                    (worksheet.Range["A" + (count).ToString(), "D" + (count).ToString()] ).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;

                    // The note goes to E15 and moves count to 16, so the "All Devices" block
                    // starts on row 19 instead of 18.
                    if( bDisplayMessage == true )
                    {
                        worksheet.Cells[count++, 5] = "1 or more devices have no data for 1 or more channels.";
                    }
                    count += 3;

                    string strChannelsAvaialble = "Channels Available";
                    string strChannelsOccupied = "Channels Occupied";

                    worksheet.Cells[count, channelCol] = strAllDevices;
                    (worksheet.Range["A" + (count).ToString()] ).Font.Bold = true;
                    (worksheet.Range["A" + (count++).ToString()] ).Interior.Color = System.Drawing.Color.LightBlue;

                    worksheet.Cells[count, 1] = strChannelsAvaialble;
                    worksheet.Cells[count, 3] = strChannelsOccupied;
                    (worksheet.Range["A" + (count).ToString()] ).Font.Bold = true;
                    (worksheet.Range["A" + (count).ToString()] ).Interior.ColorIndex = nColorIndex;
                    (worksheet.Range["C" + (count).ToString()] ).Font.Bold = true;
                    (worksheet.Range["C" + (count++).ToString()] ).Interior.ColorIndex = nColorIndex;

                    List<int> lstAvailableChannels = new List<int>();
                    List<int> lstOccuChannels = new List<int>();
                    iUnionChannels.Clear();


                    int iAvailableCount = 0;
                    string strNone = "None";
                    int count0 = 0;
                    // The order matters. fillDevcieListWithRFChannels fills iUnionChannels and
                    // GetConflictsData fills the device/channel pairs. The consolidation below
                    // must then run before getAllChannels, getNoChannelsDataSLC and
                    // ifChannelsHasNoData read the consolidated lists.
                    fillDevcieListWithRFChannels( lstSurevyDataComplete );
                    GetConflictsData( lstSurevyDataComplete );
                    // Conflicts table: the title is in G12, the headers are on row 14 in G and H,
                    // and there is one row per channel from row 15.
                    int colCou = 7;
                    int colIndex1 = 8;

                    const int starRow = 15;
                    int RowIndex = starRow;
                    worksheet.Cells[RowIndex - 3, colCou] = "Conflicts";
                    (worksheet.Range["G" + (RowIndex - 3).ToString()] ).Interior.ColorIndex = nColorIndex;
                    (worksheet.Range["G" + (RowIndex - 3).ToString()] ).Font.Bold = true;
                    (worksheet.Range["G" + (RowIndex - 3).ToString()] ).Font.Size = 18;
                    worksheet.Cells[RowIndex - 1, colCou] = "Channel Number";
                    worksheet.Cells[RowIndex - 1, colIndex1] = "Devices with occupied channels";
                    (worksheet.Range["G" + (RowIndex - 1).ToString()] ).Interior.ColorIndex = nColorIndex;
                    (worksheet.Range["H" + (RowIndex - 1).ToString()] ).Interior.ColorIndex = nColorIndex;
                   

                    // The bad-channel and no-data lists are grouped per channel number, each with
                    // the SLC addresses of the devices affected. Duplicate channels are merged
                    // into one entry.
                    lstConsolidatedBadChannelsVsDevices.Clear();
                    lstConsolidatedNoChannelsDataVsDevices.Clear();
                    // For the pairs (5, "12"), (5, "7") and (9, "12"), the result holds channel 5
                    // with ["12", "7"] and channel 9 with ["12"].
                    foreach( DeviceAndBadChannelPair objDeviceAndBadChannelPair in lstDeviceAndBadChannelPair )
                    {
                        if( lstConsolidatedBadChannelsVsDevices.Any( obj => obj.nChannelFrequency == objDeviceAndBadChannelPair.nBadFrequency ) == false )
                        {
                            ConsolidatedBadChannelsVsDevices objConsolidatedBadChannelsVsDevices = new ConsolidatedBadChannelsVsDevices();
                            objConsolidatedBadChannelsVsDevices.nChannelFrequency = objDeviceAndBadChannelPair.nBadFrequency;
                            objConsolidatedBadChannelsVsDevices.lstDevicesSerialNumbers = new List<string>();
                            objConsolidatedBadChannelsVsDevices.lstDevicesSerialNumbers.Add( objDeviceAndBadChannelPair.strSLCAddress );

                            lstConsolidatedBadChannelsVsDevices.Add( objConsolidatedBadChannelsVsDevices );
                        }
                        else
                        {
                            // Find returns a copy of the struct, but the copy holds the same
                            // List<string> reference, so Add updates the entry stored in the list.
                            lstConsolidatedBadChannelsVsDevices.Find( o => o.nChannelFrequency == objDeviceAndBadChannelPair.nBadFrequency ).lstDevicesSerialNumbers.Add( objDeviceAndBadChannelPair.strSLCAddress );
                        }
                    }

                    foreach( DeviceAndBadChannelPair objDeviceAndBadChannelPair in lstDeviceAndNoDataChannelPair )
                    {
                        if( lstConsolidatedNoChannelsDataVsDevices.Any( obj => obj.nChannelFrequency == objDeviceAndBadChannelPair.nBadFrequency ) == false )
                        {
                            ConsolidatedBadChannelsVsDevices objConsolidatedBadChannelsVsDevices = new ConsolidatedBadChannelsVsDevices();
                            objConsolidatedBadChannelsVsDevices.nChannelFrequency = objDeviceAndBadChannelPair.nBadFrequency;
                            objConsolidatedBadChannelsVsDevices.lstDevicesSerialNumbers = new List<string>();
                            objConsolidatedBadChannelsVsDevices.lstDevicesSerialNumbers.Add( objDeviceAndBadChannelPair.strSLCAddress );

                            lstConsolidatedNoChannelsDataVsDevices.Add( objConsolidatedBadChannelsVsDevices );
                        }
                        else
                        {
                            lstConsolidatedNoChannelsDataVsDevices.Find( o => o.nChannelFrequency == objDeviceAndBadChannelPair.nBadFrequency ).lstDevicesSerialNumbers.Add( objDeviceAndBadChannelPair.strSLCAddress );
                        }
                    }

                    List<int> lstAllChannels = getAllChannels();
                    if( lstAllChannels != null )
                    {
                        // Channels are listed in ascending order. Channels without data are marked
                        // "No Data" on a second line.
                        if(lstAllChannels.Count>1)
                        {
                        // Sorting puts the channels in ascending order; the Count check only skips
                        // the sort for a single entry.
                        lstAllChannels.Sort();
                        }
                        foreach( int iChannel in lstAllChannels )
                        {
                            if( ifChannelsHasNoData( iChannel ) == false )
                            {
                                worksheet.Cells[RowIndex, colCou] = iChannel.ToString();
                            }
                            else
                            {
                                worksheet.Cells[RowIndex, colCou] = iChannel.ToString() + "\nNo Data";
                            }

                            string strSlc = string.Empty;
                            // Devices without data for the channel come first, then devices with a
                            // bad reading. Each SLC address gets a "D" in front whatever the
                            // device type, for example "D12, D7".
                            List<string> lstDevices = getNoChannelsDataSLC( iChannel, true );

                            if( lstDevices != null )
                            {
                                foreach( var strMarkdevice in lstDevices )
                                {
                                    strSlc = strSlc + "D" + strMarkdevice + ", ";
                                }
                            }
                            lstDevices = null;
                            lstDevices = getNoChannelsDataSLC( iChannel, false );

                            if( lstDevices != null )
                            {
                                foreach( var strMarkdevice in lstDevices )
                                {
                                    strSlc = strSlc + "D" + strMarkdevice + ", ";
                                }
                            }

                            // Removes the separator left after the last device.
                            if( strSlc.EndsWith( ", " ) )
                            {
                                strSlc = strSlc.Substring( 0, strSlc.Length - 2 );
                            }

                            worksheet.Cells[RowIndex++, colIndex1] = strSlc;
                        }

                        // The total goes into H12, on the same row as the Conflicts title.
                        worksheet.Cells[12, 8] = "Total no of results is " + lstAllChannels.Count;
                    }

                    int cnt = 1;
                    // iUnionChannels holds one value per channel, in order, so cnt is the channel
                    // number. Values above 70 count as available unless some device has no data
                    // for that channel.
                    foreach( var i in iUnionChannels )
                    {
                        if( i > 70 )
                        {
                            // For example, with iUnionChannels {65, 90, 88} and channel 3 in the
                            // no-data list, channel 1 is occupied (65), channel 2 is available and
                            // channel 3 is occupied.
                            if( ifChannelsHasNoData( cnt ) == false )
                            {
                                lstAvailableChannels.Add( cnt );
                            }
                            else
                            {
                                lstOccuChannels.Add( cnt );
                            }
                        }
                        else
                        {
                            lstOccuChannels.Add( cnt );
                        }
                        cnt = cnt + 1;
                    }

                    // Available channels go down column A and occupied ones down column C, both
                    // starting at row count0.
                    count0 = count;

                    foreach( int iAvailableChannels in lstAvailableChannels )
                    {
                        worksheet.Cells[count++, channelCol] = strChannel + iAvailableChannels.ToString();
                    }
                    if( lstAvailableChannels.Count == 0 )
                    {
                        worksheet.Cells[count++, channelCol] = strNone;
                    }
                    iAvailableCount = count++;
                    count = count0;

                    if( lstOccuChannels.Count == 0 )
                    {
                        worksheet.Cells[count++, frqCol] = strNone;
                    }
                    else
                    {
                        foreach( int iOccupiedCh in lstOccuChannels )
                        {
                            worksheet.Cells[count++, frqCol] = strChannel + iOccupiedCh.ToString();
                        }
                    }
                    // count moves to the end of the longer list. From row 20, three available
                    // channels leave iAvailableCount at 23 and five occupied ones leave count at
                    // 25, so count stays 25.
                    if( iAvailableCount > count )
                    {
                        count = iAvailableCount;
                    }

                    int iAvailableChannelsCount = lstAvailableChannels.Count;

                    for( int j = 0 ; j < lstAvailableChannels.Count ; j++ )
                    {
                        if( ifChannelsHasNoData( lstAvailableChannels[j] ) == true )
                        {
                            iAvailableChannelsCount--;
                        }


                    }
                    // The available count goes into B15.
                    worksheet.Cells[startCo, 2] = iAvailableChannelsCount.ToString();
                    // The occupied count is IMAXChannels - 2 minus the available count, matching
                    // the IMAXChannels - 2 channels scanned per device.
                    worksheet.Cells[startCo, 4] = ( Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.IMAXChannels - 2 - iAvailableChannelsCount ).ToString();

                    // siteData is filled only here, so the per-device tables on the Background
                    // Noise sheet list devices only when this channel block also ran.
                    for( int i = 0 ; i < lstSurevyDataComplete.Count ; i++ )
                    {
                        if( lstSurevyDataComplete[i].bRFScanConducted )
                        {
                            siteData.Add( i );
                        }
                    }

                    foreach( Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager objSS in lstSurevyDataComplete )
                    {
                        if( objSS == null || objSS.bRFScanConducted )
                        {
                            lstAvailableChannels.Clear();
                            lstOccuChannels.Clear();

                            int cnt1 = 1;
                            if( objSS.sLCAddress != string.Empty )
                            {
                                // A blank row separates each device block from the one above.
                                count++;

                                // The block title is the device kind and the SLC address, for
                                // example "Detector 12" or "Module 3".
                                string tag = giveNodeType(objSS.currentNode.Type);
                                worksheet.Cells[count, serialCol] = tag + objSS.sLCAddress;
                                (worksheet.Range["A" + (count).ToString()] ).Font.Bold = true;
                                (worksheet.Range["A" + (count++).ToString()] ).Interior.Color = System.Drawing.Color.LightBlue;

                                worksheet.Cells[count, 1] = strChannelsAvaialble;
                                worksheet.Cells[count, 3] = strChannelsOccupied;
                                (worksheet.Range["A" + (count).ToString()] ).Interior.ColorIndex = nColorIndex;
                                (worksheet.Range["A" + (count).ToString()] ).Font.Bold = true;
                                (worksheet.Range["C" + (count).ToString()] ).Font.Bold = true;
                                (worksheet.Range["C" + (count++).ToString()] ).Interior.ColorIndex = nColorIndex;


                                int iChannelIndex = 0;

                                // Channels are numbered from 1 for each device. Values above 70
                                // are available and the rest occupied, so here a 0 for a channel
                                // without data counts as occupied.
                                foreach( string strRfChannels in objSS.rFChannels )
                                {
                                    // The last two entries of rFChannels are not channels and are
                                    // skipped.
                                    if( iChannelIndex == objSS.rFChannels.Count - 2 )
                                        break;
                                    if( Convert.ToInt32( strRfChannels ) > 70 )
                                    {
                                        lstAvailableChannels.Add( cnt1++ );
                                    }
                                    else
                                    {
                                        lstOccuChannels.Add( cnt1++ );
                                    }
                                    iChannelIndex++;
                                }

                                count0 = count;
                                if( lstAvailableChannels.Count == 0 )
                                {
                                    worksheet.Cells[count++, channelCol] = strNone;
                                }
                                else
                                {
                                    foreach( int iAvailChannels in lstAvailableChannels )
                                    {
                                        worksheet.Cells[count++, channelCol] = strChannel + iAvailChannels.ToString();
                                    }
                                }
                                iAvailableCount = count++;
                                count = count0;

                                if( lstOccuChannels.Count == 0 )
                                {
                                    worksheet.Cells[count++, frqCol] = strNone;
                                }
                                else
                                {
                                    foreach( int occupiedCh in lstOccuChannels )
                                    {
                                        worksheet.Cells[count++, frqCol] = strChannel + occupiedCh.ToString();
                                    }
                                }

                                if( iAvailableCount > count )
                                {
                                    count = iAvailableCount;
                                }



                            }
                        }
                    }
                    #region worksheet alignment
                    worksheet.Columns.AutoFit();
                    worksheet.Rows.AutoFit();

                    rowCol = 1;
                    rowCol = 1;

                    worksheet.Cells[rowCol++, 1] = strSiteTestdata;
                    worksheet.Cells[rowCol++, 1] = strSiteName + " : " + ToolGlobals.strFileName.Replace( ".mdb", "" );
                    // maxLength is reset because the Link Quality title loop may have left it at a
                    // multiple of 55.
                    maxLength = 55;
                    iRemainderLength = 55;
                    if( ToolGlobals.strLocation != null )
                    {
                        if( ToolGlobals.strLocation != "" )
                        {
                            if( ToolGlobals.strLocation.Length <= maxLength )
                            {
                                worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                            }
                            if( ToolGlobals.strLocation.Length > maxLength )
                            {
                                int iindexCount = ToolGlobals.strLocation.Length / maxLength;
                                int iSubStringCount = 0;
                                for( int index = 0 ; index < iindexCount ; index++ )
                                {
                                    iSubStringCount = iRemainderLength * index;
                                    maxLength = iRemainderLength * ( index + 1 );
                                    if( index == 0 )
                                    {
                                        worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation.Substring( iSubStringCount, iRemainderLength );
                                    }
                                    else
                                    {
                                        worksheet.Cells[rowCol++, 1] = ToolGlobals.strLocation.Substring( iSubStringCount, iRemainderLength );
                                    }
                                }
                                if( ( iindexCount * iRemainderLength ) < ToolGlobals.strLocation.Length )
                                {
                                    worksheet.Cells[rowCol++, 1] = ToolGlobals.strLocation.Substring( iindexCount * iRemainderLength );
                                }
                            }
                        }
                        else
                        {
                            worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                        }
                    }
                    else
                    {
                        worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                    }
                    worksheet.Cells[rowCol, 1] = strDate + " : " + DateTime.Now.Date.ToShortDateString();

                    (worksheet.Range["A1", "A" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                    (worksheet.Range["B1", "B" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                    (worksheet.Range["C1", "C" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                    (worksheet.Range["D1", "D" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;

                    (worksheet.Range["A1", "A" + rowCol.ToString()] ).Font.Size = 18;
                    (worksheet.Range["B1", "B" + rowCol.ToString()] ).Font.Size = 18;
                    (worksheet.Range["C1", "C" + rowCol.ToString()] ).Font.Size = 18;
                    (worksheet.Range["D1", "D" + rowCol.ToString()] ).Font.Size = 18;

                    (worksheet.Range["A1", "A" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;
                    (worksheet.Range["B1", "B" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;
                    (worksheet.Range["C1", "C" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;
                    (worksheet.Range["D1", "D" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;

                    (worksheet.Range["A1", "D5"] ).Font.Bold = true;
                    #endregion


                    worksheet.Name = "Channel Availability";
                }//if( isChannelsScanDataPresent == true )

                //Display this worksheet only if Scan is done.
                if( isBackgroundScanDataPresent == true )
                {
                    // The noise sheet is sheet 3 after the channel sheet, or sheet 2 without it.
                    iSheet_count++;

                    getWorkSheet( ref worksheet );
                    count = 13;

                    worksheet.Cells[count - 1, 1] = "RF Test results - Background Noise";
                    (worksheet.Range["A" + (count - 1).ToString()] ).Interior.ColorIndex = nColorIndex;
                    (worksheet.Range["A" + (count - 1).ToString()] ).Font.Bold = true;
                    (worksheet.Range["A" + (count - 1).ToString()] ).Font.Size = 18;

                    count += 3;

                    int iTotalCount = lstSurevyDataComplete.Count;

                    foreach( Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager objSS in lstSurevyDataComplete )
                    {
                        if( !objSS.bRFScanConducted )
                        {
                            iTotalCount--;
                        }
                    }

                    List<int> lstMalRFChannels = new List<int>();
                    iUnionChannels.Clear();
                    int iEmptyCount = 0;
                    // iSLCPosition ends as the index of the last scanned device, whose channel
                    // count bounds the all-devices table. For devices [scanned, not scanned,
                    // scanned] it is 2; with no scanned device it stays 0.
                    int iSLCPosition = 0;
                    int i1 = 0;

                    foreach( Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager objSS in lstSurevyDataComplete )
                    {
                        if( objSS.bRFScanConducted )
                        {
                            iSLCPosition = iEmptyCount;
                        }
                        iEmptyCount++;
                    }

                    if( lstSurevyDataComplete != null && lstSurevyDataComplete.Count > 0 )
                    {
                        if( iSLCPosition < lstSurevyDataComplete.Count )
                        {
                            // For each channel index, the lowest noise value among scanned devices
                            // is kept. The last two list entries are excluded.
                            for( int i = 0 ; i < lstSurevyDataComplete[iSLCPosition].noiseRFChannels.Count - 2 ; i++ )
                            {
                                lstMalRFChannels.Clear();
                                foreach( Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager objSS in lstSurevyDataComplete )
                                {
                                    if( objSS.bRFScanConducted )
                                    {
                                        if( objSS.noiseRFChannels != null && objSS.noiseRFChannels.Count > 0 )
                                        {
                                            // Every scanned device must have at least as many
                                            // noise entries as that device; otherwise the indexer
                                            // throws and the export returns -1.
                                            lstMalRFChannels.Add( Convert.ToInt32( objSS.noiseRFChannels[i] ) );
                                        }
                                    }
                                }

                                // Here a 0 from any device is the lowest value, so that channel's
                                // entry becomes 0 and is left out of the table below.
                                lstMalRFChannels.Sort();

                                if( lstMalRFChannels.Count > 0 )
                                {
                                    iUnionChannels.Add( lstMalRFChannels[0] );
                                }
                            }
                        }
                    }
                    #region FileCreation

                    worksheet.Cells[count, channelCol] = strAllDevices;
                    (worksheet.Range["A" + (count).ToString()] ).Interior.Color = System.Drawing.Color.LightBlue;
                    (worksheet.Range["A" + (count).ToString()] ).Font.Bold = true;
                    count++;

                    worksheet.Cells[count, channelCol] = strChannel + strChannelNumber;
                    worksheet.Cells[count, frequencyCol] = strFrequency;
                    (worksheet.Range["A" + (count).ToString(), "B" + (count).ToString()] ).Interior.Color = System.Drawing.Color.PapayaWhip;
                    (worksheet.Range["A" + (count).ToString(), "B" + (count).ToString()] ).Font.Bold = true;

                    count++;


                    // Rows of the all-devices table are numbered by i11, which counts printed
                    // rows. For lowest values {60, 0, 75} the rows read Channel 1 with 60 and
                    // Channel 2 with 75.
                    int i11 = 1;

                    foreach( var temp in iUnionChannels )
                    {

                        // Channels whose lowest value is 0 are left out of the all-devices noise
                        // table.
                        if( temp != 0 )
                        {
                            worksheet.Cells[count, channelCol] = strChannel + i11.ToString();
                            worksheet.Cells[count++, frequencyCol] = temp.ToString();
                            i11++;
                        }
                    }

                    count++;

                    i11 = 0;


                    // Only devices recorded in siteData get a table; those with an empty SLC
                    // address are passed over.
                    foreach( int sLocation in siteData )
                    {
                        if( lstSurevyDataComplete[sLocation].sLCAddress == string.Empty )
                        {
                            continue;
                        }
                        string tag = giveNodeType( lstSurevyDataComplete[sLocation].currentNode.Type );
                        worksheet.Cells[count, channelCol] = tag + lstSurevyDataComplete[sLocation].sLCAddress;
                        (worksheet.Range["A" + (count).ToString()] ).Interior.Color = System.Drawing.Color.LightBlue;
                        (worksheet.Range["A" + (count).ToString()] ).Font.Bold = true;
                        count++;
                        worksheet.Cells[count, channelCol] = strChannel + strChannelNumber;
                        worksheet.Cells[count, frequencyCol] = strFrequency;
                        (worksheet.Range["A" + (count).ToString(), "B" + (count).ToString()] ).Interior.Color = System.Drawing.Color.PapayaWhip;
                        (worksheet.Range["A" + (count).ToString(), "B" + (count).ToString()] ).Font.Bold = true;
                        count++;
                        i1 = 0;

                        for( int i = 0 ; i < lstSurevyDataComplete[sLocation].noiseRFChannels.Count - 2 ; i++ )
                        {
                            if( lstSurevyDataComplete[sLocation].noiseRFChannels[i1].ToString() == "0" )
                            {
                                i1++;
                                continue;
                            }
                            // The per-device table numbers rows by the real index. For {60, 0, 75}
                            // the rows read Channel 1 with 60 and Channel 3 with 75.
                            worksheet.Cells[count, channelCol] = strChannel + ( i1 + 1 ).ToString();
                            worksheet.Cells[count++, frequencyCol] = lstSurevyDataComplete[sLocation].noiseRFChannels[i1].ToString();
                            i1++;
                        }
                        // Two blank rows separate each device table from the next.
                        count++;
                        count++;
                        i11++;
                    }



                    worksheet.Columns.AutoFit();
                    worksheet.Rows.AutoFit();

                    rowCol = 1;
                    rowCol = 1;

                    worksheet.Cells[rowCol++, 1] = strSiteTestdata;
                    worksheet.Cells[rowCol++, 1] = strSiteName + " : " + ToolGlobals.strFileName.Replace( ".mdb", "" );
                    maxLength = 55;
                    iRemainderLength = 55;
                    if( ToolGlobals.strLocation != null )
                    {
                        if( ToolGlobals.strLocation != "" )
                        {
                            if( ToolGlobals.strLocation.Length <= maxLength )
                            {
                                worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                            }
                            if( ToolGlobals.strLocation.Length > maxLength )
                            {
                                int iindexCount = ToolGlobals.strLocation.Length / maxLength;
                                int iSubStringCount = 0;
                                for( int index = 0 ; index < iindexCount ; index++ )
                                {
                                    iSubStringCount = iRemainderLength * index;
                                    maxLength = iRemainderLength * ( index + 1 );
                                    if( index == 0 )
                                    {
                                        worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation.Substring( iSubStringCount, iRemainderLength );
                                    }
                                    else
                                    {
                                        worksheet.Cells[rowCol++, 1] = ToolGlobals.strLocation.Substring( iSubStringCount, iRemainderLength );
                                    }
                                }
                                if( ( iindexCount * iRemainderLength ) < ToolGlobals.strLocation.Length )
                                {
                                    worksheet.Cells[rowCol++, 1] = ToolGlobals.strLocation.Substring( iindexCount * iRemainderLength );
                                }
                            }
                        }
                        else
                        {
                            worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                        }
                    }
                    else
                    {
                        worksheet.Cells[rowCol++, 1] = strLocation + " : " + ToolGlobals.strLocation;
                    }
                    worksheet.Cells[rowCol, 1] = strDate + " : " + DateTime.Now.Date.ToShortDateString();

                    (worksheet.Range["A1", "A" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                    (worksheet.Range["B1", "B" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                    (worksheet.Range["C1", "C" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;
                    (worksheet.Range["D1", "D" + rowCol.ToString()] ).Interior.Color = System.Drawing.Color.Black;

                    (worksheet.Range["A1", "A" + rowCol.ToString()] ).Font.Size = 18;
                    (worksheet.Range["B1", "B" + rowCol.ToString()] ).Font.Size = 18;
                    (worksheet.Range["C1", "C" + rowCol.ToString()] ).Font.Size = 18;
                    (worksheet.Range["D1", "D" + rowCol.ToString()] ).Font.Size = 18;

                    (worksheet.Range["A1", "A" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;
                    (worksheet.Range["B1", "B" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;
                    (worksheet.Range["C1", "C" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;
                    (worksheet.Range["D1", "D" + rowCol.ToString()] ).Font.Color = System.Drawing.Color.White;

                    (worksheet.Range["A1", "D5"] ).Font.Bold = true;

                    #endregion
                    strTitle = "Background Noise";


                    worksheet.Name = strTitle;
                }//if( isBackgroundScanDataPresent == true )
                #region Save content in a new Excel file.
                // One save covers all the site survey sheets written above.
                iresult = SaveAndClose( strFileName );
                #endregion
                return iresult;
            }
            catch( Exception )
            {
                return -1;
            }
        }


        /// <summary>
        /// Sorts each scanned device's readings into lstDeviceAndNoDataChannelPair (value 0) and
        /// lstDeviceAndBadChannelPair (1 to 70), one pair per device and channel.
        /// exportToExcelSiteSurveyData then merges these by channel.
        /// </summary>
        private void GetConflictsData( List<WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager> wDataPacketLocal )
        {
            try
            {
                // Both lists are cleared first, so pairs from an earlier export on this instance
                // do not carry over.
                lstDeviceAndBadChannelPair.Clear();
                lstDeviceAndNoDataChannelPair.Clear();

                if( wDataPacketLocal != null )
                {
                    if( wDataPacketLocal.Count > 0 )
                    {
                        int value = -1;
                        foreach( WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager objNtwrkDevice in wDataPacketLocal )
                        {
                            if( objNtwrkDevice.bRFScanConducted == true )
                            {
                                // A channel value of 0 means no data for that device. A value of
                                // 70 or less marks the channel as bad. Channel numbers are stored
                                // 1-based.
                                for( int i = 0 ; i < Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.IMAXChannels - 2 ; i++ )
                                {
                                    // Each scanned device must have at least IMAXChannels - 2
                                    // entries in rFChannels. An exception stops the loop, the
                                    // catch swallows it, and the lists keep the pairs added so
                                    // far.
                                    value = System.Convert.ToInt32( objNtwrkDevice.rFChannels[i] );
                                    if( value == 0 )
                                    {
                                        DeviceAndBadChannelPair objDeviceAndBadChannelPair = new DeviceAndBadChannelPair();
                                        objDeviceAndBadChannelPair.nBadFrequency = ( i + 1 );
                                        objDeviceAndBadChannelPair.strSLCAddress = objNtwrkDevice.sLCAddress;
                                        lstDeviceAndNoDataChannelPair.Add( objDeviceAndBadChannelPair );
                                    }
                                    else if( value <= 70 )
                                    {
                                        DeviceAndBadChannelPair objDeviceAndBadChannelPair = new DeviceAndBadChannelPair();
                                        objDeviceAndBadChannelPair.nBadFrequency = ( i + 1 );
                                        objDeviceAndBadChannelPair.strSLCAddress = objNtwrkDevice.sLCAddress;
                                        lstDeviceAndBadChannelPair.Add( objDeviceAndBadChannelPair );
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
        }

        /// <summary>
        /// Collects channel numbers from the merged bad list first, then from the merged no-data
        /// list, skipping duplicates. The result is not sorted; the caller sorts it.
        /// </summary>
        private List<int> getAllChannels()
        {
            List<int> allChannels = new List<int>();
            foreach( ConsolidatedBadChannelsVsDevices objConsolidatedBadChannelsVsDevices in lstConsolidatedBadChannelsVsDevices )
            {
                allChannels.Add( objConsolidatedBadChannelsVsDevices.nChannelFrequency );

            }

            foreach( ConsolidatedBadChannelsVsDevices objConsolidatedBadChannelsVsDevices in lstConsolidatedNoChannelsDataVsDevices )
            {
                // Channels that are both bad and missing data appear only once.
                if( !allChannels.Contains( objConsolidatedBadChannelsVsDevices.nChannelFrequency ) )
                {
                    allChannels.Add( objConsolidatedBadChannelsVsDevices.nChannelFrequency );
                }
            }
            
            return allChannels;
        }

        // get SLC addrress of devices where no channels data is there
        private List<string> getNoChannelsDataSLC( int iChannel, bool bIsNoData )
        {
            // Returns a new list of the SLC addresses recorded for iChannel: from the no-data list
            // when bIsNoData is true, from the bad list otherwise. Returns null when the channel
            // has no entry there.
            try
            {
                int iVal = 0;
                if( bIsNoData == true )
                {
                    foreach( ConsolidatedBadChannelsVsDevices objConsolidatedBadChannelsVsDevices in lstConsolidatedNoChannelsDataVsDevices )
                    {
                        iVal = objConsolidatedBadChannelsVsDevices.nChannelFrequency;
                        if( iVal.Equals( iChannel ) )
                        {
                            List<string> objSLC = new List<string>();
                            foreach( string strSLC in objConsolidatedBadChannelsVsDevices.lstDevicesSerialNumbers )
                            {
                                objSLC.Add( strSLC );
                            }

                            return objSLC;
                        }
                    }
                }
                else
                {
                    foreach( ConsolidatedBadChannelsVsDevices objConsolidatedBadChannelsVsDevices in lstConsolidatedBadChannelsVsDevices )
                    {
                        iVal = objConsolidatedBadChannelsVsDevices.nChannelFrequency;
                        if( iVal.Equals( iChannel ) )
                        {
                            List<string> objSLC = new List<string>();
                            foreach( string strSLC in objConsolidatedBadChannelsVsDevices.lstDevicesSerialNumbers )
                            {
                                objSLC.Add( strSLC );
                            }

                            return objSLC;
                        }
                    }
                }
                return null;
            }
            catch( Exception )
            {
                return null;
            }
        }

        /// <summary>
        /// One channel together with every device that reported it. As a struct it is copied on
        /// each read from a list, but the device list inside is shared by reference.
        /// </summary>
        struct ConsolidatedBadChannelsVsDevices
        {
            public int nChannelFrequency;
            public List<string> lstDevicesSerialNumbers;

        }

        /// <summary>
        /// One device and one 1-based channel number, produced by GetConflictsData.
        /// </summary>
        struct DeviceAndBadChannelPair
        {
            public string strSLCAddress;
            public int nBadFrequency;

        }

        /// <summary>
        /// Merged per-channel lists built in exportToExcelSiteSurveyData and read by
        /// getAllChannels, getNoChannelsDataSLC and ifChannelsHasNoData.
        /// </summary>
        private List<ConsolidatedBadChannelsVsDevices> lstConsolidatedBadChannelsVsDevices = new List<ConsolidatedBadChannelsVsDevices>();
        private List<ConsolidatedBadChannelsVsDevices> lstConsolidatedNoChannelsDataVsDevices = new List<ConsolidatedBadChannelsVsDevices>();

        /// <summary>
        /// Raw device/channel pairs filled by GetConflictsData before they are merged.
        /// </summary>
        private List<DeviceAndBadChannelPair> lstDeviceAndBadChannelPair = new List<DeviceAndBadChannelPair>();
        private List<DeviceAndBadChannelPair> lstDeviceAndNoDataChannelPair = new List<DeviceAndBadChannelPair>();
        /// <summary>
        /// One value per channel index. fillDevcieListWithRFChannels fills it for the channel
        /// sheet, and the Background Noise sheet rebuilds it from noise readings.
        /// </summary>
        private List<int> iUnionChannels = new List<int>();
        /// <summary>
        /// 1-based channel numbers for which fillDevcieListWithRFChannels found a 0 reading; the
        /// list is replaced with a new one on each call.
        /// </summary>
        List<int> iNoDataChannels = new List<int>();



        /// <summary>
        /// if channels list has No channels data
        /// </summary>
        /// <param name="iChannelsNumber"></param>
        /// <returns></returns>
        private bool ifChannelsHasNoData( int iChannelsNumber )
        {
            // True when the merged no-data list has an entry for the channel. It therefore answers
            // correctly only after the consolidation step in exportToExcelSiteSurveyData has run.
            try
            {
                int iCount = 0;
                foreach( ConsolidatedBadChannelsVsDevices objConsolidatedBadChannelsVsDevices in lstConsolidatedNoChannelsDataVsDevices )
                {
                    iCount = objConsolidatedBadChannelsVsDevices.nChannelFrequency;
                    if( iCount.Equals( iChannelsNumber ) )
                    {
                        return true;
                    }
                }
                return false;
            }
            catch( Exception )
            {
                return false;
            }
        }


        /// <summary>
        /// For each of the IMAXChannels - 2 channel indexes, collects the readings of all scanned
        /// devices and stores the lowest non-zero one in iUnionChannels. Returns 0, or -1 if
        /// anything throws.
        /// </summary>
        private int fillDevcieListWithRFChannels( List<Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager> wDataPacketLocal )
        {
            try
            {
              

                List<int> lstMalRFChannels = new List<int>();
                iNoDataChannels = new List<int>();
                iUnionChannels.Clear();
                if( wDataPacketLocal != null )
                {
                    if( wDataPacketLocal.Count > 0 )
                    {
                        for( int i = 0 ; i < Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.IMAXChannels - 2 ; i++ )
                        {
                            lstMalRFChannels.Clear();
                            foreach( Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager objSS in wDataPacketLocal )
                            {
                                if( objSS.bRFScanConducted == true )
                                {
                                    lstMalRFChannels.Add( Convert.ToInt32( objSS.rFChannels[i] ) );
                                }
                            }

                            // The ascending sort puts any 0 first, which the branch below uses to
                            // detect a device without data.
                            lstMalRFChannels.Sort();

                            if( lstMalRFChannels.Count > 0 )
                            {
                                // When the lowest reading is 0, the lowest non-zero reading is
                                // kept instead and the channel is noted as having no data for some
                                // device. If every reading is 0, a 0 is kept.
                                if( lstMalRFChannels[0] == 0 )
                                {
                                    // Traces: {0, 72, 85} keeps 72 and records the channel. {0} on
                                    // its own keeps 0 through the Count == 1 case. {0, 0} finds no
                                    // non-zero value and keeps 0 after the loop. Each of these
                                    // records the channel in iNoDataChannels.
                                    bool bSetWithNoData = false;
                                    for( int iIndex = 0 ; iIndex < lstMalRFChannels.Count ; iIndex++ )

                                    {
                                        bSetWithNoData = false;
                                        if( lstMalRFChannels[iIndex] != 0 )
                                        {

                                            iUnionChannels.Add( lstMalRFChannels[iIndex] );
                                            iNoDataChannels.Add( i + 1 );
                                            bSetWithNoData = true;
                                            break;
                                        }
                                        if( lstMalRFChannels.Count == 1 )
                                        {
                                            iUnionChannels.Add( lstMalRFChannels[iIndex] );
                                            iNoDataChannels.Add( i + 1 );
                                            bSetWithNoData = true;
                                        }
                                    }
                                    if( bSetWithNoData == false )
                                    {
                                        iUnionChannels.Add( lstMalRFChannels[0] );
                                        iNoDataChannels.Add( i + 1 );
                                    }
                                }
                                else
                                {
                                    // With no zero reading, the lowest value is stored directly.
                                    iUnionChannels.Add( lstMalRFChannels[0] );
                                }

                            }


                        }
                    }
                }
                return 0;
            }
            catch( Exception )
            {
                return -1;
            } 
        }

        /// <summary>
        /// Returns the site survey location of the first device whose SerialNo equals
        /// strSerialNumber. Null entries are passed over, and no match or an exception gives empty
        /// text.
        /// </summary>
        private string getLocationDiscription( string strSerialNumber,
                                        List<WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager> wDataPacketLocal )
        {
            try
            {
                foreach( WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager objSS in wDataPacketLocal )
                {
                    if( objSS != null )
                    {
                        if( objSS.currentNode != null )
                        {
                            if( objSS.currentNode.SerialNo.Equals( strSerialNumber ) )
                            {
                                return objSS.currentNode.strSiteSurveyLocation;
                            }
                        }
                    }
                }
                return "";
            }
            catch( Exception )
            {
                return "";
            }
        }

        private void fillLinkQuality( List<Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager> lstSurevyDataComplete )
        {
        }

        /// <summary>
        /// Maps a node type to its display name. Types not listed, including plain detectors, give
        /// "Unknown".
        /// </summary>
        private string GetDeviceType( NodeType strDeviceType )
        {
            try
            {
                string strType = string.Empty;
                string strUnknownType = "Unknown";
                switch( strDeviceType )
                {
                    case NodeType.PHOTO_DETECTOR:
                        strType = strPhotoDetecor;
                        break;
                    case NodeType.PHOTO_HEAT_DETECTOR:
                        strType = strPhotoHeatDetecor;
                        break;
                    case NodeType.ACCLIMATE_DETECTOR:
                        strType = strAcclimateDetector;
                        break;
                    case NodeType.HEAT_DETECTOR:
                        strType = strHeatDetector;
                        break;
                    case NodeType.PULLSTATION:
                        strType = strPullStation;
                        break;
                    case NodeType.SYNC_MODULE:
                        strType = strSyncModule;
                        break;
                    case NodeType.AVBase:
                        strType = strAVBase;
                        break;
                    case NodeType.MONITOR_MODULE:
                        strType = strMonitorModule;
                        break;
                    case NodeType.RELAY_MODULE:
                        strType = strRelayModule;
                        break;
                    case NodeType.GATEWAY:
                        strType = strGatewayDisplay;
                        break;
                    case NodeType.LCD_UI:
                        strType = strLCD_UI;
                        break;
                    default:
                        strType = strUnknownType;
                        break;
                }
                return strType;
            }
            catch( Exception )
            {
                return string.Empty;
            }
        }
        #endregion
        #endregion
    }
}
