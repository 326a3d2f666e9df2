#region using

using System;

#endregion

// ReSharper disable once CheckNamespace
namespace Garvelix.Mapping
{
    /// <summary>
    ///     Represents a unidirectional segment of rhumb line arc along sphere.
    /// </summary>
    /// <remarks>
    ///     There is no such thing as a rhumb line (loxodrome) between poles, so <b>every</b> rhumb line between two poles is
    ///     somewhat special and can be viewed as having an infinite length or infinite number of courses in any direction from
    ///     any of the poles.
    /// </remarks>
    public class RhumbLine : CourseBase
    {
        private double distance;

        private double heading;

        /// <summary>
        ///     Initializes a class
        /// </summary>
        public RhumbLine(EarthPosition start, EarthPosition finish)
            : base(start, finish)
        {
            // Distance and heading are computed once here; the instance never changes them
            // afterwards.
            CalculateParameters(start, finish, out heading, out distance);
            // A non-finite result, for example at a pole where the tan term of the Mercator
            // latitude is undefined, is rejected by throwing with both endpoints in the message.
            if (double.IsInfinity(distance) || double.IsNaN(distance) || double.IsInfinity(heading) ||
                double.IsNaN(heading))
            {
                throw new ArgumentException(start + ", " + finish);
            }
        }

        /// <summary>
        ///     Returns textual representation of this course
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return "RL from " + Start + " to " + Finish;
        }

        /// <summary>
        ///     Calculates a signed distance from given course (as for driving west) to the specified position. Returns Double.NaN
        ///     if there is no perpendicular falling to the course itself.
        /// </summary>
        /// <remarks>
        ///     Walks the rhumb line in great circle segments of up to 50 miles and returns the cross track error from the first
        ///     segment onto which the position projects.
        /// </remarks>
        public override double CalculateCrossTrackError(EarthPosition position, out double alongTrackDistance)
        {
            int increment = 50;
            double distance = this.Distance;
            EarthPosition currStart = this.Start;
            
            // Walks from the start in chords of up to 50 miles and returns the first chord that
            // the position projects onto. The variable distance holds the rhumb length not yet
            // covered.
            while(distance > 0)
            {
                bool increased = false;
                double actualIncrement = distance;
                if (actualIncrement > increment)
                {
                    actualIncrement = increment;
                    increased = true;
                }
                
                // The chord end is measured from the course start, which keeps each chord end
                // exactly on the rhumb line rather than accumulating steps.
                EarthPosition currFinish = CalculatePosition(Start, Track, Distance - distance + actualIncrement);
                
                GreatCircle gcTo = new GreatCircle(currStart, currFinish);

                double cross = gcTo.CalculateCrossTrackError(position, out alongTrackDistance);
                
                if (!Double.IsNaN(cross))
                {
                    // On a parallel the great-circle chords bulge towards the pole, which would
                    // give a nonzero error for a point on the line itself, so that case is forced
                    // to zero.
                    if (Start.LatitudeInDegrees == Finish.LatitudeInDegrees &&
                        position.LatitudeInDegrees == Start.LatitudeInDegrees)
                    {
                        cross = 0;
                    }

                    // Converts the along-track distance within the chord to a distance from the
                    // course start.
                    alongTrackDistance += Distance - distance;
                    return cross;
                }

                // The final, shorter chord missed, so the position lies beyond the course.
                if (!increased)
                {
                    break;
                }

                // Reduce distance by something less than the increment.
                // This is to avoid the possibility of an infinite loop if the 
                // position is past the Finish, in which case CalculateCrossTrackError
                // will not return a real number.
                // Reducing the next segment just means we sometimes have a larger 
                // segment than we need, which is not such a big deal, and still 
                // protects against an infinite loop.
                distance -= actualIncrement - 1.0;
                currStart = CalculatePosition(Start, Track, Distance - distance);
            }

            alongTrackDistance = Double.NaN;
            return Double.NaN;
        }

        /// <summary>
        ///     Copy a class with a new direction
        /// </summary>
        public override CourseBase CreateNew(EarthPosition start, EarthPosition finish)
        {
            return new RhumbLine(start, finish);
        }

        /// <summary>
        ///     Gets a value of the last track for the course.
        /// </summary>
        /// <remarks>
        ///     Final track equals to <see cref="CourseBase.Track">track</see> because this is a rhumb line.
        /// </remarks>
        public override double FinalTrack { get { return Track; } }

        /// <summary>
        ///     Gets <see cref="RhumbLine">rhumb line</see> length of this course in miles.
        /// </summary>
        public override double Distance
        {
            get { return distance; }
        }

        /// <summary>
        ///     Gets an initial true track for this course (in degrees).
        /// </summary>
        public override double Track
        {
            get { return heading; }
        }

        /// <summary>
        ///     Calculates a position along this course specified by fraction of its full arc.
        /// </summary>
        /// <param name="fraction">The fraction.</param>
        public override EarthPosition GetPositionAtFraction(double fraction)
        {
            return InterpolateCourse(Start, Finish, fraction);
        }

        /// <summary>
        ///     Calculates a position along this course specified by angle and distance aong that angle.
        /// </summary>
        /// <param name="distance">The distance in nm.</param>
        public override EarthPosition GetPositionAtDistance(double distance)
        {
            return CalculatePosition(Start, Track, distance);
        }

        /// <summary>
        ///     Interpolates a position along the rhumb line between EarthPoint1 and EarthPoint2.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="finish"></param>
        /// <param name="fraction"></param>
        /// <returns></returns>
        public static EarthPosition InterpolateCourse(EarthPosition start, EarthPosition finish, double fraction)
        {
            double rhumbDistance = CalculateDistance(start, finish)*fraction;

            double rhumbHeading = CalculateHeading(start, finish);
            return CalculatePosition(start, rhumbHeading, rhumbDistance);
        }

        /// <summary>
        ///     Calculates a position along rhumb line specified by angle and distance aong that angle.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="angle">The angle.</param>
        /// <param name="distance">The distance in nm.</param>
        public static EarthPosition CalculatePosition(EarthPosition start, double angle, double distance)
        {
            // Converts miles to a central angle. When the destination latitude is known, the rhumb
            // distance is that angle along the track.
            distance /= EarthPosition.EARTHRADIUS;

            double destAngle = Math.PI/180*angle;

            double lat2 = start.LatitudeInRadians + distance*Math.Cos(destAngle);
            // Difference of Mercator-projected latitudes.
            double dpsi = Math.Log(Math.Tan(lat2/2 + Math.PI/4)/Math.Tan(start.LatitudeInRadians/2 + Math.PI/4));
            double q;
            // On a nearly east-west heading dpsi tends to zero and the ratio is unstable, so the
            // cosine of the start latitude, which is the limit of that ratio, is used instead.
            if (Math.Abs(lat2 - start.LatitudeInRadians) < Math.Sqrt(1E-8))
            {
                q = Math.Cos(start.LatitudeInRadians);
            }
            else
            {
                q = (lat2 - start.LatitudeInRadians)/dpsi;
            }

            double dlon = -distance*Math.Sin(destAngle)/q;

            // Subtracting the negated dlon moves east for positive bearings; the result is wrapped
            // into -pi..pi.
            return EarthPosition.FromRadians(mod(start.LongitudeInRadians - dlon + Math.PI, 2*Math.PI) - Math.PI, lat2);
        }

        private static double mod(double y, double x)
        {
            return y - Math.Floor(y/x)*x;
        }

        public static double CalculateDistance(EarthPosition start, EarthPosition finish)
        {
            double track;
            double distance;
            CalculateParameters(start, finish, out track, out distance);
            return distance;
        }

        public static double CalculateHeading(EarthPosition start, EarthPosition finish)
        {
            double track;
            double distance;
            CalculateParameters(start, finish, out track, out distance);
            return track;
        }

        #region Implementation

        public static void CalculateParameters(EarthPosition p1, EarthPosition p2, out double track, out double distance)
        {
            double differenceInPsi = Math.Log(Math.Tan(p2.LatitudeInRadians/2 + Math.PI/4)/
                                              Math.Tan(p1.LatitudeInRadians/2 + Math.PI/4));

            double q;
            // The tolerance here (about 3e-5 rad) differs from the one in CalculatePosition (1e-4
            // rad).
            if (Math.Abs(p2.LatitudeInRadians - p1.LatitudeInRadians) < Math.Sqrt(1E-9))
            {
                q = Math.Cos(p1.LatitudeInRadians);
            }
            else
            {
                q = (p2.LatitudeInRadians - p1.LatitudeInRadians)/differenceInPsi;
            }

            double dLat = p2.LatitudeInRadians - p1.LatitudeInRadians;
            double dLon = p2.LongitudeInRadians - p1.LongitudeInRadians;

            // If dLon over 180° take shorter rhumb across 180° meridian
            if (Math.Abs(dLon) > Math.PI)
            {
                // For example, dLon = 350 degrees becomes -10, so the rhumb crosses the
                // antimeridian.
                dLon = dLon > 0
                    ? -(2*Math.PI - dLon)
                    : (2*Math.PI + dLon);
            }

            // The meridional component dLat and the east-west component dLon scaled by q form a
            // plane right triangle on the loxodrome.
            distance = Math.Sqrt(dLat*dLat + q*q*dLon*dLon);
            // Uses the unadjusted Mercator difference together with the wrapped dLon. The mod
            // keeps the track in 0..2pi, so the negative check below cannot trigger.
            track = mod(Math.Atan2(dLon, differenceInPsi), 2*Math.PI);
            track *= 180/Math.PI;
            if (track < 0)
            {
                track += 360;
            }
            distance *= EarthPosition.EARTHRADIUS;
        }

        #endregion
    }
}
