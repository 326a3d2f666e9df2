namespace Garvelix.Mapping {
	/// <summary>
	/// The root of all geometry: a shape on the earth's surface.
	/// </summary>
	public abstract class Geometry {
		/// <summary>
		/// Returns any one point suitable for spot position work.
		/// </summary>
		public abstract EarthPosition GetPosition();
	}
}
