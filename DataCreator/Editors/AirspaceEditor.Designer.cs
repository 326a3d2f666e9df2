namespace DataCreator.Editors
{
	partial class AirspaceEditor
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
			this.labelClassification = new System.Windows.Forms.Label();
			this.comboClassification = new System.Windows.Forms.ComboBox();
			this.labelActive = new System.Windows.Forms.Label();
			this.comboActive = new System.Windows.Forms.ComboBox();
			this.labelApplicability = new System.Windows.Forms.Label();
			this.comboApplicability = new System.Windows.Forms.ComboBox();
			this.labelName = new System.Windows.Forms.Label();
			this.textName = new System.Windows.Forms.TextBox();
			this.labelIdentifier = new System.Windows.Forms.Label();
			this.textIdentifier = new System.Windows.Forms.TextBox();
			this.labelSubType = new System.Windows.Forms.Label();
			this.textSubType = new System.Windows.Forms.TextBox();
			this.labelRadioContact = new System.Windows.Forms.Label();
			this.textRadioContact = new System.Windows.Forms.TextBox();
			this.labelPhoneContact = new System.Windows.Forms.Label();
			this.textPhoneContact = new System.Windows.Forms.TextBox();
			this.labelNotes = new System.Windows.Forms.Label();
			this.textNotes = new System.Windows.Forms.TextBox();
			this.labelCreatorNote = new System.Windows.Forms.Label();
			this.textCreatorNote = new System.Windows.Forms.TextBox();
			this.labelAip = new System.Windows.Forms.Label();
			this.textAip = new System.Windows.Forms.TextBox();
			this.labelGeometry = new System.Windows.Forms.Label();
			this.labelBottom = new System.Windows.Forms.Label();
			this.comboBottom = new System.Windows.Forms.ComboBox();
			this.textBottom = new Garvelix.PelroZo.UI.Int32TextBox();
			this.labelTop = new System.Windows.Forms.Label();
			this.comboTop = new System.Windows.Forms.ComboBox();
			this.textTop = new Garvelix.PelroZo.UI.Int32TextBox();
			this.panelMap = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panelMap.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelType
			// 
			this.labelType.AutoSize = true;
			this.labelType.Location = new System.Drawing.Point(12, 15);
			this.labelType.Name = "labelType";
			this.labelType.Text = "Type:";
			this.labelType.TabIndex = 0;
			// 
			// comboType
			// 
			this.comboType.Location = new System.Drawing.Point(140, 12);
			this.comboType.Name = "comboType";
			this.comboType.Size = new System.Drawing.Size(280, 23);
			this.comboType.TabIndex = 1;
			// 
			// labelClassification
			// 
			this.labelClassification.AutoSize = true;
			this.labelClassification.Location = new System.Drawing.Point(12, 44);
			this.labelClassification.Name = "labelClassification";
			this.labelClassification.Text = "Classification:";
			this.labelClassification.TabIndex = 2;
			// 
			// comboClassification
			// 
			this.comboClassification.Location = new System.Drawing.Point(140, 41);
			this.comboClassification.Name = "comboClassification";
			this.comboClassification.Size = new System.Drawing.Size(280, 23);
			this.comboClassification.TabIndex = 3;
			// 
			// labelActive
			// 
			this.labelActive.AutoSize = true;
			this.labelActive.Location = new System.Drawing.Point(12, 73);
			this.labelActive.Name = "labelActive";
			this.labelActive.Text = "Active:";
			this.labelActive.TabIndex = 4;
			// 
			// comboActive
			// 
			this.comboActive.Location = new System.Drawing.Point(140, 70);
			this.comboActive.Name = "comboActive";
			this.comboActive.Size = new System.Drawing.Size(280, 23);
			this.comboActive.TabIndex = 5;
			// 
			// labelApplicability
			// 
			this.labelApplicability.AutoSize = true;
			this.labelApplicability.Location = new System.Drawing.Point(12, 102);
			this.labelApplicability.Name = "labelApplicability";
			this.labelApplicability.Text = "Applicability:";
			this.labelApplicability.TabIndex = 6;
			// 
			// comboApplicability
			// 
			this.comboApplicability.Location = new System.Drawing.Point(140, 99);
			this.comboApplicability.Name = "comboApplicability";
			this.comboApplicability.Size = new System.Drawing.Size(280, 23);
			this.comboApplicability.TabIndex = 7;
			// 
			// labelName
			// 
			this.labelName.AutoSize = true;
			this.labelName.Location = new System.Drawing.Point(12, 131);
			this.labelName.Name = "labelName";
			this.labelName.Text = "Name:";
			this.labelName.TabIndex = 8;
			// 
			// textName
			// 
			this.textName.Location = new System.Drawing.Point(140, 128);
			this.textName.Name = "textName";
			this.textName.Size = new System.Drawing.Size(280, 23);
			this.textName.TabIndex = 9;
			// 
			// labelIdentifier
			// 
			this.labelIdentifier.AutoSize = true;
			this.labelIdentifier.Location = new System.Drawing.Point(12, 160);
			this.labelIdentifier.Name = "labelIdentifier";
			this.labelIdentifier.Text = "Identifier:";
			this.labelIdentifier.TabIndex = 10;
			// 
			// textIdentifier
			// 
			this.textIdentifier.Location = new System.Drawing.Point(140, 157);
			this.textIdentifier.Name = "textIdentifier";
			this.textIdentifier.Size = new System.Drawing.Size(280, 23);
			this.textIdentifier.TabIndex = 11;
			// 
			// labelSubType
			// 
			this.labelSubType.AutoSize = true;
			this.labelSubType.Location = new System.Drawing.Point(12, 189);
			this.labelSubType.Name = "labelSubType";
			this.labelSubType.Text = "Subtype:";
			this.labelSubType.TabIndex = 12;
			// 
			// textSubType
			// 
			this.textSubType.Location = new System.Drawing.Point(140, 186);
			this.textSubType.Name = "textSubType";
			this.textSubType.Size = new System.Drawing.Size(280, 23);
			this.textSubType.TabIndex = 13;
			// 
			// labelRadioContact
			// 
			this.labelRadioContact.AutoSize = true;
			this.labelRadioContact.Location = new System.Drawing.Point(12, 218);
			this.labelRadioContact.Name = "labelRadioContact";
			this.labelRadioContact.Text = "Radio contact:";
			this.labelRadioContact.TabIndex = 14;
			// 
			// textRadioContact
			// 
			this.textRadioContact.Location = new System.Drawing.Point(140, 215);
			this.textRadioContact.Name = "textRadioContact";
			this.textRadioContact.Size = new System.Drawing.Size(280, 23);
			this.textRadioContact.TabIndex = 15;
			// 
			// labelPhoneContact
			// 
			this.labelPhoneContact.AutoSize = true;
			this.labelPhoneContact.Location = new System.Drawing.Point(12, 247);
			this.labelPhoneContact.Name = "labelPhoneContact";
			this.labelPhoneContact.Text = "Phone contact:";
			this.labelPhoneContact.TabIndex = 16;
			// 
			// textPhoneContact
			// 
			this.textPhoneContact.Location = new System.Drawing.Point(140, 244);
			this.textPhoneContact.Name = "textPhoneContact";
			this.textPhoneContact.Size = new System.Drawing.Size(280, 23);
			this.textPhoneContact.TabIndex = 17;
			// 
			// labelNotes
			// 
			this.labelNotes.AutoSize = true;
			this.labelNotes.Location = new System.Drawing.Point(12, 276);
			this.labelNotes.Name = "labelNotes";
			this.labelNotes.Text = "Notes:";
			this.labelNotes.TabIndex = 18;
			// 
			// textNotes
			// 
			this.textNotes.Location = new System.Drawing.Point(140, 273);
			this.textNotes.Name = "textNotes";
			this.textNotes.Size = new System.Drawing.Size(280, 46);
			this.textNotes.Multiline = true;
			this.textNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textNotes.TabIndex = 19;
			// 
			// labelCreatorNote
			// 
			this.labelCreatorNote.AutoSize = true;
			this.labelCreatorNote.Location = new System.Drawing.Point(12, 328);
			this.labelCreatorNote.Name = "labelCreatorNote";
			this.labelCreatorNote.Text = "Creator note:";
			this.labelCreatorNote.TabIndex = 20;
			// 
			// textCreatorNote
			// 
			this.textCreatorNote.Location = new System.Drawing.Point(140, 325);
			this.textCreatorNote.Name = "textCreatorNote";
			this.textCreatorNote.Size = new System.Drawing.Size(280, 23);
			this.textCreatorNote.TabIndex = 21;
			// 
			// labelAip
			// 
			this.labelAip.AutoSize = true;
			this.labelAip.Location = new System.Drawing.Point(12, 357);
			this.labelAip.Name = "labelAip";
			this.labelAip.Text = "Outline (AIP text):";
			this.labelAip.TabIndex = 22;
			// 
			// textAip
			// 
			this.textAip.Location = new System.Drawing.Point(140, 354);
			this.textAip.Name = "textAip";
			this.textAip.Size = new System.Drawing.Size(280, 90);
			this.textAip.AcceptsReturn = true;
			this.textAip.Multiline = true;
			this.textAip.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textAip.TabIndex = 23;
			this.textAip.TextChanged += new System.EventHandler(this.textAip_TextChanged);
			// 
			// labelGeometry
			// 
			this.labelGeometry.Location = new System.Drawing.Point(140, 450);
			this.labelGeometry.Name = "labelGeometry";
			this.labelGeometry.Size = new System.Drawing.Size(280, 45);
			this.labelGeometry.Text = "";
			this.labelGeometry.TabIndex = 24;
			// 
			// labelBottom
			// 
			this.labelBottom.AutoSize = true;
			this.labelBottom.Location = new System.Drawing.Point(12, 503);
			this.labelBottom.Name = "labelBottom";
			this.labelBottom.Text = "Bottom:";
			this.labelBottom.TabIndex = 25;
			// 
			// comboBottom
			// 
			this.comboBottom.Location = new System.Drawing.Point(140, 500);
			this.comboBottom.Name = "comboBottom";
			this.comboBottom.Size = new System.Drawing.Size(150, 23);
			this.comboBottom.TabIndex = 26;
			// 
			// textBottom
			// 
			this.textBottom.Location = new System.Drawing.Point(296, 500);
			this.textBottom.Name = "textBottom";
			this.textBottom.Size = new System.Drawing.Size(124, 23);
			this.textBottom.TabIndex = 27;
			// 
			// labelTop
			// 
			this.labelTop.AutoSize = true;
			this.labelTop.Location = new System.Drawing.Point(12, 532);
			this.labelTop.Name = "labelTop";
			this.labelTop.Text = "Top:";
			this.labelTop.TabIndex = 28;
			// 
			// comboTop
			// 
			this.comboTop.Location = new System.Drawing.Point(140, 529);
			this.comboTop.Name = "comboTop";
			this.comboTop.Size = new System.Drawing.Size(150, 23);
			this.comboTop.TabIndex = 29;
			// 
			// textTop
			// 
			this.textTop.Location = new System.Drawing.Point(296, 529);
			this.textTop.Name = "textTop";
			this.textTop.Size = new System.Drawing.Size(124, 23);
			this.textTop.TabIndex = 30;
			// 
			// panelMap
			// 
			this.panelMap.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.panelMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelMap.Location = new System.Drawing.Point(432, 12);
			this.panelMap.Name = "panelMap";
			this.panelMap.Size = new System.Drawing.Size(456, 546);
			this.panelMap.TabIndex = 31;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnOK.Location = new System.Drawing.Point(692, 570);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(94, 29);
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.TabIndex = 32;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(794, 570);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(94, 29);
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.TabIndex = 33;
			// 
			// AirspaceEditor
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(900, 611);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.comboType);
			this.Controls.Add(this.labelClassification);
			this.Controls.Add(this.comboClassification);
			this.Controls.Add(this.labelActive);
			this.Controls.Add(this.comboActive);
			this.Controls.Add(this.labelApplicability);
			this.Controls.Add(this.comboApplicability);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textName);
			this.Controls.Add(this.labelIdentifier);
			this.Controls.Add(this.textIdentifier);
			this.Controls.Add(this.labelSubType);
			this.Controls.Add(this.textSubType);
			this.Controls.Add(this.labelRadioContact);
			this.Controls.Add(this.textRadioContact);
			this.Controls.Add(this.labelPhoneContact);
			this.Controls.Add(this.textPhoneContact);
			this.Controls.Add(this.labelNotes);
			this.Controls.Add(this.textNotes);
			this.Controls.Add(this.labelCreatorNote);
			this.Controls.Add(this.textCreatorNote);
			this.Controls.Add(this.labelAip);
			this.Controls.Add(this.textAip);
			this.Controls.Add(this.labelGeometry);
			this.Controls.Add(this.labelBottom);
			this.Controls.Add(this.comboBottom);
			this.Controls.Add(this.textBottom);
			this.Controls.Add(this.labelTop);
			this.Controls.Add(this.comboTop);
			this.Controls.Add(this.textTop);
			this.Controls.Add(this.panelMap);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AirspaceEditor";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Airspace";
			this.Load += new System.EventHandler(this.AirspaceEditor_Load);
			this.panelMap.ResumeLayout(false);
			this.panelMap.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.ComboBox comboType;
		private System.Windows.Forms.Label labelClassification;
		private System.Windows.Forms.ComboBox comboClassification;
		private System.Windows.Forms.Label labelActive;
		private System.Windows.Forms.ComboBox comboActive;
		private System.Windows.Forms.Label labelApplicability;
		private System.Windows.Forms.ComboBox comboApplicability;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textName;
		private System.Windows.Forms.Label labelIdentifier;
		private System.Windows.Forms.TextBox textIdentifier;
		private System.Windows.Forms.Label labelSubType;
		private System.Windows.Forms.TextBox textSubType;
		private System.Windows.Forms.Label labelRadioContact;
		private System.Windows.Forms.TextBox textRadioContact;
		private System.Windows.Forms.Label labelPhoneContact;
		private System.Windows.Forms.TextBox textPhoneContact;
		private System.Windows.Forms.Label labelNotes;
		private System.Windows.Forms.TextBox textNotes;
		private System.Windows.Forms.Label labelCreatorNote;
		private System.Windows.Forms.TextBox textCreatorNote;
		private System.Windows.Forms.Label labelAip;
		private System.Windows.Forms.TextBox textAip;
		private System.Windows.Forms.Label labelGeometry;
		private System.Windows.Forms.Label labelBottom;
		private System.Windows.Forms.ComboBox comboBottom;
		private Garvelix.PelroZo.UI.Int32TextBox textBottom;
		private System.Windows.Forms.Label labelTop;
		private System.Windows.Forms.ComboBox comboTop;
		private Garvelix.PelroZo.UI.Int32TextBox textTop;
		private System.Windows.Forms.Panel panelMap;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
