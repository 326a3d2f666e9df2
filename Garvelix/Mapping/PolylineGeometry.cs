using System;

namespace Garvelix.Mapping {
	/// <summary>
	/// Represents a polyline.
	/// </summary>
	public class PolylineGeometry : MultiplePointsGeometry {
		/// <summary>
		/// Held by reference and handed out through Points and CalculatePoints.
		/// </summary>
		private EarthPosition[] points;

		/// <summary>
		/// Initializes a new instance of the PolylineGeometry class.
		/// </summary>
		/// <param name="points">The list of points within the polyline.</param>
		/// <param name="clippingRegion">The clipping region to use for caching, or SphereRegion.Empty to use the entire polyline.</param>
		public PolylineGeometry(EarthPosition[] points, SphereRegion clippingRegion) {
			if (points == null) throw new ArgumentNullException("points");
			// A polyline needs at least two points.
			if (points.Length < 2) throw new ArgumentException("points");

			// store the points
			this.points = points;

			// A given region takes the place of a range computed from the points; Empty means
			// every point is added.
			if (clippingRegion.IsEmpty == false) {
				ClippingRegion = clippingRegion;
			} else {
				for (int i = 0; i < points.Length;i ++) {
					AddRangePoint(points[i]);
                }
			}
		}

		/// <summary>
		/// Initializes a new instance of the PolylineGeometry class.
		/// </summary>
		/// <param name="points">The list of points within the polyline.</param>
		public PolylineGeometry(EarthPosition[] points) : this (points, SphereRegion.Empty) {
		}

		/// <summary>
		/// Returns whether the given position is 'close to' this geometry.
		/// </summary>
		/// <param name="position">The position to determine whether this geometry contains.</param>
		/// <returns>Whether the given position is contained within this instance.</returns>
		public override bool ContainsPosition(EarthPosition position) {
			// Always false, so polylines are never hit by position tests.
			return false;
		}

		/// <summary>
		/// Returns any one point suitable for spot position work.
		/// </summary>
		public override EarthPosition GetPosition() {
			return points[0];
		}

		/// <summary>
		/// Returns the list of points to actually draw.
		/// </summary>
		public EarthPosition[] Points {
			get { return points; }
		}

		/// <summary>
		/// Calculates the points buffer for this object, given the earth clipping region.
		/// </summary>
		/// <returns>The points for this instance.</returns>
		protected override EarthPosition[] CalculatePoints() {
			// simple - just the stored points
			return points;
		}

		/// <summary>
		/// Returns a text string describing this geometry.
		/// </summary>
		/// <returns>The geometry this class describes, in textual form.</returns>
		public override string ToString() {
			// E.g. "Polyline (3 Points)".
			return "Polyline (" + points.Length + " Points)";
		}
	}
}
