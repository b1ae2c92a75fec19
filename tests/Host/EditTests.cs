/*
 * Drives the main frame the way a user would. Each scenario opens a project with
 * ViewTests.OpenNewProject, picks tree nodes with Select, fires Edit menu codes through Click, and
 * returns string snapshots in the order it takes them. Host.Run hands that array back, and each
 * Fact reads it by position. ShownTree renders the tree as Name(children), and the docked Devices
 * list is read row by row.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>The Edit menu's commands on the navigation tree's selection, the docked views following each edit.</summary>
    public class EditTests
    {
        [Fact]
        public void UndoPutsBackAChangedValueAndRedoTheChange()
        {
            // The first entry is the value after Undo, which is the device's value from project
            // creation. The second is the value after Redo, which is "changed" again.
            Assert.Equal(new[] { "Area value", "changed" }, Host.Run(UndoRedo));
        }

        [Fact]
        public void CopyCutPasteAndDeleteShowInTheTreeAndTheList()
        {
            string[] arrResult = Host.Run(CopyCutPasteDelete);
            // Device1 copied under Area1 (Device3), Device2 cut and pasted under Area, then Device1 deleted.
            Assert.Equal("Plant(Area(Device1),Area1(Device2,Device3))", arrResult[0]);
            Assert.Equal("Device1,Device2,Device3", arrResult[1]);
            // After the cut and paste, Device2 sits under Area beside Device1, and Area1 keeps
            // only the pasted copy.
            Assert.Equal("Plant(Area(Device1,Device2),Area1(Device3))", arrResult[2]);
            Assert.Equal("Plant(Area(Device2),Area1(Device3))", arrResult[3]);
            Assert.Equal("Device2,Device3", arrResult[4]);
        }

        [Fact]
        public void PasteOnAnEntityOfAnotherTypeIsRefused()
        {
            // The tree is unchanged after the refused paste, and the clipboard still reports data.
            Assert.Equal(new[] { "Plant(Area(Device1),Area1(Device2))", "True" }, Host.Run(PasteOnDevice));
        }

        [Fact]
        public void RenameInTheNavigationTreeRenamesTheEntityAndRefusesAnEmptyName()
        {
            string[] arrResult = Host.Run(RenameInTree);
            // Entries 0–1 are the project tree and the node label after renaming to Boiler.
            // Entries 2–3 are the same after the blank attempt, unchanged. Entry 4 is the answered
            // message box text.
            Assert.Equal(new[] { "Plant(Area(Boiler),Area1(Device2))", "Boiler" }, arrResult.Take(2).ToArray());
            Assert.Equal(new[] { "Plant(Area(Boiler),Area1(Device2))", "Boiler" }, arrResult.Skip(2).Take(2).ToArray());
            Assert.Equal("Invalid name", arrResult[4]);
        }

        private static string[] UndoRedo(HostRunner objHost)
        {
            objHost.MainFrame.Show();
            Entity objProject = ViewTests.OpenNewProject(objHost, "Plant");
            // The docked device list, clicked into, is the active view.
            ((Control)objHost.MainFrame.GetIDocumentMgr().GetListViewControl("Devices")).Controls.OfType<ListView>().Single().Focus();
            // Pumps pending messages so the focus change is handled before any menu code is
            // clicked.
            Application.DoEvents();
            // The first device of the project's first area.
            Entity objDevice = objProject.EntityCollection[0].EntityCollection[0];
            objDevice.SetPropertyValue("Value", "changed");
            objHost.Click(Constants.MENU_CODE_UNDO);
            string strUndone = objDevice.GetPropertyValue("Value");
            objHost.Click(Constants.MENU_CODE_REDO);
            return new[] { strUndone, objDevice.GetPropertyValue("Value") };
        }

        private static string[] CopyCutPasteDelete(HostRunner objHost)
        {
            objHost.MainFrame.Show();
            ViewTests.OpenNewProject(objHost, "Plant");
            // Each row is split on '|' and only its first field is kept. Sorting makes the
            // comparison independent of list order.
            Func<string> fnRows = () => string.Join(",", objHost.ListRows().Select(r => r.Split('|')[0]).OrderBy(r => r).ToArray());
            objHost.Select("Device1");
            objHost.Click(Constants.MENU_CODE_COPY);
            objHost.Select("Area1");
            objHost.Click(Constants.MENU_CODE_PASTE);
            // Snapshot taken before the cut changes the tree.
            string[] arrCopied = { objHost.ShownTree(), fnRows() };
            objHost.Select("Device2");
            objHost.Click(Constants.MENU_CODE_CUT);
            objHost.Select("Area");
            objHost.Click(Constants.MENU_CODE_PASTE);
            string strMoved = objHost.ShownTree();
            objHost.Select("Device1");
            objHost.Click(Constants.MENU_CODE_DELETE);
            // Five entries in assertion order: tree and rows after the copy, tree after the move,
            // then tree and rows after the delete.
            return arrCopied.Concat(new[] { strMoved, objHost.ShownTree(), fnRows() }).ToArray();
        }

        private static string[] RenameInTree(HostRunner objHost)
        {
            objHost.MainFrame.Show();
            ViewTests.OpenNewProject(objHost, "Plant");
            objHost.Select("Device1");
            string[] arrRenamed = RenameSelected(objHost, "Boiler");
            // A blank name is refused (its message box answered), the name stays.
            Func<string[]> fnMessages = HostRunner.Answer("OK");
            string[] arrRefused = RenameSelected(objHost, "  ");
            return arrRenamed.Concat(arrRefused).Concat(fnMessages()).ToArray();
        }

        /// <summary>Edit, Rename (F2) on the tree's selection, the label typed and the edit ended.</summary>
        private static string[] RenameSelected(HostRunner objHost, string strName)
        {
            objHost.Click(Constants.MENU_CODE_RENAME);
            TreeView objView = objHost.NavigationTree;
            // The label editor is the visible TextBox hosted by the tree. First throws if Rename
            // started no edit.
            TextBox objEdit = objView.Controls.OfType<TextBox>().First(t => t.Visible);
            objEdit.Text = strName;
            // EndEdit(false) commits the typed label instead of cancelling it.
            objView.SelectedNode.EndEdit(false);
            Application.DoEvents();
            // The entity tree comes from the project itself, and the node text from the view. Both
            // are returned so the model and the display can be checked against each other.
            return new[] { HostRunner.Tree(objHost.ProjectMgr.GetActiveProject()), objView.SelectedNode.Text };
        }

        private static string[] PasteOnDevice(HostRunner objHost)
        {
            objHost.MainFrame.Show();
            ViewTests.OpenNewProject(objHost, "Plant");
            objHost.Select("Device1");
            objHost.Click(Constants.MENU_CODE_COPY);
            objHost.Select("Device2");
            objHost.Click(Constants.MENU_CODE_PASTE);
            return new[] { objHost.ShownTree(), objHost.Infrastructure.GetIMemoryMgr().IsAnyClipDataPresent().ToString() };
        }
    }
}
