/*
 * Edits one airspace in a dialog and builds an AirspaceEntity from its fields. The constructor
 * fills the choice lists and adds a map, then Populate loads an existing airspace or PopulateNew
 * presents the last accepted choices. Each change of the AIP text is parsed again into an outline
 * and vertical limits, and ShowGeometry describes the result and highlights it on the map. OK
 * reads the fields through ReadAirspace, validates them, saves the accepted choices in static
 * fields shared by every instance, and closes the dialog; CreateObject reads the same fields into
 * a new airspace.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataCreator.Drafters;
using Garvelix.Aviation;
using Garvelix.Aviation.Data.Scraping;
using Garvelix.Mapping;
using Garvelix.PelroZo.Mapping;
using Garvelix.PelroZo.Scraping;
using Garvelix.PelroZo.Validation;

namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// Edits one airspace. The outline is typed or pasted as AIP text and read as it changes;
	/// a map previews it. OK validates the airspace against the rules for the file.
	/// </summary>
	partial class AirspaceEditor : Form
	{
		// The choices of the airspace accepted last, presented again by PopulateNew.
		private static AirspaceType lastType = AirspaceType.Restricted;
		private static AirspaceClassification lastClassification = AirspaceClassification.None;
		private static AirspaceActive lastActive = AirspaceActive.None;
		private static AirspaceApplicability lastApplicability = AirspaceApplicability.Unspecified;
		private static string lastSubType = string.Empty;
		/// <summary>
		/// Static, so these outlive each dialog; only a validated OK overwrites them.
		/// </summary>
		private static VerticalPosition lastBottom = VerticalPosition.Surface;
		private static VerticalPosition lastTop = VerticalPosition.Unlimited;

		private readonly ApplicationEnvironment environment;
		private readonly List<AirspaceEntity> allAirspace;
		private readonly DataEntryBase dataEntry;

		/// <summary>The outline given to Populate, kept while the AIP text box is empty.</summary>
		private AreaGeometry populatedGeometry;
		/// <summary>
		/// The outline in use; null means none could be read, which makes ReadAirspace fail and
		/// blocks OK.
		/// </summary>
		private AreaGeometry geometry;

		private MapView mapView;
		private GeometryHighlightOverlay highlight;

		public AirspaceEditor(ApplicationEnvironment environment, List<AirspaceEntity> allAirspace, DataEntryBase dataEntry)
		{
			this.environment = environment;
			this.allAirspace = allAirspace;
			this.dataEntry = dataEntry;

			InitializeComponent();

			LevelFields.FillEnum(comboType, typeof(AirspaceType));
			LevelFields.FillEnum(comboClassification, typeof(AirspaceClassification));
			LevelFields.FillEnum(comboActive, typeof(AirspaceActive));
			LevelFields.FillEnum(comboApplicability, typeof(AirspaceApplicability));
			LevelFields.Prepare(comboBottom, textBottom);
			LevelFields.Prepare(comboTop, textTop);

			// CreateMap must run before ShowGeometry, which writes to the highlight overlay;
			// geometry is still null here, so the label shows the prompt to type the outline.
			CreateMap();
			ShowGeometry(string.Empty);
		}

		private void CreateMap()
		{
			mapView = new MapView();
			mapView.MapData = environment.MapData;
			mapView.Dock = DockStyle.Fill;
			highlight = new GeometryHighlightOverlay();
			mapView.AddOverlay(highlight);
			panelMap.Controls.Add(mapView);
		}

		public void Populate(AirspaceEntity airspace)
		{
			comboType.SelectedItem = airspace.Type;
			comboClassification.SelectedItem = airspace.Classification;
			comboActive.SelectedItem = airspace.Active;
			comboApplicability.SelectedItem = airspace.Applicability;
			textName.Text = airspace.Name;
			textIdentifier.Text = airspace.Identifier;
			textSubType.Text = airspace.SubType;
			textRadioContact.Text = airspace.RadioContact;
			textPhoneContact.Text = airspace.PhoneContact;
			textNotes.Text = airspace.Notes;
			textCreatorNote.Text = airspace.CreatorNote;
			LevelFields.Show(comboBottom, textBottom, airspace.VerticalGeometry.Bottom);
			LevelFields.Show(comboTop, textTop, airspace.VerticalGeometry.Top);

			// Set before the text box is cleared, so the TextChanged handler restores this outline
			// rather than the previous one.
			populatedGeometry = airspace.Geometry;
			textAip.Text = string.Empty;
			// Set again because TextChanged fires only when the text actually changes; if the box
			// was already empty the handler does not run.
			geometry = populatedGeometry;
			ShowGeometry(string.Empty);
		}

		/// <summary>
		/// Presents the type, class, activity, applicability, subtype and vertical limits of the
		/// airspace accepted last.
		/// </summary>
		public void PopulateNew()
		{
			comboType.SelectedItem = lastType;
			comboClassification.SelectedItem = lastClassification;
			comboActive.SelectedItem = lastActive;
			comboApplicability.SelectedItem = lastApplicability;
			textSubType.Text = lastSubType;
			LevelFields.Show(comboBottom, textBottom, lastBottom);
			LevelFields.Show(comboTop, textTop, lastTop);
		}

		/// <summary>
		/// A new airspace built from the fields, with its radio station made from the radio
		/// contact as the loader does; null while a field cannot be read.
		/// </summary>
		public AirspaceEntity CreateObject()
		{
			// The failing field is ignored here, and nothing is validated; btnOK_Click does both.
			AirspaceEntity airspace = ReadAirspace(out Control field, out string fieldName);
			if (airspace != null)
				airspace.CreateDefaultRadioStationFromRadioContact();
			return airspace;
		}

		private AirspaceEntity ReadAirspace(out Control field, out string fieldName)
		{
			field = null;
			fieldName = null;

			// Checks run in the order outline, bottom, top, and only the first failure is
			// reported.
			if (geometry == null)
			{
				field = textAip;
				fieldName = "Geometry";
				return null;
			}
			if (!LevelFields.TryRead(comboBottom, textBottom, out VerticalPosition bottom))
			{
				field = textBottom;
				fieldName = "Bottom";
				return null;
			}
			if (!LevelFields.TryRead(comboTop, textTop, out VerticalPosition top))
			{
				field = textTop;
				fieldName = "Top";
				return null;
			}

			// Every text field is trimmed except the notes, which are kept as typed.
			AirspaceEntity airspace = new AirspaceEntity((AirspaceType)comboType.SelectedItem, (AirspaceClassification)comboClassification.SelectedItem,
				(AirspaceActive)comboActive.SelectedItem, (AirspaceApplicability)comboApplicability.SelectedItem,
				textName.Text.Trim(), textIdentifier.Text.Trim(), textSubType.Text.Trim(), textRadioContact.Text.Trim(), textPhoneContact.Text.Trim(), textNotes.Text,
				geometry, new VerticalGeometry(bottom, top));
			airspace.CreatorNote = textCreatorNote.Text;
			return airspace;
		}

		private void textAip_TextChanged(object sender, EventArgs e)
		{
			// An empty box brings back the outline the dialog was populated with.
			if (textAip.Text.Trim().Length == 0)
			{
				geometry = populatedGeometry;
				ShowGeometry(string.Empty);
				return;
			}

			// A new parameters object for each parse, so the warnings shown come from this text
			// alone.
			ScrapingParameters parameters = new ScrapingParameters();
			// A result that is not an AreaGeometry becomes null and is shown as unreadable.
			geometry = AirspaceScraper.FindGeometry(textAip.Text, out VerticalGeometry vertical, allAirspace, parameters) as AreaGeometry;
			if (geometry != null)
			{
				// Limits read from the text replace the typed ones only when an outline was found.
				LevelFields.Show(comboBottom, textBottom, vertical.Bottom);
				LevelFields.Show(comboTop, textTop, vertical.Top);
			}
			ShowGeometry(string.Join(" ", parameters.Warnings));
		}

		private void ShowGeometry(string warnings)
		{
			string text;
			// For example, a PolygonGeometry with 12 points reads "Polygon of 12 points"; with no
			// outline, the message depends on whether the box is empty.
			if (geometry is CircleGeometry circle)
				text = "Circle of " + FormattingOptions.Default.FormatDistance(circle.Radius) + " radius around " + circle.Centre.ToPlainString();
			else if (geometry != null)
				text = geometry.GetType().Name.Replace("Geometry", string.Empty) + " of " + geometry.GetPointsUnfiltered().Length + " points";
			else
				text = textAip.Text.Trim().Length == 0 ? "Type or paste the AIP description of the outline." : "No outline can be read from the text.";
			labelGeometry.Text = warnings.Length == 0 ? text : text + " " + warnings;

			highlight.Geometry = geometry;
			// Zooming is skipped until the map has a window handle; AirspaceEditor_Load does it
			// once the form is shown.
			if (geometry != null && mapView.IsHandleCreated)
				mapView.ZoomTo(new SphereRegion(geometry.GetPointsUnfiltered()), 2);
		}

		/// <summary>
		/// Zooms to an outline set before the dialog was shown, such as one from Populate.
		/// </summary>
		private void AirspaceEditor_Load(object sender, EventArgs e)
		{
			if (geometry != null)
				mapView.ZoomTo(new SphereRegion(geometry.GetPointsUnfiltered()), 2);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			AirspaceEntity airspace = ReadAirspace(out Control field, out string fieldName);
			if (airspace == null)
			{
				// Hands the failing control and its name to EditorFields and keeps the dialog
				// open.
				EditorFields.ShowUnreadable(this, field, fieldName);
				return;
			}

			List<SopMessage> messages = new List<SopMessage>();
			AirspaceValidation.ValidateAirspace(airspace, null, ValidationEnvironment.AmendmentsTool, dataEntry.Title, messages);
			// When ShowValidation returns false, the dialog stays open for correction.
			if (!EditorFields.ShowValidation(this, messages))
				return;

			// Saved only after validation passes, so a rejected airspace never changes what
			// PopulateNew presents.
			lastType = airspace.Type;
			lastClassification = airspace.Classification;
			lastActive = airspace.Active;
			lastApplicability = airspace.Applicability;
			lastSubType = airspace.SubType;
			lastBottom = airspace.VerticalGeometry.Bottom;
			lastTop = airspace.VerticalGeometry.Top;
			// Setting DialogResult closes the modal dialog with OK.
			DialogResult = DialogResult.OK;
		}
	}
}
