using System;
using System.Collections.Generic;

namespace Garvelix.Mapping {
	/// <summary>
	/// Represents an area outlined by a sequence of steps: straight lines and arcs of circles.
	/// </summary>
	public class ComplexGeometry : AreaGeometry {
		private EarthPosition[] points;

		/// <summary>The steps the outline was built from (the airspace files keep them).</summary>
		internal ComplexGeometryStep[] Steps { get; }

		/// <summary>
		/// Initializes a new instance of the ComplexGeometry class.
		/// </summary>
		/// <param name="steps">The steps of the outline, in order.</param>
		public ComplexGeometry(ComplexGeometryStep[] steps) {
			if (steps == null) throw new ArgumentNullException("steps");
			Steps = steps;

			var result = new List<EarthPosition>();
			for (int i = 0; i < steps.Length; i++) {
				ComplexGeometryArcStep arc = steps[i] as ComplexGeometryArcStep;
				if (arc != null && result.Count != 0) AddArc(result, arc, result[result.Count - 1]);
				result.Add(steps[i].Position);
			}

			points = result.ToArray();
			for (int i = 0; i < points.Length; i++) {
				AddRangePoint(points[i]);
			}
		}

		/// <summary>
		/// Adds the points strictly between the arc's start and its end, spaced as a whole circle
		/// of that radius would be (GeometryUtilities.GetCirclePointCount), at the arc's radius.
		/// </summary>
		private static void AddArc(List<EarthPosition> result, ComplexGeometryArcStep arc, EarthPosition arcStart) {
			double startBearing = GreatCircle.CalculateHeading(arc.Centre, arcStart);
			double endBearing = GreatCircle.CalculateHeading(arc.Centre, arc.Position);
			// the sweep in degrees, positive clockwise
			double sweep = arc.Clockwise ? BearingUtilities.Normalize(endBearing - startBearing) : -BearingUtilities.Normalize(startBearing - endBearing);

			int count = (int)Math.Ceiling(Math.Abs(sweep) / 360 * GeometryUtilities.GetCirclePointCount(arc.RadiusNm));
			for (int i = 1; i < count; i++) {
				result.Add(GreatCircle.CalculatePosition(arc.Centre, startBearing + sweep * i / count, arc.RadiusNm));
			}
		}

		/// <summary>
		/// Returns the outline's points.
		/// </summary>
		protected override EarthPosition[] CalculatePoints() {
			return points;
		}
	}
}
