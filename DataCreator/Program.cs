using System;
using System.IO;
using System.Text.Json;
using System.Windows.Forms;
using Garvelix.Aviation;
using Garvelix.PelroZo;
using Garvelix.PelroZo.IO;

namespace DataCreator
{
	/// <summary>
	/// What the whole program shares: the product it is licensed as, where the user's own data
	/// lives, the data provider it runs with and the imagery service the airfield mapper asks.
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// The product the licence server is asked about.
		/// </summary>
		public static readonly Guid ProductGuid = new Guid("6b1f3c52-8d0e-4f7a-9c21-5e4d7a0b93f6");

		/// <summary>
		/// The user's custom data folder; StorageServices must have been initialised.
		/// </summary>
		public static string CustomDataPath
		{
			get { return StorageServices.Instance.CustomDataPath; }
		}

		/// <summary>
		/// The provider the program runs with: the filesystem, a NOTAM depiction or a plate
		/// depiction.
		/// </summary>
		public static DataProviderBase DataProvider { get; set; }

		/// <summary>
		/// The satellite and road imagery service; null when there is none.
		/// </summary>
		public static AzureMapsClient AzureMaps { get; set; }

		/// <summary>
		/// DataCreator.exe [folder]: the data files of a folder (the custom data folder when none
		/// is given). DataCreator.exe /notam FILE: the depiction of a NOTAM read from a JSON file.
		/// DataCreator.exe /plate FILE: the depiction of a queued plate read from a JSON file.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// Every other part reads its folders from the storage services, so they come first.
			StorageServices.Initialize(null);
			StorageServices.Instance.EnsureDirectoryStructure();
			AzureMaps = new AzureMapsClient();

			Application.Run(CreateMainForm(args));
		}

		/// <summary>
		/// Builds the main window for the command line, with the provider it names.
		/// </summary>
		internal static frmMain CreateMainForm(string[] args)
		{
			InternetConnectivity connectivity = new InternetConnectivity();
			LicensingService licensing = new LicensingService();
			DataProvider = CreateDataProvider(args, connectivity);

			ApplicationEnvironment environment = new ApplicationEnvironment(DataProvider, licensing, connectivity);
			frmMain form = new frmMain(environment, DataProvider);
			environment.SetMainForm(form);
			return form;
		}

		private static DataProviderBase CreateDataProvider(string[] args, InternetConnectivity connectivity)
		{
			if (args.Length == 2 && string.Equals(args[0], "/notam", StringComparison.OrdinalIgnoreCase))
			{
				return new NotamDepictionDataProvider(connectivity, ReadNotam(args[1]));
			}
			if (args.Length == 2 && string.Equals(args[0], "/plate", StringComparison.OrdinalIgnoreCase))
			{
				return new PlateDepictionDataProvider(connectivity, JsonSerializer.Deserialize<QueuedPlateDepictionModel>(File.ReadAllText(args[1])));
			}

			// FileEntry names a file's folder from its full path.
			return new FilesystemDataProvider(Path.GetFullPath(args.Length > 0 ? args[0] : CustomDataPath));
		}

		/// <summary>
		/// A JSON object with the names of Notam's members; Identifier is an object with Series,
		/// Number and Year (NotamIdentifier has no setters, so it is built here).
		/// </summary>
		private static Notam ReadNotam(string file)
		{
			using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
			{
				JsonElement notam = document.RootElement;
				JsonElement identifier = notam.GetProperty("Identifier");
				return new Notam(new NotamIdentifier(identifier.GetProperty("Series").GetString()[0], identifier.GetProperty("Number").GetInt32(), identifier.GetProperty("Year").GetInt32()),
					notam.GetProperty("Code1").GetString(), notam.GetProperty("Code2").GetString(),
					notam.GetProperty("LowerFlightLevel").GetInt32(), notam.GetProperty("UpperFlightLevel").GetInt32(),
					notam.GetProperty("ItemE").GetString(), notam.GetProperty("ItemF").GetString(), notam.GetProperty("ItemG").GetString());
			}
		}
	}
}
