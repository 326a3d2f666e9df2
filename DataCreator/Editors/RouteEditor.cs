/*
 * Edits a route as a list of working sections, one of which is shown in the section fields at a
 * time. Populate copies an airway's sections into the list and shows the first one. Switching to
 * another section or adding one first writes the shown fields back through StoreShownSection, and
 * the change is refused when a field cannot be read. ReadRoute does the same store, then builds a
 * new Airway that gives every section the single route type. shownSection and changingSelection
 * keep the list selection, the fields and the map highlight in step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataCreator.Drafters;
using Garvelix.Aviation;
using Garvelix.Mapping;
using Garvelix.PelroZo.Mapping;

namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// Edits one route: its identifier, its type and its sections, each with its levels,
	/// direction, flags, width and points. A point is a position or the identifier or name of one
	/// of the environment's waypoints. A map previews the selected section.
	/// </summary>
	partial class RouteEditor : Form
	{
		private readonly ApplicationEnvironment environment;
		private readonly DataEntryBase dataEntry;
		/// <summary>
		/// Working copies in list order; RefreshSectionList adds one list item per section, so an
		/// index here matches an index in listSections.
		/// </summary>
		private readonly List<EditingRouteSection> sections = new List<EditingRouteSection>();
		/// <summary>The section shown in the section fields; -1 for none.</summary>
		private int shownSection = -1;
		/// <summary>
		/// Set while this code changes the list selection itself, so that
		/// listSections_SelectedIndexChanged ignores those events.
		/// </summary>
		private bool changingSelection;

		private MapView mapView;
		private PolylineHighlightOverlay highlight;

		public RouteEditor(ApplicationEnvironment environment, DataEntryBase dataEntry)
		{
			this.environment = environment;
			this.dataEntry = dataEntry;

			InitializeComponent();

			LevelFields.FillEnum(comboType, typeof(AirwayType));
			LevelFields.Prepare(comboLower, textLower);
			LevelFields.Prepare(comboUpper, textUpper);
			comboDirection.DropDownStyle = ComboBoxStyle.DropDownList;
			// Entries are added in enum order; ShowSection later picks the one whose Direction
			// matches.
			foreach (AirwayDirection direction in Enum.GetValues(typeof(AirwayDirection)))
				comboDirection.Items.Add(new AirwayDirectionEntry(direction));

			CreateMap();
			// With no section shown, the section group is disabled and the fields hold the
			// defaults: Surface to Unlimited, with no points.
			ShowSection(-1);
		}

		/// <summary>
		/// The editor keeps one type for the whole route, so only routes whose sections all have
		/// the same type can be edited.
		/// </summary>
		public static bool CanEdit(Airway airway)
		{
			foreach (AirwaySection section in airway.Sections)
			{
				// Every section is compared with the first. Types A, A, B give false. An airway
				// with no sections passes, because the loop never runs.
				if (section.Type != airway.Sections[0].Type)
					return false;
			}
			return true;
		}

		private void CreateMap()
		{
			mapView = new MapView();
			mapView.MapData = environment.MapData;
			mapView.Dock = DockStyle.Fill;
			highlight = new PolylineHighlightOverlay();
			mapView.AddOverlay(highlight);
			panelMap.Controls.Add(mapView);
		}

		public void Populate(Airway airway)
		{
			textIdentifier.Text = airway.Identifier;
			textCreatorNote.Text = airway.CreatorNote;
			// With no sections, comboType keeps whatever it had selected.
			if (airway.Sections.Count != 0)
				comboType.SelectedItem = airway.Sections[0].Type;

			sections.Clear();
			foreach (AirwaySection section in airway.Sections)
				sections.Add(EditingRouteSection.FromSection(section));
			shownSection = -1;
			RefreshSectionList(sections.Count == 0 ? -1 : 0);
		}

		/// <summary>
		/// A new route built from the fields; null while a field cannot be read.
		/// </summary>
		public Airway CreateObject()
		{
			// The failing field is dropped here, so the caller only sees null.
			return ReadRoute(out Control field, out string fieldName);
		}

		private Airway ReadRoute(out Control field, out string fieldName)
		{
			// The shown section is stored first so that unsaved edits in the fields are part of
			// the result.
			if (!StoreShownSection(out field, out fieldName))
				return null;
			if (sections.Count == 0)
			{
				field = listSections;
				fieldName = "Sections";
				return null;
			}

			AirwayType type = (AirwayType)comboType.SelectedItem;
			AirwaySection[] created = new AirwaySection[sections.Count];
			for (int i = 0; i < sections.Count; i++)
				created[i] = sections[i].CreateSection(type);
			// The identifier is trimmed; the creator note is kept as typed.
			Airway airway = new Airway(textIdentifier.Text.Trim(), created);
			airway.CreatorNote = textCreatorNote.Text;
			return airway;
		}

		/// <summary>
		/// Reads the section fields into the section shown. False, naming the field, when one
		/// cannot be read.
		/// </summary>
		private bool StoreShownSection(out Control field, out string fieldName)
		{
			field = null;
			fieldName = null;
			if (shownSection == -1)
				return true;

			if (!LevelFields.TryRead(comboLower, textLower, out VerticalPosition lower))
			{
				field = textLower;
				fieldName = "Lower limit";
				return false;
			}
			if (!LevelFields.TryRead(comboUpper, textUpper, out VerticalPosition upper))
			{
				field = textUpper;
				fieldName = "Upper limit";
				return false;
			}
			// The value is cast to byte below, so it must fit 0 to 255. Without this check, 300
			// would be stored as 44.
			if (textLeftWidth.Value < 0 || textLeftWidth.Value > 255)
			{
				field = textLeftWidth;
				fieldName = "Left width";
				return false;
			}
			// Checks run in the order lower, upper, width, points, and the first failure is
			// reported. The section is written only after all of them pass, so a failed store
			// leaves it unchanged.
			EarthPosition[] positions = ReadPoints(out string pointsError);
			if (positions == null)
			{
				field = textPoints;
				fieldName = "Points (" + pointsError + ")";
				return false;
			}

			EditingRouteSection section = sections[shownSection];
			section.LowerLimit = lower;
			section.UpperLimit = upper;
			section.Direction = ((AirwayDirectionEntry)comboDirection.SelectedItem).Direction;
			// Only the ReverseLevels bit follows the checkbox; any other flags the section had are
			// kept.
			section.Flags = checkReverseLevels.Checked ? section.Flags | AirwaySectionFlags.ReverseLevels : section.Flags & ~AirwaySectionFlags.ReverseLevels;
			section.LeftWidthByte = (byte)textLeftWidth.Value;
			section.Positions = positions;
			return true;
		}

		/// <summary>
		/// One point a line: a position, or else a waypoint's identifier or name. Null, with the
		/// reason, when a line is neither or there are fewer than two points.
		/// </summary>
		private EarthPosition[] ReadPoints(out string error)
		{
			error = null;
			List<EarthPosition> positions = new List<EarthPosition>();
			// Splitting on both CR and LF with empty entries removed means "\r\n" yields no blank
			// lines; lines holding only spaces are skipped after trimming.
			string[] lines = textPoints.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string line in lines)
			{
				string text = line.Trim();
				if (text.Length == 0)
					continue;
				// Parsing as a position is tried first, so text that reads as a position is never
				// looked up as a waypoint name.
				EarthPosition position = EarthPosition.ParseForgiving(text);
				if (position == EarthPosition.Unknown)
					position = FindWaypoint(text);
				if (position == EarthPosition.Unknown)
				{
					error = "\"" + text + "\" is neither a position nor a known waypoint";
					return null;
				}
				positions.Add(position);
			}
			// A single readable line still fails here.
			if (positions.Count < 2)
			{
				error = "a section needs at least two points";
				return null;
			}
			return positions.ToArray();
		}

		/// <summary>
		/// The position of the reporting point or radio aid with this identifier or name, ignoring
		/// case; Unknown when there is none.
		/// </summary>
		private EarthPosition FindWaypoint(string text)
		{
			environment.EnsureWaypoints();
			// Reporting points are searched before radio aids and the first match is returned, so
			// a name shared by both resolves to the reporting point.
			foreach (VisualReportingPoint vrp in environment.WaypointManager.VisualReportingPointManager)
			{
				if (string.Equals(vrp.Identifier, text, StringComparison.InvariantCultureIgnoreCase) || string.Equals(vrp.Name, text, StringComparison.InvariantCultureIgnoreCase))
					return vrp.Position;
			}
			foreach (RadioAid radioAid in environment.WaypointManager.RadioAidManager)
			{
				if (string.Equals(radioAid.Identifier, text, StringComparison.InvariantCultureIgnoreCase) || string.Equals(radioAid.Name, text, StringComparison.InvariantCultureIgnoreCase))
					return radioAid.Position;
			}
			return EarthPosition.Unknown;
		}

		private void ShowSection(int index)
		{
			shownSection = index;
			groupSection.Enabled = index != -1;
			// The placeholder only fills the fields; it is never added to sections.
			EditingRouteSection section = index != -1 ? sections[index] : new EditingRouteSection() { LowerLimit = VerticalPosition.Surface, UpperLimit = VerticalPosition.Unlimited, Positions = new EarthPosition[0] };

			LevelFields.Show(comboLower, textLower, section.LowerLimit);
			LevelFields.Show(comboUpper, textUpper, section.UpperLimit);
			// When no entry matches, the combo keeps its previous selection.
			foreach (AirwayDirectionEntry entry in comboDirection.Items)
			{
				if (entry.Direction == section.Direction)
					comboDirection.SelectedItem = entry;
			}
			checkReverseLevels.Checked = (section.Flags & AirwaySectionFlags.ReverseLevels) != 0;
			textLeftWidth.Value = section.LeftWidthByte;
			List<string> lines = new List<string>();
			foreach (EarthPosition position in section.Positions)
				lines.Add(EditorFields.FormatPosition(position));
			// Points come back through FormatPosition, so a waypoint name typed earlier reappears
			// as its position once the section is stored and shown again.
			textPoints.Text = string.Join("\r\n", lines);
			ShowPreview();
		}

		private void ShowPreview()
		{
			// A polyline needs at least two points; with fewer, the highlight is cleared.
			if (shownSection == -1 || sections[shownSection].Positions.Length < 2)
			{
				highlight.Geometry = null;
				return;
			}
			highlight.Geometry = new PolylineGeometry(sections[shownSection].Positions);
			// Zooming waits for the map's handle; RouteEditor_Load calls ShowPreview again once
			// the form is loaded.
			if (mapView.IsHandleCreated)
				mapView.ZoomTo(new SphereRegion(sections[shownSection].Positions), 2);
		}

		private void RefreshSectionList(int select)
		{
			// Clearing the list and setting SelectedIndex raise selection events; the flag stops
			// the handler from storing fields into the wrong section.
			changingSelection = true;
			listSections.Items.Clear();
			for (int i = 0; i < sections.Count; i++)
				listSections.Items.Add("Section " + (i + 1) + " (" + sections[i].Positions.Length + " points)");
			listSections.SelectedIndex = select;
			changingSelection = false;
			// This loads the fields from sections[select] and does not store anything; callers
			// must store first if they need to.
			ShowSection(select);
		}

		private void listSections_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignores events raised by this code and reselection of the section already shown.
			if (changingSelection || listSections.SelectedIndex == shownSection)
				return;
			// When the fields cannot be read, the selection returns to the shown section under the
			// flag, so the handler does not run again.
			if (!StoreShownSection(out Control field, out string fieldName))
			{
				changingSelection = true;
				listSections.SelectedIndex = shownSection;
				changingSelection = false;
				EditorFields.ShowUnreadable(this, field, fieldName);
				return;
			}
			// Rebuilding the list also refreshes the point count of the section just stored.
			RefreshSectionList(listSections.SelectedIndex);
		}

		private void btnAddSection_Click(object sender, EventArgs e)
		{
			if (!StoreShownSection(out Control field, out string fieldName))
			{
				EditorFields.ShowUnreadable(this, field, fieldName);
				return;
			}
			// A new section starts where the last one finishes, at the same levels.
			EditingRouteSection section = new EditingRouteSection() { LowerLimit = VerticalPosition.Surface, UpperLimit = VerticalPosition.Unlimited, Positions = new EarthPosition[0] };
			if (sections.Count != 0)
			{
				EditingRouteSection last = sections[sections.Count - 1];
				section.LowerLimit = last.LowerLimit;
				section.UpperLimit = last.UpperLimit;
				// Only the last point is carried over: a last section A, B, C gives a new section
				// [C].
				section.Positions = last.Positions.Length == 0 ? new EarthPosition[0] : new EarthPosition[] { last.Positions[last.Positions.Length - 1] };
			}
			sections.Add(section);
			// Cleared so that nothing treats the previous index as still shown while the list is
			// rebuilt.
			shownSection = -1;
			RefreshSectionList(sections.Count - 1);
		}

		private void btnRemoveSection_Click(object sender, EventArgs e)
		{
			// The fields are not stored first; their unsaved edits go with the removed section.
			if (shownSection == -1)
				return;
			sections.RemoveAt(shownSection);
			shownSection = -1;
			// The list has not been rebuilt yet, so SelectedIndex is still the removed index.
			// Removing index 2 of 3 selects 1; removing the only section selects -1.
			RefreshSectionList(Math.Min(listSections.SelectedIndex, sections.Count - 1));
		}

		private void textPoints_TextChanged(object sender, EventArgs e)
		{
			if (shownSection == -1)
				return;
			// The preview follows the points while they can be read.
			EarthPosition[] positions = ReadPoints(out string error);
			// Typed points reach sections only when StoreShownSection runs; unreadable text just
			// clears the preview.
			highlight.Geometry = positions == null ? null : new PolylineGeometry(positions);
			if (positions != null && mapView.IsHandleCreated)
				mapView.ZoomTo(new SphereRegion(positions), 2);
		}

		private void RouteEditor_Load(object sender, EventArgs e)
		{
			ShowPreview();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The dialog closes with OK only when a route can be built; CreateObject builds it
			// again from the same fields.
			if (ReadRoute(out Control field, out string fieldName) == null)
			{
				EditorFields.ShowUnreadable(this, field, fieldName);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
