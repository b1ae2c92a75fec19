using System;
using System.Collections.Generic;
using System.IO;
using Honeywell.WirelessTool.WirelessInterfaces;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>The File menu: a project made, changed, saved, saved as, closed and opened again.</summary>
    public class ProjectTests
    {
        [Fact]
        public void FileMenuMakesSavesClosesAndOpensAProject()
        {
            string[] arrResult = Host.Run(FileMenu);
            // New refuses a name of other characters, then makes the project from the template (one area);
            // a device added enables Save, which saves; Save As names the project after its file; Close; Open.
            Assert.Equal(new[] { "Filename format notvalid", "Plant(Area)", "True", "Plant(Area(Device1))", "False", "Plant2", "", "Plant2(Area(Device1))" }, arrResult);
        }

        [Fact]
        public void CloseAsksToSaveChangesAndLeavesTheAnswerForTheLogOff()
        {
            // Cancel keeps the changed project open; No closes it unsaved and leaves SaveChangesNo (300) as the event context.
            Assert.Equal(new[] { "Save changes,Save changes", "open", "300", "closed", "Plant(Area(Device1),Area1(Device2))" }, Host.Run(CloseWithChanges));
        }

        private static string[] FileMenu(HostRunner objHost)
        {
            objHost.MainFrame.Show();
            Func<string[]> fnMessages = HostRunner.Answer(Path.Combine(objHost.Folder, "Plant&Co.wtp"), "OK", Path.Combine(objHost.Folder, "Plant.wtp"));
            objHost.Click(Constants.MENU_CODE_NEW);
            string strNew = objHost.ShownTree();
            objHost.Select("Area");
            objHost.Click(Constants.MENU_CODE_ADDCHILD);
            bool bSaveEnabled = objHost.Click(Constants.MENU_CODE_SAVE);
            string strAdded = objHost.ShownTree();
            bool bSaveAgain = objHost.MainFrame.GetIMenuMgr().FindMenuItemByCode(Constants.MENU_CODE_SAVE).Enabled;
            HostRunner.Answer(Path.Combine(objHost.Folder, "Plant2.wtp"));
            objHost.Click(Constants.MENU_CODE_SAVEAS);
            string strSavedAs = objHost.ProjectMgr.GetActiveProject().Name;
            objHost.Click(Constants.MENU_CODE_CLOSE);
            string strClosed = objHost.ShownTree() + (objHost.ProjectMgr.GetActiveProject() == null ? "" : "open");
            HostRunner.Answer(Path.Combine(objHost.Folder, "Plant2.wtp"));
            objHost.Click(Constants.MENU_CODE_OPEN);
            return new[] { string.Join(",", fnMessages()), strNew, bSaveEnabled.ToString(), strAdded, bSaveAgain.ToString(), strSavedAs, strClosed, objHost.ShownTree() };
        }

        private static string[] CloseWithChanges(HostRunner objHost)
        {
            objHost.MainFrame.Show();
            ViewTests.OpenNewProject(objHost, "Plant");
            string strPath = objHost.ProjectMgr.GetActiveDatabaseName();
            objHost.Select("Area");
            objHost.Click(Constants.MENU_CODE_ADDCHILD);
            Func<string[]> fnMessages = HostRunner.Answer("Cancel", "No");
            objHost.Click(Constants.MENU_CODE_CLOSE);
            string strCancelled = objHost.ProjectMgr.GetActiveProject() != null ? "open" : "closed";
            objHost.Click(Constants.MENU_CODE_CLOSE);
            string strContext = objHost.Infrastructure.GetIMemoryMgr().GetEventContext().EventCode.ToString();
            string strClosed = objHost.ProjectMgr.GetActiveProject() != null ? "open" : "closed";
            objHost.ProjectMgr.OpenProject(strPath);
            return new[] { string.Join(",", fnMessages()), strCancelled, strContext, strClosed, HostRunner.Tree(objHost.ProjectMgr.GetActiveProject()) };
        }

        /// <summary>
        /// The objects the plug-in keeps as property values (scan results, site survey, network
        /// statistics, modification records) read back from their bytes, as a project file holds them.
        /// </summary>
        [Fact]
        public void ObjectValuesReadBackFromTheirBytes()
        {
            WirelessNode objNode = new WirelessNode { SerialNo = "1234", gateOnlyAttributes = new GatewayMeshAttribute(2), bLocations = new BatteryLocations() };
            Honeywell.WirelessTool.WirelessPlugin.ScanDataBlob objScan = new Honeywell.WirelessTool.WirelessPlugin.ScanDataBlob();
            objScan.sScannedData.Add(new List<WirelessNode> { objNode });
            Honeywell.PCTools.SiteSurvey.BAL.SiteSurveyBlob objSurvey = new Honeywell.PCTools.SiteSurvey.BAL.SiteSurveyBlob();
            objSurvey.sBlobManager.Add(new Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL.Site_Survey_Manager());
            Honeywell.WirelessTool.DiagnosticView.Business.NetworkStatisticsDataCollection objStats = new Honeywell.WirelessTool.DiagnosticView.Business.NetworkStatisticsDataCollection();
            objStats.lstStatsData.Add(new Honeywell.WirelessTool.DiagnosticView.Business.NetworkStatisticsData());
            Assert.Equal("1234", ReadBack(objScan).sScannedData[0][0].SerialNo);
            Assert.Single(ReadBack(objSurvey).sBlobManager);
            Assert.Single(ReadBack(objStats).lstStatsData);
            Assert.Equal("2026-12-17", ReadBack(new Honeywell.WirelessTool.DiagnosticView.ModificationRecordsClass { strSiteSurvey = "2026-12-17" }).strSiteSurvey);
        }

        /// <summary>Bytes of another type read as one of those: refused, and the other type is not made.</summary>
        [Fact]
        public void ObjectValueOfAnotherTypeIsNotRead()
        {
            Entity objEntity = WithBlob();
            objEntity.SetPropertyValueAsObject("Blob", new ReadMarker());
            Exception objError = Record.Exception(() => objEntity.GetPropertyValueAsObject<Honeywell.WirelessTool.DiagnosticView.ModificationRecordsClass>("Blob"));
            Assert.False(ReadMarker.Read);
            Assert.IsType<System.Runtime.Serialization.SerializationException>(objError);
        }

        /// <summary>The value stored as an object, its bytes set on another entity (as a project load sets them) and read from there.</summary>
        private static T ReadBack<T>(T objValue)
        {
            Entity objStored = WithBlob();
            objStored.SetPropertyValueAsObject("Blob", objValue);
            Entity objLoaded = WithBlob();
            objLoaded.SetPropertyValueAsObject("Blob", objStored.GetPropertyValueAsObject<byte[]>("Blob"));
            return objLoaded.GetPropertyValueAsObject<T>("Blob");
        }

        private static Entity WithBlob()
        {
            Entity objEntity = new Entity();
            objEntity.AddProperty(new Property { Name = "Blob" }, enmType.Custom);
            return objEntity;
        }

        [Serializable]
        public class ReadMarker
        {
            public static bool Read;

            [System.Runtime.Serialization.OnDeserialized]
            private void OnRead(System.Runtime.Serialization.StreamingContext objContext)
            {
                Read = true;
            }
        }
    }
}
