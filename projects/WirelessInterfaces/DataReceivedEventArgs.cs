/*
 * Wraps one received WirelessPacket, stamped with DateTime.Now at the moment the event args are
 * constructed.
 */
using System;

namespace Honeywell.WirelessTool.WirelessInterfaces
{
    public class DataReceivedEventArgs : EventArgs
    {
        private DateTime m_datetime;
        private WirelessPacket m_packet;

        public DateTime DateTime
        {
            get { return m_datetime; }
        }

        public WirelessPacket Packet
        {
            get { return m_packet; }
        }

        public DataReceivedEventArgs()
        {
            this.m_datetime = DateTime.Now;
            this.m_packet = Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket.Empty;
        }

        /// <summary>
        /// Runs the parameterless constructor first to set the timestamp, then replaces the
        /// WirelessPacket.Empty placeholder with the given packet.
        /// </summary>
        public DataReceivedEventArgs(WirelessPacket packet)
            : this()
        {
            this.m_packet = packet;
        }
    }
}
