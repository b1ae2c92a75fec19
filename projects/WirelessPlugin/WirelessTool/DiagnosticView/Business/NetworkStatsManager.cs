/*
 * Parses binary statistics replies from a wireless node into NetworkStatisticsData objects and
 * stores or reloads them through the project's entity tree. RetrieveNetworkStats requests one
 * reply and passes its second packet to fillNetworkStatData. That method reads, with one running
 * offset, a header, a 1536-byte multiple-gateway block, a mesh-to-mesh block for version 3.0 and
 * later, and then per-device records. The header's second time stamp is kept in
 * tSpanForGatewayInstallation so the block parsers called afterwards can place their own stamps
 * against it. getSavedStatistics rebuilds a payload from '~'-separated text, while insertStatsData
 * and fetchStatsData save and read whole collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms.DataVisualization.Charting;

using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;

using ToolFramework;
//using WirelessComm;
using Honeywell.WirelessTool.WirelessInterfaces;
using System.Globalization;
using System.Windows;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.CustomControls;


namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    /// <summary>
    /// The only instance field is tSpanForGatewayInstallation. fillNetworkStatData writes it and
    /// its two block parsers read it, so two packets parsed at once on one instance would let one
    /// call's value reach the other call's sub-parsers. Everything else works on the objects passed
    /// in or on plugin-wide statics such as the selected node and the project manager.
    /// </summary>
    public class NetworkStatsManager
    {
        #region constants
        private const int I_SERIALNUMBER_BYTES = 4;
        private const int I_TWO_BYTES_DATA = 2;
        private const int I_FOUR_BYTES_DATA = 4;
        private const int I_NEIGHBORS = 8;
        /// <summary>
        /// Number of neighbour slots in the RSSI reply read by fillNetworkStatData2. It sizes both
        /// the 50 neighbour SLC bytes in the header and the 50 RSSI bytes in each device record, so
        /// changing it shifts every later offset.
        /// </summary>
        private const int I_NEIGHBORSNEW = 50;
        private const int I_NUMBER_BATTERY = 4;
        private const int I_NUMBER_BATTERY_AV = 4;
        private const int I_DATE_BYTES = 7;
        /// <summary>
        /// Length of the multiple-gateway block that fillNetworkStatData always steps over and
        /// copies, even when the payload ends first. The offset constants below are positions
        /// inside this block, not inside the packet.
        /// </summary>
        private const int I_MULTIPLE_GATEWAY_BYTES = 1536;
        /// <summary>
        /// A 3.0-style device record is chosen only when payload index iCounter plus this value
        /// exists, meaning at least 40 bytes remain; the record itself reads 56 bytes.
        /// </summary>
        private const int I_ABOVE_VERSION3_BYTES = 39;
        /// <summary>
        /// Count of trailing reserved bytes that close the mesh-to-mesh block; they are copied into
        /// bArrayMesh2MeshReserved and not decoded.
        /// </summary>
        private const int I_MESH2MESH_RESERVED_BYTES = 20;
        /// <summary>
        /// Start of the 7-byte master time stamp inside the multiple-gateway block, which covers
        /// indexes 19 through 25.
        /// </summary>
        private const int I_MGW_TIME = 19;
        /// <summary>
        /// Start of the master's 4-byte network ID inside the block, indexes 26 through 29.
        /// </summary>
        private const int I_MASTER_MGWNWID = 26;
        /// <summary>
        /// Index of the sync-map byte; only its lowest bit is decoded, into the synchronization
        /// status.
        /// </summary>
        private const int I_MASTER_SYNCMAP = 50;
        /// <summary>
        /// Index of the neighbour count byte inside the block. RetrieveNetworkStats also casts this
        /// same value to MessageType for its request.
        /// </summary>
        private const int I_NUMBER_NEIGHBOUR = 66;
        /// <summary>
        /// Index of the master fault-code byte, of which bits 3, 2 and 1 are decoded. The byte
        /// after it, at index 68, holds further flags and has no named constant.
        /// </summary>
        private const int I_MASTER_FAULTCODE = 67;
        /// <summary>
        /// Start of the first neighbour's 4-byte network ID; neighbour i's ID starts I_BLOCK_LENGTH
        /// times i bytes later.
        /// </summary>
        private const int I_FIRST_NEIGHBOUR_NWID = 77;
        /// <summary>
        /// Index of the first neighbour's flag byte, which sits seven bytes before that neighbour's
        /// network ID; neighbour i's flag byte is I_BLOCK_LENGTH times i bytes later.
        /// </summary>
        private const int I_FIRST_NEIGHBOUR_FSSHEED = 70;
        /// <summary>
        /// Stride between neighbour blocks. With 35, the second neighbour's flag byte is at 105 and
        /// its ID at 112 to 115.
        /// </summary>
        private const int I_BLOCK_LENGTH = 35;
        /// <summary>
        /// Entity property name whose '~'-separated decimal text convertEntityIntoWirelessPacket
        /// turns back into a payload.
        /// </summary>
        private const string strBRISARIAStorage = "StatsData";
        /// <summary>
        /// Shown when bit 0 of the master sync-map byte is clear; strSyncComplete is used when it
        /// is set.
        /// </summary>
        private const string strSyncPending = "Sync Pending";
        private const string strSyncComplete = "Sync complete";
        /// <summary>
        /// Byte width of every network ID read from the multiple-gateway block.
        /// </summary>
        private const int I_NWID_LENGTH = 4;

        #endregion


        /// <summary>
        /// Time from the fixed reference date to the second header time stamp of the last packet
        /// parsed by fillNetworkStatData. fillNetworkStatsMultipleGateways and
        /// fillNetworkStatDataMesh2Mesh subtract their own stamp's elapsed time from it. Their
        /// times are therefore measured against the current packet only when fillNetworkStatData
        /// has set it earlier in the same call.
        /// </summary>
        TimeSpan tSpanForGatewayInstallation;

        /// <summary>
        /// Decodes the 1536-byte multiple-gateway block into nStatsData.lstMGWSTATS. Entry 0 is the
        /// master and entries 1 onward are its neighbours, in block order. Offsets are fixed
        /// positions inside bArrayData, so the caller must pass the block itself, starting at its
        /// first byte. Any exception, such as a neighbour count that points past the end, ends
        /// decoding silently and leaves the entries added so far.
        /// </summary>
        private void fillNetworkStatsMultipleGateways(ref NetworkStatisticsData nStatsData, byte[] bArrayData)
        {
            try
            {
                // Clearing first keeps index 0 for the master and stops a reused
                // NetworkStatisticsData from keeping neighbours from an earlier packet.
                nStatsData.lstMGWSTATS.Clear();
                MGWSTATS objGWMaster = new MGWSTATS();
                // The master entry is added before any field is read, so even an immediate failure
                // leaves one default entry at index 0.
                nStatsData.lstMGWSTATS.Add(objGWMaster);

                //Total packet length is 1536 bytes, and data starts from 20 byte (considering 0 based index)

                int iCounter = I_MGW_TIME;

                // The stamp buffer must be exactly 7 bytes, because getGatewayInstallationTime
                // indexes from the end of the array.
                byte[] bArrDateTimeData = new byte[7];

                for (int i = 0; i < 7; i++)
                {
                    bArrDateTimeData[i] = bArrayData[iCounter++];
                }

                // Elapsed time from the reference date to the master stamp. A stamp that cannot be
                // decoded gives a zero TimeSpan rather than an exception.
                TimeSpan gatewayTimeForInstallation = getGatewayInstallationTime(bArrDateTimeData);

                // The difference is how far the master stamp lies before the header's second
                // stamp. For example, if the master stamp is 30 minutes earlier, the stored master
                // time becomes the current time minus 30 minutes.
                gatewayTimeForInstallation = tSpanForGatewayInstallation - gatewayTimeForInstallation;
                nStatsData.lstMGWSTATS[0].MGWstatsDateTime = DateTime.Now - gatewayTimeForInstallation;


                //Master MGW TimeStamp is available from 19 byte

                //Network ID is available at 26th byte

                //SyncMAp byte is at 50th byte

                //Neigbhbor Devices is available at 66 byte

                //Fault code is at 67th byte

                //first Neightbhor Device's NWID is at 77th byte


                iCounter = I_MASTER_MGWNWID; //26

                // The date buffer variable is reused for the 4-byte network ID.
                bArrDateTimeData = new byte[I_NWID_LENGTH];
                for (int i = 0; i < I_NWID_LENGTH; i++)
                {
                    bArrDateTimeData[i] = bArrayData[iCounter++];
                }
                uint uiNwID = 0;

                // BitConverter uses the machine's byte order, which is little-endian on x86 and
                // x64. There the byte at index 26 is least significant, so bytes 01 00 00 00 give
                // the ID "1".
                uiNwID = BitConverter.ToUInt32(bArrDateTimeData, 0);
                nStatsData.lstMGWSTATS[0].masterNetworkID = uiNwID.ToString();

                iCounter = I_MASTER_SYNCMAP; //50
                // The byte is turned into a binary string and left-padded with zeros to eight
                // characters, so character 0 is bit 7 and character 7 is bit 0. The same idiom is
                // used for every flag byte in this file.
                string strBinaryValue = UtilitySupport.DecimalToBase(bArrayData[iCounter], 2);
                string strZeros = string.Empty;
                strZeros = string.Empty;
                if (strBinaryValue.Length < 8)
                {
                    strZeros = string.Empty;
                    for (int i = 0; i < 8 - strBinaryValue.Length; i++)
                    {
                        strZeros = strZeros + "0";
                    }
                    strBinaryValue = strZeros + strBinaryValue;
                }

                // Only character 7, bit 0, is read. A sync-map byte of 0x01 gives "Sync complete",
                // while 0x02 gives "Sync Pending" because its bit 0 is clear.
                if (strBinaryValue != null && strBinaryValue.Length == 8)
                {
                    if (strBinaryValue[7] == '0')
                    {
                        nStatsData.lstMGWSTATS[0].synchronizationStatus = strSyncPending;
                    }
                    else
                    {
                        nStatsData.lstMGWSTATS[0].synchronizationStatus = strSyncComplete;
                    }
                }

                // In the fault-code byte, characters 4, 5 and 6 are bits 3, 2 and 1. For 0x0A,
                // binary 00001010, circularHopFault and neighbor_3 become true and
                // linear_Hop_GREATER_255 false. Bits 7 to 4 and bit 0 are ignored.
                iCounter = I_MASTER_FAULTCODE; //67
                strBinaryValue = UtilitySupport.DecimalToBase(bArrayData[iCounter], 2);
                strZeros = string.Empty;
                if (strBinaryValue.Length < 8)
                {
                    strZeros = string.Empty;
                    for (int i = 0; i < 8 - strBinaryValue.Length; i++)
                    {
                        strZeros = strZeros + "0";
                    }
                    strBinaryValue = strZeros + strBinaryValue;
                }

                if (strBinaryValue != null && strBinaryValue.Length == 8)
                {
                    if (strBinaryValue[4].Equals('0'))
                    {
                        nStatsData.lstMGWSTATS[0].circularHopFault = false;
                    }
                    else
                    {
                        nStatsData.lstMGWSTATS[0].circularHopFault = true;
                    }

                    if (strBinaryValue[5].Equals('0'))
                    {
                        nStatsData.lstMGWSTATS[0].linear_Hop_GREATER_255 = false;
                    }
                    else
                    {
                        nStatsData.lstMGWSTATS[0].linear_Hop_GREATER_255 = true;
                    }

                    if (strBinaryValue[6].Equals('0'))
                    {
                        nStatsData.lstMGWSTATS[0].neighbor_3 = false;
                    }
                    else
                    {
                        nStatsData.lstMGWSTATS[0].neighbor_3 = true;
                    }
                }

                // Byte 68 follows the fault-code byte and carries four more master flags, in bits
                // 4 to 1.
                iCounter = 68;
                strBinaryValue = UtilitySupport.DecimalToBase(bArrayData[iCounter], 2);
                if (strBinaryValue.Length < 8)
                {
                    strZeros = string.Empty;
                    for (int i = 0; i < 8 - strBinaryValue.Length; i++)
                    {
                        strZeros = strZeros + "0";
                    }
                    strBinaryValue = strZeros + strBinaryValue;
                }

                if (strBinaryValue != null && strBinaryValue.Length == 8)
                {
                    // Characters 3 to 6 map to parentMismatch, patternClash, seedClash and
                    // timeDiff_More_3s. For 0x12, binary 00010010, parentMismatch and
                    // timeDiff_More_3s are set and the other two are cleared.
                    if (strBinaryValue[3].Equals('0'))
                    {
                        nStatsData.lstMGWSTATS[0].parentMismatch = false;
                    }
                    else
                    {
                        nStatsData.lstMGWSTATS[0].parentMismatch = true;
                    }

                    if (strBinaryValue[4].Equals('0'))
                    {
                        nStatsData.lstMGWSTATS[0].patternClash = false;
                    }
                    else
                    {
                        nStatsData.lstMGWSTATS[0].patternClash = true;
                    }

                    if (strBinaryValue[5].Equals('0'))
                    {
                        nStatsData.lstMGWSTATS[0].seedClash = false;
                    }
                    else
                    {
                        nStatsData.lstMGWSTATS[0].seedClash = true;
                    }

                    if (strBinaryValue[6].Equals('0'))
                    {
                        nStatsData.lstMGWSTATS[0].timeDiff_More_3s = false;
                    }
                    else
                    {
                        nStatsData.lstMGWSTATS[0].timeDiff_More_3s = true;
                    }
                }

                {
                    // The count byte sits at index 66 of the block. Each neighbour gets a fresh
                    // MGWSTATS appended after the master before its fields are written through
                    // index j = i + 1.
                    int iNoOfNeighbor = Convert.ToInt32(bArrayData[I_NUMBER_NEIGHBOUR]); //66 byte
                    // The last read for neighbour i is at 80 + 35 × i, which stays inside 1536
                    // bytes up to i = 41. A count of 43 or more makes the 43rd neighbour's first
                    // read throw after its entry is added, so that entry keeps default values and
                    // decoding stops.
                    for (int i = 0; i < iNoOfNeighbor; i++)
                    {
                        int j = i + 1;
                        nStatsData.lstMGWSTATS.Add(new MGWSTATS());

                        // For i = 1 the network ID is read from indexes 112 to 115.
                        iCounter = I_FIRST_NEIGHBOUR_NWID + i * I_BLOCK_LENGTH; //77

                        bArrDateTimeData = new byte[I_NWID_LENGTH];
                        for (int p = 0; p < I_NWID_LENGTH; p++)
                        {
                            bArrDateTimeData[p] = bArrayData[iCounter++];
                        }
                        uiNwID = 0;

                        // Same byte-order rule as the master ID: on little-endian machines the
                        // first byte is least significant.
                        uiNwID = BitConverter.ToUInt32(bArrDateTimeData, 0);
                        nStatsData.lstMGWSTATS[j].masterNetworkID = uiNwID.ToString();

                        // The flag byte lies seven bytes before the ID within each 35-byte block;
                        // for i = 1 it is index 105.
                        iCounter = I_FIRST_NEIGHBOUR_FSSHEED + i * I_BLOCK_LENGTH; //70
                        strBinaryValue = UtilitySupport.DecimalToBase(bArrayData[iCounter], 2);
                        if (strBinaryValue.Length < 8)
                        {
                            strZeros = string.Empty;
                            for (int p = 0; p < 8 - strBinaryValue.Length; p++)
                            {
                                strZeros = strZeros + "0";
                            }
                            strBinaryValue = strZeros + strBinaryValue;
                        }

                        if (strBinaryValue != null && strBinaryValue.Length == 8)
                        {
                            // Character 3 (bit 4) sets localFault and character 4 (bit 3) sets
                            // globalFault; 0x18, binary 00011000, sets both.
                            if (strBinaryValue[3].Equals('0'))
                            {
                                nStatsData.lstMGWSTATS[j].localFault = false;
                            }
                            else
                            {
                                nStatsData.lstMGWSTATS[j].localFault = true;
                            }

                            if (strBinaryValue[4].Equals('0'))
                            {
                                nStatsData.lstMGWSTATS[j].globalFault = false;
                            }
                            else
                            {
                                nStatsData.lstMGWSTATS[j].globalFault = true;
                            }
                        }

                    }
                }

            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Indicates to fetch the network statistics of the node and fill the object
        /// </summary>
        /// <param name="m_objCommMgr"></param>
        /// <param name="nodeGlobal"></param>
        /// <param name="nStatsData"></param>
        /// <returns></returns>
        public int RetrieveNetworkStats(ICommManager m_objCommMgr, WirelessNode nodeGlobal, ref NetworkStatisticsData nStatsData)
        {
            // Sends one statistics request to the node and parses the reply into nStatsData in
            // place. It returns -1 for an empty serial number, an exception or a parse failure,
            // and DIAGNOSTIC_DATA_NOT_FULL when the second packet starts with '['. Otherwise it
            // returns 0, including when the port does not open or fewer than two packets arrive;
            // in those cases nStatsData is left untouched.
            try
            {
                // iRetVal only carries the parse result forward; it becomes the method's result
                // only when the parse returned -1.
                int iRetVal = -1;
                // This check is inside the try, so the finally block still calls ClosePort even
                // though no port was opened. A null node throws here and also ends as -1.
                if (nodeGlobal.SerialNo.Equals(string.Empty))
                {
                    return -1;
                }

                DiagnosticParsing diagParsing = DiagnosticParsing.LOGMESSAGE;

                WirelessPacket wPacket = new WirelessPacket(nodeGlobal);
                // The request's message type is the numeric value of I_NUMBER_NEIGHBOUR cast to
                // MessageType.
                wPacket.MessageType = (MessageType)I_NUMBER_NEIGHBOUR;
                
                List<WirelessPacket> objWPackets = new List<WirelessPacket>();

                // Blocks the calling thread for five seconds before every request, whatever the
                // port state.
                Thread.Sleep(5000);

                if (m_objCommMgr.OpenPort() == EResult.Success)
                {

                    // The reply must contain at least two packets; only the second is parsed, and
                    // the first is not read here.
                    if (m_objCommMgr.SendPacket(wPacket, 2000, 300, 3, out objWPackets, diagParsing) == EResult.Success
                        && objWPackets != null
                        && (objWPackets != null && objWPackets.Count > 1))
                    {

                        if ((objWPackets.Count > 1))
                        {
                            // The first payload byte is compared with the character code of '[',
                            // which is 91. A reply whose first byte has that value is reported as
                            // not full instead of being parsed.
                            if ((objWPackets[1].Payload != null) && (objWPackets[1].Payload[0] == '[')) //for no of elements array of 0 used by previous code
                            {
                                return (int)Error.DIAGNOSTIC_DATA_NOT_FULL;
                            }

                            // iLength is the value of the first payload byte, the same byte
                            // fillNetworkStatData reads as its device record count.
                            int iLength = Convert.ToInt32(objWPackets[1].Payload[0].ToString());
                            // NetworkStatisticsData is a reference type, since getSavedStatistics
                            // returns null for it. fillNetworkStatData therefore fills the
                            // caller's object directly even though it is passed here without ref.
                            iRetVal = fillNetworkStatData(objWPackets[1], iLength, nStatsData);
                            if (iRetVal == -1)
                            {
                                return iRetVal;
                            }
                        }
                    }

                }

                // Reached on success, and also when the port did not open, the send did not
                // succeed or too few packets came back.
                return 0;
            }
            catch (Exception ex)
            {
                // Any exception, including a null node or a failing comm call, becomes -1.
                return -1;
            }
            finally
            {
                // Runs on every path, including the early returns above.
                m_objCommMgr.ClosePort();
            }
        }


        //Helper Method for Hardcodin Byte Array data
        private byte[] fillbyteArrayDataHardCoded()
        {
            // Builds a 3525-byte array in which every byte is 12 except four positions. Its byte
            // 0, which fillNetworkStatData would read as the device count, is 50.
            byte[] test = new byte[3525];
            for (int i = 0; i < 3525; i++)
            {
                test[i] = 12;
            }

            test[16] = 2;
            test[0] = 50;

            test[34] = 126;

            test[87] = 126;

            return test;
        }

        /// <summary>
        /// Indicates to reverse the array
        /// </summary>
        /// <param name="bArrayToBeReversed">Input array to be reversed</param>
        /// <returns>Reversed input array</returns>
        private byte[] reverseArray(byte[] bArrayToBeReversed)
        {
            // Returns a new array with the bytes in reverse order, so {0x12, 0x34} becomes {0x34,
            // 0x12}. An empty input is returned as is. A null input makes the Length access throw,
            // and the catch then returns that same null.
            try
            {
                if (bArrayToBeReversed.Length == 0)
                {
                    return bArrayToBeReversed;
                }
                byte[] bReturnValue = new byte[bArrayToBeReversed.Length];
                int lCounter = 0;
                for (int i = bArrayToBeReversed.Length - 1; i >= 0; i--)
                {
                    bReturnValue[lCounter] = bArrayToBeReversed[i];
                    lCounter += 1;
                }
                return bReturnValue;
            }
            catch (Exception)
            {
                return bArrayToBeReversed;
            }
        }

        /// <summary>
        /// Indicates to fill the network statistics for the node
        /// </summary>
        /// <param name="wPacket">Input value as node packet</param>
        /// <param name="iNumberOfDevice">Input value representing number of device</param>
        /// <param name="nStatsData">Input value representing network statistics</param>
        /// <returns>Integer representing whether fill is success or not (i.e) return 0 on success and -1 on failure</returns>
        public int fillNetworkStatData(WirelessPacket wPacket, int iNumberOfDevice, NetworkStatisticsData nStatsData)
        {
            // Parses a statistics payload front to back with one running index, iCounter, so every
            // field's position depends on all the fields before it; changing any field's width
            // shifts everything after it. The layout branches on the active region code and on the
            // selected node's software version, which come from plugin statics rather than from
            // the packet. Returns 0 when parsing finishes and -1 on any exception, leaving
            // nStatsData with whatever was written before the failure.
            try
            {
                // cVersion stays null at this point when the selected node's version is empty or
                // "NA".
                Version cVersion = null;
                if (!string.IsNullOrEmpty(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion)
                    && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion != "NA")
                {
                    cVersion = new Version(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion);
                }

                byte[] numArray = new byte[2];
                string strHexValue = string.Empty;
                // iCounter is the single read position for the whole method and for the
                // mesh-to-mesh parser it is handed to.
                int iCounter = 0;
                // Byte 0 is the number of device records that follow the fixed blocks.
                int gatewayStats = Convert.ToInt32(wPacket.Payload[iCounter++]);

                // Bytes 1 to 7 and 8 to 14 are two time stamps. getGatewayTime turns each into the
                // current time minus that stamp's elapsed time since the reference date.
                numArray = new byte[7];
                for (int index = 0; index < 7; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                // getGatewayTime returns the current time when a stamp cannot be decoded, which
                // makes that stamp count as the reference date in the difference below.
                DateTime gatewayTime = getGatewayTime(numArray);
                numArray = new byte[7];
                for (int index = 0; index < 7; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                DateTime time = getGatewayTime(numArray);

                // The two DateTime.Now readings cancel apart from the time between the calls, so
                // ts equals the second stamp minus the first. statsDateTime is the current time
                // moved back by that difference: five minutes back when the second stamp is five
                // minutes after the first.
                TimeSpan ts = gatewayTime - time;
                nStatsData.statsDateTime = DateTime.Now - ts;

                // The second stamp's elapsed time is stored in the shared field here, before
                // fillNetworkStatsMultipleGateways and fillNetworkStatDataMesh2Mesh read it
                // further down this method.
                tSpanForGatewayInstallation = getGatewayInstallationTime(numArray);

                // Two-byte counters arrive low byte first. Reversing puts the high byte first so
                // the hex text reads in normal order: bytes 0x34, 0x12 become "1234" and then
                // 4660. This counter uses bytes 15 and 16.
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);//Reversing because conversion using fromstring function
                strHexValue = GetHexStringFromBytes(numArray);

                if (strHexValue != null)
                {
                    // HexToDec returns decimal text, so each counter is stored as a string.
                    nStatsData.rescueModeEntryCount = HexToDec(strHexValue);
                }

                // eRMEntryCount uses bytes 17 and 18. Each counter after it takes the next two
                // bytes in the same low-byte-first form, through falseRSSIDetected at bytes 41 and
                // 42.
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.eRMEntryCount = HexToDec(strHexValue);
                }
                // partialLinkRecoveryCount comes from bytes 19 and 20.
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.partialLinkRecoveryCount = HexToDec(strHexValue);
                }
                // meshOptimizationCount, bytes 21 and 22.
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.meshOptimizationCount = HexToDec(strHexValue);
                }
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.partialLinkRecoveryFailCount = HexToDec(strHexValue);
                }
                // slotAllocationFailCount, bytes 25 and 26.
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.slotAllocationFailCount = HexToDec(strHexValue);
                }
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.meshOptimizationFailCount = HexToDec(strHexValue);
                }
                // watchDogResetCount, bytes 29 and 30.
                numArray = new byte[2];

                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.watchDogResetCount = HexToDec(strHexValue);
                }
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.commissioningModeCount = HexToDec(strHexValue);
                }
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.walkieTalkieEntryCount = HexToDec(strHexValue);
                }
                // walkieTalkieDetectionCount, bytes 35 and 36.
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.walkieTalkieDetectionCount = HexToDec(strHexValue);
                }

                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.slotRealignmentCounter = HexToDec(strHexValue);
                }

                // panelCommands, bytes 39 and 40.
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.panelCommands = HexToDec(strHexValue);
                }

                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.falseRSSIDetected = HexToDec(strHexValue);
                }

                // Byte 43 is a single-byte value kept as its decimal text, with no reversal.
                nStatsData.slotTimeExceeded = Convert.ToString(wPacket.Payload[iCounter++]);

                // dMATransferFailCount, jammingCount and retryCount follow at bytes 44 to 49, two
                // bytes each, low byte first.
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.dMATransferFailCount = HexToDec(strHexValue);
                }

                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.jammingCount = HexToDec(strHexValue);
                }

                // retryCount uses bytes 48 and 49, the last 2-byte counter in the header.
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.retryCount = HexToDec(strHexValue);
                }

                // A 4-byte count at bytes 50 to 53, least significant byte first. The bytes 0x10,
                // 0x27, 0x00, 0x00 reverse to "00002710" and give 10000. Eight hex digits always
                // fit a uint, so HexToDec cannot overflow here.
                numArray = new byte[4];
                for (int index = 0; index < 4; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.dataPacketsRecieved = HexToDec(strHexValue);
                }

                // Bytes 54 to 58 are five single-byte values stored as decimal text.
                nStatsData.nextAvailableSlot = Convert.ToString(wPacket.Payload[iCounter++]);
                nStatsData.presentNoiseFloor = Convert.ToString(wPacket.Payload[iCounter++]);
                nStatsData.minNoiseFloor = Convert.ToString(wPacket.Payload[iCounter++]);
                nStatsData.maxNoiseFloor = Convert.ToString(wPacket.Payload[iCounter++]);
                nStatsData.pHY_THRESOLD = Convert.ToString(wPacket.Payload[iCounter++]);

                // The ChinaDFS region always has the two power-fail bytes at 59 and 60. Other
                // regions have them only when the selected node's version is 3.0 or later. This
                // choice moves the child count from byte 59 to byte 61, so it must match the
                // sender's layout.
                if (WirelessPlugin.WirelessPlugin.GetActiveRegionCode() == (int)WirelessPlugin.ToolGlobals.RegionCode.ChinaDFS)
                {
                    // On this branch the selected node's version strings are not copied into
                    // nStatsData.
                    nStatsData.powerFailRecoveryCount = Convert.ToString(wPacket.Payload[iCounter++]);
                    nStatsData.powerFailDetectionCount = Convert.ToString(wPacket.Payload[iCounter++]);
                }
                else
                {
                    // On this branch cVersion is rebuilt from the selected node's version string,
                    // whatever the earlier check found. A string that Version cannot parse throws,
                    // and the method returns -1.
                    cVersion = new Version(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion);

                    if (cVersion != null && cVersion.CompareTo(new Version("3.0")) >= 0)
                    {
                        nStatsData.powerFailRecoveryCount = Convert.ToString(wPacket.Payload[iCounter++]);
                        nStatsData.powerFailDetectionCount = Convert.ToString(wPacket.Payload[iCounter++]);

                        //Added in firmware V3.0 onwards
                        nStatsData.sofwareVersion = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion;
                        // The version strings stored with 3.0 data come from the selected node's
                        // properties, not from the payload, and consume no bytes.
                        nStatsData.SLCVersion = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSLCFirmwareVersion;
                        nStatsData.HWVersion = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strHardwareVersion;
                    }
                }
                // The child count byte is followed by exactly that many single-byte entries. With
                // 3.0 data and two children, the count is at byte 61 and the entries at 62 and 63.
                nStatsData.noOfChildforGateway = int.Parse(Convert.ToString(Convert.ToInt32(wPacket.Payload[iCounter++])));
                // A fresh list replaces any earlier children, with its capacity set to the count.
                nStatsData.lstGatewayChilds = new List<string>(nStatsData.noOfChildforGateway);
                for (int i = 0; i < nStatsData.noOfChildforGateway; i++)
                {
                    // Each child is kept as the decimal text of its byte.
                    nStatsData.lstGatewayChilds.Add(Convert.ToString(wPacket.Payload[iCounter++]));
                }

                // Each of the 1536 bytes is read inside its own try. A payload that ends early
                // leaves zeros in the rest of the block, yet iCounter still advances the full
                // 1536, because the post-increment runs before the index access throws.
                byte[] bMultipleGateway = new byte[I_MULTIPLE_GATEWAY_BYTES];
                for (int iMGW = 0; iMGW < I_MULTIPLE_GATEWAY_BYTES; iMGW++)
                {
                    try
                    {
                        bMultipleGateway[iMGW] = wPacket.Payload[iCounter++];
                        nStatsData.bArrayMultipleGateway[iMGW] = bMultipleGateway[iMGW];
                    }
                    catch (Exception e)
                    {

                    }
                }

                // The local copy is decoded by offsets relative to its own start; in the two-child
                // example it covers payload bytes 64 to 1599.
                fillNetworkStatsMultipleGateways(ref nStatsData, bMultipleGateway);

                // The version is read again here, so the 3.0 parsing below depends on the selected
                // node at this moment, not on anything in the payload.
                if (!string.IsNullOrEmpty(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion)
                    && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion != "NA")
                {
                    cVersion = new Version(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion);
                }

                // For version 3.0 or later, a 120-byte mesh-to-mesh block follows the
                // multiple-gateway block, starting at iCounter.
                if (cVersion != null && cVersion.CompareTo(new Version("3.0")) >= 0)
                {
                    byte shiftPosition = 113;

                    for (int i = 0; i < shiftPosition; i++)
                    {
                        wPacket.Payload[i] = wPacket.Payload[iCounter];
                    };

                    // Passing iCounter by ref moves it past the mesh-to-mesh block, so in the
                    // two-child example the device records begin at byte 1720.
                    fillNetworkStatDataMesh2Mesh(wPacket, ref nStatsData, ref iCounter);
                }


                // A device count of zero yields an empty list rather than null.
                if (gatewayStats != 0)
                {
                    // The list's initial capacity is the count byte; its final size can be smaller
                    // when the payload runs out.
                    nStatsData.lstDeviceStatistics = new List<DeviceStatistics>(gatewayStats);
                    for (int i = 0; i < gatewayStats; i++)
                    {
                        // Stops once fewer than two bytes remain, keeping the records already
                        // added.
                        if (iCounter >= wPacket.Payload.Length - 1)
                        {
                            break;
                        }

                        // The entry is added before filling, so index i exists for both record
                        // parsers.
                        nStatsData.lstDeviceStatistics.Add(new DeviceStatistics());

                        // The 3.0 record needs a node version of 3.0 or later and an existing byte
                        // at iCounter + 39. Otherwise the older record layout is read, even on a
                        // 3.0 node.
                        if ((cVersion != null && cVersion.CompareTo(new Version("3.0")) >= 0) && wPacket.Payload.Length > iCounter + I_ABOVE_VERSION3_BYTES)
                        {
                            // i is passed by ref as the list index, and iCounter by ref so the
                            // 56-byte record advances the shared read position.
                            fillNetworkStatDataAboveVer3(wPacket, ref i, ref nStatsData, ref iCounter); //added for varion 3.0 new attributes
                        }
                        else
                        {
                            // The older record is 56 bytes: 4 serial, 1 SLC address, 1 type, 22
                            // single-byte values, 2+2 health retries, 4×2 battery levels, 2
                            // overall VCC, four 2-byte counters, 5 single bytes and one skipped
                            // terminator byte.
                            numArray = new byte[4];
                            for (int index = 0; index < 4; ++index)
                                numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                            uint serialNumber = 0;
                            // Serial number bytes use the machine byte order, with the first byte
                            // least significant on little-endian hardware.
                            serialNumber = BitConverter.ToUInt32(numArray, 0);
                            nStatsData.lstDeviceStatistics[i].DeviceSerialNumber = serialNumber.ToString();

                            nStatsData.lstDeviceStatistics[i].deviceSLCAddress = Convert.ToString(wPacket.Payload[iCounter++]);
                            // A type byte with no matching NodeType member still casts. Its
                            // ToString is then the number, which matters where a record's type is
                            // compared by name.
                            nStatsData.lstDeviceStatistics[i].deviceType = (NodeType)wPacket.Payload[iCounter++];
                            nStatsData.lstDeviceStatistics[i].deviceSlotNumber = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].parent1SlotNumber = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].parent2SlotNumber = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].minRSSIReceivedFromP1 = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].minRSSIReceivedFromP2 = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].currentRSSIReceivedFromP1 = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].currentRSSIReceivedFromP2 = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].timeSyncCorrectionFromP1 = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].timeSyncCorrectionFromP2 = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].worstCaseTimeSyncCorrectionFromP1 = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].worstCaseTimeSyncCorrectionFromP2 = Convert.ToString(wPacket.Payload[iCounter++]);
                            // In the older record the watchdog and rejoin values are whole bytes;
                            // the 3.0 record packs both into one byte.
                            nStatsData.lstDeviceStatistics[i].watchDogReset = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].deviceRejoinEvent = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].partialLinkRecoveryCount = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].lastfailedState = Convert.ToString(wPacket.Payload[iCounter++]);

                            nStatsData.lstDeviceStatistics[i].presentNoiseFloor = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].minNoiseFloor = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].maxNoiseFloor = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].pHY_THRESOLD = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].walkieTalkieDetectionCount = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].tamperTroubleCount = Convert.ToString(wPacket.Payload[iCounter++]);

                            nStatsData.lstDeviceStatistics[i].completeHealthPacketRetry = Convert.ToString(wPacket.Payload[iCounter++]);

                            // healthPacketRetryWithRespectToP1 and P2 are 2-byte low-byte-first
                            // counters here; in the 3.0 record each is one byte.
                            numArray = new byte[2];
                            for (int index = 0; index < 2; ++index)
                                numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                            numArray = reverseArray(numArray);
                            strHexValue = GetHexStringFromBytes(numArray);
                            if (strHexValue != null)
                            {
                                nStatsData.lstDeviceStatistics[i].healthPacketRetryWithRespectToP1 = HexToDec(strHexValue);
                            }

                            numArray = new byte[2];
                            for (int index = 0; index < 2; ++index)
                                numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                            numArray = reverseArray(numArray);
                            strHexValue = GetHexStringFromBytes(numArray);
                            if (strHexValue != null)
                            {
                                nStatsData.lstDeviceStatistics[i].healthPacketRetryWithRespectToP2 = HexToDec(strHexValue);
                            }

                            // Four battery levels, two bytes each, low byte first. The inner loop
                            // swaps the pair the way reverseArray does, so 0x2C, 0x01 gives "012C"
                            // and then 300. numArray is still the 2-byte array sized for the
                            // health counters above.
                            for (int index1 = 0; index1 < 4; ++index1)
                            {
                                for (int index2 = 0; index2 < 2; ++index2)
                                    numArray[index2] = Convert.ToByte(wPacket.Payload[iCounter++]);
                                byte[] numArray1 = new byte[2];
                                int index3 = 1;
                                int index4 = 0;
                                while (index3 > -1)
                                {
                                    numArray1[index3] = numArray[index4];
                                    --index3;
                                    ++index4;
                                }
                                strHexValue = GetHexStringFromBytes(numArray1);
                                if (strHexValue != null)
                                {
                                    nStatsData.lstDeviceStatistics[i].batteryLevelIndication[index1] = HexToDec(strHexValue);
                                }
                            }

                            // Overall VCC uses the same low-byte-first pair handling.
                            numArray = new byte[2];
                            for (int index = 0; index < 2; ++index)
                                numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                            byte[] numArray2 = new byte[2];
                            int index5 = 1;
                            int index6 = 0;
                            while (index5 > -1)
                            {
                                numArray2[index5] = numArray[index6];
                                --index5;
                                ++index6;
                            }
                            strHexValue = GetHexStringFromBytes(numArray2);
                            if (strHexValue != null)
                            {
                                nStatsData.lstDeviceStatistics[i].overallBatteryVCC = HexToDec(strHexValue);
                            }
                            // dataPacketsGenerated, dataPacketsRouted, noHealthTrafficCount and
                            // falseRSSIDetected reuse the 2-byte numArray, each read low byte
                            // first.
                            for (int index = 0; index < 2; ++index)
                                numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                            numArray = reverseArray(numArray);
                            strHexValue = GetHexStringFromBytes(numArray);
                            if (strHexValue != null)
                            {
                                nStatsData.lstDeviceStatistics[i].dataPacketsGenerated = HexToDec(strHexValue);
                            }
                            for (int index = 0; index < 2; ++index)
                                numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                            numArray = reverseArray(numArray);
                            strHexValue = GetHexStringFromBytes(numArray);
                            if (strHexValue != null)
                            {
                                nStatsData.lstDeviceStatistics[i].dataPacketsRouted = HexToDec(strHexValue);
                            }
                            for (int index = 0; index < 2; ++index)
                                numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                            numArray = reverseArray(numArray);
                            strHexValue = GetHexStringFromBytes(numArray);
                            if (strHexValue != null)
                            {
                                nStatsData.lstDeviceStatistics[i].noHealthTrafficCount = HexToDec(strHexValue);
                            }
                            for (int index = 0; index < 2; ++index)
                                numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                            numArray = reverseArray(numArray);
                            strHexValue = GetHexStringFromBytes(numArray);
                            if (strHexValue != null)
                            {
                                nStatsData.lstDeviceStatistics[i].falseRSSIDetected = HexToDec(strHexValue);
                            }
                            // slotTimeExceeded and the four child slot numbers are single bytes.
                            nStatsData.lstDeviceStatistics[i].slotTimeExceeded = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].child1SlotNumber = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].child2SlotNumber = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].child3SlotNumber = Convert.ToString(wPacket.Payload[iCounter++]);
                            nStatsData.lstDeviceStatistics[i].child4SlotNumber = Convert.ToString(wPacket.Payload[iCounter++]);
                            // The byte after each older record is skipped, so the next record
                            // starts 56 bytes after this one.
                            ++iCounter; //Avoiding 10B termination byte
                        }
                    }
                }
                else
                {
                    nStatsData.lstDeviceStatistics = new List<DeviceStatistics>();
                }
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }


        /// <summary>
        /// Fills lstDeviceStatistics[iCounter] from a 56-byte 3.0 record starting at
        /// iCounterForStatisticsData, which it advances by ref. Here iCounter is the list index,
        /// not a payload position. Returns 0 when the record is read completely and -1 on any
        /// exception, leaving the fields read so far.
        /// </summary>
        public int fillNetworkStatDataAboveVer3(WirelessPacket wPacket, ref int iCounter, ref NetworkStatisticsData nStatsData, ref int iCounterForStatisticsData)
        {
            int returnStatus = -1;
            byte[] numArray = new byte[2];
            string strHexValue = string.Empty;

            try
            {
                // The serial number is four bytes in machine byte order. The thirteen single bytes
                // after it run from the SLC address through the worst-case time sync correction
                // from parent 2.
                numArray = new byte[4];
                for (int index = 0; index < 4; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);

                uint serialNumber = 0;
                serialNumber = BitConverter.ToUInt32(numArray, 0);
                nStatsData.lstDeviceStatistics[iCounter].DeviceSerialNumber = serialNumber.ToString();

                nStatsData.lstDeviceStatistics[iCounter].deviceSLCAddress = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].deviceType = (NodeType)wPacket.Payload[iCounterForStatisticsData++];
                nStatsData.lstDeviceStatistics[iCounter].deviceSlotNumber = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].parent1SlotNumber = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].parent2SlotNumber = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].minRSSIReceivedFromP1 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].minRSSIReceivedFromP2 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].currentRSSIReceivedFromP1 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].currentRSSIReceivedFromP2 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].timeSyncCorrectionFromP1 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].timeSyncCorrectionFromP2 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].worstCaseTimeSyncCorrectionFromP1 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].worstCaseTimeSyncCorrectionFromP2 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);


                //-------------------------------------------------------------

                //1 Bytes - in which MSB 2 bits are used for watchdog , next 6 bits are rejoin in binary form
                int decimalValue = Convert.ToInt32(wPacket.Payload[iCounterForStatisticsData++]);

                // One byte packs two values. After padding to eight binary characters, the first
                // two are the watchdog count and the last six the rejoin count, so 0xC5, binary
                // 11000101, gives 3 and 5.
                string strBinaryValue = UtilitySupport.DecimalToBase(decimalValue, 2);
                string strZeros = string.Empty;
                if (strBinaryValue.Length < 8)
                {
                    strZeros = string.Empty;
                    for (int i = 0; i < 8 - strBinaryValue.Length; i++)
                    {
                        strZeros = strZeros + "0";
                    }
                    strBinaryValue = strZeros + strBinaryValue;
                }

                decimalValue = UtilitySupport.BaseToDecimal(strBinaryValue.Substring(0, 2), 2);
                nStatsData.lstDeviceStatistics[iCounter].watchDogReset = Convert.ToString(decimalValue);

                decimalValue = UtilitySupport.BaseToDecimal(strBinaryValue.Substring(2, 6), 2);
                nStatsData.lstDeviceStatistics[iCounter].deviceRejoinEvent = Convert.ToString(decimalValue);

                //-------------------------------------------------------------
                nStatsData.lstDeviceStatistics[iCounter].partialLinkRecoveryCount = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].lastfailedState = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                nStatsData.lstDeviceStatistics[iCounter].presentNoiseFloor = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                // The 3.0 record has no minimum noise floor and no tamper count, so both are set
                // to "0" without consuming a byte; presentNoiseFloor and maxNoiseFloor are
                // therefore adjacent bytes.
                nStatsData.lstDeviceStatistics[iCounter].minNoiseFloor = "0";
                nStatsData.lstDeviceStatistics[iCounter].maxNoiseFloor = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].pHY_THRESOLD = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].walkieTalkieDetectionCount = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].tamperTroubleCount = "0";

                nStatsData.lstDeviceStatistics[iCounter].completeHealthPacketRetry = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                // Health retries are one byte each in this record, against two bytes in the older
                // layout.
                nStatsData.lstDeviceStatistics[iCounter].healthPacketRetryWithRespectToP1 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].healthPacketRetryWithRespectToP2 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                double dbbatVal = 0;

                // Four battery bytes, each scaled as (value + 150) / 100 unless zero: 120 gives
                // 2.7, and 0 stays 0. Convert.ToString uses the current culture, so the decimal
                // separator follows the machine's settings.
                for (int index1 = 0; index1 < 4; ++index1)
                {
                    dbbatVal = double.Parse(Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]));
                    if (dbbatVal == 0)
                        dbbatVal = 0;
                    else
                        dbbatVal = (dbbatVal + 150) / 100;

                    nStatsData.lstDeviceStatistics[iCounter].batteryLevelIndication[index1] = Convert.ToString(dbbatVal);  //batterylevel

                }

                

                // numArray is still the 2-byte array created at the top of the method, so only its
                // two slots are refilled. The swap loop makes the second byte read the high byte.
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                byte[] numArray2 = new byte[2];
                int index5 = 1;
                int index6 = 0;
                while (index5 > -1)
                {
                    numArray2[index5] = numArray[index6];
                    --index5;
                    ++index6;
                }
                strHexValue = GetHexStringFromBytes(numArray2);
                if (strHexValue != null)
                {
                    nStatsData.lstDeviceStatistics[iCounter].overallBatteryVCC = HexToDec(strHexValue);
                }

                // falseRSSIDetected is a 2-byte low-byte-first counter.
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);

                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.lstDeviceStatistics[iCounter].falseRSSIDetected = HexToDec(strHexValue);
                }

                // slotTimeExceeded and child slots 1 to 4 are five single bytes.
                nStatsData.lstDeviceStatistics[iCounter].slotTimeExceeded = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].child1SlotNumber = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].child2SlotNumber = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].child3SlotNumber = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].child4SlotNumber = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //for AVBASE
                for (int index1 = 0; index1 < 4; ++index1)
                {
                    // Four more battery bytes for the AV values use the same scaling; both
                    // branches of the index check store the value in the same way.
                    dbbatVal = double.Parse(Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]));
                    if (dbbatVal == 0)
                        dbbatVal = 0;
                    else
                        dbbatVal = (dbbatVal + 150) / 100;

                    if (index1 == 0)
                    {
                        //Vbatt_Sensor_Line
                        nStatsData.lstDeviceStatistics[iCounter].batteryLevelIndicationAV[index1] = Convert.ToString(dbbatVal); //batterylevel

                    }
                    else
                    {
                        //Vbatt_Sensor_Pair
                        nStatsData.lstDeviceStatistics[iCounter].batteryLevelIndicationAV[index1] = Convert.ToString(dbbatVal); //batterylevel
                    }

                }

                //Coulomb Counter
                numArray = new byte[4];
                // The coulomb counter is a 4-byte float in machine byte order.
                for (int index = 0; index < 4; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);

                float dbValue = 0;
                // After conversion the value is rounded to two decimals, so 3.14159 becomes 3.14,
                // before being stored as text.
                dbValue = BitConverter.ToSingle(numArray, 0);

                //adding double round off as per SOW:["Meter reading/7 days (%)"]field represents the drop in battery level in percentage for a 7 days
                dbValue = (float)Math.Round((double)dbValue, 2);

                nStatsData.lstDeviceStatistics[iCounter].coulomnCounter = dbValue.ToString();

                //Temperature 
                nStatsData.lstDeviceStatistics[iCounter].minTemperature = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                // Temperatures are three single bytes in min, current, max order, stored as
                // unsigned decimal text.
                nStatsData.lstDeviceStatistics[iCounter].curTemperature = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                nStatsData.lstDeviceStatistics[iCounter].maxTemperature = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Dev Cap
                numArray = new byte[2];
                // The two device-capability bytes are always consumed so offsets stay aligned for
                // every device type, but they are decoded only for AVBase records.
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);

                // The check compares the enum member's name, so it depends on deviceType having
                // been cast from a byte that matches the AVBase member.
                if (nStatsData.lstDeviceStatistics[iCounter].deviceType.ToString() == "AVBase")
                {
                    // The first byte is passed as the low byte and the second as the high byte,
                    // both as decimal text.
                    string devCap_LSByte = Convert.ToString(Convert.ToInt32(numArray[0]));
                    string devCap_HSByte = Convert.ToString(Convert.ToInt32(numArray[1]));


                    //hard coding this 0, as our code needs to check this value against the AV base version.
                    //AVBase versions prior to Delta are all 16 bit devices. will have to add 0 piggybacking against every
                    //devType=="AVBASE" as this will be 8 if AVDelta.
                    string strPiggyBack = "0";

                    //set ObjNWStats.ParseAVBaseData
                    UtilitySupport.ParseAVBaseData(devCap_LSByte, devCap_HSByte, strPiggyBack, ref nStatsData.lstDeviceStatistics[iCounter].AVBaseConfig1, ref nStatsData.lstDeviceStatistics[iCounter].AVBaseConfig2, ref nStatsData.lstDeviceStatistics[iCounter].AVBatteryInfo); // set LSB & MSB


                    //set ObjNWStats.SetAVBValues
                    UtilitySupport.SetAVBaseValues(nStatsData.lstDeviceStatistics[iCounter].AVBaseConfig1, nStatsData.lstDeviceStatistics[iCounter].AVBaseConfig2, nStatsData.lstDeviceStatistics[iCounter].AVBatteryInfo);

                }

                

                //RF App Version
                nStatsData.lstDeviceStatistics[iCounter].rfAppVerNum = getVersionInString(Convert.ToInt32(wPacket.Payload[iCounterForStatisticsData++]));
                // The build number is stored as the plain byte value. The version bytes on either
                // side of it are split into five major and three minor bits by getVersionInString.
                nStatsData.lstDeviceStatistics[iCounter].rfAppBuildNum = Convert.ToString(Convert.ToInt32(wPacket.Payload[iCounterForStatisticsData++]));
                nStatsData.lstDeviceStatistics[iCounter].hardwareVer = getVersionInString(Convert.ToInt32(wPacket.Payload[iCounterForStatisticsData++]));

                returnStatus = 0;
            }
            catch (Exception e)
            {
                returnStatus = -1;
            }

            return returnStatus;
        }

        /// <summary>
        /// Decodes the 120-byte mesh-to-mesh block starting at iCounterForStatisticsData and
        /// advances that index by ref past it. The block holds a 7-byte stamp, 21 bytes about this
        /// node's own network, four 9-byte entries for other networks, three 10-byte overlap
        /// entries, then counters and 20 reserved bytes. Returns 0 on completion and -1 on any
        /// exception, with earlier fields left filled.
        /// </summary>
        public int fillNetworkStatDataMesh2Mesh(WirelessPacket wPacket, ref NetworkStatisticsData nStatsData, ref int iCounterForStatisticsData)
        {
            int returnStatus = -1;
            byte[] numArray = new byte[4];
            string strHexValue = string.Empty;

            try
            {
                //Log Store DateTime

                numArray = new byte[7];
                // The stamp bytes are copied straight from the payload and measured against
                // tSpanForGatewayInstallation, as the master time in
                // fillNetworkStatsMultipleGateways is.
                for (int index = 0; index < 7; ++index)
                    numArray[index] = wPacket.Payload[iCounterForStatisticsData++];

                // A stamp that cannot be decoded gives a zero TimeSpan, so the stored time becomes
                // the current time minus tSpanForGatewayInstallation.
                TimeSpan m2mTimeForInstallation = getGatewayInstallationTime(numArray);
                m2mTimeForInstallation = tSpanForGatewayInstallation - m2mTimeForInstallation;
                nStatsData.MGW_M2MstatsDateTime = DateTime.Now - m2mTimeForInstallation;

                numArray = new byte[2];

                //MGW_DATA_PACKET

                //Mesh to Mesh Sync Trouble
                nStatsData.mesh2MeshSyncTrouble = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Own Network ID
                numArray = new byte[4];
                // Own network ID, four bytes in machine byte order.
                for (int index = 0; index < 4; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                uint nwID = 0;
                nwID = BitConverter.ToUInt32(numArray, 0);
                nStatsData.networkOwnId = nwID.ToString();

                //Own Network Type
                nStatsData.networkOwnType = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Own Hop Level
                nStatsData.networkOwnHopLevel = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Own Mesh2MeshSlotNumber
                nStatsData.networkOwnMesh2MeshSlotNum = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);


                //Own Network Troubles
                numArray = new byte[2];
                // Trouble info is two bytes. After reversing, numArray[0] holds the second byte
                // read and carries eight flags, while numArray[1] holds the first byte read, of
                // which only the top bit is used.
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    var troubleInfo = Convert.ToInt32(numArray[0]);

                    string strZeros = string.Empty;
                    string strBinaryValue = UtilitySupport.DecimalToBase(troubleInfo, 2);
                    if (strBinaryValue.Length < 8)
                    {
                        for (int index = 0; index < 8 - strBinaryValue.Length; index++)
                        {
                            strZeros = strZeros + "0";
                        }
                        strBinaryValue = strZeros + strBinaryValue;
                    }
                    // Characters 0 to 7 of the padded string are bits 7 to 0, mapped in order from
                    // compatibility error down to gateway rejoin rejection.
                    int M2MCompatibilityError = Convert.ToInt32(strBinaryValue.Substring(0, 1));
                    int M2MMaxGatewayExceed = Convert.ToInt32(strBinaryValue.Substring(1, 1));
                    int M2MInsufficientDeviceOverlap = Convert.ToInt32(strBinaryValue.Substring(2, 1));
                    int M2MLowRssiPair1 = Convert.ToInt32(strBinaryValue.Substring(3, 1));
                    int M2MLowRssiPair2 = Convert.ToInt32(strBinaryValue.Substring(4, 1));
                    int M2MHopLevel = Convert.ToInt32(strBinaryValue.Substring(5, 1));
                    int M2MOverlapLinkLost = Convert.ToInt32(strBinaryValue.Substring(6, 1));
                    int M2MGWRevJoin = Convert.ToInt32(strBinaryValue.Substring(7, 1));

                    int troubleInfo2 = Convert.ToInt32(numArray[1]);
                    strZeros = string.Empty;
                    strBinaryValue = UtilitySupport.DecimalToBase(troubleInfo2, 2);
                    if (strBinaryValue.Length < 8)
                    {
                        for (int index = 0; index < 8 - strBinaryValue.Length; index++)
                        {
                            strZeros = strZeros + "0";
                        }
                        strBinaryValue = strZeros + strBinaryValue;
                    }

                    // Only the top bit of the other byte is decoded, as the slave request timeout
                    // flag; its other seven bits are ignored.
                    int M2MSlaveRequestTimedOut = Convert.ToInt32(strBinaryValue.Substring(0, 1));

                    // Both bytes zero gives "No Trouble". Any set bit, even one of the ignored
                    // ones, takes the other branch.
                    if (numArray[0] == 0 && numArray[1] == 0)
                    {
                        nStatsData.troubleInfoOwnErrorMesg = "No Trouble";
                    }
                    else
                    {
                        // The compatibility flag assigns the message, while each later flag
                        // appends with a ", " separator when text is already there. Bytes read as
                        // 0x80, 0x41 onto an empty message give "Max gateway, Rejected From
                        // Master, Slave Request Timed Out".
                        if (M2MCompatibilityError == 1)
                            nStatsData.troubleInfoOwnErrorMesg = "Firmware version compatibility";

                        if (M2MMaxGatewayExceed == 1)
                        {
                            if (nStatsData.troubleInfoOwnErrorMesg != "")
                                nStatsData.troubleInfoOwnErrorMesg += ", ";

                            nStatsData.troubleInfoOwnErrorMesg += "Max gateway";
                        }
                        if (M2MInsufficientDeviceOverlap == 1)
                        {
                            if (nStatsData.troubleInfoOwnErrorMesg != "")
                                nStatsData.troubleInfoOwnErrorMesg += ", ";

                            nStatsData.troubleInfoOwnErrorMesg += "Insufficient device overlap";
                        }
                        if (M2MLowRssiPair1 == 1)
                        {
                            if (nStatsData.troubleInfoOwnErrorMesg != "")
                                nStatsData.troubleInfoOwnErrorMesg += ", ";

                            nStatsData.troubleInfoOwnErrorMesg += "Low RSSI between overlapping pair 1";
                        }
                        if (M2MLowRssiPair2 == 1)
                        {
                            if (nStatsData.troubleInfoOwnErrorMesg != "")
                                nStatsData.troubleInfoOwnErrorMesg += ", ";

                            nStatsData.troubleInfoOwnErrorMesg += "Low RSSI between overlapping pair 2";
                        }
                        if (M2MHopLevel == 1)
                        {
                            if (nStatsData.troubleInfoOwnErrorMesg != "")
                                nStatsData.troubleInfoOwnErrorMesg += ", ";

                            nStatsData.troubleInfoOwnErrorMesg += "Hop level more than 1";
                        }
                        if (M2MOverlapLinkLost == 1)
                        {
                            if (nStatsData.troubleInfoOwnErrorMesg != "")
                                nStatsData.troubleInfoOwnErrorMesg += ", ";

                            nStatsData.troubleInfoOwnErrorMesg += "Overlapping link lost";
                        }
                        if (M2MGWRevJoin == 1)
                        {
                            if (nStatsData.troubleInfoOwnErrorMesg != "")
                                nStatsData.troubleInfoOwnErrorMesg += ", ";

                            nStatsData.troubleInfoOwnErrorMesg += "Rejected From Master";
                        }
                        if (M2MSlaveRequestTimedOut == 1)
                        {
                            if (nStatsData.troubleInfoOwnErrorMesg != "")
                                nStatsData.troubleInfoOwnErrorMesg += ", ";

                            nStatsData.troubleInfoOwnErrorMesg += "Slave Request Timed Out";
                        }
                    }
                }

                //Own Firmware Version
                nStatsData.networkOwnFirmwareVer = getVersionInString(Convert.ToInt32(wPacket.Payload[iCounterForStatisticsData++]), false);

                //Own Mesh2Mesh ID
                nStatsData.networkOwnMeshId = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Own OEM ID
                nStatsData.networkOwnOEMId = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Master Network Id
                numArray = new byte[4];
                // The own firmware version, Mesh2Mesh ID and OEM ID just before this are one byte
                // each, and getVersionInString splits the firmware byte five bits to three. The
                // master and parent network IDs follow, four bytes each.
                for (int index = 0; index < 4; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                uint masterID = 0;
                masterID = BitConverter.ToUInt32(numArray, 0);
                nStatsData.networkOwnMasterNetId = masterID.ToString();

                //Parent Netwotrk Id
                numArray = new byte[4];
                // The parent network ID ends the 28-byte part of the block that describes this
                // node's own network.
                for (int index = 0; index < 4; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                uint parentNWID = 0;
                parentNWID = BitConverter.ToUInt32(numArray, 0);
                nStatsData.networkOwnParentNetId = parentNWID.ToString();

                //Network ID 1 (Limited to 4 gateways)
                numArray = new byte[4];
                // Four entries for other networks follow, at block bytes 28 to 63. Each is a
                // 4-byte ID, firmware, Mesh2Mesh and OEM bytes, and a 2-byte trouble field, nine
                // bytes in all.
                for (int index = 0; index < 4; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                uint networkID1 = 0;
                networkID1 = BitConverter.ToUInt32(numArray, 0);
                nStatsData.networkIdOne = networkID1.ToString();

                //Firmware Version 1
                nStatsData.networkFirmwareVerOne = getVersionInString(Convert.ToInt32(wPacket.Payload[iCounterForStatisticsData++]), false);

                //Network Mesh2Mesh ID 1
                nStatsData.networkMeshIdOne = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Network OEM ID 1
                nStatsData.networkOEMIdOne = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Network Trouble 1
                numArray = new byte[2];
                // Decoded like the own trouble field, into troubleInfoOneErrorMesg.
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    var troubleInfo = Convert.ToInt32(numArray[0]);

                    string strZeros = string.Empty;
                    string strBinaryValue = UtilitySupport.DecimalToBase(troubleInfo, 2);
                    if (strBinaryValue.Length < 8)
                    {
                        for (int index = 0; index < 8 - strBinaryValue.Length; index++)
                        {
                            strZeros = strZeros + "0";
                        }
                        strBinaryValue = strZeros + strBinaryValue;
                    }

                    int M2MCompatibilityError = Convert.ToInt32(strBinaryValue.Substring(0, 1));
                    int M2MMaxGatewayExceed = Convert.ToInt32(strBinaryValue.Substring(1, 1));
                    int M2MInsufficientDeviceOverlap = Convert.ToInt32(strBinaryValue.Substring(2, 1));
                    int M2MLowRssiPair1 = Convert.ToInt32(strBinaryValue.Substring(3, 1));
                    int M2MLowRssiPair2 = Convert.ToInt32(strBinaryValue.Substring(4, 1));
                    int M2MHopLevel = Convert.ToInt32(strBinaryValue.Substring(5, 1));
                    int M2MOverlapLinkLost = Convert.ToInt32(strBinaryValue.Substring(6, 1));
                    int M2MGWRevJoin = Convert.ToInt32(strBinaryValue.Substring(7, 1));

                    int troubleInfo2 = Convert.ToInt32(numArray[1]);
                    strZeros = string.Empty;
                    strBinaryValue = UtilitySupport.DecimalToBase(troubleInfo2, 2);
                    if (strBinaryValue.Length < 8)
                    {
                        for (int index = 0; index < 8 - strBinaryValue.Length; index++)
                        {
                            strZeros = strZeros + "0";
                        }
                        strBinaryValue = strZeros + strBinaryValue;
                    }

                    int M2MSlaveRequestTimedOut = Convert.ToInt32(strBinaryValue.Substring(0, 1));

                    // For network 1, bytes read as 0x00, 0x80 reverse to numArray[0] = 0x80. That
                    // sets only the compatibility flag and gives "Firmware version compatibility".
                    if (numArray[0] == 0 && numArray[1] == 0)
                    {
                        nStatsData.troubleInfoOneErrorMesg = "No Trouble";
                    }
                    else
                    {
                        if (M2MCompatibilityError == 1)
                            nStatsData.troubleInfoOneErrorMesg = "Firmware version compatibility";

                        if (M2MMaxGatewayExceed == 1)
                        {
                            if (nStatsData.troubleInfoOneErrorMesg != "")
                                nStatsData.troubleInfoOneErrorMesg += ", ";

                            nStatsData.troubleInfoOneErrorMesg += "Max gateway";
                        }
                        if (M2MInsufficientDeviceOverlap == 1)
                        {
                            if (nStatsData.troubleInfoOneErrorMesg != "")
                                nStatsData.troubleInfoOneErrorMesg += ", ";

                            nStatsData.troubleInfoOneErrorMesg += "Insufficient device overlap";
                        }
                        if (M2MLowRssiPair1 == 1)
                        {
                            if (nStatsData.troubleInfoOneErrorMesg != "")
                                nStatsData.troubleInfoOneErrorMesg += ", ";

                            nStatsData.troubleInfoOneErrorMesg += "Low RSSI between overlapping pair 1";
                        }
                        if (M2MLowRssiPair2 == 1)
                        {
                            if (nStatsData.troubleInfoOneErrorMesg != "")
                                nStatsData.troubleInfoOneErrorMesg += ", ";

                            nStatsData.troubleInfoOneErrorMesg += "Low RSSI between overlapping pair 2";
                        }
                        if (M2MHopLevel == 1)
                        {
                            if (nStatsData.troubleInfoOneErrorMesg != "")
                                nStatsData.troubleInfoOneErrorMesg += ", ";

                            nStatsData.troubleInfoOneErrorMesg += "Hop level more than 1";
                        }
                        if (M2MOverlapLinkLost == 1)
                        {
                            if (nStatsData.troubleInfoOneErrorMesg != "")
                                nStatsData.troubleInfoOneErrorMesg += ", ";

                            nStatsData.troubleInfoOneErrorMesg += "Overlapping link lost";
                        }
                        if (M2MGWRevJoin == 1)
                        {
                            if (nStatsData.troubleInfoOneErrorMesg != "")
                                nStatsData.troubleInfoOneErrorMesg += ", ";

                            nStatsData.troubleInfoOneErrorMesg += "Rejected From Master";
                        }
                        if (M2MSlaveRequestTimedOut == 1)
                        {
                            if (nStatsData.troubleInfoOneErrorMesg != "")
                                nStatsData.troubleInfoOneErrorMesg += ", ";

                            nStatsData.troubleInfoOneErrorMesg += "Slave Request Timed Out";
                        }
                    }
                }

                //Network ID 2
                numArray = new byte[4];
                // Second other-network entry, block bytes 37 to 45, same nine-byte shape.
                for (int index = 0; index < 4; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                uint networkID2 = 0;
                networkID2 = BitConverter.ToUInt32(numArray, 0);
                nStatsData.networkIdTwo = networkID2.ToString();

                //Firmware Version 2
                nStatsData.networkFirmwareVerTwo = getVersionInString(Convert.ToInt32(wPacket.Payload[iCounterForStatisticsData++]), false);

                //Network Mesh2Mesh ID 2
                nStatsData.networkMeshIdTwo = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Network OEM ID  2
                nStatsData.networkOEMIdTwo = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Network Trouble  2
                numArray = new byte[2];
                // Decoded into troubleInfoTwoErrorMesg with the same bit map.
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    var troubleInfo = Convert.ToInt32(numArray[0]);

                    string strZeros = string.Empty;
                    string strBinaryValue = UtilitySupport.DecimalToBase(troubleInfo, 2);
                    if (strBinaryValue.Length < 8)
                    {
                        for (int index = 0; index < 8 - strBinaryValue.Length; index++)
                        {
                            strZeros = strZeros + "0";
                        }
                        strBinaryValue = strZeros + strBinaryValue;
                    }

                    int M2MCompatibilityError = Convert.ToInt32(strBinaryValue.Substring(0, 1));
                    int M2MMaxGatewayExceed = Convert.ToInt32(strBinaryValue.Substring(1, 1));
                    int M2MInsufficientDeviceOverlap = Convert.ToInt32(strBinaryValue.Substring(2, 1));
                    int M2MLowRssiPair1 = Convert.ToInt32(strBinaryValue.Substring(3, 1));
                    int M2MLowRssiPair2 = Convert.ToInt32(strBinaryValue.Substring(4, 1));
                    int M2MHopLevel = Convert.ToInt32(strBinaryValue.Substring(5, 1));
                    int M2MOverlapLinkLost = Convert.ToInt32(strBinaryValue.Substring(6, 1));
                    int M2MGWRevJoin = Convert.ToInt32(strBinaryValue.Substring(7, 1));

                    int troubleInfo2 = Convert.ToInt32(numArray[1]);
                    strZeros = string.Empty;
                    strBinaryValue = UtilitySupport.DecimalToBase(troubleInfo2, 2);
                    if (strBinaryValue.Length < 8)
                    {
                        for (int index = 0; index < 8 - strBinaryValue.Length; index++)
                        {
                            strZeros = strZeros + "0";
                        }
                        strBinaryValue = strZeros + strBinaryValue;
                    }

                    int M2MSlaveRequestTimedOut = Convert.ToInt32(strBinaryValue.Substring(0, 1));

                    // Bytes read as 0x00, 0x01 set only the gateway rejoin bit and, on an empty
                    // message, give "Rejected From Master".
                    if (numArray[0] == 0 && numArray[1] == 0)
                    {
                        nStatsData.troubleInfoTwoErrorMesg = "No Trouble";
                    }
                    else
                    {
                        if (M2MCompatibilityError == 1)
                            nStatsData.troubleInfoTwoErrorMesg = "Firmware version compatibility";

                        if (M2MMaxGatewayExceed == 1)
                        {
                            if (nStatsData.troubleInfoTwoErrorMesg != "")
                                nStatsData.troubleInfoTwoErrorMesg += ", ";

                            nStatsData.troubleInfoTwoErrorMesg += "Max gateway";
                        }
                        if (M2MInsufficientDeviceOverlap == 1)
                        {
                            if (nStatsData.troubleInfoTwoErrorMesg != "")
                                nStatsData.troubleInfoTwoErrorMesg += ", ";

                            nStatsData.troubleInfoTwoErrorMesg += "Insufficient device overlap";
                        }
                        if (M2MLowRssiPair1 == 1)
                        {
                            if (nStatsData.troubleInfoTwoErrorMesg != "")
                                nStatsData.troubleInfoTwoErrorMesg += ", ";

                            nStatsData.troubleInfoTwoErrorMesg += "Low RSSI between overlapping pair 1";
                        }
                        if (M2MLowRssiPair2 == 1)
                        {
                            if (nStatsData.troubleInfoTwoErrorMesg != "")
                                nStatsData.troubleInfoTwoErrorMesg += ", ";

                            nStatsData.troubleInfoTwoErrorMesg += "Low RSSI between overlapping pair 2";
                        }
                        if (M2MHopLevel == 1)
                        {
                            if (nStatsData.troubleInfoTwoErrorMesg != "")
                                nStatsData.troubleInfoTwoErrorMesg += ", ";

                            nStatsData.troubleInfoTwoErrorMesg += "Hop level more than 1";
                        }
                        if (M2MOverlapLinkLost == 1)
                        {
                            if (nStatsData.troubleInfoTwoErrorMesg != "")
                                nStatsData.troubleInfoTwoErrorMesg += ", ";

                            nStatsData.troubleInfoTwoErrorMesg += "Overlapping link lost";
                        }
                        if (M2MGWRevJoin == 1)
                        {
                            if (nStatsData.troubleInfoTwoErrorMesg != "")
                                nStatsData.troubleInfoTwoErrorMesg += ", ";

                            nStatsData.troubleInfoTwoErrorMesg += "Rejected From Master";
                        }
                        if (M2MSlaveRequestTimedOut == 1)
                        {
                            if (nStatsData.troubleInfoTwoErrorMesg != "")
                                nStatsData.troubleInfoTwoErrorMesg += ", ";

                            nStatsData.troubleInfoTwoErrorMesg += "Slave Request Timed Out";
                        }
                    }
                }

                //Network ID 3
                numArray = new byte[4];
                // Third entry, block bytes 46 to 54; its trouble text goes to
                // troubleInfoThreeErrorMesg.
                for (int index = 0; index < 4; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                uint networkID3 = 0;
                networkID3 = BitConverter.ToUInt32(numArray, 0);
                nStatsData.networkIdThree = networkID3.ToString();

                //Firmware Version 3
                nStatsData.networkFirmwareVerThree = getVersionInString(Convert.ToInt32(wPacket.Payload[iCounterForStatisticsData++]), false);

                //Network Mesh2Mesh ID 3
                nStatsData.networkMeshIdThree = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Network OEM ID 3
                nStatsData.networkOEMIdThree = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Network Trouble 3
                numArray = new byte[2];
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    var troubleInfo = Convert.ToInt32(numArray[0]);

                    string strZeros = string.Empty;
                    string strBinaryValue = UtilitySupport.DecimalToBase(troubleInfo, 2);
                    if (strBinaryValue.Length < 8)
                    {
                        for (int index = 0; index < 8 - strBinaryValue.Length; index++)
                        {
                            strZeros = strZeros + "0";
                        }
                        strBinaryValue = strZeros + strBinaryValue;
                    }
                    int M2MCompatibilityError = Convert.ToInt32(strBinaryValue.Substring(0, 1));
                    int M2MMaxGatewayExceed = Convert.ToInt32(strBinaryValue.Substring(1, 1));
                    int M2MInsufficientDeviceOverlap = Convert.ToInt32(strBinaryValue.Substring(2, 1));
                    int M2MLowRssiPair1 = Convert.ToInt32(strBinaryValue.Substring(3, 1));
                    int M2MLowRssiPair2 = Convert.ToInt32(strBinaryValue.Substring(4, 1));
                    int M2MHopLevel = Convert.ToInt32(strBinaryValue.Substring(5, 1));
                    int M2MOverlapLinkLost = Convert.ToInt32(strBinaryValue.Substring(6, 1));
                    int M2MGWRevJoin = Convert.ToInt32(strBinaryValue.Substring(7, 1));

                    int troubleInfo2 = Convert.ToInt32(numArray[1]);
                    strZeros = string.Empty;
                    strBinaryValue = UtilitySupport.DecimalToBase(troubleInfo2, 2);
                    if (strBinaryValue.Length < 8)
                    {
                        for (int index = 0; index < 8 - strBinaryValue.Length; index++)
                        {
                            strZeros = strZeros + "0";
                        }
                        strBinaryValue = strZeros + strBinaryValue;
                    }

                    // A set top bit in the first byte read, as in 0x80, 0x00, reports only "Slave
                    // Request Timed Out".
                    int M2MSlaveRequestTimedOut = Convert.ToInt32(strBinaryValue.Substring(0, 1));

                    if (numArray[0] == 0 && numArray[1] == 0)
                    {
                        nStatsData.troubleInfoThreeErrorMesg = "No Trouble";
                    }
                    else
                    {
                        if (M2MCompatibilityError == 1)
                            nStatsData.troubleInfoThreeErrorMesg = "Firmware version compatibility";

                        if (M2MMaxGatewayExceed == 1)
                        {
                            if (nStatsData.troubleInfoThreeErrorMesg != "")
                                nStatsData.troubleInfoThreeErrorMesg += ", ";

                            nStatsData.troubleInfoThreeErrorMesg += "Max gateway";
                        }
                        if (M2MInsufficientDeviceOverlap == 1)
                        {
                            if (nStatsData.troubleInfoThreeErrorMesg != "")
                                nStatsData.troubleInfoThreeErrorMesg += ", ";

                            nStatsData.troubleInfoThreeErrorMesg += "Insufficient device overlap";
                        }
                        if (M2MLowRssiPair1 == 1)
                        {
                            if (nStatsData.troubleInfoThreeErrorMesg != "")
                                nStatsData.troubleInfoThreeErrorMesg += ", ";

                            nStatsData.troubleInfoThreeErrorMesg += "Low RSSI between overlapping pair 1";
                        }
                        if (M2MLowRssiPair2 == 1)
                        {
                            if (nStatsData.troubleInfoThreeErrorMesg != "")
                                nStatsData.troubleInfoThreeErrorMesg += ", ";

                            nStatsData.troubleInfoThreeErrorMesg += "Low RSSI between overlapping pair 2";
                        }
                        if (M2MHopLevel == 1)
                        {
                            if (nStatsData.troubleInfoThreeErrorMesg != "")
                                nStatsData.troubleInfoThreeErrorMesg += ", ";

                            nStatsData.troubleInfoThreeErrorMesg += "Hop level more than 1";
                        }
                        if (M2MOverlapLinkLost == 1)
                        {
                            if (nStatsData.troubleInfoThreeErrorMesg != "")
                                nStatsData.troubleInfoThreeErrorMesg += ", ";

                            nStatsData.troubleInfoThreeErrorMesg += "Overlapping link lost";
                        }
                        if (M2MGWRevJoin == 1)
                        {
                            if (nStatsData.troubleInfoThreeErrorMesg != "")
                                nStatsData.troubleInfoThreeErrorMesg += ", ";

                            nStatsData.troubleInfoThreeErrorMesg += "Rejected From Master";
                        }
                        if (M2MSlaveRequestTimedOut == 1)
                        {
                            if (nStatsData.troubleInfoThreeErrorMesg != "")
                                nStatsData.troubleInfoThreeErrorMesg += ", ";

                            nStatsData.troubleInfoThreeErrorMesg += "Slave Request Timed Out";
                        }
                    }
                }

                //Network ID 4
                numArray = new byte[4];
                // Fourth and last other-network entry, block bytes 55 to 63.
                for (int index = 0; index < 4; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                uint networkID4 = 0;
                networkID4 = BitConverter.ToUInt32(numArray, 0);
                nStatsData.networkIdFour = networkID4.ToString();

                //Firmware Version 4
                nStatsData.networkFirmwareVerFour = getVersionInString(Convert.ToInt32(wPacket.Payload[iCounterForStatisticsData++]), false);

                //Network Mesh2Mesh ID 4
                nStatsData.networkMeshIdFour = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Network OEM ID 4
                nStatsData.networkOEMIdFour = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Network Trouble 4
                numArray = new byte[2];
                // The trouble text for network 4 goes to troubleInfoFourErrorMesg.
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    var troubleInfo = Convert.ToInt32(numArray[0]);

                    string strZeros = string.Empty;
                    string strBinaryValue = UtilitySupport.DecimalToBase(troubleInfo, 2);
                    if (strBinaryValue.Length < 8)
                    {
                        for (int index = 0; index < 8 - strBinaryValue.Length; index++)
                        {
                            strZeros = strZeros + "0";
                        }
                        strBinaryValue = strZeros + strBinaryValue;
                    }

                    int M2MCompatibilityError = Convert.ToInt32(strBinaryValue.Substring(0, 1));
                    int M2MMaxGatewayExceed = Convert.ToInt32(strBinaryValue.Substring(1, 1));
                    int M2MInsufficientDeviceOverlap = Convert.ToInt32(strBinaryValue.Substring(2, 1));
                    int M2MLowRssiPair1 = Convert.ToInt32(strBinaryValue.Substring(3, 1));
                    int M2MLowRssiPair2 = Convert.ToInt32(strBinaryValue.Substring(4, 1));
                    int M2MHopLevel = Convert.ToInt32(strBinaryValue.Substring(5, 1));
                    int M2MOverlapLinkLost = Convert.ToInt32(strBinaryValue.Substring(6, 1));
                    int M2MGWRevJoin = Convert.ToInt32(strBinaryValue.Substring(7, 1));

                    int troubleInfo2 = Convert.ToInt32(numArray[1]);
                    strZeros = string.Empty;
                    strBinaryValue = UtilitySupport.DecimalToBase(troubleInfo2, 2);
                    if (strBinaryValue.Length < 8)
                    {
                        for (int index = 0; index < 8 - strBinaryValue.Length; index++)
                        {
                            strZeros = strZeros + "0";
                        }
                        strBinaryValue = strZeros + strBinaryValue;
                    }

                    int M2MSlaveRequestTimedOut = Convert.ToInt32(strBinaryValue.Substring(0, 1));

                    if (numArray[0] == 0 && numArray[1] == 0)
                    {
                        nStatsData.troubleInfoFourErrorMesg = "No Trouble";
                    }
                    else
                    {
                        if (M2MCompatibilityError == 1)
                            nStatsData.troubleInfoFourErrorMesg = "Firmware version compatibility";

                        if (M2MMaxGatewayExceed == 1)
                        {
                            if (nStatsData.troubleInfoFourErrorMesg != "")
                                nStatsData.troubleInfoFourErrorMesg += ", ";

                            nStatsData.troubleInfoFourErrorMesg += "Max gateway";
                        }
                        if (M2MInsufficientDeviceOverlap == 1)
                        {
                            if (nStatsData.troubleInfoFourErrorMesg != "")
                                nStatsData.troubleInfoFourErrorMesg += ", ";

                            nStatsData.troubleInfoFourErrorMesg += "Insufficient device overlap";
                        }
                        if (M2MLowRssiPair1 == 1)
                        {
                            if (nStatsData.troubleInfoFourErrorMesg != "")
                                nStatsData.troubleInfoFourErrorMesg += ", ";

                            nStatsData.troubleInfoFourErrorMesg += "Low RSSI between overlapping pair 1";
                        }
                        if (M2MLowRssiPair2 == 1)
                        {
                            if (nStatsData.troubleInfoFourErrorMesg != "")
                                nStatsData.troubleInfoFourErrorMesg += ", ";

                            nStatsData.troubleInfoFourErrorMesg += "Low RSSI between overlapping pair 2";
                        }
                        if (M2MHopLevel == 1)
                        {
                            if (nStatsData.troubleInfoFourErrorMesg != "")
                                nStatsData.troubleInfoFourErrorMesg += ", ";

                            nStatsData.troubleInfoFourErrorMesg += "Hop level more than 1";
                        }
                        if (M2MOverlapLinkLost == 1)
                        {
                            if (nStatsData.troubleInfoFourErrorMesg != "")
                                nStatsData.troubleInfoFourErrorMesg += ", ";

                            nStatsData.troubleInfoFourErrorMesg += "Overlapping link lost";
                        }
                        if (M2MGWRevJoin == 1)
                        {
                            if (nStatsData.troubleInfoFourErrorMesg != "")
                                nStatsData.troubleInfoFourErrorMesg += ", ";

                            nStatsData.troubleInfoFourErrorMesg += "Rejected From Master";
                        }
                        if (M2MSlaveRequestTimedOut == 1)
                        {
                            if (nStatsData.troubleInfoFourErrorMesg != "")
                                nStatsData.troubleInfoFourErrorMesg += ", ";

                            nStatsData.troubleInfoFourErrorMesg += "Slave Request Timed Out";
                        }
                    }
                }

                //Mesh2mesh overlap 1 ID
                numArray = new byte[4];
                // Three overlap entries follow, at block bytes 64 to 93. Each is a 4-byte network
                // ID and, for each of two devices, a FrmNet byte, a FrmOwn byte and an RSSI info
                // byte, ten bytes in all.
                for (int index = 0; index < 4; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                uint overlapID1 = 0;
                overlapID1 = BitConverter.ToUInt32(numArray, 0);
                nStatsData.networkIdOverlap1 = overlapID1.ToString();

                //Device 1 from its network - overlap 1
                nStatsData.sLCAddr_Dev1_FrmNet_Overlap1 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Device 1 RSSI sampled - overlap 1
                nStatsData.sLCAddr_Dev1_FrmOwn_Overlap1 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                // Convert.ToString in base 2 drops leading zeros, so the loop pads to eight
                // characters; the padded text itself is what net_RSSI_Dev1_Overlap1 stores.
                var infoOverlap1 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++], 2);
                for (int i = 0, len = (8 - infoOverlap1.Length); i < len; i++)
                {
                    infoOverlap1 = "0" + infoOverlap1;
                }

                nStatsData.net_RSSI_Dev1_Overlap1 = infoOverlap1;

                // The low four bits are an RSSI range code and bit 4 gives the device type letter.
                // 0x13, binary 00010011, yields code 0011, "RSSI more than -70 dBm and less than
                // -60 dBm", and "M ".
                string rssinetDev1Ovelap1 = nStatsData.net_RSSI_Dev1_Overlap1.Substring(4, 4);
                var networkTypeRSSI11 = nStatsData.net_RSSI_Dev1_Overlap1.Substring(3, 1);
                var ownTypeRSSI11 = nStatsData.net_RSSI_Dev1_Overlap1.Substring(3, 1);

                nStatsData.deviceTypeRSSI_1_1 = networkTypeRSSI11.ToString() == "1" ? "M " : "D ";
                nStatsData.deviceTypeRSSI_1_Own1 = ownTypeRSSI11.ToString() == "1" ? "M " : "D ";


                // Codes 0000 to 0100 set a message; codes 0101 and above leave
                // rssiOverlap1ErrorMesg as it was.
                if (rssinetDev1Ovelap1 == "0000")
                {
                    nStatsData.rssiOverlap1ErrorMesg = "Invalid RSSI";
                }
                if (rssinetDev1Ovelap1 == "0001")
                {
                    nStatsData.rssiOverlap1ErrorMesg = "RSSI more than - 50 dBm";
                }
                if (rssinetDev1Ovelap1 == "0010")
                {
                    nStatsData.rssiOverlap1ErrorMesg = "RSSI more than -60 dBm and less than -50 dBm";
                }
                if (rssinetDev1Ovelap1 == "0011")
                {
                    nStatsData.rssiOverlap1ErrorMesg = "RSSI more than -70 dBm and less than -60 dBm";
                }
                if (rssinetDev1Ovelap1 == "0100")
                {
                    nStatsData.rssiOverlap1ErrorMesg = "RSSI less than -70 dBm";
                }

                //Device 2 from its network - overlap 1
                nStatsData.sLCAddr_Dev2_FrmNet_Overlap1 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Device 2 RSSI sampled - overlap 1
                nStatsData.sLCAddr_Dev2_FrmOwn_Overlap1 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                // Device 2's info byte is padded the same way, but its type letter comes from bit
                // 5. 0x23, binary 00100011, gives "M " with the same RSSI range as above.
                infoOverlap1 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++], 2);
                for (int i = 0, len = (8 - infoOverlap1.Length); i < len; i++)
                {
                    infoOverlap1 = "0" + infoOverlap1;
                }

                nStatsData.net_RSSI_Dev2_Overlap1 = infoOverlap1;

                rssinetDev1Ovelap1 = nStatsData.net_RSSI_Dev2_Overlap1.Substring(4, 4);
                var networkTypeRSSI21 = nStatsData.net_RSSI_Dev2_Overlap1.Substring(2, 1);
                var ownTypeRSSI21 = nStatsData.net_RSSI_Dev2_Overlap1.Substring(2, 1);

                nStatsData.deviceTypeRSSI_2_1 = networkTypeRSSI21.ToString() == "1" ? "M " : "D ";
                nStatsData.deviceTypeRSSI_2_Own1 = ownTypeRSSI21.ToString() == "1" ? "M " : "D ";

                // Device 2 of overlap 1 writes rssiOverlap2ErrorMesg; each overlap device has its
                // own message field, numbered 1 to 6 in read order.
                if (rssinetDev1Ovelap1 == "0000")
                {
                    nStatsData.rssiOverlap2ErrorMesg = "Invalid RSSI";
                }
                if (rssinetDev1Ovelap1 == "0001")
                {
                    nStatsData.rssiOverlap2ErrorMesg = "RSSI more than - 50 dBm";
                }
                if (rssinetDev1Ovelap1 == "0010")
                {
                    nStatsData.rssiOverlap2ErrorMesg = "RSSI more than -60 dBm and less than -50 dBm";
                }
                if (rssinetDev1Ovelap1 == "0011")
                {
                    nStatsData.rssiOverlap2ErrorMesg = "RSSI more than -70 dBm and less than -60 dBm";
                }
                if (rssinetDev1Ovelap1 == "0100")
                {
                    nStatsData.rssiOverlap2ErrorMesg = "RSSI less than -70 dBm";
                }

                //Mesh2mesh overlap 2
                numArray = new byte[4];
                // Overlap 2, block bytes 74 to 83, repeats the ten-byte shape and writes
                // rssiOverlap3ErrorMesg and rssiOverlap4ErrorMesg.
                for (int index = 0; index < 4; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);

                uint overlapID2 = 0;
                overlapID2 = BitConverter.ToUInt32(numArray, 0);
                nStatsData.networkIdOverlap2 = overlapID2.ToString();

                //Device 1 from its network - overlap 2
                nStatsData.sLCAddr_Dev1_FrmNet_Overlap2 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Device 1 RSSI sampled - overlap 2
                nStatsData.sLCAddr_Dev1_FrmOwn_Overlap2 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                var infoOverlap2 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++], 2);
                for (int i = 0, len = (8 - infoOverlap2.Length); i < len; i++)
                {
                    infoOverlap2 = "0" + infoOverlap2;
                }

                nStatsData.net_RSSI_Dev1_Overlap2 = infoOverlap2;

                string rssinetDev1Ovelap2 = nStatsData.net_RSSI_Dev1_Overlap2.Substring(4, 4);
                // Device 1 again takes its type letter from bit 4.
                var networkTypeRSSI12 = nStatsData.net_RSSI_Dev1_Overlap2.Substring(3, 1);
                var ownTypeRSSI12 = nStatsData.net_RSSI_Dev1_Overlap2.Substring(3, 1);

                nStatsData.deviceTypeRSSI_1_2 = networkTypeRSSI12.ToString() == "1" ? "M " : "D ";
                nStatsData.deviceTypeRSSI_1_Own2 = ownTypeRSSI12.ToString() == "1" ? "M " : "D ";

                if (rssinetDev1Ovelap2 == "0000")
                {
                    nStatsData.rssiOverlap3ErrorMesg = "Invalid RSSI";
                }
                if (rssinetDev1Ovelap2 == "0001")
                {
                    nStatsData.rssiOverlap3ErrorMesg = "RSSI more than - 50 dBm";
                }
                if (rssinetDev1Ovelap2 == "0010")
                {
                    nStatsData.rssiOverlap3ErrorMesg = "RSSI more than -60 dBm and less than -50 dBm";
                }
                if (rssinetDev1Ovelap2 == "0011")
                {
                    nStatsData.rssiOverlap3ErrorMesg = "RSSI more than -70 dBm and less than -60 dBm";
                }
                if (rssinetDev1Ovelap2 == "0100")
                {
                    nStatsData.rssiOverlap3ErrorMesg = "RSSI less than -70 dBm";
                }

                //Device 2 from its network - overlap 2
                nStatsData.sLCAddr_Dev2_FrmNet_Overlap2 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Device 2 RSSI sampled - overlap 2 
                nStatsData.sLCAddr_Dev2_FrmOwn_Overlap2 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                infoOverlap2 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++], 2);
                for (int i = 0, len = (8 - infoOverlap2.Length); i < len; i++)
                {
                    infoOverlap2 = "0" + infoOverlap2;
                }

                nStatsData.net_RSSI_Dev2_Overlap2 = infoOverlap2;

                rssinetDev1Ovelap2 = nStatsData.net_RSSI_Dev2_Overlap2.Substring(4, 4);
                // Device 2 again takes its type letter from bit 5.
                var networkTypeRSSI22 = nStatsData.net_RSSI_Dev2_Overlap2.Substring(2, 1);
                var ownTypeRSSI22 = nStatsData.net_RSSI_Dev2_Overlap2.Substring(2, 1);

                nStatsData.deviceTypeRSSI_2_2 = networkTypeRSSI22.ToString() == "1" ? "M " : "D ";
                nStatsData.deviceTypeRSSI_2_Own2 = ownTypeRSSI22.ToString() == "1" ? "M " : "D ";


                if (rssinetDev1Ovelap2 == "0000")
                {
                    nStatsData.rssiOverlap4ErrorMesg = "Invalid RSSI";
                }
                if (rssinetDev1Ovelap2 == "0001")
                {
                    nStatsData.rssiOverlap4ErrorMesg = "RSSI more than - 50 dBm";
                }
                if (rssinetDev1Ovelap2 == "0010")
                {
                    nStatsData.rssiOverlap4ErrorMesg = "RSSI more than -60 dBm and less than -50 dBm";
                }
                if (rssinetDev1Ovelap2 == "0011")
                {
                    nStatsData.rssiOverlap4ErrorMesg = "RSSI more than -70 dBm and less than -60 dBm";
                }
                if (rssinetDev1Ovelap2 == "0100")
                {
                    nStatsData.rssiOverlap4ErrorMesg = "RSSI less than -70 dBm";
                }

                //Mesh2mesh overlap 3
                numArray = new byte[4];
                // Overlap 3, block bytes 84 to 93, writes rssiOverlap5ErrorMesg and
                // rssiOverlap6ErrorMesg.
                for (int index = 0; index < 4; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                uint overlapID3 = 0;
                overlapID3 = BitConverter.ToUInt32(numArray, 0);
                nStatsData.networkIdOverlap3 = overlapID3.ToString();

                //Device 1 from its network - overlap 3
                nStatsData.sLCAddr_Dev1_FrmNet_Overlap3 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);
                //Device 1 RSSI sampled - overlap 3
                nStatsData.sLCAddr_Dev1_FrmOwn_Overlap3 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                var infoOverlap3 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++], 2);
                for (int i = 0, len = (8 - infoOverlap3.Length); i < len; i++)
                {
                    infoOverlap3 = "0" + infoOverlap3;
                }

                nStatsData.net_RSSI_Dev1_Overlap3 = infoOverlap3;

                string rssinetDev1Ovelap3 = nStatsData.net_RSSI_Dev1_Overlap3.Substring(4, 4);
                var networkTypeRSSI13 = nStatsData.net_RSSI_Dev1_Overlap3.Substring(3, 1);
                var ownTypeRSSI13 = nStatsData.net_RSSI_Dev1_Overlap3.Substring(3, 1);

                nStatsData.deviceTypeRSSI_1_3 = networkTypeRSSI13.ToString() == "1" ? "M " : "D ";
                nStatsData.deviceTypeRSSI_1_Own3 = ownTypeRSSI13.ToString() == "1" ? "M " : "D ";

                if (rssinetDev1Ovelap3 == "0000")
                {
                    nStatsData.rssiOverlap5ErrorMesg = "Invalid RSSI";
                }
                if (rssinetDev1Ovelap3 == "0001")
                {
                    nStatsData.rssiOverlap5ErrorMesg = "RSSI more than - 50 dBm";
                }
                if (rssinetDev1Ovelap3 == "0010")
                {
                    nStatsData.rssiOverlap5ErrorMesg = "RSSI more than -60 dBm and less than -50 dBm";
                }
                if (rssinetDev1Ovelap3 == "0011")
                {
                    nStatsData.rssiOverlap5ErrorMesg = "RSSI more than -70 dBm and less than -60 dBm";
                }
                if (rssinetDev1Ovelap3 == "0100")
                {
                    nStatsData.rssiOverlap5ErrorMesg = "RSSI less than -70 dBm";
                }


                //Device 2 from its network - overlap 3
                nStatsData.sLCAddr_Dev2_FrmNet_Overlap3 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Device 2 RSSI sampled - overlap 3 
                nStatsData.sLCAddr_Dev2_FrmOwn_Overlap3 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                infoOverlap3 = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++], 2);
                for (int i = 0, len = (8 - infoOverlap3.Length); i < len; i++)
                {
                    infoOverlap3 = "0" + infoOverlap3;
                }

                nStatsData.net_RSSI_Dev2_Overlap3 = infoOverlap3;

                rssinetDev1Ovelap3 = nStatsData.net_RSSI_Dev2_Overlap3.Substring(4, 4);
                var networkTypeRSSI23 = nStatsData.net_RSSI_Dev2_Overlap3.Substring(2, 1);
                var ownTypeRSSI23 = nStatsData.net_RSSI_Dev2_Overlap3.Substring(2, 1);

                nStatsData.deviceTypeRSSI_2_3 = networkTypeRSSI23.ToString() == "1" ? "M " : "D ";
                nStatsData.deviceTypeRSSI_2_Own3 = ownTypeRSSI23.ToString() == "1" ? "M " : "D ";

                if (rssinetDev1Ovelap3 == "0000")
                {
                    nStatsData.rssiOverlap6ErrorMesg = "Invalid RSSI";
                }
                if (rssinetDev1Ovelap3 == "0001")
                {
                    nStatsData.rssiOverlap6ErrorMesg = "RSSI more than - 50 dBm";
                }
                if (rssinetDev1Ovelap3 == "0010")
                {
                    nStatsData.rssiOverlap6ErrorMesg = "RSSI more than -60 dBm and less than -50 dBm";
                }
                if (rssinetDev1Ovelap3 == "0011")
                {
                    nStatsData.rssiOverlap6ErrorMesg = "RSSI more than -70 dBm and less than -60 dBm";
                }
                if (rssinetDev1Ovelap3 == "0100")
                {
                    nStatsData.rssiOverlap6ErrorMesg = "RSSI less than -70 dBm";
                }

                //Mesh 2 mesh Sync Lost Count
                numArray = new byte[2];
                // The sync lost count, at block bytes 94 and 95, is decoded like the header
                // counters, low byte first.
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.mesh2MeshSyncLostCnt = HexToDec(strHexValue);
                }
                else
                {
                    nStatsData.mesh2MeshSyncLostCnt = "0";
                }

                //Mesh2Mesh Sync Lost Reason
                nStatsData.mesh2MeshLastSyncLostReason = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                //Mesh2Mesh Time Sync Retry Count
                numArray = new byte[2];
                // The time sync retry count takes bytes 97 and 98, after the one-byte last sync
                // lost reason; the algorithm run count then takes byte 99.
                for (int index = 0; index < 2; ++index)
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounterForStatisticsData++]);
                numArray = reverseArray(numArray);
                strHexValue = GetHexStringFromBytes(numArray);
                if (strHexValue != null)
                {
                    nStatsData.mesh2MeshTimeSyncRetryCnt = HexToDec(strHexValue);
                }
                else
                {
                    nStatsData.mesh2MeshTimeSyncRetryCnt = "0";
                }

                //Mesh2Mesh Reserved MAX_MESH2MESH_RESERVED_BYTES bytes
                nStatsData.mesh2MeshTimeSyncAlgoRunCnt = Convert.ToString(wPacket.Payload[iCounterForStatisticsData++]);

                // The final 20 bytes, block bytes 100 to 119, are copied one at a time, each in
                // its own try, so a short payload still advances the index by 20.
                byte[] bMaxMesh2MeshReserved = new byte[I_MESH2MESH_RESERVED_BYTES];

                for (int max2meshCounter = 0; max2meshCounter < I_MESH2MESH_RESERVED_BYTES; max2meshCounter++)
                {
                    try
                    {
                        bMaxMesh2MeshReserved[max2meshCounter] = wPacket.Payload[iCounterForStatisticsData++];
                        nStatsData.bArrayMesh2MeshReserved[max2meshCounter] = bMaxMesh2MeshReserved[max2meshCounter];
                    }
                    catch (Exception e)
                    {

                    }
                }

                // Reached only after all 120 bytes have been stepped over.
                returnStatus = 0;

            }
            catch (Exception e)
            {
                returnStatus = -1;
            }

            return returnStatus;
        }

        /// <summary>
        /// Indicates to convert the version byte into major.minor string format (5 bits major, 3 bits minor)
        /// </summary>
        /// <param name="iVersion">Int32 Value representing the version byte</param>
        /// <returns>string representing the version as major.minor</returns>
        public string getVersionInString(Int32 iVersion, bool isUSBSoftwareVersion = false)
        {
            // As an example, 26 is binary 00011010: its first five characters, 00011, give major 3
            // and its last three, 010, give minor 2, so the result is "3.2". A value that needs
            // more than eight binary digits returns an empty string, and any exception returns
            // "NA".
            try
            {
                Int32 m_minorversion = 0;
                Int32 m_majorversion = 0;

                string strDigit = UtilitySupport.DecimalToBase(iVersion, 2);

                // A binary string that comes back empty yields "0".
                if (strDigit.Equals(0) || strDigit.Equals(string.Empty))
                {
                    return "0";
                }

                string strZeros = string.Empty;

                if (strDigit.Length <= 8)
                {
                    for (int i = 0; i < 8 - strDigit.Length; i++)
                    {
                        strZeros = strZeros + "0";
                    }
                    strDigit = strZeros + strDigit;
                    strZeros = strDigit.Substring(0, 5);
                    m_majorversion = UtilitySupport.BaseToDecimal(strZeros, 2);
                    strZeros = strDigit.Substring(5);
                    m_minorversion = UtilitySupport.BaseToDecimal(strZeros, 2);
                    //minor version already convert to base 10
                    string strReturnValue = m_majorversion.ToString() + "." + m_minorversion.ToString();
                    // Only when isUSBSoftwareVersion is set is the text passed through
                    // GetLeadingZeroMinorVersion. The mesh-to-mesh callers pass false explicitly,
                    // and the record parsers rely on the default.
                    if (isUSBSoftwareVersion)
                    {
                        return WirelessPlugin.WirelessPlugin.GetLeadingZeroMinorVersion(strReturnValue);
                    }

                    return strReturnValue;
                }
                return "";
            }
            catch (Exception)
            {
                return "NA";
            }
        }

        /// <summary>
        /// Indicates to fill the network statistics for the device
        /// </summary>
        /// <param name="wPacket">Input value as node packet</param>
        /// <param name="iNumberOfDevice">Input value representing number of device</param>
        /// <param name="nStatsData">Input return value representing network statistics</param>
        /// <returns>Integer representing whether fill is success or not (i.e) returns 0 on success and -1 on failure</returns>
        public int fillNetworkStatData2(WirelessPacket wPacket, int iNumberOfDevice, NetworkStatisticsData nStatsData)
        {
            // Parses the neighbour RSSI reply with one running index. Byte 0 is the device count,
            // bytes 1 to 14 are two time stamps and the next 50 bytes are neighbour SLC addresses.
            // Each device then takes 56 bytes: 4 serial, 1 SLC, 1 type and 50 RSSI values. Three
            // devices therefore need 65 + 3 × 56 = 233 bytes. A shorter payload makes a read
            // throw; the catch returns -1 and the lists keep what was added.
            try
            {
                byte[] numArray = new byte[4];
                string strHexValue = string.Empty;

                int iCounter = 0;

                // Byte 0 gives how many device records follow, and the list below is sized from
                // it.
                int numberOfDevice = Convert.ToInt32(wPacket.Payload[iCounter++]);

                numArray = new byte[7];
                for (int index = 0; index < 7; ++index)
                {
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                }

                DateTime gatewayTime = getGatewayTime(numArray);

                numArray = new byte[7];
                for (int index = 0; index < 7; ++index)
                {
                    numArray[index] = Convert.ToByte(wPacket.Payload[iCounter++]);
                }

                DateTime localSensorNodeTime = getGatewayTime(numArray);

                // Computed as statsDateTime is in fillNetworkStatData, but stored in
                // statsDateTimeRSSI.
                TimeSpan ts = gatewayTime - localSensorNodeTime;
                nStatsData.statsDateTimeRSSI = DateTime.Now - ts;

                // The neighbour list is cleared before refilling, so after a successful read it
                // holds exactly this packet's 50 entries.
                nStatsData.SLCForNeighbors.Clear();
                for (int index = 0; index < I_NEIGHBORSNEW; ++index)
                {
                    // Each neighbour SLC address is stored as the byte's decimal text.
                    nStatsData.SLCForNeighbors.Add(wPacket.Payload[iCounter++].ToString());
                }

                // A new device list replaces any earlier one, and its index follows the record
                // order in the payload.
                nStatsData.lstDeviceStatisticsRSSI = new List<DeviceStatisticsRSSI>(numberOfDevice);
                for (int index1 = 0; index1 < numberOfDevice; ++index1)
                {
                    nStatsData.lstDeviceStatisticsRSSI.Add(new DeviceStatisticsRSSI());

                    numArray = new byte[4];
                    for (int index2 = 0; index2 < 4; ++index2)
                    {
                        numArray[index2] = Convert.ToByte(wPacket.Payload[iCounter++]);
                    }

                    uint serialNumber = 0;
                    serialNumber = BitConverter.ToUInt32(numArray, 0);
                    nStatsData.lstDeviceStatisticsRSSI[index1].DeviceSerialNumber = Convert.ToString(serialNumber);

                    nStatsData.lstDeviceStatisticsRSSI[index1].deviceSLCAddress = Convert.ToString(wPacket.Payload[iCounter++]);

                    // The type byte is cast as in the statistics records, so a byte with no
                    // matching member survives as a number.
                    nStatsData.lstDeviceStatisticsRSSI[index1].deviceType = (NodeType)wPacket.Payload[iCounter++];

                    // RSSI values are kept as decimal text in slots 0 to 49, the same index range
                    // as SLCForNeighbors.
                    for (int index2 = 0; index2 < I_NEIGHBORSNEW; ++index2)
                    {
                        nStatsData.lstDeviceStatisticsRSSI[index1].rSSIFromNeighbors[index2] = Convert.ToString(wPacket.Payload[iCounter++]);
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
        /// Indicates to get the datetime of the gateway
        /// </summary>
        /// <param name="bytearr">Input byte array</param>
        /// <returns>Datetime of the gateway in DateTime object format</returns>
        public DateTime getGatewayTime(byte[] bytearr)
        {
            // Returns the current time minus the time from the fixed reference date to the stamp
            // in bytearr. If the stamp cannot form a valid DateTime, it returns the current time
            // instead.
            string strYear;
            int year;
            int month;
            int day;
            int hour;
            int minute;
            int second;
            DateTime dtReferenceDate;
            TimeSpan tsBig;
            DateTime currentDTgateway;
            try
            {
                // Fields are read from the end of the array. For 7 bytes, index 0 is seconds, 1
                // minutes, 2 hour, 3 day and 4 month, and 5 and 6 are the year with index 6 as the
                // high byte; 0x34 at 5 and 0x12 at 6 give year 0x1234, which is 4660.
                byte[] yearBytes = new byte[2];
                yearBytes[0] = bytearr[bytearr.Length - 1];
                yearBytes[1] = bytearr[bytearr.Length - 2];

                strYear = string.Empty;

                strYear = GetHexStringFromBytes(yearBytes);
                strYear = HexToDec(strYear);
                year = Convert.ToInt32(strYear);

                month = Convert.ToInt32(bytearr[bytearr.Length - 3]);
                // Out-of-range month, day, minute and second values are replaced by 1. Hour is not
                // clamped, so an hour above 23, a zero month or day, or a day past the month's end
                // makes the constructor throw.
                if (month > 12)
                {
                    month = 1;
                }


                day = Convert.ToInt32(bytearr[bytearr.Length - 4]);
                if (day > 31)
                {
                    day = 1;
                }

                hour = Convert.ToInt32(bytearr[bytearr.Length - 5]);
                if (hour < 0)
                {
                    hour = Math.Abs(hour);
                }

                minute = Convert.ToInt32(bytearr[bytearr.Length - 6]);
                if (minute < 0)
                {
                    minute = Math.Abs(minute);
                }

                if (minute > 59)
                {
                    minute = 1;
                }

                second = Convert.ToInt32(bytearr[bytearr.Length - 7]);
                if (second < 0)
                {
                    second = Math.Abs(second);
                }

                if (second > 59)
                {
                    second = 1;
                }


                DateTime dtDeviceDate = new DateTime(year, month, day, hour, minute, second);

                // The same reference date is used in both time helpers, so stamps and spans from
                // either are measured from one origin.
                dtReferenceDate = new DateTime(2012, 1, 1, 0, 0, 0);
                // tsBig is negative for a stamp before the reference date, which moves the result
                // past the current time.
                tsBig = dtDeviceDate - dtReferenceDate;
                currentDTgateway = System.DateTime.Now;
                currentDTgateway = currentDTgateway.Subtract(tsBig);
            }
            catch (Exception e)
            {
                // Any failure, including an array shorter than 7 bytes, gives the current time.
                currentDTgateway = System.DateTime.Now;
            }

            return currentDTgateway;

        }
        /// <summary>
        /// Indicates to get the time elapsed between the base date and the date of the gateway
        /// </summary>
        /// <param name="bytearr">Input byte array</param>
        /// <returns>Elapsed time of the gateway in TimeSpan object format</returns>
        public TimeSpan getGatewayInstallationTime(byte[] bytearr)
        {
            // Reads the same 7-byte layout, with the same replacements, as getGatewayTime, but
            // returns only the TimeSpan from the reference date to the stamp. Any failure returns
            // a zero TimeSpan.
            TimeSpan retValue = new TimeSpan();
            try
            {
                byte[] yearBytes = new byte[2];
                yearBytes[0] = bytearr[bytearr.Length - 1];
                yearBytes[1] = bytearr[bytearr.Length - 2];

                string strYear = string.Empty;

                strYear = GetHexStringFromBytes(yearBytes);
                strYear = HexToDec(strYear);
                int year = Convert.ToInt32(strYear);
                
                int month = Convert.ToInt32(bytearr[bytearr.Length - 3]);
                if (month > 12)
                {
                    month = 1;
                }


                int day = Convert.ToInt32(bytearr[bytearr.Length - 4]);
                if (day > 31)
                {
                    day = 1;
                }

                int hour = Convert.ToInt32(bytearr[bytearr.Length - 5]);
                if (hour < 0)
                {
                    hour = Math.Abs(hour);
                }

                int minute = Convert.ToInt32(bytearr[bytearr.Length - 6]);
                if (minute < 0)
                {
                    minute = Math.Abs(minute);
                }

                if (minute > 59)
                {
                    minute = 1;
                }

                int second = Convert.ToInt32(bytearr[bytearr.Length - 7]);
                if (second < 0)
                {
                    second = Math.Abs(second);
                }

                if (second > 59)
                {
                    second = 1;
                }

                DateTime dtDeviceDate = new DateTime(year, month, day, hour, minute, second);

                DateTime dtReferenceDate = new DateTime(2012, 1, 1, 0, 0, 0);
                retValue = dtDeviceDate - dtReferenceDate;
                return retValue;
            }
            catch (Exception e)
            {
                return retValue;
            }           

        }

        /// <summary>
        /// Indicates to convert hex to decimal format
        /// </summary>
        /// <param name="strHex">Input value as hex</param>
        /// <returns>Value as decimal format</returns>
        private string HexToDec(string strHex)
        {
            // Parses the text as base 16 into a uint, so up to eight hex digits fit; more digits
            // give an OverflowException and an empty string. Other failures, such as non-hex
            // characters, are not caught here and reach the caller's catch.
            uint value = 0;
            try
            {
                value = Convert.ToUInt32(strHex, 16);
            }
            catch (OverflowException exc)
            {
                return "";
            }
            return value.ToString();
        }

        public static string GetHexStringFromBytes(byte[] bytes)
        {
            // Null or empty input throws rather than returning a value; every caller in this class
            // passes two or four bytes.
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }
            if (bytes.Length == 0)
            {
                throw new ArgumentOutOfRangeException("bytes", "The value must be greater than 0 bytes.");
            }
            StringBuilder builder = new StringBuilder(bytes.Length * 2);
            for (int i = 0; i < bytes.Length; i++)
            {
                // "X2" writes each byte as two upper-case hex digits, so {0x01, 0x2C} becomes
                // "012C", and the byte order in the array becomes the digit order in the text.
                builder.Append(bytes[i].ToString("X2", CultureInfo.CurrentCulture));
            }
            return builder.ToString();
        }


        /// <summary>
        /// Indicates to save the stats data to entities
        /// </summary>
        /// <param name="nStatData">Input value as stat data</param>
        /// <param name="m_objIProjectMgr">Input value as project manager</param>
        /// <param name="m_objRootEntity">Input value as root entity</param>
        /// <returns>Integer representing save on success and -1 on failure</returns>
        public int SaveGatewayStatsToEntities(NetworkStatisticsData nStatData, IProjectMgr m_objIProjectMgr, Entity m_objRootEntity)
        {
            return 0;
        }

        /// <summary>
        /// Indicatest to get the saved statistics
        /// </summary>
        /// <param name="m_objIProjectMgr">Input value as project manager</param>
        /// <param name="m_objRootEntity">Input value as root entity</param>
        /// <returns>NetworkStatistics data object on success and NULL on failure</returns>
        public NetworkStatisticsData getSavedStatistics(IProjectMgr m_objIProjectMgr, Entity m_objRootEntity)
        {

            // Rebuilds a payload from the saved entity text and runs fillNetworkStatData on it.
            // The saved text must follow the same byte layout, and the result still depends on the
            // selected node's version and the active region. Returns null when no payload can be
            // built or the parse reports -1.
            NetworkStatisticsData nStatsData = new NetworkStatisticsData();

            try
            {
                WirelessPacket objDiagnosticpacket = convertEntityIntoWirelessPacket(m_objIProjectMgr, m_objRootEntity);
                if (objDiagnosticpacket != null && objDiagnosticpacket.Payload != null)
                {
                    // The device count comes from byte 0 of the rebuilt payload.
                    if (fillNetworkStatData(objDiagnosticpacket, 0, nStatsData) == -1)
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
                return nStatsData;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Indicates to convert the entity into wireless packet
        /// </summary>
        /// <param name="m_objIProjectMgr">Input value as project manager</param>
        /// <param name="m_objRootEntity">Input value as root entity</param>
        /// <returns>Wireless packet</returns>
        public WirelessPacket convertEntityIntoWirelessPacket(IProjectMgr m_objIProjectMgr, Entity m_objRootEntity)
        {
            // Finds the DiagnosticView child of the root entity, loads it, and collects its
            // children with type code 44; only the first collected entity's StatsData text is
            // used. The text is split on '~' and each token parsed as a decimal byte, with an
            // empty token standing for 126, so "12~~7" becomes {12, 126, 7}. Returns null when no
            // such child exists, and the packet object without a payload set when a step throws.
            WirelessPacket obj = new WirelessPacket();
            try
            {
                StringBuilder strBData = new StringBuilder();
                m_objIProjectMgr.GetActiveProject();

                Entity objDetailview = m_objRootEntity.EntityCollection.GetEntity("DiagnosticView");
                m_objIProjectMgr.LoadEntityUptoLeaf(ref objDetailview);
                List<Entity> eStatCollection = new List<Entity>();
                foreach (Entity item in objDetailview.EntityCollection)
                {
                    // Only entities with type code 44 have their StatsData text read.
                    if (item.EntityTypeCode == 44)
                    {
                        eStatCollection.Add(item);
                    }
                }

                m_objIProjectMgr.LoadEntityUptoLeaf(ref objDetailview);

                ArrayList arrayList = new ArrayList();
                foreach (Entity item in eStatCollection)
                {
                    arrayList.Add(item.GetPropertyValue(strBRISARIAStorage));
                }

                if (arrayList.Count == 0)
                    return null;

                // A trailing '~' yields a final empty token, which also becomes 126.
                string[] strTemp = arrayList[0].ToString().Split('~');

                arrayList.Clear();

                foreach (string str in strTemp)
                {
                    if (str.Length == 0)//if the value is blank, substituting with 126
                        arrayList.Add("126");
                    else
                        arrayList.Add(str);
                }


                byte[] bArrayStatsData;

                // The payload length equals the token count.
                bArrayStatsData = new byte[arrayList.Count];
                int nCntr = 0;
                foreach (object item in arrayList)
                {
                    // Convert.ToByte on a string parses decimal text; non-numeric text or a value
                    // above 255 throws.
                    bArrayStatsData[nCntr++] = Convert.ToByte(item);
                }

                obj.Payload = new byte[bArrayStatsData.Length];
                bArrayStatsData.CopyTo(obj.Payload, 0);
                return obj;

            }
            catch (Exception)
            {
                return obj;
            }
        }

        /// <summary>
        /// Indicates to insert the statistics data
        /// </summary>
        /// <param name="objNetworkStatsBlob">Input value as input statistics object</param>
        /// <returns>Integer representing whether insert is successful or not (i.e) returns 0 on success and -1 on failure </returns>
        public int insertStatsData(NetworkStatisticsDataCollection objNetworkStatsBlob)
        {

            // Stores the collection in one new entity, as the NetworkStatisticsBlob property, then
            // saves all projects. Returns -1 for a null collection or list, or when any step
            // throws, for example when the project has no NetworkStatisticsView.
            try
            {
                if (objNetworkStatsBlob == null || objNetworkStatsBlob.lstStatsData == null)
                {
                    return -1;
                }

                Entity objProject = WirelessPlugin.WirelessPlugin.m_objIProjectMgr.GetActiveProject();
                
                Entity objProductEntity = objProject.EntityCollection.GetEntity("NetworkStatisticsView").EntityCollection.GetEntity("NetworkStatisticsData");

                Entity objDiagnosticView = objProject.EntityCollection.GetEntity("NetworkStatisticsView");

                // clearEntityData is called on the view before the new entity is created, and the
                // parent IDs are read after that call.
                WirelessPlugin.WirelessPlugin.objScanForm.clearEntityData(objDiagnosticView, "NetworkStatisticsData");

                string strDiagnosticViewID = objProductEntity.GetPropertyValue("Id");
                
                string strProjectEntityID = objProject.GetPropertyValue("Id");

                // The new entity gets type code 56 and is created under the project and
                // NetworkStatisticsData IDs before being attached to the view.
                Entity objCreateNewEntity = WirelessPlugin.WirelessPlugin.m_objIProjectMgr.CreateEntity(
                    strProjectEntityID,
                    strDiagnosticViewID,
                    Convert.ToInt32(56),
                    true);                       

               WirelessPlugin.WirelessPlugin.m_objIProjectMgr.AddToParent(objCreateNewEntity, objDiagnosticView);

               // The property is set after AddToParent and before SaveAllProject.
               objCreateNewEntity.SetPropertyValueAsObject<NetworkStatisticsDataCollection>("NetworkStatisticsBlob", objNetworkStatsBlob);

                WirelessPlugin.WirelessPlugin.m_objIProjectMgr.SaveAllProject();
               

                return 0;
            }
            catch (Exception)
            {
                return -1;
            }

        }

        /// <summary>
        /// Indicates to fetch the statistics data
        /// </summary>
        /// <returns>Network statistics collection data</returns>
        public NetworkStatisticsDataCollection fetchStatsData()
        {
            // Returns the NetworkStatisticsBlob of the last NetworkStatisticsData entity found
            // under the view. Returns null when the view is missing, when no such entity exists,
            // or when a step throws.
            try
            {
                NetworkStatisticsDataCollection objNetworkStatsBlob = null;
                Entity objProject = WirelessPlugin.WirelessPlugin.m_objIProjectMgr.GetActiveProject();                

                EntityCollection eStatCollection = new EntityCollection();
                Entity objDiagnosticView = objProject.EntityCollection.GetEntity("NetworkStatisticsView");
                // A project without the view returns null before any search.
                if (objDiagnosticView == null)
                    return null;

                objDiagnosticView.EntityCollection.GetCollectionOfType("NetworkStatisticsData", ref eStatCollection);              

                // Each iteration overwrites the result, so with several entities only the last
                // one's blob is returned.
                foreach (Entity item in eStatCollection)
                {
                    objNetworkStatsBlob = item.GetPropertyValueAsObject<NetworkStatisticsDataCollection>("NetworkStatisticsBlob");
                }

                return objNetworkStatsBlob;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Picks the collection whose first NetworkStatisticsData has the latest statsDateTime,
        /// skipping null and empty collections. SortedList keeps its keys in ascending order, so
        /// the last value is the newest; null is returned when nothing qualifies.
        /// </summary>
        private NetworkStatisticsDataCollection fetchValidStatData(List<NetworkStatisticsDataCollection> networkStatCollection)
        {
            SortedList<DateTime, NetworkStatisticsDataCollection> statDateVsStatsObj = new SortedList<DateTime, NetworkStatisticsDataCollection>();

            foreach (NetworkStatisticsDataCollection netStatCollection in networkStatCollection)
            {
                if (netStatCollection != null && netStatCollection.lstStatsData.Count > 0)
                {
                    NetworkStatisticsData netStatData = null;
                    netStatData = netStatCollection.lstStatsData[0];

                    // When two collections share a first time stamp, the one met first is kept and
                    // the later one is ignored.
                    if (!statDateVsStatsObj.Keys.Contains(netStatData.statsDateTime))
                    {
                        statDateVsStatsObj.Add(netStatData.statsDateTime, netStatCollection);
                    }
                }
            }

            if (statDateVsStatsObj.Count > 0)
            {
                // For first stamps at time T and at T plus five minutes, this returns the second
                // collection.
                return statDateVsStatsObj.Values[statDateVsStatsObj.Count - 1];
            }

            return null;
        }

    }
}
