using System;
using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.PreCommView.GUI
{
    /// <summary>
    /// Small dialog asking for one line of text, used to name, rename and copy profiles.
    /// OK returns DialogResult.OK with the text in TextValue; Cancel returns DialogResult.Cancel.
    /// </summary>
    public class TextInputForm : Form
    {
        #region Private Members

        private Label lblCaption;
        private TextBox txtValue;
        private Button btnOK;
        private Button btnCancel;

        #endregion

        #region SetGetProperty

        /// <summary>
        /// Caption shown above the text box
        /// </summary>
        public string LabelCaption
        {
            get { return lblCaption.Text; }
            set { lblCaption.Text = value; }
        }

        /// <summary>
        /// Text in the text box, prefilled by the caller and read back after OK
        /// </summary>
        public string TextValue
        {
            get { return txtValue.Text; }
            set { txtValue.Text = value; }
        }

        /// <summary>
        /// Maximum number of characters the text box accepts
        /// </summary>
        public int TextMaxLength
        {
            get { return txtValue.MaxLength; }
            set { txtValue.MaxLength = value; }
        }

        #endregion

        #region Constructor

        public TextInputForm()
        {
            InitializeComponent();
        }

        #endregion

        private void InitializeComponent()
        {
            this.lblCaption = new Label();
            this.txtValue = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lblCaption.AutoSize = true;
            this.lblCaption.Location = new Point(12, 12);
            this.lblCaption.Name = "lblCaption";

            this.txtValue.Location = new Point(12, 32);
            this.txtValue.Size = new Size(300, 20);
            this.txtValue.Name = "txtValue";

            this.btnOK.Location = new Point(156, 64);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = DialogResult.OK;

            this.btnCancel.Location = new Point(237, 64);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 99);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "TextInputForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
