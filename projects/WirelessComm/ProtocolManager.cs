/*
 * Turns raw byte frames into WirelessPacket objects and back, using a one-byte XOR checksum.
 * Decode splits incoming data by its first byte into short adapter frames (type, length, payload)
 * or node frames that also carry a node type and a four-byte serial number. The DecodeDiagnostic
 * overloads route history and live-event data to decoders with their own fixed layouts; some of
 * these check the checksum and some do not. Encode chooses between the adapter and node layouts,
 * and AddCRCtoFrame and VerifyCRC add and strip the trailing checksum byte. Decoders report
 * failure by returning null rather than throwing.
 */
using System;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessComm
{
    /// <summary>
    /// This class implements the Frodan protocol
    /// </summary>
    internal class ProtocolManager :IProtocol
    {
           /// <summary>
           /// Entry point for history data; the caller states which kind of history buffer it is
           /// passing, because the buffer alone does not say which layout applies.
           /// </summary>
           public WirelessPacket DecodeDiagnostic(byte[] data, HistoryData hRequest)
        {
            WirelessPacket packet = null;

            try
            {
                // Each listed case forwards the same request to DecodeHistory, which picks the
                // layout. An enum value not listed here leaves the packet null.
                switch(hRequest)
                {
                    case HistoryData.HeartBeartMessagePool:

                        packet = DecodeHistory(data, hRequest);
                        break;

                    case HistoryData.SnapshotStatus:
                        packet = DecodeHistory(data, hRequest);
                        break;

                case HistoryData.snapshotdata:
                        packet = DecodeHistory(data, hRequest);
                        break;

                }

            }

            catch
            {
                packet = null;
            }

            return packet;

        }


           /// <summary>
           /// Entry point for live-event data; the caller-supplied kind selects the layout, as in
           /// the history overload above.
           /// </summary>
           public WirelessPacket DecodeDiagnostic(byte[] data, LiveEventsData hRequest)
           {
               WirelessPacket packet = null;

               try
               {
                   switch (hRequest)
                   {
                       case LiveEventsData.HeartBeartMessagePool:
                           packet = DecodeLiveEvents(data, hRequest);
                           break;

                       case LiveEventsData.LiveStatus:
                           packet = DecodeLiveEvents(data, hRequest);
                           break;

                       // This kind has no decoder, so the method returns null for it.
                       case LiveEventsData.liveEventsData:
                           break;

                   }

               }

               catch
               {
                   packet = null;
               }

               return packet;

           }
        /// <summary>
        /// Decode received data into packet
        /// </summary>
        /// <param name="data">data received</param>
        /// <returns>Wireless packet</returns>
        public WirelessPacket Decode(byte[] data)
        {
            WirelessPacket packet = null;

            try
            {
                int index = 0;

                // Null or empty input skips decoding and returns null.
                if (data != null && data.Length > 0)
                {
                    byte messageType = data[index++];
                    // Any first byte from 0x00 up to 0x14 selects the adapter layout. For example,
                    // 0x14 is decoded as an adapter frame, and 0x15 or above as a node frame.
                    if (messageType <= AdapterConstants.AdapterMessagesEnd) //Adapter frame
                    {
                        packet = DecodeAdapterFrame(data);
                    }
                    else //Node frame
                    {
                        packet = DecodeNodeFrame(data);
                    }
                }
            }
            catch
            {
                packet = null;
            }

            return packet;
        }

        /// <summary>
        ///  Decode received data into packet
        /// </summary>
        /// <param name="data">data received</param>
        /// <returns>Wireless packet</returns>
        public WirelessPacket DecodeHistory(byte [] data, HistoryData hRequest)
        {
            WirelessPacket packet = null;
            try
            {    
                // The history kind decides the layout. A heartbeat uses the plain adapter layout,
                // a snapshot status uses a checksummed node-like layout, and snapshot data uses an
                // unchecked layout with extra skipped bytes.
                switch (hRequest)
                {

                    case HistoryData.HeartBeartMessagePool:
                        packet = DecodeAdapterFrame(data);
                        break;

                    case HistoryData.SnapshotStatus:
                        packet = DecodeHistoryStatus(data);
                        break;

                    case HistoryData.snapshotdata:
                        packet = DecodeHistorypackets(data);
                        break;
                }
            }

            catch (Exception ex)
            {
                packet = null;
            }

            return packet;
        }



         /// <summary>
         /// Works like DecodeHistory for live events. A heartbeat uses the adapter layout, live
         /// status uses DecodeLiveEventspackets, and the remaining kind yields null.
         /// </summary>
         public WirelessPacket DecodeLiveEvents(byte[] data, LiveEventsData hRequest)
         {
             WirelessPacket packet = null;
             try
             {    
                     switch (hRequest)
                     {

                         case LiveEventsData.HeartBeartMessagePool:
                             packet = DecodeAdapterFrame(data);
                             break;

                         case LiveEventsData.LiveStatus:
                             packet = DecodeLiveEventspackets(data);
                             break;

                         case LiveEventsData.liveEventsData:
                             break;
                     }
             }

             catch (Exception ex)
             {
                 packet = null;
             }

             return packet;
         }

        /// <summary>
        /// Create packet from adapter frame
        /// </summary>
        /// <param name="data">Data to be decoded</param>
        /// <returns>WirelessPacket packet</returns>
        private WirelessPacket DecodeAdapterFrame(byte[] data)
        {
            WirelessPacket packet = null;

            try
            {
                //Get data without crc
                data=VerifyCRC(data, AdapterConstants.CRCLength);

                //VerifyCRC return null if it fails; otherwise length > 1
                if (data != null && data.Length > 1)
                {
                    int index = 0;

                    packet = new WirelessPacket();
                    // Enum.ToObject does not check that the byte names a defined MessageType, so
                    // an unknown value is stored as a bare number.
                    packet.MessageType = (MessageType)Enum.ToObject(typeof(MessageType), data[index++]);
                    // After the checksum is removed, the buffer must be exactly type + length +
                    // payload. For example, the wire bytes 05 02 AA BB 16 pass the checksum, leave
                    // 4 bytes, and 4 - 2 = 2 matches the length byte. Any extra or missing byte
                    // makes the method return null.
                    int payLoadLength = (int)data[index++];

                    //Check payload length
                    if (data.Length - 1/*messageType*/
                                   - 1/*lenghtbyteSize*/
                                   == payLoadLength)
                    {
                        byte[] payLoadData = new byte[payLoadLength];
                        for (int i = 0; i < payLoadLength; i++)
                        {
                            payLoadData[i] = data[index++];
                        }

                        // Adapter frames carry no node data, so fixed "invalid" markers are
                        // stored. Encode sends a packet with InvalidNodeType back through the
                        // adapter layout.
                        packet.NodeState = NodeState.Invalid;
                        packet.NodeType = NodeType.InvalidNodeType;
                        packet.Payload = payLoadData;
                    }
                    else
                    {
                        packet = null;
                    }
                }
            }
            catch
            {

            }

            return packet;
        }

        /// <summary>
        /// Create packet from node frame
        /// </summary>
        /// <param name="data">Data to be decoded</param>
        /// <returns>WirelessPacket packet</returns>
        private WirelessPacket DecodeNodeFrame(byte[] data)
        {
            WirelessPacket packet = null;

            try
            {
                //Get data without crc
                data = VerifyCRC(data, GenericConstants.CRCLength);

                //VerifyCRC return null if it fails; otherwise length > 1
                if (data != null && data.Length > 1)
                {
                    int index = 0;
                    packet = new WirelessPacket();
                    packet.MessageType = (MessageType)Enum.ToObject(typeof(MessageType), data[index++]);
                    // Unlike an adapter frame, the second byte of a node frame is the node type.
                    packet.NodeType = (NodeType)Enum.ToObject(typeof(NodeType), data[index++]);
                    packet.NodeState = NodeState.Invalid;
                    byte[] serialNo = new byte[4];
                    serialNo[0] = data[index++];
                    serialNo[1] = data[index++];
                    serialNo[2] = data[index++];
                    serialNo[3] = data[index++];
                    // BitConverter reads in host byte order, which is little-endian on common
                    // platforms. So the bytes 01 00 00 00 give serial "1". EncodeNodeFrame uses
                    // the same order, so a packet survives an encode/decode round trip on the same
                    // host.
                    uint unsignedSerialNo = BitConverter.ToUInt32(serialNo, 0);
                    packet.SerialNo = unsignedSerialNo.ToString();
                    // The length byte is the seventh header byte. The check subtracts seven header
                    // bytes in total, so a frame with a 3-byte payload must be 10 bytes after the
                    // checksum is removed, or 11 bytes on the wire.
                    int payLoadLength = (int)data[index++];

                    //Check payload length
                    if (data.Length - 1/*address*/
                                   - 1/*hop*/
                                   - 4/*SerialNo*/
                                   - 1/*lenghtbyteSize*/
                                   == payLoadLength)
                    {
                        byte[] payLoadData = new byte[payLoadLength];
                        for (int i = 0; i < payLoadLength; i++)
                        {
                            payLoadData[i] = data[index++];
                        }

                        packet.Payload = payLoadData;
                    }
                    else
                    {
                        packet = null;
                    }
                }
            }
            catch
            {

            }

            return packet;
        }


        /// <summary>
        /// Create packet from Historystatus data
        /// </summary>
        /// <param name="data">Data to be decoded</param>
        /// <returns>WirelessPacket packet</returns>
        private WirelessPacket DecodeHistoryStatus(byte[] data)
        {
            WirelessPacket packet = null;

            try
            {
                //Get data without crc
                data = VerifyCRC(data, GenericConstants.CRCLength);

                //VerifyCRC return null if it fails; otherwise length > 1
                if (data != null && data.Length > 1)
                {
                    int index = 0;
                    packet = new WirelessPacket();
                    packet.MessageType = (MessageType)Enum.ToObject(typeof(MessageType), data[index++]);
                    // The second byte is skipped rather than read as a node type.
                    index++; //neglect this byte
                    // The node type is fixed to Valve for every status buffer, whatever the
                    // skipped byte held.
                    packet.NodeType = NodeType.Valve;
                    byte[] serialNo = new byte[4];
                    serialNo[0] = data[index++];
                    serialNo[1] = data[index++];
                    serialNo[2] = data[index++];
                    serialNo[3] = data[index++];
                    uint unsignedSerialNo = BitConverter.ToUInt32(serialNo, 0);
                    packet.SerialNo = unsignedSerialNo.ToString();
                    // The payload length comes from byte 6 and is not compared with the buffer
                    // size. If the buffer is short, null is returned.
                    packet.Payload = new byte[(int)data[index++]];//payload length
                    int intpayloadlength = packet.Payload.Length;
                    for (int i = 0; i < intpayloadlength; i++)
                    {
                        packet.Payload[i] = data[index++];
                    }
                }
            }
            catch
            {
                packet = null;
            }

            return packet;
        }

        /// <summary>
        /// Create packet from Historypacket data
        /// </summary>
        /// <param name="data">Data to be decoded</param>
        /// <returns>WirelessPacket packet</returns>
        private WirelessPacket DecodeHistorypackets(byte[] data)
        {
            WirelessPacket packet = null;
            try
            {
                // There is no VerifyCRC call here. The whole buffer is read as data, and any
                // checksum byte at its end is not checked.
                if (data != null && data.Length > 1)
                {
                    int index = 0;
                    packet = new WirelessPacket();
                    packet.MessageType = (MessageType)Enum.ToObject(typeof(MessageType), data[index++]);
                    packet.NodeType = NodeType.Valve;
                    index++; //neglect this byte
                    byte[] serialNo = new byte[4];
                    serialNo[0] = data[index++];
                    serialNo[1] = data[index++];
                    serialNo[2] = data[index++];
                    serialNo[3] = data[index++];
                    uint unsignedSerialNo = BitConverter.ToUInt32(serialNo, 0);
                    packet.SerialNo = unsignedSerialNo.ToString();
                    // Bytes 6 to 8 are skipped, the length is at byte 9, and the payload starts at
                    // byte 10. For example, a length byte of 3 needs at least 13 bytes in the
                    // buffer, or the read fails and null is returned.
                    index++; index++; index++; // skip 3 bytes
                    packet.Payload = new byte[(int)data[index++]];    //payload**

                    int payloadlength = packet.Payload.Length;
                    for (int i = 0; i < payloadlength; i++)
                    {
                        packet.Payload[i] = data[index++];
                    }

                }
            }
            catch (Exception ex)
            {
                packet = null;
               
            }

            return packet;
        }


        /// <summary>
        /// Create packet from DecodeLiveevents data
        /// </summary>
        /// <param name="data">Data to be decoded</param>
        /// <returns>WirelessPacket packet</returns>
        private WirelessPacket DecodeLiveEventspackets(byte[] data)
        {
            WirelessPacket packet = null;
            try
            {
                if (data != null && data.Length > 1)
                {
                    int index = 0;
                    packet = new WirelessPacket();
                    packet.MessageType = (MessageType)Enum.ToObject(typeof(MessageType), data[index++]);
                    packet.NodeType = NodeType.Valve;
                    index++; //neglect this byte
                    byte[] serialNo = new byte[4];
                    serialNo[0] = data[index++];
                    serialNo[1] = data[index++];
                    serialNo[2] = data[index++];
                    serialNo[3] = data[index++];
                    uint unsignedSerialNo = BitConverter.ToUInt32(serialNo, 0);
                    packet.SerialNo = unsignedSerialNo.ToString();
                    // The length is at byte 6. Byte 7 is skipped, so the payload starts at byte 8,
                    // one byte later than in the status layout. As with history packets, the
                    // checksum is not checked.
                    packet.Payload = new byte[(int)data[index++]];    //payload**  byte width
                    index++; //neglect this byte

                    int payloadlength = packet.Payload.Length;
                    for (int i = 0; i < payloadlength; i++)
                    {
                        packet.Payload[i] = data[index++];
                    }

                }
            }
            catch (Exception ex)
            {
                packet = null;
                
            }

            return packet;
        }

        /// <summary>
        /// Encode packet into data
        /// </summary>
        /// <param name="packet">packet</param>
        /// <returns>encoded data</returns>
        public byte[] Encode(WirelessPacket packet)
        {
            byte[] data = null;

            // For the PC adapter itself, the message type decides the layout, using the same 0x14
            // threshold as Decode. The caller must pass a non-null packet, because there is no try
            // block here.
            if (packet.NodeType == NodeType.PCAdapter)
            {
                if (packet.MessageType <= (MessageType)AdapterConstants.AdapterMessagesEnd) //Adapter frame
                {
                    data = EncodeAdapterFrame(packet);
                }
                else //Node frame
                {
                    data = EncodeNodeFrame(packet);
                }
            }
            else
            {
                // For other nodes, only InvalidNodeType gets the adapter layout. This matches the
                // marker that DecodeAdapterFrame stores.
                if (packet.NodeType == NodeType.InvalidNodeType)  //Adapter frame
                {
                    data = EncodeAdapterFrame(packet);
                }
                else //Node frame
                {
                    data = EncodeNodeFrame(packet);
                }
            }

            return data;
        }

        /// <summary>
        /// Encode the packet into frame
        /// </summary>
        /// <param name="packet">Packet to be encoded</param>
        /// <returns>Framed data</returns>
        private byte[] EncodeAdapterFrame(WirelessPacket packet)
        {
            byte[] data = null;
            // The frame size is 2 header bytes plus the payload. The checksum byte is appended
            // later by AddCRCtoFrame.
            int frameLength = AdapterConstants.ZeroLength + AdapterConstants.HeaderLength + AdapterConstants.TrailerLength;
            bool hasPayload = (packet.Payload != null && packet.Payload.Length > 0);

            if (hasPayload)
            {
                frameLength += packet.Payload.Length;
            }

            data = new byte[frameLength];
            int index = 0;
            // The length byte is a cast to byte, so only the low 8 bits are kept. A 300-byte
            // payload would write 44, and the decoder's length check would then reject the frame.
            data[index++] = (byte)packet.MessageType;
            if (hasPayload)
                data[index++] = (byte)packet.Payload.Length;
            else
                data[index++] = (byte)0;

            if (hasPayload)
            {
                for (int i = 0; i < packet.Payload.Length; i++)
                {
                    data[index++] = packet.Payload[i];
                }
            }
            //Insert CRC
            data = AddCRCtoFrame(data, AdapterConstants.CRCLength);

    

            // For example, type 0x05 with payload AA BB becomes 05 02 AA BB 16. The last byte is
            // 05 ^ 02 ^ AA ^ BB.
            return data;
        }

        /// <summary>
        /// Encode the packet into data
        /// </summary>
        /// <param name="packet">packet to be encoded</param>
        /// <returns>encoded data</returns>
        private byte[] EncodeNodeFrame(WirelessPacket packet)
        {
            byte[] data = null;
            // The 7 header bytes are message type, node type, four serial bytes and the length
            // byte, which is the same order DecodeNodeFrame reads.
            int frameLength =  GenericConstants.ZeroLength + GenericConstants.HeaderLength + GenericConstants.TrailerLength;
            bool hasPayload = (packet.Payload != null && packet.Payload.Length > 0);

            if (hasPayload)
            {
                frameLength += packet.Payload.Length;
            }

            data = new byte[frameLength];
            int index = 0;
            data[index++] = (byte)packet.MessageType;
            data[index++] = (byte)packet.NodeType;
            uint unsignedSerialNo = 0;
            // If SerialNo is null or not a valid unsigned 32-bit number, TryParse leaves 0, so the
            // four serial bytes are written as zeros with no error.
            UInt32.TryParse(packet.SerialNo, out unsignedSerialNo);
            byte[] serialNo = BitConverter.GetBytes(unsignedSerialNo);
            data[index++] = serialNo[0];
            data[index++] = serialNo[1];
            data[index++] = serialNo[2];
            data[index++] = serialNo[3];
            if (hasPayload)
                data[index++] = (byte)packet.Payload.Length;
            else
                data[index++] = (byte)0;
            if (hasPayload)
            {
                for (int i = 0; i < packet.Payload.Length; i++)
                {
                    data[index++] = packet.Payload[i];
                }
            }

            

            //Insert CRC
            data = AddCRCtoFrame(data, GenericConstants.CRCLength);
            return data;
        }

        /// <summary>
        /// Add CRC to data
        /// </summary>
        /// <param name="frame">data</param>
        /// <param name="crclength">no. of crc bytes</param>
        /// <returns>final framed data</returns>
        private byte[] AddCRCtoFrame(byte[] frame, int crclength)
        {
            byte[] crcData = null;
            // Only one checksum byte is ever written. With crclength 1 the new array fits exactly.
            crcData = new byte[frame.Length + crclength];
            byte crc = 0; 
            int index = 0;
            for (; index < frame.Length; index++)
           {
               crcData[index] = frame[index];
               // The checksum is the XOR of every frame byte. For example, 05 ^ 02 = 07, 07 ^ AA =
               // AD, and AD ^ BB = 16.
               crc ^= frame[index];
           }

           // The checksum byte goes directly after the copied frame bytes, at index frame.Length.
           crcData[index++] = crc;

             return crcData;
        }

        /// <summary>
        /// Check CRC in data
        /// </summary>
        /// <param name="data">data</param>
        /// <param name="crclength">no. of crc bytes</param>
        /// <returns>data without crc bytes</returns>
        private byte[] VerifyCRC(byte[] data, int crclength)
        {
            byte[] correctFrame = null;
            try
            {
                // The input must be at least 2 + crclength bytes long, which is 3 bytes for the
                // current callers. Anything shorter returns null.
                if (data != null && (data.Length - crclength) > 1) //check for inavlid packet
                {
                    byte crc = (byte)0;
                    // The copy always leaves out exactly one trailing byte. That byte is the one
                    // compared with the XOR below.
                    correctFrame = new byte[data.Length - 1];
                    int index = 0;
                    for (; index < data.Length - 1; index++)
                    {
                        crc ^= data[index];
                        correctFrame[index] = data[index];
                    }

                    // If the stored byte does not equal the XOR of all earlier bytes, the method
                    // returns null. Callers treat null as a rejected frame.
                    if (data[index] != crc)
                    {
                        correctFrame = null;
                    }
                }

            }
            catch
            {

            }

            return correctFrame;
        }
    }
}
