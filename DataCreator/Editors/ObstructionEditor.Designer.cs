namespace DataCreator.Editors
{
	partial class ObstructionEditor
	{
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.labelPosition = new System.Windows.Forms.Label();
			this.textPosition = new System.Windows.Forms.TextBox();
			this.labelType = new System.Windows.Forms.Label();
			this.comboType = new System.Windows.Forms.ComboBox();
			this.labelAltitude = new System.Windows.Forms.Label();
			this.textAltitude = new Garvelix.PelroZo.UI.Int32TextBox();
			this.labelHeight = new System.Windows.Forms.Label();
			this.textHeight = new Garvelix.PelroZo.UI.Int32TextBox();
			this.labelLit = new System.Windows.Forms.Label();
			this.comboLit = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelPosition
			// 
			this.labelPosition.AutoSize = true;
			this.labelPosition.Location = new System.Drawing.Point(12, 15);
			this.labelPosition.Name = "labelPosition";
			this.labelPosition.TabIndex = 0;
			this.labelPosition.Text = "Position:";
			// 
			// textPosition
			// 
			this.textPosition.Location = new System.Drawing.Point(150, 12);
			this.textPosition.Name = "textPosition";
			this.textPosition.Size = new System.Drawing.Size(240, 23);
			this.textPosition.TabIndex = 1;
			// 
			// labelType
			// 
			this.labelType.AutoSize = true;
			this.labelType.Location = new System.Drawing.Point(12, 44);
			this.labelType.Name = "labelType";
			this.labelType.TabIndex = 2;
			this.labelType.Text = "Type:";
			// 
			// comboType
			// 
			this.comboType.Location = new System.Drawing.Point(150, 41);
			this.comboType.Name = "comboType";
			this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboType.FormattingEnabled = true;
			this.comboType.Size = new System.Drawing.Size(240, 23);
			this.comboType.TabIndex = 3;
			// 
			// labelAltitude
			// 
			this.labelAltitude.AutoSize = true;
			this.labelAltitude.Location = new System.Drawing.Point(12, 73);
			this.labelAltitude.Name = "labelAltitude";
			this.labelAltitude.TabIndex = 4;
			this.labelAltitude.Text = "Altitude (ft AMSL):";
			// 
			// textAltitude
			// 
			this.textAltitude.Location = new System.Drawing.Point(150, 70);
			this.textAltitude.Name = "textAltitude";
			this.textAltitude.Required = true;
			this.textAltitude.Size = new System.Drawing.Size(240, 23);
			this.textAltitude.TabIndex = 5;
			// 
			// labelHeight
			// 
			this.labelHeight.AutoSize = true;
			this.labelHeight.Location = new System.Drawing.Point(12, 102);
			this.labelHeight.Name = "labelHeight";
			this.labelHeight.TabIndex = 6;
			this.labelHeight.Text = "Height (ft AGL):";
			// 
			// textHeight
			// 
			this.textHeight.Location = new System.Drawing.Point(150, 99);
			this.textHeight.Name = "textHeight";
			this.textHeight.Required = true;
			this.textHeight.Size = new System.Drawing.Size(240, 23);
			this.textHeight.TabIndex = 7;
			// 
			// labelLit
			// 
			this.labelLit.AutoSize = true;
			this.labelLit.Location = new System.Drawing.Point(12, 131);
			this.labelLit.Name = "labelLit";
			this.labelLit.TabIndex = 8;
			this.labelLit.Text = "Lighting:";
			// 
			// comboLit
			// 
			this.comboLit.Location = new System.Drawing.Point(150, 128);
			this.comboLit.Name = "comboLit";
			this.comboLit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboLit.FormattingEnabled = true;
			this.comboLit.Size = new System.Drawing.Size(240, 23);
			this.comboLit.TabIndex = 9;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(194, 196);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(94, 29);
			this.btnOK.TabIndex = 11;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(296, 196);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(94, 29);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// ObstructionEditor
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(402, 237);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Obstruction";
			this.Controls.Add(this.labelPosition);
			this.Controls.Add(this.textPosition);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.comboType);
			this.Controls.Add(this.labelAltitude);
			this.Controls.Add(this.textAltitude);
			this.Controls.Add(this.labelHeight);
			this.Controls.Add(this.textHeight);
			this.Controls.Add(this.labelLit);
			this.Controls.Add(this.comboLit);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "ObstructionEditor";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelPosition;
		private System.Windows.Forms.TextBox textPosition;
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.ComboBox comboType;
		private System.Windows.Forms.Label labelAltitude;
		private Garvelix.PelroZo.UI.Int32TextBox textAltitude;
		private System.Windows.Forms.Label labelHeight;
		private Garvelix.PelroZo.UI.Int32TextBox textHeight;
		private System.Windows.Forms.Label labelLit;
		private System.Windows.Forms.ComboBox comboLit;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
