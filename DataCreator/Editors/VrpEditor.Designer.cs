namespace DataCreator.Editors
{
	partial class VrpEditor
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.textName = new System.Windows.Forms.TextBox();
			this.labelIdentifier = new System.Windows.Forms.Label();
			this.textIdentifier = new System.Windows.Forms.TextBox();
			this.labelPosition = new System.Windows.Forms.Label();
			this.textPosition = new System.Windows.Forms.TextBox();
			this.labelType = new System.Windows.Forms.Label();
			this.comboType = new System.Windows.Forms.ComboBox();
			this.labelFlags = new System.Windows.Forms.Label();
			this.listFlags = new System.Windows.Forms.CheckedListBox();
			this.labelAssociated = new System.Windows.Forms.Label();
			this.comboAssociated = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.AutoSize = true;
			this.labelName.Location = new System.Drawing.Point(12, 15);
			this.labelName.Name = "labelName";
			this.labelName.Text = "Name:";
			this.labelName.TabIndex = 0;
			// 
			// textName
			// 
			this.textName.Location = new System.Drawing.Point(150, 12);
			this.textName.Name = "textName";
			this.textName.Size = new System.Drawing.Size(270, 23);
			this.textName.TabIndex = 1;
			// 
			// labelIdentifier
			// 
			this.labelIdentifier.AutoSize = true;
			this.labelIdentifier.Location = new System.Drawing.Point(12, 44);
			this.labelIdentifier.Name = "labelIdentifier";
			this.labelIdentifier.Text = "Identifier:";
			this.labelIdentifier.TabIndex = 2;
			// 
			// textIdentifier
			// 
			this.textIdentifier.Location = new System.Drawing.Point(150, 41);
			this.textIdentifier.Name = "textIdentifier";
			this.textIdentifier.Size = new System.Drawing.Size(270, 23);
			this.textIdentifier.TabIndex = 3;
			// 
			// labelPosition
			// 
			this.labelPosition.AutoSize = true;
			this.labelPosition.Location = new System.Drawing.Point(12, 73);
			this.labelPosition.Name = "labelPosition";
			this.labelPosition.Text = "Position:";
			this.labelPosition.TabIndex = 4;
			// 
			// textPosition
			// 
			this.textPosition.Location = new System.Drawing.Point(150, 70);
			this.textPosition.Name = "textPosition";
			this.textPosition.Size = new System.Drawing.Size(270, 23);
			this.textPosition.TabIndex = 5;
			// 
			// labelType
			// 
			this.labelType.AutoSize = true;
			this.labelType.Location = new System.Drawing.Point(12, 102);
			this.labelType.Name = "labelType";
			this.labelType.Text = "Type:";
			this.labelType.TabIndex = 6;
			// 
			// comboType
			// 
			this.comboType.Location = new System.Drawing.Point(150, 99);
			this.comboType.Name = "comboType";
			this.comboType.Size = new System.Drawing.Size(270, 23);
			this.comboType.TabIndex = 7;
			// 
			// labelFlags
			// 
			this.labelFlags.AutoSize = true;
			this.labelFlags.Location = new System.Drawing.Point(12, 131);
			this.labelFlags.Name = "labelFlags";
			this.labelFlags.Text = "Flags:";
			this.labelFlags.TabIndex = 8;
			// 
			// listFlags
			// 
			this.listFlags.Location = new System.Drawing.Point(150, 128);
			this.listFlags.Name = "listFlags";
			this.listFlags.Size = new System.Drawing.Size(270, 60);
			this.listFlags.CheckOnClick = true;
			this.listFlags.IntegralHeight = false;
			this.listFlags.TabIndex = 9;
			// 
			// labelAssociated
			// 
			this.labelAssociated.AutoSize = true;
			this.labelAssociated.Location = new System.Drawing.Point(12, 197);
			this.labelAssociated.Name = "labelAssociated";
			this.labelAssociated.Text = "Associated airfield:";
			this.labelAssociated.TabIndex = 10;
			// 
			// comboAssociated
			// 
			this.comboAssociated.Location = new System.Drawing.Point(150, 194);
			this.comboAssociated.Name = "comboAssociated";
			this.comboAssociated.Size = new System.Drawing.Size(270, 23);
			this.comboAssociated.TabIndex = 11;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnOK.Location = new System.Drawing.Point(224, 233);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(94, 29);
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.TabIndex = 12;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(326, 233);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(94, 29);
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.TabIndex = 13;
			// 
			// VrpEditor
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(432, 274);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textName);
			this.Controls.Add(this.labelIdentifier);
			this.Controls.Add(this.textIdentifier);
			this.Controls.Add(this.labelPosition);
			this.Controls.Add(this.textPosition);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.comboType);
			this.Controls.Add(this.labelFlags);
			this.Controls.Add(this.listFlags);
			this.Controls.Add(this.labelAssociated);
			this.Controls.Add(this.comboAssociated);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VrpEditor";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Reporting Point";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textName;
		private System.Windows.Forms.Label labelIdentifier;
		private System.Windows.Forms.TextBox textIdentifier;
		private System.Windows.Forms.Label labelPosition;
		private System.Windows.Forms.TextBox textPosition;
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.ComboBox comboType;
		private System.Windows.Forms.Label labelFlags;
		private System.Windows.Forms.CheckedListBox listFlags;
		private System.Windows.Forms.Label labelAssociated;
		private System.Windows.Forms.ComboBox comboAssociated;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
