namespace Garvelix.Aviation
{
	/// <summary>
	/// Who operates an aerodrome.
	/// </summary>
	public enum AirfieldFacilityType
	{
		Civil,
		Military,
		/// <summary>Civil and military use together.</summary>
		Joint,
	}
}
