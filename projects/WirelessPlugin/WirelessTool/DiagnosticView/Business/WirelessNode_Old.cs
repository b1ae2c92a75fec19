using System;
using System.Collections.Generic;

using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    /// <summary>
    /// Holds a node's identity, build and parent links; the parent relations list starts as null
    /// until assigned.
    /// </summary>
    public class WirelessNode_Old
    {
        private string strSerialNumber;
        /// <summary>
        /// An int that defaults to 0 before it is assigned.
        /// </summary>
        private int nSlotNumber;
        private NodeType enumNodeType;
        private string strBuildNumber;
        private List<ParentsRelation> lstParentRelations;

        /// <summary>
        /// Serial number of the device
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return this.strSerialNumber;
            }
            set
            {
                this.strSerialNumber = value;
            }
        }

        /// <summary>
        /// Slot number of the node in the network.
        /// </summary>
        public int SlotNumber
        {
            get
            {
                return this.nSlotNumber;
            }
            set
            {
                this.nSlotNumber = value;
            }
        }
        
        /// <summary>
        /// Type of the device.
        /// </summary>
        public NodeType NodeType
        {
            get
            {
                return this.enumNodeType;
            }
            set
            {
                this.enumNodeType = value;
            }
        }

        /// <summary>
        /// Build number of the node
        /// </summary>
        public string BuildNumber
        {
            get
            {
                return this.strBuildNumber;
            }
            set
            {
                this.strBuildNumber = value;
            }
        }

        /// <summary>
        /// List of the Parent relations of the device.
        /// </summary>
        public List<ParentsRelation> ParentsRelations
        {
            get
            {
                return this.lstParentRelations;
            }
            set
            {
                this.lstParentRelations = value;
            }
        }
    }
}
