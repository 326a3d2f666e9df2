using System.Collections.Generic;

namespace Garvelix.Mapping {
	/// <summary>
	/// Holds the entities found for one enlarged region, scale and pair of smallest detail sizes, so
	/// a later request inside that region with the same sizes can reuse them.
	/// </summary>
	internal class CachedMapEntities {
		public CachedMapEntities(SphereRegion region, double scale, float smallestDetailSizePixels, float smallestDetailSizeNm, List<Entity> entities) {
			Region = region;
			Scale = scale;
			SmallestDetailSizePixels = smallestDetailSizePixels;
			SmallestDetailSizeNm = smallestDetailSizeNm;
			Entities = entities;
		}
		/// <summary>
		/// This is the enlarged region that was searched, not the one the caller asked for.
		/// </summary>
		public SphereRegion Region { get; private set; }
		public double Scale { get; private set; }
		public float SmallestDetailSizePixels { get; private set; }
		public float SmallestDetailSizeNm { get; private set; }
		public List<Entity> Entities { get; private set; }
	}
}
