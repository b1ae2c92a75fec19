/*
 * Fills the properties panel of the network topology window for one selected device. Identity
 * labels come from the passed DisplayPropertiesValues; for a gateway, firmware and bootloader
 * versions come from the matching node in objScanForm.lstGUINodesGateways, and the static
 * DiagnosticsGlobal strings serve both as a cache written on a match and as the fallback when none
 * matches. Parent and child links, firmware overrides, trouble flags and AV base values are read
 * from the first dtNetworkTopology row whose column 0 equals the slot number. Exceptions are
 * swallowed at several levels, so a bad value ends only the enclosing step or, outside inner
 * blocks, the rest of the update.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
//using Honeywell.AEP.AltasUniversal.AltasNative;
//using Honeywell.AEP.AltasUniversal.PlanningEditorV2.Interfaces;
//using Honeywell.AEP.AltasUniversal.PlanningEditorV2.Presentation.BaseComponents;
//using Honeywell.AEP.AltasUniversal.PlanningEditorV2.Presentation.Dialogs;
//using Honeywell.WirelessTool.Velledex.Domain;
//using Honeywell.WirelessTool.Velledex.Domain.ICU;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
//using Honeywell.WirelessTool.BAL;
//using Honeywell.WirelessTool.OnWire.SystemSettings;
//using Honeywell.WirelessTool.OnWire;

using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using Honeywell.WirelessTool.WirelessInterfaces;
//using Honeywell.WirelessTool.Velledex.Domain.Enums;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.Resources;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.Views.DeviceView.ServicePage;
using ToolFramework;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    public partial class NetworkTopologyDetailed : CustomWindow, INavigationManager
    {
        /// <summary>
        /// Takes the display values of the selected device and whether it is the gateway.
        /// bIsGateway turns on the version lookup in the gateway list, blanks the parent slots and
        /// RSSI, and at the end replaces the Class A and weak link results with strNA. Nothing is
        /// returned; all output goes to labels, the AV base tab, the DiagnosticsGlobal version
        /// strings and the UpdateParentRssi and UpdateChildRssi calls.
        /// </summary>
        public void UpdateProperties(DisplayPropertiesValues dispValues, bool bIsGateway)
        {
            // Catches everything below; an exception not handled by an inner block leaves the
            // labels as far as they were written and skips FormatRSSIText and the final
            // ScrollbarsEnabling call.
            try
            {
                // The AV base page is hidden first; it is shown again only near the end, when the
                // matched row's device type reads 71.
                tabPageAVBase.Hide();
                // This branch is taken only when the new device is an AV base and the AV base page
                // is the selected third of three tabs. In every other case the page is taken out
                // of the tab control below, so the AV base tab survives this step only while the
                // user is looking at it for an AV base device.
                if (dispValues.strDeviceType == strAVBase &&
                                    this.tabControlProp.Controls.Contains(this.tabPageAVBase)
                                    && this.tabControlProp.TabCount == 3 && this.tabControlProp.SelectedIndex == 2)
                {
                    // Removing and re-adding puts the page at the end of the tab collection; the
                    // Contains check is always true here, since the outer condition already
                    // required it.
                    if (this.tabControlProp.Controls.Contains(this.tabPageAVBase))
                    { this.tabControlProp.Controls.Remove(this.tabPageAVBase); }
                    this.tabControlProp.Controls.Add(this.tabPageAVBase);
                    // Removing the selected page may move the selection, so the tab control is
                    // enabled and index 2 is selected again to keep the AV base page in view.
                    this.tabControlProp.Enabled = true;
                    this.tabControlProp.SelectedIndex = 2;
                }
                else if (this.tabControlProp.Controls.Contains(this.tabPageAVBase))
                {
                    // For any other device, or when the user is on another tab, the page is
                    // dropped; the AV base section further down adds it back for a type 71 row.
                    this.tabControlProp.Controls.Remove(this.tabPageAVBase);
                }
                
                // Called again at the very end; both calls pass true.
                ScrollbarsEnabling(true);

                // These labels take the caller's values as given; labelSerialNumberValue may be
                // replaced later by column 1 of the matched row, and the Class A and weak link
                // lookups use whatever it holds then.
                labelSLCAddress.Text = dispValues.strSLCAddress;
                labelSlotNumber.Text = dispValues.strSlotNumber;
                labelDeviceType.Text = dispValues.strDeviceType;
                labelDeviceState.Text = dispValues.strDeviceState;
                labelSerialNumberValue.Text = dispValues.strSerialNumber;
                // Resetting the four version labels to "-" keeps versions of the previously shown
                // device from remaining; for a non-gateway only columns 44 and 45 of the matched
                // row can replace them.
                labelValBootloaderVerForRF.Text = "-";
                labelValueBootloaderVerForSLC.Text = "-";
                labelValueRFFirmwareVersion.Text = "-";
                labelValueSLCFirmwareRevision.Text = "-";

                // Gateway only: the version labels are filled from the gateway node list, with the
                // DiagnosticsGlobal strings as a fallback.
                if (bIsGateway)
                {
                    try
                    {
                        // Set once a node matches; it decides whether the cached DiagnosticsGlobal
                        // values are used instead.
                        bool isFound = false;
                        // A null list skips the search, so isFound stays false and the cached
                        // values are shown.
                        if (WirelessPlugin.objScanForm.lstGUINodesGateways != null)
                        {
                            foreach (WirelessNode objNode in WirelessPlugin.objScanForm.lstGUINodesGateways)
                            {
                                // The gateway is identified by column 1 of the first topology row,
                                // not by dispValues; an empty table throws here and the catch
                                // below ends the gateway block with the labels still at "-".
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[0][1].ToString().Equals(objNode.SerialNo))
                                {
                                    // Labels get the node's plain versions first; for a version of
                                    // 3.0 or later the bootloader labels are rewritten below with
                                    // the build number appended.
                                    labelValBootloaderVerForRF.Text = objNode.strRFBootLoaderVersion;
                                    labelValueBootloaderVerForSLC.Text = objNode.strSLCBootLoaderVersion;
                                    labelValueRFFirmwareVersion.Text = objNode.strSoftwareVersion;
                                    labelValueSLCFirmwareRevision.Text = objNode.strSLCFirmwareVersion;

                                    // Firmware versions are cached on every match, whatever the
                                    // version check below decides; they feed the fallback when a
                                    // later call finds no node.
                                    DiagnosticsGlobal.strRFFirmwareVersion = objNode.strSoftwareVersion;
                                    DiagnosticsGlobal.strSLCFirmwareVersion = objNode.strSLCFirmwareVersion;

                                    // objVersion stays null when the selected communicator node
                                    // has no software version or holds strNA, which skips the 3.0
                                    // branch.
                                    Version objVersion = null;
                                    if (!string.IsNullOrEmpty(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion) && WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion != strNA)
                                    {
                                        // This reads the node selected on the communicator through
                                        // the static objNetworkTopologyDetailed, not objNode. A
                                        // string Version cannot parse, such as a single number
                                        // like "3", throws, and the catch below leaves the plain
                                        // version labels already written and skips the cache
                                        // fallback.
                                        objVersion = new Version(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion);
                                    }

                                    // Version compares component by component: "3.1.2" and "3.0"
                                    // both pass, while "2.9" is lower and keeps the plain values.
                                    if (objVersion != null && objVersion.CompareTo(new Version("3.0")) >= 0)
                                    {
                                        // The bootloader version gets the build number appended:
                                        // an RF bootloader "1.4" with build 12 becomes "1.4.12".
                                        // The bootloader cache is written only on this path, so
                                        // for older versions it keeps whatever an earlier call
                                        // stored.
                                        DiagnosticsGlobal.strRFBootloaderVersion = objNode.strRFBootLoaderVersion + "." + objNode.RFBootloaderBuildNumber;
                                        DiagnosticsGlobal.strSLCBootloaderVersion = objNode.strSLCBootLoaderVersion + "." + objNode.SLCBootloaderBuildNumber;

                                        labelValBootloaderVerForRF.Text = objNode.strRFBootLoaderVersion + "." + objNode.RFBootloaderBuildNumber;
                                        labelValueBootloaderVerForSLC.Text = objNode.strSLCBootLoaderVersion + "." + objNode.SLCBootloaderBuildNumber;
                                        labelValueRFFirmwareVersion.Text = objNode.strSoftwareVersion;
                                        labelValueSLCFirmwareRevision.Text = objNode.strSLCFirmwareVersion;
                                    }

                                    // The first matching node wins; later nodes with the same
                                    // serial are not examined.
                                    isFound = true;
                                    break;
                                }
                            }
                        }

                        // No match: the labels show the values last cached in DiagnosticsGlobal,
                        // which may come from an earlier call.
                        if (!isFound)
                        {
                            labelValBootloaderVerForRF.Text = DiagnosticsGlobal.strRFBootloaderVersion;
                            labelValueBootloaderVerForSLC.Text = DiagnosticsGlobal.strSLCBootloaderVersion;
                            labelValueRFFirmwareVersion.Text = DiagnosticsGlobal.strRFFirmwareVersion;
                            labelValueSLCFirmwareRevision.Text = DiagnosticsGlobal.strSLCFirmwareVersion;
                        }
                    }
                    catch { }
                }

                // Network state lookup. Only the table is checked for null; a null gateway list
                // throws at the foreach and the catch below shows dispValues.strNetworkState
                // instead.
                try
                {
                    if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology != null)
                    {
                        foreach (WirelessNode objNode in WirelessPlugin.objScanForm.lstGUINodesGateways)
                        {
                            try
                            {
                                // The same first-row serial match as the gateway block; the inner
                                // catch swallows errors per node, so an empty table leaves
                                // labelNetworkState unchanged rather than falling back.
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[0][1].ToString().Equals(objNode.SerialNo))
                                {
                                    // Only these six states set the label; any other state, or no
                                    // matching node, leaves the text from the previous call.
                                    switch (objNode.State)
                                    {
                                        case NodeState.CommissioningMode:
                                            labelNetworkState.Text = ControlStrings.COMMISSIONING_MODE;
                                            break;

                                        case NodeState.FactoryDefault:
                                            labelNetworkState.Text = "Factory Default";
                                            break;

                                        case NodeState.MeshRestructuring:
                                            labelNetworkState.Text = "Mesh Restructuring";
                                            break;

                                        case NodeState.NormalMode:
                                            labelNetworkState.Text = ControlStrings.NORMAL_MODE;
                                            break;

                                        case NodeState.ProfileAssigned:
                                            labelNetworkState.Text = "Profile Assigned";
                                            break;

                                        case NodeState.Rescue:
                                            labelNetworkState.Text = "Rescue";
                                            break;
                                    }
                                    // Leaves the foreach after the first match; the break inside
                                    // the switch only ends the switch.
                                    break;
                                }
                            }
                            catch { }
                        }
                    }

                }
                catch
                {
                    // Reached when the node search itself fails, for example on a null gateway
                    // list; exceptions per node are already swallowed inside the loop.
                    labelNetworkState.Text = dispValues.strNetworkState;
                }

                // The link section runs only when the plugin, the table and its rows exist and
                // there is at least one row; otherwise all link, trouble and AV base labels keep
                // their previous text.
                if (WirelessPlugin.objDiagnosticPlugin != null && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology != null && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows != null
                    && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count > 0)
                {
                    for (int intRowCount = 0; intRowCount < WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count; intRowCount++)
                    {
                        // The row is chosen by comparing column 0 with the slot number as strings,
                        // so "05" would not match "5".
                        if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][0] != null
                            && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][0].ToString().Equals(dispValues.strSlotNumber))
                        {
                            // A gateway shows no parent; its slot is blanked before
                            // CorrectPropertyValue, whose result is then tested for "-".
                            if (bIsGateway)
                            {
                                labelParent1Slot.Text = string.Empty;
                            }
                            else
                            {
                                // Column 5 holds the first parent's slot; an empty value or 127 is
                                // treated as no parent.
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][5] != null
                                && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][5].ToString().Equals(string.Empty)
                                && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][5].ToString().Equals(127.ToString()))
                                {
                                    // The slot is shown exactly as stored in the row.
                                    labelParent1Slot.Text = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][5].ToString();
                                }
                                else
                                {
                                    labelParent1Slot.Text = string.Empty;
                                }
                            }
                            // The corrected slot decides the rest of the parent block: "-" skips
                            // the address and RSSI lookups and dashes both.
                            labelParent1Slot.Text = CorrectPropertyValue(labelParent1Slot.Text);

                            if (labelParent1Slot.Text.Equals("-"))
                            {
                                // No parent: both remaining labels get the dash directly, without
                                // CorrectPropertyValue.
                                labelParent1RSSI.Text = "-";
                                labelParent1Address.Text = "-";
                            }
                            else
                            {
                                // Column 4 is passed as a serial number: the address is a module
                                // or detector prefix followed by the SLC address the plugin finds
                                // for that serial.
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][4] != null)
                                {
                                    labelParent1Address.Text = WirelessPlugin.objDiagnosticPlugin.GetPrefixForModuleOrDetectorForPropertiesWindow(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][4].ToString()) +
                                                               WirelessPlugin.objDiagnosticPlugin.GetSLCAddressBySerialNumber(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][4].ToString());
                                }
                                else
                                {
                                    labelParent1Address.Text = string.Empty;
                                }
                                // If the corrected address is "-", the check further down blanks
                                // slot and RSSI as well, even though the slot itself was valid.
                                labelParent1Address.Text = CorrectPropertyValue(labelParent1Address.Text);

                                // Gateways get no parent RSSI.
                                if (bIsGateway)
                                {
                                    labelParent1RSSI.Text = string.Empty;
                                }
                                else
                                {
                                    if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][6] != null)
                                    {
                                        // Column 6 is shown as read; the label text is then parsed
                                        // to feed UpdateParentRssi.
                                        labelParent1RSSI.Text = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][6].ToString();
                                        try
                                        {
                                            // Column 4, the serial used for the first parent's
                                            // address, is passed as strChildSerialNumber and the
                                            // row's own serial from column 1 as
                                            // strParentSerialNumber.
                                            string strChildSerialNumber = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][4].ToString();
                                            string strParentSerialNumber = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1].ToString();
                                            // The signed RSSI is turned into its magnitude: "-67"
                                            // gives -67, then 67 as a byte. Text that is not a
                                            // whole number, or a magnitude above 255, throws and
                                            // the empty catch skips UpdateParentRssi; the label
                                            // keeps the raw text.
                                            Byte bRssiValue = Convert.ToByte(Math.Abs(Convert.ToInt16(labelParent1RSSI.Text)));

                                            UpdateParentRssi(strChildSerialNumber, strParentSerialNumber, bRssiValue);
                                        }
                                        catch { }
                                    }
                                    else
                                    {
                                        // A null RSSI cell gives an empty text, which is then
                                        // passed through CorrectPropertyValue.
                                        labelParent1RSSI.Text = string.Empty;
                                    }
                                }
                                // Applied after the RSSI lookup so a blank RSSI goes through the
                                // same correction as slot and address.
                                labelParent1RSSI.Text = CorrectPropertyValue(labelParent1RSSI.Text);

                                // Keeps the three parent labels consistent: an unresolved address
                                // dashes the slot and RSSI too.
                                if (labelParent1Address.Text.Equals("-"))
                                {
                                    labelParent1Slot.Text = "-";
                                    labelParent1RSSI.Text = "-";
                                }
                            }
                            

                            // Second parent: same steps as the first, with slot in column 9,
                            // serial in column 8 and RSSI in column 10.
                            if (bIsGateway)
                            {
                                labelParent2Slot.Text = string.Empty;
                            }
                            else
                            {
                                // 127 is treated like an empty slot here as well.
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][9] != null
                                && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][9].ToString().Equals(string.Empty)
                                && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][9].ToString().Equals(127.ToString()))
                                {
                                    labelParent2Slot.Text = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][9].ToString();
                                }
                                else
                                {
                                    labelParent2Slot.Text = string.Empty;
                                }
                            }
                            labelParent2Slot.Text = CorrectPropertyValue(labelParent2Slot.Text);

                            // A missing second parent dashes its address and RSSI without any
                            // lookup.
                            if (labelParent2Slot.Text.Equals("-"))
                            {
                                labelParent2RSSI.Text = "-";
                                labelParent2Addr.Text = "-";
                            }
                            else
                            {
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][8] != null)
                                {
                                    // Address for the second parent, built from column 8 the same
                                    // way as the first parent's.
                                    labelParent2Addr.Text = WirelessPlugin.objDiagnosticPlugin.GetPrefixForModuleOrDetectorForPropertiesWindow(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][8].ToString()) +
                                                            WirelessPlugin.objDiagnosticPlugin.GetSLCAddressBySerialNumber(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][8].ToString());
                                }
                                else
                                {
                                    labelParent2Addr.Text = string.Empty;
                                }
                                labelParent2Addr.Text = CorrectPropertyValue(labelParent2Addr.Text);


                                if (bIsGateway)
                                {
                                    labelParent2RSSI.Text = string.Empty;
                                }
                                else
                                {
                                    if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][10] != null)
                                    {
                                        labelParent2RSSI.Text = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][10].ToString();
                                        try
                                        {
                                            string strChildSerialNumber = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][8].ToString();
                                            string strParentSerialNumber = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1].ToString();
                                            // Same conversion as for the first parent; a failure
                                            // skips only this UpdateParentRssi call.
                                            Byte bRssiValue = Convert.ToByte(Math.Abs(Convert.ToInt16(labelParent2RSSI.Text)));

                                            // Column 8 goes in as the child serial and the row's
                                            // column 1 as the parent serial, as for the first
                                            // parent.
                                            UpdateParentRssi(strChildSerialNumber, strParentSerialNumber, bRssiValue);
                                        }
                                        catch { }
                                    }
                                    else
                                    {
                                        labelParent2RSSI.Text = string.Empty;
                                    }
                                }
                                labelParent2RSSI.Text = CorrectPropertyValue(labelParent2RSSI.Text);

                                // An unresolved second parent address dashes its slot and RSSI.
                                if (labelParent2Addr.Text.Equals("-"))
                                {
                                    labelParent2Slot.Text = "-";
                                    labelParent2RSSI.Text = "-";
                                }
                            }
                            
                            // First child: slot in column 19, serial in column 15. Child links are
                            // filled for gateways too, unlike the parent links.
                            if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][19] != null
                                && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][19].ToString().Equals(string.Empty)
                                && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][19].ToString().Equals(127.ToString()))
                            {
                                labelChild1Slot.Text = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][19].ToString();
                            }
                            else
                            {
                                labelChild1Slot.Text = string.Empty;
                            }
                            labelChild1Slot.Text = CorrectPropertyValue(labelChild1Slot.Text);

                            // A missing child slot dashes its address and RSSI and skips the
                            // lookups.
                            if (labelChild1Slot.Text.Equals("-"))
                            {
                                labelChild1RSSI.Text = "-";
                                labelChild1Address.Text = "-";
                            }
                            else
                            {

                                // The child's address is built from its serial in column 15 with
                                // the same prefix and SLC address lookup as the parents.
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][15] != null)
                                {
                                    labelChild1Address.Text = WirelessPlugin.objDiagnosticPlugin.GetPrefixForModuleOrDetectorForPropertiesWindow(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][15].ToString()) +
                                                              WirelessPlugin.objDiagnosticPlugin.GetSLCAddressBySerialNumber(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][15].ToString());
                                }
                                else
                                {
                                    labelChild1Address.Text = string.Empty;
                                }
                                // Corrected before the RSSI lookup, but its value does not affect
                                // whether the RSSI is fetched.
                                labelChild1Address.Text = CorrectPropertyValue(labelChild1Address.Text);

                                // Child RSSI does not come from a table column;
                                // GetChildRSSIBasedOnParent is asked with the row's own serial and
                                // the child's serial.
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1] != null && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][15] != null)
                                {
                                    labelChild1RSSI.Text = WirelessPlugin.objDiagnosticPlugin.GetChildRSSIBasedOnParent(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1].ToString(), WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][15].ToString());

                                    try
                                    {
                                        string strChildSerialNumber = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][15].ToString();
                                        string strParentSerialNumber = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1].ToString();
                                        // The returned text is converted like the parent RSSI:
                                        // magnitude as a byte, with any parse or range failure
                                        // skipping UpdateChildRssi.
                                        Byte bRssiValue = Convert.ToByte(Math.Abs(Convert.ToInt16(labelChild1RSSI.Text)));

                                        // Here column 15 is the child and column 1 the parent, the
                                        // reverse of the roles in the parent blocks.
                                        UpdateChildRssi(strChildSerialNumber, strParentSerialNumber, bRssiValue);
                                    }
                                    catch { }
                                }
                                else
                                {
                                    // Needs both serials; a null in either leaves the RSSI blank
                                    // before correction.
                                    labelChild1RSSI.Text = string.Empty;
                                }
                                
                                // Unlike the parent blocks, a child address of "-" does not dash
                                // the child's slot or RSSI.
                                labelChild1RSSI.Text = CorrectPropertyValue(labelChild1RSSI.Text);
                            }
                            

                            // Second child: slot column 20, serial column 16, otherwise identical
                            // to the first.
                            if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][20] != null
                                && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][20].ToString().Equals(string.Empty)
                                && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][20].ToString().Equals(127.ToString()))
                            {
                                labelChild2Slot.Text = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][20].ToString();
                            }
                            else
                            {
                                labelChild2Slot.Text = string.Empty;
                            }
                            labelChild2Slot.Text = CorrectPropertyValue(labelChild2Slot.Text);

                            if (labelChild2Slot.Text.Equals("-"))
                            {
                                labelChild2RSSI.Text = "-";
                                labelChild2Address.Text = "-";
                            }
                            else
                            {
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][16] != null)
                                {
                                    labelChild2Address.Text = WirelessPlugin.objDiagnosticPlugin.GetPrefixForModuleOrDetectorForPropertiesWindow(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][16].ToString()) +
                                                              WirelessPlugin.objDiagnosticPlugin.GetSLCAddressBySerialNumber(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][16].ToString());
                                }
                                else
                                {
                                    labelChild2Address.Text = string.Empty;
                                }
                                labelChild2Address.Text = CorrectPropertyValue(labelChild2Address.Text);

                                // Same RSSI lookup for the second child, with serial column 16;
                                // failures skip only UpdateChildRssi.
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1] != null && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][16] != null)
                                {
                                    labelChild2RSSI.Text = WirelessPlugin.objDiagnosticPlugin.GetChildRSSIBasedOnParent(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1].ToString(), WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][16].ToString());
                                    try
                                    {
                                        string strChildSerialNumber = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][16].ToString();
                                        string strParentSerialNumber = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1].ToString();
                                        Byte bRssiValue = Convert.ToByte(Math.Abs(Convert.ToInt16(labelChild2RSSI.Text)));

                                        UpdateChildRssi(strChildSerialNumber, strParentSerialNumber, bRssiValue);
                                    }
                                    catch { }
                                }
                                else
                                {
                                    labelChild2RSSI.Text = string.Empty;
                                }
                                
                                labelChild2RSSI.Text = CorrectPropertyValue(labelChild2RSSI.Text);
                            }
                            

                            // Third child: slot column 21, serial column 17.
                            if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][21] != null
                                && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][21].ToString().Equals(string.Empty)
                                && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][21].ToString().Equals(127.ToString()))
                            {
                                labelChild3Slot.Text = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][21].ToString();
                            }
                            else
                            {
                                labelChild3Slot.Text = string.Empty;
                            }
                            labelChild3Slot.Text = CorrectPropertyValue(labelChild3Slot.Text);

                            if (labelChild3Slot.Text.Equals("-"))
                            {
                                labelChild3RSSI.Text = "-";
                                labelChild3Address.Text = "-";
                            }
                            else
                            {
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][17] != null)
                                {
                                    labelChild3Address.Text = WirelessPlugin.objDiagnosticPlugin.GetPrefixForModuleOrDetectorForPropertiesWindow(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][17].ToString()) +
                                                              WirelessPlugin.objDiagnosticPlugin.GetSLCAddressBySerialNumber(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][17].ToString());
                                }
                                else
                                {
                                    labelChild3Address.Text = string.Empty;
                                }
                                labelChild3Address.Text = CorrectPropertyValue(labelChild3Address.Text);

                                // Third child RSSI from GetChildRSSIBasedOnParent with column 17.
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1] != null && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][17] != null)
                                {
                                    labelChild3RSSI.Text = WirelessPlugin.objDiagnosticPlugin.GetChildRSSIBasedOnParent(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1].ToString(), WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][17].ToString());
                                    try
                                    {
                                        string strChildSerialNumber = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][17].ToString();
                                        string strParentSerialNumber = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1].ToString();
                                        Byte bRssiValue = Convert.ToByte(Math.Abs(Convert.ToInt16(labelChild3RSSI.Text)));

                                        UpdateChildRssi(strChildSerialNumber, strParentSerialNumber, bRssiValue);
                                    }
                                    catch { }
                                }
                                else
                                {
                                    labelChild3RSSI.Text = string.Empty;
                                }
                                labelChild3RSSI.Text = CorrectPropertyValue(labelChild3RSSI.Text);
                            }
                            

                            // Fourth child: slot column 22, serial column 18. Children beyond four
                            // are handled in the Children-IO Link region.
                            if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][22] != null
                                && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][22].ToString().Equals(string.Empty)
                                && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][22].ToString().Equals(127.ToString()))
                            {
                                labelChild4Slot.Text = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][22].ToString();
                            }
                            else
                            {
                                labelChild4Slot.Text = string.Empty;
                            }
                            labelChild4Slot.Text = CorrectPropertyValue(labelChild4Slot.Text);

                            if (labelChild4Slot.Text.Equals("-"))
                            {
                                labelChild4RSSI.Text = "-";
                                labelChild4Address.Text = "-";
                            }
                            else
                            {
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][18] != null)
                                {
                                    labelChild4Address.Text = WirelessPlugin.objDiagnosticPlugin.GetPrefixForModuleOrDetectorForPropertiesWindow(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][18].ToString()) +
                                                              WirelessPlugin.objDiagnosticPlugin.GetSLCAddressBySerialNumber(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][18].ToString());
                                }
                                else
                                {
                                    labelChild4Address.Text = string.Empty;
                                }
                                labelChild4Address.Text = CorrectPropertyValue(labelChild4Address.Text);

                                // Fourth child RSSI from GetChildRSSIBasedOnParent with column 18.
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1] != null && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][18] != null)
                                {
                                    labelChild4RSSI.Text = WirelessPlugin.objDiagnosticPlugin.GetChildRSSIBasedOnParent(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1].ToString(), WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][18].ToString());
                                    try
                                    {
                                        string strChildSerialNumber = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][18].ToString();
                                        string strParentSerialNumber = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1].ToString();
                                        Byte bRssiValue = Convert.ToByte(Math.Abs(Convert.ToInt16(labelChild4RSSI.Text)));

                                        UpdateChildRssi(strChildSerialNumber, strParentSerialNumber, bRssiValue);
                                    }
                                    catch { }
                                }
                                else
                                {
                                    labelChild4RSSI.Text = string.Empty;
                                }
                                labelChild4RSSI.Text = CorrectPropertyValue(labelChild4RSSI.Text);
                            }

                            // Column 1 replaces the serial shown from dispValues when it is not
                            // empty; this must happen before the trouble lookups, which use this
                            // label text as the device's serial.
                            if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1] != null && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1].ToString().Equals(string.Empty))
                            {
                                labelSerialNumberValue.Text = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][1].ToString();
                            }

                            #region Battery Percentage
                            // Battery text always comes from the caller, not from the table.
                            labelBatteryStatusValue.Text = dispValues.strBatteryNewString;
                            #endregion

                            // Column 3 is parsed as an integer; its values 1, 70, 101 and 3 pick
                            // which firmware columns apply. A non-numeric value throws outside any
                            // inner try, ending the whole update.
                            if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][3] != null && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][3].ToString().Equals(string.Empty))
                            {
                                // For rows whose column 3 is neither 1 nor 70, a non-empty column
                                // 44 replaces the RF firmware version, overriding the gateway
                                // lookup value.
                                if (int.Parse(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][3].ToString()) != 1 && int.Parse(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][3].ToString()) != 70
                                && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][44] != null
                                && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][44].ToString().Equals(string.Empty))
                                {
                                    try
                                    {
                                        // Only the assignment is guarded; the parsing of column 3
                                        // in the condition is not.
                                        labelValueRFFirmwareVersion.Text = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][44].ToString();
                                    }
                                    catch
                                    {
                                        labelValueRFFirmwareVersion.Text = "-";
                                    }
                                }
                            }


                            if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][3] != null && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][3].ToString().Equals(string.Empty))
                            {
                                // Rows with column 3 equal to 1, 70, 101 or 3 and a non-empty
                                // column 45 relabel the caption and show column 45; every other
                                // path resets the caption, so a previous device's caption does not
                                // linger.
                                if (int.Parse(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][3].ToString()) == 1 || int.Parse(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][3].ToString()) == 70 || int.Parse(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][3].ToString()) == 101 || int.Parse(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][3].ToString()) == 3)
                                {
                                    if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][45] != null && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][45].ToString().Equals(string.Empty))
                                    {
                                        try
                                        {
                                            // The caption changes together with the value; column
                                            // 45 replaces the SLC firmware value only on this
                                            // path.
                                            labelSLCFrmVer.Text = "SBUS Firmware Version:";
                                            labelValueSLCFirmwareRevision.Text = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][45].ToString();
                                        }
                                        catch
                                        {
                                            labelValueSLCFirmwareRevision.Text = "-";
                                        }
                                    }
                                    else
                                    {
                                        // Caption is restored but the value label keeps whatever
                                        // the gateway step or the reset left.
                                        labelSLCFrmVer.Text = "SLC Firmware Version:";
                                    }
                                }
                                else
                                {
                                    // Other device types always show the SLC caption; the value
                                    // label is not touched.
                                    labelSLCFrmVer.Text = "SLC Firmware Version:";    
                                }
                            }
                            else
                            {
                                labelSLCFrmVer.Text = "SLC Firmware Version:";
                            }

                            #region Class A trouble & Weak link trouble
                            // Column 36 is read as a bit field for the Class A and weak link
                            // flags. When it is empty, the trackers alone decide, in the else
                            // branch below.
                            if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][36] != null && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][36].ToString().Equals(string.Empty))
                            {
                                try
                                {
                                    // The number is written in binary and left-padded to eight
                                    // digits: 2 becomes "10" and then "00000010". Index 7 is then
                                    // the lowest bit and index 6 the next; a value above 255 gives
                                    // more than eight digits and the indexes no longer count from
                                    // the low end. A non-numeric value is caught below, leaving
                                    // both trouble labels unchanged.
                                    string strBinaryValue = Convert.ToString(int.Parse(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][36].ToString()), 2);
                                    int intCount = strBinaryValue.Length;
                                    for (int intLeftBits = 0; intLeftBits < 8 - intCount; intLeftBits++)
                                    {
                                        strBinaryValue = "0" + strBinaryValue;
                                    }
                                    Boolean bIsNormal = false;
                                    // The tracker result takes precedence: PRESENT means trouble,
                                    // TROUBLE_ABSENT means normal, and only another result falls
                                    // back to the lowest bit. The tracker is asked again for the
                                    // second comparison.
                                    if (WirelessPlugin.objDiagnosticPlugin.DoesDeviceHaveClassATrouble_BasedOnTracker(labelSerialNumberValue.Text) == DiagnosticPlugin.ClassATroubleStatus.PRESENT)
                                    {
                                        bIsNormal = false;
                                    }
                                    else if (WirelessPlugin.objDiagnosticPlugin.DoesDeviceHaveClassATrouble_BasedOnTracker(labelSerialNumberValue.Text) == DiagnosticPlugin.ClassATroubleStatus.TROUBLE_ABSENT)
                                    {
                                        bIsNormal = true;
                                    }
                                    else
                                    {
                                        // With "00000010", index 7 is '0', so Class A shows Normal
                                        // unless the tracker says otherwise.
                                        char bit = strBinaryValue[7];
                                        if (bit.ToString().Equals("0")) { bIsNormal = true; }
                                        else { bIsNormal = false; }
                                    }

                                    // Both the status and its description label turn red for
                                    // trouble and black for normal, so colours from an earlier
                                    // device are reset.
                                    if (bIsNormal)
                                    {
                                        labelClassAFault.Text = "Normal";
                                        labelClassAFault.ForeColor = Color.Black;
                                        labelClassAFaultDescription.ForeColor = Color.Black;
                                    }
                                    else
                                    {
                                        labelClassAFault.Text = "Trouble";
                                        labelClassAFault.ForeColor = Color.Red;
                                        labelClassAFaultDescription.ForeColor = Color.Red;
                                    }

                                    Boolean bTroubleExist = false;
                                    // Weak link uses the same precedence with PRESENT and ABSENT
                                    // from its own tracker.
                                    if (WirelessPlugin.objDiagnosticPlugin.DoesDeviceHaveWeakLinkTrouble_BasedOnTracker(labelSerialNumberValue.Text) == DiagnosticPlugin.WeakLinkTrouble.PRESENT)
                                    {
                                        bTroubleExist = true;
                                    }
                                    else if (WirelessPlugin.objDiagnosticPlugin.DoesDeviceHaveWeakLinkTrouble_BasedOnTracker(labelSerialNumberValue.Text) == DiagnosticPlugin.WeakLinkTrouble.ABSENT)
                                    {
                                        bTroubleExist = false;
                                    }
                                    else
                                    {
                                        // Falls back to the second-lowest bit: with "00000010"
                                        // index 6 is '1', so weak link shows Trouble.
                                        char bit = strBinaryValue[6];
                                        if (bit.ToString().Equals("0")) { bTroubleExist = false; }
                                        else { bTroubleExist = true; }
                                    }

                                    if (bTroubleExist)
                                    {
                                        labelWeakLinkFault.Text = "Trouble";
                                        labelWeakLinkFault.ForeColor = Color.Red;
                                        labelWeakLinkFaultDescription.ForeColor = Color.Red;
                                    }
                                    else
                                    {
                                        labelWeakLinkFault.Text = "Normal";
                                        labelWeakLinkFault.ForeColor = Color.Black;
                                        labelWeakLinkFaultDescription.ForeColor = Color.Black;
                                    }
                                }
                                catch { }
                            }
                            else
                            {
                                // No bit field: weak link shows Trouble only for a tracker result
                                // of PRESENT; any other result shows Normal.
                                Boolean bTroubleExist = false;
                                if (WirelessPlugin.objDiagnosticPlugin.DoesDeviceHaveWeakLinkTrouble_BasedOnTracker(labelSerialNumberValue.Text) == DiagnosticPlugin.WeakLinkTrouble.PRESENT)
                                {
                                    bTroubleExist = true;
                                }
                                else
                                {
                                    bTroubleExist = false;
                                }

                                if (bTroubleExist)
                                {
                                    labelWeakLinkFault.Text = "Trouble";
                                    labelWeakLinkFault.ForeColor = Color.Red;
                                    labelWeakLinkFaultDescription.ForeColor = Color.Red;
                                }
                                else
                                {
                                    labelWeakLinkFault.Text = "Normal";
                                    labelWeakLinkFault.ForeColor = Color.Black;
                                    labelWeakLinkFaultDescription.ForeColor = Color.Black;
                                }


                                // Here bIsNormal true means the tracker reports Class A trouble
                                // PRESENT, which displays Trouble; any other result displays
                                // Normal.
                                Boolean bIsNormal = false;
                                if (WirelessPlugin.objDiagnosticPlugin.DoesDeviceHaveClassATrouble_BasedOnTracker(labelSerialNumberValue.Text) == DiagnosticPlugin.ClassATroubleStatus.PRESENT)
                                {
                                    bIsNormal = true;
                                }
                                else
                                {
                                    bIsNormal = false;
                                }

                                if (bIsNormal)
                                {
                                    labelClassAFault.Text = "Trouble";
                                    labelClassAFault.ForeColor = Color.Red;
                                    labelClassAFaultDescription.ForeColor = Color.Red;
                                }
                                else
                                {
                                    labelClassAFault.Text = "Normal";
                                    labelClassAFault.ForeColor = Color.Black;
                                    labelClassAFaultDescription.ForeColor = Color.Black;
                                }

                            }
                            #endregion

                            #region AVBaseSpecificInfo
                            // AV base values are loaded per row index for the matched row.
                            if (WirelessPlugin.objDiagnosticPlugin != null)
                            {
                                // Called for every matched row, before DeviceType is read, so the
                                // check below concerns this row's data.
                                WirelessPlugin.objDiagnosticPlugin.GetDeviceTypeFromNetworkTopologyResponse(intRowCount);
                                // Only type 71 fills the AV base page. SetAVBaseValues is given
                                // the two configuration values and the battery value read for this
                                // row, and the labels are then filled from the static
                                // UtilitySupport strings.
                                if (WirelessPlugin.objDiagnosticPlugin.DeviceType == 71)
                                {
                                    WirelessPlugin.objDiagnosticPlugin.GetAVBaseSpecificInfoFromNetworkTopologyResponse(intRowCount);
                                    UtilitySupport.SetAVBaseValues(WirelessPlugin.objDiagnosticPlugin.AVBaseCnfg1, WirelessPlugin.objDiagnosticPlugin.AVBaseCnfg2, WirelessPlugin.objDiagnosticPlugin.AVBaseBatteryVal);
                                    this.lblVersionVal.Text = UtilitySupport.strAVBaseVersion;
                                    this.lblAudibleTypeVal.Text = UtilitySupport.strAVBaseAudibleType;
                                    this.lblModulationVal.Text = UtilitySupport.strAVBaseModulation;
                                    this.lblVolumeVal.Text = UtilitySupport.strAVBaseVolume;
                                    this.lblWireTypeVal.Text = UtilitySupport.strAVBaseWireType;
                                    this.lblMountingVal.Text = UtilitySupport.strAVBaseMounting;
                                    this.lblCandelaVal.Text = UtilitySupport.strAVBaseCandela;
                                    this.lblRemainingBatteryLifeVal.Text = UtilitySupport.strAVBaseBatteryStatus;
                                    this.lblAlarmStatusVal.Text = UtilitySupport.strAVBaseBatteryAlarmStatus;
                                    // The page removed or hidden at the top is added back if
                                    // absent and shown, so the AV base tab appears whenever the
                                    // matched row has type 71.
                                    if (!this.tabControlProp.Controls.Contains(this.tabPageAVBase))
                                    { this.tabControlProp.Controls.Add(this.tabPageAVBase);}
                                    this.tabPageAVBase.Show();
                                }
                            }
                            #endregion

                            #region Children-IO Link
                            try
                            {
                                // Rows with column 3 equal to 1 or 70 list more children through
                                // UpdateAllChildrenProperties; any other row dashes children 5 to
                                // 20. A parse failure here is caught and leaves those labels
                                // unchanged.
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][3] != null 
                                    && !WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][3].ToString().Equals(string.Empty)
                                    && (int.Parse(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][3].ToString()) == 1 
                                        || int.Parse(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[intRowCount][3].ToString()) == 70))
                                {
                                    // Fills the extra child labels through
                                    // UpdateAllChildrenProperties; this method passes it no row or
                                    // serial.
                                    UpdateAllChildrenProperties();
                                }
                                else
                                {
                                    // Sixteen children, 5 to 20, each with address, RSSI and slot
                                    // labels set to "-".
                                    labelChild5Address.Text = "-";
                                    labelChild5RSSI.Text = "-";
                                    labelChild5Slot.Text = "-";
                                    labelChild6Address.Text = "-";
                                    labelChild6RSSI.Text = "-";
                                    labelChild6Slot.Text = "-";
                                    labelChild7Address.Text = "-";
                                    labelChild7RSSI.Text = "-";
                                    labelChild7Slot.Text = "-";
                                    labelChild8Address.Text = "-";
                                    labelChild8RSSI.Text = "-";
                                    labelChild8Slot.Text = "-";
                                    labelChild9Address.Text = "-";
                                    labelChild9RSSI.Text = "-";
                                    labelChild9Slot.Text = "-";
                                    labelChild10Address.Text = "-";
                                    labelChild10RSSI.Text = "-";
                                    labelChild10Slot.Text = "-";
                                    labelChild11Address.Text = "-";
                                    labelChild11RSSI.Text = "-";
                                    labelChild11Slot.Text = "-";
                                    labelChild12Address.Text = "-";
                                    labelChild12RSSI.Text = "-";
                                    labelChild12Slot.Text = "-";
                                    labelChild13Address.Text = "-";
                                    labelChild13RSSI.Text = "-";
                                    labelChild13Slot.Text = "-";
                                    labelChild14Address.Text = "-";
                                    labelChild14RSSI.Text = "-";
                                    labelChild14Slot.Text = "-";
                                    labelChild15Address.Text = "-";
                                    labelChild15RSSI.Text = "-";
                                    labelChild15Slot.Text = "-";
                                    labelChild16Address.Text = "-";
                                    labelChild16RSSI.Text = "-";
                                    labelChild16Slot.Text = "-";
                                    labelChild17Address.Text = "-";
                                    labelChild17RSSI.Text = "-";
                                    labelChild17Slot.Text = "-";
                                    labelChild18Address.Text = "-";
                                    labelChild18RSSI.Text = "-";
                                    labelChild18Slot.Text = "-";
                                    labelChild19Address.Text = "-";
                                    labelChild19RSSI.Text = "-";
                                    labelChild19Slot.Text = "-";
                                    labelChild20Address.Text = "-";
                                    labelChild20RSSI.Text = "-";
                                    labelChild20Slot.Text = "-";
                                }
                            }
                            catch { }
                            #endregion
                            // Only the first row with a matching slot is used.
                            break;
                        }
                    }
                }
                // Runs even when no row matched, formatting whatever the RSSI labels currently
                // hold.
                FormatRSSIText();

                // For a gateway the trouble results computed above are replaced by strNA; the text
                // colours set above are kept.
                if (bIsGateway)
                {
                    labelClassAFault.Text = strNA;
                    labelWeakLinkFault.Text = strNA;
                }
                // Second call with true, after all labels are written.
                ScrollbarsEnabling(true);
            }
            catch { }
        }
    }
}
