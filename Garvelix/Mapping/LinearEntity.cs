namespace Garvelix.Mapping {
	/// <summary>
	/// Represents a entity with position geometry - i.e. somethign that can be represented with a line (e.g. an airway).
	/// </summary>
	public abstract class LinearEntity : GeometryEntity {
		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		/// <param name="geometry">The entity's geometry.</param>
		protected LinearEntity(PolylineGeometry geometry)
			: base(geometry) {
		}

		/// <summary>
		/// Returns the geometry for this entity.
		/// </summary>
		public new PolylineGeometry Geometry {
			// The cast holds because the constructor only accepts PolylineGeometry; SetNewGeometry
			// with another type would make this throw.
			get { return (PolylineGeometry)base.Geometry; }
		}
	}
}
