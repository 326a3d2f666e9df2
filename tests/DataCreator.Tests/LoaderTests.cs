/*
 * Round-trip and error tests for the data loaders. Each format's sample entities carry awkward
 * text (commas, quotes, newlines, markup) and edge values. They are saved with DataLoader.SaveData
 * under a comma-decimal culture, loaded back with LoadData, and compared through AssertSame, a
 * reflective graph comparer. Other tests check that empty input gives an empty list and that
 * malformed input throws InvalidDataException naming the place and the problem. Further tests
 * check that DataLoader refuses connected obstructions which ObstructionLoader still reads, and
 * that ChartFile keeps only the newest dated edition of each chart name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Garvelix.Aviation;
using Garvelix.Aviation.Loaders;
using Garvelix.Mapping;
using Xunit;

namespace DataCreator.Tests
{
	public class LoaderTests
	{
		/// <summary>
		/// Takes latitude first and hands the two values to EarthPosition in the reverse order;
		/// every position in these tests is built through it.
		/// </summary>
		static EarthPosition P(double lat, double lon) => new EarthPosition(lon, lat);

		// ---- entities with every field set ----

		static List<AirspaceEntity> Airspaces()
		{
			// The name with a comma, and the last text with a newline, an equals sign and a
			// backslash, exercise the quoting and escaping of the text formats.
			var circle = new AirspaceEntity(AirspaceType.Restricted, AirspaceClassification.A, AirspaceActive.Always, AirspaceApplicability.All,
				"Salisbury, Plain", "EGR123", "HTZ", "Salisbury Ops 122.750", "01980 123456", "Line one\nLine = two \\ end",
				new CircleGeometry(P(51.25, -1.8), 2.5), new VerticalGeometry(VerticalPosition.Surface, VerticalPosition.Altitude(2000))) { CreatorNote = "made by a test" };
			// Seven points split by the start indices 0 and 4, with lower and upper limits of two
			// different position types.
			var holy = new AirspaceEntity(AirspaceType.Class, AirspaceClassification.E, AirspaceActive.None, AirspaceApplicability.Unspecified,
				"Holed", "EGX1", "CTR", "Solent Radar 120.225", "023", "n", new HolyPolygonGeometry(new[] { P(50, -2), P(50, -1), P(51, -1), P(51, -2), P(50.4, -1.6), P(50.6, -1.4), P(50.4, -1.4) }, new[] { 0, 4 }),
				new VerticalGeometry(new VerticalPosition(VerticalPositionType.Altitude, 1500), new VerticalPosition(VerticalPositionType.FlightLevel, 9500))) { CreatorNote = "c" };
			// An arc step between two plain steps, empty optional texts, and limits from sea level
			// to unlimited.
			var complex = new AirspaceEntity(AirspaceType.Segregated, AirspaceClassification.None, AirspaceActive.None, AirspaceApplicability.Unspecified,
				"Arc", "EGD2", "", "", "", "", new ComplexGeometry(new ComplexGeometryStep[] { new ComplexGeometryStep(P(50, -2)), new ComplexGeometryArcStep(P(50, -1.5), 5, P(50, -1), true), new ComplexGeometryStep(P(50.5, -1.5)) }),
				new VerticalGeometry(VerticalPosition.SeaLevel, VerticalPosition.Unlimited));
			// All texts empty; the six-decimal coordinates show whether precision survives the
			// save.
			var polygon = new AirspaceEntity(AirspaceType.NOTAM, AirspaceClassification.None, AirspaceActive.None, AirspaceApplicability.Unspecified,
				"", "", "", "", "", "", new PolygonGeometry(new[] { P(52.123456, 0.5), P(52.5, 0.987654), P(52.9, 0.1) }), new VerticalGeometry(VerticalPosition.Surface, VerticalPosition.Altitude(500)));
			// One entity per geometry kind: circle, holed polygon, complex path and polygon.
			return new List<AirspaceEntity> { circle, holy, complex, polygon };
		}

		static List<Airway> Airways()
		{
			// PackData folds the number, flags, type and direction into the single data value the
			// section stores.
			var first = new AirwaySection(new PolylineGeometry(new[] { P(51, -1), P(51.5, -1.5), P(52, -1.25) }), VerticalPosition.Altitude(1500), new VerticalPosition(VerticalPositionType.FlightLevel, 19500),
				AirwayRawSegment.PackData(5, AirwaySectionFlags.ReverseLevels, AirwayType.AtsRoute, AirwayDirection.Forwards));
			var second = new AirwaySection(new PolylineGeometry(new[] { P(52, -1.25), P(52.5, -1) }), VerticalPosition.SeaLevel, VerticalPosition.Altitude(2400),
				AirwayRawSegment.PackData(255, AirwaySectionFlags.None, AirwayType.HeliRoute, AirwayDirection.BothWithSetLevels));
			// The second airway has one section with a data value of 0 and no creator note, so
			// defaults are compared too.
			return new List<Airway> { new Airway("L9", new[] { first, second }) { CreatorNote = "note, with comma" }, new Airway("H1", new[] { new AirwaySection(new PolylineGeometry(new[] { P(50, 0), P(50, 1) }), VerticalPosition.Surface, VerticalPosition.Unlimited, 0) }) };
		}

		static List<VisualReportingPoint> Vrps(bool instrument)
		{
			// The cast gives the conditional operator a type shared by both lambdas, so one list
			// builder makes either class.
			Func<string, string, EarthPosition, ReportingPointType, string, VisualReportingPoint> create = instrument
				? (n, i, p, t, a) => new InstrumentReportingPoint(n, i, p, t, WaypointFlags.None, a)
				: (Func<string, string, EarthPosition, ReportingPointType, string, VisualReportingPoint>)((n, i, p, t, a) => new VisualReportingPoint(n, i, p, t, WaypointFlags.None, a));
			// Covers a quoted name with a comma and embedded quotes, a name with leading and
			// trailing spaces, southern and eastern coordinates, and an associated-entity text
			// with a newline.
			return new List<VisualReportingPoint> { create("Stockbridge, \"Bridge\"", "STO", P(51.1125, -1.4897), ReportingPointType.Named, "EGHH"), create(" M3 J8 ", "", P(-33.9, 151.2), ReportingPointType.GeographicCoordinatesWithIfr, "EGHI\nEGHH") };
		}

		/// <summary>
		/// 0.1 + 0.2 is 0.30000000000000004 as a double, so the frequency only compares equal if
		/// every digit is written and read back.
		/// </summary>
		static List<RadioAid> RadioAids() => new List<RadioAid>
		{
			new RadioAid("Southampton", "SAM", P(50.955, -1.345)) { Type = RadioAidType.VorDme, Frequency = 113.35 },
			new RadioAid("Brecon, Wales", "BCN", P(51.725, -3.263)) { Type = RadioAidType.Ndb, Frequency = 0.1 + 0.2 },
		};

		/// <summary>
		/// The second obstruction is connected only when asked; LinkedObstructionsAreRefused relies
		/// on that.
		/// </summary>
		static List<Obstruction> Obstructions(bool connected) => new List<Obstruction>
		{
			new Obstruction(P(51.0123, -1.2345), ObstructionType.WindSock, 420, 30, false, ObstructionLit.LitNighttime),
			new Obstruction(P(51.02, -1.24), ObstructionType.Unspecified, 1200, 900, connected, ObstructionLit.Unlit),
		};

		static List<Aerodrome> Aerodromes()
		{
			// The notes hold XML-special characters and quotes, which matter for the XML and CSV
			// aerodrome formats.
			var runway = new Runway(1723, 37, RunwaySurfaceType.Asphalt) { Accuracy = RunwayAccuracy.Surveyed, Notes = "Grooved <main> & \"wide\"", BaseIdentifier = "02", FarIdentifier = "20", BaseThresholdPosition = P(50.94, -1.36), FarThresholdPosition = P(50.96, -1.35) };
			// The far-end displacement is set after construction because it lives on the FarEnd
			// object rather than in the initializer.
			runway.FarEnd.ThresholdDisplacementMetres = 120.5f;
			var grass = new Runway(600, 0, RunwaySurfaceType.Grass) { BaseIdentifier = "09L" };
			// The same three-point ring feeds several mapped entities, so AssertSame meets shared
			// references.
			EarthPosition[] ring = { P(50.9, -1.3), P(50.9, -1.2), P(51, -1.2) };
			var line = new PolylineGeometry(new[] { P(50.95, -1.36), P(50.951, -1.361) });
			// Sets nearly every aerodrome property, including a UTC time with milliseconds, a
			// two-line email text, and one of each mapped entity kind.
			var full = new Aerodrome("Southampton", P(50.95, -1.3567))
			{
				IcaoEntity = IcaoEntity.GetIcaoEntity("EGHI"), LocalIdentifier = "SOU", TrafficType = AirfieldPrimaryTrafficType.NonPublicUse, FacilityType = AirfieldFacilityType.Joint,
				LastUpdated = new DateTime(2025, 6, 12, 13, 45, 7, 123, DateTimeKind.Utc), Telephone = "023 8062 0021", Url = "https://example.org/eghi", Email = "ops@example.org\nduty@example.org",
				Runways = new[] { runway, grass },
				Circuits = new[] { new AirfieldCircuit("20", CircuitDirection.Right, new VerticalPosition(VerticalPositionType.Height, 1000)) },
				RadioServices = new[] { new RadioStation("Southampton Tower", 118.2) { Designation = "TWR", Qualifier = "H24" }, new RadioStation("Solent Radar", 120.225) },
				Fuel = new[] { new AirfieldFuel(AirfieldFuelType.JetA1, "Bowser, on request"), new AirfieldFuel(AirfieldFuelType.Avgas100LL, "") },
				MappedEntities = new Entity[]
				{
					AirfieldDetail2D.CreateMainPerimeter(new PolygonGeometry(ring)), new AirfieldSurfaceDetail(new HolyPolygonGeometry(ring.Concat(ring).ToArray(), new[] { 0, 3 }), AirfieldSurfaceType.Concrete),
					new AirfieldBuilding(new CircleGeometry(P(50.95, -1.35), 0.01)), new AirfieldBorderedSurface(new PolygonGeometry(ring), AirfieldSurfaceType.Gravel, AirfieldBorderType.Hedge),
					new AirfieldBorderLine(line, AirfieldBorderType.Wall), new AirfieldLineLabel(line, AirfieldLineLabelType.Apron, "Apron 1"), new AirfieldHold(line, AirfieldHoldType.PatternB, true, "A1"),
					new AirfieldTaxiwayCentreline(line, "Alpha"), new AirfieldNoiseSensitiveArea(new ComplexGeometry(new ComplexGeometryStep[] { new ComplexGeometryStep(P(50, -1)), new ComplexGeometryArcStep(P(50, -1.1), 3, P(50, -1.2), false) })),
					new AirfieldTrafficGuidance(line, "20", "Avoid the village", AirfieldTrafficGuidanceType.CentrelineAndCircuit, new[] { new AirfieldTrafficGuidanceLevel(AirfieldTrafficGuidanceTrafficType.Powered | AirfieldTrafficGuidanceTrafficType.Gliders, VerticalPosition.Altitude(1200), null), new AirfieldTrafficGuidanceLevel(AirfieldTrafficGuidanceTrafficType.Helicopters, VerticalPosition.Invalid, "Helis") }),
					new AirfieldWindsock(P(50.951, -1.352)), new AirfieldBusiness(P(50.952, -1.353), AirfieldBusinessType.FlyingSchool, AirfieldBusiness.CreateText("School", "w", "t", "e")),
					AirfieldNamedSpotEntity.CreateHelicopterLandingArea(P(50.953, -1.354), "H1"), new AirfieldSpotEntity(P(50.954, -1.355), AirfieldSpotEntityType.YellowC),
				},
			};
			// Popham has only a name and a position, so unset properties must also load back as
			// their defaults.
			return new List<Aerodrome> { full, new Aerodrome("Popham", P(51.194, -1.2347)) };
		}

		/// <summary>
		/// Each row gives the filename whose extension picks the format, the entity type to load
		/// as, and the data to save; the same lists are reused across formats.
		/// </summary>
		public static IEnumerable<object[]> Formats() => new[]
		{
			new object[] { "a.airspace", typeof(AirspaceEntity), Airspaces() },
			new object[] { "a.airways", typeof(Airway), Airways() },
			new object[] { "a.vrps.csv", typeof(VisualReportingPoint), Vrps(false) },
			new object[] { "a.irps.csv", typeof(InstrumentReportingPoint), Vrps(true) },
			new object[] { "a.waypoints.bin", typeof(VisualReportingPoint), Vrps(false) },
			new object[] { "a.airfields.xml", typeof(Aerodrome), Aerodromes() },
			new object[] { "a.airfields.csv", typeof(Aerodrome), Aerodromes() },
			new object[] { "a.radioaids.csv", typeof(RadioAid), RadioAids() },
			new object[] { "a.obstructions.csv", typeof(Obstruction), Obstructions(false) },
		};

		[Theory]
		[MemberData(nameof(Formats))]
		public void SavedDataLoadsBackEqual(string filename, Type entityType, object data)
		{
			// Saved where the decimal separator is a comma, loaded where it is a point.
			var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// German formatting writes 0.5 as "0,5", so any number saved with the current culture
			// would fail to load under the original one.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			byte[] saved = DataLoader.SaveData(data, filename);
			// The culture is restored before loading so that reading runs under the ordinary
			// culture.
			System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			object loaded = DataLoader.LoadData(entityType, saved, filename);
			// DataLoader fills the radio stations from the radio contact after loading.
			(data as List<AirspaceEntity>)?.ForEach(a => a.CreateDefaultRadioStationFromRadioContact());
			// The expected list is changed in place above to match what DataLoader does, then
			// compared with the path starting at the filename.
			AssertSame(data, loaded, filename);
			// The text formats are read back from the clipboard text too.
			if (!filename.EndsWith(".bin"))
				Assert.Equal(saved, DataLoader.SaveData(DataLoader.LoadData(entityType, Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(saved)), filename), filename));
		}

		[Fact]
		public void BinaryAirspaceLoadsBackEqual()
		{
			// The bytes are copied into a fresh stream so reading starts at position 0 rather than
			// at the end of the written stream.
			var stream = new MemoryStream();
			AirspaceLoader.WriteBinaryAirspace(Airspaces(), stream);
			AssertSame(Airspaces(), AirspaceLoader.LoadBinaryData(new MemoryStream(stream.ToArray())).Entities.ToList(), "binary");
		}

		[Theory]
		[InlineData("a.airspace", "")]
		[InlineData("a.airways", "\uFEFF")]
		[InlineData("a.vrps.csv", "\uFEFF")]
		[InlineData("a.irps.csv", "")]
		[InlineData("a.waypoints.bin", "")]
		[InlineData("a.radioaids.csv", "\uFEFF")]
		[InlineData("a.obstructions.csv", "")]
		[InlineData("a.airfields.xml", "\uFEFF<?xml version=\"1.0\" encoding=\"utf-8\"?><AirfieldsList />")]
		[InlineData("a.airfields.csv", "")]
		public void EmptyFileLoadsAsEmptyList(string filename, string text)
		{
			// New files are written empty, in UTF-8 with its byte order mark (FilesystemDataProvider.AddFile).
			var entry = new TestEntry(filename);
			// LoadData returns object, so it is cast to IList for the emptiness check; TestEntry
			// only supplies the entity type for the filename.
			Assert.Empty((IList)DataLoader.LoadData(entry.EntityType, Encoding.UTF8.GetBytes(text), filename));
		}

		[Theory]
		[InlineData("a.airspace", "Airspace\nType=Restricted\nCircle=51 -1 two\nEnd\n", "line 3", "Circle radius 'two'")]
		[InlineData("a.airways", "Airway\nIdentifier=L9\nSection\nType=AtsRoute\nEnd\n", "line 3", "Direction")]
		[InlineData("a.vrps.csv", "Name,Identifier,Type,Flags,AssociatedEntity,Latitude,Longitude\r\nA,B,Named,None,,51,1\r\n\"C,D,Named,None,,52,1\r\n", "line 3", "quoted field")]
		[InlineData("a.obstructions.csv", "Latitude,Longitude,Type,AltitudeFeet,HeightFeet,Connected,Lit\n51,-1,WindSock,420,30,False,Bright\n", "line 2", "Lit 'Bright'")]
		[InlineData("a.airfields.xml", "<AirfieldsList>\n<Airfield Name=\"A\" Position=\"51 -1\">\n</AirfieldsList>", "line 3", "'Airfield'")]
		[InlineData("a.airfields.xml", "<AirfieldsList>\n<Airfield Name=\"A\" Position=\"51 -1\" />\n</AirfieldsList>", "line 2", "has no LocalIdentifier")]
		[InlineData("a.waypoints.bin", "GXWP\u0001\0\0\0\u0002\0\0\0\u0001A", "point 1", "ends")]
		public void MalformedFileSaysWhatAndWhere(string filename, string text, string where, string what)
		{
			// Each row's bad input must raise InvalidDataException whose message holds both the
			// location text and the problem text.
			var e = Assert.Throws<InvalidDataException>(() => DataLoader.LoadData(new TestEntry(filename).EntityType, Encoding.UTF8.GetBytes(text), filename));
			Assert.Contains(where, e.Message);
			Assert.Contains(what, e.Message);
		}

		[Fact]
		public void LinkedObstructionsAreRefused()
		{
			// Saved with the second obstruction connected.
			byte[] saved = DataLoader.SaveData(Obstructions(true), "a.obstructions.csv");
			// The obstruction loader itself reads the connected flag back.
			Assert.True(ObstructionLoader.LoadObstructions(new MemoryStream(saved)).Entities[1].IsConnected);
			// DataLoader rejects the same bytes with a different exception type.
			Assert.Throws<InvalidOperationException>(() => DataLoader.LoadData(typeof(Obstruction), saved, "a.obstructions.csv"));
		}

		[Fact]
		public void OnlyTheNewestEditionOfEachChartIsKept()
		{
			// A unique folder under the temp path, removed in finally even when an assertion
			// fails.
			string folder = Path.Combine(Path.GetTempPath(), "charts-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				var airspace = new MemoryStream();
				// Only the first airspace is used, as the payload for every chart.
				AirspaceLoader.WriteBinaryAirspace(Airspaces().Take(1).ToList(), airspace);
				// Three dated editions of one chart name and a single edition of another.
				foreach (string name in new[] { "UK South.2025-06-12", "UK South.2024-12-01", "UK South.2025-01-30", "Wales.2020-01-01" })
				{
					// Each .chart file is a zip holding an empty readme and the binary airspace.
					using (var zip = new ZipArchive(File.Create(Path.Combine(folder, name + ".chart")), ZipArchiveMode.Create))
					{
						zip.CreateEntry("readme.txt");
						using (Stream s = zip.CreateEntry(name + ".binaryairspace").Open())
							s.Write(airspace.ToArray(), 0, (int)airspace.Length);
					}
				}

				// Sorted by name so the comparison does not depend on the order of the folder
				// listing.
				var charts = ChartFile.GetOnlyLatestCharts(folder).Select(c => Path.GetFileName(c.Filename)).OrderBy(n => n).ToArray();
				// 2025-06-12 beats 2025-01-30 and 2024-12-01 for UK South, and Wales, with one
				// edition, is kept as is.
				Assert.Equal(new[] { "UK South.2025-06-12.chart", "Wales.2020-01-01.chart" }, charts);

				using (Stream stream = File.OpenRead(Path.Combine(folder, charts[0])))
				{
					// Embedded files come back in archive order, readme first, so files[1] is the
					// airspace.
					var files = ChartFile.FromFile(charts[0], stream).EmbeddedFiles.ToList();
					Assert.Equal(new[] { "readme.txt", "UK South.2025-06-12.binaryairspace" }, files.Select(f => f.Filename));
					// The entry is read through the still-open chart stream, which is why the
					// comparison sits inside this using block.
					AssertSame(Airspaces().Take(1).ToList(), AirspaceLoader.LoadBinaryData(files[1].Read(stream)).Entities.ToList(), "chart");
				}
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		// ---- helpers ----

		class TestEntry : DataEntryBase
		{
			/// <summary>
			/// SetPropertiesFromFile derives the entry's properties, including EntityType, from the
			/// filename.
			/// </summary>
			public TestEntry(string file) { SetPropertiesFromFile(file); }
			public override System.Threading.Tasks.Task<byte[]> LoadRawData(System.Windows.Forms.IWin32Window parentUi) => null;
			public override System.Threading.Tasks.Task<bool> SaveRawData(byte[] data, System.Windows.Forms.IWin32Window parentUi) => null;
		}

		/// <summary>
		/// Compares two object graphs: the same types, and equal values in every public property
		/// of the Garvelix types (values that define Equals, such as positions, by Equals).
		/// </summary>
		static void AssertSame(object expected, object actual, string path, HashSet<object> seen = null)
		{
			// Identity-based, so types that override Equals do not merge in the set, and cycles or
			// shared objects are walked once.
			seen = seen ?? new HashSet<object>(new ReferenceComparer());
			// Both null passes; exactly one null fails.
			if (expected == null || actual == null)
			{
				Assert.True(expected == actual, path + ": one of the values is null");
				return;
			}
			Type type = expected.GetType();
			// Runtime types must match exactly; a subclass in place of its base fails here.
			Assert.True(type == actual.GetType(), path + ": " + type.Name + " became " + actual.GetType().Name);
			// Boxed value types are never tracked, since each boxing is a new object; a reference
			// already visited is not checked again.
			if (!type.IsValueType && !seen.Add(expected))
				return;
			// Types that declare their own Equals are compared by it; an override inherited from a
			// base class does not count and falls through.
			if (expected is string || type.IsPrimitive || type.IsEnum || type.GetMethod("Equals", new[] { typeof(object) }).DeclaringType == type)
			{
				Assert.True(expected.Equals(actual), path + ": " + expected + " became " + actual);
			}
			else if (expected is IEnumerable list)
			{
				// Sequences are compared item by item in order, after checking their lengths.
				object[] a = list.Cast<object>().ToArray(), b = ((IEnumerable)actual).Cast<object>().ToArray();
				Assert.True(a.Length == b.Length, path + ": " + a.Length + " items became " + b.Length);
				for (int i = 0; i < a.Length; i++)
					AssertSame(a[i], b[i], path + "[" + i + "]", seen);
			}
			else if (type.Namespace != null && type.Namespace.StartsWith("Garvelix"))
			{
				// Recurses into each instance property without index parameters, extending the
				// path, for example "a.airspace[0].Geometry".
				foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0))
					AssertSame(property.GetValue(expected), property.GetValue(actual), path + "." + property.Name, seen);
			}
			else
			{
				// Any other type is compared by its Equals.
				Assert.True(expected.Equals(actual), path + ": " + expected + " became " + actual);
			}
		}

		class ReferenceComparer : IEqualityComparer<object>
		{
			/// <summary>
			/// new hides the static object.Equals(object, object), to which this member is
			/// unrelated.
			/// </summary>
			public new bool Equals(object x, object y) => ReferenceEquals(x, y);
			/// <summary>
			/// The runtime identity hash ignores GetHashCode overrides, matching ReferenceEquals
			/// above.
			/// </summary>
			public int GetHashCode(object obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
		}
	}
}
