using System.Collections.Generic;

namespace Garvelix.PelroZo.Scraping
{
	/// <summary>
	/// Options for one scraping run, and the warnings it gathers about text it could not use.
	/// </summary>
	internal class ScrapingParameters
	{
		private readonly List<string> warnings = new List<string>();

		/// <summary>
		/// When true, a coordinate list that does not return to its first point (nor says "to
		/// point of origin") is still taken as a polygon, closed by a straight line; NOTAM texts
		/// often leave the closing point out.
		/// </summary>
		public bool AllowOpenPolygons { get; set; }

		public IReadOnlyList<string> Warnings
		{
			get { return this.warnings; }
		}

		public void AddWarning(string warning)
		{
			this.warnings.Add(warning);
		}
	}
}
