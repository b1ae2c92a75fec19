using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>Job 4: the list view shows the entities of a type of the open project.</summary>
    public class ViewTests
    {
        [Fact]
        public void ListViewShowsTheProjectsDevices()
        {
            string[] arrResult = Host.Run(ListDevices);
            Assert.Equal(new[] { "True", "Device1|Device1|Area value", "Device2|Device2|Area1 value" }, arrResult);
        }

        [Fact]
        public void OutputWindowSavesItsTextAsATextFile()
        {
            string[] arrResult = Host.Run(SaveOutput);
            Assert.Equal(new[] { "True", "Scan started\nScan done" }, arrResult);
        }

        private static string[] SaveOutput(HostRunner objHost)
        {
            OutputControl objOutput = new OutputControl();
            objOutput.Connect(objHost.Infrastructure);
            objOutput.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
            objOutput.Initialize();
            objOutput.EditOutputWindow(enmOutputText.Append, "Scan started\n");
            objOutput.EditOutputWindow(enmOutputText.Append, "Scan done");
            // Its context menu's Save As File, the file named in the save dialog.
            string strFile = Path.Combine(objHost.Folder, "Output.txt");
            Timer objTimer = new Timer { Interval = 200 };
            Form objSeen = null;
            objTimer.Tick += delegate
            {
                // The dialog is filled in on the tick after it is first seen (when its modal loop runs).
                Form objDialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Controls.Cast<Control>().Any(c => c is Button && c.Text.Contains("Save")));
                if (objDialog != null && objDialog != objSeen)
                {
                    objSeen = objDialog;
                }
                else if (objDialog != null)
                {
                    objTimer.Stop();
                    objDialog.Controls.OfType<ComboBox>().First(c => c.Enabled && c.DropDownStyle == ComboBoxStyle.DropDown).Text = strFile;
                    objDialog.Controls.OfType<Button>().First(b => b.Text.Contains("Save")).PerformClick();
                }
            };
            objTimer.Start();
            RichTextBox objText = objOutput.Controls.OfType<RichTextBox>().First();
            objText.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == objHost.Infrastructure.GetResourceManager().GetString("SAVEASFILE")).PerformClick();
            return new[] { File.Exists(strFile).ToString(), File.Exists(strFile) ? File.ReadAllText(strFile) : null };
        }

        private static string[] ListDevices(HostRunner objHost)
        {
            objHost.NewProject("Plant");
            ListViewControl objList = new ListViewControl();
            objList.Connect(objHost.Infrastructure, string.Empty, "List", "Name,Value", "3");
            objList.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
            bool bLoaded = objList.Initialize();
            ListView objView = objList.Controls.OfType<ListView>().First();
            return new[] { bLoaded.ToString() }.Concat(objView.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()))).ToArray();
        }
    }
}
