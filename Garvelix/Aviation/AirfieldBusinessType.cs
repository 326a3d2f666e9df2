namespace Garvelix.Aviation
{
	/// <summary>
	/// What a business on an airfield offers.
	/// </summary>
	public enum AirfieldBusinessType
	{
		Restaurant,
		FlyingSchool,
		Maintenance,
		Other,
	}
}
