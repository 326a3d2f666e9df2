namespace Garvelix.Aviation
{
	/// <summary>Which way traffic may fly an airway section; packed into one byte.</summary>
	public enum AirwayDirection : byte
	{
		Unspecified,
		/// <summary>Only in the order the points are stored.</summary>
		Forwards,
		/// <summary>Only against the order the points are stored.</summary>
		Backwards,
		/// <summary>Both ways, each way at its own level (minimum one way, maximum the other).</summary>
		BothWithSetLevels,
	}
}
