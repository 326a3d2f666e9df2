using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Garvelix.Aviation;
using Garvelix.Mapping;
using Garvelix.PelroZo.Drawing;
using Garvelix.PelroZo.Mapping;

namespace DataCreator.Editors
{
	/// <summary>
	/// The kinds of geometry the input layer draws, and so how many taps it takes and what it
	/// commits.
	/// </summary>
	internal enum GeometryInputMode
	{
		/// <summary>One tap places the point and commits a PositionGeometry.</summary>
		SinglePoint,
		/// <summary>Two or more points, committed as a PolylineGeometry by Enter.</summary>
		Polyline,
		/// <summary>Three or more points, committed as a PolygonGeometry by Enter.</summary>
		Polygon,
		/// <summary>Three or more points give a polygon; exactly two give a circle about the first
		/// through the second.</summary>
		PolygonOrCircle,
		/// <summary>The two runway ends, a point on its edge for the width, then up to two
		/// displaced thresholds: three to five points as a PolylineGeometry, committed by Enter or
		/// by the fifth tap.</summary>
		Runway,
		/// <summary>Two points as a PolylineGeometry, committed by the second tap.</summary>
		RunwayRedraw,
	}

	/// <summary>
	/// How a tapped point is moved before it is added.
	/// </summary>
	internal enum SnapMode
	{
		None,
		/// <summary>Onto a vertex near the tap: of the points drawn so far, the preview geometry or
		/// the airfield detail on the map.</summary>
		ExistingVertex,
		/// <summary>The new side turns to the nearest multiple of 10 degrees true.</summary>
		Angle10,
		/// <summary>The first side is drawn freely; each later side turns to the nearest multiple
		/// of 45 degrees from it, so the outline stays square.</summary>
		Angle45,
		/// <summary>The new side turns to the nearest multiple of 45 degrees from
		/// SnapAngleCustom.</summary>
		AngleCustom,
	}

	internal class PositionsEventArgs : EventArgs
	{
		public PositionsEventArgs(Geometry geometry, object[] properties)
		{
			this.Geometry = geometry;
			this.Properties = properties;
		}

		public Geometry Geometry { get; private set; }

		/// <summary>
		/// What the activation was given, handed back unchanged.
		/// </summary>
		public object[] Properties { get; private set; }
	}

	/// <summary>
	/// The drawing tool of the airfield mapper: while active, taps on the map add points to a new
	/// or edited geometry, Enter (ProcessReturnKey) commits it through the activation's handler
	/// and deactivating cancels it. Points of the edited geometry can be dragged, and a tap on one
	/// of its sides inserts a point. Tapped points are snapped as SnapMode says, and always onto
	/// the snap positions of the activation when near them.
	/// </summary>
	internal class InputLayer : MapOverlay
	{
		private bool active;
		private bool editing;
		private GeometryInputMode mode;
		private object[] properties;
		private EarthPosition[] snapPositions;
		private EventHandler<PositionsEventArgs> commit;
		private readonly List<EarthPosition> positions = new List<EarthPosition>();
		private Geometry previewGeometry;
		private SnapMode snapMode;
		private double snapAngleCustom;
		private string instructions = string.Empty;

		private PointF? hoverPoint;
		private int dragIndex = -1;

		public InputLayer()
		{
			Layer = 20;
		}

		public event EventHandler ActiveChanged;

		public event EventHandler InstructionsChanged;

		public bool Active
		{
			get { return active; }
			set
			{
				if (value == active)
					return;

				active = value;
				if (!active)
				{
					positions.Clear();
					properties = null;
					snapPositions = null;
					commit = null;
					editing = false;
					dragIndex = -1;
				}

				ActiveChanged?.Invoke(this, EventArgs.Empty);
				UpdateInstructions();
				Invalidate();
			}
		}

		public string Instructions
		{
			get { return instructions; }
		}

		/// <summary>
		/// The points drawn so far. A caller that adds to them directly calls ProcessReturnKey to
		/// commit them.
		/// </summary>
		public List<EarthPosition> Positions
		{
			get { return positions; }
		}

		/// <summary>
		/// A geometry shown beneath the drawing, such as the polygon a hole is cut into; its
		/// vertices can be snapped to.
		/// </summary>
		public Geometry PreviewGeometry
		{
			get { return previewGeometry; }
			set
			{
				previewGeometry = value;
				Invalidate();
			}
		}

		public SnapMode SnapMode
		{
			get { return snapMode; }
			set { snapMode = value; }
		}

		/// <summary>
		/// The true bearing, in degrees, that AngleCustom snaps to.
		/// </summary>
		public double SnapAngleCustom
		{
			get { return snapAngleCustom; }
			set { snapAngleCustom = value; }
		}

		/// <summary>
		/// Starts drawing a new geometry. The default positions are its first points (e.g. the
		/// runway a circuit starts from); taps near a snap position land on it.
		/// </summary>
		public void ActivateNew(GeometryInputMode mode, object[] props, EarthPosition[] snap, EarthPosition[] defaults, EventHandler<PositionsEventArgs> commit)
		{
			Activate(mode, props, snap, commit, defaults, false);
		}

		/// <summary>
		/// Starts editing the given points (for a circle: its centre and a point on its edge).
		/// </summary>
		public void ActivateEdit(List<EarthPosition> positions, GeometryInputMode mode, object[] props, EventHandler<PositionsEventArgs> commit)
		{
			Activate(mode, props, null, commit, positions, true);
		}

		private void Activate(GeometryInputMode mode, object[] props, EarthPosition[] snap, EventHandler<PositionsEventArgs> commit, IEnumerable<EarthPosition> initial, bool editing)
		{
			// A drawing in progress is dropped, as Escape would.
			Active = false;

			this.mode = mode;
			this.properties = props;
			this.snapPositions = snap;
			this.commit = commit;
			this.editing = editing;
			if (initial != null)
				positions.AddRange(initial);

			Active = true;
		}

		/// <summary>
		/// Enter: commits the geometry when it has enough points; otherwise drawing goes on.
		/// </summary>
		public void ProcessReturnKey()
		{
			if (!active)
				return;

			Geometry geometry = CreateGeometry();
			if (geometry == null)
			{
				UpdateInstructions();
				return;
			}

			PositionsEventArgs args = new PositionsEventArgs(geometry, properties);
			EventHandler<PositionsEventArgs> handler = commit;

			// The layer is free again before the handler runs, so the handler can start the next
			// drawing.
			Active = false;
			handler?.Invoke(this, args);
		}

		/// <summary>
		/// The geometry the points make in the current mode, or null when there are too few.
		/// </summary>
		private Geometry CreateGeometry()
		{
			EarthPosition[] points = positions.ToArray();
			switch (mode)
			{
				case GeometryInputMode.SinglePoint:
					return points.Length >= 1 ? new PositionGeometry(points[points.Length - 1]) : null;
				case GeometryInputMode.Polyline:
					return points.Length >= 2 ? new PolylineGeometry(points) : null;
				case GeometryInputMode.Polygon:
					return points.Length >= 3 ? new PolygonGeometry(points) : null;
				case GeometryInputMode.PolygonOrCircle:
					if (points.Length == 2)
						return new CircleGeometry(points[0], GreatCircle.CalculateDistance(points[0], points[1]));
					return points.Length >= 3 ? new PolygonGeometry(points) : null;
				case GeometryInputMode.Runway:
					return points.Length >= 3 ? new PolylineGeometry(points) : null;
				case GeometryInputMode.RunwayRedraw:
					return points.Length == 2 ? new PolylineGeometry(points) : null;
			}

			return null;
		}

		/// <summary>
		/// The number of points after which the geometry commits without Enter, or 0.
		/// </summary>
		private int AutomaticCommitCount
		{
			get
			{
				switch (mode)
				{
					case GeometryInputMode.SinglePoint: return 1;
					case GeometryInputMode.RunwayRedraw: return 2;
					case GeometryInputMode.Runway: return 5;
				}
				return 0;
			}
		}

		#region Gestures

		public override bool WouldLikeGesture(MapGestureType type, PointF location, object data)
		{
			if (!active)
				return false;

			if (type == MapGestureType.Tap || type == MapGestureType.DoubleTap)
				return true;

			// A pan that starts on a point drags the point; any other pan moves the map.
			if (type == MapGestureType.Pan)
			{
				dragIndex = FindVertex(location);
				return dragIndex != -1;
			}

			return false;
		}

		public override void TouchTap(PointF point)
		{
			if (!active)
				return;

			int insertAt = editing && FindVertex(point) == -1 ? FindSide(point) : -1;
			if (insertAt != -1)
			{
				positions.Insert(insertAt, SnapPosition(point, insertAt, -1));
			}
			else
			{
				positions.Add(SnapPosition(point, positions.Count, -1));
			}

			UpdateInstructions();
			Invalidate();

			int automatic = AutomaticCommitCount;
			if (automatic != 0 && positions.Count >= automatic)
				ProcessReturnKey();
		}

		public override void TouchDoubleTap(PointF point)
		{
			// Quick taps are points too.
			TouchTap(point);
		}

		public override void TouchPanMoved(PointF untransformedCurrentPoint, PointF currentPoint, PointF delta, int numberOfTouches)
		{
			if (!active || dragIndex < 0 || dragIndex >= positions.Count)
				return;

			positions[dragIndex] = SnapPosition(currentPoint, dragIndex, dragIndex);
			Invalidate();
		}

		public override void TouchPanStopped(PointF finalPoint, PointF delta, PointF velocity, int numberOfTouches)
		{
			dragIndex = -1;
			Invalidate();
		}

		public override void OnAddedToMap()
		{
			Map.MouseMove += OnMapMouseMove;
			Map.MouseLeave += OnMapMouseLeave;
		}

		public override void OnRemovedFromMap()
		{
			Map.MouseMove -= OnMapMouseMove;
			Map.MouseLeave -= OnMapMouseLeave;
		}

		private void OnMapMouseMove(object sender, MouseEventArgs e)
		{
			hoverPoint = new PointF(e.X, e.Y);
			if (active)
				Invalidate();
		}

		private void OnMapMouseLeave(object sender, EventArgs e)
		{
			hoverPoint = null;
			if (active)
				Invalidate();
		}

		#endregion

		#region Snapping

		private float SnapRadius
		{
			get { return ScaledRendering.MM(3); }
		}

		/// <summary>
		/// The index of the drawn point within the snap radius of a screen point, or -1.
		/// </summary>
		private int FindVertex(PointF point)
		{
			int found = -1;
			float best = SnapRadius;
			for (int index = 0; index < positions.Count; index++)
			{
				float distance = PolygonUtilities.CalculateDistance(point, Map.Projection.WorldToLocal(positions[index]));
				if (distance <= best)
				{
					best = distance;
					found = index;
				}
			}
			return found;
		}

		/// <summary>
		/// The index a point inserted into the side within the snap radius of a screen point would
		/// take, or -1. Closed shapes have a side from the last point back to the first.
		/// </summary>
		private int FindSide(PointF point)
		{
			int count = positions.Count;
			bool closed = mode == GeometryInputMode.Polygon || (mode == GeometryInputMode.PolygonOrCircle && count >= 3);
			int sides = closed ? count : count - 1;
			for (int side = 0; side < sides; side++)
			{
				PointF[] line = new PointF[] { Map.Projection.WorldToLocal(positions[side]), Map.Projection.WorldToLocal(positions[(side + 1) % count]) };
				if (PolygonUtilities.DistanceToPolyline(point, line) <= SnapRadius)
					return side + 1;
			}
			return -1;
		}

		/// <summary>
		/// Where a point tapped at a screen point goes as the point at index: onto a snap position
		/// near it, else as SnapMode says, the angle taken from the point before index. The point
		/// at ignoreIndex (one being dragged) is not snapped to.
		/// </summary>
		private EarthPosition SnapPosition(PointF point, int index, int ignoreIndex)
		{
			MercatorProjection projection = Map.Projection;
			EarthPosition tapped = projection.LocalToWorld(point);

			EarthPosition snapped;
			if (snapPositions != null && TryFindNearest(projection, point, snapPositions, -1, out snapped))
				return snapped;

			switch (snapMode)
			{
				case SnapMode.ExistingVertex:
					if (TryFindNearest(projection, point, EnumerateVertices(), ignoreIndex, out snapped))
						return snapped;
					break;

				case SnapMode.Angle10:
				case SnapMode.Angle45:
				case SnapMode.AngleCustom:
					if (index >= 1 && index - 1 < positions.Count)
						return SnapAngle(positions[index - 1], tapped, index);
					break;
			}

			return tapped;
		}

		/// <summary>
		/// Turns the side from anchor to the tapped position onto the nearest snapping bearing and
		/// takes the tapped position's foot on it, so the side keeps the length it has along that
		/// bearing.
		/// </summary>
		private EarthPosition SnapAngle(EarthPosition anchor, EarthPosition tapped, int index)
		{
			double step = snapMode == SnapMode.Angle10 ? 10 : 45;
			double reference = 0;
			if (snapMode == SnapMode.AngleCustom)
				reference = snapAngleCustom;
			else if (snapMode == SnapMode.Angle45)
			{
				if (index < 2 || positions.Count < 2)
					return tapped;
				reference = GreatCircle.CalculateHeading(positions[0], positions[1]);
			}

			double distance = GreatCircle.CalculateDistance(anchor, tapped);
			if (distance == 0)
				return tapped;

			double heading = GreatCircle.CalculateHeading(anchor, tapped);
			double snappedHeading = reference + Math.Round(BearingUtilities.Normalize180(heading - reference) / step) * step;
			double along = distance * Math.Cos((heading - snappedHeading) * EarthPosition.DEGTORAD);

			return GreatCircle.CalculatePosition(anchor, BearingUtilities.Normalize(snappedHeading), along);
		}

		/// <summary>
		/// The vertices that ExistingVertex snaps to: the points drawn so far (index into the
		/// positions first), the preview geometry's, and the airfield detail's on the map.
		/// </summary>
		private IEnumerable<EarthPosition> EnumerateVertices()
		{
			foreach (EarthPosition position in positions)
				yield return position;

			if (previewGeometry is MultiplePointsGeometry preview)
			{
				foreach (EarthPosition position in preview.GetPointsUnfiltered())
					yield return position;
			}

			if (Map.MapData == null)
				yield break;

			foreach (Entity entity in Map.MapData.MappedEntities)
			{
				if (entity is AirfieldDetail2D detail && detail.Geometry != null)
				{
					foreach (EarthPosition position in detail.Geometry.GetPointsUnfiltered())
						yield return position;
				}
				else if (entity is AirfieldSpotEntity spot)
				{
					yield return spot.Position;
				}
			}
		}

		private bool TryFindNearest(MercatorProjection projection, PointF point, IEnumerable<EarthPosition> candidates, int ignoreIndex, out EarthPosition nearest)
		{
			nearest = EarthPosition.Unknown;
			float best = SnapRadius;
			bool found = false;
			int index = 0;
			foreach (EarthPosition candidate in candidates)
			{
				if (index++ == ignoreIndex || !EarthPosition.IsValid(candidate))
					continue;

				float distance = PolygonUtilities.CalculateDistance(point, projection.WorldToLocal(candidate));
				if (distance <= best)
				{
					best = distance;
					nearest = candidate;
					found = true;
				}
			}
			return found;
		}

		#endregion

		#region Instructions

		private void UpdateInstructions()
		{
			string text = active ? CreateInstructions() : string.Empty;
			if (text != instructions)
			{
				instructions = text;
				InstructionsChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		private string CreateInstructions()
		{
			int count = positions.Count;
			string prefix = editing ? "Drag a point to move it, or tap a side to insert a point. " : string.Empty;
			const string finish = " Press Enter to finish, or Escape to cancel.";

			switch (mode)
			{
				case GeometryInputMode.SinglePoint:
					return "Tap the map to place the point. Press Escape to cancel.";
				case GeometryInputMode.Polyline:
					return prefix + (count == 0 ? "Tap the map where the line starts." : "Tap to add points to the line (" + count + " so far, 2 or more needed).") + finish;
				case GeometryInputMode.Polygon:
					return prefix + (count == 0 ? "Tap the map at the first corner." : "Tap to add corners (" + count + " so far, 3 or more needed).") + finish;
				case GeometryInputMode.PolygonOrCircle:
					return prefix + (count == 0 ? "Tap the map at the first corner, or at the centre of a circle." : "Tap to add corners (" + count + " so far); 2 points make a circle about the first, 3 or more a polygon.") + finish;
				case GeometryInputMode.Runway:
					switch (count)
					{
						case 0: return "Tap the threshold at one end of the runway. Press Escape to cancel.";
						case 1: return "Tap the threshold at the other end of the runway. Press Escape to cancel.";
						case 2: return "Tap a point on the edge of the runway, to give its width. Press Escape to cancel.";
						case 3: return "Tap a displaced threshold if there is one." + finish;
						default: return "Tap the other displaced threshold if there is one." + finish;
					}
				case GeometryInputMode.RunwayRedraw:
					return (count == 0 ? "Tap the first point." : "Tap the second point.") + " Press Escape to cancel.";
			}

			return string.Empty;
		}

		#endregion

		#region Drawing

		protected internal override void Draw(OverlayRenderEventArgs e, DrawingContext context, FontCache mapFonts, bool printing)
		{
			PortableProjection projection = e.Projection;
			PelroZoPen previewPen = new PelroZoPen(Color.Magenta, ScaledRendering.MM(0.4f), Color.White);

			if (previewGeometry is MultiplePointsGeometry preview)
			{
				PelroZoBrush brush = preview is AreaGeometry ? new PelroZoSolidBrush(Color.FromArgb(50, Color.Magenta)) : null;
				MapDrawingUtilities.DrawTwoDimensionalGeometry(context, e.RenderingEnvironment, projection, preview, brush, previewPen);
			}
			else if (previewGeometry != null)
			{
				DrawVertex(context, projection.WorldToLocalPlatform(previewGeometry.GetPosition()), previewPen);
			}

			if (!active)
				return;

			// While drawing, the point the mouse would add is shown as the next point.
			List<EarthPosition> shown = new List<EarthPosition>(positions);
			if (!editing && hoverPoint.HasValue && dragIndex == -1 && Map != null && Map.ClientRectangle.Contains(Point.Round(hoverPoint.Value)))
				shown.Add(SnapPosition(hoverPoint.Value, positions.Count, -1));

			PelroZoPen pen = new PelroZoPen(Color.Yellow, ScaledRendering.MM(0.5f), Color.Black);
			PointF[] points = new PointF[shown.Count];
			for (int index = 0; index < points.Length; index++)
				points[index] = projection.WorldToLocalPlatform(shown[index]);

			bool circle = mode == GeometryInputMode.PolygonOrCircle && shown.Count == 2;
			bool closed = mode == GeometryInputMode.Polygon || (mode == GeometryInputMode.PolygonOrCircle && shown.Count >= 3);
			if (circle)
			{
				double radius = GreatCircle.CalculateDistance(shown[0], shown[1]);
				MapDrawingUtilities.DrawTwoDimensionalGeometry(context, e.RenderingEnvironment, projection, new CircleGeometry(shown[0], radius), new PelroZoSolidBrush(Color.FromArgb(50, Color.Yellow)), pen);
			}
			else if (closed && points.Length >= 3)
			{
				context.DrawPolygon(points, new PelroZoSolidBrush(Color.FromArgb(50, Color.Yellow)), pen);
			}
			else if (points.Length >= 2)
			{
				context.DrawLines(pen, points);
			}

			for (int index = 0; index < points.Length; index++)
				DrawVertex(context, points[index], pen);

			if (snapPositions != null)
			{
				PelroZoPen snapPen = new PelroZoPen(Color.Cyan, ScaledRendering.MM(0.3f));
				foreach (EarthPosition position in snapPositions)
				{
					PointF point = projection.WorldToLocalPlatform(position);
					float radius = SnapRadius;
					context.DrawEllipse(new RectangleF(point.X - radius, point.Y - radius, radius * 2, radius * 2), null, snapPen);
				}
			}
		}

		private static void DrawVertex(DrawingContext context, PointF point, PelroZoPen pen)
		{
			float half = ScaledRendering.MM(0.8f);
			context.DrawRectangle(new RectangleF(point.X - half, point.Y - half, half * 2, half * 2), new PelroZoSolidBrush(Color.White), pen);
		}

		#endregion
	}
}
