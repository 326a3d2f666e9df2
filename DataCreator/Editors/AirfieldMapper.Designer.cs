namespace DataCreator.Editors
{
	partial class AirfieldMapper
	{
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AirfieldMapper));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnBackgroundMap = new System.Windows.Forms.ToolStripDropDownButton();
			this.menuBackgroundRedrawCoverageArea = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.menuBackgroundMapBing15 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuBackgroundMapBing16 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuBackgroundMapBing17 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuBackgroundMapBingMap14 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuBackgroundMapBingMap15 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuBackgroundMapBingMap16 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuViewInGoogleMaps = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuLoadGeoreferencedPdf = new System.Windows.Forms.ToolStripMenuItem();
			this.btnRunways = new System.Windows.Forms.ToolStripButton();
			this.buttonEntities = new System.Windows.Forms.ToolStripButton();
			this.btnDraft = new System.Windows.Forms.ToolStripButton();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.buttonSnap = new System.Windows.Forms.ToolStripDropDownButton();
			this.menuSnapNone = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSnapVertex = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSnapAngle10 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSnapAngle45 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSnapAngleCustom = new System.Windows.Forms.ToolStripMenuItem();
			this.buttonDocuments = new System.Windows.Forms.ToolStripDropDownButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblInstructions = new System.Windows.Forms.Label();
			this.pbar = new System.Windows.Forms.ProgressBar();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.lvwEntities = new System.Windows.Forms.ListView();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvwRunways = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.toolbarRunways = new System.Windows.Forms.ToolStrip();
			this.buttonNewRunway = new System.Windows.Forms.ToolStripButton();
			this.buttonDrawRunway = new System.Windows.Forms.ToolStripButton();
			this.buttonEditRunway = new System.Windows.Forms.ToolStripButton();
			this.buttonDeleteRunway = new System.Windows.Forms.ToolStripButton();
			this.buttonRedrawRunway = new System.Windows.Forms.ToolStripDropDownButton();
			this.buttonRedrawEntireRunway = new System.Windows.Forms.ToolStripMenuItem();
			this.buttonRedrawD1 = new System.Windows.Forms.ToolStripMenuItem();
			this.buttonRedrawD2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolbarEntities = new System.Windows.Forms.ToolStrip();
			this.btnDraw = new System.Windows.Forms.ToolStripDropDownButton();
			this.menuCreatePerimeter = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuCreateTaxiway = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCreateHold = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuCreateBuilding = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCreateGroundSurface = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCreateGroundSurfaceBorder = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCreateBorderLine = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuCreateSignalSquare = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCreateLineLabel = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuCreateNoiseSensitiveArea = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuCreateTrafficGuidance = new System.Windows.Forms.ToolStripMenuItem();
			this.buttonPlonk = new System.Windows.Forms.ToolStripDropDownButton();
			this.menuPlaceWindsock = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPlaceYellowC = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPlaceFuelPump = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPlaceHelicopterLandingArea = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPlaceBusiness = new System.Windows.Forms.ToolStripMenuItem();
			this.buttonHole = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.buttonDeleteStep = new System.Windows.Forms.ToolStripButton();
			this.buttonNudge = new System.Windows.Forms.ToolStripButton();
			this.buttonTools = new System.Windows.Forms.ToolStripDropDownButton();
			this.menuFlipLabel = new System.Windows.Forms.ToolStripMenuItem();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.toolStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.toolbarRunways.SuspendLayout();
			this.toolbarEntities.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(1024, 11);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(94, 31);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(922, 11);
			this.btnOK.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(94, 31);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(16, 16);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnBackgroundMap,
            this.btnRunways,
            this.buttonEntities,
            this.btnDraft,
            this.toolStripLabel1,
            this.buttonSnap,
            this.buttonDocuments});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(860, 25);
			this.toolStrip1.TabIndex = 7;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// btnBackgroundMap
			// 
			this.btnBackgroundMap.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuBackgroundRedrawCoverageArea,
            this.toolStripMenuItem6,
            this.menuBackgroundMapBing15,
            this.menuBackgroundMapBing16,
            this.menuBackgroundMapBing17,
            this.menuBackgroundMapBingMap14,
            this.menuBackgroundMapBingMap15,
            this.menuBackgroundMapBingMap16,
            this.toolStripSeparator2,
            this.menuViewInGoogleMaps,
            this.toolStripSeparator3,
            this.menuLoadGeoreferencedPdf});
			this.btnBackgroundMap.Enabled = false;
			this.btnBackgroundMap.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnBackgroundMap.Name = "btnBackgroundMap";
			this.btnBackgroundMap.Size = new System.Drawing.Size(55, 22);
			this.btnBackgroundMap.Text = "(none)";
			// 
			// menuBackgroundRedrawCoverageArea
			// 
			this.menuBackgroundRedrawCoverageArea.Name = "menuBackgroundRedrawCoverageArea";
			this.menuBackgroundRedrawCoverageArea.Size = new System.Drawing.Size(233, 22);
			this.menuBackgroundRedrawCoverageArea.Text = "Redraw Coverage Area";
			this.menuBackgroundRedrawCoverageArea.Click += new System.EventHandler(this.menuBackgroundRedrawCoverageArea_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(230, 6);
			// 
			// menuBackgroundMapBing15
			// 
			this.menuBackgroundMapBing15.Name = "menuBackgroundMapBing15";
			this.menuBackgroundMapBing15.Size = new System.Drawing.Size(233, 22);
			this.menuBackgroundMapBing15.Text = "Bing Satellite Imagery Level 15";
			this.menuBackgroundMapBing15.Click += new System.EventHandler(this.menuBackgroundMapBingSatellite15_Click);
			// 
			// menuBackgroundMapBing16
			// 
			this.menuBackgroundMapBing16.Name = "menuBackgroundMapBing16";
			this.menuBackgroundMapBing16.Size = new System.Drawing.Size(233, 22);
			this.menuBackgroundMapBing16.Text = "Bing Satellite Imagery Level 16";
			this.menuBackgroundMapBing16.Click += new System.EventHandler(this.menuBackgroundMapBingSatellite16_Click);
			// 
			// menuBackgroundMapBing17
			// 
			this.menuBackgroundMapBing17.Name = "menuBackgroundMapBing17";
			this.menuBackgroundMapBing17.Size = new System.Drawing.Size(233, 22);
			this.menuBackgroundMapBing17.Text = "Bing Satellite Imagery Level 17";
			this.menuBackgroundMapBing17.Click += new System.EventHandler(this.menuBackgroundMapBingSatellite17_Click);
			// 
			// menuBackgroundMapBingMap14
			// 
			this.menuBackgroundMapBingMap14.Name = "menuBackgroundMapBingMap14";
			this.menuBackgroundMapBingMap14.Size = new System.Drawing.Size(233, 22);
			this.menuBackgroundMapBingMap14.Text = "Bing Road Map Level 14";
			this.menuBackgroundMapBingMap14.Click += new System.EventHandler(this.menuBackgroundMapBingMap14_Click);
			// 
			// menuBackgroundMapBingMap15
			// 
			this.menuBackgroundMapBingMap15.Name = "menuBackgroundMapBingMap15";
			this.menuBackgroundMapBingMap15.Size = new System.Drawing.Size(233, 22);
			this.menuBackgroundMapBingMap15.Text = "Bing Road Map Level 15";
			this.menuBackgroundMapBingMap15.Click += new System.EventHandler(this.menuBackgroundMapBingMap15_Click);
			// 
			// menuBackgroundMapBingMap16
			// 
			this.menuBackgroundMapBingMap16.Name = "menuBackgroundMapBingMap16";
			this.menuBackgroundMapBingMap16.Size = new System.Drawing.Size(233, 22);
			this.menuBackgroundMapBingMap16.Text = "Bing Road Map Level 16";
			this.menuBackgroundMapBingMap16.Click += new System.EventHandler(this.menuBackgroundMapBingMap16_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(230, 6);
			// 
			// menuViewInGoogleMaps
			// 
			this.menuViewInGoogleMaps.Name = "menuViewInGoogleMaps";
			this.menuViewInGoogleMaps.Size = new System.Drawing.Size(233, 22);
			this.menuViewInGoogleMaps.Text = "View in Google Maps";
			this.menuViewInGoogleMaps.Click += new System.EventHandler(this.menuViewInGoogleMaps_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(230, 6);
			// 
			// menuLoadGeoreferencedPdf
			// 
			this.menuLoadGeoreferencedPdf.Name = "menuLoadGeoreferencedPdf";
			this.menuLoadGeoreferencedPdf.Size = new System.Drawing.Size(233, 22);
			this.menuLoadGeoreferencedPdf.Text = "Load Georeferenced PDF...";
			this.menuLoadGeoreferencedPdf.Click += new System.EventHandler(this.menuLoadGeoreferencedPdf_Click);
			// 
			// btnRunways
			// 
			this.btnRunways.Checked = true;
			this.btnRunways.CheckState = System.Windows.Forms.CheckState.Checked;
			this.btnRunways.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnRunways.Name = "btnRunways";
			this.btnRunways.Size = new System.Drawing.Size(58, 22);
			this.btnRunways.Text = "Runways";
			this.btnRunways.Click += new System.EventHandler(this.btnRunways_Click);
			// 
			// buttonEntities
			// 
			this.buttonEntities.Checked = true;
			this.buttonEntities.CheckState = System.Windows.Forms.CheckState.Checked;
			this.buttonEntities.Name = "buttonEntities";
			this.buttonEntities.Size = new System.Drawing.Size(49, 22);
			this.buttonEntities.Text = "Entities";
			this.buttonEntities.Click += new System.EventHandler(this.buttonEntities_Click);
			// 
			// btnDraft
			// 
			this.btnDraft.Checked = true;
			this.btnDraft.CheckState = System.Windows.Forms.CheckState.Checked;
			this.btnDraft.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnDraft.Name = "btnDraft";
			this.btnDraft.Size = new System.Drawing.Size(37, 22);
			this.btnDraft.Text = "Draft";
			this.btnDraft.Click += new System.EventHandler(this.btnDraft_Click);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(39, 22);
			this.toolStripLabel1.Text = "Snap: ";
			// 
			// buttonSnap
			// 
			this.buttonSnap.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSnapNone,
            this.menuSnapVertex,
            this.menuSnapAngle10,
            this.menuSnapAngle45,
            this.menuSnapAngleCustom});
			this.buttonSnap.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonSnap.Name = "buttonSnap";
			this.buttonSnap.Size = new System.Drawing.Size(51, 22);
			this.buttonSnap.Text = "Vertex";
			// 
			// menuSnapNone
			// 
			this.menuSnapNone.Name = "menuSnapNone";
			this.menuSnapNone.Size = new System.Drawing.Size(150, 22);
			this.menuSnapNone.Text = "None";
			this.menuSnapNone.Click += new System.EventHandler(this.menuSnapNone_Click);
			// 
			// menuSnapVertex
			// 
			this.menuSnapVertex.Name = "menuSnapVertex";
			this.menuSnapVertex.Size = new System.Drawing.Size(150, 22);
			this.menuSnapVertex.Text = "Vertex";
			this.menuSnapVertex.Click += new System.EventHandler(this.menuSnapVertex_Click);
			// 
			// menuSnapAngle10
			// 
			this.menuSnapAngle10.Name = "menuSnapAngle10";
			this.menuSnapAngle10.Size = new System.Drawing.Size(150, 22);
			this.menuSnapAngle10.Text = "Angle 10";
			this.menuSnapAngle10.Click += new System.EventHandler(this.menuSnapAngle10_Click);
			// 
			// menuSnapAngle45
			// 
			this.menuSnapAngle45.Name = "menuSnapAngle45";
			this.menuSnapAngle45.Size = new System.Drawing.Size(150, 22);
			this.menuSnapAngle45.Text = "Angle 45";
			this.menuSnapAngle45.Click += new System.EventHandler(this.menuSnapAngle45_Click);
			// 
			// menuSnapAngleCustom
			// 
			this.menuSnapAngleCustom.Enabled = false;
			this.menuSnapAngleCustom.Name = "menuSnapAngleCustom";
			this.menuSnapAngleCustom.Size = new System.Drawing.Size(150, 22);
			this.menuSnapAngleCustom.Text = "Angle Custom";
			this.menuSnapAngleCustom.Click += new System.EventHandler(this.menuSnapAngleCustom_Click);
			// 
			// buttonDocuments
			// 
			this.buttonDocuments.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.buttonDocuments.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonDocuments.Name = "buttonDocuments";
			this.buttonDocuments.Size = new System.Drawing.Size(122, 22);
			this.buttonDocuments.Text = "Airfield Documents";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lblInstructions);
			this.panel1.Controls.Add(this.pbar);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnOK);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 661);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1133, 55);
			this.panel1.TabIndex = 9;
			// 
			// lblInstructions
			// 
			this.lblInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblInstructions.BackColor = System.Drawing.Color.OrangeRed;
			this.lblInstructions.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblInstructions.ForeColor = System.Drawing.Color.White;
			this.lblInstructions.Location = new System.Drawing.Point(270, 15);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(644, 23);
			this.lblInstructions.TabIndex = 8;
			this.lblInstructions.Text = "Instructions";
			this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pbar
			// 
			this.pbar.Location = new System.Drawing.Point(14, 15);
			this.pbar.Name = "pbar";
			this.pbar.Size = new System.Drawing.Size(240, 21);
			this.pbar.TabIndex = 7;
			this.pbar.Visible = false;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.lvwEntities);
			this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
			this.splitContainer1.Panel1.Controls.Add(this.toolbarEntities);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.toolStrip1);
			this.splitContainer1.Size = new System.Drawing.Size(1133, 661);
			this.splitContainer1.SplitterDistance = 268;
			this.splitContainer1.SplitterWidth = 5;
			this.splitContainer1.TabIndex = 10;
			// 
			// lvwEntities
			// 
			this.lvwEntities.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5});
			this.lvwEntities.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwEntities.FullRowSelect = true;
			this.lvwEntities.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvwEntities.HideSelection = false;
			this.lvwEntities.Location = new System.Drawing.Point(0, 27);
			this.lvwEntities.Name = "lvwEntities";
			this.lvwEntities.Size = new System.Drawing.Size(268, 460);
			this.lvwEntities.TabIndex = 33;
			this.lvwEntities.UseCompatibleStateImageBehavior = false;
			this.lvwEntities.View = System.Windows.Forms.View.Details;
			this.lvwEntities.ItemActivate += new System.EventHandler(this.sgEntities_RowActivated);
			this.lvwEntities.SelectedIndexChanged += new System.EventHandler(this.sgEntities_SelectionChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvwRunways);
			this.groupBox1.Controls.Add(this.toolbarRunways);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox1.Location = new System.Drawing.Point(0, 487);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(268, 174);
			this.groupBox1.TabIndex = 32;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Runways";
			// 
			// lvwRunways
			// 
			this.lvwRunways.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
			this.lvwRunways.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwRunways.FullRowSelect = true;
			this.lvwRunways.HideSelection = false;
			this.lvwRunways.Location = new System.Drawing.Point(3, 44);
			this.lvwRunways.MultiSelect = false;
			this.lvwRunways.Name = "lvwRunways";
			this.lvwRunways.Size = new System.Drawing.Size(262, 127);
			this.lvwRunways.TabIndex = 5;
			this.lvwRunways.UseCompatibleStateImageBehavior = false;
			this.lvwRunways.View = System.Windows.Forms.View.Details;
			this.lvwRunways.ItemActivate += new System.EventHandler(this.lvwRunways_ItemActivate);
			this.lvwRunways.SelectedIndexChanged += new System.EventHandler(this.lvwRunways_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Identifier";
			this.columnHeader1.Width = 67;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Dimensions";
			this.columnHeader2.Width = 86;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Surface";
			this.columnHeader3.Width = 81;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Notes";
			this.columnHeader4.Width = 68;
			// 
			// toolbarRunways
			// 
			this.toolbarRunways.CanOverflow = false;
			this.toolbarRunways.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolbarRunways.ImageScalingSize = new System.Drawing.Size(16, 16);
			this.toolbarRunways.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonNewRunway,
            this.buttonDrawRunway,
            this.buttonEditRunway,
            this.buttonDeleteRunway,
            this.buttonRedrawRunway});
			this.toolbarRunways.Location = new System.Drawing.Point(3, 17);
			this.toolbarRunways.Name = "toolbarRunways";
			this.toolbarRunways.Size = new System.Drawing.Size(262, 27);
			this.toolbarRunways.TabIndex = 3;
			this.toolbarRunways.Text = "toolStrip3";
			// 
			// buttonNewRunway
			// 
			this.buttonNewRunway.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonNewRunway.Image = ((System.Drawing.Image)(resources.GetObject("buttonNewRunway.Image")));
			this.buttonNewRunway.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonNewRunway.Name = "buttonNewRunway";
			this.buttonNewRunway.Size = new System.Drawing.Size(24, 24);
			this.buttonNewRunway.Text = "New";
			this.buttonNewRunway.Click += new System.EventHandler(this.buttonNewRunway_Click);
			// 
			// buttonDrawRunway
			// 
			this.buttonDrawRunway.Name = "buttonDrawRunway";
			this.buttonDrawRunway.Size = new System.Drawing.Size(38, 24);
			this.buttonDrawRunway.Text = "Draw";
			this.buttonDrawRunway.Click += new System.EventHandler(this.buttonDrawRunway_Click);
			// 
			// buttonEditRunway
			// 
			this.buttonEditRunway.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonEditRunway.Enabled = false;
			this.buttonEditRunway.Image = ((System.Drawing.Image)(resources.GetObject("buttonEditRunway.Image")));
			this.buttonEditRunway.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonEditRunway.Name = "buttonEditRunway";
			this.buttonEditRunway.Size = new System.Drawing.Size(24, 24);
			this.buttonEditRunway.Text = "Edit";
			this.buttonEditRunway.Click += new System.EventHandler(this.buttonEditRunway_Click);
			// 
			// buttonDeleteRunway
			// 
			this.buttonDeleteRunway.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonDeleteRunway.Enabled = false;
			this.buttonDeleteRunway.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeleteRunway.Image")));
			this.buttonDeleteRunway.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonDeleteRunway.Name = "buttonDeleteRunway";
			this.buttonDeleteRunway.Size = new System.Drawing.Size(24, 24);
			this.buttonDeleteRunway.Text = "Delete";
			this.buttonDeleteRunway.Click += new System.EventHandler(this.buttonDeleteRunway_Click);
			// 
			// buttonRedrawRunway
			// 
			this.buttonRedrawRunway.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonRedrawEntireRunway,
            this.buttonRedrawD1,
            this.buttonRedrawD2});
			this.buttonRedrawRunway.Enabled = false;
			this.buttonRedrawRunway.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonRedrawRunway.Name = "buttonRedrawRunway";
			this.buttonRedrawRunway.Size = new System.Drawing.Size(59, 24);
			this.buttonRedrawRunway.Text = "Redraw";
			this.buttonRedrawRunway.DropDownOpening += new System.EventHandler(this.buttonRedrawRunway_DropDownOpening);
			// 
			// buttonRedrawEntireRunway
			// 
			this.buttonRedrawEntireRunway.Name = "buttonRedrawEntireRunway";
			this.buttonRedrawEntireRunway.Size = new System.Drawing.Size(149, 22);
			this.buttonRedrawEntireRunway.Text = "Entire Runway";
			this.buttonRedrawEntireRunway.Click += new System.EventHandler(this.btnRedrawRunway_Click);
			// 
			// buttonRedrawD1
			// 
			this.buttonRedrawD1.Name = "buttonRedrawD1";
			this.buttonRedrawD1.Size = new System.Drawing.Size(149, 22);
			this.buttonRedrawD1.Text = "D1";
			this.buttonRedrawD1.Click += new System.EventHandler(this.buttonRedrawD1_Click);
			// 
			// buttonRedrawD2
			// 
			this.buttonRedrawD2.Name = "buttonRedrawD2";
			this.buttonRedrawD2.Size = new System.Drawing.Size(149, 22);
			this.buttonRedrawD2.Text = "D2";
			this.buttonRedrawD2.Click += new System.EventHandler(this.buttonRedrawD1_Click);
			// 
			// toolbarEntities
			// 
			this.toolbarEntities.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolbarEntities.ImageScalingSize = new System.Drawing.Size(16, 16);
			this.toolbarEntities.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnDraw,
            this.buttonPlonk,
            this.buttonHole,
            this.toolStripSeparator1,
            this.buttonDeleteStep,
            this.buttonNudge,
            this.buttonTools});
			this.toolbarEntities.Location = new System.Drawing.Point(0, 0);
			this.toolbarEntities.Name = "toolbarEntities";
			this.toolbarEntities.Size = new System.Drawing.Size(268, 27);
			this.toolbarEntities.TabIndex = 10;
			this.toolbarEntities.Text = "toolStrip2";
			// 
			// btnDraw
			// 
			this.btnDraw.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCreatePerimeter,
            this.toolStripMenuItem1,
            this.menuCreateTaxiway,
            this.menuCreateHold,
            this.toolStripMenuItem3,
            this.menuCreateBuilding,
            this.menuCreateGroundSurface,
            this.menuCreateGroundSurfaceBorder,
            this.menuCreateBorderLine,
            this.toolStripMenuItem2,
            this.menuCreateSignalSquare,
            this.menuCreateLineLabel,
            this.toolStripMenuItem4,
            this.menuCreateNoiseSensitiveArea,
            this.toolStripMenuItem5,
            this.menuCreateTrafficGuidance});
			this.btnDraw.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnDraw.Name = "btnDraw";
			this.btnDraw.Size = new System.Drawing.Size(47, 24);
			this.btnDraw.Text = "Draw";
			// 
			// menuCreatePerimeter
			// 
			this.menuCreatePerimeter.Name = "menuCreatePerimeter";
			this.menuCreatePerimeter.Size = new System.Drawing.Size(226, 22);
			this.menuCreatePerimeter.Text = "Perimeter";
			this.menuCreatePerimeter.Click += new System.EventHandler(this.menuCreatePerimeter_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(223, 6);
			// 
			// menuCreateTaxiway
			// 
			this.menuCreateTaxiway.Name = "menuCreateTaxiway";
			this.menuCreateTaxiway.Size = new System.Drawing.Size(226, 22);
			this.menuCreateTaxiway.Text = "Taxiway";
			this.menuCreateTaxiway.Click += new System.EventHandler(this.menuCreateTaxiway_Click);
			// 
			// menuCreateHold
			// 
			this.menuCreateHold.Name = "menuCreateHold";
			this.menuCreateHold.Size = new System.Drawing.Size(226, 22);
			this.menuCreateHold.Text = "Hold";
			this.menuCreateHold.Click += new System.EventHandler(this.menuCreateHold_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(223, 6);
			// 
			// menuCreateBuilding
			// 
			this.menuCreateBuilding.Name = "menuCreateBuilding";
			this.menuCreateBuilding.Size = new System.Drawing.Size(226, 22);
			this.menuCreateBuilding.Text = "Building";
			this.menuCreateBuilding.Click += new System.EventHandler(this.menuCreateBuilding_Click);
			// 
			// menuCreateGroundSurface
			// 
			this.menuCreateGroundSurface.Name = "menuCreateGroundSurface";
			this.menuCreateGroundSurface.Size = new System.Drawing.Size(226, 22);
			this.menuCreateGroundSurface.Text = "Ground Surface";
			this.menuCreateGroundSurface.Click += new System.EventHandler(this.menuCreateGroundSurface_Click);
			// 
			// menuCreateGroundSurfaceBorder
			// 
			this.menuCreateGroundSurfaceBorder.Name = "menuCreateGroundSurfaceBorder";
			this.menuCreateGroundSurfaceBorder.Size = new System.Drawing.Size(226, 22);
			this.menuCreateGroundSurfaceBorder.Text = "Ground Surface with Border";
			this.menuCreateGroundSurfaceBorder.Click += new System.EventHandler(this.menuCreateGroundSurfaceBorder_Click);
			// 
			// menuCreateBorderLine
			// 
			this.menuCreateBorderLine.Name = "menuCreateBorderLine";
			this.menuCreateBorderLine.Size = new System.Drawing.Size(226, 22);
			this.menuCreateBorderLine.Text = "Border Line";
			this.menuCreateBorderLine.Click += new System.EventHandler(this.menuCreateBorderLine_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(223, 6);
			// 
			// menuCreateSignalSquare
			// 
			this.menuCreateSignalSquare.Name = "menuCreateSignalSquare";
			this.menuCreateSignalSquare.Size = new System.Drawing.Size(226, 22);
			this.menuCreateSignalSquare.Text = "Signal Square";
			this.menuCreateSignalSquare.Click += new System.EventHandler(this.menuCreateSignalSquare_Click);
			// 
			// menuCreateLineLabel
			// 
			this.menuCreateLineLabel.Name = "menuCreateLineLabel";
			this.menuCreateLineLabel.Size = new System.Drawing.Size(226, 22);
			this.menuCreateLineLabel.Text = "Label (Line)";
			this.menuCreateLineLabel.Click += new System.EventHandler(this.menuCreateLineLabel_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(223, 6);
			// 
			// menuCreateNoiseSensitiveArea
			// 
			this.menuCreateNoiseSensitiveArea.Name = "menuCreateNoiseSensitiveArea";
			this.menuCreateNoiseSensitiveArea.Size = new System.Drawing.Size(226, 22);
			this.menuCreateNoiseSensitiveArea.Text = "Noise Sensitive Area";
			this.menuCreateNoiseSensitiveArea.Click += new System.EventHandler(this.menuCreateNoiseSensitiveArea_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(223, 6);
			// 
			// menuCreateTrafficGuidance
			// 
			this.menuCreateTrafficGuidance.Name = "menuCreateTrafficGuidance";
			this.menuCreateTrafficGuidance.Size = new System.Drawing.Size(226, 22);
			this.menuCreateTrafficGuidance.Text = "Traffic Guidance and Circuits";
			this.menuCreateTrafficGuidance.Click += new System.EventHandler(this.menuCreateTrafficGuidance_Click);
			// 
			// buttonPlonk
			// 
			this.buttonPlonk.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPlaceWindsock,
            this.menuPlaceYellowC,
            this.menuPlaceFuelPump,
            this.menuPlaceHelicopterLandingArea,
            this.menuPlaceBusiness});
			this.buttonPlonk.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonPlonk.Name = "buttonPlonk";
			this.buttonPlonk.Size = new System.Drawing.Size(50, 24);
			this.buttonPlonk.Text = "Plonk";
			// 
			// menuPlaceWindsock
			// 
			this.menuPlaceWindsock.Name = "menuPlaceWindsock";
			this.menuPlaceWindsock.Size = new System.Drawing.Size(202, 22);
			this.menuPlaceWindsock.Text = "Windsock";
			this.menuPlaceWindsock.Click += new System.EventHandler(this.menuPlaceWindsock_Click);
			// 
			// menuPlaceYellowC
			// 
			this.menuPlaceYellowC.Name = "menuPlaceYellowC";
			this.menuPlaceYellowC.Size = new System.Drawing.Size(202, 22);
			this.menuPlaceYellowC.Text = "Yellow C";
			this.menuPlaceYellowC.Click += new System.EventHandler(this.menuPlaceYellowC_Click);
			// 
			// menuPlaceFuelPump
			// 
			this.menuPlaceFuelPump.Name = "menuPlaceFuelPump";
			this.menuPlaceFuelPump.Size = new System.Drawing.Size(202, 22);
			this.menuPlaceFuelPump.Text = "Fuel Pump";
			this.menuPlaceFuelPump.Click += new System.EventHandler(this.menuPlaceFuelPump_Click);
			// 
			// menuPlaceHelicopterLandingArea
			// 
			this.menuPlaceHelicopterLandingArea.Name = "menuPlaceHelicopterLandingArea";
			this.menuPlaceHelicopterLandingArea.Size = new System.Drawing.Size(202, 22);
			this.menuPlaceHelicopterLandingArea.Text = "Helicopter Landing Area";
			this.menuPlaceHelicopterLandingArea.Click += new System.EventHandler(this.menuPlaceHelicopterLandingArea_Click);
			// 
			// menuPlaceBusiness
			// 
			this.menuPlaceBusiness.Name = "menuPlaceBusiness";
			this.menuPlaceBusiness.Size = new System.Drawing.Size(202, 22);
			this.menuPlaceBusiness.Text = "Business";
			this.menuPlaceBusiness.Click += new System.EventHandler(this.menuPlaceBusiness_Click);
			// 
			// buttonHole
			// 
			this.buttonHole.Name = "buttonHole";
			this.buttonHole.Size = new System.Drawing.Size(36, 24);
			this.buttonHole.Text = "Hole";
			this.buttonHole.Click += new System.EventHandler(this.buttonHole_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
			// 
			// buttonDeleteStep
			// 
			this.buttonDeleteStep.Enabled = false;
			this.buttonDeleteStep.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeleteStep.Image")));
			this.buttonDeleteStep.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonDeleteStep.Name = "buttonDeleteStep";
			this.buttonDeleteStep.Size = new System.Drawing.Size(24, 24);
			this.buttonDeleteStep.Click += new System.EventHandler(this.buttonDeleteStep_Click);
			// 
			// buttonNudge
			// 
			this.buttonNudge.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonNudge.Name = "buttonNudge";
			this.buttonNudge.Size = new System.Drawing.Size(23, 24);
			this.buttonNudge.Text = "N";
			this.buttonNudge.Click += new System.EventHandler(this.buttonNudge_Click);
			// 
			// buttonTools
			// 
			this.buttonTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFlipLabel});
			this.buttonTools.Name = "buttonTools";
			this.buttonTools.Size = new System.Drawing.Size(27, 24);
			this.buttonTools.Text = "X";
			this.buttonTools.DropDownOpening += new System.EventHandler(this.buttonTools_DropDownOpening);
			// 
			// menuFlipLabel
			// 
			this.menuFlipLabel.Name = "menuFlipLabel";
			this.menuFlipLabel.Size = new System.Drawing.Size(124, 22);
			this.menuFlipLabel.Text = "Flip Label";
			this.menuFlipLabel.Click += new System.EventHandler(this.menuFlipLabel_Click);
			// 
			// columnHeader5
			// 
			this.columnHeader5.Width = 245;
			// 
			// AirfieldMapper
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(1133, 716);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.KeyPreview = true;
			this.Name = "AirfieldMapper";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Map Airfield";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.AirfieldMapper_Load);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AirfieldMapper_KeyPress);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.toolbarRunways.ResumeLayout(false);
			this.toolbarRunways.PerformLayout();
			this.toolbarEntities.ResumeLayout(false);
			this.toolbarEntities.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ToolStripDropDownButton btnBackgroundMap;
		private System.Windows.Forms.ToolStripMenuItem menuBackgroundMapBing16;
		private System.Windows.Forms.ToolStripMenuItem menuBackgroundMapBing17;
		private System.Windows.Forms.ProgressBar pbar;
		private System.Windows.Forms.ToolStripButton btnDraft;
		private System.Windows.Forms.ToolStripButton btnRunways;
		private System.Windows.Forms.ToolStrip toolbarEntities;
		private System.Windows.Forms.ToolStripDropDownButton btnDraw;
		private System.Windows.Forms.ToolStripMenuItem menuCreatePerimeter;
		private System.Windows.Forms.ToolStripMenuItem menuCreateGroundSurface;
		private System.Windows.Forms.ToolStripMenuItem menuCreateBuilding;
		private System.Windows.Forms.ToolStripMenuItem menuCreateSignalSquare;
		private System.Windows.Forms.ToolStripButton buttonDeleteStep;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripDropDownButton buttonSnap;
		private System.Windows.Forms.ToolStripMenuItem menuSnapNone;
		private System.Windows.Forms.ToolStripMenuItem menuSnapVertex;
		private System.Windows.Forms.ToolStripMenuItem menuSnapAngle10;
		private System.Windows.Forms.ToolStripMenuItem menuCreateGroundSurfaceBorder;
		private System.Windows.Forms.ToolStripMenuItem menuCreateBorderLine;
		private System.Windows.Forms.ToolStripMenuItem menuCreateLineLabel;
		private System.Windows.Forms.ToolStripDropDownButton buttonPlonk;
		private System.Windows.Forms.ToolStripMenuItem menuPlaceWindsock;
		private System.Windows.Forms.ToolStripMenuItem menuPlaceYellowC;
		private System.Windows.Forms.ToolStripMenuItem menuPlaceFuelPump;
		private System.Windows.Forms.ToolStripMenuItem menuPlaceHelicopterLandingArea;
		private System.Windows.Forms.ToolStripMenuItem menuCreateHold;
		private System.Windows.Forms.ToolStripMenuItem menuCreateTaxiway;
		private System.Windows.Forms.ToolStripButton buttonHole;
		private System.Windows.Forms.Label lblInstructions;
		private System.Windows.Forms.ToolStripButton buttonNudge;
		private System.Windows.Forms.ToolStripMenuItem menuSnapAngle45;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripDropDownButton buttonDocuments;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem menuCreateNoiseSensitiveArea;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ToolStrip toolbarRunways;
		private System.Windows.Forms.ToolStripButton buttonNewRunway;
		private System.Windows.Forms.ToolStripButton buttonEditRunway;
		private System.Windows.Forms.ToolStripButton buttonDeleteRunway;
		private System.Windows.Forms.ToolStripButton buttonDrawRunway;
		private System.Windows.Forms.ToolStripMenuItem menuPlaceBusiness;
		private System.Windows.Forms.ToolStripButton buttonEntities;
		private System.Windows.Forms.ToolStripDropDownButton buttonTools;
		private System.Windows.Forms.ToolStripMenuItem menuFlipLabel;
		private System.Windows.Forms.ToolStripMenuItem menuBackgroundMapBingMap16;
		private System.Windows.Forms.ToolStripMenuItem menuBackgroundMapBing15;
		private System.Windows.Forms.ToolStripMenuItem menuBackgroundMapBingMap15;
		private System.Windows.Forms.ToolStripMenuItem menuBackgroundMapBingMap14;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem menuCreateTrafficGuidance;
		private System.Windows.Forms.ToolStripMenuItem menuSnapAngleCustom;
		private System.Windows.Forms.ToolStripDropDownButton buttonRedrawRunway;
		private System.Windows.Forms.ToolStripMenuItem buttonRedrawEntireRunway;
		private System.Windows.Forms.ToolStripMenuItem buttonRedrawD1;
		private System.Windows.Forms.ToolStripMenuItem buttonRedrawD2;
		private System.Windows.Forms.ToolStripMenuItem menuBackgroundRedrawCoverageArea;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem menuLoadGeoreferencedPdf;
		private System.Windows.Forms.ToolStripMenuItem menuViewInGoogleMaps;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ListView lvwRunways;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ListView lvwEntities;
		private System.Windows.Forms.ColumnHeader columnHeader5;
	}
}
