/*
 * Modal dialog that collects the settings for one airfield traffic guidance item: runway, guidance
 * type, identifier or notes, and a list of traffic/level pairings. The constructor fills the
 * runway list, applies defaults, then applies an optional preset. Changes to the runway list, the
 * identifier box and the guidance type all go through OnFieldChanged to UpdateValidity, which
 * enables Draw and the Simple LH/RH buttons. Draw and both simple buttons end in
 * CommitWithDirection, which records a direction and sets DialogResult to OK. After that the
 * caller reads Runways, GuidanceType, Identifier, TrafficLevels and SimpleDirection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvelix.Mapping;
using Garvelix.PelroZo.Drawing;
using Garvelix.PelroZo.Mapping;
using Garvelix.Aviation;

namespace DataCreator.Editors {
  internal class AirfieldTrafficGuidanceProperties : Form {
    /// <summary>
    /// Only CommitWithDirection sets this: (PolygonDirection)(-1) when committed through Draw,
    /// Anticlockwise for Simple LH and Clockwise for Simple RH.
    /// </summary>
    PolygonDirection simpleDirection;
    /// <summary>
    /// Static, so the levels stored by CommitWithDirection are shared by every instance of the
    /// dialog.
    /// </summary>
    static AirfieldTrafficGuidanceLevel[] lastLevels = new AirfieldTrafficGuidanceLevel[0];

    public AirfieldTrafficGuidanceProperties(IEnumerable<Runway> runways, object preset) {
      InitializeComponent();
      PopulateRunwaySuggestions(runways);

      GuidanceType = AirfieldTrafficGuidanceType.CircuitDiagram;
      ApplicableTraffic = AirfieldTrafficGuidanceTrafficType.UnspecifiedTraffic;
      // Called explicitly because no runway entry is selected yet; it leaves Draw and both simple
      // buttons disabled until a list selection fires OnFieldChanged.
      UpdateValidity();

      // The first element of the preset array must be a string. "d" and "a" select "(none)" and
      // set Departure or Arrival. "c" preselects the runway only when exactly one is supplied.
      if (preset is object[] presetValues) {
        string code = (string)presetValues[0];
        if (code == "d") {
          listRunways.SelectedIndex = 0;
          GuidanceType = AirfieldTrafficGuidanceType.Departure;
        }
        else if (code == "a") {
          listRunways.SelectedIndex = 0;
          GuidanceType = AirfieldTrafficGuidanceType.Arrival;
        }
        else if (code == "c") {
          // from context menu, check if only one runway is avaiable.  If so, initialise with it.
          List<Runway> rways = new List<Runway>(runways);
          if (rways.Count == 1) {
            // The full Identifier is listed only for a runway whose far end has an identifier, so
            // without one the setter finds no match and leaves no selection.
            Runways = rways[0].Identifier;
          }
          GuidanceType = AirfieldTrafficGuidanceType.CircuitDiagram;
        }
      }
    }

    public PolygonDirection SimpleDirection {
      get {
        return simpleDirection;
      }
    }

    bool ShowWarningMessage(string message) {
      return MessageBox.Show(this, message, Application.ProductName,
        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
    }

    /// <summary>
    /// Index 0 is always "(none)". Each runway adds its base identifier, plus its far identifier
    /// and full identifier when the far end is named. For example, two runways that both have named
    /// far ends give 1 + 2×3 = 7 items.
    /// </summary>
    void PopulateRunwaySuggestions(IEnumerable<Runway> runways) {
      listRunways.Items.Clear();
      listRunways.Items.Add("(none)");
      foreach (Runway rw in runways) {
        listRunways.Items.Add(rw.BaseIdentifier);
        if (rw.FarEnd.Identifier.Length > 0) {
          listRunways.Items.Add(rw.FarIdentifier);
          listRunways.Items.Add(rw.Identifier);
        }
      }
    }

    /// <summary>
    /// Updates the enabled/disabled state for the seen controls on the form (for example, the OK button).
    /// </summary>
    void UpdateValidity() {
      // "(none)" at index 0 counts as a valid choice; only having no selection at all disables the
      // buttons.
      bool valid = (listRunways.SelectedIndex != -1);
      btnOK.Enabled = valid;
      btnSimpleLH.Enabled = valid && GuidanceType == AirfieldTrafficGuidanceType.CircuitDiagram;
      btnSimpleRH.Enabled = valid && GuidanceType == AirfieldTrafficGuidanceType.CircuitDiagram;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string Identifier {
      get {
        return txtIdentifier.Text.Trim();
      }
      set {
        txtIdentifier.Text = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string Runways {
      get {
        // Having no selection and choosing "(none)" both yield an empty string.
        if (listRunways.SelectedIndex == -1 || listRunways.SelectedIndex == 0) return string.Empty;
        return (string)listRunways.Items[listRunways.SelectedIndex];
      }
      set {
        if (value.Length == 0) {
          listRunways.SelectedIndex = 0;
          return;
        }
        // An unmatched name clears the selection, which disables Draw through the
        // SelectedIndexChanged handler.
        listRunways.SelectedIndex = -1;
        for (int i = 1; i < listRunways.Items.Count; ++i) {
          if ((string)listRunways.Items[i] == value) {
            listRunways.SelectedIndex = i;
            break;
          }
        }
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public AirfieldTrafficGuidanceType GuidanceType {
      get {
        // The combo's item order (Circuit Diagram, Departure Route, Arrival Route, Departure and
        // Arrival Route, Hold) has to line up with the enum's numeric values for both accessors.
        return (AirfieldTrafficGuidanceType)(byte)cmbGuidanceType.SelectedIndex;
      }
      set {
        cmbGuidanceType.SelectedIndex = (int)value;
      }
    }

    // Note this assumes a certain ordering of the values of AirfieldTrafficGuidanceTrafficType.
    AirfieldTrafficGuidanceTrafficType ApplicableTraffic {
      get {
        AirfieldTrafficGuidanceTrafficType traffic = 0;
        if (btnPowered.Checked) traffic |= AirfieldTrafficGuidanceTrafficType.Powered;
        if (btnMicrolights.Checked) traffic |= AirfieldTrafficGuidanceTrafficType.Microlights;
        if (btnHelicopters.Checked) traffic |= AirfieldTrafficGuidanceTrafficType.Helicopters;
        if (btnGliders.Checked) traffic |= AirfieldTrafficGuidanceTrafficType.Gliders;
        return traffic;
      }
      set {
        // Each flag bit drives one button. For example, a value of 5 checks Powered and
        // Helicopters.
        btnPowered.Checked = (((int)value & 1)) == 1;
        btnMicrolights.Checked = (((int)value & 2)) == 2;
        btnHelicopters.Checked = (((int)value & 4)) == 4;
        btnGliders.Checked = (((int)value & 8)) == 8;
        btnUnspecifiedTraffic.Checked = value == AirfieldTrafficGuidanceTrafficType.UnspecifiedTraffic;
      }
    }

    VerticalPosition Level {
      get {
        VerticalPositionType postype = VerticalPositionType.FlightLevel;
        string number;
        // Only text ending in AAL (a Height) or MSL (an Altitude) parses: "1500 AAL" gives Height
        // 1500, while "1500" or empty text gives Invalid.
        if (textLevel.Text.EndsWith("AAL", StringComparison.InvariantCultureIgnoreCase)) {
          postype = VerticalPositionType.Height;
          number = textLevel.Text.Substring(0, textLevel.Text.Length - 3).Trim();
        }
        else if (textLevel.Text.EndsWith("MSL", StringComparison.InvariantCultureIgnoreCase)) {
          postype = VerticalPositionType.Altitude;
          number = textLevel.Text.Substring(0, textLevel.Text.Length - 3).Trim();
        }
        else return VerticalPosition.Invalid;
        if (!int.TryParse(number, out int val)) return VerticalPosition.Invalid;
        return new VerticalPosition(postype, val);
      }
      set {
        textLevel.Text = value.ToPlainString();
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public AirfieldTrafficGuidanceLevel[] TrafficLevels {
      get {
        AirfieldTrafficGuidanceLevel[] levels = new AirfieldTrafficGuidanceLevel[lvwTrafficLevels.Items.Count];
        // Each row's Tag holds its AirfieldTrafficGuidanceLevel (set by CreateTrafficLevelItem),
        // so rows come back in display order.
        for (int i = 0; i < levels.Length; ++i) levels[i] = (AirfieldTrafficGuidanceLevel)lvwTrafficLevels.Items[i].Tag;
        return levels;
      }
      set {
        lvwTrafficLevels.Items.Clear();
        foreach (var level in value) lvwTrafficLevels.Items.Add(CreateTrafficLevelItem(level));
      }
    }

    private void OnFieldChanged(object sender, EventArgs e) {
      UpdateValidity();
    }

    private void cmbGuidanceType_SelectedIndexChanged(object sender, EventArgs e) {
      // The label switches to "Notes:" for circuit diagrams; OnFieldChanged then re-evaluates the
      // simple buttons, which apply only to circuit diagrams.
      txtIdentifier.Enabled = GuidanceType == AirfieldTrafficGuidanceType.Arrival || GuidanceType == AirfieldTrafficGuidanceType.Departure || GuidanceType == AirfieldTrafficGuidanceType.DepartureAndArrival || GuidanceType == AirfieldTrafficGuidanceType.CircuitDiagram || GuidanceType == AirfieldTrafficGuidanceType.Hold;
      lblIdentifier.Text = GuidanceType == AirfieldTrafficGuidanceType.CircuitDiagram ? "Notes:" : "Identifier:";
      OnFieldChanged(sender, e);
    }

    private void btnOK_Click(object sender, EventArgs e) {
      // Draw is the form's AcceptButton, so pressing Enter in the level box also arrives here.
      if (textLevel.TextBox.ContainsFocus && textLevel.TextBox.Text.Length > 0) {
        // the user is entering a traffic/level pairing, so clicking the invoke button
        // means "add to the list" rather than "close the dialog".
        if (btnAdd.Enabled) btnAdd.PerformClick();
        return;
      }

      // Minus one marks that no simple circuit direction was chosen.
      CommitWithDirection((PolygonDirection)(-1));
    }

    void CommitWithDirection(PolygonDirection direction) {
      simpleDirection = direction;
      // Levels and direction are stored before the confirmation, so they stay updated even when
      // the user answers No and the dialog remains open.
      lastLevels = TrafficLevels;
      if (GuidanceType == AirfieldTrafficGuidanceType.CircuitDiagram && TrafficLevels.Length == 0)
        if (!ShowWarningMessage("Are you sure you wish to commit this circuit diagram without specifying any applicable traffic or levels?"))
          return;
      DialogResult = DialogResult.OK;
    }

    private void btnSimpleLH_Click(object sender, EventArgs e) {
      CommitWithDirection(PolygonDirection.Anticlockwise);
    }

    private void btnSimpleRH_Click(object sender, EventArgs e) {
      CommitWithDirection(PolygonDirection.Clockwise);
    }

    private void textLevel_TextChanged(object sender, EventArgs e) {
      // Invalid text tints the box 10% of the way from the window colour toward red.
      textLevel.TextBox.BackColor = IsLevelTextValid() ? SystemColors.Window : ColorUtility.InterpolateColors(SystemColors.Window, ColorUtility.Red, 0.1f);
      UpdateAddButtonValidity();
    }

    bool IsLevelTextValid() {
      if (textLevel.Text.Trim().Length == 0) {
        // Empty text is always valid.
        return true;
      }

      VerticalPosition level = Level;
      // Only a Height or Altitude above 100 passes. For example, "1000 AAL" passes, while "100
      // MSL" and "3000" fail.
      return level != VerticalPosition.Invalid && level.Type != VerticalPositionType.FlightLevel && level.Value > 100;
    }

    void UpdateAddButtonValidity() {
      // Empty text counts as valid, so Add stays enabled and can add a traffic-only row whose
      // level shows as "Unspecified".
      btnAdd.Enabled = IsLevelTextValid();
    }

    void ShowErrorMessage(string message) {
      MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    private void btnAdd_Click(object sender, EventArgs e) {
      // Either part may be unspecified, but not both. For example, Powered with empty level text
      // adds "Powered / Unspecified".
      if (ApplicableTraffic == AirfieldTrafficGuidanceTrafficType.UnspecifiedTraffic && Level == VerticalPosition.Invalid) {
        ShowErrorMessage("You cannot add a traffic level with unspecified traffic and unspecified level. If you know neither the traffic nor the level, simply leave the traffic and levels list empty.");
        return;
      }

      AirfieldTrafficGuidanceLevel item = new AirfieldTrafficGuidanceLevel(ApplicableTraffic, Level, null);
      lvwTrafficLevels.Items.Add(CreateTrafficLevelItem(item));
      // Selecting the new row fires SelectedIndexChanged, which enables Del for it.
      lvwTrafficLevels.FocusedItem = lvwTrafficLevels.Items[lvwTrafficLevels.Items.Count - 1];
      lvwTrafficLevels.SelectedItems.Clear();
      lvwTrafficLevels.SelectedIndices.Add(lvwTrafficLevels.Items.Count - 1);
      // Clearing the text raises TextChanged, which resets the box colour and Add's state.
      textLevel.Text = string.Empty;
    }

    ListViewItem CreateTrafficLevelItem(AirfieldTrafficGuidanceLevel trafficLevel) {
      return new ListViewItem(new string[] {
        trafficLevel.GetFriendlyApplicableTraffic(", "),
        trafficLevel.Level == VerticalPosition.Invalid ? "Unspecified" : AirfieldTrafficGuidanceLevel.FormatCircuitLevel(trafficLevel.Level)
      }) { Tag = trafficLevel };
    }

    private void lvwTrafficLevels_SelectedIndexChanged(object sender, EventArgs e) {
      // The list has MultiSelect off, so at most one row can be selected; Del is enabled only when
      // one is.
      btnDelete.Enabled = lvwTrafficLevels.SelectedIndices.Count == 1;
    }

    private void btnDelete_Click(object sender, EventArgs e) {
      // Del is enabled only with exactly one selection, so index 0 of SelectedIndices exists here.
      lvwTrafficLevels.Items.RemoveAt(lvwTrafficLevels.SelectedIndices[0]);
    }

    private void AirfieldTrafficGuidanceProperties_Load(object sender, EventArgs e) {
      // These rendered symbols replace the images loaded from resources in InitializeComponent;
      // microlights get the unpowered symbol.
      btnPowered.Image = GenerateImage(AircraftSymbolType.Powered);
      btnMicrolights.Image = GenerateImage(AircraftSymbolType.Unpowered);
      btnHelicopters.Image = GenerateImage(AircraftSymbolType.Helicopter);
      btnGliders.Image = GenerateImage(AircraftSymbolType.Glider);
      // Upper-casing only changes how the text looks, since the AAL/MSL suffix check ignores case.
      textLevel.TextBox.CharacterCasing = CharacterCasing.Upper;
      // Mono lays a tool strip text box out 0 wide; a minimum keeps the designer's 80.
      textLevel.TextBox.MinimumSize = new Size(80, 0);
    }

    Image GenerateImage(AircraftSymbolType aeroplane) {
      return Garvelix.PelroZo.Mapping.ExampleMapImages.CreateExampleImage(24, 24, delegate(DrawingContext context, Rectangle bounds) {
        PointF center = new PointF(12, 12);
        AircraftDisplayOptions options = new AircraftDisplayOptions {
          SymbolSizeMM = (24f / ScaledRendering.DotsPerInch) * 25.4f * 0.95f // 95% size
        };
        AircraftRendering.DrawPlanAircraft(context, aeroplane, options, center, 35);
      });
    }

    private void btnUnspecifiedTraffic_Click(object sender, EventArgs e) {
      // This button is not mutually exclusive with the specific aircraft buttons, so deal with that
      btnPowered.Checked = false;
      // This button has no CheckOnClick, so its checked state is always set here rather than
      // toggled.
      btnMicrolights.Checked = false;
      btnHelicopters.Checked = false;
      btnGliders.Checked = false;
      btnUnspecifiedTraffic.Checked = true;
    }

    private void OnSpecificAircraftClick(object sender, EventArgs e) {
      // Regardless of whether the button was checked or unchecked, deal with it
      btnUnspecifiedTraffic.Checked = ApplicableTraffic == AirfieldTrafficGuidanceTrafficType.UnspecifiedTraffic;
      // Moving focus to the level box means Enter then reaches btnOK_Click's add branch.
      textLevel.Focus(); // so that a person can just type level and hit Enter.
    }

    #region Windows Form Designer generated code

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Wiring here sends runway-list and identifier changes to OnFieldChanged, and makes Draw the
    /// accept button and Cancel the cancel button.
    /// </summary>
    private void InitializeComponent() {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(AirfieldTrafficGuidanceProperties));
      btnCancel = new Button();
      btnOK = new Button();
      cmbGuidanceType = new ComboBox();
      label1 = new Label();
      label3 = new Label();
      lblIdentifier = new Label();
      txtIdentifier = new TextBox();
      label7 = new Label();
      listRunways = new ListBox();
      btnSimpleLH = new Button();
      btnSimpleRH = new Button();
      groupBox1 = new GroupBox();
      lvwTrafficLevels = new ListView();
      columnHeader1 = new ColumnHeader();
      columnHeader2 = new ColumnHeader();
      toolStrip1 = new ToolStrip();
      btnUnspecifiedTraffic = new ToolStripButton();
      btnPowered = new ToolStripButton();
      btnMicrolights = new ToolStripButton();
      btnHelicopters = new ToolStripButton();
      btnGliders = new ToolStripButton();
      toolStripLabel1 = new ToolStripLabel();
      textLevel = new ToolStripTextBox();
      btnAdd = new ToolStripButton();
      btnDelete = new ToolStripButton();
      groupBox1.SuspendLayout();
      toolStrip1.SuspendLayout();
      SuspendLayout();
      //
      // btnCancel
      //
      btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnCancel.DialogResult = DialogResult.Cancel;
      btnCancel.Location = new Point(488, 292);
      btnCancel.Margin = new Padding(5, 4, 5, 4);
      btnCancel.Name = "btnCancel";
      btnCancel.Size = new Size(94, 31);
      btnCancel.TabIndex = 13;
      btnCancel.Text = "&Cancel";
      btnCancel.UseVisualStyleBackColor = true;
      //
      // btnOK
      //
      btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnOK.Location = new Point(384, 292);
      btnOK.Margin = new Padding(5, 4, 5, 4);
      btnOK.Name = "btnOK";
      btnOK.Size = new Size(94, 31);
      btnOK.TabIndex = 12;
      btnOK.Text = "&Draw";
      btnOK.UseVisualStyleBackColor = true;
      btnOK.Click += new EventHandler(btnOK_Click);
      //
      // cmbGuidanceType
      //
      cmbGuidanceType.DropDownStyle = ComboBoxStyle.DropDownList;
      cmbGuidanceType.FormattingEnabled = true;
      cmbGuidanceType.Items.AddRange(new object[] {
        "Circuit Diagram",
        "Departure Route",
        "Arrival Route",
        "Departure and Arrival Route",
        "Hold"});
      cmbGuidanceType.Location = new Point(263, 29);
      cmbGuidanceType.Name = "cmbGuidanceType";
      cmbGuidanceType.Size = new Size(319, 21);
      cmbGuidanceType.TabIndex = 3;
      cmbGuidanceType.SelectedIndexChanged += new EventHandler(cmbGuidanceType_SelectedIndexChanged);
      //
      // label1
      //
      label1.AutoSize = true;
      label1.Location = new Point(147, 32);
      label1.Name = "label1";
      label1.Size = new Size(82, 13);
      label1.TabIndex = 2;
      label1.Text = "Guidance Type:";
      //
      // label3
      //
      label3.AutoSize = true;
      label3.Location = new Point(12, 9);
      label3.Name = "label3";
      label3.Size = new Size(82, 13);
      label3.TabIndex = 0;
      label3.Text = "For Runway(s):";
      //
      // lblIdentifier
      //
      lblIdentifier.AutoSize = true;
      lblIdentifier.Location = new Point(147, 72);
      lblIdentifier.Name = "lblIdentifier";
      lblIdentifier.Size = new Size(55, 13);
      lblIdentifier.TabIndex = 4;
      lblIdentifier.Text = "Identifier:";
      //
      // txtIdentifier
      //
      txtIdentifier.Location = new Point(263, 69);
      txtIdentifier.Name = "txtIdentifier";
      txtIdentifier.Size = new Size(204, 21);
      txtIdentifier.TabIndex = 5;
      txtIdentifier.TextChanged += new EventHandler(OnFieldChanged);
      //
      // label7
      //
      label7.AutoSize = true;
      label7.Location = new Point(473, 72);
      label7.Name = "label7";
      label7.Size = new Size(86, 13);
      label7.TabIndex = 6;
      label7.Text = "(when specified)";
      //
      // listRunways
      //
      listRunways.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
      listRunways.FormattingEnabled = true;
      listRunways.IntegralHeight = false;
      listRunways.Location = new Point(12, 29);
      listRunways.Name = "listRunways";
      listRunways.Size = new Size(120, 250);
      listRunways.TabIndex = 14;
      listRunways.SelectedIndexChanged += new EventHandler(OnFieldChanged);
      //
      // btnSimpleLH
      //
      btnSimpleLH.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      btnSimpleLH.Location = new Point(14, 293);
      btnSimpleLH.Margin = new Padding(5, 4, 5, 4);
      btnSimpleLH.Name = "btnSimpleLH";
      btnSimpleLH.Size = new Size(94, 31);
      btnSimpleLH.TabIndex = 12;
      btnSimpleLH.Text = "Simple &LH";
      btnSimpleLH.UseVisualStyleBackColor = true;
      btnSimpleLH.Click += new EventHandler(btnSimpleLH_Click);
      //
      // btnSimpleRH
      //
      btnSimpleRH.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      btnSimpleRH.Location = new Point(118, 293);
      btnSimpleRH.Margin = new Padding(5, 4, 5, 4);
      btnSimpleRH.Name = "btnSimpleRH";
      btnSimpleRH.Size = new Size(94, 31);
      btnSimpleRH.TabIndex = 12;
      btnSimpleRH.Text = "Simple &RH";
      btnSimpleRH.UseVisualStyleBackColor = true;
      btnSimpleRH.Click += new EventHandler(btnSimpleRH_Click);
      //
      // groupBox1
      //
      groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      groupBox1.Controls.Add(lvwTrafficLevels);
      groupBox1.Controls.Add(toolStrip1);
      groupBox1.Location = new Point(150, 109);
      groupBox1.Name = "groupBox1";
      groupBox1.Size = new Size(432, 170);
      groupBox1.TabIndex = 15;
      groupBox1.TabStop = false;
      groupBox1.Text = "Traffic and Levels";
      //
      // lvwTrafficLevels
      //
      lvwTrafficLevels.Columns.AddRange(new ColumnHeader[] {
        columnHeader1,
        columnHeader2});
      lvwTrafficLevels.Dock = DockStyle.Fill;
      lvwTrafficLevels.FullRowSelect = true;
      lvwTrafficLevels.HeaderStyle = ColumnHeaderStyle.Nonclickable;
      lvwTrafficLevels.HideSelection = false;
      lvwTrafficLevels.Location = new Point(3, 17);
      lvwTrafficLevels.MultiSelect = false;
      lvwTrafficLevels.Name = "lvwTrafficLevels";
      lvwTrafficLevels.Size = new Size(426, 123);
      lvwTrafficLevels.TabIndex = 0;
      lvwTrafficLevels.UseCompatibleStateImageBehavior = false;
      lvwTrafficLevels.View = View.Details;
      lvwTrafficLevels.SelectedIndexChanged += new EventHandler(lvwTrafficLevels_SelectedIndexChanged);
      //
      // columnHeader1
      //
      columnHeader1.Text = "Traffic";
      columnHeader1.Width = 300;
      //
      // columnHeader2
      //
      columnHeader2.Text = "Level";
      columnHeader2.Width = 100;
      //
      // toolStrip1
      //
      toolStrip1.Dock = DockStyle.Bottom;
      toolStrip1.ImageScalingSize = new Size(16, 16);
      toolStrip1.Items.AddRange(new ToolStripItem[] {
        btnUnspecifiedTraffic,
        btnPowered,
        btnMicrolights,
        btnHelicopters,
        btnGliders,
        toolStripLabel1,
        textLevel,
        btnAdd,
        btnDelete});
      toolStrip1.Location = new Point(3, 140);
      toolStrip1.Name = "toolStrip1";
      toolStrip1.Size = new Size(426, 27);
      toolStrip1.TabIndex = 13;
      toolStrip1.Text = "toolStrip1";
      //
      // btnUnspecifiedTraffic
      //
      btnUnspecifiedTraffic.Checked = true;
      btnUnspecifiedTraffic.CheckState = CheckState.Checked;
      btnUnspecifiedTraffic.Name = "btnUnspecifiedTraffic";
      btnUnspecifiedTraffic.Size = new Size(23, 24);
      btnUnspecifiedTraffic.Text = "?";
      btnUnspecifiedTraffic.Click += new EventHandler(btnUnspecifiedTraffic_Click);
      //
      // btnPowered
      //
      btnPowered.CheckOnClick = true;
      btnPowered.DisplayStyle = ToolStripItemDisplayStyle.Image;
      btnPowered.Image = (Image)resources.GetObject("btnPowered.Image");
      btnPowered.Name = "btnPowered";
      btnPowered.Size = new Size(24, 24);
      btnPowered.Text = "Powered";
      btnPowered.Click += new EventHandler(OnSpecificAircraftClick);
      //
      // btnMicrolights
      //
      btnMicrolights.CheckOnClick = true;
      btnMicrolights.DisplayStyle = ToolStripItemDisplayStyle.Image;
      btnMicrolights.Image = (Image)resources.GetObject("btnMicrolights.Image");
      btnMicrolights.Name = "btnMicrolights";
      btnMicrolights.Size = new Size(24, 24);
      btnMicrolights.Text = "Microlights";
      btnMicrolights.Click += new EventHandler(OnSpecificAircraftClick);
      //
      // btnHelicopters
      //
      btnHelicopters.CheckOnClick = true;
      btnHelicopters.DisplayStyle = ToolStripItemDisplayStyle.Image;
      btnHelicopters.Image = (Image)resources.GetObject("btnHelicopters.Image");
      btnHelicopters.Name = "btnHelicopters";
      btnHelicopters.Size = new Size(24, 24);
      btnHelicopters.Text = "Helicopters";
      btnHelicopters.Click += new EventHandler(OnSpecificAircraftClick);
      //
      // btnGliders
      //
      btnGliders.CheckOnClick = true;
      btnGliders.DisplayStyle = ToolStripItemDisplayStyle.Image;
      btnGliders.Image = (Image)resources.GetObject("btnGliders.Image");
      btnGliders.Name = "btnGliders";
      btnGliders.Size = new Size(24, 24);
      btnGliders.Text = "Gliders";
      btnGliders.Click += new EventHandler(OnSpecificAircraftClick);
      //
      // toolStripLabel1
      //
      toolStripLabel1.Name = "toolStripLabel1";
      toolStripLabel1.Size = new Size(37, 24);
      toolStripLabel1.Text = "Level:";
      //
      // textLevel
      //
      textLevel.Font = new Font("Segoe UI", 9f);
      textLevel.Name = "textLevel";
      textLevel.Size = new Size(80, 27);
      textLevel.TextChanged += new EventHandler(textLevel_TextChanged);
      //
      // btnAdd
      //
      btnAdd.Name = "btnAdd";
      btnAdd.Size = new Size(33, 24);
      btnAdd.Text = "&Add";
      btnAdd.Click += new EventHandler(btnAdd_Click);
      //
      // btnDelete
      //
      btnDelete.Alignment = ToolStripItemAlignment.Right;
      btnDelete.Enabled = false;
      btnDelete.ImageTransparentColor = Color.Magenta;
      btnDelete.Name = "btnDelete";
      btnDelete.Size = new Size(28, 24);
      btnDelete.Text = "Del";
      btnDelete.Click += new EventHandler(btnDelete_Click);
      //
      // AirfieldTrafficGuidanceProperties
      //
      AcceptButton = btnOK;
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = btnCancel;
      ClientSize = new Size(596, 337);
      Controls.Add(groupBox1);
      Controls.Add(listRunways);
      Controls.Add(txtIdentifier);
      Controls.Add(label7);
      Controls.Add(lblIdentifier);
      Controls.Add(label3);
      Controls.Add(label1);
      Controls.Add(cmbGuidanceType);
      Controls.Add(btnCancel);
      Controls.Add(btnSimpleRH);
      Controls.Add(btnSimpleLH);
      Controls.Add(btnOK);
      Font = new Font("Tahoma", 8.25f);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "AirfieldTrafficGuidanceProperties";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Traffic Guidance";
      Load += new EventHandler(AirfieldTrafficGuidanceProperties_Load);
      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      toolStrip1.ResumeLayout(false);
      toolStrip1.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }

    private IContainer components;
    private Button btnCancel;
    private Button btnOK;
    private ComboBox cmbGuidanceType;
    private Label label1;
    private Label label3;
    private Label lblIdentifier;
    private TextBox txtIdentifier;
    private Label label7;
    /// <summary>
    /// Entry 0 is the "(none)" placeholder added by PopulateRunwaySuggestions.
    /// </summary>
    private ListBox listRunways;
    private Button btnSimpleLH;
    private Button btnSimpleRH;
    private GroupBox groupBox1;
    private ListView lvwTrafficLevels;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader2;
    private ToolStrip toolStrip1;
    private ToolStripButton btnPowered;
    private ToolStripButton btnMicrolights;
    private ToolStripButton btnHelicopters;
    private ToolStripButton btnGliders;
    private ToolStripLabel toolStripLabel1;
    private ToolStripTextBox textLevel;
    private ToolStripButton btnAdd;
    private ToolStripButton btnDelete;
    private ToolStripButton btnUnspecifiedTraffic;
    #endregion

  }
}
