using System.Collections.Generic;
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// The level a traffic guidance is flown at by some kinds of aircraft, e.g. powered aircraft
	/// at 1000ft AAL.
	/// </summary>
	public class AirfieldTrafficGuidanceLevel
	{
		readonly AirfieldTrafficGuidanceTrafficType traffic;
		readonly VerticalPosition level;
		readonly string notes;

		/// <param name="level">VerticalPosition.Invalid when the level is not given.</param>
		/// <param name="notes">Remarks on this level; may be null.</param>
		public AirfieldTrafficGuidanceLevel(AirfieldTrafficGuidanceTrafficType traffic, VerticalPosition level, string notes)
		{
			this.traffic = traffic;
			this.level = level;
			this.notes = notes;
		}

		public AirfieldTrafficGuidanceTrafficType Traffic => this.traffic;

		public VerticalPosition Level => this.level;

		public string Notes => this.notes;

		/// <summary>
		/// Names the aircraft kinds in the order powered, microlights, helicopters, gliders,
		/// joined by the separator, e.g. "Powered, Gliders"; "Unspecified" when none is set.
		/// </summary>
		public string GetFriendlyApplicableTraffic(string separator)
		{
			List<string> names = new List<string>();
			if((this.traffic & AirfieldTrafficGuidanceTrafficType.Powered) != 0)
				names.Add("Powered");
			if((this.traffic & AirfieldTrafficGuidanceTrafficType.Microlights) != 0)
				names.Add("Microlights");
			if((this.traffic & AirfieldTrafficGuidanceTrafficType.Helicopters) != 0)
				names.Add("Helicopters");
			if((this.traffic & AirfieldTrafficGuidanceTrafficType.Gliders) != 0)
				names.Add("Gliders");

			return names.Count == 0 ? "Unspecified" : string.Join(separator, names);
		}

		/// <summary>
		/// Formats a circuit level: "1000ft AAL" for a height, "1500ft MSL" for an altitude,
		/// "FL50" for a flight level, "Unspecified" for VerticalPosition.Invalid.
		/// </summary>
		public static string FormatCircuitLevel(VerticalPosition level)
		{
			if(level == VerticalPosition.Invalid)
				return "Unspecified";

			switch(level.Type)
			{
				case VerticalPositionType.Height: return level.Value + "ft AAL";
				case VerticalPositionType.Altitude: return level.Value + "ft MSL";
				default: return "FL" + level.Value / 100;
			}
		}
	}
}
