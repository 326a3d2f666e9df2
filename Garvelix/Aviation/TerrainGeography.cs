using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>Land: an area drawn over the sea colour.</summary>
	public class TerrainGeography : GeometryEntity
	{
		public TerrainGeography(MultiplePointsGeometry geometry) : base(geometry)
		{
		}
	}

	/// <summary>A river, as a line, or a lake or wide river, as an area.</summary>
	public class River : GeometryEntity
	{
		public River(MultiplePointsGeometry geometry) : base(geometry)
		{
		}
	}

	/// <summary>An area of forest, town or other ground cover.</summary>
	public class GroundCover : GeometryEntity
	{
		public GroundCover(MultiplePointsGeometry geometry) : base(geometry)
		{
		}
	}

	public class Road : LinearEntity
	{
		public Road(PolylineGeometry geometry) : base(geometry)
		{
		}
	}

	public class Railway : LinearEntity
	{
		public Railway(PolylineGeometry geometry) : base(geometry)
		{
		}
	}
}
