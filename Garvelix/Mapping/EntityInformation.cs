/*
 * Declares three enumerations: a four-way direction category, polygon winding order, and a
 * byte-sized vertical position kind.
 */
namespace Garvelix.Mapping
{
    public enum DirectionCategory : int
    {
        /// <summary>
        /// Only Ahead is given a value, so Left, Right and Behind follow as 1, 2 and 3.
        /// </summary>
        Ahead = 0,
        Left,
        Right,
        Behind,
    }

    public enum PolygonDirection : int
    {
        Clockwise,
        Anticlockwise
    }

    public enum VerticalPositionType : byte
    {
        Height,
        Altitude,
        FlightLevel
    }
}
