namespace Garvelix.Aviation
{
	/// <summary>
	/// What a label drawn along a line names.
	/// </summary>
	public enum AirfieldLineLabelType
	{
		General,
		Taxiway,
		Apron,
	}
}
