/*
 * Drives the start-up screens as four docked panels in one window, of which ChangeScreen keeps
 * exactly one visible: a welcome panel, a create-or-open panel, a create form, and the
 * ViewsSelection control with the open jobsite's properties. Creating and opening are handed to
 * delegates supplied by the caller, and only when one reports true does the window move on to the
 * properties screen. Leaving for the communicator is likewise a delegate call. ViewsSelection
 * holds a back-reference to this window so its Close Jobsite button can return to the
 * create-or-open panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using ToolFramework;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// The start screen shown until a jobsite is open: start, create or open a jobsite, then the
    /// jobsite's properties (edit, close) before the communicator is shown. The jobsite work is
    /// done by the delegates the plug-in passes in.
    /// </summary>
    public class BaseFormTillDatabaseOp : CustomWindow
    {
        /// <summary>
        /// Public so the owner can reach the properties control; it is created in the constructor
        /// after the three panels and before the first ChangeScreen call.
        /// </summary>
        public ViewsSelection userctrlViewsSelection;

        /// <summary>
        /// The click handlers call these delegates directly, so they must be non-null.
        /// </summary>
        private readonly WirelessPlugin.CreateProjectDelegate dlgCreateProject;
        private readonly WirelessPlugin.OpenProjectDelegate dlgOpenProject;
        private readonly WirelessPlugin.deltypeInitializeScanFormAfterDatabaseOpForm dlgInitializeScanForm;
        private Panel panelStart;
        private Panel panelCreateOrOpen;
        private Panel panelCreate;
        private TextBox textBoxJobsiteName;
        private TextBox textBoxJobsiteLocation;

        public BaseFormTillDatabaseOp(WirelessPlugin.CreateProjectDelegate dlgCreate, WirelessPlugin.OpenProjectDelegate dlgOpen,
            WirelessPlugin.deltypeInitializeScanFormAfterDatabaseOpForm dlgInitialize)
        {
            dlgCreateProject = dlgCreate;
            dlgOpenProject = dlgOpen;
            dlgInitializeScanForm = dlgInitialize;

            panelStart = new Panel { Dock = DockStyle.Fill };
            Label labelWelcome = new Label { Text = "Welcome to " + ToolGlobals.ToolName, Font = new Font(Font.FontFamily, 14f, FontStyle.Bold), Location = new Point(40, 40), Size = new Size(500, 30) };
            Button buttonStart = new Button { Text = "Start Using", Name = "buttonStart", Location = new Point(40, 90), Size = new Size(160, 32) };
            buttonStart.Click += delegate { ChangeScreen(InitialScreenType.CREATE_OR_OPEN_JOBSITE); };
            panelStart.Controls.AddRange(new Control[] { labelWelcome, buttonStart });

            panelCreateOrOpen = new Panel { Dock = DockStyle.Fill };
            Button buttonCreate = new Button { Text = "Create Jobsite", Name = "buttonCreate", Location = new Point(40, 60), Size = new Size(160, 32) };
            Button buttonOpen = new Button { Text = "Open Jobsite", Name = "buttonOpen", Location = new Point(220, 60), Size = new Size(160, 32) };
            // Create only reveals the form; the jobsite is created when Create is pressed on that
            // form.
            buttonCreate.Click += delegate { ChangeScreen(InitialScreenType.CREATE_JOBSITE); };
            buttonOpen.Click += new EventHandler(buttonOpen_Click);
            panelCreateOrOpen.Controls.AddRange(new Control[] { buttonCreate, buttonOpen });

            panelCreate = new Panel { Dock = DockStyle.Fill };
            Label labelName = new Label { Text = "Jobsite name:", Location = new Point(40, 40), Size = new Size(110, 20) };
            textBoxJobsiteName = new TextBox { Name = "textBoxJobsiteName", Location = new Point(160, 38), Size = new Size(260, 20) };
            Label labelLocation = new Label { Text = "Site location:", Location = new Point(40, 70), Size = new Size(110, 20) };
            textBoxJobsiteLocation = new TextBox { Name = "textBoxJobsiteLocation", Location = new Point(160, 68), Size = new Size(260, 20) };
            Button buttonCreateNow = new Button { Text = "Create", Name = "buttonCreateNow", Location = new Point(160, 104), Size = new Size(120, 30) };
            Button buttonBack = new Button { Text = "Back", Location = new Point(300, 104), Size = new Size(120, 30) };
            buttonCreateNow.Click += new EventHandler(buttonCreateNow_Click);
            // Back does not clear the text boxes, so typed values are still there on a later
            // return to the form.
            buttonBack.Click += delegate { ChangeScreen(InitialScreenType.CREATE_OR_OPEN_JOBSITE); };
            panelCreate.Controls.AddRange(new Control[] { labelName, textBoxJobsiteName, labelLocation, textBoxJobsiteLocation, buttonCreateNow, buttonBack });

            userctrlViewsSelection = new ViewsSelection(this) { Dock = DockStyle.Fill };

            Controls.AddRange(new Control[] { panelStart, panelCreateOrOpen, panelCreate, userctrlViewsSelection });
            Text = ToolGlobals.ToolName;
            // Must come after userctrlViewsSelection is created, since ChangeScreen sets its
            // Visible property; the window opens on the welcome panel.
            ChangeScreen(InitialScreenType.START_USING);
        }

        /// <summary>
        /// Shows one of the start screens.
        /// </summary>
        public void ChangeScreen(InitialScreenType enumScreen)
        {
            // Every panel's visibility is recomputed from the same enum value, so a value other
            // than these four hides all of them.
            panelStart.Visible = enumScreen == InitialScreenType.START_USING;
            panelCreateOrOpen.Visible = enumScreen == InitialScreenType.CREATE_OR_OPEN_JOBSITE;
            panelCreate.Visible = enumScreen == InitialScreenType.CREATE_JOBSITE;
            userctrlViewsSelection.Visible = enumScreen == InitialScreenType.VIEW_SELECTION_FOREGROUND;
            // The properties are reloaded each time this screen is shown, so the boxes hold
            // whatever ToolGlobals contains at the moment of switching.
            if (userctrlViewsSelection.Visible)
            {
                userctrlViewsSelection.ShowProjectProperties();
            }
        }

        private void buttonCreateNow_Click(object sender, EventArgs e)
        {
            // Only the name is required: a name of spaces is empty after Trim and stops here with
            // a message, while the location may be blank.
            string strName = textBoxJobsiteName.Text.Trim();
            if (strName.Length == 0)
            {
                MessageBox.Show("Enter a jobsite name.", "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The third argument is null; on a false result the form stays as it is with the typed
            // values kept, so the user can correct them and retry.
            if (dlgCreateProject(strName, textBoxJobsiteLocation.Text.Trim(), null))
            {
                ChangeScreen(InitialScreenType.VIEW_SELECTION_FOREGROUND);
            }
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            // Null is passed to the open delegate; on false the create-or-open panel stays
            // visible.
            if (dlgOpenProject(null))
            {
                ChangeScreen(InitialScreenType.VIEW_SELECTION_FOREGROUND);
            }
        }

        /// <summary>
        /// Leaves the start screens for the communicator.
        /// </summary>
        public void ContinueToCommunicator()
        {
            dlgInitializeScanForm();
        }
    }

    /// <summary>
    /// The open jobsite's properties on the start screen: its name and site location can be
    /// edited, the jobsite closed, or the communicator opened.
    /// </summary>
    public class ViewsSelection : UserControl
    {
        /// <summary>
        /// The start window, used to switch panels after a close and to continue to the
        /// communicator.
        /// </summary>
        private readonly BaseFormTillDatabaseOp objOwner;
        private TextBox textBoxName;
        private TextBox textBoxLocation;

        public ViewsSelection(BaseFormTillDatabaseOp owner)
        {
            objOwner = owner;
            Label labelName = new Label { Text = "Jobsite:", Location = new Point(40, 40), Size = new Size(110, 20) };
            textBoxName = new TextBox { Name = "textBoxName", Location = new Point(160, 38), Size = new Size(260, 20) };
            Label labelLocation = new Label { Text = "Site location:", Location = new Point(40, 70), Size = new Size(110, 20) };
            textBoxLocation = new TextBox { Name = "textBoxLocation", Location = new Point(160, 68), Size = new Size(260, 20) };
            Button buttonSave = new Button { Text = "Save Changes", Name = "buttonSave", Location = new Point(160, 104), Size = new Size(120, 30) };
            Button buttonClose = new Button { Text = "Close Jobsite", Name = "buttonClose", Location = new Point(300, 104), Size = new Size(120, 30) };
            Button buttonContinue = new Button { Text = "Communicator", Name = "buttonContinue", Location = new Point(160, 146), Size = new Size(260, 32) };
            buttonSave.Click += new EventHandler(buttonSave_Click);
            buttonClose.Click += new EventHandler(buttonClose_Click);
            buttonContinue.Click += delegate { objOwner.ContinueToCommunicator(); };
            Controls.AddRange(new Control[] { labelName, textBoxName, labelLocation, textBoxLocation, buttonSave, buttonClose, buttonContinue });
        }

        /// <summary>
        /// Reads the name and location from ToolGlobals rather than from a stored copy, so calling
        /// it again after a change shows the new values.
        /// </summary>
        public void ShowProjectProperties()
        {
            textBoxName.Text = ToolGlobals.strFileName;
            textBoxLocation.Text = ToolGlobals.strLocation;
        }

        public void ClearProjectProperties()
        {
            textBoxName.Text = string.Empty;
            textBoxLocation.Text = string.Empty;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Both values are trimmed before EditProject; the boxes are then refilled from
            // ToolGlobals, so they end up showing the stored values rather than the typed ones
            // whenever the two differ.
            WirelessPlugin.EditProject(textBoxName.Text.Trim(), textBoxLocation.Text.Trim());
            ShowProjectProperties();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Only a true result from CloseProject goes back to the create-or-open panel; the text
            // boxes are not cleared here.
            if (WirelessPlugin.CloseProject())
            {
                objOwner.ChangeScreen(InitialScreenType.CREATE_OR_OPEN_JOBSITE);
            }
        }
    }
}
