/*
 * A building outline among the airfield details, drawn at map layer 66 over areas and under
 * runways.
 */
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	public class AirfieldBuilding : AirfieldDetail2D
	{
		public AirfieldBuilding(MultiplePointsGeometry geometry) : base(geometry, AirfieldDetail2DType.Building)
		{
		}
	}
}
