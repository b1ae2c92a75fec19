/*
 * Builds a fixed-size modal text editor whose OK and Cancel buttons close it with the matching
 * dialog result. Callers set m_Title, call Initialize with the current text, show the dialog, then
 * read ReturnValue.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// Dialog that edits one text value; m_Title names what is edited, ReturnValue holds the text
    /// once the user presses OK.
    /// </summary>
    public class frmText : Form
    {
        public Label m_Title = new Label();
        private readonly TextBox m_objText = new TextBox();
        private readonly Button m_objOK = new Button();
        private readonly Button m_objCancel = new Button();

        public frmText()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 110);
            m_Title.SetBounds(10, 10, 340, 20);
            m_objText.SetBounds(10, 35, 340, 20);
            m_objOK.SetBounds(190, 75, 75, 25);
            m_objOK.Text = "OK";
            // Setting DialogResult on the button closes a dialog shown with ShowDialog and reports
            // OK to the caller, with no click handler needed.
            m_objOK.DialogResult = DialogResult.OK;
            m_objCancel.SetBounds(275, 75, 75, 25);
            m_objCancel.Text = "Cancel";
            m_objCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { m_Title, m_objText, m_objOK, m_objCancel });
            // Enter triggers OK and Escape triggers Cancel.
            AcceptButton = m_objOK;
            CancelButton = m_objCancel;
        }

        public string ReturnValue
        {
            // Reads the text box live, so it returns the edited text even after Cancel; callers
            // must check the dialog result first.
            get { return m_objText.Text; }
        }

        public void Initialize(string strOldValue)
        {
            m_objText.Text = strOldValue;
        }
    }
}
