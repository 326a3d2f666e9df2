using System;
using System.Collections.Generic;
using System.Drawing;

namespace Garvelix.PelroZo.Drawing
{
    /// <summary>
    /// Geometry on screen (platform) coordinates: x to the right, y downwards, in pixels.
    /// Polygons are given open (the last point is not a repeat of the first).
    /// </summary>
    internal static class PolygonUtilities
    {
        /// <summary>
        /// Even-odd ray casting: a horizontal ray from the point crosses the outline an odd number
        /// of times when the point is inside.
        /// </summary>
        public static bool PointInPolygon(PointF[] polygon, PointF point)
        {
            bool inside = false;
            for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
            {
                PointF a = polygon[i];
                PointF b = polygon[j];
                if ((a.Y > point.Y) != (b.Y > point.Y))
                {
                    float crossX = a.X + (point.Y - a.Y) * (b.X - a.X) / (b.Y - a.Y);
                    if (point.X < crossX)
                        inside = !inside;
                }
            }
            return inside;
        }

        /// <summary>
        /// Area enclosed by the polygon (shoelace formula), always positive whatever the winding.
        /// </summary>
        public static double AreaOfPolygon(PointF[] polygon)
        {
            return Math.Abs(SignedArea(polygon));
        }

        private static double SignedArea(PointF[] polygon)
        {
            double sum = 0;
            for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
            {
                sum += (double)polygon[j].X * polygon[i].Y - (double)polygon[i].X * polygon[j].Y;
            }
            return sum / 2;
        }

        /// <summary>
        /// Centre of mass of the enclosed area. A polygon without area (a line or a point) gives the
        /// mean of its points.
        /// </summary>
        public static PointF ComputeCentroid(PointF[] polygon)
        {
            double area = SignedArea(polygon);
            if (polygon.Length < 3 || Math.Abs(area) < 1e-9)
            {
                double sx = 0, sy = 0;
                foreach (PointF p in polygon)
                {
                    sx += p.X;
                    sy += p.Y;
                }
                return polygon.Length == 0 ? PointF.Empty : new PointF((float)(sx / polygon.Length), (float)(sy / polygon.Length));
            }
            double cx = 0, cy = 0;
            for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
            {
                double cross = (double)polygon[j].X * polygon[i].Y - (double)polygon[i].X * polygon[j].Y;
                cx += (polygon[j].X + polygon[i].X) * cross;
                cy += (polygon[j].Y + polygon[i].Y) * cross;
            }
            return new PointF((float)(cx / (6 * area)), (float)(cy / (6 * area)));
        }

        /// <summary>
        /// Smallest rectangle holding every point; empty when there are no points.
        /// </summary>
        public static RectangleF GetPolygonBounds(ReadOnlySpan<PointF> points)
        {
            if (points.Length == 0)
                return RectangleF.Empty;
            float minX = points[0].X, minY = points[0].Y, maxX = minX, maxY = minY;
            for (int i = 1; i < points.Length; i++)
            {
                minX = Math.Min(minX, points[i].X);
                minY = Math.Min(minY, points[i].Y);
                maxX = Math.Max(maxX, points[i].X);
                maxY = Math.Max(maxY, points[i].Y);
            }
            return RectangleF.FromLTRB(minX, minY, maxX, maxY);
        }

        /// <summary>
        /// Clips a closed polygon to the rectangle (Sutherland-Hodgman). Where the outline leaves and
        /// re-enters, the result runs along the rectangle's edge, so the fill inside the rectangle is
        /// unchanged. An outline wholly outside gives an empty array.
        /// </summary>
        public static PointF[] ClipPolygonToRectangle(ReadOnlySpan<PointF> polygon, RectangleF clip)
        {
            return Clip(polygon.ToArray(), clip, true);
        }

        /// <summary>
        /// Clips an open polyline to the rectangle. Parts outside are cut at the edge; when the line
        /// leaves and comes back, the exit and entry points are joined along the rectangle's edge, so
        /// the result stays one line (callers clip to a rectangle a little larger than the view, so
        /// the joins are not seen). A line wholly outside gives an empty array.
        /// </summary>
        public static PointF[] ClipPolylineToRectangle(ReadOnlySpan<PointF> polyline, RectangleF clip)
        {
            return Clip(polyline.ToArray(), clip, false);
        }

        private static PointF[] Clip(PointF[] points, RectangleF clip, bool closed)
        {
            List<PointF> current = new List<PointF>(points);
            for (int edge = 0; edge < 4 && current.Count > 0; edge++)
            {
                List<PointF> output = new List<PointF>(current.Count + 4);
                int count = current.Count;
                // A closed polygon starts from the edge that ends at its first point; an open line
                // starts with its first point alone.
                int start = closed ? 0 : 1;
                if (!closed && Inside(current[0], clip, edge))
                    output.Add(current[0]);
                for (int i = start; i < count; i++)
                {
                    PointF p = current[i];
                    PointF previous = current[(i + count - 1) % count];
                    bool pInside = Inside(p, clip, edge);
                    bool previousInside = Inside(previous, clip, edge);
                    if (pInside)
                    {
                        if (!previousInside)
                            output.Add(Intersect(previous, p, clip, edge));
                        output.Add(p);
                    }
                    else if (previousInside)
                    {
                        output.Add(Intersect(previous, p, clip, edge));
                    }
                }
                current = output;
            }
            // A corner of the rectangle touched exactly comes out twice; one copy is kept.
            List<PointF> result = new List<PointF>(current.Count);
            foreach (PointF p in current)
            {
                if (result.Count == 0 || result[result.Count - 1] != p)
                    result.Add(p);
            }
            if (closed && result.Count > 1 && result[0] == result[result.Count - 1])
                result.RemoveAt(result.Count - 1);
            return result.ToArray();
        }

        private static bool Inside(PointF p, RectangleF clip, int edge)
        {
            switch (edge)
            {
                case 0: return p.X >= clip.Left;
                case 1: return p.X <= clip.Right;
                case 2: return p.Y >= clip.Top;
                default: return p.Y <= clip.Bottom;
            }
        }

        private static PointF Intersect(PointF a, PointF b, RectangleF clip, int edge)
        {
            if (edge < 2)
            {
                float x = edge == 0 ? clip.Left : clip.Right;
                float t = (x - a.X) / (b.X - a.X);
                return new PointF(x, a.Y + t * (b.Y - a.Y));
            }
            float y = edge == 2 ? clip.Top : clip.Bottom;
            float s = (y - a.Y) / (b.Y - a.Y);
            return new PointF(a.X + s * (b.X - a.X), y);
        }

        public static float CalculateDistance(PointF a, PointF b)
        {
            float dx = b.X - a.X;
            float dy = b.Y - a.Y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Direction from the first point to the second in degrees clockwise from screen up
        /// (0 up, 90 right, 180 down, 270 left).
        /// </summary>
        public static double GetAngleBetween(PointF from, PointF to)
        {
            double angle = Math.Atan2(to.X - from.X, from.Y - to.Y) * 180 / Math.PI;
            return angle < 0 ? angle + 360 : angle;
        }

        /// <summary>
        /// Shortest distance from the point to any segment of the polyline (to the one point if it
        /// has only one; infinity if it has none).
        /// </summary>
        public static float DistanceToPolyline(PointF point, ReadOnlySpan<PointF> polyline)
        {
            if (polyline.Length == 1)
                return CalculateDistance(point, polyline[0]);
            float best = float.PositiveInfinity;
            for (int i = 1; i < polyline.Length; i++)
            {
                best = Math.Min(best, DistanceToSegment(point, polyline[i - 1], polyline[i]));
            }
            return best;
        }

        private static float DistanceToSegment(PointF p, PointF a, PointF b)
        {
            float dx = b.X - a.X;
            float dy = b.Y - a.Y;
            float lengthSquared = dx * dx + dy * dy;
            if (lengthSquared == 0)
                return CalculateDistance(p, a);
            float t = Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / lengthSquared));
            return CalculateDistance(p, new PointF(a.X + t * dx, a.Y + t * dy));
        }
    }

    internal static class RectangleFExtensions
    {
        /// <summary>
        /// The rectangle with its position and size rounded to whole pixels (as Rectangle.Round).
        /// </summary>
        public static Rectangle Round(this RectangleF rectangle)
        {
            return Rectangle.Round(rectangle);
        }
    }
}
