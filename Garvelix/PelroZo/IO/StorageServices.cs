/*
 * Computes one identifier for the device and the folder paths the application reads and writes,
 * and keeps them in a single shared instance. Initialize builds that instance once and Instance
 * returns null until it has run. The identifier comes from the registry machine guid on OS version
 * 6.2 or later, otherwise from the fastest suitable network adapter's MAC address, otherwise from
 * a hash of machine name, user name and processor count, and is then prefixed with "P|". User
 * files go under the documents folder, settings, charts, cache and plates under the application
 * data folder, and packaged resources under the application's base directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Globalization;
using Garvelix.Aviation;

namespace Garvelix.PelroZo.IO 
{
	internal class StorageServices
	{
		// Static fields
		private static StorageServices instance;

		// Fields
		private String documentsPath;
		private String routesPath;
		private String logsPath;
		private String waypointsPath;
		private String settingsPath;
		private String chartsPath;
		/// <summary>
		/// Set to the same folder as settingsPath, so CachePath and SettingsPath return one
		/// directory.
		/// </summary>
		private String cachePath;
		private String customDataPath;
		private String packagedResourcesPath;
		private String aircraftPath;
		private String uniqueDeviceIdentifier;

		// Static constructor
		static StorageServices()
		{
		}

		// Static methods
		public static void Initialize(Object init)
		{
			// Later calls keep the first instance and ignore their argument.
			if(instance != null)
			{
				return;
			}
			instance = new StorageServices(init);
		}

		/// <summary>
		/// EnsureDirectory skips directories that already exist, so running this again changes
		/// nothing.
		/// </summary>
		public void EnsureDirectoryStructure()
		{
			EnsureDirectory(DocumentsPath);
			EnsureDirectory(LogsPath);
			EnsureDirectory(WaypointsPath);
			EnsureDirectory(CustomDataPath);
			EnsureDirectory(RoutesPath);
			EnsureDirectory(SettingsPath);
			EnsureDirectory(ChartsPath);
			EnsureDirectory(PackagedResourcesPath);
			EnsureDirectory(AircraftPath);
			EnsureDirectory(CachePath);
		}

		private static String GetFallbackUniqueIdentifier()
		{
			// Retrieve a unique identifier for the device 
			String toHash = "FB|" + Environment.MachineName.ToUpper() + "|" + Environment.UserName.ToUpper() + "|" + Environment.ProcessorCount.ToString(CultureInfo.InvariantCulture);
			// Upper-casing makes the text independent of name casing; SHA-1 gives 20 bytes, which
			// Base64 encodes as 28 characters.
			Byte[] hash = SHA1.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(toHash));
			String result = Convert.ToBase64String(hash);
			return result;
		}

		private static String GetMachineGuid()
		{
			try
			{
				string id = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Cryptography", "MachineGuid", null);
				// Values shorter than 20 characters are rejected, so the constructor falls back to
				// the MAC address.
				if(id != null && id != null && id.Length >= 20)
					return id;
				return null;
			}
			catch
			{
				// Any failure while reading the registry counts as no value.
				return null;
			}
		}

		private static String GetMacAddress()
		{
			// Get a list of all network interfaces (usually one per network card, dialup, and VPN connection)
			String macAddress = null;
			long speed = -1;
			try
			{
				foreach(NetworkInterface network in GetNetworkInterfaces(true))
				{
					// Read the IP configuration for each network
					String s = network.GetPhysicalAddress().ToString();
					// The strict comparison keeps the first adapter when speeds tie, and addresses
					// shorter than 12 hex characters (six bytes) are skipped.
					if(network.Speed > speed && !String.IsNullOrEmpty(s) && s.Length >= 12)
					{
						speed = network.Speed;
						macAddress = s;
					}
				}
			}
			catch
			{
				// An exception during enumeration discards any address found so far.
				return null;
			}
			return macAddress;
		} 

		/// <summary>
		/// With fallback false only wired Ethernet kinds are yielded; with true every kind except
		/// Unknown, Loopback and Tunnel is. Because this is a lazy iterator, enumeration errors
		/// surface in the caller's foreach, where GetMacAddress catches them.
		/// </summary>
		private static IEnumerable<NetworkInterface> GetNetworkInterfaces(bool fallback)
		{
			foreach(NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
			{
				if(fallback == false)
				{
					switch(ni.NetworkInterfaceType)
					{
						case NetworkInterfaceType.Ethernet:
						case NetworkInterfaceType.Ethernet3Megabit:
						case NetworkInterfaceType.FastEthernetT:
						case NetworkInterfaceType.FastEthernetFx:
						case NetworkInterfaceType.GigabitEthernet:
							yield return ni;
							break;
					}
				}
				else
				{
					switch(ni.NetworkInterfaceType)
					{
						case NetworkInterfaceType.Unknown:
						case NetworkInterfaceType.Loopback:
						case NetworkInterfaceType.Tunnel:
							break;
						default:
							yield return ni;
							break;
					}
				}
			}
		}

		// Constructors
		private StorageServices(Object init)
		{
			// On later versions of Windows, look for the machine guid
			if(Environment.OSVersion.Version >= new Version(6, 2, 0))
				uniqueDeviceIdentifier = GetMachineGuid();

			if(uniqueDeviceIdentifier == null)
				uniqueDeviceIdentifier = GetMacAddress();
				
			if(uniqueDeviceIdentifier == null)
				uniqueDeviceIdentifier = GetFallbackUniqueIdentifier();

			// The prefix is added whichever source supplied the value.
			uniqueDeviceIdentifier = "P|" + uniqueDeviceIdentifier;

			// Get the "My Documents" folder.
			string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

			documentsPath = Path.Combine(path, "PelroZo");

			// Get the "Application Data" folder.
			settingsPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			settingsPath = Path.Combine(settingsPath, "Garvelix Limited");
			settingsPath = Path.Combine(settingsPath, "PelroZo Plan");
			chartsPath = Path.Combine(settingsPath, "Charts");
			// Follows the install location rather than a user folder.
			packagedResourcesPath = Path.Combine(AppContext.BaseDirectory, "Data");
			aircraftPath = Path.Combine(documentsPath, "Aircraft");
			// Reading SettingsPath here creates the settings folder while the object is being
			// constructed.
			cachePath = SettingsPath;

			routesPath = Path.Combine(documentsPath, "Routes");
			logsPath = Path.Combine(documentsPath, "Logs");
			waypointsPath = Path.Combine(documentsPath, "Waypoints");
			customDataPath = Path.Combine(documentsPath, "CustomData");
		}

		// Methods
		private void MoveFile(String from, String to) 
		{
			// An existing destination is never overwritten, and move errors are swallowed.
			if(File.Exists(from) && !File.Exists(to)) 
			{
				try 
				{
					File.Move(from, to);
				} 
				catch
				{
				}
			}
		}

		private void EnsureDirectory(string directory)
		{
			// Make sure directory fully exists
			if(!FileSystem.DirectoryExists(directory)) 
			{
				FileSystem.CreateDirectory(directory);
			}
		}

		// Properties
		public static StorageServices Instance 
		{
			// Null until Initialize has run.
			get { return instance; }
		}

		public string UniqueDeviceIdentifier
		{
			get	{ return this.uniqueDeviceIdentifier; }
		}

		public string DeviceType
		{
			get	{ return "DataCreator"; }
		}

		public string DocumentsPath
		{
			get
			{
				return this.documentsPath;
			}
		}

		public string RoutesPath
		{
			get
			{
				// Getters like this one create their folder on every read; DocumentsPath,
				// LogsPath, WaypointsPath, ChartsPath, CachePath and AircraftPath only return the
				// stored path.
				this.EnsureDirectory(this.routesPath);
				return this.routesPath;
			}
		}

		public string LogsPath
		{
			get
			{
				return this.logsPath;
			}
		}

		public string WaypointsPath
		{
			get
			{
				return this.waypointsPath;
			}
		}

		public string CustomDataPath
		{
			get
			{
				this.EnsureDirectory(this.customDataPath);
				return this.customDataPath;
			}
		}

		public string SettingsPath
		{
			get
			{
				this.EnsureDirectory(this.settingsPath);
				return this.settingsPath;
			}
		}

		public string ChartsPath
		{
			get
			{
				return this.chartsPath;
			}
		}

		public string CachePath
		{
			get
			{
				return this.cachePath;
			}
		}

		public string PackagedResourcesPath
		{
			get
			{
				this.EnsureDirectory(this.packagedResourcesPath);
				return this.packagedResourcesPath;
			}
		}

		public string AircraftPath
		{
			get
			{
				return this.aircraftPath;
			}
		}

		public string PlatesCachePath
		{
			get
			{
				// Built on SettingsPath, so after a read both the settings folder and its Plates
				// subfolder exist.
				string cachePath = Path.Combine(this.SettingsPath, "Plates");
				if(!FileSystem.DirectoryExists(cachePath)) 
				{
					FileSystem.CreateDirectory(cachePath);
				}
				return cachePath;
			}
		}

		public string AutoSaveFile
		{
			get
			{
				// Reading this path, like LicenseFile, creates the settings folder but not the
				// file.
				return Path.Combine(this.SettingsPath, "autosave.flightplan");
			}
		}

		public string LicenseFile
		{
			get
			{
				return Path.Combine(this.SettingsPath, "license.skdl");
			}
		}
	}
}
