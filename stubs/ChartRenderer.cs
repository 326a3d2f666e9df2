// Stands in for the PelroZo chart styling engine (ChartRenderer with its airspace, terrain, NOTAM
// and waypoint styles; the render session; airspace aggregation; and the label placement of
// LabelContext, MapRequestedLabel, MapLabelAlignmentStrategy and PelroZoLabelStyle). It is not the
// real chart style: every kind of airspace gets one plain colour, pens and fills are plain, and
// labels are written once at their anchor point without any collision handling.
using System;
using System.Collections.Generic;
using System.Drawing;
using Garvelix.Aviation;
using Garvelix.Mapping;
using Garvelix.PelroZo.Drawing;

namespace Garvelix.PelroZo.Mapping
{
	internal class ChartRenderer
	{
		public static readonly ChartRenderer Current = new ChartRenderer();

		/// <summary>
		/// The colour of NOTAMs that have no style of their own; every NOTAM has it here.
		/// </summary>
		public static readonly Color DefaultNotamColor = Color.FromArgb(200, 0, 120);

		public Color SeaColor
		{
			get { return Color.FromArgb(214, 232, 245); }
		}

		public TerrainRendering GetTerrainRendering(double scale)
		{
			return new TerrainRendering(Color.FromArgb(120, 145, 165));
		}

		public static PelroZoPen CreateNotamPen(Notam notam, float thickness)
		{
			return new PelroZoPen(DefaultNotamColor, thickness);
		}

		/// <summary>
		/// The outline is a tenth of a mile wide on the map, kept between 1 pixel and 0.5 mm; the
		/// fill band along the edge is four outlines wide.
		/// </summary>
		public static void GetAirspacePenSizes(float pixelsPerNauticalMile, float scale, out float thinPenSize, out float fillPenSize)
		{
			thinPenSize = Math.Max(1f, Math.Min(ScaledRendering.MM(0.5f), pixelsPerNauticalMile / 10f));
			fillPenSize = thinPenSize * 4;
		}

		public static Color GetAirspaceColor(AirspaceEntity airspace)
		{
			switch(airspace.Type)
			{
				case AirspaceType.Restricted:
				case AirspaceType.Danger:
				case AirspaceType.Prohibited:
					return Color.FromArgb(200, 30, 30);
				case AirspaceType.Fir:
					return Color.FromArgb(230, 130, 0);
				case AirspaceType.MatzControlledZone:
					return Color.FromArgb(90, 120, 200);
				case AirspaceType.AerialSportingActivity:
				case AirspaceType.SportingArea:
					return Color.FromArgb(0, 130, 60);
				default:
					return Color.FromArgb(30, 60, 160);
			}
		}

		/// <summary>
		/// A translucent fill of the airspace's colour, half as strong when faded; FIRs and FIS
		/// areas have none. Every fill follows the FillAtGroundLevel rule.
		/// </summary>
		public PelroZoBrush CreateAirspaceFillBrush(AirspaceEntity airspace, AirspaceRenderFlags flags, out AirspaceFillRule fillRule)
		{
			fillRule = AirspaceFillRule.FillAtGroundLevel;
			if(airspace.Type == AirspaceType.Fir || airspace.Type == AirspaceType.FreeformFlightInformationService)
			{
				return null;
			}

			int alpha = (flags & AirspaceRenderFlags.DrawFaded) == AirspaceRenderFlags.DrawFaded ? 30 : 60;
			return new PelroZoSolidBrush(Color.FromArgb(alpha, GetAirspaceColor(airspace)));
		}

		/// <summary>
		/// A solid outline of the airspace's colour (dashed for danger areas), half transparent
		/// when faded.
		/// </summary>
		public PelroZoPen CreateAirspaceOutlinePen(AirspaceEntity airspace, float thinPenSize, AirspaceRenderFlags flags)
		{
			Color color = GetAirspaceColor(airspace);
			if((flags & AirspaceRenderFlags.DrawFaded) == AirspaceRenderFlags.DrawFaded)
			{
				color = Color.FromArgb(128, color);
			}

			PelroZoPen pen = new PelroZoPen(color, thinPenSize);
			if(airspace.Type == AirspaceType.Danger)
			{
				pen.DashStyle = PelroZoDashStyle.Dash;
			}

			return pen;
		}

		/// <summary>
		/// This style draws every airspace by itself.
		/// </summary>
		public bool CanAirspaceBeAggregated(AirspaceEntity airspace)
		{
			return false;
		}

		public bool IsAirspaceAggregateWith(AirspaceEntity template, AirspaceEntity airspace)
		{
			return template.Type == airspace.Type && template.Classification == airspace.Classification;
		}

		public PelroZoBrush CreateAirspaceAggregateBrush(AirspaceEntity template, float thinPenSize, float fillPenSize, AirspaceRenderFlags flags, out float actualPenSize, out PelroZoPen penTemplate)
		{
			actualPenSize = fillPenSize;
			penTemplate = this.CreateAirspaceOutlinePen(template, thinPenSize, flags);
			return this.CreateAirspaceFillBrush(template, flags, out AirspaceFillRule _);
		}

		public PelroZoLabelStyle GetEntityLabelStyle(AirspaceEntity airspace, double scale, bool printing)
		{
			return new PelroZoLabelStyle(GetAirspaceColor(airspace));
		}

		/// <summary>
		/// Radio aids are dark blue outlines on white.
		/// </summary>
		public PelroZoWaypointSymbol GetRadioAidSymbol(RadioAid radioAid)
		{
			return new PelroZoWaypointSymbol(new PelroZoPen(Color.FromArgb(20, 40, 120), 1.5f), new PelroZoSolidBrush(Color.White));
		}

		/// <summary>
		/// Visual points are magenta, instrument points (with IFR) black.
		/// </summary>
		public PelroZoWaypointSymbol GetReportingPointSymbol(ReportingPointType type, WaypointFlags flags)
		{
			Color color = type == ReportingPointType.GeographicCoordinatesWithIfr ? Color.Black : Color.FromArgb(170, 0, 120);
			return new PelroZoWaypointSymbol(new PelroZoPen(color, 1.5f), new PelroZoSolidBrush(color));
		}
	}

	/// <summary>
	/// The heat map style of the real engine; drawn like the plain style here.
	/// </summary>
	internal class HeatmapChartRenderer : ChartRenderer
	{
	}

	internal class TerrainRendering
	{
		public TerrainRendering(Color landBorderColor)
		{
			this.LandBorderColor = landBorderColor;
		}

		public Color LandBorderColor { get; private set; }
	}

	internal class PelroZoWaypointSymbol
	{
		public PelroZoWaypointSymbol(PelroZoPen pen, PelroZoBrush brush)
		{
			this.Pen = pen;
			this.Brush = brush;
		}

		public PelroZoPen Pen { get; private set; }

		public PelroZoBrush Brush { get; private set; }
	}

	/// <summary>
	/// What one render of the chart shares between its entities.
	/// </summary>
	internal class PelroZoRenderSession
	{
		public PelroZoRenderSession(MappingOptions mappingOptions, NotamMappingOptions notamMappingOptions, ChartRenderer chartRenderer)
		{
			this.MappingOptions = mappingOptions;
			this.NotamMappingOptions = notamMappingOptions;
			this.ChartRenderer = chartRenderer;
			this.ChartFeatures = ChartFeatures.Vfr;
			this.OnscreenFirs = new List<AirspaceEntity>();
			this.AirspaceBlocks = new List<AirspaceAggregation>();
			this.FirRenderState = new AirspaceEdgeRenderState();
			this.FisRenderState = new AirspaceEdgeRenderState();
		}

		public MappingOptions MappingOptions { get; private set; }

		public NotamMappingOptions NotamMappingOptions { get; private set; }

		public ChartRenderer ChartRenderer { get; private set; }

		public ChartFeatures ChartFeatures { get; set; }

		public List<AirspaceEntity> OnscreenFirs { get; private set; }

		public List<AirspaceAggregation> AirspaceBlocks { get; private set; }

		public AirspaceEdgeRenderState FirRenderState { get; private set; }

		public AirspaceEdgeRenderState FisRenderState { get; private set; }
	}

	/// <summary>
	/// Draws FIR and FIS edges; the real engine draws shared edges once, this one draws each
	/// outline in full.
	/// </summary>
	internal class AirspaceEdgeRenderState
	{
		public void DrawEdges(DrawingContext context, PointF[] polygon, PelroZoPen pen, AirspaceEntity airspace, bool closed)
		{
			if(polygon.Length < 2)
			{
				return;
			}

			if(closed)
			{
				context.DrawPolygon(polygon, null, pen);
			}
			else
			{
				context.DrawLines(pen, polygon);
			}
		}
	}

	internal class AirspaceAggregation
	{
		public AirspaceAggregation(AirspaceEntity templateAirspace)
		{
			this.TemplateAirspace = templateAirspace;
			this.Geometries = new List<AreaGeometry> { templateAirspace.Geometry };
		}

		public AirspaceEntity TemplateAirspace { get; private set; }

		public List<AreaGeometry> Geometries { get; private set; }
	}

	internal struct PelroZoLabelStyle
	{
		public PelroZoLabelStyle(Color color)
		{
			this.Color = color;
			this.hasStyle = true;
		}

		private readonly bool hasStyle;

		public Color Color { get; private set; }

		public bool IsEmpty
		{
			get { return !this.hasStyle; }
		}
	}

	/// <summary>
	/// Where a label goes: inside a circle round its centre, or along a polygon's edge (here, at
	/// the polygon's centroid).
	/// </summary>
	internal class MapLabelAlignmentStrategy
	{
		private MapLabelAlignmentStrategy(PointF anchor)
		{
			this.Anchor = anchor;
		}

		public PointF Anchor { get; private set; }

		public static MapLabelAlignmentStrategy CreateCircle(Point centre, int radius, int lineWeight, bool prohibitive)
		{
			return new MapLabelAlignmentStrategy(centre);
		}

		public static MapLabelAlignmentStrategy CreatePolygonEdge(PointF[] polygon, int lineWeight)
		{
			return new MapLabelAlignmentStrategy(PolygonUtilities.ComputeCentroid(polygon));
		}
	}

	internal class MapRequestedLabel
	{
		public MapRequestedLabel(string text, PelroZoLabelStyle style, MapLabelAlignmentStrategy strategy)
		{
			this.Text = text;
			this.Style = style;
			this.Strategy = strategy;
		}

		public string Text { get; private set; }

		public string AlternativeText { get; set; }

		public PelroZoLabelStyle Style { get; private set; }

		public MapLabelAlignmentStrategy Strategy { get; private set; }
	}

	/// <summary>
	/// Collects the labels of one render and writes them after the entities.
	/// </summary>
	internal class LabelContext
	{
		private readonly List<MapRequestedLabel> labels = new List<MapRequestedLabel>();

		public void AddLabel(MapRequestedLabel label)
		{
			this.labels.Add(label);
		}

		/// <summary>
		/// Each label is centred on its anchor, outlined in white.
		/// </summary>
		public void DrawLabels(DrawingContext context, FontCache fonts)
		{
			foreach(MapRequestedLabel label in this.labels)
			{
				if(string.IsNullOrEmpty(label.Text))
				{
					continue;
				}

				Size size = context.MeasureText(label.Text, fonts.LargeFont);
				PointF anchor = label.Strategy.Anchor;
				Rectangle bounds = new Rectangle((int)anchor.X - size.Width / 2, (int)anchor.Y - size.Height / 2, size.Width, size.Height);
				IndependentText.DrawOutlinedText(context, label.Text, fonts.LargeFont, bounds, TextHAlign.Center, TextVAlign.Middle, true, label.Style.Color, Color.White);
			}
		}
	}
}
