using System;
using Garvelix.Aviation;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// What the user has chosen the map to show. Each kind of chart keeps its own set of options;
	/// this program draws VFR charts, so the VFR set is the current one.
	/// </summary>
	internal class MappingOptions
	{
		public MappingOptions()
		{
			this.Vfr = new ChartMappingOptions();
		}

		public ChartMappingOptions Vfr { get; private set; }

		/// <summary>
		/// The options of the chart being drawn.
		/// </summary>
		public ChartMappingOptions CurrentMappingOptions
		{
			get { return this.Vfr; }
		}

		/// <summary>
		/// Shows the map as at a weekend, so airspace active only at weekends is drawn faded.
		/// </summary>
		public bool WeekendView { get; set; }
	}

	/// <summary>
	/// The options of one kind of chart.
	/// </summary>
	internal class ChartMappingOptions
	{
		public ChartMappingOptions()
		{
			this.HidePlanningFeaturesAbove = int.MaxValue;
			this.ShowFir = true;
			this.ShowNotam = true;
		}

		/// <summary>
		/// Airspace whose floor is above this altitude in feet is left off the chart.
		/// </summary>
		public int HidePlanningFeaturesAbove { get; set; }

		/// <summary>
		/// No airspace in the data is marked as active only at night (AirspaceActive has no such
		/// value), so this option hides nothing yet.
		/// </summary>
		public bool ShowNightAirspace { get; set; }

		/// <summary>
		/// Glider sites: winch launching and glider activity areas.
		/// </summary>
		public bool ShowGliderLayers { get; set; }

		/// <summary>
		/// Airspace whose subtype names helicopters, such as helicopter routes.
		/// </summary>
		public bool ShowHelicopterRoutes { get; set; }

		/// <summary>
		/// The orange FIR boundary lines.
		/// </summary>
		public bool ShowFir { get; set; }

		public bool ShowNotam { get; set; }

		/// <summary>
		/// Returns whether the airspace passes the level, glider and helicopter choices above.
		/// </summary>
		public bool AirspacePassesApplicabilityControls(AirspaceEntity airspace)
		{
			if (airspace.VerticalGeometry.Bottom.GetAltitude(0) > this.HidePlanningFeaturesAbove)
			{
				return false;
			}

			if (!this.ShowGliderLayers && (airspace.SubType == "Glider Winch Launching" || airspace.SubType == "Glider Activity"))
			{
				return false;
			}

			if (!this.ShowHelicopterRoutes && airspace.SubType.IndexOf("Heli", StringComparison.OrdinalIgnoreCase) != -1)
			{
				return false;
			}

			return true;
		}
	}
}
