using System.ComponentModel;
using System.Windows.Forms;

namespace DataCreator {
	partial class frmMain {

		/// <summary>
		///  Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lvwFiles = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.buttonNewFile = new System.Windows.Forms.ToolStripDropDownButton();
            this.menuNewAirfields = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNewObstructions = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNewAirspace = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNewRadioNavigationAids = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNewVrps = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNewRoutes = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonSave = new System.Windows.Forms.ToolStripButton();
            this.buttonLive = new System.Windows.Forms.ToolStripButton();
            this.buttonViewPlate = new System.Windows.Forms.ToolStripButton();
            this.buttonRefresh = new System.Windows.Forms.ToolStripButton();
            this.dataListControl1 = new DataCreator.DataListControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // splitContainer1
            //
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.splitContainer1.Name = "splitContainer1";
            //
            // splitContainer1.Panel1
            //
            this.splitContainer1.Panel1.Controls.Add(this.lvwFiles);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            //
            // splitContainer1.Panel2
            //
            this.splitContainer1.Panel2.Controls.Add(this.dataListControl1);
            this.splitContainer1.Size = new System.Drawing.Size(896, 576);
            this.splitContainer1.SplitterDistance = 227;
            this.splitContainer1.TabIndex = 8;
            //
            // lvwFiles
            //
            this.lvwFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvwFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwFiles.FullRowSelect = true;
            this.lvwFiles.Location = new System.Drawing.Point(0, 25);
            this.lvwFiles.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lvwFiles.MultiSelect = false;
            this.lvwFiles.Name = "lvwFiles";
            this.lvwFiles.Size = new System.Drawing.Size(227, 551);
            this.lvwFiles.TabIndex = 2;
            this.lvwFiles.TileSize = new System.Drawing.Size(230, 48);
            this.lvwFiles.UseCompatibleStateImageBehavior = false;
            this.lvwFiles.View = System.Windows.Forms.View.Tile;
            this.lvwFiles.SelectedIndexChanged += new System.EventHandler(this.lvwFiles_SelectionChanged);
            this.lvwFiles.KeyPress += new System.Windows.Forms.KeyPressEventHandler(lvwFiles_KeyPress);
            //
            // toolStrip1
            //
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonNewFile,
            this.buttonSave,
            this.buttonLive,
            this.buttonViewPlate,
            this.buttonRefresh});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(227, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            //
            // buttonNewFile
            //
            this.buttonNewFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuNewAirfields,
            this.menuNewObstructions,
            this.menuNewAirspace,
            this.menuNewRadioNavigationAids,
            this.menuNewVrps,
            this.menuNewRoutes});
            this.buttonNewFile.Image = ((System.Drawing.Image)(resources.GetObject("buttonNewFile.Image")));
            this.buttonNewFile.Name = "buttonNewFile";
            this.buttonNewFile.Size = new System.Drawing.Size(81, 22);
            this.buttonNewFile.Text = "New File";
            //
            // menuNewAirfields
            //
            this.menuNewAirfields.Name = "menuNewAirfields";
            this.menuNewAirfields.Size = new System.Drawing.Size(191, 22);
            this.menuNewAirfields.Text = "Airfields";
            this.menuNewAirfields.Click += new System.EventHandler(this.menuNewAirfields_Click);
            //
            // menuNewObstructions
            //
            this.menuNewObstructions.Name = "menuNewObstructions";
            this.menuNewObstructions.Size = new System.Drawing.Size(191, 22);
            this.menuNewObstructions.Text = "Obstructions";
            this.menuNewObstructions.Click += new System.EventHandler(this.menuNewObstructions_Click);
            //
            // menuNewAirspace
            //
            this.menuNewAirspace.Name = "menuNewAirspace";
            this.menuNewAirspace.Size = new System.Drawing.Size(191, 22);
            this.menuNewAirspace.Text = "Airspace";
            this.menuNewAirspace.Click += new System.EventHandler(this.menuNewAirspace_Click);
            //
            // menuNewRadioNavigationAids
            //
            this.menuNewRadioNavigationAids.Name = "menuNewRadioNavigationAids";
            this.menuNewRadioNavigationAids.Size = new System.Drawing.Size(191, 22);
            this.menuNewRadioNavigationAids.Text = "Radio Navigation Aids";
            this.menuNewRadioNavigationAids.Click += new System.EventHandler(this.menuNewRadioNavigationAids_Click);
            //
            // menuNewVrps
            //
            this.menuNewVrps.Name = "menuNewVrps";
            this.menuNewVrps.Size = new System.Drawing.Size(191, 22);
            this.menuNewVrps.Text = "Reporting Points";
            this.menuNewVrps.Click += new System.EventHandler(this.menuNewVrps_Click);
            //
            // menuNewRoutes
            //
            this.menuNewRoutes.Name = "menuNewRoutes";
            this.menuNewRoutes.Size = new System.Drawing.Size(191, 22);
            this.menuNewRoutes.Text = "Routes";
            this.menuNewRoutes.Click += new System.EventHandler(this.menuNewRoutes_Click);
            //
            // buttonSave
            //
            this.buttonSave.Enabled = false;
            this.buttonSave.Image = ((System.Drawing.Image)(resources.GetObject("buttonSave.Image")));
            this.buttonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(68, 22);
            this.buttonSave.Text = "Save All";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            //
            // buttonLive
            //
            this.buttonLive.Alignment = ToolStripItemAlignment.Right;
            this.buttonLive.Image = ((System.Drawing.Image)(resources.GetObject("buttonLive.Image")));
            this.buttonLive.Name = "buttonLive";
            this.buttonLive.Size = new System.Drawing.Size(48, 22);
            this.buttonLive.Text = "Live";
            this.buttonLive.Click += new System.EventHandler(this.buttonLive_Click);
            //
            // buttonViewPlate
            //
            this.buttonViewPlate.Alignment = ToolStripItemAlignment.Right;
            this.buttonViewPlate.Name = "buttonViewPlate";
            this.buttonViewPlate.Size = new System.Drawing.Size(65, 19);
            this.buttonViewPlate.Text = "View Plate";
            this.buttonViewPlate.Click += new System.EventHandler(this.buttonViewPlate_Click);
            //
            // buttonRefresh
            //
            this.buttonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("buttonRefresh.Image")));
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(66, 20);
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.Visible = false;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            //
            // dataListControl1
            //
            this.dataListControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataListControl1.Location = new System.Drawing.Point(0, 0);
            this.dataListControl1.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.dataListControl1.Name = "dataListControl1";
            this.dataListControl1.Size = new System.Drawing.Size(665, 576);
            this.dataListControl1.TabIndex = 0;
            this.dataListControl1.ModifiedChanged += new System.EventHandler(this.dataListControl1_ModifiedChanged);
            //
            // frmMain
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(896, 576);
            this.Controls.Add(this.splitContainer1);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PelroZo Data Creator";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

		private System.Windows.Forms.SplitContainer splitContainer1;
		private DataListControl dataListControl1;
		private System.Windows.Forms.ListView lvwFiles;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton buttonSave;
        private System.Windows.Forms.ToolStripDropDownButton buttonNewFile;
        private System.Windows.Forms.ToolStripMenuItem menuNewAirfields;
        private System.Windows.Forms.ToolStripMenuItem menuNewObstructions;
        private System.Windows.Forms.ToolStripMenuItem menuNewRadioNavigationAids;
        private System.Windows.Forms.ToolStripMenuItem menuNewVrps;
		private System.Windows.Forms.ToolStripMenuItem menuNewAirspace;
		private System.Windows.Forms.ToolStripMenuItem menuNewRoutes;
		private ToolStripButton buttonLive;
		private ToolStripButton buttonViewPlate;
		private ToolStripButton buttonRefresh;
	}
	#endregion
}
