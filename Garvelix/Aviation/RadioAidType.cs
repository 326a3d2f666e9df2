namespace Garvelix.Aviation
{
	/// <summary>The kind of a radio navigation aid.</summary>
	public enum RadioAidType : byte
	{
		Vor,
		VorDme,
		Dme,
		Ndb,
	}
}
