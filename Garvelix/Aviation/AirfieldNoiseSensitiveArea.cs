using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// An area near the aerodrome that aircraft should avoid overflying.
	/// </summary>
	public class AirfieldNoiseSensitiveArea : AirfieldDetail2D
	{
		public AirfieldNoiseSensitiveArea(MultiplePointsGeometry geometry) : base(geometry, AirfieldDetail2DType.NoiseSensitiveArea)
		{
		}
	}
}
