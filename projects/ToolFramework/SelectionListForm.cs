/*
 * Shows a fixed-size dialog with a public label and ListBox that the caller can caption and fill.
 * OK starts disabled and becomes enabled once an item is selected, and the OK and Cancel handlers
 * record the outcome in blnOk before closing.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace ToolFramework
{
	#region HelperForm
	public class SelectionListForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
            /// <summary>
            /// Only the OK handler sets this true; closing through the window frame leaves it
            /// unchanged, which is false on a new form.
            /// </summary>
            public bool blnOk;
		public System.Windows.Forms.ListBox List;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		public System.Windows.Forms.Label lblSelection;
		public SelectionListForm()
		{
			InitializeComponent();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			this.blnOk = true;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.blnOk = false;
			this.Close();
		}

		private void List_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.List.SelectedItem != null)
				this.buttonOK.Enabled = true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.lblSelection = new System.Windows.Forms.Label();
			this.List = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblSelection
			// 
			this.lblSelection.AutoSize = true;
			this.lblSelection.Location = new System.Drawing.Point(5, 5);
			this.lblSelection.Name = "lblSelection";
			this.lblSelection.Size = new System.Drawing.Size(37, 13);
			this.lblSelection.TabIndex = 0;
			this.lblSelection.Text = "Select";
			// 
			// List
			// 
			this.List.FormattingEnabled = true;
			this.List.Location = new System.Drawing.Point(8, 21);
			this.List.Name = "List";
			this.List.Size = new System.Drawing.Size(194, 173);
			this.List.TabIndex = 1;
			this.List.SelectedIndexChanged += new System.EventHandler(this.List_SelectedIndexChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.Enabled = false;
			this.buttonOK.Location = new System.Drawing.Point(12, 199);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(87, 25);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "&OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(118, 199);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(84, 25);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// SelectionListForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(214, 236);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.List);
			this.Controls.Add(this.lblSelection);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectionListForm";
			this.Text = "SelectionListForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
	#endregion
	}
