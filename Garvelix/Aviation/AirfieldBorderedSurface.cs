using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// A surfaced area with a border round it, such as a fenced grass enclosure.
	/// </summary>
	public class AirfieldBorderedSurface : AirfieldDetail2D, IAirfieldDetailSurface, IAirfieldDetailBorder
	{
		readonly AirfieldSurfaceType surface;
		readonly AirfieldBorderType border;

		public AirfieldBorderedSurface(MultiplePointsGeometry geometry, AirfieldSurfaceType surface, AirfieldBorderType border) : base(geometry, AirfieldDetail2DType.BorderedSurface)
		{
			this.surface = surface;
			this.border = border;
		}

		public AirfieldSurfaceType Surface => this.surface;

		public AirfieldBorderType Border => this.border;
	}
}
