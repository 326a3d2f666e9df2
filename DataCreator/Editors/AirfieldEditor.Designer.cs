namespace DataCreator.Editors
{
	partial class AirfieldEditor
	{
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.tabRunways = new System.Windows.Forms.TabPage();
			this.tabRadio = new System.Windows.Forms.TabPage();
			this.tabFuel = new System.Windows.Forms.TabPage();
			this.tabCircuits = new System.Windows.Forms.TabPage();
			this.labelName = new System.Windows.Forms.Label();
			this.textName = new System.Windows.Forms.TextBox();
			this.labelPosition = new System.Windows.Forms.Label();
			this.textPosition = new System.Windows.Forms.TextBox();
			this.labelIcao = new System.Windows.Forms.Label();
			this.textIcao = new System.Windows.Forms.TextBox();
			this.labelLocalIdentifier = new System.Windows.Forms.Label();
			this.textLocalIdentifier = new System.Windows.Forms.TextBox();
			this.labelTrafficType = new System.Windows.Forms.Label();
			this.comboTrafficType = new System.Windows.Forms.ComboBox();
			this.labelFacilityType = new System.Windows.Forms.Label();
			this.comboFacilityType = new System.Windows.Forms.ComboBox();
			this.labelLastUpdated = new System.Windows.Forms.Label();
			this.textLastUpdated = new System.Windows.Forms.TextBox();
			this.labelTelephone = new System.Windows.Forms.Label();
			this.textTelephone = new System.Windows.Forms.TextBox();
			this.labelUrl = new System.Windows.Forms.Label();
			this.textUrl = new System.Windows.Forms.TextBox();
			this.labelEmail = new System.Windows.Forms.Label();
			this.textEmail = new System.Windows.Forms.TextBox();
			this.lvwRunways = new System.Windows.Forms.ListView();
			this.columnRunwayIdentifier = new System.Windows.Forms.ColumnHeader();
			this.columnRunwaySize = new System.Windows.Forms.ColumnHeader();
			this.columnRunwaySurface = new System.Windows.Forms.ColumnHeader();
			this.columnRunwayNotes = new System.Windows.Forms.ColumnHeader();
			this.btnNewRunway = new System.Windows.Forms.Button();
			this.btnEditRunway = new System.Windows.Forms.Button();
			this.btnDeleteRunway = new System.Windows.Forms.Button();
			this.btnMapAirfield = new System.Windows.Forms.Button();
			this.lvwFrequencies = new System.Windows.Forms.ListView();
			this.columnDesignation = new System.Windows.Forms.ColumnHeader();
			this.columnCallsign = new System.Windows.Forms.ColumnHeader();
			this.columnFrequency = new System.Windows.Forms.ColumnHeader();
			this.labelDesignation = new System.Windows.Forms.Label();
			this.textDesignation = new System.Windows.Forms.TextBox();
			this.labelCallsign = new System.Windows.Forms.Label();
			this.textCallsign = new System.Windows.Forms.TextBox();
			this.labelQualifier = new System.Windows.Forms.Label();
			this.textQualifier = new System.Windows.Forms.TextBox();
			this.labelFrequency = new System.Windows.Forms.Label();
			this.textFrequency = new Garvelix.PelroZo.UI.DoubleTextBox();
			this.btnAddFrequency = new System.Windows.Forms.Button();
			this.btnUpdateFrequency = new System.Windows.Forms.Button();
			this.btnRemoveFrequency = new System.Windows.Forms.Button();
			this.lvwFuel = new System.Windows.Forms.ListView();
			this.columnFuelType = new System.Windows.Forms.ColumnHeader();
			this.columnFuelComments = new System.Windows.Forms.ColumnHeader();
			this.labelFuelType = new System.Windows.Forms.Label();
			this.comboFuelType = new System.Windows.Forms.ComboBox();
			this.labelFuelComments = new System.Windows.Forms.Label();
			this.textFuelComments = new System.Windows.Forms.TextBox();
			this.btnAddFuel = new System.Windows.Forms.Button();
			this.btnUpdateFuel = new System.Windows.Forms.Button();
			this.btnRemoveFuel = new System.Windows.Forms.Button();
			this.lvwCircuits = new System.Windows.Forms.ListView();
			this.columnCircuitRunway = new System.Windows.Forms.ColumnHeader();
			this.columnCircuitDirection = new System.Windows.Forms.ColumnHeader();
			this.columnCircuitLevel = new System.Windows.Forms.ColumnHeader();
			this.labelCircuitRunway = new System.Windows.Forms.Label();
			this.textCircuitRunway = new System.Windows.Forms.TextBox();
			this.labelCircuitDirection = new System.Windows.Forms.Label();
			this.comboCircuitDirection = new System.Windows.Forms.ComboBox();
			this.labelCircuitLevelKind = new System.Windows.Forms.Label();
			this.comboCircuitLevelKind = new System.Windows.Forms.ComboBox();
			this.labelCircuitLevel = new System.Windows.Forms.Label();
			this.textCircuitLevel = new Garvelix.PelroZo.UI.Int32TextBox();
			this.btnAddCircuit = new System.Windows.Forms.Button();
			this.btnUpdateCircuit = new System.Windows.Forms.Button();
			this.btnRemoveCircuit = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.tabGeneral.SuspendLayout();
			this.tabRunways.SuspendLayout();
			this.tabRadio.SuspendLayout();
			this.tabFuel.SuspendLayout();
			this.tabCircuits.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl.Location = new System.Drawing.Point(12, 12);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(600, 440);
			this.tabControl.TabIndex = 0;
			this.tabControl.Controls.Add(this.tabGeneral);
			this.tabControl.Controls.Add(this.tabRunways);
			this.tabControl.Controls.Add(this.tabRadio);
			this.tabControl.Controls.Add(this.tabFuel);
			this.tabControl.Controls.Add(this.tabCircuits);
			// 
			// tabGeneral
			// 
			this.tabGeneral.Location = new System.Drawing.Point(4, 24);
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
			this.tabGeneral.Size = new System.Drawing.Size(592, 412);
			this.tabGeneral.TabIndex = 0;
			this.tabGeneral.Text = "General";
			this.tabGeneral.UseVisualStyleBackColor = true;
			this.tabGeneral.Controls.Add(this.labelName);
			this.tabGeneral.Controls.Add(this.textName);
			this.tabGeneral.Controls.Add(this.labelPosition);
			this.tabGeneral.Controls.Add(this.textPosition);
			this.tabGeneral.Controls.Add(this.labelIcao);
			this.tabGeneral.Controls.Add(this.textIcao);
			this.tabGeneral.Controls.Add(this.labelLocalIdentifier);
			this.tabGeneral.Controls.Add(this.textLocalIdentifier);
			this.tabGeneral.Controls.Add(this.labelTrafficType);
			this.tabGeneral.Controls.Add(this.comboTrafficType);
			this.tabGeneral.Controls.Add(this.labelFacilityType);
			this.tabGeneral.Controls.Add(this.comboFacilityType);
			this.tabGeneral.Controls.Add(this.labelLastUpdated);
			this.tabGeneral.Controls.Add(this.textLastUpdated);
			this.tabGeneral.Controls.Add(this.labelTelephone);
			this.tabGeneral.Controls.Add(this.textTelephone);
			this.tabGeneral.Controls.Add(this.labelUrl);
			this.tabGeneral.Controls.Add(this.textUrl);
			this.tabGeneral.Controls.Add(this.labelEmail);
			this.tabGeneral.Controls.Add(this.textEmail);
			// 
			// tabRunways
			// 
			this.tabRunways.Location = new System.Drawing.Point(4, 24);
			this.tabRunways.Name = "tabRunways";
			this.tabRunways.Padding = new System.Windows.Forms.Padding(3);
			this.tabRunways.Size = new System.Drawing.Size(592, 412);
			this.tabRunways.TabIndex = 1;
			this.tabRunways.Text = "Runways";
			this.tabRunways.UseVisualStyleBackColor = true;
			this.tabRunways.Controls.Add(this.lvwRunways);
			this.tabRunways.Controls.Add(this.btnNewRunway);
			this.tabRunways.Controls.Add(this.btnEditRunway);
			this.tabRunways.Controls.Add(this.btnDeleteRunway);
			this.tabRunways.Controls.Add(this.btnMapAirfield);
			// 
			// tabRadio
			// 
			this.tabRadio.Location = new System.Drawing.Point(4, 24);
			this.tabRadio.Name = "tabRadio";
			this.tabRadio.Padding = new System.Windows.Forms.Padding(3);
			this.tabRadio.Size = new System.Drawing.Size(592, 412);
			this.tabRadio.TabIndex = 2;
			this.tabRadio.Text = "Radio";
			this.tabRadio.UseVisualStyleBackColor = true;
			this.tabRadio.Controls.Add(this.lvwFrequencies);
			this.tabRadio.Controls.Add(this.labelDesignation);
			this.tabRadio.Controls.Add(this.textDesignation);
			this.tabRadio.Controls.Add(this.labelCallsign);
			this.tabRadio.Controls.Add(this.textCallsign);
			this.tabRadio.Controls.Add(this.labelQualifier);
			this.tabRadio.Controls.Add(this.textQualifier);
			this.tabRadio.Controls.Add(this.labelFrequency);
			this.tabRadio.Controls.Add(this.textFrequency);
			this.tabRadio.Controls.Add(this.btnAddFrequency);
			this.tabRadio.Controls.Add(this.btnUpdateFrequency);
			this.tabRadio.Controls.Add(this.btnRemoveFrequency);
			// 
			// tabFuel
			// 
			this.tabFuel.Location = new System.Drawing.Point(4, 24);
			this.tabFuel.Name = "tabFuel";
			this.tabFuel.Padding = new System.Windows.Forms.Padding(3);
			this.tabFuel.Size = new System.Drawing.Size(592, 412);
			this.tabFuel.TabIndex = 3;
			this.tabFuel.Text = "Fuel";
			this.tabFuel.UseVisualStyleBackColor = true;
			this.tabFuel.Controls.Add(this.lvwFuel);
			this.tabFuel.Controls.Add(this.labelFuelType);
			this.tabFuel.Controls.Add(this.comboFuelType);
			this.tabFuel.Controls.Add(this.labelFuelComments);
			this.tabFuel.Controls.Add(this.textFuelComments);
			this.tabFuel.Controls.Add(this.btnAddFuel);
			this.tabFuel.Controls.Add(this.btnUpdateFuel);
			this.tabFuel.Controls.Add(this.btnRemoveFuel);
			// 
			// tabCircuits
			// 
			this.tabCircuits.Location = new System.Drawing.Point(4, 24);
			this.tabCircuits.Name = "tabCircuits";
			this.tabCircuits.Padding = new System.Windows.Forms.Padding(3);
			this.tabCircuits.Size = new System.Drawing.Size(592, 412);
			this.tabCircuits.TabIndex = 4;
			this.tabCircuits.Text = "Circuits";
			this.tabCircuits.UseVisualStyleBackColor = true;
			this.tabCircuits.Controls.Add(this.lvwCircuits);
			this.tabCircuits.Controls.Add(this.labelCircuitRunway);
			this.tabCircuits.Controls.Add(this.textCircuitRunway);
			this.tabCircuits.Controls.Add(this.labelCircuitDirection);
			this.tabCircuits.Controls.Add(this.comboCircuitDirection);
			this.tabCircuits.Controls.Add(this.labelCircuitLevelKind);
			this.tabCircuits.Controls.Add(this.comboCircuitLevelKind);
			this.tabCircuits.Controls.Add(this.labelCircuitLevel);
			this.tabCircuits.Controls.Add(this.textCircuitLevel);
			this.tabCircuits.Controls.Add(this.btnAddCircuit);
			this.tabCircuits.Controls.Add(this.btnUpdateCircuit);
			this.tabCircuits.Controls.Add(this.btnRemoveCircuit);
			// 
			// labelName
			// 
			this.labelName.AutoSize = true;
			this.labelName.Location = new System.Drawing.Point(12, 15);
			this.labelName.Name = "labelName";
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name:";
			// 
			// textName
			// 
			this.textName.Location = new System.Drawing.Point(150, 12);
			this.textName.Name = "textName";
			this.textName.Size = new System.Drawing.Size(400, 23);
			this.textName.TabIndex = 1;
			// 
			// labelPosition
			// 
			this.labelPosition.AutoSize = true;
			this.labelPosition.Location = new System.Drawing.Point(12, 44);
			this.labelPosition.Name = "labelPosition";
			this.labelPosition.TabIndex = 2;
			this.labelPosition.Text = "Position:";
			// 
			// textPosition
			// 
			this.textPosition.Location = new System.Drawing.Point(150, 41);
			this.textPosition.Name = "textPosition";
			this.textPosition.Size = new System.Drawing.Size(400, 23);
			this.textPosition.TabIndex = 3;
			// 
			// labelIcao
			// 
			this.labelIcao.AutoSize = true;
			this.labelIcao.Location = new System.Drawing.Point(12, 73);
			this.labelIcao.Name = "labelIcao";
			this.labelIcao.TabIndex = 4;
			this.labelIcao.Text = "ICAO identifier:";
			// 
			// textIcao
			// 
			this.textIcao.Location = new System.Drawing.Point(150, 70);
			this.textIcao.Name = "textIcao";
			this.textIcao.Size = new System.Drawing.Size(80, 23);
			this.textIcao.TabIndex = 5;
			// 
			// labelLocalIdentifier
			// 
			this.labelLocalIdentifier.AutoSize = true;
			this.labelLocalIdentifier.Location = new System.Drawing.Point(12, 102);
			this.labelLocalIdentifier.Name = "labelLocalIdentifier";
			this.labelLocalIdentifier.TabIndex = 6;
			this.labelLocalIdentifier.Text = "Local identifier:";
			// 
			// textLocalIdentifier
			// 
			this.textLocalIdentifier.Location = new System.Drawing.Point(150, 99);
			this.textLocalIdentifier.Name = "textLocalIdentifier";
			this.textLocalIdentifier.Size = new System.Drawing.Size(80, 23);
			this.textLocalIdentifier.TabIndex = 7;
			// 
			// labelTrafficType
			// 
			this.labelTrafficType.AutoSize = true;
			this.labelTrafficType.Location = new System.Drawing.Point(12, 131);
			this.labelTrafficType.Name = "labelTrafficType";
			this.labelTrafficType.TabIndex = 8;
			this.labelTrafficType.Text = "Traffic type:";
			// 
			// comboTrafficType
			// 
			this.comboTrafficType.Location = new System.Drawing.Point(150, 128);
			this.comboTrafficType.Name = "comboTrafficType";
			this.comboTrafficType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboTrafficType.FormattingEnabled = true;
			this.comboTrafficType.Size = new System.Drawing.Size(400, 23);
			this.comboTrafficType.TabIndex = 9;
			// 
			// labelFacilityType
			// 
			this.labelFacilityType.AutoSize = true;
			this.labelFacilityType.Location = new System.Drawing.Point(12, 160);
			this.labelFacilityType.Name = "labelFacilityType";
			this.labelFacilityType.TabIndex = 10;
			this.labelFacilityType.Text = "Facility type:";
			// 
			// comboFacilityType
			// 
			this.comboFacilityType.Location = new System.Drawing.Point(150, 157);
			this.comboFacilityType.Name = "comboFacilityType";
			this.comboFacilityType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboFacilityType.FormattingEnabled = true;
			this.comboFacilityType.Size = new System.Drawing.Size(400, 23);
			this.comboFacilityType.TabIndex = 11;
			// 
			// labelLastUpdated
			// 
			this.labelLastUpdated.AutoSize = true;
			this.labelLastUpdated.Location = new System.Drawing.Point(12, 189);
			this.labelLastUpdated.Name = "labelLastUpdated";
			this.labelLastUpdated.TabIndex = 12;
			this.labelLastUpdated.Text = "Last updated:";
			// 
			// textLastUpdated
			// 
			this.textLastUpdated.Location = new System.Drawing.Point(150, 186);
			this.textLastUpdated.Name = "textLastUpdated";
			this.textLastUpdated.Size = new System.Drawing.Size(400, 23);
			this.textLastUpdated.TabIndex = 13;
			// 
			// labelTelephone
			// 
			this.labelTelephone.AutoSize = true;
			this.labelTelephone.Location = new System.Drawing.Point(12, 218);
			this.labelTelephone.Name = "labelTelephone";
			this.labelTelephone.TabIndex = 14;
			this.labelTelephone.Text = "Telephone:";
			// 
			// textTelephone
			// 
			this.textTelephone.Location = new System.Drawing.Point(150, 215);
			this.textTelephone.Name = "textTelephone";
			this.textTelephone.Size = new System.Drawing.Size(400, 23);
			this.textTelephone.TabIndex = 15;
			// 
			// labelUrl
			// 
			this.labelUrl.AutoSize = true;
			this.labelUrl.Location = new System.Drawing.Point(12, 247);
			this.labelUrl.Name = "labelUrl";
			this.labelUrl.TabIndex = 16;
			this.labelUrl.Text = "Website:";
			// 
			// textUrl
			// 
			this.textUrl.Location = new System.Drawing.Point(150, 244);
			this.textUrl.Name = "textUrl";
			this.textUrl.Size = new System.Drawing.Size(400, 23);
			this.textUrl.TabIndex = 17;
			// 
			// labelEmail
			// 
			this.labelEmail.AutoSize = true;
			this.labelEmail.Location = new System.Drawing.Point(12, 276);
			this.labelEmail.Name = "labelEmail";
			this.labelEmail.TabIndex = 18;
			this.labelEmail.Text = "Email:";
			// 
			// textEmail
			// 
			this.textEmail.Location = new System.Drawing.Point(150, 273);
			this.textEmail.Name = "textEmail";
			this.textEmail.Size = new System.Drawing.Size(400, 23);
			this.textEmail.TabIndex = 19;
			// 
			// lvwRunways
			// 
			this.lvwRunways.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnRunwayIdentifier,
			this.columnRunwaySize,
			this.columnRunwaySurface,
			this.columnRunwayNotes});
			this.lvwRunways.FullRowSelect = true;
			this.lvwRunways.HideSelection = false;
			this.lvwRunways.Location = new System.Drawing.Point(6, 6);
			this.lvwRunways.Name = "lvwRunways";
			this.lvwRunways.Size = new System.Drawing.Size(580, 360);
			this.lvwRunways.TabIndex = 0;
			this.lvwRunways.UseCompatibleStateImageBehavior = false;
			this.lvwRunways.View = System.Windows.Forms.View.Details;
			this.lvwRunways.ItemActivate += new System.EventHandler(this.lvwRunways_ItemActivate);
			this.lvwRunways.SelectedIndexChanged += new System.EventHandler(this.OnListSelectionChanged);
			// 
			// columnRunwayIdentifier
			// 
			this.columnRunwayIdentifier.Text = "Runway";
			this.columnRunwayIdentifier.Width = 100;
			// 
			// columnRunwaySize
			// 
			this.columnRunwaySize.Text = "Size (m)";
			this.columnRunwaySize.Width = 120;
			// 
			// columnRunwaySurface
			// 
			this.columnRunwaySurface.Text = "Surface";
			this.columnRunwaySurface.Width = 100;
			// 
			// columnRunwayNotes
			// 
			this.columnRunwayNotes.Text = "Notes";
			this.columnRunwayNotes.Width = 240;
			// 
			// btnNewRunway
			// 
			this.btnNewRunway.Location = new System.Drawing.Point(6, 372);
			this.btnNewRunway.Name = "btnNewRunway";
			this.btnNewRunway.Size = new System.Drawing.Size(94, 29);
			this.btnNewRunway.TabIndex = 1;
			this.btnNewRunway.Text = "&New...";
			this.btnNewRunway.UseVisualStyleBackColor = true;
			this.btnNewRunway.Click += new System.EventHandler(this.btnNewRunway_Click);
			// 
			// btnEditRunway
			// 
			this.btnEditRunway.Location = new System.Drawing.Point(106, 372);
			this.btnEditRunway.Name = "btnEditRunway";
			this.btnEditRunway.Size = new System.Drawing.Size(94, 29);
			this.btnEditRunway.TabIndex = 2;
			this.btnEditRunway.Text = "&Edit...";
			this.btnEditRunway.UseVisualStyleBackColor = true;
			this.btnEditRunway.Click += new System.EventHandler(this.btnEditRunway_Click);
			// 
			// btnDeleteRunway
			// 
			this.btnDeleteRunway.Location = new System.Drawing.Point(206, 372);
			this.btnDeleteRunway.Name = "btnDeleteRunway";
			this.btnDeleteRunway.Size = new System.Drawing.Size(94, 29);
			this.btnDeleteRunway.TabIndex = 3;
			this.btnDeleteRunway.Text = "&Delete";
			this.btnDeleteRunway.UseVisualStyleBackColor = true;
			this.btnDeleteRunway.Click += new System.EventHandler(this.btnDeleteRunway_Click);
			// 
			// btnMapAirfield
			// 
			this.btnMapAirfield.Location = new System.Drawing.Point(492, 372);
			this.btnMapAirfield.Name = "btnMapAirfield";
			this.btnMapAirfield.Size = new System.Drawing.Size(94, 29);
			this.btnMapAirfield.TabIndex = 4;
			this.btnMapAirfield.Text = "&Map...";
			this.btnMapAirfield.UseVisualStyleBackColor = true;
			this.btnMapAirfield.Click += new System.EventHandler(this.btnMapAirfield_Click);
			// 
			// lvwFrequencies
			// 
			this.lvwFrequencies.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnDesignation,
			this.columnCallsign,
			this.columnFrequency});
			this.lvwFrequencies.FullRowSelect = true;
			this.lvwFrequencies.HideSelection = false;
			this.lvwFrequencies.Location = new System.Drawing.Point(6, 6);
			this.lvwFrequencies.Name = "lvwFrequencies";
			this.lvwFrequencies.Size = new System.Drawing.Size(580, 250);
			this.lvwFrequencies.TabIndex = 0;
			this.lvwFrequencies.UseCompatibleStateImageBehavior = false;
			this.lvwFrequencies.View = System.Windows.Forms.View.Details;
			this.lvwFrequencies.SelectedIndexChanged += new System.EventHandler(this.lvwFrequencies_SelectedIndexChanged);
			// 
			// columnDesignation
			// 
			this.columnDesignation.Text = "Designation";
			this.columnDesignation.Width = 120;
			// 
			// columnCallsign
			// 
			this.columnCallsign.Text = "Callsign";
			this.columnCallsign.Width = 240;
			// 
			// columnFrequency
			// 
			this.columnFrequency.Text = "Frequency";
			this.columnFrequency.Width = 120;
			// 
			// labelDesignation
			// 
			this.labelDesignation.AutoSize = true;
			this.labelDesignation.Location = new System.Drawing.Point(12, 267);
			this.labelDesignation.Name = "labelDesignation";
			this.labelDesignation.TabIndex = 1;
			this.labelDesignation.Text = "Designation:";
			// 
			// textDesignation
			// 
			this.textDesignation.Location = new System.Drawing.Point(150, 264);
			this.textDesignation.Name = "textDesignation";
			this.textDesignation.Size = new System.Drawing.Size(230, 23);
			this.textDesignation.TabIndex = 2;
			// 
			// labelCallsign
			// 
			this.labelCallsign.AutoSize = true;
			this.labelCallsign.Location = new System.Drawing.Point(12, 296);
			this.labelCallsign.Name = "labelCallsign";
			this.labelCallsign.TabIndex = 3;
			this.labelCallsign.Text = "Callsign:";
			// 
			// textCallsign
			// 
			this.textCallsign.Location = new System.Drawing.Point(150, 293);
			this.textCallsign.Name = "textCallsign";
			this.textCallsign.Size = new System.Drawing.Size(230, 23);
			this.textCallsign.TabIndex = 4;
			// 
			// labelQualifier
			// 
			this.labelQualifier.AutoSize = true;
			this.labelQualifier.Location = new System.Drawing.Point(12, 325);
			this.labelQualifier.Name = "labelQualifier";
			this.labelQualifier.TabIndex = 5;
			this.labelQualifier.Text = "Qualifier:";
			// 
			// textQualifier
			// 
			this.textQualifier.Location = new System.Drawing.Point(150, 322);
			this.textQualifier.Name = "textQualifier";
			this.textQualifier.Size = new System.Drawing.Size(230, 23);
			this.textQualifier.TabIndex = 6;
			// 
			// labelFrequency
			// 
			this.labelFrequency.AutoSize = true;
			this.labelFrequency.Location = new System.Drawing.Point(12, 354);
			this.labelFrequency.Name = "labelFrequency";
			this.labelFrequency.TabIndex = 7;
			this.labelFrequency.Text = "Frequency (MHz):";
			// 
			// textFrequency
			// 
			this.textFrequency.Location = new System.Drawing.Point(150, 351);
			this.textFrequency.Name = "textFrequency";
			this.textFrequency.Required = true;
			this.textFrequency.Size = new System.Drawing.Size(230, 23);
			this.textFrequency.TabIndex = 8;
			// 
			// btnAddFrequency
			// 
			this.btnAddFrequency.Location = new System.Drawing.Point(400, 264);
			this.btnAddFrequency.Name = "btnAddFrequency";
			this.btnAddFrequency.Size = new System.Drawing.Size(94, 29);
			this.btnAddFrequency.TabIndex = 9;
			this.btnAddFrequency.Text = "&Add";
			this.btnAddFrequency.UseVisualStyleBackColor = true;
			this.btnAddFrequency.Click += new System.EventHandler(this.btnAddFrequency_Click);
			// 
			// btnUpdateFrequency
			// 
			this.btnUpdateFrequency.Location = new System.Drawing.Point(400, 298);
			this.btnUpdateFrequency.Name = "btnUpdateFrequency";
			this.btnUpdateFrequency.Size = new System.Drawing.Size(94, 29);
			this.btnUpdateFrequency.TabIndex = 10;
			this.btnUpdateFrequency.Text = "&Update";
			this.btnUpdateFrequency.UseVisualStyleBackColor = true;
			this.btnUpdateFrequency.Click += new System.EventHandler(this.btnUpdateFrequency_Click);
			// 
			// btnRemoveFrequency
			// 
			this.btnRemoveFrequency.Location = new System.Drawing.Point(400, 332);
			this.btnRemoveFrequency.Name = "btnRemoveFrequency";
			this.btnRemoveFrequency.Size = new System.Drawing.Size(94, 29);
			this.btnRemoveFrequency.TabIndex = 11;
			this.btnRemoveFrequency.Text = "&Remove";
			this.btnRemoveFrequency.UseVisualStyleBackColor = true;
			this.btnRemoveFrequency.Click += new System.EventHandler(this.btnRemoveFrequency_Click);
			// 
			// lvwFuel
			// 
			this.lvwFuel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnFuelType,
			this.columnFuelComments});
			this.lvwFuel.FullRowSelect = true;
			this.lvwFuel.HideSelection = false;
			this.lvwFuel.Location = new System.Drawing.Point(6, 6);
			this.lvwFuel.Name = "lvwFuel";
			this.lvwFuel.Size = new System.Drawing.Size(580, 300);
			this.lvwFuel.TabIndex = 0;
			this.lvwFuel.UseCompatibleStateImageBehavior = false;
			this.lvwFuel.View = System.Windows.Forms.View.Details;
			this.lvwFuel.SelectedIndexChanged += new System.EventHandler(this.lvwFuel_SelectedIndexChanged);
			// 
			// columnFuelType
			// 
			this.columnFuelType.Text = "Fuel";
			this.columnFuelType.Width = 120;
			// 
			// columnFuelComments
			// 
			this.columnFuelComments.Text = "Comments";
			this.columnFuelComments.Width = 420;
			// 
			// labelFuelType
			// 
			this.labelFuelType.AutoSize = true;
			this.labelFuelType.Location = new System.Drawing.Point(12, 317);
			this.labelFuelType.Name = "labelFuelType";
			this.labelFuelType.TabIndex = 1;
			this.labelFuelType.Text = "Fuel:";
			// 
			// comboFuelType
			// 
			this.comboFuelType.Location = new System.Drawing.Point(150, 314);
			this.comboFuelType.Name = "comboFuelType";
			this.comboFuelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboFuelType.FormattingEnabled = true;
			this.comboFuelType.Size = new System.Drawing.Size(230, 23);
			this.comboFuelType.TabIndex = 2;
			// 
			// labelFuelComments
			// 
			this.labelFuelComments.AutoSize = true;
			this.labelFuelComments.Location = new System.Drawing.Point(12, 346);
			this.labelFuelComments.Name = "labelFuelComments";
			this.labelFuelComments.TabIndex = 3;
			this.labelFuelComments.Text = "Comments:";
			// 
			// textFuelComments
			// 
			this.textFuelComments.Location = new System.Drawing.Point(150, 343);
			this.textFuelComments.Name = "textFuelComments";
			this.textFuelComments.Size = new System.Drawing.Size(230, 23);
			this.textFuelComments.TabIndex = 4;
			// 
			// btnAddFuel
			// 
			this.btnAddFuel.Location = new System.Drawing.Point(400, 314);
			this.btnAddFuel.Name = "btnAddFuel";
			this.btnAddFuel.Size = new System.Drawing.Size(94, 29);
			this.btnAddFuel.TabIndex = 5;
			this.btnAddFuel.Text = "&Add";
			this.btnAddFuel.UseVisualStyleBackColor = true;
			this.btnAddFuel.Click += new System.EventHandler(this.btnAddFuel_Click);
			// 
			// btnUpdateFuel
			// 
			this.btnUpdateFuel.Location = new System.Drawing.Point(400, 348);
			this.btnUpdateFuel.Name = "btnUpdateFuel";
			this.btnUpdateFuel.Size = new System.Drawing.Size(94, 29);
			this.btnUpdateFuel.TabIndex = 6;
			this.btnUpdateFuel.Text = "&Update";
			this.btnUpdateFuel.UseVisualStyleBackColor = true;
			this.btnUpdateFuel.Click += new System.EventHandler(this.btnUpdateFuel_Click);
			// 
			// btnRemoveFuel
			// 
			this.btnRemoveFuel.Location = new System.Drawing.Point(494, 314);
			this.btnRemoveFuel.Name = "btnRemoveFuel";
			this.btnRemoveFuel.Size = new System.Drawing.Size(94, 29);
			this.btnRemoveFuel.TabIndex = 7;
			this.btnRemoveFuel.Text = "&Remove";
			this.btnRemoveFuel.UseVisualStyleBackColor = true;
			this.btnRemoveFuel.Click += new System.EventHandler(this.btnRemoveFuel_Click);
			// 
			// lvwCircuits
			// 
			this.lvwCircuits.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnCircuitRunway,
			this.columnCircuitDirection,
			this.columnCircuitLevel});
			this.lvwCircuits.FullRowSelect = true;
			this.lvwCircuits.HideSelection = false;
			this.lvwCircuits.Location = new System.Drawing.Point(6, 6);
			this.lvwCircuits.Name = "lvwCircuits";
			this.lvwCircuits.Size = new System.Drawing.Size(580, 250);
			this.lvwCircuits.TabIndex = 0;
			this.lvwCircuits.UseCompatibleStateImageBehavior = false;
			this.lvwCircuits.View = System.Windows.Forms.View.Details;
			this.lvwCircuits.SelectedIndexChanged += new System.EventHandler(this.lvwCircuits_SelectedIndexChanged);
			// 
			// columnCircuitRunway
			// 
			this.columnCircuitRunway.Text = "Runway";
			this.columnCircuitRunway.Width = 100;
			// 
			// columnCircuitDirection
			// 
			this.columnCircuitDirection.Text = "Direction";
			this.columnCircuitDirection.Width = 100;
			// 
			// columnCircuitLevel
			// 
			this.columnCircuitLevel.Text = "Level";
			this.columnCircuitLevel.Width = 160;
			// 
			// labelCircuitRunway
			// 
			this.labelCircuitRunway.AutoSize = true;
			this.labelCircuitRunway.Location = new System.Drawing.Point(12, 267);
			this.labelCircuitRunway.Name = "labelCircuitRunway";
			this.labelCircuitRunway.TabIndex = 1;
			this.labelCircuitRunway.Text = "Runway:";
			// 
			// textCircuitRunway
			// 
			this.textCircuitRunway.Location = new System.Drawing.Point(150, 264);
			this.textCircuitRunway.Name = "textCircuitRunway";
			this.textCircuitRunway.Size = new System.Drawing.Size(230, 23);
			this.textCircuitRunway.TabIndex = 2;
			// 
			// labelCircuitDirection
			// 
			this.labelCircuitDirection.AutoSize = true;
			this.labelCircuitDirection.Location = new System.Drawing.Point(12, 296);
			this.labelCircuitDirection.Name = "labelCircuitDirection";
			this.labelCircuitDirection.TabIndex = 3;
			this.labelCircuitDirection.Text = "Direction:";
			// 
			// comboCircuitDirection
			// 
			this.comboCircuitDirection.Location = new System.Drawing.Point(150, 293);
			this.comboCircuitDirection.Name = "comboCircuitDirection";
			this.comboCircuitDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboCircuitDirection.FormattingEnabled = true;
			this.comboCircuitDirection.Size = new System.Drawing.Size(230, 23);
			this.comboCircuitDirection.TabIndex = 4;
			// 
			// labelCircuitLevelKind
			// 
			this.labelCircuitLevelKind.AutoSize = true;
			this.labelCircuitLevelKind.Location = new System.Drawing.Point(12, 325);
			this.labelCircuitLevelKind.Name = "labelCircuitLevelKind";
			this.labelCircuitLevelKind.TabIndex = 5;
			this.labelCircuitLevelKind.Text = "Level:";
			// 
			// comboCircuitLevelKind
			// 
			this.comboCircuitLevelKind.Location = new System.Drawing.Point(150, 322);
			this.comboCircuitLevelKind.Name = "comboCircuitLevelKind";
			this.comboCircuitLevelKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboCircuitLevelKind.FormattingEnabled = true;
			this.comboCircuitLevelKind.Size = new System.Drawing.Size(230, 23);
			this.comboCircuitLevelKind.TabIndex = 6;
			// 
			// labelCircuitLevel
			// 
			this.labelCircuitLevel.AutoSize = true;
			this.labelCircuitLevel.Location = new System.Drawing.Point(12, 354);
			this.labelCircuitLevel.Name = "labelCircuitLevel";
			this.labelCircuitLevel.TabIndex = 7;
			this.labelCircuitLevel.Text = "Level value (ft):";
			// 
			// textCircuitLevel
			// 
			this.textCircuitLevel.Location = new System.Drawing.Point(150, 351);
			this.textCircuitLevel.Name = "textCircuitLevel";
			this.textCircuitLevel.Size = new System.Drawing.Size(230, 23);
			this.textCircuitLevel.TabIndex = 8;
			// 
			// btnAddCircuit
			// 
			this.btnAddCircuit.Location = new System.Drawing.Point(400, 264);
			this.btnAddCircuit.Name = "btnAddCircuit";
			this.btnAddCircuit.Size = new System.Drawing.Size(94, 29);
			this.btnAddCircuit.TabIndex = 9;
			this.btnAddCircuit.Text = "&Add";
			this.btnAddCircuit.UseVisualStyleBackColor = true;
			this.btnAddCircuit.Click += new System.EventHandler(this.btnAddCircuit_Click);
			// 
			// btnUpdateCircuit
			// 
			this.btnUpdateCircuit.Location = new System.Drawing.Point(400, 298);
			this.btnUpdateCircuit.Name = "btnUpdateCircuit";
			this.btnUpdateCircuit.Size = new System.Drawing.Size(94, 29);
			this.btnUpdateCircuit.TabIndex = 10;
			this.btnUpdateCircuit.Text = "&Update";
			this.btnUpdateCircuit.UseVisualStyleBackColor = true;
			this.btnUpdateCircuit.Click += new System.EventHandler(this.btnUpdateCircuit_Click);
			// 
			// btnRemoveCircuit
			// 
			this.btnRemoveCircuit.Location = new System.Drawing.Point(400, 332);
			this.btnRemoveCircuit.Name = "btnRemoveCircuit";
			this.btnRemoveCircuit.Size = new System.Drawing.Size(94, 29);
			this.btnRemoveCircuit.TabIndex = 11;
			this.btnRemoveCircuit.Text = "&Remove";
			this.btnRemoveCircuit.UseVisualStyleBackColor = true;
			this.btnRemoveCircuit.Click += new System.EventHandler(this.btnRemoveCircuit_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(416, 462);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(94, 29);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(518, 462);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(94, 29);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// AirfieldEditor
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(624, 503);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(640, 540);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Airfield";
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "AirfieldEditor";
			this.tabControl.ResumeLayout(false);
			this.tabGeneral.ResumeLayout(false);
			this.tabGeneral.PerformLayout();
			this.tabRunways.ResumeLayout(false);
			this.tabRunways.PerformLayout();
			this.tabRadio.ResumeLayout(false);
			this.tabRadio.PerformLayout();
			this.tabFuel.ResumeLayout(false);
			this.tabFuel.PerformLayout();
			this.tabCircuits.ResumeLayout(false);
			this.tabCircuits.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabGeneral;
		private System.Windows.Forms.TabPage tabRunways;
		private System.Windows.Forms.TabPage tabRadio;
		private System.Windows.Forms.TabPage tabFuel;
		private System.Windows.Forms.TabPage tabCircuits;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textName;
		private System.Windows.Forms.Label labelPosition;
		private System.Windows.Forms.TextBox textPosition;
		private System.Windows.Forms.Label labelIcao;
		private System.Windows.Forms.TextBox textIcao;
		private System.Windows.Forms.Label labelLocalIdentifier;
		private System.Windows.Forms.TextBox textLocalIdentifier;
		private System.Windows.Forms.Label labelTrafficType;
		private System.Windows.Forms.ComboBox comboTrafficType;
		private System.Windows.Forms.Label labelFacilityType;
		private System.Windows.Forms.ComboBox comboFacilityType;
		private System.Windows.Forms.Label labelLastUpdated;
		private System.Windows.Forms.TextBox textLastUpdated;
		private System.Windows.Forms.Label labelTelephone;
		private System.Windows.Forms.TextBox textTelephone;
		private System.Windows.Forms.Label labelUrl;
		private System.Windows.Forms.TextBox textUrl;
		private System.Windows.Forms.Label labelEmail;
		private System.Windows.Forms.TextBox textEmail;
		private System.Windows.Forms.ListView lvwRunways;
		private System.Windows.Forms.ColumnHeader columnRunwayIdentifier;
		private System.Windows.Forms.ColumnHeader columnRunwaySize;
		private System.Windows.Forms.ColumnHeader columnRunwaySurface;
		private System.Windows.Forms.ColumnHeader columnRunwayNotes;
		private System.Windows.Forms.Button btnNewRunway;
		private System.Windows.Forms.Button btnEditRunway;
		private System.Windows.Forms.Button btnDeleteRunway;
		private System.Windows.Forms.Button btnMapAirfield;
		private System.Windows.Forms.ListView lvwFrequencies;
		private System.Windows.Forms.ColumnHeader columnDesignation;
		private System.Windows.Forms.ColumnHeader columnCallsign;
		private System.Windows.Forms.ColumnHeader columnFrequency;
		private System.Windows.Forms.Label labelDesignation;
		private System.Windows.Forms.TextBox textDesignation;
		private System.Windows.Forms.Label labelCallsign;
		private System.Windows.Forms.TextBox textCallsign;
		private System.Windows.Forms.Label labelQualifier;
		private System.Windows.Forms.TextBox textQualifier;
		private System.Windows.Forms.Label labelFrequency;
		private Garvelix.PelroZo.UI.DoubleTextBox textFrequency;
		private System.Windows.Forms.Button btnAddFrequency;
		private System.Windows.Forms.Button btnUpdateFrequency;
		private System.Windows.Forms.Button btnRemoveFrequency;
		private System.Windows.Forms.ListView lvwFuel;
		private System.Windows.Forms.ColumnHeader columnFuelType;
		private System.Windows.Forms.ColumnHeader columnFuelComments;
		private System.Windows.Forms.Label labelFuelType;
		private System.Windows.Forms.ComboBox comboFuelType;
		private System.Windows.Forms.Label labelFuelComments;
		private System.Windows.Forms.TextBox textFuelComments;
		private System.Windows.Forms.Button btnAddFuel;
		private System.Windows.Forms.Button btnUpdateFuel;
		private System.Windows.Forms.Button btnRemoveFuel;
		private System.Windows.Forms.ListView lvwCircuits;
		private System.Windows.Forms.ColumnHeader columnCircuitRunway;
		private System.Windows.Forms.ColumnHeader columnCircuitDirection;
		private System.Windows.Forms.ColumnHeader columnCircuitLevel;
		private System.Windows.Forms.Label labelCircuitRunway;
		private System.Windows.Forms.TextBox textCircuitRunway;
		private System.Windows.Forms.Label labelCircuitDirection;
		private System.Windows.Forms.ComboBox comboCircuitDirection;
		private System.Windows.Forms.Label labelCircuitLevelKind;
		private System.Windows.Forms.ComboBox comboCircuitLevelKind;
		private System.Windows.Forms.Label labelCircuitLevel;
		private Garvelix.PelroZo.UI.Int32TextBox textCircuitLevel;
		private System.Windows.Forms.Button btnAddCircuit;
		private System.Windows.Forms.Button btnUpdateCircuit;
		private System.Windows.Forms.Button btnRemoveCircuit;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
