#region using

using System;
using System.Collections.Generic;

#endregion

// ReSharper disable once CheckNamespace
namespace Garvelix.Mapping
{
    /// <summary>
    ///     Represents a unidirectional segment of great circle arc along sphere.
    /// </summary>
    public class GreatCircle : CourseBase
    {
        /// <summary>
        /// NaN marks the value as not yet computed; Distance fills it on first read and reuses it
        /// afterwards.
        /// </summary>
        private double distance = double.NaN;

        /// <summary>
        /// NaN marks the value as not yet computed; Track fills it on first read and reuses it
        /// afterwards.
        /// </summary>
        private double heading = double.NaN;

        /// <summary>
        ///     Initializes a class
        /// </summary>
        public GreatCircle(EarthPosition start, EarthPosition finish)
            : base(start, finish)
        {
        }

        /// <summary>
        ///     Gets a value of final track for the course.
        /// </summary>
        /// <remarks>
        ///     Final track can be different from
        ///     <see cref="CourseBase.Track">initial</see> track for courses other that <see cref="RhumbLine">Rhumb lines</see>.
        /// </remarks>
        public override double FinalTrack
        {
            // Measures the heading from a point one mile short of the finish towards the finish.
            // On a course shorter than one mile that point lies behind the start.
            get
            {
                // Compensate for rounding errors...
                return CalculateHeading(CalculatePosition(Start, Track, Distance - 1), Finish);
            }
        }

        /// <summary>
        ///     Returns textual representation of this course
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return "GC from " + Start + " to " + Finish;
        }

        /// <summary>
        ///     Calculates a signed distance from given course (looking towards the finish) to the specified position. Returns
        ///     Double.NaN if there is no perpendicular falling to the course itself.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="alongTrackDistance">The along track distance.</param>
        /// <returns></returns>
        public override double CalculateCrossTrackError(EarthPosition position, out double alongTrackDistance)
        {
            double retVal;
            // The static helper gives a negative along-track distance when the position lies
            // behind the start, so both checks below catch positions beyond either end.
            retVal = CalculateCrossTrackErrorWithDistance(Start, Finish, position, out alongTrackDistance);
            if (alongTrackDistance < 0 || alongTrackDistance > Distance)
            {
                alongTrackDistance = double.NaN;
                return double.NaN;
            }
            return retVal;
        }

        /// <summary>
        ///     Calculates a heading along the great circle
        /// </summary>
        /// <param name="start">Start of the segment</param>
        /// <param name="finish">End of the segment</param>
        /// <returns>An angle from north east to south east gives the bearing</returns>
        /// <see href="http://www.ga.unsw.edu.au/web/projects/geocodes/conv_bearing.shtml" />
        public static double CalculateHeading(EarthPosition start, EarthPosition finish)
        {
            // Longitudes are negated (west positive) throughout this method, so the sine of the
            // longitude difference in the formula below comes out with the sign that makes east
            // bearings positive.
            double lon1 = -start.LongitudeInRadians;
            double lat1 = start.LatitudeInRadians;
            double lon2 = -finish.LongitudeInRadians;
            double lat2 = finish.LatitudeInRadians;

            // At a pole the cosine of latitude is zero (about 6e-17 in floating point) and the
            // bearing formula has no defined direction, so a fixed answer is returned: due south
            // from the north pole, due north from the south pole.
            if (Math.Cos(lat1) < 1e-12)
            {
                // Polar path
                if (start.LatitudeInRadians > 0)
                {
                    return 180;
                }
                return 0;
            }

            // Atan2 returns values in -pi..pi; mod maps them to 0..2pi before the conversion to
            // degrees, so the result is always in 0..360.
            return mod(Math.Atan2(Math.Sin(lon1 - lon2)*Math.Cos(lat2),
                       Math.Cos(lat1)*Math.Sin(lat2) - Math.Sin(lat1)*Math.Cos(lat2)*Math.Cos(lon1 - lon2)), 2*Math.PI)*
                   (180/Math.PI);
        }

        /// <summary>
        ///     Interpolates a position along the great circle between EarthPoint1 and EarthPoint2.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="finish">The end.</param>
        /// <param name="fraction">The fraction.</param>
        /// <returns></returns>
        /// <remarks>
        ///     A fraction of 0.0 will return start, 1.0 returns finish, 0.5 returns the midpoint.
        /// </remarks>
        public static EarthPosition InterpolateCourse(EarthPosition start, EarthPosition finish, double fraction)
        {
            // Coincident points return the start here; otherwise Sin(distance) below would be zero
            // and every coordinate NaN.
            double distance = CalculateDistance(start, finish);
            if (distance == 0) return start;

            // Dividing by the earth's radius in nautical miles turns miles into the central angle
            // in radians.
            distance /= EarthPosition.EARTHRADIUS;

            // Spherical linear interpolation weights. For a fraction of 0.5 over a 90 degree arc
            // both A and B equal sin(45)/sin(90), about 0.707. Antipodal points also make
            // Sin(distance) zero and give NaN.
            double A = Math.Sin((1 - fraction)*distance)/Math.Sin(distance);
            double B = Math.Sin(fraction*distance)/Math.Sin(distance);

            double x = A*Math.Cos(start.LatitudeInRadians)*Math.Cos(start.LongitudeInRadians) +
                       B*Math.Cos(finish.LatitudeInRadians)*Math.Cos(finish.LongitudeInRadians);
            double y = A*Math.Cos(start.LatitudeInRadians)*Math.Sin(start.LongitudeInRadians) +
                       B*Math.Cos(finish.LatitudeInRadians)*Math.Sin(finish.LongitudeInRadians);
            double z = A*Math.Sin(start.LatitudeInRadians) + B*Math.Sin(finish.LatitudeInRadians);

            // Converts the interpolated Cartesian vector back to latitude and longitude. The
            // vector need not be unit length, because both Atan2 calls only use ratios.
            double latitude = Math.Atan2(z, Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2)));
            double longitude = Math.Atan2(y, x);

            return EarthPosition.FromRadians(longitude, latitude);
        }

        /// <summary>
        ///     Calculates a signed distance from given course (looking towards the finish) to the specified position. Returns
        ///     Double.NaN if there is no perpendicular falling to the course itself.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="finish">The finish.</param>
        /// <param name="position">The position.</param>
        /// <returns></returns>
        /// <remarks>
        ///     The calculation functin is finding the projection of the point onto the great circle that goes from start to
        ///     finish. The projection point and the initial point form another great circle, and the distance is the angle between
        ///     those two circles. The sign of the distance is determined by testing if the direction between great cirlce start
        ///     and its projection is within the difference between direction from start to finish and the direction from start to
        ///     the target.
        /// </remarks>
        public static double CalculateCrossTrackError(EarthPosition start, EarthPosition finish,
            EarthPosition position)
        {
            double controlDistance =
                Math.Pow(Math.Sin((position.LatitudeInRadians - start.LatitudeInRadians)/2), 2) +
                Math.Cos(start.LatitudeInRadians)*Math.Cos(position.LatitudeInRadians)*
                Math.Pow(Math.Sin((position.LongitudeInRadians - start.LongitudeInRadians)/2), 2);
            // Haversine central angle from the start to the position, in radians.
            controlDistance = 2*Math.Atan2(Math.Sqrt(controlDistance), Math.Sqrt(1 - controlDistance));

            double headingDifference;
            // Bearings from a pole are undefined, so the longitude difference stands in for the
            // heading difference. The sign is reversed for the south pole because the meridians
            // fan out in the opposite sense.
            if (start == EarthPosition.NorthPole)
            {
                headingDifference = position.LongitudeInRadians - finish.LongitudeInRadians;
            }
            else if (start == EarthPosition.SouthPole)
            {
                headingDifference = finish.LongitudeInRadians - position.LongitudeInRadians;
            }
            else
            {
                double course = CalculateHeading(start, finish)*(Math.PI/180);
                headingDifference = CalculateHeading(start, position)*(Math.PI/180) - course;
            }

            // Nautical miles, sine-rule
            return Math.Asin(Math.Sin(controlDistance)*Math.Sin(headingDifference))*EarthPosition.EARTHRADIUS;
        }

        /// <summary>
        ///     Calculates a signed distance from given great circle segment to the specified position. Returns Double.NaN
        ///     if there is no perpendicular falling to the segment itself.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="finish">The finish.</param>
        /// <param name="position">Position to test</param>
        /// <returns></returns>
        /// <remarks>
        ///     The calculation functin is finding the projection of the point onto the great circle that goes from start to
        ///     finish. The projection point and the initial point form another great circle, and the distance is the angle between
        ///     those two circles. The sign of the distance is determined by testing if the direction between great cirlce start
        ///     and its projection is within the difference between direction from start to finish and the direction from start to
        ///     the target.
        /// </remarks>
        public static double CalculateCrossTrackErrorFromSegment(EarthPosition start, EarthPosition finish,
            EarthPosition position,
            out double alongTrackDistance)
        {
            // The segment length is recomputed here rather than taken from a cached instance
            // value, because this is a static method.
            double result = CalculateCrossTrackErrorWithDistance(start, finish, position, out alongTrackDistance);
            double distance = CalculateDistance(start, finish);
            if (alongTrackDistance < 0 || alongTrackDistance > distance)
            {
                alongTrackDistance = double.NaN;
                return double.NaN;
            }
            return result;
        }

        /// <summary>
        ///     Calculates a signed distance from given course (looking towards the finish) to the specified position. Returns
        ///     Double.NaN if there is no perpendicular falling to the course itself.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="finish"></param>
        /// <param name="position"></param>
        /// <param name="alongTrackDistance"></param>
        /// <returns></returns>
        public static double CalculateCrossTrackErrorWithDistance(EarthPosition start, EarthPosition finish,
            EarthPosition position,
            out double alongTrackDistance)
        {
            // The negated finish longitude; only the pole branches read it.
            double finishLongitude = -finish.LongitudeInRadians;
            double positionLongitude = -position.LongitudeInRadians;
            double distanceToPosition = CalculateDistance(start, position)/EarthPosition.EARTHRADIUS;

            double headingDifference;
            bool crossTrackWrapped = false;
            if (start == EarthPosition.NorthPole)
            {
                headingDifference = positionLongitude - finishLongitude;
            }
            else if (start == EarthPosition.SouthPole)
            {
                headingDifference = finishLongitude - positionLongitude;
            }
            else
            {
                double course = CalculateHeading(start, finish)*(Math.PI/180);
                headingDifference = CalculateHeading(start, position)*(Math.PI/180) - course;
                headingDifference = mod(headingDifference + Math.PI, 2*Math.PI) - Math.PI;
                // A bearing difference beyond 90 degrees means the position is behind the start.
                // The along-track value from asin is always non-negative, so it is negated below
                // to mark this case.
                crossTrackWrapped = Math.Abs(headingDifference) > Math.PI/2;
            }

            // r is the signed cross-track angle in radians.
            double r = Math.Asin(Math.Sin(distanceToPosition)*Math.Sin(headingDifference));
            // Spherical Pythagoras: cos(d) = cos(r) * cos(along). This form uses sines; rounding
            // can push the square root argument slightly negative and yield NaN.
            alongTrackDistance = Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(distanceToPosition), 2) - Math.Pow(Math.Sin(r), 2))/
                                           Math.Cos(r));
            alongTrackDistance = alongTrackDistance*EarthPosition.EARTHRADIUS;
            if (crossTrackWrapped)
            {
                alongTrackDistance = -alongTrackDistance;
            }

            // Nautical miles, sine-rule
            return r*EarthPosition.EARTHRADIUS;
        }

        /// <summary>
        ///     Calculates a signed distance from given course (looking towards the finish) to the specified position together
        ///     with the unsigned distance along the course.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="finish">The finish.</param>
        /// <param name="position">The position.</param>
        /// <param name="alongTrackDistance">The along track distance.</param>
        /// <returns></returns>
        public static double CalculateCrossTrackError(EarthPosition start, EarthPosition finish,
            EarthPosition position, out double alongTrackDistance)
        {
            // Same as CalculateCrossTrackErrorWithDistance, but the along-track distance keeps the
            // unsigned asin result, so points behind the start are not distinguished.
            double finishLongitude = -finish.LongitudeInRadians;
            double positionLongitude = -position.LongitudeInRadians;
            double distanceToPosition = CalculateDistance(start, position)/EarthPosition.EARTHRADIUS;

            double headingDifference;
            if (start == EarthPosition.NorthPole)
            {
                headingDifference = positionLongitude - finishLongitude;
            }
            else if (start == EarthPosition.SouthPole)
            {
                headingDifference = finishLongitude - positionLongitude;
            }
            else
            {
                double course = CalculateHeading(start, finish)*(Math.PI/180);
                headingDifference = CalculateHeading(start, position)*(Math.PI/180) - course;
            }

            double r = Math.Asin(Math.Sin(distanceToPosition)*Math.Sin(headingDifference));
            alongTrackDistance = Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(distanceToPosition), 2) - Math.Pow(Math.Sin(r), 2))/
                                           Math.Cos(r));
            alongTrackDistance = alongTrackDistance*EarthPosition.EARTHRADIUS;

            // Return in miles
            return r*EarthPosition.EARTHRADIUS;
        }

        /// <summary>
        ///     Calculates a great circle distance between two positions.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="finish">The finish.</param>
        /// <returns></returns>
        public static double CalculateDistance(EarthPosition start, EarthPosition finish)
        {
            double diffLong = finish.LongitudeInRadians - start.LongitudeInRadians;

            double distance = Math.Pow(Math.Sin((finish.LatitudeInRadians - start.LatitudeInRadians)/2), 2) +
                              Math.Cos(start.LatitudeInRadians)*Math.Cos(finish.LatitudeInRadians)*
                              Math.Pow(Math.Sin(diffLong/2), 2);

            // Atan2 of the haversine terms stays well-conditioned for both very small and
            // near-antipodal distances. Rounding can push the haversine value slightly above 1 and
            // make Sqrt(1 - distance) NaN.
            distance = 2*Math.Atan2(Math.Sqrt(distance), Math.Sqrt(1 - distance));

            // Return in miles
            return EarthPosition.EARTHRADIUS*distance;
        }

        /// <summary>
        ///     Calculates a position along this course specified by distance along its initial track.
        /// </summary>
        /// <param name="distance">The distance.</param>
        /// <returns></returns>
        public override EarthPosition GetPositionAtDistance(double distance)
        {
            return CalculatePosition(Start, Track, distance);
        }

        /// <summary>
        ///     Calculates a position along this course specified by angle and distance aong that angle.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="angle">The angle.</param>
        /// <param name="distance">The distance in nm.</param>
        /// <returns></returns>
        public static EarthPosition CalculatePosition(EarthPosition start, double angle, double distance)
        {
            double lat1 = start.LatitudeInRadians;
            double lon1 = start.LongitudeInRadians;

            // Callers pass degrees and nautical miles; both are converted to radians here.
            angle = angle*(Math.PI/180);
            distance /= EarthPosition.EARTHRADIUS;

            double lat2 =
                Math.Asin(Math.Sin(lat1)*Math.Cos(distance) + Math.Cos(lat1)*Math.Sin(distance)*Math.Cos(angle));
            // Negated so that the subtraction below moves east for positive bearings.
            double lon2 = -Math.Atan2(Math.Sin(angle)*Math.Sin(distance)*Math.Cos(lat1),
                Math.Cos(distance) - Math.Sin(lat1)*Math.Sin(lat2));

            // Wraps the longitude into -pi..pi. For example, lon1 + 0.2 rad at lon1 = pi - 0.1
            // gives -pi + 0.1.
            return EarthPosition.FromRadians(mod(lon1 - lon2 + Math.PI, 2*Math.PI) - Math.PI, lat2);
        }

        /// <summary>
        ///     Calulates a midpoint on the great circle between two specified positions.
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static EarthPosition CalculateMidpoint(EarthPosition p1, EarthPosition p2)
        {
            double course = CalculateHeading(p1, p2);
            double distance = CalculateDistance(p1, p2);

            return CalculatePosition(p1, course, distance/2);
        }

        /// <summary>
        ///     Calculates a position along this course specified by fraction of its full arc.
        /// </summary>
        /// <param name="fraction">The fraction of whole course.</param>
        public override EarthPosition GetPositionAtFraction(double fraction)
        {
            return InterpolateCourse(Start, Finish, fraction);
        }

        /// <summary>
        ///     Factory Method for generating new courses: useful for polymorphic classes.
        /// </summary>
        /// <param name="start">The start of a course</param>
        /// <param name="finish">The finish of the course</param>
        /// <returns></returns>
        public override CourseBase CreateNew(EarthPosition start, EarthPosition finish)
        {
            return new GreatCircle(start, finish);
        }

        /// <summary>
        ///     Gets <see cref="GreatCircle">great circle</see> length of this course in miles.
        /// </summary>
        public override double Distance
        {
            get
            {
                if (double.IsNaN(distance))
                {
                    distance = CalculateDistance(Start, Finish);
                }
                return distance;
            }
        }

        /// <summary>
        ///     Gets an initial true track for this course (in degrees).
        /// </summary>
        public override double Track
        {
            get
            {
                if (double.IsNaN(heading))
                {
                    heading = CalculateHeading(Start, Finish);
                }
                return heading;
            }
        }

        /// <summary>
        ///     Enumerates a sequence of intermediate positions between two extremities.
        /// </summary>
        /// <returns>Sequence of all intermediate points in order including both extremities.</returns>
        public static IEnumerable<EarthPosition> EnumerateIntermediatePositions(EarthPosition start,
            EarthPosition finish,
            double pointsPerMile)
        {
            double distance = CalculateDistance(start, finish);
            // At least two points are produced, so both endpoints are always returned even for a
            // zero-length course. For example, 10.2 miles at 1 point per mile gives 11 points.
            int numPoints = Math.Max((int)Math.Ceiling(distance*pointsPerMile), 2);
            for (int i = 0; i < numPoints; i++)
            {
                // The last index divides to exactly 1.0, so the finish itself is produced.
                double fraction = ((double)i)/(numPoints - 1);
                yield return InterpolateCourse(start, finish, fraction);
            }
        }

        /// <summary>
        ///     Tests whether a position is closer to its destination than a threshold.
        /// </summary>
        public static bool FastCloserThan(EarthPosition p1, EarthPosition p2, double thresholdMiles)
        {
            // Optimization: calculate approximate distannce 
            // using simple difference of coordinates

            // A degree of longitude, taken the short way round, is cos(latitude) degrees of arc
            // along the parallel, and the great circle cuts inside the parallel by at most 2/pi
            // (across a pole), so the points are at least this many degrees of arc apart.
            double longitudeArc = Math.Abs(BearingUtilities.Normalize180(p1.LongitudeInDegrees - p2.LongitudeInDegrees)) * 2 / Math.PI *
                Math.Cos(Math.Max(Math.Abs(p1.LatitudeInRadians), Math.Abs(p2.LatitudeInRadians)));
            if (thresholdMiles <= 1)
            {
                // 0.0167 degrees of arc is just over one nautical mile, so a larger latitude
                // difference or longitude arc means the points are more than a mile apart.
                if (longitudeArc > 0.0167 ||
                    Math.Abs(p1.LatitudeInDegrees - p2.LatitudeInDegrees) > 0.0167)
                {
                    return false;
                }
            }
            else if (thresholdMiles < 60)
                // Optimization: calculate approximate distannce 
                // using simple difference of coordinates
            {
                // One degree of arc is 60.1 miles, so a threshold below 60 can be rejected when the
                // latitude difference or the longitude arc is more than a degree.
                if (longitudeArc > 1 ||
                    Math.Abs(p1.LatitudeInDegrees - p2.LatitudeInDegrees) > 1)
                {
                    return false;
                }
            }
            // Exact check, reached when the cheap rejection did not apply.
            double dist = CalculateDistance(p1, p2);
            return dist < thresholdMiles;
        }

        /// <summary>
        /// Floored modulo. Unlike the % operator its result has the sign of x, so mod(-1, 360) is
        /// 359.
        /// </summary>
        private static double mod(double y, double x)
        {
            return y - Math.Floor(y/x)*x;
        }

        /// <summary>
        /// Returns the crossing of two great circles, each given by a point and a bearing in
        /// degrees, or EarthPosition.Unknown when the directions do not meet ahead of both points.
        /// </summary>
        public static EarthPosition CalculateIntersection(EarthPosition location1, double bearing1,
            EarthPosition location2,
            double bearing2)
        {
            double lat1 = location1.LatitudeInRadians,
                lon1 = -location1.LongitudeInRadians;
            double lat2 = location2.LatitudeInRadians,
                lon2 = -location2.LongitudeInRadians;

            bearing1 = BearingUtilities.Normalize(bearing1);
            bearing2 = BearingUtilities.Normalize(bearing2);

            bearing1 = bearing1 * (Math.PI / 180);
            bearing2 = bearing2 * (Math.PI / 180);

            // Angular distance between the two given points, in radians. The Acos terms below
            // divide by Sin(dist), so coincident points give NaN.
            double dist = 2 *
                          Math.Asin(Math.Sqrt(Math.Pow(Math.Sin((lat1 - lat2)/2), 2) + Math.Cos(lat1)*Math.Cos(lat2)*
                                              Math.Pow(Math.Sin((lon1 - lon2)/2), 2)));

            double Angle1, Angle2;
            // Chooses which of the two Acos solutions gives the bearings between the points,
            // depending on which side the second point lies in the negated-longitude frame.
            if (Math.Sin(lon2 - lon1) < 0)
            {
                Angle1 = Math.Acos((Math.Sin(lat2) - Math.Sin(lat1)*Math.Cos(dist))/(Math.Sin(dist)*Math.Cos(lat1)));
                Angle2 = 2*Math.PI -
                         Math.Acos((Math.Sin(lat1) - Math.Sin(lat2)*Math.Cos(dist))/(Math.Sin(dist)*Math.Cos(lat2)));
            }
            else
            {
                Angle1 = 2*Math.PI -
                         Math.Acos((Math.Sin(lat2) - Math.Sin(lat1)*Math.Cos(dist))/(Math.Sin(dist)*Math.Cos(lat1)));
                Angle2 = Math.Acos((Math.Sin(lat1) - Math.Sin(lat2)*Math.Cos(dist))/(Math.Sin(dist)*Math.Cos(lat2)));
            }

            // Angles at each point between its bearing and the line to the other point, wrapped
            // into -pi..pi.
            double Angle12 = mod(bearing1 - Angle1 + Math.PI, 2*Math.PI) - Math.PI;
            double Angle21 = mod(Angle2 - bearing2 + Math.PI, 2*Math.PI) - Math.PI;

            // Both bearings lie along the line joining the points, so there is no single crossing
            // point.
            if (Math.Sin(Angle12) == 0 && Math.Sin(Angle21) == 0) return EarthPosition.Unknown;

            // Opposite signs mean the two rays point to different sides of the joining line and
            // cannot meet ahead of both points.
            if (Math.Sin(Angle12)*Math.Sin(Angle21) < 0) return EarthPosition.Unknown;

            Angle12 = Math.Abs(Angle12);
            Angle21 = Math.Abs(Angle21);

            // Angle at the crossing point, from the spherical law of cosines for angles.
            double Angle13 = Math.Acos(-Math.Cos(Angle12)*Math.Cos(Angle21) +
                                       Math.Sin(Angle12)*Math.Sin(Angle21)*Math.Cos(dist));
            // Angular distance from the first point to the crossing point along bearing1.
            double Dist13 = Math.Atan2(Math.Sin(dist)*Math.Sin(Angle12)*Math.Sin(Angle21),
                Math.Cos(Angle21) + Math.Cos(Angle12)*Math.Cos(Angle13));

            double Latitude = Math.Asin(Math.Sin(lat1)*Math.Cos(Dist13) +
                                        Math.Cos(lat1)*Math.Sin(Dist13)*Math.Cos(bearing1));
            double Longitude = Math.Atan2(Math.Sin(bearing1)*Math.Sin(Dist13)*Math.Cos(lat1),
                Math.Cos(Dist13) - Math.Sin(lat1)*Math.Sin(Latitude));

            // Wraps the longitude and negates it back from the west-positive frame used above.
            return EarthPosition.FromRadians(-(mod(lon1 - Longitude + Math.PI, 2*Math.PI) - Math.PI), Latitude);
        }
    }
}
