namespace DataCreator.Editors
{
	partial class BufferPolylineWindow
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
			this.labelWidth = new System.Windows.Forms.Label();
			this.numericWidth = new System.Windows.Forms.NumericUpDown();
			this.checkRoundEnds = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelWidth
			// 
			this.labelWidth.AutoSize = true;
			this.labelWidth.Location = new System.Drawing.Point(12, 15);
			this.labelWidth.Size = new System.Drawing.Size(60, 13);
			this.labelWidth.TabIndex = 0;
			this.labelWidth.Text = "Width (m):";
			this.labelWidth.Name = "labelWidth";
			// 
			// numericWidth
			// 
			this.numericWidth.DecimalPlaces = 1;
			this.numericWidth.Location = new System.Drawing.Point(100, 12);
			this.numericWidth.Maximum = new decimal(200);
			this.numericWidth.Minimum = new decimal(1);
			this.numericWidth.Size = new System.Drawing.Size(80, 21);
			this.numericWidth.TabIndex = 1;
			this.numericWidth.Value = new decimal(10);
			this.numericWidth.ValueChanged += new System.EventHandler(this.OnFieldChanged);
			this.numericWidth.Name = "numericWidth";
			// 
			// checkRoundEnds
			// 
			this.checkRoundEnds.AutoSize = true;
			this.checkRoundEnds.Location = new System.Drawing.Point(100, 44);
			this.checkRoundEnds.Size = new System.Drawing.Size(80, 17);
			this.checkRoundEnds.TabIndex = 2;
			this.checkRoundEnds.Text = "&Round ends";
			this.checkRoundEnds.UseVisualStyleBackColor = true;
			this.checkRoundEnds.CheckedChanged += new System.EventHandler(this.OnFieldChanged);
			this.checkRoundEnds.Name = "checkRoundEnds";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(94, 78);
			this.btnOK.Size = new System.Drawing.Size(85, 27);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Name = "btnOK";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(185, 78);
			this.btnCancel.Size = new System.Drawing.Size(85, 27);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Name = "btnCancel";
			// 
			// BufferPolylineWindow
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(282, 117);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Paved Surface";
			this.Load += new System.EventHandler(this.OnFieldChanged);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.checkRoundEnds);
			this.Controls.Add(this.numericWidth);
			this.Controls.Add(this.labelWidth);
			this.Name = "BufferPolylineWindow";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label labelWidth;
		private System.Windows.Forms.NumericUpDown numericWidth;
		private System.Windows.Forms.CheckBox checkRoundEnds;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
