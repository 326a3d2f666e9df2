using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ClipperLib;
using Garvelix.Mapping;
using Garvelix.PelroZo.Mapping;

namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// Widens a line (a taxiway's centreline) into the paved surface around it, of a width in
	/// metres typed by the user, through the Clipper library's offsetting. PreviewGeometry is
	/// raised with the surface whenever the width or the ends change.
	/// </summary>
	partial class BufferPolylineWindow : Form
	{
		/// <summary>
		/// Clipper works in whole units, so the line is projected at this many units per metre.
		/// </summary>
		private const double UnitsPerMetre = 100;

		private PolylineGeometry polyline;
		private MercatorProjection projection;

		public event EventHandler<PositionsEventArgs> PreviewGeometry;

		/// <param name="projection">The map's projection; a copy of it, centred on the line and
		/// unrotated, is the plane the line is widened in.</param>
		/// <param name="width">The width of the surface in metres.</param>
		/// <param name="roundEnds">Whether the surface is rounded beyond the ends of the line,
		/// rather than cut square at them.</param>
		public BufferPolylineWindow(PolylineGeometry polyline, MercatorProjection projection, double width, bool roundEnds)
		{
			this.polyline = polyline;
			this.projection = projection;

			InitializeComponent();

			numericWidth.Value = Math.Max(numericWidth.Minimum, Math.Min(numericWidth.Maximum, (decimal)width));
			checkRoundEnds.Checked = roundEnds;
		}

		/// <summary>
		/// The surface: the line widened by half the width to each side. The path gives its
		/// positions as text, one a line.
		/// </summary>
		public MultiplePointsGeometry CreatePolygon(out string polygonPath)
		{
			EarthPosition[] points = polyline.Points;

			MercatorProjection plane = projection.Clone();
			plane.Rotation = 0;
			plane.CentrePoint = points[0];
			plane.PixelsPerMile = 1852 * UnitsPerMetre;

			List<IntPoint> path = new List<IntPoint>(points.Length);
			foreach (EarthPosition point in points)
			{
				PointF local = plane.WorldToLocal(point);
				path.Add(new IntPoint((long)Math.Round(local.X), (long)Math.Round(local.Y)));
			}

			ClipperOffset offset = new ClipperOffset();
			offset.AddPaths(new List<List<IntPoint>> { path }, JoinType.jtRound, checkRoundEnds.Checked ? EndType.etOpenRound : EndType.etOpenButt);
			List<List<IntPoint>> solution = new List<List<IntPoint>>();
			offset.Execute(ref solution, (double)numericWidth.Value / 2 * UnitsPerMetre);

			// The outline is the ring of the largest area; a line that crosses itself leaves
			// holes, which follow it.
			solution.Sort((a, b) => Math.Abs(Area(b)).CompareTo(Math.Abs(Area(a))));

			List<EarthPosition> positions = new List<EarthPosition>();
			List<int> startIndices = new List<int>();
			List<string> lines = new List<string>();
			foreach (List<IntPoint> ring in solution)
			{
				startIndices.Add(positions.Count);
				foreach (IntPoint point in ring)
				{
					EarthPosition position = plane.LocalToWorld(new PointF(point.X, point.Y));
					positions.Add(position);
					lines.Add(position.ToPlainString());
				}
			}

			polygonPath = string.Join(Environment.NewLine, lines.ToArray());

			if (startIndices.Count > 1)
				return new HolyPolygonGeometry(positions.ToArray(), startIndices.ToArray());

			return new PolygonGeometry(positions.ToArray());
		}

		private static double Area(List<IntPoint> ring)
		{
			double area = 0;
			for (int index = 0; index < ring.Count; index++)
			{
				IntPoint a = ring[index];
				IntPoint b = ring[(index + 1) % ring.Count];
				area += (double)a.X * b.Y - (double)b.X * a.Y;
			}
			return area / 2;
		}

		private void OnFieldChanged(object sender, EventArgs e)
		{
			string polygonPath;
			PreviewGeometry?.Invoke(this, new PositionsEventArgs(CreatePolygon(out polygonPath), null));
		}
	}
}
