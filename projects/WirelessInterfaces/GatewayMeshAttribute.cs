/*
 * Defines the serializable per-device record, WirelessNode, along with its gateway-only extras,
 * its battery location flags, and the event and packet wrappers that carry a node. WirelessNode
 * mostly holds plain fields. Its two version setters append a build number that they read from
 * other properties at the moment of assignment, so the build numbers must be assigned before the
 * versions. Sorting goes through CompareTo, which picks its key from the static gElement shared by
 * all nodes, so gElement must be set before each sort. WirelessPacket wraps a node and a byte
 * payload and forwards its type, serial and state properties straight to that node.
 */
using System;
using System.Collections;


namespace Honeywell.WirelessTool.WirelessInterfaces
{
    /// <summary>
    /// This attributes holds the information like Gateway mesh operation mode, traffic sign, gateway lock/unlock
    /// </summary>
    [Serializable]
    public class GatewayMeshAttribute
    {
        /// <summary>
        /// All six lists are created together with the same capacity and start empty. Nothing in
        /// this class keeps their lengths equal or ties them to iNumberOfDevices.
        /// </summary>
        public System.Collections.Generic.List<int> lstMeshSLCAddress;
        public System.Collections.Generic.List<uint> lstSerialNumbers;
        public System.Collections.Generic.List<bool> lstbGotSerialNumber;
        public System.Collections.Generic.List<int> lstActiveState;
        public System.Collections.Generic.List<int> lstTroubleState;
        public System.Collections.Generic.List<NodeType> lstNodeTypes;
        public bool bIsTrafficOn;
        public bool bIsLocked;
        public bool bIsWeakLinkTroubleOn;
        /// <summary>
        /// The constructor does not set this field, so it stays 0 until assigned, whatever capacity
        /// was passed in.
        /// </summary>
        public int iNumberOfDevices;
        public bool isMaxGatewayTrouble;
        public bool isInterference;
        public string LockTimeRemaining;
        public bool isProfileDistribution;  // To save the mode of operation of Gateway-Profile generation.
        public bool isDeviceCountExceeded;
        public GatewayWirlessEnabledMode WirlessEnabledMode;
        public bool bIsSyncTroubleReportingOn;
        public M2MSyncStateMode M2MSyncState;
        public MagnetLockStatus MagnetLockStatus;

        /// <summary>
        /// iDevice is only the initial capacity, so every list has Count 0 after construction. A
        /// negative iDevice makes the List constructor throw ArgumentOutOfRangeException. All other
        /// fields keep their defaults: false flags, a null LockTimeRemaining, and zero enum
        /// members.
        /// </summary>
        public GatewayMeshAttribute(int iDevice)
        {
            lstActiveState = new System.Collections.Generic.List<int>(iDevice);
            lstMeshSLCAddress = new System.Collections.Generic.List<int>(iDevice);
            lstSerialNumbers = new System.Collections.Generic.List<uint>(iDevice);
            lstTroubleState = new System.Collections.Generic.List<int>(iDevice);
            lstbGotSerialNumber = new System.Collections.Generic.List<bool>(iDevice);
            lstNodeTypes = new System.Collections.Generic.List<NodeType>(iDevice);
        }     
    }
    #region BatteryLocation

    /// <summary>
    /// Four independent flags with no logic; each is false until set.
    /// </summary>
    [Serializable]
    public class BatteryLocations
    {
        public bool boolLocation4;

        public bool boolLocation3;

        public bool boolLocation2;

        public bool boolLocation1;

    }

    #endregion

    #region Nodes

    /// <summary>
    /// Class to hold the detail about a Wireless Node in the network
    /// </summary>
    [Serializable]
    public class WirelessNode : System.IComparable
    {
        /// <summary>
        /// bIsSelected and isDeviceSelected are separate fields, and nothing here keeps them in
        /// step.
        /// </summary>
        public bool bIsSelected;
        public bool isDeviceSelected;
        public bool bIsToolsLocked;
        /// <summary>
        /// Because it is static, one sort key applies to every WirelessNode in the process, and
        /// CompareTo reads it on each call. Static fields are not serialized, so it is not part of
        /// a node's saved state.
        /// </summary>
        public static GridElements gElement;
        public string SerialNo;
        public NodeState State;
        public string strDeviceLabel;
        public bool isSiteSurveyDevice;
        public FireBrand FirePanelBrand;
        /// <summary>
        /// These hold what the version setters below stored, which includes any build suffix they
        /// appended.
        /// </summary>
        string softwareVersion;
        string slcFirmwareVersion;
        public string strHardwareVersion;
        public string strSiteSurveyAddress;
        public string strSiteSurveyLocation;
        public bool bScanResultPresent;
        public bool bIsFirmwareSelected;
        public bool bIsCompatiable;
		public BatteryStatus BatteyStatus;
        /// <summary>
        /// Null unless assigned; WirelessNode never creates it.
        /// </summary>
        public GatewayMeshAttribute gateOnlyAttributes;
        public int iDeviceLevelRSSI;
        public BatteryLocations bLocations;
        public int LinkTestResult;
        public string DeviceState;
        public int RFScanProgress;
        public string SyncExternalPowerStatus;        
        /// <summary>
        /// All three AV base records stay null until assigned; WirelessNode never creates them.
        /// </summary>
        public AVBaseAttributes.AVBaseConfig1 AVBaseCnfg1;
        public AVBaseAttributes.AVBaseConfig2 AVBaseCnfg2;
        public AVBaseAttributes.AVBaseBatteryInfo AVBaseBattery;
        public string HWRevision; 
        public string MUBootloader;
        public string SyncWord;
        /// <summary>
        /// Starts at the enum's zero value. WirelessPacket's parameterless constructor sets it to
        /// NodeType.Unknown explicitly.
        /// </summary>
        public NodeType Type { get; set; }

        public int iSLCAddress { get; set; }

        public string strSoftwareVersion
        {
            get
            {
                return softwareVersion;
            }
            set
            {
                if(!String.IsNullOrEmpty(value) && (value!="NA") &&!String.IsNullOrEmpty(RFApplicationBuildNumber ))
                {
                    Version ver = new Version(value);
                    // Only versions 3.0 and above get the suffix, for example "3.1" with build
                    // "42" becomes "3.1.42". Below 3.0 the value is stored without the
                    // suffix.
                    if (ver.CompareTo(new Version("3.0")) >= 0)
                        softwareVersion=value+"."+RFApplicationBuildNumber;       
                    else
                        softwareVersion = value;
                }
                else
                {
                    softwareVersion = value;
                }
            }
        }

        public string strSLCFirmwareVersion
        {
            get
            {
                return slcFirmwareVersion;
            }
            set
            {
                // Same rules as strSoftwareVersion, except the suffix comes from
                // SLCApplicationBuildNumber, which must be set before this property.
                if (!String.IsNullOrEmpty(value) && (value!="NA") && !String.IsNullOrEmpty(SLCApplicationBuildNumber))
                {
                    Version ver = new Version(value);
                    // The boundary is inclusive. With build "7", "3.0" becomes "3.0.7", while
                    // "2.9" compares below 3.0 and stays "2.9".
                    if (ver.CompareTo(new Version("3.0")) >= 0)
                        slcFirmwareVersion = value + "." + SLCApplicationBuildNumber;
                    else
                        slcFirmwareVersion = value;
                }
                else
                {
                    slcFirmwareVersion = value;
                }
            }
        }
        public string strMeshID { get; set; }
        public string strRFBootLoaderVersion { get; set; }
        public string strSLCBootLoaderVersion { get; set; }
        public string RFApplicationBuildNumber { get; set; }
        public string SLCApplicationBuildNumber { get; set; }
        public string RFBootloaderBuildNumber { get; set; }
        public string SLCBootloaderBuildNumber { get; set; }

        public string MUSessionID { get; set; }
        public string AESKey16Byte { get; set; }

        #region IEquatable<WirelessNode> Members

        /// <summary>
        /// Matches on serial number, ignoring case, plus node type; a null obj throws
        /// NullReferenceException. Because it takes WirelessNode, it overloads rather than
        /// overrides Object.Equals, and GetHashCode is unchanged. The class also does not implement
        /// IEquatable, so List.Contains and dictionary lookups still compare references.
        /// </summary>
        public bool Equals(WirelessNode obj)
        {
            bool bIsEqual = true;

            // With ignoreCase set to true, "ab12" and "AB12" compare equal, and two null serials
            // also compare equal.
            bIsEqual &= (String.Compare(SerialNo, obj.SerialNo, true) == 0);
            bIsEqual &= (Type == obj.Type);

            return bIsEqual;
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Returns -1, so this instance sorts first, in three cases: obj is not a WirelessNode,
        /// gElement names a key not handled below, or any conversion throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            try
            {
                if (obj is WirelessNode)
                {
                    if (gElement == GridElements.SLCAddress)
                    {
                        WirelessNode wirelessnode = obj as WirelessNode;
                        // Comparer.Default compares the boxed ints numerically.
                        return Comparer.Default.Compare(iSLCAddress, wirelessnode.iSLCAddress);
                    }
                    else if (gElement == GridElements.SerialNumber)
                    {
                        WirelessNode wirelessnode = obj as WirelessNode;
                        // Serials compare as unsigned numbers, so "9" sorts before "10". A null
                        // serial converts to 0, while an empty or non-numeric one makes
                        // Convert.ToUInt32 throw, and the catch then returns -1.
                        return Comparer.Default.Compare(Convert.ToUInt32(SerialNo), Convert.ToUInt32(wirelessnode.SerialNo));
                    }
                    else if (gElement == GridElements.MeshID)
                    {
                        WirelessNode wirelessnode = obj as WirelessNode;
                        // "NA" sorts after every numeric mesh ID in ascending order. This "NA"
                        // against "5" gives 1, "5" against "NA" gives -1, and two "NA" values are
                        // equal. Other IDs compare as Int32, so "12" follows "3".
                        if ((wirelessnode.strMeshID == "NA") && (strMeshID == "NA"))
                            return 0;
                        else if (strMeshID == "NA")
                            return 1;
                        else if (wirelessnode.strMeshID == "NA")
                            return -1;
                        else
                            return Comparer.Default.Compare(Convert.ToInt32(strMeshID), Convert.ToInt32(wirelessnode.strMeshID));
                    }
                    else if (gElement == GridElements.DeviceType)
                    {
                        WirelessNode wirelessnode = obj as WirelessNode;
                        // Compares by enum member name, not numeric value, so the order is
                        // alphabetical by name.
                        return Comparer.Default.Compare(this.Type.ToString(), wirelessnode.Type.ToString());
                    }
                    else if (gElement == GridElements.DeviceState)
                    {
                        WirelessNode wirelessnode = obj as WirelessNode;
                        // Like DeviceType, this orders states alphabetically by member name.
                        return Comparer.Default.Compare(this.State.ToString(), wirelessnode.State.ToString());
                    }
                    return -1;
                }
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        #endregion
    }

    #endregion nodes
    #region Events

    /// <summary>
    /// Node Status event data
    /// </summary>
    public class NodeStatusEventArgs : EventArgs
    {
        #region Private Data

        NodeStatus m_nodestatus = NodeStatus.Unknown;
        DateTime m_datetime;
        WirelessNode m_node;
        bool _isOnLiveMonitor = false;
        bool m_isStopLiveMonitor = false;
        #endregion Private Data

        /// <summary>
        /// It is private and runs only through the public constructor's this() chain. So every
        /// instance records DateTime.Now, in local time, when it is created, not when a handler
        /// reads it.
        /// </summary>
        NodeStatusEventArgs()
        {
            m_datetime = DateTime.Now;
        }

        /// <summary>
        /// node, status and the live-monitor flag are fixed here. IsStopLiveMonitor starts false
        /// and is the only value a handler can change.
        /// </summary>
        public NodeStatusEventArgs(WirelessNode node, NodeStatus status,bool isOnliveMonitor)
            : this()
        {
            m_node = node;
            m_nodestatus = status;
            _isOnLiveMonitor = isOnliveMonitor;
        }

        #region Properties

        /// <summary>
        /// Gets the date time of event occured
        /// </summary>
        public DateTime DateTime
        {
            get
            {
                return m_datetime;
            }
        }


        public NodeStatus NodeStatus
        {
            get
            {
                return m_nodestatus;
            }
        }

        public WirelessNode WirelessNode
        {
            get
            {
                return m_node;
            }
        }
        public bool IsOnLiveMonitor
        {
            get
            {
                return _isOnLiveMonitor;
            }
        }
        /// <summary>
        /// Plain storage with no side effects; setting it does nothing beyond changing the stored
        /// flag.
        /// </summary>
        public bool IsStopLiveMonitor
        {
            get
            {
                return m_isStopLiveMonitor;
            }
            set
            {
                m_isStopLiveMonitor = value;
            }
        }

        #endregion Properties

    }

    /// <summary>
    /// View Request event data
    /// </summary>
    public class ViewRequestEventArgs : EventArgs
    {
        #region Private Data

        /// <summary>
        /// A handler that changes nothing leaves Result as Cancel, Message empty and Parameter
        /// null.
        /// </summary>
        ViewRequestType m_requesttype = ViewRequestType.None;
        ViewType m_viewtype = ViewType.None;
        object m_parameter = null;
        EResult m_result = EResult.Cancel;
        String m_strmessage = String.Empty;

        #endregion Private Data

        #region Constructors

        /// <summary>
        /// Constructor for View Request event
        /// </summary>
        /// <param name="viewtype">View Type</param>
        /// <param name="request">Request type</param>
        public ViewRequestEventArgs(ViewType viewtype, ViewRequestType request)
        {
            m_viewtype = viewtype;
            m_requesttype = request;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// View Request type
        /// </summary>
        public ViewRequestType ViewRequest
        {
            get
            {
                return m_requesttype;
            }
        }

        /// <summary>
        /// View Type
        /// </summary>
        public ViewType ViewType
        {
            get
            {
                return m_viewtype;
            }
        }

        /// <summary>
        /// Parameter passed during View Request
        /// </summary>
        public object Parameter
        {
            get
            {
                return m_parameter;
            }
            set
            {
                m_parameter = value;
            }
        }

        /// <summary>
        /// Result of request
        /// </summary>
        public EResult Result
        {
            get
            {
                return m_result;
            }
            set
            {
                m_result = value;
            }
        }

        /// <summary>
        /// Message which user needs to display.
        /// </summary>
        public String Message
        {
            get
            {
                return m_strmessage;
            }
            set
            {
                m_strmessage = value;
            }
        }

        #endregion Properties
    }

    #endregion

    #region WirelessDataPacket

    /// <summary>
    /// Class to hold an message context between WNCT and Utility
    /// </summary>
    public class WirelessPacket
    {
        WirelessNode m_node;
        MessageType m_messagetype;

        /// <summary>
        /// Returns a new instance on each access, so two reads give different objects. Each has an
        /// empty serial, Unknown state and type, and no payload.
        /// </summary>
        public static WirelessPacket Empty
        {
            get
            {
                return new WirelessPacket();
            }
        }

        /// <summary>
        /// Reads and writes go straight to the wrapped node, so a set here changes that
        /// WirelessNode for every holder of it. If the packet was built with a null node, access
        /// throws NullReferenceException.
        /// </summary>
        public NodeType NodeType
        {
            get
            {
                return m_node.Type;
            }
            set
            {
                m_node.Type = value;
            }
        }
        public string SerialNo
        {
            get
            {
                return m_node.SerialNo;
            }
            set
            {
                m_node.SerialNo = value;
            }
        }
        public NodeState NodeState
        {
            get
            {
                return m_node.State;
            }
            set
            {
                m_node.State = value;
            }

        }

        public MessageType MessageType
        {
            get
            {
                return m_messagetype;
            }
            set
            {
                m_messagetype = value;
            }
        }

        /// <summary>
        /// Holds the array reference, not a copy, so later changes to the caller's array show
        /// through Payload.
        /// </summary>
        byte[] m_payload = null;
        public byte[] Payload
        {
            get
            {
                return m_payload;
            }
            set
            {
                m_payload = value;
            }
        }

        /// <summary>
        /// Creates its own default node so that property forwarding works: serial empty, state and
        /// type Unknown, message type Empty and payload null.
        /// </summary>
        public WirelessPacket()
        {
            m_node = new WirelessNode();
            m_node.SerialNo = String.Empty;
            m_node.State = NodeState.Unknown;
            m_node.Type = NodeType.Unknown;
            m_messagetype = MessageType.Empty;
            m_payload = null;
        }

        public WirelessPacket(byte[] payload)
            : this()
        {
            m_payload = payload;
        }

        /// <summary>
        /// Chains through this(payload) and this(), which build a default node and then replace it
        /// with node. The message type ends as Empty.
        /// </summary>
        public WirelessPacket(WirelessNode node, byte[] payload)
            : this(payload)
        {
            m_node = node;
        }

        /// <summary>
        /// This constructor does not chain to this(). MessageType therefore keeps its enum's zero
        /// value instead of being set to Empty, and Payload stays null.
        /// </summary>
        public WirelessPacket(WirelessNode node)
        {
            m_node = node;
        }
    }


    #endregion
}
