/*
 * A small modal chooser between two radio options whose labels come from resources. Localize must
 * pass the resource manager before Initialize sets the labels. On OK, the text of the checked
 * option is copied into m_strStringOption, so callers compare it against those localized texts.
 */
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// Asks what to print: the selected entity or the whole project; m_strStringOption holds the
    /// chosen option's text once the user presses OK.
    /// </summary>
    public class PrintOption : Form
    {
        public string m_strStringOption;
        private ResourceManager m_objRM;
        private readonly RadioButton m_objSelected = new RadioButton();
        private readonly RadioButton m_objAll = new RadioButton();
        private readonly Button m_objOK = new Button();
        private readonly Button m_objCancel = new Button();

        public PrintOption(string strIcon, string strTitle)
        {
            Text = strTitle;
            // The icon is loaded only when the path names an existing file; otherwise the form
            // keeps its default icon.
            if (strIcon != null && File.Exists(strIcon))
            {
                Icon = new Icon(strIcon);
            }
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 120);
            m_objSelected.SetBounds(10, 10, 240, 20);
            // The first option starts checked, and radio buttons in one container exclude each
            // other, so exactly one is checked when OK is pressed.
            m_objSelected.Checked = true;
            m_objAll.SetBounds(10, 35, 240, 20);
            m_objOK.SetBounds(90, 85, 75, 25);
            m_objOK.Text = "OK";
            m_objOK.DialogResult = DialogResult.OK;
            // Runs on an OK click before the dialog closes, and Enter reaches it through
            // AcceptButton. Cancel leaves the field unchanged.
            m_objOK.Click += delegate { m_strStringOption = m_objSelected.Checked ? m_objSelected.Text : m_objAll.Text; };
            m_objCancel.SetBounds(175, 85, 75, 25);
            m_objCancel.Text = "Cancel";
            m_objCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { m_objSelected, m_objAll, m_objOK, m_objCancel });
            AcceptButton = m_objOK;
            CancelButton = m_objCancel;
        }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            if (objCultureInfo != null && objRM != null)
            {
                m_objRM = objRM;
            }
        }

        public void Initialize()
        {
            if (m_objRM != null)
            {
                m_objSelected.Text = m_objRM.GetString("PRINT_SELECTED");
                m_objAll.Text = m_objRM.GetString("PRINT_ALL");
            }
        }
    }
}
