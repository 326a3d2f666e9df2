namespace Garvelix.Aviation
{
	/// <summary>The kind of route an airway section belongs to; packed into one byte.</summary>
	public enum AirwayType : byte
	{
		Unknown,
		AtsRoute,
		VfrRoute,
		HeliRoute,
		MilitaryRoute,
		Flyway,
		PassRoute,
		GaforRoute,
	}
}
