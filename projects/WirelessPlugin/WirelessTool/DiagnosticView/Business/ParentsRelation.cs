namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    /// <summary>
    /// One parent-to-child link, given by slot addresses, with the RSSI measured on that link.
    /// </summary>
    public class ParentsRelation
    {
        private int nParentAddress;
        private int nChildAddress;
        /// <summary>
        /// Held as an int, unlike the string RSSI values in DeviceStatistics, so text readings must
        /// be parsed before they are stored here.
        /// </summary>
        private int nRSSI;

        /// <summary>
        /// Slot address of the Parent
        /// </summary>
        public int ParentAddress
        {
            get
            {
                return this.nParentAddress;
            }
            set
            {
                this.nParentAddress = value;
            }
        }

        /// <summary>
        /// Slot address of the child
        /// </summary>
        public int ChildAddress
        {
            get
            {
                return this.nChildAddress;
            }
            set
            {
                this.nChildAddress = value;
            }
        }

        /// <summary>
        /// Strength of the Rf signal between that parent and the child
        /// </summary>
        public int RSSI
        {
            get
            {
                return this.nRSSI;
            }
            set
            {
                this.nRSSI = value;
            }
        }
    }
}
