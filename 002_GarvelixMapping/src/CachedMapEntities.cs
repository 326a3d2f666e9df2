using System.Collections.Generic;

namespace Garvelix.Mapping {
	/// <summary>
	/// Holds the entities found for one enlarged region and scale, so a later request inside that
	/// region can reuse them.
	/// </summary>
	internal class CachedMapEntities {
		public CachedMapEntities(SphereRegion region, double scale, List<Entity> entities) {
			Region = region;
			Scale = scale;
			Entities = entities;
		}
		/// <summary>
		/// This is the enlarged region that was searched, not the one the caller asked for.
		/// </summary>
		public SphereRegion Region { get; private set; }
		public double Scale { get; private set; }
		public List<Entity> Entities { get; private set; }
	}
}
