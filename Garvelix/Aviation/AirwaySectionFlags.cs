using System;

namespace Garvelix.Aviation
{
	/// <summary>Flags of an airway section; packed into one byte.</summary>
	[Flags]
	public enum AirwaySectionFlags : byte
	{
		None = 0,
		/// <summary>Swaps which direction of travel gets the minimum and which the maximum level.</summary>
		ReverseLevels = 1,
	}
}
