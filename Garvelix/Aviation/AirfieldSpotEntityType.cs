namespace Garvelix.Aviation
{
	/// <summary>
	/// The kind of an airfield-detail point.
	/// </summary>
	public enum AirfieldSpotEntityType
	{
		Windsock,
		/// <summary>The yellow "C" that marks where visiting pilots report.</summary>
		YellowC,
		Fuel,
		Business,
		HelicopterLandingArea,
	}
}
