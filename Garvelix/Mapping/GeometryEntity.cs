using System;

namespace Garvelix.Mapping {
	/// <summary>
	/// Represents a entity with multiple-point geometry.
	/// </summary>
	public abstract class GeometryEntity : Entity {
		/// <summary>Geometry for this instance</summary>
		private MultiplePointsGeometry geometry;

		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		/// <param name="geometry">The entity's geometry.</param>
		protected GeometryEntity(MultiplePointsGeometry geometry) {
			// The constructor accepts null, unlike SetNewGeometry.
			this.geometry = geometry;
		}

		/// <summary>
		/// Hack - sets the new geometry for this instance - keep setting types the same!
		/// </summary>
		/// <param name="geometry">The new geometry.</param>
		public void SetNewGeometry(MultiplePointsGeometry geometry) {
			// Derived classes cast Geometry to a specific type, so a replacement must be of the
			// same type.
			if (geometry == null) throw new ArgumentNullException("geometry");
			this.geometry = geometry;
		}

		/// <summary>
		/// Returns the geometry for this entity.
		/// </summary>
		public MultiplePointsGeometry Geometry {
			get { return geometry; }
		}

		/// <summary>
		/// Returns whether this entity ought to be culled from the specified view.
		/// </summary>
		/// <param name="clippingRegion">The region in which results are required.</param>
		/// <param name="scale">The zoom factor being utilized - larger numbers mean more zoomed out.</param>
		/// <param name="smallestDetailSize">The smallest 'detail', in pixels, to still include an entity.  Above this size, no entities will be culled.</param>
		/// <param name="smallestDetailSizeNm">The smallest 'detail', in nautical miles, to still include an entity.  Above this size, no entities will be culled.</param>
		/// <returns>Whether the entity should be culled.</returns>
		public override bool ShouldCull(SphereRegion clippingRegion, double scale, float smallestDetailSize, float smallestDetailSizeNm) {
			// Size culling comes before the region test; the pixel size and scale are not used
			// here.
			if (Geometry.LargestDimensionNm < smallestDetailSizeNm) return true;

			// otherwise use the geometry
			return !IsInside(clippingRegion);
		}

		/// <summary>
		/// Returns whether this entity has any part inside the specified region.
		/// </summary>
		/// <param name="clippingRegion">The region in which results are required.</param>
		public override bool IsInside(SphereRegion clippingRegion) {
			return Geometry.IsInside(clippingRegion);
		}
	}
}
