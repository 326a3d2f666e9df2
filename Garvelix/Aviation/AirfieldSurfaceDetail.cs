using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// A surfaced area, such as an apron or a taxiway's paving.
	/// </summary>
	public class AirfieldSurfaceDetail : AirfieldDetail2D, IAirfieldDetailSurface
	{
		readonly AirfieldSurfaceType surface;

		public AirfieldSurfaceDetail(MultiplePointsGeometry geometry, AirfieldSurfaceType surface) : base(geometry, AirfieldDetail2DType.SurfacedArea)
		{
			this.surface = surface;
		}

		public AirfieldSurfaceType Surface => this.surface;
	}
}
