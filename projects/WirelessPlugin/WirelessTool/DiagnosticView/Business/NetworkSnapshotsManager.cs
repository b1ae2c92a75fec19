using System;
using System.Collections.Generic;


namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    public class NetworkSnapshotsManager
    {
        #region Data Structures

        /// <summary>
        /// This structure holds the categorized data
        /// </summary>
        private struct SnapshotsPacketsCategorized
        {
            public List<byte[]> lstbytearrEvents;
            public List<byte[]> lstbytearrNetworkTopologies;
        }
        #endregion
        #region Methods
        /// <summary>
        /// This function seperates the Events (Major/Minor events) and 
        /// Network topologies 
        /// </summary>
        /// <param name="lstbytearrAll">A single byte holds the packets count, for preceeding x bytes

        /// And all those respective packets
        /// </param>
        /// <returns></returns>
        private SnapshotsPacketsCategorized SeparateEventsAndNetworkToplogiesPackets(List<byte[]> lstbytearrAll)
        {
            SnapshotsPacketsCategorized categorizedPackets;

            categorizedPackets = new SnapshotsPacketsCategorized();
            // With no input both lists stay null.
            if (lstbytearrAll != null && lstbytearrAll.Count> 0)
            {
                categorizedPackets.lstbytearrEvents = new List<byte[]>();
                categorizedPackets.lstbytearrNetworkTopologies = new List<byte[]>();

                // Index 0 is the header, not a packet, so sorting starts at 1; null or empty
                // entries are dropped.
                for (int i = 1; i < lstbytearrAll.Count; i++)
                {
                    if (lstbytearrAll[i] != null && lstbytearrAll[i].Length != 0)
                    {
                        // A leading 'B' marks a topology packet; every other non-empty packet
                        // counts as an event.
                        if (lstbytearrAll[i][0] == (byte)'B') // Big "B" charachter, is for the Big Version packets.
                        {
                            categorizedPackets.lstbytearrNetworkTopologies.Add(lstbytearrAll[i]);
                        }
                        else
                        {
                            categorizedPackets.lstbytearrEvents.Add(lstbytearrAll[i]);
                        }
                    }
                }
            }
            return categorizedPackets; // Returning Categorized events and Network Topologies.

        }
        /// <summary>
        /// This function makes the SnapsNots Packages, takes complete snap shot bytes ( A list of byte arrays )
        /// and prepares a list of Snapshot packages,.
        /// </summary>
        /// <param name="lstbytearrCompleteSnapshotBytes"></param>
        /// <returns></returns>
        public List<SnapshotsPackage> GetSnapshotsPackages(List<byte[]> lstbytearrCompleteSnapshotBytes)
        {
            List<SnapshotsPackage> lstSnapshotsPackage = null;
            // Null, empty input or an empty header gives null rather than an empty list.
            if (lstbytearrCompleteSnapshotBytes != null && lstbytearrCompleteSnapshotBytes.Count > 0 && lstbytearrCompleteSnapshotBytes[0].Length != 0)
            {
                    SnapshotsPacketsCategorized packetscategorized = SeparateEventsAndNetworkToplogiesPackets(lstbytearrCompleteSnapshotBytes);
                    //Dont Ignore
                    EventManager eventManagerUtility = new EventManager();
                    lstSnapshotsPackage = new List<SnapshotsPackage>();
                    int counterEventsMapper = 0;
                    // A single byte holds the packets count, for preceeding x bytes
                    for (int countersnapshotCount = 0; countersnapshotCount < lstbytearrCompleteSnapshotBytes[0][0]; countersnapshotCount++)
                    {
                        try
                        {
                            SnapshotsPackage snapshotPackage = new SnapshotsPackage();
                            snapshotPackage.lstbytarrNetworkTopologies = new List<byte[]>();
                            // The header byte at index countersnapshotCount + 1 is this snapshot's
                            // topology packet count, so header byte 0 = 2 and bytes 1..2 = 3, 1
                            // give snapshots of three and one packets.
                            for (int i = 0; i < lstbytearrCompleteSnapshotBytes[0][countersnapshotCount + 1]; i++)
                            {
                                // counterEventsMapper runs across all snapshots, so topology
                                // packets are taken in order and each is used once; too few
                                // packets throws here.
                                snapshotPackage.lstbytarrNetworkTopologies.Add(packetscategorized.lstbytearrNetworkTopologies[counterEventsMapper++]);
                            }
                            
                            lstSnapshotsPackage.Add(snapshotPackage);
                        }
                        catch (Exception)
                        {
                            // A header claiming more snapshots or packets than were received ends
                            // the loop; packages already built are still returned.
                            DiagnosticPlugin.DisplayMessageToUser(Honeywell.WirelessTool.DiagnosticView.Presentation.ControlStrings.SNAPSHOT_ERROR, DiagnosticPlugin.DisplayMessageType.ERROR);
                            return lstSnapshotsPackage;
                        }
                    }
            }
            return lstSnapshotsPackage;
        }
        #region Validation if (InputBuffer[0] != '{')
        /// <summary>
        /// This function removes the { character from the very beginning of the Network Topology Packet
        /// </summary>
        /// <param name="lstbytearr"></param>
        private void RemoveDelimiterBytes(ref List<byte[]> lstbytearr)
        {
            //Validation of '{'
            if (lstbytearr != null && lstbytearr.Count > 0 && lstbytearr[0] != null && lstbytearr[0].Length != 0)
            {
                if (lstbytearr[0][0] == (byte)'{')
                {
                    // Copies everything after the leading '{'; a header of just '{' becomes an
                    // empty array.
                    byte[] trimmedByteBuffer = new byte[lstbytearr[0].Length - 1];
                    for (int i = 0; i < trimmedByteBuffer.Length; i++)
                    {
                        trimmedByteBuffer[i] = lstbytearr[0][i + 1];
                    }
                    // Replaces the list entry, so the caller's list sees the trimmed header.
                    lstbytearr[0] = trimmedByteBuffer;
                }
            }
           
        }
        #endregion
        #endregion
    }
}
