using System;
using System.Collections.Generic;

namespace Garvelix.Mapping {
	/// <summary>
	/// A latitude/longitude box on the earth: a longitude arc running east from LongitudeStart for
	/// LongitudeSpan degrees (so it may run across the dateline), between FurthestSouth and
	/// FurthestNorth. The default value is the empty region.
	/// </summary>
	public struct SphereRegion {
		/// <summary>
		/// The empty region, the same value as default(SphereRegion).
		/// </summary>
		public static readonly SphereRegion Empty = new SphereRegion();

		private double longitudeStart;
		private double longitudeSpan;
		private double furthestNorth;
		private double furthestSouth;
		/// <summary>
		/// False for default(SphereRegion); set by every constructor and setter.
		/// </summary>
		private bool hasValue;

		/// <summary>
		/// Creates the region holding a single position.
		/// </summary>
		/// <param name="position">The position.</param>
		public SphereRegion(EarthPosition position) {
			longitudeStart = BearingUtilities.Normalize180(position.LongitudeInDegrees);
			longitudeSpan = 0;
			furthestNorth = position.LatitudeInDegrees;
			furthestSouth = position.LatitudeInDegrees;
			hasValue = true;
		}

		/// <summary>
		/// Creates the smallest region holding all the given positions. The longitude arc is the
		/// whole circle less the widest gap between the positions' longitudes, so points either
		/// side of the dateline give a region that runs across it. No positions give Empty.
		/// </summary>
		/// <param name="positions">The positions.</param>
		public SphereRegion(IEnumerable<EarthPosition> positions) {
			this = Empty;
			var longitudes = new List<double>();
			foreach (EarthPosition position in positions) {
				if (!hasValue) {
					furthestNorth = furthestSouth = position.LatitudeInDegrees;
					hasValue = true;
				} else {
					furthestNorth = Math.Max(furthestNorth, position.LatitudeInDegrees);
					furthestSouth = Math.Min(furthestSouth, position.LatitudeInDegrees);
				}
				longitudes.Add(BearingUtilities.Normalize180(position.LongitudeInDegrees));
			}
			if (!hasValue) return;

			longitudes.Sort();
			// The gap from the last longitude round to the first one, across the dateline.
			double widestGap = longitudes[0] + 360 - longitudes[longitudes.Count - 1];
			int gapEnd = 0;
			for (int i = 1; i < longitudes.Count; i++) {
				double gap = longitudes[i] - longitudes[i - 1];
				if (gap > widestGap) {
					widestGap = gap;
					gapEnd = i;
				}
			}
			longitudeStart = longitudes[gapEnd];
			longitudeSpan = 360 - widestGap;
		}

		/// <summary>
		/// Creates a region enclosing a circle of the given radius round a centre. A circle that
		/// reaches a pole covers every longitude up to that pole.
		/// </summary>
		/// <param name="centre">The centre of the circle.</param>
		/// <param name="radiusNm">The radius in nautical miles.</param>
		public SphereRegion(EarthPosition centre, double radiusNm) {
			double angularRadius = radiusNm / EarthPosition.EARTHRADIUS;
			double latitudeRadius = angularRadius * EarthPosition.RADTODEG;
			furthestNorth = centre.LatitudeInDegrees + latitudeRadius;
			furthestSouth = centre.LatitudeInDegrees - latitudeRadius;
			hasValue = true;

			double sinLongitudeRadius = Math.Sin(angularRadius) / Math.Cos(centre.LatitudeInRadians);
			if (furthestNorth >= 90 || furthestSouth <= -90 || angularRadius >= Math.PI / 2 || sinLongitudeRadius >= 1) {
				// clamp at the pole and take the whole circle of longitude
				furthestNorth = Math.Min(furthestNorth, 90);
				furthestSouth = Math.Max(furthestSouth, -90);
				longitudeStart = -180;
				longitudeSpan = 360;
			} else {
				// the widest longitude of a small circle, where its meridians touch it
				double longitudeRadius = Math.Asin(sinLongitudeRadius) * EarthPosition.RADTODEG;
				longitudeStart = BearingUtilities.Normalize180(centre.LongitudeInDegrees - longitudeRadius);
				longitudeSpan = longitudeRadius * 2;
			}
		}

		/// <summary>
		/// Returns whether this is the empty region.
		/// </summary>
		public bool IsEmpty {
			get { return !hasValue; }
		}

		/// <summary>
		/// The western edge of the region, in degrees.
		/// </summary>
		public double LongitudeStart {
			get { return longitudeStart; }
			set { longitudeStart = value; hasValue = true; }
		}

		/// <summary>
		/// How many degrees the region extends east of LongitudeStart; 360 covers every longitude.
		/// </summary>
		public double LongitudeSpan {
			get { return longitudeSpan; }
			set { longitudeSpan = value; hasValue = true; }
		}

		/// <summary>
		/// The northern edge of the region, in degrees.
		/// </summary>
		public double FurthestNorth {
			get { return furthestNorth; }
			set { furthestNorth = value; hasValue = true; }
		}

		/// <summary>
		/// The southern edge of the region, in degrees.
		/// </summary>
		public double FurthestSouth {
			get { return furthestSouth; }
			set { furthestSouth = value; hasValue = true; }
		}

		/// <summary>
		/// Returns whether the region runs east across the 180 degree meridian.
		/// </summary>
		public bool CrossesDateline {
			get { return hasValue && BearingUtilities.Normalize180(longitudeStart) + longitudeSpan > 180; }
		}

		/// <summary>
		/// The middle of the region.
		/// </summary>
		public EarthPosition Centre {
			get { return new EarthPosition(BearingUtilities.Normalize180(longitudeStart + longitudeSpan / 2), (furthestNorth + furthestSouth) / 2); }
		}

		/// <summary>
		/// Returns the east-west width of the region in nautical miles, measured at its middle
		/// latitude.
		/// </summary>
		public double GetApproximateWidth() {
			double latitude = (furthestNorth + furthestSouth) / 2 * EarthPosition.DEGTORAD;
			return longitudeSpan * EarthPosition.DEGTORAD * EarthPosition.EARTHRADIUS * Math.Cos(latitude);
		}

		/// <summary>
		/// Widens the region the least amount, east or west, so that it holds the given position.
		/// An empty region becomes the region of that one position.
		/// </summary>
		/// <param name="position">The position to include.</param>
		public void AddRangePoint(EarthPosition position) {
			if (!hasValue) {
				this = new SphereRegion(position);
				return;
			}

			furthestNorth = Math.Max(furthestNorth, position.LatitudeInDegrees);
			furthestSouth = Math.Min(furthestSouth, position.LatitudeInDegrees);

			if (longitudeSpan >= 360 || ContainsLongitude(position.LongitudeInDegrees)) return;

			// degrees the region must grow to the east, or to the west, to reach the position
			double east = BearingUtilities.Normalize(position.LongitudeInDegrees - (longitudeStart + longitudeSpan));
			double west = BearingUtilities.Normalize(longitudeStart - position.LongitudeInDegrees);
			if (east <= west) {
				longitudeSpan += east;
			} else {
				longitudeStart = BearingUtilities.Normalize180(longitudeStart - west);
				longitudeSpan += west;
			}
		}

		/// <summary>
		/// Returns whether the given position lies in this region; the edges count as inside.
		/// </summary>
		/// <param name="position">The position to test.</param>
		public bool Contains(EarthPosition position) {
			if (!hasValue) return false;
			if (position.LatitudeInDegrees > furthestNorth || position.LatitudeInDegrees < furthestSouth) return false;
			return ContainsLongitude(position.LongitudeInDegrees);
		}

		/// <summary>
		/// Returns whether the other region lies wholly in this one. An empty region lies in any
		/// region; nothing else lies in an empty one.
		/// </summary>
		/// <param name="other">The region to test.</param>
		public bool Contains(SphereRegion other) {
			if (!other.hasValue) return true;
			if (!hasValue) return false;
			if (other.furthestNorth > furthestNorth || other.furthestSouth < furthestSouth) return false;
			return BearingUtilities.ArcContainsArc(longitudeStart, longitudeSpan, other.longitudeStart, other.longitudeSpan);
		}

		/// <summary>
		/// Returns whether any part of the other region overlaps this one. Empty regions overlap
		/// nothing.
		/// </summary>
		/// <param name="other">The region to test.</param>
		public bool IntersectsWith(SphereRegion other) {
			if (!hasValue || !other.hasValue) return false;
			if (other.furthestSouth > furthestNorth || other.furthestNorth < furthestSouth) return false;
			// A region of zero span (one meridian) is tested as an angle, which the arc test misses.
			if (other.longitudeSpan == 0) return ContainsLongitude(other.longitudeStart);
			if (longitudeSpan == 0) return other.ContainsLongitude(longitudeStart);
			return BearingUtilities.ArcIntersectsArc(longitudeStart, longitudeSpan, other.longitudeStart, other.longitudeSpan);
		}

		/// <summary>
		/// The arc test with its eastern end included, so a region built from points holds them all.
		/// </summary>
		private bool ContainsLongitude(double longitude) {
			return BearingUtilities.ArcContainsAngle(longitudeStart, longitudeSpan, longitude)
				|| BearingUtilities.Normalize180(longitudeStart + longitudeSpan) == BearingUtilities.Normalize180(longitude);
		}
	}
}
