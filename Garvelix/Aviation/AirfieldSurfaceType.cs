/*
 * Lists the paving kinds an AirfieldSurfaceDetail can carry for its surfaced area.
 */
namespace Garvelix.Aviation
{
	public enum AirfieldSurfaceType
	{
		Grass,
		SolidAsphalt,
		Concrete,
		Gravel,
		Dirt,
		Water,
	}
}
