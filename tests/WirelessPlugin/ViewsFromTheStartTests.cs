using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessPlugin;
using Tests.Comm;
using Tests.PreComm;
using ToolFramework;
using Xunit;

namespace Tests.Plugin
{
    /// <summary>
    /// The wireless plug-in's communicator screens from the program's start (PreCommProgram: the
    /// jobsite made on the start screens, the communicator on the radio adapter stand-in's nodes),
    /// chosen on the menus and the toolbar as a user does.
    /// </summary>
    public class ViewsFromTheStartTests : IClassFixture<RadioAdapterFixture>
    {
        public ViewsFromTheStartTests(RadioAdapterFixture radio)
        {
        }

        /// <summary>
        /// Screen > Site Survey (Communicator), Screen > Profile Assignment (Communicator), Screen >
        /// Diagnostics and the toolbar's site survey each load the communicator anew with that
        /// screen beside its list.
        /// </summary>
        [Fact]
        public void Screens_open_from_the_menus_and_toolbar()
        {
            string[] result = PreCommProgram.Run(OpenScreens);
            Assert.Equal(new[] { "Site Survey (Communicator): uCtrlSiteSurvey", "Profile Assignment (Communicator): uctrlPreCommn",
                "Diagnostics: NetworkTopologyDetailed", "2103: uCtrlSiteSurvey" }, result);
        }

        private static string[] OpenScreens(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                program.CreateJobsite(user, "Site1");
                program.OpenCommunicator(user);
                List<string> seen = new List<string>();
                foreach (string strItem in new[] { "Site Survey (Communicator)", "Profile Assignment (Communicator)", "Diagnostics" })
                {
                    MenuItem(program, strItem).PerformClick();
                    seen.Add(strItem + ": " + ScreenShown());
                }
                program.ToolbarItem(2103).PerformClick();
                seen.Add("2103: " + ScreenShown());
                return seen.ToArray();
            }
        }

        /// <summary>The item of the main menu with the given text.</summary>
        internal static ToolStripItem MenuItem(PreCommProgram program, string strText)
        {
            return program.MainFrame.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).First(i => i.Text == strText);
        }

        /// <summary>
        /// The screen the communicator shows beside its list, once it is loaded (the user restores
        /// the maximized communicator: under Mono it and the MDI client resize each other without end).
        /// </summary>
        internal static string ScreenShown()
        {
            ScanForm objScanForm = WirelessPlugin.objScanForm;
            objScanForm.WindowState = FormWindowState.Normal;
            PreCommHost.WaitFor(() => false, 1000);
            Control objScreen = PreCommTests.AllControls(objScanForm).FirstOrDefault(c => c.Visible && (c is Honeywell.WirelessTool.WirelessPlugin.PAL.uCtrlSiteSurvey
                || c is Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn || c is Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.NetworkTopologyDetailed));
            return objScreen == null ? "none" : objScreen.GetType().Name;
        }
    }
}
