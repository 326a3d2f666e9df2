namespace Garvelix.Mapping {
	/// <summary>
	/// Represents a single position.
	/// </summary>
	public class PositionGeometry : Geometry {
		/// <summary>
		/// Initializes a new instance of the PositionGeometry class.
		/// </summary>
		/// <param name="position">The position.</param>
		public PositionGeometry(EarthPosition position) {
			Position = position;
		}

		/// <summary>
		/// Returns the position.
		/// </summary>
		public EarthPosition Position { get; private set; }

		/// <summary>
		/// Returns the position.
		/// </summary>
		public override EarthPosition GetPosition() {
			return Position;
		}
	}
}
