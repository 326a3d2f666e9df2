/*
 * Backs a map view for editing an airfield. Two marker entities hold fixed map layers, at which
 * the controller's render hook draws the runways or a georeferenced background bitmap. The
 * controller subscribes to renderer events to paint the sea, terrain, common features, airfield
 * details and the airfield position marker. A selection overlay links the map to a ListView of
 * grid rows: a tap on the map selects a row, and each selection change repaints highlights of the
 * selected rows' geometry. The two row types wrap either an entity or one ring of a polygon with
 * holes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Garvelix.Mapping;
using Garvelix.PelroZo.Mapping;
using Garvelix.PelroZo.Drawing;
using Garvelix.PelroZo;
using Garvelix.Aviation;
using Garvelix.Aviation.Managers;
using Garvelix.Aviation.Translators.ESRI;
using Garvelix.Drawing;

namespace DataCreator.Editors {
	/// <summary>
	/// Carries no geometry; the controller draws the mapper's runways when the renderer reaches
	/// this entity.
	/// </summary>
	internal class RunwaysEntity : SpotEntity {
		public RunwaysEntity(EarthPosition position):base(position) {
		}

		/// <summary>
		/// Never culled, so the runways draw whatever the clipping region or scale.
		/// </summary>
		public override bool ShouldCull(SphereRegion clippingRegion, double scale, float smallestDetailSize, float smallestDetailSizeNm) {
			return false;
		}

		/// <summary>
		/// Layer 150, against the background marker's 57, fixes where runways fall relative to the
		/// background image.
		/// </summary>
		public override int MapLayer { get { return 150; } }

		public override string ToString() {
			return "Runways Entity";
		}
	}

	/// <summary>
	/// Marker whose turn in rendering draws the bitmap supplied through SetResult.
	/// </summary>
	internal class BackgroundEntity : SpotEntity {
		public BackgroundEntity(EarthPosition position):base(position) {
		}

		public override bool ShouldCull(SphereRegion clippingRegion, double scale, float smallestDetailSize, float smallestDetailSizeNm) {
			return false;
		}

		public override int MapLayer { get { return 57; } }

		public override string ToString() {
			return "Background Entity";
		}
	}

	internal class SelectionLayer : MapOverlay {
		/// <summary>
		/// Supplies both the hit-test candidates for taps and the selection that Draw highlights.
		/// </summary>
		private ListView sg;

		public SelectionLayer(ListView sg) {
			this.sg = sg;
			Layer = 10;
			// Every selection change, including one made by TouchTap, calls Invalidate so the
			// highlights follow the list.
			sg.SelectedIndexChanged += new EventHandler(OnSelectionChanged);
		}

		public override void TouchTap(PointF point) {
			// Find airfield detail under this point
			for (int n = sg.Items.Count - 1; n >= 0; n--) {
				MappedEntityGridRow row = (MappedEntityGridRow) sg.Items[n];
				AirfieldDetail2D detail = row.Entity as AirfieldDetail2D;

				if (detail != null && UserClickedOnGeometry(point, detail.Geometry, Map.Projection)) {
					sg.SelectedItems.Clear();
					row.Selected = true;
					sg.EnsureVisible(sg.Items.IndexOf(row));
					return;
				}
			}
		}

		/// <summary>
		/// A polyline is hit when the tap lies within 5 mm (scaled) of its projected line; an area
		/// is hit when the tap, converted back to a world position, lies inside it; any other
		/// geometry is never hit.
		/// </summary>
		private bool UserClickedOnGeometry(PointF point, MultiplePointsGeometry geometry, MercatorProjection projection) {
			if (geometry is PolylineGeometry) {
				ReadOnlySpan<PointF> polyline = MapDrawingUtilities.ProjectPositions(null, projection, (PolylineGeometry) geometry);
				return Garvelix.PelroZo.Drawing.PolygonUtilities.DistanceToPolyline(point, polyline) <= Garvelix.PelroZo.Drawing.ScaledRendering.MM(5);
			} else if (geometry is AreaGeometry) {
				return geometry.ContainsPosition(projection.LocalToWorldPlatform(point));
			}

			return false;
		}

		/// <summary>
		/// Claims every tap so that TouchTap receives it.
		/// </summary>
		public override bool WouldLikeGesture(MapGestureType type, PointF location, object data) {
			if (type == MapGestureType.Tap) {
				return true;
			}

			return base.WouldLikeGesture(type, location, data);
		}

		private void OnSelectionChanged(object sender, EventArgs e) {
			Invalidate();
		}

		protected internal override void Draw(OverlayRenderEventArgs e, DrawingContext context, FontCache mapFonts, bool printing) {
			foreach (object row in sg.SelectedItems) {
				MappedEntityGridRow mappedRow = row as MappedEntityGridRow;

				if (mappedRow != null) {
					GeometryEntity geometryEntity = mappedRow.Entity as GeometryEntity;
					SpotEntity spotEntity = mappedRow.Entity as SpotEntity;
					HolyPolygonGeometry holyPolygonGeometry = geometryEntity == null ? null : geometryEntity.Geometry as HolyPolygonGeometry;

					// With holes, only the outer ring is highlighted: StartIndices[1] is where the
					// second ring begins, so e.g. StartIndices {0, 12} copies the first 12 points;
					// with fewer than two start indices all points are copied.
					if (holyPolygonGeometry != null) {
						// Poly with holes
						EarthPosition[] list = new EarthPosition[holyPolygonGeometry.StartIndices.Length >= 2 ? holyPolygonGeometry.StartIndices[1] : holyPolygonGeometry.Points.Length];
						Array.Copy(holyPolygonGeometry.Points, list, list.Length);
						HighlightGeometry(context, e.Projection, new PolygonGeometry(list));
					} else if (geometryEntity != null) {
						HighlightGeometry(context, e.Projection, geometryEntity.Geometry);
					} else {
						HighlightGeometry(context, e.Projection, new PositionGeometry(spotEntity.Position));
					}
				}

				PolygonHoleGridRow polygonHoleRow = row as PolygonHoleGridRow;

				if (polygonHoleRow != null) {
					// Highlights just the ring at HoleIndex among the polygons the geometry
					// returns.
					EarthPosition[] polygonHole = polygonHoleRow.Geometry.GetPolygons()[polygonHoleRow.HoleIndex];
					HighlightGeometry(context, e.Projection, new PolygonGeometry(polygonHole));
				}
			}
		}

		/// <summary>
		/// Positions get a circle of 5 mm radius; polylines, polygons and circles go through the
		/// shared drawing helper; other geometry types draw nothing. The cyan pen with black is
		/// built anew on each call.
		/// </summary>
		private void HighlightGeometry(DrawingContext context, PortableProjection projection, Geometry geometry) {
			PelroZoPen highlightPen = new PelroZoPen(ColorUtility.FromArgb(0, 255, 255), ScaledRendering.MM(0.5f), ColorUtility.Black);

			PositionGeometry positionGeometry = geometry as PositionGeometry;

			if (positionGeometry != null) {
				// Draw a circle around the position
				float radiusMm = ScaledRendering.MM(5);
				PointF location = projection.WorldToLocalPlatform(positionGeometry.Position);
				context.DrawEllipse(new RectangleF(location.X - radiusMm, location.Y - radiusMm, radiusMm * 2, radiusMm * 2), null, highlightPen);
				return;
			}

			PolylineGeometry polylineGeometry = geometry as PolylineGeometry;

			if (polylineGeometry != null) {
				MapDrawingUtilities.DrawTwoDimensionalGeometry(context, null, projection, polylineGeometry, null, highlightPen);
			}

			PolygonGeometry polygonGeometry = geometry as PolygonGeometry;

			if (polygonGeometry != null) {
				MapDrawingUtilities.DrawTwoDimensionalGeometry(context, null, projection, polygonGeometry, null, highlightPen);
			}

			CircleGeometry circleGeometry = geometry as CircleGeometry;

			if (circleGeometry != null) {
				MapDrawingUtilities.DrawTwoDimensionalGeometry(context, null, projection, circleGeometry, null, highlightPen);
			}
		}
	}

	internal class AirfieldMapperMapController {
		private MapView map;
		private AirfieldMapper mapper;
		private MappingOptions mappingOptions;
		private CommonRenderer commonRenderer;
		private TD.Util.Tooltips2 tooltip;
		private Bitmap bitmap;
		private GeoReferencingInformation georef;
		/// <summary>
		/// Passed to the airfield detail renderer on each entity render; changing it redraws the
		/// map.
		/// </summary>
		private bool draft = true;
		private bool showRunways = true;
		private bool showEntities = true;

		public AirfieldMapperMapController(MapView map, AirfieldMapper mapper, MappingOptions mappingOptions) {
			this.map = map;
			this.mapper = mapper;
			this.mappingOptions = mappingOptions;
			// These handlers run on every map render for the controller's lifetime.
			map.Renderer.BeforeRender += new EventHandler<BeforeRenderEventArgs>(OnBeforeRender);
			map.Renderer.AfterRender += new EventHandler<AfterRenderEventArgs>(OnAfterRender);
			map.Renderer.RenderEntity += new EventHandler<RenderEntityEventArgs>(OnRenderEntity);
			map.Renderer.ShouldCullEntity += new EventHandler<EntityCullEventArgs>(OnShouldCullEntity);
			commonRenderer = new CommonRenderer(null, null, false, null);
			tooltip = new TD.Util.Tooltips2(map);
			tooltip.GetTooltipText += new TD.Util.Tooltips2.GetTooltipTextEventHandler(OnGetTooltipText);
		}

		/// <summary>
		/// Runs after the entities, so the white 1.5 mm-radius dot with a dark blue outline at the
		/// airfield position sits on top.
		/// </summary>
		private void OnAfterRender(object sender, AfterRenderEventArgs e) {
			PointF pt = e.Projection.WorldToLocalPlatform(mapper.Airfield.Position);
			float radiusMm = ScaledRendering.MM(1.5f);
			RectangleF circle = new RectangleF(pt.X - radiusMm, pt.Y - radiusMm, radiusMm * 2, radiusMm * 2);
			e.Context.DrawEllipse(circle, new PelroZoSolidBrush(ColorUtility.White), new PelroZoPen(ColorUtility.DarkBlue, ScaledRendering.MM(0.5f)));
		}

		/// <summary>
		/// This setter and the two below redraw the map only when the value actually changes.
		/// </summary>
		public bool ShowRunways {
			get {
				return showRunways;
			}
			set {
				if (value != showRunways) {
					showRunways = value;
					map.InvalidateMap();
				}
			}
		}

		public bool ShowEntities {
			get {
				return showEntities;
			}
			set {
				if (value != showEntities) {
					showEntities = value;
					map.InvalidateMap();
				}
			}
		}

		public bool Draft {
			get {
				return draft;
			}
			set {
				if (value != draft) {
					draft = value;
					map.InvalidateMap();
				}
			}
		}

		/// <summary>
		/// The controller takes over the bitmap and disposes the previous one; georef is read only
		/// while a bitmap is set.
		/// </summary>
		public void SetResult(Bitmap bitmap, GeoReferencingInformation georef) {
			if (this.bitmap != null)
				this.bitmap.Dispose();
			this.bitmap = bitmap;
			this.georef = georef;
			map.InvalidateMap();
		}

		private void OnShouldCullEntity(object sender, EntityCullEventArgs e) {
		}

		/// <summary>
		/// Joins the display names of all entities under the cursor with a "-" line between them,
		/// e.g. hits A and B give "A", newline, "-", newline, "B".
		/// </summary>
		private string OnGetTooltipText(Point location) {
			string text = string.Empty;

			foreach (EntityRenderResult result in map.HitTest(location, false).EntityResults) {
				if (text.Length != 0) {
					if (!text.EndsWith(Environment.NewLine))
						text += Environment.NewLine;
					text += "-" + Environment.NewLine;
				}
				text += result.Entity.GetNameForDisplay();
			}
			return text;
		}

		/// <summary>
		/// Clears to the sea colour and creates a fresh render session for each render, which
		/// OnRenderEntity casts back from e.State.
		/// </summary>
		private void OnBeforeRender(object sender, BeforeRenderEventArgs e) {
			e.Context.Graphics.Clear(ChartRenderer.Current.SeaColor);
			e.State = new PelroZoRenderSession(mappingOptions, new NotamMappingOptions(), ChartRenderer.Current);
		}

		/// <summary>
		/// The type checks below are not exclusive; each one that matches draws in turn.
		/// </summary>
		private void OnRenderEntity(object sender, RenderEntityEventArgs e) {
			PelroZoRenderSession state = (PelroZoRenderSession) e.State;
			TerrainGeography terrain = e.Entity as TerrainGeography;

			if (terrain != null) {
				PelroZoBrush brush = new PelroZoSolidBrush(Color.White);
				// The border colour depends on the current projection scale; the land fill is
				// always white.
				PelroZoPen pen = new PelroZoPen(ChartRenderer.Current.GetTerrainRendering(e.Projection.Scale).LandBorderColor);
				MapDrawingUtilities.DrawTwoDimensionalGeometry(e.Context, e.RenderingEnvironment, e.Projection, terrain.Geometry, brush, pen);
			}

			if (e.Entity is River || e.Entity is GroundCover || e.Entity is Road || e.Entity is Railway) {
				commonRenderer.DrawTwoDimensionalEntity(e, state);
			}

			if (e.Entity is BackgroundEntity && bitmap != null) {
				try {
					// Warps the image onto the world positions of the plate's unit-square corners,
					// in order (0,0), (1,0), (1,1), (0,1).
					MapDrawingUtilities.OverlayImage(e.Context, bitmap, new EarthPosition[]{
						georef.PlateToWorld(0,0), georef.PlateToWorld(1,0), georef.PlateToWorld(1,1), georef.PlateToWorld(0,1)}, 
					e.Projection, 1);
				} catch { }
			}

			if (e.Entity is RunwaysEntity && showRunways) {
				// Runways are rebuilt from the mapper on every render, so edits to the mapper show
				// at the next redraw.
				AirfieldDetailRendering.DrawRunways(e.Context, e.Projection, mapper.Airfield, mapper.CreateRunways(), false);
			}
			if ((e.Entity is AirfieldDetail2D || e.Entity is AirfieldSpotEntity) && ShowEntities) {
				AirfieldDetailRenderingOptions options = new AirfieldDetailRenderingOptions();
				// Aerial photography is turned off; runways are again rebuilt from the mapper for
				// each detail entity.
				options.AerialPhotography = false;
				AirfieldDetailRendering.RenderAirfieldDetail(null, 
															 mapper.CreateRunways(), 
															 e.Context, 
															 ChartRenderer.Current, 
															 e.RenderingEnvironment, 
															 e.Projection, 
															 e.Entity, 
															 e.Fonts, 
															 null, 
															 draft, 
															 false, 
															 options);
			}
		}
	}

	/// <summary>
	/// DataItem is the whole geometry, so rows for different holes of one polygon share the same
	/// DataItem and differ only by HoleIndex.
	/// </summary>
	internal class PolygonHoleGridRow : DataListGridRow {
		private HolyPolygonGeometry geometry;		
		private int holeIndex;

		public PolygonHoleGridRow(HolyPolygonGeometry geometry, int holeIndex) {
			this.geometry = geometry;
			this.holeIndex = holeIndex;
			Refresh();
		}

		public override object DataItem { get { return geometry; } }

		public HolyPolygonGeometry Geometry { get { return geometry; } }

		public int HoleIndex { get { return holeIndex; } }

		/// <summary>
		/// Sets no sub-items and no text, so the row shows only what its creator assigns.
		/// </summary>
		protected override void CreateSubItems() {
		}
	}

	internal class MappedEntityGridRow : DataListGridRow {
		private Entity entity;

		public MappedEntityGridRow(Entity entity) {
			this.entity = entity;
			Refresh();
		}

		public override object DataItem { get { return Entity; } }

		public Entity Entity {
			get {
				return entity;
			}
			// Refresh rebuilds the row's text from the new entity.
			set {
				entity = value;
				Refresh();
			}
		}

		protected override void CreateSubItems() {
			Text = Description;
		}

		/// <summary>
		/// Builds "type, text". Later matches overwrite earlier ones: surface replaces detail text,
		/// and traffic guidance replaces both. AirfieldDetail2D then appends its unfiltered point
		/// count, e.g. type T, surface S and 4 points give "T, S, 4 points".
		/// </summary>
		private string Description {
			get {
				AirfieldSpotEntity ase = Entity as AirfieldSpotEntity;
				AirfieldDetail2D ade2 = Entity as AirfieldDetail2D;
				string type				= string.Empty;

				if (ase != null) {
					type = ase.Type.ToString();
				} else if (ade2 != null) {
					type = ade2.Type.ToString();
				}

				string text				= string.Empty;

				{
					IAirfieldDetailText textLike = Entity as IAirfieldDetailText;

					if (textLike != null) {
						text = textLike.Text;
					}
				}

				{
					IAirfieldDetailSurface surfaceLike = Entity as IAirfieldDetailSurface;

					if (surfaceLike != null) {
						text = surfaceLike.Surface.ToString();
					}
				}

				{
					AirfieldTrafficGuidance trafficGuidance = Entity as AirfieldTrafficGuidance;

					if (trafficGuidance != null) {
						text = trafficGuidance.RunwayIdentifier + ", " + trafficGuidance.GuidanceType.ToString();
					}
				}

				if (ade2 != null) {
					text += (text.Length == 0 ? string.Empty : ", ") + ade2.Geometry.GetPointsUnfiltered().Length + " points";
				}

				// When no text was found, only the type is shown.
				return text.Length == 0 ? type : type + ", " + text;
			}
		}
	}
}
