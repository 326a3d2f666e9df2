namespace DataCreator.Editors
{
	partial class AirfieldBusinessProperties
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
			this.labelType = new System.Windows.Forms.Label();
			this.comboType = new System.Windows.Forms.ComboBox();
			this.labelName = new System.Windows.Forms.Label();
			this.textName = new System.Windows.Forms.TextBox();
			this.labelWebsite = new System.Windows.Forms.Label();
			this.textWebsite = new System.Windows.Forms.TextBox();
			this.labelTelephone = new System.Windows.Forms.Label();
			this.textTelephone = new System.Windows.Forms.TextBox();
			this.labelEmail = new System.Windows.Forms.Label();
			this.textEmail = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelType
			// 
			this.labelType.AutoSize = true;
			this.labelType.Location = new System.Drawing.Point(12, 15);
			this.labelType.Size = new System.Drawing.Size(60, 13);
			this.labelType.TabIndex = 0;
			this.labelType.Text = "Type:";
			this.labelType.Name = "labelType";
			// 
			// comboType
			// 
			this.comboType.Location = new System.Drawing.Point(90, 12);
			this.comboType.Size = new System.Drawing.Size(230, 21);
			this.comboType.TabIndex = 1;
			this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboType.FormattingEnabled = true;
			this.comboType.Name = "comboType";
			// 
			// labelName
			// 
			this.labelName.AutoSize = true;
			this.labelName.Location = new System.Drawing.Point(12, 45);
			this.labelName.Size = new System.Drawing.Size(60, 13);
			this.labelName.TabIndex = 2;
			this.labelName.Text = "Name:";
			this.labelName.Name = "labelName";
			// 
			// textName
			// 
			this.textName.Location = new System.Drawing.Point(90, 42);
			this.textName.Size = new System.Drawing.Size(230, 21);
			this.textName.TabIndex = 3;
			this.textName.Name = "textName";
			// 
			// labelWebsite
			// 
			this.labelWebsite.AutoSize = true;
			this.labelWebsite.Location = new System.Drawing.Point(12, 75);
			this.labelWebsite.Size = new System.Drawing.Size(60, 13);
			this.labelWebsite.TabIndex = 4;
			this.labelWebsite.Text = "Website:";
			this.labelWebsite.Name = "labelWebsite";
			// 
			// textWebsite
			// 
			this.textWebsite.Location = new System.Drawing.Point(90, 72);
			this.textWebsite.Size = new System.Drawing.Size(230, 21);
			this.textWebsite.TabIndex = 5;
			this.textWebsite.Name = "textWebsite";
			// 
			// labelTelephone
			// 
			this.labelTelephone.AutoSize = true;
			this.labelTelephone.Location = new System.Drawing.Point(12, 105);
			this.labelTelephone.Size = new System.Drawing.Size(60, 13);
			this.labelTelephone.TabIndex = 6;
			this.labelTelephone.Text = "Telephone:";
			this.labelTelephone.Name = "labelTelephone";
			// 
			// textTelephone
			// 
			this.textTelephone.Location = new System.Drawing.Point(90, 102);
			this.textTelephone.Size = new System.Drawing.Size(230, 21);
			this.textTelephone.TabIndex = 7;
			this.textTelephone.Name = "textTelephone";
			// 
			// labelEmail
			// 
			this.labelEmail.AutoSize = true;
			this.labelEmail.Location = new System.Drawing.Point(12, 135);
			this.labelEmail.Size = new System.Drawing.Size(60, 13);
			this.labelEmail.TabIndex = 8;
			this.labelEmail.Text = "Email:";
			this.labelEmail.Name = "labelEmail";
			// 
			// textEmail
			// 
			this.textEmail.Location = new System.Drawing.Point(90, 132);
			this.textEmail.Size = new System.Drawing.Size(230, 21);
			this.textEmail.TabIndex = 9;
			this.textEmail.Name = "textEmail";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(144, 166);
			this.btnOK.Size = new System.Drawing.Size(85, 27);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnOK.Name = "btnOK";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(235, 166);
			this.btnCancel.Size = new System.Drawing.Size(85, 27);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Name = "btnCancel";
			// 
			// AirfieldBusinessProperties
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(332, 205);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Business";
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.textEmail);
			this.Controls.Add(this.labelEmail);
			this.Controls.Add(this.textTelephone);
			this.Controls.Add(this.labelTelephone);
			this.Controls.Add(this.textWebsite);
			this.Controls.Add(this.labelWebsite);
			this.Controls.Add(this.textName);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.comboType);
			this.Controls.Add(this.labelType);
			this.Name = "AirfieldBusinessProperties";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.ComboBox comboType;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textName;
		private System.Windows.Forms.Label labelWebsite;
		private System.Windows.Forms.TextBox textWebsite;
		private System.Windows.Forms.Label labelTelephone;
		private System.Windows.Forms.TextBox textTelephone;
		private System.Windows.Forms.Label labelEmail;
		private System.Windows.Forms.TextBox textEmail;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
