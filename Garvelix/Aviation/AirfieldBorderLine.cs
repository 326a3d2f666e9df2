using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// A border on its own, such as a hedge or a fence line.
	/// </summary>
	public class AirfieldBorderLine : AirfieldDetail2D, IAirfieldDetailBorder
	{
		readonly AirfieldBorderType border;

		public AirfieldBorderLine(PolylineGeometry geometry, AirfieldBorderType border) : base(geometry, AirfieldDetail2DType.BorderLine)
		{
			this.border = border;
		}

		public AirfieldBorderType Border => this.border;
	}
}
