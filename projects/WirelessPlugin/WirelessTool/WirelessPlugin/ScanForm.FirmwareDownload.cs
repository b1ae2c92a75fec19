/*
 * Runs firmware transfers to a wireless node through the comm manager. It can erase the
 * application code, send a selection request that picks SLC or application code, and stream an
 * image file in two address blocks over either the radio path or a USB path. Before a radio
 * transfer, block start addresses and packet counts are loaded into shared fields, either from a
 * fixed table or from a footer at the end of the image file. fillByteForFirmwarePacket reads those
 * same fields to prefix each chunk with its 4-byte target address. Each send is stop-and-wait: a
 * refused or missing reply makes the loop step its index back and resend the same buffer, and
 * counters give up after a run of consecutive failures, so the address fields must be loaded
 * before a loop starts and stay unchanged while it runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Honeywell.WirelessTool.WirelessInterfaces;
using ToolFramework;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    public partial class ScanForm : CustomWindow
    {
        /// <summary>
        /// Sends one erase request and maps the reply list to a code: 0 erased, -1 refused or
        /// exception, -2 a reply that matched no rule, -3 a send that did not succeed. MU nodes get
        /// their own message type and a different second argument to SendPacket, 300 instead of
        /// 800.
        /// </summary>
        private int eraseAppCode(WirelessNode wNode, bool bIsSLCErase)
        {
            try
            {
                WirelessPacket erasePacket = new WirelessPacket();
                if (wNode.Type== NodeType.TYPE_MU)
                {
                    erasePacket.MessageType = MessageType.MESSAGE_ERASE_CODE_MU;
                } else
                erasePacket.MessageType = MessageType.MESSAGE_ERASE_CODE;
                // Serial number and node type address the packet to the node being updated.
                erasePacket.SerialNo = wNode.SerialNo;
                erasePacket.NodeType = wNode.Type;
                // Replaced by the out argument of SendPacket; the allocation only gives the
                // variable a value before the call.
                List<WirelessPacket> FirmwarePacket = new List<WirelessPacket>();
                DiagnosticParsing DP = DiagnosticParsing.PARSING_ERASE_CODE;



                EResult result = EResult.UNEXPECTED_ERROR;
                // This node-type test must stay in step with the one that chose the message type
                // above, since both pick the MU form of the request.
                if (wNode.Type == NodeType.TYPE_MU)
                    result = m_objCommMgrLocal.SendPacket(erasePacket, 300, 2000, 10, out FirmwarePacket, DP);
                else
                    result = m_objCommMgrLocal.SendPacket(erasePacket, 800, 2000, 10, out FirmwarePacket, DP);

                // Any non-success status ends here with -3 before the reply list is examined, so
                // the checks below only see lists from a successful exchange.
                if (result != EResult.SUCCESS)
                {
                    return -3;
                }

                if (result == EResult.SUCCESS)
                {

                    // A reply list with two or more entries counts as success when the first
                    // payload byte of the second entry is 1. That entry's Payload is not
                    // null-checked, so a null or empty one throws and the catch returns -1.
                    if (FirmwarePacket != null && FirmwarePacket.Count > 1 && FirmwarePacket[1].Payload[0] == Convert.ToByte(1))
                    {
                        return 0;
                    }

                    // A single reply is judged by its own payload: a first byte of 1 means
                    // refused, while a 9-byte payload whose byte 7 is 1 means accepted. Order
                    // matters: a 9-byte payload that starts with 1 returns -1 before byte 7 is
                    // looked at.
                    if (FirmwarePacket != null && FirmwarePacket.Count == 1 && FirmwarePacket[0].Payload != null)
                    {
                        if (FirmwarePacket[0].Payload[0] == Convert.ToByte(1))
                        {
                            return -1;
                        }

                        if (FirmwarePacket[0].Payload.Length == 9 && FirmwarePacket[0].Payload[7] == Convert.ToByte(1))
                        {
                            return 0;
                        }
                    }
                    else if (FirmwarePacket != null && FirmwarePacket.Count > 0 && FirmwarePacket[0].Payload[0] == Convert.ToByte(2))
                    {
                        // Reached only when the single-reply branch above was not taken, for
                        // example with two replies whose second entry does not start with 1; a
                        // first entry starting with 2 is treated as a refusal.
                        return -1;
                    }
                }
            }
            catch
            {
                return -1;
            }

            // Falls through here when the exchange succeeded but no rule matched, for example two
            // replies whose second payload starts with 0, giving -2 so callers can tell it apart
            // from a refusal.
            return -2;
        }

        /// <summary>
        /// Tells the node which image the next transfer targets with a one-byte payload, then
        /// judges the reply with the same rules and return codes as eraseAppCode: 0 accepted, -1
        /// refused or exception, -2 unmatched reply, -3 send failed.
        /// </summary>
        private int selectionRequest(WirelessNode wNode, bool bIsSLC)
        {
            try
            {
                WirelessPacket selectionPacket = new WirelessPacket();
                selectionPacket.MessageType = MessageType.MESSAGE_SELECTION_MESSAGE;
                selectionPacket.SerialNo = wNode.SerialNo;
                selectionPacket.NodeType = wNode.Type;
                selectionPacket.Payload = new Byte[1];
                /* If programming and activating SLC, byte 0 = 0x02 */
                if (bIsSLC)
                {
                    selectionPacket.Payload[0] = Convert.ToByte(0x02);
                }
                else /* If programming and activating AppCode, byte 0 = 0x01 */
                {
                    selectionPacket.Payload[0] = Convert.ToByte(0x01);
                }

                List<WirelessPacket> FirmwarePacket = new List<WirelessPacket>();
                DiagnosticParsing DP = DiagnosticParsing.PARSING_SELECTION_MESSAGE;
                EResult result = EResult.UNEXPECTED_ERROR;

                // The third argument is 600 here where the erase request uses 2000; the second and
                // fourth arguments match the non-MU erase call.
                result = m_objCommMgrLocal.SendPacket(selectionPacket, 800, 600, 10, out FirmwarePacket, DP);
                if (result != EResult.SUCCESS)
                {
                    return -3;
                }

                if (result == EResult.SUCCESS)
                {

                    // Same two-reply success test as the erase request; further down, a single
                    // 9-byte reply with byte 7 equal to 1 is also accepted.
                    if (FirmwarePacket != null && FirmwarePacket.Count > 1 && FirmwarePacket[1].Payload[0] == Convert.ToByte(1))
                    {
                        return 0;
                    }

                    if (FirmwarePacket != null && FirmwarePacket.Count == 1 && FirmwarePacket[0].Payload != null)
                    {
                        if (FirmwarePacket[0].Payload[0] == Convert.ToByte(1))
                        {
                            return -1;
                        }

                        if (FirmwarePacket[0].Payload.Length == 9 && FirmwarePacket[0].Payload[7] == Convert.ToByte(1))
                        {
                            return 0;
                        }
                    }
                    else if (FirmwarePacket != null && FirmwarePacket.Count > 0 && FirmwarePacket[0].Payload[0] == Convert.ToByte(2))
                    {
                        return -1;
                    }
                }
            }
            catch
            {
                return -1;
            }

            // -2 covers a successful send whose replies match none of the rules above.
            return -2;
        }

        /// <summary>
        /// Streams the image with the USB message type in two blocks: IPacketFirstUSB chunks read
        /// from file offset 0, then IPacketSecondUSB chunks read from file offset 48128. Counts
        /// come from fields set elsewhere, for example by LoadAddressesBeforeVersion3, and payload
        /// building is left to fillByteForUSBFirmwarePacket. Returns 0 when both loops finish, -3
        /// on a failed send, -100 after too many refusals in a row, and -1 on a null payload, a
        /// reply starting with 2 or an exception.
        /// </summary>
        private int downloadAppCodeUSB(WirelessNode wNode, string strFileNameForFirmware, Version newSoftwareVersion)
        {
            try
            {
                WirelessPacket downloadPacket = new WirelessPacket();

                // The USB download message type is the only difference in how this packet is
                // addressed compared with the radio transfer.
                downloadPacket.MessageType = MessageType.MESSAGE_FIRMWARE_DOWNLOAD_USB;
                downloadPacket.SerialNo = wNode.SerialNo;
                downloadPacket.NodeType = wNode.Type;
                List<WirelessPacket> FirmwarePacket = new List<WirelessPacket>();
                DiagnosticParsing DP = DiagnosticParsing.PARSING_FIRMWARE_DOWNLOAD;

                // Sized to one packet. Each fresh read overwrites it in place, and a retry resends
                // whatever it still holds.
                byte[] buffer = new byte[MUPACKETSIZE];
                EResult result = default(EResult);

                using (FileStream fs = new FileStream(strFileNameForFirmware, FileMode.Open, FileAccess.Read))
                {
                    // Consecutive-failure counters for the two kinds of refusal, plus a flag
                    // telling the next pass to resend the buffer instead of reading more of the
                    // file.
                    int errorbootcode = 0;
                    int erroranycode = 0;
                    bool bErrorResult = false;
                    for (long i = 0; i < IPacketFirstUSB; i++)
                    {
                        // Every index except the last sends a full MUPACKETSIZE chunk; the last
                        // one sends only 32 bytes and passes true as the third argument to the
                        // payload builder.
                        if (i < IPacketFirstUSB - 1)
                        {
                            // On a retry the file is not read, so the stream position stays just
                            // past the chunk being resent and the next fresh read continues from
                            // the right place.
                            if (bErrorResult)
                            {
                                downloadPacket.Payload = fillByteForUSBFirmwarePacket((int)i, buffer, false, false);

                                if (downloadPacket.Payload == null)
                                {
                                    return -1;
                                }
                            }
                            else
                            {
                                fs.Seek(0, SeekOrigin.Current);
                                // Reads the next chunk at the current position; the position moves
                                // forward only on fresh reads, never on retries.
                                fs.Read(buffer, 0, MUPACKETSIZE);
                                downloadPacket.Payload = fillByteForUSBFirmwarePacket((int)i, buffer, false, false);

                                if (downloadPacket.Payload == null)
                                {
                                    return -1;
                                }
                            }
                        }
                        else if (i == IPacketFirstUSB - 1)
                        {
                            if (bErrorResult)
                            {
                                downloadPacket.Payload = fillByteForUSBFirmwarePacket((int)i, buffer, true, false);

                                if (downloadPacket.Payload == null)
                                {
                                    return -1;
                                }
                            }
                            else
                            {
                                // The last chunk of the first block goes into a fresh 32-byte
                                // buffer, so its payload is shorter than the others; the second
                                // block allocates a full-size buffer again before it starts.
                                int iPayload = 32;
                                fs.Seek(0, SeekOrigin.Current);
                                buffer = new byte[iPayload];
                                fs.Read(buffer, 0, iPayload);
                                downloadPacket.Payload = fillByteForUSBFirmwarePacket((int)i, buffer, true, false);

                                if (downloadPacket.Payload == null)
                                {
                                    return -1;
                                }
                            }
                        }

                        // Cleared before every send so that only a refusal of this very packet
                        // sets it again.
                        bErrorResult = false;
                        // Every send uses the same arguments, and any status other than SUCCESS
                        // ends the whole transfer with -3 and no retry.
                        result = m_objCommMgrLocal.SendPacket(downloadPacket, 20, 2250, 10, out FirmwarePacket, DP);
                        if (result != EResult.SUCCESS)
                        {
                            return -3;
                        }

                        if (result == EResult.SUCCESS)
                        {
                            // Two-reply form with a second payload starting with 1: the packet was
                            // taken, so both counters reset and the loop advances.
                            if (FirmwarePacket != null && FirmwarePacket.Count > 1 && FirmwarePacket[1].Payload[0] == Convert.ToByte(1))
                            {
                                erroranycode = 0;
                                errorbootcode = 0;
                            }
                            else if (FirmwarePacket != null && FirmwarePacket.Count > 1 && FirmwarePacket[1].Payload[0] == Convert.ToByte(0))
                            {
                                // A second payload starting with 0 counts as a refusal. The
                                // post-increment test returns -100 only when the counter was
                                // already 21, so the 22nd consecutive refusal of this kind aborts.
                                // The first 21 resend the same index, because i-- cancels the
                                // loop's i++.
                                if (errorbootcode++ > 20)
                                {
                                    return -100;
                                }
                                bErrorResult = true;
                                i--;
                            }
                            else if (FirmwarePacket != null && FirmwarePacket.Count == 1 && FirmwarePacket[0].Payload[0] == Convert.ToByte(1))
                            {
                                // A single reply starting with 1 is counted separately in
                                // erroranycode. It has the same 22nd-failure limit and also
                                // resends the same index.
                                if (erroranycode++ > 20)
                                {
                                    return -100;
                                }
                                bErrorResult = true;
                                i--;
                            }
                            else if (FirmwarePacket != null && FirmwarePacket.Count > 0 && FirmwarePacket[0].Payload[0] == Convert.ToByte(2))
                            {
                                // A first reply starting with 2 aborts the transfer. A reply
                                // matching none of these rules leaves bErrorResult false, so the
                                // loop moves on to the next index without resending.
                                return -1;
                            }
                        }
                    }

                    // The second block always starts at this fixed file offset, whatever position
                    // the first loop ended at. The counters and retry flag are reset so failures
                    // from the first block do not carry over.
                    fs.Position = 48128;
                    buffer = new byte[MUPACKETSIZE];
                    erroranycode = 0;
                    errorbootcode = 0;
                    bErrorResult = false;
                    for (long i = 0; i < IPacketSecondUSB; i++)
                    {
                        // This test is always true inside the loop, so every second-block packet
                        // is a full MUPACKETSIZE chunk and there is no short last packet.
                        if (i < IPacketSecondUSB)
                        {
                            if (bErrorResult)
                            {
                                // The fourth argument marks the chunk as part of the second block
                                // for the payload builder.
                                downloadPacket.Payload = fillByteForUSBFirmwarePacket((int)i, buffer, false, true);

                                if (downloadPacket.Payload == null)
                                {
                                    return -1;
                                }
                            }
                            else
                            {
                                fs.Seek(0, SeekOrigin.Current);
                                fs.Read(buffer, 0, MUPACKETSIZE);
                                downloadPacket.Payload = fillByteForUSBFirmwarePacket((int)i, buffer, false, true);

                                if (downloadPacket.Payload == null)
                                {
                                    return -1;
                                }
                            }
                        }
                        bErrorResult = false;
                        // Same reply rules and limits as the first block: a 0 or a single-reply 1
                        // retries the same index, and a leading 2 aborts with -1.
                        result = m_objCommMgrLocal.SendPacket(downloadPacket, 20, 2250, 10, out FirmwarePacket, DP);
                        if (result != EResult.SUCCESS)
                        {
                            return -3;
                        }

                        if (result == EResult.SUCCESS)
                        {
                            if (FirmwarePacket != null && FirmwarePacket.Count > 1 && FirmwarePacket[1].Payload[0] == Convert.ToByte(1))
                            {
                                erroranycode = 0;
                                errorbootcode = 0;
                            }
                            else if (FirmwarePacket != null && FirmwarePacket.Count > 1 && FirmwarePacket[1].Payload[0] == Convert.ToByte(0))
                            {
                                if (errorbootcode++ > 20)
                                {
                                    return -100;
                                }
                                bErrorResult = true;
                                i--;
                            }
                            else if (FirmwarePacket != null && FirmwarePacket.Count == 1 && FirmwarePacket[0].Payload[0] == Convert.ToByte(1))
                            {
                                if (erroranycode++ > 20)
                                {
                                    return -100;
                                }
                                bErrorResult = true;
                                i--;
                            }
                            else if (FirmwarePacket != null && FirmwarePacket.Count > 0 && FirmwarePacket[0].Payload[0] == Convert.ToByte(2))
                            {
                                return -1;
                            }
                        }
                    }
                }
                // Reached only after both loops have run through every index.
                return 0;
            }
            catch (Exception)
            {
                // Any exception, including a missing file or a reply entry with a null payload,
                // ends the transfer with -1.
                return -1;
            }
        }

        /// <summary>
        /// Fixed address table used when the footer is not read. It sets the radio first and second
        /// block starts and packet counts, and the matching USB fields, to constants. Unlike the
        /// footer path, ISTARTFIRMWARE is not moved back a packet here, so packet 0 of block 1
        /// targets 23504 + MUPACKETSIZE.
        /// </summary>
        private void LoadAddressesBeforeVersion3()
        {
            ISTARTFIRMWARE = 23504;
            IStARTSECONDBLOCK = 65488;
            ISTARTUSBFIRSTBLOCK = 17360; ;
            ISTARTUSBSECONDBLOCK = 65488; ;
            // downloadAppCode and downloadAppCodeUSB loop exactly this many indices per block, not
            // counting retries.
            IPacketFirst = 651;
            ISecondPacket = 4587;
            IPacketFirstUSB = 619;
            IPacketSecondUSB = 1728;

        }
        /// <summary>
        /// Reads the block layout from the last 38 bytes of the image file and sets ISTARTFIRMWARE,
        /// IPacketFirst, IStARTSECONDBLOCK and ISecondPacket for the radio transfer. Counted back
        /// from the end, the layout is: a 2-byte block count at 22, first block start at 26, first
        /// block end at 30, second block start at 34 and a 4-byte field at 38. Returns false if the
        /// file cannot be opened or parsed, and true otherwise, even when the block count is 0 and
        /// nothing was set.
        /// </summary>
        private bool LoadAddressesAsPerFileFooter(string strFilename)
        {
            try
            {
                using (FileStream fs = new FileStream(strFilename, FileMode.Open, FileAccess.Read))
                {
                    byte[] FootVersion = new byte[2];
                    byte[] n = new byte[4];
                    fs.Seek(-22, SeekOrigin.End);
                    // Each field is read byte by byte into the array from its last slot down, so
                    // the array holds the bytes in reverse of file order before being turned into
                    // a hex string and parsed.
                    FootVersion[1] = (byte)fs.ReadByte();
                    FootVersion[0] = (byte)fs.ReadByte();

                    int noOfBlocks = int.Parse(Diagnostics.BAL.UtilitySupport.HexToDec(Diagnostics.BAL.UtilitySupport.GetHexStringFromBytes(FootVersion)));
                    // Only cases 1 and 2 do work. A count above 2 runs the extra passes through
                    // the empty default, and a count of 1 leaves the second block fields as they
                    // were.
                    for (int nBlock = 1; nBlock <= noOfBlocks; nBlock++)
                    {
                        switch (nBlock)
                        {
                            case 1:
                                // First block start: four bytes at 26 from the end, reversed like
                                // the count.
                                fs.Seek(-26, SeekOrigin.End);
                                n[3] = (byte)fs.ReadByte();
                                n[2] = (byte)fs.ReadByte();
                                n[1] = (byte)fs.ReadByte();
                                n[0] = (byte)fs.ReadByte();
                                int num = int.Parse(Diagnostics.BAL.UtilitySupport.HexToDec(Diagnostics.BAL.UtilitySupport.GetHexStringFromBytes(n)));
                                ISTARTFIRMWARE = num;
                                n = new byte[4];

                                // First block end address: four bytes at 30 from the end, used
                                // only to size the block.
                                fs.Seek(-30, SeekOrigin.End);
                                n[3] = (byte)fs.ReadByte();
                                n[2] = (byte)fs.ReadByte();
                                n[1] = (byte)fs.ReadByte();
                                n[0] = (byte)fs.ReadByte();
                                num = int.Parse(Diagnostics.BAL.UtilitySupport.HexToDec(Diagnostics.BAL.UtilitySupport.GetHexStringFromBytes(n)));
                                // Packet count for block 1: the span from start to end is rounded
                                // up to whole segments, divided into packets rounding up again,
                                // and increased by one. For example, with a segment size of 256
                                // and a packet size of 64, a span of 1000 rounds to 1024 bytes and
                                // 16 packets, so IPacketFirst becomes 17.
                                int iPacketFirst = (int)Math.Ceiling(((int)Math.Ceiling((num - ISTARTFIRMWARE) / (double)MUSEGMENTSIZE) * MUSEGMENTSIZE) / (double)MUPACKETSIZE);
                                IPacketFirst = iPacketFirst + 1;
                                // The start is moved back one packet because
                                // fillByteForFirmwarePacket adds (index + 1) packets, so packet 0
                                // then carries the address read from the footer.
                                ISTARTFIRMWARE = ISTARTFIRMWARE - MUPACKETSIZE;
                                // Goes through the exception logger with a fresh Exception object,
                                // recording the adjusted start.
                                WirelessPlugin.Log("BackgroundScan", "LoadAddressesAsPerFileFooter", new Exception(), enmExceptionType.CatchException, " First Block  - ISTARTFIRMWARE:" + Convert.ToString(ISTARTFIRMWARE));
                                break;
                            case 2:
                                fs.Seek(-34, SeekOrigin.End);
                                n[3] = (byte)fs.ReadByte();
                                n[2] = (byte)fs.ReadByte();
                                n[1] = (byte)fs.ReadByte();
                                n[0] = (byte)fs.ReadByte();
                                // Reuses the num declared in case 1, since switch sections share
                                // one scope.
                                num = int.Parse(Diagnostics.BAL.UtilitySupport.HexToDec(Diagnostics.BAL.UtilitySupport.GetHexStringFromBytes(n)));
                                IStARTSECONDBLOCK = num;

                                n = new byte[4];

                                fs.Seek(-38, SeekOrigin.End);
                                n[3] = (byte)fs.ReadByte();
                                n[2] = (byte)fs.ReadByte();
                                n[1] = (byte)fs.ReadByte();
                                n[0] = (byte)fs.ReadByte();
                                num = int.Parse(Diagnostics.BAL.UtilitySupport.HexToDec(Diagnostics.BAL.UtilitySupport.GetHexStringFromBytes(n)));
                                // The second block's packet count comes from the file length
                                // rather than the footer. File length plus OFFSETFORFILESTREAM
                                // gives the address just past the image, and the span from the
                                // second block start is rounded up to segments and then to
                                // packets, without the extra one added for block 1.
                                int iPacketSecond = (int)Math.Ceiling((((int)Math.Ceiling((fs.Length + OFFSETFORFILESTREAM - IStARTSECONDBLOCK) / (double)MUSEGMENTSIZE)) * MUSEGMENTSIZE) / (double)MUPACKETSIZE);
                                ISecondPacket = iPacketSecond;
                                // Moved back one packet for the same (index + 1) addressing as the
                                // first block; downloadAppCode adds MUPACKETSIZE back when it
                                // positions the stream.
                                IStARTSECONDBLOCK = IStARTSECONDBLOCK - MUPACKETSIZE;
                                WirelessPlugin.Log("BackgroundScan", "LoadAddressesAsPerFileFooter", new Exception(), enmExceptionType.CatchException, " Second Block  - IStARTSECONDBLOCK:" + Convert.ToString(IStARTSECONDBLOCK));
                                break;

                            default:
                                break;
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Reads the same footer layout into the MU fields, storing the first block start, the
        /// first block end and the second block start as read, with no packet adjustment. The
        /// second block end comes from the segment count in MUFileInfoHash instead of the footer: a
        /// start S with 3 segments ends at S + 3 * MUSEGMENTSIZE - 1. Returns false on any
        /// exception, including a file shorter than the footer or one raised by the lookup.
        /// </summary>
        private bool MULoadAddressesAsPerFileFooter(string strFilename)
        {
            try
            {
                using (FileStream fs = new FileStream(strFilename, FileMode.Open, FileAccess.Read))
                {
                    byte[] FootVersion = new byte[2];
                    byte[] n = new byte[4];
                    fs.Seek(-22, SeekOrigin.End);
                    FootVersion[1] = (byte)fs.ReadByte();
                    FootVersion[0] = (byte)fs.ReadByte();

                    int noOfBlocks = int.Parse(Diagnostics.BAL.UtilitySupport.HexToDec(Diagnostics.BAL.UtilitySupport.GetHexStringFromBytes(FootVersion)));
                    for (int nBlock = 1; nBlock <= noOfBlocks; nBlock++)
                    {
                        switch (nBlock)
                        {
                            case 1:
                                fs.Seek(-26, SeekOrigin.End);
                                n[3] = (byte)fs.ReadByte();
                                n[2] = (byte)fs.ReadByte();
                                n[1] = (byte)fs.ReadByte();
                                n[0] = (byte)fs.ReadByte();
                                int num = int.Parse(Diagnostics.BAL.UtilitySupport.HexToDec(Diagnostics.BAL.UtilitySupport.GetHexStringFromBytes(n)));
                                MUISTARTFIRMWARE = num;

                                n = new byte[4];
                                fs.Seek(-30, SeekOrigin.End);
                                n[3] = (byte)fs.ReadByte();
                                n[2] = (byte)fs.ReadByte();
                                n[1] = (byte)fs.ReadByte();
                                n[0] = (byte)fs.ReadByte();
                                // Unlike the radio variant, the end address is stored directly and
                                // no packet count is computed.
                                MUILASTADDRFIRSTBLOCK = int.Parse(Diagnostics.BAL.UtilitySupport.HexToDec(Diagnostics.BAL.UtilitySupport.GetHexStringFromBytes(n)));
                                break;
                            case 2:
                                fs.Seek(-34, SeekOrigin.End);
                                n[3] = (byte)fs.ReadByte();
                                n[2] = (byte)fs.ReadByte();
                                n[1] = (byte)fs.ReadByte();
                                n[0] = (byte)fs.ReadByte();
                                num = int.Parse(Diagnostics.BAL.UtilitySupport.HexToDec(Diagnostics.BAL.UtilitySupport.GetHexStringFromBytes(n)));
                                MUISTARTSECONDBLOCKFORSEND = num;
                                // The segment count must already be in MUFileInfoHash under this
                                // key before this method runs.
                                int noOfSegmentsForBlock2 = MUFileInfoHash["NumOfSegmentsForBlock2"];
                                MUILASTADDRSECONDBLOCK = MUISTARTSECONDBLOCKFORSEND + noOfSegmentsForBlock2 * MUSEGMENTSIZE - 1;

                                break;
                            default:
                                break;
                        }
                    }
                    fs.Close();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Decides whether a chunk has to be sent: true only for a full MUPACKETSIZE buffer with at
        /// least one byte other than 0xFF. An all-0xFF chunk, a null buffer or a buffer of any
        /// other length returns false, so callers skip it. The catch returns true, so an error
        /// leads to the chunk being sent.
        /// </summary>
        private bool isPacketDownloadRequired(byte[] bBytes)
        {
            try
            {
                if (bBytes == null)
                    return false;
                if (bBytes.Length == MUPACKETSIZE)
                {
                    for (int i = 0; i < MUPACKETSIZE; i++)
                    {
                        if (bBytes[i] != 0xFF)
                            return true;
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
        /// Sends the image over the radio path. Returns 0 when done, -111 when
        /// bIsFirmwareUpdateProgress is cleared, -100 when retries run out, and -1 on a footer that
        /// cannot be read, a timeout, a null payload or an exception (the exception is also shown
        /// in a message box).
        /// </summary>
        private int downloadAppCode(WirelessNode wNode, string strFileNameForFirmware, bool IsSLC, Version newSoftwareVersion, bool bIsBootloader)
        {
            try
            {
                WirelessPacket downloadPacket = new WirelessPacket();

                downloadPacket.MessageType = MessageType.MESSAGE_FIRMWARE_DOWNLOAD;
                downloadPacket.SerialNo = wNode.SerialNo;
                downloadPacket.NodeType = wNode.Type;
                List<WirelessPacket> FirmwarePacket = new List<WirelessPacket>();
                DiagnosticParsing DP = DiagnosticParsing.PARSING_FIRMWARE_DOWNLOAD;

                byte[] buffer = new byte[MUPACKETSIZE];
                // Starts the timing mark that the loops below update in the shared dt fields.
                dtFirstPacket = DateTime.Now;
                // bMuFirmware picks the address source: true reads block addresses from the file
                // footer, false uses the fixed table. SLC images always use the fixed table.
                bool bMuFirmware = false;
                Version currBootVersion = null;
                if (IsSLC)
                {
                    // Appending .0 turns a two-part version string into a three-part one. A string
                    // that is not a valid version throws, and the catch shows it and returns -1.
                    currBootVersion = new Version(wNode.strSLCBootLoaderVersion + ".0");
                    bMuFirmware = false;
                }
                else if (bIsBootloader)
                {
                    currBootVersion = new Version(wNode.strRFBootLoaderVersion + ".0");
                    // Bootloader images use the footer only when the node's RF bootloader is 3.0
                    // or newer; for example, "3.1" becomes 3.1.0 and passes.
                    if (currBootVersion.CompareTo(new Version("3.0")) >= 0)
                    {
                        bMuFirmware = true;
                    }
                    else
                    {
                        bMuFirmware = false;
                    }
                }
                else if ((!string.IsNullOrEmpty(wNode.strSoftwareVersion)) && wNode.strSoftwareVersion != "NA")
                {
                    Version currSoftwareVersion = new Version(wNode.strSoftwareVersion);
                    // Application images need both the node's current version and the new version
                    // at 3.0 or above, so current 2.9 with new 3.1 still uses the fixed table. An
                    // empty or "NA" current version falls to the else below.
                    if (currSoftwareVersion.CompareTo(new Version("3.0")) >= 0 && newSoftwareVersion.CompareTo(new Version("3.0")) >= 0)
                    {
                        bMuFirmware = true;
                    }
                    else
                    {
                        bMuFirmware = false;
                    }
                }
                else
                {
                    bMuFirmware = false;
                }
                if (bMuFirmware)
                {
                    WirelessPlugin.Log("BackgroundScan", "downloadAppCode", new Exception(), enmExceptionType.CatchException, " - currBootVersion:" + Convert.ToString(currBootVersion) + " - currSoftwareVersion:" + Convert.ToString(wNode.strSoftwareVersion) + " - newSoftwareVersion:" + Convert.ToString(newSoftwareVersion) + " - LoadAddressesAsPerFileFooter");
                    // A footer that cannot be read stops the transfer before the file is opened
                    // for sending.
                    if (!LoadAddressesAsPerFileFooter(strFileNameForFirmware))
                    {
                        return -1;
                    }
                }
                else
                {
                    WirelessPlugin.Log("BackgroundScan", "downloadAppCode", new Exception(), enmExceptionType.CatchException, " - currBootVersion:" + Convert.ToString(currBootVersion) + " - currSoftwareVersion:" + Convert.ToString(wNode.strSoftwareVersion) + " - newSoftwareVersion:" + Convert.ToString(newSoftwareVersion) + " - LoadAddressesBeforeVersion3");
                    LoadAddressesBeforeVersion3();
                }

                // The stream is opened a second time for sending, separately from the footer read.
                using (FileStream fs = new FileStream(strFileNameForFirmware, FileMode.Open, FileAccess.Read))
                {
                    int errorbootcode = 0;
                    int erroranycode = 0;
                    bool bErrorResult = false;
                    // First block: index i counts packets from file offset 0, and
                    // fillByteForFirmwarePacket maps each index to address ISTARTFIRMWARE + (i +
                    // 1) * MUPACKETSIZE.
                    for (long i = 0; i < IPacketFirst; i++)
                    {
                        // Checked on every pass, retries included, so clearing the shared flag on
                        // the scan form cancels the transfer between packets with -111.
                        if (WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress == false)
                        {
                            return -111;
                        }

                        if (i < IPacketFirst - 1)
                        {
                            if (bErrorResult)
                            {
                                downloadPacket.Payload = fillByteForFirmwarePacket((int)i, buffer, false, false);

                                if (downloadPacket.Payload == null)
                                {
                                    return -1;
                                }
                            }
                            else
                            {
                                fs.Seek(0, SeekOrigin.Current);
                                fs.Read(buffer, 0, MUPACKETSIZE);

                                // A blank chunk is skipped without a send: the file has already
                                // moved past it and continue advances i, so no packet goes out for
                                // that address.
                                if (!isPacketDownloadRequired(buffer))
                                    continue;

                                downloadPacket.Payload = fillByteForFirmwarePacket((int)i, buffer, false, false);

                                if (downloadPacket.Payload == null)
                                {
                                    return -1;
                                }
                            }
                        }
                        else if (i == IPacketFirst - 1)
                        {
                            if (bErrorResult)
                            {
                                downloadPacket.Payload = fillByteForFirmwarePacket((int)i, buffer, true, false);

                                if (downloadPacket.Payload == null)
                                {
                                    return -1;
                                }
                            }
                            else
                            {
                                // The last first-block packet carries only 32 bytes in a new
                                // buffer. bIslast makes its address step by MUPACKETSIZE, because
                                // buffer.Length is now 32. The blank-chunk test is not applied
                                // here.
                                int iPayload = 32;
                                fs.Seek(0, SeekOrigin.Current);
                                buffer = new byte[iPayload];
                                // Logs the stream position just before the short read.
                                WirelessPlugin.Log("BackgroundScan", "downloadAppCode", new Exception(), enmExceptionType.CatchException, " - First Block - Last Address - fs.Position:" + Convert.ToString(fs.Position));
                                fs.Read(buffer, 0, iPayload);
                                downloadPacket.Payload = fillByteForFirmwarePacket((int)i, buffer, true, false);

                                if (downloadPacket.Payload == null)
                                {
                                    return -1;
                                }
                            }
                        }

                        bErrorResult = false;
                        // One send per pass. A TIMEOUT status aborts at once with -1, while other
                        // failure statuses go through the reply checks below.
                        EResult eSendRes = m_objCommMgrLocal.SendPacket(downloadPacket, 30, 8000, 10, out FirmwarePacket, DP);
                        if (eSendRes == EResult.TIMEOUT)
                        {
                            return -1;
                        }

                        // A success resets both counters. A reply that matches none of the
                        // branches below is resent like a refused one when the send did not
                        // succeed; after a successful send the loop moves on to the next index.
                        if (FirmwarePacket != null && FirmwarePacket.Count > 1 && FirmwarePacket[1].Payload != null && FirmwarePacket[1].Payload.Length != 0 && FirmwarePacket != null && FirmwarePacket.Count > 1 && FirmwarePacket[1].Payload[0] == Convert.ToByte(1))
                        {
                            // Because the reset happens only on acceptance, the limits below count
                            // failures since the last accepted packet, not per index.
                            errorbootcode = 0;
                            erroranycode = 0;
                        }
                        else if (FirmwarePacket != null && FirmwarePacket.Count > 1 && FirmwarePacket[1].Payload == null)
                        {
                            // A second reply with no payload counts against errorbootcode. With
                            // the > 5 test on the old value, the 7th consecutive such failure
                            // returns -100; earlier ones resend the same index.
                            if (errorbootcode++ > 5)
                            {
                                return -100;
                            }
                            bErrorResult = true;
                            i--;
                        }
                        else if (FirmwarePacket == null || (FirmwarePacket != null && FirmwarePacket.Count > 1 && FirmwarePacket[1].Payload[0] == Convert.ToByte(0)))
                        {
                            // A null reply list, or a second reply starting with 0, also uses
                            // errorbootcode, so these share one limit with the null-payload case.
                            if (errorbootcode++ > 5)
                            {
                                return -100;
                            }
                            bErrorResult = true;
                            i--;
                        }
                        else if (FirmwarePacket != null && FirmwarePacket.Count == 1 && FirmwarePacket[0].Payload != null && FirmwarePacket[0].Payload[0] == Convert.ToByte(1))
                        {
                            // Single replies starting with 1, and any first reply starting with 2
                            // below, count against erroranycode. Unlike the USB path, a leading 2
                            // is retried here instead of aborting.
                            if (erroranycode++ > 5)
                            {
                                return -100;
                            }
                            bErrorResult = true;
                            i--;
                        }
                        else if (FirmwarePacket != null && FirmwarePacket.Count > 0 && FirmwarePacket[0].Payload != null && FirmwarePacket[0].Payload[0] == Convert.ToByte(2))
                        {
                            if (erroranycode++ > 5)
                            {
                                return -100;
                            }
                            bErrorResult = true;
                            i--;
                        }
                        else if (eSendRes != EResult.Success)
                        {
                            // A failed send status is retried only when the reply list matched
                            // nothing above, and it shares erroranycode with the refusals.
                            if (erroranycode++ > 5)
                            {
                                return -100;
                            }
                            bErrorResult = true;
                            i--;
                        }
                    }

                    // Stores dtFirstPacket minus dtSecondpacket in the shared fields and restarts
                    // the mark for the second block.
                    dtSecondpacket = DateTime.Now;
                    tSpanForPackets = dtFirstPacket - dtSecondpacket;
                    dtTotalMinutes = tSpanForPackets.TotalMinutes;
                    dtFirstPacket = DateTime.Now;

                    // For new images of 3.0 or later on node types other than CTA and MIU, the
                    // stream starts at IStARTSECONDBLOCK + MUPACKETSIZE - OFFSETFORFILESTREAM.
                    // When the footer set IStARTSECONDBLOCK, this undoes its one-packet shift and
                    // turns the address into a file offset. Otherwise the second block begins at
                    // the fixed offset 41984.
                    if (newSoftwareVersion.CompareTo(new Version("3.0")) >= 0 &&
                        wNode.Type != NodeType.TYPE_CTA &&
                        wNode.Type != NodeType.TYPE_MIU)
                    {
                        fs.Position = IStARTSECONDBLOCK - OFFSETFORFILESTREAM + MUPACKETSIZE;
                    }
                    else
                    {
                        fs.Position = 41984;
                    }

                    // The first block may have left a 32-byte buffer, so a full-size one is
                    // allocated, and both counters and the retry flag restart for the second
                    // block.
                    buffer = new byte[MUPACKETSIZE];
                    erroranycode = 0;
                    errorbootcode = 0;
                    bErrorResult = false;
                    // Second block: each index maps to IStARTSECONDBLOCK + (index + 1) *
                    // MUPACKETSIZE, and the same skip, retry and cancel rules as in the first
                    // block apply.
                    for (long iSecondPacket = 0; iSecondPacket < ISecondPacket; iSecondPacket++)
                    {
                        if (WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress == false)
                        {
                            return -111;
                        }

                        if (iSecondPacket > 0)
                        {
                            // Every 650 indices, from 650 up to 4550, the same timing update as
                            // after the first block runs; a resent index passes through its mark
                            // again.
                            if (iSecondPacket == 650)
                            {
                                dtSecondpacket = DateTime.Now;
                                tSpanForPackets = dtFirstPacket - dtSecondpacket;
                                dtTotalMinutes = tSpanForPackets.TotalMinutes;
                                dtFirstPacket = DateTime.Now;
                            }
                            else if (iSecondPacket == 1300)
                            {
                                dtSecondpacket = DateTime.Now;
                                tSpanForPackets = dtFirstPacket - dtSecondpacket;
                                dtTotalMinutes = tSpanForPackets.TotalMinutes;
                                dtFirstPacket = DateTime.Now;
                            }
                            else if (iSecondPacket == 1950)
                            {
                                dtSecondpacket = DateTime.Now;
                                tSpanForPackets = dtFirstPacket - dtSecondpacket;
                                dtTotalMinutes = tSpanForPackets.TotalMinutes;
                                dtFirstPacket = DateTime.Now;
                            }
                            else if (iSecondPacket == 2600)
                            {
                                dtSecondpacket = DateTime.Now;
                                tSpanForPackets = dtFirstPacket - dtSecondpacket;
                                dtTotalMinutes = tSpanForPackets.TotalMinutes;
                                dtFirstPacket = DateTime.Now;
                            }
                            else if (iSecondPacket == 3250)
                            {
                                dtSecondpacket = DateTime.Now;
                                tSpanForPackets = dtFirstPacket - dtSecondpacket;
                                dtTotalMinutes = tSpanForPackets.TotalMinutes;
                                dtFirstPacket = DateTime.Now;
                            }
                            else if (iSecondPacket == 3900)
                            {
                                dtSecondpacket = DateTime.Now;
                                tSpanForPackets = dtFirstPacket - dtSecondpacket;
                                dtTotalMinutes = tSpanForPackets.TotalMinutes;
                                dtFirstPacket = DateTime.Now;
                            }
                            else if (iSecondPacket == 4550)
                            {
                                dtSecondpacket = DateTime.Now;
                                tSpanForPackets = dtFirstPacket - dtSecondpacket;
                                dtTotalMinutes = tSpanForPackets.TotalMinutes;
                                dtFirstPacket = DateTime.Now;
                            }
                        }

                        // Every index except the last sends a full chunk, with blank chunks
                        // skipped as in the first block.
                        if (iSecondPacket < ISecondPacket - 1)
                        {
                            if (bErrorResult)
                            {
                                downloadPacket.Payload = fillByteForFirmwarePacket((int)iSecondPacket, buffer, false, true);

                                if (downloadPacket.Payload == null)
                                {
                                    return -1;
                                }
                            }
                            else
                            {
                                fs.Seek(0, SeekOrigin.Current);
                                fs.Read(buffer, 0, MUPACKETSIZE);

                                if (!isPacketDownloadRequired(buffer))
                                    continue;

                                downloadPacket.Payload = fillByteForFirmwarePacket((int)iSecondPacket, buffer, false, true);

                                if (downloadPacket.Payload == null)
                                {
                                    return -1;
                                }
                            }
                        }
                        else if (iSecondPacket == ISecondPacket - 1)
                        {
                            if (bErrorResult)
                            {
                                downloadPacket.Payload = fillByteForFirmwarePacket((int)iSecondPacket, buffer, true, true);

                                if (downloadPacket.Payload == null)
                                {
                                    return -1;
                                }
                            }
                            else
                            {
                                // The last second-block packet is 32 bytes with bIslast set, like
                                // the end of the first block.
                                int iPayload = 32;
                                fs.Seek(0, SeekOrigin.Current);
                                buffer = new byte[iPayload];
                                fs.Read(buffer, 0, iPayload);
                                downloadPacket.Payload = fillByteForFirmwarePacket((int)iSecondPacket, buffer, true, true);

                                if (downloadPacket.Payload == null)
                                {
                                    return -1;
                                }
                            }
                        }

                        bErrorResult = false;
                        // Same TIMEOUT abort and reply rules as the first block; failures here
                        // count from zero because the counters were reset above.
                        EResult eSendRes = m_objCommMgrLocal.SendPacket(downloadPacket, 30, 8000, 10, out FirmwarePacket, DP);
                        if (eSendRes == EResult.TIMEOUT)
                        {
                            return -1;
                        }

                        if (FirmwarePacket != null && FirmwarePacket.Count > 1 && FirmwarePacket[1].Payload != null && FirmwarePacket[1].Payload.Length != 0 && FirmwarePacket != null && FirmwarePacket.Count > 1 && FirmwarePacket[1].Payload[0] == Convert.ToByte(1))
                        {
                            errorbootcode = 0;
                            erroranycode = 0;
                        }
                        else if (FirmwarePacket != null && FirmwarePacket.Count > 1 && FirmwarePacket[1].Payload == null)
                        {
                            if (errorbootcode++ > 5)
                            {
                                return -100;
                            }
                            bErrorResult = true;
                            iSecondPacket--;
                        }
                        else if (FirmwarePacket == null || (FirmwarePacket != null && FirmwarePacket.Count > 1 && FirmwarePacket[1].Payload[0] == Convert.ToByte(0)))
                        {
                            if (errorbootcode++ > 5)
                            {
                                return -100;
                            }
                            bErrorResult = true;
                            iSecondPacket--;
                        }
                        else if (FirmwarePacket != null && FirmwarePacket.Count == 1 && FirmwarePacket[0].Payload != null && FirmwarePacket[0].Payload[0] == Convert.ToByte(1))
                        {
                            if (erroranycode++ > 5)
                            {
                                return -100;
                            }
                            bErrorResult = true;
                            iSecondPacket--;
                        }
                        else if (FirmwarePacket != null && FirmwarePacket.Count > 0 && FirmwarePacket[0].Payload != null && FirmwarePacket[0].Payload[0] == Convert.ToByte(2))
                        {
                            if (erroranycode++ > 5)
                            {
                                return -100;
                            }
                            bErrorResult = true;
                            iSecondPacket--;
                        }
                        else if (eSendRes != EResult.Success)
                        {
                            if (erroranycode++ > 5)
                            {
                                return -100;
                            }
                            bErrorResult = true;
                            iSecondPacket--;
                        }
                    }
                }
                // Reached once both blocks have been sent, with blank chunks left out.
                return 0;
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user in a message box before returning -1, unlike
                // the other methods here, which only return a code.
                System.Windows.Forms.MessageBox.Show("Error -> " + ex.Message, "SWIFT Tools", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return -1;
            }
        }

        /// <summary>
        /// Builds a payload from a 4-byte target address followed by the whole buffer, so the
        /// result is buffer.Length + 4 bytes. The address is the block base, ISTARTFIRMWARE or
        /// IStARTSECONDBLOCK, plus (iPacketCount + 1) packet lengths. For the last packet, bIslast
        /// switches the step to MUPACKETSIZE because the buffer is then only 32 bytes. Returns null
        /// on any exception.
        /// </summary>
        private byte[] fillByteForFirmwarePacket(int iPacketCount, byte[] buffer, bool bIslast, bool bIsSecondBlock)
        {
            try
            {
                byte[] startAddress;
                int ISTARTADDRESS = -1;

                if (bIsSecondBlock == false)
                {
                    if (bIslast == false)
                    {
                        // For full chunks buffer.Length equals MUPACKETSIZE, so both branches give
                        // the same step; with the fixed table, packet 0 of block 1 targets 23504 +
                        // MUPACKETSIZE.
                        ISTARTADDRESS = ISTARTFIRMWARE + ((iPacketCount + 1) * buffer.Length);
                    }
                    else
                    {
                        ISTARTADDRESS = ISTARTFIRMWARE + ((iPacketCount + 1) * MUPACKETSIZE);
                    }
                }
                else
                {
                    if (bIslast == false)
                    {
                        ISTARTADDRESS = IStARTSECONDBLOCK + ((iPacketCount + 1) * buffer.Length);
                    }
                    else
                    {
                        ISTARTADDRESS = IStARTSECONDBLOCK + ((iPacketCount + 1) * MUPACKETSIZE);
                    }
                }

                // Converts the address to decimal text, then to hex, then to bytes, which can give
                // fewer than four bytes for small values.
                startAddress = Diagnostics.BAL.UtilitySupport.GetBytesFromHexString(Diagnostics.BAL.UtilitySupport.DecToHex(ISTARTADDRESS.ToString()));

                // Short results are left-padded with zeros to four bytes, so a two-byte result
                // {0xAB, 0xCD} becomes {0, 0, 0xAB, 0xCD}; a longer result keeps only its first
                // four bytes.
                if (startAddress.Length != 4)
                {
                    byte[] bStartAddTemp = new byte[4];
                    for (int i = 0, j = 0; i < bStartAddTemp.Length; i++)
                    {
                        if (i < bStartAddTemp.Length - startAddress.Length)
                            bStartAddTemp[i] = 0;
                        else
                        {
                            bStartAddTemp[i] = startAddress[j];
                            j++;
                        }

                    }
                    startAddress = new byte[bStartAddTemp.Length];
                    bStartAddTemp.CopyTo(startAddress, 0);
                }
                // The first four bytes are the address; the rest of the payload is the buffer
                // copied byte for byte.
                byte[] FinalPayload = new byte[buffer.Length + startAddress.Length];
                for (int i = 0; i < 4; i++)
                {
                    FinalPayload[i] = startAddress[i];
                }
                int iPayload = 4;
                int ibuffer = 0;
                while (iPayload < FinalPayload.Length)
                {
                    FinalPayload[iPayload] = buffer[ibuffer];
                    iPayload++;
                    ibuffer++;
                }

                return FinalPayload;
            }
            catch
            {
                // A null return marks a failed build, and every caller in this file stops the
                // transfer with -1 when it sees one.
                return null;
            }
        }

    }
}
