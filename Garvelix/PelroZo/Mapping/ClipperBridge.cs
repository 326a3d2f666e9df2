using System;
using System.Collections.Generic;
using System.Drawing;
using ClipperLib;
using Garvelix.Mapping;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// Hands projected shapes to the Clipper library. One Clipper unit is one pixel: points are
	/// rounded to whole pixels.
	/// </summary>
	internal static class ClipperBridge
	{
		/// <summary>
		/// Adds each ring of the area, projected, as one polygon: the outline, then any holes.
		/// </summary>
		public static void AddPolygonsToPolygonList(List<List<IntPoint>> polygons, MapRenderingEnvironment renderingEnvironment, PortableProjection projection, AreaGeometry geometry)
		{
			PointF[] points = MapDrawingUtilities.ProjectPositions(renderingEnvironment, projection, geometry).ToArray();

			int[] starts = geometry is HolyPolygonGeometry holyGeometry ? holyGeometry.StartIndices : new[] { 0 };
			for (int ring = 0; ring < starts.Length; ring++)
			{
				int start = starts[ring];
				int end = ring + 1 < starts.Length ? starts[ring + 1] : points.Length;
				PointF[] ringPoints = new PointF[end - start];
				Array.Copy(points, start, ringPoints, 0, ringPoints.Length);
				polygons.Add(PointsToIntPoints(ringPoints));
			}
		}

		public static List<IntPoint> PointsToIntPoints(PointF[] points)
		{
			List<IntPoint> result = new List<IntPoint>(points.Length);
			foreach (PointF point in points)
			{
				result.Add(new IntPoint((long)Math.Round(point.X), (long)Math.Round(point.Y)));
			}
			return result;
		}
	}
}
