using Garvelix.Mapping;

namespace Garvelix.PelroZo.Scraping
{
	/// <summary>
	/// A coordinate pair found in text: the position, and where its characters stand.
	/// </summary>
	internal class CoordinateScrapingMatch
	{
		public CoordinateScrapingMatch(EarthPosition position, int index, int length)
		{
			this.Position = position;
			this.Index = index;
			this.Length = length;
		}

		public EarthPosition Position { get; private set; }

		public int Index { get; private set; }

		public int Length { get; private set; }

		public int End
		{
			get { return this.Index + this.Length; }
		}
	}
}
