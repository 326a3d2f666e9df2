namespace DataCreator.Editors
{
	partial class RadioAidEditor
	{
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.labelLocation = new System.Windows.Forms.Label();
			this.textLocation = new System.Windows.Forms.TextBox();
			this.labelIdentifier = new System.Windows.Forms.Label();
			this.textIdentifier = new System.Windows.Forms.TextBox();
			this.labelType = new System.Windows.Forms.Label();
			this.comboType = new System.Windows.Forms.ComboBox();
			this.labelFrequency = new System.Windows.Forms.Label();
			this.textFrequency = new Garvelix.PelroZo.UI.DoubleTextBox();
			this.labelPosition = new System.Windows.Forms.Label();
			this.textPosition = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelLocation
			// 
			this.labelLocation.AutoSize = true;
			this.labelLocation.Location = new System.Drawing.Point(12, 15);
			this.labelLocation.Name = "labelLocation";
			this.labelLocation.TabIndex = 0;
			this.labelLocation.Text = "Location:";
			// 
			// textLocation
			// 
			this.textLocation.Location = new System.Drawing.Point(150, 12);
			this.textLocation.Name = "textLocation";
			this.textLocation.Size = new System.Drawing.Size(240, 23);
			this.textLocation.TabIndex = 1;
			// 
			// labelIdentifier
			// 
			this.labelIdentifier.AutoSize = true;
			this.labelIdentifier.Location = new System.Drawing.Point(12, 44);
			this.labelIdentifier.Name = "labelIdentifier";
			this.labelIdentifier.TabIndex = 2;
			this.labelIdentifier.Text = "Identifier:";
			// 
			// textIdentifier
			// 
			this.textIdentifier.Location = new System.Drawing.Point(150, 41);
			this.textIdentifier.Name = "textIdentifier";
			this.textIdentifier.Size = new System.Drawing.Size(240, 23);
			this.textIdentifier.TabIndex = 3;
			// 
			// labelType
			// 
			this.labelType.AutoSize = true;
			this.labelType.Location = new System.Drawing.Point(12, 73);
			this.labelType.Name = "labelType";
			this.labelType.TabIndex = 4;
			this.labelType.Text = "Type:";
			// 
			// comboType
			// 
			this.comboType.Location = new System.Drawing.Point(150, 70);
			this.comboType.Name = "comboType";
			this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboType.FormattingEnabled = true;
			this.comboType.Size = new System.Drawing.Size(240, 23);
			this.comboType.TabIndex = 5;
			// 
			// labelFrequency
			// 
			this.labelFrequency.AutoSize = true;
			this.labelFrequency.Location = new System.Drawing.Point(12, 102);
			this.labelFrequency.Name = "labelFrequency";
			this.labelFrequency.TabIndex = 6;
			this.labelFrequency.Text = "Frequency:";
			// 
			// textFrequency
			// 
			this.textFrequency.Location = new System.Drawing.Point(150, 99);
			this.textFrequency.Name = "textFrequency";
			this.textFrequency.Required = true;
			this.textFrequency.Size = new System.Drawing.Size(240, 23);
			this.textFrequency.TabIndex = 7;
			// 
			// labelPosition
			// 
			this.labelPosition.AutoSize = true;
			this.labelPosition.Location = new System.Drawing.Point(12, 131);
			this.labelPosition.Name = "labelPosition";
			this.labelPosition.TabIndex = 8;
			this.labelPosition.Text = "Position:";
			// 
			// textPosition
			// 
			this.textPosition.Location = new System.Drawing.Point(150, 128);
			this.textPosition.Name = "textPosition";
			this.textPosition.Size = new System.Drawing.Size(240, 23);
			this.textPosition.TabIndex = 9;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(194, 167);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(94, 29);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(296, 167);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(94, 29);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// RadioAidEditor
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(402, 208);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Radio Navigation Aid";
			this.Controls.Add(this.labelLocation);
			this.Controls.Add(this.textLocation);
			this.Controls.Add(this.labelIdentifier);
			this.Controls.Add(this.textIdentifier);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.comboType);
			this.Controls.Add(this.labelFrequency);
			this.Controls.Add(this.textFrequency);
			this.Controls.Add(this.labelPosition);
			this.Controls.Add(this.textPosition);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "RadioAidEditor";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelLocation;
		private System.Windows.Forms.TextBox textLocation;
		private System.Windows.Forms.Label labelIdentifier;
		private System.Windows.Forms.TextBox textIdentifier;
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.ComboBox comboType;
		private System.Windows.Forms.Label labelFrequency;
		private Garvelix.PelroZo.UI.DoubleTextBox textFrequency;
		private System.Windows.Forms.Label labelPosition;
		private System.Windows.Forms.TextBox textPosition;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
