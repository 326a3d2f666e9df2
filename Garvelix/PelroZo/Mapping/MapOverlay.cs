using System;
using System.Collections.Generic;
using System.Drawing;
using Garvelix.PelroZo.Drawing;
using Garvelix.PelroZo.UI;

namespace Garvelix.PelroZo.Mapping
{
	/// <summary>
	/// A layer drawn over the rendered map on every paint. Overlays are drawn in order of Layer,
	/// lowest first, and the highest overlay that would like a gesture receives it; by default an
	/// overlay wants no gesture, so the map pans and taps as usual.
	/// </summary>
	internal abstract class MapOverlay : ITouchRecipient, IDisposable
	{
		private MapView map;
		private int layer;
		private MapOverlayVisibility visibility = MapOverlayVisibility.Visible;

		protected MapOverlay()
		{
		}

		/// <summary>
		/// The map this overlay is added to, or null; set by MapView.AddOverlay and RemoveOverlay.
		/// </summary>
		public MapView Map
		{
			get { return this.map; }
			set { this.map = value; }
		}

		public int Layer
		{
			get { return this.layer; }
			set
			{
				if (value != this.layer)
				{
					this.layer = value;
					// The map keeps its overlays sorted by layer.
					if (this.map != null)
					{
						this.map.OverlaysChanged();
					}
				}
			}
		}

		public MapOverlayVisibility Visibility
		{
			get { return this.visibility; }
			set
			{
				if (value != this.visibility)
				{
					this.visibility = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Asks the map to repaint, which draws the overlays again over the map already rendered.
		/// </summary>
		public void Invalidate()
		{
			if (this.map != null)
			{
				this.map.Invalidate();
			}
		}

		public virtual void OnAddedToMap()
		{
		}

		public virtual void OnRemovedFromMap()
		{
		}

		protected internal abstract void Draw(OverlayRenderEventArgs e, DrawingContext context, FontCache mapFonts, bool printing);

		/// <summary>
		/// Draws the overlay's key, above every overlay; most overlays have none.
		/// </summary>
		protected internal virtual void DrawKey(OverlayRenderEventArgs e, FontCache mapFonts)
		{
		}

		/// <summary>
		/// The overlay's own items at a point in the map's coordinates, or null for none.
		/// </summary>
		public virtual IEnumerable<object> HitTest(PointF point, bool enlargeRectangles)
		{
			return null;
		}

		/// <summary>
		/// The element to highlight under the mouse, or null.
		/// </summary>
		public virtual object GetHotElementAt(Point location)
		{
			return null;
		}

		public virtual void NotifyMapRenderResultArrived(MapRenderResult result)
		{
		}

		public virtual void NotifyMapCameraChanged()
		{
		}

		public virtual bool WouldLikeGesture(MapGestureType type, PointF location, object data)
		{
			return false;
		}

		public virtual void TouchPanStarted(PointF startPoint)
		{
		}

		public virtual void TouchPanMoved(PointF untransformedCurrentPoint, PointF currentPoint, PointF delta, int numberOfTouches)
		{
		}

		public virtual void TouchPanStopped(PointF finalPoint, PointF delta, PointF velocity, int numberOfTouches)
		{
		}

		public virtual void TouchPinchStarted(PointF startPoint)
		{
		}

		public virtual void TouchPinchMoved(PointF untransformedCurrentPoint, PointF transformedCurrentPoint, float currentScale)
		{
		}

		public virtual void TouchPinchStopped(float finalScale)
		{
		}

		public virtual void TouchTap(PointF point)
		{
		}

		public virtual void TouchDoubleTap(PointF point)
		{
		}

		public virtual void TouchLongPress(PointF point)
		{
		}

		public virtual void TouchSwipe(SwipeDirection direction)
		{
		}

		public virtual void Dispose()
		{
		}
	}
}
