namespace Garvelix.Aviation
{
	/// <summary>The ICAO class of an airspace.</summary>
	public enum AirspaceClassification : byte
	{
		None,
		A,
		B,
		C,
		D,
		E,
		F,
		G,

		Unspecified = None,
		Unclassified = None,
	}
}
