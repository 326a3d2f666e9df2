namespace Garvelix.Aviation
{
	/// <summary>When an airspace is active.</summary>
	public enum AirspaceActive : byte
	{
		None,
		Always,
		OnlyAtWeekends,

		Unspecified = None,
		Unknown = None,
	}
}
