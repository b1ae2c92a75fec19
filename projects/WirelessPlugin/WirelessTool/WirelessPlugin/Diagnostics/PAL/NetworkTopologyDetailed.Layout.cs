/*
 * Lays out the detailed network topology window and handles its buttons and checkboxes. SetSizes
 * scales the window width to the primary screen and sets panel heights for normal or full-screen
 * layout. SetVisibility decides which banners, help panels, navigation buttons and topology panels
 * are shown, using the full-screen flag, the global screen mode
 * WirelessPlugin.enumScreenNameAlpha3 and the graphical view combo box. The saved-topology and
 * statistics full-screen handlers set that global mode before calling ReadjustScreen. Decorator
 * checkboxes forward their state to WirelessPlugin, and SilenceNetwork builds a two-byte network
 * operation request for the selected gateway while scanning is paused. Many methods catch and
 * discard every exception, so a failure part-way leaves the layout as far as it got.
 */
using System;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.WirelessInterfaces;
using ToolFramework;
using System.Windows.Forms;
using Microsoft.VisualBasic;
//using PlanningEditorInterface;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using System.Drawing;
using System.Collections.Generic;
//using Honeywell.WirelessTool.WirelessPlugin.PlanningEditor;
//using Honeywell.WirelessTool.WirelessPlugin.ScanFormClasses;
//using Honeywell.WirelessTool.WirelessPlugin.ToolExtensions;
using System.Linq;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    public partial class NetworkTopologyDetailed : CustomWindow, INavigationManager
    {
        #region <Functions>

        /// <summary>
        /// Sets this window's width from the primary screen width. On screens at least 768 pixels
        /// tall it also sets the heights of the scan panel, the host panel, this window and
        /// panelMainHolder, then shows the window on top. Only bFullScreen is read; the other two
        /// parameters are not used here.
        /// </summary>
        public void SetSizes(bool bFullScreen, bool bCameFromMeshConfigurationAndNotDirectlyFromThirdView, bool bShowInitialText)
        {
            try
            {
                // Set once when no gateway is connected and the flag is not already set; SetSizes
                // neither reads nor clears it afterwards.
                if (!ToolGlobals.bConnectedToAtleastOneGateway && !bAddedLiveEventsStatusWindowsHeightToPanelMainHolder)
                {
                    bAddedLiveEventsStatusWindowsHeightToPanelMainHolder = true;
                }

                // Base width in pixels for a 1024-pixel-wide screen; the window width is scaled by
                // screen width / 1024.
                int nScreenWidthWithCommunicator = 730;
                
                // Example: not full screen on a 1280-wide screen gives 730 * 1280 / 1024 = 912.5,
                // and on a 1024-wide screen it gives exactly 730. The 1024f divisor makes the
                // division floating point.
                float nWidth = (bFullScreen ? ToolGlobals.nWidthOfScreenAtMinimumResolutionWithoutCommunicator : nScreenWidthWithCommunicator) * Screen.PrimaryScreen.Bounds.Width / 1024f;
                // The invariant culture guarantees '.' as the decimal separator, so element 0
                // holds the whole-number part: "912.5" gives "912" and "730" gives "730".
                string[] strFloatSplitArr = nWidth.ToString(System.Globalization.CultureInfo.InvariantCulture).Split(new char[] { '.' });

                this.Width = int.Parse(strFloatSplitArr[0]);
                // The host panel takes this truncated width before the window width is assigned
                // again below.
                WirelessPlugin.objScanForm.panelChildForAnyCustomWindow.Width = this.Width;

                // If the width has a floating point value, then use conversion as is 
                // If the width has an integral vlaue strip out the decimal portion and convert 
                if (nWidth.ToString(System.Globalization.CultureInfo.InvariantCulture).Contains('.'))
                    this.Width = int.Parse(nWidth.ToString(System.Globalization.CultureInfo.InvariantCulture).Remove(nWidth.ToString(System.Globalization.CultureInfo.InvariantCulture).IndexOf('.')));
                else
                    this.Width = int.Parse(nWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));

                // Screens under 768 pixels tall keep their current heights; only the width set
                // above changes.
                if (Screen.PrimaryScreen.Bounds.Height >= 768)
                {
                    WirelessPlugin.objScanForm.panScan.Dock = DockStyle.Top;
                    // The scan panel is docked to the top and left 50 pixels short of the screen
                    // height, so a 1080-tall screen gives 1030.
                    WirelessPlugin.objScanForm.panScan.Height = Screen.PrimaryScreen.Bounds.Height - 50;

                    if (!bFullScreen)
                    {
                        // Example on a 1080-tall screen: the host panel becomes 1080 - 97 = 983
                        // and this window 1080 - 87 = 993, so the window is 10 pixels taller than
                        // its host panel.
                        WirelessPlugin.objScanForm.panelChildForAnyCustomWindow.Height = Screen.PrimaryScreen.Bounds.Height - 90 - 7; 
                        this.Height = Screen.PrimaryScreen.Bounds.Height - 81 - 6;

                        #region OD_TABCTRL

                        // At exactly 768, panelMainHolder is trimmed by 98 only when its bottom
                        // runs past the tab control's top and the overlap is under 30, over 100,
                        // or the panel is taller than 600. An overlap of 30 to 100 on a panel of
                        // 600 or less is left alone.
                        if(Screen.PrimaryScreen.Bounds.Height == 768)
                        {
                            if (panelMainHolder.Bottom > TabCTRLTopology.Top)
                            {
                                //TabCTRLTopology to be displayed up-side
                                if (panelMainHolder.Bottom - TabCTRLTopology.Top < 30)  //To crop the diagram to some extent.
                                {
                                    panelMainHolder.Height -= 98;
                                }
                                else if (panelMainHolder.Bottom - TabCTRLTopology.Top > 100)  //To crop it if there is more gap.
                                {
                                    panelMainHolder.Height -= 98;
                                }
                                else if (panelMainHolder.Height > 600)
                                {
                                    panelMainHolder.Height -= 98;
                                }
                            }
                        }
                        else
                        {
                            // Taller screens trim by the tab height minus 98, so a 150-pixel tab
                            // control takes 52 pixels off. A tab control shorter than 98 makes the
                            // panel grow. These changes are relative to the current height, so
                            // each call adjusts from wherever the previous call left it.
                            panelMainHolder.Height -= (TabCTRLTopology.Height - 98);
                        }

                        #endregion
                    }
                    else
                    {
                        // Full screen uses the same window height as the normal layout.
                        this.Height = Screen.PrimaryScreen.Bounds.Height - 81 - 6;

                        #region OD_TABCTRL
                        
                        // Hiding the tab control frees its area, so the panel takes back 98
                        // pixels.
                        if (!TabCTRLTopology.Visible)
                        {
                            //To fill up the space which otherwise would be left blank after hiding the tab-control.
                            panelMainHolder.Height += 98;
                        }
                        #endregion

                        // Example: a 1080-tall screen makes the host panel 1177 pixels, which is
                        // taller than the screen.
                        WirelessPlugin.objScanForm.panelChildForAnyCustomWindow.Height = Screen.PrimaryScreen.Bounds.Height + 97;
                    }

                }


                // Reached only if nothing above threw. An exception skips showing the window,
                // because the catch below ignores it.
                this.Show();
                this.BringToFront();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Chooses the visible controls from bFullScreen, the global screen mode and the selected
        /// graphical view; the middle parameter is not read. It reads
        /// comboBoxGraphicalView.SelectedIndex, so the selection must already be set before the
        /// call.
        /// </summary>
        private void SetVisibility(bool bFullScreen, bool bCameFromMeshConfigurationAndNotDirectlyFromThirdView, bool bShowInitialText)
        {
            try
            {
                // The site banner and the full-screen banner are exclusive, so exactly one of them
                // is visible.
                panSiteMain.Visible = !bFullScreen;
                panTopBannerFullScreen.Visible = bFullScreen;

                if (bFullScreen)
                {
                    btnShowHelp.SendToBack();
                    btnShowHelp.Visible = false;
                    panQuickHelp.Visible = false;
                    panHelp.Visible = false;
                }
                else
                {
                    btnShowHelp.BringToFront();
                    btnShowHelp.Visible = true;
                    panQuickHelp.Visible = true;
                    panHelp.Visible = true;
                }

                // Both full-screen modes show the back button and hide the home button and
                // detailed-view link, and the normal gateway-selection mode does the reverse. Any
                // other mode leaves these three controls as they were.
                if (WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK_FULL_SCREEN_TOPOLOGY)
                {
                    buttonBackToCreateMeshNetworkPageOrNetworkTopNormalPage.Visible = true;
                    linkLabelDetailedView.Visible = false;
                    buttonHome.Visible = false;
                }
                else if (WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_FULL_SCREEN)
                {
                    buttonBackToCreateMeshNetworkPageOrNetworkTopNormalPage.Visible = true;
                    linkLabelDetailedView.Visible = false;
                    buttonHome.Visible = false;
                }
                else if (WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_NORMAL)
                {
                    buttonBackToCreateMeshNetworkPageOrNetworkTopNormalPage.Visible = false;
                    linkLabelDetailedView.Visible = true;
                    buttonHome.Visible = true;
                }


                // The steps label follows the back button and the view combo follows the home
                // button. Both therefore depend on the mode branch above and must come after it.
                lblSteps.Visible = buttonBackToCreateMeshNetworkPageOrNetworkTopNormalPage.Visible;

                comboBoxGraphicalView.Visible = buttonHome.Visible;

                // The statistics header is pushed back first and is raised again only in the
                // statistics view, index 2.
                nwStatHeaderPanel.SendToBack();
                // Index 1 matches neither branch below and leaves these buttons unchanged.
                if (comboBoxGraphicalView.SelectedIndex == 0)
                {
                    buttonViewMesh.Visible = buttonHome.Visible;
                    linkLabelDetailedView.Visible = buttonHome.Visible;

                    if (WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_NORMAL)
                    {
                        // Only the normal gateway-selection mode leaves the saved-topology
                        // button's visibility to ShowHidebuttonViewSavedTopology; every other mode
                        // hides it.
                        ShowHidebuttonViewSavedTopology();
                    }
                    else
                    {
                        buttonViewSavedTopology.Visible = false;
                    }
                }
                else if (comboBoxGraphicalView.SelectedIndex == 2)
                {
                    buttonViewMesh.Visible = false;
                    buttonViewSavedTopology.Visible = false;
                    linkLabelDetailedView.Visible = false;
                    nwStatHeaderPanel.Show();
                    nwStatHeaderPanel.BringToFront();

                    // The full-screen link stays hidden when already in full-screen gateway mode.
                    // Elsewhere it is shown only when bIsHigherDPI is false; with higher DPI its
                    // visibility is left unchanged.
                    if (WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_FULL_SCREEN)
                    {
                        nwStatfullScreenLink.Visible = false;
                    }
                    else if (!bIsHigherDPI)
                    {
                        nwStatfullScreenLink.Visible = true;
                    }
                    // The statistics view always takes the initial-text layout, whatever the
                    // caller passed.
                    bShowInitialText = true;
                }

                // The communicator window is shown in the normal layout and hidden in full screen.
                if (!bFullScreen)
                    WirelessPlugin.ShowHideCommunicatorWindow(true);
                else
                    WirelessPlugin.ShowHideCommunicatorWindow(false);


                // In the initial-text layout the checkbox, legend and planning panels are sent
                // back, the hiding text box is shown and the tab control is hidden; otherwise the
                // reverse happens. Both cases pass the tab control's new visibility to
                // SetLocationForPanelMainHolderTabControl.
                if (bShowInitialText)
                {
                    panelCheckboxes.SendToBack();
                    panelLegend.SendToBack();
                    panelPlanningEditor.SendToBack();

                    textBoxHidingText.Visible = true;

                    TabCTRLTopology.Visible = false;

                    TabCTRLTopology.SendToBack();

                    SetLocationForPanelMainHolderTabControl(TabCTRLTopology.Visible);
                }
                else
                {
                    panelCheckboxes.BringToFront();
                    panelLegend.BringToFront();
                    panelPlanningEditor.BringToFront();

                    textBoxHidingText.Visible = false;
                    TabCTRLTopology.Visible = true;
                    TabCTRLTopology.BringToFront();

                    SetLocationForPanelMainHolderTabControl(TabCTRLTopology.Visible);
                }
                // This visibility goes beyond the z-order change above: these panels are shown
                // only when the initial text is not.
                if (panelCheckboxes != null)
                {
                    panelCheckboxes.Visible = !bShowInitialText;
                }
                panelLegend.Visible = !bShowInitialText;
                panelPlanningEditor.Visible = !bShowInitialText;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Switches the statistics view to full screen. The global mode and fullScreen are set
        /// before ReadjustScreen is called. The header is then restyled dark grey with white text,
        /// and the diagnostic UI state is restored.
        /// </summary>
        private void nwStatfullScreenLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                WirelessPlugin.enumScreenNameAlpha3 = WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_FULL_SCREEN;
                panQuickHelp.Visible = false;
                fullScreen = WirelessPlugin.ScreenNameAlpha3.NETWORKSTAT_FULLSCREEN;
                ReadjustScreen(true, true, true, true);
                nwStatHeaderPanel.BackColor = Color.FromArgb(58, 65, 73);
                // The header loses one pixel on every click, so repeated clicks shrink it further.
                nwStatHeaderPanel.Height -= 1;
                lblNWStatRetrievalInfo.ForeColor = Color.White;
                RetrieveDiagnosticUIState();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Undocks the statistics info label, pins it to the top with auto sizing at least 40 by
        /// 20, and returns a left offset that centres it over panelMainHolder minus the combo box
        /// width. Example: a 1000 panel, 120 label and 150 combo give 500 - 60 - 150 = 290; a
        /// narrow panel can give a negative value.
        /// </summary>
        private int GetNWStatInfoLeftPosition()
        {
            lblNWStatRetrievalInfo.Dock = DockStyle.None;
            lblNWStatRetrievalInfo.Top = 0;
            lblNWStatRetrievalInfo.AutoSize = true;
            lblNWStatRetrievalInfo.MinimumSize = new Size(40, 20);
            return (panelMainHolder.Width / 2) - (lblNWStatRetrievalInfo.Width / 2) - comboBoxGraphicalView.Width;
        }

        /// <summary>
        /// Sets the header text and attaches a fixed tooltip; each call creates a new ToolTip
        /// component for the label.
        /// </summary>
        public void SetNWStatHeaderText(string displayText)
        {
            lblNWStatRetrievalInfo.Text = displayText;
            var toolTip = new ToolTip
            {
                ShowAlways = true
            };
            toolTip.SetToolTip(lblNWStatRetrievalInfo, "Network statistics collection date & time");
        }

        /// <summary>
        /// Both show/hide click handlers delegate to HandleShowHideButtonClick, so they behave the
        /// same.
        /// </summary>
        private void buttonShowHideTabControl_Click_2(object sender, EventArgs e)
        {
            HandleShowHideButtonClick();
        }
        private void tabPage1_Click(object sender, EventArgs e)
        {

        }


        private void buttonShowHideTabControl_Click_3(object sender, EventArgs e)
        {
            HandleShowHideButtonClick();
        }

        /// <summary>
        /// Loads the topology without checking whether the load succeeded, then switches to
        /// full-screen gateway mode and lays the window out again.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            RetrieveNetworkTopology(null, false);
            WirelessPlugin.enumScreenNameAlpha3 = WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_FULL_SCREEN;
            // The connected flag is forced true only for the call to ReadjustScreen and then
            // restored to its earlier value.
            bool bPrevConnected = ToolGlobals.bConnectedToAtleastOneGateway;
            ToolGlobals.bConnectedToAtleastOneGateway = true;
            ReadjustScreen(true, true, true, false);
            ToolGlobals.bConnectedToAtleastOneGateway = bPrevConnected;
        }

        /// <summary>
        /// Opens the saved topology of the current network's gateway in full screen. It makes the
        /// tab control visible, records the operation, resolves the gateway and loads the topology,
        /// and on success lays the window out in full-screen mode. The finally block always closes
        /// the loading display, hides the silence/collapse/traffic buttons, resets the cursor and
        /// clears SelectedMeshID.
        /// </summary>
        private void buttonViewSavedTopology_Click(object sender, EventArgs e)
        {
            var bTopologyCannotBeDisplayed = false;
            try
            {
                // This is the same shift as the show branch of lnklblShowWindow_LinkClicked. The
                // panel shrinks by the tab height and the link moves up by it, and the link text
                // changes with it so the toggle stays in step.
                if (!TabCTRLTopology.Visible)
                {
                    TabCTRLTopology.Visible = true;
                    lnklblShowWindow.Text = strHideWindow;
                    panelMainHolder.Height -= TabCTRLTopology.Height;
                    lnklblShowWindow.Top -= (TabCTRLTopology.Height);
                }
                ToolGlobals.bErr = false;
                ShowHideSilenceCollapseTrafficButtons(false);
                // The current operation becomes the previous one before SAVED_TOPOLOGY is
                // recorded, so both are kept.
                this.enumLastOperation_Prev = this.enumLastOperation_Current;
                this.enumLastOperation_Current = LastOperation.SAVED_TOPOLOGY;
                this.Cursor = Cursors.WaitCursor;
                LoadingFormDisplay(true);

                // Processes pending window messages so the wait cursor and loading display can
                // paint before the long work below.
                Application.DoEvents();

                // Cleared first, so a topology with no gateway leaves both values null and the
                // serial number empty.
                DiagnosticPlugin.SelectedMeshID = null;
                DiagnosticPlugin.SelectedGatewayNode = null;
                string strGatewaySerialNo = string.Empty;

                // Only the first entity whose DeviceType is "Gateway" supplies the mesh ID and
                // serial number; any later gateways are ignored.
                foreach (Entity entity in WirelessPlugin.objDiagnosticPlugin.entCurrentNetworkTopology.EntityCollection)
                {
                    if (entity.GetPropertyValue("DeviceType") == "Gateway")
                    {
                        DiagnosticPlugin.SelectedMeshID = entity.GetPropertyValue("MeshID");
                        strGatewaySerialNo = entity.GetPropertyValue("SerialNumber");
                        break;
                    }
                }

                DiagnosticPlugin.SelectedGatewayNode = WirelessPlugin.objScanForm.GetGatewayNodeFromAllCategories(strGatewaySerialNo);

                // On failure the flag is set first, so the catch block does not show a second,
                // different message if anything afterwards throws.
                if (!RetrieveNetworkTopology(null, false))
                {
                    bTopologyCannotBeDisplayed = true;
                    MessageBox.Show(Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.PROBLEM_IN_DISPLAYING_TOPOLOGY, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    WirelessPlugin.enumScreenNameAlpha3 = WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_FULL_SCREEN;
                    // The connected flag is forced true around ReadjustScreen in the same way as
                    // in button1_Click_1.
                    bool bPrevConnected = ToolGlobals.bConnectedToAtleastOneGateway;
                    ToolGlobals.bConnectedToAtleastOneGateway = true;
                    ReadjustScreen(true, true, true, false);
                    ToolGlobals.bConnectedToAtleastOneGateway = bPrevConnected;
                    
                    buttonViewSavedTopology.Visible = false;
                }
                // This runs after a failed load too, and it uses SelectedMeshID before the finally
                // block clears it.
                FillSearchCombobox(DiagnosticPlugin.SelectedMeshID);
                WirelessPlugin.SetPlanningEditorPropertiesBasedOnScreenName();

                UncheckDefaultBoxes();

                // The loading display is closed before the zoom help appears; the finally block
                // closes it again.
                if (ToolGlobals.bZoomingHelpShow)
                {
                    LoadingFormDisplay(false);
                    ShowZoomHelp();
                }

                BlanKOutControls();
            }
            catch
            {
                if (!bTopologyCannotBeDisplayed)
                {
                    MessageBox.Show(Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.PROBLEM_IN_DISPLAYING_SAVED_TOPOLOGY, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                LoadingFormDisplay(false);
                ShowHideSilenceCollapseTrafficButtons(false);
                this.Cursor = Cursors.Default;
                DiagnosticPlugin.SelectedMeshID = null;
            }
        }

        private void buttonUndo_Click(object sender, EventArgs e)
        {
        }

        private void buttonUndo_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Toggles the tab control by matching the link text against strShowWindow and
        /// strHideWindow; text that matches neither changes nothing. Example with a 150-pixel tab
        /// control: showing takes 150 off panelMainHolder and moves the link up 150, and hiding
        /// adds both back, so the two moves cancel out.
        /// </summary>
        private void lnklblShowWindow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (lnklblShowWindow.Text == strShowWindow)
                {
                    TabCTRLTopology.Visible = true;
                    lnklblShowWindow.Text = strHideWindow;
                    panelMainHolder.Height -= TabCTRLTopology.Height;
                    lnklblShowWindow.Top -= (TabCTRLTopology.Height);
                }
                else if (lnklblShowWindow.Text == strHideWindow)
                {
                    TabCTRLTopology.Visible = false;
                    lnklblShowWindow.Text = strShowWindow;
                    panelMainHolder.Height += TabCTRLTopology.Height;
                    lnklblShowWindow.Top += (TabCTRLTopology.Height);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// This handler and the two tab control click handlers below all turn scrollbars on through
        /// ScrollbarsEnabling.
        /// </summary>
        private void TabCTRLTopology_Click(object sender, EventArgs e)
        {
            ScrollbarsEnabling(true);
        }
        private void tabControl1_Click(object sender, EventArgs e)
        {
            ScrollbarsEnabling(true);
        }

        private void tabControl2_Click(object sender, EventArgs e)
        {
            ScrollbarsEnabling(true);
        }
        private void checkBoxDeviceType_CheckedChanged(object sender, EventArgs e)
        {
            Decorators_Bottom_ShowHide();
        }

        /// <summary>
        /// Shows or hides the bottom decorators according to the device-type checkbox.
        /// </summary>
        public void Decorators_Bottom_ShowHide()
        {
            WirelessPlugin.ShowOrHideDecorators_Bottom(checkBoxDeviceType.Checked);
        }

        private void checkBoxSlotNumbers_CheckedChanged(object sender, EventArgs e)
        {
            Decorators_Central_ShowHide();
        }

        private void checkBoxSLCAddresses_CheckedChanged(object sender, EventArgs e)
        {
            Decorators_Central_ShowHide();
        }

        /// <summary>
        /// Central decorators take two flags, SLC addresses then slot numbers, so a change to
        /// either checkbox resends both states.
        /// </summary>
        public void Decorators_Central_ShowHide()
        {
            WirelessPlugin.ShowOrHideDecorators_Central(checkBoxSLCAddresses.Checked, checkBoxSlotNumbers.Checked);
        }

        private void checkBoxBattery_CheckedChanged(object sender, EventArgs e)
        {
            Decorators_Image_ShowHide();
        }

        /// <summary>
        /// Image decorators follow the battery checkbox.
        /// </summary>
        public void Decorators_Image_ShowHide()
        {
            WirelessPlugin.ShowOrHideDecorators_Image(checkBoxBattery.Checked);
        }

        /// <summary>
        /// Unchecking hides every connection-line category by passing five false flags. Checking
        /// passes the current checkbox states, so lines reappear only for the categories that are
        /// still ticked.
        /// </summary>
        private void checkBoxChildToParent_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxChildToParent.Checked)
            {

                DiagnosticPlugin.dlgHideShowConnectionLines(false, false, false, false, false);
            }
            else
            {
                DiagnosticPlugin.dlgHideShowConnectionLines(checkBoxExcellent.Checked, checkBoxGood.Checked, checkBoxGood.Checked, checkBoxRSSI.Checked, checkBoxRepeater.Checked);
            }
        }

        /// <summary>
        /// Makes the same call as Decorators_Central_ShowHide, so either handler pair gives the
        /// same effect.
        /// </summary>
        private void checkBoxSLCAddresses_CheckedChanged_1(object sender, EventArgs e)
        {
            WirelessPlugin.ShowOrHideDecorators_Central(checkBoxSLCAddresses.Checked, checkBoxSlotNumbers.Checked);
        }

        private void checkBoxSlotNumbers_CheckedChanged_1(object sender, EventArgs e)
        {
            WirelessPlugin.ShowOrHideDecorators_Central(checkBoxSLCAddresses.Checked, checkBoxSlotNumbers.Checked);
        }

        /// <summary>
        /// This handler changes only the arrow setting of the connection lines, not which lines are
        /// shown.
        /// </summary>
        private void checkBoxChildToParent_CheckedChanged_1(object sender, EventArgs e)
        {
            WirelessPlugin.objDiagnosticPlugin.ChangeArrowSettingsOfConnectionLines(checkBoxChildToParent.Checked);
        }

        private void checkBoxDeviceType_CheckedChanged_1(object sender, EventArgs e)
        {
            WirelessPlugin.ShowOrHideDecorators_Bottom(checkBoxDeviceType.Checked);
        }

        private void buttonSilence_Click_1(object sender, EventArgs e)
        {
            SilenceNetwork();
        }

        private void buttonCollapse_Click_1(object sender, EventArgs e)
        {
            CollapseNetwork();
        }

        private void buttonTraffic_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sends a silence request for the gateway selected on the communicator. Scanning is marked
        /// as stopped by this operation for the whole call, and the finally block restarts scanning
        /// and clears the mark even on early return or error. It checks the gateway state and asks
        /// for a timeout, then sends without a password prompt when a recent lock record exists, or
        /// else only after password access is granted.
        /// </summary>
        public void SilenceNetwork ()
        {
            try
            {
                WirelessPlugin.objScanForm.bIsScanIsOffByOpearation = true;

                // Precondition: a node must be selected and be in the SYNC_SEARCH, PERSISTENCE or
                // REJECTED state. Anything else, including no selection, shows an error and
                // returns.
                if (WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator == null
                    || !(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.State == NodeState.SYNC_SEARCH
                        || WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.State == NodeState.PERSISTENCE
                        || WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.State == NodeState.REJECTED))
                {
                    MessageBox.Show(Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.SELECT_NORMAL_GATEWAY_FIRST, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Silencing_Confirmation_New objSilencingconfirmation = new Silencing_Confirmation_New();
                // The dialog opens with the first timeout preselected. An empty strTimeEntered
                // afterwards is treated as cancel, and nothing is sent.
                objSilencingconfirmation.comboBoxSilenceTimeout.SelectedIndex = 0;
                objSilencingconfirmation.ShowDialog();

                if (!objSilencingconfirmation.strTimeEntered.Equals(string.Empty))
                {
                    // FindLast picks the most recent lock record for the node's serial number, or
                    // null when the node has none.
                    Common.LockingTracker lockingTrack = Common.LockUnLockCommonTracker.Instance.lstLockingTracker.FindLast(lt => lt.strSerialNumber.Equals(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo));
                    
                    WirelessNode currentNode = WirelessPlugin.objScanForm.giveWirelessNode(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo);

                    // A record with a set lock status that LockingTracker_WithinInterval accepts
                    // for this node skips the password prompt.
                    if (lockingTrack != null && lockingTrack.enumLockStatus != Common.LockStatus.NOT_SET && Common.LockUnLockCommonTracker.Instance.LockingTracker_WithinInterval(lockingTrack, currentNode))
                    {
                        WirelessPacket wPacket = new WirelessPacket(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator);
                        wPacket.MessageType = MessageType.NETWORK_OPERATION_REQUEST;

                        // Payload byte 0 is 1, and byte 1 is the timeout's position in the list:
                        // "30 Mins" 1, "1 Hr" 2, "2 Hrs" 3, "4 Hrs" 4, "8 Hrs" 5, "16 Hrs" 6, "24
                        // Hrs" 7. Text that matches none leaves byte 1 at 0 from the new array.
                        wPacket.Payload = new byte[2];
                        wPacket.Payload[0] = Convert.ToByte(1);
                        if (objSilencingconfirmation.strTimeEntered.Equals("30 Mins"))
                            wPacket.Payload[1] = Convert.ToByte(1);
                        else if (objSilencingconfirmation.strTimeEntered.Equals("1 Hr"))
                            wPacket.Payload[1] = Convert.ToByte(2);
                        else if (objSilencingconfirmation.strTimeEntered.Equals("2 Hrs"))
                            wPacket.Payload[1] = Convert.ToByte(3);
                        else if (objSilencingconfirmation.strTimeEntered.Equals("4 Hrs"))
                            wPacket.Payload[1] = Convert.ToByte(4);
                        else if (objSilencingconfirmation.strTimeEntered.Equals("8 Hrs"))
                            wPacket.Payload[1] = Convert.ToByte(5);
                        else if (objSilencingconfirmation.strTimeEntered.Equals("16 Hrs"))
                            wPacket.Payload[1] = Convert.ToByte(6);
                        else if (objSilencingconfirmation.strTimeEntered.Equals("24 Hrs"))
                            wPacket.Payload[1] = Convert.ToByte(7);

                        // The topology is redrawn through SilenceOrCollapseNetwork only when
                        // Silence_Collapse_Traffic succeeds, with a separate message if that
                        // redraw fails.
                        if (WirelessPlugin.objScanForm.Silence_Collapse_Traffic(wPacket, 1))
                        {
                            MessageBox.Show(Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.SILENCED_SUCCESSFULLY, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            if (!WirelessPlugin.objDiagnosticPlugin.SilenceOrCollapseNetwork())
                            {
                                MessageBox.Show(Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.THERE_WAS_SOME_DISPLAY_PROBLEM, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            MessageBox.Show(Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.NETWORK_NOT_SILENCED, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // Runs whether or not the request succeeded: the retrieved mesh ID is
                        // cleared and every orphaned device entity is removed from the scan form.
                        DiagnosticPlugin.RetrievedMeshID = string.Empty;

                        // ToList copies the keys first, so the removals do not run while the live
                        // key collection is being enumerated.
                        DiagnosticPlugin.orphanedDevices.Keys.ToList().ForEach(entity => WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(entity));
                    }
                    else if (ScanForm.objPasswordManagement.AllowAccess(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator))
                    {
                        // Builds the same packet as the branch above, so the two branches must be
                        // kept in step.
                        WirelessPacket wPacket = new WirelessPacket(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator);
                        wPacket.MessageType = MessageType.NETWORK_OPERATION_REQUEST;

                        wPacket.Payload = new byte[2];
                        wPacket.Payload[0] = Convert.ToByte(1);
                        if (objSilencingconfirmation.strTimeEntered.Equals("30 Mins"))
                            wPacket.Payload[1] = Convert.ToByte(1);
                        else if (objSilencingconfirmation.strTimeEntered.Equals("1 Hr"))
                            wPacket.Payload[1] = Convert.ToByte(2);
                        else if (objSilencingconfirmation.strTimeEntered.Equals("2 Hrs"))
                            wPacket.Payload[1] = Convert.ToByte(3);
                        else if (objSilencingconfirmation.strTimeEntered.Equals("4 Hrs"))
                            wPacket.Payload[1] = Convert.ToByte(4);
                        else if (objSilencingconfirmation.strTimeEntered.Equals("8 Hrs"))
                            wPacket.Payload[1] = Convert.ToByte(5);
                        else if (objSilencingconfirmation.strTimeEntered.Equals("16 Hrs"))
                            wPacket.Payload[1] = Convert.ToByte(6);
                        else if (objSilencingconfirmation.strTimeEntered.Equals("24 Hrs"))
                            wPacket.Payload[1] = Convert.ToByte(7);

                        if (WirelessPlugin.objScanForm.Silence_Collapse_Traffic(wPacket, 1))
                        {
                            MessageBox.Show(Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.SILENCED_SUCCESSFULLY, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            if (!WirelessPlugin.objDiagnosticPlugin.SilenceOrCollapseNetwork())
                            {
                                MessageBox.Show(Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.THERE_WAS_SOME_DISPLAY_PROBLEM, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            MessageBox.Show(Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.NETWORK_NOT_SILENCED, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        DiagnosticPlugin.RetrievedMeshID = string.Empty;

                        DiagnosticPlugin.orphanedDevices.Keys.ToList().ForEach(entity => WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(entity));
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Restarting scanning has its own try, so a failure there still lets the cursor
                // and the scan flag be reset.
                try
                {

                    WirelessPlugin.objScanForm.switchScanCommand(true);
                }
                catch
                {
                }

                this.Cursor = Cursors.Default;
                WirelessPlugin.objScanForm.bIsScanIsOffByOpearation = false;
            }
        }

        #endregion

        private void buttonSilence_Click(object sender, EventArgs e)
        {
            SilenceNetwork();
        }

        private void buttonScreenshot_Click(object sender, EventArgs e)
        {
            // Does nothing when no diagnostic plugin exists.
            if (WirelessPlugin.objDiagnosticPlugin != null)
            {
                WirelessPlugin.objDiagnosticPlugin.TakeScreenshot();
            }
        }

        /// <summary>
        /// Resets the diagram layout under the loading display. Groups are deleted, stored entity
        /// coordinates are cleared and the lines and device coordinates are redrawn. Checkbox
        /// states are reset, and the RSSI and repeater triangles are reapplied from their current
        /// checkboxes. The loading display is closed in finally even on error.
        /// </summary>
        private void buttonResetView_Click(object sender, EventArgs e)
        {
            try
            {

                LoadingFormDisplay(true);
                DeleteAllGroups();

                // Refreshed so the loading display repaints between the deletion and the redraw.
                objLoadingStatusDisplayForm.Refresh();

                // Cleared before the redraw call so that it starts from an empty coordinate list.
                WirelessPlugin.objDiagnosticPlugin.lstCoordinatesOfEntitiesWithSerialInfo.Clear();

                WirelessPlugin.objDiagnosticPlugin.RemoveLinesSetDeviceCoordinatesAndDrawLines(true);

                CheckboxesStatusAfterResetview();

                WirelessPlugin.objDiagnosticPlugin.RSSIAndRepeaterTriangle_ShowHide(checkBoxRSSI.Checked, checkBoxRepeater.Checked);
            }
            catch
            {
            }
            finally
            {
                LoadingFormDisplay(false);
            }
        }

        #region <Functions_Zoom_Pan_Normal >

        private void buttonPan_Click(object sender, EventArgs e)
        {
            // Finds the WPF toolbar button named "btnHandMode" in the planning editor and raises
            // its Click routed event, as if it were clicked. If the button is missing, the cast
            // yields null and the resulting exception is swallowed.
            try
            {
                (WirelessPlugin.planMonEditor_WirelessPlugin.ToolBar.DefaultToolBar.FindName("btnHandMode") as System.Windows.Controls.Button).RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Button.ClickEvent));
            }
            catch (Exception)
            { }
        }

        private void buttonNormal_Click(object sender, EventArgs e)
        {
            // Works like buttonPan_Click but for the button named "btnMode".
            try
            {
                (WirelessPlugin.planMonEditor_WirelessPlugin.ToolBar.DefaultToolBar.FindName("btnMode") as System.Windows.Controls.Button).RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Button.ClickEvent));
            }
            catch (Exception)
            { }
        }

        #endregion

        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
        }

        private void comboBoxAdvancedFunctions_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
