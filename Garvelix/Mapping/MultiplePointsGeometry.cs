using System;

namespace Garvelix.Mapping {
	/// <summary>
	/// Represents geometry made of a list of points: polylines and areas.
	/// </summary>
	public abstract class MultiplePointsGeometry : Geometry {
		/// <summary>
		/// The points from CalculatePoints, worked out on first use.
		/// </summary>
		private EarthPosition[] points;

		/// <summary>
		/// The region enclosing the whole geometry.
		/// </summary>
		public SphereRegion ClippingRegion { get; protected set; }

		/// <summary>
		/// Widens ClippingRegion so that it holds the given point.
		/// </summary>
		/// <param name="position">The point to include.</param>
		protected void AddRangePoint(EarthPosition position) {
			SphereRegion region = ClippingRegion;
			region.AddRangePoint(position);
			ClippingRegion = region;
		}

		/// <summary>
		/// Returns whether the given position is contained within this geometry.
		/// </summary>
		/// <param name="position">The position to test.</param>
		public abstract bool ContainsPosition(EarthPosition position);

		/// <summary>
		/// Calculates the points of this geometry.
		/// </summary>
		/// <returns>The points for this instance.</returns>
		protected abstract EarthPosition[] CalculatePoints();

		/// <summary>
		/// Returns every point of this geometry. The array is calculated once and then shared, so
		/// callers must not change it.
		/// </summary>
		public EarthPosition[] GetPointsUnfiltered() {
			if (points == null) points = CalculatePoints();
			return points;
		}

		/// <summary>
		/// Returns whether this geometry runs across the 180 degree meridian.
		/// </summary>
		public bool CrossesDateline {
			get { return ClippingRegion.CrossesDateline; }
		}

		/// <summary>
		/// Returns the points with the western longitudes moved on by 360 degrees when the
		/// geometry crosses the dateline, so the shape is continuous in plain degrees; otherwise
		/// the same array.
		/// </summary>
		/// <param name="points">The points.</param>
		/// <param name="crossesDateline">Whether the geometry crosses the dateline.</param>
		public static EarthPosition[] GetPointsAdjustedForDateline(EarthPosition[] points, bool crossesDateline) {
			if (!crossesDateline) return points;

			var result = new EarthPosition[points.Length];
			for (int i = 0; i < points.Length; i++) {
				result[i] = points[i];
				if (result[i].LongitudeInDegrees < 0) result[i].LongitudeInDegrees += 360;
			}
			return result;
		}

		/// <summary>
		/// Returns the larger of the width and height of ClippingRegion, in nautical miles; the
		/// width is measured at the latitude nearest the equator.
		/// </summary>
		public double LargestDimensionNm {
			get {
				SphereRegion region = ClippingRegion;
				if (region.IsEmpty) return 0;
				double nmPerDegree = EarthPosition.DEGTORAD * EarthPosition.EARTHRADIUS;
				double widestLatitude = region.FurthestSouth > 0 ? region.FurthestSouth : (region.FurthestNorth < 0 ? region.FurthestNorth : 0);
				double width = region.LongitudeSpan * nmPerDegree * Math.Cos(widestLatitude * EarthPosition.DEGTORAD);
				double height = (region.FurthestNorth - region.FurthestSouth) * nmPerDegree;
				return Math.Max(width, height);
			}
		}

		/// <summary>
		/// Returns whether any part of this geometry's region is inside the specified region.
		/// </summary>
		/// <param name="clippingRegion">The region in which results are required.</param>
		public bool IsInside(SphereRegion clippingRegion) {
			return ClippingRegion.IntersectsWith(clippingRegion);
		}
	}
}
