using System;
using System.Collections.Generic;
using System.Text;
using Honeywell.WirelessTool.WirelessInterfaces;
using AVBaseConfig1 = Honeywell.WirelessTool.WirelessInterfaces.AVBaseAttributes.AVBaseConfig1;
using AVBaseConfig2 = Honeywell.WirelessTool.WirelessInterfaces.AVBaseAttributes.AVBaseConfig2;
using AVBaseBatteryInfo = Honeywell.WirelessTool.WirelessInterfaces.AVBaseAttributes.AVBaseBatteryInfo;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL
{
    /// <summary>
    /// Number-base conversions and AV base / sync module byte decoding shared by the diagnostic
    /// view, the statistics views and the communicator screens.
    /// </summary>
    public static class UtilitySupport
    {
        /// <summary>
        /// Display texts of the AV base values last given to SetAVBaseValues.
        /// </summary>
        public static string strAVBaseVersion = string.Empty;
        public static string strAVBaseAudibleType = string.Empty;
        public static string strAVBaseModulation = string.Empty;
        public static string strAVBaseVolume = string.Empty;
        public static string strAVBaseWireType = string.Empty;
        public static string strAVBaseMounting = string.Empty;
        public static string strAVBaseMagnetTest = string.Empty;
        public static string strAVBaseCandela = string.Empty;
        public static string strAVBaseBatteryStatus = string.Empty;
        public static string strAVBaseBatteryAlarmStatus = string.Empty;

        /// <summary>
        /// Writes a non-negative number in the given base (2, 8, 10 or 16), without leading zeros: 5 in
        /// base 2 is "101".
        /// </summary>
        public static string DecimalToBase(int nDecimal, int nBase)
        {
            return Convert.ToString(nDecimal, nBase).ToUpper();
        }

        /// <summary>
        /// Reads a number written in the given base: "101" in base 2 is 5.
        /// </summary>
        public static int BaseToDecimal(string strNumber, int nBase)
        {
            return Convert.ToInt32(strNumber, nBase);
        }

        /// <summary>
        /// Hex text of a byte array, two digits a byte, first byte first: {0x01, 0xA0} is "01A0".
        /// </summary>
        public static string GetHexStringFromBytes(byte[] bytearr)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytearr)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Bytes of a hex text, two digits a byte; an odd length gets a leading zero.
        /// </summary>
        public static byte[] GetBytesFromHexString(string strHex)
        {
            if (strHex.Length % 2 == 1)
            {
                strHex = "0" + strHex;
            }
            byte[] bytearr = new byte[strHex.Length / 2];
            for (int i = 0; i < bytearr.Length; i++)
            {
                bytearr[i] = Convert.ToByte(strHex.Substring(i * 2, 2), 16);
            }
            return bytearr;
        }

        /// <summary>
        /// Decimal text of a hex text: "01A0" is "416".
        /// </summary>
        public static string HexToDec(string strHex)
        {
            return Convert.ToInt64(strHex, 16).ToString();
        }

        /// <summary>
        /// Hex text of a decimal text: "416" is "1A0".
        /// </summary>
        public static string DecToHex(string strDecimal)
        {
            return Convert.ToInt64(strDecimal).ToString("X");
        }

        /// <summary>
        /// Version text of a version byte, major in the high nibble and minor in the low one:
        /// 0x31 is "3.1". With bWithBuild the low nibble is written as a second number, "3.0.1".
        /// </summary>
        public static string getVersionInString(int nVersion, bool bWithBuild)
        {
            int nMajor = (nVersion >> 4) & 0x0F;
            int nMinor = nVersion & 0x0F;
            if (bWithBuild)
            {
                return nMajor.ToString() + ".0." + nMinor.ToString();
            }
            return nMajor.ToString() + "." + nMinor.ToString();
        }

        /// <summary>
        /// SLC prefix of the device at bit position nPosition of the given bytes, taken as one
        /// number with the first byte highest (two bytes give positions 15 down to 0): a set bit
        /// is a detector-type device ("D"), a clear bit a module ("M"), as the event byte's top
        /// bit is read in EventParser.
        /// </summary>
        public static string GetSLCPrefix(int nPosition, List<int> lstBytes)
        {
            int nByteIndex = lstBytes.Count - 1 - (nPosition / 8);
            if (nPosition < 0 || nByteIndex < 0)
            {
                return "D";
            }
            return ((lstBytes[nByteIndex] >> (nPosition % 8)) & 1) == 1 ? "D" : "M";
        }

        /// <summary>
        /// Decodes the three AV base bytes (decimal texts). 255 in a configuration byte means it
        /// is not known. Configuration 1: version in bits 7-5, horn (1) or chime (0) in bit 4,
        /// tone/volume index of the modulation and volume lists in bits 3-0 (0 is no audible
        /// signal, 10 and above are LF sounder tones). Configuration 2: wire type in bit 7,
        /// mounting in bits 6-5, magnet test in bit 4, candela index in bits 2-0. Battery: alarm
        /// status in bits 7-3, battery status in bits 2-0 (as EventParser reads it).
        /// </summary>
        public static void ParseAVBaseData(string strConfig1, string strConfig2, string strBattery, ref AVBaseConfig1 objConfig1, ref AVBaseConfig2 objConfig2, ref AVBaseBatteryInfo objBattery)
        {
            int nConfig1 = Convert.ToInt32(strConfig1);
            int nConfig2 = Convert.ToInt32(strConfig2);
            int nBattery = Convert.ToInt32(strBattery);

            objConfig1 = new AVBaseConfig1();
            objConfig1.isConfigUnknown = (nConfig1 == 255);
            objConfig1.Version = (AVBaseConfigVersion)((nConfig1 >> 5) & 0x07);
            int nTone = nConfig1 & 0x0F;
            objConfig1.ModulationHorn = (AVBaseConfigModulationHorn)nTone;
            objConfig1.VolumeHorn = (AVBaseConfigVolumeHorn)nTone;
            objConfig1.ModulationChime = (AVBaseConfigModulationChime)nTone;
            objConfig1.VolumeChime = (AVBaseConfigVolumeChime)nTone;
            if (nTone == 0)
            {
                objConfig1.AudibleType = AVBaseConfigAudibleType.StrobeOnly;
            }
            else if (nTone >= (int)AVBaseConfigModulationHorn.LF_T4_Low)
            {
                objConfig1.AudibleType = AVBaseConfigAudibleType.LF_Sounder;
            }
            else
            {
                objConfig1.AudibleType = ((nConfig1 >> 4) & 0x01) == 1 ? AVBaseConfigAudibleType.Horn : AVBaseConfigAudibleType.Chime;
            }

            objConfig2 = new AVBaseConfig2();
            objConfig2.isConfigUnknown = (nConfig2 == 255);
            objConfig2.WireType = (AVBaseConfigWireType)((nConfig2 >> 7) & 0x01);
            objConfig2.Mounting = (AVBaseConfigMounting)((nConfig2 >> 5) & 0x03);
            objConfig2.MagnetTest = (AVBaseConfigMagnetTest)((nConfig2 >> 4) & 0x01);
            objConfig2.CandelaWall = (AVBaseConfigCandelaWall)(nConfig2 & 0x07);
            objConfig2.CandelaCeiling = (AVBaseConfigCandelaCeiling)(nConfig2 & 0x07);

            objBattery = new AVBaseBatteryInfo();
            objBattery.AlarmStatus = (AVBaseBatteryAlarmStatus)((nBattery >> 3) & 0x1F);
            objBattery.BatteryStatus = (AVBaseBatteryStatus)(nBattery & 0x07);
        }

        /// <summary>
        /// Fills the strAVBase* display texts from decoded AV base values. The modulation, volume
        /// and candela come from the lists of the audible type and mounting; an unknown
        /// configuration shows "Unknown", and missing values show "NA".
        /// </summary>
        public static void SetAVBaseValues(AVBaseConfig1 objConfig1, AVBaseConfig2 objConfig2, AVBaseBatteryInfo objBattery)
        {
            const string NA = "NA";
            const string UNKNOWN = "Unknown";

            if (objConfig1 == null)
            {
                strAVBaseVersion = strAVBaseAudibleType = strAVBaseModulation = strAVBaseVolume = NA;
            }
            else if (objConfig1.isConfigUnknown)
            {
                strAVBaseVersion = strAVBaseAudibleType = strAVBaseModulation = strAVBaseVolume = UNKNOWN;
            }
            else
            {
                strAVBaseVersion = ToolGlobals.GetEnumDescription(objConfig1.Version);
                strAVBaseAudibleType = ToolGlobals.GetEnumDescription(objConfig1.AudibleType);
                if (objConfig1.AudibleType == AVBaseConfigAudibleType.Chime)
                {
                    strAVBaseModulation = ToolGlobals.GetEnumDescription(objConfig1.ModulationChime);
                    strAVBaseVolume = ToolGlobals.GetEnumDescription(objConfig1.VolumeChime);
                }
                else
                {
                    strAVBaseModulation = ToolGlobals.GetEnumDescription(objConfig1.ModulationHorn);
                    strAVBaseVolume = ToolGlobals.GetEnumDescription(objConfig1.VolumeHorn);
                }
            }

            if (objConfig2 == null)
            {
                strAVBaseWireType = strAVBaseMounting = strAVBaseMagnetTest = strAVBaseCandela = NA;
            }
            else if (objConfig2.isConfigUnknown)
            {
                strAVBaseWireType = strAVBaseMounting = strAVBaseMagnetTest = strAVBaseCandela = UNKNOWN;
            }
            else
            {
                strAVBaseWireType = ToolGlobals.GetEnumDescription(objConfig2.WireType);
                strAVBaseMounting = ToolGlobals.GetEnumDescription(objConfig2.Mounting);
                strAVBaseMagnetTest = ToolGlobals.GetEnumDescription(objConfig2.MagnetTest);
                strAVBaseCandela = objConfig2.Mounting == AVBaseConfigMounting.Ceiling
                    ? ToolGlobals.GetEnumDescription(objConfig2.CandelaCeiling)
                    : ToolGlobals.GetEnumDescription(objConfig2.CandelaWall);
            }

            if (objBattery == null)
            {
                strAVBaseBatteryStatus = strAVBaseBatteryAlarmStatus = NA;
            }
            else
            {
                strAVBaseBatteryStatus = ToolGlobals.GetEnumDescription(objBattery.BatteryStatus);
                strAVBaseBatteryAlarmStatus = ToolGlobals.GetEnumDescription(objBattery.AlarmStatus);
            }
        }

        /// <summary>
        /// Reduces a sync module's status byte (decimal text) to its external power bit, bit 0:
        /// "0" means external power is there.
        /// </summary>
        public static void ParseSyncModuleData(ref string strSync)
        {
            strSync = (Convert.ToInt32(strSync) & 0x01).ToString();
        }
    }
}
