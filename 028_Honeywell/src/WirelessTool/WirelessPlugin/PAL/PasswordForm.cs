using System;
using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Asks for a gateway password. The prompt comes from lableText; the text entered is left in
    /// strFactoryPWText, and ScanForm.bIsPasswordCancelled tells whether the user cancelled.
    /// </summary>
    public class PasswordForm : Form
    {
        public static string lableText = "Enter the gateway password:";
        public static string strFactoryPWText = string.Empty;

        private Label labelPrompt;
        private TextBox textBoxPassword;
        private Button buttonOK;
        private Button buttonCancel;

        public PasswordForm()
        {
            labelPrompt = new Label { Text = lableText, Location = new Point(12, 12), Size = new Size(300, 20) };
            textBoxPassword = new TextBox { Location = new Point(12, 36), Size = new Size(300, 20), UseSystemPasswordChar = true, MaxLength = 16 };
            buttonOK = new Button { Text = "OK", Location = new Point(156, 68), Size = new Size(75, 24), DialogResult = DialogResult.OK };
            buttonCancel = new Button { Text = "Cancel", Location = new Point(237, 68), Size = new Size(75, 24), DialogResult = DialogResult.Cancel };
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            Controls.AddRange(new Control[] { labelPrompt, textBoxPassword, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "SWIFT Tools";
            ClientSize = new Size(324, 104);
            ScanForm.bIsPasswordCancelled = true;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            strFactoryPWText = textBoxPassword.Text;
            ScanForm.bIsPasswordCancelled = false;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            ScanForm.bIsPasswordCancelled = true;
            Close();
        }
    }
}
