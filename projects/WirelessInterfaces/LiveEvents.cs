/*
 * Defines two event payloads. One reports a USB adapter's connection state and status text; the
 * other carries a batch of WirelessPackets stamped with DateTime.Now at construction. The USB
 * properties stay settable after creation, while the packet batch is fixed by its constructor.
 */
using System;
using System.Collections.Generic;

namespace Honeywell.WirelessTool.WirelessInterfaces
{
    public class USBAdapterConnectivityDataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// These start as null and false until a handler-facing caller sets them.
        /// </summary>
        private string m_strUSBStatusMessage = default(string);
        private bool m_bUSBConnectionStatus = default(bool);

        public string USBStatusMessage { get { return m_strUSBStatusMessage; } set { m_strUSBStatusMessage = value; } }

        public bool USBConnectionStatus { get { return m_bUSBConnectionStatus; } set { m_bUSBConnectionStatus = value; } }

    }

    public class LiveEventsDataReceivedEventArgs : EventArgs
    {
        private DateTime m_datetime;
        private List<WirelessPacket> m_packetList;

        public DateTime DateTime
        {
            get { return m_datetime; }
        }

        public List<WirelessPacket> PacketList
        {
            get { return m_packetList; }
        }

        public LiveEventsDataReceivedEventArgs() 
        {
            this.m_datetime = DateTime.Now;
            this.m_packetList = null;
        }

        /// <summary>
        /// Stores the caller's list reference itself, so later changes to that list show through
        /// PacketList. The parameterless constructor leaves PacketList null.
        /// </summary>
        public LiveEventsDataReceivedEventArgs(List<WirelessPacket> packetList)
            : this()
        {
            this.m_packetList = packetList;
        }
    }
}
