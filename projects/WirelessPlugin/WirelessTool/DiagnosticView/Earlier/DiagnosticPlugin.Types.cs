// In this build only the members that DiagnosticView lacks are compiled from this file; the others repeat DiagnosticView members or cannot compile here (README), and stay out under #if DIAGNOSTICVIEW_EARLIER.
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using Microsoft.Win32;

using ToolFramework;

using Honeywell.WirelessTool.WirelessInterfaces;
//using Honeywell.WirelessTool.DiagnosticView.Managers;

namespace Honeywell.WirelessTool.DiagnosticView
{
	public partial  class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region Enumerations
        /// <summary>
        /// Values start at zero and follow declaration order, so reordering members changes the
        /// number each name stands for.
        /// </summary>
        public enum DisplayMessageType
        {
            ERROR = 0,
            WARNING,
            CONFIRMATION,
            INFORMATION
        }

        /// <summary>
        /// Each member is a zero-based column position in the topology table, so the order must
        /// match the table's column layout. LAST sits after the real columns and equals their count
        /// (32).
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        public enum NetworkTopologyTableColumns
        {
            SLOT_NUMBER = 0,
            DEVICE_SERIAL_NUMBER,
            SLC_ADDRESS,
            DEVICE_TYPE,
            PARENT1_ADDRESS,
            PARENT1_SLOT,
            PARENT1_RSSI,
            PARENT2_ADDRESS,
            PARENT2_SLOT,
            PARENT2_RSSI,
            PARENT3_ADDRESS,
            PARENT3_SLOT,
            PARENT3_RSSI,
            CHILD1_ADDRESS,
            CHILD2_ADDRESS,
            CHILD3_ADDRESS,
            CHILD4_ADDRESS,
            CHILD1_SLOT,
            CHILD2_SLOT,
            CHILD3_SLOT,
            CHILD4_SLOT,
            CHILD1_RSSI,
            CHILD2_RSSI,
            CHILD3_RSSI,
            CHILD4_RSSI,
            BATTERY_LIFE,
            NUMBER_OF_NOT_JOINED_DEVICES,
            NOT_JOINED_DEVICES_COMMA_SEPARATED_INFO,
            DEVICE_COUNT,
            /// <summary>
            /// MESH_NETWORK_TYPE, BUILD_NUMBER and DEVICE_COUNT are network-wide values carried in
            /// per-device columns.
            /// </summary>
            MESH_NETWORK_TYPE,
            BUILD_NUMBER,
            PRECOMMISSIONED,
            LAST
        }
#endif

        public enum enmConnectionStyle
        {
            None = 0,
            Solid,
            Dash
        }

        /// <summary>
        /// Records whether a device appears in the precommissioned set, in the retrieved set, in
        /// both, or in neither.
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        enum DeviceExistence
        {
            PRECOMMISSIONED_AND_RETRIEVED = 0,
            PRECOMMISSIONED_BUT_NOT_RETRIEVED,
            NOT_PRECOMMISSIONED_BUT_RETRIEVED,
            NONE
        }

        /// <summary>
        /// Only one view state is held at a time. NOT_SCANNED is zero, so it is the value of a
        /// default-initialised field.
        /// </summary>
        enum CurrentState
        {
            NOT_SCANNED = 0,
            NETWORK_TOPOLOGY,
            HISTORY_EVENTS,
            LIVE_EVENTS,
            DEVICE_DIAGNOSTICS,
            FAULT_CODES,
            SNAPSHOT,
            NETWORK_STAT,
        }

        enum CurrentFeature
        {
            SNAPSHOTS = 0,
            NETWORK_TOPOLOGY,
            SAVE_SNAPSHOT,
            NONE
        }

        enum ConnectionLineType
        {
            SOLID = 0,
            DOTTED_DASHED,
            NONE
        }

        enum EntityRelationship
        {
            SELF = 0,
            PARENT,
            CHILD
        }

        enum ImageType
        {
            NORMAL = 0,
            CLASS_GUIDELINES_NOT_MET,
            NONE
        }

        /// <summary>
        /// The members before ONLY_SERIAL_NUMBER_BYTES name snapshot event kinds.
        /// ONLY_SERIAL_NUMBER_BYTES and NONE are outside that set.
        /// </summary>
        enum SnapshotEventType
        {
            DEVICE_FOUND = 0,
            DEVICE_LOST,
            MODE_CHANGE,
            PARENT_LINK_FAILED,
            CHILD_LINK_FAILED,
            SLOT_REALIGNMENT,
            SLOT_REALLOCATION,
            PARTIAL_LINK_RECOVERY,

            /// <summary>
            /// This member is kept apart from the event kinds above it.
            /// </summary>
            ONLY_SERIAL_NUMBER_BYTES,
            NONE
        }

        enum ParentLinkLossDevice
        {
            PARENT = 0,
            CHILD,
            NA
        }

        enum MergedProperties
        {
            MAX_HOP_COUNT = 0,
            BATTERY_LIFE,
            NETWORK_ID
        }

        //Identifies whether a snapshot sequence is the last one or not.
        enum SnapshotSequence
        {
            LAST = 0,
            OTHER
        }

        enum RelationBetweenRows
        {
            FIRST_PARENT_OF_SECOND = 0,
            FIRST_CHILD_OF_SECOND,
            NONE
        }

        enum Parent
        {
            FIRST = 0,
            SECOND
        }

        enum EnableOrDisablePlanningEditor
        {
            ENABLE = 0,
            DISABLE
        }

        /// <summary>
        /// Zero-based byte offsets into the network topology status payload. Two-byte values take
        /// two consecutive offsets, as BYTE0 then BYTE1.
        /// </summary>
        enum NetworkTopologyStatusPayloadIndices
        {
            PACKET_COUNT = 0,
            DEVICE_COUNT,
            MESH_NETWORK_TYPE,
            NETWORK_CAPACITY,
            NETWORK_STATUS,
            SUPER_FRAME_DURATION_BYTE0,
            SUPER_FRAME_DURATION_BYTE1,
            END_TO_END_LATENCY,
            SYNC_WORD_NETWORK_ID_BYTE0,
            SYNC_WORD_NETWORK_ID_BYTE1,
            BUILD_NUMBER_BYTE0,
            BUILD_NUMBER_BYTE1,
            NUMBER_OF_FREQUENCY_CHANNELS,
            /// <summary>
            /// Frequency channel data begins at this offset. NUMBER_OF_FREQUENCY_CHANNELS, read
            /// just before it, gives how many channels follow.
            /// </summary>
            FREQUENCY_CHANNELS_INFO_START_BYTE,
            LAST
        }

        /// <summary>
        /// Column positions of the scan table. LAST equals the column count (3).
        /// </summary>
        enum ScanTableColumns
        {
            SERIAL_NUMBER = 0,
            DEVICE_TYPE,
            DEVICE_STATUS,
            LAST
        }
#endif
        #endregion Enumerations

        #region Delegates


        /// <summary>
        /// Each delegate's signature matches the method it is built to call, so changing a method's
        /// parameters means changing its delegate too.
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private delegate void UpdateLiveEventsForm_CallBack(string sText);
        private delegate void AddPropertiesForm_Callback();
        private delegate void ShowWaitCursor_CallBack(bool bWait);
        private delegate void DisplayStatusMessage_CallBack(string strMessage, enmMessgeType msgType);
        private delegate void HandleStopLiveEventsMessageFreeze_Callback(bool bBeforeStop);
        private delegate void NotificationThreadComplete(ViewRequestEventArgs args);
        private delegate void ToggleZoomButtons_CallBack(bool bEnable);
        private delegate void LiveEventsForEndCommissioning(Object sender, LiveEventsEndCommissioningEventArgs e);
        private delegate void AddLiveEventsTrackerForm_Callback();
        private delegate void LiveEventsReferenceDataUpdatedDelagate(Object sender, LiveEventsPacketEventArgs e);
#endif
        #endregion

        #region Structures
        /// <summary>
        /// One parent/child link, stored as the two slots and the RSSI measured on that link.
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private struct ParentChildRelationship
        {
            public byte nParentSlot;
            public byte nChildSlot;
            public byte nRSSI;
        }
       
        public struct NetworkStatsPair
        {
            public string strDeviceSerialNumber1;
            public string strDeviceSerialNumber2;
            public int nRSSI;
        }

        /// <summary>
        /// Pairs an orphan device with a network device it was heard from, together with the signal
        /// strength between them.
        /// </summary>
        private struct OrphanDeviceRSSIInformation
        {
            public string strOrphanDeviceSerialNumber;
            public string strNetworkDeviceSerialNumber;
            public int nRSSI;
        }

        /// <summary>
        /// Ties a child entity and a parent entity to the connection entity drawn between them. The
        /// RSSI and line type decide how that connection is shown.
        /// </summary>
        private struct ConnectionEntityRelationship
        {
            public ToolFramework.Entity entChild;
            public ToolFramework.Entity entParent;
            public ToolFramework.Entity entConnection;
            public byte nRSSI;

            public ConnectionLineType enumConnectionLineType;
        }
#endif

        #endregion Structures
	}
}
