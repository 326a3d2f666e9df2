/*
 * Holds an editable copy of an airway section's limits, points, direction, flags and left width,
 * converting to and from AirwaySection; a small wrapper gives an AirwayDirection a readable name.
 */
using Garvelix.Aviation;
using Garvelix.Mapping;

namespace DataCreator.Editors;

internal class EditingRouteSection {
	public VerticalPosition LowerLimit {
		get; set;
	}
	public VerticalPosition UpperLimit {
		get; set;
	}
	public EarthPosition[] Positions {
		get; set;
	}
	public AirwayDirection Direction {
		get; set;
	}
	public AirwaySectionFlags Flags {
		get; set;
	}
	public byte LeftWidthByte {
		get; set;
	}

	public static EditingRouteSection FromSection(AirwaySection section)
	{
		return new EditingRouteSection() { LowerLimit = section.MinimumLevel, UpperLimit = section.MaximumLevel, Direction = section.Direction, Flags = section.Flags, LeftWidthByte = section.LeftWidthByte, Positions = section.Geometry.Points };
	}

	public AirwaySection CreateSection(AirwayType type)
	{
		// The airway type is not kept in the editing copy, so the caller supplies it, and it is
		// packed with width, flags and direction into one raw data value.
		return new AirwaySection(new Garvelix.Mapping.PolylineGeometry(Positions), LowerLimit, UpperLimit, Garvelix.Aviation.AirwayRawSegment.PackData(LeftWidthByte, Flags, type, Direction));
	}

}
internal class AirwayDirectionEntry(AirwayDirection direction) {
	public AirwayDirection Direction {
		get; private set;
	} = direction;

	public override string ToString() {
		return Obstruction.GetFriendlyEnum(typeof(AirwayDirection), Direction);
	}
}
