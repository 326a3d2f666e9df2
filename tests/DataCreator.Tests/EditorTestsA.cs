/*
 * Drives the airspace, route and reporting point editors and the file name dialog as a user would.
 * Each test builds an editor over a throwaway environment and a stub data entry, and fills it
 * through Populate, PopulateNew or its named controls. It then either reads the result back with
 * CreateObject or presses OK through PressOK. PressOK answers each message box from a timer while
 * the click runs and returns the box texts, so a test can check both whether the editor closed
 * with OK and what it said. The remembered airspace choices outlive both the editor and its
 * environment, since a later editor with a fresh environment still sees them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DataCreator.Editors;
using Garvelix.Aviation;
using Garvelix.Mapping;
using Garvelix.PelroZo;
using Garvelix.PelroZo.IO;
using Garvelix.PelroZo.UI;
using Xunit;

namespace DataCreator.Tests
{
	// The airspace, route and reporting point editors and the file name dialog, under Xvfb.
	public class EditorTestsA
	{
		/// <summary>
		/// The null check skips both steps when storage is already set up, so the environment
		/// variable is changed only when this call will be the one that counts.
		/// </summary>
		static EditorTestsA()
		{
			// Only the first Initialize counts; the folders go under a temporary XDG_CONFIG_HOME.
			if (StorageServices.Instance == null)
			{
				// A new GUID in "N" form (32 hex digits, no hyphens) gives each run its own
				// folder, so settings from the user's real configuration or from an earlier run
				// cannot reach the tests.
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "editors-a-" + Guid.NewGuid().ToString("N")));
				StorageServices.Initialize(null);
			}
		}

		/// <summary>
		/// Stub data entry whose properties come from the file name given. Loading yields an empty
		/// array and saving reports success without storing anything.
		/// </summary>
		private class Entry : DataEntryBase
		{
			public Entry(string file)
			{
				SetPropertiesFromFile(file);
			}

			public override Task<byte[]> LoadRawData(IWin32Window parentUi) { return Task.FromResult(new byte[0]); }

			public override Task<bool> SaveRawData(byte[] data, IWin32Window parentUi) { return Task.FromResult(true); }
		}

		/// <summary>
		/// A provider that lists no files, which is enough to construct an ApplicationEnvironment.
		/// </summary>
		private class Provider : DataProviderBase
		{
			public override IEnumerable<DataEntryBase> Files { get { return new DataEntryBase[0]; } }
		}

		/// <summary>
		/// A new environment for each call keeps waypoints and aerodromes added by one test out of
		/// the others.
		/// </summary>
		private static ApplicationEnvironment CreateEnvironment()
		{
			return new ApplicationEnvironment(new Provider(), new LicensingService(), new InternetConnectivity());
		}

		/// <summary>
		/// Searches child controls recursively and takes the first match by name. A missing name
		/// throws IndexOutOfRangeException, and a control of another type throws
		/// InvalidCastException.
		/// </summary>
		private static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		// Shows the editor and presses OK; the message boxes it opens are answered by a timer and
		// their texts returned.
		private static List<string> PressOK(Form editor)
		{
			List<string> texts = new List<string>();
			// The WinForms timer ticks on this UI thread. It still fires while the click is
			// blocked, because a modal message box runs its own message loop. Disposing the timer
			// once the click returns stops it.
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					// Snapshot with ToArray: setting DialogResult closes the box, which changes
					// OpenForms during the loop.
					foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
					{
						// A form counts as a message box when it has a non-public instance field
						// msgbox_text, whose value is the text shown. Only visible ones are
						// answered.
						FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
						if (text != null && open.Visible)
						{
							texts.Add((string)text.GetValue(open));
							// Setting DialogResult on a modal form closes it and lets the click
							// handler continue. Every box is answered OK, which is how a warning
							// gets accepted.
							open.DialogResult = DialogResult.OK;
						}
					}
				};
				timer.Start();
				// The editor is shown before the click; calling Show again when a test presses OK
				// a second time is harmless.
				editor.Show();
				((Button)editor.AcceptButton).PerformClick();
			}
			// The texts are in the order the boxes appeared; an empty list means OK raised none.
			return texts;
		}

		/// <summary>
		/// EarthPosition takes longitude, then latitude. The bounds run from -1.9 to -1.5 and from
		/// 51.1 to 51.3. Their middle, -1.7, 51.2, sits on the apex's longitude, where the triangle
		/// spans all of 51.1 to 51.3, so it lies inside.
		/// </summary>
		private static readonly EarthPosition[] Triangle = { new EarthPosition(-1.9, 51.1), new EarthPosition(-1.7, 51.3), new EarthPosition(-1.5, 51.1) };

		[Fact]
		public void AirspaceEditorGivesBackThePopulatedAirspace()
		{
			UiThread.Run(() => {
				// Each text field gets a distinct value, so a field that is swapped with another
				// or dropped fails the comparison below.
				AirspaceEntity airspace = new AirspaceEntity(AirspaceType.Danger, AirspaceClassification.B, AirspaceActive.OnlyAtWeekends, AirspaceApplicability.All,
					"Salisbury Plain", "EGD123", "HTZ", "Salisbury Ops 122.750", "01980 000000", "first\r\nsecond",
					new PolygonGeometry(Triangle), new VerticalGeometry(VerticalPosition.Altitude(500), new VerticalPosition(VerticalPositionType.FlightLevel, 9500)));
				airspace.CreatorNote = "checked";

				using (AirspaceEditor editor = new AirspaceEditor(CreateEnvironment(), new List<AirspaceEntity> { airspace }, new Entry("test.airspace")))
				{
					// Populate fills the controls and CreateObject builds a new entity from them,
					// so the asserts check the round trip through the controls.
					editor.Populate(airspace);
					AirspaceEntity result = editor.CreateObject();

					Assert.NotSame(airspace, result);
					Assert.Equal(new object[] { AirspaceType.Danger, AirspaceClassification.B, AirspaceActive.OnlyAtWeekends, AirspaceApplicability.All },
						new object[] { result.Type, result.Classification, result.Active, result.Applicability });
					Assert.Equal(new[] { "Salisbury Plain", "EGD123", "HTZ", "Salisbury Ops 122.750", "01980 000000", "first\r\nsecond", "checked" },
						new[] { result.Name, result.Identifier, result.SubType, result.RadioContact, result.PhoneContact, result.Notes, result.CreatorNote });
					Assert.Equal(Triangle, ((PolygonGeometry)result.Geometry).Points);
					// Levels and positions are compared with the == operator rather than
					// Assert.Equal, here and in the other level checks.
					Assert.True(result.VerticalGeometry.Bottom == VerticalPosition.Altitude(500));
					Assert.True(result.VerticalGeometry.Top == new VerticalPosition(VerticalPositionType.FlightLevel, 9500));
					// The radio station is made from the contact, as after loading.
					Assert.Equal("Salisbury Ops", result.RadioStations.Single().Callsign);
				}
			});
		}

		[Fact]
		public void AirspaceEditorReadsACircleFromPastedAipText()
		{
			UiThread.Run(() => {
				using (AirspaceEditor editor = new AirspaceEditor(CreateEnvironment(), new List<AirspaceEntity>(), new Entry("test.airspace")))
				{
					// PopulateNew starts a new airspace; the geometry and both levels asserted
					// below come from the pasted text.
					editor.PopulateNew();
					// The text holds a circle given in degrees, minutes and seconds with
					// hemisphere letters, and a level band. SFC becomes Surface and "2000 FT ALT"
					// becomes an altitude of 2000.
					Find<TextBox>(editor, "textAip").Text = "A circle, 2 NM radius, centred on 511500N 0014800W.\r\nSFC - 2000 FT ALT";
					AirspaceEntity result = editor.CreateObject();

					// 51°15'00"N 1°48'00"W is 51.25, -1.8.
					CircleGeometry circle = (CircleGeometry)result.Geometry;
					Assert.True(circle.Centre == new EarthPosition(-1.8, 51.25));
					// The radius is compared to six decimal places.
					Assert.Equal(2, circle.Radius, 6);
					Assert.True(result.VerticalGeometry.Bottom == VerticalPosition.Surface);
					Assert.True(result.VerticalGeometry.Top == VerticalPosition.Altitude(2000));
				}
			});
		}

		[Fact]
		public void AirspaceEditorPreviewsTheOutlineOnItsMapAsSeenOnScreen()
		{
			UiThread.Run(() => {
				AirspaceEntity airspace = new AirspaceEntity(AirspaceType.Danger, AirspaceClassification.None, AirspaceActive.Always, AirspaceApplicability.All,
					"Salisbury Plain", "EGD123", "", "", "", "", new PolygonGeometry(Triangle), new VerticalGeometry(VerticalPosition.Surface, VerticalPosition.Altitude(2000)));
				using (AirspaceEditor editor = new AirspaceEditor(CreateEnvironment(), new List<AirspaceEntity>(), new Entry("test.airspace")))
				{
					editor.Populate(airspace);
					// The form must really be on screen, because the asserts read screen pixels
					// rather than the control's own drawing.
					editor.Show();
					// About one second (40 × 25 ms) of message pumping gives the map time to draw
					// before the screen is read.
					for (int i = 0; i < 40; i++)
					{
						Application.DoEvents();
						System.Threading.Thread.Sleep(25);
					}
					// The pixels on the screen: sea in a corner of the map, the lightened outline at its
					// centre (the middle of the triangle's bounds lies inside it).
					Control map = Find<Panel>(editor, "panelMap").Controls[0];
					using (System.Drawing.Bitmap screen = new System.Drawing.Bitmap(map.Width, map.Height))
					using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(screen))
					{
						// Copies the map's on-screen area, so another window lying over it would
						// change the result.
						graphics.CopyFromScreen(map.PointToScreen(System.Drawing.Point.Empty), System.Drawing.Point.Empty, map.Size);
						// Corner pixel (3, 3) must match the renderer's sea colour exactly,
						// compared as ARGB integers.
						Assert.Equal(Garvelix.PelroZo.Mapping.ChartRenderer.Current.SeaColor.ToArgb(), screen.GetPixel(3, 3).ToArgb());
						Assert.NotEqual(screen.GetPixel(3, 3), screen.GetPixel(map.Width / 2, map.Height / 2));
					}
				}
			});
		}

		[Fact]
		public void AirspaceErrorsKeepTheEditorOpenWarningsAreAcceptedAndTheChoicesAreRemembered()
		{
			UiThread.Run(() => {
				AirspaceEntity airspace = new AirspaceEntity(AirspaceType.CTR, AirspaceClassification.G, AirspaceActive.Always, AirspaceApplicability.All,
					"Solent", "", "ABC", "", "", "", new PolygonGeometry(Triangle), new VerticalGeometry(VerticalPosition.Surface, VerticalPosition.Altitude(2000)));

				using (AirspaceEditor editor = new AirspaceEditor(CreateEnvironment(), new List<AirspaceEntity>(), new Entry("test.airspace")))
				{
					// Controlled airspace with class G, a blank identifier and subtype ABC.
					editor.Populate(airspace);
					// Class G is an error for controlled airspace.
					List<string> messages = PressOK(editor);
					// An error stops OK: the dialog result stays other than OK and the same editor
					// takes the next attempt.
					Assert.NotEqual(DialogResult.OK, editor.DialogResult);
					// Single requires exactly one message box to have appeared.
					Assert.Contains("Invalid classification G", messages.Single());

					// Class D leaves only the warning about the subtype, which is shown and accepted.
					Find<ComboBox>(editor, "comboClassification").SelectedItem = AirspaceClassification.D;
					messages = PressOK(editor);
					Assert.Equal(DialogResult.OK, editor.DialogResult);
					Assert.Contains("\"ABC\" is not a recognised subtype", messages.Single());
				}

				// A second editor, with its own environment, is started empty. The values accepted
				// above come back, so they outlive the editor that took them.
				using (AirspaceEditor editor = new AirspaceEditor(CreateEnvironment(), new List<AirspaceEntity>(), new Entry("test.airspace")))
				{
					editor.PopulateNew();
					Assert.Equal(AirspaceType.CTR, Find<ComboBox>(editor, "comboType").SelectedItem);
					Assert.Equal(AirspaceClassification.D, Find<ComboBox>(editor, "comboClassification").SelectedItem);
					Assert.Equal("ABC", Find<TextBox>(editor, "textSubType").Text);
					// The top level, 2000, comes back as the text of the Int32TextBox.
					Assert.Equal("2000", Find<Int32TextBox>(editor, "textTop").Text);
				}
			});
		}

		[Fact]
		public void RouteEditorGivesBackThePopulatedRouteAndEditsOnlyRoutesOfOneType()
		{
			UiThread.Run(() => {
				// PackData bundles the section's settings into one value. Only PackedData is
				// compared below, so every packed setting must survive the editor.
				AirwaySection first = new AirwaySection(new PolylineGeometry(Triangle), VerticalPosition.Altitude(1500), new VerticalPosition(VerticalPositionType.FlightLevel, 4500),
					AirwayRawSegment.PackData(5, AirwaySectionFlags.ReverseLevels, AirwayType.VfrRoute, AirwayDirection.Forwards));
				AirwaySection second = new AirwaySection(new PolylineGeometry(new[] { Triangle[2], new EarthPosition(-1.25, 50.95) }), VerticalPosition.Surface, VerticalPosition.Unlimited,
					AirwayRawSegment.PackData(0, AirwaySectionFlags.None, AirwayType.VfrRoute, AirwayDirection.BothWithSetLevels));
				// Two sections that share the point Triangle[2] and differ in flags, direction and
				// levels, plus a creator note.
				Airway airway = new Airway("V1", new[] { first, second }) { CreatorNote = "from the AIP" };

				using (RouteEditor editor = new RouteEditor(CreateEnvironment(), new Entry("test.airways")))
				{
					editor.Populate(airway);
					Airway result = editor.CreateObject();

					Assert.Equal("V1", result.Identifier);
					Assert.Equal("from the AIP", result.CreatorNote);
					Assert.Equal(2, result.Sections.Count);
					for (int i = 0; i < 2; i++)
					{
						AirwaySection expected = airway.Sections[i], actual = result.Sections[i];
						Assert.Equal(expected.PackedData, actual.PackedData);
						Assert.True(expected.MinimumLevel == actual.MinimumLevel && expected.MaximumLevel == actual.MaximumLevel);
						Assert.Equal(expected.Geometry.Points, actual.Geometry.Points);
						// Each rebuilt section points back to the new airway, not to the original.
						Assert.Same(result, actual.Parent);
					}
				}

				// CanEdit is static and needs no editor. A route of VfrRoute sections is accepted,
				// and one that mixes in a HeliRoute section is refused.
				Assert.True(RouteEditor.CanEdit(airway));
				AirwaySection other = new AirwaySection(new PolylineGeometry(Triangle), VerticalPosition.Surface, VerticalPosition.Unlimited,
					AirwayRawSegment.PackData(0, AirwaySectionFlags.None, AirwayType.HeliRoute, AirwayDirection.Unspecified));
				Assert.False(RouteEditor.CanEdit(new Airway("V2", new[] { first, other })));
			});
		}

		[Fact]
		public void RoutePointsAreWaypointsOrPositionsAndAnUnknownPointKeepsTheEditorOpen()
		{
			UiThread.Run(() => {
				ApplicationEnvironment environment = CreateEnvironment();
				// EnsureWaypoints is called before WaypointManager is used. The package then gives
				// the manager a reporting point with identifier STO.
				environment.EnsureWaypoints();
				EarthPosition stockbridge = new EarthPosition(-1.4897, 51.1125);
				environment.WaypointManager.VisualReportingPointManager.AddPackage(new EntityPackage<VisualReportingPoint>(new[] {
					new VisualReportingPoint("Stockbridge", "STO", stockbridge, ReportingPointType.Named, WaypointFlags.None, "EGHH") }), false);

				using (RouteEditor editor = new RouteEditor(environment, new Entry("test.airways")))
				{
					editor.Show();
					Find<Button>(editor, "btnAddSection").PerformClick();
					TextBox points = Find<TextBox>(editor, "textPoints");
					// A lower-case identifier still finds STO. The second line is read latitude
					// first, so it becomes EarthPosition(-1.3, 51.2).
					points.Text = "sto\r\n51.2, -1.3";
					Assert.Equal(new[] { stockbridge, new EarthPosition(-1.3, 51.2) }, editor.CreateObject().Sections[0].Geometry.Points);

					// The same text box, now holding an unknown name, is checked when OK is
					// pressed.
					points.Text = "STO\r\nXYZ";
					List<string> messages = PressOK(editor);
					Assert.NotEqual(DialogResult.OK, editor.DialogResult);
					Assert.Contains("\"XYZ\" is neither a position nor a known waypoint", messages.Single());
				}
			});
		}

		[Fact]
		public void VrpEditorGivesBackThePopulatedPoint()
		{
			UiThread.Run(() => {
				// Type GeographicCoordinates and the associated airfield EGHH should come back
				// unchanged from CreateObject, although no aerodrome has been added to this
				// environment.
				VisualReportingPoint vrp = new VisualReportingPoint("Stockbridge", "STO", new EarthPosition(-1.4897, 51.1125), ReportingPointType.GeographicCoordinates, WaypointFlags.None, "EGHH");

				using (VrpEditor editor = new VrpEditor(CreateEnvironment(), new Entry("test.vrps.csv")))
				{
					editor.Populate(vrp);
					VisualReportingPoint result = editor.CreateObject();

					Assert.NotSame(vrp, result);
					Assert.Equal(new object[] { "Stockbridge", "STO", ReportingPointType.GeographicCoordinates, WaypointFlags.None, "EGHH" },
						new object[] { result.Name, result.Identifier, result.Type, result.Flags, result.AssociatedEntityRaw });
					Assert.True(result.Position == vrp.Position);
				}
			});
		}

		[Fact]
		public void VrpAirfieldNotAmongTheAerodromesKeepsTheEditorOpenAndAPickedOneGivesItsIdentifier()
		{
			UiThread.Run(() => {
				ApplicationEnvironment environment = CreateEnvironment();
				// EnsureFrequencies is called before the aerodrome list is used, and the list then
				// gets one airfield, EGHH.
				environment.EnsureFrequencies();
				environment.Aerodromes.Add(new Aerodrome("Bournemouth", new EarthPosition(-1.8425, 50.78)) { IcaoEntity = IcaoEntity.GetIcaoEntity("EGHH") });

				using (VrpEditor editor = new VrpEditor(environment, new Entry("test.vrps.csv")))
				{
					// The point names EGKK, which is not in the list.
					editor.Populate(new VisualReportingPoint("Stockbridge", "STO", new EarthPosition(-1.4897, 51.1125), ReportingPointType.Named, WaypointFlags.None, "EGKK"));
					List<string> messages = PressOK(editor);
					Assert.NotEqual(DialogResult.OK, editor.DialogResult);
					Assert.Contains("Airfield EGKK was not found", messages.Single());

					// Index 0 picks the listed airfield, and CreateObject then gives its
					// identifier.
					Find<ComboBox>(editor, "comboAssociated").SelectedIndex = 0;
					Assert.Equal("EGHH", editor.CreateObject().AssociatedEntityRaw);
					// This time no box appears at all, and the editor closes with OK.
					Assert.Empty(PressOK(editor));
					Assert.Equal(DialogResult.OK, editor.DialogResult);
				}
			});
		}

		[Fact]
		public void FileNameDialogRefusesAnEmptyName()
		{
			UiThread.Run(() => {
				using (FileNameDialog dialog = new FileNameDialog())
				{
					// A name of whitespace only counts as empty.
					dialog.Filename = " ";
					List<string> messages = PressOK(dialog);
					Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
					Assert.Contains("File name", messages.Single());
				}
			});
		}
	}
}
