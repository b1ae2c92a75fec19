using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ToolFramework;
using ToolFramework.Tests;
using User_Management_Screens;
using Xunit;

namespace Tests.UserManagement
{
    /// <summary>
    /// The host's user-management jobs from the program's start, with UserManagementTest.config (a
    /// plug-in that supports user management and auto log-off) on the database of tests/db/setup.sh:
    /// the log-on at start, the File and User management menu items, the idle log-off; and the
    /// licence at start with LicenceTest.config (a plug-in that needs a licence) on the licence
    /// stand-in. Each job answers the program's dialogs as the user at the screen does.
    /// </summary>
    public class LogOnTests
    {
        [Fact]
        public void TheStartAsksForALogOnAndFileLogsOffAndOnAgain()
        {
            string[] arrSeen = Host.Run(LogOnLogOffLogOn, null);
            Assert.Equal("Invalid login name or password.", arrSeen[0]);
            Assert.Equal("started as the user: True", arrSeen[1]);
            Assert.Contains("Log Off,Exit", arrSeen[2]);
            Assert.Equal("Log On,Exit", arrSeen[3]);
            Assert.Equal(arrSeen[2], arrSeen[4]);
        }

        private static string[] LogOnLogOffLogOn(HostRunner objHost)
        {
            List<string> arrSeen = new List<string>();
            string strLogin = NewUser("Operator", 0);
            LogOnAs(strLogin, "wrong", arrSeen);
            bool bStarted = objHost.Start("UserManagementTest.config");
            arrSeen.Add("started as the user: " + (bStarted && objHost.Infrastructure.GetIUserMgr().GetLoginUserName() == strLogin));
            arrSeen.Add(Items(objHost, "File"));
            Click(objHost, "File", "Log Off");
            arrSeen.Add(Items(objHost, "File"));
            LogOnAs(strLogin, "pw", arrSeen);
            Click(objHost, "File", "Log On");
            arrSeen.Add(Items(objHost, "File"));
            return arrSeen.ToArray();
        }

        [Fact]
        public void UserManagementChangesThePassword()
        {
            Assert.Equal(new[] { "True" }, Host.Run(ChangePassword, null));
        }

        private static string[] ChangePassword(HostRunner objHost)
        {
            string strLogin = NewUser("Operator", 0);
            LogOnAs(strLogin, "pw", null);
            objHost.Start("UserManagementTest.config");
            return ChangePasswordToPw2(objHost);
        }

        /// <summary>
        /// User management > Change Password from "pw" to "pw2"; whether the logged-on user's password is then "pw2".
        /// </summary>
        private static string[] ChangePasswordToPw2(HostRunner objHost)
        {
            Answer("ChangePasswordForm", objForm =>
            {
                ChangePasswordForm objDialog = (ChangePasswordForm)objForm;
                objDialog.m_txtOldPassword.Text = "pw";
                objDialog.m_txtNewPassword.Text = objDialog.m_txtConfirmPassword.Text = "pw2";
                objDialog.m_btnOK.PerformClick();
                return true;
            });
            Click(objHost, "User management", "Change Password");
            uint uiUserID = objHost.Infrastructure.GetIUserMgr().GetLoginUserID();
            return new[] { new global::UserManagement.UserManagerMssqlDao().Authenticate((int)uiUserID, "pw2").ToString() };
        }

        [Fact]
        public void AfterALogOffChangePasswordChangesTheNextUsersPassword()
        {
            Assert.Equal(new[] { "True" }, Host.Run(ChangePasswordOfTheNextUser, null));
        }

        /// <summary>
        /// One user opens Change Password and cancels it, logs off; another logs on and changes
        /// his password.
        /// </summary>
        private static string[] ChangePasswordOfTheNextUser(HostRunner objHost)
        {
            string strFirst = NewUser("Operator", 0);
            string strNext = NewUser("Operator", 0);
            LogOnAs(strFirst, "pw", null);
            objHost.Start("UserManagementTest.config");
            Answer("ChangePasswordForm", objForm => { objForm.Close(); return true; });
            Click(objHost, "User management", "Change Password");
            Click(objHost, "File", "Log Off");
            LogOnAs(strNext, "pw", null);
            Click(objHost, "File", "Log On");
            return ChangePasswordToPw2(objHost);
        }

        [Fact]
        public void AnIdleMinuteLogsTheUserOff()
        {
            string[] arrSeen = Host.Run(IdleMinute, null);
            Assert.Equal("Log On,Exit", arrSeen[0]);
            Assert.True(double.Parse(arrSeen[1]) >= 60, arrSeen[1]);
        }

        /// <summary>
        /// A user whose log-off time is a minute logs on and leaves the program alone; returns the
        /// File menu's items once the program has logged off, and the seconds that took.
        /// </summary>
        private static string[] IdleMinute(HostRunner objHost)
        {
            LogOnAs(NewUser("Operator", 1), "pw", null);
            objHost.Start("UserManagementTest.config");
            DateTime dtLoggedOn = DateTime.Now;
            while (Items(objHost, "File") != "Log On,Exit" && DateTime.Now < dtLoggedOn.AddSeconds(90))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            return new[] { Items(objHost, "File"), (DateTime.Now - dtLoggedOn).TotalSeconds.ToString() };
        }

        [Fact]
        public void WithoutALicenceTheStartWritesTheHostIdAndRefusesTheCertificate()
        {
            string[] arrSeen = Host.Run(LicenceAtStart, null);
            Assert.Equal(new[] { "asked to install: True", "host ID file written: True", "certificate refused: True", "started: False" }, arrSeen);
        }

        /// <summary>
        /// The start with a plug-in that needs a licence: the user agrees to install one, writes the
        /// machine information (host ID) file, then offers a certificate file.
        /// </summary>
        private static string[] LicenceAtStart(HostRunner objHost)
        {
            List<string> arrSeen = new List<string>();
            string strHostId = Path.Combine(objHost.Folder, "hostid.xml");
            string strCertificate = Path.Combine(objHost.Folder, "licence.xml");
            File.WriteAllText(strCertificate, "<Licence/>");
            Answer("MessageBoxForm", objForm =>
            {
                arrSeen.Add("asked to install: " + objForm.Controls.OfType<Button>().Any(b => b.Text == "Cancel"));
                objForm.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                return true;
            });
            Answer("LicenseForm", objForm =>
            {
                LicenseForm objDialog = (LicenseForm)objForm;
                if (objDialog.groupBox1.Enabled)
                {
                    objDialog.m_txtMachineInfoPath.Text = strHostId;
                    objDialog.m_btnGenerate.PerformClick();
                    arrSeen.Add("host ID file written: " + File.Exists(strHostId));
                    return false;
                }
                objDialog.m_txtLicensePath.Text = strCertificate;
                string strLog = objHost.Infrastructure.GetIExceptionMgr().GetLogFilePath();
                long lLogged = new FileInfo(strLog).Length;
                objDialog.m_btnInstall.PerformClick();
                // The refusal goes to the log; the dialog stays open.
                using (FileStream objLog = File.OpenRead(strLog))
                {
                    objLog.Seek(lLogged, SeekOrigin.Begin);
                    arrSeen.Add("certificate refused: " + (objDialog.Visible && new StreamReader(objLog).ReadToEnd().Contains("Install_Click: Certificate invalid")));
                }
                objDialog.Close();
                return true;
            });
            arrSeen.Add("started: " + objHost.Start("LicenceTest.config"));
            return arrSeen.ToArray();
        }

        /// <summary>
        /// A user (password "pw", logged off after the given idle minutes, none for 0) of a role named
        /// roleName (with a tag, except Admin, the role the program knows by its name); returns the
        /// login name.
        /// </summary>
        internal static string NewUser(string strRoleName, int iAutoLogOffMinutes)
        {
            string strTag = Guid.NewGuid().ToString("N").Substring(0, 8);
            CServerHandler objHandler = new CServerHandler();
            global::UserManagement.OrganizationManagerMssqlDao objOrgDao = new global::UserManagement.OrganizationManagerMssqlDao();
            if (objOrgDao.AllOrganizations.Count == 0)
                objOrgDao.Add(new global::UserManagement.Organization("Site", "Main street", "test organisation"));
            stContradictingPrivilegeInfo[] arrNone = null;
            stNameIdInfo stRole = new stNameIdInfo { bstrEntityName = strRoleName == "Admin" ? strRoleName : strRoleName + strTag };
            global::UserManagement.Role objAdmin = global::UserManagement.GlobalMethods.GetAllRoles().Cast<global::UserManagement.Role>().FirstOrDefault(r => r.Name == stRole.bstrEntityName);
            if (objAdmin != null)
                stRole.iEntityId = (uint)objAdmin.Id;
            else
                objHandler.CreateRole(ref stRole, new int[0], ref arrNone);
            stUserInfo stUser = new stUserInfo { bstrLoginName = "eve" + strTag, bstrFirstName = "Eve", bstrLastName = "Jones", bstrPassword = "pw", iAutoLogOffTimer = (uint)iAutoLogOffMinutes };
            objHandler.CreateUser(ref stUser);
            objHandler.AssociateRoletoUser(stRole.iEntityId, stUser.iEntityId, ref arrNone, ref arrNone);
            return stUser.bstrLoginName;
        }

        /// <summary>
        /// The user at the log-on dialog: types the login name and the password given and presses
        /// OK; when that is refused, keeps the dialog's message and logs on with "pw".
        /// </summary>
        internal static void LogOnAs(string strLogin, string strPassword, List<string> arrSeen)
        {
            Answer("LoginForm", objForm =>
            {
                LoginForm objDialog = (LoginForm)objForm;
                objDialog.m_txtLoginName.Text = strLogin;
                objDialog.m_txtPassword.Text = strPassword;
                objDialog.btnOK.PerformClick();
                if (!objDialog.Visible) return true;
                arrSeen.Add(objDialog.m_lblMessage.Text);
                strPassword = "pw";
                return false;
            });
        }

        /// <summary>
        /// Answers the program's next dialog of the given type: every 200 ms while one is shown,
        /// fnAnswer acts on it (on the UI thread, inside the dialog's own loop) until it returns true.
        /// </summary>
        internal static void Answer(string strFormType, Func<Form, bool> fnAnswer)
        {
            Timer objTimer = new Timer { Interval = 200 };
            objTimer.Tick += delegate
            {
                Form objForm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == strFormType);
                if (objForm != null && fnAnswer(objForm))
                {
                    objTimer.Stop();
                }
            };
            objTimer.Start();
        }

        /// <summary>The items a menu of the main frame shows, by their texts.</summary>
        internal static string Items(HostRunner objHost, string strMenu)
        {
            ToolStripMenuItem objMenu = objHost.MainFrame.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(m => m.Text.Replace("&", "") == strMenu);
            return string.Join(",", objMenu.DropDownItems.OfType<ToolStripMenuItem>().Where(i => i.Available).Select(i => i.Text.Replace("&", "")).ToArray());
        }

        /// <summary>Clicks a menu item the main frame shows and enables, as the user does.</summary>
        internal static void Click(HostRunner objHost, string strMenu, string strItem)
        {
            ToolStripMenuItem objMenu = objHost.MainFrame.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(m => m.Text.Replace("&", "") == strMenu && m.Available);
            objMenu.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == strItem && i.Available && i.Enabled).PerformClick();
        }
    }

    /// <summary>
    /// The users-and-roles screens from the program's start (UserManagementTest.config). Mono cannot
    /// finalize these screens, so the program's domain stays to the end of this class's process.
    /// </summary>
    public class UsersAndRolesTests
    {
        [Fact]
        public void TheUsersAndRolesScreenListsEachUsersRoles()
        {
            string[] arrSeen = Host.Run(UsersAndRoles, null, false);
            Assert.Equal("Admin", arrSeen[0]);
            Assert.StartsWith("Operator", arrSeen[1]);
        }

        /// <summary>
        /// An Admin user opens the users-and-roles screen and its user list; returns the role
        /// column of that user's row and of another user's.
        /// </summary>
        private static string[] UsersAndRoles(HostRunner objHost)
        {
            string strAdmin = LogOnTests.NewUser("Admin", 0);
            string strOperator = LogOnTests.NewUser("Operator", 0);
            LogOnTests.LogOnAs(strAdmin, "pw", null);
            objHost.Start("UserManagementTest.config");
            Dictionary<string, string> objRoles = new Dictionary<string, string>();
            LogOnTests.Answer("UMMainForm", objForm =>
            {
                objForm.Controls.Find("m_btnUser", true).OfType<Button>().First().PerformClick();
                ListView objList = (ListView)Application.OpenForms.OfType<UMDispUserForm>().First(f => f.Visible).Controls.Find("m_listUserDatabase", true)[0];
                foreach (ListViewItem objRow in objList.Items)
                {
                    objRoles[objRow.Text] = objRow.SubItems[2].Text.Trim();
                }
                // Closing, Mono validates the hidden new-role screen too, which asks for its privileges.
                LogOnTests.Answer("MessageBoxForm", objMessage => { objMessage.Controls.OfType<Button>().First().PerformClick(); return true; });
                objForm.Close();
                return true;
            });
            LogOnTests.Click(objHost, "User management", "Configure users roles");
            return new[] { strAdmin, strOperator }.Select(l => objRoles.ContainsKey(l) ? objRoles[l] : "not listed").ToArray();
        }
    }

    /// <summary>A plug-in that supports user management and auto log-off (UserManagementTest.config).</summary>
    public class UserManagementTestPlugin : HostTestPlugin, IPlugin
    {
        bool IPlugin.IsUserManagementSupported() { return true; }

        bool IPlugin.IsAutoLogOffNeeded() { return true; }
    }

    /// <summary>A plug-in that needs a licence (LicenceTest.config).</summary>
    public class LicenceTestPlugin : StartTestPlugin, IPlugin
    {
        bool IPlugin.IsLicenseNeeded() { return true; }
    }
}
