namespace Garvelix.Mapping {
	/// <summary>
	/// Represents a circle round a centre, with its radius in nautical miles.
	/// </summary>
	public class CircleGeometry : AreaGeometry {
		/// <summary>
		/// Initializes a new instance of the CircleGeometry class.
		/// </summary>
		/// <param name="centre">The centre.</param>
		/// <param name="radius">The radius in nautical miles.</param>
		public CircleGeometry(EarthPosition centre, double radius) {
			Centre = centre;
			Radius = radius;
			ClippingRegion = new SphereRegion(centre, radius);
		}

		/// <summary>
		/// Returns the centre of the circle.
		/// </summary>
		public EarthPosition Centre { get; private set; }

		/// <summary>
		/// Returns the radius, in nautical miles.
		/// </summary>
		public double Radius { get; private set; }

		/// <summary>
		/// Returns whether the position is no further from the centre than the radius.
		/// </summary>
		/// <param name="position">The position to test.</param>
		public override bool ContainsPosition(EarthPosition position) {
			return GreatCircle.CalculateDistance(Centre, position) <= Radius;
		}

		/// <summary>
		/// Returns the centre.
		/// </summary>
		public override EarthPosition GetPosition() {
			return Centre;
		}

		/// <summary>
		/// Calculates the outline: GeometryUtilities.GetCirclePointCount points evenly spaced
		/// clockwise from due north.
		/// </summary>
		protected override EarthPosition[] CalculatePoints() {
			int count = GeometryUtilities.GetCirclePointCount(Radius);
			var result = new EarthPosition[count];
			for (int i = 0; i < count; i++) {
				result[i] = GreatCircle.CalculatePosition(Centre, 360.0 * i / count, Radius);
			}
			return result;
		}
	}
}
