namespace DataCreator
{
	partial class PlateDepictionForm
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
			this.labelStatus = new System.Windows.Forms.Label();
			this.labelEffectiveStart = new System.Windows.Forms.Label();
			this.pickerEffectiveStart = new System.Windows.Forms.DateTimePicker();
			this.labelEffectiveEnd = new System.Windows.Forms.Label();
			this.pickerEffectiveEnd = new System.Windows.Forms.DateTimePicker();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point(12, 12);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(360, 32);
			this.labelStatus.TabIndex = 0;
			// 
			// labelEffectiveStart
			// 
			this.labelEffectiveStart.AutoSize = true;
			this.labelEffectiveStart.Location = new System.Drawing.Point(12, 57);
			this.labelEffectiveStart.Name = "labelEffectiveStart";
			this.labelEffectiveStart.Size = new System.Drawing.Size(100, 13);
			this.labelEffectiveStart.TabIndex = 1;
			this.labelEffectiveStart.Text = "Effective from:";
			// 
			// pickerEffectiveStart
			// 
			this.pickerEffectiveStart.CustomFormat = "yyyy-MM-dd HH:mm";
			this.pickerEffectiveStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.pickerEffectiveStart.Location = new System.Drawing.Point(132, 53);
			this.pickerEffectiveStart.Name = "pickerEffectiveStart";
			this.pickerEffectiveStart.Size = new System.Drawing.Size(160, 20);
			this.pickerEffectiveStart.TabIndex = 2;
			// 
			// labelEffectiveEnd
			// 
			this.labelEffectiveEnd.AutoSize = true;
			this.labelEffectiveEnd.Location = new System.Drawing.Point(12, 83);
			this.labelEffectiveEnd.Name = "labelEffectiveEnd";
			this.labelEffectiveEnd.Size = new System.Drawing.Size(100, 13);
			this.labelEffectiveEnd.TabIndex = 3;
			this.labelEffectiveEnd.Text = "Effective until:";
			// 
			// pickerEffectiveEnd
			// 
			this.pickerEffectiveEnd.CustomFormat = "yyyy-MM-dd HH:mm";
			this.pickerEffectiveEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.pickerEffectiveEnd.Location = new System.Drawing.Point(132, 79);
			this.pickerEffectiveEnd.Name = "pickerEffectiveEnd";
			this.pickerEffectiveEnd.Size = new System.Drawing.Size(160, 20);
			this.pickerEffectiveEnd.TabIndex = 4;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(216, 116);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(297, 116);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// PlateDepictionForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(384, 151);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.pickerEffectiveEnd);
			this.Controls.Add(this.labelEffectiveEnd);
			this.Controls.Add(this.pickerEffectiveStart);
			this.Controls.Add(this.labelEffectiveStart);
			this.Controls.Add(this.labelStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PlateDepictionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Plate Depiction";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.Label labelEffectiveStart;
		private System.Windows.Forms.DateTimePicker pickerEffectiveStart;
		private System.Windows.Forms.Label labelEffectiveEnd;
		private System.Windows.Forms.DateTimePicker pickerEffectiveEnd;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
	}
}
