using System.Collections.Generic;
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>A named route made of consecutive sections, each of which it owns.</summary>
	public class Airway : Entity
	{
		readonly string identifier;
		readonly AirwaySection[] sections;

		public Airway(string identifier, AirwaySection[] sections)
		{
			this.identifier = identifier;
			this.sections = (AirwaySection[])sections.Clone();
			foreach(AirwaySection section in this.sections)
				section.Parent = this;
		}

		public string Identifier => this.identifier;

		public override string Name => this.identifier;

		/// <summary>The sections in route order; backed by an array.</summary>
		public IReadOnlyList<AirwaySection> Sections => this.sections;

		public string CreatorNote { get; set; } = string.Empty;

		/// <summary>Culled only when every section would be.</summary>
		public override bool ShouldCull(SphereRegion clippingRegion, double scale, float smallestDetailSizePixels, float smallestDetailSizeNm)
		{
			foreach(AirwaySection section in this.sections)
			{
				if(!section.ShouldCull(clippingRegion, scale, smallestDetailSizePixels, smallestDetailSizeNm))
					return false;
			}
			return true;
		}

		public override bool IsInside(SphereRegion clippingRegion)
		{
			foreach(AirwaySection section in this.sections)
			{
				if(section.IsInside(clippingRegion))
					return true;
			}
			return false;
		}
	}
}
