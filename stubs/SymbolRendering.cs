// Stands in for the PelroZo chart symbol drawing (RadioAidRendering, ObstructionRendering,
// AirfieldSymbolRendering, SpotEntityRendering, SportingAreaRendering, AircraftRendering,
// CommonRenderer, AirfieldDetailRendering and ExampleMapImages) that the list icons, the overlays,
// the airfield mapper and AirspaceRendering call. It is not the real chart symbology: each symbol
// is a plain shape in a plain colour, drawn from the arguments it is given.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Garvelix.Aviation;
using Garvelix.Aviation.Managers;
using Garvelix.Mapping;
using Garvelix.PelroZo.Drawing;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// Draws a geometry with MapDrawingUtilities; a polygon with holes takes no pen there, so its
	/// rings are outlined as a path afterwards.
	/// </summary>
	internal static class PlainShapes
	{
		public static ReadOnlySpan<PointF> DrawGeometry(DrawingContext context, MapRenderingEnvironment renderingEnvironment, PortableProjection projection, MultiplePointsGeometry geometry, PelroZoBrush brush, PelroZoPen pen)
		{
			if(geometry is HolyPolygonGeometry && pen != null)
			{
				PointF[] points = MapDrawingUtilities.DrawTwoDimensionalGeometry(context, renderingEnvironment, projection, geometry, brush, null).ToArray();
				context.DrawPath(MapDrawingUtilities.ConfigurePath(renderingEnvironment, projection, geometry), null, pen);
				return points;
			}

			return MapDrawingUtilities.DrawTwoDimensionalGeometry(context, renderingEnvironment, projection, geometry, brush, pen);
		}
	}

	internal static class RadioAidRendering
	{
		/// <summary>
		/// A VOR: a hexagon filling the bounds, with a dot at its centre.
		/// </summary>
		public static void DrawVor(DrawingContext context, Rectangle bounds, PelroZoPen pen, PelroZoBrush brush)
		{
			PointF centre = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
			float radius = Math.Min(bounds.Width, bounds.Height) / 2f;
			PointF[] hexagon = new PointF[6];
			for(int i = 0; i < 6; i++)
			{
				double angle = Math.PI / 3 * i;
				hexagon[i] = new PointF(centre.X + radius * (float)Math.Cos(angle), centre.Y + radius * (float)Math.Sin(angle));
			}

			context.DrawPolygon(hexagon, brush, pen);
			context.DrawEllipse(new RectangleF(centre.X - 1.5f, centre.Y - 1.5f, 3, 3), new PelroZoSolidBrush(pen.Color), null);
		}
	}

	internal static class ObstructionRendering
	{
		/// <summary>
		/// A mast: a narrow triangle standing on the foot point, halfWidth either side and height
		/// tall, with a yellow glow of lightSize across its top when lit. A highlighted symbol is
		/// red, otherwise black.
		/// </summary>
		public static void DrawObstructionSymbol(DrawingContext context, Obstruction obstruction, PointF foot, int halfWidth, int height, int lightSize, ChartRenderer renderer, bool highlighted)
		{
			PointF top = new PointF(foot.X, foot.Y - height);
			if(obstruction.Lit != ObstructionLit.Unlit)
			{
				context.DrawEllipse(new RectangleF(top.X - lightSize / 2f, top.Y - lightSize / 2f, lightSize, lightSize), new PelroZoSolidBrush(Color.FromArgb(160, 255, 220, 0)), null);
			}

			PelroZoPen pen = new PelroZoPen(highlighted ? Color.Red : Color.Black, 1.5f);
			context.DrawPolygon(new[] { new PointF(foot.X - halfWidth, foot.Y), top, new PointF(foot.X + halfWidth, foot.Y) }, null, pen);
			context.DrawEllipse(new RectangleF(foot.X - 1, foot.Y - 1, 2, 2), new PelroZoSolidBrush(pen.Color), null);
		}
	}

	internal static class AirfieldSymbolRendering
	{
		/// <summary>
		/// A ring filling the bounds: magenta for a civil aerodrome, blue otherwise, filled white
		/// when filled is set, with a runway bar through it at runwayBearing when showRunway is set.
		/// </summary>
		public static void RenderAirfieldSymbol(DrawingContext context, Aerodrome aerodrome, ChartRenderer renderer, Rectangle bounds, bool filled, bool showRunway, int runwayBearing)
		{
			Color color = aerodrome.FacilityType == AirfieldFacilityType.Civil ? Color.FromArgb(170, 0, 120) : Color.FromArgb(30, 60, 160);
			context.DrawEllipse(bounds, filled ? new PelroZoSolidBrush(Color.White) : null, new PelroZoPen(color, 2));

			if(showRunway)
			{
				PointF centre = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
				double angle = runwayBearing * Math.PI / 180;
				float reach = bounds.Width / 2f;
				PointF end = new PointF(centre.X + reach * (float)Math.Sin(angle), centre.Y - reach * (float)Math.Cos(angle));
				PointF start = new PointF(2 * centre.X - end.X, 2 * centre.Y - end.Y);
				context.DrawLines(new PelroZoPen(color, 2.5f), new[] { start, end });
			}
		}
	}

	internal static class SpotEntityRendering
	{
		/// <summary>
		/// A named point is a filled triangle; a point given by coordinates is an open triangle.
		/// </summary>
		public static void DrawVisualReportingPointSymbol(DrawingContext context, RectangleF bounds, ReportingPointType type, WaypointFlags flags, PelroZoWaypointSymbol symbol)
		{
			context.DrawPolygon(Triangle(bounds), type == ReportingPointType.Named ? symbol.Brush : null, symbol.Pen);
		}

		/// <summary>
		/// An instrument point is a filled triangle.
		/// </summary>
		public static void DrawInstrumentReportingPoint(DrawingContext context, RectangleF bounds, PelroZoWaypointSymbol symbol)
		{
			context.DrawPolygon(Triangle(bounds), symbol.Brush, symbol.Pen);
		}

		private static PointF[] Triangle(RectangleF bounds)
		{
			return new[] { new PointF(bounds.X + bounds.Width / 2, bounds.Y), new PointF(bounds.Right, bounds.Bottom), new PointF(bounds.X, bounds.Bottom) };
		}
	}

	/// <summary>
	/// Sporting areas: the outline of the area with the activity's symbol at its centre.
	/// </summary>
	internal static class SportingAreaRendering
	{
		public static void RenderWinchLaunching(RenderEntityEventArgs e, AirspaceEntity airspace, ChartRenderer renderer, AirspaceRenderFlags flags, float thinPenSize, float waypointScale, DataManager dataManager)
		{
			PointF centre = RenderArea(e, airspace, renderer, flags, thinPenSize);
			DrawGliderSymbol(e.Context, centre, ScaledRendering.MM(4) * waypointScale, ChartRenderer.GetAirspaceColor(airspace));
		}

		public static void RenderParachuteDropzone(RenderEntityEventArgs e, AirspaceEntity airspace, ChartRenderer renderer, AirspaceRenderFlags flags, float thinPenSize, float waypointScale)
		{
			PointF centre = RenderArea(e, airspace, renderer, flags, thinPenSize);
			DrawParachuteSymbol(e.Context, centre, ScaledRendering.MM(4) * waypointScale, ChartRenderer.GetAirspaceColor(airspace), 0);
		}

		public static void RenderParaGlidingOrHangGliding(RenderEntityEventArgs e, AirspaceEntity airspace, ChartRenderer renderer, AirspaceRenderFlags flags, float thinPenSize, float waypointScale)
		{
			PointF centre = RenderArea(e, airspace, renderer, flags, thinPenSize);
			if(airspace.IsHangGliding())
			{
				DrawHangGliderSymbol(e.Context, centre, ScaledRendering.MM(4) * waypointScale, ChartRenderer.GetAirspaceColor(airspace));
			}
			else
			{
				DrawParaGliderSymbol(e.Context, centre, ScaledRendering.MM(4) * waypointScale, ChartRenderer.GetAirspaceColor(airspace));
			}
		}

		public static void RenderAerobatics(RenderEntityEventArgs e, AirspaceEntity airspace, ChartRenderer renderer, AirspaceRenderFlags flags, float thinPenSize)
		{
			RenderArea(e, airspace, renderer, flags, thinPenSize);
		}

		/// <summary>
		/// A glider seen from above: long straight wings over a short body.
		/// </summary>
		public static void DrawGliderSymbol(DrawingContext context, PointF centre, float size, Color color)
		{
			PelroZoPen pen = new PelroZoPen(color, Math.Max(1, size / 8));
			context.DrawLines(pen, new[] { new PointF(centre.X - size / 2, centre.Y), new PointF(centre.X + size / 2, centre.Y) });
			context.DrawLines(pen, new[] { new PointF(centre.X, centre.Y - size / 6), new PointF(centre.X, centre.Y + size / 3) });
		}

		/// <summary>
		/// A canopy (half circle) over a dot, rotated by the given degrees.
		/// </summary>
		public static void DrawParachuteSymbol(DrawingContext context, PointF centre, float size, Color color, float rotation)
		{
			GraphicsState state = context.Graphics.Save();
			context.Graphics.TranslateTransform(centre.X, centre.Y);
			context.Graphics.RotateTransform(rotation);
			using(Pen pen = new Pen(color, Math.Max(1, size / 8)))
			{
				context.Graphics.DrawArc(pen, -size / 2, -size / 2, size, size, 180, 180);
				context.Graphics.DrawLine(pen, -size / 2, 0, 0, size / 2);
				context.Graphics.DrawLine(pen, size / 2, 0, 0, size / 2);
			}
			context.Graphics.Restore(state);
		}

		/// <summary>
		/// A hang glider: an open triangle, point forward.
		/// </summary>
		public static void DrawHangGliderSymbol(DrawingContext context, PointF centre, float size, Color color)
		{
			PelroZoPen pen = new PelroZoPen(color, Math.Max(1, size / 8));
			context.DrawPolygon(new[] { new PointF(centre.X, centre.Y - size / 2), new PointF(centre.X + size / 2, centre.Y + size / 3), new PointF(centre.X - size / 2, centre.Y + size / 3) }, null, pen);
		}

		/// <summary>
		/// A paraglider: a shallow arc of wing above its pilot.
		/// </summary>
		public static void DrawParaGliderSymbol(DrawingContext context, PointF centre, float size, Color color)
		{
			using(Pen pen = new Pen(color, Math.Max(1, size / 8)))
			{
				context.Graphics.DrawArc(pen, centre.X - size / 2, centre.Y - size / 2, size, size / 2, 180, 180);
			}
			context.DrawEllipse(new RectangleF(centre.X - size / 8, centre.Y + size / 4, size / 4, size / 4), new PelroZoSolidBrush(color), null);
		}

		/// <summary>
		/// Fills and outlines the area, leaves its hit-test record, and returns its centre on
		/// screen.
		/// </summary>
		private static PointF RenderArea(RenderEntityEventArgs e, AirspaceEntity airspace, ChartRenderer renderer, AirspaceRenderFlags flags, float thinPenSize)
		{
			PelroZoBrush brush = renderer.CreateAirspaceFillBrush(airspace, flags, out AirspaceFillRule _);
			PelroZoPen pen = renderer.CreateAirspaceOutlinePen(airspace, thinPenSize, flags);
			ReadOnlySpan<PointF> points = PlainShapes.DrawGeometry(e.Context, e.RenderingEnvironment, e.Projection, airspace.Geometry, brush, pen);
			e.AddResult(EntityRenderResult.CreateHitTestAreaGeometry(airspace, airspace.Geometry));
			RectangleF bounds = PolygonUtilities.GetPolygonBounds(points);
			return new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
		}
	}

	internal enum AircraftSymbolType
	{
		Powered,
		Unpowered,
		Helicopter,
		Glider
	}

	internal class AircraftDisplayOptions
	{
		public AircraftDisplayOptions()
		{
			this.SymbolSizeMM = 6;
		}

		/// <summary>
		/// The span of the symbol in millimetres.
		/// </summary>
		public float SymbolSizeMM { get; set; }
	}

	internal static class AircraftRendering
	{
		/// <summary>
		/// An aircraft seen from above, pointing along heading (degrees clockwise from up): a body
		/// with wings and tail, longer wings for a glider, a rotor disc for a helicopter, and a
		/// triangular wing for the unpowered kinds.
		/// </summary>
		public static void DrawPlanAircraft(DrawingContext context, AircraftSymbolType type, AircraftDisplayOptions options, PointF centre, float heading)
		{
			float size = ScaledRendering.MMPrecise(options.SymbolSizeMM);
			float half = size / 2;
			GraphicsState state = context.Graphics.Save();
			context.Graphics.TranslateTransform(centre.X, centre.Y);
			context.Graphics.RotateTransform(heading);
			PelroZoPen pen = new PelroZoPen(Color.FromArgb(30, 60, 160), Math.Max(1, size / 10));

			context.DrawLines(pen, new[] { new PointF(0, -half), new PointF(0, half) });
			switch(type)
			{
				case AircraftSymbolType.Helicopter:
					context.DrawEllipse(new RectangleF(-half * 0.8f, -half * 0.8f, half * 1.6f, half * 1.6f), null, pen);
					break;
				case AircraftSymbolType.Unpowered:
					context.DrawPolygon(new[] { new PointF(0, -half), new PointF(half, half * 0.4f), new PointF(-half, half * 0.4f) }, null, pen);
					break;
				case AircraftSymbolType.Glider:
					context.DrawLines(pen, new[] { new PointF(-half, -half * 0.2f), new PointF(half, -half * 0.2f) });
					context.DrawLines(pen, new[] { new PointF(-half * 0.3f, half), new PointF(half * 0.3f, half) });
					break;
				default:
					context.DrawLines(pen, new[] { new PointF(-half * 0.8f, -half * 0.2f), new PointF(half * 0.8f, -half * 0.2f) });
					context.DrawLines(pen, new[] { new PointF(-half * 0.35f, half * 0.8f), new PointF(half * 0.35f, half * 0.8f) });
					break;
			}

			context.Graphics.Restore(state);
		}
	}

	/// <summary>
	/// Draws map entities that have a geometry: areas with a pale fill and a grey outline, lines
	/// in grey.
	/// </summary>
	internal class CommonRenderer
	{
		private readonly ChartRenderer chartRenderer;

		public CommonRenderer(ChartRenderer chartRenderer, MappingOptions mappingOptions, bool printing, DataManager dataManager)
		{
			this.chartRenderer = chartRenderer ?? ChartRenderer.Current;
		}

		public void DrawTwoDimensionalEntity(RenderEntityEventArgs e, PelroZoRenderSession session)
		{
			GeometryEntity entity = e.Entity as GeometryEntity;
			if(entity == null || entity.Geometry == null)
			{
				return;
			}

			Color border = this.chartRenderer.GetTerrainRendering(e.Projection.Scale).LandBorderColor;
			PelroZoBrush brush = entity.Geometry is AreaGeometry ? new PelroZoSolidBrush(Color.FromArgb(60, border)) : null;
			PlainShapes.DrawGeometry(e.Context, e.RenderingEnvironment, e.Projection, entity.Geometry, brush, new PelroZoPen(border, 1.5f));
		}
	}

	internal class AirfieldDetailRenderingOptions
	{
		/// <summary>
		/// Set when imagery lies beneath, so fills are left translucent.
		/// </summary>
		public bool AerialPhotography { get; set; }
	}

	internal static class AirfieldDetailRendering
	{
		/// <summary>
		/// Each runway as a grey strip from end to end, as wide as the runway (at least 3 pixels),
		/// faded when faded is set.
		/// </summary>
		public static void DrawRunways(DrawingContext context, PortableProjection projection, Aerodrome aerodrome, List<Runway> runways, bool faded)
		{
			foreach(Runway runway in runways)
			{
				if(!EarthPosition.IsValid(runway.BaseEndPosition) || !EarthPosition.IsValid(runway.FarEndPosition))
				{
					continue;
				}

				PointF start = projection.WorldToLocalPlatform(runway.BaseEndPosition);
				PointF end = projection.WorldToLocalPlatform(runway.FarEndPosition);
				float width = Math.Max(3f, (float)(runway.Width / 1852.0 * projection.RoughPixelsPerNauticalMile));
				PelroZoPen pen = new PelroZoPen(Color.FromArgb(faded ? 100 : 255, 90, 90, 90), width);
				context.DrawLines(pen, new[] { start, end });
			}
		}

		/// <summary>
		/// One airfield detail: an area filled pale grey and outlined dark grey (in draft, outlined
		/// only, in orange, with its corners marked), a line in dark grey, a spot as a small
		/// square. Highlighted details are drawn in red.
		/// </summary>
		public static void RenderAirfieldDetail(Aerodrome aerodrome, List<Runway> runways, DrawingContext context, ChartRenderer renderer, MapRenderingEnvironment renderingEnvironment,
			PortableProjection projection, Entity entity, FontCache fonts, LabelContext labelContext, bool draft, bool highlighted, AirfieldDetailRenderingOptions options)
		{
			Color line = highlighted ? Color.Red : draft ? Color.FromArgb(230, 120, 0) : Color.FromArgb(70, 70, 70);
			PelroZoPen pen = new PelroZoPen(line, 1.5f);

			if(entity is GeometryEntity geometryEntity && geometryEntity.Geometry != null)
			{
				MultiplePointsGeometry geometry = geometryEntity.Geometry;
				PelroZoBrush brush = null;
				if(geometry is AreaGeometry && !draft)
				{
					brush = new PelroZoSolidBrush(Color.FromArgb(options.AerialPhotography ? 80 : 255, 200, 200, 200));
				}

				ReadOnlySpan<PointF> points = PlainShapes.DrawGeometry(context, renderingEnvironment, projection, geometry, brush, pen);
				if(draft)
				{
					foreach(PointF point in points.ToArray())
					{
						context.DrawRectangle(new RectangleF(point.X - 2, point.Y - 2, 4, 4), null, pen);
					}
				}
				return;
			}

			if(entity is SpotEntity spot)
			{
				PointF point = projection.WorldToLocalPlatform(spot.Position);
				context.DrawRectangle(new RectangleF(point.X - 3, point.Y - 3, 6, 6), new PelroZoSolidBrush(line), null);
			}
		}
	}

	internal static class ExampleMapImages
	{
		/// <summary>
		/// A transparent image of the given size, drawn by the callback.
		/// </summary>
		public static Image CreateExampleImage(int width, int height, DrawPreviewDelegate draw)
		{
			Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using(Graphics graphics = Graphics.FromImage(bitmap))
			using(DrawingContext context = new DrawingContext(graphics))
			{
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				draw(context, new Rectangle(0, 0, width, height));
			}

			return bitmap;
		}

		/// <summary>
		/// A size x size image of the entity, zoomed to fill it: airspace as the chart draws it,
		/// anything else as a dot. The caller disposes the image.
		/// </summary>
		public static Image GetOrCreateEntityImage(Entity entity, int size)
		{
			return CreateExampleImage(size, size, delegate(DrawingContext context, Rectangle bounds)
			{
				Geometry geometry = Entity.GetGeometry(entity);
				if(entity is AirspaceEntity airspace && airspace.Geometry != null)
				{
					MercatorProjection projection = MercatorProjection.CreateProjectionFor(airspace.Geometry.ClippingRegion, 0, new SizeF(size - 2, size - 2), ScaledRendering.DotsPerInch);
					projection.ClientBounds = new RectangleF(1, 1, size - 2, size - 2);
					MapRenderJob job = new MapRenderJob(projection, MapRenderJobFlags.None, bounds.Size);
					using(FontCache fonts = new FontCache(FontCache.DefaultFontSize))
					{
						RenderEntityEventArgs args = new RenderEntityEventArgs(job, airspace, projection, context, new MapRenderingEnvironment(), fonts, new LabelContext(), null, false, new List<EntityRenderResult>());
						PelroZoRenderSession session = new PelroZoRenderSession(new MappingOptions(), new NotamMappingOptions(), ChartRenderer.Current);
						AirspaceRendering.RenderAirspace(args, airspace, airspace.Geometry, session, 1f, (AirspaceFillRule)(-1), null);
					}
				}
				else if(geometry != null)
				{
					context.DrawEllipse(new RectangleF(size / 2f - 3, size / 2f - 3, 6, 6), new PelroZoSolidBrush(Color.DimGray), null);
				}
			});
		}
	}
}
