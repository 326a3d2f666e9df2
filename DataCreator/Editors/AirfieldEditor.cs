/*
 * Edits one airfield in a dialog. Populate copies an existing Aerodrome into the fields and four
 * row lists. ReadAirfield builds a new Aerodrome back from them and stops at the first field it
 * cannot read, naming that control. Each list row carries its object (circuits in the item Tag),
 * and the add, update and remove buttons replace whole objects instead of changing them.
 * mappedEntities is carried across untouched unless the airfield mapper returns new ones, and
 * UpdateButtons runs after list changes so that edit buttons need exactly one selected row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Garvelix.Aviation;
using Garvelix.Aviation.Loaders;
using Garvelix.Mapping;
using Garvelix.PelroZo.Validation;

namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// Edits one airfield: its own fields, its runways (through the runway editor), its radio
	/// frequencies, its fuel and its circuits. The mapped entities are kept as they were
	/// populated. On OK the airfield is validated; errors keep the dialog open, warnings are
	/// shown and accepted.
	/// </summary>
	partial class AirfieldEditor : Form
	{
		/// <summary>
		/// Passed on to the runway editor and the airfield mapper.
		/// </summary>
		private ApplicationEnvironment environment;
		/// <summary>
		/// Only its Title is used, as an argument to airfield validation.
		/// </summary>
		private DataEntryBase dataEntry;
		/// <summary>
		/// Starts empty rather than null, so a new airfield is built with an empty entity array;
		/// Populate and the mapper replace it.
		/// </summary>
		private Entity[] mappedEntities = new Entity[0];

		public AirfieldEditor(ApplicationEnvironment environment, DataEntryBase dataEntry)
		{
			this.environment = environment;
			this.dataEntry = dataEntry;

			InitializeComponent();

			// The enum lists are filled before the defaults below are selected, because WinForms
			// does not select a SelectedItem that is not among the items.
			LevelFields.FillEnum(comboTrafficType, typeof(AirfieldPrimaryTrafficType));
			LevelFields.FillEnum(comboFacilityType, typeof(AirfieldFacilityType));
			LevelFields.FillEnum(comboFuelType, typeof(AirfieldFuelType));
			LevelFields.FillEnum(comboCircuitDirection, typeof(CircuitDirection));
			LevelFields.Prepare(comboCircuitLevelKind, textCircuitLevel);

			comboTrafficType.SelectedItem = AirfieldPrimaryTrafficType.All;
			comboFacilityType.SelectedItem = AirfieldFacilityType.Civil;
			comboFuelType.SelectedItem = AirfieldFuelType.Avgas100LL;
			comboCircuitDirection.SelectedItem = CircuitDirection.Left;
			LevelFields.Show(comboCircuitLevelKind, textCircuitLevel, VerticalPosition.Invalid);
			// A new airfield is up to date as of today.
			textLastUpdated.Text = FormatDate(DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified));

			// With every list empty, this leaves all edit and remove buttons disabled.
			UpdateButtons();
		}

		/// <summary>
		/// Each list is cleared before refilling, so calling Populate twice does not append rows. A
		/// missing IcaoEntity shows as blank text, which ReadAirfield turns back into null.
		/// </summary>
		public void Populate(Aerodrome airfield)
		{
			textName.Text = airfield.Name;
			textPosition.Text = EditorFields.FormatPosition(airfield.Position);
			textIcao.Text = airfield.IcaoEntity != null ? airfield.IcaoEntity.Identifier : string.Empty;
			textLocalIdentifier.Text = airfield.LocalIdentifier;
			comboTrafficType.SelectedItem = airfield.TrafficType;
			comboFacilityType.SelectedItem = airfield.FacilityType;
			textLastUpdated.Text = FormatDate(airfield.LastUpdated);
			textTelephone.Text = airfield.Telephone;
			textUrl.Text = airfield.Url;
			textEmail.Text = airfield.Email;

			lvwRunways.Items.Clear();
			foreach (Runway runway in airfield.Runways)
				lvwRunways.Items.Add(new RunwayGridRow(runway));
			lvwFrequencies.Items.Clear();
			foreach (RadioStation station in airfield.RadioServices)
				lvwFrequencies.Items.Add(new FrequencyGridRow(station));
			lvwFuel.Items.Clear();
			foreach (AirfieldFuel fuel in airfield.Fuel)
				lvwFuel.Items.Add(new FuelGridRow(fuel));

			lvwCircuits.Items.Clear();
			foreach (AirfieldCircuit circuit in airfield.Circuits)
				lvwCircuits.Items.Add(CreateCircuitRow(circuit));

			// The airfield's own array is kept, and ReadAirfield hands that same array to the
			// airfield it builds.
			mappedEntities = airfield.MappedEntities;

			UpdateButtons();
		}

		/// <summary>
		/// A new airfield built from the fields and lists; null while a field cannot be read.
		/// </summary>
		public Aerodrome CreateObject()
		{
			// The failing control and its name are dropped here; only the OK and map buttons
			// report them.
			return ReadAirfield(out Control field, out string fieldName);
		}

		/// <summary>
		/// Checks name, position, ICAO and date in that order, and the first failure sets both outs
		/// and returns null, so one field is reported at a time. The lists need no checks because
		/// their rows already hold built objects. On success both outs stay null.
		/// </summary>
		private Aerodrome ReadAirfield(out Control field, out string fieldName)
		{
			field = null;
			fieldName = null;

			if (textName.Text.Trim().Length == 0)
			{
				field = textName;
				fieldName = "Name";
				return null;
			}
			if (!EditorFields.TryReadPosition(textPosition, true, out EarthPosition position))
			{
				field = textPosition;
				fieldName = "Position";
				return null;
			}
			string icao = textIcao.Text.Trim();
			// A blank ICAO is allowed and gives no IcaoEntity; non-blank text must pass
			// IsValidIdentifier.
			if (icao.Length != 0 && !IcaoEntity.IsValidIdentifier(icao))
			{
				field = textIcao;
				fieldName = "ICAO identifier";
				return null;
			}
			DateTime lastUpdated;
			try
			{
				// An empty box also throws FormatException here, so it is reported like any other
				// unreadable date.
				lastUpdated = XmlConvert.ToDateTime(textLastUpdated.Text.Trim(), XmlDateTimeSerializationMode.RoundtripKind);
			}
			catch (FormatException)
			{
				field = textLastUpdated;
				fieldName = "Last updated";
				return null;
			}

			Aerodrome airfield = new Aerodrome(textName.Text.Trim(), position);
			airfield.IcaoEntity = icao.Length != 0 ? IcaoEntity.GetIcaoEntity(icao) : null;
			airfield.LocalIdentifier = textLocalIdentifier.Text.Trim();
			airfield.TrafficType = (AirfieldPrimaryTrafficType)comboTrafficType.SelectedItem;
			airfield.FacilityType = (AirfieldFacilityType)comboFacilityType.SelectedItem;
			airfield.LastUpdated = lastUpdated;
			airfield.Telephone = textTelephone.Text.Trim();
			airfield.Url = textUrl.Text.Trim();
			airfield.Email = textEmail.Text.Trim();

			List<Runway> runways = new List<Runway>();
			// Rows are read in display order, and each row's object is reused as it stands rather
			// than copied.
			foreach (RunwayGridRow row in lvwRunways.Items)
				runways.Add(row.Runway);
			airfield.Runways = runways.ToArray();

			List<RadioStation> stations = new List<RadioStation>();
			foreach (FrequencyGridRow row in lvwFrequencies.Items)
				stations.Add(row.Frequency);
			airfield.RadioServices = stations.ToArray();

			List<AirfieldFuel> fuel = new List<AirfieldFuel>();
			foreach (FuelGridRow row in lvwFuel.Items)
				fuel.Add(row.Fuel);
			airfield.Fuel = fuel.ToArray();

			List<AirfieldCircuit> circuits = new List<AirfieldCircuit>();
			// Circuit rows are plain ListViewItems, so their circuit lives in Tag (see
			// CreateCircuitRow).
			foreach (ListViewItem row in lvwCircuits.Items)
				circuits.Add((AirfieldCircuit)row.Tag);
			airfield.Circuits = circuits.ToArray();

			airfield.MappedEntities = mappedEntities;
			return airfield;
		}

		/// <summary>
		/// The date as the airfield file keeps it (an XML date-time), which reads back exactly.
		/// </summary>
		private static string FormatDate(DateTime date)
		{
			// RoundtripKind writes Utc with a Z, Local with its offset and Unspecified bare, and
			// ReadAirfield parses with the same mode, so the kind survives the text box.
			return XmlConvert.ToString(date, XmlDateTimeSerializationMode.RoundtripKind);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// DialogResult is set only on the last line, so every early return below leaves the
			// dialog open.
			Aerodrome airfield = ReadAirfield(out Control field, out string fieldName);
			if (airfield == null)
			{
				// The field may be on another page than the one shown.
				tabControl.SelectedTab = tabGeneral;
				EditorFields.ShowUnreadable(this, field, fieldName);
				return;
			}

			List<SopMessage> messages = new List<SopMessage>();
			// Validation appends its findings to messages, and ShowValidation decides from them
			// whether OK may proceed.
			AirfieldValidation.ValidateAirfield(airfield, ValidationEnvironment.AmendmentsTool, dataEntry.Title, messages);
			if (!EditorFields.ShowValidation(this, messages))
				return;

			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Edit and update handlers read SelectedItems[0] and need exactly one row, while remove
		/// handlers loop over the selection and take any number above zero. New and add buttons are
		/// not touched here.
		/// </summary>
		private void UpdateButtons()
		{
			btnEditRunway.Enabled = lvwRunways.SelectedItems.Count == 1;
			btnDeleteRunway.Enabled = lvwRunways.SelectedItems.Count > 0;
			btnUpdateFrequency.Enabled = lvwFrequencies.SelectedItems.Count == 1;
			btnRemoveFrequency.Enabled = lvwFrequencies.SelectedItems.Count > 0;
			btnUpdateFuel.Enabled = lvwFuel.SelectedItems.Count == 1;
			btnRemoveFuel.Enabled = lvwFuel.SelectedItems.Count > 0;
			btnUpdateCircuit.Enabled = lvwCircuits.SelectedItems.Count == 1;
			btnRemoveCircuit.Enabled = lvwCircuits.SelectedItems.Count > 0;
		}

		private void OnListSelectionChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		#region Runways

		private Runway ShowRunwayEditor(Runway runway)
		{
			using (RunwayEditor editor = new RunwayEditor(this.environment))
			{
				if (runway != null)
					editor.Populate(runway);
				if (editor.ShowDialog(this) != DialogResult.OK)
					return null;
				return editor.CreateObject();
			}
		}

		private void btnNewRunway_Click(object sender, EventArgs e)
		{
			Runway runway = ShowRunwayEditor(null);
			if (runway != null)
				lvwRunways.Items.Add(new RunwayGridRow(runway));
		}

		private void btnEditRunway_Click(object sender, EventArgs e)
		{
			RunwayGridRow row = (RunwayGridRow)lvwRunways.SelectedItems[0];
			Runway runway = ShowRunwayEditor(row.Runway);
			if (runway != null)
				row.Runway = runway;
		}

		/// <summary>
		/// Activating a row edits it only under the same one-row rule that enables the edit button.
		/// </summary>
		private void lvwRunways_ItemActivate(object sender, EventArgs e)
		{
			if (btnEditRunway.Enabled)
				btnEditRunway.PerformClick();
		}

		private void btnDeleteRunway_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, "Are you sure you wish to delete the selected runway(s)?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			// The selection is copied first, because removing items changes SelectedItems while it
			// would still be enumerated.
			foreach (ListViewItem row in new List<ListViewItem>(lvwRunways.SelectedItems.Cast<ListViewItem>()))
				lvwRunways.Items.Remove(row);
			UpdateButtons();
		}

		/// <summary>
		/// Opens the airfield mapper on the airfield's mapped entities and runways, over the
		/// region they cover (at least a mile round the airfield); on OK both are taken back.
		/// </summary>
		private void btnMapAirfield_Click(object sender, EventArgs e)
		{
			Aerodrome airfield = ReadAirfield(out Control field, out string fieldName);
			if (airfield == null)
			{
				tabControl.SelectedTab = tabGeneral;
				EditorFields.ShowUnreadable(this, field, fieldName);
				return;
			}

			// The region starts round the airfield position and grows to take in every point of
			// each geometry entity; entities of any other kind do not widen it.
			SphereRegion region = new SphereRegion(airfield.Position, 1);
			foreach (Entity entity in mappedEntities)
			{
				if (entity is GeometryEntity geometryEntity)
				{
					foreach (EarthPosition position in geometryEntity.Geometry.GetPointsUnfiltered())
						region.AddRangePoint(position);
				}
			}

			// The mapper edits the runways and entities it is handed in place, so it is handed copies,
			// read back from the airfield file's own form: Cancel leaves this airfield as it was.
			using (MemoryStream stream = new MemoryStream())
			{
				AerodromeLoader.SaveAirfieldsToXml(stream, new[] { airfield });
				stream.Position = 0;
				// Single expects exactly the one airfield that was just saved.
				airfield = AerodromeLoader.LoadAirfieldsFromXml(stream).Entities.Single();
			}

			// The mapper is handed new lists, so its additions and removals do not touch the
			// copy's arrays.
			using (AirfieldMapper mapper = new AirfieldMapper(environment, airfield, new List<Entity>(airfield.MappedEntities), new List<Runway>(airfield.Runways), region))
			{
				if (mapper.ShowDialog(this) != DialogResult.OK)
					return;

				// On OK the entity array and every runway row are replaced wholesale; fields,
				// frequencies, fuel and circuits stay as shown in the dialog.
				mappedEntities = mapper.CreateEntities().ToArray();
				lvwRunways.Items.Clear();
				foreach (Runway runway in mapper.CreateRunways())
					lvwRunways.Items.Add(new RunwayGridRow(runway));
			}
			UpdateButtons();
		}

		#endregion

		#region Radio frequencies

		private RadioStation ReadFrequency()
		{
			// The frequency box reports NaN when its text cannot be read, while callsign,
			// designation and qualifier may be blank.
			if (double.IsNaN(textFrequency.Value))
			{
				EditorFields.ShowUnreadable(this, textFrequency, "Frequency");
				return null;
			}
			return new RadioStation(textCallsign.Text.Trim(), textFrequency.Value)
			{
				Designation = textDesignation.Text.Trim(),
				Qualifier = textQualifier.Text.Trim(),
			};
		}

		private void lvwFrequencies_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The selected station fills the fields, ready to be updated.
			if (lvwFrequencies.SelectedItems.Count == 1)
			{
				RadioStation station = ((FrequencyGridRow)lvwFrequencies.SelectedItems[0]).Frequency;
				textDesignation.Text = station.Designation;
				textCallsign.Text = station.Callsign;
				textQualifier.Text = station.Qualifier;
				textFrequency.Value = station.FrequencyMhz;
			}
			UpdateButtons();
		}

		private void btnAddFrequency_Click(object sender, EventArgs e)
		{
			RadioStation station = ReadFrequency();
			if (station != null)
				lvwFrequencies.Items.Add(new FrequencyGridRow(station));
		}

		private void btnUpdateFrequency_Click(object sender, EventArgs e)
		{
			RadioStation station = ReadFrequency();
			if (station != null)
				((FrequencyGridRow)lvwFrequencies.SelectedItems[0]).Frequency = station;
		}

		private void btnRemoveFrequency_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem row in new List<ListViewItem>(lvwFrequencies.SelectedItems.Cast<ListViewItem>()))
				lvwFrequencies.Items.Remove(row);
			UpdateButtons();
		}

		#endregion

		#region Fuel

		private void lvwFuel_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvwFuel.SelectedItems.Count == 1)
			{
				AirfieldFuel fuel = ((FuelGridRow)lvwFuel.SelectedItems[0]).Fuel;
				comboFuelType.SelectedItem = fuel.Type;
				textFuelComments.Text = fuel.Comments;
			}
			UpdateButtons();
		}

		private void btnAddFuel_Click(object sender, EventArgs e)
		{
			// No check is needed here, since the type comes from the list and the comments are
			// free text; the same fuel may be added twice.
			lvwFuel.Items.Add(new FuelGridRow(new AirfieldFuel((AirfieldFuelType)comboFuelType.SelectedItem, textFuelComments.Text.Trim())));
		}

		private void btnUpdateFuel_Click(object sender, EventArgs e)
		{
			((FuelGridRow)lvwFuel.SelectedItems[0]).Fuel = new AirfieldFuel((AirfieldFuelType)comboFuelType.SelectedItem, textFuelComments.Text.Trim());
		}

		private void btnRemoveFuel_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem row in new List<ListViewItem>(lvwFuel.SelectedItems.Cast<ListViewItem>()))
				lvwFuel.Items.Remove(row);
			UpdateButtons();
		}

		#endregion

		#region Circuits

		private static ListViewItem CreateCircuitRow(AirfieldCircuit circuit)
		{
			// The row shows the runway, the direction and the level's own ToString text.
			ListViewItem row = new ListViewItem(circuit.RunwayIdentifier);
			row.SubItems.Add(circuit.Direction.ToString());
			row.SubItems.Add(circuit.Level.ToString());
			row.Tag = circuit;
			return row;
		}

		private AirfieldCircuit ReadCircuit()
		{
			// A level not given means the circuit height is not published.
			if (!LevelFields.TryRead(comboCircuitLevelKind, textCircuitLevel, out VerticalPosition level))
			{
				EditorFields.ShowUnreadable(this, textCircuitLevel, "Level value");
				return null;
			}
			// The runway text is not checked and may be blank.
			return new AirfieldCircuit(textCircuitRunway.Text.Trim(), (CircuitDirection)comboCircuitDirection.SelectedItem, level);
		}

		private void lvwCircuits_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvwCircuits.SelectedItems.Count == 1)
			{
				AirfieldCircuit circuit = (AirfieldCircuit)lvwCircuits.SelectedItems[0].Tag;
				textCircuitRunway.Text = circuit.RunwayIdentifier;
				comboCircuitDirection.SelectedItem = circuit.Direction;
				LevelFields.Show(comboCircuitLevelKind, textCircuitLevel, circuit.Level);
			}
			UpdateButtons();
		}

		private void btnAddCircuit_Click(object sender, EventArgs e)
		{
			AirfieldCircuit circuit = ReadCircuit();
			if (circuit != null)
				lvwCircuits.Items.Add(CreateCircuitRow(circuit));
		}

		private void btnUpdateCircuit_Click(object sender, EventArgs e)
		{
			AirfieldCircuit circuit = ReadCircuit();
			if (circuit != null)
			{
				// The whole item is replaced because a plain row's text would not follow a new
				// Tag. The replacement is then reselected, which fires SelectedIndexChanged,
				// refills the fields and updates the buttons.
				int index = lvwCircuits.SelectedIndices[0];
				lvwCircuits.Items[index] = CreateCircuitRow(circuit);
				lvwCircuits.Items[index].Selected = true;
			}
		}

		private void btnRemoveCircuit_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem row in new List<ListViewItem>(lvwCircuits.SelectedItems.Cast<ListViewItem>()))
				lvwCircuits.Items.Remove(row);
			UpdateButtons();
		}

		#endregion
	}
}
