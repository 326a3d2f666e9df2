namespace Garvelix.Mapping {
	/// <summary>
	/// Represents geometry that encloses an area; its points form a ring.
	/// </summary>
	public abstract class AreaGeometry : MultiplePointsGeometry {
		/// <summary>
		/// Returns whether the given position lies inside the ring of points.
		/// </summary>
		/// <param name="position">The position to test.</param>
		public override bool ContainsPosition(EarthPosition position) {
			if (!ClippingRegion.Contains(position)) return false;

			bool crossesDateline = CrossesDateline;
			EarthPosition[] points = GetPointsAdjustedForDateline(GetPointsUnfiltered(), crossesDateline);
			return GeometryUtilities.PointInPolygon(points, AdjustForDateline(position, crossesDateline));
		}

		/// <summary>
		/// Returns the first point of the ring.
		/// </summary>
		public override EarthPosition GetPosition() {
			return GetPointsUnfiltered()[0];
		}

		/// <summary>
		/// Brings the longitude into -180..180, then moves a western longitude on by 360 degrees
		/// as GetPointsAdjustedForDateline does.
		/// </summary>
		internal static EarthPosition AdjustForDateline(EarthPosition position, bool crossesDateline) {
			position.LongitudeInDegrees = (float)BearingUtilities.Normalize180(position.LongitudeInDegrees);
			if (crossesDateline && position.LongitudeInDegrees < 0) position.LongitudeInDegrees += 360;
			return position;
		}
	}
}
