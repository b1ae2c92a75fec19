using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using Tests.PreComm;
using ToolFramework;
using Xunit;

namespace Tests.Network
{
    /// <summary>
    /// Job 2 (saving): statistics kept by the topology screen are saved in the jobsite with its
    /// save button and read back once the jobsite is closed and opened again, in the program as
    /// it starts (Config.config, the wireless plug-in, the jobsite template and its SQLite file).
    /// (From the start the screen's Retrieve Neighbors refuses the communicator's gateway as in
    /// rescue mode: it asks for NodeState.Normal, which a scan record's 4-bit state never gives.)
    /// </summary>
    public class StatisticsSaveTests
    {
        [Fact]
        public void StatisticsSavedInTheJobsite_AreReadBackAfterItIsReopened()
        {
            string[] arrResult = PreCommProgram.Run(SaveCloseReopen);

            Assert.Equal(new[] { "Neighbors data saved successfully.", "1 100001 M7 200002" }, arrResult);
        }

        private static string[] SaveCloseReopen(PreCommProgram program)
        {
            string strFolder = program.Folder;
            ToolInfrastructure objInfrastructure = program.Infrastructure;
            List<string> lstResult = new List<string>();
            IProjectMgr objProjectMgr = objInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
            string strJobsite = Path.Combine(strFolder, "Site1.mdb");
            objProjectMgr.CreateNewProject(strJobsite);
            WirelessPlugin.objScanForm = new ScanForm(WirelessPlugin.m_objICommManager);
            NetworkTopologyDetailed objScreen = new NetworkTopologyDetailed();
            // As a retrieval leaves them: the manager made and the statistics kept for saving.
            NetworkStatisticsData objStats = new NetworkStatisticsData { serialNo = "100001", meshId = "M7" };
            objStats.lstDeviceStatistics.Add(new DeviceStatistics { DeviceSerialNumber = "200002" });
            typeof(NetworkTopologyDetailed).GetField("udtManager", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(objScreen, new NetworkStatsManager());
            ((NetworkStatisticsDataCollection)typeof(NetworkTopologyDetailed).GetField("udtStatsData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(objScreen)).lstStatsData.Add(objStats);
            using (UserAtScreen objUser = new UserAtScreen())
            {
                typeof(NetworkTopologyDetailed).GetMethod("btnSaveStatistics_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objScreen, new object[] { null, EventArgs.Empty });
                lstResult.AddRange(objUser.Messages);
            }
            objProjectMgr.CloseProject();
            objProjectMgr.OpenProject(strJobsite);

            NetworkStatisticsDataCollection objSaved = new NetworkStatsManager().fetchStatsData();
            lstResult.Add(objSaved == null ? "nothing read" : objSaved.lstStatsData.Count + " " + objSaved.lstStatsData[0].serialNo + " " + objSaved.lstStatsData[0].meshId + " " + objSaved.lstStatsData[0].lstDeviceStatistics[0].DeviceSerialNumber);
            objScreen.Dispose();
            return lstResult.ToArray();
        }
    }
}
