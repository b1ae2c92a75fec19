/*
 * Manages the wireless nodes of the active project for the pre-commissioning view: it scans for
 * nodes and stores each one as a child entity under the project's node container, then sends,
 * retrieves or resets a node's profile through the communication manager. Initialize must run
 * first, because it caches the comm manager, the project entities and the ids that the other
 * methods rely on. PayloadParsingForSendingProfile packs an outgoing profile into a fixed byte
 * layout, and RetreiveNodeProfile reads the same offsets back into entity properties. Static
 * fields carry state between calls and instances: the previous scan's nodes, the password placed
 * into outgoing payloads, the no-device flag, and the plug-in's per-channel flag list that both
 * retrieval and sending use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Honeywell.WirelessTool.WirelessInterfaces;
using ToolFramework;
using System.Windows.Forms;
using Honeywell.WirelessTool.PreCommView.GUI;
using System.Threading;
using System.IO.Ports;

namespace Honeywell.WirelessTool.PreCommView.Managers
{
    /// <summary>
    /// Holds one comm manager and one project's node container. The last instance constructed is
    /// the one that Instance returns.
    /// </summary>
    public class NodeManager
    {
        const int RETRY = 30;
        /// <summary>
        /// Exact error text that marks a scan with no devices. CommErrorOccured compares each error
        /// message against it with ordinal equality.
        /// </summary>
        private const string strNoDevice = "No Devices Found.";
        /// <summary>
        /// Backing delegate for NodeCollectionChanged. ScanNode invokes it once for each entity it
        /// adds.
        /// </summary>
        private NodeCollectionChangeEventHandler m_NodeCollectionChanged;
        /// <summary>
        /// Backing delegate for SendCompeleted. UpdateNodeInformation and SendCompleteEvent invoke
        /// it only when it is non-null.
        /// </summary>
        private SendProfilecompletedEventHandler m_SendCompleted = null;
        /// <summary>
        /// Subscription takes no lock. The accessors below swap the backing delegate with
        /// Interlocked.CompareExchange, so concurrent add or remove calls do not lose a handler.
        /// </summary>
        internal event NodeCollectionChangeEventHandler NodeCollectionChanged
        {
            // Combines the new handler onto a snapshot of the field. If another thread replaced
            // the field between the read and the exchange, CompareExchange returns a value other
            // than the snapshot, and the loop retries with that value.
            add
            {
                NodeCollectionChangeEventHandler expected;
                NodeCollectionChangeEventHandler current = this.m_NodeCollectionChanged;
                do
                {
                    expected = current;
                    NodeCollectionChangeEventHandler updated = (NodeCollectionChangeEventHandler)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange<NodeCollectionChangeEventHandler>(ref this.m_NodeCollectionChanged, updated, expected);
                }
                while (current != expected);
            }
            // Uses the same retry loop as add, but Delegate.Remove drops the handler. Removing a
            // handler that was never added leaves the list unchanged.
            remove
            {
                NodeCollectionChangeEventHandler expected;
                NodeCollectionChangeEventHandler current = this.m_NodeCollectionChanged;
                do
                {
                    expected = current;
                    NodeCollectionChangeEventHandler updated = (NodeCollectionChangeEventHandler)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange<NodeCollectionChangeEventHandler>(ref this.m_NodeCollectionChanged, updated, expected);
                }
                while (current != expected);
            }
        }
        /// <summary>
        /// Raised after a profile send is recorded. It uses the same compare-and-retry accessors as
        /// NodeCollectionChanged.
        /// </summary>
        internal event SendProfilecompletedEventHandler SendCompeleted
        {
            add
            {
                SendProfilecompletedEventHandler expected;
                SendProfilecompletedEventHandler current = this.m_SendCompleted;
                do
                {
                    expected = current;
                    SendProfilecompletedEventHandler updated = (SendProfilecompletedEventHandler)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange<SendProfilecompletedEventHandler>(ref this.m_SendCompleted, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                SendProfilecompletedEventHandler expected;
                SendProfilecompletedEventHandler current = this.m_SendCompleted;
                do
                {
                    expected = current;
                    SendProfilecompletedEventHandler updated = (SendProfilecompletedEventHandler)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange<SendProfilecompletedEventHandler>(ref this.m_SendCompleted, updated, expected);
                }
                while (current != expected);
            }
        }
        /// <summary>
        /// Nodes returned by the most recent scan that produced a list. It is static, so it
        /// persists across NodeManager instances. ScanNode compares serial numbers against it to
        /// decide which nodes are new, then replaces its contents. It is null until the first scan
        /// that returns a list.
        /// </summary>
        public static List<Honeywell.WirelessTool.WirelessInterfaces.WirelessNode> lstWirelessNodeForScan = null;
        /// <summary>
        /// ASCII text that is copied into an FNM225A payload from byte 14 onward. It is set outside
        /// this class and is empty by default, in which case no password bytes are written.
        /// </summary>
        public static string strPassword = string.Empty;
        /// <summary>
        /// Set when a scan returns no list or when the comm manager reports the no-device message.
        /// ScanNode clears it before each scan.
        /// </summary>
        public static bool bNoDeviceFound = false;
        /// <summary>
        /// Returns the most recently constructed NodeManager, or null if none has been constructed.
        /// </summary>
        public static NodeManager Instance
        {
            get
            {
                return m_objInstance;
            }
        }

        /// <summary>
        /// Handles comm-manager errors. Only the exact no-device text sets bNoDeviceFound and, when
        /// a list viewer is attached, forwards the error to the viewer's handler. Any message is
        /// passed to the exception manager as a user message, but only while a data wait is in
        /// progress.
        /// </summary>
        private void m_objCommManager_CommErrorOccured(object sender, CommErrorEventArgs ex)
        {
            string strMethodName = "m_objCommManager_CommErrorOccured";
            if (ex != null)
            {
                if (ex.Message.Equals(strNoDevice))
                {
                    bNoDeviceFound = true;
                    if (m_NodeListViewer != null)
                    {
                        m_NodeListViewer_eventNodeManagerErrorHandler();                        
                    }
                }
            }
            if (isWaitingforData)
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strMethodName, ex.Message, enmExceptionType.USER_MESSAGE, "");
        }

        /// <summary>
        /// Keeps the incoming packet only while isWaitingforData is set, then clears the flag so
        /// that later packets do not overwrite it. Packets that arrive outside a wait are dropped.
        /// </summary>
        private void m_objCommManager_DataReceived(object sender, Honeywell.WirelessTool.WirelessInterfaces.DataReceivedEventArgs e)
        {
            if (isWaitingforData)
            {
                m_objPacket = e.Packet;
                //Stop wait for data
                isWaitingforData = false;
            }
        }
        
        #region USER DEFINED FIELDS

        /// <summary>
        /// ProjectId of the view entity. Initialize reads it, and ScanNode passes it to
        /// CreateEntity when it adds nodes.
        /// </summary>
        private string projectID = string.Empty;
        /// <summary>
        /// Id of the node container entity. It is the parent id given to newly created node
        /// entities.
        /// </summary>
        private string nodesParentID = string.Empty;

        /// <summary>
        /// flag to wait for data
        /// </summary>
        private bool isWaitingforData = false;
        /// <summary>
        /// The last packet received. Either DataReceived or the out parameter of RetrieveProfile
        /// fills it. RetreiveNodeProfile and GetSecurityKeyString read its Payload, and it is set
        /// back to null after a successful retrieval.
        /// </summary>
        private Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket m_objPacket = null;

        private IProjectMgr m_objIProjectMgr;
        private ICommManager m_objCommManager;        
        /// <summary>
        /// Active project root set by Initialize. AddDownloadedNodesList and GetDownloadedNodesList
        /// pass it to ToolGlobals.
        /// </summary>
        private Entity m_objPrjRootEntity = null;
        private Entity m_objViewRootEntity = null;
        /// <summary>
        /// Container whose EntityCollection holds the node entities. It is null until Initialize
        /// succeeds, so before that ClearEntityCollection returns false and NodeColletion returns
        /// null.
        /// </summary>
        private Entity m_objnodesEntity = null;
        private string strFileName = "NodeManager.cs";
        /// <summary>
        /// Set only by the constructor and never created on demand, so Instance stays null until
        /// some code constructs a NodeManager.
        /// </summary>
        private static NodeManager m_objInstance = null;

        #endregion USERDEFINED FIELDS
        /// <summary>
        /// Checked right after RetrieveProfile returns. When it is set, the retrieved packet is
        /// abandoned and the entity is not updated.
        /// </summary>
        public bool bIsClosedRequested = false;

        public NodeManager()
        {
            // Registers this object as the shared instance. A second construction replaces the
            // first without notice.
            m_objInstance = this;
        }
        
        /// <summary>
        /// Viewer that is told about no-device errors. It may be null, in which case such an error
        /// only sets the flag.
        /// </summary>
        public NodeListViewer m_NodeListViewer;

        /// <summary>
        /// Forwarder used by the comm error handler. The caller checks m_NodeListViewer for null
        /// before calling it.
        /// </summary>
        void m_NodeListViewer_eventNodeManagerErrorHandler()
        {
            m_NodeListViewer.NodeListViewer_eventNodeManagerErrorHandler();
        }

        /// <summary>
        /// Connects this manager to a project and a comm manager. It returns false without doing
        /// anything if either argument is null. If the active project lacks a "PreCommView" child
        /// with a "PreCommWirelessNodes" child, the lookup throws; the error is logged and false is
        /// returned, and fields set before the failure stay set. Each call with non-null arguments
        /// subscribes the two handlers again.
        /// </summary>
        public bool Initialize(IProjectMgr prjtMgr, ICommManager commMgr)
        {
            bool result = false;
            string strMethodName = "Initialize";
            try
            {                
                if (prjtMgr != null && commMgr != null)
                {                    
                    m_objCommManager = commMgr;
                    // The handlers are attached before the entity lookups, so they stay attached
                    // even if a lookup below throws.
                    m_objCommManager.DataReceived += new Honeywell.WirelessTool.WirelessInterfaces.DataReceivedEventHandler(m_objCommManager_DataReceived);
                    m_objCommManager.CommErrorOccured += new CommErrorEventHandler(m_objCommManager_CommErrorOccured);
                    m_objIProjectMgr = prjtMgr; 
                    // GetActiveProject must return a project that has the expected children. A
                    // null at any step throws into the catch below.
                    m_objPrjRootEntity = m_objIProjectMgr.GetActiveProject();
                    m_objViewRootEntity = m_objPrjRootEntity.EntityCollection.GetEntity("PreCommView");
                    projectID = m_objViewRootEntity.GetPropertyValue("ProjectId");

                    // Node container under the view entity. Its Id becomes the parent id for
                    // scanned nodes.
                    m_objnodesEntity = m_objViewRootEntity.EntityCollection.GetEntity("PreCommWirelessNodes");
                    nodesParentID = m_objnodesEntity.GetPropertyValue("Id");
                    result = true;
                }
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(
                    strFileName, strMethodName, ex.Message, enmExceptionType.USER_MESSAGE, "");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Decides whether a node may be contacted. Non-FNM225A nodes always pass, and an FNM225A
        /// in the NEW state passes without a check. For any other FNM225A that the comm manager
        /// does not report as authenticated, a profile-view show request carrying the node is
        /// raised. The handler must set Result to OK for the node to pass, so a request that is
        /// cancelled or left unhandled (Result stays NONE) fails.
        /// </summary>
        public bool Authenticated(WirelessNode node)
        {
            if (node.Type == NodeType.FNM225A && node.State == NodeState.NEW)
                return true;
            else
            {
                if (node.Type == NodeType.FNM225A && !m_objCommManager.IsNodeAuthenticated(node))
                {
                    ViewRequestEventArgs eventargsAuthenticate = new ViewRequestEventArgs(ViewType.PROFILE_VIEW, ViewRequestType.ShowViewRequest);
                    eventargsAuthenticate.Result = EResult.NONE;
                    eventargsAuthenticate.Parameter = node;
                    PreCommPlugin.PlugInInstance.RaiseViewRequestEvent(eventargsAuthenticate);
                    if (eventargsAuthenticate.Result != EResult.OK)
                        return false;                    
                }
                return true;
            }
        }

        /// <summary>
        /// Sends a stored profile to the node that wirelessnode describes. The node entity must
        /// have non-empty NodeState, NodeType and SerialNumber values; these parse as either enum
        /// names or numeric strings, since Enum.Parse accepts both. It returns false on a missing
        /// field, failed authentication, a null payload, any result other than OK, or a logged
        /// exception.
        /// </summary>
        public bool SendNodeProfile(Entity wirelessnode, Entity profile)
        {
            bool bResult = false;
            string strstate = string.Empty;
            string strtype = string.Empty;
            string strSerialNo = string.Empty;
            string strMethodName = "SendNodeProfile";
            try
            {
                WirelessNode node = new WirelessNode();
                strstate = wirelessnode.GetPropertyValue("NodeState");
                strtype = wirelessnode.GetPropertyValue("NodeType");
                strSerialNo = wirelessnode.GetPropertyValue("SerialNumber");
                // All three fields must be non-empty. Otherwise the send is refused before any
                // parsing.
                if (strstate == null || strstate == string.Empty ||
                    strtype == null || strtype == string.Empty ||
                    strSerialNo == null || strSerialNo == string.Empty)
                    return false;

                // Enum.Parse throws on unknown text. The catch below turns that into a logged
                // false.
                node.State = (NodeState)Enum.Parse(typeof(NodeState), strstate);
                node.Type = (NodeType)Enum.Parse(typeof(NodeType), strtype);
                node.SerialNo = strSerialNo;

                if (!Authenticated(node))
                    return false;

                // The payload is null only when parsing fails before the buffer is allocated. A
                // later parsing failure is logged inside the parser, and a partly filled buffer is
                // still returned.
                byte[] payload = PayloadParsingForSendingProfile(profile, node.Type);
                if (payload == null)
                    return false;

                WirelessPacket packet = new WirelessPacket(node, payload);
                packet.MessageType = MessageType.SEND_PROFILE;

                // The three numeric arguments are the same ones that every comm call in this class
                // passes.
                EResult eResult =
                                   m_objCommManager.SendProfile(packet, 300, 150, 0);
                if (eResult == EResult.OK)
                {
                    bResult = true;
                }
                else
                {
                    bResult = false;
                }
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(
                    strFileName, strMethodName, ex.Message, enmExceptionType.USER_MESSAGE, "");
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Converts text to bytes one character at a time. A character for which char.IsNumber is
        /// true is read as a hex digit, so '7' becomes 7. Any other character becomes its ASCII
        /// code, so "A7" gives { 0x41, 0x07 }, and characters outside ASCII become 0x3F. It returns
        /// null on null input or when a numeric character is not a valid hex digit.
        /// </summary>
        private static byte[] ConvertToByteArray(string strData)
        {
            System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
            char[] charArray = new char[1];
            try
            {
                // The output has the same length as the input, one byte per character.
                byte[] byteArray = new byte[strData.Length];
                for (int i = 0; i < strData.Length; i++)
                {
                    charArray[0] = Char.Parse(strData.Substring(i, 1));
                    if (char.IsNumber(charArray[0]))
                    {
                        byteArray[i] = Convert.ToByte(charArray[0].ToString(), 16);
                    }
                    else
                        byteArray[i] = asciiEncoding.GetBytes(charArray)[0];
                }
                return byteArray;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Parses the number before the first ';' of a channel string, so "12;x" yields 12. It
        /// returns 0 when there is no ';' (IndexOf returns -1 and Substring throws), when the text
        /// is not an integer, or when the value falls outside 0–255.
        /// </summary>
        public static byte convertChannelToByte(string strChannel)
        {
            byte bFreqValue = 0;
            try
            {
                int index = strChannel.IndexOf(";");
                string freqValue = strChannel.Substring(0, index);
                int iFreq = Convert.ToInt32(freqValue);
                bFreqValue = Convert.ToByte(iFreq);
                return bFreqValue;
            }
            catch (Exception)
            {
                return bFreqValue;
            }
        }

        /// <summary>
        /// Does the reverse lookup. It formats the byte as decimal text and returns the ChannelName
        /// of the first entry whose FreqValue equals that text, so byte 5 matches FreqValue "5". It
        /// returns "" when nothing matches and null if the lookup throws, as it does with a null
        /// list.
        /// </summary>
        public static string convertByteToChannel(byte bData, List<RegionConfiguration.Frequency> lstfreqchannel)
        {
            try
            {
                string freqValue = Convert.ToString(bData);
                foreach (var freqChannel in lstfreqchannel)
                {
                    if (freqChannel.FreqValue == freqValue)
                    {
                        return freqChannel.ChannelName;
                    }
                }
                return "";
            }
            catch(Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Builds the profile payload. The offsets are: 0–7 security key, 8–9 network id, 10
        /// country code, 11 transmission power, 12 mesh network type. FNM225A adds: 13 fire panel
        /// brand, 14 onward the password, 19–20 year, 21–25 month, day, hour, minute and second,
        /// 26–30 daylight-saving flag, start month, end month, start week and end week, 31 panel
        /// type, 32 channel count, and 33 onward the channel numbers. Errors after allocation are
        /// logged, and the partly filled buffer is still returned.
        /// </summary>
        private static byte[] PayloadParsingForSendingProfile(Entity profile, NodeType enumNodeType)
        {
            string strNwID = string.Empty;
            string strCountryCode = string.Empty;
            string strSecurityKey = string.Empty;
            string strFreqBand = string.Empty;
            string strTransmissionPower = string.Empty;
            byte[] byteArray = null;
            char[] cSeparator = { '|' };

            // Size of the fixed part of the payload: 13 bytes for non-FNM225A types and 33 for
            // FNM225A, before any channel list.
            int PAYLOAD_LENGTH = -1;

            if(enumNodeType == NodeType.FNM225A)
                PAYLOAD_LENGTH = 33;
            else
                PAYLOAD_LENGTH = 13;


            int bChannelListLength = 0;
            string strMethodName = "PayloadParsing";
            string strFileName = "NodeManager.cs";

            List<Honeywell.WirelessTool.WirelessInterfaces.RegionConfiguration.Frequency> lstFrequency = null;
            RegionConfiguration.AdvancedPrecomDetails objadvPrecomDetails;

            try
            {
                // For FNM225A, an empty FrequencyBand is replaced by the configured default and
                // written back to the profile. Building the payload therefore changes the profile
                // entity.
                if (enumNodeType == NodeType.FNM225A)
                {

                    strFreqBand = profile.GetPropertyValue("FrequencyBand");
                    if (strFreqBand == null || strFreqBand.Equals(string.Empty))
                    {
                        strFreqBand = PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.DefaultFrequencies;
                        profile.SetPropertyValue("FrequencyBand", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.DefaultFrequencies);
                    }

                    lstFrequency = RegionConfiguration.Frequency.GetFrequencyList(strFreqBand);
                    if (lstFrequency != null)
                    {
                        // Room for 26 channels is reserved only when the band text yields a list,
                        // which gives an FNM225A payload of 33 + 26 = 59 bytes. Otherwise the
                        // FNM225A payload stays at 33 bytes and no channel bytes are written.
                        bChannelListLength = 26;

                        objadvPrecomDetails = RegionConfiguration.AdvancedPrecomDetails.GetAdvancedPrecomDetails(strCountryCode);
                    }
                }

                int dataLength = -1;

                if (enumNodeType == NodeType.FNM225A)
                {
                    dataLength = PAYLOAD_LENGTH + bChannelListLength;
                }
                else
                    dataLength = PAYLOAD_LENGTH;

                // The buffer is newly allocated, so every offset not written below stays zero.
                byteArray = new byte[dataLength];

                #region ParsingStart

                // The key must be exactly eight hex pairs separated by '-', the format
                // GetSecurityKeyString produces. Any other number of parts leaves bytes 0–7 at
                // zero. A part that is not valid hex or exceeds FF throws into the outer catch.
                strSecurityKey = profile.GetPropertyValue("SecurityKey");
                if (strSecurityKey != null && strSecurityKey != string.Empty)
                {
                    char[] cDelimer = { '-' };
                    string[] strarraySecurityKey = strSecurityKey.Split(cDelimer);
                    if (strarraySecurityKey.Length == 8)
                    {
                        for (int i = 0; i < strarraySecurityKey.Length; i++)
                        {
                            string strIndividualByte = strarraySecurityKey[i].ToString();

                            byteArray[i] = Convert.ToByte(strIndividualByte, 16);                            
                        }
                    }
                }

                #region NWID
                // Only the first two bytes of BitConverter's output are kept; on a little-endian
                // host these are the low 16 bits, low byte first. For example, 258 gives 0x02,
                // 0x01. Non-numeric text leaves both bytes at zero.
                int iNwID = 0;
                strNwID = profile.GetPropertyValue("NetworkID");
                if (strNwID != null && strNwID != string.Empty)
                {
                    if (int.TryParse(strNwID, out iNwID))
                    {
                        byte[] bTemparr = BitConverter.GetBytes(iNwID);
                        byteArray[8] = bTemparr[0];
                        byteArray[9] = bTemparr[1];
                    }
                }
                #endregion
                #region  CountryCode
                // Byte 10 takes the low byte of the country's CountryCode. It is written only when
                // the Country property is non-empty.
                strCountryCode = profile.GetPropertyValue("Country");
                RegionConfiguration.CountryType country = Honeywell.WirelessTool.WirelessInterfaces.RegionConfiguration.CountryType.GetCountry(strCountryCode);
                if (strCountryCode != null && strCountryCode != string.Empty)
                {
                    byte[] bTemparr = BitConverter.GetBytes(country.CountryCode);
                    byteArray[10] = bTemparr[0];
                }
                #endregion
                #region  Transmission Power
                // A missing power value defaults to 20. Non-numeric text, or a value outside
                // 0–255, throws into the outer catch.
                strTransmissionPower = profile.GetPropertyValue("TransmissionPower");
                if (strTransmissionPower == null || strTransmissionPower.Length == 0)
                    strTransmissionPower = "20";
                int iTransPower = Convert.ToInt32(strTransmissionPower);
                byteArray[11] = Convert.ToByte(iTransPower);
                #endregion
                #region MeshNetworkType
                // A ToolGlobals helper maps the stored string to the byte that is sent. Retrieval
                // applies the matching reverse helper to byte 12.
                byteArray[12] = ToolGlobals.GetMeshNetworkTypeSendByteNumberFromDatabaseString(profile.GetPropertyValue("MeshNetworkType"));
                #endregion
                #region PanelType for WirelessField Device
                if (enumNodeType == NodeType.FNM225A)
                    byteArray[13] = ToolGlobals.GetFirePanelBrandSendByteNumberFromDatabaseString(profile.GetPropertyValue("FirePanelBrand"));
                #endregion
                #region quietadminpassword
                if (enumNodeType == NodeType.FNM225A)
                {
                    // Copies the password's ASCII bytes from offset 14, one byte per character.
                    // The date fields written next start at offset 19.
                    byte[] byte_password = new byte[strPassword.Length];
                    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                    byte_password = encoding.GetBytes(strPassword);
                    int j = 14;
                    for (int i = 0; i < strPassword.Length; i++)
                    {
                        byteArray[j] = byte_password[i];
                        j++;
                    }
                }
                #endregion
                #region Date/Time
                // Writes the current local time into the profile entity first, then reads it back
                // into bytes 19–25, so the stored profile and the payload carry the same values.
                // The year is split like the network id: its two low bytes, low byte first on a
                // little-endian host.
                if (enumNodeType == NodeType.FNM225A)
                {
                    try
                    {
                        DateTime serverDate = new DateTime();
                        serverDate = DateTime.Now;
                        profile.SetPropertyValue("DateTimeSettingsYear", serverDate.Year.ToString());
                        profile.SetPropertyValue("DateTimeSettingsMonth", serverDate.Month.ToString());
                        profile.SetPropertyValue("DateTimeSettingsDate", serverDate.Day.ToString());
                        profile.SetPropertyValue("DateTimeSettingsHour", serverDate.Hour.ToString());
                        profile.SetPropertyValue("DateTimeSettingsMinutes", serverDate.Minute.ToString());
                        profile.SetPropertyValue("DateTimeSettingsSeconds", serverDate.Second.ToString());
                        byteArray[25] = byte.Parse(profile.GetPropertyValue("DateTimeSettingsSeconds")); //Local time settings
                        byteArray[24] = byte.Parse(profile.GetPropertyValue("DateTimeSettingsMinutes")); //Local time settings
                        byteArray[23] = byte.Parse(profile.GetPropertyValue("DateTimeSettingsHour")); //Local time settings
                        byteArray[22] = byte.Parse(profile.GetPropertyValue("DateTimeSettingsDate")); //Local time settings
                        byteArray[21] = byte.Parse(profile.GetPropertyValue("DateTimeSettingsMonth")); //Local time settings
                        int iYear = int.Parse(profile.GetPropertyValue("DateTimeSettingsYear")); //Local time settings
                        byte[] bTemparr = BitConverter.GetBytes(iYear);
                        byteArray[19] = bTemparr[0];
                        byteArray[20] = bTemparr[1];
                    }
                    catch
                    {
                        // If anything in the date block fails, this loop zeroes offsets 20 through
                        // 24, and the rest of the payload is still built.
                        for (int i = 1; i <= 5; i++)
                        {
                            byteArray[i + 19] = 0;
                        }
                    }
                }
                #endregion
                #region DayLightSavings
                if (enumNodeType == NodeType.FNM225A)
                {
                    try
                    {
                        // Byte 26 is 1 when the flag reads "YES" in any letter case, and 0
                        // otherwise. The four rule bytes are written only when the flag is
                        // enabled, so a disabled profile sends zeros there. A missing property or
                        // an unparsable value ends this block silently and keeps whatever was
                        // already written.
                        byteArray[26] = profile.GetPropertyValue("DayLightSavingsEnable").ToUpper().Equals("YES") ? byte.Parse("1") : byte.Parse("0");
                        if (profile.GetPropertyValue("DayLightSavingsEnable").ToUpper().Equals("YES"))
                        {
                            byteArray[30] = byte.Parse(profile.GetPropertyValue("DayLightSavingsEndWeek")); //DayLight Savings Time Setting
                            byteArray[29] = byte.Parse(profile.GetPropertyValue("DayLightSavingsStartWeek")); //DayLight Savings Time Setting
                            byteArray[28] = byte.Parse(profile.GetPropertyValue("DayLightSavingsEndMonth")); //DayLight Savings Time Setting
                            byteArray[27] = byte.Parse(profile.GetPropertyValue("DayLightSavingsStartMonth")); //DayLight Savings Time Setting
                        }
                    }
                    catch { }
                }
                #endregion
                #region Panel Type
                if (enumNodeType == NodeType.FNM225A)
                {
                    // Panel type is always sent as zero, although retrieval still reads offset 31
                    // into PanelType.
                    byteArray[31] = 0; // Reset this byte due to Nano6 panel issue.
                }
                #endregion

                // Channel bytes are written only when the band text is non-empty and produced a
                // frequency list.
                if (enumNodeType == NodeType.FNM225A)
                {
                    if (strFreqBand != null && strFreqBand != string.Empty)
                    {
                        int currentByte = 33; // We will start filling up channel list at 33rd location
                        if (lstFrequency != null)
                        {
                            // Byte 32 gives the number of channels that follow. A 36-channel list
                            // is sent as 36 − 10 = 26, which matches what selectFrequencyValues
                            // keeps, and a 26-channel list is sent as 26. Any other count leaves
                            // the byte at zero.
                            if (lstFrequency.Count == 36)
                            {
                                byteArray[32] = (byte)(lstFrequency.Count - 10); // Need to send 26 channel alone hence reducing 10 i.e Channel list count
                            }
                            else if (lstFrequency.Count == 26)
                            {
                                byteArray[32] = (byte)lstFrequency.Count;
                            }
                            int i = 0;
                            // The list is trimmed in place before the loop below writes it from
                            // offset 33. If more than 26 entries remain, the loop runs past the
                            // buffer and throws into the outer catch.
                            selectFrequencyValues(ref lstFrequency); //Selecting 26 channel alone for FNM 225
                            foreach (RegionConfiguration.Frequency sFreq in lstFrequency)
                            {
                                // The text before ';' in each entry becomes one byte through
                                // convertChannelToByte, which yields 0 for text it cannot parse.
                                byteArray[currentByte++] = convertChannelToByte(lstFrequency[i++].ToString());
                            }
                        }
                    }
                }

                #endregion ParsingEnd
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strMethodName, ex.Message, enmExceptionType.USER_MESSAGE, "");
            }
            return byteArray;
        }
        
        /// <summary>
        /// Trims a region's channel list in place. When the list has one entry per flag in
        /// PreCommPlugin.bChannelList, channels flagged false are removed first; the walk goes
        /// backward so that removals do not shift indices not yet visited. If exactly 36 entries
        /// remain, ten fixed positions are then dropped, leaving 26. It returns 0, or -1 if an
        /// index operation throws.
        /// </summary>
        private static int selectFrequencyValues(ref List<RegionConfiguration.Frequency> lstFrequency)
        {
            try
            {
                // The site survey's flags stand by channel position, so they apply to a list of
                // all the region's channels; the channels it found unusable are dropped.
                if (lstFrequency.Count == PreCommPlugin.bChannelList.Count)
                {
                    for (int h = lstFrequency.Count - 1; h >= 0; h--)
                    {
                        if (PreCommPlugin.bChannelList[h] == false)
                        {
                            lstFrequency.RemoveAt(h);
                        }
                    }
                }
                // One-based positions removed from a 36-entry list. Each removal shifts later
                // entries left by one, so a is subtracted: the first step removes index 3, and the
                // second removes index 7 − 1 − 1 = 5, which is the original seventh entry. This
                // continues through the original 34th entry.
                int[] arr = { 4, 7, 10, 13, 16, 21, 25, 28, 31, 34 };
                int j;
                if (lstFrequency.Count == 36)
                {
                    int a = 0;
                    for (j = 0; j < arr.Length; j++)
                    {
                        lstFrequency.RemoveAt(arr[j] - 1 - a++);
                    }
                }
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Works like the two-argument overload, except that the node entity is also the profile,
        /// so the node's own properties are packed into the payload.
        /// </summary>
        public bool SendNodeProfile(Entity wirelessnode)
        {
            bool bResult = false;
            string strstate = string.Empty;
            string strtype = string.Empty;
            string strSerialNo = string.Empty;
            string strMethodName = "SendNodeProfile";
            try
            {
                WirelessNode node = new WirelessNode();
                strstate = wirelessnode.GetPropertyValue("NodeState");
                strtype = wirelessnode.GetPropertyValue("NodeType");
                strSerialNo = wirelessnode.GetPropertyValue("SerialNumber");
                if (strstate == null || strstate == string.Empty ||
                    strtype == null || strtype == string.Empty ||
                    strSerialNo == null || strSerialNo == string.Empty)
                    return false;

                node.State = (NodeState)Enum.Parse(typeof(NodeState), strstate);
                node.Type = (NodeType)Enum.Parse(typeof(NodeType), strtype);
                node.SerialNo = strSerialNo;

                Entity profile = wirelessnode;

                if (!Authenticated(node))
                    return false;

                byte[] payload = PayloadParsingForSendingProfile(profile, node.Type);
                if (payload == null)
                    return false;

                WirelessPacket packet = new WirelessPacket(node, payload);
                packet.MessageType = MessageType.SEND_PROFILE;

                EResult eResult =
                                   m_objCommManager.SendProfile(packet, 300, 150, 0);
                if (eResult == EResult.OK)
                {
                    bResult = true;
                }
                else
                {
                    bResult = false;
                }
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(
                    strFileName, strMethodName, ex.Message, enmExceptionType.USER_MESSAGE, "");
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Passes the flag to the comm manager's physical layer. Initialize must have run first.
        /// </summary>
        public void setExitFlag(bool bFlag)
        {
            m_objCommManager.setExitFlagPhLayer(bFlag);
        }

        /// <summary>
        /// Reads a node's profile and writes it into nodeEntity. It applies the same node-field and
        /// authentication checks as SendNodeProfile, checks the payload size, and decodes the
        /// payload at the offsets that PayloadParsingForSendingProfile writes. For FNM225A it also
        /// rebuilds PreCommPlugin.bChannelList from the channels reported. It returns false on a
        /// failed check, a non-OK result or a close request, and exceptions are logged and give
        /// false.
        /// </summary>
        public bool RetreiveNodeProfile(Entity nodeEntity)
        {
            bool bResult = false;
            string strMethodName = "RetreiveNodeProfile";
            try
            {
                string strstate = string.Empty;
                string strtype = string.Empty;
                string strSerialNo = string.Empty;
                RegionConfiguration.CountryType enum_country = new RegionConfiguration.CountryType();
                WirelessNode node = new WirelessNode();
                strstate = nodeEntity.GetPropertyValue("NodeState");
                strtype = nodeEntity.GetPropertyValue("NodeType");
                strSerialNo = nodeEntity.GetPropertyValue("SerialNumber");
                if (strstate == null || strstate == string.Empty ||
                    strtype == null || strtype == string.Empty ||
                    strSerialNo == null || strSerialNo == string.Empty)
                    return false;


                node.State = (NodeState)Enum.Parse(typeof(NodeState), strstate);
                node.Type = (NodeType)Enum.Parse(typeof(NodeType), strtype);
                node.SerialNo = strSerialNo;

                if (!Authenticated(node))
                    return false;

                WirelessPacket packet = new WirelessPacket(node);
                packet.MessageType = MessageType.RETRIEVE_PROFILE;
                //Send Packet
                EResult eResult = m_objCommManager.RetrieveProfile(packet, 300, 150, 0, out m_objPacket);

                // RetrieveProfile fills m_objPacket through its out parameter. A close requested
                // while it ran discards the result here, before anything is written to the entity.
                if (bIsClosedRequested)
                {
                    return false;
                }
                if (eResult == EResult.OK)
                {
                    bool isError = false;
                    if (m_objPacket.Payload == null)
                    {
                        isError = true;
                    }
                    else if (node.Type == NodeType.FNM225A)
                    {
                        // An FNM225A payload must hold the 33 fixed bytes plus exactly the channel
                        // count stated at offset 32; for example, a count of 26 requires 59 bytes.
                        // The Length < 33 test comes first, so offset 32 is never read from a
                        // shorter array.
                        if (m_objPacket.Payload.Length < 33 || m_objPacket.Payload.Length != 33 + m_objPacket.Payload[32])
                        {
                            isError = true;
                        }
                    }
                    else
                    {
                        // Other node types must return exactly the 13 fixed bytes.
                        if (13 != m_objPacket.Payload.Length)
                        {
                            isError = true;
                        }
                    }
                    if (isError)
                    {
                        ToolGlobals.DisplayMessageToUser(PopupMessages.RETRIEVING_ERROR, ToolGlobals.DisplayMessageType.ERROR);
                        return false;
                    }

                    #region Update SecurityKey
                    // This must run while m_objPacket is still set, because GetSecurityKeyString
                    // reads bytes 0–7 of its payload.
                    nodeEntity.SetPropertyValue("SecurityKey", GetSecurityKeyString());
                    #endregion
                    #region Update Network ID
                    // The two bytes go into the low end of a zeroed 4-byte buffer. On a
                    // little-endian host this yields an id in 0–65535, the reverse of the send
                    // side.
                    byte[] bTemparr = new byte[4];
                    bTemparr[0] = m_objPacket.Payload[8];
                    bTemparr[1] = m_objPacket.Payload[9];
                    int iNwID = BitConverter.ToInt32(bTemparr, 0);
                    nodeEntity.SetPropertyValue("NetworkID", iNwID.ToString());
                    #endregion
                    #region Update Country ID
                    // The country is matched by CountryType.Equals against the boxed byte value.
                    // When no entry matches, the default-constructed CountryType from the top of
                    // the method is stored.
                    int iCountryCode = m_objPacket.Payload[10];
                    List<RegionConfiguration.CountryType> lstcountry = PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.lstCountries;
                    foreach (RegionConfiguration.CountryType country in lstcountry)
                    {
                        if (country.Equals((object)iCountryCode))
                        {
                            enum_country = country;
                            break;
                        }
                    }
                    nodeEntity.SetPropertyValue("Country", enum_country.ToString());
                    #endregion
                    #region Update Transmission Power
                    // Stored as decimal text, the form the send side parses back.
                    int iTransPower = Convert.ToInt32(m_objPacket.Payload[11]);
                    nodeEntity.SetPropertyValue("TransmissionPower", iTransPower.ToString());
                    #endregion
                    #region MeshNetworkType
                    //TEM225A profile returns meshnetworktype as reserved, because it is not an mesh device
                    //this will always return correct value.
                    nodeEntity.SetPropertyValue("MeshNetworkType", ToolGlobals.GetMeshNetworkTypeDatabaseStringFromCommByte(m_objPacket.Payload[12]));
                    #endregion

                    // Offsets 13–32 exist only in FNM225A payloads, whose length was already
                    // checked above.
                    if (node.Type == NodeType.FNM225A)
                    {
                        #region PanelType
                        // Both bytes are decoded by ToolGlobals helpers. Offset 31 is read here
                        // even though sending always writes zero there.
                        nodeEntity.SetPropertyValue("FirePanelBrand", ToolGlobals.GetFirePanelBrandDatabaseStringFromCommByte(m_objPacket.Payload[13]));
                        nodeEntity.SetPropertyValue("PanelType", ToolGlobals.GetPanelTypeDatabaseStringFromCommByte(m_objPacket.Payload[31]));
                        #endregion
                        #region DateTimeSettings
                        //Local Time Setting(7 bytes)
                        bTemparr = new byte[8];
                        // The year is rebuilt from offsets 19–20, placed in a zeroed 8-byte buffer
                        // of which ToInt32 reads the first four bytes.
                        bTemparr[0] = m_objPacket.Payload[19];
                        bTemparr[1] = m_objPacket.Payload[20];
                        int iYear = BitConverter.ToInt32(bTemparr, 0);
                        nodeEntity.SetPropertyValue("DateTimeSettingsYear", iYear.ToString());
                        nodeEntity.SetPropertyValue("DateTimeSettingsMonth", m_objPacket.Payload[21].ToString());
                        nodeEntity.SetPropertyValue("DateTimeSettingsDate", m_objPacket.Payload[22].ToString());
                        nodeEntity.SetPropertyValue("DateTimeSettingsHour", m_objPacket.Payload[23].ToString());
                        nodeEntity.SetPropertyValue("DateTimeSettingsMinutes", m_objPacket.Payload[24].ToString());
                        nodeEntity.SetPropertyValue("DateTimeSettingsSeconds", m_objPacket.Payload[25].ToString());

                        //One byte allocated for DLST Settings
                        nodeEntity.SetPropertyValue("DayLightSavingsEnable", m_objPacket.Payload[26] > 0 ? "YES" : "NO");

                        nodeEntity.SetPropertyValue("DayLightSavingsStartMonth", m_objPacket.Payload[27].ToString());
                        nodeEntity.SetPropertyValue("DayLightSavingsEndMonth", m_objPacket.Payload[28].ToString());
                        nodeEntity.SetPropertyValue("DayLightSavingsStartWeek", m_objPacket.Payload[29].ToString());
                        nodeEntity.SetPropertyValue("DayLightSavingsEndWeek", m_objPacket.Payload[30].ToString());
                        #endregion
                        #region FrequencySettings
                        // The channel count stated by the node was already checked against the
                        // payload length, so offsets 33 through 33 + count − 1 are in range.
                        int bChannelListCount = m_objPacket.Payload[32];
                        List<Honeywell.WirelessTool.WirelessInterfaces.RegionConfiguration.Frequency> lst = PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.lstFrequencies;
                        List<Honeywell.WirelessTool.WirelessInterfaces.RegionConfiguration.Frequency> lstfrequency = new List<Honeywell.WirelessTool.WirelessInterfaces.RegionConfiguration.Frequency>();
                        for (int i = 0; i < bChannelListCount; i++)
                        {
                            byte bData = 0;
                            bData = m_objPacket.Payload[i + 33];
                            int iChannel = Convert.ToInt32(bData);
                            // The text before ';' of each configured frequency is parsed as an int
                            // and compared with the byte. The first match is kept, and a byte with
                            // no match adds nothing.
                            foreach (var frequency in lst)
                            {
                                #region InnerLoop
                                int start = frequency.ToString().IndexOf(";");

                                string freqValue = frequency.ToString().Substring(0, start);
                                int iFreqValue = Convert.ToInt32(freqValue);
                                if (iFreqValue == iChannel)
                                {
                                    lstfrequency.Add(frequency);
                                    break;
                                }
                                #endregion InnerLoop
                            }
                        }

                        //Identifies the no of Channels
                        if (PreCommPlugin.bChannelList.Count == 0)
                        {
                            // The flag list is always replaced here by a new list of 36 false
                            // entries, whichever branch runs.
                            PreCommPlugin.bChannelList = new List<bool>(36);

                            for (int j = 0; j < 36; j++)
                            {
                                PreCommPlugin.bChannelList.Add(false);
                            }
                        }
                        else
                        {
                            PreCommPlugin.bChannelList = new List<bool>(36);
                            for (int j = 0; j < 36; j++)
                            {
                                PreCommPlugin.bChannelList.Add(false);
                            }
                        }
                        // Each matched channel number n sets flag n − 1, so channel numbers must
                        // be 1–36. Any other number throws, and the retrieval logs the error and
                        // returns false. selectFrequencyValues later uses these flags by position.
                        foreach (var frequency in lstfrequency)
                        {
                            int start = frequency.ToString().IndexOf(";");
                            string freqValue = frequency.ToString().Substring(0, start);
                            int iFreqValue = Convert.ToInt32(freqValue);
                            PreCommPlugin.bChannelList[iFreqValue - 1] = true;
                        }
                        // Stores the matched channels back as band text through
                        // RegionConfiguration.Frequency.ToString.
                        nodeEntity.SetPropertyValue("FrequencyBand", RegionConfiguration.Frequency.ToString(lstfrequency));
                        #endregion
                    }
                }
                else
                {
                    return false;
                }
                // The packet is cleared only on success. The early returns above leave it set.
                m_objPacket = null;

                bResult = true;
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(
                    strFileName, strMethodName, ex.Message, enmExceptionType.USER_MESSAGE, "");
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Formats payload bytes 0–7 as two-digit uppercase hex pairs joined by '-', so bytes 0x0A,
        /// 0xFF and so on give "0A-FF-…". The zero-padding is needed because ToString("X") gives a
        /// single digit for values below 16. This is the format that
        /// PayloadParsingForSendingProfile splits back into bytes. A payload shorter than 8 bytes
        /// throws, which the size checks in RetreiveNodeProfile rule out.
        /// </summary>
        private string GetSecurityKeyString()
        {

            int i = 0;
            string strsecuritykey = string.Empty;
            string plDataString = string.Empty;
            plDataString += (m_objPacket.Payload[i++]).ToString("X");

            if (plDataString.Length < 2)
            {
                strsecuritykey += "0" + plDataString + "-";
            }
            else
            {
                strsecuritykey += plDataString + "-";
            }

            plDataString = m_objPacket.Payload[i++].ToString("X");
            if (plDataString.Length < 2)
            {
                strsecuritykey += "0" + plDataString + "-";
            }
            else
            {
                strsecuritykey += plDataString + "-";
            }

            plDataString = (m_objPacket.Payload[i++]).ToString("X");
            if (plDataString.Length < 2)
            {
                strsecuritykey += "0" + plDataString + "-";
            }
            else
            {
                strsecuritykey += plDataString + "-";
            }

            plDataString = (m_objPacket.Payload[i++]).ToString("X");
            if (plDataString.Length < 2)
            {
                strsecuritykey += "0" + plDataString + "-";
            }
            else
            {
                strsecuritykey += plDataString + "-";
            }

            plDataString = (m_objPacket.Payload[i++]).ToString("X");
            if (plDataString.Length < 2)
            {
                strsecuritykey += "0" + plDataString + "-";
            }
            else
            {
                strsecuritykey += plDataString + "-";
            }

            plDataString = (m_objPacket.Payload[i++]).ToString("X");
            if (plDataString.Length < 2)
            {
                strsecuritykey += "0" + plDataString + "-";
            }
            else
            {
                strsecuritykey += plDataString + "-";
            }


            plDataString = (m_objPacket.Payload[i++]).ToString("X");
            if (plDataString.Length < 2)
            {
                strsecuritykey += "0" + plDataString + "-";
            }
            else
            {
                strsecuritykey += plDataString + "-";
            }

            // The last pair has no trailing separator, so the result is always 8 × 2 + 7 = 23
            // characters.
            plDataString = (m_objPacket.Payload[i++]).ToString("X");
            if (plDataString.Length < 2)
            {
                strsecuritykey += "0" + plDataString;
            }
            else
            {
                strsecuritykey += plDataString;
            }
            return strsecuritykey;
        }

        /// <summary>
        /// Scans for nodes and adds them to the node container. The container is cleared first, and
        /// nothing else happens if that fails, as it does before Initialize. A ScanNode view
        /// request performs the scan, and its Parameter must be a List&lt;WirelessNode&gt;. It
        /// returns true only when the request result is OK and a list came back, and an exception
        /// gives false.
        /// </summary>
        public bool ScanNode()
        {
            bool bResult = false;
            try
            {
                bool bClear = ClearEntityCollection();
                if (bClear)
                {
                    bNoDeviceFound = false;
                    ViewRequestEventArgs eventargsScan = new ViewRequestEventArgs(PreCommPlugin.PlugInInstance.ViewType, ViewRequestType.ScanNode);

                    eventargsScan.Result = EResult.NONE;
                    PreCommPlugin.PlugInInstance.RaiseViewRequestEvent(eventargsScan);
                    // A Parameter that is not a List<WirelessNode> becomes null here and is
                    // treated the same as finding no devices.
                    List<WirelessNode> scannedNodes = eventargsScan.Parameter as List<WirelessNode>;

                    // strarrPrevSerialNos holds the serial numbers from the previous scan. With no previous
                    // scan, every node takes the else branch.
                    string[] strarrPrevSerialNos = new string[1];
                    // Built before the new results replace lstWirelessNodeForScan further down.
                    if (lstWirelessNodeForScan != null)
                    {
                        strarrPrevSerialNos = new string[lstWirelessNodeForScan.Count];
                        int j = 0;
                        foreach (WirelessNode prevNode in lstWirelessNodeForScan)
                        {
                            strarrPrevSerialNos[j++] = prevNode.SerialNo;
                        }
                    }
                    if (eventargsScan.Result == EResult.OK && scannedNodes != null)
                    {
                        bResult = true;
                        foreach (WirelessNode node in scannedNodes)
                        {

                            // On a rescan, a node is added only when its serial number matches
                            // none from the previous scan, and k counts the matches. Because the
                            // container was just cleared, nodes seen in both scans are not created
                            // again.
                            if (lstWirelessNodeForScan != null && strarrPrevSerialNos != null)
                            {
                                #region Rescan
                                int k = 0;
                                for (int i = 0; i < strarrPrevSerialNos.Length; i++)
                                {
                                    if (strarrPrevSerialNos[i] == node.SerialNo)
                                    {
                                        k++;
                                    }
                                }
                                if (k == 0)
                                {
                                    // Defaults are applied before the scanned values, so the
                                    // NodeState, NodeType, SerialNumber and SLCAddress from the
                                    // scan take precedence. State and type are stored as integer
                                    // text.
                                    Entity entity1 = m_objIProjectMgr.CreateEntity(projectID, nodesParentID, PreComEntityTypeCode.PreCommNodeCode, true);
                                    if (entity1 != null)
                                    {
                                        if (ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW || ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_CONTINUATION)
                                        {
                                            OverwriteNodeWithDefaultValues(entity1);
                                        }
                                        entity1.SetPropertyValue("NodeState", ((int)node.State).ToString());
                                        entity1.SetPropertyValue("NodeType", ((int)node.Type).ToString());
                                        entity1.SetPropertyValue("SerialNumber", node.SerialNo);
                                        entity1.SetPropertyValue("SLCAddress", node.iSLCAddress.ToString());
                                        m_objIProjectMgr.AddToParent(entity1, m_objnodesEntity);

                                        // Raised once for each added entity, after the entity is
                                        // attached to the container.
                                        m_NodeCollectionChanged(this, new NodeCollectionChangeEventArgs(entity1));
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                // First scan: every returned node is added.
                                Entity entity1 = m_objIProjectMgr.CreateEntity(projectID, nodesParentID, PreComEntityTypeCode.PreCommNodeCode, true);
                                if (entity1 != null)
                                {
                                    if (ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW || ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_CONTINUATION)
                                    {
                                        OverwriteNodeWithDefaultValues(entity1);
                                    }
                                    entity1.SetPropertyValue("NodeState", ((int)node.State).ToString());
                                    entity1.SetPropertyValue("NodeType", ((int)node.Type).ToString());
                                    entity1.SetPropertyValue("SerialNumber", node.SerialNo);
                                    entity1.SetPropertyValue("SLCAddress", node.iSLCAddress.ToString());
                                    m_objIProjectMgr.AddToParent(entity1, m_objnodesEntity);

                                    m_NodeCollectionChanged(this, new NodeCollectionChangeEventArgs(entity1));
                                }
                            }
                        }
                    }

                    // A null list sets bNoDeviceFound and keeps the previous scan's nodes for the
                    // next comparison. Otherwise the stored list is replaced with this scan's
                    // nodes, even when the result was not OK.
                    if (scannedNodes == null)
                    {
                        bNoDeviceFound = true;
                    }
                    else
                    {
                        if (lstWirelessNodeForScan == null)
                        {
                            lstWirelessNodeForScan = new List<WirelessNode>();
                            foreach (WirelessNode node in scannedNodes)
                            {
                                lstWirelessNodeForScan.Add(node);
                            }
                        }
                        else
                        {
                            lstWirelessNodeForScan.Clear();
                            foreach (WirelessNode node in scannedNodes)
                            {
                                lstWirelessNodeForScan.Add(node);
                            }
                        }
                    }
                }
            }
            catch
            {
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Returns ten nodes whose serial numbers run from "0:0" through "9:9", with every other
        /// field at its default.
        /// </summary>
        private List<WirelessNode> GetHardcodedWirelessNodes()
        {
            List<WirelessNode> lstWirelessNode = new List<WirelessNode>();
            for (int i = 0; i < 10; i++)
            {
                WirelessNode node = new WirelessNode();
                node.SerialNo = i.ToString() + ":" + i.ToString();
                lstWirelessNode.Add(node);
            }
            return lstWirelessNode;
        }

        /// <summary>
        /// Writes configured defaults into a node entity: region, country, panel type, fire panel
        /// brand, node capacity, frequency band and the daylight-saving rule. A new security key is
        /// written only in the two basic installation modes. If a setter throws, it logs the error
        /// and returns false, and the properties written before that point stay set.
        /// </summary>
        private bool OverwriteNodeWithDefaultValues(Entity entNode)
        {
            string strMethodName = "OverwriteNodeWithDefaultValues";
            bool bIsNodeSetting = true;
            try
            {
                if (ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW || ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_CONTINUATION)
                {
                    // GenerateHex supplies the key, so a node added or reset in a basic mode gets
                    // a newly generated key.
                    entNode.SetPropertyValue("SecurityKey", ToolGlobals.GenerateHex());
                }
                entNode.SetPropertyValue("Region", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.sRegionInformation);
                entNode.SetPropertyValue("Country", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.sDefaultCountry);
                entNode.SetPropertyValue("PanelType", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.GetDefaultPanelTypedDatabaseValue());
                entNode.SetPropertyValue("FirePanelBrand", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.GetDefaultFirePanelBrandDatabaseValue());
                entNode.SetPropertyValue("NodeCapacity", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.nNumberOfDevices.ToString());

                entNode.SetPropertyValue("FrequencyBand", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.DefaultFrequencies);
                entNode.SetPropertyValue("DayLightSavingsEnable", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.bDayLightSavingsEnabled ? "YES" : "NO");
                entNode.SetPropertyValue("DayLightSavingsStartWeek", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.nDayLightSavingsStartWeek.ToString());
                entNode.SetPropertyValue("DayLightSavingsEndWeek", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.nDayLightSavingsEndWeek.ToString());
                entNode.SetPropertyValue("DayLightSavingsStartMonth", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.nDayLightSavingsStartMonth.ToString());
                entNode.SetPropertyValue("DayLightSavingsEndMonth", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.nDayLightSavingsEndMonth.ToString());

            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(
                    strFileName, strMethodName, ex.Message, enmExceptionType.USER_MESSAGE, "");
                bIsNodeSetting = false;
            }
            return bIsNodeSetting;
        }

        /// <summary>
        /// Empties the node container and swallows any exception. It returns false when Initialize
        /// has not set the container or when Clear throws.
        /// </summary>
        public bool ClearEntityCollection()
        {
            bool bResult = false;
            try
            {
                if (m_objnodesEntity != null)
                {
                    m_objnodesEntity.EntityCollection.Clear();
                    bResult = true;
                }
            }
            catch
            {
            }
            return bResult;
        }

        /// <summary>
        /// Resets a node's hardware. It returns NOT_SUITABLE_NODE when the entity lacks its node
        /// fields or fails Authenticated, and CANNOT_RESET_NODE for any non-OK reset result. On OK,
        /// the entity goes back to the NEW state, defaults are written over its profile, and the
        /// user is told to send a profile again. Exceptions are swallowed and the result reached so
        /// far is returned, which is NONE if no reset was attempted.
        /// </summary>
        public EResult ResetNode(Entity wirelessnode)
        {
            EResult eResult = EResult.NONE;
            string strstate = string.Empty;
            string strtype = string.Empty;
            string strSerialNo = string.Empty;
            try
            {
                WirelessNode node = new WirelessNode();
                strstate = wirelessnode.GetPropertyValue("NodeState");
                strtype = wirelessnode.GetPropertyValue("NodeType");
                strSerialNo = wirelessnode.GetPropertyValue("SerialNumber");
                if (strstate == null || strstate == string.Empty ||
                    strtype == null || strtype == string.Empty ||
                    strSerialNo == null || strSerialNo == string.Empty)
                    return EResult.NOT_SUITABLE_NODE;

                node.State = (NodeState)Enum.Parse(typeof(NodeState), strstate);
                node.Type = (NodeType)Enum.Parse(typeof(NodeType), strtype);
                node.SerialNo = strSerialNo;

                if (!Authenticated(node))
                    return EResult.NOT_SUITABLE_NODE;

                WirelessPacket packet = new WirelessPacket(node);
                packet.MessageType = MessageType.RESET;
                eResult = m_objCommManager.ResetDevice(packet, 300, 150, 0);

                //Hard Reset
                if (eResult == EResult.OK)
                {
                    // The NEW state means the next Authenticated call lets an FNM225A through
                    // without the authentication request.
                    wirelessnode.SetPropertyValue("NodeState", ((int)NodeState.NEW).ToString());
                    wirelessnode.SetPropertyValue("NodeType", ((int)node.Type).ToString());
                    wirelessnode.SetPropertyValue("SerialNumber", node.SerialNo);

                    ToolGlobals.DisplayMessageToUser(PopupMessages.RESET_SO_SEND_PROFILE, ToolGlobals.DisplayMessageType.INFORMATION);

                    //Overwrite node profile with default values
                    OverwriteNodeWithDefaultValues(wirelessnode);
                }
                else
                {
                    return EResult.CANNOT_RESET_NODE;
                }
            }
            catch
            {
            }
            return eResult;
        }

        /// <summary>
        /// Copies region, network id, country, band, security key and panel type from the profile
        /// to the node, skipping any that are null. It then marks ProfileSet and raises
        /// SendCompeleted if a handler is attached. It always returns true.
        /// </summary>
        public bool UpdateNodeInformation(Entity node,Entity currentProfile)
        {
            string strRegion = string.Empty;
            string strNetworkID = string.Empty;
            string strCountry = string.Empty;
            string strFreqBand = string.Empty;
            string strSecurityKey = string.Empty;
            string strPanelType = string.Empty;
            string strProfileSet = "true";

            strRegion = currentProfile.GetPropertyValue("Region");
            if (strRegion != null)
            {
                node.SetPropertyValue("Region", strRegion);
            }

            strNetworkID = currentProfile.GetPropertyValue("NetworkID");
            if (strNetworkID != null)
            {
                node.SetPropertyValue("NetworkID", strNetworkID);
            }

            strCountry = currentProfile.GetPropertyValue("Country");
            if (strCountry != null)
            {
                node.SetPropertyValue("Country", strCountry);
            }

            strFreqBand = currentProfile.GetPropertyValue("FrequencyBand");
            if (strFreqBand != null)
            {
                node.SetPropertyValue("FrequencyBand", strFreqBand);
            }

            strSecurityKey = currentProfile.GetPropertyValue("SecurityKey");
            if (strSecurityKey != null)
            {
                node.SetPropertyValue("SecurityKey", strSecurityKey);
            }

            strPanelType = currentProfile.GetPropertyValue("PanelType");
            if (strPanelType != null)
            {
                node.SetPropertyValue("PanelType", strPanelType);
            }
            node.SetPropertyValue("ProfileSet", strProfileSet);
            // NodeState is written as the enum name here, while ScanNode and ResetNode write
            // integer text. Enum.Parse in the send and retrieve paths accepts either form.
            node.SetPropertyValue("NodeState", NodeState.TESTED.ToString());

            //SendCompleted
            if (m_SendCompleted != null)
            {
                m_SendCompleted(this, new SendProfileCompletedEventArgs(node));
            }
            return true;
        }

        /// <summary>
        /// Raises SendCompeleted directly and returns whether any handler was attached.
        /// </summary>
        public bool SendCompleteEvent(Entity node)
        {
            bool bResult = false;
            if (m_SendCompleted != null)
            {
                m_SendCompleted(this, new SendProfileCompletedEventArgs(node));
                bResult = true;
            }
            return bResult;
        }

 
        /// <summary>
        /// The node container's child collection, or null before Initialize or when the container
        /// has no collection.
        /// </summary>
        public EntityCollection NodeColletion
        {
            get
            {
                if (m_objnodesEntity != null && m_objnodesEntity.EntityCollection != null)
                {
                    return m_objnodesEntity.EntityCollection;
                }
                return null;
            }
        }


        /// <summary>
        /// Forwards the list only when it has at least one entry and the network id is non-empty.
        /// Otherwise the call does nothing.
        /// </summary>
        internal void AddDownloadedNodesList(string[] strarr, string strNetworkID)
        {
            if (strarr != null && strarr.Length > 0 && strNetworkID != null && !strNetworkID.Equals(string.Empty))
            {
                ToolGlobals.AddDownloadedNodesList(strNetworkID, strarr, m_objIProjectMgr, m_objPrjRootEntity, projectID);
            }
        }

        /// <summary>
        /// Reads the list stored under the project root. Before Initialize, the root passed to
        /// ToolGlobals is null.
        /// </summary>
        internal EntityCollection GetDownloadedNodesList()
        {
            return ToolGlobals.GetDownloadedNodesList(m_objPrjRootEntity);
        }
       
    }
}
