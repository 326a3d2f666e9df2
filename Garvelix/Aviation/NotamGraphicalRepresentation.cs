namespace Garvelix.Aviation
{
	/// <summary>
	/// A depiction of a NOTAM to draw on the map in place of its own text; a NOTAM whose
	/// OverrideRepresentation is one of these is drawn.
	/// </summary>
	public abstract class NotamGraphicalRepresentation
	{
	}
}
