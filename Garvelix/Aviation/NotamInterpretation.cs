namespace Garvelix.Aviation
{
	/// <summary>
	/// Reads the meaning of NOTAM Q-codes.
	/// </summary>
	public static class NotamInterpretation
	{
		/// <summary>
		/// Whether the condition letters (the fourth and fifth of the Q-code) say the facility is
		/// activated: "CA".
		/// </summary>
		public static bool IsCode2Activated(string code2)
		{
			return code2 == "CA";
		}
	}
}
