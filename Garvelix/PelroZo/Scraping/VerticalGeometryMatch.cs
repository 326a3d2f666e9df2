using Garvelix.Mapping;

namespace Garvelix.PelroZo.Scraping
{
	/// <summary>
	/// A lower and upper limit found together in text, e.g. "SFC - 2500FT AMSL".
	/// </summary>
	internal class VerticalGeometryMatch
	{
		public VerticalGeometryMatch(VerticalGeometry verticalGeometry, int index, int length)
		{
			this.VerticalGeometry = verticalGeometry;
			this.Index = index;
			this.Length = length;
		}

		public VerticalGeometry VerticalGeometry { get; private set; }

		public int Index { get; private set; }

		public int Length { get; private set; }
	}
}
