/*
 * Tests drive the airfield mapper's drawing layer, its property dialogs, its taxiway buffering and
 * its PDF plate backgrounds, mostly through public calls, with private controls and handlers
 * reached by reflection. Geometry is checked by converting between map pixels and earth positions
 * through the same projection the layer uses, so expected values come straight from the taps.
 * Dialogs that open while a click or key is being handled are answered by a Windows Forms timer
 * that polls Application.OpenForms every 50 ms. The plate tests write their own small PDF to the
 * temp folder and delete it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using DataCreator.Editors;
using Garvelix.Aviation;
using Garvelix.Mapping;
using Garvelix.PelroZo;
using Garvelix.PelroZo.IO;
using Garvelix.PelroZo.Mapping;
using Garvelix.PelroZo.Validation;
using Xunit;

namespace DataCreator.Tests
{
	// The airfield mapper: its drawing tool, its dialogs and its plate backgrounds, under Xvfb.
	public class AirfieldMapperTests
	{
		/// <summary>
		/// Runs once, before any test; storage is set up only when no earlier code has already done
		/// so.
		/// </summary>
		static AirfieldMapperTests()
		{
			if (StorageServices.Instance == null)
			{
				// Points the XDG configuration directory at a new, uniquely named temp folder, so
				// settings written during the tests cannot meet those of a real user or of another
				// run.
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "mapper-" + Guid.NewGuid().ToString("N")));
				StorageServices.Initialize(null);
			}
		}

		/// <summary>
		/// A data provider that lists no files, which is enough for constructing an
		/// ApplicationEnvironment.
		/// </summary>
		private class Provider : DataProviderBase
		{
			public override IEnumerable<DataEntryBase> Files { get { return new DataEntryBase[0]; } }
		}

		/// <summary>
		/// The first argument is longitude and the second latitude, as WholePage's points show: one
		/// unit across adds to the first, one unit down takes from the second.
		/// </summary>
		private static readonly EarthPosition Origin = new EarthPosition(-2.0, 51.0);

		private static T Field<T>(object owner, string name)
		{
			// Reads a private instance field by name; a wrong name makes GetField return null, and
			// the GetValue call then throws.
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		// An input layer on a 400 x 300 map centred on Origin at 1:25,000 (96 dpi).
		private static InputLayer CreateLayer(out MapView map)
		{
			map = new MapView();
			map.Projection.ClientBounds = new RectangleF(0, 0, 400, 300);
			map.Projection.CentrePoint = Origin;
			map.Projection.Scale = 25000;
			InputLayer layer = new InputLayer();
			map.AddOverlay(layer);
			return layer;
		}

		private static void Tap(MapView map, InputLayer layer, EarthPosition position)
		{
			// Converts the earth position to the map's pixel coordinates first, because the layer
			// takes taps in pixels.
			layer.TouchTap(map.Projection.WorldToLocal(position));
		}

		[Fact]
		public void InputLayerCommitsAPolygonOnEnterOnceItHasThreeCorners()
		{
			InputLayer layer = CreateLayer(out MapView map);
			PositionsEventArgs committed = null;
			object[] properties = { "building" };
			// The properties array is passed through untouched and comes back as the same instance
			// in the committed event.
			layer.ActivateNew(GeometryInputMode.Polygon, properties, null, null, (s, e) => committed = e);

			PointF[] taps = { new PointF(100, 100), new PointF(300, 100), new PointF(200, 250) };
			layer.TouchTap(taps[0]);
			layer.TouchTap(taps[1]);
			layer.ProcessReturnKey();
			// Two corners and Enter commit nothing: the event is not raised and the layer stays
			// active, waiting for a third corner.
			Assert.Null(committed);
			Assert.True(layer.Active);

			layer.TouchTap(taps[2]);
			layer.ProcessReturnKey();
			Assert.False(layer.Active);
			Assert.Same(properties, committed.Properties);
			EarthPosition[] points = ((PolygonGeometry)committed.Geometry).Points;
			// With no snap positions given, each committed point is exactly the world position of
			// its tap, in tap order.
			Assert.Equal(taps.Select(t => map.Projection.LocalToWorld(t)), points);
		}

		[Fact]
		public void InputLayerMakesACircleFromTwoPointsAndLandsOnSnapPositions()
		{
			InputLayer layer = CreateLayer(out MapView map);
			PositionsEventArgs committed = null;
			// The snap target is 0.1 nm due north of Origin.
			EarthPosition snap = GreatCircle.CalculatePosition(Origin, 0, 0.1);
			layer.ActivateNew(GeometryInputMode.PolygonOrCircle, null, new[] { snap }, null, (s, e) => committed = e);

			Tap(map, layer, Origin);
			// Two pixels away from the snap position is within the 3 mm snapping distance.
			PointF near = map.Projection.WorldToLocal(snap);
			// At 1:25,000 and 96 dpi a nautical mile is about 280 pixels (1852 / 0.0254 * 96 /
			// 25,000), so 2 pixels is about 0.007 nm.
			layer.TouchTap(new PointF(near.X + 2, near.Y));
			layer.ProcessReturnKey();

			// Unsnapped, the edge would be 2 pixels (0.007 nm) further out.
			CircleGeometry circle = (CircleGeometry)committed.Geometry;
			// To three places an unsnapped radius of about 0.107 nm would fail, so passing shows
			// the edge landed on the snap position.
			Assert.Equal(0.1, circle.Radius, 3);
		}

		[Fact]
		public void AngleSnappingTurnsEachSideToTheNearestAllowedBearing()
		{
			InputLayer layer = CreateLayer(out MapView map);
			EarthPosition[] points = null;
			layer.SnapMode = SnapMode.Angle10;
			layer.ActivateNew(GeometryInputMode.Polyline, null, null, null, (s, e) => points = ((PolylineGeometry)e.Geometry).Points);

			// A side tapped at 14 degrees turns to 10 and keeps its length along 10: 0.5 cos 4.
			Tap(map, layer, Origin);
			// The second corner is tapped on a bearing of 14 degrees, which lies 4 degrees from
			// the nearest 10 degree step.
			Tap(map, layer, GreatCircle.CalculatePosition(Origin, 14, 0.5));
			layer.ProcessReturnKey();
			Assert.Equal(10, GreatCircle.CalculateHeading(points[0], points[1]), 1);
			// Keeping the tapped length along 10 degrees gives 0.5 cos 4, about 0.4988 nm.
			Assert.Equal(0.5 * Math.Cos(4 * Math.PI / 180), GreatCircle.CalculateDistance(points[0], points[1]), 3);

			// In 45 degree steps from the first side (30): a side tapped at 110 turns to 120, and
			// a custom angle of 100 turns a side tapped at 140 to 145.
			layer.SnapMode = SnapMode.Angle45;
			layer.ActivateNew(GeometryInputMode.Polyline, null, null, null, (s, e) => points = ((PolylineGeometry)e.Geometry).Points);
			Tap(map, layer, Origin);
			Tap(map, layer, GreatCircle.CalculatePosition(Origin, 30, 0.3));
			// The third corner is measured from the layer's second position as it stands after
			// snapping, not from the raw tap.
			Tap(map, layer, GreatCircle.CalculatePosition(layer.Positions[1], 110, 0.3));
			layer.ProcessReturnKey();
			Assert.Equal(30, GreatCircle.CalculateHeading(points[0], points[1]), 1);
			// Steps of 45 counted from the first side's 30 give 75, 120, 165 and so on; 110 is 10
			// from 120 and 35 from 75, so 120 is taken.
			Assert.Equal(120, GreatCircle.CalculateHeading(points[1], points[2]), 1);

			layer.SnapMode = SnapMode.AngleCustom;
			layer.SnapAngleCustom = 100;
			layer.ActivateNew(GeometryInputMode.Polyline, null, null, null, (s, e) => points = ((PolylineGeometry)e.Geometry).Points);
			Tap(map, layer, Origin);
			Tap(map, layer, GreatCircle.CalculatePosition(Origin, 140, 0.3));
			layer.ProcessReturnKey();
			Assert.Equal(145, GreatCircle.CalculateHeading(points[0], points[1]), 1);
		}

		[Fact]
		public void BufferedTaxiwayIsASurfaceHalfTheWidthEachSideOfTheLine()
		{
			// Near the equator, where positions (held as floats) are good to a centimetre.
			EarthPosition start = new EarthPosition(0.5, 0.5);
			// 100 m is 100 / 1852 nm, laid due east from the start.
			EarthPosition end = GreatCircle.CalculatePosition(start, 90, 100 / 1852.0);
			PolylineGeometry line = new PolylineGeometry(new[] { start, end });
			MercatorProjection projection = new MercatorProjection(96) { CentrePoint = start, Scale = 5000 };

			using (BufferPolylineWindow window = new BufferPolylineWindow(line, projection, 10, false))
			{
				// Square ends: a 100 m by 10 m rectangle, its corners 5 m off the line at its ends.
				EarthPosition[] corners = ((PolygonGeometry)window.CreatePolygon(out string path)).Points;
				Assert.Equal(4, corners.Length);
				foreach (EarthPosition corner in corners)
				{
					// Each corner lies half the 10 m width, 5 m, to one side of the line,
					// whichever side it is on.
					Assert.Equal(5, Math.Abs(GreatCircle.CalculateCrossTrackError(start, end, corner)) * 1852, 1);
					// The distance to the nearer end of the line is 5 m for every corner, which
					// puts the corners level with the ends of the line.
					double along = Math.Min(GreatCircle.CalculateDistance(start, corner), GreatCircle.CalculateDistance(end, corner)) * 1852;
					Assert.Equal(5, along, 1);
				}
				Assert.Equal(4, path.Split('\n').Length);

				// Round ends reach 5 m beyond each end of the line.
				Field<CheckBox>(window, "checkRoundEnds").Checked = true;
				EarthPosition[] rounded = window.CreatePolygon(out path).GetPointsUnfiltered();
				double farthest = rounded.Max(p => GreatCircle.CalculateDistance(start, p)) * 1852;
				// 100 m of line plus the 5 m half width beyond the far end gives 105 m, checked to
				// the nearest metre.
				Assert.Equal(105, farthest, 0);
			}
		}

		[Fact]
		public void TrafficGuidanceLevelsMustEndInAalOrMslAndExceed100()
		{
			using (AirfieldTrafficGuidanceProperties dialog = new AirfieldTrafficGuidanceProperties(new Runway[0], null))
			{
				ToolStripTextBox level = Field<ToolStripTextBox>(dialog, "textLevel");
				ToolStripButton add = Field<ToolStripButton>(dialog, "btnAdd");
				MethodInfo addClick = dialog.GetType().GetMethod("btnAdd_Click", BindingFlags.Instance | BindingFlags.NonPublic);

				// Rejected in turn: a level not above 100, a flight level, a number with no AAL or
				// MSL suffix, and a number with a stray character.
				foreach (string text in new[] { "100 MSL", "FL50", "1500", "12x AAL" })
				{
					level.Text = text;
					Assert.False(add.Enabled, text);
				}

				// The suffix is matched regardless of case.
				level.Text = "1500 aal";
				Assert.True(add.Enabled);
				// The click handler is invoked directly by reflection, with the button as sender.
				addClick.Invoke(dialog, new object[] { add, EventArgs.Empty });
				level.Text = "2000 MSL";
				addClick.Invoke(dialog, new object[] { add, EventArgs.Empty });

				// AAL levels come back as heights and MSL levels as altitudes, in the order they
				// were added.
				Assert.Equal(new[] { new VerticalPosition(VerticalPositionType.Height, 1500), new VerticalPosition(VerticalPositionType.Altitude, 2000) },
					dialog.TrafficLevels.Select(l => l.Level));
				// The box is cleared for the next level, and empty text is allowed.
				Assert.Equal(string.Empty, level.Text);
				Assert.True(add.Enabled);
			}
		}

		private static GeoReferencingInformation WholePage(GeoReferencePlateOrientation orientation)
		{
			// The plate is the whole page; one unit across is 0.01 degree of longitude and one
			// unit down 0.01 degree of latitude.
			PointF[] plate = { new PointF(0, 0), new PointF(1, 0), new PointF(0, 1) };
			// The three world points match the three plate points one for one: the plate's
			// top-left, top-right and bottom-left corners.
			EarthPosition[] world = { new EarthPosition(-2.0, 51.0), new EarthPosition(-1.99, 51.0), new EarthPosition(-2.0, 50.99) };
			return new GeoReferencingInformation(0, 0, 0, 1, 1, orientation, plate, world);
		}

		[Fact]
		public void PlateImageIsSizedForTheProjectionAndWithinTheLimits()
		{
			GeoReferencingInformation georef = WholePage(GeoReferencePlateOrientation.Upright);

			// 0.01 degree of longitude at 51N is R cos(51) pi/180 0.01 nm; at 1:5,000 and 96 dpi a
			// mile is 1852 / 0.0254 * 96 / 5000 pixels. Mercator stretches latitude by sec(51).
			double pixelsPerMile = 1852 / 0.0254 * 96 / 5000;
			double width = EarthPosition.EARTHRADIUS * Math.Cos(51 * Math.PI / 180) * Math.PI / 180 * 0.01 * pixelsPerMile;
			// Mercator stretches north-south distances by 1 / cos(latitude), so at 51 degrees the
			// plate is about 1.59 times taller than it is wide.
			double height = width / Math.Cos(51 * Math.PI / 180);
			SizeF size = AirfieldMapper.GetSuitablePlateRenderSizeForProjection(new MercatorProjection(96) { CentrePoint = Origin, Scale = 5000 }, georef);
			Assert.Equal(width, size.Width, 0);
			Assert.Equal(height, size.Height, 0);

			// Ten times the scale is too tall: the height is held to 2000 and the width follows.
			size = AirfieldMapper.GetSuitablePlateRenderSizeForProjection(new MercatorProjection(96) { CentrePoint = Origin, Scale = 500 }, georef);
			Assert.Equal(2000, size.Height, 1);
			Assert.Equal(2000 * width / height, size.Width, 0);
		}

		// A one-page PDF, 200 by 100 points, whose left half is filled blue.
		private static string WritePdf()
		{
			// The fourth object's stream has a stated Length of 25, the exact character count of
			// its content line; its content sets a blue fill and fills the square from 0, 0 to
			// 100, 100.
			string[] objects =
			{
				"<</Type/Catalog/Pages 2 0 R>>",
				"<</Type/Pages/Kids[3 0 R]/Count 1>>",
				"<</Type/Page/Parent 2 0 R/MediaBox[0 0 200 100]/Contents 4 0 R>>",
				"<</Length 25>>stream\n0 0 1 rg 0 0 100 100 re f\nendstream",
			};
			// Each character is written as one ASCII byte, so StringBuilder lengths serve as the
			// byte offsets the cross-reference table needs.
			StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
			List<int> offsets = new List<int>();
			for (int index = 0; index < objects.Length; index++)
			{
				// Each offset is recorded before its object is appended, so it points at the
				// object's "n 0 obj" line.
				offsets.Add(pdf.Length);
				pdf.Append(index + 1).Append(" 0 obj\n").Append(objects[index]).Append("\nendobj\n");
			}
			int xref = pdf.Length;
			// The table holds five entries: entry 0, the free-list head, then one per object, in
			// object number order.
			pdf.Append("xref\n0 5\n0000000000 65535 f \n");
			foreach (int offset in offsets)
				pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
			// startxref gives the byte offset at which the xref table begins.
			pdf.Append("trailer\n<</Size 5/Root 1 0 R>>\nstartxref\n").Append(xref).Append("\n%%EOF\n");

			string path = Path.Combine(Path.GetTempPath(), "plate-" + Guid.NewGuid().ToString("N") + ".pdf");
			File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
			return path;
		}

		[Fact]
		public void PlateImageIsThePageCroppedAndTurnedToTheRequestedSize()
		{
			// Run off the test's thread: a form shown earlier leaves a Windows Forms context there,
			// which the awaits inside would wait for.
			string pdf = WritePdf();
			try
			{
				// 80 by 40 keeps the page's 2:1 shape.
				using (Bitmap image = (Bitmap)Task.Run(() => AirfieldMapper.CreatePlateImage(pdf, WholePage(GeoReferencePlateOrientation.Upright), new SizeF(80, 40))).Result)
				{
					Assert.Equal(new Size(80, 40), image.Size);
					// Pixel column 10 lies in the left half, filled blue; column 70 lies in the
					// right half, left white.
					Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(10, 20).ToArgb());
					Assert.Equal(Color.White.ToArgb(), image.GetPixel(70, 20).ToArgb());
				}

				// Turned left, the page's left half (blue) comes to the bottom.
				using (Bitmap image = (Bitmap)Task.Run(() => AirfieldMapper.CreatePlateImage(pdf, WholePage(GeoReferencePlateOrientation.RotatedLeft), new SizeF(40, 80))).Result)
				{
					Assert.Equal(new Size(40, 80), image.Size);
					// In the 40 by 80 turned image, row 70 is in the lower half, where the blue
					// now lies, and row 10 in the upper half.
					Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(20, 70).ToArgb());
					Assert.Equal(Color.White.ToArgb(), image.GetPixel(20, 10).ToArgb());
				}
			}
			finally
			{
				// The PDF is deleted whether or not the assertions passed.
				File.Delete(pdf);
			}
		}

		private static bool PressKey(AirfieldMapper mapper, Keys key)
		{
			// ProcessCmdKey is protected, so it is reached by reflection and given an empty
			// Message; the returned bool is whether the key was handled.
			MethodInfo process = typeof(AirfieldMapper).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
			return (bool)process.Invoke(mapper, new object[] { new Message(), key });
		}

		[Fact]
		public void MapperGivesBackTheDrawnPerimeterAndRunwayButNotACancelledDrawing()
		{
			ApplicationEnvironment environment = new ApplicationEnvironment(new Provider(), new LicensingService(), new InternetConnectivity());
			Aerodrome airfield = new Aerodrome("Test Field", Origin);
			using (AirfieldMapper mapper = new AirfieldMapper(environment, airfield, new List<Entity>(), new List<Runway>(), new SphereRegion(Origin, 0.5)))
			{
				// The form is shown before any drawing.
				mapper.Show();
				MapView map = Field<MapView>(mapper, "mapControl");
				InputLayer layer = Field<InputLayer>(mapper, "inputLayer");
				EarthPosition[] corners = { GreatCircle.CalculatePosition(Origin, 0, 0.2), GreatCircle.CalculatePosition(Origin, 120, 0.2), GreatCircle.CalculatePosition(Origin, 240, 0.2) };

				// Escape drops a perimeter being drawn.
				Field<ToolStripMenuItem>(mapper, "menuCreatePerimeter").PerformClick();
				Tap(map, layer, corners[0]);
				Tap(map, layer, corners[1]);
				Assert.True(PressKey(mapper, Keys.Escape));
				Assert.False(layer.Active);
				// After Escape the mapper has no entities to give back.
				Assert.Empty(mapper.CreateEntities());

				// Enter commits it.
				Field<ToolStripMenuItem>(mapper, "menuCreatePerimeter").PerformClick();
				foreach (EarthPosition corner in corners)
					Tap(map, layer, corner);
				Assert.True(PressKey(mapper, Keys.Enter));
				AirfieldDetail2D perimeter = (AirfieldDetail2D)mapper.CreateEntities().Single();
				Assert.Equal(AirfieldDetail2DType.MainPerimeter, perimeter.Type);
				// All three tapped corners are kept.
				Assert.Equal(3, perimeter.Geometry.GetPointsUnfiltered().Length);

				// A runway drawn from 0.2 nm west to 0.2 nm east of the field, with its edge 15 m
				// north of the centreline: runway 09/27, 740 m long (0.4 nm, floored) and 30 m wide.
				// The runway editor that opens is accepted as it is.
				using (Timer timer = new Timer { Interval = 50 })
				{
					timer.Tick += delegate
					{
						RunwayEditor editor = Application.OpenForms.OfType<RunwayEditor>().FirstOrDefault(f => f.Visible);
						if (editor != null)
							((Button)editor.AcceptButton).PerformClick();
					};
					timer.Start();
					Field<ToolStripButton>(mapper, "buttonDrawRunway").PerformClick();
					EarthPosition west = GreatCircle.CalculatePosition(Origin, 270, 0.2);
					EarthPosition east = GreatCircle.CalculatePosition(Origin, 90, 0.2);
					Tap(map, layer, west);
					Tap(map, layer, east);
					// The third tap marks the runway edge: 15 m north of the centreline, so the
					// width is twice that, 30 m.
					Tap(map, layer, GreatCircle.CalculatePosition(Origin, 0, 15 / 1852.0));
					PressKey(mapper, Keys.Enter);
				}

				// 0.4 nm is 740.8 m, floored to the expected 740; an east-west line gives the
				// identifiers 09 and 27.
				Runway runway = mapper.CreateRunways().Single();
				Assert.Equal("09", runway.BaseIdentifier);
				Assert.Equal("27", runway.FarIdentifier);
				Assert.Equal(740, runway.Length, 0);
				Assert.Equal(30, runway.Width, 0);
				// Drawing the runway added no entity: the perimeter is the single entity and is
				// the same instance as before.
				Assert.Same(perimeter, mapper.CreateEntities().Single());
			}
		}

		[Fact]
		public void EntityPropertiesWindowIsAsTallAsThePanelsItShows()
		{
			UiThread.Run(() => {
				using (AirfieldEntityProperties dialog = new AirfieldEntityProperties())
				{
					// A hold asks for its text and its type, above the OK and Cancel buttons.
					Assert.True(dialog.ArrangePanels(false, false, true, true, false));
					int expected = Field<Panel>(dialog, "panelText").Height + Field<Panel>(dialog, "panelHoldType").Height + Field<Panel>(dialog, "panelButtons").Height;
					// The client height is exactly the sum of the shown panels plus the button
					// panel, with no gap.
					Assert.Equal(expected, dialog.ClientSize.Height);
					// With every flag false the call returns false.
					Assert.False(dialog.ArrangePanels(false, false, false, false, false));
				}
			});
		}

		[Fact]
		public void TrafficGuidanceLevelBoxCanBeSeen()
		{
			UiThread.Run(() => {
				using (AirfieldTrafficGuidanceProperties dialog = new AirfieldTrafficGuidanceProperties(new Runway[0], null))
				{
					dialog.Show();
					// The level box is checked only after Show.
					Assert.Equal(80, Field<ToolStripTextBox>(dialog, "textLevel").Width);
				}
			});
		}

		[Fact]
		public void NudgeMovesASelectedWindsockOneMetreTowards145()
		{
			UiThread.Run(() => {
				ApplicationEnvironment environment = new ApplicationEnvironment(new Provider(), new LicensingService(), new InternetConnectivity());
				AirfieldWindsock windsock = new AirfieldWindsock(Origin);
				using (AirfieldMapper mapper = new AirfieldMapper(environment, new Aerodrome("Test Field", Origin), new List<Entity> { windsock }, new List<Runway>(), new SphereRegion(Origin, 0.5)))
				{
					mapper.Show();
					// Selecting the windsock in the list is what the nudge button acts on.
					Field<ListView>(mapper, "lvwEntities").Items[0].Selected = true;
					Field<ToolStripButton>(mapper, "buttonNudge").PerformClick();
					// 0.0005399568 nm is one metre; positions hold single-precision degrees (about 0.4 m
					// apart here), so the distance and the bearing are only near 1 m and 145.
					Assert.InRange(GreatCircle.CalculateDistance(Origin, windsock.Position) * 1852, 0.9, 1.1);
					Assert.InRange(GreatCircle.CalculateHeading(Origin, windsock.Position), 135, 155);
					// The nudge counts as a change, so the OK button is enabled.
					Assert.True(Field<Button>(mapper, "btnOK").Enabled);
				}
			});
		}

		[Fact]
		public void ACircuitDrawnForTheFarEndPassesTheAirfieldValidation()
		{
			UiThread.Run(() => {
				ApplicationEnvironment environment = new ApplicationEnvironment(new Provider(), new LicensingService(), new InternetConnectivity());
				// Southampton's runway 02/20 (020 true); the circuit is drawn for runway 20.
				EarthPosition south = new EarthPosition(-1.3617, 50.9431), north = new EarthPosition(-1.3531, 50.9578);
				Runway runway = new Runway(1723, 37, RunwaySurfaceType.Asphalt) { BaseIdentifier = "02", FarIdentifier = "20", BaseThresholdPosition = south, FarThresholdPosition = north };
				Aerodrome airfield = new Aerodrome("Southampton", south) { Runways = new[] { runway } };
				using (AirfieldMapper mapper = new AirfieldMapper(environment, airfield, new List<Entity>(), new List<Runway> { runway }, new SphereRegion(south, 2)))
				using (Timer timer = new Timer { Interval = 50 })
				{
					mapper.Show();
					MapView map = Field<MapView>(mapper, "mapControl");
					InputLayer layer = Field<InputLayer>(mapper, "inputLayer");
					// The timer handler fills in the traffic guidance dialog once it is visible:
					// runway 20, one level of 1000 AAL, then OK.
					timer.Tick += delegate
					{
						AirfieldTrafficGuidanceProperties properties = Application.OpenForms.OfType<AirfieldTrafficGuidanceProperties>().FirstOrDefault(f => f.Visible);
						if (properties == null)
							return;
						properties.Runways = "20";
						Field<ToolStripTextBox>(properties, "textLevel").Text = "1000 AAL";
						Field<ToolStripButton>(properties, "btnAdd").PerformClick();
						Field<Button>(properties, "btnOK").PerformClick();
					};
					timer.Start();
					Field<ToolStripMenuItem>(mapper, "menuCreateTrafficGuidance").PerformClick();

					// From the upwind end, the 02 threshold: upwind 200, crosswind 290, downwind 020 and base
					// 110 to a point beside the runway, 0.3 nm along it and 0.2 nm west of it.
					EarthPosition upwind = GreatCircle.CalculatePosition(south, 200, 0.5);
					EarthPosition crosswind = GreatCircle.CalculatePosition(upwind, 290, 0.8);
					EarthPosition downwind = GreatCircle.CalculatePosition(crosswind, 20, 0.8);
					foreach (EarthPosition position in new[] { upwind, crosswind, downwind, GreatCircle.CalculatePosition(downwind, 110, 0.6) })
						Tap(map, layer, position);
					Assert.True(PressKey(mapper, Keys.Enter));

					AirfieldTrafficGuidance circuit = (AirfieldTrafficGuidance)mapper.CreateEntities().Single();
					// The committed circuit must be recognised as a full circuit for the runway.
					Assert.True(circuit.IsFullCircuit(runway));
					// The airfield is given the circuit as its only mapped entity before
					// validation.
					airfield.MappedEntities = new Entity[] { circuit };
					List<SopMessage> messages = new List<SopMessage>();
					AirfieldValidation.ValidateCircuits(airfield, messages);
					Assert.DoesNotContain(messages, m => m.Code == "AF_CIRCUITS_WRONGDIRECTION");
				}
			});
		}

		[Fact]
		public void CancelInTheMapperLeavesTheAirfieldEditorsRunwayAndEntities()
		{
			UiThread.Run(() => {
				ApplicationEnvironment environment = new ApplicationEnvironment(new Provider(), new LicensingService(), new InternetConnectivity());
				EarthPosition west = GreatCircle.CalculatePosition(Origin, 270, 0.2), east = GreatCircle.CalculatePosition(Origin, 90, 0.2);
				Runway runway = new Runway(740, 30, RunwaySurfaceType.Asphalt) { BaseIdentifier = "09", FarIdentifier = "27", BaseThresholdPosition = west, FarThresholdPosition = east };
				AirfieldWindsock windsock = new AirfieldWindsock(Origin);
				using (AirfieldEditor editor = new AirfieldEditor(environment, null))
				using (Timer timer = new Timer { Interval = 50 })
				{
					editor.Populate(new Aerodrome("Test Field", Origin) { Runways = new[] { runway }, MappedEntities = new Entity[] { windsock } });
					editor.Show();
					// In the mapper: the windsock nudged and the runway redrawn 10 degrees round, then Cancel.
					timer.Tick += delegate
					{
						AirfieldMapper mapper = Application.OpenForms.OfType<AirfieldMapper>().FirstOrDefault(f => f.Visible);
						if (mapper == null)
							return;
						// The timer stops at its first tick that finds the mapper, so the edits
						// and Cancel run only once.
						timer.Stop();
						MapView map = Field<MapView>(mapper, "mapControl");
						InputLayer layer = Field<InputLayer>(mapper, "inputLayer");
						Field<ListView>(mapper, "lvwEntities").Items[0].Selected = true;
						Field<ToolStripButton>(mapper, "buttonNudge").PerformClick();
						Field<ListView>(mapper, "lvwRunways").Items[0].Selected = true;
						Field<ToolStripMenuItem>(mapper, "buttonRedrawEntireRunway").PerformClick();
						// Both new ends are 10 degrees round from the old ones: 280 against 270
						// and 100 against 90.
						Tap(map, layer, GreatCircle.CalculatePosition(Origin, 280, 0.2));
						Tap(map, layer, GreatCircle.CalculatePosition(Origin, 100, 0.2));
						Field<Button>(mapper, "btnCancel").PerformClick();
					};
					timer.Start();
					// The editor's second tab is selected before the map button is clicked.
					Field<TabControl>(editor, "tabControl").SelectedIndex = 1;
					Field<Button>(editor, "btnMapAirfield").PerformClick();

					Aerodrome airfield = editor.CreateObject();
					// After Cancel the editor keeps the same runway instance, its thresholds as
					// they were and the same windsock.
					Assert.Same(runway, Assert.Single(airfield.Runways));
					Assert.True(runway.BaseThresholdPosition == west && runway.FarThresholdPosition == east);
					Assert.Same(windsock, Assert.Single(airfield.MappedEntities));
					Assert.True(windsock.Position == Origin);
				}
			});
		}
	}
}
