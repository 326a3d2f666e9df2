namespace Garvelix.Aviation
{
	/// <summary>Which traffic an airspace applies to.</summary>
	public enum AirspaceApplicability : byte
	{
		Unspecified,
		All,
	}
}
