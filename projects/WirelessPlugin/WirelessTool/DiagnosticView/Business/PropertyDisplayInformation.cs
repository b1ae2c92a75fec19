/*
 * Holds what is shown for one wireless node: its slot, serial number, type and build number, and
 * the slot and RSSI of each of its two parents. Each property carries System.ComponentModel
 * Category and Description attributes, which a property grid reads to group and caption the
 * values. Because every category name here is different, each value appears under its own heading.
 */
using System;

using System.ComponentModel;

namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    public class PropertyDisplayInformation
    {
        /// <summary>
        /// Unset ints read as 0 and unset strings as null. Nothing here checks or converts values,
        /// so callers must fill every property they want shown.
        /// </summary>
        private int nSlotNumber;
        private string strSerialNumber;
        private string strDeviceType;
        private string strBuildNumber;
        /// <summary>
        /// The parent fields come in slot and RSSI pairs. A parent that was never set reads as slot
        /// 0 and RSSI 0, the same as real values of 0.
        /// </summary>
        private int nParent1Slot;
        private int nParent1RSSI;
        private int nParent2Slot;
        private int nParent2RSSI;        

        /// <summary>
        /// Changing a Category string changes the heading shown in a grid. Giving two properties
        /// the same Category groups them together.
        /// </summary>
        [Category("Slot Number"), Description("Slot number of the device")]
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

        [Category("Serial Number"), Description("Serial number of the device")]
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
        /// Unlike the NodeType used elsewhere, this is free text and is shown exactly as the caller
        /// sets it.
        /// </summary>
        [Category("Device Type"), Description("Type of the device")]
        public string DeviceType
        {
            get
            {
                return this.strDeviceType;
            }
            set
            {
                this.strDeviceType = value;
            }
        }

        [Category("Build Number"), Description("Build number of the device")]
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

        [Category("Parent1 Slot Number"), Description("Slot number of the first parent")]
        public int Parent1Slot
        {
            get
            {
                return this.nParent1Slot;
            }
            set
            {
                this.nParent1Slot = value;
            }
        }

        [Category("Parent1 RSSI"), Description("RSSI with the first parent")]
        public int Parent1RSSI
        {
            get
            {
                return this.nParent1RSSI;
            }
            set
            {
                this.nParent1RSSI = value;
            }
        }

        [Category("Parent2 Slot Number"), Description("Slot number of the second parent")]
        public int Parent2Slot
        {
            get
            {
                return this.nParent2Slot;
            }
            set
            {
                this.nParent2Slot = value;
            }
        }

        [Category("Parent2 RSSI"), Description("RSSI with the second parent")]
        public int Parent2RSSI
        {
            get
            {
                return this.nParent2RSSI;
            }
            set
            {
                this.nParent2RSSI = value;
            }
        }
    }
}
