using System;

namespace Garvelix.Aviation
{
	/// <summary>Flags of a waypoint.</summary>
	[Flags]
	public enum WaypointFlags : byte
	{
		None = 0,
	}
}
