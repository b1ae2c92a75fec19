/*
 * Hosts the user, role and privilege screens as MDI children inside one fixed dialog. The caller
 * constructs it with a server handler, a login name and a user id, may set the public level and
 * help names, and must then call Initialize. Initialize adds privilege keys to the shared table,
 * creates and places twelve child forms, and loads users, roles, privileges and groups from the
 * server into four hash tables. The round panel buttons and the public *_Click methods, which
 * other code calls, choose which child is visible, while m_blnMainDisp locks navigation during an
 * add, edit or details screen until a Save or Close method releases it. After a save or delete,
 * the matching Read methods rebuild the tables and the list forms are refilled, and closing the
 * window only hides it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
//using NDataComm.Client; (that library is not in the build; no type of it is used)

namespace User_Management_Screens
{
	/// <summary>
	/// MDI container that owns every user, role and privilege screen, switches between them, and
	/// caches the users, roles, groups and privileges read from the server for the child forms.
	/// </summary>
	public class UMMainForm : System.Windows.Forms.Form
	{
		#region private data members 
        /// <summary>
        /// Success code shared by the Read methods and the child form calls compared against it.
        /// </summary>
        private static int UM_SUCCESS = 0;
        /// <summary>
        /// Text value that m_SaveRoleEdited_Click compares against the incoming error text before
        /// it reloads roles and users.
        /// </summary>
        private static readonly string szNoChange = "NO_CHANGE";
        /// <summary>
        /// Server connection set once by the constructor. Every child form gets the same instance
        /// in Initialize, and all the Read and Delete methods call through it, so there is exactly
        /// one handler per main form.
        /// </summary>
        private CServerHandler m_objServerHandler; 

        // Literalstr variables
        public string m_strLevel1Name = "", m_strLevel2Name ="", m_strLevel3Name ="";
        
        /// <summary>
        /// Of these, the user, role and privilege names are handed to the child form constructors
        /// in Initialize, and the role name also appears in the role button's warning text. All
        /// start empty.
        /// </summary>
        public string m_strUserName = "", m_strRoleName = "", m_strPrivilegeName = "", m_strViewActionName = "";
        public string m_strEntityEventName = "", m_strTFActionName = "",m_strActiveUserName = "";
        /// <summary>
        /// Both start empty, so pressing F1 on the form does nothing until a caller sets at least
        /// the help file name.
        /// </summary>
        public string m_strHelpFileName = "",m_strUMDlgHelp = "";

        // Sapi Call specific
        public string m_szUserLoginName;
        /// <summary>
        /// Non-zero id stored from the constructor, which rejects zero before any control is built.
        /// </summary>
        public uint m_uiUserId;
        /// <summary>
        /// Null until the first UMMainForm_Load runs and copies the server handler's privilege list
        /// into it.
        /// </summary>
        public static ArrayList objAdminPrvlgList = null;

        /// <summary>
        /// Scratch references that the Read methods reassign to a fresh record for each entity
        /// before adding it to a hash table. After a read they point at the last entity handled,
        /// not at a collection.
        /// </summary>
        public CUserInfo m_arrUsers;
        public CRoleInfo m_arrRoles;
        public CGroupInfo m_arrGroup;
        public CPrvlgInfo m_arrstPrivileges;
        /// <summary>
        /// Copied from the constructor's last argument.
        /// </summary>
        public bool m_blnIsAutoLogOffNeeded;

        /// <summary>
        /// True while a list screen is shown and the panel buttons may switch screens; false while
        /// an add, edit or details screen is open. A bool starts false, so the panel buttons do
        /// nothing until Initialize sets it.
        /// </summary>
        private bool m_blnMainDisp;
        /// <summary>
        /// Child screens, all null until Initialize runs. A navigation or Save method called before
        /// that throws NullReferenceException at its first Hide, and its catch shows the exception
        /// text.
        /// </summary>
        private UMDispPrvlgForm m_dispPrvlgForm;
        private UMDispRoleForm m_dispRoleForm;
        private UMDispUserForm m_dispUserForm;
        private UMEditRoleForm m_editRoleForm;
        private UMEditUserForm m_editUserForm;
        private UMEditPrvlgForm m_editPrvlgForm;
        private UMNewPrvlgForm m_newPrvlgForm;
        private UMNewRoleForm m_newRoleForm;
        private UMNewUserForm m_newUserForm;
        private UMViewPrvlgDetailsForm m_viewPvlgDetailsForm;
        private UMViewRoleDetailsForm m_viewRoleDetailsForm;
        private UMViewDetailsUserForm m_viewUserDetail;
        /// <summary>
        /// Left-hand white panel holding the three round buttons and their labels.
        /// </summary>
        private Panel m_panUserMgmt;
        private Label label1;
        private Button m_btnUser;
        private Button m_btnRole;
        private Label label2;
        /// <summary>
        /// Splitter whose Left coordinate gives every child's x position and whose Width (136 in
        /// the designer) is subtracted when children and the window are sized.
        /// </summary>
        private System.Windows.Forms.Splitter m_splitUserMgmt;
        /// <summary>
        /// Caches created in Initialize and null before it. Users, roles and groups are keyed by
        /// the entity id converted to Int32, while the privilege table uses the id as the server
        /// record holds it.
        /// </summary>
        public System.Collections.Hashtable m_RolesHash;
        public System.Collections.Hashtable m_UsersHash;
        public System.Collections.Hashtable m_GroupsHash;
        public System.Collections.Hashtable m_PriviligesHash;
        private Button m_btnPrvlg;
        private Label label4;
        
        /// <summary>
        /// Image file names that Image.FromFile loads on each button press; the _Click variants
        /// give the pressed look of the current screen's button.
        /// </summary>
        private static readonly string UserImg = "User.bmp";
        private static readonly string User_ClickImg = "User_Click.bmp";
        private static readonly string RoleImg = "Role.bmp";
        private static readonly string Role_ClickImg = "Role_Click.bmp";
        private static readonly string RefereshImg = "RefereshImage.gif";
        private static readonly string PrivilgImg = "Privilege.bmp";

        /// <summary>
        /// Cleared after the first width fit, so a second call to Initialize keeps whatever width
        /// the window has by then.
        /// </summary>
        private bool m_blnFitWidth = true;
		#endregion

		/// <summary>
		/// Designer component container that Dispose checks for null before disposing.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region constructor
		/// <summary>
		/// Requires a non-null server handler, a non-empty user name and a non-zero user id;
		/// otherwise it throws ArgumentNullException before any control is created.
		/// </summary>
		public UMMainForm(CServerHandler pHCMServer,uint uID, string szUserName, bool IsAutolLogOffNeedded)
		{
			//
			// Required for Windows Form Designer support
			//
			if(pHCMServer == null || szUserName.Length == 0 || uID <= 0)
			{
				// Thrown for any of the three failed checks, so the exception type does not tell
				// which argument was rejected.
				throw new ArgumentNullException();
			}
			// Designer setup runs only after the checks pass. No child form exists until
			// Initialize is called.
			InitializeComponent();
			
			// Stored for Initialize, the Read methods and the delete handlers. The window shows no
			// child screen until Initialize has run.
			m_objServerHandler =  pHCMServer;
			m_szUserLoginName = szUserName;
			m_uiUserId = uID;
			m_blnIsAutoLogOffNeeded = IsAutolLogOffNeedded;

		}
		#endregion

        #region public members
        /// <summary>
        /// Must run once after construction and before the form is used: it builds the child forms
        /// and the four hash tables that the Read methods and the delete handlers rely on.
        /// </summary>
        public void Initialize()
        {

            // Collects text from the Read methods. It is shown only if an exception reaches the
            // catch at the end of this method.
            string szErrorString = string.Empty;

            // Case-sensitive match on the login name. Only the "Admin" login gets the generic user
            // and role privilege keys; every other login gets LOCK_USER.
            if (m_szUserLoginName.Equals("Admin"))
            {
                #region Admin Privileges are added in to the HashTable , to manage the UI
                    // g_hashPrivileges is static and shared, and Hashtable.Add throws on a
                    // duplicate key, so each key is checked before it is added. Only the presence
                    // of the key matters; its value is null.
                    if (!CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.GENRIC_USER_PRIVILIGE))
                    {
                        CServerHandler.g_hashPrivileges.Add(UserPrivileges.GENRIC_USER_PRIVILIGE, null);

                    }
                    if (!CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.GENRIC_ROLE_PRIVILIGE))
                    {
                        CServerHandler.g_hashPrivileges.Add(UserPrivileges.GENRIC_ROLE_PRIVILIGE, null);
                    }

                #endregion

            }
            else //For Other user
            {
                #region Lock_User Privilege is Added in to HastTable to manage UI for User Lock / Unlock. Default user will never be listed

                    if (!CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.LOCK_USER))
                    {
                        CServerHandler.g_hashPrivileges.Add(UserPrivileges.LOCK_USER, null);
                    }

                #endregion
            }



            // Everything below shares one catch: a failure at any step shows one message and calls
            // Close, which the Closing handler turns into a hide, so later steps such as the
            // remaining reads or the button images are skipped.
            try
            {
                #region Instantiate UM Forms ,Read all the information <User, Role, Privileges>



                // Each child receives the same server handler and the names as they are at this
                // moment. Strings are passed by value, so a level or entity name set after this
                // call does not reach the children.
                m_dispPrvlgForm = new UMDispPrvlgForm(m_objServerHandler, m_strRoleName, m_strLevel2Name, m_strPrivilegeName, m_strLevel3Name);
                m_dispRoleForm = new UMDispRoleForm(m_objServerHandler, m_strRoleName, m_strLevel2Name);
                m_dispUserForm = new UMDispUserForm(m_objServerHandler, m_strRoleName, m_strLevel2Name, m_strUserName, m_strLevel1Name, m_strPrivilegeName);
                m_editRoleForm = new UMEditRoleForm(m_objServerHandler, m_strRoleName, m_strLevel2Name);
                m_editUserForm = new UMEditUserForm(m_objServerHandler, m_strRoleName, m_strLevel2Name, m_strUserName, m_strLevel1Name, m_strPrivilegeName);
                m_editPrvlgForm = new UMEditPrvlgForm(m_objServerHandler, m_strPrivilegeName, m_strLevel3Name);
                m_newPrvlgForm = new UMNewPrvlgForm(m_objServerHandler, m_strPrivilegeName, m_strLevel3Name);
                m_newRoleForm = new UMNewRoleForm(m_objServerHandler, m_strRoleName, m_strLevel2Name);
                m_newUserForm = new UMNewUserForm(m_objServerHandler, m_strRoleName, m_strLevel2Name, m_strUserName, m_strLevel1Name, m_strPrivilegeName);
                m_viewUserDetail = new UMViewDetailsUserForm(m_objServerHandler, m_strRoleName, m_strLevel2Name, m_strUserName, m_strLevel1Name, m_strPrivilegeName);
                m_viewRoleDetailsForm = new UMViewRoleDetailsForm(m_objServerHandler, m_strRoleName, m_strLevel2Name);
                m_viewPvlgDetailsForm = new UMViewPrvlgDetailsForm(m_objServerHandler, m_strPrivilegeName, m_strLevel3Name);

                // The tables are created after the child forms but before the reads below, which
                // Clear and Add on them. ReadUserInformation reads m_UsersHash.Count on its first
                // step, so it must not run before this line.
                m_RolesHash = new Hashtable();
                m_UsersHash = new Hashtable();
                m_GroupsHash = new Hashtable();
                m_PriviligesHash = new Hashtable();

                //The hash tables are used to find the details directly , instead of reading information from net.

                AddOwnedForm(m_dispPrvlgForm);
                // Each child is registered as a form owned by this window before it becomes an MDI
                // child below.
                AddOwnedForm(m_dispRoleForm);
                AddOwnedForm(m_editRoleForm);
                AddOwnedForm(m_editPrvlgForm);
                AddOwnedForm(m_newPrvlgForm);
                AddOwnedForm(m_newRoleForm);
                AddOwnedForm(m_dispUserForm);
                AddOwnedForm(m_editUserForm);
                AddOwnedForm(m_newUserForm);
                AddOwnedForm(m_viewUserDetail);
                AddOwnedForm(m_viewRoleDetailsForm);
                AddOwnedForm(m_viewPvlgDetailsForm);

                // Setting MdiParent puts each child inside this container's client area. It relies
                // on IsMdiContainer being set in InitializeComponent, which the constructor has
                // already run.
                m_dispPrvlgForm.MdiParent = this;
                m_dispRoleForm.MdiParent = this;
                m_editRoleForm.MdiParent = this;
                m_newPrvlgForm.MdiParent = this;
                m_newRoleForm.MdiParent = this;
                m_dispUserForm.MdiParent = this;
                m_editUserForm.MdiParent = this;
                m_newUserForm.MdiParent = this;
                m_viewUserDetail.MdiParent = this;
                m_viewRoleDetailsForm.MdiParent = this;
                m_viewPvlgDetailsForm.MdiParent = this;
                m_editPrvlgForm.MdiParent = this;
                #endregion

                int iMaxWidth;
                // The window width is fitted to the widest list form only once per instance.
                // Example: list widths 600, 620 and 580 with a splitter width of 136 give 620 +
                // 136 + 11 = 767.
                if (m_blnFitWidth)
                {
                    iMaxWidth = Math.Max(m_dispUserForm.Width, m_dispRoleForm.Width);
                    iMaxWidth = Math.Max(iMaxWidth, m_dispPrvlgForm.Width);
                    this.Width = iMaxWidth + m_splitUserMgmt.Width + 11;
                    m_blnFitWidth = false;
                }

                // Every child fills the client area to the right of the splitter. Example: a
                // client area of 770 x 439 with a splitter width of 136 gives 770 - 136 - 5 = 629
                // wide and 439 - 4 = 435 high.
                m_dispPrvlgForm.Size = new Size(ClientRectangle.Width - m_splitUserMgmt.Width - 5, ClientRectangle.Height - 4);
                m_dispRoleForm.Size = new Size(ClientRectangle.Width - m_splitUserMgmt.Width - 5, ClientRectangle.Height - 4);
                m_editRoleForm.Size = new Size(ClientRectangle.Width - m_splitUserMgmt.Width - 5, ClientRectangle.Height - 4);
                m_newPrvlgForm.Size = new Size(ClientRectangle.Width - m_splitUserMgmt.Width - 5, ClientRectangle.Height - 4);
                m_newRoleForm.Size = new Size(ClientRectangle.Width - m_splitUserMgmt.Width - 5, ClientRectangle.Height - 4);
                m_dispUserForm.Size = new Size(ClientRectangle.Width - m_splitUserMgmt.Width - 5, ClientRectangle.Height - 4);
                m_editUserForm.Size = new Size(ClientRectangle.Width - m_splitUserMgmt.Width - 5, ClientRectangle.Height - 4);
                m_newUserForm.Size = new Size(ClientRectangle.Width - m_splitUserMgmt.Width - 5, ClientRectangle.Height - 4);
                m_viewUserDetail.Size = new Size(ClientRectangle.Width - m_splitUserMgmt.Width - 5, ClientRectangle.Height - 4);
                m_viewRoleDetailsForm.Size = new Size(ClientRectangle.Width - m_splitUserMgmt.Width - 5, ClientRectangle.Height - 4);
                m_viewPvlgDetailsForm.Size = new Size(ClientRectangle.Width - m_splitUserMgmt.Width - 5, ClientRectangle.Height - 4);
                m_editPrvlgForm.Size = new Size(ClientRectangle.Width - m_splitUserMgmt.Width - 5, ClientRectangle.Height - 4);

                // Every child shares the same top-left corner, so switching screens only changes
                // which one is visible.
                m_dispUserForm.Location = new Point(m_splitUserMgmt.Left, 0);
                m_viewUserDetail.Location = new Point(m_splitUserMgmt.Left, 0);
                m_newUserForm.Location = new Point(m_splitUserMgmt.Left, 0);
                m_dispPrvlgForm.Location = new Point(m_splitUserMgmt.Left, 0);
                m_dispRoleForm.Location = new Point(m_splitUserMgmt.Left, 0);
                m_editRoleForm.Location = new Point(m_splitUserMgmt.Left, 0);
                m_newPrvlgForm.Location = new Point(m_splitUserMgmt.Left, 0);
                m_newRoleForm.Location = new Point(m_splitUserMgmt.Left, 0);
                m_editUserForm.Location = new Point(m_splitUserMgmt.Left, 0);
                m_viewPvlgDetailsForm.Location = new Point(m_splitUserMgmt.Left, 0);
                m_viewRoleDetailsForm.Location = new Point(m_splitUserMgmt.Left, 0);
                m_editPrvlgForm.Location = new Point(m_splitUserMgmt.Left, 0);

                m_dispPrvlgForm.Visible = false;
                // The user list is the starting screen, and the pressed user image set at the end
                // of this method matches it.
                m_dispUserForm.Visible = true;
                m_dispRoleForm.Visible = false;
                m_editRoleForm.Visible = false;
                m_newPrvlgForm.Visible = false;
                m_newRoleForm.Visible = false;
                m_viewRoleDetailsForm.Visible = false;
                m_editUserForm.Visible = false;
                m_newUserForm.Visible = false;
                m_viewUserDetail.Visible = false;
                m_viewPvlgDetailsForm.Visible = false;
                m_editPrvlgForm.Visible = false;

                // Navigation is unlocked before the reads, so a read that returns a failure code
                // still leaves the panel buttons usable.
                m_blnMainDisp = true;

                // The four reads run in order: users, roles, privileges, groups. A failure in one
                // does not stop the ones after it.
                if (ReadUserInformation(out szErrorString) != UM_SUCCESS)
                {
                    // Each read assigns szErrorString through its out parameter, so this suffix is
                    // appended to that read's own text rather than to an earlier message.
                    szErrorString += "\nError in Reading the user information";
                }

                if (ReadRoleInformation(out szErrorString) != UM_SUCCESS)
                {
                    szErrorString += "\nError in Reading the Role Information";
                }

                if (ReadAllPrivileges(out szErrorString) != UM_SUCCESS)
                {
                    szErrorString += "\nError in Reading the Privilige Information";
                }

                if (ReadGroupInformation(out szErrorString) != UM_SUCCESS)
                {
                    szErrorString += "\nError in Reading the Group Information";
                }

                System.Drawing.Drawing2D.GraphicsPath UserPath = new System.Drawing.Drawing2D.GraphicsPath();
                // The 73 x 73 buttons are clipped to a circle. The ellipse spans 5 to 68 on each
                // axis, leaving a 5 pixel margin all round (73 - 68 = 5), so the square border
                // outside it is neither drawn nor clickable.
                UserPath.AddEllipse(5, 5, 63, 63);

                System.Drawing.Drawing2D.GraphicsPath RolePath = new System.Drawing.Drawing2D.GraphicsPath();
                RolePath.AddEllipse(5, 5, 63, 63);

                System.Drawing.Drawing2D.GraphicsPath PrvlgPath = new System.Drawing.Drawing2D.GraphicsPath();
                PrvlgPath.AddEllipse(5, 5, 63, 63);

                m_btnUser.Region = new System.Drawing.Region(UserPath);
                m_btnRole.Region = new System.Drawing.Region(RolePath);
                m_btnPrvlg.Region = new System.Drawing.Region(PrvlgPath);

                // Image.FromFile resolves these names against the current working directory. A
                // missing file throws, and the catch shows the message and hides the window.
                m_btnUser.Image = System.Drawing.Image.FromFile(User_ClickImg);
                m_btnRole.Image = System.Drawing.Image.FromFile(RoleImg);
                m_btnPrvlg.Image = System.Drawing.Image.FromFile(PrivilgImg);
            }
            catch (Exception m_Ex)
            {
                // The exception text is appended to whatever the reads left in szErrorString.
                szErrorString = szErrorString + "\n" + m_Ex.ToString();
                MessageBox.Show(szErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }
        #endregion

        #region Clean up
		/// <summary>
		/// Only the designer components are disposed here; the child forms are closed through their
		/// MDI parent.
		/// </summary>
		protected override void Dispose (bool disposing) 
		{
			if (disposing)  
			{

				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Base disposal releases the window and its controls after the designer components.
			base.Dispose (disposing);
		}
		#endregion


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent() 
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UMMainForm));
            this.m_panUserMgmt = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.m_btnPrvlg = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_btnUser = new System.Windows.Forms.Button();
            this.m_btnRole = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.m_splitUserMgmt = new System.Windows.Forms.Splitter();
            this.m_panUserMgmt.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panUserMgmt
            // 
            this.m_panUserMgmt.BackColor = System.Drawing.Color.White;
            this.m_panUserMgmt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_panUserMgmt.Controls.Add(this.label4);
            this.m_panUserMgmt.Controls.Add(this.m_btnPrvlg);
            this.m_panUserMgmt.Controls.Add(this.label1);
            this.m_panUserMgmt.Controls.Add(this.m_btnUser);
            this.m_panUserMgmt.Controls.Add(this.m_btnRole);
            this.m_panUserMgmt.Controls.Add(this.label2);
            this.m_panUserMgmt.Location = new System.Drawing.Point(8, 8);
            this.m_panUserMgmt.Name = "m_panUserMgmt";
            this.m_panUserMgmt.Size = new System.Drawing.Size(120, 464);
            this.m_panUserMgmt.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label4.Location = new System.Drawing.Point(16, 328);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 41);
            this.label4.TabIndex = 3;
            this.label4.Text = "Privilege Manager";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label4.Click += new System.EventHandler(this.label4_Click);
            // 
            // m_btnPrvlg
            // 
            this.m_btnPrvlg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_btnPrvlg.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_btnPrvlg.ForeColor = System.Drawing.Color.Transparent;
            this.m_btnPrvlg.Location = new System.Drawing.Point(16, 248);
            this.m_btnPrvlg.Name = "m_btnPrvlg";
            this.m_btnPrvlg.Size = new System.Drawing.Size(73, 73);
            this.m_btnPrvlg.TabIndex = 2;
            this.m_btnPrvlg.Click += new System.EventHandler(this.m_btnPrvlg_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(16, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 38);
            this.label1.TabIndex = 1;
            this.label1.Text = "User Manager";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_btnUser
            // 
            this.m_btnUser.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_btnUser.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_btnUser.ForeColor = System.Drawing.Color.Transparent;
            this.m_btnUser.Location = new System.Drawing.Point(18, 11);
            this.m_btnUser.Name = "m_btnUser";
            this.m_btnUser.Size = new System.Drawing.Size(73, 73);
            this.m_btnUser.TabIndex = 0;
            this.m_btnUser.Click += new System.EventHandler(this.m_btnUser_Click);
            this.m_btnUser.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_btnUser_MouseUp);
            this.m_btnUser.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.m_btnUser_HelpRequested);
            this.m_btnUser.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_btnUser_MouseDown);
            // 
            // m_btnRole
            // 
            this.m_btnRole.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_btnRole.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_btnRole.ForeColor = System.Drawing.Color.Transparent;
            this.m_btnRole.Location = new System.Drawing.Point(18, 120);
            this.m_btnRole.Name = "m_btnRole";
            this.m_btnRole.Size = new System.Drawing.Size(73, 73);
            this.m_btnRole.TabIndex = 0;
            this.m_btnRole.Click += new System.EventHandler(this.m_btnRole_Click);
            this.m_btnRole.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_btnRole_MouseUp);
            this.m_btnRole.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.m_btnRole_HelpRequested);
            this.m_btnRole.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_btnRole_MouseDown);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label2.Location = new System.Drawing.Point(16, 199);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 41);
            this.label2.TabIndex = 1;
            this.label2.Text = "Role Manager";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_splitUserMgmt
            // 
            this.m_splitUserMgmt.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.m_splitUserMgmt.Location = new System.Drawing.Point(0, 0);
            this.m_splitUserMgmt.Name = "m_splitUserMgmt";
            this.m_splitUserMgmt.Size = new System.Drawing.Size(136, 439);
            this.m_splitUserMgmt.TabIndex = 2;
            this.m_splitUserMgmt.TabStop = false;
            // 
            // UMMainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(770, 439);
            this.Controls.Add(this.m_panUserMgmt);
            this.Controls.Add(this.m_splitUserMgmt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "UMMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "User Management";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.UMMainForm_Closing);
            this.Load += new System.EventHandler(this.UMMainForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UMMainForm_HelpRequested);
            this.m_panUserMgmt.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Mouse Events

        /// <summary>
        /// MouseDown fires before Click. When an edit is open, m_btnUser_MouseDown has already
        /// shown the warning, so this handler only returns.
        /// </summary>
        private void m_btnUser_Click(object sender, System.EventArgs e)
        {
            #region Displaying the User Management Screen.
            //if MainDisp is false : that means it is waiting to save / cancel the user info

            if (m_blnMainDisp == false)
            {
                return;
            }

            try
            {
                // Every navigation handler hides all the other child forms before showing one, so
                // only one MDI child is visible at a time. A new child form has to be added to
                // each of these lists.
                m_dispPrvlgForm.Hide();
                m_dispRoleForm.Hide();
                m_editRoleForm.Hide();
                m_newRoleForm.Hide();
                m_newPrvlgForm.Hide();
                m_viewRoleDetailsForm.Hide();
                m_editUserForm.Hide();
                m_newUserForm.Hide();
                m_viewUserDetail.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_editPrvlgForm.Hide();
                m_dispUserForm.Show();


            }
            catch (Exception m_Ex)
            {
                // Only the exception text is shown; m_blnMainDisp is not changed, so navigation
                // stays enabled.
                MessageBox.Show(m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            #endregion

        }

        /// <summary>
        /// Same guard and hide-all pattern as the user button, ending with the role list. The
        /// warning for a locked state comes from m_btnRole_MouseDown.
        /// </summary>
        private void m_btnRole_Click(object sender, System.EventArgs e)
        {

            #region Displaying the Role Management Screen
            if (m_blnMainDisp == false)
            {
                return;
            }
            try
            {

                m_dispPrvlgForm.Hide();
                m_dispUserForm.Hide();
                m_editRoleForm.Hide();
                m_newRoleForm.Hide();
                m_newPrvlgForm.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_editUserForm.Hide();
                m_newUserForm.Hide();
                m_viewUserDetail.Hide();
                m_editPrvlgForm.Hide();
                m_dispRoleForm.Show();

            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion

        }

        /// <summary>
        /// This button has no MouseDown handler, so opening the privilege screen leaves the user
        /// and role button images as they were.
        /// </summary>
        private void m_btnPrvlg_Click(object sender, System.EventArgs e)
        {
            #region Displaying the privilege Management Screen.
            if (m_blnMainDisp == false)
            {

                // Unlike the user and role buttons, this button has no MouseDown handler, so the
                // warning is shown here.
                MessageBox.Show("You are in the process of adding / editing the record.\r\nPlease finish current operation by clicking on save / cancel button ,before shifting to " + label4.Text);
                return;
            }
            try
            {

                m_dispRoleForm.Hide();
                m_dispUserForm.Hide();
                m_editRoleForm.Hide();
                m_newRoleForm.Hide();
                m_newPrvlgForm.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_editUserForm.Hide();
                m_newUserForm.Hide();
                m_viewUserDetail.Hide();
                m_editPrvlgForm.Hide();
                m_dispPrvlgForm.Show();
            }

            catch (Exception m_Ex)
            {
                MessageBox.Show(m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion
        }
        #endregion
        #region Methods related to Add / Edit New /Save/ Close

        /// <summary>
        /// Switches to the new-user form, locks navigation, then asks that form to prepare a blank
        /// entry. Navigation stays locked until a Save or Close method sets m_blnMainDisp back to
        /// true.
        /// </summary>
        public void m_AddNewUser_Click()
        {
            string szErrorString = string.Empty;
            try
            {
                #region New User Creation is displayed.
                m_dispPrvlgForm.Hide();
                m_dispRoleForm.Hide();
                m_editRoleForm.Hide();
                m_newRoleForm.Hide();
                m_newPrvlgForm.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_editUserForm.Hide();
                m_viewUserDetail.Hide();
                m_dispUserForm.Hide();
                m_editPrvlgForm.Hide();
                m_newUserForm.Show();
                // The flag stays false even when AddNewClicked fails; only a Save or Close handler
                // called by the child form clears it.
                m_blnMainDisp = false;

                // On a non-zero code the message is shown and the method returns with the new-user
                // form still visible and navigation still locked.
                if (m_newUserForm.AddNewClicked(szErrorString) != UM_SUCCESS)
                {
                    MessageBox.Show(szErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                #endregion
            }
            catch (Exception m_Ex)
            {

                MessageBox.Show(m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Role counterpart of m_AddNewUser_Click: the new-role form is shown and navigation locked
        /// before AddNewClicked runs.
        /// </summary>
        public void m_AddNewRole_Click()
        {

            string szErrorString = string.Empty;
            try
            {
                #region New Role Creation is displayed.
                m_dispPrvlgForm.Hide();
                m_dispRoleForm.Hide();
                m_editRoleForm.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_editUserForm.Hide();
                m_newUserForm.Hide();
                m_newPrvlgForm.Hide();
                m_viewUserDetail.Hide();
                m_dispUserForm.Hide();
                m_editPrvlgForm.Hide();
                m_newRoleForm.Show();
                m_blnMainDisp = false;

                // A failing code only shows the message; the new-role form stays on screen.
                if (m_newRoleForm.AddNewClicked(szErrorString) != UM_SUCCESS)
                {
                    MessageBox.Show(szErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                #endregion
            }
            catch (Exception m_Ex)
            {

                MessageBox.Show(m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }
        /// <summary>
        /// Privilege counterpart of the add methods; the new-privilege form is shown first, then
        /// AddNewClicked is asked to prepare it.
        /// </summary>
        public void m_AddNewPrvlg_Click()
        {

            string szErrorString = string.Empty;
            try
            {
                #region New privilege creation Screen is displayed in new window .
                m_dispPrvlgForm.Hide();
                m_dispRoleForm.Hide();
                m_editRoleForm.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_editUserForm.Hide();
                m_newRoleForm.Hide();
                m_newUserForm.Hide();
                m_viewUserDetail.Hide();
                m_dispUserForm.Hide();
                m_editPrvlgForm.Hide();
                m_newPrvlgForm.Show();
                m_blnMainDisp = false;

                if (m_newPrvlgForm.AddNewClicked(szErrorString) != UM_SUCCESS)
                {
                    MessageBox.Show(szErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                }

                #endregion
            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }
        /// <summary>
        /// Index is passed straight to EditUser without any range check here; the edit form decides
        /// what it refers to.
        /// </summary>
        public void m_EditUser_Click(int Index)
        {

            string szErrorString = string.Empty;
            try
            {
                #region Edit screen of the user is displayed.
                m_dispPrvlgForm.Hide();
                m_dispRoleForm.Hide();
                m_editRoleForm.Hide();
                m_newRoleForm.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_newUserForm.Hide();
                m_viewUserDetail.Hide();
                m_dispUserForm.Hide();
                m_editPrvlgForm.Hide();
                m_editUserForm.Show();
                m_blnMainDisp = false;

                if (m_editUserForm.EditUser(Index, szErrorString) != UM_SUCCESS)
                {
                    MessageBox.Show(szErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                #endregion
            }
            catch (Exception m_Ex)
            {

                MessageBox.Show(m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same sequence as m_EditUser_Click for roles: show the edit form, lock navigation, then
        /// load the chosen role by Index.
        /// </summary>
        public void m_EditRole_Click(int Index)
        {
            string szErrorString = string.Empty;
            try
            {

                #region Edit screen of the role is displayed.
                m_dispPrvlgForm.Hide();
                m_dispRoleForm.Hide();
                m_newRoleForm.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_editUserForm.Hide();
                m_newUserForm.Hide();
                m_viewUserDetail.Hide();
                m_dispUserForm.Hide();
                m_editPrvlgForm.Hide();
                m_editRoleForm.Show();
                m_blnMainDisp = false;

                if (m_editRoleForm.EditRoleClicked(Index, szErrorString) != UM_SUCCESS)
                {
                    MessageBox.Show(szErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                #endregion
            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// The edit privilege screen reports failure through a bool and fills szErrorString by ref,
        /// unlike the other screens, which return an int code.
        /// </summary>
        public void m_EditPrvlg_Click(uint PrvlgID)
        {
            string szErrorString = string.Empty;
            try
            {
                #region Edit Privilege form is displayed.
                m_dispPrvlgForm.Hide();
                m_dispRoleForm.Hide();
                m_dispUserForm.Hide();
                m_newUserForm.Hide();
                m_newRoleForm.Hide();
                m_newPrvlgForm.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_viewUserDetail.Hide();
                m_editUserForm.Hide();
                m_editRoleForm.Hide();
                m_editPrvlgForm.Show();
                m_blnMainDisp = false;

                if (!m_editPrvlgForm.EditPrvlgClicked(PrvlgID, ref szErrorString))
                {
                    MessageBox.Show(szErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                #endregion
            }

            catch (Exception m_Ex)
            {
                MessageBox.Show(m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

        }

        /// <summary>
        /// Opening the details view also locks navigation, so the panel buttons stay inactive until
        /// m_CloseViewUser_Click or another Save or Close method sets the flag back.
        /// </summary>
        public void m_UserDetails_Click(int Index)
        {
            string szErrorString = string.Empty;
            try
            {
                #region Displaying the details of the User on a new window.
                m_dispPrvlgForm.Hide();
                m_dispRoleForm.Hide();
                m_editRoleForm.Hide();
                m_newRoleForm.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_editUserForm.Hide();
                m_newUserForm.Hide();
                m_dispUserForm.Hide();
                m_editPrvlgForm.Hide();
                m_viewUserDetail.Show();
                m_blnMainDisp = false;

                if (m_viewUserDetail.ViewUserDetailsClicked(Index, szErrorString) != UM_SUCCESS)
                {
                    // This failure message uses the default title and icon, unlike the other
                    // screens' error boxes.
                    MessageBox.Show(szErrorString);
                }

                #endregion
            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Role details follow the same pattern as user details: show the view, lock navigation,
        /// then load the record for Index.
        /// </summary>
        public void m_RoleDetails_Click(int Index)
        {

            string szErrorString = string.Empty;
            try
            {
                #region Displaying the details of the role 
                m_dispPrvlgForm.Hide();
                m_dispRoleForm.Hide();
                m_editRoleForm.Hide();
                m_newRoleForm.Hide();
                m_editUserForm.Hide();
                m_newUserForm.Hide();
                m_viewUserDetail.Hide();
                m_dispUserForm.Hide();
                m_editPrvlgForm.Hide();
                m_viewRoleDetailsForm.Show();
                m_blnMainDisp = false;

                if (m_viewRoleDetailsForm.ViewDetailsClicked(Index, szErrorString) != UM_SUCCESS)
                {
                    MessageBox.Show(szErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                #endregion
            }
            catch (Exception m_Ex)
            {

                MessageBox.Show(m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Privilege details follow the same pattern; the view form is told which entry to show
        /// through Index.
        /// </summary>
        public void m_PvlgDetails_Click(int Index)
        {

            string szErrorString = string.Empty;
            try
            {
                #region Displaying the details of the privilege .
                m_dispPrvlgForm.Hide();
                m_dispRoleForm.Hide();
                m_editRoleForm.Hide();
                m_newRoleForm.Hide();
                m_editUserForm.Hide();
                m_newUserForm.Hide();
                m_viewUserDetail.Hide();
                m_dispUserForm.Hide();
                m_viewRoleDetailsForm.Hide();
                m_editPrvlgForm.Hide();
                m_viewPvlgDetailsForm.Show();
                m_blnMainDisp = false;

                if (m_viewPvlgDetailsForm.ViewDetailsClicked(Index, szErrorString) != UM_SUCCESS)
                {
                    MessageBox.Show(szErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                #endregion
            }
            catch (Exception m_Ex)
            {

                MessageBox.Show(m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The id arrives as int, matching the Int32 keys of m_UsersHash, and is converted to uint
        /// for the server call.
        /// </summary>
        public void m_DeleteUser_Click(int iUserId)
        {
            string szErrorString = string.Empty;

            try
            {
                // Convert.ToUInt32 throws OverflowException for a negative id; the catch below
                // shows it.
                if (!(m_objServerHandler.DeleteEntity(HCM_ENTITY_TYPE.HCM_USER, Convert.ToUInt32(iUserId))))
                {
                    // A false result ends the method without a message; the cache and the list
                    // stay as they were.
                    return;
                }
                // The cached entry is dropped only after the server delete succeeds. Removing a
                // missing key is a no-op. The table is then rebuilt from the server and the list
                // refilled.
                m_UsersHash.Remove(iUserId);
                // After the cache entry is removed, the whole user table is rebuilt from the
                // server and the user list is refilled from it.
                ReadUserInformation(out szErrorString);
                m_dispUserForm.FillUMUserList(out szErrorString);
            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(szErrorString + m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same order as the user delete: server first, then the cache entry, then a full role
        /// reload and a refill of the role list.
        /// </summary>
        public void m_DeleteRole_Click(int iRoleId)
        {

            string szErrorString = string.Empty;

            try
            {
                if (!(m_objServerHandler.DeleteEntity(HCM_ENTITY_TYPE.HCM_ROLE, Convert.ToUInt32(iRoleId))))
                {
                    return;
                }
                m_RolesHash.Remove(iRoleId);
                ReadRoleInformation(out szErrorString);
                m_dispRoleForm.FillUMRoleList();

            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(szErrorString + m_Ex.ToString() + szErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The id is already uint, so Convert.ToUInt32 returns it unchanged.
        /// </summary>
        public void m_DeletePrvlg_Click(uint iPrvlgID)
        {
            string szErrorString = string.Empty;

            try
            {
                if (!(m_objServerHandler.DeleteEntity(HCM_ENTITY_TYPE.HCM_PRIVILEGE, Convert.ToUInt32(iPrvlgID))))
                {
                    return;
                }

                // Hashtable matches keys by boxed type and value, so this key must have the same
                // type as the key added in ReadAllPrivileges; otherwise Remove leaves the entry in
                // place.
                m_PriviligesHash.Remove(iPrvlgID);
                ReadAllPrivileges(out szErrorString);
                m_dispPrvlgForm.FillUMPrvlgList();

            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(szErrorString + m_Ex.ToString() + szErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Called by the new-role screen when it finishes. Users are reloaded too because cached
        /// user records hold their role lists. It returns -1 only when the last call leaves error
        /// text; an exception is shown and still returns 0.
        /// </summary>
        public int m_SaveRoleNew_Click(string ErrorString)
        {
            #region Reading the role information once again ,and displaying the role manager screen.
            try
            {
                m_dispUserForm.Hide();
                m_editRoleForm.Hide();
                m_editUserForm.Hide();
                m_viewUserDetail.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_newRoleForm.Hide();
                m_newUserForm.Hide();
                m_editPrvlgForm.Hide();
                // Navigation is unlocked before the reloads, so a failing read below still leaves
                // the panel buttons working.
                m_blnMainDisp = true;
                ErrorString = string.Empty;
                ReadRoleInformation(out ErrorString);
                ReadUserInformation(out ErrorString);
                m_dispUserForm.FillUMUserList(out ErrorString);
                m_dispRoleForm.FillUMRoleList();
                m_dispRoleForm.Show();

                if (ErrorString.Length != 0)
                {
                    MessageBox.Show(ErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -1;
                }
            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(ErrorString + m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion

            return 0;
        }

        /// <summary>
        /// Roles and users are reloaded too because their cached records carry privilege lists. The
        /// privilege list screen is shown afterwards.
        /// </summary>
        public int m_SavePrvlgNew_Click(string ErrorString)
        {
            #region Reading the privilege info from net and displaying the screen once again.
            try
            {
                m_dispUserForm.Hide();
                m_dispRoleForm.Hide();
                m_editRoleForm.Hide();
                m_editUserForm.Hide();
                m_viewUserDetail.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_newRoleForm.Hide();
                m_newUserForm.Hide();
                m_editPrvlgForm.Hide();
                m_blnMainDisp = true;
                ErrorString = string.Empty;
                ReadRoleInformation(out ErrorString);
                ReadUserInformation(out ErrorString);
                ReadAllPrivileges(out ErrorString);
                m_dispRoleForm.FillUMRoleList();
                m_dispPrvlgForm.FillUMPrvlgList();
                m_dispPrvlgForm.Show();

                // Only ReadAllPrivileges' text reaches this check, because the two fills after it
                // have no out parameter. That method leaves text when the server lists no
                // privileges, so an empty privilege list shows the message and returns -1.
                if (ErrorString.Length != 0)
                {
                    MessageBox.Show(ErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -1;
                }
            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(ErrorString + m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion Reading the privilege info from net and displaying the screen once again.
            return 0;
        }

        /// <summary>
        /// Called when the role edit screen finishes. It reloads roles and then users, so the
        /// cached user records carry current role lists, and finally shows the refilled role list.
        /// </summary>
        public int m_SaveRoleEdited_Click(string ErrorString)
        {
            #region User Role Read operation is performed ,once user has completed the edit operation ,either by saving / cancel ; if it is successfully displaying role manager screen is displayed.
            try
            {
                m_dispUserForm.Hide();
                m_editRoleForm.Hide();
                m_editUserForm.Hide();
                m_viewUserDetail.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_newRoleForm.Hide();
                m_newUserForm.Hide();
                m_editPrvlgForm.Hide();
                m_blnMainDisp = true;

                ErrorString = string.Empty;
                if (ErrorString.Equals(szNoChange))
                {
                    m_dispRoleForm.Show();
                    return 0;
                }
                ReadRoleInformation(out ErrorString);
                ReadUserInformation(out ErrorString);
                m_dispRoleForm.FillUMRoleList();
                m_dispRoleForm.Show();

                // ErrorString here holds whatever ReadUserInformation left, which can be a note
                // even when that read returned 0. Example: a user with no roles leaves
                // "arrRolesOfUser.Length 0", so the message appears and -1 is returned.
                if (ErrorString.Length != 0)
                {
                    MessageBox.Show(ErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -1;
                }
            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(ErrorString + m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion
            return 0;
        }

        /// <summary>
        /// Always returns 0, even after an error is shown.
        /// </summary>
        public int m_SaveUserNew_Click(string ErrorString)
        {
            try
            {
                #region role is read again to get the latest role associated and user manager screen is displayed.

                m_dispPrvlgForm.Hide();
                m_dispRoleForm.Hide();
                m_editRoleForm.Hide();
                m_editUserForm.Hide();
                m_viewUserDetail.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_newRoleForm.Hide();
                m_newUserForm.Hide();
                m_editPrvlgForm.Hide();
                m_blnMainDisp = true;
                // The user read's text goes into this local; ErrorString is then set by the list
                // fill's out parameter, and only that text is checked below.
                string szErrorString = string.Empty;
                ReadUserInformation(out szErrorString);
                m_dispUserForm.FillUMUserList(out ErrorString);
                m_dispUserForm.Show();

                if (ErrorString.Length != 0)
                {
                    MessageBox.Show(ErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }



            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(ErrorString + m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion

            return 0;
        }

        /// <summary>
        /// It returns -1 only when filling the user list reports an error.
        /// </summary>
        public int m_SaveUserEdit_Click(string ErrorString)
        {
            try
            {
                #region role is read again to get the latest role associated and user manager screen is displayed.

                m_dispPrvlgForm.Hide();
                m_dispRoleForm.Hide();
                m_editRoleForm.Hide();
                m_editUserForm.Hide();
                m_viewUserDetail.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_newRoleForm.Hide();
                m_newUserForm.Hide();
                m_editPrvlgForm.Hide();
                m_blnMainDisp = true;
                // Same reload as m_SaveUserNew_Click; only the return value on error text differs.
                string szErrorString = string.Empty;
                ReadUserInformation(out szErrorString);
                m_dispUserForm.FillUMUserList(out ErrorString);
                m_dispUserForm.Show();

                if (ErrorString.Length != 0)
                {
                    MessageBox.Show(ErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -1;
                }
                #endregion

            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(ErrorString + m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return 0;
        }

        /// <summary>
        /// Closing the details screen re-enables navigation and returns to the user list. Any error
        /// text passed in is shown after the list appears.
        /// </summary>
        public int m_CloseViewUser_Click(string ErrorString)
        {
            #region Displaying the main user management screen.
            try
            {
                m_dispPrvlgForm.Hide();
                m_dispRoleForm.Hide();
                m_editRoleForm.Hide();
                m_newRoleForm.Hide();
                m_editUserForm.Hide();
                m_newUserForm.Hide();
                m_viewUserDetail.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_editPrvlgForm.Hide();

                m_blnMainDisp = true;
                m_dispUserForm.Show();
                // An empty string shows nothing. A null string throws at Length, and the catch
                // then shows only the exception text, since null concatenates as empty.
                if (ErrorString.Length != 0)
                {
                    MessageBox.Show(ErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(ErrorString + m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion
            return 0;

        }

        /// <summary>
        /// Returns to the role list and unlocks navigation; like the other Close methods it always
        /// returns 0.
        /// </summary>
        public int m_CloseViewRole_Click(string ErrorString)
        {
            #region Displaying the Role Management Screen
            try
            {
                m_dispPrvlgForm.Hide();
                m_editRoleForm.Hide();
                m_newRoleForm.Hide();
                m_editUserForm.Hide();
                m_newUserForm.Hide();
                m_viewUserDetail.Hide();
                m_dispUserForm.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_editPrvlgForm.Hide();
                m_blnMainDisp = true;
                m_dispRoleForm.Show();
                if (ErrorString.Length != 0)
                {
                    MessageBox.Show(ErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(ErrorString + m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion
            return 0;

        }

        /// <summary>
        /// Returns to the privilege list and unlocks navigation, then shows any error text passed
        /// in.
        /// </summary>
        public int m_CloseViewPvlgs_Click(string ErrorString)
        {
            #region Displaying the Privilege Management Screen.
            try
            {
                m_dispRoleForm.Hide();
                m_editRoleForm.Hide();
                m_newRoleForm.Hide();
                m_editUserForm.Hide();
                m_newUserForm.Hide();
                m_viewUserDetail.Hide();
                m_dispUserForm.Hide();
                m_viewRoleDetailsForm.Hide();
                m_viewPvlgDetailsForm.Hide();
                m_editPrvlgForm.Hide();
                m_blnMainDisp = true;
                m_dispPrvlgForm.Show();
                if (ErrorString.Length != 0)
                {
                    MessageBox.Show(ErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(ErrorString + m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion
            return 0;
        }

        /// <summary>
        /// Exit leaves the current screen and the lock state untouched, so the next Show of this
        /// form shows the same screen.
        /// </summary>
        public void m_Exit_Click()
        {
            Close();
        }
        #endregion

        #region private Methods

        /// <summary>
        /// Rebuilds m_UsersHash from the server. It returns UM_SUCCESS (0) when every call
        /// succeeds, including when there are no users, and -1 when a server call fails or an
        /// exception occurs. ErrString carries diagnostic text even on success.
        /// </summary>
        private int ReadUserInformation(out string ErrString)
        {
            // Assigned first because an out parameter must be set on every path, including the
            // early returns below.
            ErrString = string.Empty;
            stNameIdInfo[] arrUserIDInfo = null;

            stNameIdInfo[] arrRolesOfUser = null, arrGroupsOfUser = null;
            stUserInfo[] arrUserPersonalInfo = null;
            stPrivilegeInfo[] arrPrivilege = null;
            // Reused for each user: cleared, refilled with that user's direct privileges, then
            // trimmed against role and group privileges.
            ArrayList arrPrivileges = new ArrayList();

            // The table is emptied before the server is asked. After a failure part way through it
            // holds only the users read so far.
            if (m_UsersHash.Count > 0)
            {
                m_UsersHash.Clear();
            }


            try
            {
                // The handler fills arrUserIDInfo through ref and returns false on failure, in
                // which case the already emptied table stays empty.
                if (!(m_objServerHandler.GetAllEntitiesbyType(HCM_ENTITY_TYPE.HCM_USER, ref arrUserIDInfo)))
                {
                    return -1;
                }
                
                if (GetCount(arrUserIDInfo) <= 0)
                {
                    // Zero users is not an error: the table stays empty and 0 is returned with a
                    // note in ErrString.
                    ErrString = "arrUserIDInfo.Length = " + arrUserIDInfo.Length.ToString();
                    return 0;
                }

                // One slot per listed user; GetUser fills each slot through ref.
                arrUserPersonalInfo = new stUserInfo[arrUserIDInfo.Length];
                for (int UserCount = 0; UserCount < arrUserIDInfo.Length; UserCount++)
                {

                    // A new object is created for each record, so table entries never share one.
                    // The public field is left holding the last record read.
                    m_arrUsers = new CUserInfo();
                    // m_stUserNameID keeps the name and id from the list call; its id becomes the
                    // hash key when the record is added at the end of this iteration.
                    m_arrUsers.m_stUserNameID = arrUserIDInfo[UserCount];

                    // A failing GetUser for any user ends the whole read with -1.
                    if (!(m_objServerHandler.GetUser(arrUserIDInfo[UserCount].iEntityId, ref arrUserPersonalInfo[UserCount])))
                    {
                        return -1;
                    }
                    // A user with no login name is still added to the table, just without personal
                    // info.
                    if (arrUserPersonalInfo[UserCount].bstrLoginName != null)
                    {
                        m_arrUsers.m_stUserInfo = arrUserPersonalInfo[UserCount];
                    }
                    else
                    {
                        ErrString = "arrUserPersonalInfo[UserCount]=NULL";
                    }

                    // Roles are stored only when at least one comes back; otherwise m_stRoleID is
                    // not assigned and a note goes into ErrString.
                    if (!(m_objServerHandler.GetRolesofUser(arrUserIDInfo[UserCount].iEntityId, ref arrRolesOfUser)))
                    {
                        return -1;
                    }
                    if (GetCount(arrRolesOfUser) > 0)
                    {
                        m_arrUsers.m_stRoleID = arrRolesOfUser;
                    }
                    else
                    {
                        ErrString = "arrRolesOfUser.Length " + GetCount(arrRolesOfUser).ToString();
                    }

                    if (!(m_objServerHandler.GetGroupsofUser(arrUserIDInfo[UserCount].iEntityId, ref arrGroupsOfUser)))
                    {
                        return -1;
                    }
                    // Groups follow the same rule. ErrString keeps only the latest note, so a note
                    // about a user's roles is replaced by a later one about groups or another
                    // user.
                    if (GetCount(arrGroupsOfUser) > 0)
                    {
                        m_arrUsers.m_stGroupID = arrGroupsOfUser;
                    }
                    else
                    {
                        ErrString = "arrGroupsOfUser = " + GetCount(arrGroupsOfUser).ToString();
                    }

                    // Fetches the privileges granted to this user directly, before those also
                    // granted by its roles and groups are taken away.
                    if (!(m_objServerHandler.GetPrivilegesofEntity(HCM_ENTITY_TYPE.HCM_USER, arrUserIDInfo[UserCount].iEntityId, ref arrPrivilege)))
                    {
                        return -1;
                    }

                    //Collecting all the privilege Id's and names of the User and adding to an array list.
                    arrPrivileges.Clear();
                    // A null result leaves the list empty, which later stores null in
                    // m_Privileges.
                    if (arrPrivilege != null)
                    {
                        arrPrivileges.AddRange(arrPrivilege);
                    }

                    #region Subtracting the privileges of User if they are redundant , if that privilege has been already assigned to the Role/ Group.

                    // The user keeps only privileges granted to it directly and not also granted
                    // through one of its roles or groups. Matching is by bstrEntityName, not by
                    // id. Example: the user holds A, B and C, a role grants B and a group grants
                    // C, so m_Privileges ends as {A}.
                    stPrivilegeInfo[] arrRolePrivilege = null;
                    stPrivilegeInfo[] arrGroupPrivilege = null;

                    //Read all the Role Privilege of the user and remove if the redundant

                    for (int iRoleCount = 0; iRoleCount < GetCount(arrRolesOfUser); iRoleCount++)
                    {
                        // Each of the user's roles is asked for its privileges through the shared
                        // arrRolePrivilege reference, and any server failure ends the whole read
                        // with -1.
                        if (!(m_objServerHandler.GetPrivilegesofEntity(HCM_ENTITY_TYPE.HCM_ROLE,  arrRolesOfUser[iRoleCount].iEntityId, ref arrRolePrivilege)))
                        {
                            return -1;
                        }

                        for (int iTmp = 0; iTmp < GetCount(arrRolePrivilege); iTmp++)
                        {
                            for (int iPrvlgCount = 0; iPrvlgCount < arrPrivileges.Count; iPrvlgCount++)
                            {
                                if (arrRolePrivilege[iTmp].bstrEntityName.Equals(((stPrivilegeInfo)(arrPrivileges[iPrvlgCount])).bstrEntityName))
                                {
                                    arrPrivileges.RemoveAt(iPrvlgCount);
                                }
                            }
                        }
                    }

                    //Read all the Group Privilege of the user and remove if the redundant

                    for (int iGroupCount = 0; iGroupCount < GetCount(arrGroupsOfUser); iGroupCount++)
                    {
                        if (!(m_objServerHandler.GetPrivilegesofEntity(HCM_ENTITY_TYPE.HCM_GROUP,  arrGroupsOfUser[iGroupCount].iEntityId, ref arrGroupPrivilege)))
                        {
                            return -1;
                        }

                        for (int iTmp = 0; iTmp < GetCount(arrGroupPrivilege); iTmp++)
                        {
                            for (int iPrvlgCount = 0; iPrvlgCount < arrPrivileges.Count; iPrvlgCount++)
                            {
                                if (arrGroupPrivilege[iTmp].bstrEntityName.Equals(((stPrivilegeInfo)(arrPrivileges[iPrvlgCount])).bstrEntityName))
                                {
                                    arrPrivileges.RemoveAt(iPrvlgCount);
                                }
                            }
                        }
                    }

                    #endregion

                    #region Adding the privileges in to ArraList to an array.

                    // An empty result is stored as null, not as an empty array, so readers of
                    // m_Privileges must check for null.
                    if (arrPrivileges.Count > 0)
                    {
                        // Copies the surviving entries into a typed array in list order, so
                        // m_Privileges keeps the order the server returned.
                        stPrivilegeInfo[] arrUserPrivilege = new stPrivilegeInfo[arrPrivileges.Count];
                        for (int iPrvlgCount = 0; iPrvlgCount < arrPrivileges.Count; iPrvlgCount++)
                        {
                            arrUserPrivilege[iPrvlgCount] = new stPrivilegeInfo();
                            arrUserPrivilege[iPrvlgCount] = (stPrivilegeInfo)(arrPrivileges[iPrvlgCount]);
                        }

                        m_arrUsers.m_Privileges = arrUserPrivilege;
                    }
                    else
                    {
                        m_arrUsers.m_Privileges = null;
                    }

                    #endregion

                    //The information of user is added in to the hash table.
                    m_UsersHash.Add(Convert.ToInt32(m_arrUsers.m_stUserNameID.iEntityId), m_arrUsers);


                }


            }
            catch (Exception m_Ex)
            {
                // Both the full exception text and its message are joined into ErrString, and -1
                // is returned. The table holds the users added before the exception.
                ErrString = m_Ex.ToString() + m_Ex.Message;
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Rebuilds m_RolesHash with each role's privileges. It returns 0 when there are no roles,
        /// and -1 on a server failure or exception.
        /// </summary>
        private int ReadRoleInformation(out string ErrString)
        {
            ErrString = string.Empty;
           stNameIdInfo[] arrRoles = null;
           stPrivilegeInfo[] arrPrivileges = null;

            // Cleared before the server call, so a failed read leaves only the roles added before
            // the failure.
            if (m_RolesHash.Count > 0)
            {
                m_RolesHash.Clear();
            }

            try
            {
                if (!(m_objServerHandler.GetAllEntitiesbyType(HCM_ENTITY_TYPE.HCM_ROLE, ref arrRoles)))
                {
                    return -1;
                }

                // Zero roles returns 0 with a note, leaving the table empty.
                if (arrRoles.Length <= 0)
                {
                    ErrString = "arrRoles.Length " + arrRoles.Length.ToString();
                    return 0;
                }

                for (int RoleCount = 0; RoleCount < arrRoles.Length; RoleCount++)
                {
                    m_arrRoles = new CRoleInfo();
                    m_arrRoles.stRoleName = arrRoles[RoleCount];

                    // The same arrPrivileges reference is passed by ref for every role, and a
                    // failing call ends the read with -1.
                    if (!(m_objServerHandler.GetPrivilegesofEntity(HCM_ENTITY_TYPE.HCM_ROLE, arrRoles[RoleCount].iEntityId, ref arrPrivileges)))
                    {
                        return -1;
                    }
                    // A role whose privilege list comes back null is still cached, with a note
                    // left in ErrString.
                    if (arrPrivileges != null)
                    {
                        m_arrRoles.arrPrivileges = arrPrivileges;
                    }
                    else
                    {
                        ErrString = "arrPrivileges = NULL";
                    }

                    // The key is the role id as Int32. Hashtable.Add throws ArgumentException on a
                    // repeated id, and the catch then returns -1.
                    m_RolesHash.Add(Convert.ToInt32(m_arrRoles.stRoleName.iEntityId), m_arrRoles);

                }

            }
            catch (Exception m_Ex)
            {
                ErrString = m_Ex.ToString() + m_Ex.Message;
                return -1;
            }
            return 0;
        }


        /// <summary>
        /// Rebuilds m_PriviligesHash. GetOtherPrvlgDetails fills the remaining fields of the record
        /// through ref after the name and id are copied.
        /// </summary>
        private int ReadAllPrivileges(out string ErrString)
        {
            ErrString = string.Empty;
            stNameIdInfo[] arrPrivileges = null;

            if (m_PriviligesHash.Count > 0)
            {
                m_PriviligesHash.Clear();
            }

            try
            {
                if (!(m_objServerHandler.GetAllEntitiesbyType(HCM_ENTITY_TYPE.HCM_PRIVILEGE, ref arrPrivileges)))
                {
                    return -1;
                }

                // Unlike the user, role and group reads, an empty privilege list returns -1, so
                // Initialize reports it as an error.
                if (GetCount(arrPrivileges) <= 0)
                {
                    ErrString = "m_arrstPrivileges.Length" + arrPrivileges.Length.ToString();
                    return -1;
                }

                // Declared once; each iteration assigns a new instance, so no two table entries
                // share a record.
                CPrvlgInfo stPrvlgInfo;
                for (int iPrvlgCount = 0; iPrvlgCount < GetCount(arrPrivileges); iPrvlgCount++)
                {
                    stPrvlgInfo = new CPrvlgInfo();
                    stPrvlgInfo.stPrvlgNameID.bstrEntityName = arrPrivileges[iPrvlgCount].bstrEntityName;
                    stPrvlgInfo.stPrvlgNameID.iEntityId = arrPrivileges[iPrvlgCount].iEntityId;

                    //Read the other information of the Privilege
                    if (!(m_objServerHandler.GetOtherPrvlgDetails(arrPrivileges[iPrvlgCount].iEntityId, ref stPrvlgInfo)))
                    {
                        // A failing detail read stops the loop with -1; privileges already added
                        // stay in the table.
                        return -1;
                    }
                    //Add the privilege Information in to Hash Table
                    m_PriviligesHash.Add(stPrvlgInfo.stPrvlgNameID.iEntityId, stPrvlgInfo);




                }

            }
            catch (Exception m_Ex)
            {
                ErrString = m_Ex.ToString() + m_Ex.Message;
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Rebuilds m_GroupsHash in the same way as the role read, keyed by the group id converted
        /// to Int32.
        /// </summary>
        private int ReadGroupInformation(out string ErrString)
        {
            ErrString = string.Empty;
           stNameIdInfo[] arrGroups = null;
           stPrivilegeInfo[] arrPrivileges = null;

            if (m_GroupsHash.Count > 0)
            {
                m_GroupsHash.Clear();
            }

            try
            {
                if (!(m_objServerHandler.GetAllEntitiesbyType(HCM_ENTITY_TYPE.HCM_GROUP, ref arrGroups)))
                {
                    return -1;
                }

                // Zero groups returns 0 with a note and leaves the table empty.
                if (GetCount(arrGroups) <= 0)
                {
                    ErrString = "arrGroups.Length " + arrGroups.Length.ToString();
                    return 0;
                }

                for (int GroupCount = 0; GroupCount < GetCount(arrGroups); GroupCount++)
                {
                    m_arrGroup = new CGroupInfo();
                    m_arrGroup.stGroupName = arrGroups[GroupCount];

                    if (!(m_objServerHandler.GetPrivilegesofEntity(HCM_ENTITY_TYPE.HCM_GROUP, arrGroups[GroupCount].iEntityId, ref arrPrivileges)))
                    {
                        return -1;
                    }
                    if (arrPrivileges != null)
                    {
                        m_arrGroup.arrPrivileges = arrPrivileges;
                    }
                    else
                    {
                        ErrString = "arrPrivileges = NULL";
                    }

                    
                    // Keys are Int32 ids, like the role and user tables; a repeated id throws and
                    // the catch returns -1.
                    m_GroupsHash.Add(Convert.ToInt32(m_arrGroup.stGroupName.iEntityId), m_arrGroup);
                }

            }
            catch (Exception m_Ex)
            {
                ErrString = m_Ex.ToString() + m_Ex.Message;
                return -1;
            }
            return 0;
        }
        #endregion

        #region User Events
 
        /// <summary>
        /// Swaps the button images so the user button looks pressed. When an add or edit is in
        /// progress it shows the warning and leaves the images as they are.
        /// </summary>
        private void m_btnUser_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_blnMainDisp == false)
            {
                MessageBox.Show("You are in the process of adding / editing the record.\r\nPlease finish current operation by clicking on save / cancel button ,before shifting to " + label1.Text);
                return;

            }

            try
            {

                // Images are reloaded from disk on each press. A missing file shows the exception;
                // if the role image loads and the user image does not, only the role button
                // changes.
                m_btnRole.Image = System.Drawing.Image.FromFile(RoleImg);
                m_btnUser.Image = System.Drawing.Image.FromFile(User_ClickImg);

            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Wired in InitializeComponent with no body. The pressed image stays until the role
        /// button's MouseDown swaps it back.
        /// </summary>
        private void m_btnUser_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Also empty; the role button's pressed image stays until the user button is pressed.
        /// </summary>
        private void m_btnRole_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Same rule as the user button. The warning names the screen with m_strRoleName followed
        /// by " Manager." instead of the label text.
        /// </summary>
        private void m_btnRole_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_blnMainDisp == false)
            {
                MessageBox.Show("You are in the process of adding / editing the record.\r\nPlease finish current operation by clicking on save / cancel button ,before shifting to " + m_strRoleName + " Manager.");
                return;
            }



            try
            {

                // Mirror of the user button: the user image goes back to its plain look and the
                // role image to its pressed look.
                m_btnUser.Image = System.Drawing.Image.FromFile(UserImg);
                m_btnRole.Image = System.Drawing.Image.FromFile(Role_ClickImg);
            }
            catch (Exception m_Ex)
            {
                MessageBox.Show(m_Ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #region Utilities
        /// <summary>
        /// Treats a null array as empty. Loops over optional server results use it so they run zero
        /// times instead of throwing.
        /// </summary>
        public int GetCount(stNameIdInfo[] NameID)
        {
            try
            {
                // Length on a null array throws NullReferenceException, and the catch turns that
                // into 0.
                return NameID.Length;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        #endregion

        #region Form Events
        /// <summary>
        /// Closing is always cancelled and the form only hides, so every Close() in this class
        /// (Initialize's error path, refresh, m_Exit_Click) keeps this instance and its child forms
        /// alive for the next Show.
        /// </summary>
        private void UMMainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// The level names are public and are also passed to the child form constructors in
        /// Initialize, so they must be set before Initialize. A blank or whitespace name keeps the
        /// designer label text.
        /// </summary>
        private void UMMainForm_Load(object sender, System.EventArgs e)
        {
            // objAdminPrvlgList is static, so the most recently loaded form's list is the one
            // every instance sees.
            objAdminPrvlgList = m_objServerHandler.m_arrLstPrivileges;

            // Trim is used only for the blank test; the label gets the untrimmed text.
            if (m_strLevel1Name != null && m_strLevel1Name.Trim().Length != 0)
            {
                label1.Text = m_strLevel1Name;
            }
            if (m_strLevel2Name != null && m_strLevel2Name.Trim().Length != 0)
            {
                label2.Text = m_strLevel2Name;
            }
            if (m_strLevel3Name != null && m_strLevel3Name.Trim().Length != 0)
            {
                label4.Text = m_strLevel3Name;
            }
        }

		#endregion 

        /// <summary>
        /// Wired to the privilege label in InitializeComponent; clicking the label does nothing.
        /// </summary>
        private void label4_Click(object sender, System.EventArgs e)
        {

        }



        #region Help Operation

        private void m_btnUser_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            // Marking the event handled stops it from bubbling up to the form's HelpRequested
            // handler.
            hlpevent.Handled = true;
        }
        /// <summary>
        /// Same for the role button, so F1 on either button shows no help. The privilege button has
        /// no such handler, so F1 there reaches the form's help handler.
        /// </summary>
        private void m_btnRole_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            hlpevent.Handled = true;
        }
        /// <summary>
        /// Shows the m_strUMDlgHelp topic if it is set, otherwise the help file's default page, and
        /// nothing when neither is set.
        /// </summary>
        private void UMMainForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            if (m_strUMDlgHelp != null && m_strUMDlgHelp != "")
                Help.ShowHelp(this, m_strHelpFileName, HelpNavigator.Topic , m_strUMDlgHelp);
            else if (m_strHelpFileName != null && m_strHelpFileName != "")
                Help.ShowHelp(this, m_strHelpFileName, HelpNavigator.Topic, null);
        }

        #endregion

        /// <summary>
        /// All four tables are cleared before the reload. The user and role lists are refilled
        /// after the try block even when the catch has run.
        /// </summary>
        private void m_btnRefresh_Click(object sender, System.EventArgs e)
        {
            #region Refered the old code , when we had the read button
            string szErrorString = string.Empty;
            try
            {
                // The wait cursor covers the four reads; it is reset in the catch and again after
                // the list refills.
                Cursor.Current = Cursors.WaitCursor;
                m_RolesHash.Clear();
                m_UsersHash.Clear();
                m_GroupsHash.Clear();
                m_PriviligesHash.Clear();
                
                if (ReadUserInformation(out szErrorString) != UM_SUCCESS)
                {
                    szErrorString += "\nError in Reading the user information";
                }

                if (ReadRoleInformation(out szErrorString) != UM_SUCCESS)
                {
                    szErrorString += "\nError in Reading the Role Information";
                }

                if (ReadAllPrivileges(out szErrorString) != UM_SUCCESS)
                {
                    szErrorString += "\nError in Reading the Privilige Information";
                }

                if (ReadGroupInformation(out szErrorString) != UM_SUCCESS)
                {
                    szErrorString += "\nError in Reading the Group Information";
                }





            }
            catch (Exception m_Ex)
            {
                szErrorString = szErrorString + "\n" + m_Ex.ToString();
                MessageBox.Show(szErrorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor.Current = Cursors.Arrow;
                Close();

            }
            // Runs even after the catch has called Close, because Close only hides this form; the
            // lists are refilled from whatever the tables hold.
            m_dispRoleForm.FillUMRoleList();
            m_dispUserForm.FillUMUserList(out szErrorString);
            Cursor.Current = Cursors.Arrow;
            #endregion

        }

        /// <summary>
        /// Same null-as-zero rule for privilege arrays.
        /// </summary>
        public int GetCount(stPrivilegeInfo[] arrPrivilege)
        {
            // Overload picked by array type: the stNameIdInfo version serves name and id lists,
            // this one serves privilege arrays.
            try
            {
                return arrPrivilege.Length;
            }
            catch (Exception)
            {
                return 0;
            }
        }

    }
}
