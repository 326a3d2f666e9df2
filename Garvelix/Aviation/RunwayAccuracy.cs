namespace Garvelix.Aviation
{
	/// <summary>
	/// How a runway's threshold positions were found.
	/// </summary>
	public enum RunwayAccuracy
	{
		Unspecified,
		/// <summary>Drawn or guessed, for example over imagery.</summary>
		Estimated,
		/// <summary>Taken from a published survey (e.g. the AIP).</summary>
		Surveyed,
	}
}
