using System;

namespace Garvelix.Mapping {
	/// <summary>
	/// Represents a entity with position geometry - i.e. something that can be represented at a specific
	/// point - e.g. a helicopter landing site, or navaid.
	/// </summary>
	[Serializable]
	public abstract class SpotEntity : Entity {
		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		/// <param name="position">The position of the entity.</param>
		/// <exception cref="ArgumentException">If the specified position is invalid.</exception>
		protected SpotEntity(EarthPosition position) {
			// Only the constructor validates; the Position setter accepts any value, including
			// Unknown.
			if (EarthPosition.IsValid(position) == false) throw new ArgumentException("position");
			this.position = position;
		}

		private EarthPosition position;

		/// <summary>
		/// Returns or sets the position of this entity.
		/// </summary>
		public EarthPosition Position {
			get { return position; }
			set { position = value; }
		}

		/// <summary>
		/// Returns whether this entity ought to be culled from the specified view.
		/// </summary>
		/// <param name="clippingRegion">The region in which results are required.</param>
		/// <param name="scale">The zoom factor being utilized - larger numbers mean more zoomed out.</param>
		/// <param name="smallestDetailSizePixels">The smallest 'detail', in pixels, to still include an entity.  Above this size, no entities will be culled.</param>
		/// <param name="smallestDetailSizeNm">The smallest 'detail', in nautical miles, to still include an entity.  Above this size, no entities will be culled.</param>
		/// <returns>Whether the entity should be culled.</returns>
		public override bool ShouldCull(SphereRegion clippingRegion, double scale, float smallestDetailSizePixels, float smallestDetailSizeNm) {
			// cull if outside the region or too far zoomed out
			return !IsInside(clippingRegion) || scale > 3000000;
		}

		/// <summary>
		/// Returns whether this entity has any part inside the specified region.
		/// </summary>
		/// <param name="clippingRegion">The region in which we need to cache entities.</param>
		public override bool IsInside(SphereRegion clippingRegion) {
			// Tests only the single position, with no allowance for symbol size.
			return clippingRegion.Contains(position);
		}
	}
}
