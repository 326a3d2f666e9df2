namespace Garvelix.Aviation
{
	/// <summary>
	/// The marking of a taxiway holding position.
	/// </summary>
	public enum AirfieldHoldType
	{
		/// <summary>Runway-holding position, pattern A.</summary>
		PatternA,
		/// <summary>ILS/MLS sensitive-area holding position, pattern B.</summary>
		PatternB,
		/// <summary>Intermediate holding position.</summary>
		Intermediate,
	}
}
