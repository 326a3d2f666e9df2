/*
 * Declares drawing and display options used by map rendering: dash and hatch patterns, orientation
 * while following, containment results, font size steps, text alignment, aircraft trail styles and
 * trajectory display modes.
 */
namespace Garvelix.PelroZo.Drawing
{
    enum PelroZoDashStyle
    {
        Solid,
        Dash,
        Dash31,
        Dash3_3,
        Dot,
        DashDot,
        DotSpace,
        DashSpace,
        Dash3_6,
        Dash82,
        Dash12_10,
        CloseDots
    }

    enum PelroZoHatchStyle
    {
        LightUpwardDiagonal,
        LightDownwardDiagonal,
        SmallGrid,
        DiagonalCross,
        Dots
    }





    public enum MapFollowMode
    {
        /// <summary>
        /// Explicit values 0 to 2 keep each mode's number fixed when cast or stored.
        /// </summary>
        FollowNorthUp = 0,


        FollowHeadingUp = 1,

        FollowCourseUp = 2
    }

    enum InsideOutsideStatus
	{
		/// <summary>
		/// The sign of the cast value gives the result: 1 inside, -1 outside, 0 crossing.
		/// </summary>
		CompletelyInside = 1,
		CompletelyOutside = -1,
		Intersection = 0
	}


    public enum SdFontSize
    {
        ExtraSmall = 0,
        Small = 1,
        Medium = 2,
        Large = 3,
        ExtraLarge = 4,
        Huge = 5,
        ExtraHuge = 6
    }

    enum TextHAlign { Left, Center, Right }
    enum TextVAlign { Top, Middle, Bottom }











    public enum AircraftTrailType
    {
        Breadcrumbs = 0,

        Line = 1
    }

    public enum TrajectoryDisplayType
    {
        None = 0,
        DistanceAhead,
        TimeAhead
    }
}
