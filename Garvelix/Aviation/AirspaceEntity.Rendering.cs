using System;
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// What the chart renderer asks of an airspace: which activity a sporting area is for (read
	/// from the subtypes the airspace files use), the zones that call for a transponder, radio or
	/// bird care, and the name the chart shows.
	/// </summary>
	public partial class AirspaceEntity
	{
		public bool IsWinchLaunching()
		{
			return this.subType == "Glider Winch Launching";
		}

		public bool IsAerobatics()
		{
			return this.subType == "Aerobatics";
		}

		/// <summary>
		/// A flight information area given for a UK listening squawk (a code to set while
		/// listening out on the unit's frequency).
		/// </summary>
		public bool IsUKListeningSquawk()
		{
			return this.type == AirspaceType.FreeformFlightInformationService && this.subType.IndexOf("Listening Squawk", StringComparison.OrdinalIgnoreCase) != -1;
		}

		public static bool IsTransponderMandatoryZone(AirspaceEntity airspace)
		{
			return airspace.subType == "TMZ";
		}

		public static bool IsRadioMandatoryZone(AirspaceEntity airspace)
		{
			return airspace.subType == "RMZ";
		}

		public static bool IsBirdZone(AirspaceEntity airspace)
		{
			return airspace.subType.IndexOf("Bird", StringComparison.OrdinalIgnoreCase) != -1;
		}

		/// <summary>
		/// The name printed on the chart: the name, or the identifier when there is no name.
		/// </summary>
		public string GetChartNameLabel()
		{
			return this.name.Length != 0 ? this.name : this.identifier;
		}

		/// <summary>
		/// Where the name of the FIR with this identifier is printed on small-scale charts. The
		/// data this program reads holds no such positions, so it is always Unknown and the
		/// renderer places the name at the middle of the FIR.
		/// </summary>
		public static EarthPosition GetFirLabelPosition(string identifier)
		{
			return EarthPosition.Unknown;
		}
	}
}
