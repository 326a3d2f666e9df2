namespace Garvelix.Aviation
{
	/// <summary>
	/// What bounds a surface or runs along a border line.
	/// </summary>
	public enum AirfieldBorderType
	{
		Fence,
		Hedge,
		Trees,
		Wall,
	}
}
