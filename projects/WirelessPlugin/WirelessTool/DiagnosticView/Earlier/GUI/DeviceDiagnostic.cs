/*
 * Shows a small fixed dialog that queries one wireless device for its diagnostic record as soon as
 * it appears, and parses the reply into a DeviceDiagnosticManager left in a public field for the
 * caller. OnShown presses Start itself, and StartRetrieve launches a background thread that opens
 * the port, sends the query through the ICommManager, decodes the second response packet byte by
 * byte and closes the port. The worker reaches the controls only through Invoke, by way of
 * DisplayMessageToUser and AfterRetrieve, which resets the controls and sets DialogResult. The
 * Stop button on the UI thread and that final step share two values: the bCancal flag and
 * m_dlgResult.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView.Business;
using System.Threading;
using System.Text;
using PopupMessages = Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED;
namespace Honeywell.WirelessTool.DiagnosticView.Presentation
{
    public partial class DeviceDiagnostic : Form
    {
        #region Instance Variables
        const int I_SERIALNUMBER_LENGTH = 8;
        /// <summary>
        /// Number of debug bytes appended to DeviceDebugInformation, the last block of the payload.
        /// </summary>
        const int I_DEBUGLENGTH = 30;
        /// <summary>
        /// Used here as the byte count of the retransmission counter, which is read from payload
        /// offsets 8 and 9.
        /// </summary>
        const int I_FIRMWAREBYTES = 2;
        /// <summary>
        /// Neighbor slots and neighbor RSSI values are each read as exactly this many bytes,
        /// whatever neighbor count the device reports.
        /// </summary>
        const int maxSlotForNeighbor = 8;
        const string strRetrievingDeviceAttributes = "Retrieving Device Attributes";
        const string str2 = "";
        const string strGood = "Good";
        const string strBad = "Bad";
        /// <summary>
        /// Sentinel returned by the conversion helpers; byteArrayToDecBattery compares against it
        /// to fall back to hex text.
        /// </summary>
        const string strOverflow = "Overflow";
        /// <summary>
        /// Size of both battery arrays; fillDeviceBatteryValue indexes entries 0 to 3, so it needs
        /// at least four.
        /// </summary>
        const int IBattreyCount = 4;
        /// <summary>
        /// Result handed to DialogResult on Close or when retrieval ends; it starts as
        /// DialogResult.None and becomes OK only after a full parse.
        /// </summary>
        private DialogResult m_dlgResult;
        /// <summary>
        /// Node the query packet is built from; the two-argument constructor replaces this default
        /// instance.
        /// </summary>
        private WirelessNode m_DeviceNode = new WirelessNode();
        /// <summary>
        /// Null until a retrieval parses a reply; fillDeviceAttributes assigns a new instance
        /// through ref before parsing, so after a parse failure it holds a partly filled object.
        /// </summary>
        public  DeviceDiagnosticManager m_DeviceDiagnocticManager = null;
        /// <summary>
        /// Set by Stop on the UI thread; AfterRetrieve then reports Cancel whatever the worker
        /// produced.
        /// </summary>
        private bool bCancal = false;
        /// <summary>
        /// Set only by the two-argument constructor; StartRetrieve and RetrieveDeviceAttributes
        /// both call through it.
        /// </summary>
        private ICommManager m_objICommManager = null;


        #endregion

        #region Constructor
        /// <summary>
        /// Leaves m_objICommManager null and m_DeviceNode as a blank node.
        /// </summary>
        public DeviceDiagnostic()
        {
            InitializeComponent();
       }

        #region btnStart_Click
        /// <summary>
        /// The Tag, not the Text, picks the mode: "Start" begins a retrieval and turns the button
        /// into Stop, while "Stop" restores the idle look and marks the run cancelled. Any
        /// exception in either path is swallowed by the empty catch.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                // detect the tag of the start button and change its values
                if (btnStart.Tag.ToString().Equals("Start"))
                {
                    btnStart.Tag = "Stop";
                    btnStart.Text = "Stop";

                    label1.Text = strRetrievingDeviceAttributes;
                    // Cleared before the worker starts so that AfterRetrieve uses m_dlgResult
                    // rather than forcing Cancel.
                    bCancal = false;
                    StartRetrieve();
                }
                else if (btnStart.Tag.ToString().Equals("Stop"))
                {
                    // set the form properties
                    progressBar1.Style = ProgressBarStyle.Continuous;
                    progressBar1.Value = progressBar1.Minimum;

                    label1.Text = string.Empty;
                    this.btnClose.Enabled = true;
                    this.btnStart.Tag = "Start";
                    this.btnStart.Text = "Start";
                    // With Start disabled, no second retrieval can be launched from this button
                    // while the first worker may still be running.
                    this.btnStart.Enabled = false;
                    this.m_dlgResult = DialogResult.Cancel;
                    // Only the flag is set; the worker thread keeps running and the port stays
                    // open until RetrieveDeviceAttributes closes it, after which AfterRetrieve
                    // sees the flag and sets DialogResult to Cancel.
                    bCancal = true;
                    this.Refresh();
                }
            } catch { }
        }
        #endregion

        #region btnClose_Click
        private void btnClose_Click(object sender, EventArgs e)
        {

            // Applies the stored result: OK after a successful parse, Cancel after Stop or a port
            // error, None if neither happened.
            this.DialogResult = m_dlgResult;
            this.Close();
        }
        #endregion

        #endregion


        #region Construction Definitions
        public DeviceDiagnostic(ICommManager mgr, Honeywell.WirelessTool.WirelessInterfaces.WirelessNode m_DeviceNodeConstruction)
        {
            InitializeComponent();

            m_objICommManager = mgr;
            // Both handlers below have empty bodies, so errors and data events raised by the
            // manager are ignored; results come back through SendPacket instead.
            m_objICommManager.CommErrorOccured += new CommErrorEventHandler(CommManager_CommErrorOccured);
            m_objICommManager.DataReceived += new DataReceivedEventHandler(CommManager_DataReceived);
            label1.Text = string.Empty;
            m_DeviceNode = m_DeviceNodeConstruction;
            System.Windows.Forms.Application.EnableVisualStyles();
        }
        #endregion

        #region CommManager_DataReceived
        void CommManager_DataReceived(object sender, DataReceivedEventArgs e)
        {

        }
        #endregion

        #region CommManager_CommunicationErrorOccured
        void CommManager_CommErrorOccured(object sender, CommErrorEventArgs e)
        {

        }
        #endregion

        #region StartRetrieve
        /// <summary>
        /// Runs on the UI thread and is reached only from the Start path of btnStart_Click.
        /// </summary>
        private void StartRetrieve()
        {
            #region Parameter Intialization
            // Set ProgressBar style            
            this.progressBar1.Style = ProgressBarStyle.Marquee;

            // enable button
            this.btnStart.Enabled = true;
            // Close stays disabled until AfterRetrieve re-enables it, while Start stays enabled to
            // act as the Stop button.
            this.btnClose.Enabled = false;
            #endregion

            #region Create Thread
            // A background thread does not keep the process alive; it copies the UI thread's
            // cultures so that formatting and any localized text match the form.
            new Thread(() =>
            {
                // When opening fails, RetrieveDeviceAttributes is skipped, and with it the
                // ClosePort call in its finally block.
                if (m_objICommManager.OpenPort() == EResult.SUCCESS)
                {
                    // call to read device attributes
                    RetrieveDeviceAttributes();
                    // The return value of RetrieveDeviceAttributes is ignored; the outcome reaches
                    // the form only through m_dlgResult and m_DeviceDiagnocticManager.
                    AfterRetrieve();
                }
                else
                {
                    DisplayMessageToUser(PopupMessages.PORT_ERROR, DisplayMessageType.ERROR);
                    // Written on the worker thread and read by AfterRetrieve on the UI thread once
                    // Invoke runs it.
                    this.m_dlgResult = DialogResult.Cancel;
                    AfterRetrieve();
                }
            })
            { CurrentCulture = Thread.CurrentThread.CurrentCulture, CurrentUICulture = Thread.CurrentThread.CurrentUICulture, IsBackground = true }.Start();
            #endregion
        }
        #endregion

        #region DisplayMessageToUser
      
        /// <summary>
        /// Callable from any thread: off the UI thread it re-enters itself through Invoke, which
        /// blocks the worker until the user dismisses the box. On that path it returns None rather
        /// than the button pressed; every caller here ignores the return.
        /// </summary>
        private DialogResult DisplayMessageToUser(string strMessageToBeDisplayed, DisplayMessageType displayMessageType)
        {
            DialogResult dlResult = System.Windows.Forms.DialogResult.None;
            if (this.InvokeRequired)
            {
                DisplayMessageToUserCallBack callBack = new DisplayMessageToUserCallBack(DisplayMessageToUser);
                this.Invoke(callBack, new object[] { strMessageToBeDisplayed, displayMessageType });
            }
            else
            {
                string caption = PopupMessages.MESH_WIRELESS;
                // for warning messages
                if (displayMessageType == DisplayMessageType.WARNING)
                {
                    // Each box is parented to the plugin's current window handle through
                    // WindowWrapper, not to this form.
                    dlResult = MessageBox.Show(new WindowWrapper(DiagnosticPlugin.GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // for error messages
                else if (displayMessageType == DisplayMessageType.ERROR)
                {
                    dlResult = MessageBox.Show(new WindowWrapper(DiagnosticPlugin.GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // for confation message
                else if (displayMessageType == DisplayMessageType.CONFIRMATION)
                {
                    // Only CONFIRMATION offers Yes and No; every other type shows a single OK.
                    dlResult = MessageBox.Show(new WindowWrapper(DiagnosticPlugin.GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
                // for information message
                else if (displayMessageType == DisplayMessageType.INFORMATION)
                {
                    dlResult = MessageBox.Show(new WindowWrapper(DiagnosticPlugin.GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            // Stays None if the type matches no branch.
            return dlResult;
        }
        #endregion

        #region Code for Retrieving Device Attributes

        #region RetrieveDeviceAttributes
        /// <summary>
        /// Sends one diagnostic query for m_DeviceNode on the worker thread and fills
        /// m_DeviceDiagnocticManager from the reply; it expects the port to be open already. It
        /// returns 0 after success and also after a reported send failure, and -1 after a parse
        /// failure or after an exception whose message it showed.
        /// </summary>
        internal int RetrieveDeviceAttributes()
        {
            bool bCommError = false;
            int nResult = -1;
            try
            {
                DiagnosticParsing enumDiagnosticParsing = DiagnosticParsing.GET_DEVICE_DIAGNOSTIC_INFORMATION;
                WirelessPacket Packet = new WirelessPacket(m_DeviceNode);

                Packet.MessageType = Honeywell.WirelessTool.WirelessInterfaces.MessageType.GET_DIAGNOSTIC_QUERY;
                List<WirelessPacket> lstResponses = new List<WirelessPacket>();

                // The list created above is replaced by the out argument; the parsing mode travels
                // with the packet.
                EResult enumErrorResult = m_objICommManager.SendPacket(Packet, 1200, 50, 3, out lstResponses, enumDiagnosticParsing);
                // Only element 1 is decoded, so at least two packets are needed; a single response
                // counts as failure.
                if (enumErrorResult == EResult.SUCCESS && lstResponses != null && lstResponses.Count > 1)
                {
                    int iCnt = lstResponses.Count - 2;
                    
                    // Passing the field by ref lets the method replace the public manager
                    // directly.
                    nResult = fillDeviceAttributes(lstResponses, ref m_DeviceDiagnocticManager);
                    // Leaves m_dlgResult unchanged and shows no message; the finally block still
                    // closes the port.
                    if (nResult == -1) return nResult;
                    // The node type is copied from the request packet, not from the response.
                    m_DeviceDiagnocticManager.NodeType = Packet.NodeType;
                    m_dlgResult = DialogResult.OK;
                }
                else
                {
                    DisplayMessageToUser(PopupMessages.PORT_ERROR, DisplayMessageType.ERROR);
                    // Records that the message was shown, so the catch block does not show a
                    // second one.
                    bCommError = true;
                    m_dlgResult = DialogResult.Cancel;
                }
                return 0;

            }
            catch
            {
                // Check whether already error message is shown
                if (!bCommError)
                {
                    DisplayMessageToUser(PopupMessages.PORT_ERROR, DisplayMessageType.ERROR);
                    return -1;
                }
            }
            finally
            {
                // Runs on every exit, including the early return above, so the port opened in
                // StartRetrieve is closed once per attempt.
                m_objICommManager.ClosePort();
            }
            // Reached only when an exception occurs after bCommError was set; it returns 0 without
            // another message.
            return 0;
        }
        #endregion
        #region HexToDec
        /// <summary>
        /// Parses hex text into an unsigned 32-bit value and returns its decimal text; for example,
        /// "1f4" gives "500". Values beyond uint range return "Overflow", and text that is not hex
        /// throws FormatException to the caller.
        /// </summary>
        string HexToDec(string strHex)
        {
            UInt32 uiDec = 0;

            try
            {
                uiDec = Convert.ToUInt32(strHex, 16);
            }
            catch (System.OverflowException)
            {
                return strOverflow; // Overflow;
            }
            return uiDec.ToString();
        }
        #endregion

        #region DecToHex
        /// <summary>
        /// Parses decimal text and returns lowercase hex padded to at least two digits; for
        /// example, "5" gives "05" and "500" gives "1f4". Overflow returns "Overflow".
        /// </summary>
        string DecToHex(string strDecimal)
        {
            UInt32 uiDec = 0;
            try
            {
                uiDec = Convert.ToUInt32(strDecimal);
            }
            catch (System.OverflowException)
            {
                return strOverflow; // Overflow
            }
            return string.Format("{0:x2}", uiDec);
        }
        #endregion

        #region byteArrayToDec
        /// <summary>
        /// Treats the first two bytes as a little-endian 16-bit value: byte 1 and then byte 0 are
        /// rendered as two-digit hex and joined, then converted to decimal. For example, {0xF4,
        /// 0x01} gives "01f4" and then "500". Any exception, such as an array shorter than two
        /// bytes, yields "Overflow".
        /// </summary>
        string byteArrayToDecBattery(byte[] bArray)
        {
            try
            {
                StringBuilder strBuilder = new StringBuilder();
                for (int i = 1; i > -1; i--)
                {
                    strBuilder.Append(DecToHex(bArray[i].ToString()));
                }

                string strVal = strBuilder.ToString();
                string strDec = HexToDec(strVal);
                // Falls back to the joined hex text if the decimal conversion overflowed.
                if (strDec.Equals(strOverflow)) // Overflow
                {
                    return strVal;
                }
                return strDec;
            }
            catch (System.Exception)
            {
                return strOverflow; // Overflow
            }
        }

        /// <summary>
        /// Joins each byte's decimal text without padding, then parses the joined string as hex.
        /// For example, {0x01, 0x2C} gives "1" + "44" = "144", which is read as 0x144 and returned
        /// as "324". Any exception returns "Overflow".
        /// </summary>
        string byteArrayToDec(byte[] bArray)
        {
            try
            {
                StringBuilder strBuilder = new StringBuilder();
                for (int i = 0; i < bArray.Length; i++)
                {
                    strBuilder.Append(bArray[i].ToString());
                }
                string strVal = strBuilder.ToString();
                strVal = HexToDec(strVal);
                return strVal;

            }
            catch (System.Exception)
            {
                return strOverflow; // Overflow
            }
        }
        #endregion



        #region fillDeviceAttributes
        /// <summary>
        /// Decodes the payload of lstResponse[1] at fixed offsets: 0 battery status, 1 battery
        /// life, 2 fault bits, 3 checksum status, 4 and 5 CRC fail counts, 6 firmware, 8 and 9
        /// retransmissions, 10 neighbor count, 11 to 18 neighbor slots, 19 to 26 neighbor RSSI, 27
        /// to 56 debug bytes. A payload shorter than 57 bytes, or any other exception, returns -1
        /// and keeps the fields set up to that point.
        /// </summary>
        int fillDeviceAttributes(List<WirelessPacket> lstResponse, ref Honeywell.WirelessTool.DiagnosticView.Business.DeviceDiagnosticManager m_Devicemanger)
        {
            try
            {
               
                // This assignment writes the caller's field at once, so a later failure leaves
                // this partly filled instance in place.
                m_Devicemanger = new DeviceDiagnosticManager();
                int iCurrentOffset = 0;
                int iStartOffset = iCurrentOffset;
                int bParam = -1;
                // The serial number comes from the packet itself, not from the payload.
                m_Devicemanger.DeviceSerialNumber  = lstResponse[1].SerialNo;
                
                m_Devicemanger.DeviceBattery = new DeviceBatteryValues[IBattreyCount];
                m_Devicemanger.DeviceBatteryValues = new BatteryValues[IBattreyCount];
                // Every array entry receives a new object, so no entry is null.
                for (int k = 0; k < IBattreyCount; k++)
                {
                    m_Devicemanger.DeviceBattery[k] = new DeviceBatteryValues();
                    m_Devicemanger.DeviceBattery[k] = new DeviceBatteryValues();
                    m_Devicemanger.DeviceBatteryValues[k] = new BatteryValues();
                }
                // Only the value 1 means Good; any other byte, including 0, gives Bad.
                bParam = Convert.ToInt32(lstResponse[1].Payload[iCurrentOffset]);
                // Battery Status
                if (bParam == 1)
                {
                    m_Devicemanger.DeviceBattreyCondition = strGood;
                }
                else
                {
                    m_Devicemanger.DeviceBattreyCondition = strBad;
                }
                iCurrentOffset++;

                // Patient Battery Life (in months)
                bParam = Convert.ToInt32(lstResponse[1].Payload[iCurrentOffset++]);
                m_Devicemanger.BatteryLife = bParam;

                // Device Fault Status Value
                bParam = fillDeviceFaults(lstResponse[1].Payload[iCurrentOffset++], ref m_Devicemanger);

                // Check Sum Status
                m_Devicemanger.CheckSumStatus = Convert.ToInt32(lstResponse[1].Payload[iCurrentOffset]);
                iCurrentOffset++;

                // ActiveCRC Fail Status
                m_Devicemanger.ActiveCRCFailCount = Convert.ToInt32(lstResponse[1].Payload[iCurrentOffset]);
                iCurrentOffset++;

                // NetworkCRC Faile Status
                m_Devicemanger.NetworkCRCFailCount = Convert.ToInt32(lstResponse[1].Payload[iCurrentOffset]);
                iCurrentOffset++;

                // Firmware Minor/Major version
                m_Devicemanger.DeviceFirmwareVersion = Convert.ToInt32(lstResponse[1].Payload[iCurrentOffset++]).ToString();
                // The read above takes offset 6 and this extra step skips offset 7, so the
                // retransmission bytes start at offset 8.
                iCurrentOffset++;

                //// Initailize the 2 bytes for RetrasmittionCount
                byte[] bRetranscmissionByte = new byte[I_FIRMWAREBYTES];
                for (int j = 0; j < I_FIRMWAREBYTES; j++)
                {
                    bRetranscmissionByte[j] = lstResponse[1].Payload[iCurrentOffset++];
                }
                // Bytes 0x01 and 0x2C give 324 here, as traced in byteArrayToDec; an "Overflow"
                // result would make Convert.ToInt32 throw, and the method would return -1.
                string strBytes = byteArrayToDec(bRetranscmissionByte);
                m_Devicemanger.RetransmissionCount = Convert.ToInt32(strBytes);

                // Number of Neighbor
                m_Devicemanger.NumnberOfNeighbor = Convert.ToInt32(lstResponse[1].Payload[iCurrentOffset]);
                iCurrentOffset++;

                // The reported neighbor count does not limit the loops below: all eight slot and
                // RSSI bytes are always appended as decimal text to the lists of the new manager.
                int  i = 0;
                
                // fill the slot number of the neighbor
                for (i = 0; i < maxSlotForNeighbor; i++)
                {
                    m_Devicemanger.DeviceNeighborSlotNumber.Add(lstResponse[1].Payload[iCurrentOffset++].ToString());
                }

                // fill the RSSI value of the neighbor
                for (i = 0; i < maxSlotForNeighbor; i++)
                {
                    m_Devicemanger.DeviceNeighborRSSIMAP.Add(lstResponse[1].Payload[iCurrentOffset++].ToString());
                }
                // Appends the decimal text of each byte with no separator, so bytes 1 and 23 give
                // "123", the same text as 12 and 3.
                for (i = 0; i < I_DEBUGLENGTH; i++)
                {
                    m_Devicemanger.DeviceDebugInformation += lstResponse[1].Payload[iCurrentOffset++].ToString();
                }
                // The offset is now 57, the minimum payload length this layout needs.
                return 0;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }
        #endregion



        #region fillSlotAllocationStatus
        int fillSlotAllocationStatus(byte bSlotStatus, ref DeviceDiagnosticManager m_deviceAttributeForBattery)
        {
            try
            {
                // Bit 0x80 decides DeviceSlotAllocated; for example, 0x90 gives true and 0x10
                // gives false.
                int bValue = Convert.ToInt32(bSlotStatus);
                // Device Slot Allocation status
                if ((bValue & 0x80) > 0)
                {
                    m_deviceAttributeForBattery.SlotAllocationInfo.DeviceSlotAllocated = true;
                }
                else
                {
                    m_deviceAttributeForBattery.SlotAllocationInfo.DeviceSlotAllocated = false;
                }

                // Device Time Synchornization
                if ((bValue & 0x40) > 0)
                {
                    m_deviceAttributeForBattery.SlotAllocationInfo.DeviceTimeSyncAckStatus = false;
                }
                else
                {
                    m_deviceAttributeForBattery.SlotAllocationInfo.DeviceTimeSyncAckStatus = false;
                }

                // RSSI gather status
                if ((bValue & 0x20) > 0)
                {
                    m_deviceAttributeForBattery.SlotAllocationInfo.DeviceRSSIGatherStatus = false;
                }
                else
                {
                    m_deviceAttributeForBattery.SlotAllocationInfo.DeviceRSSIGatherStatus = false;
                }

                // Slot Allocation request status
                if ((bValue & 0x10) > 0)
                {
                    m_deviceAttributeForBattery.SlotAllocationInfo.DeviceSlotAllocationRequestStatus = false;
                }
                else
                {
                    m_deviceAttributeForBattery.SlotAllocationInfo.DeviceSlotAllocationRequestStatus = false;
                }

                return 0;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }
        #endregion

        #region fillDeviceBatteryValue
        /// <summary>
        /// Maps one status byte onto the four DeviceBattery entries, which must already exist, as
        /// fillDeviceAttributes creates them; a missing entry throws and returns -1. Bits 0x08,
        /// 0x04 and 0x02 set the removal flags of entries 0, 1 and 2, and bits 0x80, 0x40, 0x20 and
        /// 0x10 set the low flags of entries 0, 1, 2 and 3. For example, 0x28 sets entry 0 removal
        /// and entry 2 low.
        /// </summary>
        int fillDeviceBatteryValue(byte bBattrey, ref DeviceDiagnosticManager m_deviceAttributeForBattery)
        {
            try
            {
                int bValue = Convert.ToInt32(bBattrey);
                if ((bValue & 0x01) > 0)
                {
                    // Main Battery Indication 
                    m_deviceAttributeForBattery.DeviceBattery[3].DeviceBatteryLowIndication = true;
                }
                else
                {
                    m_deviceAttributeForBattery.DeviceBattery[3].DeviceBatteryLowIndication = false;
                }

                if ((bValue & 0x02) > 0)
                {
                    // Back Up Battery 4 Indication 
                    m_deviceAttributeForBattery.DeviceBattery[2].DeviceBatteryRemovalIndication = true;
                }
                else
                {
                    m_deviceAttributeForBattery.DeviceBattery[2].DeviceBatteryRemovalIndication = false;
                }

                if ((bValue & 0x04) > 0)
                {
                    // Back Up Battery 3 Indication
                    m_deviceAttributeForBattery.DeviceBattery[1].DeviceBatteryRemovalIndication = true;
                }
                else
                {
                    m_deviceAttributeForBattery.DeviceBattery[1].DeviceBatteryRemovalIndication = false;
                }

                if ((bValue & 0x08) > 0)
                {
                    // Back Up Battery 2 Indication 
                    m_deviceAttributeForBattery.DeviceBattery[0].DeviceBatteryRemovalIndication = true;
                }
                else
                {
                    m_deviceAttributeForBattery.DeviceBattery[0].DeviceBatteryRemovalIndication = false;
                }

                if ((bValue & 0x10) > 0)
                {
                    // Back Up Battery 4 Low Indication
                    m_deviceAttributeForBattery.DeviceBattery[3].DeviceBatteryLowIndication = true;
                }
                else
                {
                    m_deviceAttributeForBattery.DeviceBattery[3].DeviceBatteryLowIndication = false;
                }
                if ((bValue & 0x20) > 0)
                {
                    // Back Up Battery 3 Low Indication                
                    m_deviceAttributeForBattery.DeviceBattery[2].DeviceBatteryLowIndication = true;
                }
                else
                {
                    m_deviceAttributeForBattery.DeviceBattery[2].DeviceBatteryLowIndication = false;
                }

                if ((bValue & 0x40) > 0)
                {
                    // Back Up Battery 2 Low Indication
                    m_deviceAttributeForBattery.DeviceBattery[1].DeviceBatteryLowIndication = true;
                }
                else
                {
                    m_deviceAttributeForBattery.DeviceBattery[1].DeviceBatteryLowIndication = false;
                }

                if ((bValue & 0x80) > 0)
                {
                    // Back Up Battery 1 Low Indication 
                    m_deviceAttributeForBattery.DeviceBattery[0].DeviceBatteryLowIndication = true;
                }
                else
                {
                    m_deviceAttributeForBattery.DeviceBattery[0].DeviceBatteryLowIndication = false;
                }

                return 0;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }
        #endregion

        #region fillDeviceFaults
        /// <summary>
        /// Sets fault flags from one byte: 0x80 tamper, 0x40 radio failure, 0x08 head removal. The
        /// ESS flags are read from the code in the low three bits.
        /// </summary>
        int fillDeviceFaults(byte bBattrey, ref DeviceDiagnosticManager m_deviceAttributeForBattery)
        {
            try
            {
                // Bits 0x04, 0x02 and 0x01 are read as one three-bit code, so at most one ESS flag
                // ends up true: 4 detector fault, 1 trouble bit, 3 trouble base, 2 query trouble
                // bit, 5 communication loss, and 0, 6 and 7 set none. For example, 0x8B sets
                // tamper and head removal, and its code 3 sets trouble base. Bits 0x20 and 0x10
                // are not read.
                int bValue = Convert.ToInt32(bBattrey);
                // Tamper Fault
                if ((bValue & 0x80) > 0)
                {
                    m_deviceAttributeForBattery.DeviceTamperFault = true;
                }
                else
                {
                    m_deviceAttributeForBattery.DeviceTamperFault = false;
                }

                // Radio Failure Fault
                if ((bValue & 0x40) > 0)
                {
                    m_deviceAttributeForBattery.DeviceRadioFailFault = true;
                }
                else
                {
                    m_deviceAttributeForBattery.DeviceRadioFailFault = false;
                }

                // Detector Head Remvoal 
                if ((bValue & 0x08) > 0)
                {
                    m_deviceAttributeForBattery.DetectorHeadRemoval = true;
                }
                else
                {
                    m_deviceAttributeForBattery.DetectorHeadRemoval = false;
                }

                // ESS Detector Fault
                if ((bValue & 0x04) > 0 && ((bValue & 0x02) == 0) && ((bValue & 0x01) == 0))
                {
                    m_deviceAttributeForBattery.ESSDetectorFault = true;
                }
                else
                {
                    m_deviceAttributeForBattery.ESSDetectorFault = false;
                }

                // ESS Trouble Bit Fault
                if (((bValue & 0x04) == 0) && ((bValue & 0x02) == 0) && ((bValue & 0x01) > 0))
                {
                    m_deviceAttributeForBattery.ESSTroubleBitFault = true;
                }
                else
                {
                    m_deviceAttributeForBattery.ESSTroubleBitFault = false;
                }

                // ESS Trouble Base Fault
                if (((bValue & 0x04) == 0) && ((bValue & 0x02) > 0) && ((bValue & 0x01) > 0))
                {
                    m_deviceAttributeForBattery.ESSTroubleBaseFault = true;
                }
                else
                {
                    m_deviceAttributeForBattery.ESSTroubleBaseFault = false;
                }

                // ESS Query Trouble Bit Fault
                if (((bValue & 0x04) == 0) && ((bValue & 0x02) > 0) && ((bValue & 0x01) == 0))
                {
                    m_deviceAttributeForBattery.ESSQueryTroubleBitFault = true;
                }
                else
                {
                    m_deviceAttributeForBattery.ESSQueryTroubleBitFault = false;
                }

                // ESS Communication Loss Fault
                if (((bValue & 0x04) > 0) && ((bValue & 0x02) == 0) && ((bValue & 0x01) > 0))
                {
                    m_deviceAttributeForBattery.ESSCommunicationLossFault = true;
                }
                else
                {
                    m_deviceAttributeForBattery.ESSCommunicationLossFault = false;
                }

                // fillDeviceAttributes stores this result in bParam and does not check it.
                return 0;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }
        #endregion

        #region AfterRetrieve
        /// <summary>
        /// Runs the end-of-retrieval step on the UI thread; from the worker it re-enters through
        /// Invoke, and the worker waits for it. It resets the progress bar and buttons, then sets
        /// DialogResult. On a modal form any value other than None closes it, so after a parse
        /// failure, with m_dlgResult still None, the dialog stays open with Close enabled.
        /// </summary>
        private void AfterRetrieve()
        {
            if (this.InvokeRequired)
            {
                AfterRetrieveCallBack callBack = new AfterRetrieveCallBack(AfterRetrieve);
                this.Invoke(callBack);
            }
            else
            {
                progressBar1.Style = ProgressBarStyle.Continuous;
                progressBar1.Value = progressBar1.Minimum;
                this.btnClose.Enabled = true;
                this.btnStart.Enabled = false;
            label1.Text = "";
            if (!bCancal)
            {
                this.DialogResult = this.m_dlgResult;
            }
            else
            {
                // After Stop, Cancel wins even if the query succeeded and filled the manager.
                this.DialogResult = DialogResult.Cancel;
            }
            }
        }
        #endregion

        #endregion

        #region protected methods

        #region OnShown Method
        /// <summary>
        /// Retrieval starts by itself when the form first appears: Start is disabled, Refresh
        /// paints the form, and the click handler then finds the "Start" tag set in
        /// InitializeComponent and calls StartRetrieve, which enables the button again as Stop.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            btnStart.Enabled = false;
            this.Refresh();
            btnStart_Click(this, e);
        }
        #endregion
        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region Delegate methods for showing operations on Control
        /// <summary>
        /// Matches DisplayMessageToUser so that Invoke can run it on the UI thread.
        /// </summary>
        private delegate DialogResult DisplayMessageToUserCallBack(string strMessageToBeDisplayed, DisplayMessageType displayMessageType);
        /// <summary>
        /// Matches AfterRetrieve for the same Invoke re-entry.
        /// </summary>
        private delegate void AfterRetrieveCallBack();
        #endregion

        // enumeration for displaying the message type
        private enum DisplayMessageType { ERROR, WARNING, CONFIRMATION, INFORMATION }
    }
}
