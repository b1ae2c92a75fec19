/*
 * Holds the plugin's process-wide state as static members: brand and view selections, mode flags,
 * firmware version thresholds, region codes, device-type groupings and fixed label strings. Helper
 * methods turn raw radio readings into display text, and two reflection helpers map enum values to
 * and from their Description attributes. All fields are plain public statics with no instance to
 * pass around, so whatever one caller writes is what every later reader sees.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using System.ComponentModel;
using System.Reflection; 

#endregion

namespace Honeywell.WirelessTool.WirelessPlugin
{
    static class ToolGlobals
    {
        #region EventArgs

        /// <summary>
        /// Event data whose Cancel flag starts false, so nothing counts as cancelled unless a
        /// handler sets it.
        /// </summary>
        public class JobsiteEventArgs : EventArgs
        {
            public bool Cancel
            {
                get;
                set;
            }
            public JobsiteEventArgs()
            {
                this.Cancel = false;
            }
        }
        #endregion
        public static FireBrand fireBrand;

        

        /// <summary>
        /// Finds the enum field whose name equals value.ToString() and returns its first
        /// Description, falling back to the name. A value with no named field, such as
        /// (RegionCode)7, makes GetField return null, so the attribute lookup on the next line
        /// throws.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }   

        /// <summary>
        /// Inverse of GetEnumDescription, and only for enum types. Each public field is paired with
        /// its Description attributes and matched with an exact, case-sensitive comparison. With no
        /// match it returns default(T), which for RegionCode is None (0). If two fields share a
        /// description, SingleOrDefault throws InvalidOperationException.
        /// </summary>
        public static T GetEnumValueFromDescription<T>(string description)
        {
            var type = typeof(T);
            if (!type.IsEnum)
            {
                throw new ArgumentException();
            }
            FieldInfo[] fields = type.GetFields();
            var field = fields
                            .SelectMany(f => f.GetCustomAttributes(
                                typeof(DescriptionAttribute), false), (
                                    f, a) => new { Field = f, Att = a })
                            .Where(a => ((DescriptionAttribute)a.Att)
                                .Description == description).SingleOrDefault();
            // GetRawConstantValue yields the boxed underlying value, which the cast unboxes into
            // T.
            return field == null ? default(T) : (T)field.Field.GetRawConstantValue();
        }
             
        #region ConstString
        public static string strUniqueSLCRecognition = "_APPENDING_";
        public const string AVBatteryAlarmStatus = "AV Battery/Alarm Status", AVAlarmStatus = "AV Alarm Status", AVBatteryStatus = "AV Battery Status",
            RFBatteryStatus = "Radio Battery Status", AVConfig1 = "AVConfig1", AVBaseConfig1 = "AVBaseConfig1", AVConfigVersion = "AV Config Version", AVConfigAudibleType = "AV Config AudibleType", AVConfigModulation = "AV Config Modulation", AVConfigVolume = "AV Config Volume", AVConfig2 = "AVConfig2", AVBaseConfig2 = "AVBaseConfig2", AVConfigWireType = "AV Config WireType", AVConfigMounting = "AV Config Mounting",
            AVConfigCandela = "AV Config Candela", HARDWARE_VERSION = "Hardware Version", BOOTLOADER_VERSION = "Bootloader Version";
        public static char strDelimiter = '\r';
        public static bool bIsVersion2 = true;
        public static bool bIsVersion3Onwards = true;
        public static string strProductName = "Honeywell.SWIFTTools";
        public static string strBrandInformation = string.Empty;
        public static string strResetPWCommandText = "RESETGATEWAYPASSWORD";
        public static bool bShowResetOption = false;
        public static bool bMeshFormationShow = true;
        public static bool bResetPasswordRemoved = false;
        public static bool bErr = false;
        public static string strMeshIDSelected = string.Empty;
        public static string strExpectedCount = string.Empty;
        public static bool bConnectedToAtleastOneGateway = false;
        public static bool bZoomingHelpShow = true;
        public static bool bGroupingProvided = false;
        public static float nWidthOfScreenAtMinimumResolutionWithoutCommunicator = 1024;
        public static float nWidthOfScreenAtMinimumResolutionWithCommunicator = 682;
        public static float nHeightOfScreenAtMinimumResolution = 768;
        public static string ToolName = "SWIFT Tools";
        public static string strFileName = string.Empty, strLocation = string.Empty;
        public static string strBrandName = "Notifier";
        #endregion
        #region Enums

        public enum ViewSelected { NONE, SITE_SURVEY, CREATE_NETWORK, DIAGNOSTICS, VIEW_LAST_SAVED_TOPOLOGY, TEMPORARY_DIRECT_MESH_CONFIGURATION }
        public static ViewSelected enumViewSelected = ViewSelected.NONE;

        public enum GatewayState { NORMAL, MESH_FORMATION, MESH_OPTIMIZATION, DEFAULT }

        #endregion Enums
        #region Gobal flags
        //Flags
        public static bool bProjectCreatedAndNotOpened = false;
        public static bool bProjectCreatedAndNotOpened_ActionTakenByClearingUnwantedEntities = false;
        public static bool bLoadedSavedTopologyAndDisplayed = false;
        public static string strMeshIDOfGateway = string.Empty;
        public static bool bRefreshButtonClick = false;

        #endregion
        #region Constants

        /// <summary>
        /// These integers equal RegionCode.NotAssigned, NA and AUS, so code holding a plain int can
        /// compare it with either form.
        /// </summary>
        public static int OPENED_REGION_CODE = -1;
        public static int I_NA_REGION_CODE = 1;
        public static int I_AUS_REGION_CODE = 2;      
        public static List<string> lstMeshIDsOfGateways = new List<string>();
        public static System.Version verFirmwareVersion_3_0 = new System.Version("3.0");
        public static System.Version verFirmwareVersion_4_0 = new System.Version("4.0");
        public static System.Version verFirmwareVersion_4_1 = new System.Version("4.1");
        public static string supportedUSBBuildNumber = "1";
        /// <summary>
        /// Static initializers run in textual order, so verFirmwareVersion_4_0 is already set here;
        /// moving this line above its declaration would leave it null.
        /// </summary>
        public static System.Version GatewayVersionForOverTheMeshUpdate = ToolGlobals.verFirmwareVersion_4_0;
        public static string strNA = "NA";
        public static string strDotDelimiter = ".";
        public static string strZero = "0";
        public static byte[] sharedDefaultKeyForFirmwareVersion_4_0_AndAbove = new byte[16]; // placeholder: supply the shared default key
        public static byte[] sharedDefaultKeyForFirmwareVersion_4_0_Below = new byte[16]; // placeholder: supply the shared default key
        /// <summary>
        /// Decoded from Base64 once, when the class is first used.
        /// </summary>
        public static byte[] publicKeyForSignedFirmwareSignatureVerification = Convert.FromBase64String("MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAEdAdZSv9Yv4yhUjNCOM2RGOQ8sdm5omsl3A2o48bqgQ5jZwDFLFlIUqxjSUCr4FxrWqPtkT56vNVfFgv9NFgAzg==");
        /// <summary>
        /// 65535 is 0xFFFF, the same sentinel the signal and slot checks below treat as no value.
        /// </summary>
        public static string strFFHex = "65535";
        public const int COMM_ERROR = -99;
        public static GatewayState enumGatewayStateDuringMeshFormation_Previous = GatewayState.DEFAULT;
        public static GatewayState enumGatewayStateDuringMeshFormation_Current = GatewayState.DEFAULT;
        #endregion
        #region Pre comm function classifications

        /// <summary>
        /// NotAssigned, NA and AUS match the integer region constants above; BRAZIL and ChinaDFS
        /// have no integer counterpart here.
        /// </summary>
        public enum RegionCode
        {
            NotAssigned = -1, None = 0 , NA = 1, AUS = 2 ,
            // The regions the statistics views also test for (GatewayData, NetworkStatsManager).
            BRAZIL = 3, ChinaDFS = 4
        }
        #endregion Pre comm function classifications
        #region Lists For Devices

        /// <summary>
        /// The gateway, device and display-driver lists share no NodeType, so a type's list
        /// classifies its role.
        /// </summary>
        public static List<NodeType> lstGateways = new List<NodeType>()
        {
            NodeType.W8212,NodeType.WGDW10001
        };
        public static List<NodeType> lstDevices = new List<NodeType>()
        {
            NodeType.RGM10001,NodeType.W8251,NodeType.W8205,NodeType.W8206,NodeType.W8220,NodeType.WSGA10004,NodeType.W8225,NodeType.W8214,NodeType.RDT10001,NodeType.W8200,NodeType.W8250,NodeType.W8240,NodeType.W8203,NodeType.W8251A,NodeType.W8252,NodeType.W8253
        };
        public static List<NodeType> lstDisplayDrivers = new List<NodeType>()
        {
            NodeType.W8232,NodeType.JCI_WID_XD
        };

        #endregion Lists For Devices
        #region Methods

        /// <summary>
        /// Values 127, 255, 65535 and empty mean no reading and become "NA". Any other value is
        /// prefixed with a minus sign, so "70" gives "-70 dbm". A null argument is not checked
        /// here, and calling Equals on it throws.
        /// </summary>
        public static string GetSignalStrengthString(string strSignalValue)
        {
            if (strSignalValue.Equals("127") || strSignalValue.Equals("255") || strSignalValue.Equals("65535") ||
                  strSignalValue.Equals(string.Empty))
                return "NA";
            else
                return "-" + strSignalValue + " dbm";
        }

        /// <summary>
        /// The raw value is halved and negated: "180" gives "-90 dbm" and "181" gives "-90.5 dbm".
        /// Null, empty and "255" give "NA", and "0" is returned directly as "0 dbm".
        /// </summary>
        public static string GetNoiseFloorStringValue(string strNoiseFloorValue)
        {
            try
            {
                if (strNoiseFloorValue == null)
                    return "NA";
                else if (strNoiseFloorValue.Equals("255") || strNoiseFloorValue.Equals(string.Empty) )
                    return "NA";
                else if(strNoiseFloorValue.Equals("0"))
                    return "0 dbm";
                else
                    return (-1*(double.Parse(strNoiseFloorValue)/2)).ToString() + " dbm";
                
            }
            catch
            {
            }
            // Reached only when double.Parse throws on non-numeric text, which the empty catch
            // swallows.
            return "NA";
        }

        /// <summary>
        /// This function checks if the slot number passed is valid or not
        /// </summary>
        public static bool IsAValidSlotNumber(string strSlotNumber)
        {
            // Rejects the same 127, 255 and 65535 sentinels as GetSignalStrengthString, but an
            // empty string counts as a valid slot here.
            if (strSlotNumber.Equals("255") || strSlotNumber.Equals("65535") || strSlotNumber.Equals("127"))
                return false;
            return true;
        }

        #endregion
        #region Properties

        public static string ToolsDisplayVersion
        {
            get
            {
                var csAssemblyVer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                return string.Format("{0}.{1}.B{2}", csAssemblyVer.Major, csAssemblyVer.Minor, csAssemblyVer.Build);

            }

        }

        public static bool bZoomValueChangedFromUI = false;
        #endregion
    }
}
