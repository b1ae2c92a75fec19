using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>Job 5: editor windows of the main frame tiled and cascaded.</summary>
    public class WindowTests
    {
        [Fact]
        public void WindowsAreTiledSideBySideAndCascaded()
        {
            string[] arrResult = Host.Run(TileAndCascade);
            // A second window of the same name is numbered.
            Assert.Equal(new[] { "Plant", "Plant[1]" }, arrResult.Take(2).ToArray());
            Assert.Equal("side by side", arrResult[2]);
            Assert.Equal("cascaded", arrResult[3]);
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
            Menu(objHost, Constants.MENU_CODE_ABOUT);
            return arrAbout;
        }

        private static string[] ShowHelp(HostRunner objHost)
        {
            string strCurrent = Environment.CurrentDirectory;
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                int[] arrBefore = Viewers().Select(v => v.Key).ToArray();
                // Without the viewer on the PATH, Mono's Help says so in a message box, closed here.
                HostRunner.CloseNextMessageBox();
                Menu(objHost, Constants.MENU_CODE_HELP);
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
            finally
            {
                Environment.CurrentDirectory = strCurrent;
            }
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

        private static void Menu(HostRunner objHost, int nCode)
        {
            MenuDetails objMenu = new MenuDetails();
            objMenu.MenuCode = nCode;
            objHost.MainFrame.DefaultHandler(null, objMenu);
        }

        private static string[] TileAndCascade(HostRunner objHost)
        {
            objHost.MainFrame.ShowMainFrame();
            objHost.MainFrame.Show();
            CustomWindow objFirst = new CustomWindow { Text = "Plant" };
            CustomWindow objSecond = new CustomWindow { Text = "Plant" };
            objHost.MainFrame.SetMainFrameMDIChild(objFirst);
            objHost.MainFrame.SetMainFrameMDIChild(objSecond);
            objFirst.Show();
            objSecond.Show();
            Application.DoEvents();
            objHost.MainFrame.TileVertically();
            Application.DoEvents();
            string strTiled = objFirst.Top == objSecond.Top && objFirst.Left != objSecond.Left ? "side by side" : objFirst.Bounds + " " + objSecond.Bounds;
            objHost.MainFrame.Cascade();
            Application.DoEvents();
            string strCascaded = objFirst.Top != objSecond.Top && objFirst.Left != objSecond.Left ? "cascaded" : objFirst.Bounds + " " + objSecond.Bounds;
            return new[] { objFirst.Text, objSecond.Text, strTiled, strCascaded };
        }
    }
}
