using System;

namespace Garvelix.Mapping {
	/// <summary>
	/// Represents a polygon: a single ring of points, closed back to the first one.
	/// </summary>
	public class PolygonGeometry : AreaGeometry {
		/// <summary>
		/// Held by reference and handed out through Points and CalculatePoints.
		/// </summary>
		private EarthPosition[] points;

		/// <summary>
		/// Initializes a new instance of the PolygonGeometry class.
		/// </summary>
		/// <param name="points">The points of the polygon.</param>
		public PolygonGeometry(EarthPosition[] points) {
			if (points == null) throw new ArgumentNullException("points");
			this.points = points;
			for (int i = 0; i < points.Length; i++) {
				AddRangePoint(points[i]);
			}
		}

		/// <summary>
		/// Returns the points of the polygon.
		/// </summary>
		public EarthPosition[] Points {
			get { return points; }
		}

		/// <summary>
		/// Returns the stored points.
		/// </summary>
		protected override EarthPosition[] CalculatePoints() {
			return points;
		}
	}
}
