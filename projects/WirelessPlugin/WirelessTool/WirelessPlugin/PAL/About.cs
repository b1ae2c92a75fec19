/*
 * Builds the About dialog in code: bold name and version labels read from ToolGlobals at
 * construction, and an OK button that is also the accept button, so Enter closes it too.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Help > About: the tool's name and version.
    /// </summary>
    public class About : Diagnostics.PAL.ToolDialogForm
    {
        public About() : base("About " + ToolGlobals.ToolName, 330, 120)
        {
            Label labelName = new Label { Text = ToolGlobals.ToolName, Font = new Font(Font.FontFamily, 12f, FontStyle.Bold), Location = new Point(16, 16), Size = new Size(300, 24) };
            Label labelVersion = new Label { Text = "Version " + ToolGlobals.ToolsDisplayVersion, Location = new Point(16, 48), Size = new Size(300, 20) };
            // Setting DialogResult lets a click close a modal showing without a handler.
            Button buttonOK = new Button { Text = "OK", Location = new Point(240, 84), Size = new Size(75, 24), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { labelName, labelVersion, buttonOK });
            AcceptButton = buttonOK;
        }
    }
}
