using System;
using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Asks for a gateway password. The prompt comes from lableText; the text entered is left in
    /// strFactoryPWText, and ScanForm.bIsPasswordCancelled tells whether the user cancelled.
    /// </summary>
    public class PasswordForm : Diagnostics.PAL.ToolDialogForm
    {
        public static string lableText = "Enter the gateway password:";
        public static string strFactoryPWText = string.Empty;

        private TextBox textBoxPassword;

        public PasswordForm() : base("SWIFT Tools", 324, 104)
        {
            Label labelPrompt = new Label { Text = lableText, Location = new Point(12, 12), Size = new Size(300, 20) };
            textBoxPassword = new TextBox { Location = new Point(12, 36), Size = new Size(300, 20), UseSystemPasswordChar = true, MaxLength = 16 };
            Controls.AddRange(new Control[] { labelPrompt, textBoxPassword });
            AcceptButton = AddButtons("OK", "Cancel", new EventHandler(buttonOK_Click));
            // Cancel, Esc and the close box leave the dialog cancelled; only OK clears this.
            ScanForm.bIsPasswordCancelled = true;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            strFactoryPWText = textBoxPassword.Text;
            ScanForm.bIsPasswordCancelled = false;
            CloseConfirmed();
        }
    }
}
