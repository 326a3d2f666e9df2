using Garvelix.Mapping;

namespace Garvelix.PelroZo.Scraping
{
	/// <summary>
	/// An area described in a NOTAM's item E together with the vertical limits written for it.
	/// </summary>
	internal class NotamGeometryMatch
	{
		public NotamGeometryMatch(AreaGeometry geometry, VerticalGeometry verticalGeometry)
		{
			this.Geometry = geometry;
			this.VerticalGeometry = verticalGeometry;
		}

		public AreaGeometry Geometry { get; private set; }

		public VerticalGeometry VerticalGeometry { get; private set; }
	}
}
