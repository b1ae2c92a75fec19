/*
 * A modal "save changes" prompt whose caller fills the list and reads the checked entries back.
 * The expected order is connect and Localize, then Initialize to set the title and texts, then
 * LoadListBox before showing. After it closes, DialogResult gives Yes, No or Cancel, and
 * GetSelectedItems returns the projects still checked.
 */
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// "Save changes?" dialog listing the projects with unsaved changes: Yes saves the checked
    /// ones (GetSelectedItems), No discards, Cancel stops the operation.
    /// </summary>
    public class SaveDialog : Form
    {
        public string strOperationDone;
        private IConfigMgr m_objIConfigMgr;
        private ResourceManager m_objRM;
        private readonly Label m_objMessage = new Label();
        private readonly CheckedListBox m_objList = new CheckedListBox();
        private readonly Button m_objYes = new Button();
        private readonly Button m_objNo = new Button();
        private readonly Button m_objCancel = new Button();

        public SaveDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 240);
            m_objMessage.SetBounds(10, 10, 340, 20);
            m_objList.SetBounds(10, 35, 340, 160);
            // Each click toggles the check at once, instead of selecting first and checking on a
            // second click.
            m_objList.CheckOnClick = true;
            m_objYes.SetBounds(110, 205, 75, 25);
            m_objYes.DialogResult = DialogResult.Yes;
            m_objNo.SetBounds(190, 205, 75, 25);
            m_objNo.DialogResult = DialogResult.No;
            m_objCancel.SetBounds(275, 205, 75, 25);
            m_objCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { m_objMessage, m_objList, m_objYes, m_objNo, m_objCancel });
            // Esc and closing the window give Cancel. No AcceptButton is set, so Enter answers
            // only through whichever button has focus.
            CancelButton = m_objCancel;
        }

        public void connect(IConfigMgr objIConfigMgr)
        {
            m_objIConfigMgr = objIConfigMgr;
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
            if (m_objIConfigMgr != null)
            {
                Text = m_objIConfigMgr.GetToolName();
            }
            if (m_objRM != null)
            {
                m_objMessage.Text = m_objRM.GetString("SAVE_CHANGES");
                m_objYes.Text = m_objRM.GetString("YES");
                m_objNo.Text = m_objRM.GetString("NO");
                m_objCancel.Text = m_objRM.GetString("CANCEL");
            }
        }

        public void LoadListBox(ArrayList lstProject)
        {
            // Clearing first lets the dialog be reloaded without duplicate entries. Every project
            // starts checked, so Yes with no changes saves them all.
            m_objList.Items.Clear();
            foreach (object objProject in lstProject)
            {
                m_objList.Items.Add(objProject, true);
            }
        }

        public ArrayList GetSelectedItems()
        {
            ArrayList arrSelected = new ArrayList();
            // Copied into a new ArrayList detached from the control's collection. Order follows
            // the list, and the result is empty when nothing is checked.
            foreach (object objProject in m_objList.CheckedItems)
            {
                arrSelected.Add(objProject);
            }
            return arrSelected;
        }
    }
}
