/*
 * Splits a list of snapshot byte arrays into packages of network topology packets. Element 0 is a
 * header: its first byte gives the package count and byte i+1 gives how many topology packets
 * package i takes. Later elements are sorted by first byte, 'B' into topologies and anything else
 * into events, and the packages then take topologies in order through one shared cursor.
 */
using System;
using System.Collections.Generic;
using Honeywell.WirelessTool.DiagnosticView.Managers;

namespace Honeywell.WirelessTool.DiagnosticView.HelperClasses
{
    public class NetworkSnapshotsManager
    {
        /// <summary>
        /// Both lists stay null when the input is null or empty; otherwise they keep the input
        /// order.
        /// </summary>
        private struct SnapshotsPacketsCategorized
        {
            public List<byte[]> lstbytearrEvents;
            public List<byte[]> lstbytearrNetworkTopologies;
        }

        public List<SnapshotsPackage> GetSnapshotsPackages(List<byte[]> lstbytearrCompleteSnapshotBytes)
        {
            List<SnapshotsPackage> lstpackages = null;
            if ((lstbytearrCompleteSnapshotBytes != null) && (lstbytearrCompleteSnapshotBytes.Count > 0) && (lstbytearrCompleteSnapshotBytes[0].Length > 0))
            {
                SnapshotsPacketsCategorized CategorizedSnapshotsPackets = this.SeparateEventsAndNetworkToplogiesPackets(lstbytearrCompleteSnapshotBytes);
                EventManager EM = new EventManager();
                lstpackages = new List<SnapshotsPackage>();

                // j is shared across packages, so each package starts where the previous one
                // stopped. Example: header bytes 2, 3, 1 with four 'B' packets gives package 0
                // topologies 0 to 2 and package 1 topology 3.
                for (int i = 0, j = 0; i < lstbytearrCompleteSnapshotBytes[0][0]; i++)
                {
                    try
                    {
                        SnapshotsPackage package = new SnapshotsPackage();
                        package.lstbytarrNetworkTopologies = new List<byte[]>();

                        for (int k = 0; k < lstbytearrCompleteSnapshotBytes[0][i+1]; k++)
                        {
                            package.lstbytarrNetworkTopologies.Add(CategorizedSnapshotsPackets.lstbytearrNetworkTopologies[j]);

                            j++;
                        }
                        lstpackages.Add(package);
                    }
                    catch (Exception)
                    {
                        // If the header asks for more packets or packages than exist, indexing
                        // throws; the user is told and the packages finished so far are returned,
                        // without the failing one.
                        DiagnosticPlugin.DisplayMessageToUser(ControlStrings.SNAPSHOT_ERROR, DiagnosticPlugin.DisplayMessageType.ERROR);
                        return lstpackages;
                    }
                }
            }
            // Null when the input is null, empty or its first array is empty.
            return lstpackages;
        }

        /// <summary>
        /// If the first array begins with '{', it is replaced by a copy minus that byte, so '{', 2,
        /// 3 becomes 2, 3; the other elements are untouched.
        /// </summary>
        private void RemoveDelimiterBytes(ref List<byte[]> lstbytearr)
        {
            if ((lstbytearr != null) && (lstbytearr.Count > 0) && (lstbytearr[0] != null) && (lstbytearr[0].Length>0) && (lstbytearr[0][0] == '{'))
            {
                byte[] strNew = new byte[lstbytearr[0].Length - 1];
                for (int i = 0; i < strNew.Length; i++)
                {
                    strNew[i] = lstbytearr[0][i + 1];
                }
                lstbytearr[0] = strNew;
            }
        }

        private SnapshotsPacketsCategorized SeparateEventsAndNetworkToplogiesPackets(List<byte[]> lstbytearrAll)
        {
            SnapshotsPacketsCategorized CategorizedSnapshotsPackets = new SnapshotsPacketsCategorized();
            if (lstbytearrAll != null)
            {
                if (lstbytearrAll.Count > 0)
                {
                    CategorizedSnapshotsPackets.lstbytearrEvents = new List<byte[]>();
                    CategorizedSnapshotsPackets.lstbytearrNetworkTopologies = new List<byte[]>();
                    // Starts at 1 so the header is never sorted; null or empty arrays are dropped.
                    for (int i = 1; i < lstbytearrAll.Count; i++)
                    {
                        if (lstbytearrAll[i] != null && lstbytearrAll[i].Length>0)
                        {
                            if (lstbytearrAll[i][0] == 'B')
                            {
                                    CategorizedSnapshotsPackets.lstbytearrNetworkTopologies.Add(lstbytearrAll[i]);
                            }
                            else
                            {
                                    CategorizedSnapshotsPackets.lstbytearrEvents.Add(lstbytearrAll[i]);
                            }
                        }
                    }
                }
            }
            return CategorizedSnapshotsPackets;
        }
    }
}
