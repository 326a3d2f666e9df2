namespace Garvelix.Aviation
{
	/// <summary>
	/// The kind of an airfield-detail area or line.
	/// </summary>
	public enum AirfieldDetail2DType
	{
		MainPerimeter,
		SurfacedArea,
		Building,
		SignalSquare,
		BorderedSurface,
		BorderLine,
		LineLabel,
		Hold,
		TaxiwayCentreline,
		NoiseSensitiveArea,
		TrafficGuidance,
		/// <summary>An area used for livestock, which marks a farm strip rather than a mapped airfield.</summary>
		Livestock,
		/// <summary>Precision approach path indicator lights.</summary>
		PAPI,
	}
}
