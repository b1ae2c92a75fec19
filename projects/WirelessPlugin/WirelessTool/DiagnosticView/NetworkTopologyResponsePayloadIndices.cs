/*
 * Holds mutable static index positions into a network topology response payload, along with a few
 * event indices and a saved battery value. Every field starts at -1, which is not a valid array
 * index. The fields are static, so every caller shares one set of positions.
 */
namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Class containing indices for network topology response XML element.
    /// </summary>
    public static class NetworkTopologyResponsePayloadIndices
    {
        public static int SLOT_NUMBER = -1;
        /// <summary>
        /// A serial number is spread over four separate byte positions, BYTE0 to BYTE3.
        /// </summary>
        public static int SERIAL_NUMBER_BYTE0 = -1;
        public static int SERIAL_NUMBER_BYTE1 = -1;
        public static int SERIAL_NUMBER_BYTE2 = -1;
        public static int SERIAL_NUMBER_BYTE3 = -1;
        public static int SLC_ADDRESS = -1;
        public static int DEVICE_TYPE = -1;
        /// <summary>
        /// Each parent has a slot position and an RSSI position, for three parents in all.
        /// </summary>
        public static int PARENT1_SLOT = -1;
        public static int PARENT1_RSSI = -1;
        public static int PARENT2_SLOT = -1;
        public static int PARENT2_RSSI = -1;

        public static int PARENT3_SLOT = -1;
        public static int PARENT3_RSSI = -1;
        public static int SOFTWARE_REVISION = -1;

        public static int TROUBLE_STATUS = -1;
        public static int FIRMWARE_REVISION = -1;
        public static int DEVICE_BATTERY_STATUS = -1;
        public static int NUMBER_OF_NOT_JOINED_DEVICES = -1;
        public static int SERIAL_NUMBER_OF_FIRST_NOT_JOINED_DEVICE = -1;
        public static int RSSI_WITH_FIRST_NOT_JOINED_DEVICE = -1;

        /// <summary>
        /// NJD1 to NJD4 each have four serial byte positions, laid out like SERIAL_NUMBER_BYTE0 to
        /// BYTE3 above.
        /// </summary>
        public static int NJD1_SERIAL_BYTE0 = -1;
        public static int NJD1_SERIAL_BYTE1 = -1;
        public static int NJD1_SERIAL_BYTE2 = -1;
        public static int NJD1_SERIAL_BYTE3 = -1;

        public static int NJD2_SERIAL_BYTE0 = -1;
        public static int NJD2_SERIAL_BYTE1 = -1;
        public static int NJD2_SERIAL_BYTE2 = -1;
        public static int NJD2_SERIAL_BYTE3 = -1;

        public static int NJD3_SERIAL_BYTE0 = -1;
        public static int NJD3_SERIAL_BYTE1 = -1;
        public static int NJD3_SERIAL_BYTE2 = -1;
        public static int NJD3_SERIAL_BYTE3 = -1;

        public static int NJD4_SERIAL_BYTE0 = -1;
        public static int NJD4_SERIAL_BYTE1 = -1;
        public static int NJD4_SERIAL_BYTE2 = -1;
        public static int NJD4_SERIAL_BYTE3 = -1;
        
        /// <summary>
        /// These are per-entry device type and RSSI positions for the same four NJD entries.
        /// </summary>
        public static int NJD1_DEVICE_TYPE = -1;
        public static int NJD2_DEVICE_TYPE = -1;
        public static int NJD3_DEVICE_TYPE = -1;
        public static int NJD4_DEVICE_TYPE = -1;

        public static int NJD1_RSSI = -1;
        public static int NJD2_RSSI = -1;
        public static int NJD3_RSSI = -1;
        public static int NJD4_RSSI = -1;

        public static int LAST_DO_NOT_USE = -1;
        public static int nSavedBatteryValue = -1;

        #region MOPevents Indices
        /// <summary>
        /// These indices belong to a separate event kind but share this class and its -1 starting
        /// value.
        /// </summary>
        public static int AVBaseBattery = -1;
        public static int AVBaseConfig1 = -1;
        public static int AVBaseConfig2 = -1;
        public static int HWRevision = -1;
        public static int MUSessionID = -1;
        public static int MUUpdatingVersion = -1;
        public static int MUCurrRFVersion = -1;
        public static int MUCurrSLCVersion = -1;
        #endregion

    }
}
