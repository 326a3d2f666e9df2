using System;
using System.Collections.Generic;
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// An aerodrome: its reference point (the position), identity, contacts, runways, circuits,
	/// radio services, fuel and the detail entities mapped for it.
	/// </summary>
	public class Aerodrome : SpotEntity
	{
		/// <summary>Frequencies closer than this are taken as the same frequency.</summary>
		const double SameFrequencyMhz = 0.0005;

		readonly string name;
		string localIdentifier = string.Empty;
		string telephone = string.Empty;
		string url = string.Empty;
		string email = string.Empty;
		Runway[] runways = new Runway[0];
		AirfieldCircuit[] circuits = new AirfieldCircuit[0];
		RadioStation[] radioServices = new RadioStation[0];
		AirfieldFuel[] fuel = new AirfieldFuel[0];
		Entity[] mappedEntities = new Entity[0];

		/// <param name="position">The aerodrome reference point.</param>
		public Aerodrome(string name, EarthPosition position) : base(position)
		{
			this.name = name ?? string.Empty;
		}

		public override string Name => this.name;

		/// <summary>The ICAO location indicator; null when the aerodrome has none.</summary>
		public IcaoEntity IcaoEntity { get; set; }

		/// <summary>A national identifier for aerodromes without an ICAO one; empty when none.</summary>
		public string LocalIdentifier
		{
			get => this.localIdentifier;
			set => this.localIdentifier = value ?? string.Empty;
		}

		public AirfieldPrimaryTrafficType TrafficType { get; set; }

		public AirfieldFacilityType FacilityType { get; set; }

		/// <summary>
		/// The kind of aerodrome in words, e.g. "Civil Aerodrome", "Gliding Site" or
		/// "Military Heliport".
		/// </summary>
		public string FriendlyType
		{
			get
			{
				string kind;
				switch(TrafficType)
				{
					case AirfieldPrimaryTrafficType.Ultralight: kind = "Microlight Site"; break;
					case AirfieldPrimaryTrafficType.Glider: kind = "Gliding Site"; break;
					case AirfieldPrimaryTrafficType.Helicopter: kind = "Heliport"; break;
					case AirfieldPrimaryTrafficType.NonPublicUse: kind = "Private Aerodrome"; break;
					case AirfieldPrimaryTrafficType.Disused: return "Disused Aerodrome";
					default: kind = "Aerodrome"; break;
				}

				switch(FacilityType)
				{
					case AirfieldFacilityType.Military: return "Military " + kind;
					case AirfieldFacilityType.Joint: return "Joint Civil/Military " + kind;
					default: return TrafficType == AirfieldPrimaryTrafficType.All ? "Civil " + kind : kind;
				}
			}
		}

		/// <summary>
		/// The name with the ICAO identifier (or else the local one) in brackets, e.g.
		/// "Compton Abbas (EGHA)"; the name alone when there is neither.
		/// </summary>
		public string FriendlyNameAndIdentifier
		{
			get
			{
				string identifier = IcaoEntity != null ? IcaoEntity.Identifier : this.localIdentifier;
				return identifier.Length == 0 ? this.name : this.name + " (" + identifier + ")";
			}
		}

		/// <summary>When the aerodrome's data was last brought up to date.</summary>
		public DateTime LastUpdated { get; set; }

		/// <summary>Telephone numbers, comma-separated (see AirfieldContact); never null.</summary>
		public string Telephone
		{
			get => this.telephone;
			set => this.telephone = value ?? string.Empty;
		}

		/// <summary>Websites, comma-separated; never null.</summary>
		public string Url
		{
			get => this.url;
			set => this.url = value ?? string.Empty;
		}

		/// <summary>Email addresses, comma-separated; never null.</summary>
		public string Email
		{
			get => this.email;
			set => this.email = value ?? string.Empty;
		}

		public Runway[] Runways
		{
			get => this.runways;
			set => this.runways = value ?? new Runway[0];
		}

		/// <summary>
		/// The runway ends in use, base before far for each runway; an end with no designator is
		/// left out.
		/// </summary>
		public IEnumerable<RunwayEnd> RunwayEnds
		{
			get
			{
				List<RunwayEnd> ends = new List<RunwayEnd>();
				foreach(Runway runway in this.runways)
				{
					if(runway.BaseEnd.Identifier.Length != 0)
						ends.Add(runway.BaseEnd);
					if(runway.FarEnd.Identifier.Length != 0)
						ends.Add(runway.FarEnd);
				}
				return ends;
			}
		}

		public AirfieldCircuit[] Circuits
		{
			get => this.circuits;
			set => this.circuits = value ?? new AirfieldCircuit[0];
		}

		/// <summary>The radio frequencies of the aerodrome.</summary>
		public RadioStation[] RadioServices
		{
			get => this.radioServices;
			set => this.radioServices = value ?? new RadioStation[0];
		}

		public AirfieldFuel[] Fuel
		{
			get => this.fuel;
			set => this.fuel = value ?? new AirfieldFuel[0];
		}

		/// <summary>
		/// The airfield-detail entities drawn for the aerodrome (AirfieldDetail2D and
		/// AirfieldSpotEntity kinds).
		/// </summary>
		public Entity[] MappedEntities
		{
			get => this.mappedEntities;
			set => this.mappedEntities = value ?? new Entity[0];
		}

		/// <summary>
		/// Finds the first station that repeats an earlier one: the same callsign (ignoring case)
		/// on the same frequency. The repeat is returned through <paramref name="duplicate"/>.
		/// </summary>
		public static bool HasDuplicateFrequencies(IList<RadioStation> frequencies, out RadioStation duplicate)
		{
			for(int i = 0; i < frequencies.Count; i++)
			{
				for(int j = 0; j < i; j++)
				{
					if(Math.Abs(frequencies[i].FrequencyMhz - frequencies[j].FrequencyMhz) < SameFrequencyMhz &&
						StringComparer.InvariantCultureIgnoreCase.Compare(frequencies[i].Callsign, frequencies[j].Callsign) == 0)
					{
						duplicate = frequencies[i];
						return true;
					}
				}
			}

			duplicate = null;
			return false;
		}
	}
}
