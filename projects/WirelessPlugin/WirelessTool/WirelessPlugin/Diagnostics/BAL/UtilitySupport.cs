using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL
{
    /// <summary>
    /// Number conversions shared by the scan form and the diagnostic view: base 2/16 text,
    /// the one-byte version format, and the AV base capability word and battery byte.
    /// </summary>
    public static class UtilitySupport
    {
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
        /// Digits of a non-negative value in the given base, without leading zeros; 0 gives "".
        /// </summary>
        public static string DecimalToBase(int iDecimal, int iBase)
        {
            const string strDigits = "0123456789ABCDEF";
            string strResult = string.Empty;
            long lValue = iDecimal;
            while (lValue > 0)
            {
                strResult = strDigits[(int)(lValue % iBase)] + strResult;
                lValue /= iBase;
            }
            return strResult;
        }

        /// <summary>
        /// Value of digits in the given base; an empty string gives 0.
        /// </summary>
        public static int BaseToDecimal(string strNumber, int iBase)
        {
            const string strDigits = "0123456789ABCDEF";
            int iResult = 0;
            foreach (char c in strNumber.ToUpperInvariant())
            {
                int iDigit = strDigits.IndexOf(c);
                if (iDigit < 0 || iDigit >= iBase)
                {
                    throw new FormatException("Invalid digit '" + c + "' for base " + iBase);
                }
                iResult = iResult * iBase + iDigit;
            }
            return iResult;
        }

        /// <summary>
        /// Hex text as an unsigned 32-bit decimal string; overflow gives "".
        /// </summary>
        public static string HexToDec(string strHex)
        {
            uint value = 0;
            try
            {
                value = Convert.ToUInt32(strHex, 16);
            }
            catch (OverflowException)
            {
                return "";
            }
            return value.ToString();
        }

        /// <summary>
        /// Decimal text as hex digits, padded to whole bytes (an even count of digits).
        /// </summary>
        public static string DecToHex(string strDecimal)
        {
            string strHex = Convert.ToUInt32(strDecimal).ToString("X");
            if (strHex.Length % 2 != 0)
            {
                strHex = "0" + strHex;
            }
            return strHex;
        }

        /// <summary>
        /// Two uppercase hex digits per byte, in array order (the statistics manager's conversion).
        /// </summary>
        public static string GetHexStringFromBytes(byte[] bytes)
        {
            return Honeywell.WirelessTool.DiagnosticView.Business.NetworkStatsManager.GetHexStringFromBytes(bytes);
        }

        /// <summary>
        /// Bytes of hex text, two digits each, first digits first.
        /// </summary>
        public static byte[] GetBytesFromHexString(string strHex)
        {
            if (strHex.Length % 2 != 0)
            {
                strHex = "0" + strHex;
            }
            byte[] bytes = new byte[strHex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(strHex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// One-byte version: top 5 bits major, low 3 bits minor (0x4B gives "9.3"). 0 gives "0",
        /// values wider than 8 bits give "", and a failed conversion gives "NA".
        /// </summary>
        public static string getVersionInString(int iVersion, bool isUSBSoftwareVersion)
        {
            try
            {
                string sFinalVersion = DecimalToBase(iVersion, 2);
                if (sFinalVersion.Equals(string.Empty))
                {
                    return "0";
                }
                if (sFinalVersion.Length > 8)
                {
                    return "";
                }
                sFinalVersion = sFinalVersion.PadLeft(8, '0');
                int iMajor = BaseToDecimal(sFinalVersion.Substring(0, 5), 2);
                int iMinor = BaseToDecimal(sFinalVersion.Substring(5), 2);
                string version = iMajor.ToString() + "." + iMinor.ToString();
                if (isUSBSoftwareVersion)
                {
                    return WirelessPlugin.GetLeadingZeroMinorVersion(version);
                }
                return version;
            }
            catch
            {
                return "NA";
            }
        }

        /// <summary>
        /// Slot prefix of the SLC at a position: the slot numbers are read as one bit string, eight
        /// bits per slot byte, and the bit at the position (counted from the last bit) picks the
        /// second slot number when set, else the first.
        /// </summary>
        public static string GetSLCPrefix(int iPosition, List<int> lstSlotNumbers)
        {
            if (lstSlotNumbers == null || lstSlotNumbers.Count == 0)
            {
                return string.Empty;
            }
            StringBuilder sbBits = new StringBuilder();
            foreach (int iSlot in lstSlotNumbers)
            {
                sbBits.Append(DecimalToBase(iSlot & 0xFF, 2).PadLeft(8, '0'));
            }
            string strBits = sbBits.ToString();
            int iIndex = strBits.Length - 1 - iPosition;
            if (iIndex >= 0 && iIndex < strBits.Length && strBits[iIndex] == '1' && lstSlotNumbers.Count > 1)
            {
                return lstSlotNumbers[1].ToString();
            }
            return lstSlotNumbers[0].ToString();
        }

        /// <summary>
        /// The AV base capability word (low byte, high byte) holds, from the top bit down: version
        /// (3 bits), audible type (2), tone (4, one index into the modulation and volume lists),
        /// wire type (1), mounting (2), magnet test (1), candela (3). The battery byte holds the
        /// battery status in its top 3 bits and the alarm time in the low 5. Text that is not a
        /// number marks the configuration as unknown.
        /// </summary>
        public static void ParseAVBaseData(string strLSByte, string strHSByte, string strBattery,
            ref AVBaseAttributes.AVBaseConfig1 objConfig1, ref AVBaseAttributes.AVBaseConfig2 objConfig2,
            ref AVBaseAttributes.AVBaseBatteryInfo objBattery)
        {
            if (objConfig1 == null) objConfig1 = new AVBaseAttributes.AVBaseConfig1();
            if (objConfig2 == null) objConfig2 = new AVBaseAttributes.AVBaseConfig2();
            if (objBattery == null) objBattery = new AVBaseAttributes.AVBaseBatteryInfo();

            int iLow, iHigh, iBattery;
            if (!int.TryParse(strLSByte, out iLow) || !int.TryParse(strHSByte, out iHigh))
            {
                objConfig1.isConfigUnknown = true;
                objConfig2.isConfigUnknown = true;
            }
            else
            {
                int iWord = ((iHigh & 0xFF) << 8) | (iLow & 0xFF);
                objConfig1.isConfigUnknown = false;
                objConfig2.isConfigUnknown = false;
                objConfig1.Version = (AVBaseConfigVersion)((iWord >> 13) & 0x7);
                objConfig1.AudibleType = (AVBaseConfigAudibleType)((iWord >> 11) & 0x3);
                int iTone = (iWord >> 7) & 0xF;
                objConfig1.ModulationHorn = (AVBaseConfigModulationHorn)iTone;
                objConfig1.ModulationChime = (AVBaseConfigModulationChime)iTone;
                objConfig1.VolumeHorn = (AVBaseConfigVolumeHorn)iTone;
                objConfig1.VolumeChime = (AVBaseConfigVolumeChime)iTone;
                objConfig2.WireType = (AVBaseConfigWireType)((iWord >> 6) & 0x1);
                int iMounting = (iWord >> 4) & 0x3;
                objConfig2.Mounting = iMounting > (int)AVBaseConfigMounting.Ceiling ? AVBaseConfigMounting.Unknown : (AVBaseConfigMounting)iMounting;
                objConfig2.MagnetTest = (AVBaseConfigMagnetTest)((iWord >> 3) & 0x1);
                objConfig2.CandelaWall = (AVBaseConfigCandelaWall)(iWord & 0x7);
                objConfig2.CandelaCeiling = (AVBaseConfigCandelaCeiling)(iWord & 0x7);
            }

            if (!int.TryParse(strBattery, out iBattery))
            {
                objBattery.BatteryStatus = AVBaseBatteryStatus.Unknown;
                objBattery.AlarmStatus = AVBaseBatteryAlarmStatus.CannotBeProvided;
            }
            else
            {
                objBattery.BatteryStatus = (AVBaseBatteryStatus)((iBattery >> 5) & 0x7);
                int iAlarm = iBattery & 0x1F;
                objBattery.AlarmStatus = Enum.IsDefined(typeof(AVBaseBatteryAlarmStatus), iAlarm) ? (AVBaseBatteryAlarmStatus)iAlarm : AVBaseBatteryAlarmStatus.CannotBeProvided;
            }
        }

        /// <summary>
        /// Fills the strAVBase* texts from parsed AV base values; an unknown configuration shows
        /// "Unknown". The modulation and volume follow the audible type (chime or horn lists).
        /// </summary>
        public static void SetAVBaseValues(AVBaseAttributes.AVBaseConfig1 objConfig1, AVBaseAttributes.AVBaseConfig2 objConfig2, AVBaseAttributes.AVBaseBatteryInfo objBattery)
        {
            const string strUnknown = "Unknown";
            if (objConfig1 == null || objConfig1.isConfigUnknown)
            {
                strAVBaseVersion = strAVBaseAudibleType = strAVBaseModulation = strAVBaseVolume = strUnknown;
            }
            else
            {
                strAVBaseVersion = Describe(objConfig1.Version);
                strAVBaseAudibleType = Describe(objConfig1.AudibleType);
                bool bChime = objConfig1.AudibleType == AVBaseConfigAudibleType.Chime;
                strAVBaseModulation = bChime ? Describe(objConfig1.ModulationChime) : Describe(objConfig1.ModulationHorn);
                strAVBaseVolume = bChime ? Describe(objConfig1.VolumeChime) : Describe(objConfig1.VolumeHorn);
            }
            if (objConfig2 == null || objConfig2.isConfigUnknown)
            {
                strAVBaseWireType = strAVBaseMounting = strAVBaseMagnetTest = strAVBaseCandela = strUnknown;
            }
            else
            {
                strAVBaseWireType = Describe(objConfig2.WireType);
                strAVBaseMounting = Describe(objConfig2.Mounting);
                strAVBaseMagnetTest = Describe(objConfig2.MagnetTest);
                strAVBaseCandela = objConfig2.Mounting == AVBaseConfigMounting.Ceiling ? Describe(objConfig2.CandelaCeiling) : Describe(objConfig2.CandelaWall);
            }
            if (objBattery == null)
            {
                strAVBaseBatteryStatus = strAVBaseBatteryAlarmStatus = strUnknown;
            }
            else
            {
                strAVBaseBatteryStatus = Describe(objBattery.BatteryStatus);
                strAVBaseBatteryAlarmStatus = Describe(objBattery.AlarmStatus);
            }
        }

        /// <summary>
        /// The sync module byte: bit 0 set means no external power; the text becomes "0" when
        /// external power is available and "1" when it is not.
        /// </summary>
        public static void ParseSyncModuleData(ref string strSyncData)
        {
            int iValue;
            if (int.TryParse(strSyncData, out iValue))
            {
                strSyncData = (iValue & 0x1).ToString();
            }
        }

        private static string Describe(Enum value)
        {
            return Enum.IsDefined(value.GetType(), value) ? ToolGlobals.GetEnumDescription(value) : "Unknown";
        }
    }
}
