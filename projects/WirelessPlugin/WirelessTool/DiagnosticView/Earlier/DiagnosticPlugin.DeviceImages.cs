/*
 * Maps live diagnostic events onto the image path held in each topology entity's "EntityImage"
 * property, and writes new SLC addresses into the topology data. SetDeviceImage reads the entity's
 * DeviceType and SerialNumber, switches first on the event and then on the node type, and picks an
 * image from the Images\NAImages folder. Fire events add serial numbers to or remove them from
 * m_lstDevicesOnFire, and several other events check that list so a device in alarm keeps its fire
 * image. UpdateSLCAddress finds the node by slot number and updates both
 * lstNetworkTopologyEntities and dtNetworkTopology, so the two copies stay in step.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ToolFramework;
using Common.Controls;
using ProgressControl;
using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView.Managers;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        /// <summary>
        /// Topology rows as UpdateSLCAddress reads them: column 0 holds the slot number and column
        /// 2 the SLC address; null is allowed and the table update is then skipped.
        /// </summary>
        private System.Data.DataTable dtNetworkTopology = null;
        /// <summary>
        /// Serial numbers of devices currently in fire alarm, created on the first SetDeviceImage
        /// call; Fire events with Alarm add to it and Fire events with any other state remove from
        /// it, and the Contains checks keep duplicates out.
        /// </summary>
        public List<string> m_lstDevicesOnFire;
        /// <summary>
        /// Searched by its "SlotNumber" property in UpdateSLCAddress, which calls Find on it
        /// without a null check, so it must be assigned before that method runs.
        /// </summary>
        private List<Entity> lstNetworkTopologyEntities;

        #region Helper Methods

        /// <summary>
        /// Method to set the Device image corresponding to the LiveEvent
        /// </summary>
        /// <param name="objEntity"></param>
        /// <param name="liveEvent"></param>
        /// <param name="deviceState"></param>
        private void SetDeviceImage(Entity objEntity, DiagnosticView.Managers.LiveEventsManager.LiveEvents liveEvent,
            DiagnosticView.Managers.LiveEventsManager.DeviceState deviceState)
        {
            // With no entity there is no image property to set, so every event is ignored.
            if (objEntity == null)
                return;

            // Creating the list here means it exists from the first call on, so the later null
            // checks on it always pass.
            if (m_lstDevicesOnFire == null)
                m_lstDevicesOnFire = new List<string>();

            // The type is converted before any of the per-event DeviceType null checks, so those
            // checks only decide whether an image is set, not whether this conversion runs.
            NodeType objDeviceType = (NodeType)GetNodeTypeValueFromString(objEntity.GetPropertyValue("DeviceType"));

            // The serial number is the key into the fire list; a null or blank serial is never
            // added, so Contains cannot find it and the fire guards below never block such a
            // device.
            string strSerialNumber = objEntity.GetPropertyValue("SerialNumber");


            // The outer switch picks the event and the inner switches pick the device type; any
            // type not listed in an inner switch keeps its current image.
            switch (liveEvent)
            {
                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.DetectorFault:
                    {
                        // A device in alarm keeps its fire image, so a detector fault is not shown
                        // over it.
                        if (m_lstDevicesOnFire != null && m_lstDevicesOnFire.Contains(strSerialNumber))
                        {
                            //this device is already on fire!
                            break;
                        }

                        //Fault
                        objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\detector_fault.png");
                        break;
                    }

                // Lost and disconnected devices share the yellow images; this case does not
                // consult the fire list, so it replaces a fire image while the serial stays in the
                // list.
                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.DeviceLost:
                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.Disconnectdevice:
                    {
                        // Returning here has the same effect as breaking, because nothing runs
                        // after the outer switch.
                        if (objEntity.GetPropertyValue("DeviceType") == null)
                            return;

                        switch (objDeviceType)
                        {
                            case NodeType.OpticalDetector:
                            case NodeType.WaterFlow:
                                objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\Detector_yellow.png");
                                break;

                            case NodeType.ManualCallPoint:
                                objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\MCP_yellow.png");
                                break;

                            case NodeType.Siren:
                            case NodeType.Sounder:
                                objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\sounder_yellow.png");
                                break;

                            // IDC8 and Repeater nodes have no images in this method and are left
                            // unchanged.
                            case NodeType.IDC8:
                            case NodeType.Repeater:
                                break;
                        }
                        break;
                    }

                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.EnableDisabledevice:
                    {
                        if (objEntity.GetPropertyValue("DeviceType") == null)
                            return;

                        // Enable and disable events are ignored while the device is in alarm, so
                        // its fire image stays.
                        if (m_lstDevicesOnFire != null && m_lstDevicesOnFire.Contains(strSerialNumber))
                        {
                            //this device is already on fire!
                            // do not disable it.
                            break;
                        }

                        //Enable Disable
                        switch (objDeviceType)
                        {
                            case NodeType.OpticalDetector:
                            case NodeType.WaterFlow:
                                // Only DeviceState.Disabled selects the disabled image; every
                                // other state restores the normal image.
                                if (deviceState == Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.DeviceState.Disabled)
                                {
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\Detector_Disabled.gif");
                                }
                                else
                                {
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\Detector.gif");
                                }
                                break;

                            case NodeType.ManualCallPoint:
                                if (deviceState == Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.DeviceState.Disabled)
                                {
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\MCP_Disabled.gif");
                                }
                                else
                                {
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\MCP.gif");
                                }
                                break;

                            case NodeType.Siren:
                            case NodeType.Sounder:
                                if (deviceState == Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.DeviceState.Disabled)
                                {
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\sounder_Disabled.gif");
                                }
                                else
                                {
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\sounder.gif");
                                }
                                break;

                            case NodeType.IDC8:
                            case NodeType.Repeater:
                                break;
                        }

                        break;
                    }

                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.Fire:
                    {
                        if (objEntity.GetPropertyValue("DeviceType") == null)
                            return;

                        // Fire with Alarm records the device as on fire; Fire with any other state
                        // clears it. Example: Fire/Alarm for serial "123" adds it, a later
                        // BatteryStatus for "123" is skipped, and Fire with a non-alarm state
                        // removes "123" and shows the normal image.
                        if (deviceState == Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.DeviceState.Alarm)
                        {
                            // A blank or whitespace-only serial is never tracked, but its image
                            // below still changes.
                            if (strSerialNumber != null && strSerialNumber.Trim() != string.Empty
                                && m_lstDevicesOnFire != null && !m_lstDevicesOnFire.Contains(strSerialNumber))
                            {
                                m_lstDevicesOnFire.Add(strSerialNumber);
                            }
                        }
                        else
                        {
                            // Removal only happens when the serial is present, so a non-alarm Fire
                            // event for an untracked device just resets its image.
                            if (strSerialNumber != null && strSerialNumber.Trim() != string.Empty
                                && m_lstDevicesOnFire != null && m_lstDevicesOnFire.Contains(strSerialNumber))
                            {
                                m_lstDevicesOnFire.Remove(strSerialNumber);
                            }

                        }

                        //Alarm or Normal
                        switch (objDeviceType)
                        {
                            case NodeType.OpticalDetector:
                            case NodeType.WaterFlow:
                                // The image follows the same Alarm test as the list update above,
                                // so the fire image and list membership agree for these types.
                                if (deviceState == Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.DeviceState.Alarm)
                                {
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\Detector_fire.png");
                                }
                                else
                                {
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\Detector.gif");
                                }
                                break;

                            case NodeType.ManualCallPoint:
                                if (deviceState == Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.DeviceState.Alarm)
                                {
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\MCP_fire.png");
                                }
                                else
                                {
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\MCP.gif");
                                }
                                break;

                            case NodeType.Siren:
                            case NodeType.Sounder:
                                // Sirens and sounders get their own fire image, with the normal
                                // sounder image restored once the alarm clears.
                                if (deviceState == Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.DeviceState.Alarm)
                                {
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\sounder_Fire.png");
                                }
                                else
                                {
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\sounder.gif");
                                }
                                break;

                            case NodeType.IDC8:
                            case NodeType.Repeater:
                                break;
                        }

                        break;
                    }

                // Low battery images exist only for detectors, water flow and manual call points;
                // sirens and sounders keep their image.
                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.BatteryStatus:
                    {
                        if (objEntity.GetPropertyValue("DeviceType") == null)
                            return;

                        // A device in alarm keeps its fire image when a battery event arrives.
                        if (m_lstDevicesOnFire != null && m_lstDevicesOnFire.Contains(strSerialNumber))
                        {
                            //this device is already on fire!
                            //do not change the image
                            break;
                        }

                        //Low Battery
                        switch (objDeviceType)
                        {
                            case NodeType.OpticalDetector:
                            case NodeType.WaterFlow:
                                objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\Detector_low_battery.png");
                                break;

                            case NodeType.ManualCallPoint:
                                objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\MCP_low_battery.png");
                                break;

                            case NodeType.Siren:
                            case NodeType.Sounder:
                                break;

                            case NodeType.IDC8:
                            case NodeType.Repeater:
                                break;
                        }
                        break;
                    }

                // State changes carry no image of their own.
                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.StateChange:
                    {
                        //Nothing to be done!
                        break;
                    }

                // Short circuit, open circuit and tamper events share one branch; the image
                // depends on the device state passed in, not on which of the three events arrived.
                // Unlike most cases, there is no DeviceType null check here.
                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.MCPShortCircuit:
                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.MCPOpenCircuit:
                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.Tamperfault:
                    {
                        // Fault and tamper images are not shown over a fire image.
                        if (m_lstDevicesOnFire != null && m_lstDevicesOnFire.Contains(strSerialNumber))
                        {
                            //this device is already on fire!
                            //do not change the image
                            break;
                        }

                        //Tampered or MCP Fault
                        if (deviceState == Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.DeviceState.Tamperered
                            || deviceState == Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.DeviceState.MCPShortCKT
                            || deviceState == Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.DeviceState.MCPOpenCKT)
                        {
                            // OpticalHeatDetector appears only in this fault branch; in the
                            // back-to-normal branch below and in the other events it has no case,
                            // so its image is left as it is there.
                            switch (objDeviceType)
                            {
                                case NodeType.OpticalHeatDetector:
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\temper_fault.png");
                                    break;

                                case NodeType.OpticalDetector:
                                case NodeType.WaterFlow:
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\detector_fault.png");
                                    break;

                                case NodeType.ManualCallPoint:
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\MCP_fault.png");
                                    break;

                                case NodeType.Siren:
                                case NodeType.Sounder:
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\sounder_Fault.png");
                                    break;

                                case NodeType.IDC8:
                                case NodeType.Repeater:
                                    break;
                            }
                        }
                        else
                        {
                            //Back to Normal
                            switch (objDeviceType)
                            {
                                // Any state other than the three fault states counts as recovery
                                // and restores the normal image.
                                case NodeType.OpticalDetector:
                                case NodeType.WaterFlow:
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\Detector.gif");
                                    break;

                                case NodeType.ManualCallPoint:
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\MCP.gif");
                                    break;

                                case NodeType.Siren:
                                case NodeType.Sounder:
                                    objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\sounder.gif");
                                    break;

                                case NodeType.IDC8:
                                case NodeType.Repeater:
                                    break;
                            }
                        }

                        break;
                    }

                // Only manual call points are reset to the normal image; the serial is not removed
                // from the fire list, so fault, disable and battery images for this device stay
                // blocked until a non-alarm Fire event arrives.
                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.MCPResetduringFire:
                    {
                        //Changing state of MCP to normal
                        switch (objDeviceType)
                        {
                            // No fire-list check is made, so this reset replaces an MCP fire image
                            // directly.
                            case NodeType.ManualCallPoint:
                                objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\MCP.gif");
                                break;
                        }
                        break;
                    }

                // Mode changes, link failures, slot realignment and frequency hopping leave the
                // image unchanged.
                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.Modechange:
                    {
                        break;
                    }

                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.ParentLinkFailed:
                    {
                        break;
                    }

                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.ChildLinkFailed:
                    {
                        break;
                    }

                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.SlotReAlignment:
                    {
                        break;
                    }

                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.FrequencyHopping:
                    {
                        break;
                    }
                //To be Ignored
                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.Remove:
                    {
                        //Ignored
                        break;
                    }

                case Honeywell.WirelessTool.DiagnosticView.Managers.LiveEventsManager.LiveEvents.SlotReAllocation:
                    {
                        //Ignored
                        break;
                    }
                // Events not listed above leave the image as it is.
                default:
                    {
                        break;
                    }
            }
        }


        /// <summary>
        /// Update SLC address for the node identified by the slot number in the data table
        /// </summary>
        /// <param name="nSlotNumber"></param>
        /// <param name="bytearrSerialNumber"></param>
        /// <param name="nNewSLCAddress"></param>
        private void UpdateSLCAddress(byte nSlotNumber, byte[] bytearrSerialNumber, byte nNewSLCAddress)
        {
            // Matches the first entity whose SlotNumber string equals the slot number's decimal
            // text, so slot 5 matches "5" but not "05".
            Entity objEntity = lstNetworkTopologyEntities.Find(delegate(Entity entity)
            {
                return entity.GetPropertyValue("SlotNumber").Equals(nSlotNumber.ToString());
            });

            //Update the entity list
            if (objEntity != null)
            {
                // The entity keeps the address as decimal text, for example 12 becomes "12".
                objEntity.SetPropertyValue("SLCAddress", nNewSLCAddress.ToString());
            }

            // The table is optional; when it is null only the entity list is updated.
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
            {
                //Update the DataTable
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    // Column 0 is compared as text against the slot number, and only the first
                    // matching row is changed because of the break below.
                    if (dtNetworkTopology.Rows[i][0].ToString().Equals(nSlotNumber.ToString()))
                    {
                        // The table receives the byte value itself, while the entity above
                        // receives its string form.
                        dtNetworkTopology.Rows[i][2] = nNewSLCAddress;
                        break;
                    }
                }
            }

        }
        #endregion

    }
}
