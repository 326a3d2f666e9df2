namespace DataCreator.Editors
{
	partial class RouteEditor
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
			this.labelIdentifier = new System.Windows.Forms.Label();
			this.textIdentifier = new System.Windows.Forms.TextBox();
			this.labelType = new System.Windows.Forms.Label();
			this.comboType = new System.Windows.Forms.ComboBox();
			this.labelCreatorNote = new System.Windows.Forms.Label();
			this.textCreatorNote = new System.Windows.Forms.TextBox();
			this.labelSections = new System.Windows.Forms.Label();
			this.listSections = new System.Windows.Forms.ListBox();
			this.btnAddSection = new System.Windows.Forms.Button();
			this.btnRemoveSection = new System.Windows.Forms.Button();
			this.groupSection = new System.Windows.Forms.GroupBox();
			this.labelLower = new System.Windows.Forms.Label();
			this.comboLower = new System.Windows.Forms.ComboBox();
			this.textLower = new Garvelix.PelroZo.UI.Int32TextBox();
			this.labelUpper = new System.Windows.Forms.Label();
			this.comboUpper = new System.Windows.Forms.ComboBox();
			this.textUpper = new Garvelix.PelroZo.UI.Int32TextBox();
			this.labelDirection = new System.Windows.Forms.Label();
			this.comboDirection = new System.Windows.Forms.ComboBox();
			this.checkReverseLevels = new System.Windows.Forms.CheckBox();
			this.labelLeftWidth = new System.Windows.Forms.Label();
			this.textLeftWidth = new Garvelix.PelroZo.UI.Int32TextBox();
			this.labelPoints = new System.Windows.Forms.Label();
			this.textPoints = new System.Windows.Forms.TextBox();
			this.panelMap = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupSection.SuspendLayout();
			this.panelMap.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelIdentifier
			// 
			this.labelIdentifier.AutoSize = true;
			this.labelIdentifier.Location = new System.Drawing.Point(12, 15);
			this.labelIdentifier.Name = "labelIdentifier";
			this.labelIdentifier.Text = "Identifier:";
			this.labelIdentifier.TabIndex = 0;
			// 
			// textIdentifier
			// 
			this.textIdentifier.Location = new System.Drawing.Point(140, 12);
			this.textIdentifier.Name = "textIdentifier";
			this.textIdentifier.Size = new System.Drawing.Size(280, 23);
			this.textIdentifier.TabIndex = 1;
			// 
			// labelType
			// 
			this.labelType.AutoSize = true;
			this.labelType.Location = new System.Drawing.Point(12, 44);
			this.labelType.Name = "labelType";
			this.labelType.Text = "Type:";
			this.labelType.TabIndex = 2;
			// 
			// comboType
			// 
			this.comboType.Location = new System.Drawing.Point(140, 41);
			this.comboType.Name = "comboType";
			this.comboType.Size = new System.Drawing.Size(280, 23);
			this.comboType.TabIndex = 3;
			// 
			// labelCreatorNote
			// 
			this.labelCreatorNote.AutoSize = true;
			this.labelCreatorNote.Location = new System.Drawing.Point(12, 73);
			this.labelCreatorNote.Name = "labelCreatorNote";
			this.labelCreatorNote.Text = "Creator note:";
			this.labelCreatorNote.TabIndex = 4;
			// 
			// textCreatorNote
			// 
			this.textCreatorNote.Location = new System.Drawing.Point(140, 70);
			this.textCreatorNote.Name = "textCreatorNote";
			this.textCreatorNote.Size = new System.Drawing.Size(280, 23);
			this.textCreatorNote.TabIndex = 5;
			// 
			// labelSections
			// 
			this.labelSections.AutoSize = true;
			this.labelSections.Location = new System.Drawing.Point(12, 102);
			this.labelSections.Name = "labelSections";
			this.labelSections.Text = "Sections:";
			this.labelSections.TabIndex = 6;
			// 
			// listSections
			// 
			this.listSections.Location = new System.Drawing.Point(140, 99);
			this.listSections.Name = "listSections";
			this.listSections.Size = new System.Drawing.Size(180, 100);
			this.listSections.IntegralHeight = false;
			this.listSections.TabIndex = 7;
			this.listSections.SelectedIndexChanged += new System.EventHandler(this.listSections_SelectedIndexChanged);
			// 
			// btnAddSection
			// 
			this.btnAddSection.Location = new System.Drawing.Point(326, 99);
			this.btnAddSection.Name = "btnAddSection";
			this.btnAddSection.Size = new System.Drawing.Size(94, 29);
			this.btnAddSection.Text = "&Add";
			this.btnAddSection.UseVisualStyleBackColor = true;
			this.btnAddSection.TabIndex = 8;
			this.btnAddSection.Click += new System.EventHandler(this.btnAddSection_Click);
			// 
			// btnRemoveSection
			// 
			this.btnRemoveSection.Location = new System.Drawing.Point(326, 134);
			this.btnRemoveSection.Name = "btnRemoveSection";
			this.btnRemoveSection.Size = new System.Drawing.Size(94, 29);
			this.btnRemoveSection.Text = "&Remove";
			this.btnRemoveSection.UseVisualStyleBackColor = true;
			this.btnRemoveSection.TabIndex = 9;
			this.btnRemoveSection.Click += new System.EventHandler(this.btnRemoveSection_Click);
			// 
			// groupSection
			// 
			this.groupSection.Controls.Add(this.labelLower);
			this.groupSection.Controls.Add(this.comboLower);
			this.groupSection.Controls.Add(this.textLower);
			this.groupSection.Controls.Add(this.labelUpper);
			this.groupSection.Controls.Add(this.comboUpper);
			this.groupSection.Controls.Add(this.textUpper);
			this.groupSection.Controls.Add(this.labelDirection);
			this.groupSection.Controls.Add(this.comboDirection);
			this.groupSection.Controls.Add(this.checkReverseLevels);
			this.groupSection.Controls.Add(this.labelLeftWidth);
			this.groupSection.Controls.Add(this.textLeftWidth);
			this.groupSection.Controls.Add(this.labelPoints);
			this.groupSection.Controls.Add(this.textPoints);
			this.groupSection.Location = new System.Drawing.Point(12, 208);
			this.groupSection.Name = "groupSection";
			this.groupSection.Size = new System.Drawing.Size(408, 300);
			this.groupSection.Text = "Section";
			this.groupSection.TabIndex = 10;
			// 
			// labelLower
			// 
			this.labelLower.AutoSize = true;
			this.labelLower.Location = new System.Drawing.Point(10, 25);
			this.labelLower.Name = "labelLower";
			this.labelLower.Text = "Lower limit:";
			this.labelLower.TabIndex = 11;
			// 
			// comboLower
			// 
			this.comboLower.Location = new System.Drawing.Point(128, 22);
			this.comboLower.Name = "comboLower";
			this.comboLower.Size = new System.Drawing.Size(150, 23);
			this.comboLower.TabIndex = 12;
			// 
			// textLower
			// 
			this.textLower.Location = new System.Drawing.Point(284, 22);
			this.textLower.Name = "textLower";
			this.textLower.Size = new System.Drawing.Size(114, 23);
			this.textLower.TabIndex = 13;
			// 
			// labelUpper
			// 
			this.labelUpper.AutoSize = true;
			this.labelUpper.Location = new System.Drawing.Point(10, 54);
			this.labelUpper.Name = "labelUpper";
			this.labelUpper.Text = "Upper limit:";
			this.labelUpper.TabIndex = 14;
			// 
			// comboUpper
			// 
			this.comboUpper.Location = new System.Drawing.Point(128, 51);
			this.comboUpper.Name = "comboUpper";
			this.comboUpper.Size = new System.Drawing.Size(150, 23);
			this.comboUpper.TabIndex = 15;
			// 
			// textUpper
			// 
			this.textUpper.Location = new System.Drawing.Point(284, 51);
			this.textUpper.Name = "textUpper";
			this.textUpper.Size = new System.Drawing.Size(114, 23);
			this.textUpper.TabIndex = 16;
			// 
			// labelDirection
			// 
			this.labelDirection.AutoSize = true;
			this.labelDirection.Location = new System.Drawing.Point(10, 83);
			this.labelDirection.Name = "labelDirection";
			this.labelDirection.Text = "Direction:";
			this.labelDirection.TabIndex = 17;
			// 
			// comboDirection
			// 
			this.comboDirection.Location = new System.Drawing.Point(128, 80);
			this.comboDirection.Name = "comboDirection";
			this.comboDirection.Size = new System.Drawing.Size(270, 23);
			this.comboDirection.TabIndex = 18;
			// 
			// checkReverseLevels
			// 
			this.checkReverseLevels.AutoSize = true;
			this.checkReverseLevels.Location = new System.Drawing.Point(128, 109);
			this.checkReverseLevels.Name = "checkReverseLevels";
			this.checkReverseLevels.Text = "Reverse levels";
			this.checkReverseLevels.UseVisualStyleBackColor = true;
			this.checkReverseLevels.TabIndex = 19;
			// 
			// labelLeftWidth
			// 
			this.labelLeftWidth.AutoSize = true;
			this.labelLeftWidth.Location = new System.Drawing.Point(10, 141);
			this.labelLeftWidth.Name = "labelLeftWidth";
			this.labelLeftWidth.Text = "Left width:";
			this.labelLeftWidth.TabIndex = 20;
			// 
			// textLeftWidth
			// 
			this.textLeftWidth.Location = new System.Drawing.Point(128, 138);
			this.textLeftWidth.Name = "textLeftWidth";
			this.textLeftWidth.Size = new System.Drawing.Size(80, 23);
			this.textLeftWidth.TabIndex = 21;
			// 
			// labelPoints
			// 
			this.labelPoints.AutoSize = true;
			this.labelPoints.Location = new System.Drawing.Point(10, 170);
			this.labelPoints.Name = "labelPoints";
			this.labelPoints.Text = "Points:";
			this.labelPoints.TabIndex = 22;
			// 
			// textPoints
			// 
			this.textPoints.Location = new System.Drawing.Point(128, 167);
			this.textPoints.Name = "textPoints";
			this.textPoints.Size = new System.Drawing.Size(270, 120);
			this.textPoints.AcceptsReturn = true;
			this.textPoints.Multiline = true;
			this.textPoints.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textPoints.TabIndex = 23;
			this.textPoints.TextChanged += new System.EventHandler(this.textPoints_TextChanged);
			// 
			// panelMap
			// 
			this.panelMap.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.panelMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelMap.Location = new System.Drawing.Point(432, 12);
			this.panelMap.Name = "panelMap";
			this.panelMap.Size = new System.Drawing.Size(456, 496);
			this.panelMap.TabIndex = 24;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnOK.Location = new System.Drawing.Point(692, 520);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(94, 29);
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.TabIndex = 25;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(794, 520);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(94, 29);
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.TabIndex = 26;
			// 
			// RouteEditor
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(900, 561);
			this.Controls.Add(this.labelIdentifier);
			this.Controls.Add(this.textIdentifier);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.comboType);
			this.Controls.Add(this.labelCreatorNote);
			this.Controls.Add(this.textCreatorNote);
			this.Controls.Add(this.labelSections);
			this.Controls.Add(this.listSections);
			this.Controls.Add(this.btnAddSection);
			this.Controls.Add(this.btnRemoveSection);
			this.Controls.Add(this.groupSection);
			this.Controls.Add(this.panelMap);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RouteEditor";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Route";
			this.Load += new System.EventHandler(this.RouteEditor_Load);
			this.groupSection.ResumeLayout(false);
			this.groupSection.PerformLayout();
			this.panelMap.ResumeLayout(false);
			this.panelMap.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelIdentifier;
		private System.Windows.Forms.TextBox textIdentifier;
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.ComboBox comboType;
		private System.Windows.Forms.Label labelCreatorNote;
		private System.Windows.Forms.TextBox textCreatorNote;
		private System.Windows.Forms.Label labelSections;
		private System.Windows.Forms.ListBox listSections;
		private System.Windows.Forms.Button btnAddSection;
		private System.Windows.Forms.Button btnRemoveSection;
		private System.Windows.Forms.GroupBox groupSection;
		private System.Windows.Forms.Label labelLower;
		private System.Windows.Forms.ComboBox comboLower;
		private Garvelix.PelroZo.UI.Int32TextBox textLower;
		private System.Windows.Forms.Label labelUpper;
		private System.Windows.Forms.ComboBox comboUpper;
		private Garvelix.PelroZo.UI.Int32TextBox textUpper;
		private System.Windows.Forms.Label labelDirection;
		private System.Windows.Forms.ComboBox comboDirection;
		private System.Windows.Forms.CheckBox checkReverseLevels;
		private System.Windows.Forms.Label labelLeftWidth;
		private Garvelix.PelroZo.UI.Int32TextBox textLeftWidth;
		private System.Windows.Forms.Label labelPoints;
		private System.Windows.Forms.TextBox textPoints;
		private System.Windows.Forms.Panel panelMap;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
