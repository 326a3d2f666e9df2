namespace Garvelix.Mapping {
	/// <summary>
	/// One step of a ComplexGeometry outline: a straight line on to a position.
	/// </summary>
	public class ComplexGeometryStep {
		/// <summary>
		/// Initializes a new instance of the ComplexGeometryStep class.
		/// </summary>
		/// <param name="position">The position this step goes to.</param>
		public ComplexGeometryStep(EarthPosition position) {
			Position = position;
		}

		/// <summary>
		/// The position this step ends at.
		/// </summary>
		internal EarthPosition Position { get; private set; }
	}

	/// <summary>
	/// A step of a ComplexGeometry outline that follows an arc of a circle from the end of the
	/// previous step round to a position.
	/// </summary>
	public class ComplexGeometryArcStep : ComplexGeometryStep {
		/// <summary>
		/// Initializes a new instance of the ComplexGeometryArcStep class.
		/// </summary>
		/// <param name="centre">The centre of the arc.</param>
		/// <param name="radiusNm">The radius of the arc in nautical miles.</param>
		/// <param name="arcEnd">The position the arc ends at.</param>
		/// <param name="clockwise">Whether the arc runs clockwise round the centre.</param>
		public ComplexGeometryArcStep(EarthPosition centre, double radiusNm, EarthPosition arcEnd, bool clockwise)
			: base(arcEnd) {
			Centre = centre;
			RadiusNm = radiusNm;
			Clockwise = clockwise;
		}

		/// <summary>
		/// The centre of the arc.
		/// </summary>
		internal EarthPosition Centre { get; private set; }

		/// <summary>
		/// The radius of the arc in nautical miles.
		/// </summary>
		internal double RadiusNm { get; private set; }

		/// <summary>
		/// Whether the arc runs clockwise round the centre.
		/// </summary>
		internal bool Clockwise { get; private set; }
	}
}
