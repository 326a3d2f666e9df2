using System;

namespace Garvelix.Aviation
{
	/// <summary>
	/// The aircraft a traffic guidance level applies to. AirfieldTrafficGuidanceProperties tests
	/// the bits 1, 2, 4 and 8 directly, so the values are fixed.
	/// </summary>
	[Flags]
	public enum AirfieldTrafficGuidanceTrafficType
	{
		UnspecifiedTraffic = 0,
		/// <summary>The same value as UnspecifiedTraffic, as AirfieldValidation spells it.</summary>
		Unspecified = UnspecifiedTraffic,
		Powered = 1,
		Microlights = 2,
		Helicopters = 4,
		Gliders = 8,
	}
}
