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
    /// </summary>
    public class StatisticsSaveTests
    {
        [Fact]
        public void StatisticsSavedInTheJobsite_AreReadBackAfterItIsReopened()
        {
            AppDomainSetup objSetup = new AppDomainSetup();
            objSetup.ApplicationBase = Path.GetDirectoryName(typeof(StatisticsSaveTests).Assembly.Location);
            AppDomain objDomain = AppDomain.CreateDomain("Statistics", null, objSetup);
            string[] arrResult;
            try
            {
                arrResult = ((ProgramRunner)objDomain.CreateInstanceAndUnwrap(typeof(ProgramRunner).Assembly.FullName, typeof(ProgramRunner).FullName)).SaveCloseReopen();
            }
            finally
            {
                AppDomain.Unload(objDomain);
            }

            Assert.Equal(new[] { "Neighbors data saved successfully.", "1 100001 M7 200002" }, arrResult);
        }

        public class ProgramRunner : MarshalByRefObject
        {
            public string[] SaveCloseReopen()
            {
                string strFolder = Path.Combine(Path.GetTempPath(), "Statistics_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(strFolder);
                // The plug-in reads its settings from Application.StartupPath\Config (the runner's folder).
                string strIni = Path.Combine(Path.Combine(Application.StartupPath, "Config"), "WirelessConfig.ini");
                if (!File.Exists(strIni))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(strIni));
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config/WirelessConfig.ini"), strIni);
                }
                string strTemplate = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tool_MasterDB.mdb");
                File.Delete(strTemplate);
                MainFrame objMainFrame = new MainFrame();
                ToolInfrastructure objInfrastructure = new ToolInfrastructure("Config.config");
                objInfrastructure.Connect(new string[0], objMainFrame);
                if (!objInfrastructure.Initialize())
                {
                    return new[] { "start failed" };
                }
                List<string> lstResult = new List<string>();
                try
                {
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
                }
                finally
                {
                    objMainFrame.Dispose();
                    Directory.Delete(strFolder, true);
                    File.Delete(strTemplate);
                }
                return lstResult.ToArray();
            }
        }
    }
}
