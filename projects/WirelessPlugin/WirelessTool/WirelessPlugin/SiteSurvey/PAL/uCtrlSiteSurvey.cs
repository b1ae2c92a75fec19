/*
 * Lets the user read a selected device's site-survey results and keeps them for saving. The outer
 * panel only hosts the retrieval control. When asked, it reports whether there is anything to
 * save, and it hands the whole result list to SiteSurveyManager in one blob. The retrieval control
 * learns the selected device and the enabled state of its button from events raised on its own
 * PALEventHandlers. A click fetches the device's frames with the communicator's scan switched off,
 * parses them into one Site_Survey_Manager, replaces any earlier result for the same serial number
 * and redraws the grid from the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.PCTools.SiteSurvey.BAL;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.AdvancedToolOptionsMenu;
using Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL;

namespace Honeywell.WirelessTool.WirelessPlugin.PAL
{
    /// <summary>
    /// The site-survey panel beside the communicator. Its retrieval part (surveyRet) reads the
    /// survey results of the device selected in the communicator and lists them; the list is
    /// saved in the jobsite when the communicator closes.
    /// </summary>
    public class uCtrlSiteSurvey : UserControl
    {
        /// <summary>
        /// Public so the host can reach the result list and the handler; the list it holds is what
        /// fillDeviceList checks and saveSiteSurveyData writes.
        /// </summary>
        public SiteSurveyRetrieval surveyRet;
        private ToolOptionsHolder objToolOptions;

        public uCtrlSiteSurvey()
        {
            surveyRet = new SiteSurveyRetrieval { Dock = DockStyle.Fill };
            Controls.Add(surveyRet);
            Width = 420;
        }

        public void fillExtraMenu(ToolOptionsHolder objHolder)
        {
            objToolOptions = objHolder;
        }

        /// <summary>
        /// 0 when there are survey results to save, -1 when the list is empty.
        /// </summary>
        public int fillDeviceList()
        {
            return surveyRet.lstSurveyData.Count > 0 ? 0 : -1;
        }

        public int saveSiteSurveyData()
        {
            // Every entry of the list goes into one blob in list order, and the manager's return
            // value is passed back unchanged; an empty list still makes the insert call, with an
            // empty blob.
            SiteSurveyBlob objBlob = new SiteSurveyBlob();
            objBlob.sBlobManager.AddRange(surveyRet.lstSurveyData);
            return new SiteSurveyManager().insertSiteSurveyData(objBlob);
        }
    }

    /// <summary>
    /// Retrieves and lists site-survey results, one row per surveyed device.
    /// </summary>
    public class SiteSurveyRetrieval : UserControl
    {
        /// <summary>
        /// Each retrieval control creates its own handler instance, so only events raised on that
        /// instance reach the two handlers attached in the constructor.
        /// </summary>
        public PALEventHandlers mHandler = new PALEventHandlers();
        /// <summary>
        /// True exactly when the grid has at least one row after the last FillGrid; it stays false
        /// until the first successful retrieval.
        /// </summary>
        public bool bIsDataFilledInGrid = false;
        /// <summary>
        /// Holds one entry per serial number, because a new retrieval for a device replaces its old
        /// entry.
        /// </summary>
        public List<Site_Survey_Manager> lstSurveyData = new List<Site_Survey_Manager>();

        private WirelessNode objSelectedNode;
        private Label labelSelected;
        private Button buttonRetrieve;
        private DataGridView gridSurvey;

        public SiteSurveyRetrieval()
        {
            labelSelected = new Label { Dock = DockStyle.Top, Height = 22, Text = "Select a device in the communicator." };
            buttonRetrieve = new Button { Dock = DockStyle.Top, Height = 26, Text = "Retrieve Site Survey" };
            buttonRetrieve.Click += new EventHandler(buttonRetrieve_Click);
            // AllowUserToAddRows is off, so the grid has no blank new-row line and Rows.Count
            // equals the list's count in FillGrid.
            gridSurvey = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            gridSurvey.Columns.Add("colSerial", "Serial Number");
            gridSurvey.Columns.Add("colSLC", "SLC Address");
            gridSurvey.Columns.Add("colLink", "Link Pair");
            gridSurvey.Columns.Add("colRSSI", "RSSI");
            gridSurvey.Columns.Add("colNoise", "Noise Floor");
            gridSurvey.Columns.Add("colChannels", "RF Channels");
            gridSurvey.Columns.Add("colDate", "Date");
            // The Fill grid is added first, so the two Top controls added after it are docked
            // before it and take the top edge, with the label above the button; the grid fills
            // what is left below them.
            Controls.Add(gridSurvey);
            Controls.Add(buttonRetrieve);
            Controls.Add(labelSelected);
            mHandler.ScanDataReceived += new PALEventHandlers.DataFetchedFromScan(mHandler_ScanDataReceived);
            mHandler.changeSiteSurveyGUIButton += new PALEventHandlers.changeStateSiteSurvey(mHandler_changeSiteSurveyGUIButton);
        }

        private void mHandler_ScanDataReceived(object sender, WirelessNode wNode)
        {
            objSelectedNode = wNode;
            // A null node clears the selection, so a later click shows the prompt again instead of
            // fetching.
            labelSelected.Text = wNode == null ? "Select a device in the communicator." : "Device " + wNode.SerialNo;
        }

        private void mHandler_changeSiteSurveyGUIButton(bool bFlag)
        {
            buttonRetrieve.Enabled = bFlag;
        }

        /// <summary>
        /// Commits a cell being edited so its value is part of what is saved.
        /// </summary>
        public void endGridEdit()
        {
            gridSurvey.EndEdit();
        }

        private void buttonRetrieve_Click(object sender, EventArgs e)
        {
            if (objSelectedNode == null)
            {
                MessageBox.Show("Select a device in the communicator first.", "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The communicator answers whether the device is in its list of nodes out of range.
            if (mHandler.IsDeviceInRangeOfUSBAdapter(objSelectedNode.SerialNo))
            {
                MessageBox.Show("The device is not in range of the USB adapter.", "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Scan is switched off before the try, and the finally switches it back on and
            // restores the cursor on every exit: the early returns for no packets or no parsed
            // survey, and any exception from the fetch or the parse.
            Cursor = Cursors.WaitCursor;
            mHandler.switchScanEvent(false);
            try
            {
                List<WirelessPacket> lstPackets = mHandler.fetchSiteSurveyDataFromDevice(objSelectedNode);
                if (lstPackets == null || lstPackets.Count == 0)
                {
                    MessageBox.Show("No site survey data was read from the device.", "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                bool bIsFirstDevice = false;
                // The survey is in the device's frames (the adapter's ACK comes first).
                Site_Survey_Manager objSurvey = new SiteSurveyManager().parseSurveyData(lstPackets.FindAll(p => p.SerialNo == objSelectedNode.SerialNo), ref bIsFirstDevice);
                // A null parse result ends the click with no message, leaving the list and the
                // grid unchanged.
                if (objSurvey == null)
                {
                    return;
                }
                objSurvey.currentNode = objSelectedNode;
                // Removing any entry with the same serial before adding keeps one result per
                // device, and a re-retrieved device moves to the end: a list [A, B] with A
                // retrieved again becomes [B, A], and A shows in the last grid row.
                lstSurveyData.RemoveAll(s => s.serialNumber == objSurvey.serialNumber);
                lstSurveyData.Add(objSurvey);
                FillGrid();
                // Raised only after the list and the grid both hold the new result.
                mHandler.GUIGridFill();
            }
            finally
            {
                mHandler.switchScanEvent(true);
                Cursor = Cursors.Default;
            }
        }

        private void FillGrid()
        {
            // The grid is rebuilt from the whole list each time instead of being updated row by
            // row, so its row order always follows lstSurveyData.
            gridSurvey.Rows.Clear();
            foreach (Site_Survey_Manager objSurvey in lstSurveyData)
            {
                // The channel list is joined with commas, so channels 3, 11 and 15 show as
                // "3,11,15", and a null list gives an empty cell; the date is shown with its
                // default ToString text.
                gridSurvey.Rows.Add(objSurvey.serialNumber, objSurvey.sLCAddress, objSurvey.serialNumberLinkPair,
                    objSurvey.rSSIValue, objSurvey.noiseFloorRSSIValue,
                    objSurvey.rFChannels == null ? string.Empty : string.Join(",", objSurvey.rFChannels.ToArray()),
                    objSurvey.dateTimeConducted.ToString());
            }
            bIsDataFilledInGrid = gridSurvey.Rows.Count > 0;
        }
    }
}
