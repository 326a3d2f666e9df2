using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;

namespace Garvelix.Mapping
{
	/// <summary>
	/// Helper functions for working with course and area geometry
	/// </summary>
	public static class GeometryUtilities
	{
		/// <summary>
		/// Computes the average of all the given coordinates.
		/// </summary>
		/// <param name="coordinates"></param>
		/// <returns>The average coordinate.</returns>
		public static EarthPosition ComputeAveragePosition(IReadOnlyList<EarthPosition> coordinates)
		{
			double longitudes = 0;

			double latitudes = 0;

			foreach (EarthPosition coordinate in coordinates)
			{
				longitudes += coordinate.LongitudeInDegrees;
				latitudes += coordinate.LatitudeInDegrees;
			}

			// An empty list divides by zero here, giving NaN for both coordinates rather than an
			// exception. Longitudes are averaged arithmetically, so points either side of the
			// dateline average towards zero longitude.
			longitudes /= coordinates.Count;
			latitudes /= coordinates.Count;

			return new EarthPosition(longitudes, latitudes);
		}

		public static AreaGeometry CreateJoinedCircles(EarthPosition position1,
			double radius1,
			EarthPosition position2,
			double radius2)
		{
			double lineHeading = GreatCircle.CalculateHeading(position1, position2);
			double distance = GreatCircle.CalculateDistance(position1, position2);

			// Sweeps the half of circle 1 facing the line to the left, in 0.01 degree steps, for
			// the first point whose perpendicular line passes within radius2 of position2. If no
			// step qualifies, the loop ends and null is returned.
			for (double headingOnCircle = lineHeading - 90; headingOnCircle < lineHeading + 90; headingOnCircle += 0.01)
			{
				EarthPosition innerPositionOnCircle1 = GreatCircle.CalculatePosition(position1, headingOnCircle, radius1);
				// Projects far along the perpendicular, four times the centre distance, so that
				// the cross-track test treats it as a long line rather than a short segment.
				EarthPosition position3 = GreatCircle.CalculatePosition(innerPositionOnCircle1, headingOnCircle + 90, distance * 4);
				if (Math.Abs(GreatCircle.CalculateCrossTrackError(innerPositionOnCircle1, position3, position2, out _)) < radius2)
				{
					// Found it
					double difference =
						BearingUtilities.GetDifference(GreatCircle.CalculateHeading(position1, innerPositionOnCircle1), lineHeading - 90);
					// Mirrors the found tangent point across the centre line, so the outline
					// starts on the opposite side of circle 1.
					EarthPosition start = GreatCircle.CalculatePosition(position1, lineHeading + 90 + difference, radius1);
					EarthPosition arcStart1 = innerPositionOnCircle1;
					EarthPosition arcEnd1 = GreatCircle.CalculateIntersection(innerPositionOnCircle1, headingOnCircle + 90, position2, headingOnCircle);
					difference = BearingUtilities.GetDifference(GreatCircle.CalculateHeading(position2, arcEnd1), lineHeading - 90);
					EarthPosition arcEnd2 = GreatCircle.CalculatePosition(position2, lineHeading + 90 + difference, radius2);

					// Outline order: mirrored start, arc round circle 1, tangent point on circle
					// 2, arc round circle 2, then back to start to close the shape.
					return new ComplexGeometry(new List<ComplexGeometryStep>
													{
														new ComplexGeometryStep(start),
														new ComplexGeometryArcStep(position1, radius1, arcStart1, true),
														new ComplexGeometryStep(arcEnd1),
														new ComplexGeometryArcStep(position2, radius2, arcEnd2, true),
														new ComplexGeometryStep(start)
													}.ToArray());
				}
			}

			return null;
		}

		/// <summary>
		/// Gets a value indicating whether the given geometry intersects with itself.
		/// </summary>
		/// <param name="geometry"></param>
		/// <returns></returns>
		public static bool DoesSelfIntersect(AreaGeometry geometry)
		{
			EarthPosition intersection;
			return DoesSelfIntersect(geometry, out intersection);
		}

		/// <summary>
		/// Gets a value indicating whether the given geometry intersects with itself.
		/// </summary>
		/// <param name="geometry"></param>
		/// <param name="intersection">The position of the intersection if found.</param>
		/// <returns></returns>
		public static bool DoesSelfIntersect(AreaGeometry geometry, out EarthPosition intersection)
		{
			// Compares every edge with every other edge, so the cost grows with the square of the
			// edge count, and GetEdges is enumerated again for each outer edge.
			foreach (PolygonEdge pe1 in GetEdges(geometry))
			{
				foreach (PolygonEdge pe2 in GetEdges(geometry))
				{
					// Skips the edge itself. A reversed copy of the same edge is still compared.
					if (pe2.Position1 == pe1.Position1 && pe2.Position2 == pe1.Position2)
						continue;
					if (DoLinesIntersect(pe1.Position1, pe1.Position2, pe2.Position1, pe2.Position2, out intersection))
					{
						// Adjacent edges always meet at a shared vertex, so a hit exactly on pe1's
						// end points does not count as a self-intersection.
						if (intersection != pe1.Position1 && intersection != pe1.Position2)
							return true;
					}
				}
			}

			intersection = EarthPosition.Unknown;
			return false;
		}

		private static IEnumerable<PolygonEdge> GetEdges(AreaGeometry geometry)
		{
			EarthPosition[] points = geometry.GetPointsUnfiltered();
			if (geometry is HolyPolygonGeometry holy)
			{
				for (int shapeIndex = 0; shapeIndex < holy.StartIndices.Length; shapeIndex++)
				{
					int startIndex = holy.StartIndices[shapeIndex];
					// Each shape runs from its start index to the next start index, and the last
					// shape runs to the end of Points.
					int end = shapeIndex < holy.StartIndices.Length - 1 ? holy.StartIndices[shapeIndex + 1] : holy.Points.Length;

					int length = end - startIndex;
					foreach (PolygonEdge edge in GetEdges(points, startIndex, length))
						yield return edge;
				}
			}
			else
			{
				foreach (PolygonEdge edge in GetEdges(points, 0, points.Length))
					yield return edge;
			}
		}

		private static IEnumerable<PolygonEdge> GetEdges(IReadOnlyList<EarthPosition> positions, int start, int length)
		{
			// Throws when length is zero, because positions[start] is read before anything is
			// checked.
			EarthPosition startPosition = positions[start];
			EarthPosition lastPosition = startPosition;

			for (int i = start + 1; i < start + length; i++)
			{
				// Repeated consecutive points are skipped, so no zero-length edge is produced.
				if (positions[i] == lastPosition)
					continue;

				yield return new PolygonEdge { Position1 = lastPosition, Position2 = positions[i] };

				lastPosition = positions[i];
			}

			// Closes the ring back to the first point unless the ring already ends there.
			if (lastPosition != startPosition)
				yield return new PolygonEdge { Position1 = lastPosition, Position2 = startPosition };
		}

		private struct PolygonEdge
		{
			public EarthPosition Position1;
			public EarthPosition Position2;
		}

		// Sutherland-Hodgeman polygon clipping, adapted from the Wikipedia pseudo-code.
		// See https://en.wikipedia.org/wiki/Sutherland%E2%80%93Hodgman_algorithm
		public static EarthPosition[] ClipPolyline(SphereRegion bounds, IReadOnlyList<EarthPosition> inputLine)
		{
			return ClipCore(bounds, inputLine, false);
		}

		public static EarthPosition[] ClipPolygon(SphereRegion bounds, IReadOnlyList<EarthPosition> inputPolygon)
		{
			return ClipCore(bounds, inputPolygon, true);
		}

		private static EarthPosition[] ClipCore(SphereRegion bounds, IReadOnlyList<EarthPosition> inputLine, bool closed)
		{
			// The rectangle tests compare raw longitudes, so a region that wraps across the
			// dateline cannot be expressed and is refused.
			if (bounds.CrossesDateline)
				throw new InvalidOperationException();

			var pool = ArrayPool<EarthPosition>.Shared;
			// The 8 spare slots absorb the extra intercept points. AddPoint grows an array when it
			// fills up, so the spare is not a hard limit.
			EarthPosition[] inputArray = pool.Rent(inputLine.Count + 8);
			EarthPosition[] outputArray = pool.Rent(inputLine.Count + 8);

			// Passes alternate between the two rented arrays: left and top write into inputArray,
			// right and bottom write into outputArray, so the final result is in outputArray.
			SutherlandHodgmanOneAxis(bounds, RectangleEdge.Left, inputLine, inputLine.Count,
				ref inputArray, out int outputCount, closed, pool);

			SutherlandHodgmanOneAxis(bounds, RectangleEdge.Right, inputArray, outputCount,
				ref outputArray, out outputCount, closed, pool);

			SutherlandHodgmanOneAxis(bounds, RectangleEdge.Top, outputArray, outputCount,
				ref inputArray, out outputCount, closed, pool);

			SutherlandHodgmanOneAxis(bounds, RectangleEdge.Bottom, inputArray, outputCount,
				ref outputArray, out outputCount, closed, pool);

			var output = new EarthPosition[outputCount];
			Array.Copy(outputArray, output, outputCount);

			// Both arrays go back to the pool only on success. A throw from LineIntercept leaves
			// them rented.
			pool.Return(inputArray);
			pool.Return(outputArray);

			return output;
		}

		private enum RectangleEdge
		{
			Left,
			Right,
			Top,
			Bottom,
		}

		private static void SutherlandHodgmanOneAxis(SphereRegion bounds, RectangleEdge edge,
			IReadOnlyList<EarthPosition> inputArray, int inputCount,
			ref EarthPosition[] outputArray, out int outputCount, bool closed,
			ArrayPool<EarthPosition> pool)
		{
			outputCount = 0;

			if (inputCount == 0)
				return;

			EarthPosition a = inputArray[inputCount - 1];
			// For an open polyline there is no wrap-around segment from the last point to the
			// first, so the starting point counts as outside.
			bool aInside = closed ? IsInside(bounds, edge, a) : false;

			for (int index = 0; index < inputCount; index++)
			{
				EarthPosition b = inputArray[index];
				bool bInside = IsInside(bounds, edge, b);

				if (bInside)
				{
					if (!aInside)
					{
						// First point
						if (closed || index > 0)
							AddPoint(ref outputArray, ref outputCount, LineIntercept(bounds, edge, a, b), pool);
					}

					AddPoint(ref outputArray, ref outputCount, b, pool);
				}
				else if (aInside)
				{
					AddPoint(ref outputArray, ref outputCount, LineIntercept(bounds, edge, a, b), pool);
				}

				a = b;
				aInside = bInside;
			}
		}

		private static void AddPoint(ref EarthPosition[] array, ref int pointCount, EarthPosition point,
			ArrayPool<EarthPosition> pool)
		{
			if (pointCount == array.Length)
			{
				// Rents a larger array, copies into it and returns the old one. The ref parameter
				// lets the caller's variable follow the swap.
				EarthPosition[] newArray = pool.Rent(array.Length + 8);
				Array.Copy(array, 0, newArray, 0, array.Length);

				pool.Return(array);
				array = newArray;
			}

			array[pointCount] = point;
			pointCount++;
		}

		private static bool IsInside(SphereRegion bounds, RectangleEdge edge, EarthPosition p)
		{
			switch (edge)
			{
				case RectangleEdge.Left:
					return p.LongitudeInDegrees >= bounds.LongitudeStart;
				case RectangleEdge.Right:
					// Right and top use strict less-than while left and bottom use
					// greater-or-equal, so a point exactly on the right or top edge counts as
					// outside.
					return p.LongitudeInDegrees < bounds.LongitudeStart + bounds.LongitudeSpan;
				case RectangleEdge.Top:
					return p.LatitudeInDegrees < bounds.FurthestNorth;
				case RectangleEdge.Bottom:
					return p.LatitudeInDegrees >= bounds.FurthestSouth;
				default:
					throw new ArgumentException(nameof(edge));
			}
		}

		// ab is the segment, edge specifies which direction to extrapolate.
		private static EarthPosition LineIntercept(SphereRegion bounds, RectangleEdge edge,
			EarthPosition a, EarthPosition b)
		{
			// A zero-length segment has no direction, so the shared point is its own intercept.
			if (a == b)
				return a;

			switch (edge)
			{
				case RectangleEdge.Bottom:
				{
					if (b.LatitudeInDegrees == a.LatitudeInDegrees)
						throw new ArgumentException("no intercept found");

					double latitude = bounds.FurthestSouth;
					// Linear interpolation in degrees, not along a great circle. From (0,0) to
					// (10,10) the bottom line at latitude 5 gives longitude 5.
					double longitude = a.LongitudeInDegrees +
						   ((b.LongitudeInDegrees - a.LongitudeInDegrees) * (latitude - a.LatitudeInDegrees) / (b.LatitudeInDegrees - a.LatitudeInDegrees));

					return new EarthPosition(longitude, latitude);
				}
				case RectangleEdge.Left:
				{
					if (b.LongitudeInDegrees == a.LongitudeInDegrees)
						throw new ArgumentException("no intercept found");

					double longitude = bounds.LongitudeStart;
					double latitude = a.LatitudeInDegrees +
						 ((b.LatitudeInDegrees - a.LatitudeInDegrees) * (longitude - a.LongitudeInDegrees) / (b.LongitudeInDegrees - a.LongitudeInDegrees));

					return new EarthPosition(longitude, latitude);
				}
				case RectangleEdge.Right:
				{
					if (b.LongitudeInDegrees == a.LongitudeInDegrees)
						throw new ArgumentException("no intercept found");

					double longitude = bounds.LongitudeStart + bounds.LongitudeSpan;
					double latitude = a.LatitudeInDegrees +
						 ((b.LatitudeInDegrees - a.LatitudeInDegrees) * (longitude - a.LongitudeInDegrees) / (b.LongitudeInDegrees - a.LongitudeInDegrees));

					return new EarthPosition(longitude, latitude);
				}
				case RectangleEdge.Top:
				{
					if (b.LatitudeInDegrees == a.LatitudeInDegrees)
						throw new ArgumentException("no intercept found");

					double latitude = bounds.FurthestNorth;
					double longitude = a.LongitudeInDegrees +
						   ((b.LongitudeInDegrees - a.LongitudeInDegrees) * (latitude - a.LatitudeInDegrees) / (b.LatitudeInDegrees - a.LatitudeInDegrees));

					return new EarthPosition(longitude, latitude);
				}
				default:
					throw new ArgumentException("no intercept found");
			}
		}

		public static bool ArePositionsClose(EarthPosition position1, EarthPosition position2, double threshold)
		{
			// The fast reject only applies for thresholds under 6. More than 0.1 degree of arc (6.01
			// nm) apart in latitude or in longitude arc, each a lower bound of the distance as in
			// GreatCircle.FastCloserThan, counts as not close without any distance being calculated.
			if (threshold < 6)
			{
				// Ignore really long distances - performance issue
				if (Math.Max(Math.Abs(BearingUtilities.Normalize180(position2.LongitudeInDegrees - position1.LongitudeInDegrees)) * 2 / Math.PI *
						Math.Cos(Math.Max(Math.Abs(position1.LatitudeInRadians), Math.Abs(position2.LatitudeInRadians))),
						Math.Abs(position2.LatitudeInDegrees - position1.LatitudeInDegrees)) > .1)
					return false;
			}

			double distance = GreatCircle.CalculateDistance(position1, position2);

			return distance < threshold;
		}

		/// <summary>
		/// Reduces the complexity (number of points) of this path removing points that aren't strictly needed for smooth rendering
		/// </summary>
		/// <param name="points"></param>
		/// <param name="firstPoint">Inclusive.</param>
		/// <param name="lastPoint">Inclusive.</param>
		/// <param name="pointsTracker">If provided, needs to have at least as many elements as <paramref name="points"/>.</param>
		/// <param name="tolerance">Points less than this distance from the chord are removed.</param>
		/// <returns></returns>
		public static EarthPosition[] ReduceLineComplexity(IReadOnlyList<EarthPosition> points, int firstPoint, int lastPoint, BitArray pointsTracker, double tolerance)
		{
			if (points == null)
				throw new ArgumentNullException(nameof(points));

			// A closed ring that repeats its first point at the end has that copy trimmed off, so
			// the chord runs between distinct points.
			while (lastPoint > 0 && points[firstPoint].Equals(points[lastPoint]))
				lastPoint--;

			// Four points or fewer are returned as they are. A gap of 3 means four points
			// inclusive.
			if (lastPoint - firstPoint < 3)
			{
				// Not enough points to bother with
				var dest = new EarthPosition[lastPoint - firstPoint + 1];
				for (int i = 0; i < dest.Length; i++)
					dest[i] = points[firstPoint + i];

				return dest;
			}

			if (pointsTracker == null)
				pointsTracker = new BitArray(points.Count);
			else
			{
				if (pointsTracker.Length < points.Count)
					throw new ArgumentException("Insufficient capacity in points tracker", nameof(pointsTracker));

				// A caller-supplied tracker is cleared before use, so it can be reused between
				// calls.
				pointsTracker.SetAll(false);
			}

			pointsTracker.Set(firstPoint, true);
			pointsTracker.Set(lastPoint, true);

			int pointsKept = 2;

			DouglasPeuckerReduction(points, firstPoint, lastPoint, tolerance, pointsTracker, ref pointsKept);

			// pointsKept counts the marks set within firstPoint..lastPoint, which matches the
			// number of set bits the copy loop below finds.
			var output = new EarthPosition[pointsKept];
			int currentPointIndex = 0;
			for (int j = firstPoint; j <= lastPoint; j++)
			{
				if (pointsTracker[j])
					output[currentPointIndex++] = points[j];
			}

			return output;
		}

		/// <summary>
		/// Private function to recursively reduce the complexity (number of points) of this path removing points that aren't strictly needed for smooth rendering
		/// </summary>
		/// <param name="points">The points to reduce.</param>
		/// <param name="firstPoint">The index of the first point in the range to reduce.</param>
		/// <param name="lastPoint">The index of the last point in the range to reduce.</param>
		/// <param name="tolerance">Points less than this distance from the chord are removed.</param>
		/// <param name="pointIndicesToKeep">An array of bool values pertaining to specific and correspondent point indices.</param>
		/// <param name="keptPointsCounter">The amount of points that are considered to be indispensable.</param>
		static void DouglasPeuckerReduction(IReadOnlyList<EarthPosition> points, int firstPoint, int lastPoint, double tolerance, BitArray pointIndicesToKeep, ref int keptPointsCounter)
		{
			double maxDistance = 0;
			int indexFarthest = 0;

			for (int index = firstPoint; index < lastPoint; index++)
			{
				double distance = Math.Abs(
					GreatCircle.CalculateCrossTrackError(points[firstPoint], points[lastPoint], points[index]));

				if (distance > maxDistance)
				{
					maxDistance = distance;
					indexFarthest = index;
				}
			}

			// indexFarthest stays 0 when no point lies off the chord. A range that starts at index
			// 0 therefore cannot keep its farthest point, because that check treats 0 as "nothing
			// found".
			if (maxDistance > tolerance && indexFarthest != 0)
			{
				//this point doesn't pass the tolerance test so should be kept
				pointIndicesToKeep.Set(indexFarthest, true);
				keptPointsCounter++;

				DouglasPeuckerReduction(points, firstPoint, indexFarthest, tolerance, pointIndicesToKeep, ref keptPointsCounter);
				DouglasPeuckerReduction(points, indexFarthest, lastPoint, tolerance, pointIndicesToKeep, ref keptPointsCounter);
			}
		}

		public static EarthPosition[] ReduceLineComplexity(EarthPosition[] points, double tolerance)
		{
			return ReduceLineComplexity(points, 0, points.Length - 1, null, tolerance);
		}

		/// <summary>
		/// Tests the given position to see if it is inside the polygon.
		/// </summary>
		/// <param name="points">The polygon.</param>
		/// <param name="position">The position to test for.</param>
		/// <returns></returns>
		public static bool PointInPolygon(IReadOnlyList<EarthPosition> points, EarthPosition position)
		{
			bool inside = false;

			for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
			{
				// Even-odd ray casting on raw degrees. The parity flips each time an edge crosses
				// the horizontal line through the position, to the right of it. Latitude is y and
				// longitude is x.
				if (((points[i].LatitudeInDegrees > position.LatitudeInDegrees) != (points[j].LatitudeInDegrees > position.LatitudeInDegrees))
					&&
					(position.LongitudeInDegrees < (points[j].LongitudeInDegrees - points[i].LongitudeInDegrees) * (position.LatitudeInDegrees - points[i].LatitudeInDegrees) / (points[j].LatitudeInDegrees - points[i].LatitudeInDegrees) + points[i].LongitudeInDegrees)
				)
					inside = !inside;
			}

			return inside;
		}

		public static EarthPosition FindPolygonLineIntersection(
			IReadOnlyList<EarthPosition> polygon,
			CourseBase course)
		{
			// Samples the course at 0.1 points per mile, one point every 10 miles, and treats it
			// as a polyline of straight segments.
			EarthPosition[] lineSegmentPoints = course.GetPositions(.1);

			EarthPosition intersection = EarthPosition.Unknown;
			double closestDistance = double.MaxValue;
			for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
			{
				for (int k = 0; k < lineSegmentPoints.Length - 1; k++)
				{
					EarthPosition lineIntersection;
					if (DoLinesIntersect(polygon[i], polygon[j], lineSegmentPoints[k], lineSegmentPoints[k + 1], out lineIntersection))
					{
						// Of all the hits, keeps the one nearest the course start, so the result
						// is the first entry point along the course. Unknown if none.
						double distance = GreatCircle.CalculateDistance(course.Start, lineIntersection);
						if (distance < closestDistance)
						{
							closestDistance = distance;
							intersection = lineIntersection;
						}
					}
				}
			}

			return intersection;
		}

		// Test if two geometries intersect. This is imperfect - it springs false negatives in some cases, e.g.
		// not in the case where the geometry strictly engulfs a hole (nor a case where a hole straddles an area).
		public static bool DoGeometriesIntersect(AreaGeometry geometry1, AreaGeometry geometry2)
		{
			SphereRegion c1ClippingRegion = geometry1.ClippingRegion;

			// Early return based on the clipping region.
			if (!c1ClippingRegion.IntersectsWith(geometry2.ClippingRegion))
				return false;

			// Cache the positions, because GetPoints() allocates but GetPointsUnfiltered() doesn't.
			EarthPosition[] points1 = MultiplePointsGeometry.GetPointsAdjustedForDateline(
				geometry1.GetPointsUnfiltered(), geometry1.CrossesDateline);

			EarthPosition[] points2 = MultiplePointsGeometry.GetPointsAdjustedForDateline(
				geometry2.GetPointsUnfiltered(), geometry2.CrossesDateline);

			// First check containment.
			foreach (EarthPosition pos2 in points2)
			{
				if (geometry1.ContainsPosition(pos2))
					return true;
			}

			foreach (EarthPosition pos1 in points1)
			{
				if (geometry2.ContainsPosition(pos1))
					return true;
			}

			// Then check lines intersections.
			for (int i1 = 0, j1 = points1.Length - 1; i1 < points1.Length; j1 = i1++)
			{
				EarthPosition segment1Start = points1[i1];
				EarthPosition segment1End = points1[j1];

				for (int i2 = 0, j2 = points2.Length - 1; i2 < points2.Length; j2 = i2++)
				{
					EarthPosition segment2Start = points2[i2];
					EarthPosition segment2End = points2[j2];

					if (DoLinesIntersect(segment1Start, segment1End, segment2Start, segment2End, out _))
						return true;
				}
			}

			return false;
		}

		// If we have the two line segments
		//  ab and cd
		// OUR GOAL: To determine whether there is an intersection between them, and optionally where the intersection is
		// Here are the formulas for this:
		// intersection = a+r(b-a)
		// intersection = c+s(d-c)
		// 0≤r≤1 and 0≤s≤1:
		// (do not intersect)
		// r<0 or r>1 or s<0 or s>1
		//
		//	where:
		//	r = ((ay-cy)(dx-cx)-(ax-cx)(dy-cy)) / ((bx-ax)(dy-cy)-(by-ay)(dx-cx))
		//	s = ((ay-cy)(bx-ax)-(ax-cx)(by-ay)) / ((bx-ax)(dy-cy)-(by-ay)(dx-cx))
		public static bool DoLinesIntersect(EarthPosition line1start, EarthPosition line1finish, EarthPosition line2start, EarthPosition line2finish, out EarthPosition intersection)
		{
			intersection = EarthPosition.Unknown;

			double ax = line1start.LongitudeInDegrees;
			double bx = line1finish.LongitudeInDegrees;
			double cx = line2start.LongitudeInDegrees;
			double dx = line2finish.LongitudeInDegrees;

			double ay = line1start.LatitudeInDegrees;
			double by = line1finish.LatitudeInDegrees;
			double cy = line2start.LatitudeInDegrees;
			double dy = line2finish.LatitudeInDegrees;

			// t is zero for parallel or collinear segments, which are reported as not
			// intersecting, even when they overlap.
			double t = (dy - cy) * (bx - ax) - (dx - cx) * (by - ay);
			if (t == 0)
				return false;

			double r = ((ay - cy) * (bx - ax) - (ax - cx) * (by - ay)) / t;
			if (r < 0 || r > 1)
				return false;

			double s = ((ay - cy) * (dx - cx) - (ax - cx) * (dy - cy)) / t;
			if (s < 0 || s > 1)
				return false;

			// The intersection point is built by interpolating along segment 1, line1start to
			// line1finish, using s.
			double intersectionX = ax + s * (bx - ax);
			double intersectionY = ay + s * (by - ay);
			intersection = new EarthPosition(intersectionX, intersectionY);
			return true;
		}

		/// <summary>
		/// Estimates the number of points that would be calculated for a circle. This can be used for performance checks before raising the TooManyBoatsException
		/// </summary>
		/// <param name="radiusNm"></param>
		/// <returns></returns>
		public static int GetCirclePointCount(double radiusNm)
		{
			// Small circles get a fixed 36 points and large ones are capped at 250. In between
			// there is about one point per mile of circumference, or 0.8 mile spacing under 10 nm.
			// For example, radius 20 gives ceil(2π·20) = 126.
			if (radiusNm < 5)
				return 36;

			if (radiusNm >= 40)
				return 250;

			double distanceBetweenPoints = 1;
			if (radiusNm < 10)
				distanceBetweenPoints *= 0.8;

			return (int)Math.Ceiling((Math.PI * 2 * radiusNm) / (distanceBetweenPoints));
		}

		public static bool ArePolygonsIdentical(IReadOnlyList<EarthPosition> positions, IReadOnlyList<EarthPosition> positions2)
		{
			if (positions.Count != positions2.Count)
				return false;

			for (int i = 0; i < positions.Count; i++)
			{
				if (positions[i] != positions2[i])
					return false;
			}

			return true;
		}

		public static bool PolygonInPolygon(IReadOnlyList<EarthPosition> outerPolygon, IReadOnlyList<EarthPosition> innerPolygon)
		{
			var sr1 = new SphereRegion(outerPolygon);
			var sr2 = new SphereRegion(innerPolygon);

			if (!sr1.Contains(sr2))
				return false;

			foreach (EarthPosition position in innerPolygon)
			{
				if (!PointInPolygon(outerPolygon, position))
					return false;
			}

			// Any outer vertex that falls inside the inner polygon rules out containment, even if
			// every inner vertex is inside the outer one.
			foreach (EarthPosition position in outerPolygon)
			{
				if (PointInPolygon(innerPolygon, position))
					return false;
			}

			return true;
		}

		public static double AreaOfPolygonInMiles(this IReadOnlyList<EarthPosition> polygon)
		{
			double latitude = polygon[0].LatitudeInRadians;

			double area = AreaOfPolygon(polygon);

			// The degree-squared area is scaled by the cosine of the first point's latitude to
			// allow for meridians converging. The constant 4767 converts square degrees to area
			// units.
			return area * Math.Cos(latitude) * 4767;
		}

		public static double AreaOfPolygon(IReadOnlyList<EarthPosition> polygon)
		{
			// Earth is not flat so this is subtly wrong

			if (polygon.Count < 3)
				throw new ArgumentException(nameof(polygon));

			// Shoelace formula: the wrap-around term from the last point to the first comes first,
			// and the absolute value makes the winding order irrelevant.
			double sum = GetDeterminant(polygon[polygon.Count - 1].LongitudeInDegrees, polygon[polygon.Count - 1].LatitudeInDegrees, polygon[0].LongitudeInDegrees, polygon[0].LatitudeInDegrees);

			for (int i = 1; i < polygon.Count; i++)
				sum += GetDeterminant(polygon[i - 1].LongitudeInDegrees, polygon[i - 1].LatitudeInDegrees, polygon[i].LongitudeInDegrees, polygon[i].LatitudeInDegrees);

			return Math.Abs(sum / 2);
		}

		private static double GetDeterminant(double x1, double y1, double x2, double y2)
		{
			return ((x1 * y2) - (x2 * y1));
		}

		public static PolygonDirection GetPolygonDirection(this IReadOnlyList<EarthPosition> polygon)
		{
			float sum = 0;

			for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
			{
				// LongitudeInDegrees must convert implicitly to float here, so the sum loses
				// precision compared with double.
				float val = (polygon[i].LongitudeInDegrees - polygon[j].LongitudeInDegrees) *
							   (polygon[i].LatitudeInDegrees + polygon[j].LatitudeInDegrees);

				sum += val;
			}

			return sum > 0 ? PolygonDirection.Clockwise : PolygonDirection.Anticlockwise;
		}

		public static int GetNextPositionIndex(IReadOnlyList<EarthPosition> polygon, int startIndex)
		{
			// This is to ignore reduplications
			int index = startIndex;
			do
			{
				index++;
				if (index == polygon.Count)
					index = 0;

				// Throws when every point equals the start point, because otherwise the loop would
				// never end.
				if (index == startIndex)
					throw new InvalidOperationException();
			} while (polygon[index] == polygon[startIndex]);

			return index;
		}

		public static int GetPreviousPositionIndex(IReadOnlyList<EarthPosition> polygon, int startIndex)
		{
			// This is to ignore reduplications
			int index = startIndex;
			do
			{
				index--;
				if (index == -1)
					index = polygon.Count - 1;

				if (index == startIndex)
					throw new InvalidOperationException();
			} while (polygon[index] == polygon[startIndex]);

			return index;
		}

		public static EarthPosition[] EnsureSmallestLineDistance(IReadOnlyList<EarthPosition> input, double smallestDistance)
		{
			var result = new List<EarthPosition>(input.Count);
			EarthPosition previous = input[0];
			result.Add(previous);

			for (int i = 1; i < input.Count; i++)
			{
				double d = GreatCircle.CalculateDistance(previous, input[i]);
				if (d > smallestDistance)
				{
					double course = GreatCircle.CalculateHeading(previous, input[i]);

					// Fills in points every smallestDistance from previous.
					// For d = 3.5 and smallestDistance = 1, points are added at 1, 2 and 3.
					for (double r = smallestDistance; r < d; r += smallestDistance)
						result.Add(GreatCircle.CalculatePosition(previous, course, r));
				}

				previous = input[i];
				result.Add(previous);
			}

			return result.ToArray();
		}

		public static bool CrossesDateline(double longitudeDegrees1, double longitudeDegrees2)
		{
			// Two longitudes more than 180 degrees apart, with one of them beyond ±90, are taken
			// as a segment that crosses the dateline.
			if (longitudeDegrees2 < -90 && longitudeDegrees1 > longitudeDegrees2 + 180)
				return true;

			if (longitudeDegrees1 < -90 && longitudeDegrees2 > longitudeDegrees1 + 180)
				return true;

			if (longitudeDegrees2 > 90 && longitudeDegrees1 < longitudeDegrees2 - 180)
				return true;

			if (longitudeDegrees1 > 90 && longitudeDegrees2 < longitudeDegrees1 - 180)
				return true;

			return false;
		}

		public static double MeasureLineLength(IReadOnlyList<EarthPosition> points)
		{
			double distance = 0;
			for (int i = 1; i < points.Count; i++)
				distance += GreatCircle.CalculateDistance(points[i - 1], points[i]);

			return distance;
		}

		// Precise with respect to the geometry, not just its bounds.
		public static double DistanceFromGeometry(AreaGeometry geometry, EarthPosition position)
		{
			if (geometry.ContainsPosition(position))
				return 0;

			EarthPosition[] points = geometry.GetPointsUnfiltered();
			double distance = double.MaxValue;
			foreach (EarthPosition p in points)
			{
				double d = GreatCircle.CalculateDistance(p, position);
				if (d < distance)
					distance = d;
			}

			// Distance to each edge can be shorter than distance to the nearest vertex. A NaN
			// result from the segment calculation is ignored, and the vertex distance stands.
			foreach (PolygonEdge edge in GetEdges(geometry))
			{
				double xTrack = Math.Abs(
					GreatCircle.CalculateCrossTrackErrorFromSegment(edge.Position1, edge.Position2, position, out _));

				if (!Double.IsNaN(xTrack) && xTrack < distance)
					distance = xTrack;
			}

			return distance;
		}
	}
}
