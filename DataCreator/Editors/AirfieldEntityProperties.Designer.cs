namespace DataCreator.Editors
{
	partial class AirfieldEntityProperties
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
			this.panelSurface = new System.Windows.Forms.Panel();
			this.labelSurface = new System.Windows.Forms.Label();
			this.comboSurface = new System.Windows.Forms.ComboBox();
			this.panelBorder = new System.Windows.Forms.Panel();
			this.labelBorder = new System.Windows.Forms.Label();
			this.comboBorder = new System.Windows.Forms.ComboBox();
			this.panelText = new System.Windows.Forms.Panel();
			this.labelText = new System.Windows.Forms.Label();
			this.textText = new System.Windows.Forms.TextBox();
			this.panelHoldType = new System.Windows.Forms.Panel();
			this.labelHoldType = new System.Windows.Forms.Label();
			this.comboHoldType = new System.Windows.Forms.ComboBox();
			this.panelLineLabelType = new System.Windows.Forms.Panel();
			this.labelLineLabelType = new System.Windows.Forms.Label();
			this.comboLineLabelType = new System.Windows.Forms.ComboBox();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panelSurface.SuspendLayout();
			this.panelBorder.SuspendLayout();
			this.panelText.SuspendLayout();
			this.panelHoldType.SuspendLayout();
			this.panelLineLabelType.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelSurface
			// 
			this.panelSurface.Controls.Add(this.labelSurface);
			this.panelSurface.Controls.Add(this.comboSurface);
			this.panelSurface.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSurface.Size = new System.Drawing.Size(304, 34);
			this.panelSurface.TabIndex = 0;
			this.panelSurface.Name = "panelSurface";
			// 
			// labelSurface
			// 
			this.labelSurface.AutoSize = true;
			this.labelSurface.Location = new System.Drawing.Point(12, 11);
			this.labelSurface.Size = new System.Drawing.Size(60, 13);
			this.labelSurface.TabIndex = 0;
			this.labelSurface.Text = "Surface:";
			this.labelSurface.Name = "labelSurface";
			// 
			// comboSurface
			// 
			this.comboSurface.Location = new System.Drawing.Point(100, 7);
			this.comboSurface.Size = new System.Drawing.Size(192, 21);
			this.comboSurface.TabIndex = 1;
			this.comboSurface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSurface.FormattingEnabled = true;
			this.comboSurface.Name = "comboSurface";
			// 
			// panelBorder
			// 
			this.panelBorder.Controls.Add(this.labelBorder);
			this.panelBorder.Controls.Add(this.comboBorder);
			this.panelBorder.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelBorder.Size = new System.Drawing.Size(304, 34);
			this.panelBorder.TabIndex = 1;
			this.panelBorder.Name = "panelBorder";
			// 
			// labelBorder
			// 
			this.labelBorder.AutoSize = true;
			this.labelBorder.Location = new System.Drawing.Point(12, 11);
			this.labelBorder.Size = new System.Drawing.Size(60, 13);
			this.labelBorder.TabIndex = 0;
			this.labelBorder.Text = "Border:";
			this.labelBorder.Name = "labelBorder";
			// 
			// comboBorder
			// 
			this.comboBorder.Location = new System.Drawing.Point(100, 7);
			this.comboBorder.Size = new System.Drawing.Size(192, 21);
			this.comboBorder.TabIndex = 1;
			this.comboBorder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBorder.FormattingEnabled = true;
			this.comboBorder.Name = "comboBorder";
			// 
			// panelText
			// 
			this.panelText.Controls.Add(this.labelText);
			this.panelText.Controls.Add(this.textText);
			this.panelText.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelText.Size = new System.Drawing.Size(304, 34);
			this.panelText.TabIndex = 2;
			this.panelText.Name = "panelText";
			// 
			// labelText
			// 
			this.labelText.AutoSize = true;
			this.labelText.Location = new System.Drawing.Point(12, 11);
			this.labelText.Size = new System.Drawing.Size(60, 13);
			this.labelText.TabIndex = 0;
			this.labelText.Text = "Text:";
			this.labelText.Name = "labelText";
			// 
			// textText
			// 
			this.textText.Location = new System.Drawing.Point(100, 7);
			this.textText.Size = new System.Drawing.Size(192, 21);
			this.textText.TabIndex = 1;
			this.textText.Name = "textText";
			// 
			// panelHoldType
			// 
			this.panelHoldType.Controls.Add(this.labelHoldType);
			this.panelHoldType.Controls.Add(this.comboHoldType);
			this.panelHoldType.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelHoldType.Size = new System.Drawing.Size(304, 34);
			this.panelHoldType.TabIndex = 3;
			this.panelHoldType.Name = "panelHoldType";
			// 
			// labelHoldType
			// 
			this.labelHoldType.AutoSize = true;
			this.labelHoldType.Location = new System.Drawing.Point(12, 11);
			this.labelHoldType.Size = new System.Drawing.Size(60, 13);
			this.labelHoldType.TabIndex = 0;
			this.labelHoldType.Text = "Hold type:";
			this.labelHoldType.Name = "labelHoldType";
			// 
			// comboHoldType
			// 
			this.comboHoldType.Location = new System.Drawing.Point(100, 7);
			this.comboHoldType.Size = new System.Drawing.Size(192, 21);
			this.comboHoldType.TabIndex = 1;
			this.comboHoldType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboHoldType.FormattingEnabled = true;
			this.comboHoldType.Name = "comboHoldType";
			// 
			// panelLineLabelType
			// 
			this.panelLineLabelType.Controls.Add(this.labelLineLabelType);
			this.panelLineLabelType.Controls.Add(this.comboLineLabelType);
			this.panelLineLabelType.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelLineLabelType.Size = new System.Drawing.Size(304, 34);
			this.panelLineLabelType.TabIndex = 4;
			this.panelLineLabelType.Name = "panelLineLabelType";
			// 
			// labelLineLabelType
			// 
			this.labelLineLabelType.AutoSize = true;
			this.labelLineLabelType.Location = new System.Drawing.Point(12, 11);
			this.labelLineLabelType.Size = new System.Drawing.Size(60, 13);
			this.labelLineLabelType.TabIndex = 0;
			this.labelLineLabelType.Text = "Label type:";
			this.labelLineLabelType.Name = "labelLineLabelType";
			// 
			// comboLineLabelType
			// 
			this.comboLineLabelType.Location = new System.Drawing.Point(100, 7);
			this.comboLineLabelType.Size = new System.Drawing.Size(192, 21);
			this.comboLineLabelType.TabIndex = 1;
			this.comboLineLabelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboLineLabelType.FormattingEnabled = true;
			this.comboLineLabelType.Name = "comboLineLabelType";
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.btnOK);
			this.panelButtons.Controls.Add(this.btnCancel);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Size = new System.Drawing.Size(304, 44);
			this.panelButtons.TabIndex = 5;
			this.panelButtons.Name = "panelButtons";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(116, 9);
			this.btnOK.Size = new System.Drawing.Size(85, 27);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Name = "btnOK";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(207, 9);
			this.btnCancel.Size = new System.Drawing.Size(85, 27);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Name = "btnCancel";
			// 
			// AirfieldEntityProperties
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(304, 214);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Detail Properties";
			this.Controls.Add(this.panelButtons);
			this.Controls.Add(this.panelLineLabelType);
			this.Controls.Add(this.panelHoldType);
			this.Controls.Add(this.panelText);
			this.Controls.Add(this.panelBorder);
			this.Controls.Add(this.panelSurface);
			this.Name = "AirfieldEntityProperties";
			this.panelSurface.ResumeLayout(false);
			this.panelSurface.PerformLayout();
			this.panelBorder.ResumeLayout(false);
			this.panelBorder.PerformLayout();
			this.panelText.ResumeLayout(false);
			this.panelText.PerformLayout();
			this.panelHoldType.ResumeLayout(false);
			this.panelHoldType.PerformLayout();
			this.panelLineLabelType.ResumeLayout(false);
			this.panelLineLabelType.PerformLayout();
			this.panelButtons.ResumeLayout(false);
			this.panelButtons.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Panel panelSurface;
		private System.Windows.Forms.Label labelSurface;
		private System.Windows.Forms.ComboBox comboSurface;
		private System.Windows.Forms.Panel panelBorder;
		private System.Windows.Forms.Label labelBorder;
		private System.Windows.Forms.ComboBox comboBorder;
		private System.Windows.Forms.Panel panelText;
		private System.Windows.Forms.Label labelText;
		private System.Windows.Forms.TextBox textText;
		private System.Windows.Forms.Panel panelHoldType;
		private System.Windows.Forms.Label labelHoldType;
		private System.Windows.Forms.ComboBox comboHoldType;
		private System.Windows.Forms.Panel panelLineLabelType;
		private System.Windows.Forms.Label labelLineLabelType;
		private System.Windows.Forms.ComboBox comboLineLabelType;
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
