using System.Drawing;
using Garvelix.Mapping;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// A map projection as the renderers see it: a scale, a rotation and a client area, with the
	/// conversions between world positions and the drawing ("platform") coordinates of that area.
	/// </summary>
	internal abstract class PortableProjection
	{
		/// <summary>
		/// The chart scale as the N of 1:N, true at the centre of the view.
		/// </summary>
		public abstract double Scale { get; set; }

		/// <summary>
		/// Degrees clockwise; the true bearing of this value points up the screen.
		/// </summary>
		public abstract float Rotation { get; set; }

		/// <summary>
		/// The area of the control or bitmap the projection draws into.
		/// </summary>
		public abstract RectangleF ClientBounds { get; set; }

		/// <summary>
		/// The part of the world the client area shows.
		/// </summary>
		public abstract SphereRegion ClippingRegion { get; }

		/// <summary>
		/// Pixels per nautical mile at the centre of the view.
		/// </summary>
		public abstract double RoughPixelsPerNauticalMile { get; }

		public abstract RectangleF GetClientBoundsInPlatformCoordinates();

		/// <summary>
		/// Inside a coordinate group the longitude is unwrapped as the group decides, so the points
		/// of one shape stay on one side of the dateline.
		/// </summary>
		public abstract PointF WorldToLocalPlatform(EarthPosition position);

		public abstract EarthPosition LocalToWorldPlatform(PointF point);

		/// <summary>
		/// Starts a group of points projected together. The anchor is placed on the copy of the
		/// world nearest the centre of the view, and every point of the group is then placed on
		/// the copy nearest the anchor. With forceBoundsLeftOfZero the points are first taken to
		/// longitudes west of zero (east longitudes less 360), so a shape across the dateline is
		/// drawn in one piece.
		/// </summary>
		public abstract void EnterCoordinateGroup(EarthPosition anchor, bool forceBoundsLeftOfZero);

		public abstract void LeaveCoordinateGroup();
	}
}
