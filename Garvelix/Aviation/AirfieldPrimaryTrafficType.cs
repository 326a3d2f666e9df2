namespace Garvelix.Aviation
{
	/// <summary>
	/// The traffic an aerodrome mainly serves.
	/// </summary>
	public enum AirfieldPrimaryTrafficType
	{
		All,
		Ultralight,
		Glider,
		Helicopter,
		NonPublicUse,
		Disused,
	}
}
