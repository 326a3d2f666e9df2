namespace Garvelix.Aviation
{
	/// <summary>Whether an obstruction is lit.</summary>
	public enum ObstructionLit : byte
	{
		Unlit,
		LitNighttime,
	}
}
