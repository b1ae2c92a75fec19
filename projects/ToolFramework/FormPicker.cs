/*
 * A modal one-choice picker. Initialize loads the items and preselects the current value. OK's
 * Click copies the selection into ReturnValue before its DialogResult closes the form, while
 * Cancel closes it without touching ReturnValue, so the value reflects the user's choice only
 * after ShowDialog returns OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// Dialog that picks one value of a list property; m_Title names the property, ReturnValue is
    /// the chosen ListValue once the user presses OK.
    /// </summary>
    public class FormPicker : Form
    {
        public Label m_Title = new Label();
        private readonly ListBox m_objList = new ListBox();
        private readonly Button m_objOK = new Button();
        private readonly Button m_objCancel = new Button();
        /// <summary>
        /// Starts as an empty ListValue and is not reset by Initialize. OK with nothing selected
        /// therefore returns the previous choice or this empty value, never null.
        /// </summary>
        private ListValue m_objReturnValue = new ListValue();

        public FormPicker()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 260);
            m_Title.SetBounds(10, 10, 280, 20);
            m_objList.SetBounds(10, 35, 280, 180);
            m_objOK.SetBounds(130, 225, 75, 25);
            m_objOK.Text = "OK";
            m_objOK.DialogResult = DialogResult.OK;
            m_objOK.Click += delegate
            {
                if (m_objList.SelectedItem != null)
                {
                    m_objReturnValue = (ListValue)m_objList.SelectedItem;
                }
            };
            m_objCancel.SetBounds(215, 225, 75, 25);
            m_objCancel.Text = "Cancel";
            m_objCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { m_Title, m_objList, m_objOK, m_objCancel });
            // Enter clicks OK, which also runs its Click handler, and Escape clicks Cancel.
            AcceptButton = m_objOK;
            CancelButton = m_objCancel;
        }

        public ListValue ReturnValue
        {
            get { return m_objReturnValue; }
        }

        public void Initialize(ListValueCollection objListValueCollection, ListValue objListValue)
        {
            m_objList.Items.Clear();
            for (int i = 0; i < objListValueCollection.Count; i++)
            {
                m_objList.Items.Add(objListValueCollection[i]);
            }
            if (objListValue != null)
            {
                // Selection uses the list's equality lookup, so a value not among the items leaves
                // nothing selected.
                m_objList.SelectedItem = objListValue;
            }
        }
    }
}
