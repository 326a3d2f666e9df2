/*
 * Draws map content onto a GDI+ drawing context by converting earth positions to platform
 * coordinates through a PortableProjection. Each projection step wraps its WorldToLocalPlatform
 * calls between EnterCoordinateGroup and LeaveCoordinateGroup. EnterCoordinateGroup is seeded with
 * a reference position and a dateline flag. OverlayImage places a bitmap over four projected
 * corners, either as an axis-aligned rectangle or through a temporary translate, rotate and scale
 * transform. The geometry methods share ProjectPositions, then either clip and draw polylines and
 * polygons directly or build a GraphicsPath, where a holed polygon becomes one path of closed
 * rings filled with the alternate rule.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Garvelix.PelroZo.Drawing;

namespace Garvelix.PelroZo.Mapping
{
    static class MapDrawingUtilities
    {
        /// <summary>
        /// Corners must be ordered top-left, top-right, bottom-right, bottom-left, and only the
        /// first four entries are read. The context's interpolation mode and transform are changed
        /// while drawing and put back before returning.
        /// </summary>
        public static void OverlayImage(Drawing.DrawingContext context, System.Drawing.Bitmap bitmap, Garvelix.Mapping.EarthPosition[] polygonTLTRBRBL, PortableProjection projection, float opacity)
        {
            // The region around the four corners supplies the centre and dateline flag, so all
            // corners are projected in one coordinate group and stay consistent across the
            // dateline.
            var bounds = new Garvelix.Mapping.SphereRegion(polygonTLTRBRBL);
            projection.EnterCoordinateGroup(bounds.Centre, bounds.CrossesDateline);
            var tl = projection.WorldToLocalPlatform(polygonTLTRBRBL[0]);
            var tr = projection.WorldToLocalPlatform(polygonTLTRBRBL[1]);
            var br = projection.WorldToLocalPlatform(polygonTLTRBRBL[2]);
            var bl = projection.WorldToLocalPlatform(polygonTLTRBRBL[3]);
            projection.LeaveCoordinateGroup();

            // Saved here and restored on the last line, so later drawing on the same context is
            // not affected by the mode chosen below.
            var originalInterpolationMode = context.Graphics.InterpolationMode;

            // Projected edge length divided by bitmap size in pixels. For example, a 400-unit top
            // edge over a 200-pixel-wide bitmap gives 2.0, which is not above 2 and so takes the
            // NearestNeighbor branch. Only widthScale picks the mode, and heightScale is used just
            // for the rotated draw.
            var widthScale = (Drawing.PolygonUtilities.CalculateDistance(tl, tr)) / bitmap.Width;
            var heightScale = (Drawing.PolygonUtilities.CalculateDistance(tl, bl)) / bitmap.Height;

            if (widthScale > 2.0f)
            {
                // If we're enlarging the image, use high quality interpolation...
                context.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            }
            else if (widthScale > 1.0f)
            {
                context.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            }
            else
            {
                // Otherwise, low quality interpolation for good results and better performance...
                context.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
            }

            using (var attributes = new System.Drawing.Imaging.ImageAttributes())
            {
                // Mirrored tiling means pixels sampled just past the bitmap edge during
                // interpolation come from the edge itself rather than from empty space.
                attributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);

                if (opacity != 1.0f)
                {
                    // A new ColorMatrix is the identity, so setting only Matrix33 scales alpha
                    // alone. An opacity of 0.5 halves every pixel's alpha and leaves colour
                    // untouched.
                    var matrix = new System.Drawing.Imaging.ColorMatrix();
                    matrix.Matrix33 = opacity;
                    attributes.SetColorMatrix(matrix);
                }

                // Axis-aligned case: the top edge is level and the left edge is vertical after
                // rounding to whole units, and the image is not mirrored horizontally.
                if (System.Math.Round(tl.Y) == System.Math.Round(tr.Y) &&
                    System.Math.Round(tl.X) == System.Math.Round(bl.X) &&
                    tr.X > tl.X)
                {
                    var topLeft = System.Drawing.Point.Round(tl);
                    // Example: tl (10.4, 20.2), tr (110.6, 20.4), bl (10.3, 70.1) give topLeft
                    // (10, 20), width Round(100.6) = 101 and height Round(50.1) = 50. With a
                    // 100x50 bitmap at full opacity, this lands on the unscaled draw.
                    var rect = new System.Drawing.Rectangle(topLeft.X, topLeft.Y, (int)System.Math.Round(tr.X - topLeft.X), (int)System.Math.Round(bl.Y - topLeft.Y));
                    // Draw unscaled if it's very close and opaque, as DrawImageUnscaled ignores
                    // the attributes...
                    if (opacity == 1.0f && System.Math.Abs(rect.Width - bitmap.Width) <= 1 && System.Math.Abs(rect.Height - bitmap.Height) <= 1)
                    {
                        context.Graphics.DrawImageUnscaled(bitmap, rect.X, rect.Y);
                    }
                    else
                    {
                        // Stretches the whole bitmap into the rounded rectangle and applies the
                        // wrap mode and any opacity matrix.
                        context.Graphics.DrawImage(bitmap, rect, 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
                    }
                }
                else
                {
                    // General case: the bitmap is rotated by the top edge's angle, offset by 90
                    // degrees, and centred on the average of the four corners.
                    var angle = (float)Drawing.PolygonUtilities.GetAngleBetween(tl, tr) - 90;
                    var origin = new System.Drawing.PointF((tl.X + tr.X + bl.X + br.X) / 4, (tl.Y + tr.Y + bl.Y + br.Y) / 4);
                    var originalTransform = context.Graphics.Transform;
                    // GDI+ prepends each call by default, so bitmap points are first shifted so
                    // the bitmap centre is at the origin. They are then scaled to the projected
                    // size, rotated, and finally moved to the corner average.
                    context.Graphics.TranslateTransform(origin.X, origin.Y);
                    context.Graphics.RotateTransform(angle);
                    context.Graphics.ScaleTransform(widthScale, heightScale);
                    context.Graphics.TranslateTransform(-bitmap.Width / 2, -bitmap.Height / 2);
                    context.Graphics.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
                    // Restores the transform captured before the translate, rotate and scale calls
                    // so they do not carry over to later drawing.
                    context.Graphics.Transform = originalTransform;
                }
            }

            context.Graphics.InterpolationMode = originalInterpolationMode;
        }

        /// <summary>
        /// Projects every point of the geometry in one coordinate group seeded by the first point
        /// and the geometry's dateline flag. It needs at least one point, because index 0 is read
        /// before the loop.
        /// </summary>
        public static ReadOnlySpan<System.Drawing.PointF> ProjectPositions(MapRenderingEnvironment renderingEnvironment, PortableProjection projection, Garvelix.Mapping.MultiplePointsGeometry geometry)
        {
            var positions = geometry.GetPointsUnfiltered();

            if (renderingEnvironment != null)
            {
                // A rented array may be longer than needed, so the returned span is cut to exactly
                // positions.Length entries.
                var points = renderingEnvironment.PointFArrayCache.Rent(positions.Length);
                projection.EnterCoordinateGroup(positions[0], geometry.CrossesDateline);
                for (int i = 0; i < positions.Length; i++)
                {
                    points[i] = projection.WorldToLocalPlatform(positions[i]);
                }
                projection.LeaveCoordinateGroup();
                renderingEnvironment.PointFArrayCache.Return(points);
                return new ReadOnlySpan<System.Drawing.PointF>(points, 0, positions.Length);
            }
            else
            {
                // Without a rendering environment, a fresh array of the exact size is allocated
                // and returned whole.
                var points = new System.Drawing.PointF[positions.Length];
                projection.EnterCoordinateGroup(positions[0], geometry.CrossesDateline);
                for (int i = 0; i < positions.Length; i++)
                {
                    points[i] = projection.WorldToLocalPlatform(positions[i]);
                }
                projection.LeaveCoordinateGroup();
                return points;
            }
        }

        /// <summary>
        /// Same projection as the geometry overload, but the caller supplies the positions and
        /// dateline flag. The list must not be empty, since positions[0] seeds the group.
        /// </summary>
        public static ReadOnlySpan<System.Drawing.PointF> ProjectPositions(MapRenderingEnvironment renderingEnvironment, PortableProjection projection, IReadOnlyList<Garvelix.Mapping.EarthPosition> positions, bool crossesDateline)
        {
            if (renderingEnvironment != null)
            {
                var points = renderingEnvironment.PointFArrayCache.Rent(positions.Count);
                projection.EnterCoordinateGroup(positions[0], crossesDateline);
                for (int i = 0; i < positions.Count; i++)
                {
                    points[i] = projection.WorldToLocalPlatform(positions[i]);
                }
                projection.LeaveCoordinateGroup();
                renderingEnvironment.PointFArrayCache.Return(points);
                return new ReadOnlySpan<System.Drawing.PointF>(points, 0, positions.Count);
            }
            else
            {
                var points = new System.Drawing.PointF[positions.Count];
                projection.EnterCoordinateGroup(positions[0], crossesDateline);
                for (int i = 0; i < positions.Count; i++)
                {
                    points[i] = projection.WorldToLocalPlatform(positions[i]);
                }
                projection.LeaveCoordinateGroup();
                return points;
            }
        }

        /// <summary>
        /// Projects the geometry, then picks a drawing route by type: clipped lines, a multi-ring
        /// path, or a clipped filled polygon. The returned span is always the full unclipped
        /// projection, including on the early returns.
        /// </summary>
        public static ReadOnlySpan<System.Drawing.PointF> DrawTwoDimensionalGeometry(Drawing.DrawingContext context, MapRenderingEnvironment renderingEnvironment, PortableProjection projection, Garvelix.Mapping.MultiplePointsGeometry geometry, Drawing.PelroZoBrush brush, Drawing.PelroZoPen pen)
        {
            ReadOnlySpan<System.Drawing.PointF> points = ProjectPositions(renderingEnvironment, projection, geometry);

            // The clip is inflated below, beyond the visible client area, so clipping does not
            // create visible cut edges where a thick stroke would otherwise end inside the view.
            var clip = projection.GetClientBoundsInPlatformCoordinates();

            if (geometry is Garvelix.Mapping.PolylineGeometry)
            {
                if (pen != null)
                {
                    // For pen thickness t, the rectangle grows by t plus ScaledRendering.MM(5),
                    // rounded up, on every side.
                    var clipMargin = pen.Thickness + Drawing.ScaledRendering.MM(5);
                    clip.Inflate((int)System.Math.Ceiling(clipMargin), (int)System.Math.Ceiling(clipMargin));
                    var polylinePoints = Drawing.PolygonUtilities.ClipPolylineToRectangle(points, clip);
                    // Fewer than two points left after clipping means nothing is on screen, so
                    // nothing is drawn.
                    if (polylinePoints.Length < 2)
                        return points;
                    context.DrawLines(pen, polylinePoints);
                }
            }
            else if (geometry is Garvelix.Mapping.HolyPolygonGeometry holyGeometry)
            {
                System.Diagnostics.Debug.Assert(pen == null, "HolyPolygons with outlines not supported yet");
                // Example: 8 points with start indices 0 and 4 give Start at 0, CloseSubpath on 3,
                // Start at 4 and CloseSubpath on 7. That makes two closed rings, and the alternate
                // fill rule turns the inner ring into a hole.
                var types = new byte[points.Length];
                for (int i = 0; i < types.Length; i++) types[i] = (byte)System.Drawing.Drawing2D.PathPointType.Line;
                foreach (var start in holyGeometry.StartIndices)
                {
                    types[start] = (byte)System.Drawing.Drawing2D.PathPointType.Start;
                    if (start > 0)
                        types[start - 1] |= (byte)System.Drawing.Drawing2D.PathPointType.CloseSubpath;
                }
                types[types.Length - 1] |= (byte)System.Drawing.Drawing2D.PathPointType.CloseSubpath;
                // GraphicsPath takes arrays, so the span is copied. Holed polygons are drawn
                // without the rectangle clipping used for the other shapes.
                using (var gp = new System.Drawing.Drawing2D.GraphicsPath(points.ToArray(), types, System.Drawing.Drawing2D.FillMode.Alternate))
                {
                    context.DrawPath(gp, brush, pen);
                }
            }
            else
            {
                // With a pen of thickness 3 the clip grows by 5 on each side; with no pen it grows
                // by 2.
                var clipMargin = pen != null ? pen.Thickness + 2 : 2;
                clip.Inflate(clipMargin, clipMargin);
                var polygonPoints = Drawing.PolygonUtilities.ClipPolygonToRectangle(points, clip);
                // A polygon needs at least three points after clipping to enclose any area.
                if (polygonPoints.Length < 3)
                    return points;
                context.DrawPolygon(polygonPoints, brush, pen);
            }

            return points;
        }
        
        /// <summary>
        /// Convenience overload for callers that need only the path and not the projected points.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath ConfigurePath(MapRenderingEnvironment renderingEnvironment, PortableProjection projection, Garvelix.Mapping.MultiplePointsGeometry geometry)
        {
            return ConfigurePath(renderingEnvironment, projection, geometry, out var _unused);
        }

        public static System.Drawing.Drawing2D.GraphicsPath ConfigurePath(MapRenderingEnvironment renderingEnvironment, PortableProjection projection, Garvelix.Mapping.MultiplePointsGeometry geometry, out ReadOnlySpan<System.Drawing.PointF> points)
        {
            // With a rendering environment the path comes from GetSharedPath instead of a new
            // GraphicsPath.
            var path =  renderingEnvironment != null ? renderingEnvironment.GetSharedPath() : new System.Drawing.Drawing2D.GraphicsPath();
            points = ProjectPositions(renderingEnvironment, projection, geometry);
            if (geometry is Garvelix.Mapping.PolylineGeometry)
            {
                // Polylines are added as one open figure through every projected point.
                path.AddLines(points.ToArray());
            }
            else if (geometry is Garvelix.Mapping.HolyPolygonGeometry holyGeometry)
            {
                var types = new byte[points.Length];
                for (int i = 0; i < types.Length; i++) types[i] = (byte)System.Drawing.Drawing2D.PathPointType.Line;
                foreach (var start in holyGeometry.StartIndices)
                {
                    types[start] = (byte)System.Drawing.Drawing2D.PathPointType.Start;
                    if (start > 0)
                        types[start - 1] |= (byte)System.Drawing.Drawing2D.PathPointType.CloseSubpath;
                }
                types[types.Length - 1] |= (byte)System.Drawing.Drawing2D.PathPointType.CloseSubpath;
                using (var rings = new System.Drawing.Drawing2D.GraphicsPath(points.ToArray(), types, System.Drawing.Drawing2D.FillMode.Alternate))
                {
                    // The ring path built above is appended with connect false, so its first ring
                    // is not joined to a figure already in the path.
                    path.AddPath(rings, connect: false);
                }
            }
            else
            {
                // Any other geometry is added as a single closed polygon with no clipping.
                path.AddPolygon(points.ToArray());
            }
            return path;
        }
    }
}
