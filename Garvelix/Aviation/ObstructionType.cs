namespace Garvelix.Aviation
{
	/// <summary>What an obstruction is.</summary>
	public enum ObstructionType : byte
	{
		Unspecified,
		WindSock,
	}
}
