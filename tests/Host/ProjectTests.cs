using System;
using System.IO;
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
    }
}
