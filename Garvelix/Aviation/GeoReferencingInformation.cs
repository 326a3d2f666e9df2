using System;
using System.Drawing;
using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>
	/// Places one page of a plate PDF on the Earth. The plate is a rectangle of the page, given
	/// in fractions of the page as it is read (after turning it by the orientation). Plate
	/// coordinates run from (0, 0) at its top left to (1, 1) at its bottom right.
	/// </summary>
	/// <remarks>
	/// Reference points tie plate coordinates to positions. The plate is taken to be an affine
	/// image of the Mercator projection (charts are conformal, so this holds closely over a
	/// plate's extent), fitted to the reference points by least squares; three points fit
	/// exactly.
	/// </remarks>
	public class GeoReferencingInformation
	{
		readonly int pageIndex;
		readonly float plateX, plateY, plateWidth, plateHeight;
		readonly GeoReferencePlateOrientation orientation;
		// Mercator coordinates (degrees of longitude) as a + b*x + c*y of the plate coordinates.
		readonly double[] toLongitude;
		readonly double[] toMercatorY;

		/// <param name="pageIndex">The zero-based page of the PDF.</param>
		/// <param name="plateX">The plate's left edge, as a fraction of the page's width.</param>
		/// <param name="plateY">The plate's top edge, as a fraction of the page's height.</param>
		/// <param name="plateWidth">The plate's width, as a fraction of the page's width.</param>
		/// <param name="plateHeight">The plate's height, as a fraction of the page's height.</param>
		/// <param name="platePoints">Reference points in plate coordinates.</param>
		/// <param name="worldPoints">The positions of the reference points, in the same order.</param>
		/// <exception cref="ArgumentException">If there are fewer than three reference points, the
		/// two lists differ in length, or the plate points lie on one line.</exception>
		public GeoReferencingInformation(int pageIndex, float plateX, float plateY, float plateWidth, float plateHeight, GeoReferencePlateOrientation orientation, PointF[] platePoints, EarthPosition[] worldPoints)
		{
			if(platePoints.Length < 3 || platePoints.Length != worldPoints.Length)
				throw new ArgumentException("Three or more reference points, each with a position, are needed.", nameof(platePoints));

			this.pageIndex = pageIndex;
			this.plateX = plateX;
			this.plateY = plateY;
			this.plateWidth = plateWidth;
			this.plateHeight = plateHeight;
			this.orientation = orientation;

			// Longitudes are taken round the first point's, so a plate across the dateline stays
			// continuous.
			double[] longitudes = new double[worldPoints.Length];
			double[] mercatorYs = new double[worldPoints.Length];
			for(int i = 0; i < worldPoints.Length; i++)
			{
				longitudes[i] = worldPoints[0].LongitudeInDegrees + BearingUtilities.Normalize180(worldPoints[i].LongitudeInDegrees - worldPoints[0].LongitudeInDegrees);
				mercatorYs[i] = Math.Log(Math.Tan(Math.PI / 4 + worldPoints[i].LatitudeInRadians / 2)) * EarthPosition.RADTODEG;
			}

			this.toLongitude = FitAffine(platePoints, longitudes);
			this.toMercatorY = FitAffine(platePoints, mercatorYs);
		}

		public int PageIndex => this.pageIndex;

		public float PlateX => this.plateX;

		public float PlateY => this.plateY;

		public float PlateWidth => this.plateWidth;

		public float PlateHeight => this.plateHeight;

		public GeoReferencePlateOrientation Orientation => this.orientation;

		/// <summary>
		/// Returns the position shown at the given plate coordinates.
		/// </summary>
		public EarthPosition PlateToWorld(double x, double y)
		{
			double longitude = this.toLongitude[0] + this.toLongitude[1] * x + this.toLongitude[2] * y;
			double mercatorY = this.toMercatorY[0] + this.toMercatorY[1] * x + this.toMercatorY[2] * y;
			double latitude = (2 * Math.Atan(Math.Exp(mercatorY * EarthPosition.DEGTORAD)) - Math.PI / 2) * EarthPosition.RADTODEG;

			return new EarthPosition(BearingUtilities.Normalize180(longitude), latitude);
		}

		/// <summary>
		/// Names the page for a menu, e.g. "Page 2" or "Page 2 (rotated left)".
		/// </summary>
		public string GetDescription()
		{
			string text = "Page " + (this.pageIndex + 1);
			switch(this.orientation)
			{
				case GeoReferencePlateOrientation.RotatedLeft: return text + " (rotated left)";
				case GeoReferencePlateOrientation.RotatedRight: return text + " (rotated right)";
				default: return text;
			}
		}

		/// <summary>
		/// Least-squares fit of value = a + b*x + c*y, solved from the normal equations by
		/// Cramer's rule.
		/// </summary>
		static double[] FitAffine(PointF[] points, double[] values)
		{
			double n = points.Length, sx = 0, sy = 0, sxx = 0, sxy = 0, syy = 0, sv = 0, sxv = 0, syv = 0;
			for(int i = 0; i < points.Length; i++)
			{
				double x = points[i].X, y = points[i].Y, v = values[i];
				sx += x; sy += y; sxx += x * x; sxy += x * y; syy += y * y;
				sv += v; sxv += x * v; syv += y * v;
			}

			double det = Determinant(n, sx, sy, sx, sxx, sxy, sy, sxy, syy);
			if(Math.Abs(det) < 1e-12)
				throw new ArgumentException("The reference points lie on one line.", nameof(points));

			return new double[]
			{
				Determinant(sv, sx, sy, sxv, sxx, sxy, syv, sxy, syy) / det,
				Determinant(n, sv, sy, sx, sxv, sxy, sy, syv, syy) / det,
				Determinant(n, sx, sv, sx, sxx, sxv, sy, sxy, syv) / det,
			};
		}

		static double Determinant(double a, double b, double c, double d, double e, double f, double g, double h, double i)
		{
			return a * (e * i - f * h) - b * (d * i - f * g) + c * (d * h - e * g);
		}
	}
}
