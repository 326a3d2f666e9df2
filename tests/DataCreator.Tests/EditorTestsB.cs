/*
 * Checks that the airfield, runway, radio aid and obstruction editors copy every field out of an
 * entity and into a new one. It also checks that OK is refused when a field cannot be read or
 * validation reports an error, while a warning alone is accepted. The fixtures come from
 * CreateRunway and CreateAirfield, and the latter takes the telephone number that the validation
 * tests vary. Private controls and click handlers are reached by reflection through Field and
 * Click. PressOk calls the OK handler directly while a timer closes the message box it raises, so
 * a dialog is shown only where list events need it.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DataCreator;
using DataCreator.Editors;
using Garvelix.Aviation;
using Garvelix.Mapping;
using Xunit;

namespace DataCreator.Tests
{
	/// <summary>
	/// The airfield, runway, radio aid and obstruction editors: every field read back through
	/// CreateObject, and OK refused for a field that cannot be read or a validation error.
	/// </summary>
	public class EditorTestsB
	{
		/// <summary>
		/// Stub entry: only the properties set from the file name matter. Loading gives no bytes
		/// and saving reports success without storing anything.
		/// </summary>
		class TestEntry : DataEntryBase
		{
			public TestEntry(string file) { SetPropertiesFromFile(file); }
			public override Task<byte[]> LoadRawData(IWin32Window parentUi) => Task.FromResult(new byte[0]);
			public override Task<bool> SaveRawData(byte[] data, IWin32Window parentUi) => Task.FromResult(true);
		}

		/// <summary>
		/// Presses OK on a dialog that is not shown, closing any message box it raises; returns
		/// the text of the last message box (null when none appeared).
		/// </summary>
		static string PressOk(Form dialog)
		{
			// Overwritten by each box, so it ends holding the last box's text.
			string shown = null;
			// Ticks run on the UI thread while the handler is blocked in a modal box's message
			// loop.
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (Form form in Application.OpenForms)
					{
						// Any form other than the dialog whose type name contains MessageBox is
						// read and closed.
						if (form != dialog && form.GetType().Name.Contains("MessageBox"))
						{
							FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
							// Falls back to the window title when the type has no msgbox_text
							// field.
							shown = (string)text?.GetValue(form) ?? form.Text;
							form.Close();
							// Stops enumerating OpenForms, which Close has just changed.
							break;
						}
					}
				};
				timer.Start();
				// Calls the private handler by name with a null sender, bypassing AcceptButton and
				// any need for a visible button. If btnOK_Click is missing, GetMethod returns null
				// and the call throws.
				dialog.GetType().GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
			}
			return shown;
		}

		/// <summary>
		/// Reads a private field by name; a misspelt name throws NullReferenceException from the
		/// null FieldInfo.
		/// </summary>
		static T Field<T>(Form form, string name) => (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

		/// <summary>
		/// The two ends get distinct identifiers, positions and displacements, so swapped ends fail
		/// AssertRunway. The far displacement, 45.5, is fractional, so rounding it to a whole
		/// number would also fail.
		/// </summary>
		static Runway CreateRunway()
		{
			Runway runway = new Runway(1723, 37, RunwaySurfaceType.Asphalt);
			runway.Accuracy = RunwayAccuracy.Surveyed;
			runway.Notes = "Grooved";
			runway.BaseIdentifier = "02";
			runway.FarIdentifier = "20";
			runway.BaseThresholdPosition = new EarthPosition(-1.3612, 50.9423);
			runway.FarThresholdPosition = new EarthPosition(-1.3521, 50.9570);
			runway.BaseEnd.ThresholdDisplacementMetres = 120;
			runway.FarEnd.ThresholdDisplacementMetres = 45.5f;
			return runway;
		}

		/// <summary>
		/// Compares the listed properties one by one, with threshold positions compared through ==.
		/// </summary>
		static void AssertRunway(Runway expected, Runway actual)
		{
			Assert.Equal(expected.Length, actual.Length);
			Assert.Equal(expected.Width, actual.Width);
			Assert.Equal(expected.SurfaceType, actual.SurfaceType);
			Assert.Equal(expected.Accuracy, actual.Accuracy);
			Assert.Equal(expected.Notes, actual.Notes);
			Assert.Equal(expected.BaseIdentifier, actual.BaseIdentifier);
			Assert.Equal(expected.FarIdentifier, actual.FarIdentifier);
			Assert.True(expected.BaseThresholdPosition == actual.BaseThresholdPosition);
			Assert.True(expected.FarThresholdPosition == actual.FarThresholdPosition);
			Assert.Equal(expected.BaseEnd.ThresholdDisplacementMetres, actual.BaseEnd.ThresholdDisplacementMetres);
			Assert.Equal(expected.FarEnd.ThresholdDisplacementMetres, actual.FarEnd.ThresholdDisplacementMetres);
		}

		[Fact]
		public void RunwayEditorReadsBackEveryField()
		{
			UiThread.Run(() =>
			{
				Runway runway = CreateRunway();
				using (RunwayEditor editor = new RunwayEditor(null))
				{
					editor.Populate(runway);
					Runway result = editor.CreateObject();
					// A new runway must come back, not the populated one.
					Assert.NotSame(runway, result);
					AssertRunway(runway, result);
				}
			});
		}

		[Fact]
		public void RunwayEditorPreviewFollowsReadableFieldsOnly()
		{
			UiThread.Run(() =>
			{
				using (RunwayEditor editor = new RunwayEditor(null))
				{
					editor.Populate(CreateRunway());
					// The handler is attached after Populate, so previews raised while the fields
					// are filled are not counted.
					int previews = 0;
					editor.PreviewChanged += (s, e) => previews++;
					Field<TextBox>(editor, "textNotes").Text = "Closed at night";
					// One change to a readable field raises exactly one preview.
					Assert.Equal(1, previews);
					// An unreadable threshold raises no preview.
					Field<TextBox>(editor, "textFarThreshold").Text = "north of the hangar";
					Assert.Equal(1, previews);
				}
			});
		}

		[Fact]
		public void RunwayEditorRefusesUnreadableLength()
		{
			UiThread.Run(() =>
			{
				using (RunwayEditor editor = new RunwayEditor(null))
				{
					editor.Populate(CreateRunway());
					// Not a number, so Length cannot be read.
					Field<TextBox>(editor, "textLength").Text = "long";
					string message = PressOk(editor);
					Assert.NotEqual(DialogResult.OK, editor.DialogResult);
					Assert.Contains("Length", message);
					// While a field is unreadable, CreateObject gives null rather than a partial
					// runway.
					Assert.Null(editor.CreateObject());
				}
			});
		}

		[Fact]
		public void RadioAidEditorReadsBackEveryField()
		{
			UiThread.Run(() =>
			{
				// Frequency 113.35 is later compared exactly as a double, so it must pass through
				// the text box unchanged.
				RadioAid aid = new RadioAid("Southampton", "SAM", new EarthPosition(-1.345, 50.955)) { Type = RadioAidType.VorDme, Frequency = 113.35 };
				using (RadioAidEditor editor = new RadioAidEditor())
				{
					editor.Populate(aid);
					RadioAid result = editor.CreateObject();
					Assert.NotSame(aid, result);
					Assert.Equal("Southampton", result.Location);
					Assert.Equal("SAM", result.Identifier);
					Assert.Equal(RadioAidType.VorDme, result.Type);
					Assert.Equal(113.35, result.Frequency);
					Assert.True(aid.Position == result.Position);
				}
			});
		}

		[Fact]
		public void RadioAidEditorRefusesUnreadablePosition()
		{
			UiThread.Run(() =>
			{
				using (RadioAidEditor editor = new RadioAidEditor())
				{
					editor.Populate(new RadioAid("Southampton", "SAM", new EarthPosition(-1.345, 50.955)) { Frequency = 113.35 });
					// Free text that is not a position.
					Field<TextBox>(editor, "textPosition").Text = "near Eastleigh";
					string message = PressOk(editor);
					Assert.NotEqual(DialogResult.OK, editor.DialogResult);
					Assert.Contains("Position", message);
				}
			});
		}

		[Fact]
		public void ObstructionEditorReadsBackEveryField()
		{
			UiThread.Run(() =>
			{
				// The boolean argument is not checked here; the asserts cover position, type,
				// altitude, height and lighting.
				Obstruction obstruction = new Obstruction(new EarthPosition(-1.2345, 51.0123), ObstructionType.WindSock, 420, 30, true, ObstructionLit.LitNighttime);
				using (ObstructionEditor editor = new ObstructionEditor())
				{
					editor.Populate(obstruction);
					Obstruction result = editor.CreateObject();
					Assert.NotSame(obstruction, result);
					Assert.True(obstruction.Position == result.Position);
					Assert.Equal(ObstructionType.WindSock, result.Type);
					Assert.Equal(420, result.AltitudeFeet);
					Assert.Equal(30, result.HeightFeet);
					Assert.Equal(ObstructionLit.LitNighttime, result.Lit);
				}
			});
		}

		[Fact]
		public void ObstructionEditorRefusesUnreadableHeight()
		{
			UiThread.Run(() =>
			{
				using (ObstructionEditor editor = new ObstructionEditor())
				{
					editor.Populate(new Obstruction(new EarthPosition(-1.2345, 51.0123), ObstructionType.Unspecified, 420, 30, false, ObstructionLit.Unlit));
					// A unit suffix makes the height unreadable.
					Field<TextBox>(editor, "textHeight").Text = "30ft";
					string message = PressOk(editor);
					Assert.NotEqual(DialogResult.OK, editor.DialogResult);
					Assert.Contains("Height", message);
				}
			});
		}

		/// <summary>
		/// The telephone number is the only value the tests vary. Everything else is fixed,
		/// including a runway from CreateRunway and one entry in each list.
		/// </summary>
		static Aerodrome CreateAirfield(string telephone)
		{
			EarthPosition position = new EarthPosition(-1.3567, 50.95);
			Aerodrome airfield = new Aerodrome("Southampton", position)
			{
				IcaoEntity = IcaoEntity.GetIcaoEntity("EGHI"),
				LocalIdentifier = "SOU",
				TrafficType = AirfieldPrimaryTrafficType.Helicopter,
				FacilityType = AirfieldFacilityType.Joint,
				LastUpdated = new DateTime(2025, 6, 12, 14, 30, 5, DateTimeKind.Utc),
				Telephone = telephone,
				Url = "https://www.southamptonairport.com",
				Email = "ops@example.com",
			};
			airfield.Runways = new[] { CreateRunway() };
			airfield.RadioServices = new[] { new RadioStation("Southampton Tower", 118.2) { Designation = "TWR", Qualifier = "Arrivals" } };
			airfield.Fuel = new[] { new AirfieldFuel(AirfieldFuelType.JetA1, "Cash only") };
			airfield.Circuits = new[] { new AirfieldCircuit("20", CircuitDirection.Right, new VerticalPosition(VerticalPositionType.Height, 1000)) };
			// The windsock shares the airfield's position. The editor is expected to return this
			// same array instance.
			airfield.MappedEntities = new Entity[] { new AirfieldWindsock(position) };
			return airfield;
		}

		[Fact]
		public void AirfieldEditorReadsBackEveryField()
		{
			UiThread.Run(() =>
			{
				Aerodrome airfield = CreateAirfield("+442380620021");
				using (AirfieldEditor editor = new AirfieldEditor(null, new TestEntry("UK.airfields.xml")))
				{
					editor.Populate(airfield);
					Aerodrome result = editor.CreateObject();
					Assert.NotSame(airfield, result);
					Assert.Equal("Southampton", result.Name);
					Assert.True(airfield.Position == result.Position);
					// Same instance: the editor hands back the ICAO entity object itself, not an
					// equal copy.
					Assert.Same(airfield.IcaoEntity, result.IcaoEntity);
					Assert.Equal("SOU", result.LocalIdentifier);
					Assert.Equal(AirfieldPrimaryTrafficType.Helicopter, result.TrafficType);
					Assert.Equal(AirfieldFacilityType.Joint, result.FacilityType);
					// Both the time and its Utc kind must survive, so a conversion to local time
					// would fail.
					Assert.Equal(airfield.LastUpdated, result.LastUpdated);
					Assert.Equal(DateTimeKind.Utc, result.LastUpdated.Kind);
					Assert.Equal(airfield.Telephone, result.Telephone);
					Assert.Equal(airfield.Url, result.Url);
					Assert.Equal(airfield.Email, result.Email);
					AssertRunway(airfield.Runways[0], Assert.Single(result.Runways));
					RadioStation station = Assert.Single(result.RadioServices);
					// The station's fields are compared as one tuple of designation, callsign,
					// qualifier and frequency.
					Assert.Equal(("TWR", "Southampton Tower", "Arrivals", 118.2), (station.Designation, station.Callsign, station.Qualifier, station.FrequencyMhz));
					AirfieldFuel fuel = Assert.Single(result.Fuel);
					Assert.Equal((AirfieldFuelType.JetA1, "Cash only"), (fuel.Type, fuel.Comments));
					AirfieldCircuit circuit = Assert.Single(result.Circuits);
					Assert.Equal(("20", CircuitDirection.Right), (circuit.RunwayIdentifier, circuit.Direction));
					Assert.True(circuit.Level == airfield.Circuits[0].Level);
					// Mapped entities are passed through by reference, not rebuilt.
					Assert.Same(airfield.MappedEntities, result.MappedEntities);
				}
			});
		}

		/// <summary>
		/// Invokes a private handler by name with a null sender, as a click on its button would.
		/// </summary>
		static void Click(Form form, string handler) => form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

		[Fact]
		public void AirfieldEditorEditsListsThroughFields()
		{
			UiThread.Run(() =>
			{
				using (AirfieldEditor editor = new AirfieldEditor(null, new TestEntry("UK.airfields.xml")))
				{
					editor.Populate(CreateAirfield("+442380620021"));
					// Shown on the radio page, so that selecting a row raises the list's events.
					editor.Show();
					Field<TabControl>(editor, "tabControl").SelectedIndex = 2;
					// Selecting a station fills the fields; Update replaces it with what they hold.
					Field<ListView>(editor, "lvwFrequencies").Items[0].Selected = true;
					// The frequency appears as entered, 118.2.
					Assert.Equal("118.2", Field<TextBox>(editor, "textFrequency").Text);
					Field<TextBox>(editor, "textCallsign").Text = "Solent Radar";
					// Update replaces the selected station, so the list still holds one entry: the
					// new callsign, with the other fields kept.
					Click(editor, "btnUpdateFrequency_Click");
					// A circuit added with no level given has an unpublished (Invalid) level.
					Field<TextBox>(editor, "textCircuitRunway").Text = "02";
					// The circuit is appended after the fixture's circuit for runway 20, so it
					// becomes Circuits[1]. With no direction chosen it is expected to be Left.
					Click(editor, "btnAddCircuit_Click");
					Field<ComboBox>(editor, "comboFuelType").SelectedItem = AirfieldFuelType.UL91;
					// Fuel is appended in order: JetA1 from the fixture, then UL91.
					Click(editor, "btnAddFuel_Click");

					Aerodrome result = editor.CreateObject();
					RadioStation station = Assert.Single(result.RadioServices);
					Assert.Equal(("TWR", "Solent Radar", "Arrivals", 118.2), (station.Designation, station.Callsign, station.Qualifier, station.FrequencyMhz));
					Assert.Equal(2, result.Circuits.Length);
					Assert.Equal(("02", CircuitDirection.Left), (result.Circuits[1].RunwayIdentifier, result.Circuits[1].Direction));
					Assert.True(result.Circuits[1].Level == VerticalPosition.Invalid);
					Assert.Equal(new[] { AirfieldFuelType.JetA1, AirfieldFuelType.UL91 }, Array.ConvertAll(result.Fuel, f => f.Type));
				}
			});
		}

		[Fact]
		public void AirfieldEditorKeepsOpenOnValidationError()
		{
			UiThread.Run(() =>
			{
				// A telephone number not in international form is an error (AF_TEL_SHOULDBEINTERNATIONAL).
				using (AirfieldEditor editor = new AirfieldEditor(null, new TestEntry("UK.airfields.xml")))
				{
					editor.Populate(CreateAirfield("02380620021"));
					string message = PressOk(editor);
					// An error keeps the dialog result other than OK.
					Assert.NotEqual(DialogResult.OK, editor.DialogResult);
					Assert.Contains("does not begin with a +", message);
				}
			});
		}

		[Fact]
		public void AirfieldEditorAcceptsWarnings()
		{
			UiThread.Run(() =>
			{
				// Nine characters: only the short-number warning (AF_TEL_LENGTH).
				using (AirfieldEditor editor = new AirfieldEditor(null, new TestEntry("UK.airfields.xml")))
				{
					editor.Populate(CreateAirfield("+44238062"));
					string message = PressOk(editor);
					// A warning alone still ends in OK once its box is closed.
					Assert.Equal(DialogResult.OK, editor.DialogResult);
					Assert.Contains("very short", message);
				}
			});
		}

		[Fact]
		public void AirfieldEditorRefusesUnreadableIcao()
		{
			UiThread.Run(() =>
			{
				using (AirfieldEditor editor = new AirfieldEditor(null, new TestEntry("UK.airfields.xml")))
				{
					editor.Populate(CreateAirfield("+442380620021"));
					// Three characters where the fixture has four, so the ICAO identifier cannot
					// be read.
					Field<TextBox>(editor, "textIcao").Text = "EGH";
					string message = PressOk(editor);
					Assert.NotEqual(DialogResult.OK, editor.DialogResult);
					Assert.Contains("ICAO identifier", message);
				}
			});
		}
	}
}
