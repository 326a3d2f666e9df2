using System;
using System.Collections.Generic;
using System.Globalization;
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>An airspace: an area with vertical limits, a type, a class and its contacts.</summary>
	public partial class AirspaceEntity : GeometryEntity
	{
		readonly AirspaceType type;
		readonly AirspaceClassification classification;
		readonly AirspaceActive active;
		readonly AirspaceApplicability applicability;
		readonly string name;
		readonly string identifier;
		readonly string subType;
		readonly string radioContact;
		readonly string phoneContact;
		readonly string notes;
		readonly VerticalGeometry verticalGeometry;
		RadioStation[] radioStations = new RadioStation[0];

		/// <param name="subType">A finer kind within the type, e.g. "CTR", "FIS" or "HTZ".</param>
		/// <param name="radioContact">The callsign and frequency to call, e.g. "London Approach 123.450".</param>
		public AirspaceEntity(AirspaceType type, AirspaceClassification classification, AirspaceActive active, AirspaceApplicability applicability,
			string name, string identifier, string subType, string radioContact, string phoneContact, string notes,
			AreaGeometry geometry, VerticalGeometry verticalGeometry) : base(geometry)
		{
			this.type = type;
			this.classification = classification;
			this.active = active;
			this.applicability = applicability;
			this.name = name ?? string.Empty;
			this.identifier = identifier ?? string.Empty;
			this.subType = subType ?? string.Empty;
			this.radioContact = radioContact ?? string.Empty;
			this.phoneContact = phoneContact ?? string.Empty;
			this.notes = notes ?? string.Empty;
			this.verticalGeometry = verticalGeometry;
		}

		public AirspaceType Type => this.type;

		public AirspaceClassification Classification => this.classification;

		public AirspaceActive Active => this.active;

		public AirspaceApplicability Applicability => this.applicability;

		public override string Name => this.name;

		public string Identifier => this.identifier;

		public string SubType => this.subType;

		public string RadioContact => this.radioContact;

		public string PhoneContact => this.phoneContact;

		public string Notes => this.notes;

		/// <summary>A private note by whoever made the data; not shown to pilots.</summary>
		public string CreatorNote { get; set; } = string.Empty;

		public new AreaGeometry Geometry => (AreaGeometry)base.Geometry;

		public VerticalGeometry VerticalGeometry => this.verticalGeometry;

		/// <summary>The stations built from the radio contact; empty until CreateDefaultRadioStationFromRadioContact runs.</summary>
		public RadioStation[] RadioStations => this.radioStations;

		public bool HasRadioStations => this.radioStations.Length != 0;

		/// <summary>The type in words, followed by the subtype in brackets when there is one.</summary>
		public string FriendlyType
		{
			get
			{
				string text = Obstruction.GetFriendlyEnum(typeof(AirspaceType), this.type);
				return this.subType.Length != 0 ? text + " (" + this.subType + ")" : text;
			}
		}

		/// <summary>
		/// Replaces the radio stations with the one the radio contact names: the last word is the
		/// frequency in MHz and the words before it the callsign. A contact that does not read
		/// that way (or is empty) leaves no station.
		/// </summary>
		public void CreateDefaultRadioStationFromRadioContact()
		{
			this.radioStations = new RadioStation[0];

			string contact = this.radioContact.Trim();
			int split = contact.LastIndexOf(' ');
			if(split <= 0)
				return;

			string callsign = contact.Substring(0, split).Trim();
			double frequency;
			if(!double.TryParse(contact.Substring(split + 1), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out frequency) || frequency <= 0)
				return;

			this.radioStations = new RadioStation[] { new RadioStation(callsign, frequency) };
		}

		/// <summary>The outcome of looking up the radio station an airspace's contact names.</summary>
		public enum RadioServiceLookupResult
		{
			Found,
			/// <summary>No aerodrome of the indicator's country is loaded, so the lookup cannot be judged.</summary>
			LocationNotOnMap,
			LocationNotFound,
			ServiceNotFound,
		}

		/// <summary>
		/// For a contact that names an aerodrome's service ("EGKK Director"), adds the aerodrome's
		/// stations of that service to the list: those whose callsign is the service or ends with
		/// it, or whose designation is it (ignoring case).
		/// </summary>
		public RadioServiceLookupResult PopulateRadioService(Garvelix.Aviation.Managers.AerodromeManager aerodromes, List<RadioStation> stations)
		{
			IcaoEntity icao;
			string callsign;
			if(!Garvelix.Aviation.Managers.AirspaceManager.IsRadioStationLookup(this.radioContact, out icao, out callsign))
				return RadioServiceLookupResult.LocationNotFound;

			Aerodrome aerodrome = aerodromes.FindByIcao(icao);
			if(aerodrome == null)
			{
				// The first two letters of an indicator name its country.
				foreach(Aerodrome other in aerodromes)
				{
					if(other.IcaoEntity != null && string.CompareOrdinal(other.IcaoEntity.Identifier, 0, icao.Identifier, 0, 2) == 0)
						return RadioServiceLookupResult.LocationNotFound;
				}
				return RadioServiceLookupResult.LocationNotOnMap;
			}

			bool found = false;
			foreach(RadioStation station in aerodrome.RadioServices)
			{
				if(string.Equals(station.Callsign, callsign, StringComparison.OrdinalIgnoreCase) ||
					station.Callsign.EndsWith(" " + callsign, StringComparison.OrdinalIgnoreCase) ||
					string.Equals(station.Designation, callsign, StringComparison.OrdinalIgnoreCase))
				{
					stations.Add(station);
					found = true;
				}
			}
			return found ? RadioServiceLookupResult.Found : RadioServiceLookupResult.ServiceNotFound;
		}

		public bool IsHangGliding() => this.subType == "Hang-Gliding";

		public bool IsParaGliding() => this.subType == "Paragliding";

		public bool IsParachuteDropzone() => this.subType == "Parachute Dropzone";

		/// <summary>
		/// Gives the vertical limits as text: "Surface to 2,500ft" when verbose with units,
		/// "SFC-2500" in the short form. A second (maximum) level follows its level in brackets.
		/// </summary>
		public static string FormatFriendlyVerticalGeometry(VerticalGeometry geometry, bool verbose, bool includeUnits)
		{
			string bottom = FormatLimit(geometry.Bottom, geometry.BottomMax, verbose, includeUnits);
			string top = FormatLimit(geometry.Top, geometry.TopMax, verbose, includeUnits);
			return bottom + (verbose ? " to " : "-") + top;
		}

		static string FormatLimit(VerticalPosition level, VerticalPosition maximum, bool verbose, bool includeUnits)
		{
			string text = FormattingOptions.Default.FormatLevel(level, verbose, includeUnits);
			if(maximum != VerticalPosition.Invalid)
				text += " (" + FormattingOptions.Default.FormatLevel(maximum, verbose, includeUnits) + ")";
			return text;
		}
	}
}
