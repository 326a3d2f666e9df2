namespace Garvelix.Mapping {
	public static class BearingUtilities {
		/// <summary>
		/// Works out which category a direction falls into (ahead, left, right, behind).
		/// </summary>
		/// <param name="bearing">The direction to categorise.</param>
		/// <returns>The direction category.</returns>
		public static DirectionCategory CategoriseDirection(double bearing) {
			// normalise bearing into the range [0, 360)
			bearing = Normalize(bearing);

			// bearings are now in the range [0, 360)
			// convert to the range (-180, 180]
			if (bearing > 180) bearing -= 360;

			// finally working out which sector it falls into
			if (bearing > -45 && bearing < 45) return DirectionCategory.Ahead;
			// Left and Right sectors run from 45 to 105 degrees either side, so anything 105
			// degrees or more off the nose counts as Behind.
			if (bearing > -105 && bearing <= -45) return DirectionCategory.Left;
			if (bearing >= 45 && bearing < 105) return DirectionCategory.Right;
			// Exactly 180 lands here, since the (-180, 180] range maps 180 to +180 and no earlier
			// test catches it.
			return DirectionCategory.Behind;
		}

		/// <summary>
		/// Converts a bearing in degrees into the corresponding compass point description.
		/// e.g. 500 returns "N"
		/// </summary>
		/// <param name="bearingFrom">Bearing.  Range unrestricted.</param>
		/// <returns>Corresponding compass point</returns>
		public static string GetCompassPoint(double bearingFrom) {
			// Uses the short form, e.g. 100 gives "E".
			return GetCompassPoint(bearingFrom, false);
        }

		/// <summary>
		/// Converts a bearing in degrees into the corresponding compass point description.
		/// e.g. 500 returns "N"
		/// </summary>
		/// <param name="bearingFrom">Bearing.  Range unrestricted.</param>
		/// <param name="verbose">If true, returns a longer string e.g. South East rather than SE.</param>
		/// <returns>Corresponding compass point</returns>
		public static string GetCompassPoint(double bearingFrom, bool verbose) {
			string text;
			// Normalising first lets the sector tests below use plain ranges; e.g. 500 becomes 140
			// and gives "SE".
			bearingFrom = Normalize(bearingFrom);
			// North is the only sector that wraps through 0, so it needs an or rather than a
			// range.
			if (bearingFrom >= 337.5 || bearingFrom < 22.5) {
				text = verbose ? "North" : "N";
			} else if (bearingFrom >= 22.5 && bearingFrom < 67.5) {
				text = verbose ? "North East" : "NE";
			} else if (bearingFrom >= 67.5 && bearingFrom < 112.5) {
				text = verbose ? "East" : "E";
			} else if (bearingFrom >= 112.5 && bearingFrom < 157.5) {
				text = verbose ? "South East" : "SE";
			} else if (bearingFrom >= 157.5 && bearingFrom < 202.5) {
				text = verbose ? "South" : "S";
			} else if (bearingFrom >= 202.5 && bearingFrom < 247.5) {
				text = verbose ? "South West" : "SW";
			} else if (bearingFrom >= 247.5 && bearingFrom < 292.5) {
				text = verbose ? "West" : "W";
			} else {
				text = verbose ? "North West" : "NW";
			}
			return text;
		}

		/// <summary>
		/// Returns whether two angles are within a certain angle of each other.
		/// </summary>
		/// <param name="angle1">The first angle.</param>
		/// <param name="angle2">The second angle.</param>
		/// <param name="tolerance">The tolerance.</param>
		/// <returns>Whether the two angles are within <paramref name="tolerance"/> of each other.</returns>
		public static bool AreAnglesClose(double angle1, double angle2, double tolerance) {
			// The difference is signed, so its absolute value is compared; a negative tolerance
			// never matches.
			return System.Math.Abs(GetDifference(angle1, angle2)) <= tolerance;
		}

		/// <summary>
		/// Returns the difference between bearing1 and bearing2 in the range [-180, 180].
		/// </summary>
		/// <param name="bearing1">The first bearing.</param>
		/// <param name="bearing2">The second bearing.</param>
		/// <returns>The difference between the specified bearings.</returns>
		public static double GetDifference(double bearing1, double bearing2) {
			bearing1 = Normalize(bearing1);
			bearing2 = Normalize(bearing2);

			// take the difference between the two, bearings and clamp to the correct range
			if (bearing2 > bearing1 + 180) {
				// Picks the short way round; e.g. bearing1 10, bearing2 350 gives 350 - 370 = -20.
				return bearing2 - (bearing1 + 360);
			} else if (bearing2 < bearing1 - 180) {
				// E.g. bearing1 350, bearing2 10 gives 10 + 360 - 350 = 20.
				return bearing2 + 360 - bearing1;
			} else {
				return bearing2 - bearing1;
			}
		}

		/// <summary>
		/// Returns whether the given bearing is to the left of the test bearing (assuming looking along test bearing).
		/// </summary>
		public static bool IsToTheLeftOf(double bearing, double testBearing) {
			// A negative difference means bearing lies anticlockwise of testBearing.
			return GetDifference(testBearing, bearing) < 0.0;
		}

		/// <summary>
		/// Normalizes the given heading into the range [-180, 180).
		/// </summary>
		/// <param name="bearing">The bearing.</param>
		/// <returns>The normalized bearing.</returns>
		public static double Normalize180(double bearing) {
			// The C# % keeps the sign of the dividend, so the result is still in (-360, 360) and
			// needs the two corrections below.
			bearing = bearing % 360;
			if (bearing < -180) bearing += 360;
			// E.g. 190 becomes -170, and 180 itself becomes -180, keeping the upper bound open.
			if (bearing >= 180) bearing -= 360;

			return bearing;
		}

		/// <summary>
		/// Normalizes the given heading into the range [0, 360).
		/// </summary>
		/// <param name="bearing">The bearing.</param>
		/// <returns>The normalized bearing.</returns>
		public static double Normalize(double bearing) {
			double result = bearing % 360;
			// E.g. -30 % 360 is -30, which becomes 330.
			if (result < 0) result += 360;
			return result;
		}

		/// <summary>
		/// Returns whether the arc starting with the given start longitude and extending specified amount (in degrees) east contains the specified arc.
		/// </summary>
		/// <param name="thisLongitudeStart">Degrees longitude this arc starts at.</param>
		/// <param name="thisLongitudeSpan">Degrees span this arc extends.</param>
		/// <param name="thatLongitudeStart">Degrees longitude other arc starts at.</param>
		/// <param name="thatLongitudeSpan">Degrees span other arc extends.</param>
		/// <returns>Whether this arc contains the other arc.</returns>
		public static bool ArcContainsArc(double thisLongitudeStart, double thisLongitudeSpan, double thatLongitudeStart, double thatLongitudeSpan) {
			// A span of 360 or more covers every longitude, so any other arc is inside.
			if (thisLongitudeSpan >= 360) {
				return true;  // this arc spans the entire planet!
			} else if (thatLongitudeSpan > thisLongitudeSpan) {
				return false;  // clearly cannot be completely inside!
			}

			// how far does this arc's start extend from that arc's start?
			double differenceEastwards = GetDifference(thisLongitudeStart, thatLongitudeStart);
			if (differenceEastwards >= 0) {
				// E.g. this arc 0 with span 90, that arc 30 with span 40: 30 + 40 <= 90, so it is
				// contained.
				return (differenceEastwards + thatLongitudeSpan <= thisLongitudeSpan);
			} else {
				// A negative difference can still be inside only when this arc is wide enough to
				// wrap round behind its own start.
				return (thisLongitudeSpan >= 180) && (thisLongitudeSpan - 360 > differenceEastwards + thatLongitudeSpan);
			}
		}

		/// <summary>
		/// Returns whether the arc starting with the given start longitude and extending specified amount (in degrees) east intersects the specified arc at all.
		/// </summary>
		/// <param name="thisLongitudeStart">Degrees longitude this arc starts at.</param>
		/// <param name="thisLongitudeSpan">Degrees span this arc extends.</param>
		/// <param name="thatLongitudeStart">Degrees longitude other arc starts at.</param>
		/// <param name="thatLongitudeSpan">Degrees span other arc extends.</param>
		/// <returns>Whether this arc intersects the other arc.</returns>
		public static bool ArcIntersectsArc(double thisLongitudeStart, double thisLongitudeSpan, double thatLongitudeStart, double thatLongitudeSpan) {
			// A full-circle arc overlaps everything.
			if (thisLongitudeSpan >= 360 || thatLongitudeSpan >= 360) return true;

			// next bit gets complicated due to circular dependancy...
			// shift both starts into the standard -180 to 180 range
			thisLongitudeStart = Normalize180(thisLongitudeStart);
			// Both starts must share one range, or the ordering test below is meaningless.
			thatLongitudeStart = Normalize180(thatLongitudeStart);

			// check if either start angle is within the other region
			if (thatLongitudeStart >= thisLongitudeStart) {
				// That arc starts inside this one.
				if (thatLongitudeStart < thisLongitudeStart + thisLongitudeSpan) return true;
				// That arc runs past 180 and wraps, so its wrapped end may reach this arc's start.
				if (thatLongitudeStart + thatLongitudeSpan > 180 && Normalize180(thatLongitudeStart + thatLongitudeSpan) > thisLongitudeStart) return true;
			} else {
				if (thisLongitudeStart < thatLongitudeStart + thatLongitudeSpan) return true;
				// Same two tests as above, with the roles swapped because this arc starts later.
				if (thisLongitudeStart + thisLongitudeSpan > 180 && Normalize180(thisLongitudeStart + thisLongitudeSpan) > thatLongitudeStart) return true;
			}
			return false;
		}

		/// <summary>
		/// Returns whether the specified angle is contained in the arc starting with the given start degrees east of 0 extending specified length east.
		/// </summary>
		/// <param name="longitudeStart">Degrees longitude start of this arc.</param>
		/// <param name="longitudeSpan">Degrees longitude length this arc extends.</param>
		/// <param name="longitudeInDegrees">Degrees longitude to test.</param>
		/// <returns>Whether the specified angle is contained within the specified arc.</returns>
		public static bool ArcContainsAngle(double longitudeStart, double longitudeSpan, double longitudeInDegrees) {
			// first convert into standard form (-180 to 180).
			longitudeStart = Normalize180(longitudeStart);
			// Both values must be in the same -180 to 180 form before the comparison below.
			longitudeInDegrees = Normalize180(longitudeInDegrees);

			// if the degrees is to the left, add 360 degrees, so it lies within 360 east of the start
			if (longitudeInDegrees < longitudeStart) longitudeInDegrees += 360;

			// The start is inclusive and the end exclusive; e.g. start 170 with span 20 contains
			// -175 after that value becomes 185.
			return longitudeInDegrees >= longitudeStart && longitudeInDegrees < longitudeStart + longitudeSpan;
		}
	}
}
