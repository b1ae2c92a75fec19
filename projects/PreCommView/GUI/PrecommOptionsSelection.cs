/*
 * Turns the user's installation mode choice into the shared ToolGlobals setting and then hands
 * control to the main container. btnNext_Click maps the checked radio button to an
 * InstallationMode, stores it, calls the delegate if one is set and closes this form. Because the
 * mode is stored before the delegate runs, anything the delegate starts can already read it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ToolFramework;

namespace Honeywell.WirelessTool.PreCommView.GUI
{
    /// <summary>
    /// First screen of pre-commissioning: the user picks the installation mode (new,
    /// continuation or advanced) and presses Next. The mode goes to
    /// ToolGlobals.enumInstallationModeSelected, which the profile and node panels and the
    /// start-up scan of MainContainer read; the MainContainer is then opened through the
    /// delegate the plug-in gives, and this form closes. Next without a mode only asks for one.
    /// </summary>
    public class PrecommOptionsSelection : CustomWindow
    {
        #region Private Members

        private IProjectMgr m_objIProjectMgr = null;
        private IMainFrame m_objIMainFrame = null;

        /// <summary>
        /// Opens the MainContainer; set by the plug-in before the form is shown
        /// </summary>
        public DelegateInitiateAndDisplayMainContainer m_dlgDelegateInitiateAndDisplayMainContainer;

        private Label lblHeader;
        private GroupBox grpInstallationMode;
        private RadioButton rbNewInstallation;
        private RadioButton rbContinuationInstallation;
        private RadioButton rbAdvanceInstallation;
        private Button btnNext;

        #endregion

        #region Constructor

        public PrecommOptionsSelection(IProjectMgr objIProjectMgr, IMainFrame objIMainFrame)
        {
            m_objIProjectMgr = objIProjectMgr;
            m_objIMainFrame = objIMainFrame;
            InitializeComponent();
        }

        #endregion

        #region Control Method

        private void btnNext_Click(object sender, EventArgs e)
        {
            // The three buttons share one group box, so at most one is checked; none is checked
            // when the form opens, so pressing Next straight away leads to the warning.
            if (rbNewInstallation.Checked)
                ToolGlobals.enumInstallationModeSelected = InstallationMode.BASIC_NEW;
            else if (rbContinuationInstallation.Checked)
                ToolGlobals.enumInstallationModeSelected = InstallationMode.BASIC_CONTINUATION;
            else if (rbAdvanceInstallation.Checked)
                ToolGlobals.enumInstallationModeSelected = InstallationMode.ADVANCED;
            else
            {
                ToolGlobals.DisplayMessageToUser(PopupMessages.SELECT_MODE_THEN_TRY, ToolGlobals.DisplayMessageType.WARNING);
                return;
            }

            // With no delegate set, the form still closes and nothing else opens.
            if (m_dlgDelegateInitiateAndDisplayMainContainer != null)
            {
                m_dlgDelegateInitiateAndDisplayMainContainer();
            }
            // Runs only after the delegate has returned.
            this.Close();
        }

        #endregion

        private void InitializeComponent()
        {
            this.lblHeader = new Label();
            this.grpInstallationMode = new GroupBox();
            this.rbNewInstallation = new RadioButton();
            this.rbContinuationInstallation = new RadioButton();
            this.rbAdvanceInstallation = new RadioButton();
            this.btnNext = new Button();
            this.grpInstallationMode.SuspendLayout();
            this.SuspendLayout();

            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new Font(this.Font.FontFamily, 14F, FontStyle.Bold);
            this.lblHeader.Location = new Point(30, 25);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Text = ControlStrings.SELECT_INSTALLATION_MODE_HEADER;

            this.rbNewInstallation.AutoSize = true;
            this.rbNewInstallation.Location = new Point(20, 30);
            this.rbNewInstallation.Name = "rbNewInstallation";
            this.rbNewInstallation.Text = ControlStrings.NEW_INSTALLATION;

            this.rbContinuationInstallation.AutoSize = true;
            this.rbContinuationInstallation.Location = new Point(20, 60);
            this.rbContinuationInstallation.Name = "rbContinuationInstallation";
            this.rbContinuationInstallation.Text = ControlStrings.CONTINUATION_INSTALLATION;

            this.rbAdvanceInstallation.AutoSize = true;
            this.rbAdvanceInstallation.Location = new Point(20, 90);
            this.rbAdvanceInstallation.Name = "rbAdvanceInstallation";
            this.rbAdvanceInstallation.Text = ControlStrings.ADVANCE_INSTALLATION;

            this.grpInstallationMode.Controls.Add(this.rbNewInstallation);
            this.grpInstallationMode.Controls.Add(this.rbContinuationInstallation);
            this.grpInstallationMode.Controls.Add(this.rbAdvanceInstallation);
            this.grpInstallationMode.Location = new Point(30, 70);
            this.grpInstallationMode.Size = new Size(320, 130);
            this.grpInstallationMode.Name = "grpInstallationMode";
            this.grpInstallationMode.Text = ControlStrings.SELECT_INSTALLATION_MODE;

            this.btnNext.Location = new Point(275, 215);
            this.btnNext.Size = new Size(75, 23);
            this.btnNext.Name = "btnNext";
            this.btnNext.Text = ControlStrings.NEXT;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);

            this.AcceptButton = this.btnNext;
            this.ClientSize = new Size(600, 400);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.grpInstallationMode);
            this.Controls.Add(this.btnNext);
            this.Name = "PrecommOptionsSelection";
            this.Text = ControlStrings.MESHWIRELESSTOOL;
            this.grpInstallationMode.ResumeLayout(false);
            this.grpInstallationMode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
