using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ToolFramework;
using User_Management_Screens;
using Xunit;

namespace Tests.UserManagement
{
    /// <summary>
    /// The host's log-on, auto-log-off and licence-at-start jobs: UserMgr and LicenseMgr with their
    /// own dialogs, the user-management database of tests/db/setup.sh and the licence stand-in; the
    /// other host managers are HostFake.
    /// </summary>
    public class HostTests
    {
        private readonly string m_strTag = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly List<string> m_arrEvents = new List<string>();

        public HostTests()
        {
            HostFake.Reset();
            HostFake.Answers["RaiseEvent"] = a => { m_arrEvents.Add(((EntityEventArgs)a[1]).EventName); return null; };
            HostFake.Answers["GetEventContext"] = a => new EntityEventArgs();
        }

        /// <summary>
        /// A user (password "pw", log off after 1 idle minute) whose role holds one privilege.
        /// </summary>
        private string User()
        {
            CServerHandler objHandler = new CServerHandler();
            global::UserManagement.OrganizationManagerMssqlDao objOrgDao = new global::UserManagement.OrganizationManagerMssqlDao();
            if (objOrgDao.AllOrganizations.Count == 0)
                objOrgDao.Add(new global::UserManagement.Organization("Site", "Main street", "test organisation"));
            stPrvlgNameIdInfo stPrivilege = new stPrvlgNameIdInfo { strPrvlgName = "Views" + m_strTag };
            objHandler.CreatePrivilege(ref stPrivilege, objHandler.EncodePrvlgDetails(null, new[] { new CViewInfo { iViewTypeCode = 12, bVisible = 1 } }, null));
            stNameIdInfo stRole = new stNameIdInfo { bstrEntityName = "Operator" + m_strTag };
            stContradictingPrivilegeInfo[] arrNone = null;
            objHandler.CreateRole(ref stRole, new[] { (int)stPrivilege.iPrvlgId }, ref arrNone);
            stUserInfo stUser = new stUserInfo { bstrLoginName = "eve" + m_strTag, bstrFirstName = "Eve", bstrLastName = "Jones", bstrPassword = "pw", iAutoLogOffTimer = 1 };
            objHandler.CreateUser(ref stUser);
            objHandler.AssociateRoletoUser(stRole.iEntityId, stUser.iEntityId, ref arrNone, ref arrNone);
            return stUser.bstrLoginName;
        }

        private static void PumpUntil(Func<bool> objDone)
        {
            DateTime dtEnd = DateTime.Now.AddSeconds(10);
            while (!objDone() && DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        [Fact]
        public void LogOnChangePasswordAndIdleTimeLogsOff()
        {
            string strLogin = User();
            IUserMgr objUserMgr = LogOn(strLogin, true);

            Assert.Equal(strLogin, objUserMgr.GetLoginUserName());
            Assert.Equal("Operator" + m_strTag, objUserMgr.GetLoginUserRole());
            Assert.Equal("Views" + m_strTag, ((global::UserManagement.Privilege)objUserMgr.GetPrivilegeList()[0]).Name);
            Assert.Equal(1, objUserMgr.GetAutoLogoffTimer());
            Assert.Contains("LogOnCompleted", m_arrEvents);
            Assert.True(HostFake.Called("ShowMainFrame"));

            // The user changes the password.
            HostFake.WhileModal(() =>
            {
                ChangePasswordForm objForm = HostFake.OpenForm<ChangePasswordForm>();
                if (objForm == null) return false;
                objForm.m_txtOldPassword.Text = "pw";
                objForm.m_txtNewPassword.Text = objForm.m_txtConfirmPassword.Text = "pw2";
                objForm.m_btnOK.PerformClick();
                return true;
            });
            objUserMgr.ChangePassword();
            Assert.True(new global::UserManagement.UserManagerMssqlDao().Authenticate((int)objUserMgr.GetLoginUserID(), "pw2"));

            // A minute and more without input: the idle timer logs the user off.
            typeof(ApplicationIdleTimer).GetField("s_dtLastInput", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.Now.AddMinutes(-2));
            PumpUntil(() => HostFake.Called("HideAllMenuItems"));
            Assert.True(HostFake.Called("ShowAutoLogOffForm"));
            Assert.True(HostFake.Called("HideAllMenuItems"));
            Assert.Contains("CloseFile", m_arrEvents);
        }

        /// <summary>
        /// A UserMgr on the host stand-ins, logged on through its LoginForm.
        /// </summary>
        private static IUserMgr LogOn(string strLogin, bool bAutoLogOff)
        {
            HostFake.Answers["IsUserManagementSupported"] = a => true;
            HostFake.Answers["IsAutoLogOffNeeded"] = a => bAutoLogOff;
            IUserMgr objUserMgr = (IUserMgr)Activator.CreateInstance(typeof(IUserMgr).Assembly.GetType("ToolFramework.UserMgr"));
            objUserMgr.Connect(HostFake.Of<IToolInfrastructure>());
            objUserMgr.Localize(CultureInfo.CurrentCulture, new NameResources());
            Assert.True(objUserMgr.Initialize());
            HostFake.WhileModal(() =>
            {
                LoginForm objForm = HostFake.OpenForm<LoginForm>();
                if (objForm == null) return false;
                objForm.m_txtLoginName.Text = strLogin;
                objForm.m_txtPassword.Text = "pw";
                objForm.btnOK.PerformClick();
                return true;
            });
            Assert.True(objUserMgr.LogOn(true));
            return objUserMgr;
        }

        [Fact]
        public void TheUsersAndRolesScreensOpenOverTheLogOnsServerHandler()
        {
            string strLogin = User();
            IUserMgr objUserMgr = LogOn(strLogin, false);
            bool bListed = false;
            HostFake.WhileModal(() =>
            {
                UMMainForm objForm = HostFake.OpenForm<UMMainForm>();
                if (objForm == null) return false;
                foreach (CUserInfo stUser in objForm.m_UsersHash.Values) bListed |= stUser.m_stUserInfo.bstrLoginName == strLogin;
                objForm.Hide();
                return true;
            });
            objUserMgr.ConfigureUsersAndRoles();
            Assert.True(bListed);
            Assert.Contains("ConfigureUsersAndRolesCompleted", m_arrEvents);
        }

        [Fact]
        public void AWrongPasswordDoesNotLogOn()
        {
            string strLogin = User();
            using (LoginForm objForm = new LoginForm())
            {
                objForm.m_txtLoginName.Text = strLogin;
                objForm.m_txtPassword.Text = "not-it";
                ArrayList arrPrivileges = null;
                Assert.False(objForm.ValidateUser(ref arrPrivileges));
                Assert.Null(arrPrivileges);
                Assert.Equal("Invalid login name or password.", objForm.m_lblMessage.Text);
            }
        }

        [Fact]
        public void WhereThePlugInNeedsNoLicenceItDecides()
        {
            HostFake.Answers["IsLicenseNeeded"] = a => false;
            HostFake.Answers["HandleLicense"] = a => true;
            LicenseMgr objLicenseMgr = new LicenseMgr();
            objLicenseMgr.Connect(HostFake.Of<IToolInfrastructure>(), null, null, null);
            objLicenseMgr.Localize(CultureInfo.CurrentCulture, new NameResources());
            Assert.True(objLicenseMgr.Initialize());
            Assert.True(HostFake.Called("HideItem(LICENSE_MANAGEMENT)"));
        }

        [Fact]
        public void WhereALicenceIsNeededTheStandInRefusesTheCertificate()
        {
            HostFake.Answers["IsLicenseNeeded"] = a => true;
            string strHostIdFile = Path.Combine(Path.GetTempPath(), "hostid" + m_strTag + ".xml");
            string strCertificate = Path.Combine(Path.GetTempPath(), "licence" + m_strTag + ".xml");
            File.WriteAllText(strCertificate, "<Licence/>");
            LicenseMgr objLicenseMgr = new LicenseMgr();
            objLicenseMgr.Connect(HostFake.Of<IToolInfrastructure>(), "Vendor", "Tool", "1.0");
            objLicenseMgr.Localize(CultureInfo.CurrentCulture, new NameResources());

            // No active licence: the user agrees to install one, writes the host ID file, then offers
            // a certificate, which is refused; the dialog is then closed.
            int iStep = 0;
            HostFake.WhileModal(() =>
            {
                Form objDialog = null;
                foreach (Form objForm in Application.OpenForms) if (objForm.Visible && objForm.Modal) objDialog = objForm;
                if (objDialog == null) return false;
                if (iStep == 0 && !(objDialog is LicenseForm))
                {
                    foreach (Control objControl in objDialog.Controls)
                        if (objControl is Button && objControl.Text == "OK") { ((Button)objControl).PerformClick(); iStep = 1; }
                }
                else if (iStep == 1 && objDialog is LicenseForm)
                {
                    ((LicenseForm)objDialog).m_txtMachineInfoPath.Text = strHostIdFile;
                    ((LicenseForm)objDialog).m_btnGenerate.PerformClick();
                    iStep = 2;
                }
                else if (iStep == 2 && objDialog is LicenseForm && ((LicenseForm)objDialog).groupBox2.Enabled)
                {
                    ((LicenseForm)objDialog).m_txtLicensePath.Text = strCertificate;
                    ((LicenseForm)objDialog).m_btnInstall.PerformClick();
                    objDialog.Close();
                    return true;
                }
                return false;
            });
            Assert.False(objLicenseMgr.Initialize());

            Assert.Equal(2, iStep);
            Assert.True(File.Exists(strHostIdFile));
            Assert.True(HostFake.Called("HandleInfo(LicenseMgr.cs,Install_Click,CERTIFICATE_INVALID"));
            Assert.Equal("", objLicenseMgr.GetFeatures());

            // Nothing was installed, so a termination is refused too.
            HostFake.WhileModal(() =>
            {
                LicenseForm objForm = HostFake.OpenForm<LicenseForm>();
                if (objForm == null) return false;
                objForm.m_txtLicensePath.Text = strCertificate;
                objForm.m_txtTerminationPath.Text = Path.Combine(Path.GetTempPath(), "terminate" + m_strTag + ".xml");
                objForm.m_btnTerminate.PerformClick();
                objForm.Close();
                return true;
            });
            objLicenseMgr.TerminateLicense();
            Assert.True(HostFake.Called("HandleInfo(LicenseMgr.cs,Terminate_Click,LICENSE_ALREADY_TERMINATED"));
        }
    }
}
