using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using Honeywell.WirelessTool.DiagnosticView.Business;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Static helpers that split mesh history packets into one event packet per detected event.
    /// GetIndividualPackets also adds entries to static collections on EventManager and
    /// WirelessPlugin, so each call has effects beyond its return value.
    /// </summary>
    public static class HistoryRelatedCommonFunctions
    {
        #region CheckTrouble Functions

        #region for scenario (chkPartiallyLinkLoss)
        /// <summary>
        /// This function will determine there was any link loss event in the current packet . 
        /// </summary>
        /// <param name="packet">Current Packet</param>
        /// <param name="bytearrSubPacket">Payload of current packet</param>
        /// <returns>True if there was any event regarding link loss </returns>
        /// <remarks></remarks>
        public static bool WasTherePartialLinkLoss(WirelessPacket packet, byte[] bytearrSubPacket)
        {
            // A sub-packet shorter than six bytes throws inside the try and is reported as no link
            // loss.
            try
            {
                // Convert.ToString(value, 2) writes the most significant bit first, so after
                // left-padding index 0 is 0x80 and index 1 is 0x40. Example: 0x45 gives "1000101",
                // padded to "01000101", and index 1 is '1', so the result is true.
                string strbits = Convert.ToString(bytearrSubPacket[5], 2);

                for (int iCount = 8 - strbits.Length; iCount > 0; iCount--)
                    strbits = "0" + strbits;

                if (strbits[1].ToString().Equals("1"))
                    return true;
            }
            catch
            {
            }
            return false;
        }
        #endregion

        #region Copy Header

        /// <summary>
        /// Copy Header function will copy the common data from one packet to another packet . 
        /// </summary>
        /// <param name="fromPacket">From packet</param>
        /// <param name="toPacket">To packet</param>
        /// <remarks></remarks>
        public static void CopyHeader(WirelessPacket fromPacket, ref WirelessPacket toPacket)
        {
            // Only these four header fields are copied; Payload stays as the caller sets it. Any
            // exception, such as a null packet, is swallowed and leaves the remaining fields
            // uncopied.
            try
            {
                toPacket.SerialNo = fromPacket.SerialNo;
                toPacket.NodeType = fromPacket.NodeType;
                toPacket.NodeState = fromPacket.NodeState;
                toPacket.MessageType = fromPacket.MessageType;
            }
            catch
            {
            }
        }
        #endregion

        #region to check follwing event parameters
        /// <summary>
        ///check  for fault triggered and restored event
        /// </summary>
        /// <param name="packet">Current Packet</param>
        /// <param name="bytearrSubPacket">Payload of current packet</param>
        /// <returns>true if fault triggered and restored event is present</returns>
        public static bool WasThereTroubleChange(WirelessPacket packet, byte[] bytearrSubPacket)
        {
            // An array shorter than nine bytes throws and is reported as no change.
            try
            {
                // Modulo 128 drops the top bit, which GetIndividualPackets reads from byte 7 as
                // the node number, so only the low seven trouble bits count. Example: 0x85 and
                // 0x05 compare equal and give false.
                if ((bytearrSubPacket[7]) % 128 == (bytearrSubPacket[8]) % 128)
                    return false;

                return true;
            }
            catch (Exception e1)
            {
            }
            return false;
        }

        /// <summary>
        /// Checks the AV Trouble
        /// </summary>
        /// <param name="packet">Current Packet</param>
        /// <param name="bytearrSubPacket">Payload of current packet</param>
        /// <returns>true if AV Trouble</returns>
        public static bool WasThereAVTrouble(WirelessPacket packet, byte[] bytearrSubPacket)
        {
            try
            {
                // Byte 11 exists only in the twelve-byte sub-packets; a shorter array throws and
                // gives false.
                int intevt1 = Convert.ToInt32(bytearrSubPacket[11]);
                string strAppend = string.Empty;
                string strBitsString = UtilitySupport.DecimalToBase(intevt1, 2);
                // Left-pads to eight characters so the fixed positions below always refer to the
                // same bits, whatever the value.
                if (strBitsString.Length < 8)
                {
                    for (int counter = 8 - strBitsString.Length, i = 0; i < counter; i++)
                        strAppend = strAppend + "0";
                    strBitsString = strAppend + strBitsString;
                }
                if (!string.IsNullOrEmpty(strBitsString))
                {
                    int intEvtVoltage = strBitsString.Substring(6, 1).Equals("0") ? 0 : 1;
                    bool evtBatteryVoltage = strBitsString.Substring(7, 1).Equals("0") ? false : true;
                    bool evtExtV = strBitsString.Substring(2, 1).Equals("0") ? false : true;
                    bool evtDCV = strBitsString.Substring(3, 1).Equals("0") ? false : true;
                    // True when position 6 differs from position 2, or position 7 differs from
                    // position 3, of the padded string. GetIndividualPackets repeats this split so
                    // that it can emit one packet per mismatch.
                    if (intEvtVoltage != (evtExtV == true ? 1 : 0) || evtBatteryVoltage != evtDCV)
                    {
                        return true;
                    }
                    else
                        return false;

                }
                else
                    return false;
            }
            catch (Exception e1)
            {
            }
            return false;
        }
        #endregion

        #region Functions
        /// <summary>
        /// Convert specified bits string to eight bits
        /// </summary>
        /// <param name="strParam">strParam was a string</param>
        /// <returns>with eight bits string value</returns>
        /// <remarks></remarks>
        public static string ConvertToEightBitsString(string strParam)
        {
            try
            {
                // Example: "101" becomes "00000101". Strings of eight or more characters come back
                // unchanged. A null argument throws inside the try, and null is returned.
                if (strParam.Length < 8)
                {
                    for (int counter = 8 - strParam.Length, i = 0; i < counter; i++)
                        strParam = "0" + strParam;
                }
            }

            catch
            {


            }
            return strParam;
        }

        /// <summary>
        /// checks for trouble and determines if the trouble is active or restored
        /// </summary>
        /// <param name="strNewTroubleState">Bit value of the new trouble state</param>
        /// <param name="strOldTroubleState">Bit value of the previous trouble state</param>
        /// <param name="bIsactive">Out parameter which will specify if the trouble is active or restored</param>
        /// <param name="nBitIndex">Index of the checked bit</param>
        /// <returns>true if trouble else false</returns>
        public static bool IsTroublePresent(string strNewTroubleState, string strOldTroubleState, out bool bIsactive, int nBitIndex)
        {
            bIsactive = false;
            try
            {
                bool bResult = false;

                // Each argument is a single '0' or '1' character, so the modulo leaves it
                // unchanged. A non-digit string throws, and the method returns false with
                // bIsactive false.
                int nCurrent = (Convert.ToInt32(strNewTroubleState)) % 128;
                int nPrev = (Convert.ToInt32(strOldTroubleState)) % 128;

                // Equal bits mean no event. A change to 1 is reported as active, and a change to 0
                // as restored.
                if (nCurrent == nPrev)
                    bResult = false;
                else if (nCurrent == 1)
                {
                    bResult = true;
                    bIsactive = true;
                }
                else
                {
                    bResult = true;
                    bIsactive = false;
                }

                return bResult;
            }
            catch (Exception e1)
            {
                return false;
            }
        }
        #endregion
        #endregion

        #region Misc Functions
        /// <summary>
        /// to create history events data bytes
        /// </summary>
        /// <param name="bArray">bArray</param>
        /// <param name="iConvertor">iConvertor</param>
        /// <returns>byte</returns>
        public static byte[] createHistoryEventsDataBytes(byte[] bArray, int iConvertor)
        {
            try
            {
                // Selector values: 0 and 4 return bytes 2 to 5; 1 and 2 drop the first eight
                // bytes; 3 drops the first nine. Any other value returns null.
                if (iConvertor == 0)
                {
                    //get the serial bits from the received 337 packet
                    int iStart = 2;
                    byte[] bArraySerialNum = new byte[4];
                    for (int iSerialByte = 0; iSerialByte < 4; iSerialByte++)
                    {
                        bArraySerialNum[iSerialByte] = bArray[iStart];
                        iStart++;
                    }
                    return bArraySerialNum;
                }
                else if (iConvertor == 1)
                {
                    //get the payload from the 337 packet
                    //after removing the first eight bytes
                    byte[] bArrayPacket = new byte[bArray.Length - 8];
                    int iCounter = 8;
                    int iIndex = 0;
                    while (iCounter < bArray.Length)
                    {
                        bArrayPacket[iIndex] = bArray[iCounter];
                        iCounter++;
                        iIndex++;
                    }
                    return bArrayPacket;
                }
                else if (iConvertor == 2)
                {
                    //get the pieces of packets parsed from 337 packet
                    //after removing the first eight bytes
                    byte[] bArrayPacket = new byte[bArray.Length - 8];
                    int iCounter = 8;
                    int iIndex = 0;
                    while (iCounter < bArray.Length)
                    {
                        bArrayPacket[iIndex] = bArray[iCounter];
                        iCounter++;
                        iIndex++;
                    }
                    return bArrayPacket;
                }
                else if (iConvertor == 3)
                {
                    //get the pieces of packets parsed from '336 packet'
                    byte[] bArrayPacket = new byte[bArray.Length - 9];
                    int iCounter = 9;
                    int iIndex = 0;
                    while (iCounter < bArray.Length)
                    {
                        bArrayPacket[iIndex] = bArray[iCounter];
                        iCounter++;
                        iIndex++;
                    }
                    return bArrayPacket;
                }
                else if (iConvertor == 4)
                {
                    //get the serial bits from the received '336' packet
                    int iStart = 2;
                    byte[] bArraySerialNum = new byte[4];
                    for (int iSerialByte = 0; iSerialByte < 4; iSerialByte++)
                    {
                        bArraySerialNum[iSerialByte] = bArray[iStart];
                        iStart++;
                    }
                    return bArraySerialNum;
                }
                return null;
            }
            catch (Exception e1)
            {
                // An array too short for the chosen selector throws, either on the negative array
                // size or on indexing, and comes back as null, the same as an unknown selector.
                return null;
            }
        }


        /// <summary>
        /// for showing debug messages
        /// </summary>
        /// <param name="bytes">Byte array</param>
        /// <returns>Message</returns>
        public static string PrintByteArray(List<byte> bytes)
        {
            // Example: bytes 1 and 2 give "{ 1, 2, }", and an empty list gives "{ }". A null list
            // throws, since nothing here catches it.
            var sb = new StringBuilder("{ ");
            foreach (var b in bytes)
            {
                sb.Append(b + ", ");
            }
            sb.Append("}");
            return sb.ToString();
        }
        /// <summary>
        /// This function consists of series of conditions that will determine whether a device loss event is present or not.
        /// </summary>
        /// <param name="packet">Current packet</param>
        /// <param name="bytearrSubPacket">Payload of current packet which consists of device loss event if present</param>
        /// <returns>True if a device loss event is present</returns>
        public static bool WasThereDeviceLoss(WirelessPacket packet, byte[] bytearrSubPacket)
        {
            try
            {
                //First bit of the payload[5] ->   0X80 -> 1000 0000
                string strbit = Convert.ToString(bytearrSubPacket[5], 2);

                for (int iCount = 8 - strbit.Length; iCount > 0; iCount--)
                    strbit = "0" + strbit;

                // Index 0 of the padded string is the 0x80 bit. A sub-packet shorter than six
                // bytes throws and counts as no device loss.
                if (strbit[0].ToString().Equals("1"))
                    return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// off packets wth message type 0x36 and 0x37 are mixed in nature so that 
        /// each individual packets piece should be breaked and added into separate list 
        /// for individual evaluation 
        /// This function is called when events are checked for 0x337 packets
        /// </summary>
        /// <param name="packet">Current Packet</param>
        /// <param name="nIndexOfPacket">Index Of Packet</param>
        /// <returns>Individual Packets</returns>
        public static List<WirelessPacket> GetIndividualPackets(WirelessPacket packet, int nIndexOfPacket)
        {
            uint uintSerialnum = 0;
            byte[] bytearrSerialNo = new byte[4];
            string strToAppend = string.Empty;

            List<WirelessPacket> lstIndividualPackets = new List<WirelessPacket>();
            // Any exception stops the split and returns the packets built so far. Mapping entries
            // already added stay in place.
            try
            {
                //Get the payload length
                int iPayloadlength = packet.Payload.Length;

                //Length of individual sub packet for 337 packet
                int iSubPacketLen = 10;
                //Number of additional counter byte per individual sub packet 
                if(ToolGlobals.bIsVersion3Onwards == true)
                    iSubPacketLen += 2;

                //The starting index of slc in all the sub packets of 0x337 packet
                int nIndexOfSLC = 4;
                // Two leading bytes precede the sub-packets and seven trailing bytes follow them,
                // so both are excluded before counting. Example: a 33-byte payload with
                // twelve-byte sub-packets holds (33 - 9) / 12 = 2 sub-packets, at offsets 2 and
                // 14, and the tail is bytes 26 to 32. Leftover bytes short of a full sub-packet
                // are ignored.
                iPayloadlength -= 9;
                // Each sub-packet is checked for device loss, trouble, power supply and partial
                // link loss, in that order. One sub-packet can yield several packets, and the
                // output order and index numbers follow this sequence.
                WirelessPacket objPacket = null;
                //Loop through the total sub packet length to break the payload
                //into different individual payloads in to separate packets
                for (int i = 0; i < iPayloadlength / iSubPacketLen; i++)
                {
                    //Get the individual sub packet byte array
                    byte[] bytearrSubPacket = new byte[iSubPacketLen];
                    //Copy the sub packet from index 2 onwards to get only the sub packet specified by the i th index
                    for (int j = 0; j < iSubPacketLen; j++)
                    {
                        // Sub-packet layout as read below: bytes 0 to 3 serial, 4 SLC address, 5
                        // flags with the slot in the low six bits, 7 new and 8 old trouble bits, 9
                        // to 11 extra fields.
                        bytearrSubPacket[j] = packet.Payload[2 + (i * iSubPacketLen) + j];
                    }

                    #region Device Loss Query
                    //Check the individual packets piece for device loss event
                    if (WasThereDeviceLoss(packet, bytearrSubPacket))
                    {
                        //Copy the header
                        objPacket = new WirelessPacket();
                        CopyHeader(packet, ref objPacket);
                        objPacket.Payload = new byte[16];
                        // Device loss packet: code 0x04, serial at 1 to 4, the source's last seven
                        // bytes at 9 to 15, then fields at 6, 7 and 10.
                        objPacket.Payload[0] = 0x04;

                        //Copy the serial number of the individual packets piece
                        for (int counter = 0; counter < 4; counter++)
                        {
                            objPacket.Payload[1 + counter] = bytearrSubPacket[counter];
                            bytearrSerialNo[counter] = bytearrSubPacket[counter];
                        }

                        //Copy the rest of the bytes
                        byte COUNTER = 7;
                        // Copies the source payload's last seven bytes into the last seven slots,
                        // with COUNTER running from 7 down to 1. Example: for a 16-byte target,
                        // target[9] = source[len - 7] through target[15] = source[len - 1].
                        for (byte counter = (byte)(objPacket.Payload.Length - 7); counter < objPacket.Payload.Length; counter++)
                        {
                            objPacket.Payload[counter] = packet.Payload[packet.Payload.Length - COUNTER];
                            COUNTER--;
                        }
                        
                        if (bytearrSerialNo != null)
                        {
                            // BitConverter uses the machine byte order, little-endian on x86
                            // Windows, so sub-packet byte 0 is the least significant. The decimal
                            // text replaces the serial that CopyHeader copied.
                            uintSerialnum = BitConverter.ToUInt32(bytearrSerialNo, 0);

                            objPacket.SerialNo = uintSerialnum.ToString();
                            // Only the first SLC address seen for a serial is kept. The
                            // ContainsKey check also keeps Add from throwing on a repeated serial.
                            if (EventManager.indexToSlcAddressMapping.ContainsKey(objPacket.SerialNo) == false)
                            {
                                EventManager.indexToSlcAddressMapping.Add(objPacket.SerialNo, bytearrSubPacket[4].ToString());
                            }
                        }
                        if (WirelessPlugin.objDiagnosticPlugin != null)
                        {
                            objPacket.Payload[6] = WirelessPlugin.objDiagnosticPlugin.GetSlotNumberFromSerialNumber(bytearrSerialNo);
                        }
                        // These writes run after the tail copy, so index 10 replaces a byte taken
                        // from the tail.
                        objPacket.Payload[10] = bytearrSubPacket[5];
                        objPacket.Payload[6] = bytearrSubPacket[4];
                        objPacket.Payload[7] = bytearrSubPacket[7];
                        lstIndividualPackets.Add(objPacket);
                        // nIndexOfPacket is passed by value, so these increments stay local. To
                        // continue the numbering, the caller has to advance its own index by the
                        // number of packets returned.
                        WirelessPlugin.lstIndexToSerialNumSLCMapping.Add(nIndexOfPacket++, new KeyValuePair<string, string>(objPacket.SerialNo.ToString(), bytearrSubPacket[nIndexOfSLC].ToString()));

                    }
                    #endregion

                    #region Trouble query
                    if (WasThereTroubleChange(packet, bytearrSubPacket))
                    {
                        int nLengthStringByte = 7;
                        int nStringByteRestored = 8;
                        //Get the state value
                        string strNewTroubRestVal = Convert.ToString(bytearrSubPacket[nLengthStringByte], 2);
                        string strOldTroubRestVal = Convert.ToString(bytearrSubPacket[nStringByteRestored], 2);
                        //Append '0' char to make it of maximum byte length
                        int nLen = 8 - strNewTroubRestVal.Length;
                        for (int nCnt = 0; nCnt < nLen; nCnt++)
                            strNewTroubRestVal = "0" + strNewTroubRestVal;

                        nLen = 8 - strOldTroubRestVal.Length;
                        for (int nCnt = 0; nCnt < nLen; nCnt++)
                            strOldTroubRestVal = "0" + strOldTroubRestVal;

                        // Position 0 is skipped because it carries the node number; positions 1 to
                        // 7 are the trouble bits.
                        bool bistrouble = false;

                        //Start from the second bit to get the status values
                        for (int nCount1 = 1; nCount1 < strNewTroubRestVal.Length; nCount1++)
                        {
                            // The test also passes when both bits are 1, but IsTroublePresent then
                            // returns false. So only changed bits produce packets, one packet per
                            // changed bit.
                            if (strNewTroubRestVal[nCount1].ToString() != strOldTroubRestVal[nCount1].ToString() ||
                                     strNewTroubRestVal[nCount1].ToString() != "0")
                            {
                                if (IsTroublePresent(strNewTroubRestVal[nCount1].ToString(), strOldTroubRestVal[nCount1].ToString(), out bistrouble, nCount1))
                                {
                                    //Copy the header
                                    objPacket = new WirelessPacket();
                                    CopyHeader(packet, ref objPacket);
                                    //Payload length depends on the firmware version
                                    if (!ToolGlobals.bIsVersion2)
                                    {
                                        // Length depends on the flags: 15 when bIsVersion2 is
                                        // clear, otherwise 19 for version 3 onwards, otherwise 16.
                                        // The first test wins, so version 3 onwards gets 19 bytes
                                        // only while bIsVersion2 is also set.
                                        objPacket.Payload = new byte[15];
                                    }
                                    else if (ToolGlobals.bIsVersion3Onwards) //ADDED VERSION 2.01.06 DUE TO NEW TROUBLE BITS
                                    {
                                        objPacket.Payload = new byte[19];//0 to 18 =19 bytes

                                    }
                                    else // v2.1.5
                                        objPacket.Payload = new byte[16];
                                    
                                    // Trouble packet: 0x50 0x01, serial at 2 to 5, node number at
                                    // 6, event code at 7, version fields at 8 to 10, and the tail
                                    // in the last seven bytes. The event code is 8 minus the bit
                                    // position, plus 128 when active. Example: new 0x05 and old
                                    // 0x01 differ at position 5, giving 3, which is sent as 131.
                                    objPacket.Payload[0] = 0x50;
                                    objPacket.Payload[1] = 0x01;

                                    #region SN extraction and Fire fighter nodenumber
                                    //Get the serial number
                                    for (int nCnt = 0; nCnt < 4; nCnt++)
                                    {
                                        objPacket.Payload[nCnt + 2] = bytearrSubPacket[nCnt];
                                        bytearrSerialNo[nCnt] = bytearrSubPacket[nCnt];
                                    }

                                    if (WirelessPlugin.objDiagnosticPlugin != null)
                                    {
                                        // This is the top bit of the new-state byte, so the value
                                        // is 0 or 1. Without a plugin instance, index 6 stays 0.
                                        int intFlFfNodeNumber = bytearrSubPacket[7] / 128;
                                        objPacket.Payload[6] = byte.Parse(intFlFfNodeNumber.ToString());
                                    }
                                    #endregion

                                    //In case of actived of restored , make the 8th byte accouding
                                    if (bistrouble == true)
                                        objPacket.Payload[7] = Convert.ToByte(128 + (strNewTroubRestVal.Length - nCount1));
                                    else
                                        objPacket.Payload[7] = Convert.ToByte(strNewTroubRestVal.Length - nCount1);

                                    //With bIsVersion2 set, index 8 carries an extra field
                                    if (ToolGlobals.bIsVersion2)
                                    {
                                        // With 16 bytes the tail starts at 9, and with 19 bytes at
                                        // 12, so these fields sit in front of it. Index 8 is
                                        // written only when bIsVersion2 is set, and in that case
                                        // the tail never reaches it.
                                        objPacket.Payload[8] = bytearrSubPacket[9];
                                    }
                                    //ADDED VERSION 2.01.06 DUE TO NEW TROUBLE BITS
                                    if (ToolGlobals.bIsVersion3Onwards)
                                    {
                                        //For AV trouble voltage and Typeof event will be used for PS monitor and what is the last healthy state of the Power Supply
                                        objPacket.Payload[9] = bytearrSubPacket[10];
                                        objPacket.Payload[10] = bytearrSubPacket[11];
                                    }

                                    //Copy the rest of the bytes
                                    byte COUNTER = 7;
                                    // Same tail copy. It runs after the fields above, so the tail
                                    // wins wherever they overlap.
                                    for (byte counter = (byte)(objPacket.Payload.Length - 7); counter < objPacket.Payload.Length; counter++)
                                    {
                                        objPacket.Payload[counter] = packet.Payload[packet.Payload.Length - COUNTER];
                                        COUNTER--;
                                    }

                                    if (bytearrSerialNo != null)
                                    {
                                        uintSerialnum = BitConverter.ToUInt32(bytearrSerialNo, 0);
                                        objPacket.SerialNo = uintSerialnum.ToString();

                                        if (EventManager.indexToSlcAddressMapping.ContainsKey(objPacket.SerialNo) == false)
                                        {
                                            EventManager.indexToSlcAddressMapping.Add(objPacket.SerialNo, bytearrSubPacket[4].ToString());
                                        }
                                    }
                                    lstIndividualPackets.Add(objPacket);
                                    WirelessPlugin.lstIndexToSerialNumSLCMapping.Add(
                                        nIndexOfPacket++,
                                        new KeyValuePair<string, string>(objPacket.SerialNo.ToString(), bytearrSubPacket[nIndexOfSLC].ToString()));
                                }
                            }
                        }
                    }
                    #endregion
                    
                    #region AV Trouble
                    // Power-supply events are read only from twelve-byte sub-packets.
                    if (ToolGlobals.bIsVersion3Onwards)
                    {
                        // Convert byte index 11 into binary string
                        if (WasThereAVTrouble(packet, bytearrSubPacket))
                        {
                            int intevt1 = Convert.ToInt32(bytearrSubPacket[11]);
                            string strAppend = string.Empty;
                            string strBitsString = UtilitySupport.DecimalToBase(intevt1, 2);
                            if (strBitsString.Length < 8)
                            {
                                for (int counter = 8 - strBitsString.Length, k = 0; k < counter; k++)
                                    strAppend = strAppend + "0";
                                strBitsString = strAppend + strBitsString;
                            }
                            if (!string.IsNullOrEmpty(strBitsString))
                            {
                                int intEvtVoltage = strBitsString.Substring(6, 1).Equals("0") ? 0 : 1;
                                bool evtBatteryVoltage = strBitsString.Substring(7, 1).Equals("0") ? false : true;
                                bool evtExtV = strBitsString.Substring(2, 1).Equals("0") ? false : true;
                                bool evtDCV = strBitsString.Substring(3, 1).Equals("0") ? false : true;
                                // First mismatch: position 6 against position 2 of byte 11.
                                if (intEvtVoltage != (evtExtV == true ? 1 : 0))
                                {
                                    #region start adding new events

                                    objPacket = new WirelessPacket();
                                    HistoryRelatedCommonFunctions.CopyHeader(packet, ref objPacket);
                                    //Allocate byte to payload
                                    objPacket.Payload = new byte[18];
                                    // Power-supply packet: 18 bytes with the same leading bytes as
                                    // a trouble packet. Index 7 is left zero, fields are at 8 to
                                    // 10, and the tail is at 11 to 17.
                                    objPacket.Payload[0] = 0x50;
                                    objPacket.Payload[1] = 0x01;
                                    //Get the serial number
                                    for (int nCnt = 0; nCnt < 4; nCnt++)
                                    {
                                        objPacket.Payload[nCnt + 2] = bytearrSubPacket[nCnt];
                                        bytearrSerialNo[nCnt] = bytearrSubPacket[nCnt];
                                    }
                                    //Fire fighter node number
                                    if (WirelessPlugin.objDiagnosticPlugin != null)
                                    {
                                        int intFlFfNodeNumber = bytearrSubPacket[7] / 128;

                                        objPacket.Payload[6] = byte.Parse(intFlFfNodeNumber.ToString());
                                    }

                                    objPacket.Payload[8] = bytearrSubPacket[9];
                                    objPacket.Payload[9] = bytearrSubPacket[10];//For AV trouble voltage_and_event type will be used for PS monitor and what is the last healthy state of the Power Supply

                                    objPacket.Payload[10] = bytearrSubPacket[11];

                                    //Copy the rest of the bytes
                                    byte COUNTER = 7;
                                    for (byte counter = (byte)(objPacket.Payload.Length - 7); counter < objPacket.Payload.Length; counter++)
                                    {
                                        objPacket.Payload[counter] = packet.Payload[packet.Payload.Length - COUNTER];
                                        COUNTER--;
                                    }

                                    if (bytearrSerialNo != null)
                                    {
                                        uintSerialnum = BitConverter.ToUInt32(bytearrSerialNo, 0);
                                        objPacket.SerialNo = uintSerialnum.ToString();
                                        if (EventManager.indexToSlcAddressMapping.ContainsKey(objPacket.SerialNo) == false)
                                        {
                                            EventManager.indexToSlcAddressMapping.Add(objPacket.SerialNo, bytearrSubPacket[4].ToString());
                                        }

                                    }
                                    lstIndividualPackets.Add(objPacket);
                                    WirelessPlugin.lstIndexToSerialNumSLCMapping.Add(
                                        nIndexOfPacket++,
                                        new KeyValuePair<string, string>(objPacket.SerialNo.ToString(), bytearrSubPacket[nIndexOfSLC].ToString()));
                                    #endregion
                                }

                                // Second mismatch: position 7 against position 3. Each mismatch
                                // yields its own packet, so one sub-packet can give two.
                                if (evtBatteryVoltage != evtDCV)
                                {
                                    #region start adding new events

                                    objPacket = new WirelessPacket();
                                    HistoryRelatedCommonFunctions.CopyHeader(packet, ref objPacket);
                                    //Allocate byte to payload
                                    objPacket.Payload = new byte[18];
                                    objPacket.Payload[0] = 0x50;
                                    objPacket.Payload[1] = 0x01;
                                    //Get the serial number
                                    for (int nCnt = 0; nCnt < 4; nCnt++)
                                    {
                                        objPacket.Payload[nCnt + 2] = bytearrSubPacket[nCnt];
                                        bytearrSerialNo[nCnt] = bytearrSubPacket[nCnt];
                                    }
                                    //Fire fighter node number
                                    if (WirelessPlugin.objDiagnosticPlugin != null)
                                    {
                                        int intFlFfNodeNumber = bytearrSubPacket[7] / 128;

                                        objPacket.Payload[6] = byte.Parse(intFlFfNodeNumber.ToString());
                                    }
                                    objPacket.Payload[8] = bytearrSubPacket[9];
                                    objPacket.Payload[9] = bytearrSubPacket[10];//For AV trouble voltage_and_event type will be used for PS monitor and what is the last healthy state of the Power Supply

                                    objPacket.Payload[10] = bytearrSubPacket[11];

                                    //Copy the rest of the bytes
                                    byte COUNTER = 7;
                                    for (byte counter = (byte)(objPacket.Payload.Length - 7); counter < objPacket.Payload.Length; counter++)
                                    {
                                        objPacket.Payload[counter] = packet.Payload[packet.Payload.Length - COUNTER];
                                        COUNTER--;
                                    }

                                    if (bytearrSerialNo != null)
                                    {
                                        uintSerialnum = BitConverter.ToUInt32(bytearrSerialNo, 0);
                                        objPacket.SerialNo = uintSerialnum.ToString();

                                        if (EventManager.indexToSlcAddressMapping.ContainsKey(objPacket.SerialNo) == false)
                                        {
                                            EventManager.indexToSlcAddressMapping.Add(objPacket.SerialNo, bytearrSubPacket[4].ToString());

                                        }
                                    }
                                    lstIndividualPackets.Add(objPacket);
                                    WirelessPlugin.lstIndexToSerialNumSLCMapping.Add(
                                        nIndexOfPacket++,
                                        new KeyValuePair<string, string>(objPacket.SerialNo.ToString(), bytearrSubPacket[nIndexOfSLC].ToString()));
                                    #endregion
                                }
                            }
                        }

                    }
                    #endregion

                    #region Partial Link Loss
                    if (WasTherePartialLinkLoss(packet, bytearrSubPacket))
                    {
                        //Copy the header
                        objPacket = new WirelessPacket();
                        CopyHeader(packet, ref objPacket);
                        objPacket.Payload = new byte[21];
                        // Link loss packet: 21 bytes, code 0x06, serial at 1 to 4. Indexes 5 to 13
                        // are filled only when a plugin instance exists, and the tail is at 14 to
                        // 20.
                        objPacket.Payload[0] = 0x06;

                        //Get the serial number
                        for (int nCnt = 0; nCnt < 4; nCnt++)
                        {
                            objPacket.Payload[nCnt + 1] = bytearrSubPacket[nCnt];
                            bytearrSerialNo[nCnt] = bytearrSubPacket[nCnt];
                        }
                        
                        #region New changes

                        if (WirelessPlugin.objDiagnosticPlugin != null)
                        {
                            byte[] bytearrSN = new byte[4];
                            for (int nCnt = 0; nCnt < 4; nCnt++)
                            {
                                bytearrSN[nCnt] = bytearrSubPacket[nCnt];
                            }

                            objPacket.Payload[5] = WirelessPlugin.objDiagnosticPlugin.GetSlotNumberFromSerialNumber(bytearrSN);

                            // The low six bits of the flags byte give 0 to 63 and drop the device
                            // loss and link loss flags. Example: 0x45 gives 5.
                            int slot = bytearrSubPacket[5] % 64;
                            string sn = WirelessPlugin.objDiagnosticPlugin.GetSerialNumberBySlotNumber(slot.ToString());
                            // An empty or null result leaves indexes 6 to 9 zero.
                            if (sn != "" && sn != null)
                            {
                                // The serial found for the slot is written as four bytes, least
                                // significant at index 6. Example: "305419896" is hex 12345678,
                                // giving 0x78, 0x56, 0x34 and 0x12 at indexes 6 to 9. Only the
                                // first eight hex digits are used, and non-numeric text throws and
                                // ends the whole split.
                                sn = ulong.Parse(sn).ToString("X");
                                while (sn.Length < 8)
                                    sn = "0" + sn;
                                for (int counter = 0; counter < 4; counter++)
                                {
                                    objPacket.Payload[9 - counter] = byte.Parse(sn.Substring(counter * 2, 2), System.Globalization.NumberStyles.HexNumber);
                                }
                            }
                            objPacket.Payload[10] = byte.Parse(slot.ToString());
                            
                            objPacket.Payload[11] = bytearrSubPacket[6];

                            objPacket.Payload[12] = bytearrSubPacket[4];

                            int derivedCount = 0;
                            // Adds 1 when the top bit of byte 7 is set, plus 4 when the top bit of
                            // byte 8 is set or 2 otherwise, so the result is 2 to 5. Example: 0x81
                            // and 0x10 give 3.
                            derivedCount = derivedCount + (bytearrSubPacket[7] < 128 ? 0 : 1) + (bytearrSubPacket[8] < 128 ? 2 : 4);
                            objPacket.Payload[13] = byte.Parse(derivedCount.ToString());
                        }

                        #endregion

                        //Copy the rest of the bytes
                        byte COUNTER = 7;
                        for (byte counter = (byte)(objPacket.Payload.Length - 7); counter < objPacket.Payload.Length; counter++)
                        {
                            objPacket.Payload[counter] = packet.Payload[packet.Payload.Length - COUNTER];
                            COUNTER--;
                        }

                        if (bytearrSerialNo != null)
                        {
                            uintSerialnum = BitConverter.ToUInt32(bytearrSerialNo, 0);
                            objPacket.SerialNo = uintSerialnum.ToString();
                            if (EventManager.indexToSlcAddressMapping.ContainsKey(objPacket.SerialNo) == false)
                            {
                                EventManager.indexToSlcAddressMapping.Add(objPacket.SerialNo, bytearrSubPacket[4].ToString());
                            }
                        }
                        lstIndividualPackets.Add(objPacket);
                        WirelessPlugin.lstIndexToSerialNumSLCMapping.Add(nIndexOfPacket++, new KeyValuePair<string, string>(objPacket.SerialNo.ToString(), bytearrSubPacket[nIndexOfSLC].ToString()));
                    }
                    #endregion
                }

                return lstIndividualPackets;
            }
            catch (Exception e1)
            {
                return lstIndividualPackets;
            }
        }
        #endregion
    }
}
