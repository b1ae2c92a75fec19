using System;
using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;
namespace Honeywell.WirelessTool.DiagnosticView.HelperClasses
{
    /// <summary>
    /// Holds a network's ID, its gateway address and the nodes found in it. Nodes is null until it
    /// is assigned.
    /// </summary>
    public class WirelessNetwork
    {
        #region Variables

        // string variable to store sensor hub network ID.

        #endregion
        private string strNetworkID;

        // Indiacting Gateway Address.
        private int nGatewayAddress;

        /// <summary>
        /// Stays null until it is set through Nodes; nothing here creates the list.
        /// </summary>
        private List<WirelessNode> lstNodes;

        #region Properties
        /// <summary>
        /// Gets or sets the network id used by the device
        /// </summary>
        public string NetworkID
        {
            get
            {
                return strNetworkID;
            }
            set
            {
                strNetworkID = value;
            }
        }

        /// <summary>
        /// Gets or sets the gateway address
        /// </summary>
        public int GatewayAddress
        {
            get
            {
                return nGatewayAddress;
            }
            set
            {
                nGatewayAddress = value;
            }
        }

        /// <summary>
        /// Gets or sets the list of nodes found in network
        /// </summary>
        public List<WirelessNode> Nodes
        {
            get
            {
                return lstNodes;
            }
            set
            {
                lstNodes = value;
            }
        }
        #endregion
    }
    /// <summary>
    /// Node record holding serial, slot, type, build and parent links. It is separate from
    /// WirelessNode, which is the type the dialog actually uses.
    /// </summary>
    public class WirelessNode_Old
    {
        #region Variables

        // Serial number of the node.
        private string strSerialNumber;

        // Slot number of the node.
        private int nSlotNumber;

        // enum Variable for getting node type(Router,Comm Module,
        // Sensor Hub).
        private NodeType enumNodeType;

        // Build Number of the node.
        private string strBuildNumber;

        // List for getting parent relations
        // like(child address,RSSI value,parent address).
        private List<ParentsRelation> lstParentRelations;

        #endregion

        #region Properties
        public string SerialNumber
        {
            get
            {
                return strSerialNumber;
            }
            set
            {
                strSerialNumber = value;
            }
        }

        public int SlotNumber
        {
            get
            {
                return nSlotNumber;
            }
            set
            {
                nSlotNumber = value;
            }
        }

        public NodeType NodeType
        {
            get
            {
                return enumNodeType;
            }
            set
            {
                enumNodeType = value;
            }
        }
        public string BuildNumber
        {
            get
            {
                return strBuildNumber;
            }
            set
            {
                strBuildNumber = value;
            }
        }

        /// <summary>
        /// Null until it is assigned; callers must create the list themselves.
        /// </summary>
        public List<ParentsRelation> ParentsRelations
        {
            get
            {
                return lstParentRelations;
            }
            set
            {
                lstParentRelations = value;
            }

        }
        #endregion
    }

    /// <summary>
    /// One parent-child link with its signal strength. The values are stored as given, with no
    /// range check.
    /// </summary>
    public class ParentsRelation
    {
        // Address of the parent.
        private int nParentAddress;

        // Address of the child.
        private int nChildAddress;

        // RSSI of the connection.
        private int nRSSI;

        #region Properties
        public int ParentAddress
        {
            get
            {
                return nParentAddress;
            }
            set
            {
                nParentAddress = value;
            }
        }

        public int ChildAddress
        {
            get
            {
                return nChildAddress;
            }
            set
            {
                nChildAddress = value;
            }
        }
        public int RSSI
        {
            get
            {
                return nRSSI;
            }
            set
            {
                nRSSI = value;
            }
        }
        #endregion

    }

    /// <summary>
    /// Flat row for a property grid. Each category attribute gives a property its own group, and
    /// parent data is limited to two fixed parent slots.
    /// </summary>
    public class PropertyDisplayInformation
    {
        // Contails the slot number.
        private int nSlotNumber;

        // Contains the serial number.
        private string strSerialNumber;

        // Contains the device type.
        private string strDeviceType;

        // Contains the build number.
        private string strBuildNumber;

        // Contains the parent-1 slot number.
        private int nParent1Slot;

        // Contains the parent-1 RSSI value.
        private int nParent1RSSI;

        // Contains the parent-2 slot number.
        private int nParent2Slot;

        // Contains the parent-2 RSSI value.
        private int nParent2RSSI;

        /// <summary>
        /// Gets or sets the slot number.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Slot Number"), System.ComponentModel.DescriptionAttribute("Slot number of the device")]
        public int SlotNumber
        {
            get
            {
                return nSlotNumber;
            }
            set
            {
                nSlotNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Serial Number"), System.ComponentModel.DescriptionAttribute("Serial number of the device")]
        public string SerialNumber
        {
            get
            {
                return strSerialNumber;
            }
            set
            {
                strSerialNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the device type.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Device Type"), System.ComponentModel.DescriptionAttribute("Type of the device")]
        public string DeviceType
        {
            get
            {
                return strDeviceType;
            }
            set
            {
                strDeviceType = value;
            }
        }

        /// <summary>
        /// Gets or sets the build number.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Build Number"), System.ComponentModel.DescriptionAttribute("Build number of the device")]
        public string BuildNumber
        {
            get
            {
                return strBuildNumber;
            }
            set
            {
                strBuildNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the parent-1 slot number.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Parent1 Slot Number"), System.ComponentModel.DescriptionAttribute("Slot number of the first parent")]
        public int Parent1Slot
        {
            get
            {
                return nParent1Slot;
            }
            set
            {
                nParent1Slot = value;
            }
        }

        /// <summary>
        /// Gets or sets the parent-1 RSSI.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Parent1 RSSI"), System.ComponentModel.DescriptionAttribute("RSSI with the first parent")]
        public int Parent1RSSI
        {
            get
            {
                return nParent1RSSI;
            }
            // Stored as given; no range or sign is enforced here.
            set
            {
                nParent1RSSI = value;
            }
        }

        /// <summary>
        /// Gets or sets the parent-2 slot number.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Parent2 Slot Number"), System.ComponentModel.DescriptionAttribute("Slot number of the second parent")]
        public int Parent2Slot
        {
            get
            {
                return nParent2Slot;
            }
            set
            {
                nParent2Slot = value;
            }
        }

        /// <summary>
        /// Gets or sets the partent-2 RSSI.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Parent2 RSSI"), System.ComponentModel.DescriptionAttribute("RSSI with the second parent")]
        public int Parent2RSSI
        {
            get
            {
                return nParent2RSSI;
            }
            set
            {
                nParent2RSSI = value;
            }
        }
    }
}
