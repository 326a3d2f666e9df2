namespace Garvelix.Aviation
{
	/// <summary>
	/// What a traffic guidance line shows. The first five values follow the order of the
	/// guidance type list in AirfieldTrafficGuidanceProperties, which casts its selected index
	/// to this enum, so they must keep these numbers.
	/// </summary>
	public enum AirfieldTrafficGuidanceType : byte
	{
		CircuitDiagram = 0,
		Departure = 1,
		Arrival = 2,
		DepartureAndArrival = 3,
		Hold = 4,
		/// <summary>An extended runway centreline.</summary>
		CenterLine = 5,
		/// <summary>An extended runway centreline joined to a circuit.</summary>
		CentrelineAndCircuit = 6,
	}
}
