using System;

namespace Garvelix.Mapping {
	/// <summary>
	/// Represents a polygon with holes: the rings are held one after another in Points, the first
	/// being the outline and the rest the holes, and StartIndices gives where each ring starts.
	/// </summary>
	public class HolyPolygonGeometry : AreaGeometry {
		private EarthPosition[] points;
		private int[] startIndices;

		/// <summary>
		/// Initializes a new instance of the HolyPolygonGeometry class.
		/// </summary>
		/// <param name="points">All the rings' points, the outline first.</param>
		/// <param name="startIndices">The index in points of each ring's first point; the first is 0.</param>
		public HolyPolygonGeometry(EarthPosition[] points, int[] startIndices) {
			if (points == null) throw new ArgumentNullException("points");
			if (startIndices == null) throw new ArgumentNullException("startIndices");
			this.points = points;
			this.startIndices = startIndices;
			for (int i = 0; i < points.Length; i++) {
				AddRangePoint(points[i]);
			}
		}

		/// <summary>
		/// Returns the points of every ring, the outline first.
		/// </summary>
		public EarthPosition[] Points {
			get { return points; }
		}

		/// <summary>
		/// Returns the index of each ring's first point in Points.
		/// </summary>
		public int[] StartIndices {
			get { return startIndices; }
		}

		/// <summary>
		/// Returns each ring as its own array: the outline at index 0, then the holes.
		/// </summary>
		public EarthPosition[][] GetPolygons() {
			var result = new EarthPosition[startIndices.Length][];
			for (int i = 0; i < startIndices.Length; i++) {
				int end = i < startIndices.Length - 1 ? startIndices[i + 1] : points.Length;
				result[i] = new EarthPosition[end - startIndices[i]];
				Array.Copy(points, startIndices[i], result[i], 0, result[i].Length);
			}
			return result;
		}

		/// <summary>
		/// Returns whether the position is inside the outline and outside every hole.
		/// </summary>
		/// <param name="position">The position to test.</param>
		public override bool ContainsPosition(EarthPosition position) {
			if (!ClippingRegion.Contains(position)) return false;

			bool crossesDateline = CrossesDateline;
			position = AdjustForDateline(position, crossesDateline);
			EarthPosition[] adjusted = GetPointsAdjustedForDateline(points, crossesDateline);
			for (int i = 0; i < startIndices.Length; i++) {
				int end = i < startIndices.Length - 1 ? startIndices[i + 1] : adjusted.Length;
				var ring = new ArraySegment<EarthPosition>(adjusted, startIndices[i], end - startIndices[i]);
				bool inRing = GeometryUtilities.PointInPolygon(ring, position);
				// inside the outline is required, and inside any hole rules the position out
				if (inRing != (i == 0)) return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the stored points.
		/// </summary>
		protected override EarthPosition[] CalculatePoints() {
			return points;
		}
	}
}
