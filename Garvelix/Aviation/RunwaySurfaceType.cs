/*
 * Lists the surface materials a Runway records; Undefined is zero, so it is the default value.
 */
namespace Garvelix.Aviation
{
	public enum RunwaySurfaceType
	{
		Undefined,
		Concrete,
		Asphalt,
		Grass,
		Gravel,
		Dirt,
		Water,
	}
}
