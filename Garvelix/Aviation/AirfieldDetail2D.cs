using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// An area or line of an aerodrome's ground layout, as drawn in the airfield mapper. Kinds
	/// with their own data have subclasses; the others (perimeter, signal square, livestock,
	/// PAPI) are plain instances.
	/// </summary>
	public class AirfieldDetail2D : GeometryEntity
	{
		readonly AirfieldDetail2DType type;

		public AirfieldDetail2D(MultiplePointsGeometry geometry, AirfieldDetail2DType type) : base(geometry)
		{
			this.type = type;
		}

		public AirfieldDetail2DType Type => this.type;

		public static AirfieldDetail2D CreateMainPerimeter(MultiplePointsGeometry geometry)
		{
			return new AirfieldDetail2D(geometry, AirfieldDetail2DType.MainPerimeter);
		}

		public static AirfieldDetail2D CreateSignalSquare(MultiplePointsGeometry geometry)
		{
			return new AirfieldDetail2D(geometry, AirfieldDetail2DType.SignalSquare);
		}

		public override string Name => this.type.ToString();

		/// <summary>
		/// Details are stacked from the perimeter up: areas, then buildings and lines, all above
		/// the airfield mapper's background image (layer 57) and below its runways (150); holds,
		/// labels, PAPIs and traffic guidance are drawn over the runways.
		/// </summary>
		public override int MapLayer
		{
			get
			{
				switch(this.type)
				{
					case AirfieldDetail2DType.MainPerimeter: return 60;
					case AirfieldDetail2DType.NoiseSensitiveArea: return 61;
					case AirfieldDetail2DType.Livestock: return 62;
					case AirfieldDetail2DType.SurfacedArea: return 63;
					case AirfieldDetail2DType.BorderedSurface: return 64;
					case AirfieldDetail2DType.SignalSquare: return 65;
					case AirfieldDetail2DType.Building: return 66;
					case AirfieldDetail2DType.BorderLine: return 67;
					case AirfieldDetail2DType.TaxiwayCentreline: return 68;
					case AirfieldDetail2DType.Hold: return 151;
					case AirfieldDetail2DType.LineLabel: return 152;
					case AirfieldDetail2DType.PAPI: return 153;
					default: return 154;
				}
			}
		}
	}
}
