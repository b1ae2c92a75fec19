/*
 * Resets the value labels on the detailed network topology window to a "-" placeholder. It covers
 * twenty child rows, two parent rows, the basic overview section and the basic info section. The
 * method belongs to one part of a partial Windows Forms window class, takes no input and returns
 * nothing. All the assignments sit in one try block, so they run in source order and the first one
 * that throws ends the reset.
 */
namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    using System.Windows.Forms;
    using Honeywell.WirelessTool.WirelessInterfaces;

    #region NetworkTopologyDetailed Class

    /// <summary>
    /// NetworkTopologyDetailed Class
    /// </summary>
    public partial class NetworkTopologyDetailed : ToolFramework.CustomWindow, INavigationManager
    {
        /// <summary>
        /// Blank out the controls
        /// </summary>
        public void BlanKOutControls()
        {
            // Reset all the Child / Parent grid values
            try
            {
                // Each child row has an address, an RSSI and a slot label, and rows 1 to 20 are
                // reset in turn, so a row that is not filled again shows "-" rather than a value
                // left from an earlier display.
                this.labelChild1Address.Text = "-";
                this.labelChild1RSSI.Text = "-";
                this.labelChild1Slot.Text = "-";

                this.labelChild2Address.Text = "-";
                this.labelChild2RSSI.Text = "-";
                this.labelChild2Slot.Text = "-";

                this.labelChild3Address.Text = "-";
                this.labelChild3RSSI.Text = "-";
                this.labelChild3Slot.Text = "-";

                this.labelChild4Address.Text = "-";
                this.labelChild4RSSI.Text = "-";
                this.labelChild4Slot.Text = "-";

                this.labelChild5Address.Text = "-";
                this.labelChild5RSSI.Text = "-";
                this.labelChild5Slot.Text = "-";

                this.labelChild6Address.Text = "-";
                this.labelChild6RSSI.Text = "-";
                this.labelChild6Slot.Text = "-";

                this.labelChild7Address.Text = "-";
                this.labelChild7RSSI.Text = "-";
                this.labelChild7Slot.Text = "-";

                this.labelChild8Address.Text = "-";
                this.labelChild8RSSI.Text = "-";
                this.labelChild8Slot.Text = "-";

                this.labelChild9Address.Text = "-";
                this.labelChild9RSSI.Text = "-";
                this.labelChild9Slot.Text = "-";

                this.labelChild10Address.Text = "-";
                this.labelChild10RSSI.Text = "-";
                this.labelChild10Slot.Text = "-";

                this.labelChild11Address.Text = "-";
                this.labelChild11RSSI.Text = "-";
                this.labelChild11Slot.Text = "-";

                this.labelChild12Address.Text = "-";
                this.labelChild12RSSI.Text = "-";
                this.labelChild12Slot.Text = "-";

                this.labelChild13Address.Text = "-";
                this.labelChild13RSSI.Text = "-";
                this.labelChild13Slot.Text = "-";

                this.labelChild14Address.Text = "-";
                this.labelChild14RSSI.Text = "-";
                this.labelChild14Slot.Text = "-";

                this.labelChild15Address.Text = "-";
                this.labelChild15RSSI.Text = "-";
                this.labelChild15Slot.Text = "-";

                this.labelChild16Address.Text = "-";
                this.labelChild16RSSI.Text = "-";
                this.labelChild16Slot.Text = "-";

                this.labelChild17Address.Text = "-";
                this.labelChild17RSSI.Text = "-";
                this.labelChild17Slot.Text = "-";

                this.labelChild18Address.Text = "-";
                this.labelChild18RSSI.Text = "-";
                this.labelChild18Slot.Text = "-";

                this.labelChild19Address.Text = "-";
                this.labelChild19RSSI.Text = "-";
                this.labelChild19Slot.Text = "-";

                this.labelChild20Address.Text = "-";
                this.labelChild20RSSI.Text = "-";
                this.labelChild20Slot.Text = "-";

                // The parent rows use the same three columns, but they are set in slot, RSSI and
                // address order.
                this.labelParent1Slot.Text = "-";
                this.labelParent1RSSI.Text = "-";
                this.labelParent1Address.Text = "-";

                this.labelParent2Slot.Text = "-";
                this.labelParent2RSSI.Text = "-";
                // The second parent's address label is named labelParent2Addr, unlike
                // labelParent1Address above, so a change to one parent row has to follow each
                // row's own field names.
                this.labelParent2Addr.Text = "-";

                // Reset all the Basic overview values
                this.labelSLCAddress.Text = "-";
                // The overview labels for slot number, device type, device state and network state
                // all get the same dash placeholder.
                this.labelSlotNumber.Text = "-";
                this.labelDeviceType.Text = "-";
                this.labelDeviceState.Text = "-";
                this.labelNetworkState.Text = "-";
                this.labelClassAFault.Text = "-";
                // Both fault labels get their fore colour set back to black as well as their text
                // reset, so a colour given to them earlier does not carry over.
                this.labelClassAFault.ForeColor = System.Drawing.Color.Black;
                // Only the colour of each fault description label is reset here, and its text
                // keeps whatever it last held.
                this.labelClassAFaultDescription.ForeColor = System.Drawing.Color.Black;
                this.labelWeakLinkFault.Text = "-";
                this.labelWeakLinkFault.ForeColor = System.Drawing.Color.Black;
                this.labelWeakLinkFaultDescription.ForeColor = System.Drawing.Color.Black;

                // Reset all the Basic Info values
                this.labelSerialNumberValue.Text = "-";
                // The battery status label and the firmware and bootloader version labels join the
                // serial number label in showing the placeholder.
                this.labelBatteryStatusValue.Text = "-";
                this.labelValueSLCFirmwareRevision.Text = "-";
                this.labelValBootloaderVerForRF.Text = "-";
                this.labelValueBootloaderVerForSLC.Text = "-";
                // If this or any earlier assignment throws, the empty catch below swallows the
                // exception. The labels after the failing one then keep their previous text, and
                // the caller is given no sign that the reset stopped partway.
                this.labelValueRFFirmwareVersion.Text = "-";
            }

            catch
            {
            }
        }
    }

    #endregion
}
