/*
 * Bundles a wireless packet, a list of device extra properties and a list of updated data rows,
 * and exposes each through a get-only property for event handlers.
 */
using System;
using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;
using System.Data;

namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    public class LiveEventsPacketEventArgs : EventArgs
    {
        private WirelessPacket m_packet;
        private List<DeviceSpecificExtraProperties> m_lstDeviceExtraProperties;
        private List<DataRow> m_lstUpdatedRow;

        public WirelessPacket Packet
        {
            get
            {
                return m_packet;
            }
        }

        public List<DeviceSpecificExtraProperties> lstDeviceExtraProperties
        {
            get
            {
                return m_lstDeviceExtraProperties;
            }
        }

        public List<DataRow> lstUpdatedRow
        {
            get
            {
                return m_lstUpdatedRow;
            }
        }

        /// <summary>
        /// Sets the packet to null and leaves both lists null, so handlers must check for null when
        /// this constructor was used.
        /// </summary>
        public LiveEventsPacketEventArgs()
        {
            m_packet = null;
        }

        /// <summary>
        /// Stores the caller's list references rather than copies, so later changes to those lists
        /// show through the properties.
        /// </summary>
        public LiveEventsPacketEventArgs(WirelessPacket packet, List<DeviceSpecificExtraProperties> lstDeviceExtraProperties,List<DataRow>lstUpdatedRow)
            : this()
        {
            m_packet = packet;
            m_lstDeviceExtraProperties = lstDeviceExtraProperties;
            m_lstUpdatedRow = lstUpdatedRow;
        }
    }
}
