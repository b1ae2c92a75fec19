using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.PreCommView.GUI;
using Honeywell.WirelessTool.WirelessPlugin;
using Tests.Comm;
using ToolFramework;
using Xunit;

namespace Tests.PreComm
{
    /// <summary>
    /// Authenticate and retrieve, device labels and profile export, from
    /// the program's start (PreCommProgram.OpenPreCommissioning) on the radio adapter stand-in's
    /// nodes: the plug-in's own password dialog, the framework's Tools menu, the jobsite database.
    /// </summary>
    public class PreCommFromTheStartRetrieveTests : IClassFixture<RadioAdapterFixture>
    {
        public PreCommFromTheStartRetrieveTests(RadioAdapterFixture radio)
        {
        }

        /// <summary>
        /// Authentication and retrieve from the start: the factory fresh FNM225A asks for its
        /// password when a profile is sent to it; the plug-in's own dialog (UserAuthenticationForm,
        /// verifying over the plug-in's comm manager against the stand-in) refuses a wrong one, and
        /// the send is not made; with the right one the profile is sent. Retrieve, offered then,
        /// reads the profile back and adds it to the list.
        /// </summary>
        [Fact]
        public void AuthenticateAndRetrieve_FromTheStart()
        {
            string[] result = PreCommProgram.Run(Authenticate);
            Assert.Equal(new[] { "asked for a mode", "scan dialog: 100001,100002,197245,200001,200002,200004", "scan off",
                "wrong password: refused", "not sent", "sent", "retrieved", "listed, network 12" }, result);
        }

        private static string[] Authenticate(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                MainContainer main = program.OpenPreCommissioning(user, seen);
                // Each command of the view ends the communicator's live events, and its scan then
                // opens the port anew and probes the adapter while the view waits for the node's
                // reply: the user switches the communicator's scan off first.
                PreCommTests.Click(WirelessPlugin.objScanForm, "btnScanOn");
                seen.Add("scan " + (PreCommHost.Field<bool>(WirelessPlugin.objScanForm, "bStateRequestForScan") ? "on" : "off"));
                ListView nodes = PreCommTests.NodeRows(main);
                NodeProperty node = PreCommTests.Select<NodeProperty>(main, nodes, PreCommTests.NodeRow(nodes, "200001"));
                // The view's timer scans every three minutes through the plug-in's scan dialog.
                user.Answer("NodeScan", form => PreCommProgram.TickAll(form));
                PreCommTests.FillIn(node, user, "12");
                user.Answer("TextInputForm", PreCommTests.TypeText("Site profile"));
                PreCommTests.Click(node, "btnApply");

                // A wrong password: the dialog says so, and the user cancels it.
                string refused = null;
                user.Answer("UserAuthenticationForm", form =>
                {
                    PreCommTests.AllControls(form).OfType<TextBox>().Single().Text = "0000";
                    OK(form);
                    refused = form.Visible ? "refused" : "accepted";
                    form.Close();
                });
                PreCommTests.Click(node, "btnSend");
                seen.Add("wrong password: " + refused);
                seen.Add(user.Messages.Count(m => m.Contains("could not be sent")) == 1 ? "not sent" : string.Join("|", user.Messages));

                // The right password.
                user.Answer("UserAuthenticationForm", Password("1111"));
                PreCommTests.Click(node, "btnSend");
                seen.Add(user.Messages.Any(m => m.Contains("successfully sent to the device")) ? "sent" : "not sent: " + string.Join("|", user.Messages));

                // Retrieve, offered once the profile is sent: the password is asked again, and the
                // settings read back from the device are added to the list under a name the user gives.
                user.Answer("TextInputForm", PreCommTests.TypeText("Retrieved"));
                user.Answer("UserAuthenticationForm", Password("1111"));
                PreCommTests.Click(node, "btnRetrieve");
                seen.Add(user.Messages.Any(m => m.Contains("successfully retrieved")) ? "retrieved" : "not retrieved: " + string.Join("|", user.Messages));
                ListViewItem retrieved = PreCommTests.Row(PreCommTests.ProfileRows(main), "Retrieved");
                seen.Add(retrieved == null ? "not listed" : "listed, network " + ((Entity)retrieved.Tag).GetPropertyValue("NetworkID"));

                return seen.ToArray();
            }
        }

        [Fact]
        public void DeviceLabelsAndExport_FromTheToolsMenu()
        {
            string[] result = PreCommProgram.Run(LabelsAndExport);
            Assert.Equal(new[] { "asked for a mode", "scan dialog: 100001,100002,197245,200001,200002,200004",
                "labels saved", "exported: 2 lines, Region,NetworkID, network 34", "stored: Hall-1" }, result);
        }

        private static string[] LabelsAndExport(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                MainContainer main = program.OpenPreCommissioning(user, seen);
                ToolStripMenuItem tools = PreCommTests.AllControls(program.MainFrame).OfType<MenuStrip>().SelectMany(s => s.Items.OfType<ToolStripMenuItem>()).First(i => i.Name == "Tools");

                // Labels: the grid lists the scanned devices; the user labels the first.
                user.Answer("Set_Device_Labels", form =>
                {
                    DataGridView grid = PreCommHost.Find<DataGridView>(form, "gridDevicelabels");
                    grid[2, 0].Value = "Hall-1";
                    PreCommTests.Click(form, "btnSave");
                    PreCommTests.Click(form, "btnClose");
                });
                tools.DropDownItems[PreCommTests.ControlStringsText("SET_DEVICE_LABEL")].PerformClick();
                seen.Add(user.Messages.Any(m => m.Contains("successfully saved for device labels")) ? "labels saved" : "not saved: " + string.Join("|", user.Messages));

                // Export: the user gives the jobsite's stored profile its settings, then exports it.
                ListView profiles = PreCommTests.ProfileRows(main);
                ProfileProperty profile = PreCommTests.Select<ProfileProperty>(main, profiles, PreCommTests.Row(profiles, "Stored"));
                PreCommTests.FillIn(profile, user, "34");
                PreCommTests.Click(profile, "btnSave");
                string file = Path.Combine(program.Folder, "export.csv");
                user.Answer("SaveFileDialog", PreCommProgram.ChooseFileOnceSettled(file, "Save"));
                tools.DropDownItems[PreCommTests.ControlStringsText("EXPORTPROFILE")].PerformClick();
                string[] lines = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
                seen.Add(lines.Length == 2 ? "exported: 2 lines, " + lines[0].Substring(0, 17) + " network " + lines[1].Split(',')[1] : "not exported: " + string.Join("|", lines.Concat(user.Messages)));

                // The user closes the jobsite, which saves it.
                seen.Add("stored: " + string.Join(",", CloseJobsiteAndRead("SELECT [DeviceLabel] FROM [DeviceLabel]")));
                return seen.ToArray();
            }
        }

        /// <summary>
        /// Closes the jobsite on the plug-in's jobsite screen (Close saves it first) and returns
        /// the first column of a query on its database.
        /// </summary>
        private static string[] CloseJobsiteAndRead(string sql)
        {
            string path = WirelessPlugin.m_objIProjectMgr.GetActiveDatabaseName();
            PreCommTests.Click(WirelessPlugin.objBaseFormTillDatabaseOp, "buttonClose");
            using (DbConnection connection = (DbConnection)Activator.CreateInstance(Type.GetType("Mono.Data.Sqlite.SqliteConnection, Mono.Data.Sqlite"), "Data Source=" + path))
            {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sql;
                List<string> values = new List<string>();
                using (DbDataReader reader = command.ExecuteReader())
                    while (reader.Read()) values.Add(Convert.ToString(reader[0]));
                return values.ToArray();
            }
        }

        /// <summary>
        /// Types the password into the plug-in's authentication dialog and presses OK; a refused one
        /// closes the dialog (the operation is then not made).
        /// </summary>
        internal static Action<Form> Password(string password)
        {
            return form =>
            {
                PreCommTests.AllControls(form).OfType<TextBox>().Single().Text = password;
                OK(form);
                if (form.Visible) form.Close();
            };
        }

        private static void OK(Form form)
        {
            PreCommTests.Press(PreCommTests.AllControls(form).OfType<Button>().First(b => b.Text == "OK"));
        }
    }
}
