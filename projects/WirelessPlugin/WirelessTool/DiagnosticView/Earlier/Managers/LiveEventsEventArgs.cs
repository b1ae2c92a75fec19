#region Imports

using System;
using System.Collections.Generic;
using System.Data;
using Honeywell.WirelessTool.WirelessInterfaces;

#endregion

namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    /// <summary>
    /// Signature for handlers raised when commissioning ends; the event arguments carry no data.
    /// </summary>
    public delegate void LiveEventsPacketEndCommissioning(object sender, LiveEventsEndCommissioningEventArgs e);

    /// <summary>
    /// Signature for handlers that receive one live-events packet together with the device rows it
    /// changed.
    /// </summary>
    public delegate void LiveEventsPacketEventHandler(object sender, LiveEventsPacketEventArgs e);

#if DIAGNOSTICVIEW_EARLIER // DiagnosticView's Business/LiveEventsPacketEventArgs.cs and LiveEventsEndCommissioningEventArgs.cs hold these classes
    /// <summary>
    /// This class would be used by the LiveEvents Manager to notify the LiveEventsPacketRecieved event to
    /// registered event handlers.
    /// </summary>
    public class LiveEventsPacketEventArgs : EventArgs
    {
        #region Class Members

        /// <summary>
        /// WirelessPacket instance holding the information of the LiveEvents packet.
        /// </summary>
        private WirelessPacket m_packet;

        /// <summary>
        /// Extra per-device values (slot, serial number, state) taken from the packet; held as
        /// passed, and null after the default constructor.
        /// </summary>
        private List<DeviceSpecificExtraProperties> m_lstDeviceExtraProperties;
        /// <summary>
        /// Table rows changed by this packet, so handlers can refresh only those rows; held as
        /// passed, and null after the default constructor.
        /// </summary>
        private List<DataRow> m_lstUpdatedRow;
        #endregion

        #region Properties

        /// <summary>
        /// The Packet property would be used to pass/access the packet data.
        /// </summary>
        public WirelessPacket Packet
        {
            get
            {
                return m_packet;
            }
        }

        /// <summary>
        /// Returns the list the caller passed in, not a copy, so changes made by one handler are
        /// seen by every later handler.
        /// </summary>
        public List<DeviceSpecificExtraProperties> lstDeviceExtraProperties
        {
            get
            {
                return m_lstDeviceExtraProperties;
            }
        }

        /// <summary>
        /// Returns the caller's list, not a copy; null when the default constructor was used.
        /// </summary>
        public List<DataRow> lstUpdatedRow
        {
            get
            {
                return m_lstUpdatedRow;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor. Would set the packet property to null.
        /// </summary>
        public LiveEventsPacketEventArgs()
        {
            m_packet = null;
        }

        /// <summary>
        /// Constructor that would initialize the packet property with the passed <paramref name="packet"/>.
        /// </summary>
        /// <param name="packet">Message to initialize.</param>
        public LiveEventsPacketEventArgs(WirelessPacket packet, List<DeviceSpecificExtraProperties> lstDeviceExtraProperties, List<DataRow> lstUpdatedRow)
            : this()
        {
            // Any argument may be null; no checks are made here, so handlers must test each
            // property before using it.
            m_packet = packet;
            m_lstDeviceExtraProperties = lstDeviceExtraProperties;
            m_lstUpdatedRow = lstUpdatedRow;
        }

        #endregion
    }

    /// <summary>
    /// Carries no data; only the fact that the event was raised matters to handlers.
    /// </summary>
    public class LiveEventsEndCommissioningEventArgs : EventArgs
    {
        public LiveEventsEndCommissioningEventArgs()
        {
        }
    }
#endif
}
