/*
 * Builds temporary folders and files (waypoint CSVs, airfield XML, zipped charts and a shapefile)
 * and runs the application environment, the data managers and the data providers against them. The
 * static constructor points the config home at a temporary folder before storage is initialised,
 * so the shared charts path lands there. Each test instance gets its own folder, which Dispose
 * removes. The helpers Airspace, BinaryAirspace and WriteChart feed the chart and depiction tests,
 * and WriteRoads feeds the geography loader. The second class writes checkout files into its
 * base's folder and reads back what was uploaded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using DataCreator;
using Garvelix.Aviation;
using Garvelix.Aviation.Loaders;
using Garvelix.Aviation.Managers;
using Garvelix.Mapping;
using Garvelix.PelroZo;
using Garvelix.PelroZo.IO;
using Xunit;

namespace DataCreator.Tests
{
	// The environment, the data managers and the data providers on folders made by each test.
	public class AppEnvironmentTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for every test, so each test gets its own folder under the
		/// temp path.
		/// </summary>
		readonly string folder = Path.Combine(Path.GetTempPath(), "appenv-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// The static constructor runs once, before the first test of this class. The variable is
		/// set only while StorageServices has no instance, because a later change could not move a
		/// charts path that is already fixed.
		/// </summary>
		static AppEnvironmentTests()
		{
			// The charts folder follows XDG_CONFIG_HOME; only the first Initialize in the process counts.
			if (StorageServices.Instance == null)
				System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "appenv-config-" + Guid.NewGuid().ToString("N")));
			StorageServices.Initialize(null);
		}

		public AppEnvironmentTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			// Recursive delete removes every file the test wrote.
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// Builds a minimal airspace: a three-point polygon near the first position, from the
		/// surface to 2000, with the identifier used for both name fields.
		/// </summary>
		static AirspaceEntity Airspace(AirspaceType type, string identifier)
		{
			return new AirspaceEntity(type, AirspaceClassification.None, AirspaceActive.None, AirspaceApplicability.Unspecified,
				identifier, identifier, "", "", "", "",
				new PolygonGeometry(new[] { new EarthPosition(-1, 51), new EarthPosition(-1, 51.1), new EarthPosition(-0.9, 51.1) }),
				new VerticalGeometry(VerticalPosition.Surface, VerticalPosition.Altitude(2000)));
		}

		/// <summary>
		/// The binary airspace bytes are written both into chart archives and into plate depictions
		/// with DataType 0.
		/// </summary>
		static byte[] BinaryAirspace(params AirspaceEntity[] airspace)
		{
			var stream = new MemoryStream();
			AirspaceLoader.WriteBinaryAirspace(airspace.ToList(), stream);
			return stream.ToArray();
		}

		/// <summary>
		/// The archive holds an airspace entry and a text entry that isn't airspace.
		/// </summary>
		static void WriteChart(string path, params AirspaceEntity[] airspace)
		{
			using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
			{
				using (Stream s = zip.CreateEntry("airspace.binaryairspace").Open())
				{
					byte[] bytes = BinaryAirspace(airspace);
					s.Write(bytes, 0, bytes.Length);
				}
				using (var w = new StreamWriter(zip.CreateEntry("readme.txt").Open()))
					w.Write("not airspace");
			}
		}

		/// <summary>
		/// Wraps the given provider with fresh licensing and connectivity services.
		/// </summary>
		ApplicationEnvironment Environment(DataProviderBase provider)
		{
			return new ApplicationEnvironment(provider, new LicensingService(), new InternetConnectivity());
		}

		[Fact]
		public void EnsureWaypointsLoadsReportingPointsAndRadioAidsOfTheFolder()
		{
			const string header = "Name,Identifier,Type,Flags,AssociatedEntity,Latitude,Longitude\n";
			File.WriteAllText(Path.Combine(folder, "W.vrps.csv"), header + "Stockbridge,STO,Named,None,EGHI,51.1125,-1.4897\nRomsey,ROM,Named,None,EGHI,50.9889,-1.4986\n");
			File.WriteAllText(Path.Combine(folder, "W.irps.csv"), header + "Fix,FAF20,GeographicCoordinatesWithIfr,None,EGHI,51.005,-1.3305\n");
			File.WriteAllText(Path.Combine(folder, "W.radioaids.csv"), "Location,Identifier,Type,Frequency,Latitude,Longitude\nSouthampton,SAM,VorDme,113.35,50.955,-1.345\n");
			ApplicationEnvironment env = Environment(new FilesystemDataProvider(folder));

			env.EnsureWaypoints();
			// The count covers both kinds of reporting point: two rows from the vrps file plus one
			// from the irps file give 3.
			Assert.Equal(3, env.WaypointManager.VisualReportingPointManager.Count);
			Assert.Equal("SAM", env.WaypointManager.RadioAidManager.ToArray().Single().Identifier);

			// Loaded once: a new file is seen only after InvalidateWaypoints.
			File.WriteAllText(Path.Combine(folder, "X.vrps.csv"), header + "Alton,ALT,Named,None,,51.15,-0.97\n");
			env.EnsureWaypoints();
			Assert.Equal(3, env.WaypointManager.VisualReportingPointManager.Count);
			env.InvalidateWaypoints();
			// Invalidating empties the manager rather than replacing it.
			Assert.Equal(0, env.WaypointManager.VisualReportingPointManager.Count);
			env.EnsureWaypoints();
			// On reload, the 3 old points plus Alton give 4.
			Assert.Equal(4, env.WaypointManager.VisualReportingPointManager.Count);
		}

		[Fact]
		public void EnsureFrequenciesMergesTheAirfieldFilesSortedByName()
		{
			using (var s = File.Create(Path.Combine(folder, "a.airfields.xml")))
				AerodromeLoader.SaveAirfieldsToXml(s, new[] { new Aerodrome("Zulu", new EarthPosition(-1, 51)), new Aerodrome("Alpha", new EarthPosition(-1, 52)) });
			using (var s = File.Create(Path.Combine(folder, "b.airfields.xml")))
				AerodromeLoader.SaveAirfieldsToXml(s, new[] { new Aerodrome("Mike", new EarthPosition(-2, 51)) });
			ApplicationEnvironment env = Environment(new FilesystemDataProvider(folder));

			// Aerodromes stays null until the first EnsureFrequencies, but after invalidation it
			// is an empty collection.
			Assert.Null(env.Aerodromes);
			env.EnsureFrequencies();
			// Zulu and Alpha from a, plus Mike from b, merge and sort to Alpha, Mike, Zulu.
			Assert.Equal(new[] { "Alpha", "Mike", "Zulu" }, env.Aerodromes.Select(a => a.Name));
			env.InvalidateFrequencies();
			Assert.Empty(env.Aerodromes);
		}

		[Fact]
		public void EnsureMapDataKeepsRestrictedAirspaceOfTheLatestChartEditions()
		{
			// This path sits under the config folder set in the static constructor and is shared
			// by every test in the process.
			string charts = StorageServices.Instance.ChartsPath;
			Directory.CreateDirectory(charts);
			// A unique chart name keeps these editions apart from other charts in the shared
			// folder.
			string name = "AppEnv " + Guid.NewGuid().ToString("N");
			// Both files have the same name and differ only in the date part, and 2030 is the
			// later edition.
			string latest = Path.Combine(charts, name + ".2030-01-01.chart"), older = Path.Combine(charts, name + ".2020-01-01.chart");
			WriteChart(latest, Airspace(AirspaceType.Restricted, "EGR101"), Airspace(AirspaceType.Danger, "EGD102"));
			WriteChart(older, Airspace(AirspaceType.Restricted, "EGR999"));
			try
			{
				ApplicationEnvironment env = Environment(new FilesystemDataProvider(folder));
				env.EnsureMapData();
				string[] ids = env.AirspaceManager.ToArray().Select(a => a.Identifier).ToArray();
				Assert.Contains("EGR101", ids);
				// The danger area of the latest edition is dropped, since only restricted airspace
				// is kept.
				Assert.DoesNotContain("EGD102", ids);
				// The older edition is not read at all.
				Assert.DoesNotContain("EGR999", ids);

				// The environment accepts no embedded chart file, so the initial chart load maps nothing.
				env.DataManager.PerformInitialChartLoad();
				Assert.Empty(env.MapData.MappedEntities);
			}
			finally
			{
				File.Delete(latest);
				File.Delete(older);
			}
		}

		/// <summary>
		/// Runs UI actions at once, stores enqueued operations so the test can run them when it
		/// chooses, and accepts every embedded file.
		/// </summary>
		class AcceptingHost : IDataManagerHost
		{
			public readonly List<Action> Queued = new List<Action>();
			public void EnqueueOperation(Action operation) { Queued.Add(operation); }
			public bool RunOnUIThread(Action action) { action(); return true; }
			public bool CanLoadData(ChartFileEmbeddedFile file) { return true; }
		}

		[Fact]
		public void InitialChartLoadMapsTheAirspaceOfChartsTheHostAccepts()
		{
			WriteChart(Path.Combine(folder, "South.2030-01-01.chart"), Airspace(AirspaceType.Restricted, "EGR101"), Airspace(AirspaceType.Danger, "EGD102"));
			var manager = new DataManager(new AcceptingHost(), folder, folder, "");

			manager.PerformInitialChartLoad();

			// With a host that accepts every file, both airspace types are mapped. Sorting makes
			// the check independent of mapping order.
			Assert.Equal(new[] { "EGD102", "EGR101" }, manager.MapData.MappedEntities.Cast<AirspaceEntity>().Select(a => a.Identifier).OrderBy(s => s));
		}

		/// <summary>
		/// Shapefile header and record-header integers are big-endian, while BinaryWriter writes
		/// little-endian. Converting to network order first makes the bytes come out big-endian.
		/// </summary>
		static int BigEndian(int value)
		{
			return IPAddress.HostToNetworkOrder(value);
		}

		// A polyline shapefile, one part per record (lon, lat points), and its dBASE file with no fields.
		static void WriteRoads(string shp, params EarthPosition[][] lines)
		{
			using (var w = new BinaryWriter(File.Create(shp)))
			{
				// Shapefile main header: file code 9994, followed by five unused integers.
				w.Write(BigEndian(9994));
				w.Write(new byte[20]);
				// File-length field.
				w.Write(BigEndian(0));
				// Version 1000 and shape type 3 (polyline), both little-endian as the format
				// requires.
				w.Write(1000);
				w.Write(3);
				// Bounding box of eight doubles, left as zeros.
				w.Write(new byte[64]);
				for (int i = 0; i < lines.Length; i++)
				{
					// Record numbers start at 1.
					w.Write(BigEndian(i + 1));
					// Content length counts 16-bit words: shape type 4, box 32, part count 4,
					// point count 4 and one part index 4 bytes, plus 16 per point. Two points give
					// 48 + 32 = 80 bytes, so 40.
					w.Write(BigEndian((4 + 32 + 4 + 4 + 4 + 16 * lines[i].Length) / 2));
					w.Write(3);
					// The record's bounding box is zero as well.
					for (int n = 0; n < 4; n++)
						w.Write(0.0);
					// One part holding every point, starting at point index 0.
					w.Write(1);
					w.Write(lines[i].Length);
					w.Write(0);
					foreach (EarthPosition p in lines[i])
					{
						// X is longitude and Y is latitude.
						w.Write((double)p.LongitudeInDegrees);
						w.Write((double)p.LatitudeInDegrees);
					}
				}
			}
			using (var w = new BinaryWriter(File.Create(Path.ChangeExtension(shp, ".dbf"))))
			{
				// dBASE III header: version 3, a zeroed three-byte update date, then the record
				// count.
				w.Write((byte)3);
				w.Write(new byte[3]);
				w.Write(lines.Length);
				// Header length 33 is the 32-byte header plus the 0x0D terminator, with no field
				// descriptors. Record length 1 is only the deletion flag.
				w.Write((short)33);
				w.Write((short)1);
				w.Write(new byte[20]);
				w.Write((byte)0x0D);
				// One space per record marks it as not deleted.
				w.Write(Enumerable.Repeat((byte)' ', lines.Length).ToArray());
			}
		}

		[Fact]
		public void GeographyOfAdvisedRegionsIsLoadedOnce()
		{
			// One road near the first region, and a second road far away near the second position.
			WriteRoads(Path.Combine(folder, "roads.shp"),
				new[] { new EarthPosition(-1, 51), new EarthPosition(-0.9, 51.05) },
				new[] { new EarthPosition(2, 48), new EarthPosition(2.1, 48.1) });
			File.WriteAllText(Path.Combine(folder, "other.shp"), "not read");
			var host = new AcceptingHost();
			var manager = new DataManager(host, folder, folder, "");
			var loader = new SelectiveGeographyLoader(manager);
			// Loading goes through the host's queue, so queued operations are run and cleared
			// before roads are counted.
			Func<int> roads = () => { host.Queued.ForEach(a => a()); host.Queued.Clear(); return manager.MapData.MappedEntities.OfType<Road>().Count(); };

			loader.AdviseMapClippingRegion(new SphereRegion(new EarthPosition(-1, 51), 20), 250000);
			Assert.Equal(1, roads());
			// Inside a region already loaded: nothing is read again.
			loader.AdviseMapClippingRegion(new SphereRegion(new EarthPosition(-1, 51), 5), 250000);
			Assert.Equal(1, roads());
			// A region over both roads adds only the one not loaded yet.
			loader.AdviseMapClippingRegion(new SphereRegion(new[] { new EarthPosition(-2, 47), new EarthPosition(3, 52) }), 2000000);
			Assert.Equal(2, roads());
		}

		[Fact]
		public void PlateIndexFindsAnAirfieldsGeoreferencedPlates()
		{
			const string index = @"<AirfieldPlateIndex>
  <Airfield Icao='EGHI' Name='Southampton'><Plate ID='12' Name='Aerodrome Chart'><GeoReferencingContainer>
    <Page Index='1' Orientation='RotatedLeft'>
      <Reference PlateX='0' PlateY='0' Longitude='-1.4' Latitude='51' />
      <Reference PlateX='1' PlateY='0' Longitude='-1.3' Latitude='51' />
      <Reference PlateX='0' PlateY='1' Longitude='-1.4' Latitude='50.9' />
    </Page></GeoReferencingContainer></Plate></Airfield>
  <Airfield Name='Popham'><Plate ID='13' Name='Circuits' /></Airfield>
</AirfieldPlateIndex>";
			var container = new AirfieldPlateContainer();
			container.MergeResults(AirfieldPlateContainer.Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(index))));
			// Merging the same index again adds no plate twice.
			container.MergeResults(AirfieldPlateContainer.Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(index))));

			// The plate is matched through the ICAO entity EGHI even though the aerodrome name
			// differs.
			AirfieldPlate plate = container.FindPlates(new Aerodrome("Eastleigh", new EarthPosition(-1.36, 50.95)) { IcaoEntity = IcaoEntity.GetIcaoEntity("EGHI") }).Results.Single();
			Assert.Equal(12, plate.ID);
			GeoReferencingInformation page = plate.GeoReferencedPages.Single();
			// Page Index 1 is described as page 2, and the orientation is written out in words.
			Assert.Equal("Page 2 (rotated left)", page.GetDescription());
			// The three references fix the plate-to-world mapping: plate (1,0) maps to longitude
			// -1.3 and plate (0,1) to latitude 50.9.
			Assert.Equal(-1.3, page.PlateToWorld(1, 0).LongitudeInDegrees, 4);
			Assert.Equal(50.9, page.PlateToWorld(0, 1).LatitudeInDegrees, 4);
			// Popham has no ICAO code, so it is found by name despite the different case.
			Assert.Equal("Circuits", container.FindPlates(new Aerodrome("POPHAM", new EarthPosition(-1.23, 51.19))).Results.Single().Name);
			// An aerodrome with no plates gives null, not an empty result.
			Assert.Null(container.FindPlates(new Aerodrome("Thruxton", new EarthPosition(-1.6, 51.2))));
		}

		[Fact]
		public void FilesystemProviderListsDataFilesByNameAndAddsNewOnes()
		{
			File.WriteAllText(Path.Combine(folder, "b.airspace"), "");
			File.WriteAllText(Path.Combine(folder, "a.vrps.csv"), "");
			File.WriteAllText(Path.Combine(folder, "notes.txt"), "");
			var provider = new FilesystemDataProvider(folder);

			// Files are sorted by title, and notes.txt is left out because it has no data
			// extension.
			Assert.Equal(new[] { "a", "b" }, provider.Files.Select(f => f.Title));
			// The entity type follows the compound extension.
			Assert.Equal(new[] { typeof(VisualReportingPoint), typeof(AirspaceEntity) }, provider.Files.Select(f => f.EntityType));

			FileEntry added = provider.AddFile("c.airfields.xml");
			Assert.Equal(typeof(Aerodrome), added.EntityType);
			// The new file starts as an empty airfields list that the loader reads without
			// entities.
			Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\"?><AirfieldsList />", File.ReadAllText(added.File));
			Assert.Empty(AerodromeLoader.LoadAirfieldsFromXml(File.OpenRead(added.File)).Entities);
			Assert.Equal(3, provider.Files.Count());

			// An existing file is neither replaced nor listed twice.
			Assert.Null(provider.AddFile("b.airspace"));
			Assert.Equal(3, provider.Files.Count());
		}

		[Fact]
		public void FileEntryCategoryIsParentAndFolderOrCustomData()
		{
			// The category is the file's parent folder under its own folder, joined with a
			// backslash.
			Assert.Equal(@"Europe\UK", new FileEntry(Path.Combine(folder, "Europe", "UK", "x.airspace")).CategoryName);
			// Files under the custom data path get a fixed category.
			Assert.Equal("Custom Data", new FileEntry(Path.Combine(Program.CustomDataPath, "y.vrps.csv")).CategoryName);
		}

		[Fact]
		public void PlateDepictionStartsFromTheExistingBinaryDepiction()
		{
			// DataType 0 marks the data as binary airspace.
			var plate = new QueuedPlateDepictionModel { PlateId = 7, Title = "EGHI ILS 20",
				ExistingDepiction = new PlateDepictionModel { DataType = 0, Data = BinaryAirspace(Airspace(AirspaceType.Restricted, "A"), Airspace(AirspaceType.Danger, "B")) } };
			DataEntryBase entry = new PlateDepictionDataProvider(new InternetConnectivity(), plate).Files.Single();

			Assert.Equal(new[] { "A", "B" }, ((List<AirspaceEntity>)entry.Data).Select(a => a.Identifier));
			// The category is the plate title prefixed with "Plate".
			Assert.Equal("Plate EGHI ILS 20", entry.CategoryName);

			// Any other data type is not airspace: editing starts empty.
			plate.ExistingDepiction.DataType = 1;
			Assert.Empty((List<AirspaceEntity>)new PlateDepictionDataProvider(new InternetConnectivity(), plate).Files.Single().Data);
		}
	}

	// LiveFileDirectory and the NOTAM upload against the admin server stand-in.
	[Collection("AdminServer")]
	public class AppEnvironmentServerTests : AdminServerTestBase
	{
		static async Task Refresh(LiveFileDirectory directory)
		{
			// Continuations run asynchronously, so completing the task inside the event handler
			// doesn't resume the test on the thread that raised the event.
			var changed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
			EventHandler handler = (sender, e) => changed.TrySetResult(true);
			directory.DirectoryChanged += handler;
			directory.Refresh();
			// Assert.Same fails if the 10-second delay finishes before the change event.
			Assert.Same(changed.Task, await Task.WhenAny(changed.Task, Task.Delay(10000)));
			// Unsubscribing keeps a later refresh from completing this task source.
			directory.DirectoryChanged -= handler;
		}

		void Checkout(string name)
		{
			// Checkout files are empty, because only the name matters. The name splits into code,
			// authority, date, title and extension.
			File.WriteAllText(Path.Combine(folder, "checkouts", name), "");
		}

		[Fact]
		public async Task LiveDirectoryRefreshAddsAndRemovesCheckouts()
		{
			Checkout("FR_France_20240321_france.airspace");
			Checkout("DE_Germany_20240418_germany.vrps.csv");
			var directory = new LiveFileDirectory(new InternetConnectivity());

			await Refresh(directory);
			Assert.Equal(new[] { "france", "germany" }, directory.Files.Select(f => f.Title));
			var france = (LiveFile)directory.Files.First();
			Assert.Equal(typeof(AirspaceEntity), france.EntityType);
			// The category key joins the authority and the date from the file name.
			Assert.Equal("France_20240321", france.CategoryKey);

			File.Delete(Path.Combine(folder, "checkouts", "FR_France_20240321_france.airspace"));
			Checkout("IT_Italy_20240516_italy.airfields.xml");
			await Refresh(directory);
			// After France is deleted and Italy is added, the list keeps name order: Germany, then
			// Italy.
			Assert.Equal(new[] { "Germany", "Italy" }, directory.Files.Cast<LiveFile>().Select(f => f.AuthorityName));
			Assert.Equal(typeof(Aerodrome), directory.Files.Last().EntityType);
		}

		[Fact]
		public async Task NotamDepictionIsDrawnFromItemEAndUploaded()
		{
			var notam = new Notam(new NotamIdentifier('A', 12, 2024), "WA", "LW", 0, 60,
				"E) Air display wi 2nm radius of 5130N00100W sfc-6000ft amsl.", "SFC", "6000FT AMSL");
			DataEntryBase entry = new NotamDepictionDataProvider(new InternetConnectivity(), notam).Files.Single();

			var airspace = Assert.Single((List<AirspaceEntity>)entry.Data);
			Assert.Equal(AirspaceType.NOTAM, airspace.Type);
			var circle = Assert.IsType<CircleGeometry>(airspace.Geometry);
			Assert.Equal(2, circle.Radius);
			Assert.Equal(51.5, circle.Centre.LatitudeInDegrees, 6);
			Assert.True(airspace.VerticalGeometry.Top == VerticalPosition.Altitude(6000));
			// Series A, number 12 padded to four digits, and the last two digits of 2024.
			Assert.Equal("NOTAM A0012-24", entry.CategoryName);

			var text = new MemoryStream();
			// The airspace is saved as text and then handed to SaveRawData, which writes the
			// upload file.
			AirspaceLoader.SaveAirspace(text, (List<AirspaceEntity>)entry.Data);
			Assert.True(await entry.SaveRawData(text.ToArray(), null));

			// Version 1, the identifier, then one airspace.
			using (var reader = new BinaryReader(File.OpenRead(Path.Combine(folder, "uploads", "notam-A0012-24.bin")), Encoding.UTF8))
			{
				Assert.Equal(1, reader.ReadByte());
				// ReadString reads a length-prefixed UTF-8 string.
				Assert.Equal("A0012-24", reader.ReadString());
				Assert.Equal(1, reader.ReadInt32());
			}
		}

		[Fact]
		public void NotamDepictionOfOneBareOutlineTakesTheNotamLimits()
		{
			// No limits in item E, so the outline is found as bare coordinates.
			var notam = new Notam(new NotamIdentifier('A', 13, 2024), "WA", "LW", 0, 60,
				"E) Danger area 5130N00100W - 5140N00100W - 5140N00050W - 5130N00100W active.", "SFC", "6000FT AMSL");
			DataEntryBase entry = new NotamDepictionDataProvider(new InternetConnectivity(), notam).Files.Single();

			var airspace = Assert.Single((List<AirspaceEntity>)entry.Data);
			// The closing coordinate repeats the first, so four coordinates give three polygon
			// points.
			Assert.Equal(3, Assert.IsType<PolygonGeometry>(airspace.Geometry).Points.Length);
			// The upper limit comes from the NOTAM's own limit field, "6000FT AMSL".
			Assert.True(airspace.VerticalGeometry.Top == VerticalPosition.Altitude(6000));
		}
	}
}
