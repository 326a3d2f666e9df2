namespace Garvelix.Aviation
{
	/// <summary>How a reporting point is defined.</summary>
	public enum ReportingPointType : byte
	{
		Named,
		GeographicCoordinates,
		GeographicCoordinatesWithIfr,
	}
}
