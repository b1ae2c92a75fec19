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

        [Fact]
        public void TrendDisplayDrawsATrendItemInItsColour()
        {
            string[] arrResult = Host.Run(DrawTrend);
            Assert.Equal("True", arrResult[0]);
            Assert.Equal("0", arrResult[1]);
            Assert.NotEqual("0", arrResult[2]);
        }

        private static string[] DrawTrend(HostRunner objHost)
        {
            Form objForm = new Form { ClientSize = new System.Drawing.Size(600, 400) };
            TrendDisplay objTrend = new TrendDisplay(objForm);
            objTrend.Connect(objHost.Infrastructure, "AllowShowLabels,AllowShowCanvasGrid");
            objTrend.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
            objTrend.Initialize();
            objForm.Show();
            System.DateTime dtStart = new System.DateTime(2026, 1, 1, 8, 0, 0);
            string[] arrTimes = Enumerable.Range(0, 5).Select(i => dtStart.AddHours(i).ToString()).ToArray();
            int nBefore = ColourPixels(objTrend, System.Drawing.Color.Red);
            bool bAdded = objTrend.AddTrendItem("RSSI", "Signal", arrTimes, new[] { "10", "40", "20", "80", "60" }, System.Drawing.Color.Red);
            return new[] { bAdded.ToString(), nBefore.ToString(), ColourPixels(objTrend, System.Drawing.Color.Red).ToString() };
        }

        /// <summary>The control's pixels of the colour, as it paints itself.</summary>
        private static int ColourPixels(Control objControl, System.Drawing.Color objColour)
        {
            Application.DoEvents();
            using (System.Drawing.Bitmap objBitmap = new System.Drawing.Bitmap(objControl.Width, objControl.Height))
            {
                objControl.DrawToBitmap(objBitmap, new System.Drawing.Rectangle(0, 0, objBitmap.Width, objBitmap.Height));
                int nCount = 0;
                for (int x = 0; x < objBitmap.Width; x++)
                    for (int y = 0; y < objBitmap.Height; y++)
                        if (objBitmap.GetPixel(x, y).ToArgb() == objColour.ToArgb()) nCount++;
                return nCount;
            }
        }

        [Fact]
        public void LibraryShowsItsEntityTypesAndFindsOne()
        {
            string[] arrResult = Host.Run(SearchLibrary);
            Assert.Equal(new[] { "Plant: Area, Device", "Device" }, arrResult);
        }

        private static string[] SearchLibrary(HostRunner objHost)
        {
            // From the program's folder, as the README's start (the search button's Find.ico).
            string strCurrent = System.Environment.CurrentDirectory;
            System.Environment.CurrentDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                Form objForm = new Form();
                LibraryControl objLibrary = new LibraryControl();
                objLibrary.Connect(objHost.Infrastructure, "HostTestLibrary.xml", "AllowSearch");
                objLibrary.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
                objLibrary.Initialize();
                objForm.Controls.Add(objLibrary);
                objForm.Show();
                ControlPanel objGroup = objLibrary.Controls[0].Controls.OfType<ControlPanel>().Single();
                ListView objItems = objGroup.Controls.OfType<ListView>().Single();
                string strShown = objGroup.CaptionText + ": " + string.Join(", ", objItems.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                // "Dev" typed in the search box and Return pressed: the item found is marked.
                ComboBox objSearch = objLibrary.Controls[1].Controls.OfType<ComboBox>().Single();
                objSearch.Text = "Dev";
                typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(objSearch, new object[] { new KeyEventArgs(Keys.Return) });
                string strFound = string.Join(",", objItems.Items.Cast<ListViewItem>().Where(i => i.BackColor.ToArgb() == System.Drawing.Color.FromArgb(10, 100, 200).ToArgb()).Select(i => i.Text).ToArray());
                objForm.Close();
                return new[] { strShown, strFound };
            }
            finally
            {
                System.Environment.CurrentDirectory = strCurrent;
            }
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
