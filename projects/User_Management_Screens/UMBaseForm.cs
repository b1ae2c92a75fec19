/*
 * A borderless base form, hidden from the taskbar, that derived manager screens fill in. It lays
 * out a shared group box, a panel of View/Add New/Edit/Delete buttons and Save/Cancel buttons, all
 * as public fields, so subclasses can retitle, hide or wire them after this constructor runs. Save
 * is the AcceptButton, and Cancel is the CancelButton with DialogResult.Cancel. F1 help is
 * resolved through the MDI parent, which must be a UMMainForm.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace User_Management_Screens
{
	public class UMBaseForm : System.Windows.Forms.Form
	{
		
		// private members.
		private UMMainForm m_parentForm			= null;
		
		/// <summary>
		/// These are public so derived forms can change text, visibility and Click handlers after
		/// the base InitializeComponent has created them.
		/// </summary>
		public System.Windows.Forms.Button m_btnSave;
		public System.Windows.Forms.Button m_btnClose;
		public  System.Windows.Forms.GroupBox m_gpDispRole;

		public System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.Button m_btnView;
		public System.Windows.Forms.Button m_btnNew;
		public System.Windows.Forms.Button m_btnEdit;
		public System.Windows.Forms.Button m_btnDelete;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UMBaseForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }				
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_btnSave = new System.Windows.Forms.Button();
			this.m_btnClose = new System.Windows.Forms.Button();
			this.m_gpDispRole = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_btnNew = new System.Windows.Forms.Button();
			this.m_btnEdit = new System.Windows.Forms.Button();
			this.m_btnDelete = new System.Windows.Forms.Button();
			this.m_btnView = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			
			// 
			// m_btnSave
			// 
			this.m_btnSave.Location = new System.Drawing.Point(409, 360);
			this.m_btnSave.Name = "m_btnSave";
			this.m_btnSave.Size = new System.Drawing.Size(88, 24);
			this.m_btnSave.TabIndex = 3;
			this.m_btnSave.Text = "Save";
			// 
			// m_btnClose
			// 
			this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnClose.Location = new System.Drawing.Point(499, 360);
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.Size = new System.Drawing.Size(88, 24);
			this.m_btnClose.TabIndex = 4;
			this.m_btnClose.Text = "Cancel";
			// 
			// m_gpDispRole
			// 
			this.m_gpDispRole.BackColor = System.Drawing.SystemColors.Control;
			this.m_gpDispRole.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_gpDispRole.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_gpDispRole.Location = new System.Drawing.Point(8, 8);
			this.m_gpDispRole.Name = "m_gpDispRole";
			this.m_gpDispRole.Size = new System.Drawing.Size(576, 336);
			this.m_gpDispRole.TabIndex = 1;
			this.m_gpDispRole.TabStop = false;
			this.m_gpDispRole.Text = " Role Manager\u00A0\u00A0";
			// 
			// panel1
			// 
			this.panel1.AllowDrop = true;
			this.panel1.Controls.Add(this.m_btnNew);
			this.panel1.Controls.Add(this.m_btnEdit);
			this.panel1.Controls.Add(this.m_btnDelete);
			this.panel1.Controls.Add(this.m_btnView);
			this.panel1.Location = new System.Drawing.Point(8, 352);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(402, 40);
			this.panel1.TabIndex = 2;
			this.m_btnNew.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_btnNew.Location = new System.Drawing.Point(104, 8);
			this.m_btnNew.Name = "m_btnNew";
			this.m_btnNew.Size = new System.Drawing.Size(88, 24);
			this.m_btnNew.TabIndex = 64;
			this.m_btnNew.Text = "Add New";
			this.m_btnEdit.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_btnEdit.Location = new System.Drawing.Point(200, 8);
			this.m_btnEdit.Name = "m_btnEdit";
			this.m_btnEdit.Size = new System.Drawing.Size(88, 24);
			this.m_btnEdit.TabIndex = 65;
			this.m_btnEdit.Text = "Edit";
			this.m_btnDelete.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_btnDelete.Location = new System.Drawing.Point(293, 8);
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnDelete.Size = new System.Drawing.Size(105, 24);
			this.m_btnDelete.TabIndex = 66;
			this.m_btnDelete.Text = "Delete";
			this.m_btnView.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_btnView.Location = new System.Drawing.Point(8, 8);
			this.m_btnView.Name = "m_btnView";
			this.m_btnView.Size = new System.Drawing.Size(88, 24);
			this.m_btnView.TabIndex = 63;
			this.m_btnView.Text = "View Details";
			// 
			// BaseForm
			// 
			this.AcceptButton = this.m_btnSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_btnClose;
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.m_btnSave);
			this.Controls.Add(this.m_btnClose);
			this.Controls.Add(this.m_gpDispRole);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.Name = "UMBaseForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "BaseForm";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UMBaseForm_HelpRequested);
			this.Load += new System.EventHandler(this.UMBaseForm_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void UMBaseForm_Load(object sender, System.EventArgs e)
		{
		
		}

	
		private void UMBaseForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// The form must be an MDI child of a UMMainForm: a parent of another type fails this
			// cast, and no parent leaves null, which the next line dereferences.
			m_parentForm = (UMMainForm)MdiParent;
			
			// A dialog-specific topic comes first; if there is none, the help file opens with no
			// topic; with neither set, F1 does nothing.
			if(m_parentForm.m_strUMDlgHelp !=null && "" != m_parentForm.m_strUMDlgHelp)
			{
				Help.ShowHelp(this,m_parentForm.m_strHelpFileName,HelpNavigator.Topic,m_parentForm.m_strUMDlgHelp);
			}
			else if ( m_parentForm.m_strHelpFileName != null && "" != m_parentForm.m_strHelpFileName)
			{
				Help.ShowHelp(this,m_parentForm.m_strHelpFileName,HelpNavigator.Topic,null);

			}
		}

	}
}
