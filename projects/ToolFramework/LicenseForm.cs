/*
 * Lays out the licence dialog as three stacked groups, each with a path box and its button, plus
 * Close. The controls are public so the owner can enable, wire and read them. The only behaviour
 * inside is keeping Install enabled while the certificate path has non-blank text. Initialize
 * reports whether a licence component was given, and Uninitialize drops it.
 */
using System;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// The licence dialog over the licence component: host ID (machine information file), licence
    /// certificate install, and termination. LicenseMgr enables the group it needs, wires the
    /// button and reads the paths.
    /// </summary>
    public class LicenseForm : Form, ILocalizable
    {
        public System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.TextBox m_txtMachineInfoPath;
        public System.Windows.Forms.TextBox m_txtLicensePath;
        public System.Windows.Forms.TextBox m_txtTerminationPath;
        public System.Windows.Forms.Button m_btnGenerate;
        public System.Windows.Forms.Button m_btnInstall;
        public System.Windows.Forms.Button m_btnTerminate;
        public System.Windows.Forms.CheckBox m_objChkBoxHIDFileExistance;
        private System.Windows.Forms.Button m_btnClose;

        /// <summary>
        /// Given to the constructor. Once Uninitialize clears it, a further Initialize returns
        /// false.
        /// </summary>
        private LICENSECOMPONENTLib.LicenseManagerClass m_objLicenseMgr;
        private IToolInfrastructure m_objIToolInfrastructure;
        private System.Globalization.CultureInfo m_objCultureInfo;
        private System.Resources.ResourceManager m_objRM;

        public LicenseForm(LICENSECOMPONENTLib.LicenseManagerClass objLicenseMgr)
        {
            m_objLicenseMgr = objLicenseMgr;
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
        /// Ready when the licence component is there. Install waits for a certificate path.
        /// </summary>
        public bool Initialize()
        {
            // Buttons start enabled and TextChanged fires only on a change, so without this
            // Install would stay enabled over an empty path until the text is edited. Text of only
            // blanks counts as empty.
            m_btnInstall.Enabled = m_txtLicensePath.Text.Trim().Length > 0;
            return m_objLicenseMgr != null;
        }

        public bool Uninitialize()
        {
            m_objLicenseMgr = null;
            m_objIToolInfrastructure = null;
            return true;
        }

        /// <summary>
        /// Puts the label at the group's left, 4 px lower than the box so their text lines up, and
        /// the box at x 168. Returns the box for the caller to keep.
        /// </summary>
        private static TextBox PathBox(GroupBox objGroup, string strLabel, int iTop)
        {
            Label objLabel = new Label();
            objLabel.Location = new System.Drawing.Point(12, iTop + 4);
            objLabel.Size = new System.Drawing.Size(150, 16);
            objLabel.Text = strLabel;
            TextBox objText = new TextBox();
            objText.Location = new System.Drawing.Point(168, iTop);
            objText.Size = new System.Drawing.Size(260, 20);
            objGroup.Controls.Add(objLabel);
            objGroup.Controls.Add(objText);
            return objText;
        }

        private static Button GroupButton(GroupBox objGroup, string strText, int iTop)
        {
            Button objButton = new Button();
            // x 436 is 8 px right of the path box, which ends at 168 + 260 = 428.
            objButton.Location = new System.Drawing.Point(436, iTop);
            objButton.Size = new System.Drawing.Size(80, 23);
            objButton.Text = strText;
            objGroup.Controls.Add(objButton);
            return objButton;
        }

        /// <summary>
        /// Groups sit at y 12, 104 and 168, each 8 px below the one above (12 + 84 = 96). Close is
        /// the CancelButton with DialogResult Cancel, so Escape or Close ends ShowDialog with
        /// Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.groupBox3 = new GroupBox();
            this.SuspendLayout();
            this.groupBox1.Text = "Host ID";
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Size = new System.Drawing.Size(528, 84);
            this.m_txtMachineInfoPath = PathBox(this.groupBox1, "Machine information file", 22);
            this.m_btnGenerate = GroupButton(this.groupBox1, "Generate", 20);
            this.m_objChkBoxHIDFileExistance = new CheckBox();
            this.m_objChkBoxHIDFileExistance.Location = new System.Drawing.Point(168, 52);
            this.m_objChkBoxHIDFileExistance.Size = new System.Drawing.Size(300, 20);
            this.m_objChkBoxHIDFileExistance.Text = "The host ID file exists already";
            this.groupBox1.Controls.Add(this.m_objChkBoxHIDFileExistance);
            this.groupBox2.Text = "Install Licence";
            this.groupBox2.Location = new System.Drawing.Point(12, 104);
            this.groupBox2.Size = new System.Drawing.Size(528, 56);
            this.m_txtLicensePath = PathBox(this.groupBox2, "Licence certificate", 22);
            this.m_btnInstall = GroupButton(this.groupBox2, "Install", 20);
            this.m_txtLicensePath.TextChanged += delegate { m_btnInstall.Enabled = m_txtLicensePath.Text.Trim().Length > 0; };
            this.groupBox3.Text = "Terminate Licence";
            this.groupBox3.Location = new System.Drawing.Point(12, 168);
            this.groupBox3.Size = new System.Drawing.Size(528, 56);
            this.m_txtTerminationPath = PathBox(this.groupBox3, "Termination file", 22);
            this.m_btnTerminate = GroupButton(this.groupBox3, "Terminate", 20);
            this.m_btnClose = new Button();
            this.m_btnClose.DialogResult = DialogResult.Cancel;
            this.m_btnClose.Location = new System.Drawing.Point(460, 236);
            this.m_btnClose.Size = new System.Drawing.Size(80, 23);
            this.m_btnClose.Text = "Close";
            this.CancelButton = this.m_btnClose;
            this.ClientSize = new System.Drawing.Size(552, 272);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.m_btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Licence Management";
            this.ResumeLayout(false);
        }
    }
}
