using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>Job 2: the Edit menu's commands as the main frame raises them on the selection.</summary>
    public class EditTests
    {
        [Fact]
        public void UndoPutsBackAChangedValueAndRedoTheChange()
        {
            Assert.Equal(new[] { "Area value", "changed" }, Host.Run(UndoRedo));
        }

        [Fact]
        public void CutPasteMovesAnEntityAndAddChildAddsOne()
        {
            string[] arrResult = Host.Run(CutPasteAddChild);
            Assert.Equal("Plant(Area,Area1(Device2,Device1))", arrResult[0]);
            Assert.Equal("Plant(Area(Device3),Area1(Device2,Device1))", arrResult[1]);
        }

        [Fact]
        public void PasteOnAnEntityOfAnotherTypeIsRefused()
        {
            Assert.Equal(new[] { "Plant(Area(Device1),Area1(Device2))", "True" }, Host.Run(PasteOnDevice));
        }

        [Fact]
        public void RenameInTheNavigationTreeRenamesTheEntityAndRefusesAnEmptyName()
        {
            string[] arrResult = Host.Run(RenameInTree);
            Assert.Equal(new[] { "Plant(Area(Boiler),Area1(Device2))", "Boiler" }, arrResult.Take(2).ToArray());
            Assert.Equal(new[] { "Plant(Area(Boiler),Area1(Device2))", "Boiler" }, arrResult.Skip(2).Take(2).ToArray());
            Assert.NotNull(arrResult[4]);
        }

        private static void Menu(HostRunner objHost, int nCode, string strName, Entity objSelected)
        {
            EntityEventArgs objSelection = new EntityEventArgs();
            objSelection.EntityOnEvent = objSelected;
            objHost.Infrastructure.GetIMemoryMgr().SetSelectContext(objSelection);
            MenuDetails objMenu = new MenuDetails();
            objMenu.MenuCode = nCode;
            objMenu.MenuName = strName;
            objHost.MainFrame.DefaultHandler(null, objMenu);
        }

        private static string[] UndoRedo(HostRunner objHost)
        {
            Entity objProject = ViewTests.OpenNewProject(objHost, "Plant");
            // The docked device list, clicked into, is the active view.
            objHost.MainFrame.ShowMainFrame();
            objHost.MainFrame.Show();
            ((Control)objHost.MainFrame.GetIDocumentMgr().GetListViewControl("Devices")).Controls.OfType<ListView>().Single().Focus();
            Application.DoEvents();
            Entity objDevice = objProject.EntityCollection[0].EntityCollection[0];
            objDevice.SetPropertyValue("Value", "changed");
            Menu(objHost, Constants.MENU_CODE_UNDO, "Undo", null);
            string strUndone = objDevice.GetPropertyValue("Value");
            Menu(objHost, Constants.MENU_CODE_REDO, "Redo", null);
            return new[] { strUndone, objDevice.GetPropertyValue("Value") };
        }

        private static string[] CutPasteAddChild(HostRunner objHost)
        {
            Entity objProject = objHost.NewProject("Plant");
            Menu(objHost, Constants.MENU_CODE_CUT, "Cut", objProject.EntityCollection[0].EntityCollection[0]);
            Menu(objHost, Constants.MENU_CODE_PASTE, "Paste", objProject.EntityCollection[1]);
            string strMoved = HostRunner.Tree(objProject);
            Menu(objHost, Constants.MENU_CODE_ADDCHILD, "Add Device", objProject.EntityCollection[0]);
            return new[] { strMoved, HostRunner.Tree(objProject) };
        }

        private static string[] RenameInTree(HostRunner objHost)
        {
            Entity objProject = ViewTests.OpenNewProject(objHost, "Plant");
            objHost.MainFrame.ShowMainFrame();
            objHost.MainFrame.Show();
            // The docked navigation tree, the device selected in it.
            INavigationControl objTree = objHost.MainFrame.GetIDocumentMgr().GetNavigationControl("Plant View");
            Entity objDevice = objProject.EntityCollection[0].EntityCollection[0];
            objTree.SelectEntity(objDevice, enmSelectInfoType.Selected);
            TreeView objView = ((Control)objTree).Controls.OfType<TreeView>().First();
            string[] arrRenamed = RenameSelected(objHost, objView, "Boiler");
            // A blank name is refused (its message box closed), the name stays.
            Func<string> fnMessage = HostRunner.CloseNextMessageBox();
            string[] arrRefused = RenameSelected(objHost, objView, "  ");
            return arrRenamed.Concat(arrRefused).Concat(new[] { fnMessage() }).ToArray();
        }

        /// <summary>Edit, Rename (F2) on the tree's selection, the label typed and the edit ended.</summary>
        private static string[] RenameSelected(HostRunner objHost, TreeView objView, string strName)
        {
            MenuDetails objMenu = new MenuDetails();
            objMenu.MenuCode = Constants.MENU_CODE_RENAME;
            objMenu.MenuName = "Rename";
            objHost.MainFrame.DefaultHandler(null, objMenu);
            TextBox objEdit = objView.Controls.OfType<TextBox>().First(t => t.Visible);
            objEdit.Text = strName;
            objView.SelectedNode.EndEdit(false);
            Application.DoEvents();
            return new[] { HostRunner.Tree(objHost.ProjectMgr.GetActiveProject()), objView.SelectedNode.Text };
        }

        private static string[] PasteOnDevice(HostRunner objHost)
        {
            Entity objProject = objHost.NewProject("Plant");
            Menu(objHost, Constants.MENU_CODE_COPY, "Copy", objProject.EntityCollection[0].EntityCollection[0]);
            Menu(objHost, Constants.MENU_CODE_PASTE, "Paste", objProject.EntityCollection[1].EntityCollection[0]);
            return new[] { HostRunner.Tree(objProject), objHost.Infrastructure.GetIMemoryMgr().IsAnyClipDataPresent().ToString() };
        }
    }
}
