using System;
using System.Collections.Generic;
using System.Drawing;
using Garvelix.Mapping;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// A Mercator projection centred on a world position. The scale is true at the centre, so one
	/// nautical mile there is PixelsPerMile pixels; the view turns about the centre of the client
	/// area by Rotation degrees.
	/// </summary>
	internal class MercatorProjection : PortableProjection
	{
		/// <summary>
		/// Metres in a nautical mile and in an inch, which tie the chart scale to screen pixels.
		/// </summary>
		private const double MetresPerNauticalMile = 1852.0;
		private const double MetresPerInch = 0.0254;

		/// <summary>
		/// Mercator stretches to infinity at the poles, so latitudes are held inside this limit.
		/// </summary>
		private const double LatitudeLimit = 89.0;

		private readonly int dpi;
		private EarthPosition centrePoint = new EarthPosition(0, 0);
		private double scale = 500000;
		private float rotation;
		private RectangleF clientBounds;

		/// <summary>
		/// One entry per open coordinate group, innermost on top.
		/// </summary>
		private Stack<CoordinateGroup> coordinateGroups = new Stack<CoordinateGroup>();

		public event EventHandler VisibleAreaChanged;
		public event EventHandler ScaleChanged;
		public event EventHandler RotationChanged;

		public MercatorProjection(int dpi)
		{
			this.dpi = dpi;
		}

		public EarthPosition CentrePoint
		{
			get { return this.centrePoint; }
			set
			{
				if (value != this.centrePoint)
				{
					this.centrePoint = value;
					this.OnVisibleAreaChanged(EventArgs.Empty);
				}
			}
		}

		public override double Scale
		{
			get { return this.scale; }
			set
			{
				if (value != this.scale)
				{
					this.scale = value;
					this.OnScaleChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Pixels per nautical mile at the centre: 1852 m at 1:Scale, in inches, times the DPI.
		/// </summary>
		public double PixelsPerMile
		{
			get { return MetresPerNauticalMile / MetresPerInch * this.dpi / this.scale; }
			set { this.Scale = MetresPerNauticalMile / MetresPerInch * this.dpi / value; }
		}

		public override double RoughPixelsPerNauticalMile
		{
			get { return this.PixelsPerMile; }
		}

		public override float Rotation
		{
			get { return this.rotation; }
			set
			{
				if (value != this.rotation)
				{
					this.rotation = value;
					this.OnRotationChanged(EventArgs.Empty);
				}
			}
		}

		public override RectangleF ClientBounds
		{
			get { return this.clientBounds; }
			set
			{
				if (value != this.clientBounds)
				{
					this.clientBounds = value;
					this.OnVisibleAreaChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Moves the map by the pixels set: a point drawn at p is drawn at p + value afterwards.
		/// The shift is folded into the centre point at once, so the value read is always zero.
		/// </summary>
		public PointF PixelOffset
		{
			get { return PointF.Empty; }
			set
			{
				PointF centre = this.ClientCentre;
				this.CentrePoint = this.LocalToWorld(new PointF(centre.X - value.X, centre.Y - value.Y));
			}
		}

		/// <summary>
		/// The box of latitude and longitude the client area covers. Mercator maps latitude and
		/// longitude each to a straight screen axis, so the extremes lie at the corners even when
		/// rotated.
		/// </summary>
		public override SphereRegion ClippingRegion
		{
			get
			{
				RectangleF bounds = this.clientBounds;
				PointF[] corners = new PointF[]
				{
					new PointF(bounds.Left, bounds.Top), new PointF(bounds.Right, bounds.Top),
					new PointF(bounds.Right, bounds.Bottom), new PointF(bounds.Left, bounds.Bottom)
				};

				double west = double.MaxValue, east = double.MinValue, north = double.MinValue, south = double.MaxValue;
				foreach (PointF corner in corners)
				{
					this.LocalToWorldCore(corner, out double longitude, out double latitude);
					west = Math.Min(west, longitude);
					east = Math.Max(east, longitude);
					north = Math.Max(north, latitude);
					south = Math.Min(south, latitude);
				}

				SphereRegion region = new SphereRegion();
				region.LongitudeStart = BearingUtilities.Normalize180(west);
				region.LongitudeSpan = Math.Min(east - west, 360);
				region.FurthestNorth = north;
				region.FurthestSouth = south;
				return region;
			}
		}

		public override RectangleF GetClientBoundsInPlatformCoordinates()
		{
			return this.clientBounds;
		}

		public static bool AreProjectionsEqual(MercatorProjection first, MercatorProjection second)
		{
			if (ReferenceEquals(first, second))
			{
				return true;
			}

			if (first == null || second == null)
			{
				return false;
			}

			return first.centrePoint == second.centrePoint && first.scale == second.scale && first.rotation == second.rotation
				&& first.clientBounds == second.clientBounds && first.dpi == second.dpi;
		}

		/// <summary>
		/// A north-up projection of clientSize centred on the region, zoomed so the region and a
		/// border of borderMiles on every side just fit.
		/// </summary>
		public static MercatorProjection CreateProjectionFor(SphereRegion region, double borderMiles, SizeF clientSize, int dpi)
		{
			MercatorProjection projection = new MercatorProjection(dpi);
			projection.ClientBounds = new RectangleF(PointF.Empty, clientSize);

			// The centre is the middle of the region in Mercator terms, so the region reaches
			// equally far above and below it on screen.
			double northY = MercatorY(region.FurthestNorth);
			double southY = MercatorY(region.FurthestSouth);
			double centreLatitude = InverseMercatorY((northY + southY) / 2);
			double centreLongitude = BearingUtilities.Normalize180(region.LongitudeStart + region.LongitudeSpan / 2);
			projection.CentrePoint = new EarthPosition(centreLongitude, centreLatitude);

			// Sizes in nautical miles as drawn at the centre's scale.
			double cosine = Math.Cos(centreLatitude * EarthPosition.DEGTORAD);
			double widthMiles = region.LongitudeSpan * EarthPosition.DEGTORAD * EarthPosition.EARTHRADIUS * cosine + 2 * borderMiles;
			double heightMiles = (northY - southY) * cosine + 2 * borderMiles;

			projection.PixelsPerMile = Math.Min(clientSize.Width / widthMiles, clientSize.Height / heightMiles);
			return projection;
		}

		public MercatorProjection Clone()
		{
			MercatorProjection clone = new MercatorProjection(this.dpi);
			clone.centrePoint = this.centrePoint;
			clone.scale = this.scale;
			clone.rotation = this.rotation;
			clone.clientBounds = this.clientBounds;
			return clone;
		}

		public override void EnterCoordinateGroup(EarthPosition anchor, bool forceBoundsLeftOfZero)
		{
			double anchorLongitude = anchor.LongitudeInDegrees;
			if (forceBoundsLeftOfZero)
			{
				anchorLongitude = WestOfZero(anchorLongitude);
			}

			// The anchor goes on the copy of the world nearest the centre of the view.
			double shift = Math.Round((this.centrePoint.LongitudeInDegrees - anchorLongitude) / 360) * 360;
			this.coordinateGroups.Push(new CoordinateGroup(anchorLongitude + shift, shift, forceBoundsLeftOfZero));
		}

		public override void LeaveCoordinateGroup()
		{
			this.coordinateGroups.Pop();
		}

		public override PointF WorldToLocalPlatform(EarthPosition position)
		{
			if (this.coordinateGroups.Count == 0)
			{
				return this.WorldToLocal(position);
			}

			CoordinateGroup group = this.coordinateGroups.Peek();
			double longitude;
			if (group.ForceBoundsLeftOfZero)
			{
				longitude = WestOfZero(position.LongitudeInDegrees) + group.Shift;
			}
			else
			{
				longitude = group.AnchorLongitude + BearingUtilities.Normalize180(position.LongitudeInDegrees - group.AnchorLongitude);
			}

			return this.ToLocal(longitude, position.LatitudeInDegrees);
		}

		public override EarthPosition LocalToWorldPlatform(PointF point)
		{
			return this.LocalToWorld(point);
		}

		/// <summary>
		/// The position's longitude is taken within 180 degrees of the centre, so the nearer copy
		/// of the world is used.
		/// </summary>
		public PointF WorldToLocal(EarthPosition position)
		{
			double longitude = this.centrePoint.LongitudeInDegrees + BearingUtilities.Normalize180(position.LongitudeInDegrees - this.centrePoint.LongitudeInDegrees);
			return this.ToLocal(longitude, position.LatitudeInDegrees);
		}

		/// <summary>
		/// Projects the longitude exactly as given, with no wrapping toward the centre.
		/// </summary>
		public PointF WorldToLocalCore(EarthPosition position)
		{
			return this.ToLocal(position.LongitudeInDegrees, position.LatitudeInDegrees);
		}

		/// <summary>
		/// The result has its longitude in [-180, 180).
		/// </summary>
		public EarthPosition LocalToWorld(PointF point)
		{
			this.LocalToWorldCore(point, out double longitude, out double latitude);
			return new EarthPosition(BearingUtilities.Normalize180(longitude), latitude);
		}

		/// <summary>
		/// The longitude runs on past 180 or -180 as the point lies beyond the dateline, so
		/// corners of one image stay in one piece.
		/// </summary>
		public EarthPosition LocalToWorldWithoutWrapping(PointF point)
		{
			this.LocalToWorldCore(point, out double longitude, out double latitude);
			return new EarthPosition(longitude, latitude);
		}

		private PointF ClientCentre
		{
			get { return new PointF(this.clientBounds.X + this.clientBounds.Width / 2, this.clientBounds.Y + this.clientBounds.Height / 2); }
		}

		/// <summary>
		/// Pixels per unit of Mercator y (nautical miles at the equator): the scale is true at the
		/// centre, where a mile is sec(latitude) units long.
		/// </summary>
		private double PixelsPerMercatorUnit
		{
			get { return this.PixelsPerMile * Math.Cos(ClampLatitude(this.centrePoint.LatitudeInDegrees) * EarthPosition.DEGTORAD); }
		}

		private PointF ToLocal(double longitude, double latitude)
		{
			double pixels = this.PixelsPerMercatorUnit;
			double x = (longitude - this.centrePoint.LongitudeInDegrees) * EarthPosition.DEGTORAD * EarthPosition.EARTHRADIUS * pixels;
			double y = -(MercatorY(latitude) - MercatorY(this.centrePoint.LatitudeInDegrees)) * pixels;

			// Turning the view by -Rotation brings the bearing Rotation to the top.
			double angle = -this.rotation * EarthPosition.DEGTORAD;
			double cos = Math.Cos(angle), sin = Math.Sin(angle);
			PointF centre = this.ClientCentre;
			return new PointF((float)(centre.X + x * cos - y * sin), (float)(centre.Y + x * sin + y * cos));
		}

		private void LocalToWorldCore(PointF point, out double longitude, out double latitude)
		{
			PointF centre = this.ClientCentre;
			double dx = point.X - centre.X, dy = point.Y - centre.Y;

			double angle = this.rotation * EarthPosition.DEGTORAD;
			double cos = Math.Cos(angle), sin = Math.Sin(angle);
			double x = dx * cos - dy * sin;
			double y = dx * sin + dy * cos;

			double pixels = this.PixelsPerMercatorUnit;
			longitude = this.centrePoint.LongitudeInDegrees + x / pixels / EarthPosition.EARTHRADIUS * EarthPosition.RADTODEG;
			latitude = InverseMercatorY(MercatorY(this.centrePoint.LatitudeInDegrees) - y / pixels);
		}

		/// <summary>
		/// Mercator y in nautical miles at the equator.
		/// </summary>
		private static double MercatorY(double latitude)
		{
			double radians = ClampLatitude(latitude) * EarthPosition.DEGTORAD;
			return EarthPosition.EARTHRADIUS * Math.Log(Math.Tan(Math.PI / 4 + radians / 2));
		}

		private static double InverseMercatorY(double y)
		{
			return (2 * Math.Atan(Math.Exp(y / EarthPosition.EARTHRADIUS)) - Math.PI / 2) * EarthPosition.RADTODEG;
		}

		private static double ClampLatitude(double latitude)
		{
			return Math.Max(-LatitudeLimit, Math.Min(LatitudeLimit, latitude));
		}

		private static double WestOfZero(double longitude)
		{
			double normalised = BearingUtilities.Normalize180(longitude);
			return normalised > 0 ? normalised - 360 : normalised;
		}

		protected virtual void OnVisibleAreaChanged(EventArgs e)
		{
			this.VisibleAreaChanged?.Invoke(this, e);
		}

		protected virtual void OnScaleChanged(EventArgs e)
		{
			this.ScaleChanged?.Invoke(this, e);
		}

		protected virtual void OnRotationChanged(EventArgs e)
		{
			this.RotationChanged?.Invoke(this, e);
		}

		private struct CoordinateGroup
		{
			public CoordinateGroup(double anchorLongitude, double shift, bool forceBoundsLeftOfZero)
			{
				this.AnchorLongitude = anchorLongitude;
				this.Shift = shift;
				this.ForceBoundsLeftOfZero = forceBoundsLeftOfZero;
			}

			public readonly double AnchorLongitude;
			public readonly double Shift;
			public readonly bool ForceBoundsLeftOfZero;
		}
	}
}
