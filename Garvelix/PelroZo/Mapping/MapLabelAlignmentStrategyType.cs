/*
 * Enumerates label placement strategies for points, circles, polygons, polylines, rectangles and
 * line segments, plus Finished.
 */
namespace Garvelix.PelroZo.Mapping
{
    internal enum MapLabelAlignmentStrategyType
    {
        Point,
        Circle,
        PolygonEdge,
        Polyline,
        RectangleDown,
        RectangleUp,
        RectangleVRAirspace,
        PolygonCentre,
        Finished,
        UnderLineSegment,
    }
}
