using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate;
using Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.BAL;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate;
//using WirelessComm;
namespace Honeywell.WirelessTool.WirelessPlugin
{
    public partial class ScanForm : CustomWindow
    {
        /// <summary>
        /// Changes For UDH Pro: Creating a new Function for filling Data in Payload
        /// </summary>
        private byte[] fillByteForUSBFirmwarePacket(int iPacketCount, byte[] buffer, bool bIslast, bool bIsSecondBlock)
        {
            try
            {
                byte[] payload;
                int iAddress = -1;
                byte[] byteAddress = new byte[4];

                #region Changes For UDH Pro: To Take care of Second Block starting point in case of Upgrade

                if (!bIsSecondBlock)
                {
                    if (!bIslast)
                        iAddress = ISTARTUSBFIRSTBLOCK + ((iPacketCount + 1) * buffer.Length); // We have to START_USB + sth                
                    else
                        iAddress = ISTARTUSBFIRSTBLOCK + ((iPacketCount + 1) * MUPACKETSIZE); // We have to START_USB + sth
                }
                else
                {
                    if (!bIslast)
                        iAddress = ISTARTUSBSECONDBLOCK + ((iPacketCount + 1) * buffer.Length); // We have to START_USB + sth                
                    else
                        iAddress = ISTARTUSBSECONDBLOCK + ((iPacketCount + 1) * MUPACKETSIZE); // We have to START_USB + sth
                }
                #endregion

                byte[] byteAddress1 = UtilitySupport.GetBytesFromHexString(UtilitySupport.DecToHex(iAddress.ToString()));

                if (byteAddress1.Length != 4)
                {
                    int iLength = byteAddress1.Length;

                    byte[] arrAddress1 = new byte[4];

                    int j = 0;
                    for (int i = 0; i < arrAddress1.Length; i++)
                    {
                        if (i < arrAddress1.Length - iLength)
                            arrAddress1[i] = 0;
                        else
                        {
                            arrAddress1[i] = byteAddress1[j];
                            j++;
                        }
                    }
                    byteAddress1 = new byte[arrAddress1.Length];
                    arrAddress1.CopyTo(byteAddress1, 0);
                }
                payload = new byte[buffer.Length + byteAddress1.Length];

                for (int i = 0; i < 4; i++)
                {
                    payload[i] = byteAddress1[i];
                }
                int m = 4;
                int k = 0;
                while (m < payload.Length)
                {
                    payload[m] = buffer[k];

                    m++;
                    k++;
                }
                return payload;
            }
            catch
            {
                return null;
            }
            
        }

        /// <summary>
        /// Changes For UDH Pro: Function to Launch AppCode
        /// </summary>
        private int launchAppCode(WirelessNode wNode)
        {
            try
            {
                WirelessPacket newPacket = new WirelessPacket();
                if (wNode.Type == NodeType.Gateway)
                {
                    newPacket.MessageType = MessageType.BinaryCommand_Gateway;
                }
                else
                {
                    newPacket.MessageType = MessageType.BinaryCommand;
                }
                newPacket.SerialNo = wNode.SerialNo;
                newPacket.NodeType = wNode.Type;

                List<WirelessPacket> Response = new List<WirelessPacket>();
                DiagnosticParsing intUsbParsing = DiagnosticParsing.BinaryCommand;

                EResult eRes = EResult.Fail;

                if (wNode.Type == NodeType.Gateway)
                {
                    eRes = m_objCommMgrLocal.SendPacket(newPacket, 300, 600, 10, out Response, intUsbParsing);
                }
                else
                {
                    eRes = m_objCommMgrLocal.SendPacket(newPacket, 800, 2000, 10, out Response, intUsbParsing);
                }

                if (eRes != EResult.Success)
                {
                    return -3;
                }
                else if (eRes == EResult.Success)
                {
                    if (Response != null && Response.Count > 1 && Response[1].Payload[0] == 1)
                    {
                        return 0;
                    }
                    else if (Response != null && Response.Count == 1 && Response[0].Payload != null)
                    {
                        if (Response[0].Payload[0] == 1)
                        {
                            return -1;
                        }
                        else if (Response[0].Payload.Length == 9 && Response[0].Payload[7] == 1)
                        {
                            return 0;
                        }
                    }
                    else if (Response != null && Response.Count > 0 && Response[0].Payload[0] == 2)
                    {
                        return -1;
                    }
                }
                return -2;

            }
            catch
            {
                return -1;
            }

        }

        /// <summary>
        /// Changes For UDH Pro: Function for Init Request
        /// </summary>
        public int MUDownloadBinaryInitRequest(string strFileNameForFirmware, WirelessNode wNode)
        {
            try
            {
                MUFileInfoHash = new Dictionary<string, int>();
                byte[] byteSegmentNum = GetSegmentNumber(strFileNameForFirmware);

                #region Read All Parameters

                if (!MULoadAddressesAsPerFileFooter(strFileNameForFirmware))
                {
                    return -1;
                }

                int iSegForBlock1 = (int)Math.Ceiling(MUFileInfoHash["NumOfSegmentsForBlock1"] * MUSEGMENTSIZE / (double)MUPACKETSIZE);
                int iSegForBlock2 = (int)Math.Ceiling(MUFileInfoHash["NumOfSegmentsForBlock2"] * MUSEGMENTSIZE / (double)MUPACKETSIZE);
                int iSegForBlock3 = (int)Math.Ceiling(MUFileInfoHash["NumOfSegmentsForBlock3"] * MUSEGMENTSIZE / (double)MUPACKETSIZE);

                int maxSegmentNumber = iSegForBlock1 + iSegForBlock2 + iSegForBlock3;
                MUFileInfoHash.Add("MaxSequenceNum", maxSegmentNumber);
                MUFileInfoHash.Add("SeqNumBlock1", iSegForBlock1);
                MUFileInfoHash.Add("SeqNumBlock2", iSegForBlock2);
                MUFileInfoHash.Add("SeqNumBlock3", iSegForBlock3);

                #endregion

                #region Create And Load Payload

                byte[] payload = new byte[23];

                payload[0] = (byte)(maxSegmentNumber >> 8); // Segment Number High
                payload[1] = (byte)(maxSegmentNumber & 0xff); // Segment Number Low
                payload[2] = byteSegmentNum[1]; // Firmware Length High
                payload[3] = byteSegmentNum[0]; // Firmware length Low
                payload[4] = Convert.ToByte(3); // Block Count

                byte[] byteData = GetConvertedBytes(MUISTARTFIRMWARE, 4);

                if (byteData.Length == 4)
                {
                    payload[5] = byteData[0]; //Start Address of Block 1 High
                    payload[6] = byteData[1]; //Start Address of Block 1
                    payload[7] = byteData[2]; //Start Address of Block 1 Low
                    payload[8] = byteData[3]; //Start Address of Block 1 Extended
                }                
                
                payload[9] = (byte)(MUFileInfoHash["NumOfSegmentsForBlock1"] >> 8);
                payload[10] = (byte)(MUFileInfoHash["NumOfSegmentsForBlock1"] & 0xff);

                byteData = GetConvertedBytes(MUISTARTSECONDBLOCKFORSEND, 4);

                if (byteData.Length == 4)
                {
                    payload[11] = byteData[0]; //Start Address of Block 2 High
                    payload[12] = byteData[1]; //Start Address of Block 2
                    payload[13] = byteData[2]; //Start Address of Block 2 Low
                    payload[14] = byteData[3]; //Start Address of Block 2 Extended
                }

                payload[15] = (byte)(MUFileInfoHash["NumOfSegmentsForBlock2"] >> 8);
                payload[16] = (byte)(MUFileInfoHash["NumOfSegmentsForBlock2"] & 0xff);

                byteData = GetConvertedBytes(MUISTARTFOOTERBLOCKFORSEND, 4);

                if (byteData.Length == 4)
                {
                    payload[17] = byteData[0]; //Start Address of Block 3 High
                    payload[18] = byteData[1]; //Start Address of Block 3
                    payload[19] = byteData[2]; //Start Address of Block 3 Low
                    payload[20] = byteData[3]; //Start Address of Block 3 Extended
                }

                payload[21] = Convert.ToByte(0);
                payload[22] = Convert.ToByte(1);

                #endregion

                WirelessPacket newPacket = new WirelessPacket();

                DiagnosticParsing intUsbParsing = DiagnosticParsing.MU_InitICommand;

                newPacket.MessageType = MessageType.MU_InitCommand;
                newPacket.SerialNo = wNode.SerialNo;
                newPacket.NodeType = wNode.Type;
                newPacket.Payload = payload;

                List<WirelessPacket> Response = new List<WirelessPacket>();

                EResult eRes = EResult.Fail;
                eRes = m_objCommMgrLocal.SendPacket(newPacket, 800, 2000, 10, out Response, intUsbParsing);

                if (eRes != EResult.Success)
                {
                    return -3;
                }
                else if (eRes == EResult.Success)
                {
                    if (Response != null && Response.Count > 1 && Response[1].Payload[0] == 1)
                    {
                        return 0;
                    }
                    else if (Response != null && Response.Count == 1 && Response[0].Payload != null)
                    {
                        if (Response[0].Payload[0] == 1)
                        {
                            return -1;
                        }
                        else if (Response[0].Payload.Length == 9 && Response[0].Payload[7] == 1)
                        {
                            return 0;
                        }
                        else if (Response[0].Payload.Length == 9 && Response[0].Payload[7] == 2) //Open Mesh
                        {
                            return 0;
                        }
                    }
                    else if (Response != null && Response.Count > 0 && Response[0].Payload[0] == 2)
                    {
                        return -1;
                    }
                }
                return -2;
            }
            catch
            {
                return -1;
            }
        }

        #region MU Supporting Functions

        /// <summary>
        /// Get Segment Number From File
        /// </summary>
        private byte[] GetSegmentNumber(string strFileNameForFirmware)
        {
            byte[] byteSeg = new byte[2];

            try
            {
                byte[] buffer = new byte[MUSEGMENTSIZE];

                int iNumOfSegmentsForBlock1 = (int)Math.Ceiling(MUIENDFIRMWARE / (double)MUSEGMENTSIZE);
                MUFileInfoHash.Add("NumOfSegmentsForBlock1", iNumOfSegmentsForBlock1);

                int iNumOfSegmentsForBlock2 = 0;
                using (FileStream objInsystemFile = new FileStream(strFileNameForFirmware, FileMode.Open, FileAccess.Read))
                {
                    objInsystemFile.Position = MUISTARTSECONDBLOCK;
                    while (true)
                    {
                        if (objInsystemFile.Read(buffer, 0, MUSEGMENTSIZE) > 0 && MUisSegmentAvailable(buffer))
                        {
                            iNumOfSegmentsForBlock2++;
                        }
                        else
                            break;
                    }

                    objInsystemFile.Seek(-2, SeekOrigin.End);
                    objInsystemFile.Read(byteSeg, 0, 2);//get the file size
                    MUFileInfoHash.Add("NumOfSegmentsForBlock2", iNumOfSegmentsForBlock2);
                    MUFileInfoHash.Add("NumOfSegmentsForBlock3", 1);
                }
                return byteSeg;
            }
            catch (Exception)
            {
                throw new Exception("Not a Valid Firmware File");
            }
        }

        /// <summary>
        /// To Find the Segment Availability
        /// </summary>
        private bool MUisSegmentAvailable(byte[] bBytes)
        {
            try
            {
                if (bBytes == null)
                {
                    return false;
                }
                else
                {
                    if (bBytes.Length == MUSEGMENTSIZE)
                    {
                        for (int j = 0; j < MUSEGMENTSIZE; j++)
                        {
                            if (bBytes[j] != 0xff)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Get Converted Bytes from Decimal
        /// </summary>
        private byte[] GetConvertedBytes(int value, int NumOfBytes)
        {
            byte[] bBytes = UtilitySupport.GetBytesFromHexString(UtilitySupport.DecToHex(value.ToString()));

            if (bBytes.Length != NumOfBytes)
            {
                int iLength = bBytes.Length;

                int newLength = NumOfBytes - bBytes.Length;
                byte[] arrbytes = new byte[NumOfBytes];

                int j = 0;
                for (int i = 0; i < arrbytes.Length; i++)
                {
                    if (i < newLength)
                        arrbytes[i] = 0;
                    else
                    {
                        arrbytes[i] = bBytes[j];
                        j++;
                    }
                }
                bBytes = new byte[arrbytes.Length];
                // For MSB Byte First
                arrbytes.CopyTo(bBytes, 0);
            }

            return bBytes;
        }
        #endregion

        /// <summary>
        /// MU Start Request 
        /// </summary>
        private int MUStartRequest(WirelessNode wNode)
        {
            try
            {
                WirelessPacket newPacket = new WirelessPacket();
                newPacket.MessageType = MessageType.MU_StartRequestCommand;
                newPacket.SerialNo = wNode.SerialNo;
                newPacket.NodeType = wNode.Type;

                List<WirelessPacket> Response = new List<WirelessPacket>();
                DiagnosticParsing intUsbParsing = DiagnosticParsing.MU_StartRequest;

                EResult eRes = EResult.Fail;
                eRes = m_objCommMgrLocal.SendPacket(newPacket, 800, 2000, 10, out Response, intUsbParsing);

                if (eRes != EResult.Success)
                {
                    return -3;
                }
                else if (eRes == EResult.Success)
                {
                    if (Response != null && Response.Count > 1 && Response[1].Payload[0] == 1)
                    {
                        return 0;
                    }
                    else if (Response != null && Response.Count == 1 && Response[0].Payload != null)
                    {
                        if (Response[0].Payload[0] == 1)
                        {
                            return -1;
                        }
                        else if (Response[0].Payload.Length == 9 && Response[0].Payload[7] == 1)
                        {
                            return 0;
                        }
                    }
                    else if (Response != null && Response.Count > 0 && Response[0].Payload[0] == 2)
                    {
                        return -1;
                    }
                }
                return -2;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Send Binary to Gateway
        /// </summary>
        private int MUSendBinaryToGateway(WirelessNode wNode, string strFileNameForFirmware)
        {
            try
            {
                WirelessPacket newPacket = new WirelessPacket();
                newPacket.MessageType = MessageType.MUFirmwareTransfer;
                newPacket.SerialNo = wNode.SerialNo;
                newPacket.NodeType = wNode.Type;

                List<WirelessPacket> Response = new List<WirelessPacket>();
                DiagnosticParsing intUsbParsing = DiagnosticParsing.MUFirmwareTransfer;
                byte[] bBytes = new byte[MUPACKETSIZE + 2];
                byte[] payload = new byte[MUPACKETSIZE + 2];

                dtFirstPacket = System.DateTime.Now;
                
                int block1SegCnt = MUFileInfoHash["NumOfSegmentsForBlock1"];
                int block2SegCnt = MUFileInfoHash["NumOfSegmentsForBlock2"];
                int maxSeg = MUFileInfoHash["MaxSequenceNum"];

                #region Send Payload

                int block1TotalSegs = MUFileInfoHash["SeqNumBlock1"];

                int block2TotalSegs = MUFileInfoHash["SeqNumBlock2"];

                int block3TotalSegs = MUFileInfoHash["SeqNumBlock3"];

                int[] SegCounts = new int[] { block1TotalSegs, block2TotalSegs, block3TotalSegs };

                int i_count = 0;
                using (FileStream objFileStForFirmwareUp = new FileStream(strFileNameForFirmware, FileMode.Open, FileAccess.Read))
                {
                    int icommTimeoutcnt = 0;
                    int ipolltimeoutcnt = 0;
                    bool bpktSame = false;
                    long lBlockEndAddress = 0;

                    for (int j = 0; j < SegCounts.Length; j++)
                    {
                        if (j == 0)
                        {
                            objFileStForFirmwareUp.Seek(0, SeekOrigin.Begin);
                            lBlockEndAddress = MUILASTADDRFIRSTBLOCK - MUIAddressOFFSET;
                        }
                        else if (j == 1)
                        {
                            objFileStForFirmwareUp.Seek(MUISTARTSECONDBLOCK, SeekOrigin.Begin);
                            lBlockEndAddress = MUILASTADDRSECONDBLOCK - MUIAddressOFFSET;
                        }
                        else if (j == 2)
                        {
                            MUISTARTFOOTERBLOCK = int.Parse(objFileStForFirmwareUp.Length.ToString()) - MUSEGMENTSIZE;
                            objFileStForFirmwareUp.Seek(MUISTARTFOOTERBLOCK, SeekOrigin.Begin);
                            lBlockEndAddress = objFileStForFirmwareUp.Length;
                        }

                    for (long i = 1; i <= SegCounts[j]; i++) //For Normal Packets
                    {
                        if (!bpktSame)
                        {
                            i_count++;
                            objFileStForFirmwareUp.Seek(0, SeekOrigin.Current); //Position of Filestream object
                            int iBytes = 0;
                            if (i == SegCounts[j])
                            {
                                #region IF PACKET LENGTH IS LESS THAN 48 BYTES

                                long l_GetDiffAddress = lBlockEndAddress - objFileStForFirmwareUp.Position + 1;
                                if (j == 2)
                                {
                                    l_GetDiffAddress = l_GetDiffAddress - 1;
                                }

                                iBytes = objFileStForFirmwareUp.Read(bBytes, 0, Convert.ToInt16(l_GetDiffAddress));
                                #endregion
                            }
                            else
                            {
                                iBytes = objFileStForFirmwareUp.Read(bBytes, 0, MUPACKETSIZE);
                            }

                            payload = new byte[iBytes + 2];

                            #region Appending Byte I_Count to the Payload Packet

                            payload[0] = Convert.ToByte(i_count >> 8);
                            payload[1] = Convert.ToByte(i_count & 0xff);

                            for (int m = 2; m < iBytes + 2; m++)
                            {
                                payload[m] = bBytes[m - 2];
                            }

                            #endregion
                            newPacket.Payload = payload;

                            #region Changes For Spirit Vested

                            if (wNode != null)
                            {
                                if (wNode.Type == NodeType.WirelessDeviceTerminal || wNode.Type == NodeType.Host_WirelessDeviceTerminal)
                                {
                                    if (!string.IsNullOrEmpty(wNode.strSoftwareVersion) && wNode.strSoftwareVersion != ToolGlobals.strNA && new Version(wNode.strSoftwareVersion).CompareTo(ToolGlobals.verFirmwareVersion_4_0) >= 0)
                                    {

                                        bool isProfileExists = false;
                                        List<byte> AESKey = new List<byte>();
                                        string strKeyString = objSysConfigManager.GetAESKeyIfProfileExists(wNode.SerialNo, out isProfileExists);

                                        if (strKeyString != string.Empty)
                                        {

                                            for (int key = 0; key < strKeyString.Length; key += 2)
                                            {
                                                AESKey.Add(Convert.ToByte(strKeyString.Substring(key, 2), 16));
                                            }
                                        }

                                        if (isProfileExists)
                                        {
                                            if (AESKey != null && AESKey.Count > 0)
                                            {
                                                List<byte> payloadList = new List<byte>();
                                                for (int index = 0; index < 2; index++)
                                                {
                                                    payloadList.Add(newPacket.Payload[index]);
                                                }
                                                List<byte> encryptedPayload = new List<byte>();
                                                for (int index = 2; index < newPacket.Payload.Count(); index++)
                                                {
                                                    encryptedPayload.Add(newPacket.Payload[index]);
                                                }
                                                encryptedPayload = BytesEncryptionDecryption.EncryptBytes(encryptedPayload.ToArray(), AESKey.ToArray()).ToList();
                                                payloadList.AddRange(encryptedPayload);
                                                newPacket.Payload = payloadList.ToArray();
                                            }
                                            else
                                            {
                                                MessageBox.Show(strCreateProfileMessage, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                return -1;
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show(strImportProfileMessage, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return -1;
                                        }
                                    }
                                }
                            }

                            #endregion
                        }

                        bpktSame = false;
                        EResult eSendRes = m_objCommMgrLocal.SendPacket(newPacket, 30, 8000, 10, out Response, intUsbParsing);
                        if (eSendRes != EResult.Communication_Failure)
                        {
                            if (Response != null && Response.Count > 1 && Response[1].Payload != null && Response[1].Payload.Length != 0 && Response != null && Response.Count > 1 && Response[1].Payload[0] == 1)
                            {
                                ipolltimeoutcnt = 0;
                                icommTimeoutcnt = 0;
                            }
                            else if (Response != null && Response.Count > 1 && Response[1].Payload == null)//if CRC returns 0 the timeout
                            {
                                if (ipolltimeoutcnt++ > 5)
                                {
                                    return -100;//some issue at the gateway side
                                }
                                bpktSame = true;//send the same packet again
                                i--;
                            }
                            else if (Response == null || Response != null && Response.Count > 1 && Response[1].Payload[0] == 0)
                            {
                                if (ipolltimeoutcnt++ > 5)
                                {
                                    return -100;//some issue at the gateway side
                                }
                                bpktSame = true;//send the same packet again
                                i--;
                            }
                            else if (Response != null && Response.Count == 1 && Response[0].Payload != null && Response[0].Payload[0] == 1)
                            {
                                if (icommTimeoutcnt++ > 5)
                                {
                                    return -100;//some issue at the gateway side
                                }
                                bpktSame = true;//send the same packet again
                                i--;
                            }
                            else if (Response != null && Response.Count > 0 && Response[0].Payload != null && Response[0].Payload[0] == 2)
                            {
                                if (icommTimeoutcnt++ > 5)
                                {
                                    return -100;//some issue at the gateway side
                                }
                                bpktSame = true;//send the same packet again
                                i--;
                            }
                            else if (eSendRes != EResult.Success)
                            {
                                if (icommTimeoutcnt++ > 5)
                                {
                                    return -100;//some issue at the gateway side
                                }
                                bpktSame = true;//send the same packet again
                                i--;
                            }
                        }
                        else
                        {
                            return -1;
                        }

                        #endregion
                    }
                    }
                    return 0;
                }
            }
            catch (Exception ex)
            {
                
                System.Windows.Forms.MessageBox.Show("Error -> " + ex.Message, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }

        /// <summary>
        /// MU Analysis Command
        /// </summary>
        public int MUAnalysisCommand(WirelessNode wNode, out List<FirmwareBinaryAnalysisModelClass> objFirmwareBinaryAnalysisCollection, string UpdatingVersion)
        {
            WirelessPlugin.Log("mufirmwareupgrade", "mufirmwareupgrade", new Exception(), ToolFramework.enmExceptionType.Error, "MU Analysis");
            objFirmwareBinaryAnalysisCollection = new List<FirmwareBinaryAnalysisModelClass>();
            
            if (m_objCommMgrLocal.OpenPort() == EResult.Success)
            {
                
                bool fnRetVal = true;
                FirmwareBinaryAnalysisCollection.Clear();
                WirelessPacket newPacket = new WirelessPacket();
                newPacket.MessageType = MessageType.MUNetworkTopology;
                newPacket.SerialNo = wNode.SerialNo;
                newPacket.NodeType = NodeType.Host_WirelessDeviceTerminal;

                List<WirelessPacket> Response = new List<WirelessPacket>();
                DiagnosticParsing intUsbParsing = DiagnosticParsing.MUNetworkTopology;

                if (m_objCommMgrLocal.SendPacket(newPacket, 600, 100, 3, out Response, intUsbParsing) == EResult.Success &&
                    Response != null && Response.Count > 2)
                {
                    fnRetVal = ValidateBinaryAnalysis(Response);
                    WirelessPlugin.objDiagnosticPlugin.GenerateNetworkTopologyResponsePayloadIndices(DiagnosticsGlobal.enumMeshNetworkType);
                    WirelessPlugin.objDiagnosticPlugin.ExtractNetworkProperties(Response[1].Payload);

                    if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology == null)
                        WirelessPlugin.objDiagnosticPlugin.DefineTopologyTable(out WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology);

                    WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Clear();
                    for (int i = 2; i < Response.Count; i++)
                    {
                        #region Printing Parsed Repsponse
                        try
                        {                                
                            if (Response[i] != null && Response[i].Payload != null)
                            {
                                byte[] bytearr = new byte[2];

                                #region To Check Hex Format
                                string GatewaySN = Response[1].Payload[1].ToString("X2") + " " + Response[1].Payload[2].ToString("X2");
                                #endregion

                                string strSLCFirmWareMajorMinor = "";
                                //To Get SLC Firmware Major Minor
                                if (!string.IsNullOrEmpty(wNode.strSLCFirmwareVersion))
                                {
                                    Version verSLCFirmware = new Version(wNode.strSLCFirmwareVersion);
                                    if (verSLCFirmware.CompareTo(new Version("3.0")) >= 0)
                                    {
                                        #region To Get SLC Firmware Version
                                        strSLCFirmWareMajorMinor = verSLCFirmware.Major.ToString() + "." + verSLCFirmware.Minor.ToString();
                                        #endregion
                                    }
                                }

                                WirelessPlugin.objDiagnosticPlugin.AddNetworkTopologyResult(Response[i].Payload,
                                                                                        GatewaySN,
                                                                                        UpdatingVersion,
                                                                                        strSLCFirmWareMajorMinor);
                            }
                        }
                        catch (Exception ex)
                        {
#if DEBUG
                            System.Diagnostics.Trace.WriteLine(ex.Message);
#endif
                        }

                        #endregion
                    }

                    WirelessPlugin.objDiagnosticPlugin.UpdateSerialNumbers();

                    try
                    {
                        WirelessPlugin.objDiagnosticPlugin.DrawEntitiesForNetworkTopologyCommand(true);
                    }
                    catch (Exception ex)
                    {
                        WirelessPlugin.Log("Diagnostic_Presentation.cs", "DrawEntitiesForNetworkTopologyCommand", ex, ToolFramework.enmExceptionType.Error, ex.StackTrace);
                    }
                    
                    if (fnRetVal && Response != null && Response.Count > 2)
                    {                                
                        for (int i = 2; i < Response.Count; i++)
                        {
                            #region Printing Parsed Repsponse
                            try
                            {
                                if (Response[i] != null && Response[i].Payload != null)
                                {
                                    AddFirmwareBinaryAnalysisResult(Response[i].Payload);
                                }
                            }
                            catch (Exception ex)
                            {
#if DEBUG
                                System.Diagnostics.Trace.WriteLine(ex.Message);
#endif
                            }

                            #endregion
                        }

                        foreach (FirmwareBinaryAnalysisModelClass obj in FirmwareBinaryAnalysisCollection)
                        {
                            UpdateParentDeviceInformation(obj);
                        }
                    }
                    objFirmwareBinaryAnalysisCollection = FirmwareBinaryAnalysisCollection;

                    if (objFirmwareBinaryAnalysisCollection.Count > 0)
                        return 1;
                    else
                        return -1;
                }
                else
                {
                    return -1;
                }
            }
            else
                return -1;
        }

        public void MUSetWinhostObj(ref OverTheMeshUpdateWinformHost ObjHost)
        {
            OvertheMeshWinhost = ObjHost;
        }
    }
}
