/*
 * Builds the log-on dialog and checks a name and password against the user-management classes.
 * ValidateUser finds the user by trimmed name, authenticates the untrimmed password, and gathers
 * privileges from every role. Only when all of that succeeds does it store the values the getters
 * return. Each failure puts its reason in m_lblMessage and leaves earlier values alone. The
 * entity, view and tool-function arrays are not set in this class.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// The log-on dialog: login name and password, checked against the user-management database.
    /// The host (UserMgr) wires OK and Cancel, and after a valid log-on reads the user's id, login
    /// name, role, auto-log-off time and the privileges ValidateUser returned. It also holds the
    /// entities, views and tool functions the host offers to privileges.
    /// </summary>
    public class LoginForm : Form, ILocalizable
    {
        public System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.Button btnCancel;
        public System.Windows.Forms.TextBox m_txtLoginName;
        public System.Windows.Forms.TextBox m_txtPassword;
        public System.Windows.Forms.Label m_lblMessage;
        private System.Windows.Forms.Label m_lblLoginName;
        private System.Windows.Forms.Label m_lblPassword;

        // Set by a valid log-on
        public uint m_uiUserID = 0;
        /// <summary>
        /// Null until the first successful ValidateUser, as is the role name; the timer stays 0
        /// until then.
        /// </summary>
        private string m_strLoginName = null;
        private string m_strRoleName = null;
        private uint m_uiAutoLogOffTimer = 0;

        // What privileges can grant, filled by the host after log-on
        public User_Management_Screens.CEntityInfo[] m_objEntities = null;
        public User_Management_Screens.BRISARIAInfo[] m_objToolFunctionalities = null;
        public User_Management_Screens.CViewInfo[] m_objViews = null;

        private IToolInfrastructure m_objIToolInfrastructure = null;
        private System.Globalization.CultureInfo m_objCultureInfo = null;
        private System.Resources.ResourceManager m_objRM = null;

        public LoginForm()
        {
            InitializeComponent();
        }

        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
        }

        public void Localize(System.Globalization.CultureInfo objCultureInfo, System.Resources.ResourceManager objRM)
        {
            m_objCultureInfo = objCultureInfo;
            m_objRM = objRM;
        }

        /// <summary>
        /// Starts the dialog empty, with the tool's name in its title.
        /// </summary>
        public void Initialize()
        {
            // Clearing all three makes a reused dialog start without the last user's input or
            // error.
            m_txtLoginName.Text = string.Empty;
            m_txtPassword.Text = string.Empty;
            m_lblMessage.Text = string.Empty;
            // With no infrastructure or an empty tool name, the title stays "Log On".
            if (m_objIToolInfrastructure != null && !string.IsNullOrEmpty(m_objIToolInfrastructure.GetToolName()))
            {
                this.Text = m_objIToolInfrastructure.GetToolName() + " - Log On";
            }
        }

        /// <summary>
        /// Masks the password with '*' and makes Enter press OK through AcceptButton. Neither
        /// button gets a DialogResult or Click handler here.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblLoginName = new System.Windows.Forms.Label();
            this.m_lblPassword = new System.Windows.Forms.Label();
            this.m_txtLoginName = new System.Windows.Forms.TextBox();
            this.m_txtPassword = new System.Windows.Forms.TextBox();
            this.m_lblMessage = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.m_lblLoginName.Location = new System.Drawing.Point(16, 20);
            this.m_lblLoginName.Size = new System.Drawing.Size(90, 16);
            this.m_lblLoginName.Text = "Login Name";
            this.m_lblPassword.Location = new System.Drawing.Point(16, 52);
            this.m_lblPassword.Size = new System.Drawing.Size(90, 16);
            this.m_lblPassword.Text = "Password";
            this.m_txtLoginName.Location = new System.Drawing.Point(112, 16);
            this.m_txtLoginName.Size = new System.Drawing.Size(180, 20);
            this.m_txtPassword.Location = new System.Drawing.Point(112, 48);
            this.m_txtPassword.Size = new System.Drawing.Size(180, 20);
            this.m_txtPassword.PasswordChar = '*';
            this.m_lblMessage.Location = new System.Drawing.Point(16, 80);
            this.m_lblMessage.Size = new System.Drawing.Size(276, 32);
            this.m_lblMessage.ForeColor = System.Drawing.Color.DarkRed;
            this.btnOK.Location = new System.Drawing.Point(136, 120);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnCancel.Location = new System.Drawing.Point(217, 120);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(310, 158);
            this.Controls.Add(this.m_lblLoginName);
            this.Controls.Add(this.m_lblPassword);
            this.Controls.Add(this.m_txtLoginName);
            this.Controls.Add(this.m_txtPassword);
            this.Controls.Add(this.m_lblMessage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Log On";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Checks the login name and password against the database. On success it keeps the user's
        /// id, login name, first role and auto-log-off time and returns the privileges of the
        /// user's roles (UserManagement.Privilege) in arrPrivileges; otherwise it says why under
        /// the boxes and returns false.
        /// </summary>
        public bool ValidateUser(ref ArrayList arrPrivileges)
        {
            try
            {
                UserManagement.User objFound = null;
                // The scan does not stop at a match, so with duplicate login names the last one
                // wins. The comparison is ordinal and case-sensitive against the trimmed input.
                foreach (UserManagement.User objUser in UserManagement.GlobalMethods.GetAllUsers())
                {
                    if (objUser.LoginName.Equals(m_txtLoginName.Text.Trim()))
                    {
                        objFound = objUser;
                    }
                }
                UserManagement.UserManagerMssqlDao objUserDao = new UserManagement.UserManagerMssqlDao();
                // An unknown name and a wrong password get the same text. The password box is
                // cleared, while the name stays for another try.
                if (objFound == null || !objUserDao.Authenticate(objFound.Id, m_txtPassword.Text))
                {
                    m_lblMessage.Text = "Invalid login name or password.";
                    m_txtPassword.Text = string.Empty;
                    return false;
                }
                ArrayList arrRoles = objUserDao.GetRoles(objFound.Id);
                // A user who authenticates but has no role is refused, and the password is kept.
                if (arrRoles.Count == 0)
                {
                    m_lblMessage.Text = "No role is assigned to this user.";
                    return false;
                }
                ArrayList arrUserPrivileges = new ArrayList();
                foreach (UserManagement.Role objRole in arrRoles)
                {
                    // Privileges of all roles are appended in role order, so one shared by two
                    // roles appears twice.
                    arrUserPrivileges.AddRange(new UserManagement.RoleManagerMssqlDao().GetPrivileges(objRole.Id));
                }
                // Assigned only after every lookup has succeeded, so a failed attempt keeps the
                // previous user's data.
                m_uiUserID = (uint)objFound.Id;
                m_strLoginName = objFound.LoginName;
                // Only the first role the DAO returns is kept as the role name.
                m_strRoleName = ((UserManagement.Role)arrRoles[0]).Name;
                m_uiAutoLogOffTimer = objFound.AutoLogOffTimer;
                // The caller's list is replaced only here; every failing path leaves it as passed
                // in.
                arrPrivileges = arrUserPrivileges;
                m_lblMessage.Text = string.Empty;
                return true;
            }
            catch (Exception objException)
            {
                // Any error, such as a database failure, becomes the message text and a failed
                // log-on.
                m_lblMessage.Text = objException.Message;
                return false;
            }
        }

        public string GetCurUserLoginName()
        {
            return m_strLoginName;
        }

        public string GetCurUserRoleName()
        {
            return m_strRoleName;
        }

        /// <summary>
        /// The logged-on user's auto-log-off time in minutes (0: none).
        /// </summary>
        public uint GetAutoLogOffTimer()
        {
            return m_uiAutoLogOffTimer;
        }
    }
}
