using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>Windows opened from the navigation tree, tiled and cascaded from the Window menu; the main frame's dialogs.</summary>
    public class WindowTests
    {
        [Fact]
        public void WindowsOpenedFromTheTreeAreTiledSideBySideAndCascaded()
        {
            // Two areas double-clicked: the graphical editor of the rule (HostTest.rdl) in a window titled with each node's path.
            Assert.Equal(new[] { @"Plant\Area,Plant\Area1", "GraphicalEditor,GraphicalEditor", "side by side", "cascaded" }, Host.Run(TileAndCascade));
        }

        [Fact]
        public void ReportsMenuShowsTheReportTemplateInTheViewer()
        {
            // Disabled until a project is open; then the template shipped in Reports/ (Project.rpt) is shown.
            Assert.Equal(new[] { "False", "Reports", "Project", "Project report" }, Host.Run(ShowReports));
        }

        private static string[] ShowReports(HostRunner objHost)
        {
            objHost.MainFrame.Show();
            string strBefore = objHost.MainFrame.GetIMenuMgr().FindMenuItemByCode(Constants.MENU_CODE_REPORTS).Enabled.ToString();
            ViewTests.OpenNewProject(objHost, "Plant");
            string[] arrShown = null;
            Timer objTimer = new Timer { Interval = 100 };
            objTimer.Tick += delegate
            {
                Form objViewer = Application.OpenForms.OfType<ReportViewerForm>().FirstOrDefault(f => f.Visible);
                if (objViewer != null)
                {
                    objTimer.Stop();
                    arrShown = new[] { objViewer.Text, string.Join(",", objViewer.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray()), objViewer.Controls.OfType<TextBox>().Single().Text.Trim() };
                    objViewer.Close();
                }
            };
            objTimer.Start();
            objHost.Click(Constants.MENU_CODE_REPORTS);
            return new[] { strBefore }.Concat(arrShown ?? new[] { "no viewer" }).ToArray();
        }

        [Fact]
        public void AboutShowsTheHostsAboutBox()
        {
            string[] arrResult = Host.Run(ShowAbout);
            Assert.Equal("About Wireless Tool", arrResult[0]);
            Assert.Contains("Version 1.0", arrResult[1]);
        }

        /// <summary>
        /// Help starts the help viewer (MONO_HELP_VIEWER=hh, bin/ on the PATH: tests/run) on the
        /// configured help file, from the program's folder as the README's start.
        /// </summary>
        [Fact]
        public void HelpStartsTheHelpViewerOnTheHelpFile()
        {
            string[] arrResult = Host.Run(ShowHelp);
            Assert.Equal("hh.exe", Path.GetFileName(arrResult[0]));
            Assert.Equal("Help/WirelessTool.chm", arrResult[1]);
        }

        [Fact]
        public void ToolbarMenuItemIsFoundByItsText()
        {
            // A strip with a drop-down button, as the TDL's toolbars load (an item of a dropdown
            // toolbar item): the item, by its shown text.
            Assert.Equal(new[] { "ZoomIn" }, Host.Run(FindToolbarMenuItem));
        }

        private static string[] FindToolbarMenuItem(HostRunner objHost)
        {
            IToolbarMgr objToolbars = objHost.MainFrame.GetIToolbarMgr();
            ToolStripSplitButton objZoom = new ToolStripSplitButton("Zoom") { Name = "Zoom" };
            objZoom.DropDownItems.Add(new CustomMenuItem("Zoom In") { Name = "ZoomIn" });
            ToolStrip objStrip = new ToolStrip();
            objStrip.Items.Add(objZoom);
            objToolbars.GetMainFrameToolStipList().Add(objStrip);
            CustomMenuItem objFound = objToolbars.FindMenuItemByName("Zoom In");
            return new[] { objFound == null ? "none" : objFound.Name };
        }

        private static string[] ShowAbout(HostRunner objHost)
        {
            string[] arrAbout = null;
            Timer objTimer = new Timer { Interval = 100 };
            objTimer.Tick += delegate
            {
                Form objAbout = Application.OpenForms.OfType<About>().FirstOrDefault(f => f.Visible);
                if (objAbout != null)
                {
                    objTimer.Stop();
                    arrAbout = new[] { objAbout.Text, string.Join(" ", objAbout.Controls.OfType<Label>().Select(l => l.Text).ToArray()) };
                    objAbout.Close();
                }
            };
            objTimer.Start();
            objHost.Click(Constants.MENU_CODE_ABOUT);
            return arrAbout;
        }

        private static string[] ShowHelp(HostRunner objHost)
        {
            int[] arrBefore = Viewers().Select(v => v.Key).ToArray();
            // Without the viewer on the PATH, Mono's Help says so in a message box, answered here.
            HostRunner.Answer("OK");
            objHost.Click(Constants.MENU_CODE_HELP);
            for (int i = 0; i < 100; i++)
            {
                var objViewer = Viewers().FirstOrDefault(v => !arrBefore.Contains(v.Key));
                if (objViewer.Value != null)
                {
                    // The viewer started here is ended by its id.
                    Process.GetProcessById(objViewer.Key).Kill();
                    return objViewer.Value.Skip(1).ToArray();
                }
                System.Threading.Thread.Sleep(100);
            }
            return new[] { "no viewer" };
        }

        /// <summary>The processes running hh.exe, by id, with their command lines.</summary>
        private static System.Collections.Generic.KeyValuePair<int, string[]>[] Viewers()
        {
            var arrViewers = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string[]>>();
            foreach (string strProc in Directory.GetDirectories("/proc"))
            {
                int nId;
                if (!int.TryParse(Path.GetFileName(strProc), out nId)) continue;
                try
                {
                    string[] arrArgs = File.ReadAllText(Path.Combine(strProc, "cmdline")).TrimEnd('\0').Split('\0');
                    if (arrArgs.Length > 1 && arrArgs[1].EndsWith("hh.exe")) arrViewers.Add(new System.Collections.Generic.KeyValuePair<int, string[]>(nId, arrArgs));
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
            return arrViewers.ToArray();
        }

        private static string[] TileAndCascade(HostRunner objHost)
        {
            objHost.MainFrame.Show();
            // The main frame starts maximized; Xvfb has no window manager to do that, so it is done here
            // (in its first size the docked views leave the windows no room to cascade).
            objHost.MainFrame.Bounds = Screen.PrimaryScreen.WorkingArea;
            ViewTests.OpenNewProject(objHost, "Plant");
            objHost.DoubleClick("Area");
            objHost.DoubleClick("Area1");
            Form[] arrWindows = objHost.MainFrame.MdiChildren;
            string[] arrOpened = { string.Join(",", arrWindows.Select(w => w.Text).ToArray()), string.Join(",", arrWindows.Select(w => w.Controls[0].GetType().Name).ToArray()) };
            objHost.Click(Constants.MENU_CODE_TILEVERTICALLY);
            string strTiled = arrWindows[0].Top == arrWindows[1].Top && arrWindows[0].Left != arrWindows[1].Left ? "side by side" : arrWindows[0].Bounds + " " + arrWindows[1].Bounds;
            objHost.Click(Constants.MENU_CODE_CASCADE);
            string strCascaded = arrWindows[0].Top != arrWindows[1].Top && arrWindows[0].Left != arrWindows[1].Left ? "cascaded" : arrWindows[0].Bounds + " " + arrWindows[1].Bounds;
            return arrOpened.Concat(new[] { strTiled, strCascaded }).ToArray();
        }
    }
}
