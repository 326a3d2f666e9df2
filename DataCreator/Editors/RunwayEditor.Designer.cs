namespace DataCreator.Editors
{
	partial class RunwayEditor
	{
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.labelBaseIdentifier = new System.Windows.Forms.Label();
			this.textBaseIdentifier = new System.Windows.Forms.TextBox();
			this.labelFarIdentifier = new System.Windows.Forms.Label();
			this.textFarIdentifier = new System.Windows.Forms.TextBox();
			this.labelLength = new System.Windows.Forms.Label();
			this.textLength = new Garvelix.PelroZo.UI.FloatTextBox();
			this.labelWidth = new System.Windows.Forms.Label();
			this.textWidth = new Garvelix.PelroZo.UI.FloatTextBox();
			this.labelSurface = new System.Windows.Forms.Label();
			this.comboSurface = new System.Windows.Forms.ComboBox();
			this.labelAccuracy = new System.Windows.Forms.Label();
			this.comboAccuracy = new System.Windows.Forms.ComboBox();
			this.labelBaseThreshold = new System.Windows.Forms.Label();
			this.textBaseThreshold = new System.Windows.Forms.TextBox();
			this.labelBaseDisplacement = new System.Windows.Forms.Label();
			this.textBaseDisplacement = new Garvelix.PelroZo.UI.FloatTextBox();
			this.labelFarThreshold = new System.Windows.Forms.Label();
			this.textFarThreshold = new System.Windows.Forms.TextBox();
			this.labelFarDisplacement = new System.Windows.Forms.Label();
			this.textFarDisplacement = new Garvelix.PelroZo.UI.FloatTextBox();
			this.labelNotes = new System.Windows.Forms.Label();
			this.textNotes = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelBaseIdentifier
			// 
			this.labelBaseIdentifier.AutoSize = true;
			this.labelBaseIdentifier.Location = new System.Drawing.Point(12, 15);
			this.labelBaseIdentifier.Name = "labelBaseIdentifier";
			this.labelBaseIdentifier.TabIndex = 0;
			this.labelBaseIdentifier.Text = "Base identifier:";
			// 
			// textBaseIdentifier
			// 
			this.textBaseIdentifier.Location = new System.Drawing.Point(150, 12);
			this.textBaseIdentifier.Name = "textBaseIdentifier";
			this.textBaseIdentifier.Size = new System.Drawing.Size(240, 23);
			this.textBaseIdentifier.TabIndex = 1;
			this.textBaseIdentifier.TextChanged += new System.EventHandler(this.OnFieldChanged);
			// 
			// labelFarIdentifier
			// 
			this.labelFarIdentifier.AutoSize = true;
			this.labelFarIdentifier.Location = new System.Drawing.Point(12, 44);
			this.labelFarIdentifier.Name = "labelFarIdentifier";
			this.labelFarIdentifier.TabIndex = 2;
			this.labelFarIdentifier.Text = "Far identifier:";
			// 
			// textFarIdentifier
			// 
			this.textFarIdentifier.Location = new System.Drawing.Point(150, 41);
			this.textFarIdentifier.Name = "textFarIdentifier";
			this.textFarIdentifier.Size = new System.Drawing.Size(240, 23);
			this.textFarIdentifier.TabIndex = 3;
			this.textFarIdentifier.TextChanged += new System.EventHandler(this.OnFieldChanged);
			// 
			// labelLength
			// 
			this.labelLength.AutoSize = true;
			this.labelLength.Location = new System.Drawing.Point(12, 73);
			this.labelLength.Name = "labelLength";
			this.labelLength.TabIndex = 4;
			this.labelLength.Text = "Length (m):";
			// 
			// textLength
			// 
			this.textLength.Location = new System.Drawing.Point(150, 70);
			this.textLength.Name = "textLength";
			this.textLength.Required = true;
			this.textLength.Size = new System.Drawing.Size(240, 23);
			this.textLength.TabIndex = 5;
			this.textLength.TextChanged += new System.EventHandler(this.OnFieldChanged);
			// 
			// labelWidth
			// 
			this.labelWidth.AutoSize = true;
			this.labelWidth.Location = new System.Drawing.Point(12, 102);
			this.labelWidth.Name = "labelWidth";
			this.labelWidth.TabIndex = 6;
			this.labelWidth.Text = "Width (m):";
			// 
			// textWidth
			// 
			this.textWidth.Location = new System.Drawing.Point(150, 99);
			this.textWidth.Name = "textWidth";
			this.textWidth.Size = new System.Drawing.Size(240, 23);
			this.textWidth.TabIndex = 7;
			this.textWidth.TextChanged += new System.EventHandler(this.OnFieldChanged);
			// 
			// labelSurface
			// 
			this.labelSurface.AutoSize = true;
			this.labelSurface.Location = new System.Drawing.Point(12, 131);
			this.labelSurface.Name = "labelSurface";
			this.labelSurface.TabIndex = 8;
			this.labelSurface.Text = "Surface:";
			// 
			// comboSurface
			// 
			this.comboSurface.Location = new System.Drawing.Point(150, 128);
			this.comboSurface.Name = "comboSurface";
			this.comboSurface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSurface.FormattingEnabled = true;
			this.comboSurface.Size = new System.Drawing.Size(240, 23);
			this.comboSurface.TabIndex = 9;
			this.comboSurface.SelectedIndexChanged += new System.EventHandler(this.OnFieldChanged);
			// 
			// labelAccuracy
			// 
			this.labelAccuracy.AutoSize = true;
			this.labelAccuracy.Location = new System.Drawing.Point(12, 160);
			this.labelAccuracy.Name = "labelAccuracy";
			this.labelAccuracy.TabIndex = 10;
			this.labelAccuracy.Text = "Accuracy:";
			// 
			// comboAccuracy
			// 
			this.comboAccuracy.Location = new System.Drawing.Point(150, 157);
			this.comboAccuracy.Name = "comboAccuracy";
			this.comboAccuracy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboAccuracy.FormattingEnabled = true;
			this.comboAccuracy.Size = new System.Drawing.Size(240, 23);
			this.comboAccuracy.TabIndex = 11;
			this.comboAccuracy.SelectedIndexChanged += new System.EventHandler(this.OnFieldChanged);
			// 
			// labelBaseThreshold
			// 
			this.labelBaseThreshold.AutoSize = true;
			this.labelBaseThreshold.Location = new System.Drawing.Point(12, 189);
			this.labelBaseThreshold.Name = "labelBaseThreshold";
			this.labelBaseThreshold.TabIndex = 12;
			this.labelBaseThreshold.Text = "Base threshold:";
			// 
			// textBaseThreshold
			// 
			this.textBaseThreshold.Location = new System.Drawing.Point(150, 186);
			this.textBaseThreshold.Name = "textBaseThreshold";
			this.textBaseThreshold.Size = new System.Drawing.Size(240, 23);
			this.textBaseThreshold.TabIndex = 13;
			this.textBaseThreshold.TextChanged += new System.EventHandler(this.OnFieldChanged);
			// 
			// labelBaseDisplacement
			// 
			this.labelBaseDisplacement.AutoSize = true;
			this.labelBaseDisplacement.Location = new System.Drawing.Point(12, 218);
			this.labelBaseDisplacement.Name = "labelBaseDisplacement";
			this.labelBaseDisplacement.TabIndex = 14;
			this.labelBaseDisplacement.Text = "Base displacement (m):";
			// 
			// textBaseDisplacement
			// 
			this.textBaseDisplacement.Location = new System.Drawing.Point(150, 215);
			this.textBaseDisplacement.Name = "textBaseDisplacement";
			this.textBaseDisplacement.Size = new System.Drawing.Size(240, 23);
			this.textBaseDisplacement.TabIndex = 15;
			this.textBaseDisplacement.TextChanged += new System.EventHandler(this.OnFieldChanged);
			// 
			// labelFarThreshold
			// 
			this.labelFarThreshold.AutoSize = true;
			this.labelFarThreshold.Location = new System.Drawing.Point(12, 247);
			this.labelFarThreshold.Name = "labelFarThreshold";
			this.labelFarThreshold.TabIndex = 16;
			this.labelFarThreshold.Text = "Far threshold:";
			// 
			// textFarThreshold
			// 
			this.textFarThreshold.Location = new System.Drawing.Point(150, 244);
			this.textFarThreshold.Name = "textFarThreshold";
			this.textFarThreshold.Size = new System.Drawing.Size(240, 23);
			this.textFarThreshold.TabIndex = 17;
			this.textFarThreshold.TextChanged += new System.EventHandler(this.OnFieldChanged);
			// 
			// labelFarDisplacement
			// 
			this.labelFarDisplacement.AutoSize = true;
			this.labelFarDisplacement.Location = new System.Drawing.Point(12, 276);
			this.labelFarDisplacement.Name = "labelFarDisplacement";
			this.labelFarDisplacement.TabIndex = 18;
			this.labelFarDisplacement.Text = "Far displacement (m):";
			// 
			// textFarDisplacement
			// 
			this.textFarDisplacement.Location = new System.Drawing.Point(150, 273);
			this.textFarDisplacement.Name = "textFarDisplacement";
			this.textFarDisplacement.Size = new System.Drawing.Size(240, 23);
			this.textFarDisplacement.TabIndex = 19;
			this.textFarDisplacement.TextChanged += new System.EventHandler(this.OnFieldChanged);
			// 
			// labelNotes
			// 
			this.labelNotes.AutoSize = true;
			this.labelNotes.Location = new System.Drawing.Point(12, 305);
			this.labelNotes.Name = "labelNotes";
			this.labelNotes.TabIndex = 20;
			this.labelNotes.Text = "Notes:";
			// 
			// textNotes
			// 
			this.textNotes.Location = new System.Drawing.Point(150, 302);
			this.textNotes.Name = "textNotes";
			this.textNotes.Size = new System.Drawing.Size(240, 23);
			this.textNotes.TabIndex = 21;
			this.textNotes.TextChanged += new System.EventHandler(this.OnFieldChanged);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(194, 341);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(94, 29);
			this.btnOK.TabIndex = 22;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(296, 341);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(94, 29);
			this.btnCancel.TabIndex = 23;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// RunwayEditor
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(402, 382);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Runway";
			this.Controls.Add(this.labelBaseIdentifier);
			this.Controls.Add(this.textBaseIdentifier);
			this.Controls.Add(this.labelFarIdentifier);
			this.Controls.Add(this.textFarIdentifier);
			this.Controls.Add(this.labelLength);
			this.Controls.Add(this.textLength);
			this.Controls.Add(this.labelWidth);
			this.Controls.Add(this.textWidth);
			this.Controls.Add(this.labelSurface);
			this.Controls.Add(this.comboSurface);
			this.Controls.Add(this.labelAccuracy);
			this.Controls.Add(this.comboAccuracy);
			this.Controls.Add(this.labelBaseThreshold);
			this.Controls.Add(this.textBaseThreshold);
			this.Controls.Add(this.labelBaseDisplacement);
			this.Controls.Add(this.textBaseDisplacement);
			this.Controls.Add(this.labelFarThreshold);
			this.Controls.Add(this.textFarThreshold);
			this.Controls.Add(this.labelFarDisplacement);
			this.Controls.Add(this.textFarDisplacement);
			this.Controls.Add(this.labelNotes);
			this.Controls.Add(this.textNotes);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "RunwayEditor";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelBaseIdentifier;
		private System.Windows.Forms.TextBox textBaseIdentifier;
		private System.Windows.Forms.Label labelFarIdentifier;
		private System.Windows.Forms.TextBox textFarIdentifier;
		private System.Windows.Forms.Label labelLength;
		private Garvelix.PelroZo.UI.FloatTextBox textLength;
		private System.Windows.Forms.Label labelWidth;
		private Garvelix.PelroZo.UI.FloatTextBox textWidth;
		private System.Windows.Forms.Label labelSurface;
		private System.Windows.Forms.ComboBox comboSurface;
		private System.Windows.Forms.Label labelAccuracy;
		private System.Windows.Forms.ComboBox comboAccuracy;
		private System.Windows.Forms.Label labelBaseThreshold;
		private System.Windows.Forms.TextBox textBaseThreshold;
		private System.Windows.Forms.Label labelBaseDisplacement;
		private Garvelix.PelroZo.UI.FloatTextBox textBaseDisplacement;
		private System.Windows.Forms.Label labelFarThreshold;
		private System.Windows.Forms.TextBox textFarThreshold;
		private System.Windows.Forms.Label labelFarDisplacement;
		private Garvelix.PelroZo.UI.FloatTextBox textFarDisplacement;
		private System.Windows.Forms.Label labelNotes;
		private System.Windows.Forms.TextBox textNotes;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
