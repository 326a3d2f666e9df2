namespace Garvelix.Aviation
{
	/// <summary>
	/// Which way a traffic circuit turns: a left-hand circuit turns left and lies to the left of
	/// the runway direction.
	/// </summary>
	public enum CircuitDirection
	{
		Left,
		Right,
	}
}
