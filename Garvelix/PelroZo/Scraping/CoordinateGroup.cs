using System.Collections.Generic;

namespace Garvelix.PelroZo.Scraping
{
	/// <summary>
	/// A run of coordinates in text that are joined only by link words ("-", "TO", "THEN"), arcs
	/// ("CLOCKWISE ARC ... CENTRED ON x TO y") or border phrases ("THEN ALONG ... TO"): the outline
	/// of one area. The first step is the starting point.
	/// </summary>
	internal class CoordinateGroup
	{
		private readonly List<CoordinateGroupStep> steps = new List<CoordinateGroupStep>();

		public CoordinateGroup(CoordinateScrapingMatch start)
		{
			this.steps.Add(new CoordinateGroupStep(start));
		}

		public IReadOnlyList<CoordinateGroupStep> Steps
		{
			get { return this.steps; }
		}

		/// <summary>
		/// True when the outline returns to its first point, or the text says it does ("TO POINT OF
		/// ORIGIN").
		/// </summary>
		public bool IsClosed { get; set; }

		public int Index
		{
			get { return this.steps[0].Point.Index; }
		}

		/// <summary>
		/// Where the text of the last coordinate ends (a closing phrase is not counted).
		/// </summary>
		public int End
		{
			get { return this.steps[this.steps.Count - 1].Point.End; }
		}

		public bool HasArc
		{
			get { return this.steps.Exists(s => s.ArcCentre != null); }
		}

		/// <summary>
		/// The number of distinct boundary points: a final step back onto the first point is not
		/// counted.
		/// </summary>
		public int DistinctPointCount
		{
			get
			{
				int count = this.steps.Count;
				if (count > 1 && this.steps[count - 1].Point.Position == this.steps[0].Point.Position)
					count--;
				return count;
			}
		}

		public void Add(CoordinateGroupStep step)
		{
			this.steps.Add(step);
			if (step.Point.Position == this.steps[0].Point.Position)
				this.IsClosed = true;
		}
	}

	/// <summary>
	/// One point of a CoordinateGroup and how the outline reaches it from the point before: a
	/// straight line, an arc about ArcCentre, or the border named in BorderText.
	/// </summary>
	internal class CoordinateGroupStep
	{
		public CoordinateGroupStep(CoordinateScrapingMatch point)
		{
			this.Point = point;
			this.ArcRadiusNm = double.NaN;
		}

		public CoordinateScrapingMatch Point { get; private set; }

		public CoordinateScrapingMatch ArcCentre { get; set; }

		/// <summary>
		/// The radius written for the arc; NaN when none was written.
		/// </summary>
		public double ArcRadiusNm { get; set; }

		public bool Clockwise { get; set; }

		public string BorderText { get; set; }
	}
}
