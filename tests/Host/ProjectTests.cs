using System.IO;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>Job 1: a project made, saved, closed and opened again through the project manager.</summary>
    public class ProjectTests
    {
        [Fact]
        public void SavedProjectReopensWithItsEntities()
        {
            string[] arrResult = Host.Run(SaveCloseOpen);
            Assert.Equal(arrResult[0], arrResult[1]);
            Assert.Equal("Plant(Area(Device1),Area1(Device2))", arrResult[0]);
            Assert.Equal("Area1 value", arrResult[2]);
        }

        [Fact]
        public void NewDialogRefusesAFileNameWithOtherCharacters()
        {
            string[] arrResult = Host.Run(NewWithInvalidName);
            Assert.Equal("True", arrResult[0]);
            Assert.NotNull(arrResult[1]);
        }

        private static string[] NewWithInvalidName(HostRunner objHost)
        {
            // The New dialog's check as the dialog runs it when the user presses Save.
            System.Windows.Forms.SaveFileDialog objDialog = new System.Windows.Forms.SaveFileDialog();
            objDialog.FileName = "Plant&Co.wtp";
            System.ComponentModel.CancelEventArgs objArgs = new System.ComponentModel.CancelEventArgs();
            // Its warning box is closed when it shows.
            System.Func<string> fnMessage = HostRunner.CloseNextMessageBox();
            typeof(MainFrame).GetMethod("objNewFileDialogFileOk", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(objHost.MainFrame, new object[] { objDialog, objArgs });
            return new[] { objArgs.Cancel.ToString(), fnMessage() };
        }

        private static string[] SaveCloseOpen(HostRunner objHost)
        {
            Entity objProject = objHost.NewProject("Plant");
            string strSaved = HostRunner.Tree(objProject);
            string strPath = objHost.ProjectMgr.GetActiveDatabaseName();
            objHost.ProjectMgr.CloseProject();
            bool bOpened = objHost.ProjectMgr.OpenProject(strPath);
            Entity objOpened = objHost.ProjectMgr.GetActiveProject();
            return new[] { strSaved, bOpened ? HostRunner.Tree(objOpened) : "not opened", bOpened ? objOpened.EntityCollection[1].EntityCollection[0].GetPropertyValue("Value") : null };
        }
    }
}
