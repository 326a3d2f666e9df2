using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using ClipperLib;
using Garvelix.Aviation;
using Garvelix.Aviation.Managers;
using Garvelix.Mapping;
using Garvelix.PelroZo.Drawing;
using ClipType = ClipperLib.ClipType;

namespace Garvelix.PelroZo.Mapping
{
	internal static class AirspaceRendering
	{
		public static void RenderAirspace(RenderEntityEventArgs e, AirspaceEntity airspace, AreaGeometry geometry, PelroZoRenderSession state, float waypointScale,
										  AirspaceFillRule overrideFillRule, DataManager dataManager)
		{
			if(airspace.Type == AirspaceType.Fir)
			{
				state.OnscreenFirs.Add(airspace);

				// Specifying to show FIRs refers simply to the orange FIR lines - the FIR data must still be present so that it's shown in the status bar and so on
				if(!state.MappingOptions.CurrentMappingOptions.ShowFir)
				{
					return;
				}
			}

			AirspaceRenderFlags flags = AirspaceRenderFlags.None;

			if(state.MappingOptions.WeekendView && airspace.Active == AirspaceActive.OnlyAtWeekends)
			{
				flags |= AirspaceRenderFlags.DrawFaded;
			}

			if(e.Projection.Scale <= 500000)
			{
				flags |= AirspaceRenderFlags.EnrouteScaleOrLarger;
			}

			float thinPenSize, fillPenSize;
			ChartRenderer.GetAirspacePenSizes((float)e.Projection.RoughPixelsPerNauticalMile, (float)e.Projection.Scale, out thinPenSize, out fillPenSize);

			PelroZoBrush brush = state.ChartRenderer.CreateAirspaceFillBrush(airspace, flags, out AirspaceFillRule fillRule);

			// A value of -1 cast to the enum means no override was given, so the renderer's own
			// fill rule stays.
			if(overrideFillRule != (AirspaceFillRule)(-1))
			{
				fillRule = overrideFillRule;
			}

			// With FillAtGroundLevel, the full fill is chosen only when the floor is above zero; a
			// ground-level airspace gets the other fill style.
			bool fillLowerAirspace = fillRule == AirspaceFillRule.AlwaysFill || ( fillRule == AirspaceFillRule.FillAtGroundLevel && airspace.VerticalGeometry.Bottom.Value > 0 );

			// At very close scales, always fill airspaces, no matter what their type
			if(e.Projection.Scale <= 150000 || state.ChartFeatures == ChartFeatures.Ifr)
			{
				fillLowerAirspace = true;
			}

			// The "General" airspace doesn't have any defined extent, so why draw it?
			if(airspace.Type == AirspaceType.Tma && airspace.SubType.Length == 0 && airspace.Name == "General")
			{
				e.AddResult(EntityRenderResult.CreateHitTestAreaGeometry(e.Entity, geometry));
				return;
			}

			if(airspace.Type == AirspaceType.FreeformFlightInformationService)
			{
				if(airspace.SubType == "FIS" || airspace.IsUKListeningSquawk())
				{
					e.AddResult(EntityRenderResult.CreateHitTestAreaGeometry(e.Entity, geometry));
				}
			}

			// Special case for winch launches
			if(airspace.IsWinchLaunching())
			{
				SportingAreaRendering.RenderWinchLaunching(e, airspace, state.ChartRenderer, flags, thinPenSize, waypointScale, dataManager);
				return;
			}
			// Special case for parachute dropzone
			else if(airspace.IsParachuteDropzone())
			{
				SportingAreaRendering.RenderParachuteDropzone(e, airspace, state.ChartRenderer, flags, thinPenSize, waypointScale);
				return;
			}
			// Special case for paragliding or hang gliding
			else if(airspace.IsHangGliding() || airspace.IsParaGliding())
			{
				SportingAreaRendering.RenderParaGlidingOrHangGliding(e, airspace, state.ChartRenderer, flags, thinPenSize, waypointScale);
				return;
			}
			else if(airspace.IsAerobatics())
			{
				// Special case for aerobatics
				SportingAreaRendering.RenderAerobatics(e, airspace, state.ChartRenderer, flags, thinPenSize);
				return;
			}

			// If the airspace is bigger than the virtual radar, it may be clipped
			// So work out if we need a clipped version of the polygon or not
			PelroZoPen pen = state.ChartRenderer.CreateAirspaceOutlinePen(airspace, thinPenSize, flags);

			ReadOnlySpan<PointF> outerPolygonRaw = ProjectOuterPolygon(e.RenderingEnvironment, e.Projection, geometry);

			PointF[] outerPolygon;
			bool polygonIsScreenClippingRectangle = false;

			// Only airspaces not wholly inside the view are clipped; the rest use a copy of the
			// projected outer ring unchanged.
			if(!e.Projection.ClippingRegion.Contains(geometry.ClippingRegion))
			{
				// Needs clipping
				RectangleF clipPolygonTo = e.Projection.GetClientBoundsInPlatformCoordinates();

				if(pen != null)
				{
					// Expand the outlines slightly so that the pen outline is drawn outside the visible area
					clipPolygonTo.Inflate(pen.Thickness, pen.Thickness);
				}

				outerPolygon = PolygonUtilities.ClipPolygonToRectangle(outerPolygonRaw, clipPolygonTo);

				// Clipping can leave fewer than three points when the area only touches the view
				// edge; such a shape has no area, and the method returns before adding any
				// hit-test area.
				if(outerPolygon.Length < 3)
				{
					// Not enough points left, so don't bother drawing it
					return;
				}

				// Some extra optimisations if the clipped result is a rectangle
				RectangleF clippedBoundingBox = PolygonUtilities.GetPolygonBounds(outerPolygon);

				// Four points whose rounded bounds match the inflated clip rectangle mean the
				// airspace covers the whole view; comparing rounded rectangles absorbs sub-pixel
				// differences from clipping.
				if(outerPolygon.Length == 4 && Rectangle.Round(clipPolygonTo) == Rectangle.Round(clippedBoundingBox))
				{
					polygonIsScreenClippingRectangle = true;
				}
			}
			else
			{
				outerPolygon = outerPolygonRaw.ToArray();
			}

			bool aggregateAirspace = false;

			// Aggregation is skipped during render-ahead jobs and when the session has no block
			// list; in those cases the airspace is filled by itself below.
			if(!e.Job.IsRenderAhead && state.ChartRenderer.CanAirspaceBeAggregated(airspace) && state.AirspaceBlocks != null)
			{
				AddAirspaceToAggregations(state.AirspaceBlocks, airspace, state.ChartRenderer);
				// Once added to an aggregation, the airspace's edge fill is left to
				// RenderAllAggregateAirspace, so the fill branch below skips it.
				aggregateAirspace = true;
			}

			// Alterations need a non-empty identifier and a data manager, and are not drawn by the
			// heatmap renderer.
			bool drawAlterations = airspace.Identifier.Length != 0 && dataManager != null && !( state.ChartRenderer is HeatmapChartRenderer ); // Ignore alterations in notam identication, as it must be slow to do it for every individual notam

			AirspaceAlterations alterations = null;
			if(drawAlterations)
			{
				alterations = dataManager.AirspaceAlterationsManager.FindAlterations(airspace, false, state.NotamMappingOptions);
				if(alterations != null)
				{
					RenderAirspaceAlterations(e, airspace, geometry, alterations);
				}
			}

			if(brush != null)
			{
				if(!fillLowerAirspace)
				{
					MapDrawingUtilities.DrawTwoDimensionalGeometry(e.Context, e.RenderingEnvironment, e.Projection, geometry, brush, null);
				}
				else if(!aggregateAirspace && !polygonIsScreenClippingRectangle)
				{
					GraphicsPath path = MapDrawingUtilities.ConfigurePath(e.RenderingEnvironment, e.Projection, geometry);
					e.Context.FillPathEdges(path, brush, fillPenSize);
				}
			}

			if(pen != null)
			{
				if(airspace.Type == AirspaceType.Fir && state.FirRenderState != null)
				{
					state.FirRenderState.DrawEdges(e.Context, outerPolygon, pen, airspace, true);
				}
				else if(airspace.Type == AirspaceType.FreeformFlightInformationService && state.FisRenderState != null)
				{
					state.FisRenderState.DrawEdges(e.Context, outerPolygon, pen, airspace, true);
				}
				else
				{
					if(pen.DashStyle == PelroZoDashStyle.CloseDots)
					{
						GraphicsPath path = MapDrawingUtilities.ConfigurePath(e.RenderingEnvironment, e.Projection, geometry);
						// Close-dotted outlines are not drawn when printing at scales of 1:25000
						// or closer.
						if(!e.Printing || e.Projection.Scale > 25000)
						{
							e.Context.StrokeInsidePath(path, pen);
						}
					}
					else
					{
						MapDrawingUtilities.DrawTwoDimensionalGeometry(e.Context, e.RenderingEnvironment, e.Projection, geometry, null, pen);
					}
				}
			}

			// Most types are labelled along their edge only at 1:750000 or closer; beyond that,
			// only FIRs and single-station FIS areas get labels.
			if(e.Projection.Scale <= 750000)
			{
				if(brush != null || pen != null)
				{
					switch(airspace.Type)
					{
						case AirspaceType.Restricted:
						case AirspaceType.Danger:
						case AirspaceType.Prohibited:
						case AirspaceType.MatzControlledZone:
						case AirspaceType.AirTrafficZone:
						case AirspaceType.AerialSportingActivity:
						case AirspaceType.FlightTrainingArea:
						case AirspaceType.Tma:
						case AirspaceType.Fir:
						case AirspaceType.SegregatedAirspace:
						case AirspaceType.DeviationFromStandardRoute:
						case AirspaceType.UkStackPropeller:
							LabelAirspace(e, airspace, state.ChartRenderer, geometry, outerPolygon, pen);
							break;

						case AirspaceType.FreeformFlightInformationService:
							if(airspace.SubType == "FIS" && airspace.VerticalGeometry.Bottom.Value == 0)
							{
								LabelAirspace(e, airspace, state.ChartRenderer, geometry, outerPolygon, pen);
							}
							break;

						case AirspaceType.Other:
							if(airspace is NotamDefaultAirspace)
							{
								LabelAirspace(e, airspace, state.ChartRenderer, geometry, outerPolygon, pen);
							}
							break;
					}
				}
			}
			else if(airspace.Type == AirspaceType.Fir)
			{
				// Beyond 1:3000000 a FIR gets a large centred name and identifier instead of an
				// edge label.
				if(e.Projection.Scale > 3000000)
				{
					EarthPosition labelPos = AirspaceEntity.GetFirLabelPosition(airspace.Identifier);

					if(EarthPosition.IsValid(labelPos))
					{
						// If the label position is itself outside of the FIR/UIR/UTA, then don't use its position
						// (It's probably defined in another FIR, so its label would make more sense over there)
						PointF projectedLabelPos = e.Projection.WorldToLocalPlatform(labelPos);

						// A stored label position that projects outside this outline is dropped,
						// and the centroid of the outline is used instead.
						if(!PolygonUtilities.PointInPolygon(outerPolygon, projectedLabelPos))
						{
							labelPos = EarthPosition.Unknown;
						}
					}

					PointF labelProjectedPosition = EarthPosition.IsValid(labelPos) ? e.Projection.WorldToLocalPlatform(labelPos) : PolygonUtilities.ComputeCentroid(outerPolygon);

					string labelText = airspace.GetNameForDisplay() + Environment.NewLine + airspace.Identifier;
					Size labelTextBounds = e.Context.MeasureText(labelText, e.Fonts.LargeFont);

					Rectangle labelLocation = new(
						(int)labelProjectedPosition.X - labelTextBounds.Width / 2, (int)labelProjectedPosition.Y - labelTextBounds.Height / 2,
						labelTextBounds.Width, labelTextBounds.Height);

					IndependentText.DrawOutlinedText(e.Context, labelText, e.Fonts.LargeFont, labelLocation, TextHAlign.Center, TextVAlign.Middle,
						true, ColorUtility.Black, ColorUtility.White);
				}
				else
				{
					LabelAirspace(e, airspace, state.ChartRenderer, geometry, outerPolygon, pen);
				}
			}
			else if(airspace.Type == AirspaceType.FreeformFlightInformationService)
			{
				if(airspace.SubType == "FIS" && airspace.RadioStations.Length == 1 && e.Projection.Scale >= 750000 && e.Projection.Scale <= 5000000)
				{
					// Render the callsign and frequency in the center of the FIS

					LabelFis(e, airspace, outerPolygon);
				}
			}

			// Non-FIR airspaces add a hit-test area beyond 1:10000; otherwise the second test adds
			// it, so each airspace gets one.
			if(airspace.Type != AirspaceType.Fir && airspace.Type != AirspaceType.FreeformFlightInformationService && e.Projection.Scale > 10000)
			{
				// There's no point adding hit tests at very close zoom levels; it may be an airspace the user has no chance of seeing
				e.AddResult(EntityRenderResult.CreateHitTestAreaGeometry(e.Entity, geometry));
			}

			// Always try and hit test FIRs, or airspaces underneath a certain scale
			else if(airspace.Type == AirspaceType.Fir || airspace.Type == AirspaceType.FreeformFlightInformationService || e.Projection.Scale < 25000)
			{
				e.AddResult(EntityRenderResult.CreateHitTestAreaGeometry(e.Entity, geometry));
			}
		}

		private static ReadOnlySpan<PointF> ProjectOuterPolygon(MapRenderingEnvironment renderingEnvironment, PortableProjection projection, AreaGeometry geometry)
		{
			ReadOnlySpan<PointF> outerPolygon = MapDrawingUtilities.ProjectPositions(renderingEnvironment, projection, geometry);

			if(geometry is HolyPolygonGeometry hgeom && hgeom.StartIndices.Length > 1)
			{
				// For a polygon with holes only the points before the second start index form the
				// outer ring; the holes are dropped from the outline used for clipping, labels and
				// centroids.
				outerPolygon = outerPolygon[..hgeom.StartIndices[1]];
			}

			return outerPolygon;
		}

		private static void AddAirspaceToAggregations(List<AirspaceAggregation> aggregations, AirspaceEntity airspace, ChartRenderer chartRenderer)
		{
			foreach(AirspaceAggregation aggregation in aggregations)
			{
				if(chartRenderer.IsAirspaceAggregateWith(aggregation.TemplateAirspace, airspace))
				{
					aggregation.Geometries.Add(airspace.Geometry);
					return;
				}
			}

			aggregations.Add(new AirspaceAggregation(airspace));
		}

		/// <summary>
		/// Gets the thickness to use when rendering airspace alteration information such as green or red blocking lines, or ORS allocation information
		/// </summary>
		public static float GetAirspaceAlterationThickness(float pixelsPerNauticalMile)
		{
			// Line thickness proportional to the zoom level, but with a minimum taken
			const float lineThicknessFactor = 1.75f;
			// The thickness follows pixels per nautical mile up to a 3 mm cap; at 2 pixels per
			// mile it is 3.5.
			return Math.Min(pixelsPerNauticalMile, ScaledRendering.MM(3)) * lineThicknessFactor;
		}

		private static void RenderAirspaceAlterations(RenderEntityEventArgs e, AirspaceEntity airspace, AreaGeometry geometry, AirspaceAlterations alterations)
		{
			GraphicsPath path = MapDrawingUtilities.ConfigurePath(e.RenderingEnvironment, e.Projection, geometry);

			float thickness = GetAirspaceAlterationThickness((float)e.Projection.RoughPixelsPerNauticalMile);
			RenderAirspaceAlterations(e.Context, airspace, path, thickness, alterations);
		}

		/// <summary>
		/// Draws lines representing things like temporary notams and ORS closures on an airspace edge
		/// <param name="airspace">The airspace being rendered</param>
		/// <param name="path">The airspace edges</param>
		/// <param name="thickness">Thickness of the alterations</param>
		/// <param name="alterations">
		/// The alterations rendering details
		/// </param>
		/// </summary>
		public static void RenderAirspaceAlterations(DrawingContext context, AirspaceEntity airspace, GraphicsPath path, float thickness, AirspaceAlterations alterations)
		{

			bool hasActiveNotams = false;
			bool hasDeactivatedNotams = false;
			bool hasOtherChanges = false;

			foreach(Notam notam in alterations.Notams)
			{
				// CD and AW second codes count as deactivation and are checked before the
				// activation test, so they never count as activated.
				if(notam.Code2 == "CD" || notam.Code2 == "AW")
				{
					hasDeactivatedNotams = true;
				}
				else if(NotamInterpretation.IsCode2Activated(notam.Code2))
				{
					hasActiveNotams = true;
				}
				else
				{
					hasOtherChanges = true;
				}
			}

			// Any AUP change at all marks the airspace as activated, whatever the change holds.
			foreach(AupAirspaceChange _ in alterations.AupChanges)
			{
				hasActiveNotams = true;
			}

			// Overall, do a bit of tweaking to make the active airspaces clearer

			if(airspace.Type == AirspaceType.Tma)
			{
				// TMA alteration lines are drawn at half thickness.
				thickness *= 0.5f;
			}

			if(hasActiveNotams)
			{
				// Each alteration kind is drawn as a half-transparent line inside the edge;
				// several kinds are drawn in this order, with later ones over earlier ones.
				DrawLineInsidePath(context, path, Color.FromArgb(125, PelroZoColorTable.ActivatedColor), thickness);
			}

			if(hasDeactivatedNotams)
			{
				DrawLineInsidePath(context, path, Color.FromArgb(125, PelroZoColorTable.DeactivatedColor), thickness);
			}

			if(hasOtherChanges)
			{
				DrawLineInsidePath(context, path, Color.FromArgb(125, PelroZoColorTable.ChangedColor), thickness);
			}
		}

		private static void DrawLineInsidePath(DrawingContext context, GraphicsPath path, Color color, float thickness)
		{
			PelroZoPen pen = new(color, thickness);
			context.StrokeInsidePath(path, pen);
		}

		private static void LabelFis(RenderEntityEventArgs e, AirspaceEntity airspace, PointF[] outerPolygon)
		{
			// Format the text
			string labelText = airspace.RadioStations[0].Callsign + Environment.NewLine + RadioService.FormatFrequency(airspace.RadioStations[0].FrequencyMhz, false);

			// Centre is the centroid of the polygon
			PointF center = PolygonUtilities.ComputeCentroid(outerPolygon);

			// Measure the text and centre it on the centroid
			Font font = e.Fonts.LargeFont;
			Size measurement = e.Context.MeasureText(labelText, font);

			Rectangle location = new(
				(int)center.X - measurement.Width / 2, (int)center.Y - measurement.Height / 2,
				measurement.Width, measurement.Height);

			// It has to all be in the outer polygon (Eg: Hainan UIR has to be skipped at this point)
			if(PolygonUtilities.PointInPolygon(outerPolygon, location.Location) &&
				PolygonUtilities.PointInPolygon(outerPolygon, new PointF(location.Right, location.Y)) &&
				PolygonUtilities.PointInPolygon(outerPolygon, new PointF(location.X, location.Bottom)) &&
				PolygonUtilities.PointInPolygon(outerPolygon, new PointF(location.Right, location.Bottom)))
			{
				IndependentText.DrawOutlinedText(e.Context, labelText, font, location,
					TextHAlign.Center, TextVAlign.Middle, true,
					ColorUtility.DarkGreen, ColorUtility.White);
			}
		}

		public static void RenderAllAggregateAirspace(RenderEntityEventArgs e, ChartRenderer renderer, List<AirspaceAggregation> aggregations,
													  bool weekendView)
		{
			ChartRenderer.GetAirspacePenSizes((float)e.Projection.RoughPixelsPerNauticalMile, (float)e.Projection.Scale, out float thinPenSize, out float fillPenSize);

			List<List<IntPoint>> allAggregatePolygons = new();

			// The constructor takes miter limit 2 and arc tolerance 0.25, so rounded joins are
			// built from fairly fine arc steps.
			ClipperOffset clipperOffset = new(2, 0.25f); // The only way to do this properly is through line rasterization again

			foreach(AirspaceAggregation aggregation in aggregations)
			{
				// The list is reused across aggregations, so it must be emptied before the next
				// aggregation's geometries are added.
				allAggregatePolygons.Clear();

				foreach(AreaGeometry aggregateGeometry in aggregation.Geometries)
				{
					ClipperBridge.AddPolygonsToPolygonList(allAggregatePolygons, e.RenderingEnvironment, e.Projection, aggregateGeometry);
				}

				// AddPath acts additively with polygons added previously
				clipperOffset.Clear();
				// Clear is needed first because AddPaths adds to what is already held; without it
				// each aggregation would also draw every earlier aggregation's shapes.
				clipperOffset.AddPaths(allAggregatePolygons, JoinType.jtRound, EndType.etClosedPolygon);

				List<List<IntPoint>> solutionPolygonsPlusGap = new();
				// The delta of 10 grows each merged outline outward in Clipper integer units, so
				// neighbouring areas of one aggregation overlap and union into one shape instead
				// of leaving hairline gaps.
				clipperOffset.Execute(ref solutionPolygonsPlusGap, 10);

				// It would be good if ClipperOffset had an execute function that took an initially empty RectangleF and expanded it into the correct bounds
				// We'd use that to make solutionPolygonsPlusGap the result of solutionPolygons clipped to the screen

				// Until then, the clipper library isn't capable of doing a bounds check on a polygon - it insists on being handed both polygons so it can get the bounds of the smaller one
				RectangleF clippingBounds = e.Projection.GetClientBoundsInPlatformCoordinates();

				// The bounds are always the client area, so the aggregate polygons are always
				// clipped to the screen.
				RenderAggregateAirspacePolygons(e.Context, renderer, aggregation.TemplateAirspace, solutionPolygonsPlusGap, clippingBounds, thinPenSize, fillPenSize, weekendView, e.LabelContext);
			}
		}

		public static void RenderAggregateAirspacePolygons(DrawingContext context, ChartRenderer renderer, AirspaceEntity templateAirspace,
														   List<List<IntPoint>> solutionPolygons, RectangleF screenClip,
														   float defaultThinPenSize, float defaultFillPenSize, bool weekendView, LabelContext labelContext)
		{
			AirspaceRenderFlags flags = AirspaceRenderFlags.None;

			if(weekendView && templateAirspace.Active == AirspaceActive.OnlyAtWeekends)
			{
				flags |= AirspaceRenderFlags.DrawFaded;
			}

			PelroZoBrush fillBrush = renderer.CreateAirspaceAggregateBrush(templateAirspace, defaultThinPenSize, defaultFillPenSize, flags, out float actualPenSize, out PelroZoPen penTemplate);

			if(fillBrush == null && penTemplate == null)
			{
				return;
			}

			if(!screenClip.IsEmpty)
			{
				// We're clipping - expand the clipping bounds slightly, by about the same amount the solutionPolygons gained
				// earlier - this should ensure that non-aggregate airspaces draw basically in the same place
				// this is not perfect but it's quick and good enough to keep things looking consistent
				// Without this, the airspace gets clipped to within a weird little margin inside the screen

				// Clipper only clips polygons, and our rendering primitive is paths
				Clipper clipper = new(0);

				clipper.AddPaths(solutionPolygons, PolyType.ptSubject, true);

				// The clip rectangle is inflated by the pen size plus 2 so the clipped edge falls
				// outside the screen and no outline shows along the visible border; for a 3 pixel
				// pen the rectangle grows 5 pixels on each side.
				screenClip.Inflate(actualPenSize + 2, actualPenSize + 2);
				PointF[] clipPolygon = new[]
				{
					new PointF(screenClip.X, screenClip.Y),
					new PointF(screenClip.Right, screenClip.Y),
					new PointF(screenClip.Right, screenClip.Bottom),
					new PointF(screenClip.X, screenClip.Bottom)
				};

				clipper.AddPaths(new List<List<IntPoint>> { ClipperBridge.PointsToIntPoints(clipPolygon) }, PolyType.ptClip, true);

				List<List<IntPoint>> clippedResult = new();
				// Even-odd filling is used for the intersection, so where merged shapes still
				// overlap an even number of times the overlap counts as outside.
				clipper.Execute(ClipType.ctIntersection, clippedResult, PolyFillType.pftEvenOdd);

				solutionPolygons = clippedResult;
			}

			// GetSharedPath hands back the context's path emptied; what is added to it stays
			// valid until the next GetSharedPath call.
			GraphicsPath polyPath = context.GetSharedPath();

			TransformClipperPolygonsToPath(polyPath, solutionPolygons);

			if(fillBrush != null)
			{
				context.FillPathEdges(polyPath, fillBrush, actualPenSize);
			}

			// We don't call GraphicsPath.Reset here, it's done by the next FillAggregatedAirspaceList or RenderAirspace call

			if(penTemplate != null)
			{
				context.DrawPath(polyPath, null, penTemplate);
			}
		}

		private static void TransformClipperPolygonsToPath(GraphicsPath path, List<List<IntPoint>> polygons)
		{
			// The loop body is empty, so no Clipper polygon is added to the path, which stays as
			// empty as GetSharedPath handed it over.
			foreach(List<IntPoint> polygon in polygons)
			{
			}
		}

		public static void GetAirspaceLabelText(AirspaceEntity airspace, out string text, out string alternateText)
		{
			string friendlyVerticalGeometry = AirspaceEntity.FormatFriendlyVerticalGeometry(airspace.VerticalGeometry, false, false);
			alternateText = null;

			// For a FIS with exactly one radio station the label is its callsign and frequency,
			// and the frequency alone is the shorter alternative.
			if(airspace.Type == AirspaceType.FreeformFlightInformationService && airspace.SubType == "FIS" && airspace.RadioStations.Length == 1)
			{
				alternateText = RadioService.FormatFrequency(airspace.RadioStations[0].FrequencyMhz, false);
				text = airspace.RadioStations[0].Callsign + " " + alternateText;
			}
			// Special case for glider site traffic zones - only labelled with the top height
			else if(airspace.Type == AirspaceType.AirTrafficZone && airspace.SubType.Length == 0)
			{
				// Ground-based traffic zones with no subtype show only their top, plus the maximum
				// top in brackets when one is set.
				if(airspace.VerticalGeometry.Bottom.Value == 0)
				{
					text = FormattingOptions.Default.FormatLevel(airspace.VerticalGeometry.Top, false, false, false);
					if(airspace.VerticalGeometry.TopMax != VerticalPosition.Invalid)
					{
						text += " (" + FormattingOptions.Default.FormatLevel(airspace.VerticalGeometry.TopMax, false, false, false) + ")";
					}
				}
				else
				{
					text = friendlyVerticalGeometry;
				}
			}
			else if(airspace.Type == AirspaceType.AerialSportingActivity)
			{
				// Most aerial sporting areas look too messy if we use the full text, so only label them with their vertical limits
				text = friendlyVerticalGeometry;
			}
			else if(airspace.Type == AirspaceType.Fir)
			{
				if(airspace.VerticalGeometry.Bottom.Value == 0)
				{
					// FIRs typically already have their name rendered in their name, so no need to spit it out again
					// UIRs and UTAs don't have their name in their text
					text = airspace.GetChartNameLabel();
				}
				else
				{
					// Shouldn't happen, but you never know
					text = airspace.GetChartNameLabel() + " " + friendlyVerticalGeometry;
					alternateText = friendlyVerticalGeometry;
				}
			}
			else
			{
				text = airspace.GetChartNameLabel() + " " + friendlyVerticalGeometry;
				alternateText = friendlyVerticalGeometry;
			}
		}

		private static void LabelAirspace(RenderEntityEventArgs e, AirspaceEntity airspace, ChartRenderer renderer, AreaGeometry geometry, PointF[] polygon, PelroZoPen pen)
		{
			// Labels are never requested during render-ahead jobs.
			if(e.Job.IsRenderAhead)
			{
				return;
			}

			PelroZoLabelStyle style = renderer.GetEntityLabelStyle(airspace, e.Projection.Scale, e.Printing);
			if(style.IsEmpty)
			{
				return;
			}

			GetAirspaceLabelText(airspace, out string text, out string alternateText);

			int lineWeight = 0;
			if(pen != null)
			{
				// Half the pen thickness, rounded up, keeps the label clear of the outline; a 3
				// pixel pen gives 2.
				lineWeight = (int)Math.Ceiling(pen.Thickness / 2);
			}

			if(geometry is CircleGeometry cgeom)
			{
				// Drawing a label over all that data ruins the airspace, so stick the label in the centre
				// (it doesn't need an offset strategy, the renderer knows to stick non-FIR circle geometries in the middle

				Rectangle roundedBounds = PolygonUtilities.GetPolygonBounds(MapDrawingUtilities.ProjectPositions(null, e.Projection, cgeom)).Round();

				bool prohibitive = false;

				// If it's a probibitive area, that means it has a much bigger outline, so request a bigger label to be safe
				// If the label is too small or there's not enough space, it'll be omitted apppropriately
				// Similarly the drawing strategy below needs the bigger outline to draw the label over the inside of
				if(airspace is NotamDefaultAirspace nair && nair.Notam.Code1 == "WU")
				{
					prohibitive = true;
				}

				Point centerPoint = new(roundedBounds.X + roundedBounds.Width / 2, roundedBounds.Y + roundedBounds.Height / 2);
				MapLabelAlignmentStrategy strat = MapLabelAlignmentStrategy.CreateCircle(centerPoint, roundedBounds.Width / 2, lineWeight, prohibitive);
				// The alternative text is dropped when it equals the main text, so the label
				// context has no duplicate to fall back to.
				e.LabelContext.AddLabel(new MapRequestedLabel(text, style, strat) { AlternativeText = ( alternateText == text ? null : alternateText ) });
			}
			else
			{
				// Any other polygonal geometry - this has an offset route automatically
				MapLabelAlignmentStrategy strat = MapLabelAlignmentStrategy.CreatePolygonEdge(polygon, lineWeight);
				e.LabelContext.AddLabel(new MapRequestedLabel(text, style, strat) { AlternativeText = ( alternateText == text ? null : alternateText ) });
			}
		}

		public static void FillOrthographicAirspaceView(AirspaceEntity airspace, ChartRenderer renderer, DrawingContext context, PointF[] bounds, AirspaceEdgeDrawMode edgeDrawMode, bool weekendView, float opacityMultiplier, float terrainElevationPoint)
		{
			AirspaceRenderFlags actualFlags = AirspaceRenderFlags.None;

			if(weekendView && airspace.Active == AirspaceActive.OnlyAtWeekends)
			{
				actualFlags |= AirspaceRenderFlags.DrawFaded;
			}

			// Because chopped-off airspaces come out as weird 4-pointed polygons, it may be easier to just fill it with a rectangle
			RectangleF boundingBox = RectangleF.Empty;
			if(bounds.Length == 4)
			{
				// A four-point outline is taken as a rectangle from its first three corners; a
				// negative height is clamped to zero, which leaves the box empty and falls back to
				// the polygon.
				boundingBox = new RectangleF(bounds[0].X, bounds[0].Y, bounds[1].X - bounds[0].X, Math.Max(bounds[2].Y - bounds[0].Y, 0f));
			}

			PelroZoBrush brush = renderer.CreateAirspaceFillBrush(airspace, actualFlags, out AirspaceFillRule _);
			// Areas being aggregated get no fill here, since the merged fill is drawn elsewhere.
			if(brush != null && edgeDrawMode != AirspaceEdgeDrawMode.IsBeingAggregated)
			{
				brush = PelroZoBrush.ApplyOpacityMultiplier(brush, opacityMultiplier);
				if(boundingBox.IsEmpty)
				{
					context.DrawPolygon(bounds, brush, null);
				}
				else
				{
					context.DrawRectangle(boundingBox, brush, null);
				}
			}

			// Airspace edges should be a standard zoom level (which is equivalent to default MM size) to make them look consistent between zoom levels
			ChartRenderer.GetAirspacePenSizes(ScaledRendering.MM(3), 500000f, out float thinPenSize, out float _);

			PelroZoPen pen = renderer.CreateAirspaceOutlinePen(airspace, thinPenSize, actualFlags);
			if(pen != null)
			{
				pen.Color = ColorUtility.FromArgb((int)( pen.Color.A * opacityMultiplier ), pen.Color);
				pen.OutlineColor = ColorUtility.FromArgb((int)( pen.OutlineColor.A * opacityMultiplier ), pen.OutlineColor);

				if(edgeDrawMode == AirspaceEdgeDrawMode.WillBeAggregated)
				{
					// Outlines that will be aggregated are drawn at a tenth of their alpha so the
					// merged outline dominates.
					pen.Color = ColorUtility.FromArgb(pen.Color.A / 10, pen.Color);
				}

				pen.Thickness = (float)Math.Round(pen.Thickness);
				if(pen.DashStyle == PelroZoDashStyle.CloseDots)
				{
					// Non-optimal but don't have enough time to refactor this - makes no difference to results
					// Also only happens with airfields which generally don't appear on top of graphs, so the draw call being very very slow-ish shouldn't be noticeable
					using(GraphicsPath path = new())
					{
						path.AddPolygon(bounds);
						context.StrokeInsidePath(path, pen);
					}
				}
				else if(boundingBox.IsEmpty)
				{
					context.DrawPolygon(bounds, null, pen);
				}
				else
				{
					context.DrawRectangle(boundingBox, null, pen);
				}
			}

			// Now for the fun part - the fact that in 3D it's possible to be physically above an airspace!!

			if(airspace.Type == AirspaceType.SportingArea && !boundingBox.IsEmpty && pen != null)
			{
				// Draw a symbol in the centre of the area to indicate something about its class
				if(!float.IsNaN(terrainElevationPoint) && terrainElevationPoint < boundingBox.Bottom)
				{
					// Try and chop off the illogical part of the airspace so that we can draw the symbol near the cut boundary and make things clearer
					float heightOccludedUnderTerrain = boundingBox.Bottom - terrainElevationPoint;
					// The part hidden under terrain is removed only when some of the box is left
					// above it; otherwise the full box is kept.
					if(boundingBox.Height > heightOccludedUnderTerrain)
					{
						boundingBox.Height -= heightOccludedUnderTerrain;
					}
				}

				Color opaqueColor = ColorUtility.FromArgb(255, pen.Color);

				// Size it as the pen size but don't let it get too big or too small
				float size = Math.Min(boundingBox.Width - ScaledRendering.MM(2), ScaledRendering.MM(6));
				// The symbol is at most 6 mm and 2 mm narrower than the box, so a box 2 mm wide or
				// less draws no symbol.
				if(size <= 0) // Too narrow to read
				{
					return;
				}

				PointF center = new(boundingBox.X + boundingBox.Width / 2, Math.Max(boundingBox.Top, 0) + size);

				if(airspace.IsWinchLaunching())
				{
					center = new PointF(boundingBox.X + boundingBox.Width / 2, Math.Max(boundingBox.Y + boundingBox.Height / 2, 0 + size / 2));
					SportingAreaRendering.DrawGliderSymbol(context, center, size, opaqueColor);
				}
				else if(airspace.IsParachuteDropzone())
				{
					// Parachute symbols sit at least 1.7 symbol sizes below the visible top.
					center.Y = Math.Max(center.Y, Math.Max(boundingBox.Top, 0) + size * 1.7f);
					SportingAreaRendering.DrawParachuteSymbol(context, center, size, opaqueColor, 0);
				}
				else if(airspace.IsHangGliding() || airspace.IsParaGliding())
				{
					// Not too big thanks
					size = Math.Min(size, ScaledRendering.MM(4));

					// Put it a bit closer to the centre, so that the drawPlane next to it doesn't draw over it
					center = new PointF(boundingBox.X + boundingBox.Width / 2, Math.Max(boundingBox.Y + boundingBox.Height / 2, 0 + size / 2));

					if(airspace.IsHangGliding())
					{
						SportingAreaRendering.DrawHangGliderSymbol(context, center, size, opaqueColor);
					}
					else
					{
						SportingAreaRendering.DrawParaGliderSymbol(context, center, size, opaqueColor);
					}
				}
			}
		}

		public static bool ShouldDisplayAirspaceInVirtualRadar(AirspaceEntity airspace, DataManager dataManager, MappingOptions mappingOptions, NotamMappingOptions notamMappingOptions)
		{
			// Note that this same method is used by the Aviation Explorer - don't refer to ctx.Legend etc., that will be null when the Aviation Explorer is running!

			if(!mappingOptions.CurrentMappingOptions.AirspacePassesApplicabilityControls(airspace))
			{
				return false;
			}

			// Don't render FIRs or FISes, they clutter the screen
			if(airspace.Type == AirspaceType.Fir || airspace.Type == AirspaceType.FreeformFlightInformationService)
			{
				return false;
			}

			if(airspace.Type == AirspaceType.SegregatedAirspace)
			{
				// Segregated airspace shows in the radar view only for transponder, radio, bird
				// zones or low-level routes.
				return ( AirspaceEntity.IsTransponderMandatoryZone(airspace) ||
						AirspaceEntity.IsRadioMandatoryZone(airspace) || AirspaceEntity.IsBirdZone(airspace) || airspace.SubType == "Low-Level Route" );
			}
			else
			{
				// Finally check Notams
				if(airspace is NotamDefaultAirspace nair && nair.Notam != null)
				{
					// If they don't have the NOTAM overlay turned on, don't draw NOTAMs
					if(mappingOptions != null && !mappingOptions.CurrentMappingOptions.ShowNotam)
					{
						return false;
					}

					// Only NOTAMs that have graphical representation objects are drawn
					if(!( nair.Notam.OverrideRepresentation is NotamGraphicalRepresentation ))
					{
						return false;
					}

					// Don't render the outlines of OBST/OBSTNR - it makes the radio mast show up as a visible airspace
					if(nair.Notam.Code1 == "OB" || nair.Notam.Code1 == "OL")
					{
						return false;
					}

					return true;
				}

				return true;
			}
		}

	}
}
