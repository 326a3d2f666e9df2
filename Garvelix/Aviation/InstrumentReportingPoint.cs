/*
 * Marks a reporting point as one for instrument flight by its type alone; it adds no state and
 * hands all six constructor arguments unchanged to VisualReportingPoint.
 */
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>A reporting point for instrument flight.</summary>
	public class InstrumentReportingPoint : VisualReportingPoint
	{
		public InstrumentReportingPoint(string name, string identifier, EarthPosition position, ReportingPointType type, WaypointFlags flags, string associatedEntityRaw)
			: base(name, identifier, position, type, flags, associatedEntityRaw)
		{
		}
	}
}
