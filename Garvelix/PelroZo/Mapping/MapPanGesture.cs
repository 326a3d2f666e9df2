using System;
using System.Drawing;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// Drags the map with the pointer: the world point first touched stays under it. On release
	/// the map glides on at the release speed through MapView's animation, slowing to a stop.
	/// </summary>
	internal class MapPanGesture
	{
		/// <summary>
		/// Length of the glide in milliseconds.
		/// </summary>
		private const int MomentumDuration = 400;

		private readonly MapView map;
		private MercatorProjection startProjection;

		public MapPanGesture(MapView map)
		{
			this.map = map;
		}

		public void TouchPanStarted(PointF startPoint)
		{
			this.startProjection = this.map.Projection.Clone();
		}

		/// <summary>
		/// translation is the whole movement since the pan started; the centre is placed from the
		/// projection at the start, so rounding never builds up over many moves.
		/// </summary>
		public void TouchPanMoved(PointF untransformedCurrentPoint, PointF currentPoint, PointF translation, int numberOfTouches)
		{
			this.map.Projection.CentrePoint = this.GetCentreAfter(translation);
		}

		/// <summary>
		/// The animation eases out along sin(t·π/2), whose starting speed is π/2 times the
		/// distance over the duration; the glide distance is chosen so that starting speed equals
		/// the release velocity (pixels per second). A glide under one pixel is not started, and
		/// the map is rendered for where the drag left it.
		/// </summary>
		public void TouchPanStopped(PointF finalPoint, PointF delta, PointF velocity, int numberOfTouches, out bool animating)
		{
			this.map.Projection.CentrePoint = this.GetCentreAfter(delta);

			float glide = (float)(MomentumDuration / 1000.0 * 2 / Math.PI);
			PointF glideDistance = new PointF(velocity.X * glide, velocity.Y * glide);

			animating = false;
			if (Math.Sqrt(glideDistance.X * glideDistance.X + glideDistance.Y * glideDistance.Y) >= 1)
			{
				MercatorProjection target = this.map.Projection.Clone();
				PointF centre = ClientCentre(target);
				target.CentrePoint = target.LocalToWorld(new PointF(centre.X - glideDistance.X, centre.Y - glideDistance.Y));
				animating = this.map.AnimateTo(target, MomentumDuration);
			}

			if (!animating)
			{
				this.map.InvalidateMap();
			}
		}

		private Garvelix.Mapping.EarthPosition GetCentreAfter(PointF translation)
		{
			PointF centre = ClientCentre(this.startProjection);
			return this.startProjection.LocalToWorld(new PointF(centre.X - translation.X, centre.Y - translation.Y));
		}

		private static PointF ClientCentre(MercatorProjection projection)
		{
			RectangleF bounds = projection.ClientBounds;
			return new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
		}
	}
}
